/*
 * Tests whether a raw value is exactly 20 bytes alternating 0 and 69 (0x45), the TS2 pattern
 * Elem1Elem0Elem5 lists. On a match it sets the shared PacketType to TS2.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem1Elem0Elem5Value2 
	{
		/// <summary>
		/// The private constructor stops instances being made; only the static Check is used.
		/// </summary>
		private Elem1Elem0Elem5Value2() {}

		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			// The length test guards the indexing below, so any length other than 20 returns
			// false.
			bool valueIsValid = (valueToBeChecked.Length == 20);

			if (valueIsValid)
			{
				valueIsValid &= (valueToBeChecked[0]==0);
				valueIsValid &= (valueToBeChecked[1]==69);
				valueIsValid &= (valueToBeChecked[2]==0);
				valueIsValid &= (valueToBeChecked[3]==69);
				valueIsValid &= (valueToBeChecked[4]==0);
				valueIsValid &= (valueToBeChecked[5]==69);
				valueIsValid &= (valueToBeChecked[6]==0);
				valueIsValid &= (valueToBeChecked[7]==69);
				valueIsValid &= (valueToBeChecked[8]==0);
				valueIsValid &= (valueToBeChecked[9]==69);
				valueIsValid &= (valueToBeChecked[10]==0);
				valueIsValid &= (valueToBeChecked[11]==69);
				valueIsValid &= (valueToBeChecked[12]==0);
				valueIsValid &= (valueToBeChecked[13]==69);
				valueIsValid &= (valueToBeChecked[14]==0);
				valueIsValid &= (valueToBeChecked[15]==69);
				valueIsValid &= (valueToBeChecked[16]==0);
				valueIsValid &= (valueToBeChecked[17]==69);
				valueIsValid &= (valueToBeChecked[18]==0);
				valueIsValid &= (valueToBeChecked[19]==69);
				
			}

			valueIsValid = (valueIsValid && true);

            // PacketType changes only on a match, and a failed check leaves the earlier value in
            // place.
            if (valueIsValid)
            {
				TheVariables.PacketType = PacketTypes.TS2;
            }

			return valueIsValid;
		}
	}
}
