/*
 * Returns true only for a one-byte array holding 0, the "Ack" value, and then sets PacketType to
 * Ack. Any other length or value returns false and leaves PacketType unchanged.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem2Elem0Elem0Value1 
	{
		private Elem2Elem0Elem0Value1() {}

		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool valueIsValid = (valueToBeChecked.Length == 1);

			if (valueIsValid)
			{
				valueIsValid &= (valueToBeChecked[0]==0);
				
			}

			valueIsValid = (valueIsValid && true);

            if (valueIsValid)
            {
				TheVariables.PacketType = PacketTypes.Ack;
            }

			return valueIsValid;
		}
	}
}
