/*
 * Parses two child elements, but only while the shared isCOM flag is set. It then publishes their
 * display structure nested under a single "Ordered Sets" node.
 */
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem1 : Group
	{

		public Elem1(Variables theVariables) : base(8473285500738928648Ul,theVariables)
		{
			Elems = new Element[2];
			Elems[0] = new Elem1Elem0(theVariables);
			Elems[1] = new Elem1Elem1(theVariables);
		}


        /// <summary>
        /// When isCOM is clear, nothing is read and the result is true with valid left false.
        /// Otherwise the children run in array order and the first failure stops the loop.
        /// </summary>
        public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;

			if(!this.TheVariables.isCOM) return true;

			int dataPtrStartValue = dataPtr;

			foreach (Element e in Elems)
			{
				if (!e.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun))
				{
					// valid tells whether any child consumed data before the failure. For example,
					// a pointer that moved from 40 to 56 gives valid true even though the call
					// returns false.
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
			// construct a group
			Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses.DataTransport g =
				new Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses.DataTransport(8473285500738928648Ul,"Ordered Sets",0,0);
			foreach (Element e in Elems)
			{
				g.Children.AddRange(e.GetProtocolStructure());
			}
			list.Add(g);
			return list;
		}
	}
}
