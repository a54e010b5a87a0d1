/*
 * Returns true only for a one-byte array holding 181 (0xB5), the other "Compliance Pattern" value,
 * and then sets PacketType to Beacon. Longer arrays always fail.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem1Elem1Elem0Value5 
	{
		private Elem1Elem1Elem0Value5() {}

		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool valueIsValid = (valueToBeChecked.Length == 1);

			if (valueIsValid)
			{
				valueIsValid &= (valueToBeChecked[0]==181);
				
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
