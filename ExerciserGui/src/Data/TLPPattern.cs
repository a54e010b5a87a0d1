/*
 * Keeps one 32-byte match pattern for a PCIe TLP as two parallel byte arrays, data and mask: bytes
 * 0-15 hold the header and bytes 16-31 the payload. Header fields are exposed as PatternValue
 * properties, each built from its bytes by bit mask and shift. getPatternProperty and
 * setPatternProperty route an exerciser pattern enum to those properties; hardware and XML
 * transfers use the eight whole-dword views, while the protocol wrapper stream is built bit by bit
 * from the arrays. A static list filled by ReadTLPPatternsFromPatternFile backs GetPatternNames
 * and GetPattern, so that loader must run first. Many properties share bytes or are aliases, so
 * writing one can change what another returns.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using Agilent.BRARENIA.SPT.SerialProtocolSuite;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data
{
	public partial class TLPPattern : Pattern
	{
        #region Protocol Equipment Specific Constants
		/// <summary>
		/// Sixteen header bytes plus sixteen payload bytes. The PatternData and PatternMask setters
		/// accept only arrays of exactly this length, and the loops in clearPattern and
		/// exportToProtocolWrapper run up to it.
		/// </summary>
		public const int TLP_PATTERN_LENGTH = 32;
        #endregion

		/// <summary>
		/// One field's value and its match mask. The bits are moved down so the field's lowest bit
		/// sits at bit 0; for example, TC is returned as a number from 0 to 7 rather than in bits
		/// 4-6 of byte 1.
		/// </summary>
		public struct PatternValue
		{
			public uint Data;
			public uint Mask;
		}

		/// <summary>
		/// Reads a field from groups of four numbers (byte index, byte mask, right shift, left
		/// shift). For each group it takes the masked byte, moves it down by the offset and up by
		/// the shift, and ORs it into the result. Data and mask go through the same steps, so their
		/// bits stay aligned.
		/// </summary>
		private PatternValue getPatternValue(params int[] paramList)
		{
			PatternValue val = new PatternValue();
			val.Data = 0;
			val.Mask = 0;
			int i = 0;
			// A count that is not a multiple of 4 would leave a partial group, so the call is
			// rejected before anything is read.
			if (paramList.Length % 4 != 0)
			{
				throw new ArgumentException("paramList has wrong number of arguments (" + paramList.Length +
					"), must be multiple of 4!");
			}
			// With whole groups guaranteed, the loop stops exactly after the last group; with no
			// arguments, it returns 0 for both Data and Mask.
			while (paramList.Length > i + 3)
			{
				int idx = paramList[i++];
				int mask = paramList[i++];
				int offset = paramList[i++];
				int shift = paramList[i++];
				// A group whose byte index is beyond the arrays is skipped rather than throwing,
				// and it adds nothing to the result.
				if (idx < patternData.Length)
				{
					val.Data |= (uint)(((patternData[idx] & mask) >> offset) << shift);
					val.Mask |= (uint)(((patternMask[idx] & mask) >> offset) << shift);
				}
			}
			return val;
		}

		/// <summary>
		/// Ten-bit field: the low two bits of byte 2 become bits 8-9, and all of byte 3 supplies
		/// bits 0-7. For example, byte 2 = 0x01 and byte 3 = 0x20 give ((0x01 &amp; 0x03) &lt;&lt;
		/// 8) | 0x20 = 0x120, which is 288.
		/// </summary>
		public PatternValue pattern_LEN // Length of data payload in DWs
		{
			get { return getPatternValue(2, 0x03, 0, 8, 3, 0xFF, 0, 0); }
			// The setter passes groups of five numbers per byte. For every field here, the second
			// number is the bitwise complement of the getter's byte mask (0xFC against 0x03), and
			// the third is the getter's mask moved to the field's value bits (0x300 here). When a
			// field changes position, edit both argument lists together.
			set { setPatternValue(value, 2, 0xFC, 0x300, 8, 0, 3, 0, 0xFF, 0, 0); }
		}

		/// <summary>
		/// Byte 2 is shared by five fields: bits 0-1 are the top of LEN, bits 2-3 this field, bits
		/// 4-5 ATTR, bit 6 EP and bit 7 TD. Each getter masks only its own bits, so they can be
		/// read independently.
		/// </summary>
		public PatternValue pattern_RSVD023 // reserved bits
		{
			get { return getPatternValue(2, 0x0C, 2, 0); }
			set { setPatternValue(value, 2, 0xF3, 0x03, 0, 2); }
		}

		public PatternValue pattern_ATTR // attribute: relax-ordering, no-snoop
		{
			get { return getPatternValue(2, 0x30, 4, 0); }
			set { setPatternValue(value, 2, 0xCF, 0x03, 0, 4); }
		}

		public PatternValue pattern_EP // error-poisoned flag
		{
			get { return getPatternValue(2, 0x40, 6, 0); }
			set { setPatternValue(value, 2, 0xBF, 0x01, 0, 6); }
		}

		public PatternValue pattern_TD // digest presence flag
		{
			get { return getPatternValue(2, 0x80, 7, 0); }
			set { setPatternValue(value, 2, 0x7F, 0x01, 0, 7); }
		}
    
		/// <summary>
		/// Byte 1 holds this field in bits 0-3, TC in bits 4-6 and RSVD017 in bit 7.
		/// </summary>
		public PatternValue pattern_RSVD013
		{
			get { return getPatternValue(1, 0x0F, 0x00, 0x00); }
			set { setPatternValue(value, 1, 0xF0, 0x0F, 0, 0); }
		}

		public PatternValue pattern_TC // traffic class
		{
			get { return getPatternValue(1, 0x70, 4, 0); }
			set { setPatternValue(value, 1, 0x8F, 0x07, 0, 4); }
		}
    
		public PatternValue pattern_RSVD017
		{
			get { return getPatternValue(1, 0x80, 7, 0); }
			set { setPatternValue(value, 1, 0x7F, 0x01, 0, 7); }
		}

		/// <summary>
		/// Byte 0 holds TYPE in bits 0-4, FMT in bits 5-6 and RSVD007 in bit 7. Together the three
		/// getters cover the whole byte.
		/// </summary>
		public PatternValue pattern_TYPE
		{
			get { return getPatternValue(0x00, 0x1F, 0x00, 0x00); }
			set { setPatternValue(value, 0x00, 0xE0, 0x1F, 0, 0); }
		}

		/// <summary>
		/// Returns 0 to 3. In the import and export methods, bit 0 set means the header is 16 bytes
		/// instead of 12. In exportToProtocolWrapper, bit 1 set also adds the 16 payload bytes.
		/// </summary>
		public PatternValue pattern_FMT // format of TLP
		{
			get { return getPatternValue(0x00, 0x60, 0x05, 0x00); }
			set { setPatternValue(value, 0x00, 0x9F, 0x03, 0, 5); }
		}

		public PatternValue pattern_RSVD007
		{
			get { return getPatternValue(0x00, 0x80, 0x07, 0x00); }
			set { setPatternValue(value, 0x00, 0x7F, 0x01, 0, 7); }
		}

		/// <summary>
		/// Byte 7 is split into nibbles: bits 0-3 here and bits 4-7 in LASTDWBE. MCODE reads the
		/// same byte 7 as a whole, so the three share storage.
		/// </summary>
		public PatternValue pattern_1STDWBE // first double word BE
		{
			get { return getPatternValue(7, 0x0F, 0x00, 0x00); }
			set { setPatternValue(value, 7, 0xF0, 0x0F, 0, 0); }
		}

		public PatternValue pattern_LASTDWBE // last double word BE
		{
			get { return getPatternValue(7, 0xF0, 0x04, 0x00); }
			set { setPatternValue(value, 7, 0x0F, 0x0F, 0, 4); }
		}

		/// <summary>
		/// Byte 6 is also where the completion fields STATUS (bits 5-7), BCM (bit 4) and the top of
		/// BYTECOUNT (bits 0-3) live. Setting TAG changes all three of them.
		/// </summary>
		public PatternValue pattern_TAG // tag assigned by transaction
		{
			get { return getPatternValue(6, 0xFF, 0x00, 0x00); }
			set { setPatternValue(value, 6, 0x00, 0xFF, 0, 0); }
		}

		/// <summary>
		/// Sixteen bits, with byte 4 as the high byte and byte 5 as the low byte. For example,
		/// bytes 0x12 and 0x34 read as 0x1234. COMP_COMPLID is an alias of this property.
		/// </summary>
		public PatternValue pattern_REQID // byte 5 of PCIe v1.1 spec.
		{
			get { return getPatternValue(4, 0xFF, 0x00, 0x08, 5, 0xFF, 0x00, 0x00); }
			set { setPatternValue(value, 4, 0x00, 0xFF00, 8, 0, 5, 0x00, 0xFF, 0, 0); }
		}

		/// <summary>
		/// Bytes 8-11 carry the configuration fields. The same bytes are also HEADER_DW2, the
		/// 32-bit memory and IO address and the completion requester ID, tag and lower address, so
		/// these properties overwrite one another.
		/// </summary>
		public PatternValue pattern_CFG_RSVD111 // reserved bits
		{
			get { return getPatternValue(11, 0x03, 0, 0); }
			set { setPatternValue(value, 11, 0xFC, 0x03, 0, 0); }
		}

		public PatternValue pattern_CFG_REGNUM // register number
		{
			get { return getPatternValue(11, 0xFC, 0x02, 0x00); }
			set { setPatternValue(value, 11, 0x03, 0x3F, 0, 2); }
		}

		public PatternValue pattern_CFG_EXTREGNUM // extended register number
		{
			get { return getPatternValue(10, 0x0F, 0x00, 0x00); }
			set { setPatternValue(value, 10, 0xF0, 0x0F, 0, 0); }
		}

		public PatternValue pattern_CFG_RSVD107
		{
			get { return getPatternValue(10, 0xF0, 0x04, 0x00); }
			set { setPatternValue(value, 10, 0x0F, 0x0F, 0, 4); }
		}

		public PatternValue pattern_CFG_FUNCNUM // function number
		{
			get { return getPatternValue(9, 0x07, 0x00, 0x00); }
			set { setPatternValue(value, 9, 0xF8, 0x07, 0, 0); }
		}

		/// <summary>
		/// Takes bits 3-7 of byte 9, while FUNCNUM takes bits 0-2. For example, byte 9 = 0x2B gives
		/// device (0x2B &amp; 0xF8) &gt;&gt; 3 = 5 and function 0x2B &amp; 0x07 = 3.
		/// </summary>
		public PatternValue pattern_CFG_DEVNUM // device number
		{
			get { return getPatternValue(9, 0xF8, 0x03, 0x00); }
			set { setPatternValue(value, 9, 0x07, 0x1F, 0, 3); }
		}

		public PatternValue pattern_CFG_BUSNUM // bus number
		{
			get { return getPatternValue(8, 0xFF, 0x00, 0x00); }
			set { setPatternValue(value, 8, 0x00, 0xFF, 0, 0); }
		}

		/// <summary>
		/// Has no storage of its own: reading or writing it is the same as using HEADER_DW2, bytes
		/// 8-11.
		/// </summary>
		public PatternValue pattern_MEM64_ADDRHI // upper 32 bits of address
		{
			get { return pattern_HEADER_DW2; }
			set { pattern_HEADER_DW2 = value; }
		}

		/// <summary>
		/// Same storage as HEADER_DW3, bytes 12-15.
		/// </summary>
		public PatternValue pattern_MEM64_ADDRLO // lower 30 bits of address (2 LSB are 0)
		{
			get { return pattern_HEADER_DW3; }
			set { pattern_HEADER_DW3 = value; }
		}

		/// <summary>
		/// Bits 0-1 of byte 15. These are also the two lowest bits of MEM64_ADDRLO, so setting
		/// either one changes the other.
		/// </summary>
		public PatternValue pattern_MEM64_RSVD151
		{
			get { return getPatternValue(15, 0x03, 0, 0); }
			set { setPatternValue(value, 15, 0xFC, 0x03, 0, 0); }
		}

		/// <summary>
		/// Both this property and IO_ADDR are HEADER_DW2. A 32-bit address therefore covers the
		/// same bytes as the configuration and completion fields in bytes 8-11.
		/// </summary>
		public PatternValue pattern_MEM32_ADDR // bits 31 - 2 of address (2 LSB are 0)
		{
			get { return pattern_HEADER_DW2; }
			set { pattern_HEADER_DW2 = value; }
		}

		public PatternValue pattern_MCODE
		{
			get { return getPatternValue(7, 0xFF, 0x00, 0x00); }
			set { setPatternValue(value, 7, 0x00, 0xFF, 0, 0); }
		}

		public PatternValue pattern_IO_ADDR
		{
			get { return pattern_HEADER_DW2; }
			set { pattern_HEADER_DW2 = value; }
		}

		/// <summary>
		/// Same bits as CFG_RSVD111, bits 0-1 of byte 11.
		/// </summary>
		public PatternValue pattern_IO_RSVD111
		{
			get { return pattern_CFG_RSVD111; }
			set { pattern_CFG_RSVD111 = value; }
		}

		/// <summary>
		/// Sixteen bits from byte 8 (high) and byte 9 (low). These bytes are shared with
		/// CFG_BUSNUM, DEVNUM and FUNCNUM.
		/// </summary>
		public PatternValue pattern_COMP_REQID
		{
			get { return getPatternValue(8, 0xFF, 0x00, 0x08, 9, 0xFF, 0x00, 0x00); }
			set { setPatternValue(value, 8, 0x00, 0xFF00, 8, 0, 9, 0x00, 0xFF, 0, 0); }
		}

		/// <summary>
		/// Same bytes 4-5 as REQID.
		/// </summary>
		public PatternValue pattern_COMP_COMPLID
		{
			get { return pattern_REQID; }
			set { pattern_REQID = value; }
		}

		public PatternValue pattern_COMP_STATUS // completion status
		{
			get { return getPatternValue(6, 0xE0, 0x05, 0x00); }
			set { setPatternValue(value, 6, 0x1F, 0x07, 0, 5); }
		}

		/// <summary>
		/// Twelve bits: the low nibble of byte 6 gives bits 8-11 and byte 7 gives bits 0-7. For
		/// example, byte 6 = 0x0A and byte 7 = 0x10 give 0xA10, which is 2576.
		/// </summary>
		public PatternValue pattern_COMP_BYTECOUNT // byte count in payloads
		{
			get { return getPatternValue(6, 0x0F, 0x00, 0x08, 7, 0xFF, 0x00, 0x00); }
			set { setPatternValue(value, 6, 0xF0, 0x0F00, 8, 0, 7, 0x00, 0xFF, 0, 0); }
		}

		public PatternValue pattern_COMP_BCM // byte count modified
		{
			get { return getPatternValue(6, 0x10, 0x04, 0x00); }
			set { setPatternValue(value, 6, 0xEF, 0x01, 0, 4); }
		}

		public PatternValue pattern_COMP_TAG // field with matching tag
		{
			get { return getPatternValue(10, 0xFF, 0x00, 0x00); }
			set { setPatternValue(value, 10, 0x00, 0xFF, 0, 0); }
		}

		public PatternValue pattern_COMP_RSVD117
		{
			get { return getPatternValue(11, 0x80, 0x07, 0x00); }
			set { setPatternValue(value, 11, 0x7F, 0x01, 0, 7); }
		}

		public PatternValue pattern_COMP_LOWERADDR
		{
			get { return getPatternValue(11, 0x7F, 0x00, 0x00); }
			set { setPatternValue(value, 11, 0x80, 0x7F, 0, 0); }
		}

		/// <summary>
		/// Reads bytes 0-3 as one big-endian dword, with byte 0 in bits 24-31. For example, bytes
		/// 0x40, 0x00, 0x00, 0x01 read as 0x40000001. The other HEADER and PAYLOAD properties do
		/// the same for the next groups of four bytes.
		/// </summary>
		public PatternValue pattern_HEADER_DW0 // header more than 3 DWs
		{
			get { return getPatternValue(0, 0xFF, 0x00, 0x18, 1, 0xFF, 0x00, 0x10, 2, 0xFF, 0x00, 0x08, 3, 0xFF, 0x00, 0x00); }
			set
			{
				setPatternValue(value, 0, 0x00, 0xFF000000, 24, 0, 1, 0x00, 0x00FF0000, 16, 0,
					2, 0x00, 0x0000FF00, 8, 0, 3, 0x00, 0x000000FF, 0, 0);
			}
		}
    
		public PatternValue pattern_HEADER_DW1 // header more than 3 DWs
		{
			get { return getPatternValue(4, 0xFF, 0x00, 0x18, 5, 0xFF, 0x00, 0x10, 6, 0xFF, 0x00, 0x08, 7, 0xFF, 0x00, 0x00); }
			set
			{
				setPatternValue(value, 4, 0x00, 0xFF000000, 24, 0, 5, 0x00, 0x00FF0000, 16, 0,
					6, 0x00, 0x0000FF00, 8, 0, 7, 0x00, 0x000000FF, 0, 0);
			}
		}
    
		public PatternValue pattern_HEADER_DW2 // header more than 3 DWs (and address 32b local name)
		{
			get { return getPatternValue(8, 0xFF, 0x00, 0x18, 9, 0xFF, 0x00, 0x10, 10, 0xFF, 0x00, 0x08, 11, 0xFF, 0x00, 0x00); }
			set
			{
				setPatternValue(value, 8, 0x00, 0xFF000000, 24, 0, 9, 0x00, 0x00FF0000, 16, 0,
					10, 0x00, 0x0000FF00, 8, 0, 11, 0x00, 0x000000FF, 0, 0);
			}
		}
    
		public PatternValue pattern_HEADER_DW3 // adresss 64b local name
		{
			get { return getPatternValue(12, 0xFF, 0x00, 0x18, 13, 0xFF, 0x00, 0x10, 14, 0xFF, 0x00, 0x08, 15, 0xFF, 0x00, 0x00); }
			set
			{
				setPatternValue(value, 12, 0x00, 0xFF000000, 24, 0, 13, 0x00, 0x00FF0000, 16, 0,
					14, 0x00, 0x0000FF00, 8, 0, 15, 0x00, 0x000000FF, 0, 0);
			}
		}

		/// <summary>
		/// Payload dwords use bytes 16-31 in order: DW0 is bytes 16-19 and DW3 is bytes 28-31.
		/// </summary>
		public PatternValue pattern_PAYLOAD_DW0 // payload
		{
			get { return getPatternValue(16, 0xFF, 0x00, 0x18, 17, 0xFF, 0x00, 0x10, 18, 0xFF, 0x00, 0x08, 19, 0xFF, 0x00, 0x00); }
			set
			{
				setPatternValue(value, 16, 0x00, 0xFF000000, 24, 0, 17, 0x00, 0x00FF0000, 16, 0,
					18, 0x00, 0x0000FF00, 8, 0, 19, 0x00, 0x000000FF, 0, 0);
			}
		}

		public PatternValue pattern_PAYLOAD_DW1 // payload
		{
			get { return getPatternValue(20, 0xFF, 0x00, 0x18, 21, 0xFF, 0x00, 0x10, 22, 0xFF, 0x00, 0x08, 23, 0xFF, 0x00, 0x00); }
			set
			{
				setPatternValue(value, 20, 0x00, 0xFF000000, 24, 0, 21, 0x00, 0x00FF0000, 16, 0,
					22, 0x00, 0x0000FF00, 8, 0, 23, 0x00, 0x000000FF, 0, 0);
			}
		}

		public PatternValue pattern_PAYLOAD_DW2 // payload
		{
			get { return getPatternValue(24, 0xFF, 0x00, 0x18, 25, 0xFF, 0x00, 0x10, 26, 0xFF, 0x00, 0x08, 27, 0xFF, 0x00, 0x00); }
			set
			{
				setPatternValue(value, 24, 0x00, 0xFF000000, 24, 0, 25, 0x00, 0x00FF0000, 16, 0,
					26, 0x00, 0x0000FF00, 8, 0, 27, 0x00, 0x000000FF, 0, 0);
			}
		}

		public PatternValue pattern_PAYLOAD_DW3 // payload
		{
			get { return getPatternValue(28, 0xFF, 0x00, 0x18, 29, 0xFF, 0x00, 0x10, 30, 0xFF, 0x00, 0x08, 31, 0xFF, 0x00, 0x00); }
			set
			{
				setPatternValue(value, 28, 0x00, 0xFF000000, 24, 0, 29, 0x00, 0x00FF0000, 16, 0,
					30, 0x00, 0x0000FF00, 8, 0, 31, 0x00, 0x000000FF, 0, 0);
			}
		}

		/// <summary>
		/// Returns the live array, so changes made by the caller change this pattern directly. The
		/// setter keeps the given array itself, and an array of any length other than 32 is ignored
		/// without an error.
		/// </summary>
		public byte[] PatternData
		{
			get { return patternData; }
			set
			{
				if (value.Length == TLP_PATTERN_LENGTH)
				{
					patternData = value;
				}
			}
		}

		public byte[] PatternMask
		{
			get { return patternMask; }
			set
			{
				if (value.Length == TLP_PATTERN_LENGTH)
				{
					patternMask = value;
				}
			}
		}

		/// <summary>
		/// Parallel arrays: byte i of the mask belongs to byte i of the data. Every field property
		/// reads and writes both at the same index.
		/// </summary>
		private byte[] patternData = new byte[TLP_PATTERN_LENGTH];
		private byte[] patternMask = new byte[TLP_PATTERN_LENGTH];

		// this function writes the list of pattern values to the Hardware, regardless of existing registrys settings
		public int writePatternToHardware(AgtPCIE.AgtPCIEExerciser exerciser, int porthandle, int patternNum)
		{
			// PatternStop is called before the writes and PatternRun after them. An exception at
			// any point skips the remaining writes and PatternRun and goes straight to the message
			// boxes.
			try
			{
				exerciser.PatternStop(porthandle);

				// These eight dwords cover all 32 bytes, so writing them transfers every field
				// without touching the smaller field properties.
				AgtPCIE.EPCIEPattern[] props = {AgtPCIE.EPCIEPattern.eHeaderDword0, AgtPCIE.EPCIEPattern.eHeaderDword1, 
					AgtPCIE.EPCIEPattern.eHeaderDword2, AgtPCIE.EPCIEPattern.eHeaderDword3, AgtPCIE.EPCIEPattern.ePayloadDword0,
					AgtPCIE.EPCIEPattern.ePayloadDword1, AgtPCIE.EPCIEPattern.ePayloadDword2, 
					AgtPCIE.EPCIEPattern.ePayloadDword3};
				foreach (AgtPCIE.EPCIEPattern prop in props)
				{
					PatternValue val = getPatternProperty(prop);
					// The uint-to-int cast keeps all 32 bits in the default unchecked context; a
					// value such as 0x80000000 is passed as a negative int.
					exerciser.PatternValueWrite(porthandle, patternNum, prop, (int)val.Data);
					exerciser.PatternMaskWrite(porthandle, patternNum, prop, (int)val.Mask);
				}
				exerciser.PatternRun(porthandle);
			}
			catch (Exception ex)
			{
				// Set when one of the two recognised COM error codes has already shown its own
				// message, so that the generic message is not shown as well.
				bool wasOwnException = false;
				if (ex is System.Runtime.InteropServices.COMException)
				{
					System.Runtime.InteropServices.COMException comEx = (System.Runtime.InteropServices.COMException)ex;
					// The message box text in this branch ties this error code to writing while
					// the exerciser is running; the next branch ties its code to an invalid clock.
					if (comEx.ErrorCode == -2147220975)
					{
						System.Windows.Forms.MessageBox.Show(System.Windows.Forms.Form.ActiveForm,
							"Unable to write Pattern Matchers to Hardware\nPattern Matchers cannot be written while Exerciser is running!",
							"Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						wasOwnException = true;
					}
					else if (comEx.ErrorCode == -2147220982)
					{
						System.Windows.Forms.MessageBox.Show(System.Windows.Forms.Form.ActiveForm,
							"Unable to write Pattern Matchers to Hardware\nClock is invalid!",
							"Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						wasOwnException = true;
					}
				}
				// Any other exception, COM or not, shows only the generic message. The method
				// still returns 0, so the caller learns of a failure only through the dialog.
				if (!wasOwnException)
				{
					System.Windows.Forms.MessageBox.Show(System.Windows.Forms.Form.ActiveForm,
						"Unable to write Pattern Matchers to Hardware!",
						"Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			return 0;
		}

		// This function reads the list of values to Use as Pattern Matchers from the hardware
		public int readPatternFromHardware(AgtPCIE.AgtPCIEExerciser exerciser, int porthandle, int patternNum)
		{
			// Reads the eight dwords and stores each through setPatternProperty. A COM failure
			// returns its ErrorCode, with the dwords read before it already stored; any other
			// exception type is not caught here.
			try
			{
				AgtPCIE.EPCIEPattern[] props = {AgtPCIE.EPCIEPattern.eHeaderDword0, AgtPCIE.EPCIEPattern.eHeaderDword1, 
					AgtPCIE.EPCIEPattern.eHeaderDword2, AgtPCIE.EPCIEPattern.eHeaderDword3, AgtPCIE.EPCIEPattern.ePayloadDword0,
					AgtPCIE.EPCIEPattern.ePayloadDword1, AgtPCIE.EPCIEPattern.ePayloadDword2, 
					AgtPCIE.EPCIEPattern.ePayloadDword3};
				foreach (AgtPCIE.EPCIEPattern prop in props)
				{
					PatternValue val = new PatternValue();
					// The int from the exerciser is cast back to uint bit for bit, undoing the
					// cast used when writing.
					val.Data = (uint)exerciser.PatternValueRead(porthandle, patternNum, prop);
					val.Mask = (uint)exerciser.PatternMaskRead(porthandle, patternNum, prop);
					setPatternProperty(prop, val);
				}
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				return ex.ErrorCode;
			}
			return 0;
		}

		/// <summary>
		/// Static, so it is shared by every instance. ReadTLPPatternsFromPatternFile fills it, and
		/// GetPatternNames and GetPattern read it in the same order.
		/// </summary>
		private static ArrayList _requestPatterns = new ArrayList();

		public TLPPattern()
		{
			// Sets both arrays to zero, which leaves every field with data 0 and mask 0.
			clearPattern();
		}

		/// <summary>
		/// Zeroes the arrays in place rather than replacing them, so any reference handed out by
		/// PatternData or PatternMask stays attached to this pattern.
		/// </summary>
		public void clearPattern()
		{
			for (int i = 0; i < TLP_PATTERN_LENGTH; i++)
			{
				patternData[i] = 0;
				patternMask[i] = 0;
			}
		}

		/// <summary>
		/// Maps each enum value to its field property; any value not listed throws
		/// ArgumentException. Several enum values return the same storage, for example
		/// eMemory32bitAddress and eIo32bitAddress both return HEADER_DW2.
		/// </summary>
		public PatternValue getPatternProperty(AgtPCIE.EPCIEPattern prop)
		{
			switch (prop)
			{
				case AgtPCIE.EPCIEPattern.eAddressing32bitLength: return pattern_LEN;
				case AgtPCIE.EPCIEPattern.eAddressing32bitReserved1: return pattern_RSVD023;
				case AgtPCIE.EPCIEPattern.eAddressing32bitAttributes: return pattern_ATTR;
				case AgtPCIE.EPCIEPattern.eAddressing32bitError_poisoned_flag: return pattern_EP;
				case AgtPCIE.EPCIEPattern.eAddressing32bitTLP_Digest: return pattern_TD;
				case AgtPCIE.EPCIEPattern.eAddressing32bitReserved14: return pattern_RSVD013;
				case AgtPCIE.EPCIEPattern.eAddressing32bitTC: return pattern_TC;
				case AgtPCIE.EPCIEPattern.eAddressing32bitReserved17: return pattern_RSVD017;
				case AgtPCIE.EPCIEPattern.eAddressing32bitType: return pattern_TYPE;
				case AgtPCIE.EPCIEPattern.eAddressing32bitFMT: return pattern_FMT;
				case AgtPCIE.EPCIEPattern.eAddressing32bitReserved7: return pattern_RSVD007;
				case AgtPCIE.EPCIEPattern.eAddressing32bitFirstDw_BE: return pattern_1STDWBE;
				case AgtPCIE.EPCIEPattern.eAddressing32bitLast_DW_BE: return pattern_LASTDWBE;
				case AgtPCIE.EPCIEPattern.eCfg32bitReserved111: return pattern_CFG_RSVD111;
				case AgtPCIE.EPCIEPattern.eCfg32bitRegister_number: return pattern_CFG_REGNUM;
				case AgtPCIE.EPCIEPattern.eCfg32bitExt_Register_number: return pattern_CFG_EXTREGNUM;
				case AgtPCIE.EPCIEPattern.eCfg32bitReserved107: return pattern_CFG_RSVD107;
				case AgtPCIE.EPCIEPattern.eCfg32bitFunction_number: return pattern_CFG_FUNCNUM;
				case AgtPCIE.EPCIEPattern.eCfg32bitDevice_number: return pattern_CFG_DEVNUM;
				case AgtPCIE.EPCIEPattern.eCfg32bitBus_number: return pattern_CFG_BUSNUM;
				case AgtPCIE.EPCIEPattern.eMsg64bitAddress_Hi: return pattern_MEM64_ADDRHI;
				case AgtPCIE.EPCIEPattern.eMsg64bitAddress_Lo: return pattern_MEM64_ADDRLO;
				case AgtPCIE.EPCIEPattern.eMsg64bitReserved151: return pattern_MEM64_RSVD151;
				case AgtPCIE.EPCIEPattern.eMemory32bitAddress: return pattern_MEM32_ADDR;
				case AgtPCIE.EPCIEPattern.eMessageCode: return pattern_MCODE;
				case AgtPCIE.EPCIEPattern.eIo32bitAddress: return pattern_IO_ADDR;
				case AgtPCIE.EPCIEPattern.eIo32bitReserved111: return pattern_IO_RSVD111;
				case AgtPCIE.EPCIEPattern.eCompletionCplRequestor_ID: return pattern_COMP_REQID;
				case AgtPCIE.EPCIEPattern.eCompletionCompleter_ID: return pattern_COMP_COMPLID;
				case AgtPCIE.EPCIEPattern.eCompletionCompletionStatus: return pattern_COMP_STATUS;
				case AgtPCIE.EPCIEPattern.eCompletionByteCount: return pattern_COMP_BYTECOUNT;
				case AgtPCIE.EPCIEPattern.eCompletionBCM: return pattern_COMP_BCM;
				case AgtPCIE.EPCIEPattern.eCompletionCompletionTag: return pattern_COMP_TAG;
				case AgtPCIE.EPCIEPattern.eCompletionReserved117: return pattern_COMP_RSVD117;
				case AgtPCIE.EPCIEPattern.eCompletionLower_address: return pattern_COMP_LOWERADDR;
				case AgtPCIE.EPCIEPattern.eHeaderDword0: return pattern_HEADER_DW0;
				case AgtPCIE.EPCIEPattern.eHeaderDword1: return pattern_HEADER_DW1;
				case AgtPCIE.EPCIEPattern.eHeaderDword2: return pattern_HEADER_DW2;
				case AgtPCIE.EPCIEPattern.eHeaderDword3: return pattern_HEADER_DW3;
				case AgtPCIE.EPCIEPattern.ePayloadDword0: return pattern_PAYLOAD_DW0;
				case AgtPCIE.EPCIEPattern.ePayloadDword1: return pattern_PAYLOAD_DW1;
				case AgtPCIE.EPCIEPattern.ePayloadDword2: return pattern_PAYLOAD_DW2;
				case AgtPCIE.EPCIEPattern.ePayloadDword3: return pattern_PAYLOAD_DW3;
				default: throw new ArgumentException("Property: " + prop + " is undefined!");
			}
		}

		/// <summary>
		/// Accepts fewer values than getPatternProperty. The poisoned flag, TLP digest,
		/// Msg64bitReserved151, Io32bitReserved111 and all completion values fall to the default
		/// and throw ArgumentException, while the eight dword values used by
		/// readPatternFromHardware and exportAsXML are all accepted.
		/// </summary>
		public void setPatternProperty(AgtPCIE.EPCIEPattern prop, PatternValue val)
		{
			switch (prop)
			{
				case AgtPCIE.EPCIEPattern.eAddressing32bitLength: pattern_LEN = val; break;
				case AgtPCIE.EPCIEPattern.eAddressing32bitReserved1: pattern_RSVD023 = val; break;
				case AgtPCIE.EPCIEPattern.eAddressing32bitAttributes: pattern_ATTR = val; break;
				case AgtPCIE.EPCIEPattern.eAddressing32bitReserved14: pattern_RSVD013 = val; break;
				case AgtPCIE.EPCIEPattern.eAddressing32bitTC: pattern_TC = val; break;
				case AgtPCIE.EPCIEPattern.eAddressing32bitReserved17: pattern_RSVD017 = val; break;
				case AgtPCIE.EPCIEPattern.eAddressing32bitType: pattern_TYPE = val; break;
				case AgtPCIE.EPCIEPattern.eAddressing32bitFMT: pattern_FMT = val; break;
				case AgtPCIE.EPCIEPattern.eAddressing32bitReserved7: pattern_RSVD007 = val; break;
				case AgtPCIE.EPCIEPattern.eAddressing32bitFirstDw_BE: pattern_1STDWBE = val; break;
				case AgtPCIE.EPCIEPattern.eAddressing32bitLast_DW_BE: pattern_LASTDWBE = val; break;
				case AgtPCIE.EPCIEPattern.eCfg32bitReserved111: pattern_CFG_RSVD111 = val; break;
				case AgtPCIE.EPCIEPattern.eCfg32bitRegister_number: pattern_CFG_REGNUM = val; break;
				case AgtPCIE.EPCIEPattern.eCfg32bitExt_Register_number: pattern_CFG_EXTREGNUM = val; break;
				case AgtPCIE.EPCIEPattern.eCfg32bitReserved107: pattern_CFG_RSVD107 = val; break;
				case AgtPCIE.EPCIEPattern.eCfg32bitFunction_number: pattern_CFG_FUNCNUM = val; break;
				case AgtPCIE.EPCIEPattern.eCfg32bitDevice_number: pattern_CFG_DEVNUM = val; break;
				case AgtPCIE.EPCIEPattern.eCfg32bitBus_number: pattern_CFG_BUSNUM = val; break;
				case AgtPCIE.EPCIEPattern.eMsg64bitAddress_Hi: pattern_MEM64_ADDRHI = val; break;
				case AgtPCIE.EPCIEPattern.eMsg64bitAddress_Lo: pattern_MEM64_ADDRLO = val; break;
				case AgtPCIE.EPCIEPattern.eMemory32bitAddress: pattern_MEM32_ADDR = val; break;
				case AgtPCIE.EPCIEPattern.eMessageCode: pattern_MCODE = val; break;
				case AgtPCIE.EPCIEPattern.eIo32bitAddress: pattern_IO_ADDR = val; break;
				case AgtPCIE.EPCIEPattern.eHeaderDword0: pattern_HEADER_DW0 = val; break;
				case AgtPCIE.EPCIEPattern.eHeaderDword1: pattern_HEADER_DW1 = val; break;
				case AgtPCIE.EPCIEPattern.eHeaderDword2: pattern_HEADER_DW2 = val; break;
				case AgtPCIE.EPCIEPattern.eHeaderDword3: pattern_HEADER_DW3 = val; break;
				case AgtPCIE.EPCIEPattern.ePayloadDword0: pattern_PAYLOAD_DW0 = val; break;
				case AgtPCIE.EPCIEPattern.ePayloadDword1: pattern_PAYLOAD_DW1 = val; break;
				case AgtPCIE.EPCIEPattern.ePayloadDword2: pattern_PAYLOAD_DW2 = val; break;
				case AgtPCIE.EPCIEPattern.ePayloadDword3: pattern_PAYLOAD_DW3 = val; break;
				default: throw new ArgumentException("Property: " + prop + " is undefined!");
			}
		}

		public override PATTERN_TYPE getPatternType()
		{
			return PATTERN_TYPE.PATTERN_TYPE_TLP;
		}

		/// <summary>
		/// For LCRC, ECRC and Sequence Number, the text "value not available" replaces the caller's
		/// value; every other field name gets origvalue back unchanged. The names are matched by
		/// exact CompareTo equality.
		/// </summary>
		public override string getFieldValue(string fieldname, string origvalue)
		{
			if (fieldname.CompareTo("LCRC") == 0) { return "value not available"; }
			if (fieldname.CompareTo("ECRC") == 0) { return "value not available"; }
			if (fieldname.CompareTo("Sequence Number") == 0) { return "value not available"; }
			return origvalue;
		}

		/// <summary>
		/// Nine field names are reported as not editable, and any other name, including unknown
		/// ones, is editable.
		/// </summary>
		public override bool isFieldEditable(string fieldname)
		{
			if (fieldname.CompareTo("StartTag") == 0) { return false; }
			if (fieldname.CompareTo("Sequence Number") == 0) { return false; }
			if (fieldname.CompareTo("TLP Digest") == 0) { return false; }
			if (fieldname.CompareTo("LCRC") == 0) { return false; }
			if (fieldname.CompareTo("EndTag") == 0) { return false; }
			if (fieldname.CompareTo("TLP poisoned") == 0) { return false; }
			if (fieldname.CompareTo("Tag") == 0) { return false; }
			if (fieldname.CompareTo("Length") == 0) { return false; }
			if (fieldname.CompareTo("ECRC") == 0) { return false; }

			return true;
		}

		/// <summary>
		/// Parses a bit stream with one array element per bit, most significant bit first. It
		/// clears the pattern, checks the first 8 bits against 0xFB, reads 12 or 16 header bytes
		/// from bit 24 on, then reads payload bytes up to a tail that is left unread. Data and mask
		/// bits are ORed in, so each element is expected to be 0 or 1.
		/// </summary>
		public override void importFromProtocolWrapper(byte[] data, byte[] mask)
		{
			clearPattern();
			// some checking
			if (data.Length < 15 * 8) { throw new NotSupportedBitStreamException(); }
			if (data.Length != mask.Length) { throw new NotSupportedBitStreamException(); }

			// check stp
			byte temp = 0;
			byte tempMask = 0;
			// Builds the first byte by shifting left and ORing each bit. For example, the bits
			// 1,1,1,1,1,0,1,1 give 0xFB.
			for (int j = 0; j < 8; j++)
			{
				temp <<= 1;
				temp |= data[j];
			}
			if (temp != 0xFB) { throw new NotSupportedBitStreamException(); }

			// Any exception inside this block, such as an index past the end of the arrays, is
			// swallowed, and the bytes filled so far are kept.
			try
			{
				// the order is important!
				int idx = 0;
				// Starts at bit 24, so stream bytes 1 and 2 are skipped. Byte 0 of the pattern is
				// stored first, so by the time idx reaches 12, pattern_FMT already reflects the
				// imported byte and decides whether bytes 12-15 are read.
				int tempIdx = (3 * 8);
                
				// header
				// beginn of TLP data
				// this was copied from the AT2 CLASS
				// lets hope that it works
				while (idx < 16 && (idx < 12 || ((pattern_FMT.Data % 2) == 1)))
                {
					// build temp byte
					temp = 0;
					tempMask = 0;
					for (int j = 0; j < 8; j++)
					{
						temp <<= 1;
						temp |= data[tempIdx];
						tempMask <<= 1;
						// The stream's mask bit is inverted before it is stored: a stream mask of
						// 0 becomes a pattern mask bit of 1, and a stream mask of 1 becomes 0.
						// exportToProtocolWrapper applies the same inversion in reverse.
						tempMask |= (byte)(~mask[tempIdx] & 0x01);
						tempIdx++;
					}
					// add to pattern
					this.PatternData[idx] = temp;
					this.PatternMask[idx] = tempMask;
					idx++;
				}

				// digest (if present)
				// last 4 bytes
				idx = 16;
				// Sets how many trailing bytes are excluded: 5, or 9 when TD is 1, then converted
				// to bits.
				int tempIdx2 = 5;
				if (pattern_TD.Data == 1)
				{
					tempIdx2 += 4;
				}
				tempIdx2 *= 8;
				// Example: a 12-byte header, 4 payload bytes and no TD make a stream of 24 bytes
				// (192 bits). The header ends at bit 120, the limit is 192 - 40 = 152, and the
				// loop reads four bytes into pattern bytes 16-19.
				while (tempIdx < data.Length - tempIdx2 && idx < this.PatternData.Length)
				{
					// build temp byte
					temp = 0;
					tempMask = 0;
					for (int j = 0; j < 8; j++)
					{
						temp <<= 1;
						temp |= data[tempIdx];
						tempMask <<= 1;
						tempMask |= (byte)(~mask[tempIdx] & 0x01);
						tempIdx++;
					}
					// add to pattern
					this.PatternData[idx] = temp;
					this.PatternMask[idx] = tempMask;
					idx++;
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Builds the bit stream that importFromProtocolWrapper reads: 0xFB, two bytes with mask 1,
		/// the header, the payload when FMT bit 1 is set, a gap left at zero, and 0xFD in the last
		/// 8 bits.
		/// </summary>
		public override void exportToProtocolWrapper(out byte[] data, out byte[] mask)
		{
			// Size in bytes: a base of 20, plus 4 for a digest, 4 for a 16-byte header and 16 for
			// the payload. For example, FMT = 3 with TD = 0 gives 20 + 4 + 16 = 40 bytes, which is
			// 320 elements.
			int size = 20;
			bool full4DW = false;
			// check about digest
			if (pattern_TD.Data == 1)
			{
				size += 4;
			}

			// check about the header length
			if (pattern_FMT.Data % 2 == 1)
			{
				full4DW = true;
				size += 4;
			}

			bool only3DW = false;
			// FMT bit 1 decides whether all sixteen payload bytes are appended after the header.
			if ((pattern_FMT.Data & 0x02) != 0)
			{
				only3DW = true;
				size += 16;
			}

			// One element per bit. Elements never written keep their default of 0 in both arrays,
			// which is the case for the gap before the last byte.
			data = new byte[size * 8];
			mask = new byte[size * 8];
			int i;

			// stp
			for (i = 0; i < 8; i++)
			{
				// Bit i is taken from 0xFB counting from the most significant bit; for example, i
				// = 0 gives (0xFB >> 7) & 1 = 1.
				data[i] = (byte)(0xFB >> (7 - i) & 0x01);
				mask[i] = 0x00;
			}
			// Bytes 1 and 2 of the stream carry data 0 with every mask bit set to 1.
			// importFromProtocolWrapper skips these same 16 bits.
			for (i = 8; i < 24; i++)
			{
				data[i] = 0x00;
				mask[i] = 0x01;
			}

			// header
			int idx = 0;
			int tempIdx = 8 * 3;
			PatternValue tempVal = new PatternValue();
			// When the payload is written, the length field is swapped for data 4 with mask 0
			// while the header bits are produced. The saved value is put back after the payload
			// loop, so the stored pattern is unchanged when the method returns.
			if (only3DW)
			{
				// backup and change length value for 12 byte header
				// only here it is needed
				tempVal = pattern_LEN;
				PatternValue val = new PatternValue();
				val.Data = 0x00000004;
				pattern_LEN = val;
			}
			// Writes 12 header bytes, or 16 when FMT is odd. Each bit is taken from the most
			// significant bit down, and its mask is inverted.
			while (idx < 16 && (idx < 12 || full4DW))
			{
				for (int j = 0; j < 8; j++)
				{
					data[tempIdx] = (byte)(patternData[idx] >> (7 - j) & 0x01);
					mask[tempIdx] = (byte)(~(patternMask[idx] >> (7 - j)) & 0x01);
					tempIdx++;
				}
				idx++;
			}
			// restore length value for 16 byte header
			if (only3DW)
			{
				// The payload always starts at pattern byte 16 and writes all 16 bytes, regardless
				// of the LEN field.
				idx = 16;
				while (idx < TLP_PATTERN_LENGTH)
				{
					for (int j = 0; j < 8; j++)
					{
						data[tempIdx] = (byte)(patternData[idx] >> (7 - j) & 0x01);
						mask[tempIdx] = (byte)(~(patternMask[idx] >> (7 - j)) & 0x01);
						tempIdx++;
					}
					idx++;
				}
				// restore original length value
				pattern_LEN = tempVal;
			}

			// finalize with an start of control
			byte tempControl = 0xFD;
			// Fills the last eight elements with 0xFD, most significant bit first, with mask 0.
			// For example, with FMT = 2 and TD = 0 the stream is 288 bits: 248 bits are written
			// before the gap, bits 248-279 stay zero and bits 280-287 hold 0xFD.
			for (int j = 7; j >= 0; j--)
			{
				data[data.Length - j - 1] = (byte)(tempControl >> j & 0x01);
				mask[mask.Length - j - 1] = 0x00;
			}


		}

		/// <summary>
		/// Clears the pattern, then applies each PatternValue element through setPatternProperty.
		/// It stops at the closing TLPPattern element, or else reads on to the end of the reader.
		/// </summary>
		public override void importFromXML(System.Xml.XmlValidatingReader reader)
		{
			clearPattern();
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case System.Xml.XmlNodeType.Element:
						{
							if (reader.Name == "PatternValue")
							{
								String name = reader.GetAttribute("name");
								String data = reader.GetAttribute("data");
								String mask = reader.GetAttribute("mask");

								PatternValue val = new PatternValue();
								// Convert.ToUInt32 with base 16 accepts the "0x" prefix written by
								// exportAsXML. A missing attribute is null and converts to 0.
								val.Data = Convert.ToUInt32(data, 16);
								val.Mask = Convert.ToUInt32(mask, 16);
								// The name must match an enum member exactly; Enum.Parse throws
								// for anything else. A valid name that setPatternProperty does not
								// list also throws.
								AgtPCIE.EPCIEPattern prop = (AgtPCIE.EPCIEPattern)Enum.Parse(typeof(AgtPCIE.EPCIEPattern), name);

								setPatternProperty(prop, val);
							}
							break;
						}
					case System.Xml.XmlNodeType.EndElement:
						{
							// Returning here leaves the reader just after this element, so the
							// caller can go on reading the surrounding document.
							if (reader.Name == "TLPPattern")
							{
								return; // filter read the full TLPPattern-Tag, so we are done here
							}
							break;
						}
				}
			}
		}

		/// <summary>
		/// Writes a TLPPattern element with one PatternValue child for each of the eight dwords, in
		/// the order that importFromXML and readPatternFromHardware also use.
		/// </summary>
		public override string exportAsXML()
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

			System.Xml.XmlElement node, rootNode = doc.CreateElement("TLPPattern");
			doc.AppendChild(rootNode);

            AgtPCIE.EPCIEPattern[] props = {AgtPCIE.EPCIEPattern.eHeaderDword0, AgtPCIE.EPCIEPattern.eHeaderDword1, 
					AgtPCIE.EPCIEPattern.eHeaderDword2, AgtPCIE.EPCIEPattern.eHeaderDword3, AgtPCIE.EPCIEPattern.ePayloadDword0,
					AgtPCIE.EPCIEPattern.ePayloadDword1, AgtPCIE.EPCIEPattern.ePayloadDword2, 
					AgtPCIE.EPCIEPattern.ePayloadDword3};
			foreach (AgtPCIE.EPCIEPattern prop in props)
			{
				PatternValue val = getPatternProperty(prop);
				node = doc.CreateElement("PatternValue");

				System.Xml.XmlAttribute attr = doc.CreateAttribute("name");
				attr.Value = prop.ToString();
				node.Attributes.Append(attr);

				attr = doc.CreateAttribute("data");
				// Lower-case hex without leading zeros, read from the int bits. For example, Data
				// 0x1F is written as "0x1f" and 0xFFFFFFFF as "0xffffffff".
				attr.Value = "0x" + System.Convert.ToString((int)val.Data, 16);
				node.Attributes.Append(attr);

				attr = doc.CreateAttribute("mask");
				attr.Value = "0x" + System.Convert.ToString((int)val.Mask, 16);
				node.Attributes.Append(attr);

				rootNode.AppendChild(node);
			}

			MemoryStream bs = new MemoryStream();
			doc.Save(bs);
			// GetBuffer returns the whole internal buffer, which can be longer than the written
			// data, so only bs.Length bytes are decoded.
			return System.Text.Encoding.ASCII.GetString(bs.GetBuffer(), 0, (int)bs.Length);
		}

        /// <summary>
        /// Rebuilds the static request list from two XML definition files in a directory named in a
        /// LocalMachine registry value. Only patterns whose "Start Tag" field equals FB in binary
        /// are kept.
        /// </summary>
        public static void ReadTLPPatternsFromPatternFile()
        {
			
            // The list is cleared before any check, so when the key, value, directory or either
            // file is missing, the list ends up empty rather than keeping older entries.
            _requestPatterns.Clear();

            // open the registry to find the path where to find the xml description files (pcie_protocols/_patterns)
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Agilent\\Agilent E2960 Serial Protocol Tester XC", false);
            if (key != null)
            {
                string directory = (string)key.GetValue("PatternDefinitionDirectory");
                if (directory != null)
                {
                    if (Directory.Exists(directory) && File.Exists(directory + "\\pcie_protocols.xml") && File.Exists(directory + "\\pcie_patterns.xml"))
                    {
                        SerialProtocolSuite.Tools.XMLProtocolParser protocolParser = new SerialProtocolSuite.Tools.XMLProtocolParser();
                        protocolParser.ParseProtocolFile(directory + "\\pcie_protocols.xml");
                        SerialProtocolSuite.Tools.XMLPatternParser patternParser = new SerialProtocolSuite.Tools.XMLPatternParser();
                        // The protocol file is parsed first because the pattern parser is given
                        // protocolParser.Protocols.
                        patternParser.ParsePatternFile(directory + "\\pcie_patterns.xml", protocolParser.Protocols);

                        // get all patterns for requests
                        foreach (SerialProtocolSuite.Tools.XMLPatternParser.Pattern pattern in patternParser.Patterns)
                        {
                            // Starts as "0", so a pattern with no "Start Tag" field, or one in an
                            // unknown format, does not match FB and is left out.
                            string tempParser = "0";
                            foreach (SerialProtocolSuite.Tools.XMLPatternParser.PatternField field in pattern.Fields)
                            {
                                if (field.Name == "Start Tag")
                                {
                                    if (field.Format == "hex") { tempParser = SerialProtocolSuite.ProtocolClasses.GlobalFunctions.HexStringToBinaryString(field.Value); }
                                    else if (field.Format == "binary") { tempParser = field.Value; }
                                    else if (field.Format == "integer") { tempParser = SerialProtocolSuite.ProtocolClasses.GlobalFunctions.DecStringToBinaryString(field.Value); }
                                    else
                                    {
                                        System.Console.WriteLine("!!!!!!!!!!! The Field " + field.Name + " uses an unknown format: " + field.Format + "!!!");
                                    }
                                }
                            }
                            // Both sides come from the same kind of binary string, and the
                            // comparison is plain string equality.
                            if (tempParser == SerialProtocolSuite.ProtocolClasses.GlobalFunctions.HexStringToBinaryString("FB"))
                            {
                                _requestPatterns.Add(pattern);
                            }
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Returns names in the order of the request list, so the name at position i belongs to
		/// GetPattern(i).
		/// </summary>
		public static string[] GetPatternNames()
		{
			ArrayList temp = new ArrayList();
			foreach (SerialProtocolSuite.Tools.XMLPatternParser.Pattern pattern in _requestPatterns)
			{
				// Keeps the text after the last dot; a name with no dot is returned whole, because
				// LastIndexOf gives -1 and the substring starts at 0.
				temp.Add(pattern.Name.Substring(pattern.Name.LastIndexOf('.') + 1));
			}
			return (string[])temp.ToArray(typeof(string));
		}

		/// <summary>
		/// Converts a field's value and mask to numbers by first turning hex or integer text into a
		/// binary string and then parsing it in base 2. An unknown format writes a console line and
		/// returns 0 for both.
		/// </summary>
		private static void fieldToUInt32(SerialProtocolSuite.Tools.XMLPatternParser.PatternField field, out UInt32 data, out UInt32 mask)
		{
			data = 0;
			mask = 0;
			if (field.Format == "hex")
			{
				// Convert.ToUInt32 in base 2 throws OverflowException for more than 32 significant
				// bits, which is why the 64-bit address uses fieldToUInt64.
				data = Convert.ToUInt32(SerialProtocolSuite.ProtocolClasses.GlobalFunctions.HexStringToBinaryString(field.Value), 2);
				mask = Convert.ToUInt32(SerialProtocolSuite.ProtocolClasses.GlobalFunctions.HexStringToBinaryString(field.Mask), 2);
			}
			else if (field.Format == "binary")
			{
				data = Convert.ToUInt32(field.Value, 2);
				mask = Convert.ToUInt32(field.Mask, 2);
			}
			else if (field.Format == "integer")
			{
				data = Convert.ToUInt32(SerialProtocolSuite.ProtocolClasses.GlobalFunctions.DecStringToBinaryString(field.Value), 2);
				mask = Convert.ToUInt32(SerialProtocolSuite.ProtocolClasses.GlobalFunctions.DecStringToBinaryString(field.Mask), 2);
			}
			else
			{
				System.Console.WriteLine("!!!!!!!!!!! The Field " + field.Name + " uses an unknown format: " + field.Format + "!!!");
			}
		}

		/// <summary>
		/// Same conversion as fieldToUInt32, but it allows up to 64 bits.
		/// </summary>
		private static void fieldToUInt64(SerialProtocolSuite.Tools.XMLPatternParser.PatternField field, out UInt64 data, out UInt64 mask)
		{
			data = 0;
			mask = 0;
			if (field.Format == "hex")
			{
				data = Convert.ToUInt64(SerialProtocolSuite.ProtocolClasses.GlobalFunctions.HexStringToBinaryString(field.Value), 2);
				mask = Convert.ToUInt64(SerialProtocolSuite.ProtocolClasses.GlobalFunctions.HexStringToBinaryString(field.Mask), 2);
			}
			else if (field.Format == "binary")
			{
				data = Convert.ToUInt64(field.Value, 2);
				mask = Convert.ToUInt64(field.Mask, 2);
			}
			else if (field.Format == "integer")
			{
				data = Convert.ToUInt64(SerialProtocolSuite.ProtocolClasses.GlobalFunctions.DecStringToBinaryString(field.Value), 2);
				mask = Convert.ToUInt64(SerialProtocolSuite.ProtocolClasses.GlobalFunctions.DecStringToBinaryString(field.Mask), 2);
			}
			else
			{
				System.Console.WriteLine("!!!!!!!!!!! The Field " + field.Name + " uses an unknown format: " + field.Format + "!!!");
			}
		}

		/// <summary>
		/// Wraps the 32-bit conversion so each field's value and mask land directly in a
		/// PatternValue.
		/// </summary>
		private static PatternValue fieldToPatternValue(SerialProtocolSuite.Tools.XMLPatternParser.PatternField field)
		{
			PatternValue result = new PatternValue();
			fieldToUInt32(field, out result.Data, out result.Mask);
			return result;
		}

		/// <summary>
		/// Builds a new pattern from the request list entry at index and assigns each known field
		/// name to its property. Unknown names, and the two vendor fields, leave the pattern bytes
		/// untouched.
		/// </summary>
		public static TLPPattern GetPattern(int index)
		{
			TLPPattern result = new TLPPattern();
			// An index outside the list throws from the ArrayList; if
			// ReadTLPPatternsFromPatternFile has not filled the list, every index throws.
			SerialProtocolSuite.Tools.XMLPatternParser.Pattern pattern = (SerialProtocolSuite.Tools.XMLPatternParser.Pattern)_requestPatterns[index];
			foreach (SerialProtocolSuite.Tools.XMLPatternParser.PatternField field in pattern.Fields)
			{
				// Fields are applied in their order in pattern.Fields. Several properties share
				// bytes (bytes 8-11 hold the 32-bit address, the configuration fields and the
				// completion IDs), so a later field overwrites the overlapping bits of an earlier
				// one.
				if (field.Name == "Reserved_3_0_1") { result.pattern_RSVD007 = fieldToPatternValue(field); }
				else if (field.Name == "Fmt") { result.pattern_FMT = fieldToPatternValue(field); }
				else if (field.Name == "Type") { result.pattern_TYPE = fieldToPatternValue(field); }
				else if (field.Name == "Reserved_4_0_1") { result.pattern_RSVD017 = fieldToPatternValue(field); }
				else if (field.Name == "TC") { result.pattern_TC = fieldToPatternValue(field); }
				else if (field.Name == "Reserved_4_4_4") { result.pattern_RSVD013 = fieldToPatternValue(field); }
				else if (field.Name == "TD") { result.pattern_TD = fieldToPatternValue(field); }
				else if (field.Name == "EP") { result.pattern_EP = fieldToPatternValue(field); }
				else if (field.Name == "Attribute") { result.pattern_ATTR = fieldToPatternValue(field); }
				else if (field.Name == "Reserved_5_4_2") { result.pattern_RSVD023 = fieldToPatternValue(field); }
				else if (field.Name == "Length") { result.pattern_LEN = fieldToPatternValue(field); }
				else if (field.Name == "Address 64b")
				{
					// Example: a field value of 0x1_0000_0003 becomes 0x4_0000_000C after the
					// shift. That gives MEM64_ADDRHI = 0x4 (bytes 8-11) and MEM64_ADDRLO = 0xC
					// (bytes 12-15).
					UInt64 data = 0, mask = 0;
					fieldToUInt64(field, out data, out mask);

					// we need to shift the bits to allign with the lower part of the address in DW3 and below
					data <<= 2;
					mask <<= 2;

					PatternValue val = new PatternValue();
					val.Data = (UInt32)((data & 0xFFFFFFFF00000000) >> 32);
					val.Mask = (UInt32)((mask & 0xFFFFFFFF00000000) >> 32);
					result.pattern_MEM64_ADDRHI = val;
					val.Data = (UInt32)(data & 0x00000000FFFFFFFF);
					val.Mask = (UInt32)(mask & 0x00000000FFFFFFFF);
					result.pattern_MEM64_ADDRLO = val;
				}
				else if (field.Name == "Reserved_18_6_2") { result.pattern_MEM64_RSVD151 = fieldToPatternValue(field); }
				else if (field.Name == "Address 32b")
				{
					// The field must fit 32 bits; the shift then drops its top two bits. For
					// example, 0x3000_0001 becomes 0xC000_0004. MEM32_ADDR and IO_ADDR both store
					// to bytes 8-11, so the second assignment writes the same value again.
					PatternValue val = fieldToPatternValue(field);
					// we need to shift the bits to allign with the lower part of the address in DW3 and below
					val.Data <<= 2;
					val.Mask <<= 2;
					result.pattern_MEM32_ADDR = val;
					result.pattern_IO_ADDR = val;
				}
				else if (field.Name == "Reserved_14_6_2") { result.pattern_IO_RSVD111 = fieldToPatternValue(field); }
				else if (field.Name == "Bus Number") { result.pattern_CFG_BUSNUM = fieldToPatternValue(field); }
				else if (field.Name == "Device Number") { result.pattern_CFG_DEVNUM = fieldToPatternValue(field); }
				else if (field.Name == "Function Number") { result.pattern_CFG_FUNCNUM = fieldToPatternValue(field); }
				else if (field.Name == "Last DW BE") { result.pattern_LASTDWBE = fieldToPatternValue(field); }
				else if (field.Name == "First DW BE") { result.pattern_1STDWBE = fieldToPatternValue(field); }
				else if (field.Name == "Req Requester ID") { result.pattern_REQID = fieldToPatternValue(field); }
				else if (field.Name == "Req Tag") { result.pattern_TAG = fieldToPatternValue(field); }
				else if (field.Name == "Reserved_13_0_4") { result.pattern_CFG_RSVD107 = fieldToPatternValue(field); }
				else if (field.Name == "Ext. Reg. Number") { result.pattern_CFG_EXTREGNUM = fieldToPatternValue(field); }
				else if (field.Name == "Register Number") { result.pattern_CFG_REGNUM = fieldToPatternValue(field); }
				else if (field.Name == "Message Code") { result.pattern_MCODE = fieldToPatternValue(field); }
                else if (field.Name == "Vendor ID") { } // cannot be Pattern-Matched
                else if (field.Name == "Vendor Definition") { } // cannot be Pattern-Matched
                else if (field.Name == "Completer ID") { result.pattern_COMP_COMPLID = fieldToPatternValue(field); }
				else if (field.Name == "Completion Status") { result.pattern_COMP_STATUS = fieldToPatternValue(field); }
				else if (field.Name == "BCM") { result.pattern_COMP_BCM = fieldToPatternValue(field); }
				else if (field.Name == "Byte Count") { result.pattern_COMP_BYTECOUNT = fieldToPatternValue(field); }
				else if (field.Name == "Cpl Requester ID") { result.pattern_COMP_REQID = fieldToPatternValue(field); }
				else if (field.Name == "Cpl Tag") { result.pattern_COMP_TAG = fieldToPatternValue(field); }
				else if (field.Name == "Reserved_14_0_1") { result.pattern_COMP_RSVD117 = fieldToPatternValue(field); }
				else if (field.Name == "Lower Address") { result.pattern_COMP_LOWERADDR = fieldToPatternValue(field); }
			}
			// The returned pattern is independent of the request list; changing it does not change
			// later GetPattern results.
			return result;
		}
	}
}
