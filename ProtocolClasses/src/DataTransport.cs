using System;
using System.Collections;


namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	/// <summary>
	/// Table-free CRC computation routines.
	/// </summary>
	public class CRC32
	{
		//Data type 
		public struct cm_t 
		{ 
			public uint cm_width; /* Parameter: Width in bits [8,32]. */ 
			public uint cm_poly; /* Parameter: The algorithm's polynomial. */ 
			public uint cm_init; /* Parameter: Initial register value */ 
			public int cm_refin;  /* Parameter: Reflect input bytes? */ 
			public int cm_refot; /* Parameter: Reflect output CRC? */ 
			public uint cm_xorot; /* Parameter: XOR this to output CRC. */ 
			public uint cm_reg; /* Context: Context during execution. */ 
		} 


		/* IGComputeCRC computes the Checksum of a byte array.  It takes a 
		 * bit size, a polynom, buffer size and buffer.  It sets the values in a cm_t structure,
		 * initializes it, passes in an array of the bytes from the packet, references the CRC
		 * function to find the CRC, and then returns it.  
		 */
		public static uint IGComputeCRC(uint bitSize, uint polynom, uint bufSize, byte[] pBuf)
		{
			// Every call builds a fresh context, so the CRC settings below never leak between
			// calls.
			cm_t my_cm = new cm_t();
			uint crc, tmp_crc = 0;
			uint i;

			my_cm.cm_width = bitSize;
			my_cm.cm_poly = polynom;
			// The register starts at all ones, input and output are reflected, and the result is
			// XORed with all ones; callers choose only the width and polynomial.
			my_cm.cm_init = 0xffffffff;
			my_cm.cm_refin = 1;
			my_cm.cm_refot = 1;
			my_cm.cm_xorot = 0xffffffff;

			cm_ini(ref my_cm);
			// bufSize, not pBuf.Length, sets how many bytes are read, so it must not exceed
			// pBuf.Length or the indexing in cm_blk throws.
			cm_blk(ref my_cm, pBuf, bufSize);

			// cm_crc returns the finished value, reflected and XORed as set above.
			crc = cm_crc(ref my_cm);

			/* flip, since IG CRC insists on backwards bit order */
			for(i = 0; i < (bitSize/8); i ++) 
			{
				// This reverses the byte order of the low bitSize/8 bytes, e.g. width 32 turns
				// 0x11223344 into 0x44332211. Bits past the last whole byte are dropped.
				tmp_crc <<= 8;
				tmp_crc |= (crc & 0xff);
				crc >>= 8;
			}

			return tmp_crc;
		}

		/* reflect returns v with its lowest b bits reversed */
		public static uint reflect(uint v, uint b)
		{
			int i;
			// t is a working copy that is shifted down; v is patched in place, so bits at or above
			// b keep their original values.
			uint t = v;

			// Bit i of the input goes to bit b-1-i. For example, v=0x3 and b=4 gives 0xC.
			for (i=0; i<b; i++) 
			{
				if ((t & 1) != 0)
					v |= (uint)(1 << (int)((b-1)-i));
				else
					v &= (uint)~(1 << (int)((b-1)-i));
				t >>= 1;
			}
			return v;
		}


		/* widmask returns the important bits of an int that we're working with */
		public static uint widmask(cm_t p_cm) 
		{ 
			// Shifting by width-1 and then by 1, instead of 1<<width, matters because C# masks an
			// int shift count to 5 bits. Width 32 gives 0xFFFFFFFF rather than 0, and width 8
			// gives 0xFF.
			return (uint)(((1<<(int)(p_cm.cm_width-1))-1)<<1)|1; 
		} 


		/* Sets the register of the cm_t structure to its initial value */
		public static void cm_ini(ref cm_t p_cm) 
		{ 
			// This must run before cm_blk. Otherwise the register holds whatever the last run or
			// the default left in it.
			p_cm.cm_reg = p_cm.cm_init; 
		} 


		/* call cm_nxt routine for each of the bytes in the pkt array*/
		public static void cm_blk(ref cm_t p_cm, byte[] blk_adr, uint blk_len) 
		{ 
			int i=0;
			// blk_len is unsigned, so the post-decrement test ends cleanly at zero. A length of 0
			// reads no bytes.
			while (blk_len-- > 0)
			{
				cm_nxt(ref p_cm, blk_adr[i++]); 
			}
		} 


		/* Takes the next character from the array and does some bit manipulations on 
		 * the struct to prepare it to find the checksum */
		public static void cm_nxt(ref cm_t p_cm, int ch) 
		{ 
			int i; 
			uint uch  = (uint)ch; 
			// Width must be at least 8: the shift by width-8 below would be negative for narrower
			// widths.
			uint topbit = (uint)(1 << (int)(p_cm.cm_width-1)); 

			if (p_cm.cm_refin > 0) uch = reflect(uch, 8); 

			// The byte goes into the top 8 bits of the register, and the loop then clocks out one
			// bit per pass.
			p_cm.cm_reg ^= (uint)(uch << (int)(p_cm.cm_width-8)); 
			for (i=0; i<8; i++) 
			{ 
				if ((p_cm.cm_reg & topbit) > 0) 
					p_cm.cm_reg = (p_cm.cm_reg << 1) ^ p_cm.cm_poly; 
				else 
					p_cm.cm_reg <<= 1; 
				// Masking after each shift keeps the register inside the width, so a bit carried
				// out past the top never reaches the next pass.
				p_cm.cm_reg &= widmask(p_cm); 
			} 
		} 


		/* Returns reg xored with xorot, where reg is reflected first if
		 * output reflection is enabled
		 */
		public static uint cm_crc(ref cm_t p_cm) 
		{ 
			// Reflection happens before the XOR, so cm_xorot applies to the already reflected
			// value.
			if (p_cm.cm_refot > 0) 
				return p_cm.cm_xorot ^ reflect(p_cm.cm_reg, p_cm.cm_width); 

			return p_cm.cm_xorot ^ p_cm.cm_reg; 
		} 


		/* Computes the table entry for the given index.  Depending on settings of
		 * reflect or width, it modifies the index variable and then returns it 
		 */
		public static uint cm_tab(ref cm_t p_cm, int index) 
		{ 
			int i; 
			uint r; 
			// This builds the entry for one input byte from a zero register and never touches
			// cm_reg.
			uint topbit = (uint)(1<<(int)(p_cm.cm_width-1)); 
			uint inbyte = (uint)index; 

			if (p_cm.cm_refin > 0) inbyte = reflect(inbyte, 8); 
			
			r = inbyte << (int)(p_cm.cm_width-8); 
			for (i=0; i<8; i++) 
			{ 
				if ((r & topbit) > 0) 
					r = (r << 1) ^ p_cm.cm_poly; 
				else 
					r <<= 1; 
			} 
			// A reflected table holds reflected entries, which matches how cm_nxt reflects each
			// input byte.
			if (p_cm.cm_refin > 0) r = reflect(r, p_cm.cm_width); 

			return (r & widmask(p_cm)); 
		} 
	}


	/** DataTransport serves as the container for the individual fields in a 
	 * DecodedPacket.  It can contain multiple child-transports, and potentially (not
	 * currently implemented in any fashion) an error string.
	 */
	public class DataTransport : System.ICloneable
	{
		/// <summary>
		/// rawValue, rawLength, mask and displayType together decide formattedValue. Each setter
		/// that changes one of them reformats only while rawValue is non-null.
		/// </summary>
		private byte[] rawValue;
		
		private ulong id;
		private string name;
		private string formattedValue;
		private string valueDescription;
		private string error;
		private ArrayList children;
		private DisplayTypes displayType;
		private byte[] mask;
		private int rawLength;
		private DisplayLocations location;
		private DisplayAlignment alignment;
		private DecodedPacket packet;

		public DisplayAlignment Alignment
		{
			get{ return alignment; }
		}

		public DecodedPacket Packet
		{
			set { packet = value; }
			get { return packet; }
		}
		
		/** The ID is a unique identifier for this specific field.
		 * The protocol should ensure unique IDs for fields.
		 * 
		 */
		public ulong ID
		{
			get{return id;}
		}

		/** Name is a human readable name associated with this field.
		 * For instance, "LMP Preamble" might be an appropriate value.
		 */
		public string Name
		{
			get{return name;}
		}

		/** The Value is a human-readable representation of the object in it.
		 * For example, an object containing multi-byte integral object might
		 * choose to display its value in hex, while an object with human-readable 
		 * content may choose to display that content as-is.
		 */
		public string Value
		{
			get{return formattedValue;}
		}

		/** A field can have an additional description of the value in addition
		 * to the number.  In HCI and other protocols, "undefined" "reserved"
		 * and similar values are common occurences deserving mention.
		 */
		public string ValueDescription
		{
			get{return valueDescription;}
			set{valueDescription = value;}
		}

		/** The error property can be used to provide an explanation if a field
		 * in a packet is broken in some way.  For instance, a decoder may prefer
		 * to return a value of type "unknown_sniffed" because the message does
		 * not fit the format of the protocol, but instead of choosing to throw the
		 * whole packet out, it might return a DataTransport which is related to the one
		 * it would usually parse but which has an ErrorField specifying the
		 * inconsistent field.
		 * For instance, HCI Ericsson events have 00 in location 0x00 as per
		 * the protocol, but some commercially available headsets return EF in this
		 * position, which can cause off-by-one (byte) offset errors in
		 * the remainder of the analysis.
		 */
		public string Error
		{
			get{return error;}
			set{error = value;}
		}

		/** The children are used to indicate that a "packet" or "field" (end of domain
		 * decoding) is actually discrete objects further decodable within.
		 * For instance, an l2cap packet is a concatenation of several fields, but can
		 * also be "parsed" to show more information about the meaning of those fields,
		 * such as showing the specific components of the protocol being encapsulated.
		 */
		public ArrayList Children
		{
			get{return children;}
		}

		/** Fields may be represented in a number of different ways.  For instance,
		 * a number may be shown as binary, as hex, or as an integer.  It could also
		 * be displayed as a float, even if the bits represent a signed integer.
		 * When true, the DisplayType field indicates that the packet is asking that
		 * these fields temporarily change their representation.  Packets with children
		 * should redirect this request to their children for decoding.
		 */
		public DisplayTypes DisplayType
		{
			get{return displayType;}
			set
			{
				if(value != displayType)
				{
					displayType = value;
					// The value is reformatted only on a real change, and only when raw data
					// exists. Before that, Value stays "".
					if(rawValue != null)
						formattedValue = GlobalFunctions.StringFromField(rawValue, rawLength, mask, DisplayType);
				}
			}
		}
    public DisplayLocations Location {
      get { return location; }
    }
		
		/** Creates a new DataTransport object with the specified ID, Name, and visibility.
		 * Required fields to set after creation:
		 * DisplayType -> set to the default way this field is normally displayed.
		 * The rest of the fields are optional.
		 * 
		 * @param id A unique identifier to name this field within a given DecodedPacket
		 * @param name A human-readable name for this field
		 * @param location Where the field should appear, either detail, overview, or both
		 * @param alignment A parameter indicating where the field should appear in an
		 * aggregated, consolidated form.
		 */
		public DataTransport(ulong id, string name, DisplayLocations location, DisplayAlignment alignment)
		{
			this.alignment = alignment;
			this.name = name;
			this.id = id;
			children = new ArrayList();
			this.location = location;
			valueDescription = "";
			formattedValue = "";
			error = "";
		}

		/** RawValue is a byte array of the bits present within the DataTransport in
		 * serialized multi-byte form.
		 */
		public byte[] RawValue
		{
			set
			{
				// Formatting here uses the current rawLength and mask. Set RawLength and Mask
				// before RawValue, or Value reflects stale settings until another setter runs.
				rawValue = value;
				if(rawValue != null)
					formattedValue = GlobalFunctions.StringFromField(rawValue, rawLength, mask, DisplayType);
			}
			get
			{
				return rawValue;
			}
		}

		/** Represents the number of bits actually used in RawValue.
		 * RawValue's length will always be a multiple of 8 (or it will be null, as the
		 * request in the format field will not be able to pull any bits), so to
		 * determine if bits are being wasted (such as with a 4 bit field) or if
		 * padding should be used, RawLength is used.
		 */
		public int RawLength
		{
			set{rawLength = value;}
			get{return rawLength;}
		}

		/** Creates a copy of this field; the children and byte arrays are shared. */
		public object Clone()
		{
			// This is a shallow copy: the byte arrays and child objects are shared with the
			// original, and packet is not copied.
			DataTransport myClone = new DataTransport(id, name, location, alignment);

			myClone.rawLength = rawLength;
			myClone.rawValue = rawValue;
			myClone.valueDescription = valueDescription;
			myClone.error = error;
			myClone.children.AddRange(children);
			myClone.displayType = displayType;
			myClone.mask = mask;
			myClone.formattedValue = formattedValue;
			return myClone;
		}
		
		/** Mask provides a way to ignore certain bits when returning a value, when
		 * creating the object.
		 */
		public byte[] Mask
		{
			set
			{
				mask = value;
				if(rawValue != null)
					formattedValue = GlobalFunctions.StringFromField(rawValue, rawLength, mask, DisplayType);
			}
			get
			{
				return mask;
			}
		}

		/** Used to replace the RawValue on this field.  It is meant to be used
		 * ONLY when creating a brand new DataTransport to go into a packet.
		 * Along with DataTransport objects created by children, it is particularly
		 * useful for providing the user with a way to adjust fields.
		 * If SetField is to be actually used after creating a packet analysis, 
		 * it is the responsibility of the DataTransport CREATOR to ensure that
		 * a DecodedPacket is set via the Packet Property of this object.
		 * SetField also does not support resizing, so the DecodedPacket should
		 * not grow or shrink because of this.  Thus, RawValue and RawLength
		 * should never be set.
		 * @param data A byte array to use as input given the (optional)
		 * mask and offset
		 * @param mask An array indicating which bits are significant to use
		 * from the input array data.
		 * @param offset The starting location to insert the modification, relative
		 * on data.
		 */
    public void SetField(byte[] data, byte[] mask, int offset) {
      // The field's own bits are written starting at offset, and the loop below then gives each
      // child the next slice. Each child starts where the previous one's rawLength ended.
      InternalSetField(data, mask, offset);
      if (packet != null) {
        if (children.Count > 0) {
          foreach (DataTransport dt in children) {
            dt.InternalSetField(data, mask, offset);
            offset += dt.rawLength;
          }
        }
        // The whole packet is decoded again from its bit stream, which now includes the edit. The
        // new fields are then moved into the same DecodedPacket object, so holders of that
        // reference and DataChanged listeners see the new content.
        packet.Protocol.ProcessPacket(packet.BitStream, packet.Mask, packet.Port, packet.Timestamp,
          packet.TransmissionTime, packet.PacketNr, false, new Hashtable());
        DecodedPacket tmp = packet.Protocol.GetDecodedPacket();
        // Clear also empties the ID tables. Add then registers every new field again and points
        // each one back at this packet.
        packet.Clear();
        foreach (DataTransport c in tmp)
          packet.Add(c);
        packet.NotifyDataChanged();
      } else {
        formattedValue = GlobalFunctions.StringFromField(rawValue, rawLength, this.mask, DisplayType);
      }
    }


		private void InternalSetField(byte[] data, byte[] mask, int offset)
		{
			// data holds one bit per element, 0 or 1. For example, rawLength 12 gives 2 bytes, and
			// bits starts at 4, so the first byte takes only 4 bits, right-aligned, and the second
			// takes 8.
			int numBytes = (int)Math.Ceiling((double)rawLength / 8.0);
			// This mask holds one entry per bit, not per byte.
			this.mask = new byte[rawLength];
			rawValue = new byte[numBytes];
			int currentByte = 0;
			int bits = (8 - (rawLength % 8)) % 8;
			// If offset is past the input, the field is left as zeros with a fresh mask. The
			// arrays are still replaced, not kept.
			if(offset >= data.Length)
				return;
			if(mask != null)
				Array.Copy(mask, offset, this.mask, 0, Math.Min(mask.Length - offset, rawLength));
			
			for(int i = 0; i < rawValue.Length; i++)
				rawValue[i] = 0x00;
			
			while(currentByte < numBytes && offset < data.Length)
			{
				while(bits < 8 && offset < data.Length)
				{
					// The previous bits are shifted left and the next bit is added, so earlier
					// input bits end up more significant.
					rawValue[currentByte] = 
						(byte)((rawValue[currentByte] << 1) + data[offset]);
					offset++;
					bits++;
				}
				// When the input runs out mid-byte, the bits read so far are moved to the top of
				// that byte.
				if(bits < 8)
					rawValue[currentByte] = (byte)(rawValue[currentByte] << (8 - bits));
				currentByte++;
				bits = 0;
			}
		}
	}

	/** The decoded packet class is used to encapsulate a distinct interception of a
	 * communications system.  For a streaming digital protocol, this would be equivalent
	 * to the data present between an enable and a disable.  For a packetized protocol,
	 * it is meant to be used to encapsulate the data in a single packet.  Generally
	 * speaking, the size of a recording is irrelevant, and the size of a packet may change
	 * during active views on the data.
	 */
	public class DecodedPacket : System.ICloneable, IEnumerable
	{
		private string globalError;
		private ArrayList children;
		private long packetNr;
		private long timestamp;
		private byte port;
		private byte packetType;
		private object reserved;
		private IAnalyzerProtocol protocol;
		private long transmissionTime;

		/// <summary>
		/// FieldIDs maps ID to field, and FieldNames maps name to ID. Both cover nested children,
		/// not just top-level fields.
		/// </summary>
		private Hashtable FieldIDs;
		private Hashtable FieldNames;

		/** This property is used to hold a string based summary description of 
		 * any errors encountered within this packet.
		 */
		public string GlobalError
		{
			get{return globalError;}
			set{globalError = value;}
		}

		/** A long indicating at what time, internally-aligned, this packet arrived
		 * at the point where the physical signal went into the analyzer.
		 * Not all interfaces are capable of recording this time.
		 */
		public long TransmissionTime
		{
			get{return transmissionTime;}
		}

		/** Used to return the protocol which created this packet.  It is provided
		 * to assist with GUI operation.
		 */
		public IAnalyzerProtocol Protocol
		{
			get{return protocol;}
		}

		/** Packets contain zero or more DataTransport objects as children.  Add()
		 * is the method with which they are added.
		 */
		public void Add(DataTransport child)
		{
			UpdateIDList(child);
			children.Add(child);
		}

		public void AddRange(ICollection children)
		{
			foreach(DataTransport dt in children)
				UpdateIDList(dt);
			// Every field is registered before the list grows, so a field that throws during
			// registration leaves this.children unchanged.
			this.children.AddRange(children);
		}

		/** Clear erases all the member DataTransport objects, as well as resetting
		 * the ID list to indicate that it is empty.  This allows reuse of the container.
		 */
		public void Clear()
		{
			children.Clear();
			ClearIDList();
		}

		/** Can also be accessed by key.  Returns the packet at the specified
		 * key.  Useful for iterating over the fields.
		 */
		public DataTransport this[int key]
		{
			get
			{
				return (DataTransport)children[key];
			}
		}

		/** Private function, used to clear the ID list.  It is called for Clear() */
		private void ClearIDList()
		{
			FieldIDs.Clear();
			FieldNames.Clear();
		}

		/** Private function, used to add a DT to the ID list. */
		private void UpdateIDList(DataTransport dt)
		{
			// For a duplicate ID or name, the entry registered last wins. This also sets the
			// field's back-reference, which SetField needs to re-decode.
			FieldIDs[dt.ID] = dt;
			FieldNames[dt.Name] = dt.ID;
			dt.Packet = this;
			foreach(DataTransport child in dt.Children)
				UpdateIDList(child);
		}
		
		/** A packet should know its unique Number, which may be used to index different
		 * packets.  PacketNr is DIFFERENT from protocol's packetnr, which is an
		 * overall packetnr through the whole data.  PacketNr is the one-up count in
		 * this recording.
		 */
		public long PacketNr
		{
			get{return packetNr;}
		}

		/** Timestamp is a property that should be set to a value for an external time
		 * reference, such as an absolute time or sample reference.  If the SPA
		 * is receiving a streaming protocol, it is henceforth referred to as the
		 * framealignment.
		 */
		public long Timestamp
		{
			get{return timestamp;}
		}

		/** All packets should provide a port number.  Some packets will not
		 * use this information, but in accordance with the noble spirit of
		 * abstraction, ports are provided in general packets.
		 */
		public byte Port
		{
			get{return port;}
			set{port = value;}
		}

		/** This contains all the reserved fields from the packet.  Useful mainly
		 * for PCAP protocols.
		 */
		public object Reserved
		{
			get{return reserved;}
		}
		
		/** Specifies the "type" of packet this is.  Useful for HCI and MAP
		 * packet types.
		 */
		public byte PacketType
		{
			get{return packetType;}
			set{packetType = value;}
		}

		/** Creates a packet object which will use the specified parameters.
		 * The DecodedPacket objects are created by the protocol classes, and
		 * you should not need to create them yourself in the vast majority of cases.
		 * @param protocol The protocol object creating this packet.
		 * @param packetNr The number of (one-based) this packet corresponds to.
		 * @param timestamp The time associated with this packet.  It can be an absolute
		 * time, or it could be a sample number (assuming a streaming data set).
		 * @param port The port on which this packet was intercepted
		 * @param packetType The packet type in this packet (used by HCI and MAP)
		 * @param reserved The reserved field in the packet (used by PCAP)
		 * @param transmissionTime A time when this packet arrived at the analyzer.
		 * If the interface does not have access to this field, please set it to 0.
		 */
    public DecodedPacket(IAnalyzerProtocol protocol, long packetNr, long timestamp, long transmissionTime, byte port, byte packetType, object reserved) {
      FieldIDs = new Hashtable();
      FieldNames = new Hashtable();
      children = new ArrayList();
      this.packetNr = packetNr;
      this.timestamp = timestamp;
      this.port = port;
      this.packetType = packetType;
			this.reserved = reserved;
			this.protocol = protocol;
			this.transmissionTime = transmissionTime;
			globalError = "";
		}

		/** A helper function to assist with finding the appropriate ID given
		 * a particular field name.
		 */
		public ulong IDforField(string fieldName)
		{
			// ulong.MaxValue means the name is unknown. It can be passed to GetField, which then
			// returns null unless a field uses that ID.
			if(FieldNames.ContainsKey(fieldName))
				return (ulong)FieldNames[fieldName];
			else
				return ulong.MaxValue;
		}

		public string ErrorSummary
		{
			get
			{
				return "";
			}
		}
		
		/** Used for retrieving a particular DataTransport corresponding to the
		 * unique identifier in the packet.
		 */
		public DataTransport GetField(ulong fieldID)
		{
			// Hashtable returns null for a missing key, so an unknown ID yields null rather than
			// an exception.
			return (DataTransport)FieldIDs[fieldID];
		}

		/** Indicator for the mask of the packet, which is useful when inducing error
		 * states to bring the user to the packet.  Potentially useful for other tasks
		 * as well.
		 */
		public byte[] Mask
		{
			get
			{
				ArrayList tmp = new ArrayList();
				foreach(DataTransport dt in children)
					tmp.AddRange(GetMask(dt));
				byte[] answer = new byte[tmp.Count];
				tmp.CopyTo(answer);
				return answer;
			}
		}

		private ArrayList GetMask(DataTransport dt)
		{
			ArrayList tmp = new ArrayList();
			if(dt.Children.Count == 0)
				tmp.AddRange(dt.Mask);
			else
				foreach(DataTransport dt2 in dt.Children)
					tmp.AddRange(GetMask(dt2));
			return tmp;
		}

		/** Returns the actual bits within this stream to use for displaying the
		 * underlying bits, and more importantly, possibly re-transcoding the data
		 * and sending it back out to be re-analyzed.  Similar to the rawvalue
		 * for individual fields.
		 */
		public byte[] BitStream
		{
			get
			{
				ArrayList tmp = new ArrayList();
				foreach(DataTransport dt in children)
					tmp.AddRange(GetBitStream(dt));
				byte[] answer = new byte[tmp.Count];
				tmp.CopyTo(answer);
				return answer;
			}
		}

		private ArrayList GetBitStream(DataTransport dt)
		{
			ArrayList tmp = new ArrayList();
			if(dt.Children.Count == 0)
			{
				// Every leaf contributes its bits, wherever it is shown, so the stream lines up
				// with Mask.
				for(int i = (8 - (dt.RawLength % 8)) % 8; i/8 < dt.RawValue.Length; i++)
				{
					// Bits are taken from the most significant end, one output byte per bit,
					// so the stream can be fed back into InternalSetField.
					byte bit = (byte)((dt.RawValue[i/8] >> (7-(i%8))) & 0x01);
					tmp.Add(bit);
				}
			}
			else
				foreach(DataTransport dt2 in dt.Children)
					tmp.AddRange(GetBitStream(dt2));
			return tmp;
		}

		public event EventHandler DataChanged;

		/** An internal method, which is called when a SetField() must be called
		 * to change the data in a lower level in this packet.  It triggers the GUI
		 * to throw an event and lets the listener pick up and update the display
		 * (asynchronously).
		 */
		public void NotifyDataChanged()
		{
			// Nothing is raised when there are no subscribers.
			if(DataChanged != null)
				DataChanged(this, new EventArgs());
		}

		/** Creates a copy of this DecodedPacket.  The children are added to the
		 * copy as they are, and the ID lists are cloned.
		 */
		public object Clone()
		{
			DecodedPacket myClone = new DecodedPacket(protocol, packetNr, timestamp, transmissionTime, port, packetType, reserved);
			// AddRange points every shared child's Packet at the clone, so a later SetField on
			// those fields re-decodes the clone, not this packet.
			myClone.AddRange(children);
			// The tables are replaced with copies of the original's; the entries still refer to
			// the same field objects.
			myClone.FieldIDs = (Hashtable)FieldIDs.Clone();
			myClone.FieldNames = (Hashtable)FieldNames.Clone();
			myClone.globalError = globalError;
			return myClone;
		}

		/** Helper method to allow iteration across all the children.
		 */
		public IEnumerator GetEnumerator()
		{
			return children.GetEnumerator();
		}
	}
}
