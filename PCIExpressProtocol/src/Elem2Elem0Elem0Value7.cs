/*
 * Returns true only for a one-byte array holding 48 (0x30), the "Vendor Specific" value, and then
 * sets PacketType to VendorSpecific. Anything else returns false and leaves PacketType unchanged.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem2Elem0Elem0Value7 
	{
		private Elem2Elem0Elem0Value7() {}

		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool valueIsValid = (valueToBeChecked.Length == 1);

			if (valueIsValid)
			{
				valueIsValid &= (valueToBeChecked[0]==48);
				
			}

			valueIsValid = (valueIsValid && true);

            if (valueIsValid)
            {
				TheVariables.PacketType = PacketTypes.VendorSpecific;
            }

			return valueIsValid;
		}
	}
}
