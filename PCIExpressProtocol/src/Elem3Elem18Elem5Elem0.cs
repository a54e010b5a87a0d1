/*
 * Parses three children in order, then presents the span they consumed as one "Completer ID"
 * field. The raw bits of that span are copied from the buffer, but RawValue is then replaced by
 * TheVariables.CompID, which the children update as they parse; the shown third child ORs its
 * value into it. GetFieldInformation reports the span from the last Execute, and GetVisual nests
 * the children's visuals under this field.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem3Elem18Elem5Elem0 : Group
	{
		
		/// <summary>
		/// Holds the combined field between Execute, GetVisual and GetFieldInformation.
		/// GetProtocolStructure builds its own separate instance instead.
		/// </summary>
		private DataTransport fieldData;
		
		public override FieldInformation GetFieldInformation()
		{
			FieldInformation fi;
			fi = new FieldInformation();
			fi.Variability = ((FieldInformation.FieldVariability)2);
			// The length reflects only the most recent Execute that consumed input.
			fi.Length = ((ushort)(fieldData.RawLength));
			fi.Visibility = ((DisplayLocations)3);
			return fi;
		}
		
		public Elem3Elem18Elem5Elem0(Variables theVariables) : base(8473285500738928812, theVariables)
		{
			fieldData = new DataTransport(8473285500738928812, "Completer ID", ((DisplayLocations)3), ((DisplayAlignment)0));
			fieldData.DisplayType = ((DisplayTypes)0);
			Elems = new Element[3];
			Elems[0] = new Elem3Elem18Elem5Elem0Elem0(theVariables);
			Elems[1] = new Elem3Elem18Elem5Elem0Elem1(theVariables);
			Elems[2] = new Elem3Elem18Elem5Elem0Elem2(theVariables);
		}

		public override DisplayTypes DisplayFormat
		{
			get
			{
				return fieldData.DisplayType;
			}
			set
			{
				fieldData.DisplayType = value;
			}
		}

		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			int oldDataPtr;
			oldDataPtr = dataPtr;
			bool Success;
			Success = true;
			foreach (Element elem in Elems)
			{
				// A failing child ends the loop, but the span consumed by the earlier children is
				// still recorded below.
				if (!(elem.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun)))
				{
					Success = false;
					break;
				}
			}
			if (oldDataPtr != dataPtr)
			{
				valid = true;
				fieldData.RawLength = (dataPtr - oldDataPtr);
				fieldData.Error = "";
				fieldData.SetField(data, mask, oldDataPtr);
				valid = true;
				// Packs CompID into ceil(RawLength / 8) bytes; for example, a 16-unit span gives 2
				// bytes.
				fieldData.RawValue = GlobalFunctions.FromUlong((ulong)TheVariables.CompID, (int)System.Math.Ceiling(fieldData.RawLength / 8f));
			}
			else
			{
				valid = false;
			}
			fieldData.Error = "";
			// Returns the children's outcome, so after a partial parse the field can be valid
			// while the call reports failure.
			return Success;
		}

		public override void FillElementList(ObjectHashTable ElementList)
		{
			ElementList.Add("Completer ID", this);
			base.FillElementList(ElementList);
		}

		public override System.Collections.ArrayList GetVisual()
		{
			System.Collections.ArrayList alist;
			alist = new System.Collections.ArrayList();
			if (valid)
			{
				// Clearing first keeps repeated GetVisual calls from stacking children left by
				// earlier calls.
				fieldData.Children.Clear();
				foreach (Element elem in Elems)
				{
					fieldData.Children.AddRange(elem.GetVisual());
				}
				alist.Add(fieldData.Clone());
			}
			return alist;
		}

		public override System.Collections.ArrayList GetProtocolStructure()
		{
			DataTransport fieldData;
			fieldData = new DataTransport(8473285500738928812, "Completer ID", ((DisplayLocations)3), ((DisplayAlignment)0));
			foreach (Element elem in Elems)
			{
				fieldData.Children.AddRange(elem.GetProtocolStructure());
			}
			System.Collections.ArrayList alist;
			alist = new System.Collections.ArrayList();
			alist.Add(fieldData);
			return alist;
		}

	}

}
