using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.Widgets
{
	/// <summary>
	/// Label that can size itself to its text, used as a cell of an AgtTableRow.
	/// </summary>
	public class AgtLabel : System.Windows.Forms.Label
	{
		/// <summary>
		/// Sets the size to what the text needs in the label's font.
		/// </summary>
		public void SetRequiredSize()
		{
			this.Size = new Size(this.PreferredWidth, this.PreferredHeight);
		}
	}
}
