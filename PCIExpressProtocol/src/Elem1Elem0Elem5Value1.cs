/*
 * Tests whether a raw value is exactly 20 bytes alternating 0 and 74 (0x4A), the TS1 pattern
 * Elem1Elem0Elem5 lists. On a match it sets the shared PacketType to TS1.
 */
using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem1Elem0Elem5Value1 
	{
		/// <summary>
		/// The private constructor stops instances being made; the class is used only through its
		/// static Check.
		/// </summary>
		private Elem1Elem0Elem5Value1() {}

		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			// The length test comes first so that a shorter array never reaches the indexing
			// below. Any length other than 20 returns false.
			bool valueIsValid = (valueToBeChecked.Length == 20);

			if (valueIsValid)
			{
				valueIsValid &= (valueToBeChecked[0]==0);
				valueIsValid &= (valueToBeChecked[1]==74);
				valueIsValid &= (valueToBeChecked[2]==0);
				valueIsValid &= (valueToBeChecked[3]==74);
				valueIsValid &= (valueToBeChecked[4]==0);
				valueIsValid &= (valueToBeChecked[5]==74);
				valueIsValid &= (valueToBeChecked[6]==0);
				valueIsValid &= (valueToBeChecked[7]==74);
				valueIsValid &= (valueToBeChecked[8]==0);
				valueIsValid &= (valueToBeChecked[9]==74);
				valueIsValid &= (valueToBeChecked[10]==0);
				valueIsValid &= (valueToBeChecked[11]==74);
				valueIsValid &= (valueToBeChecked[12]==0);
				valueIsValid &= (valueToBeChecked[13]==74);
				valueIsValid &= (valueToBeChecked[14]==0);
				valueIsValid &= (valueToBeChecked[15]==74);
				valueIsValid &= (valueToBeChecked[16]==0);
				valueIsValid &= (valueToBeChecked[17]==74);
				valueIsValid &= (valueToBeChecked[18]==0);
				valueIsValid &= (valueToBeChecked[19]==74);
				
			}

			valueIsValid = (valueIsValid && true);

            // PacketType is written only on a match, so a failed check leaves whatever value an
            // earlier step stored.
            if (valueIsValid)
            {
				TheVariables.PacketType = PacketTypes.TS1;
            }

			return valueIsValid;
		}
	}
}
