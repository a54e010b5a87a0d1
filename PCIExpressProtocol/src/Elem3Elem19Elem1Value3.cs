/*
 * Static matcher with no instances that returns true only for a one-byte value equal to 2.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem3Elem19Elem1Value3
	{
		private Elem3Elem19Elem1Value3()
		{
		}
		
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool conditionValue;
			conditionValue = valueToBeChecked.Length == 1;
			// The length test comes first, so empty or longer arrays return false before any
			// indexing.
			if (conditionValue)
			{
				conditionValue &= valueToBeChecked[0] == 2;
			}
			conditionValue = (conditionValue)?(true):(false);
			return conditionValue;
		}

	}

}
