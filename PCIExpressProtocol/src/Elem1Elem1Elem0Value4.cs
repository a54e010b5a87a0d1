/*
 * Returns true only for a one-byte array holding 74 (0x4A), one of the two "Compliance Pattern"
 * values, and then sets PacketType to Beacon. Two-byte arrays always fail.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem1Elem1Elem0Value4 
	{
		private Elem1Elem1Elem0Value4() {}

		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool valueIsValid = (valueToBeChecked.Length == 1);

			if (valueIsValid)
			{
				valueIsValid &= (valueToBeChecked[0]==74);
				
			}

			valueIsValid = (valueIsValid && true);

            if (valueIsValid)
            {
				TheVariables.PacketType = PacketTypes.Beacon;
            }

			return valueIsValid;
		}
	}
}
