using System;

namespace Agilent.BRARENIA.SPT.Widgets
{
	/// <summary>
	/// NumericUpDown which validates its value when it loses the focus.
	/// </summary>
	public class AgtNumericUpDown: System.Windows.Forms.NumericUpDown
	{
		protected override void OnLeave(EventArgs e)
		{
			// We have to call the Value to check whether the value is really set,
			// because the base.OnLeave() only checks the textbox' string for changes.
			// And this isn't enough at all cases, because there is sometimes no validation needed
			decimal v=this.Value;
		
			base.OnLeave (e);
		}
	}
}
