/*
 * Reads a fixed 32-unit field at dataPtr and records it with no value check or description. Its
 * only effect on the shared walk is advancing dataPtr.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem3Elem18Elem6Elem2 : Field
	{
		/// <summary>
		/// Fixed description handed out by GetFieldInformation. It is built once and is not updated
		/// by parsing.
		/// </summary>
		private FieldInformation fi;
		
		public Elem3Elem18Elem6Elem2(Variables theVariables) : base(8473285500738928820, theVariables)
		{
			fieldData = new DataTransport(8473285500738928820, "Vendor defined", ((DisplayLocations)3), ((DisplayAlignment)0));
			DisplayFormat = ((DisplayTypes)0);
			fi = new FieldInformation();
			fi.Variability = ((FieldInformation.FieldVariability)2);
			fi.Length = 32;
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
			ElementList.Add("Vendor defined", this);
		}

		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int remainingLength;
			remainingLength = data.Length - dataPtr;
			fieldData.RawLength = 32;
			// When underruns are not ignored and fewer than 32 units remain, the call fails with
			// valid false and dataPtr untouched. The enclosing group then stops.
			if ((!ignoreBufferUnderrun) && remainingLength < fieldData.RawLength)
			{
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr = dataPtr + fieldData.RawLength;
			valid = true;
			fieldData.Error = "";
			// Both strings are reset on every read so nothing from an earlier packet carries over.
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
			alist.Add(new DataTransport(8473285500738928820, "Vendor defined", ((DisplayLocations)3), ((DisplayAlignment)0)));
			return alist;
		}

	}

}
