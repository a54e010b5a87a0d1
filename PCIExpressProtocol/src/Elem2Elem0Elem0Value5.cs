/*
 * Returns true only for a one-byte array holding 35 (0x23), the "PM_Active_State_Request_L1"
 * value, and then sets PacketType to PM. Anything else returns false and leaves PacketType
 * unchanged.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem2Elem0Elem0Value5 
	{
		private Elem2Elem0Elem0Value5() {}

		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool valueIsValid = (valueToBeChecked.Length == 1);

			if (valueIsValid)
			{
				valueIsValid &= (valueToBeChecked[0]==35);
				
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
