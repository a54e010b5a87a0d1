using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{

	/// <summary>
	/// Thirty-two-bit link CRC that closes every TLP. Each bit from TheVariables.LCRCBegin (the
	/// sequence number) up to the start of this field is recomputed and compared with the
	/// captured value; an inverted LCRC marks a nullified TLP, which must end with EDB.
	/// </summary>
	public class Elem3Elem23 : Field
	{
		private FieldInformation fi;
		
		public Elem3Elem23(Variables theVariables):base(0x75972845000300CB, theVariables)

		{
			fieldData = new DataTransport(0x75972845000300CB, "LCRC", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;

			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			fi.Length = 32;
			fi.Visibility = DisplayLocations.both;
			if (fi.Length <= 64)
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			else
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("LCRC", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int bytesLeft = data.Length - dataPtr;
			fieldData.RawLength = 32;
			TheVariables.ExpectEDB = false;
			if (!ignoreBufferUnderrun && (bytesLeft < fieldData.RawLength) ) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			dataPtr += fieldData.RawLength;
			valid = true;

			// Bits are packed eight to a byte, MSB first, as the DLLP CRC does.
			byte[] CRCData = new byte[(int)Math.Ceiling((double)(((dataPtr - 32) - TheVariables.LCRCBegin)/8.0f))];
			int CRCDataPtr = 0;
			int CRCTracker = 0;
			for(int i=TheVariables.LCRCBegin ; ((i<dataPtr-32) && (i<data.Length)) ; i++)
			{
				CRCData[CRCDataPtr] = (byte)((CRCData[CRCDataPtr] << 1) + data[i]);
				CRCTracker++;
				if(CRCTracker == 8)
				{
					CRCTracker = 0;
					CRCDataPtr++;
				}
			}
			TheVariables.LCRC = CRC32.IGComputeCRC(0x0020, 0x04C11DB7, (uint)CRCData.Length, CRCData);
			ulong captured = GlobalFunctions.ToUlong((byte[])fieldData.RawValue);

			fieldData.Error = "";
			fieldData.ValueDescription = "";
			if (captured == (uint)~TheVariables.LCRC)
			{
				TheVariables.ExpectEDB = true;
				fieldData.ValueDescription = "nullified";
			}
			else if (captured != TheVariables.LCRC)
				fieldData.Error += "Incorrect LCRC: " + String.Format("{0:X8}", captured) + ", expected " + String.Format("{0:X8}", TheVariables.LCRC) + "\n";
			return true;
		}
		
		public override FieldInformation GetFieldInformation()
		{ 
			return fi;
		}
		
		public override ArrayList GetProtocolStructure()
		{
			ArrayList structure = new ArrayList();
			structure.Add(new DataTransport(0x75972845000300CB, "LCRC", DisplayLocations.both, DisplayAlignment.Left));
			return structure;
		}
	} // end public class Elem3Elem23
} // end namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
