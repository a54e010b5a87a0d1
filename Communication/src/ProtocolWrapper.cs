using System;
using System.Collections;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication
{
	/// <summary>
	/// Holds an ordered list of packets, each decoded by the protocol named when it was inserted.
	/// Indices are the positions in that list; uint.MaxValue in DataChangedEvent means all packets.
	/// </summary>
	public class ProtocolWrapper
	{
		/// <summary>
		/// Raised when a packet was inserted, removed, replaced or edited.
		/// </summary>
		public delegate void DataChangedEventHandler(object sender, uint packetIdx);
		public event DataChangedEventHandler DataChangedEvent;

		/// <summary>
		/// One entry per packet. Every packet gets its own protocol object: a field edit re-decodes
		/// the packet through DecodedPacket.Protocol with an empty variables table, so the protocol
		/// must still hold the state this packet was decoded with, not the last packet's.
		/// </summary>
		private class PacketEntry
		{
			public DecodedPacket Packet;
			public IAnalyzerProtocol Protocol;
			public long PacketNr;
		}

		private ArrayList packets = new ArrayList();
		/// <summary>
		/// Display formats set by field name; applied to every protocol object made later.
		/// </summary>
		private Hashtable displayFormats = new Hashtable();
		/// <summary>
		/// One protocol object per protocol name, for questions not tied to a packet.
		/// </summary>
		private Hashtable templates = new Hashtable();
		private EventHandler packetDataChangedHandler;

		public ProtocolWrapper()
		{
			packetDataChangedHandler = new EventHandler(packet_DataChanged);
		}

		private static IAnalyzerProtocol CreateProtocol(string protocol)
		{
			switch (protocol)
			{
				case "PCI Express":
					return new PCIExpressProtocol();
				case "AgtReqBehavior":
					return new AgtReqBehaviorProtocol();
				case "AgtCompletions":
					return new AgtCompletionsProtocol();
			}
			throw new ArgumentException("Unknown protocol \"" + protocol + "\"", "protocol");
		}

		private IAnalyzerProtocol NewProtocol(string protocol)
		{
			IAnalyzerProtocol p = CreateProtocol(protocol);
			if (!templates.ContainsKey(protocol))
				templates[protocol] = CreateProtocol(protocol);
			foreach (DictionaryEntry de in displayFormats)
				if (Knows(p, (string)de.Key))
					p.SetDisplayFormat((string)de.Key, (DisplayTypes)de.Value);
			return p;
		}

		private static bool Knows(IAnalyzerProtocol p, string fieldName)
		{
			return Array.IndexOf(p.FieldNames, fieldName) >= 0;
		}

		private PacketEntry Decode(long packetNr, byte[] bits, byte[] mask, byte[] compareMask, byte port, string protocol, Hashtable variables)
		{
			// The second mask marks the 'Y' bits; it is folded into the mask codes (1 = X, 2 = Y).
			if (compareMask != null)
			{
				byte[] m = new byte[bits.Length];
				if (mask != null)
					Array.Copy(mask, m, Math.Min(mask.Length, m.Length));
				for (int i = 0; i < m.Length && i < compareMask.Length; i++)
					if (compareMask[i] != 0)
						m[i] |= 2;
				mask = m;
			}
			if (variables == null)
				variables = new Hashtable();
			PacketEntry pe = new PacketEntry();
			pe.Protocol = NewProtocol(protocol);
			pe.PacketNr = packetNr;
			pe.Protocol.ProcessPacket(bits, mask, port, 0, 0, packetNr, false, variables);
			pe.Packet = pe.Protocol.GetDecodedPacket();
			pe.Packet.DataChanged += packetDataChangedHandler;
			return pe;
		}

		private void fireDataChanged(uint packetIdx)
		{
			if (DataChangedEvent != null)
				DataChangedEvent(this, packetIdx);
		}

		private void packet_DataChanged(object sender, EventArgs e)
		{
			for (int i = 0; i < packets.Count; i++)
				if (((PacketEntry)packets[i]).Packet == sender)
				{
					fireDataChanged((uint)i);
					return;
				}
		}

		private PacketEntry Entry(uint packetIdx)
		{
			return (PacketEntry)packets[(int)packetIdx];
		}

		/// <summary>
		/// Decodes the bits (one byte per bit) with the named protocol and inserts the packet at
		/// packetIdx; an index past the end appends.
		/// </summary>
		public void InsertPacket(uint packetIdx, long packetNr, byte[] bits, byte[] mask, byte port, string protocol, Hashtable variables)
		{
			InsertPacket(packetIdx, packetNr, bits, mask, null, port, protocol, variables);
		}

		public void InsertPacket(uint packetIdx, long packetNr, byte[] bits, byte[] mask, byte[] compareMask, byte port, string protocol, Hashtable variables)
		{
			PacketEntry pe = Decode(packetNr, bits, mask, compareMask, port, protocol, variables);
			int idx = (int)Math.Min(packetIdx, (uint)packets.Count);
			packets.Insert(idx, pe);
			fireDataChanged((uint)idx);
		}

		/// <summary>
		/// Decodes the bits again and replaces the packet at packetIdx; its packet number stays.
		/// </summary>
		public void ImportBitStream(uint packetIdx, byte[] bits, byte[] mask, byte[] compareMask, byte port, string protocol, Hashtable variables)
		{
			PacketEntry old = Entry(packetIdx);
			PacketEntry pe = Decode(old.PacketNr, bits, mask, compareMask, port, protocol, variables);
			old.Packet.DataChanged -= packetDataChangedHandler;
			packets[(int)packetIdx] = pe;
			fireDataChanged(packetIdx);
		}

		public void RemovePacket(uint packetIdx)
		{
			if (packetIdx >= packets.Count)
				return;
			Entry(packetIdx).Packet.DataChanged -= packetDataChangedHandler;
			packets.RemoveAt((int)packetIdx);
			fireDataChanged(uint.MaxValue);
		}

		/// <summary>
		/// Removes all the given packets; the indices refer to the list before the removal.
		/// </summary>
		public void RemovePacket(uint[] packetIndices)
		{
			uint[] sorted = (uint[])packetIndices.Clone();
			Array.Sort(sorted);
			for (int i = sorted.Length - 1; i >= 0; i--)
			{
				if (i < sorted.Length - 1 && sorted[i] == sorted[i + 1])
					continue;
				Entry(sorted[i]).Packet.DataChanged -= packetDataChangedHandler;
				packets.RemoveAt((int)sorted[i]);
			}
			fireDataChanged(uint.MaxValue);
		}

		public long GetPacketNr(uint packetIdx)
		{
			return Entry(packetIdx).PacketNr;
		}

		public uint PacketCount
		{
			get { return (uint)packets.Count; }
		}

		/// <summary>
		/// The live packet: a field changed through its DataTransport.SetField re-decodes it in place.
		/// </summary>
		public DecodedPacket this[uint packetIdx]
		{
			get { return Entry(packetIdx).Packet; }
		}

		/// <summary>
		/// The packet's bits, one byte per bit.
		/// </summary>
		public byte[] CreateBitStream(uint packetIdx)
		{
			return Entry(packetIdx).Packet.BitStream;
		}

		public string GetField(uint packetIdx, ulong fieldID)
		{
			return Entry(packetIdx).Packet.GetField(fieldID).Value;
		}

		public string GetField(uint packetIdx, ulong fieldID, DisplayTypes displayType)
		{
			DataTransport dt = Entry(packetIdx).Packet.GetField(fieldID);
			return GlobalFunctions.StringFromField(dt.RawValue, dt.RawLength, dt.Mask, displayType);
		}

		/// <summary>
		/// The field information of the protocol that knows the field ID; null if none does.
		/// </summary>
		public FieldInformation GetFieldType(ulong fieldID)
		{
			foreach (IAnalyzerProtocol p in templates.Values)
			{
				FieldInformation fi = p.GetFieldInformation(fieldID);
				if (fi != null)
					return fi;
			}
			return null;
		}

		public DisplayTypes GetDisplayFormat(string fieldName)
		{
			if (displayFormats.ContainsKey(fieldName))
				return (DisplayTypes)displayFormats[fieldName];
			foreach (IAnalyzerProtocol p in templates.Values)
				if (Knows(p, fieldName))
					return p.GetDisplayFormat(fieldName);
			return DisplayTypes.Invalid;
		}

		/// <summary>
		/// Sets the format of every field with that name, in the packets shown and in later decodes.
		/// </summary>
		public void SetDisplayFormat(string fieldName, DisplayTypes displayType)
		{
			displayFormats[fieldName] = displayType;
			foreach (IAnalyzerProtocol p in templates.Values)
				if (Knows(p, fieldName))
					p.SetDisplayFormat(fieldName, displayType);
			foreach (PacketEntry pe in packets)
			{
				if (Knows(pe.Protocol, fieldName))
					pe.Protocol.SetDisplayFormat(fieldName, displayType);
				foreach (DataTransport dt in pe.Packet)
					SetDisplayType(dt, fieldName, displayType);
			}
			fireDataChanged(uint.MaxValue);
		}

		private static void SetDisplayType(DataTransport dt, string fieldName, DisplayTypes displayType)
		{
			if (dt.Name == fieldName)
				dt.DisplayType = displayType;
			foreach (DataTransport c in dt.Children)
				SetDisplayType(c, fieldName, displayType);
		}

		/// <summary>
		/// Port codes: 1 Upstream, 2 Downstream, 0 Both.
		/// </summary>
		public byte GetPort(uint packetIdx)
		{
			return Entry(packetIdx).Packet.Port;
		}

		public void SetPort(uint packetIdx, byte port)
		{
			Entry(packetIdx).Packet.Port = port;
			fireDataChanged(packetIdx);
		}

		/// <summary>
		/// Appends the packets of a copied capture: "SET:Protocol=name" selects the protocol for the
		/// following "BIN:" lines, whose last two comma-separated items are the bit count and the
		/// bits as hex digits.
		/// </summary>
		public void ImportFromString(string text)
		{
			string protocol = null;
			foreach (string l in text.Split('\n'))
			{
				string line = l.Trim();
				if (line.StartsWith("SET:Protocol="))
				{
					protocol = line.Substring(line.IndexOf("=") + 1);
					if (protocol.StartsWith("PCI Express"))
						protocol = "PCI Express";
				}
				else if (line.StartsWith("BIN:") && protocol != null)
				{
					string[] parsed = line.Split(',');
					int length = int.Parse(parsed[parsed.Length - 2]);
					string hex = parsed[parsed.Length - 1];
					byte[] bits = new byte[length];
					byte[] hexBits = new byte[hex.Length * 4];
					for (int i = 0; i < hex.Length; i++)
						GlobalFunctions.HexCharToBinaryByteArray[(byte)hex[i]].CopyTo(hexBits, i * 4);
					Array.Copy(hexBits, 0, bits, 0, length);
					InsertPacket(PacketCount, PacketCount, bits, null, 0, protocol, new Hashtable());
				}
			}
		}
	}
}
