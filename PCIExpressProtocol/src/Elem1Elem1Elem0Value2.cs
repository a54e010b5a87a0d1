/*
 * Returns true only for the two bytes 1, 60 (0x01 0x3C), the "Fast Training Sequence" value, and
 * then sets PacketType to FTS. Any other array returns false and leaves PacketType unchanged.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem1Elem1Elem0Value2 
	{
		private Elem1Elem1Elem0Value2() {}

		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool valueIsValid = (valueToBeChecked.Length == 2);

			if (valueIsValid)
			{
				valueIsValid &= (valueToBeChecked[0]==1);
				valueIsValid &= (valueToBeChecked[1]==60);
				
			}

			valueIsValid = (valueIsValid && true);

            if (valueIsValid)
            {
				TheVariables.PacketType = PacketTypes.FTS;
            }

			return valueIsValid;
		}
	}
}
