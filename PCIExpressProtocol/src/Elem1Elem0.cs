/*
 * Runs six child elements in array order while the shared isTS flag is set. It contributes their
 * structure entries directly, with no wrapping node.
 */
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem1Elem0 : Group
	{

		public Elem1Elem0(Variables theVariables) : base(8473285500738928649Ul,theVariables)
		{
			Elems = new Element[6];
			Elems[0] = new Elem1Elem0Elem0(theVariables);
			Elems[1] = new Elem1Elem0Elem1(theVariables);
			Elems[2] = new Elem1Elem0Elem2(theVariables);
			Elems[3] = new Elem1Elem0Elem3(theVariables);
			Elems[4] = new Elem1Elem0Elem4(theVariables);
			Elems[5] = new Elem1Elem0Elem5(theVariables);
		}


        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;

			// With isTS clear, nothing is read and dataPtr does not move. The result is true and
			// valid stays false, so a parent's loop carries on to its next child.
			if(!this.TheVariables.isTS) return true;

			int dataPtrStartValue = dataPtr;

			foreach (Element e in Elems)
			{
				if (!e.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun))
				{
					// valid is true when any child consumed data before the failing one.
					valid = (dataPtr != dataPtrStartValue);
					return false;
				}
			}

			valid = (dataPtr != dataPtrStartValue);
			return true;
		}

		public override ArrayList GetProtocolStructure()
		{
			ArrayList list = new ArrayList();
			// flatten this group
			foreach (Element e in Elems)
			{
				// Each child's entries are appended in child order, so the returned list follows
				// the parse order.
				list.AddRange(e.GetProtocolStructure());
			}
			return list;
		}
	}
}
