/*
 * Returns true only for a one-byte array holding 24 (0x18). It leaves TheVariables untouched, and
 * any other length or value returns false.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem2Elem0Elem1Value4 
	{
		private Elem2Elem0Elem1Value4() {}

		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool valueIsValid = (valueToBeChecked.Length == 1);

			if (valueIsValid)
			{
				valueIsValid &= (valueToBeChecked[0]==24);
				
			}

			valueIsValid = (valueIsValid && true);

			return valueIsValid;
		}
	}
}
