/*
 * Decodes one packet, given as one byte per bit, by running fifteen field elements in order over a
 * shared bit position and then a trash field that takes the remaining bits. One Variables object
 * is shared by all elements. ProcessPacket fills it from the caller's hashtable, clears the
 * per-packet values, decodes, and stores it back, so the hashtable is the only link between
 * successive packets. The constructor builds name and ID indexes that serve the format and
 * field-information queries.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	/// <summary>
	/// Decodes request-behaviour records (one byte per bit) with the fields Elem0 to Elem14 in
	/// order, then hands any leftover bits to the TrashField. One Variables table lives as long as
	/// this object; SI_Behavior is read from the caller's table before each record.
	/// </summary>
	public class AgtReqBehaviorProtocol : IAnalyzerProtocol
	{
		private Variables TheVariables;
		private Element[] Roots;
		private TrashField Trash;
		private ObjectHashTable ElementList;
		private Hashtable ElementIDs;
		private DecodedPacket decodedPacket;

		public AgtReqBehaviorProtocol()
		{
			TheVariables = new Variables();
			Roots = new Element[]{new Elem0(TheVariables), new Elem1(TheVariables), new Elem2(TheVariables), new Elem3(TheVariables),
				new Elem4(TheVariables), new Elem5(TheVariables), new Elem6(TheVariables), new Elem7(TheVariables),
				new Elem8(TheVariables), new Elem9(TheVariables), new Elem10(TheVariables), new Elem11(TheVariables),
				new Elem12(TheVariables), new Elem13(TheVariables), new Elem14(TheVariables)};
			Trash = new TrashField(TheVariables);

			// A name can map to several elements. The ID table is filled from that map, so when
			// two elements share an ID the one met later wins.
			ElementList = new ObjectHashTable();
			foreach (Element e in Roots)
				e.FillElementList(ElementList);
			Trash.FillElementList(ElementList);
			ElementIDs = new Hashtable();
			foreach (DictionaryEntry de in ElementList)
				foreach (Element e in (object[])de.Value)
					ElementIDs[e.ID] = e;
		}

		public DecodedPacket GetDecodedPacket()
		{
			return decodedPacket;
		}

		public bool ProcessPacket(byte[] data, byte[] mask, byte port, long timestamp, long xmitTime, long packetNr, bool ignoreBufferUnderrun, Hashtable variables)
		{
			// Loaded first so that the resets below take precedence over whatever the caller's
			// table held.
			TheVariables.FromHash(variables);
			// The fields never reset these themselves.
			TheVariables.ErrorVariable = new ArrayList();
			TheVariables.TLP_Digest_Present = false;
			TheVariables.AutomaticTag = false;
			TheVariables.PacketType = 0;

			DecodedPacket p = new DecodedPacket(this, packetNr, timestamp, xmitTime, port, 0, null);
			TheVariables.decodedPacket = p;

			// Each Execute advances ptr past the bits it read. A failure stops the loop, and the
			// failing element's visual output is not added.
			int ptr = 0;
			bool ret = true;
			foreach (Element e in Roots)
			{
				ret = e.Execute(data, mask, ref ptr, ignoreBufferUnderrun);
				if (!ret)
					break;
				foreach (DataTransport dt in e.GetVisual())
					p.Add(dt);
			}
			// The trash field continues from where decoding stopped, so undecoded bits are still
			// shown.
			Trash.Execute(data, mask, ref ptr, ignoreBufferUnderrun);
			foreach (DataTransport dt in Trash.GetVisual())
				p.Add(dt);

			p.PacketType = TheVariables.PacketType;
			// One error per line; every entry must be a string for the cast, and an empty list
			// yields an empty string.
			p.GlobalError = String.Join("\n", (string[])TheVariables.ErrorVariable.ToArray(typeof(string)));
			// Stores the state back for the caller's next packet.
			TheVariables.ToHash(variables);
			decodedPacket = p;
			// False if any root element failed; the partial packet is kept all the same.
			return ret;
		}

		public void SetProtocols(Hashtable protos)
		{
			TheVariables.Protocols = protos;
		}

		public string Name
		{
			get { return "AgtReqBehavior"; }
		}

		public string[] SummaryFieldNames
		{
			get { return new string[0]; }
		}

		public ulong ID
		{
			get { return 0xF569BBDD00010000UL; }
		}

		public string[] FieldNames
		{
			get
			{
				string[] names = new string[ElementList.Count];
				ElementList.Keys.CopyTo(names, 0);
				return names;
			}
		}

		public string[] PossibleSubProtocols
		{
			get { return new string[0]; }
		}

		public string GetPacketTypeName(byte packetType)
		{
			return Name;
		}

		public int GetPacketTypeColor(byte packetType)
		{
			return 0;
		}

		/// <summary>
		/// Applies to every field registered under the name; takes effect from the next decode.
		/// </summary>
		public void SetDisplayFormat(string fieldName, DisplayTypes displayType)
		{
			foreach (Element e in ElementList[fieldName])
				e.DisplayFormat = displayType;
		}

		public DisplayTypes GetDisplayFormat(string fieldName)
		{
			// Only the first element under the name is asked; an empty entry yields Invalid.
			foreach (Element e in ElementList[fieldName])
				return e.DisplayFormat;
			return DisplayTypes.Invalid;
		}

		public FieldInformation GetFieldInformation(ulong fieldID)
		{
			// An ID no element registered gives null.
			Element e = (Element)ElementIDs[fieldID];
			if (e == null)
				return null;
			return e.GetFieldInformation();
		}

		public DataTransport GetProtocolStructure()
		{
			DataTransport ret = new DataTransport(ID, Name, DisplayLocations.both, DisplayAlignment.Left);
			foreach (Element e in Roots)
				ret.Children.AddRange(e.GetProtocolStructure());
			ret.Children.AddRange(Trash.GetProtocolStructure());
			return ret;
		}
	}
}
