/*
 * Parses bus, device and function number fields in that order. It shows their combined span as one
 * "Completer ID" field whose value is rebuilt from TheVariables.CompID. The bus field assigns
 * CompID and the next two OR their bits in, so the children must run in this order for the packed
 * value to be right. GetVisual nests the children's visuals under the field, and
 * GetProtocolStructure builds a new field that does not depend on parse state.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem3Elem19Elem0 : Group
	{
		
		private DataTransport fieldData;
		
		public override FieldInformation GetFieldInformation()
		{
			FieldInformation fi;
			fi = new FieldInformation();
			fi.Variability = ((FieldInformation.FieldVariability)2);
			fi.Length = ((ushort)(fieldData.RawLength));
			fi.Visibility = ((DisplayLocations)3);
			return fi;
		}
		
		public Elem3Elem19Elem0(Variables theVariables) : base(8473285500738928822, theVariables)
		{
			fieldData = new DataTransport(8473285500738928822, "Completer ID", ((DisplayLocations)3), ((DisplayAlignment)0));
			fieldData.DisplayType = ((DisplayTypes)0);
			Elems = new Element[3];
			// Order matters: element 0 resets CompID, and elements 1 and 2 OR into it.
			Elems[0] = new Elem3Elem19Elem0Elem0(theVariables);
			Elems[1] = new Elem3Elem19Elem0Elem1(theVariables);
			Elems[2] = new Elem3Elem19Elem0Elem2(theVariables);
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
				if (!(elem.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun)))
				{
					Success = false;
					break;
				}
			}
			if (oldDataPtr != dataPtr)
			{
				valid = true;
				// The span is how far the children moved dataPtr. A full parse covers 8 + 5 + 3 =
				// 16 units.
				fieldData.RawLength = (dataPtr - oldDataPtr);
				fieldData.Error = "";
				fieldData.SetField(data, mask, oldDataPtr);
				valid = true;
				// Replaces the copied raw bits with CompID packed into ceil(16 / 8) = 2 bytes. For
				// example, bus 0x12, device 3 and function 5 give 0x121D.
				fieldData.RawValue = GlobalFunctions.FromUlong((ulong)TheVariables.CompID, (int)System.Math.Ceiling(fieldData.RawLength / 8f));
			}
			else
			{
				// Nothing was consumed, for instance because the first child underran, so
				// GetVisual will return an empty list.
				valid = false;
			}
			fieldData.Error = "";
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
			fieldData = new DataTransport(8473285500738928822, "Completer ID", ((DisplayLocations)3), ((DisplayAlignment)0));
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
