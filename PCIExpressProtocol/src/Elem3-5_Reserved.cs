using Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses;
namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.ProtocolClasses
{
	#region ValueChecker
	/// <summary>
	/// 	                    0
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem5Value1
	{
		// Prevents a default instance of the Elem3Elem5Value1 class from being created.
		private Elem3Elem5Value1()
		{
		}
		/// <summary>
		/// These six checkers each match one raw value from 0 to 5 with no Fmt condition; a value
		/// more than one byte long matches none.
		/// </summary>
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			// Every element of the value is compared against a byte constant, so a value must
			// first be reduced to one byte to be checked here.
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==0);
			// The second term is always true, so only the raw value decides the result.
			decodeSuccess = (decodeSuccess && true);
			if (decodeSuccess)
			{
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	                    1
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem5Value2
	{
		// Prevents a default instance of the Elem3Elem5Value2 class from being created.
		private Elem3Elem5Value2()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==1);
			decodeSuccess = (decodeSuccess && true);
			if (decodeSuccess)
			{
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	                    2
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem5Value3
	{
		// Prevents a default instance of the Elem3Elem5Value3 class from being created.
		private Elem3Elem5Value3()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==2);
			decodeSuccess = (decodeSuccess && true);
			if (decodeSuccess)
			{
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	                    3
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem5Value4
	{
		// Prevents a default instance of the Elem3Elem5Value4 class from being created.
		private Elem3Elem5Value4()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==3);
			decodeSuccess = (decodeSuccess && true);
			if (decodeSuccess)
			{
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	                    4
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem5Value5
	{
		// Prevents a default instance of the Elem3Elem5Value5 class from being created.
		private Elem3Elem5Value5()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==4);
			decodeSuccess = (decodeSuccess && true);
			if (decodeSuccess)
			{
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
	#region ValueChecker
	/// <summary>
	/// 	                    5
	/// ValueChecker
	/// </summary>
	public sealed class Elem3Elem5Value6
	{
		// Prevents a default instance of the Elem3Elem5Value6 class from being created.
		private Elem3Elem5Value6()
		{
		}
		public static bool Check(byte[] valueToBeChecked, Variables TheVariables)
		{
			bool decodeSuccess = true;
			if (valueToBeChecked.Length != 1) decodeSuccess = false;
			if (decodeSuccess) decodeSuccess &= (valueToBeChecked[0]==5);
			decodeSuccess = (decodeSuccess && true);
			if (decodeSuccess)
			{
			}
			return decodeSuccess;
		}	// End of Check Method
	}
	#endregion
}
