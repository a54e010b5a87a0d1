namespace Agilent.BRARENIA.SPT.Components
{
	/// <summary>
	/// Texts shared by the value group boxes (BitValueGroupBox, ComboGroupBox) for the context
	/// menu that sets the mask of a value: a read/write bit may be changed by the user, a default
	/// bit keeps its default value.
	/// </summary>
	public class ValueGroupBox
	{
		public static string DEF_MASK_TEXT
		{
			get { return "Default"; }
		}

		public static string RW_MASK_TEXT
		{
			get { return "Read/Write"; }
		}
	}
}
