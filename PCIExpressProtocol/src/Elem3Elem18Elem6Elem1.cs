/*
 * Reads a 16-unit field and labels it with a description when its raw value matches the one known
 * value listed in its field information. Any other value is accepted with an empty description.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem3Elem18Elem6Elem1 : Field
	{
		private FieldInformation fi;
		
		public Elem3Elem18Elem6Elem1(Variables theVariables) : base(8473285500738928818, theVariables)
		{
			fieldData = new DataTransport(8473285500738928818, "Vendor ID", ((DisplayLocations)3), ((DisplayAlignment)0));
			DisplayFormat = ((DisplayTypes)0);
			fi = new FieldInformation();
			fi.Variability = ((FieldInformation.FieldVariability)2);
			fi.Length = 16;
			fi.Visibility = ((DisplayLocations)3);
			// This known-value entry holds the same two bytes that
			// Elem3Elem18Elem6Elem1Value1.Check tests, so the listing and the parse-time match
			// agree. Change both together.
			fi.KnownValues = new FieldInformation.KnownValueType[1];
			fi.KnownValues[0] = new FieldInformation.KnownValueType("Agilent Technologies", new byte[] { 21, 188}, 181, fi.Length);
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
			ElementList.Add("Vendor ID", this);
		}

		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int remainingLength;
			remainingLength = data.Length - dataPtr;
			fieldData.RawLength = 16;
			// A short buffer fails only when underruns are not ignored, and dataPtr is then left
			// unchanged.
			if ((!ignoreBufferUnderrun) && remainingLength < fieldData.RawLength)
			{
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr = dataPtr + fieldData.RawLength;
			valid = true;
			fieldData.Error = "";
			// Cleared before matching so that a description from an earlier parse never sticks to
			// a new value.
			fieldData.ValueDescription = "";
			if (Elem3Elem18Elem6Elem1Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "Agilent Technologies";
				return true;
			}
			// An unmatched value is not an error: the call succeeds and valid stays true.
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
			alist.Add(new DataTransport(8473285500738928818, "Vendor ID", ((DisplayLocations)3), ((DisplayAlignment)0)));
			return alist;
		}

	}

}
