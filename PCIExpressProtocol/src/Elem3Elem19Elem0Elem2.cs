/*
 * Reads a 3-unit function number field and ORs its value into the lowest bits of
 * TheVariables.CompID, completing the ID that the bus and device fields began.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem3Elem19Elem0Elem2 : Field
	{
		/// <summary>
		/// Fixed field description returned by GetFieldInformation.
		/// </summary>
		private FieldInformation fi;
		
		public Elem3Elem19Elem0Elem2(Variables theVariables) : base(8473285500738928825, theVariables)
		{
			fieldData = new DataTransport(8473285500738928825, "Function Number (Completer)", ((DisplayLocations)3), ((DisplayAlignment)0));
			DisplayFormat = ((DisplayTypes)0);
			fi = new FieldInformation();
			fi.Variability = ((FieldInformation.FieldVariability)2);
			fi.Length = 3;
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
			ElementList.Add("Function Number (Completer)", this);
		}

		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int remainingLength;
			remainingLength = data.Length - dataPtr;
			fieldData.RawLength = 3;
			// Without ignoreBufferUnderrun, a buffer with fewer than 3 units left fails here, and
			// CompID keeps only the bus and device bits.
			if ((!ignoreBufferUnderrun) && remainingLength < fieldData.RawLength)
			{
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr = dataPtr + fieldData.RawLength;
			valid = true;
			// No shift, so the value lands in the lowest bits. With CompID 0x1218 and function 5
			// the result is 0x121D, which the parent group then shows.
			TheVariables.CompID = (uint)(TheVariables.CompID | GlobalFunctions.ToUlong(fieldData.RawValue));
			fieldData.Error = "";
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
			alist.Add(new DataTransport(8473285500738928825, "Function Number (Completer)", ((DisplayLocations)3), ((DisplayAlignment)0)));
			return alist;
		}

	}

}
