/*
 * Runs three child fields in sequence only when TheVariables.VendorMsg is true; otherwise it
 * returns true with dataPtr unchanged and valid false. A failing child stops the sequence without
 * rewinding dataPtr, and valid records whether any input was consumed.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem3Elem18Elem6 : Group
	{
		public Elem3Elem18Elem6(Variables theVariables) : base(8473285500738928816, theVariables)
		{
			Elems = new Element[3];
			Elems[0] = new Elem3Elem18Elem6Elem0(theVariables);
			Elems[1] = new Elem3Elem18Elem6Elem1(theVariables);
			Elems[2] = new Elem3Elem18Elem6Elem2(theVariables);
		}

		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;
			if (!TheVariables.VendorMsg)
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
			valid = dataPtr != oldDataPtr;
			return true;
		}

		public override System.Collections.ArrayList GetProtocolStructure()
		{
			System.Collections.ArrayList alist;
			alist = new System.Collections.ArrayList();
			foreach (Element elem in Elems)
			{
				// The structure is listed flat, child after child, with no enclosing entry for
				// this group.
				alist.AddRange(elem.GetProtocolStructure());
			}
			return alist;
		}

	}

}
