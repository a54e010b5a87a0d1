/*
 * Reads a 96-unit reserved field, but only when TheVariables.TypeA equals 3. For any other TypeA
 * it returns true without reading, so it takes no space in the decode. The field is registered
 * under Reserved, and its length exceeds 64.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{

	public class Elem3Elem20 : Field
	{
		private FieldInformation fi;
		
		public Elem3Elem20(Variables theVariables):base(0x75972845000300C8, theVariables)

		{
			fieldData = new DataTransport(0x75972845000300C8, "Reserved", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;

			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			// Because 96 exceeds 64, the else branch applies and only Hex and Binary are offered.
			fi.Length = 96;
			fi.Visibility = DisplayLocations.both;
			if (fi.Length <= 64)
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			else
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Reserved", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int bytesLeft = data.Length - dataPtr;
			// RawLength is set before the TypeA test, so it reads 96 even when the field is
			// skipped.
			fieldData.RawLength = 96;
			// The skip comes before the underrun test, so a frame whose TypeA is not 3 can never
			// fail here.
			if (TheVariables.TypeA != 3) 
				return true;
			if (!ignoreBufferUnderrun && (bytesLeft < fieldData.RawLength) ) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			// When TypeA is 3, dataPtr moves 96 units, past the whole reserved block.
			dataPtr += fieldData.RawLength;
			valid = true;
			// Evaluate the data.  In this case, nothing is done here.
			// Set the Error text -- if existing -- automatically here.
			fieldData.Error = "";
			// Set the value description here -- if applicable.
			fieldData.ValueDescription = "";
			return true;
		}
		
		public override FieldInformation GetFieldInformation()
		{ 
			return fi;
		}
		
		public override ArrayList GetProtocolStructure()
		{
			ArrayList structure = new ArrayList();
			// The layout entry carries only the id and name.
			structure.Add(new DataTransport(0x75972845000300C8, "Reserved", DisplayLocations.both, DisplayAlignment.Left));
			return structure;
		}
	} // end public class Elem3Elem20
} // end namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
