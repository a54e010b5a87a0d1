/*
 * Reads a 16-unit reserved field and adds an error text when its value is non-zero. When
 * TheVariables.RoutingType equals 2, the field is skipped entirely and nothing is consumed.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem3Elem18Elem6Elem0 : Field
	{
		private FieldInformation fi;
		
		public Elem3Elem18Elem6Elem0(Variables theVariables) : base(8473285500738928817, theVariables)
		{
			fieldData = new DataTransport(8473285500738928817, "Reserved", ((DisplayLocations)3), ((DisplayAlignment)0));
			DisplayFormat = ((DisplayTypes)0);
			fi = new FieldInformation();
			fi.Variability = ((FieldInformation.FieldVariability)2);
			fi.Length = 16;
			fi.Visibility = ((DisplayLocations)3);
			if (fi.Length > 64)
			{
				FieldInformation tempFi;
				tempFi = fi;
				tempFi.SupportedDisplayTypes = new DisplayTypes[2] { ((DisplayTypes)0), ((DisplayTypes)1)};
			}
			else
			{
				FieldInformation tempFi_2;
				tempFi_2 = fi;
				tempFi_2.SupportedDisplayTypes = new DisplayTypes[3] { ((DisplayTypes)0), ((DisplayTypes)2), ((DisplayTypes)1)};
			}
		}

		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Reserved", this);
		}

		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int remainingLength;
			remainingLength = data.Length - dataPtr;
			// RawLength is set before the RoutingType test, so fieldData reports 16 even when the
			// field is skipped.
			fieldData.RawLength = 16;
			// Skipping returns success with valid false and no advance, so the next sibling reads
			// from this same position.
			if (TheVariables.RoutingType == 2)
			{
				return true;
			}
			// The underrun check applies only to a field that is actually read.
			if ((!ignoreBufferUnderrun) && remainingLength < fieldData.RawLength)
			{
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr = dataPtr + fieldData.RawLength;
			valid = true;
			fieldData.Error = "";
			// Any set bit adds the message. Error is reset just above, so the text never builds up
			// across calls, and the parse still succeeds.
			if (GlobalFunctions.ToUlong(fieldData.RawValue) != 0)
			{
				fieldData.Error += "Reserved not null\n";
			}
			fieldData.ValueDescription = "";
			return true;
		}

		public override FieldInformation GetFieldInformation()
		{
			return fi;
		}

		public override System.Collections.ArrayList GetProtocolStructure()
		{
			System.Collections.ArrayList alist;
			alist = new System.Collections.ArrayList();
			alist.Add(new DataTransport(8473285500738928817, "Reserved", ((DisplayLocations)3), ((DisplayAlignment)0)));
			return alist;
		}

	}

}
