/*
 * Reads the 8-unit requester bus number and starts TheVariables.ReqID from it, placing the value
 * in the upper byte. The device and function fields that run after it OR their parts into the same
 * value, so this field must decode first. Otherwise it follows the common pattern: read, advance
 * dataPtr, register the name Bus Number (Requester), and report a fixed length.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{

	public class Elem3Elem19Elem4Elem0 : Field
	{
		private FieldInformation fi;
		
		public Elem3Elem19Elem4Elem0(Variables theVariables):base(0x75972845000300C2, theVariables)

		{
			fieldData = new DataTransport(0x75972845000300C2, "Bus Number (Requester)", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;

			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			// Eight units fit the 64-unit limit, so all three display types are offered.
			fi.Length = 8;
			fi.Visibility = DisplayLocations.both;
			if (fi.Length <= 64)
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			else
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Bus Number (Requester)", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int bytesLeft = data.Length - dataPtr;
			fieldData.RawLength = 8;
			// An underrun returns false before ReqID is touched, so ReqID keeps its previous
			// value.
			if (!ignoreBufferUnderrun && (bytesLeft < fieldData.RawLength) ) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			// ReqID is assigned here, not ORed, which resets it on each decode. For example, bus
			// 0x01 gives ReqID 0x0100. The ushort cast keeps only the low 16 bits.
			valid = true;
			// Evaluate the data.
			TheVariables.ReqID = (ushort)(GlobalFunctions.ToUlong(fieldData.RawValue) << 8);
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
			// The layout entry is a new, empty transport, independent of the decoded bus value.
			structure.Add(new DataTransport(0x75972845000300C2, "Bus Number (Requester)", DisplayLocations.both, DisplayAlignment.Left));
			return structure;
		}
	} // end public class Elem3Elem19Elem4Elem0
} // end namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
