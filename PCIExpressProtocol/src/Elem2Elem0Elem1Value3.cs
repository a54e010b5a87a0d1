/*
 * Returns true only for a one-byte array holding 12 (0x0C). It leaves TheVariables untouched, and
 * any other length or value returns false.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem2Elem0Elem1Value3 
	{
		private Elem2Elem0Elem1Value3() {}

		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool valueIsValid = (valueToBeChecked.Length == 1);

			if (valueIsValid)
			{
				valueIsValid &= (valueToBeChecked[0]==12);
				
			}

			valueIsValid = (valueIsValid && true);

			return valueIsValid;
		}
	}
}
