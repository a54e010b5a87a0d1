/*
 * Returns true only for the two bytes 1, 247 (0x01 0xF7), the "PAD" value. Unlike its sibling
 * checks, it writes nothing to TheVariables.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem1Elem1Elem0Value6 
	{
		private Elem1Elem1Elem0Value6() {}

		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool valueIsValid = (valueToBeChecked.Length == 2);

			if (valueIsValid)
			{
				valueIsValid &= (valueToBeChecked[0]==1);
				valueIsValid &= (valueToBeChecked[1]==247);
				
			}

			valueIsValid = (valueIsValid && true);

			return valueIsValid;
		}
	}
}
