/*
 * Reads the payload Data field, sized by TheVariables.payloadLength and present only when
 * TheVariables.hasPayload is set. Both values come from earlier fields in the same decode. Its
 * length therefore changes from frame to frame, while its reported FieldInformation is fixed when
 * the object is built.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{

	public class Elem3Elem21 : Field
	{
		private FieldInformation fi;
		
		public Elem3Elem21(Variables theVariables):base(0x75972845000300C9, theVariables)

		{
			fieldData = new DataTransport(0x75972845000300C9, "Data", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;

			fi = new FieldInformation();
			// Variability is Always here, unlike the User setting on the fixed fields.
			fi.Variability = FieldInformation.FieldVariability.Always;
			// fi.Length takes payloadLength at construction time, cast to UInt16.
			// GetFieldInformation returns this stored value and does not read it again.
			fi.Length = (UInt16)(TheVariables.payloadLength);
			fi.Visibility = DisplayLocations.both;
			if (fi.Length <= 64)
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			else
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Data", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int bytesLeft = data.Length - dataPtr;
			// RawLength is read from TheVariables on every call, so each frame uses its own
			// payload size.
			fieldData.RawLength = TheVariables.payloadLength;
			// Frames without a payload skip the field, return true and consume nothing.
			if (!TheVariables.hasPayload) 
				return true;
			// For example, payloadLength 64 with only 40 entries left returns false, unless
			// ignoreBufferUnderrun is set.
			if (!ignoreBufferUnderrun && (bytesLeft < fieldData.RawLength) ) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			// dataPtr moves past the whole payload, ready for the optional ECRC.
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
			// The layout entry carries only the id and name, with no length.
			structure.Add(new DataTransport(0x75972845000300C9, "Data", DisplayLocations.both, DisplayAlignment.Left));
			return structure;
		}
	} // end public class Elem3Elem21
} // end namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
