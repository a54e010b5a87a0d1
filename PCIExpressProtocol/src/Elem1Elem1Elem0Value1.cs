/*
 * Returns true only for the two bytes 1, 28 (0x01 0x1C), the "Skip Ordered Set" value, and then
 * sets PacketType to SOS. Any other array returns false and leaves PacketType unchanged.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem1Elem1Elem0Value1 
	{
		private Elem1Elem1Elem0Value1() {}

		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool valueIsValid = (valueToBeChecked.Length == 2);

			if (valueIsValid)
			{
				valueIsValid &= (valueToBeChecked[0]==1);
				valueIsValid &= (valueToBeChecked[1]==28);
				
			}

			valueIsValid = (valueIsValid && true);

            if (valueIsValid)
            {
				TheVariables.PacketType = PacketTypes.SOS;
            }

			return valueIsValid;
		}
	}
}
