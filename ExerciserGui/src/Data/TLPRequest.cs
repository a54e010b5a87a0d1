using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data
{
	/// <summary>
	/// representation of a tlp request
	/// </summary>
	public class TLPRequest : Request
	{
		// length of the tlp header (without payload data)
		public const int TLP_HEADER_LENGTH = 16;

		#region Fields

		// tlp header
		private byte[] header = new byte[TLP_HEADER_LENGTH];

		// true, if part of single packet
		private bool si_packet = false;


		// member of block properties
		private uint bp_totallength = 1;
		private uint bp_recource = 1;
		private uint bp_intaddr;
		private uint bp_pattern_term;
		private uint bp_repeat;
		private uint bp_waitrepeat;

		// behavior
		private uint beh_td;

		// part of single packet - the data memory
		private byte[] si_simem;

		// true if TLPRequest is just an information about a TLP Completion in a SPM
		// data is only sent back, not generated
		private bool do_not_fake_data = false;

		// original data to be transmitted (only needed for completions, to show the
		// user what has actually been transmitted and to be able to show it, even if
		// the session was closed
		// this data is also exported so that one can see the real payload in a saved
		// sequence compared to the loaded length in BLOCK_LEN
		private byte[] origdata = null;

		// determines, if the TC field can be changed or not
		private bool tc_changeable = true;
		#endregion

		#region Constructor


		/// <summary>
		/// Initializes a new instance of the <see cref="TLPRequest"/> class.
		/// </summary>
		/// <param name="si_packet">if set to <c>true</c> this is a SPM request.</param>
		/// <param name="do_not_fake_data">if set to <c>true</c> the request.</param>
		/// <param name="tc_changeable">if set to <c>true</c> the request is used in a protocol test case.</param>
		public TLPRequest(bool si_packet, bool do_not_fake_data, bool tc_changeable)
			: this(si_packet, do_not_fake_data)
		{
			// The chained constructor runs first, so this flag is applied after the header is
			// cleared.
			TC_Changeable = tc_changeable;
		}

		/// <summary>
		/// inits fields.
		/// </summary>
		/// <param name="si_packet"> true, if part of single packet</param>
		/// <param name="do_not_fake_data">just parse incoming data</param>
		public TLPRequest(bool si_packet, bool do_not_fake_data)
		{
			this.si_packet = si_packet;

			// init memory if single packet
			if (SI_Packet)
				si_simem = new byte[TLP_HEADER_LENGTH];

			// zero memory in any case
			if (SI_Packet)
				SI_RESOURCE = 0;

			this.do_not_fake_data = do_not_fake_data;

			// clearTLP zeroes only the header bytes. The block properties and si_simem keep their
			// initial values.
			clearTLP();
		}

		#endregion

		// -- accessors --------------------------------------------------------

		/// <summary>
		/// determines, whether the TLP-Request is a spm request or not
		/// </summary>
		public bool SI_Packet
		{
			get
			{
				return si_packet;
			}
		}

		/// <summary>
		/// returns the array of single packet memory address
		/// </summary>
		public byte[] SI_SiMem
		{
			get
			{
				return si_simem;
			}
		}

		/// <summary>
		/// determines, wether the content of the message is to be faked
		/// </summary>
		public bool DO_Not_Fake_Data
		{
			get
			{
				return do_not_fake_data;
			}
		}

		/// <summary>
		/// returns the original data of this message to be transmitted (only needed for completions, to show the
		/// user what has actually been transmitted and to be able to show it, even if
		/// the session was closed
		/// this data is also exported so that one can see the real payload in a saved
		/// sequence compared to the loaded length in BLOCK_LEN
		/// </summary>
		public byte[] OrigData
		{
			get
			{
				return origdata;
			}
			set
			{
				origdata = value;
			}
		}

		/// <summary>
		/// True, if the TC field can be changed, false otherwise.
		/// </summary>
		public bool TC_Changeable
		{
			get
			{
				return tc_changeable;
			}
			set
			{
				tc_changeable = value;
			}
		}
  

		# region blockprops

		// implement editable block (line) properties on bit-accurate level to ensure functional
		// programming mode for the session panel

		// ---------------
		// bit byte fields
		// ---------------

		/// <summary>
		/// Property Length.
		/// </summary>
		public uint blockp_LEN
		{
			get
			{
				// force application LEN depending on SI
				// behavior change !!
				if (SI_Packet == true && bp_totallength == 0)
					return 1024;

				return bp_totallength;
			}
			set
			{
				// only accept reserved length values for STs in case of
				// corrupted xml files ...
				if (!SI_Packet || do_not_fake_data)
					bp_totallength = value;
				else
					bp_totallength = value & 0x3FF;
			}
		}

		/// <summary>
		/// Property reserved bits.
		/// </summary>
		public uint blockp_RSVD023
		{
			get
			{
				return (uint) ((byte)(header[2] & 0x0C) >> 2);
			}
			set
			{
				header[2] &= 0xF3;
				header[2] |= (byte) ((value & 0x03)<<2);
			}
		}

		/// <summary>
		/// Property Attr.
		/// </summary>
		public uint blockp_ATTR
		{
			get
			{
				return (uint) ((byte)(header[2] & 0x30) >> 4);
			}
			set
			{
				header[2] &= 0xCF;
				header[2] |= (byte) ((value & 0x03)<<4);
			}
		}

		/// <summary>
		/// Property Reserved bits.
		/// </summary>
		public uint blockp_RSVD013
		{
			get
			{
				return (uint) (header[1] & 0x0F);
			}
			set
			{
				header[1] &= 0xF0;
				header[1] |= (byte)(value & 0x0F);
			}
		}

		/// <summary>
		/// Property Tc.
		/// </summary>
		public uint blockp_TC
		{
			get
			{
				return (uint) ((byte)(header[1] & 0x70)>>4);
			}
			set
			{
				header[1] &= 0x8F;
				header[1] |= (byte) ((value & 0x07)<<4);
			}
		}

		/// <summary>
		/// Property reserved bit.
		/// </summary>
		public uint blockp_RSVD017
		{
			get
			{
				return (uint)((byte)(header[1] & 0x80)>>7);
			}
			set
			{
				header[1] &= 0x7F;
				header[1] |= (byte)((value&0x01)<<7);
			}
		}

		/// <summary>
		/// Property Type.
		/// </summary>
		public uint blockp_TYPE
		{
			get
			{
				return (uint) (header[0] & 0x1F);
			}
			set
			{
				header[0] &=  0xE0;
				header[0] |= (byte)(value & 0x1F);
			}
		}

		/// <summary>
		/// Property Fmt.
		/// </summary>
		public uint blockp_FMT
		{
			get
			{
				return (uint) ((byte)(header[0] & 0x60)>>5);
			}
			set
			{
				header[0] &= 0x9F;
				header[0] |= (byte) ((value & 0x03)<<5);
			}
		}

		/// <summary>
		/// Property Reseverd.
		/// </summary>
		public uint blockp_RSVD007
		{
			get
			{
				return (uint) ((byte)(header[0] & 0x80)>>7);
			}
			set
			{
				header[0] &= 0x7F;
				header[0] |= (byte) ((value&0x01)<<7);
			}
		}

		/// <summary>
		/// Property first dw be.
		/// </summary>
		public uint blockp_1STDWBE
		{
			get
			{
				return (uint) (header[7] & 0x0F);
			}
			set
			{
				header[7] &= 0xF0;
				header[7] |= (byte)(value & 0x0F);
			}
		}

		/// <summary>
		/// Property last dw be.
		/// </summary>
		public uint blockp_LASTDWBE
		{
			get
			{
				return (uint) ((byte)(header[7] & 0xF0)>>4);
			}
			set
			{
				header[7] &= 0x0F;
				header[7] |= (byte)((value&0x0F)<<4);
			}
		}

		// -- CFG Header

		/// <summary>
		/// Property CFG reg num.
		/// </summary>
		public uint blockp_CFG_REGNUM
		{
			// The register number is the upper 6 bits of header[0xb]. The setter keeps the low 2
			// bits, which belong to CFG_RSVD111.
			get {return (uint)((byte)(header[0xb] & 0xfc)>>2); } 
			set { header[0xb] &=0x3; 
				header[0xb] |= (byte)((value & 0x3F) << 2); }
		}

		/// <summary>
		/// Property CFG ext reg num.
		/// </summary>
		public uint blockp_CFG_EXTREGNUM
		{
			get { return  (uint)header[0xa] & 0xf;			} 
			set { header[0xa] &= 0xf0; 
				header[0xa] |= (byte)(value & 0xf); }
		}

		/// <summary>
		/// Property CFG reserved.
		/// </summary>
		public uint blockp_CFG_RSVD107
		{
			get { return (uint)((byte)(header[0xa] & 0xf0)>>4) ;	} 
			set { header[0xa] &= 0xf; 
				header[0xa] |= (byte) ((value& 0x0F) <<4 ); }
		}

		/// <summary>
		/// Property CFG reserved(2).
		/// </summary>
		public uint blockp_CFG_RSVD111
		{
			get{ return (uint)(header[0xb] & 0x3) ;	} 
			set { header[0xb] &= 0xFC; 
				header[0xb] |= (byte)(value & 0x3); }
		}

		/// <summary>
		/// Property CFG function num.
		/// </summary>
		public uint blockp_CFG_FUNCNUM
		{
			get { return (uint)header[0x9] & 0x7; }
			set { header[0x9] &= 0xF8; 
				header[0x9] |= (byte)(value & 0x7); }
		}

		/// <summary>
		/// Property CFG device num.
		/// </summary>
		public uint blockp_CFG_DEVNUM
		{
			get { return (uint)((byte)(header[0x9] & 0xF8)>>3); } 
			set { header[0x9] &= 0x7; 
				header[0x9] |= (byte)((value & 0x1F) << 3); }
		}

		/// <summary>
		/// Property CFG bus num.
		/// </summary>
		public uint blockp_CFG_BUSNUM
		{
			get { return (uint)(header[0x8]) ; }
			set { header[0x8] = (byte)(value & 0xff); } 
		}

		// --- MEM Header

		/// <summary>
		/// Property mem 64 bit address hi.
		/// </summary>
		public uint blockp_MEM64_ADDRHI
		{
			// The address is stored big endian in header bytes 8..11. The 32 bit memory address
			// and the IO address both alias this property.
			get { return (uint)((header[0x8] << 24) + (header[0x9] << 16 ) + (header[0xa] << 8 ) + header[0xb]) ; } 
			set { header[0x8]= (byte)((value & 0xff000000) >> 24);
				header[0x9]= (byte)((value & 0xff0000) >> 16);
				header[0xa]= (byte)((value & 0xff00) >> 8);
				header[0xb]= (byte)(value & 0xff); }													
		}

		/// <summary>
		/// Property mem 64 bit address low.
		/// </summary>
		public uint blockp_MEM64_ADDRLO
		{
			get { return (uint)((header[0xc] << 24) + (header[0xd] << 16 ) + (header[0xe] << 8 ) + header[0xf]) ; } 
			set { header[0xc]=(byte)((value & 0xff000000) >> 24);
				header[0xd]= (byte)((value & 0xff0000) >> 16);
				header[0xe]= (byte)((value & 0xff00) >> 8);
				header[0xf]= (byte)(value & 0xff); }													
		}

		/// <summary>
		/// Property mem 32 bit address.
		/// </summary>
		public uint blockp_MEM32_ADDR
		{
			get { return blockp_MEM64_ADDRHI ; } 
			set { blockp_MEM64_ADDRHI = value; }													
		}

		/// <summary>
		///  Property mem code.
		/// </summary>
		public uint blockp_MCODE
		{
			get { return (uint)(header[7]) ; } 
			set { header[7] = (byte)(value & 0xff); }										
		}

		// -- IO header
		/// <summary>
		/// Property IO addr.
		/// </summary>
		public uint blockp_IO_ADDR
		{
			get { return blockp_MEM64_ADDRHI; } 
			set { blockp_MEM64_ADDRHI = value; }													
		}
    #endregion


    // --PRB--

    /// <summary>
		/// Property resource.
		/// </summary>
		public uint blockp_RESOURCE
		{
			get {return bp_recource; } 
			set { 
					bp_recource = value; 
					// Resource 0 limits a faking single packet to at most 4 DW, which matches
					// showMaxLengthValue. The cut happens only when the length is already above 4.
					if (!do_not_fake_data && SI_Packet && value == 0 && SI_LEN>4)
						SI_LEN = 4;
				}
		}

		/// <summary>
		/// Property repeat.
		/// </summary>
		public uint blockp_REPEAT
		{
			get {return bp_repeat; } 
			set { bp_repeat = value; }
		}

		/// <summary>
		/// Property pattern term.
		/// </summary>
		public uint blockp_PATTERN_TERM
		{
			get {return bp_pattern_term; } 
			set { bp_pattern_term = value; }													
		}


		/// <summary>
		/// Property wait repeat.
		/// </summary>
		public uint blockp_WAITREPEAT
		{
			get { return bp_waitrepeat; } 
			set { bp_waitrepeat = value; }
		}


		/// <summary>
		/// Property int addr.
		/// </summary>
		public uint blockp_INTADDR
		{
			get { return bp_intaddr; } 
			set { bp_intaddr = value; }
		}


		// ---------------
		// behavior fields
		// ---------------

		/// <summary>
		/// Property EP.
		/// </summary>
		private uint reqbeh_EP
		{
			get {return (uint)((byte)(header[0x2] & 0x40)>>6); } 
			set {
					header[0x2] &= 0xBF; 
					header[0x2] |= (byte)((value & 1)<<6);
				}
		}

		/// <summary>
		/// Property TD.
		/// </summary>
		private uint reqbeh_TD
		{
			// TD is kept outside the header. exportBitStreamToProtocolWrapper turns it into header
			// bit 7 of byte 2, and an extra 4 bytes on the wire.
			get {return beh_td; } 
			set { beh_td = value;  }
		}

		/// <summary>
		/// Property TAG.
		/// </summary>
		private uint reqbeh_TAG
		{
			get { return (uint)(header[0x6]) ; } 
			// This setter ORs into the existing tag byte and never clears bits that were already
			// set. A fresh value is therefore exact only after clearTLP.
			set { header[0x6] |= (byte)(value & 0xFF);   }
		}



		// -----------------
		// single packet fields
		// -----------------

		/// <summary>
		/// Property len.
		/// </summary>
		public uint SI_LEN
		{
			get {return blockp_LEN; } 
			set { blockp_LEN = value; }
		}

		/// <summary>
		/// Property reserved bits.
		/// </summary>
		public uint SI_RSVD023
		{
			get {return blockp_RSVD023; } 
			set { blockp_RSVD023 = value; }
		}

		/// <summary>
		/// Property attr.
		/// </summary>
		public uint SI_ATTR
		{
			get {return blockp_ATTR; } 
			set { blockp_ATTR = value; }
		}

		/// <summary>
		/// Property EP.
		/// </summary>
		public uint SI_EP
		{
			get {return reqbeh_EP; } 
			set { reqbeh_EP = value; }
		}

		/// <summary>
		/// Property TD.
		/// </summary>
		public uint SI_TD
		{
			get {return reqbeh_TD; } 
			set { reqbeh_TD = value; }
		}

		/// <summary>
		/// Property reserved bits.
		/// </summary>
		public uint SI_RSVD013
		{
			get {return blockp_RSVD013; } 
			set { blockp_RSVD013 = value; }
		}

		/// <summary>
		/// Property TC.
		/// </summary>
		public uint SI_TC
		{
			get {return blockp_TC; } 
			set { blockp_TC = value; }
		}

		/// <summary>
		/// Property reserved bit.
		/// </summary>
		public uint SI_RSVD017
		{
			get {return blockp_RSVD017; } 
			set { blockp_RSVD017 = value; }
		}

		/// <summary>
		/// Property type.
		/// </summary>
		public uint SI_TYPE
		{
			get {return blockp_TYPE; } 
			set { blockp_TYPE = value; }
		}

		/// <summary>
		/// Property fmt.
		/// </summary>
		public uint SI_FMT
		{
			get {return blockp_FMT; } 
			set { blockp_FMT = value; }
		}

		/// <summary>
		/// Property reseverd.
		/// </summary>
		public uint SI_RSVD007
		{
			get {return blockp_RSVD007; } 
			set { blockp_RSVD007 = value; }
		}

		/// <summary>
		/// Property first dw be.
		/// </summary>
		public uint SI_1STDWBE
		{
			get {return blockp_1STDWBE; } 
			set { blockp_1STDWBE = value; }
		}

		/// <summary>
		/// Property last dw be.
		/// </summary>
		public uint SI_LASTDWBE
		{
			get {return blockp_LASTDWBE; } 
			set { blockp_LASTDWBE = value; }
		}

		/// <summary>
		/// Property TAG.
		/// </summary>
		private uint SI_TAG			
		{
			get {return reqbeh_TAG; } 
			set { reqbeh_TAG = value; }
		}

		/// <summary>
		/// Property req id.
		/// </summary>
		public uint SI_REQID
		{
			// The requester ID is stored big endian, as in the header: bus number in header[4],
			// device and function in header[5]. Example: 0x1234 is header[4]=0x12, header[5]=0x34.
			get { return (uint)(header[0x4]<<8) + (uint)(header[0x5]) ; } 
			set { header[0x4]= (byte)((value & 0xff00)>>8);
				header[0x5]= (byte)(value & 0xff); 	}
		}

		/// <summary>
		/// Property CFG reserved.
		/// </summary>
		public uint SI_CFG_RSVD111
		{
			get {return blockp_CFG_RSVD111; } 
			set { blockp_CFG_RSVD111 = value; }
		}

		/// <summary>
		/// Property CFG reg num.
		/// </summary>
		public uint SI_CFG_REGNUM
		{
			get {return blockp_CFG_REGNUM; } 
			set { blockp_CFG_REGNUM = value; }
		}

		/// <summary>
		/// Property CFG ext reg num.
		/// </summary>
		public uint SI_CFG_EXTREGNUM
		{
			get {return blockp_CFG_EXTREGNUM; } 
			set { blockp_CFG_EXTREGNUM = value; }
		}

		/// <summary>
		/// Property CFG reserved.
		/// </summary>
		public uint SI_CFG_RSVD107
		{
			get {return blockp_CFG_RSVD107; } 
			set { blockp_CFG_RSVD107 = value; }
		}

		/// <summary>
		/// Property CFG function num.
		/// </summary>
		public uint SI_CFG_FUNCNUM
		{
			get {return blockp_CFG_FUNCNUM; } 
			set { blockp_CFG_FUNCNUM = value; }
		}

		/// <summary>
		/// Property CFG device num.
		/// </summary>
		public uint SI_CFG_DEVNUM
		{
			get {return blockp_CFG_DEVNUM; } 
			set { blockp_CFG_DEVNUM = value; }
		}

		/// <summary>
		/// Property CFG bus num.
		/// </summary>
		public uint SI_CFG_BUSNUM
		{
			get {return blockp_CFG_BUSNUM; } 
			set { blockp_CFG_BUSNUM = value; }
		}

		/// <summary>
		/// Property mem 64 bit address hi.
		/// </summary>
		public uint SI_MEM64_ADDRHI
		{
			get {return blockp_MEM64_ADDRHI; } 
			set { blockp_MEM64_ADDRHI = value; }
		}

		/// <summary>
		/// Property mem 64 bit address low.
		/// </summary>
		public uint SI_MEM64_ADDRLO
		{
			get {return blockp_MEM64_ADDRLO; } 
			set { blockp_MEM64_ADDRLO = value; }
		}

		/// <summary>
		/// Property mem 32 bit address.
		/// </summary>
		public uint SI_MEM32_ADDR
		{
			get {return blockp_MEM32_ADDR; } 
			set { blockp_MEM32_ADDR = value; }
		}

		/// <summary>
		///  Property mem code.
		/// </summary>
		public uint SI_MCODE
		{
			get {return blockp_MCODE; } 
			set { blockp_MCODE = value; }
		}

		/// <summary>
		/// Property IO addr.
		/// </summary>
		public uint SI_IO_ADDR
		{
			get {return blockp_IO_ADDR; } 
			set { blockp_IO_ADDR = value; }
		}

		/// <summary>
		/// Property COMP req id.
		/// </summary>
		public uint SI_COMP_REQID
		{
			// The completion requester ID is stored big endian, high byte in header[8]. It shares
			// bytes 8..9 with the CFG bus, device and function fields and with the address fields.
			get { return (uint)(header[0x8]<<8) + (uint)(header[0x9]) ; } 
			set { header[0x8]= (byte)((value & 0xff00)>>8);
				header[0x9]= (byte)(value & 0xff); 	}
		}

		/// <summary>
		/// Property COMP compl id.
		/// </summary>
		public uint SI_COMP_COMPLID
		{
			// The completer ID is stored big endian in bytes 4..5, the same two bytes as SI_REQID.
			get { return (uint)(header[0x4]<<8) + (uint)(header[0x5]) ; } 
			set { header[0x4]= (byte)((value & 0xff00)>>8);
				header[0x5]= (byte)(value & 0xff); 	}
		}

		/// <summary>
		/// Property COMP status.
		/// </summary>
		public uint SI_COMP_STATUS
		{
			get { return (uint)((byte)(header[0x6] & 0xe0)>>5) ; } 
			set { header[0x6] &= 0x1f;
				header[0x6] |= (byte)( (value & 0x07) << 5); }
		}

		/// <summary>
		/// Property COMP byte count.
		/// </summary>
		public uint SI_COMP_BYTECOUNT
		{
			// The byte count is 12 bits: the low nibble of header[6] and all of header[7].
			// Example: 0x345 is stored as header[6] low nibble 3 and header[7]=0x45.
			get { return (uint)(((header[0x6] & 0x0f)<<8 )+ (uint)(header[0x7])) ; } 
			set { header[0x6] &= 0xf0;
				header[0x6] |= (byte)( (value & 0xf00) >>8);
				header[0x7] = (byte)(value & 0xff); 	}
		}

		/// <summary>
		/// Property COMP BCM.
		/// </summary>
		public uint SI_COMP_BCM
		{
			get { return (uint)((byte)(header[0x6] & 0x10)>>4) ; } 
			set { header[0x6] &= 0xef;
				header[0x6] |= (byte)( (value & 0x01) <<4 ); }
		}

		/// <summary>
		/// Property COMP tag.
		/// </summary>
		public uint SI_COMP_TAG
		{
			get { return (uint)(header[0xA])  ; } 
			set { header[0xA]= (byte)(value & 0xff); 	}
		}

		/// <summary>
		/// Property COMP reserved.
		/// </summary>
		public uint SI_COMP_RSVD117
		{
			get { return (uint)((byte)(header[0xb] & 0x80)>>7) ; } 
			set { header[0xb] &= 0x7f;
				header[0xb] |= (byte)( (value & 0x01) <<7 ); }
		}

		/// <summary>
		/// Property COMP lower addr.
		/// </summary>
		public uint SI_COMP_LOWERADDR
		{
			get { return (uint)(header[0xb]  & 0x7f) ; } 
			set { header[0xb] &= 0x80;
				header[0xb] |= (byte)( value & 0x7f ); }
		}

		/// <summary>
		/// Property resource.
		/// </summary>
		public uint SI_RESOURCE
		{
			get {return blockp_RESOURCE; } 
			set { blockp_RESOURCE = value; }
		}

		/// <summary>
		/// Property int addr.
		/// </summary>
		public uint SI_INTADDR
		{
			get {return blockp_INTADDR; } 
			set { blockp_INTADDR = value; }
		}

		/// <summary>
		/// Gets or sets the TLP header as byte array.
		/// </summary>
		/// <value>TLP header as byte array.</value>
		public byte[] TLPHeader
		{
			get
			{
				return header;
			}
			set
			{
                // A header of any other length is ignored without notice, so every index into
                // header stays within 0..15.
                if (value.Length == TLP_HEADER_LENGTH)
                    header = value;
			}
		}

		// -- single packet read/write ---

		/// <summary>
		/// clears the content of the TLP
		/// </summary>
		public void clearTLP() 
		{
			for(int i=0; i<TLP_HEADER_LENGTH; i++)
				header[i] = 0;
		}

		/// <summary>
		/// reads the given block property
		/// </summary>
		public uint getBlockProperty(AgtPCIE.EPCIEBlock prop) 
		{
			switch (prop) 
			{	
				// The order of these cases does not matter here. The trailing comment about
				// setting LEN first refers to the export order.
				case AgtPCIE.EPCIEBlock.epcieBlockLen: 		return blockp_LEN;					// controls other fields, thus set first
				case AgtPCIE.EPCIEBlock.epcieBlockRsvd023: 	return blockp_RSVD023;
				case AgtPCIE.EPCIEBlock.epcieBlockAttr: 		return blockp_ATTR;
				case AgtPCIE.EPCIEBlock.epcieBlockRsvd013: 	return blockp_RSVD013;
				case AgtPCIE.EPCIEBlock.epcieBlockTc:			return blockp_TC;									
				case AgtPCIE.EPCIEBlock.epcieBlockRsvd017: 	return blockp_RSVD017;
				case AgtPCIE.EPCIEBlock.epcieBlockTyp: 		return blockp_TYPE;
				case AgtPCIE.EPCIEBlock.epcieBlockFmt: 		return blockp_FMT;
				case AgtPCIE.EPCIEBlock.epcieBlockRsvd007: 	return blockp_RSVD007;
				case AgtPCIE.EPCIEBlock.epcieBlockResource: 	return blockp_RESOURCE;
				case AgtPCIE.EPCIEBlock.epcieBlockIntAddr: 	return blockp_INTADDR;
				case AgtPCIE.EPCIEBlock.epcieBlockPatternTerm: return blockp_PATTERN_TERM;
				case AgtPCIE.EPCIEBlock.epcieBlockRepeat: 	return blockp_REPEAT;
				case AgtPCIE.EPCIEBlock.epcieBlockWaitRepeat: 	return blockp_WAITREPEAT;
				case AgtPCIE.EPCIEBlock.epcieBlock1stDwBe: 	return blockp_1STDWBE;
				case AgtPCIE.EPCIEBlock.epcieBlockLastDwBe: 	return blockp_LASTDWBE;
				case AgtPCIE.EPCIEBlock.epcieBlockCfgRsvd111: 	return blockp_CFG_RSVD111;
				case AgtPCIE.EPCIEBlock.epcieBlockCfgRegnum: 	return blockp_CFG_REGNUM;
				case AgtPCIE.EPCIEBlock.epcieBlockCfgExtRegNum: return blockp_CFG_EXTREGNUM;
				case AgtPCIE.EPCIEBlock.epcieBlockCfgRsvd107: return blockp_CFG_RSVD107;
				case AgtPCIE.EPCIEBlock.epcieBlockCfgFuncNum: 	return blockp_CFG_FUNCNUM;
				case AgtPCIE.EPCIEBlock.epcieBlockCfgDevNum: 	return blockp_CFG_DEVNUM;
				case AgtPCIE.EPCIEBlock.epcieBlockCfgBusNum: 	return blockp_CFG_BUSNUM;
				case AgtPCIE.EPCIEBlock.epcieBlockMem64AddrHi:	return blockp_MEM64_ADDRHI;
				case AgtPCIE.EPCIEBlock.epcieBlockMem64AddrLo:	return blockp_MEM64_ADDRLO;
				case AgtPCIE.EPCIEBlock.epcieBlockMem32Addr: 	return blockp_MEM32_ADDR;
				case AgtPCIE.EPCIEBlock.epcieBlockMsgCode: 	return blockp_MCODE;
				case AgtPCIE.EPCIEBlock.epcieBlockIoAddr: 		return blockp_IO_ADDR;
			}

			// Unknown properties read as 0, and setBlockProperty ignores them.
			return 0;
		}

		/// <summary>
		/// sets the given block property
		/// </summary>
		public void setBlockProperty(AgtPCIE.EPCIEBlock prop, uint val) 
		{
			switch (prop) 
			{	
				case AgtPCIE.EPCIEBlock.epcieBlockLen: 		blockp_LEN = val; break;					// controls other fields, thus set first
				case AgtPCIE.EPCIEBlock.epcieBlockRsvd023: 	blockp_RSVD023 = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockAttr: 		blockp_ATTR = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockRsvd013: 	blockp_RSVD013 = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockTc:			blockp_TC = val; break;									
				case AgtPCIE.EPCIEBlock.epcieBlockRsvd017: 	blockp_RSVD017 = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockTyp: 		blockp_TYPE = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockFmt: 		blockp_FMT = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockRsvd007: 	blockp_RSVD007 = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockResource: 	blockp_RESOURCE = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockIntAddr: 	blockp_INTADDR = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockPatternTerm: blockp_PATTERN_TERM = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockRepeat: 	blockp_REPEAT = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockWaitRepeat: 	blockp_WAITREPEAT = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlock1stDwBe: 	blockp_1STDWBE = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockLastDwBe: 	blockp_LASTDWBE = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockCfgRsvd111: 	blockp_CFG_RSVD111 = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockCfgRegnum: 	blockp_CFG_REGNUM = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockCfgExtRegNum: blockp_CFG_EXTREGNUM = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockCfgRsvd107: blockp_CFG_RSVD107 = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockCfgFuncNum: 	blockp_CFG_FUNCNUM = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockCfgDevNum: 	blockp_CFG_DEVNUM = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockCfgBusNum: 	blockp_CFG_BUSNUM = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockMem64AddrHi:	blockp_MEM64_ADDRHI = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockMem64AddrLo:	blockp_MEM64_ADDRLO = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockMem32Addr: 	blockp_MEM32_ADDR = val; break;
				// The alternate enum value writes the same reserved field as epcieBlockCfgRsvd111.
				case AgtPCIE.EPCIEBlock.epcieBlockCfgRsvd111n: 	blockp_CFG_RSVD111 = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockMsgCode: 	blockp_MCODE = val; break;
				case AgtPCIE.EPCIEBlock.epcieBlockIoAddr: 		blockp_IO_ADDR = val; break;
			}
		}

		/// <summary>
		/// inserts a property from the array to pos pos
		/// </summary>
		private void insertBlockPropertyToArray(ref byte[] b, int startpos, AgtPCIE.EPCIEBlock prop)
		{
			// Each record is one enum byte followed by a 4 byte little endian value. Example: LEN
			// 0x123 becomes [enum, 0x23, 0x01, 0x00, 0x00].
			b[startpos] = (byte)(int) prop;
			for(int i=0; i<4; i++)
				b[startpos+i+1] = (byte)(((getBlockProperty(prop) & (0xFFu << (8*i))) >> (8*i)));
		}

		/// <summary>
		/// exports the currently set blocks to the HW
		/// </summary>
		public byte[] exportBlockPropertiesToHW()
		{
			// content:
			//	Enum(1 Byte), uint32_t (4 Byte)
			byte[] b = new byte[23*5];
			int pos = 11*5;

			insertBlockPropertyToArray(ref b, 0*5, AgtPCIE.EPCIEBlock.epcieBlockLen);
			insertBlockPropertyToArray(ref b, 1*5, AgtPCIE.EPCIEBlock.epcieBlockRsvd023);
			insertBlockPropertyToArray(ref b, 2*5, AgtPCIE.EPCIEBlock.epcieBlockAttr);
			insertBlockPropertyToArray(ref b, 3*5, AgtPCIE.EPCIEBlock.epcieBlockRsvd013);
			insertBlockPropertyToArray(ref b, 4*5, AgtPCIE.EPCIEBlock.epcieBlockTc);
			insertBlockPropertyToArray(ref b, 5*5, AgtPCIE.EPCIEBlock.epcieBlockRsvd017);
			insertBlockPropertyToArray(ref b, 6*5, AgtPCIE.EPCIEBlock.epcieBlockTyp);
			insertBlockPropertyToArray(ref b, 7*5, AgtPCIE.EPCIEBlock.epcieBlockFmt);
			insertBlockPropertyToArray(ref b, 8*5, AgtPCIE.EPCIEBlock.epcieBlockRsvd007);
			insertBlockPropertyToArray(ref b, 9*5, AgtPCIE.EPCIEBlock.epcieBlock1stDwBe);
			insertBlockPropertyToArray(ref b, 10*5, AgtPCIE.EPCIEBlock.epcieBlockLastDwBe);

			// These tests are not exclusive, and the first match wins. A completion with TYPE 0x0A
			// matches none of them, so it exports no address fields and pos stays at slot 11.
			if (isCfgRequest())
			{
				insertBlockPropertyToArray(ref b, 11*5, AgtPCIE.EPCIEBlock.epcieBlockCfgRsvd111);
				insertBlockPropertyToArray(ref b, 12*5, AgtPCIE.EPCIEBlock.epcieBlockCfgRegnum);
				insertBlockPropertyToArray(ref b, 13*5, AgtPCIE.EPCIEBlock.epcieBlockCfgExtRegNum);
				insertBlockPropertyToArray(ref b, 14*5, AgtPCIE.EPCIEBlock.epcieBlockCfgRsvd107);
				insertBlockPropertyToArray(ref b, 15*5, AgtPCIE.EPCIEBlock.epcieBlockCfgFuncNum);
				insertBlockPropertyToArray(ref b, 16*5, AgtPCIE.EPCIEBlock.epcieBlockCfgDevNum);
				insertBlockPropertyToArray(ref b, 17*5, AgtPCIE.EPCIEBlock.epcieBlockCfgBusNum);
				// pos marks the first free 5 byte slot after the type specific fields. The
				// trailing properties start there, and the array is cut to that length.
				pos = 18*5;
			}
			else if (isMem64Request())
			{
				insertBlockPropertyToArray(ref b, 11*5, AgtPCIE.EPCIEBlock.epcieBlockMem64AddrHi);
				insertBlockPropertyToArray(ref b, 12*5, AgtPCIE.EPCIEBlock.epcieBlockMem64AddrLo);
				pos = 13*5;
			}
			else if (isMem32Request())
			{
				insertBlockPropertyToArray(ref b, 11*5, AgtPCIE.EPCIEBlock.epcieBlockMem32Addr);
				pos = 12*5;
			}
			else if (isMessage())
			{
				insertBlockPropertyToArray(ref b, 11*5, AgtPCIE.EPCIEBlock.epcieBlockMsgCode);
				pos = 12*5;
			}
			else if (isIORequest())
			{
				insertBlockPropertyToArray(ref b, 11*5, AgtPCIE.EPCIEBlock.epcieBlockIoAddr);
				pos = 12*5;
			}

			// When no type matched, pos is still slot 11 here. The trailing properties are then
			// written right after the common header fields.
			insertBlockPropertyToArray(ref b, pos, AgtPCIE.EPCIEBlock.epcieBlockResource);
			pos += 5;

			insertBlockPropertyToArray(ref b, pos, AgtPCIE.EPCIEBlock.epcieBlockRepeat);
			pos += 5;

			insertBlockPropertyToArray(ref b, pos, AgtPCIE.EPCIEBlock.epcieBlockPatternTerm);
			pos += 5;

			insertBlockPropertyToArray(ref b, pos, AgtPCIE.EPCIEBlock.epcieBlockWaitRepeat);
			pos += 5;

			insertBlockPropertyToArray(ref b, pos, AgtPCIE.EPCIEBlock.epcieBlockIntAddr);
			pos += 5;

			byte[] reduced_b = new byte[pos];
			Array.Copy(b, 0, reduced_b, 0, pos );

			return reduced_b;
		}

		/// <summary>
		/// imports the block properties from the send array.
		/// in case of on empty values in the array, these values are 
		/// ignored (they do not overwrite the tlp request)
		/// </summary>
		public void importBlockPropertiesFromHW(byte[] b, bool clearTLPFirst) 
		{
			// The clear happens before the length check, so a rejected array still wipes the
			// header when clearTLPFirst is set.
			if (clearTLPFirst == true)
				clearTLP();
			uint val;

			// invalid packet
			if ((b.Length % 5) != 0)
				return;

			int nrel = b.Length / 5;

			for(int i=0; i<nrel; i++)
			{
				// do not set empty values but ignore them
				if (b[i*5] == (byte) 0xFF)
					continue;

				// The value is rebuilt little endian from bytes 1..4 of the record, which mirrors
				// insertBlockPropertyToArray.
				val = b[i*5+1] + (uint)(b[i*5+2]<<8) + (uint)(b[i*5+3]<<16) + (uint)(b[i*5+4]<<24);
				setBlockProperty((AgtPCIE.EPCIEBlock)b[i*5], val);
			}
		}


		/// <summary>
		/// writes a single of the TLPRequest to the SI Memory
		/// </summary>
    public int writeLineToSIMemory(AgtPCIE.AgtPCIEExerciser exerciser, int porthandle)
		{
			if (!SI_Packet)
				return -1;

			if (exerciser == null)
				return -2;

			try
			{ 			
				writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiLen, (int)SI_LEN);
				writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiRsvd023, (int)SI_RSVD023);
				writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiAttr, (int)SI_ATTR); 
				writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiRsvd013, (int)SI_RSVD013); 
				writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiTc, (int)SI_TC);
				writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiRsvd017, (int)SI_RSVD017); 
				writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epcieSiTyp, (int)SI_TYPE); 
				writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiFmt, (int)SI_FMT); 
				writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiRsvd007, (int)SI_RSVD007); 	
				writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesi1stDwbe, (int)SI_1STDWBE); 	
				writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiLastDwbe, (int)SI_LASTDWBE); 	
				writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiReqId, (int)SI_REQID); 	

				if (isCfgRequest()) 
				{
					writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiCfgRsvd111, (int)SI_CFG_RSVD111); 
					writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiRegnum, (int)SI_CFG_REGNUM); 
					writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiExtRegnum, (int)SI_CFG_EXTREGNUM); 
					writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiCfgRsvd107, (int)SI_CFG_RSVD107); 
					writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiFunc, (int)SI_CFG_FUNCNUM); 
					writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiDev, (int)SI_CFG_DEVNUM); 
					writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiBus, (int)SI_CFG_BUSNUM); 
				}
				else if (isMem64Request()) 
				{
					writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiMem64AddrHi, (int)SI_MEM64_ADDRHI); 
					writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiMem64AddrLo, (int)SI_MEM64_ADDRLO); 
				}
				else if (isMem32Request()) 
				{
					writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiMemAddr, (int)SI_MEM32_ADDR); 
				}
				else if (isMessage()) 
				{
					writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiMsgCode, (int)SI_MCODE); 
				}
				else if (isIORequest())
				{
					writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiIoAddr, (int)SI_IO_ADDR); 
				}

				writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiResource, (int)SI_RESOURCE);
				writeSingleSIPropertyToHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiIntAddr, (int)SI_INTADDR);

				// payload of the single packet memory
				if (isDataToSend() && (SI_RESOURCE == 0))
				{
					System.Array b = SI_SiMem;
					exerciser.SiReqMemSet(porthandle, (int)SI_LEN*4, ref b);
				}
        
				return 0;
			} 
			catch (Exception)
			{
        // Any exception from the exerciser becomes -3. The earlier codes are -1 for the wrong
        // packet kind and -2 for a null exerciser.
        return -3;
			}
		}

		private void writeSingleSIPropertyToHardware(AgtPCIE.AgtPCIEExerciser exerciser, int porthandle, AgtPCIE.EPCIESi prop, int val)
		{
			exerciser.SiReqSet(porthandle, prop, val);
		}

		/// <summary>
		/// reads a single TLPRequest from the SI Memory
		/// </summary>
		public int readLineFromSIMemory(AgtPCIE.AgtPCIEExerciser exerciser, int porthandle, bool clearTLPFirst)
		{
			// The clear runs before the checks, so a call that returns -1 or -2 still wipes the
			// header.
			if (clearTLPFirst == true)
				clearTLP();

			if (!SI_Packet)
				return -1;

			if (exerciser == null)
				return -2;

			try
			{
				// LEN, FMT and TYPE are read before the type tests below, because those tests
				// decode the fields just read.
				SI_LEN = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiLen);
				SI_RSVD023 = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiRsvd023);
				SI_ATTR = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiAttr);
				SI_RSVD013 = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiRsvd013);
				SI_TC	= readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiTc);
				SI_RSVD017 = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiRsvd017);
				SI_TYPE	= readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epcieSiTyp);
				SI_FMT = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiFmt);
				SI_RSVD007 = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiRsvd007);
				SI_1STDWBE = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesi1stDwbe);
				SI_LASTDWBE	= readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiLastDwbe);
				SI_REQID = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiReqId);

				if (isCfgRequest()) 
				{
					SI_CFG_RSVD111 = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiCfgRsvd111);
					SI_CFG_REGNUM = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiRegnum);
					SI_CFG_EXTREGNUM = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiExtRegnum);
					SI_CFG_RSVD107 = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiCfgRsvd107);
					SI_CFG_FUNCNUM = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiFunc);
					SI_CFG_DEVNUM = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiDev);
					SI_CFG_BUSNUM = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiBus);
				}
				else if (isMem64Request()) 
				{
					SI_MEM64_ADDRHI = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiMem64AddrHi);
					SI_MEM64_ADDRLO = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiMem64AddrLo);
				}
				else if (isMem32Request()) 
				{
					SI_MEM32_ADDR = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiMemAddr);
				}
				else if (isMessage()) 
				{
					SI_MCODE = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiMsgCode); 
				}
				else if (isIORequest()) 
				{
					SI_IO_ADDR = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiIoAddr); 
				}

				SI_RESOURCE = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiResource);
				SI_INTADDR = readSingleSIPropertyFromHardware(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiIntAddr);
				byte[] memarray = new byte[0];
				// At most TLP_HEADER_LENGTH bytes are requested. The copy is further capped at the
				// length of si_simem, so it cannot overrun that array.
				int size = TLP_HEADER_LENGTH;
				System.Array mem = memarray;

				// always read the SI payload even if we do not depend on it because
				// this payload is exported to sequences so that they can be reloaded later.
				// if no response payload is created, we use a static array instead.
				if (isDataToSend())
				{
					if (SI_RESOURCE == 0)
						exerciser.SiCompMemGet(porthandle, size, ref size, out mem);
					else
						mem = null;

					if (mem != null)
					{
						if (size > SI_SiMem.Length)
							size = SI_SiMem.Length;

						Array.Copy(mem, SI_SiMem, size);
					}
				}
				
				return 0;
			}
			catch (Exception) 
			{
				return -3;
			}
		}

		private uint readSingleSIPropertyFromHardware(AgtPCIE.AgtPCIEExerciser exerciser, int porthandle, AgtPCIE.EPCIESi prop)
		{
			uint val = (uint)exerciser.SiReqGet(porthandle, prop);
			return val;
		}

		/// <summary>
		/// reads a single TLPRequest from the SI Memory
		/// </summary>
		public int readLineFromSICompletionMemory(AgtPCIE.AgtPCIEExerciser exerciser, int porthandle, bool clearTLPFirst, AgtPCIE.EPCIESiValResource res, int intaddr, int requested_length_bytes)
		{
			if (clearTLPFirst == true) 
				clearTLP();

			// This reader applies only to single packets that just record data and do not generate
			// it.
			if (!SI_Packet || (do_not_fake_data ==false))
				return -1;

			if (exerciser == null)
				return -2;

			try 
			{
				SI_LEN = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiLen);
				SI_RSVD023 = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiRsvd023);
				SI_ATTR = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiAttr);
				SI_EP = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiEp);
				SI_TD = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiTd);
				SI_RSVD013 = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiRsvd013);
				SI_TC	= readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiTc);
				SI_RSVD017 = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiRsvd017);
				SI_TYPE	= readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epcieSiTyp);
				SI_FMT = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiFmt);
				SI_RSVD007 = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiRsvd007);
				SI_1STDWBE = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesi1stDwbe);
				SI_LASTDWBE	= readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiLastDwbe);
				SI_TAG =  readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiReqTag);
				SI_REQID =  readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiReqId);

				// completion
				if (isCompletion())
				{
					SI_COMP_REQID = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiCompReqId);
					SI_COMP_COMPLID = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiCompComplId);
					SI_COMP_STATUS = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiCompStatus);
					SI_COMP_BYTECOUNT = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiCompByteCount);
					SI_COMP_BCM = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiCompBcm);
					SI_COMP_TAG = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiCompTag);
					SI_COMP_RSVD117 = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiCompRsvd117);
					SI_COMP_LOWERADDR = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiCompLowerAddr);
				}
				// requests
				else if (isCfgRequest()) 
				{
					SI_CFG_RSVD111 = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiCfgRsvd111);
					SI_CFG_REGNUM = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiRegnum);
					SI_CFG_EXTREGNUM = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiExtRegnum);
					SI_CFG_RSVD107 = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiCfgRsvd107);
					SI_CFG_FUNCNUM = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiFunc);
					SI_CFG_DEVNUM = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiDev);
					SI_CFG_BUSNUM = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiBus);
				}
				else if (isMem64Request()) 
				{
					SI_MEM64_ADDRHI = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiMem64AddrHi);
					SI_MEM64_ADDRLO = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiMem64AddrLo);
				}
				else if (isMem32Request()) 
				{
					SI_MEM32_ADDR = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiMemAddr);
				}
				else if (isMessage()) 
				{
					SI_MCODE = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiMsgCode); 
				}
				else if (isIORequest()) 
				{
					SI_IO_ADDR = readSingleSIComplPropertyFromHW(exerciser, porthandle, AgtPCIE.EPCIESi.epciesiIoAddr); 
				}
				
				// always read the SI payload even if we do not depend on it because
				// this payload is exported to sequences so that they can be reloaded later.
				// if no response payload is created, we use a static array instead.
				byte[] memarray = new byte[0];
				System.Array mem = memarray;

				// read actual payload data
				if (isDataToSend())
				{
					int newsize = 0;
					// force single packet length because this is not what
					// you get from hardware
					SI_LEN = (uint) requested_length_bytes / (uint)4;

					if (res == AgtPCIE.EPCIESiValResource.epciesiValResourceSiMem)
						exerciser.SiCompMemGet(porthandle, requested_length_bytes, ref newsize, out mem);
					else if (res == (AgtPCIE.EPCIESiValResource.epciesiValResourceInt))
					{
						try 
						{
							exerciser.DataMemRead(porthandle, intaddr, requested_length_bytes, ref newsize, out mem);
						} 
						catch (Exception e) 
						{
							bool handled = false;
							if (e is COMException) 
							{
								COMException c = (COMException) e;
								// Two COM error codes get specific messages. Any other failure
								// gets the generic message, and the method still returns 0.
								if (c.ErrorCode == -2147220975) 
								{
									MessageBox.Show(Form.ActiveForm, 
										"Unable to read Payload from Hardware\n"+
										"Payload cannot be read while Exerciser is running!",
										"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
									handled = true;
								}
								else if (c.ErrorCode == -2147220982) 
								{
									MessageBox.Show(Form.ActiveForm,
										"Unable to read payload from Hardware\n"+
										"Clock is invalid!",
										"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
									handled = true;
								}
							}
							if (!handled) 
								MessageBox.Show(Form.ActiveForm, "Unable to read Payload from Hardware!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					else
						mem = null; // out of range...
				
					// if response received from HW
					if (mem != null)
					{
						// copy the response from hardware into the orig data array
						origdata = new byte[newsize];
						Array.Copy(mem, origdata, newsize);
					}
				}
				return 0;
			} 
			catch (Exception) 
			{
				return -3;
			}
		}

		private uint readSingleSIComplPropertyFromHW(AgtPCIE.AgtPCIEExerciser exerciser, int porthandle, AgtPCIE.EPCIESi prop)
		{
			uint val = (uint)exerciser.SiCompGet(porthandle, prop);
			return val;
		}			
		
		/// <summary>
		/// inserts the tlp request into the memory of the hw at the defined memory position.
		/// </summary>
		public int insertLineToMemory(AgtPCIE.AgtPCIEExerciser exerciser, int porthandle, AgtPCIE.EPCIEHwChannel hwchannel, int line) 
		{
			if (SI_Packet)
				return -1;
				
			if (exerciser == null)
				return -2;

			try 
			{
				byte[] tmp = exportBlockPropertiesToHW();
				System.Array barray = tmp;
				exerciser.BlockLineInsert(porthandle, hwchannel, line, tmp.Length, ref barray);
				return 0;
			} 
			catch (Exception)
			{
				return -3;
			}
		}

		/// <summary>
		/// Reads a tlp request from a specified line from the memory.
		/// </summary>
		/// <param name="exerciser">Instance to an Agilent.E2960.SerialProtocolSuite.PCIeExerciser.ExerciserHW instance.</param>
		/// <param name="porthandle">Port handle for session that contains the TLP request.</param>
		/// <param name="hwchannel">HW-Channel that contains the memory information.</param>
		/// <param name="line">The memory line in the session that contains the TLP.</param>
		/// <returns>0 - Reading was successful; -1 - Invalid packet type; -2 - No instance of ExerciserHW; -3 - Reading failed;</returns>
		public int readLineFromMemory(AgtPCIE.AgtPCIEExerciser exerciser, int porthandle, AgtPCIE.EPCIEHwChannel hwchannel, int line) 
		{
			if (SI_Packet)
				return -1;
				
			if (exerciser == null)
				return -2;

			try 
			{
				byte[] memarray = new byte[0];
				System.Array mem = memarray;
				int size=0;
				exerciser.BlockLineRead(porthandle, hwchannel, line, ref size, out mem);
				byte[] b = new byte[size];
				Array.Copy(mem,b, b.Length);
				importBlockPropertiesFromHW(b, true);
				// These three properties are read back one at a time after the bulk import, so
				// their values override anything the line array held.
				blockp_WAITREPEAT = (uint)exerciser.BlockGet(porthandle, hwchannel, line, AgtPCIE.EPCIEBlock.epcieBlockWaitRepeat);
				blockp_PATTERN_TERM = (uint)exerciser.BlockGet(porthandle, hwchannel, line, AgtPCIE.EPCIEBlock.epcieBlockPatternTerm);			
				blockp_RESOURCE = (uint)exerciser.BlockGet(porthandle, hwchannel, line, AgtPCIE.EPCIEBlock.epcieBlockResource);
				return 0;
			} 
			catch (Exception)
			{
				return -3;
			}
		}


		// ------- Behavior Functions ----------



		/// <summary>
		/// check wether repeat is allowed or not
		/// </summary>
		public bool showRepeatSettingsAllowed() 
		{	
			if (!SI_Packet)
				return true;

			return false;
		}

		/// <summary>
		/// check wether data memory is shown or not.
		/// </summary>
		public bool showDataMemAllowed() 
		{	
			return isLengthUnreserved();
		}

		/// <summary>
		/// check wether data memory can be shown or not.
		/// </summary>
		public bool showDataMemCmpAllowed() 
		{	
			if (isDataToSend())
				return false;

			if (SI_Packet)
				return false;

			return isLengthUnreserved();
		}

		/// <summary>
		/// check wether data generator can be shown or not.
		/// </summary>
		public bool showDataGenAllowed() 
		{	
			return isLengthUnreserved();
		}

		// ----------

		/// <summary>
		/// check wether data memory is shown or not.
		/// </summary>
		public bool showDataSiMemAllowed() 
		{	
			if (SI_Packet)
				return isLengthUnreserved();

			return false;
		}

		/// <summary>
		/// checks wether or not the length fields of the pcie header can be activated
		/// </summary>
		/// <returns>true, if length can be used, false otherwise.</returns>
		public bool isLengthUnreserved()
		{
			// Length is usable for any packet with payload, and for any non-payload packet that is
			// neither a message nor a completion.
			return (isDataToSend() || !(isMessage() || isCompletion()));
		}

		/// <summary>
		/// check wether data generator is shown or not.
		/// </summary>
		public bool showIntMemAddressAllowed() 
		{	
			if (!SI_Packet) 
			{
				if (blockp_RESOURCE == 1 )
					return isLengthUnreserved();
			} 
			else 
			{
				if (blockp_RESOURCE == 1)
					return isLengthUnreserved();
			}
			return false;
		}

		//---------------

		/// <summary>
		/// returns the maximum allowed value for the requested resource (SI-MEM or INT-MEM)
		/// </summary>
		/// <returns></returns>
		public uint showMaxLengthValue() 
		{	
			if (SI_Packet) 
			{
				// range for data generator is only from 0 to 4
				if (SI_RESOURCE == 0) 
					return 4;
				// SI Memory range from 0 to 1024 qWords
				return 1024;
			}

			// For non single packets the length limit is 21 bits, 0x1FFFFF.
			return 0x1FFFFF;
		}

		/// <summary>
		/// determines, whether data has to be sent or not.
		/// </summary>
		/// <returns>returns true, if data has to be sent; false by default.</returns>
		public bool isDataToSend() 
		{
			// Bit 1 of FMT marks a packet with payload. FMT 2 and 3 send data, FMT 0 and 1 do not.
			// Example: FMT 3 gives (3 >> 1) % 2 = 1.
			if ((blockp_FMT>>1) %2 == 1)
				return true;
			return false;
		}

		/// <summary>
		/// determines, whether the tlp is a message or not.
		/// </summary>
		/// <returns>returns true, if the tlp is a message; false by default.</returns>
		public bool isMessage() 
		{
			// Bit 4 of TYPE marks a message. Any TYPE from 0x10 to 0x1F counts as a message,
			// whatever its lower bits are.
			if ((blockp_TYPE >> 4) % 2 == 1)
				return true;
			return false;
		}


		/// <summary>
		/// determines, whether the tlp is a completion or not.
		/// </summary>
		/// <returns>returns true, if the tlp is a completion; false by default.</returns>
		public bool isCompletion()
		{
      // Bit 3 of TYPE marks a completion. Example: TYPE 0x0A gives (0x0A >> 3) % 2 = 1, so the
      // packet counts as a completion.
      return Convert.ToBoolean((blockp_TYPE >> 3) % 2);
		}

		/// <summary>
		/// determines, whether the tlp is a config request or not.
		/// </summary>
		/// <returns>returns true, if the tlp is a confir request; false by default.</returns>
		public bool isCfgRequest() 
		{
			// This is true only when TYPE bits 4..2 equal 001, so TYPE is 0x04 to 0x07. Example:
			// TYPE 0x05 gives (0x05 >> 2) & 7 = 1.
			return (((blockp_TYPE>>2 ) & 0x7) == 0x01);
		}

		/// <summary>
		/// determines, whether the tlp is a general memory access request or not.
		/// </summary>
		/// <returns>returns true, if the tlp is a general memory access request; false by default.</returns>
		public bool isMem64Request() 
		{
			// TYPE bits 4..1 must be zero, so TYPE is 0 or 1. FMT bit 0 then picks the 4 DW header
			// that carries a 64 bit address. FMT 1 or 3 counts as a 64 bit access.
			return (((blockp_TYPE >> 1) & 0xF) == 0) && ((blockp_FMT & 0x01) == 0x01);
		}

		/// <summary>
		/// determines, whether the tlp is a general memory access request or not.
		/// </summary>
		/// <returns>returns true, if the tlp is a general memory access request; false by default.</returns>
		public bool isMem32Request() 
		{
			// This is the 3 DW counterpart of isMem64Request. It uses the same TYPE test, but FMT
			// bit 0 must be clear.
			return (((blockp_TYPE >> 1) & 0xF) == 0) && ((blockp_FMT & 0x01) != 0x01);
		}

		/// <summary>
		/// determines, whether the tlp is an io request or not.
		/// </summary>
		/// <returns>returns true, if the tlp is an io request; false by default.</returns>
		public bool isIORequest() 
		{
			// TYPE bits 4..1 equal 0001, so TYPE is 2 or 3.
			return (((blockp_TYPE >> 1) & 0xF) == 1);
		}

		/// <summary>
		/// Gets the type of the request.
		/// </summary>
		/// <value>PCIe request inside a TLP.</value>
		public override Request.REQUEST_TYPE getRequestType()
		{
			return REQUEST_TYPE.REQUEST_TYPE_TLP;
		}

		/// <summary>
		/// Builds a new field name for the TLP.
		/// </summary>
		public override string getNewFieldName(string fieldname)
		{
			// Packets that only record data are never marked as editable.
			if (do_not_fake_data == true)
				return fieldname;

			if (isFieldEditable(fieldname))
				return fieldname+"*";
			else
				return fieldname;
		}

		/// <summary>
		/// Creates a new errorstring for the given field.
		/// </summary>
		/// <param name="fieldname">The fieldname.</param>
		/// <param name="origvalue">The original value for the field.</param>
		/// <returns>Returns a new error string.</returns>
		public override string getNewErrorString(string fieldname, string origvalue)
		{
			if (fieldname.CompareTo("ECRC")==0)
				return "";
			if (fieldname.CompareTo("LCRC")==0)
				return "";
			if (fieldname.CompareTo("Length")==0)
				return "";
			if (fieldname.CompareTo("First DW BE")==0)
				return "";
			if (fieldname.CompareTo("Last DW BE")==0)
				return "";
				
			return origvalue;
		}

		/// <summary>
		/// Gets the value for the given fieldname of the TLP.
		/// </summary>
		public override string getFieldValue(string fieldname, string origvalue)
		{
			// completion packet
			if (do_not_fake_data == true)
			{
				if (fieldname.CompareTo("LCRC")==0)
						return "value not available";
				if (fieldname.CompareTo("ECRC")==0)
						return "value not available";
				if (fieldname.CompareTo("Sequence Number")==0)
					return "value not available";
				return origvalue;
			}

			// please keep the lexically order in this function so that you can find the behavior
			// of a field easier
			
			// behavior
			if (fieldname.CompareTo("Data")==0) 
			{
				if (isDataToSend()) 
				{
					if (!SI_Packet) 
					{
						switch (blockp_RESOURCE) 
						{
							case 2:		return "use data from data generator";
							case 1:		return "use data from memory at address 0x" + Convert.ToString((int)blockp_INTADDR,16);
						}
					} 
					else 
					{
						switch (SI_RESOURCE) 
						{
							case 2:		return "use data from data generator";
							// For resource 0 the raw value is kept, so that the payload text has
							// room.
							case 0:		return origvalue; // do not show this, more space for origvalue
							case 1:		return "use data from memory at address 0x" + Convert.ToString((int)blockp_INTADDR,16);
						}
					} 
				} 
				else if (isMessage()) 
				{
					return ""; // do not show this, more space for origvalue
				}
        else if (isCompletion())
        {
          return ""; // do not show this, more space for origvalue
        }
        else
        {
          if (!SI_Packet) 
          {
            switch (blockp_RESOURCE) 
            {
              case 1:		return "write data to memory to address 0x" + Convert.ToString((int)blockp_INTADDR,16);
              case 2:		return "compare with Data Generator";
              case 3:		return "discard";
            }
          } 
          else 
          {
            switch (SI_RESOURCE) 
            {
              case 1:		return "write data to memory to address 0x" + Convert.ToString((int)SI_INTADDR,16);
              case 2:		return "compare with Data Generator";
              case 0:		return "write data to Single Packet Memory";
            }
          }
        }
			}
			else if (fieldname.CompareTo("Length")==0) 
			{
				if (si_packet == true)
					return "" + blockp_LEN+" DWord";
			else 
					return "" + blockp_LEN+" DWord (Chunks Depend On Behavior)";
			} 
			else if (fieldname.CompareTo("LCRC")==0) 
			{
				return "Depends On Behavior";
			} 
			else if (fieldname.CompareTo("ECRC")==0) 
			{
				return "Depends On Behavior";
			} 
			else if (fieldname.CompareTo("Sequence Number")==0) 
			{
				return "Auto Generated";
			} 
			else if (fieldname.CompareTo("Tag")==0) 
			{
				return "Depends On Behavior";
			} 
			else if (fieldname.CompareTo("TLP Digest")==0) 
			{
				return "Depends On Behavior";
			}

			return origvalue;
		}

		/// <summary>
		/// Gets additional edit information for a given field.
		/// </summary>
		/// <param name="fieldname">The specific fieldname.</param>
		/// <returns>Helptext for a field.</returns>
		public override string getFieldEditInformation(string fieldname) 
		{ 
			if (do_not_fake_data == true)
				return "";

			return "";
		}


		/// <summary>
		/// Gets the possible values.
		/// </summary>
		public override string[] getPossibleFieldValues(string fieldname, string[] oldvalues) 
		{
			if (do_not_fake_data == true)
				return oldvalues;

			// old values for all other fields
			return oldvalues;
		}


		/// <summary>
		/// Query for a field value if it can be edited or not.
		/// </summary>
		public override bool isFieldEditable(string fieldname)
		{
			if (do_not_fake_data == true)
				return false;

			// constant strings are placed at the bottom
			if (fieldname.CompareTo("StartTag")==0) return false;										// start of tlp has no meaning
			if (fieldname.CompareTo("Sequence Number")==0) return false;						// sequence number auto generation by hardware
			if (fieldname.CompareTo("TLP Digest")==0) return false;									// digest calculated automatically by hardware
			if (fieldname.CompareTo("LCRC")==0) return false;													// lcrc auto generated
			if (fieldname.CompareTo("EndTag")==0) return false;												// always the same
			if (fieldname.CompareTo("TLP poisoned")==0) return false;									// bit not used at the moment
			if (fieldname.CompareTo("Tag")==0) return false;													// tag is assigned by hardware due to the request that it is responding to
			if (fieldname.CompareTo("Length")==0) return false;												// length is controlled by behavior
			if (fieldname.CompareTo("ECRC")==0) return false;													// ECRC is auto generated in hardware

			// from behavior
			if (fieldname.CompareTo("Requester ID")==0 || 
				fieldname.CompareTo("Bus Number (Requester)")==0 || 
				fieldname.CompareTo("Device Number (Requester)")==0 ||
				fieldname.CompareTo("Function Number (Requester)")==0) 
			{
				// within behavior no exerciser id is set, thus you can change it
				if (SI_Packet && !isCompletion())
					return true;
				return false;
			}

			// from behavior
			if (fieldname.CompareTo("Completer ID")==0 || 
				fieldname.CompareTo("Bus Number (Completer)")==0 || 
				fieldname.CompareTo("Device Number (Completer)")==0 || 
				fieldname.CompareTo("Function Number (Completer)")==0)
			{
				// within behavior not exerciser id is set, thus you can change it
				if (isCfgRequest())
					return true;

				// and in case of SI the completer is known
				if (SI_Packet && isCompletion())
					return true;

				return false;
			}

			// from behavior
			if (fieldname.CompareTo("Data")==0)
			{
				// edit mem-addr in data
				if (SI_Packet && SI_RESOURCE == 0) 
					return true;
				return false;
			}

			// behavior: completion status
			if (fieldname.CompareTo("Completion Status")==0) return false;
			if (fieldname.CompareTo("BCM")==0) return false;
			if (fieldname.CompareTo("Byte Count")==0) return false;
			if (fieldname.CompareTo("Lower Address")==0)	return false;
        
			if (fieldname.CompareTo("TC")==0) 
				return TC_Changeable;

			return true;
		}

		/// <summary>
		/// Imports a bit stream by the hardware.
		/// </summary>
		public override void importBitStreamFromProtocolWrapper(byte[] data) 
		{
			byte[] payload;
			importBitStreamFromProtocolWrapper(data, out payload, false);
		}

		/// <summary>
		/// Import of TLPRequest-Lines as bit stream from the exerciser.
		/// </summary>
		/// <param name="data">Bit array containing the TLPRequest-Lines.</param>
		/// <param name="payload">Returns the imported TLP payload.</param>
		public void importBitStreamFromProtocolWrapper(byte[] data, out byte[] payload, bool set_blockp_LEN_from_data) 
		{
			clearTLP();
			payload = null;

			// LLP, SDP header has 18 bytes, minimum TLP is 12 bytes (3 DW) --> 30 bytes
			// minimum is send with 4 bit wide lanes, thus 
			//  30 * 8 = 240 bits
			// are required *at least* to represent bit values; 4 bits can be packed in one byte of hardware
			// description
			if (data.Length < 120)
				throw new NotSupportedBitStreamException();

			// sdp start symbol
			byte tmp = 0;
			for (int n = 0; n < 8; n++) 
			{
				tmp <<= 1;
				// Each data byte holds one bit, MSB first. Eight entries make one byte, and the
				// first byte must be the start symbol 0xFB.
				tmp |= (byte) data[n];
			}

      if (tmp != 0xFB)
				throw new NotSupportedBitStreamException();

			// normal tlp header (12 bytes)
			// + header digest (4 bytes) (exerciser does not support for sending, but maybe we
			// will get packets from the analyzer with this option)
			//
			// read first the header -- attention: plus stp+llp+seq, because this is the
			// real tlp.
			try 
			{
				int i;
				for(i=0; i<TLP_HEADER_LENGTH; i++) 
				{

					// The header is parsed as it is read. Byte 0 sets FMT, and when FMT bit 0 is
					// clear only 12 header bytes are read.
					if ((i >= 12) && (blockp_FMT % 2 == 0))
						break;

					tmp = 0;
          for (int n = 0; n < 8; n++) 
          {
            tmp <<= 1;
            // The header starts at bit 24, after 3 bytes of start symbol and sequence number. Byte
            // i starts at 24 + 8*i.
            tmp |= (byte) data[24+i*8+n];
          }
					TLPHeader[i] = tmp;
				}

				// skip length setting because this is a special issue for the st behavior
				if (set_blockp_LEN_from_data == true)
					blockp_LEN = (uint)((TLPHeader[0x2] & 0x3)<<8) + (uint)TLPHeader[0x3];

				// datas to do after the header
				if (isDataToSend()) 
				{
					// The payload size is the header length in DW times 4. A length field of 0
					// gives an empty payload.
					payload = new byte[(((TLPHeader[0x2] & 0x3)<<8) + TLPHeader[0x3])*4];
					
					// if not enough data is sent, do no sent an exception, but fill the rest
					// with the rest of tlp, maybe it is a truncated one
					try 
					{
						for (int k=0; k<payload.Length; k++) 
						{
							tmp = 0;
							for (int pos=0; pos < 8; pos++) 
							{
								tmp <<= 1;
								// i still holds the count of header bytes, 12 or 16, so the
								// payload bits start right after the header.
								tmp |= (byte) data[24+i*8+k*8+pos];
							}
							payload[k] = tmp;
						}
					} 
					catch (Exception) 
					{
						// out of sight exception....		
					}

					// internal data representation
					// copy max length into the client array
					try 
					{
						if (SI_Packet && (SI_RESOURCE == 0)) 
							Array.Copy(payload, 0, SI_SiMem, 0, SI_LEN*4);

						if (do_not_fake_data) 
						{
							origdata = new byte[blockp_LEN*4];
							Array.Copy(payload, 0, origdata, 0, blockp_LEN*4);
						}
					} 
					catch (Exception) 
					{
						// could not get data into memory thus nevermind.
					}
				} 
        else
				{
					payload = null;
				}
			}
			catch (Exception) 
			{
				// maybe the header could not be parsed correctly
			}
		}

		/// <summary>
		/// Exports a TLPRequest-Bit-Stream from the packet, thus the payload memory is in fact
		/// ignored.
		/// </summary>
		/// <returns>Returns a bit stream representation of the tlp request.</returns>
		public override byte[] exportBitStreamToProtocolWrapper()
		{
			// helper
			int i, j, maxval;

			// number of bytes of packet: STP + SEQ (3), header (12), LCRC (4), END (1)
			int headersize = 20;

			// true, if the header has a fourth dword
			bool senddata = false;

			// digest
			bool digest = false;

			// set digest for usage
			digest = reqbeh_TD == 1 ? true : false;

			// 4 DW header
			if ((blockp_FMT % 2 == 1)) 
			{
				senddata = true;
				headersize += 4;
			}

			// if just something is to send, set length - automatical
			// this is special for the STs - if only one packet is sent, the length 
			// is allowed in the requests to be > 0 even if the packet is no completion!
			// this is why we use the && condition
			if (do_not_fake_data && isDataToSend() ||
				(SI_Packet && isDataToSend() && SI_RESOURCE==0)) 
			{
				headersize += (int)(blockp_LEN)*4;
				header[0x2] &= 0xFC;
				header[0x2] |= (byte)((blockp_LEN & 0x300)>>8);
				// The 10 bit length is written into bytes 2..3. Example: LEN 0x123 gives byte 2
				// low bits 01 and byte 3 0x23. LEN 1024 is written as 0.
				header[0x3] = (byte)(blockp_LEN & 0xff);
			} 
			else 
			{
				if (isDataToSend())
					headersize += 4;
				// only set length in case of non completion packet
				if (isLengthUnreserved() == true) 
				{
					header[0x2] &= 0xFC;
					header[0x3] = 0x01;
				} 
				else 
				{
					header[0x2] &= 0xFC;
					header[0x3] = 0x00;
				}
			}

			// if endpoint digest, one empty dword is reserved in header
			if (digest) 
			{
				headersize += 4;
				// Bit 7 of header[2] marks the digest, which adds 4 more bytes.
				header[0x2] |= 0x1 << 7;
			} 
			else 
			{
				header[0x2] &= 0x7F;
			}

			// construct a byte array for the exerciser - this array can be transmitted
			// completely
			byte[] data = new byte[headersize*8];


			// insert start of packet
			for(i=0; i<8; i++)
						data[i] = (byte) ((0xFB >> (7-i)) & 0x01);

			// insert header
			for(i=0; i<TLP_HEADER_LENGTH; i++) 
			{
				if ((i >= 12) && (senddata == false))
					break;

				for(j=0; j<8; j++) 
				{
					data[24+i*8+j] = (byte) ((TLPHeader[i] >> (7-j)) & 0x01);
				}
			} 
			// headerbytes is 12 or 16, so the payload bits begin right after the header.
			int headerbytes = i;

			// insert payload
			if (do_not_fake_data && isDataToSend() || 
				(SI_Packet && isDataToSend() && SI_RESOURCE==0)) 
			{
				maxval = (int)blockp_LEN*4;
				try 
				{
					for (i=0; i<maxval; i++) 
					{
						for(j=0; j<8; j++) 
						{
							data[24+headerbytes*8+i*8+j] = do_not_fake_data ? 
								(byte) ((origdata[i] >> (7-j)) & 0x01) : 
								(byte) ((SI_SiMem[i] >> (7-j)) & 0x01);
						}
					}
				}
				catch (Exception)  
				{
					// SiMem may be bogus or empty
				}
			} 

			// insert end of packet
			byte tmp = 0xFD;

			for(int k=7; k>=0; k--)
					data[data.Length-1-k] = (byte) ((tmp >> k) & 0x01);

			return data;
		}

		/// <summary>
		/// Imports the TLP-request from an XML file.
		/// </summary>
		public override void importFromXML(XmlValidatingReader reader) 
		{

			clearTLP();

			while (reader.Read()) 
			{
				XmlNodeType nType = reader.NodeType;

				switch (nType) 
				{
					case XmlNodeType.Element:
						if (reader.Name == "Header") 
						{
							string base64 = reader.ReadElementString();
							// The header is replaced as a whole. A base64 value that does not
							// decode to 16 bytes still replaces it, because this path bypasses the
							// TLPHeader length check.
							header = Convert.FromBase64String(base64);
						} 
						else if (reader.Name == "Payload") 
						{
							if (si_packet == true) 
							{
								string base64 = reader.ReadElementString();
								// The payload is taken only when single packet memory already
								// exists, which the constructor ensures for single packets.
								if (SI_SiMem != null)
									si_simem = Convert.FromBase64String(base64);
							}
						} 

						// DETERMINE BLOCK PROPERTIES
						// Length
						else if (reader.Name == "BLOCK_LEN") 
						{						
							// The XML block values go through setBlockProperty, so the LEN masking
							// and the resource length cut also apply on load.
							setBlockProperty(AgtPCIE.EPCIEBlock.epcieBlockLen, uint.Parse(reader.ReadElementString()));
						}
						// Resource
						else if (reader.Name == "BLOCK_RESOURCE") 
						{						
							setBlockProperty(AgtPCIE.EPCIEBlock.epcieBlockResource, uint.Parse(reader.ReadElementString()));
						}
						// Int.Address
						else if (reader.Name == "BLOCK_INTADDR") 
						{						
							setBlockProperty(AgtPCIE.EPCIEBlock.epcieBlockIntAddr, uint.Parse(reader.ReadElementString()));
						}
						// Pattern Term
						else if (reader.Name == "BLOCK_PATTERN_TERM") 
						{						
							setBlockProperty(AgtPCIE.EPCIEBlock.epcieBlockPatternTerm, uint.Parse(reader.ReadElementString()));
						}
						// Repeat
						else if (reader.Name == "BLOCK_REPEAT") 
						{						
							setBlockProperty(AgtPCIE.EPCIEBlock.epcieBlockRepeat, uint.Parse(reader.ReadElementString()));
						}
						// Wait Repeat
						else if (reader.Name == "BLOCK_WAITREPEAT") 
						{						
							setBlockProperty(AgtPCIE.EPCIEBlock.epcieBlockWaitRepeat, uint.Parse(reader.ReadElementString()));
						}

						break;
					case XmlNodeType.EndElement:
						if (reader.Name == "TLPRequest") 
						{
							// Reading stops at the closing TLPRequest tag, which leaves the reader
							// positioned for the caller.
							return;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Exports the TLP request as XML formated string.
		/// </summary>
		public override string exportAsXML() 
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(1000);
			sb.Append("<TLPRequest>\n");

			// request header
			sb.Append("<Header>\n");
			sb.Append(Convert.ToBase64String(header));
			sb.Append("</Header>\n");

			// request payload if request is
			// an SP with SI Memory
			if ((si_packet == true) && isDataToSend() && (SI_RESOURCE == 0)) 
			{
				sb.Append("<Payload>");
				sb.Append(Convert.ToBase64String(si_simem));
				sb.Append("</Payload>\n");
			}

			// the block properties
			// Length
			sb.Append("<BLOCK_LEN>" + getBlockProperty(AgtPCIE.EPCIEBlock.epcieBlockLen) + "</BLOCK_LEN>\n");
			// Resource
			sb.Append("<BLOCK_RESOURCE>" + getBlockProperty(AgtPCIE.EPCIEBlock.epcieBlockResource) + "</BLOCK_RESOURCE>\n");
			// Int.Address
			sb.Append("<BLOCK_INTADDR>" + getBlockProperty(AgtPCIE.EPCIEBlock.epcieBlockIntAddr) + "</BLOCK_INTADDR>\n");
			// Pattern Term
			sb.Append("<BLOCK_PATTERN_TERM>" + getBlockProperty(AgtPCIE.EPCIEBlock.epcieBlockPatternTerm) + "</BLOCK_PATTERN_TERM>\n");
			// Repeat
			sb.Append("<BLOCK_REPEAT>" + getBlockProperty(AgtPCIE.EPCIEBlock.epcieBlockRepeat) + "</BLOCK_REPEAT>\n");
			// Wait Repeat
			sb.Append("<BLOCK_WAITREPEAT>" + getBlockProperty(AgtPCIE.EPCIEBlock.epcieBlockWaitRepeat) + "</BLOCK_WAITREPEAT>\n");

			sb.Append("</TLPRequest>\n");

			return sb.ToString();
		}
    #region TLP Test Case Generation

    private static ArrayList _requestPatterns = new ArrayList();
	
    /// <summary>
    /// Reads in TLP request pattern from "pcie_patterns.xml"
    /// The file must exist in the directory that is specified
    /// by the registry key (see below)
    /// </summary>
    public static void ReadTLPRequestsFromPatternFile()
    {
        _requestPatterns.Clear();

        const string REG_KEY = @"Software\Agilent\Agilent E2960 Serial Protocol Tester XC";
        // The key is opened for reading only. A missing key leaves the pattern
        // list empty.
        RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(REG_KEY, false);

        if (registryKey != null)
        {
            string patternfileDirectory = (string)registryKey.GetValue("PatternDefinitionDirectory");

            // abort when the pattern directory entry does not exist in the registry
            if (patternfileDirectory == null)
            {
                return;
            }

            // Both definition files must exist, otherwise no patterns are loaded.
            if (System.IO.Directory.Exists(patternfileDirectory) && 
                    System.IO.File.Exists(patternfileDirectory + "\\pcie_protocols.xml") &&
                    System.IO.File.Exists(patternfileDirectory + "\\pcie_patterns.xml"))
            {
				
                Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools.XMLProtocolParser protocolParser = new Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools.XMLProtocolParser();
                protocolParser.ParseProtocolFile(patternfileDirectory + "\\pcie_protocols.xml");

                Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools.XMLPatternParser patternParser = new Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools.XMLPatternParser();
                patternParser.ParsePatternFile(patternfileDirectory + "\\pcie_patterns.xml", protocolParser.Protocols);
				
                foreach (Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools.XMLPatternParser.Pattern pattern in patternParser.Patterns)
                {
                    string tag = "0", type="0", fmt="0";
                    foreach (Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools.XMLPatternParser.PatternField field in pattern.Fields)
                    {
                        if (field.Name == "Start Tag")
                        {
                            if (field.Format == "hex")
                            {
                                tag = Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses.GlobalFunctions.HexStringToBinaryString(field.Value);
                            }
                            else if (field.Format == "binary")
                            {
                                tag = field.Value;
                            }
                            else if (field.Format == "integer")
                            {
                                tag =  Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses.GlobalFunctions.DecStringToBinaryString(field.Value);
                            }
                            else
                            {
                                System.Console.WriteLine("!!!!!!!!!!! The Field " + field.Name + " uses an unknown format: " + field.Format + "!!!");
                            }
                        }
                    
                        if (field.Name == "Type")
                        {
                            if (field.Format == "hex")
                            {
                                type = Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses.GlobalFunctions.HexStringToBinaryString(field.Mask);
                            }
                            else if (field.Format == "binary")
                            {
                                type = field.Mask;
                            }
                            else if (field.Format == "integer")
                            {
                                type =  Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses.GlobalFunctions.DecStringToBinaryString(field.Mask);
                            }
                            else
                            {
                                System.Console.WriteLine("!!!!!!!!!!! The Field " + field.Name + " uses an unknown format: " + field.Format + "!!!");
                            }
                        }
                        if (field.Name == "Fmt")
                        {
                            if (field.Format == "hex")
                            {
                                fmt = Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses.GlobalFunctions.HexStringToBinaryString(field.Mask);
                            }
                            else if (field.Format == "binary")
                            {
                                fmt = field.Mask;
                            }
                            else if (field.Format == "integer")
                            {
                                fmt =  Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses.GlobalFunctions.DecStringToBinaryString(field.Mask);
                            }
                            else
                            {
                                System.Console.WriteLine("!!!!!!!!!!! The Field " + field.Name + " uses an unknown format: " + field.Format + "!!!");
                            }
                        }
                    }

                    // A pattern is kept only when its start tag is 0xFB and the Type and Fmt masks
                    // contain no zero bit. A fully specified mask marks a complete TLP.
                    if (tag ==  Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses.GlobalFunctions.HexStringToBinaryString("FB") && 
                        type.IndexOf('0')==-1 && 
                        fmt.IndexOf('0')==-1)
                    {
                        _requestPatterns.Add(pattern);
                    }
                }
            }
        }
    }

    /// <summary>
    /// returns the patterns that can be handled as tlp packets
    /// </summary>
    /// <returns>string array with pattern descriptions</returns>
    public static string[] GetRequestNames()
    {
        ArrayList returnList = new ArrayList();
        foreach (Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools.XMLPatternParser.Pattern p in _requestPatterns)
        {
            // Only the part after the last dot is returned. A name without a dot is returned
            // whole.
            returnList.Add(p.Name.Substring(p.Name.LastIndexOf('.')+1));
        }
        return (string[])returnList.ToArray(typeof(string));
    }

    private static uint fieldToUInt32(Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools.XMLPatternParser.PatternField field)
    {
        if (field.Format == "hex")
        {
            return Convert.ToUInt32(Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses.GlobalFunctions.HexStringToBinaryString(field.Value), 2);
        }
        else if (field.Format == "binary")
        {
            return Convert.ToUInt32(field.Value, 2);
        }
        else if (field.Format == "integer")
        {
            return Convert.ToUInt32(Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses.GlobalFunctions.DecStringToBinaryString(field.Value), 2);
        }
        else
        {
            System.Console.WriteLine("!!!!!!!!!!! The Field " + field.Name + " uses an unknown format: " + field.Format + "!!!");
        }
        // An unknown format is logged and gives 0.
        return 0;
    }

    private static ulong fieldToUInt64(Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools.XMLPatternParser.PatternField field)
    {
        if (field.Format == "hex")
        {
            return Convert.ToUInt64(Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses.GlobalFunctions.HexStringToBinaryString(field.Value), 2);
        }
        else if (field.Format == "binary")
        {
            return Convert.ToUInt64(field.Value, 2);
        }
        else if (field.Format == "integer")
        {
            return Convert.ToUInt64(Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses.GlobalFunctions.DecStringToBinaryString(field.Value), 2);
        }
        else
        {
            System.Console.WriteLine("!!!!!!!!!!! The Field " + field.Name + " uses an unknown format: " + field.Format + "!!!");
        }
        return 0;
    }

    /// <summary>
    /// returns a new tlp requests that is construced according to the rules specified
    /// in the pattern files.
    /// </summary>
    /// <param name="index">index of the requested pattern</param>
    /// <param name="sendimmed">true, if the request is sent emmediatly</param>
    /// <returns>a fine new TLPRequesat object</returns>
    public static TLPRequest GetRequest(int index, bool sendimmed)
    {
        // create new request
        TLPRequest request = new TLPRequest(sendimmed, false);

        // get the pattern for the request
        Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools.XMLPatternParser.Pattern pattern =
            (Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools.XMLPatternParser.Pattern)_requestPatterns[index];

        // iterate over all fields of the pattern
        foreach (Agilent.BRARENIA.SPT.SerialProtocolSuite.Tools.XMLPatternParser.PatternField field in pattern.Fields)
        {
            System.Console.WriteLine(field.Name + ": " + fieldToUInt64(field));

            // fill tlp rquest with relevant values

            // fmt
            if (field.Name == "Fmt")
            {
                // The fields are applied in pattern order. A Length field is masked according to
                // the single packet state that sendimmed fixes in the constructor.
                request.blockp_FMT = fieldToUInt32(field);
            }
            // type
            else if (field.Name == "Type")
            {
                request.blockp_TYPE   = fieldToUInt32(field);
            }
            // tc
            else if (field.Name == "TC")
            {
                request.blockp_TC = fieldToUInt32(field);
            }
            // len
            else if (field.Name == "Length")
            {
                request.blockp_LEN = fieldToUInt32(field);
                System.Console.WriteLine("LEN: " + request.blockp_LEN);
            }
            // 64 bit address
            else if (field.Name == "Address 64b")
            {
                // The pattern value is a DW address, so it is shifted left by 2 to get a byte
                // address. Example: DW address 0x10 becomes byte address 0x40.
                UInt64 addr = fieldToUInt64(field) << 2;
                request.blockp_MEM64_ADDRHI = Convert.ToUInt32((addr & 0xFFFFFFFF00000000) >> 32);
                request.blockp_MEM64_ADDRLO = Convert.ToUInt32(addr & 0xFFFFFFFF);
            }
            // 32 bit address (bug in pattern file, so for now both adresses are set)
            else if (field.Name == "Address 32b")
            {
                // The 32 bit memory address and the IO address share header bytes 8..11, so the
                // second write stores the same value again.
                request.blockp_MEM32_ADDR = fieldToUInt32(field) << 2;
                request.blockp_IO_ADDR = fieldToUInt32(field) << 2;
            }
            // bus number
            else if (field.Name == "Bus Number")
            {
                request.blockp_CFG_BUSNUM = fieldToUInt32(field);
            }
            // device number
            else if (field.Name == "Device Number")
            {
                request.blockp_CFG_DEVNUM = fieldToUInt32(field);
            }
            // function number
            else if (field.Name == "Function Number")
            {
                request.blockp_CFG_FUNCNUM = fieldToUInt32(field);
            }
            // dw-be last
            else if (field.Name == "Last DW BE")
            {
                request.blockp_LASTDWBE = fieldToUInt32(field);
            }
            // dw-be first
            else if (field.Name == "First DW BE")
            {
                request.blockp_1STDWBE = fieldToUInt32(field);
            }
            // message code
            else if (field.Name == "Message Code")
            {
                request.blockp_MCODE = fieldToUInt32(field);
            }
        }
        return request;
    }
    #endregion
  }
}
