/*
 * Runs seven child elements in order over one shared buffer, but only when TheVariables.TypeA
 * equals 2. Each child starts where the previous one left dataPtr. GetProtocolStructure joins the
 * children's structure lists in the same order.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem3Elem18 : Group
	{
		public Elem3Elem18(Variables theVariables) : base(8473285500738928773, theVariables)
		{
			Elems = new Element[7];
			Elems[0] = new Elem3Elem18Elem0(theVariables);
			Elems[1] = new Elem3Elem18Elem1(theVariables);
			Elems[2] = new Elem3Elem18Elem2(theVariables);
			Elems[3] = new Elem3Elem18Elem3(theVariables);
			Elems[4] = new Elem3Elem18Elem4(theVariables);
			Elems[5] = new Elem3Elem18Elem5(theVariables);
			Elems[6] = new Elem3Elem18Elem6(theVariables);
		}

		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			// Any other TypeA skips the group. It returns true with valid false and dataPtr
			// unchanged, so the caller goes on from the same position.
			if (TheVariables.TypeA != 2)
			{
				return true;
			}
			int oldDataPtr;
			oldDataPtr = dataPtr;
			foreach (Element elem in Elems)
			{
				if (!(elem.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun)))
				{
					// The first failing child stops the loop and dataPtr is not rewound. valid is
					// still true if an earlier child consumed input.
					valid = dataPtr != oldDataPtr;
					return false;
				}
			}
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
