/*
 * Wraps one child element and runs it only when TheVariables.RoutingType equals 2. For any other
 * value it returns true, leaves dataPtr where it was and stays invalid.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem3Elem18Elem5 : Group
	{
		public Elem3Elem18Elem5(Variables theVariables) : base(8473285500738928811, theVariables)
		{
			Elems = new Element[1];
			Elems[0] = new Elem3Elem18Elem5Elem0(theVariables);
		}

		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			if (TheVariables.RoutingType != 2)
			{
				return true;
			}
			int oldDataPtr;
			oldDataPtr = dataPtr;
			foreach (Element elem in Elems)
			{
				if (!(elem.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun)))
				{
					valid = dataPtr != oldDataPtr;
					return false;
				}
			}
			// valid means the child moved dataPtr, so a child that succeeds without advancing
			// leaves the group invalid.
			valid = dataPtr != oldDataPtr;
			return true;
		}

		public override System.Collections.ArrayList GetProtocolStructure()
		{
			System.Collections.ArrayList alist;
			alist = new System.Collections.ArrayList();
			foreach (Element elem in Elems)
			{
				alist.AddRange(elem.GetProtocolStructure());
			}
			return alist;
		}

	}

}
