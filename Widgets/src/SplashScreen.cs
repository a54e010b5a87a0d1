using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	/// <summary>
	/// A borderless window in the middle of the screen that shows the start-up picture.
	/// </summary>
	public class SplashScreen : Form
	{
		private PictureBox pictureBox = new PictureBox();

		public SplashScreen()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			pictureBox.Dock = DockStyle.Fill;
			pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
			this.Controls.Add(pictureBox);
		}

		public void SetImage(Bitmap image)
		{
			pictureBox.Image = image;
			this.ClientSize = image.Size;
		}
	}
}
