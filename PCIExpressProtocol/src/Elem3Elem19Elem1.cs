/*
 * Reads a 3-unit completion status field and attaches a description when its value matches one of
 * four known codes, 0, 1, 2 and 4. The codes are checked in that order by the Value1 to Value4
 * matchers. The same codes and texts are listed in the field information, so the two must be kept
 * in step. A value without a match still parses successfully, with an empty description.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem3Elem19Elem1 : Field
	{
		private FieldInformation fi;
		
		public Elem3Elem19Elem1(Variables theVariables) : base(8473285500738928826, theVariables)
		{
			fieldData = new DataTransport(8473285500738928826, "Completion Status", ((DisplayLocations)3), ((DisplayAlignment)0));
			DisplayFormat = ((DisplayTypes)1);
			fi = new FieldInformation();
			fi.Variability = ((FieldInformation.FieldVariability)2);
			fi.Length = 3;
			fi.Visibility = ((DisplayLocations)3);
			// Four entries, each with a one-byte value equal to the byte its matching ValueN class
			// tests.
			fi.KnownValues = new FieldInformation.KnownValueType[4];
			fi.KnownValues[0] = new FieldInformation.KnownValueType("SC (Successful Completion)", new byte[] { 0}, 189, fi.Length);
			fi.KnownValues[1] = new FieldInformation.KnownValueType("UR (Unsupported Request)", new byte[] { 1}, 190, fi.Length);
			fi.KnownValues[2] = new FieldInformation.KnownValueType("CRS (Configuration Request Retry Status)", new byte[] { 2}, 191, fi.Length);
			fi.KnownValues[3] = new FieldInformation.KnownValueType("CA (Completer Abort)", new byte[] { 4}, 192, fi.Length);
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
			ElementList.Add("Completion Status", this);
		}

		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int remainingLength;
			remainingLength = data.Length - dataPtr;
			fieldData.RawLength = 3;
			if ((!ignoreBufferUnderrun) && remainingLength < fieldData.RawLength)
			{
				// An underrun fails before anything is read, and dataPtr is left as it was.
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr = dataPtr + fieldData.RawLength;
			valid = true;
			fieldData.Error = "";
			// Reset before matching so that an earlier packet's description cannot remain.
			fieldData.ValueDescription = "";
			// The first match wins. The four codes are distinct, so at most one check succeeds,
			// and each check requires a one-byte raw value.
			if (Elem3Elem19Elem1Value1.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "SC (Successful Completion)";
				return true;
			}
			else if (Elem3Elem19Elem1Value2.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "UR (Unsupported Request)";
				return true;
			}
			else if (Elem3Elem19Elem1Value3.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "CRS (Configuration Request Retry Status)";
				return true;
			}
			else if (Elem3Elem19Elem1Value4.Check(fieldData.RawValue, TheVariables))
			{
				fieldData.ValueDescription = "CA (Completer Abort)";
				return true;
			}
			// Any unmatched value, such as 3, returns true with an empty description.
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
			alist.Add(new DataTransport(8473285500738928826, "Completion Status", ((DisplayLocations)3), ((DisplayAlignment)0)));
			return alist;
		}

	}

}
