/*
 * Static matcher that cannot be instantiated. It returns true only for a value of exactly two
 * bytes equal to 21 and 188, in that order.
 */
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	public sealed class Elem3Elem18Elem6Elem1Value1
	{
		private Elem3Elem18Elem6Elem1Value1()
		{
		}
		
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool conditionValue;
			conditionValue = valueToBeChecked.Length == 2;
			// The length test guards the indexing, so shorter arrays return false instead of
			// throwing.
			if (conditionValue)
			{
				conditionValue &= valueToBeChecked[0] == 21;
				conditionValue &= valueToBeChecked[1] == 188;
			}
			conditionValue = (conditionValue)?(true):(false);
			return conditionValue;
		}

	}

}
