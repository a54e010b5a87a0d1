/*
 * Runs its single child only while the shared isTS flag is clear, the opposite condition from
 * Elem1Elem0. It flattens the child's structure into the result.
 */
using System.Collections;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public class Elem1Elem1 : Group
	{

		public Elem1Elem1(Variables theVariables) : base(8473285500738928666Ul,theVariables)
		{
			Elems = new Element[1];
			Elems[0] = new Elem1Elem1Elem0(theVariables);
		}


		public override bool Execute(byte[] data, byte[] mask, ref int dataPtr, bool ignoreBufferUnderrun)
		{
			valid = false;

			// With isTS set, nothing is read and the call returns true with valid left false.
			if( TheVariables.isTS )
				return true;

			int dataPtrStartValue = dataPtr;

			foreach ( Element e in Elems )
			{
				if ( !e.Execute(data, mask, ref dataPtr, ignoreBufferUnderrun) )
				{
					// valid tells whether the child moved dataPtr before failing.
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
			foreach ( var e in Elems )
			{
				list.AddRange(e.GetProtocolStructure());
			}
			return list;
		}
	}
}
