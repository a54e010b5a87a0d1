/*
 * Static matcher with no instances that returns true only for a one-byte value equal to 4.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem3Elem19Elem1Value4
	{
		private Elem3Elem19Elem1Value4()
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
				conditionValue &= valueToBeChecked[0] == 4;
			}
			conditionValue = (conditionValue)?(true):(false);
			return conditionValue;
		}

	}

}
