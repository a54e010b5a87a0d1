/*
 * Returns true only for a one-byte array holding 36 (0x24), the "PM_Request_Ack" value, and then
 * sets PacketType to PM. Anything else returns false and leaves PacketType unchanged.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem2Elem0Elem0Value6 
	{
		private Elem2Elem0Elem0Value6() {}

		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool valueIsValid = (valueToBeChecked.Length == 1);

			if (valueIsValid)
			{
				valueIsValid &= (valueToBeChecked[0]==36);
				
			}

			valueIsValid = (valueIsValid && true);

            if (valueIsValid)
            {
				TheVariables.PacketType = PacketTypes.PM;
            }

			return valueIsValid;
		}
	}
}
