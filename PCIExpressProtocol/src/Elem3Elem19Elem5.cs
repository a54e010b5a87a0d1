/*
 * Reads the 8-unit Tag field at dataPtr into fieldData and registers it under the name Tag. It
 * reports a fixed length and the three display types. It neither reads nor writes any TheVariables
 * flag, so it runs whenever its subgroup does. It affects later fields only by advancing the
 * shared pointer.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{

	public class Elem3Elem19Elem5 : Field
	{
		private FieldInformation fi;
		
		public Elem3Elem19Elem5(Variables theVariables):base(0x75972845000300C5, theVariables)

		{
			fieldData = new DataTransport(0x75972845000300C5, "Tag", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;

			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			// Eight units fits the 64-unit limit for Decimal display.
			fi.Length = 8;
			fi.Visibility = DisplayLocations.both;
			if (fi.Length <= 64)
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			else
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Tag", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int bytesLeft = data.Length - dataPtr;
			fieldData.RawLength = 8;
			// Without ignoreBufferUnderrun, fewer than 8 remaining entries make this return false
			// unread. dataPtr stays put and the subgroup stops.
			if (!ignoreBufferUnderrun && (bytesLeft < fieldData.RawLength) ) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			// Advancing by 8 places dataPtr at the next field's start.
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
			// The layout entry is new and empty, independent of the decoded tag.
			structure.Add(new DataTransport(0x75972845000300C5, "Tag", DisplayLocations.both, DisplayAlignment.Left));
			return structure;
		}
	} // end public class Elem3Elem19Elem5
} // end namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
