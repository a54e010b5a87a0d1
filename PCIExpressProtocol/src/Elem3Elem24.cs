/*
 * Reads one eight-bit symbol (one data byte per bit) and names it END or EDB. It records an error
 * text when the symbol is neither, or when it disagrees with the ExpectEDB flag. The constructor
 * publishes both known values with indices 0 and 1. FillElementList and GetProtocolStructure
 * register and describe the field under the name EndTag.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{

	/// <summary>
	/// End symbol of a TLP: END (0xfd), or EDB (0xfe) after a nullified TLP, as the LCRC field
	/// left in TheVariables.ExpectEDB.
	/// </summary>
	public class Elem3Elem24 : Field
	{
		private FieldInformation fi;
		
		public Elem3Elem24(Variables theVariables):base(0x75972845000300CC, theVariables)

		{
			fieldData = new DataTransport(0x75972845000300CC, "EndTag", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;

			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.Never;
			fi.Length = 8;
			fi.Visibility = DisplayLocations.both;
			fi.KnownValues = new FieldInformation.KnownValueType[2];
			fi.KnownValues[0] = new FieldInformation.KnownValueType("END", new byte[]{0xfd}, ((ushort)(0)), fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("EDB", new byte[]{0xfe}, ((ushort)(1)), fi.Length);
			if (fi.Length <= 64)
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			else
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("EndTag", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			// Cleared first, so an underrun return leaves the field marked invalid.
			valid = false;
			int bytesLeft = data.Length - dataPtr;
			fieldData.RawLength = 8;
			// Returns false without moving dataPtr; with ignoreBufferUnderrun set, decoding goes
			// on even with fewer than eight bits left.
			if (!ignoreBufferUnderrun && (bytesLeft < fieldData.RawLength) ) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			valid = true;
			// The same field object decodes every packet, so the texts from the previous packet
			// are cleared here.
			fieldData.Error = "";
			fieldData.ValueDescription = "";
			// For example, bits 1,1,1,1,1,1,0,1 give 0xfd, which is END; if ExpectEDB is set, an
			// error is added but the method still returns true.
			ulong value = GlobalFunctions.ToUlong(fieldData.RawValue);
			if (value == 0xfd)
			{
				fieldData.ValueDescription = "END";
				if (TheVariables.ExpectEDB)
					fieldData.Error += "Nullified TLP must end with EDB" + "\n";
			}
			else if (value == 0xfe)
			{
				fieldData.ValueDescription = "EDB";
				if (!TheVariables.ExpectEDB)
					fieldData.Error += "EDB needs an inverted LCRC" + "\n";
			}
			else
				fieldData.Error += "Invalid End Tag" + "\n";
			// A wrong end symbol is reported only in fieldData.Error; the result stays true once
			// the eight bits were read.
			return true;
		}
		
		public override FieldInformation GetFieldInformation()
		{ 
			return fi;
		}
		
		public override ArrayList GetProtocolStructure()
		{
			ArrayList structure = new ArrayList();
			structure.Add(new DataTransport(0x75972845000300CC, "EndTag", DisplayLocations.both, DisplayAlignment.Left));
			return structure;
		}
	} // end public class Elem3Elem24
} // end namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
