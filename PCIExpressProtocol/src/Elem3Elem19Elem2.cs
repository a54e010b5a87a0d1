/*
 * Reads the one-unit BCM field at dataPtr into fieldData and registers the field under the name
 * BCM. It reports a fixed length and display choices. It writes nothing to TheVariables and does
 * not depend on any flag, so it always runs when its subgroup runs.
 */
using System;
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{

	public class Elem3Elem19Elem2 : Field
	{
		private FieldInformation fi;
		
		public Elem3Elem19Elem2(Variables theVariables):base(0x75972845000300BF, theVariables)

		{
			fieldData = new DataTransport(0x75972845000300BF, "BCM", DisplayLocations.both, DisplayAlignment.Left);
			DisplayFormat = DisplayTypes.Binary;

			fi = new FieldInformation();
			fi.Variability = FieldInformation.FieldVariability.User;
			// A length of 1 is at most 64, so Hex, Decimal and Binary are all offered, and the
			// else branch is not taken.
			fi.Length = 1;
			fi.Visibility = DisplayLocations.both;
			if (fi.Length <= 64)
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Decimal, DisplayTypes.Binary};
			else
				fi.SupportedDisplayTypes = new DisplayTypes[]{DisplayTypes.Hex, DisplayTypes.Binary};
		}
		
		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("BCM", this);
		}
		
		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			// bytesLeft counts the remaining entries of data, in the same units as RawLength and
			// dataPtr.
			int bytesLeft = data.Length - dataPtr;
			fieldData.RawLength = 1;
			// On underrun the method returns false with dataPtr unchanged, which stops the
			// subgroup. When ignoreBufferUnderrun is set, it reads anyway.
			if (!ignoreBufferUnderrun && (bytesLeft < fieldData.RawLength) ) return false;
			
			fieldData.SetField(data, mask, dataPtr);
			// Advancing by RawLength gives the next field its start position.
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
			// A new, empty transport with the same id and name describes the layout without any
			// decoded data.
			structure.Add(new DataTransport(0x75972845000300BF, "BCM", DisplayLocations.both, DisplayAlignment.Left));
			return structure;
		}
	} // end public class Elem3Elem19Elem2
} // end namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
