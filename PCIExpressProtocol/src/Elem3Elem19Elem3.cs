/*
 * Reads the 12-unit Byte Count field into fieldData. A raw value of zero is rewritten as 4096, so
 * a zero count is never shown. The field is registered under Byte Count, reports a fixed length of
 * 12, and writes nothing to TheVariables.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{

	public class Elem3Elem19Elem3 : Field
	{
		private FieldInformation fi;
		
		public Elem3Elem19Elem3(Variables theVariables):base(0x75972845000300C0, theVariables)

		{
			fieldData = new DataTransport(0x75972845000300C0, "Byte Count", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;

			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			fi.Length = 12;
			fi.Visibility = DisplayLocations.both;
			// Because 12 is at most 64, Decimal is offered along with Hex and Binary.
			if (fi.Length <= 64)
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			else
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Byte Count", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int bytesLeft = data.Length - dataPtr;
			fieldData.RawLength = 12;
			// Without enough entries left and without ignoreBufferUnderrun, the method returns
			// false before reading, and dataPtr stays put.
			if (!ignoreBufferUnderrun && (bytesLeft < fieldData.RawLength) ) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			// After the read, a value of zero is replaced by 4096 encoded in Ceiling(12 / 8) = 2
			// bytes. A nonzero value such as 0x040 is left exactly as read.
			valid = true;
			// Evaluate the data.
			if (GlobalFunctions.ToUlong(fieldData.RawValue) == 0)
				fieldData.RawValue = GlobalFunctions.FromUlong(4096, (int)Math .Ceiling((fieldData.RawLength)/(double)8));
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
			// The layout entry carries only the id and name, never the substituted value.
			structure.Add(new DataTransport(0x75972845000300C0, "Byte Count", DisplayLocations.both, DisplayAlignment.Left));
			return structure;
		}
	} // end public class Elem3Elem19Elem3
} // end namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
