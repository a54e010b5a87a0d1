/*
 * Reads a 5-unit device number field and ORs it, shifted left by 3, into TheVariables.CompID,
 * between the bus bits above and the function bits below.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem3Elem19Elem0Elem1 : Field
	{
		private FieldInformation fi;
		
		public Elem3Elem19Elem0Elem1(Variables theVariables) : base(8473285500738928824, theVariables)
		{
			fieldData = new DataTransport(8473285500738928824, "Device Number (Completer)", ((DisplayLocations)3), ((DisplayAlignment)0));
			DisplayFormat = ((DisplayTypes)0);
			fi = new FieldInformation();
			fi.Variability = ((FieldInformation.FieldVariability)2);
			fi.Length = 5;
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
			ElementList.Add("Device Number (Completer)", this);
		}

		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int remainingLength;
			remainingLength = data.Length - dataPtr;
			fieldData.RawLength = 5;
			// This fails early only when underruns are not ignored, and CompID and dataPtr are
			// then unchanged.
			if ((!ignoreBufferUnderrun) && remainingLength < fieldData.RawLength)
			{
				return false;
			}
			fieldData.SetField(data, mask, dataPtr);
			dataPtr = dataPtr + fieldData.RawLength;
			valid = true;
			// The shift of 3 leaves room for the 3-bit function number. With CompID 0x1200 and
			// device 3, the result is 0x1200 | 0x18 = 0x1218. This relies on the bus field having
			// reset CompID first.
			TheVariables.CompID |= (ushort)(GlobalFunctions.ToUlong(fieldData.RawValue) << 3);
			fieldData.Error = "";
			// No known-value table is checked here, so the description is left empty.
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
			alist.Add(new DataTransport(8473285500738928824, "Device Number (Completer)", ((DisplayLocations)3), ((DisplayAlignment)0)));
			return alist;
		}

	}

}
