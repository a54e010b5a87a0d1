/*
 * Reads the 32-unit ECRC field, but only when TheVariables.Digest is set by an earlier field. It
 * comes after the payload Data field, so its position depends on whether a payload was read.
 * Otherwise it follows the common pattern: read, advance dataPtr, register the name ECRC, and
 * report a fixed length.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{

	public class Elem3Elem22 : Field
	{
		private FieldInformation fi;
		
		public Elem3Elem22(Variables theVariables):base(0x75972845000300CA, theVariables)

		{
			fieldData = new DataTransport(0x75972845000300CA, "ECRC", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Hex;

			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			// Thirty-two units is at most 64, so Decimal is offered along with Hex and Binary.
			fi.Length = 32;
			fi.Visibility = DisplayLocations.both;
			if (fi.Length <= 64)
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			else
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("ECRC", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int bytesLeft = data.Length - dataPtr;
			// RawLength is set before the Digest test, so it reads 32 even when the field is
			// skipped.
			fieldData.RawLength = 32;
			// Without Digest, the method returns true before the underrun test, so frames without
			// an ECRC can't fail here.
			if (!TheVariables.Digest) 
				return true;
			// Otherwise, fewer than 32 remaining entries return false, unless ignoreBufferUnderrun
			// is set.
			if (!ignoreBufferUnderrun && (bytesLeft < fieldData.RawLength) ) return false;
			
			fieldData.SetField(data, mask, dataPtr);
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
			structure.Add(new DataTransport(0x75972845000300CA, "ECRC", DisplayLocations.both, DisplayAlignment.Left));
			return structure;
		}
	} // end public class Elem3Elem22
} // end namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
