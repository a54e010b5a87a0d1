/*
 * Reads the 3-unit requester function number and ORs it unshifted into the low bits of
 * TheVariables.ReqID. This completes the value that the bus and device fields built before it. It
 * must run after both of them in the same decode. Otherwise it follows the common pattern: read,
 * advance dataPtr, register the name Function Number (Requester), and report a fixed length.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{

	public class Elem3Elem19Elem4Elem2 : Field
	{
		private FieldInformation fi;
		
		public Elem3Elem19Elem4Elem2(Variables theVariables):base(0x75972845000300C4, theVariables)

		{
			fieldData = new DataTransport(0x75972845000300C4, "Function Number (Requester)", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;

			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			// Three units is under 64, so Hex, Decimal and Binary are all offered.
			fi.Length = 3;
			fi.Visibility = DisplayLocations.both;
			if (fi.Length <= 64)
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			else
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Function Number (Requester)", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int bytesLeft = data.Length - dataPtr;
			fieldData.RawLength = 3;
			// An underrun returns false before ReqID changes, so ReqID holds only the bus and
			// device parts.
			if (!ignoreBufferUnderrun && (bytesLeft < fieldData.RawLength) ) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			// ReqID is ORed with the function value. Continuing the example, function 0x3 turns
			// 0x0110 into 0x0113. The value is ORed without a shift, so it fills the lowest three
			// bits.
			valid = true;
			// Evaluate the data.
			TheVariables.ReqID |= (uint)GlobalFunctions.ToUlong(fieldData.RawValue);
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
			structure.Add(new DataTransport(0x75972845000300C4, "Function Number (Requester)", DisplayLocations.both, DisplayAlignment.Left));
			return structure;
		}
	} // end public class Elem3Elem19Elem4Elem2
} // end namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
