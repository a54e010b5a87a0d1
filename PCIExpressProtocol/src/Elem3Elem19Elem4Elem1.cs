/*
 * Reads the 5-unit requester device number and ORs it into TheVariables.ReqID, shifted left by 3,
 * so it sits between the bus byte and the function bits. It relies on Elem3Elem19Elem4Elem0 having
 * already set ReqID during the same decode. Otherwise it follows the common pattern: read, advance
 * dataPtr, register the name Device Number (Requester), and report a fixed length.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{

	public class Elem3Elem19Elem4Elem1 : Field
	{
		private FieldInformation fi;
		
		public Elem3Elem19Elem4Elem1(Variables theVariables):base(0x75972845000300C3, theVariables)

		{
			fieldData = new DataTransport(0x75972845000300C3, "Device Number (Requester)", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;

			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			// Five units is well under 64, so Decimal is offered as well.
			fi.Length = 5;
			fi.Visibility = DisplayLocations.both;
			if (fi.Length <= 64)
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			else
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Device Number (Requester)", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int bytesLeft = data.Length - dataPtr;
			fieldData.RawLength = 5;
			// An underrun returns false before ReqID changes, leaving only the bus part set from
			// this decode.
			if (!ignoreBufferUnderrun && (bytesLeft < fieldData.RawLength) ) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			// ReqID is then ORed with the device shifted by 3. Continuing the example, device 0x02
			// becomes 0x0010, and 0x0100 | 0x0010 = 0x0110. The OR keeps the bus bits set earlier.
			valid = true;
			// Evaluate the data.
			TheVariables.ReqID |= (ushort)(GlobalFunctions.ToUlong(fieldData.RawValue) << 3);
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
			structure.Add(new DataTransport(0x75972845000300C3, "Device Number (Requester)", DisplayLocations.both, DisplayAlignment.Left));
			return structure;
		}
	} // end public class Elem3Elem19Elem4Elem1
} // end namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
