/*
 * Builds a fixed-size About dialog in code, with the picture at the top left, a two-line version
 * label under it and an OK button at the bottom right, all placed relative to the picture's size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.Widgets
{
	/// <summary>
	/// About dialog: the program's picture with its version and release date.
	/// </summary>
	public class AboutBox : System.Windows.Forms.Form
	{
		public AboutBox(Bitmap picture, Icon icon, string version, string releaseDate)
		{
			PictureBox pb = new PictureBox();
			Label l_version = new Label();
			Button b_ok = new Button();
			this.SuspendLayout();

			pb.Image = picture;
			pb.SizeMode = PictureBoxSizeMode.AutoSize;
			pb.Location = new Point(0, 0);

			// The width is at least 300, and a null picture leaves no space above the label. For
			// example, a 200x100 picture gives width 300, the label at y 110, the button at (213,
			// 152) and a client size of 300x187.
			int width = Math.Max((picture != null) ? picture.Width : 0, 300);
			int top = (picture != null) ? picture.Height : 0;
			l_version.Location = new Point(12, top + 10);
			l_version.Size = new Size(width - 24, 36);
			l_version.Text = "Version " + version + "\nRelease date " + releaseDate;

			b_ok.Text = "OK";
			b_ok.DialogResult = DialogResult.OK;
			b_ok.Size = new Size(75, 23);
			b_ok.Location = new Point(width - 87, top + 52);

			this.Controls.AddRange(new Control[] { pb, l_version, b_ok });
			// OK is both the accept and the cancel button, so Enter and Escape both close the
			// dialog with OK.
			this.AcceptButton = b_ok;
			this.CancelButton = b_ok;
			this.ClientSize = new Size(width, top + 87);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			if (icon != null)
				this.Icon = icon;
			this.Text = "About";
			this.ResumeLayout(false);
		}
	}
}
