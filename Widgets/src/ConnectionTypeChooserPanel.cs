/*
 * Offers two stacked picture buttons for choosing a downstream or upstream connection. A click
 * raises ConnectionTypeButtonPressed with the matching value. The host calls selectType separately
 * to highlight the chosen button, since a click changes no colour itself.
 */
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{

	public class ConnectionTypeChooserPanel : UserControl
	{
	
		public enum CONNECTIONTYPES: int
		{
			DOWNSTREAM,
			UPSTREAM
		}
		public delegate void ConnectionTypeButtonPressedHandler(
			object sender, CONNECTIONTYPES type);

		/// <summary>
		/// Raised only from the two button Click handlers; the sender passed is this panel, not the
		/// clicked button.
		/// </summary>
		public event ConnectionTypeButtonPressedHandler ConnectionTypeButtonPressed;

		private Agilent.BRARENIA.SPT.Widgets.PictureButton pb_todownstream;
		private Agilent.BRARENIA.SPT.Widgets.PictureButton pb_toupstream;

		public ConnectionTypeChooserPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new 
				System.Resources.ResourceManager(
				typeof(ConnectionTypeChooserPanel));
			this.pb_todownstream = new Agilent.BRARENIA.SPT.Widgets.PictureButton();
			this.pb_toupstream = new Agilent.BRARENIA.SPT.Widgets.PictureButton();
			this.SuspendLayout();
			// 
			// pb_todownstream
			// 
			this.pb_todownstream.ArrowDirection = 
				Agilent.BRARENIA.SPT.Widgets.PictureButton_ArrowDirection.DOWN;
			this.pb_todownstream.Font2 = new System.Drawing.Font("Microsoft Sans Serif", 
				8.25F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pb_todownstream.Image = ((System.Drawing.Image)
				(resources.GetObject("pb_todownstream.Image")));
			this.pb_todownstream.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.pb_todownstream.ImageIndex = 0;
			this.pb_todownstream.Location = new System.Drawing.Point(0, 0);
			this.pb_todownstream.Name = "pb_todownstream";
			this.pb_todownstream.Size = new System.Drawing.Size(312, 128);
			this.pb_todownstream.TabIndex = 0;
			this.pb_todownstream.Text = "To Downstream";
			this.pb_todownstream.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.pb_todownstream.Click += new System.EventHandler(
				this.pb_todownstream_Click);
			// 
			// pb_toupstream
			// 
			this.pb_toupstream.ArrowDirection = 
				Agilent.BRARENIA.SPT.Widgets.PictureButton_ArrowDirection.DOWN;
			this.pb_toupstream.Font2 = new System.Drawing.Font("Microsoft Sans Serif", 
				8.25F, System.Drawing.FontStyle.Regular, 
				System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.pb_toupstream.Image = ((System.Drawing.Image)
				(resources.GetObject("pb_toupstream.Image")));
			this.pb_toupstream.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.pb_toupstream.ImageIndex = 1;
			this.pb_toupstream.Location = new System.Drawing.Point(0, 136);
			this.pb_toupstream.Name = "pb_toupstream";
			this.pb_toupstream.Size = new System.Drawing.Size(312, 128);
			this.pb_toupstream.TabIndex = 0;
			this.pb_toupstream.Text = "To Upstream";
			this.pb_toupstream.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.pb_toupstream.Click += new System.EventHandler(
				this.pb_toupstream_Click);
			// 
			// ConnectionTypeChooserPanel
			// 
			this.Controls.Add(this.pb_todownstream);
			this.Controls.Add(this.pb_toupstream);
			this.Name = "ConnectionTypeChooserPanel";
			this.Size = new System.Drawing.Size(312, 264);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Visually show which button has been pressed down.
		/// </summary>
		public void selectType(CONNECTIONTYPES type)
		{
			// Any value other than DOWNSTREAM, including an integer cast outside the enum, falls
			// to the default and highlights the upstream button.
			switch(type)
			{
				case CONNECTIONTYPES.DOWNSTREAM:
					pb_todownstream.BackColor = System.Drawing.Color.Blue;
					pb_toupstream.BackColor = System.Drawing.SystemColors.Control;
					break;
				default:
					pb_toupstream.BackColor = System.Drawing.Color.Blue;
					pb_todownstream.BackColor = System.Drawing.SystemColors.Control;
					break;
			}

		}

		/// <summary>
		/// Detect which button has been pressed and raise
		/// a ConnectionTypeButtonPressed event accordingly.
		/// </summary>
		private void pb_todownstream_Click(object sender, System.EventArgs e)
		{
			// With no subscribers the event field is null, so this check avoids a
			// NullReferenceException.
			if(ConnectionTypeButtonPressed != null)
			{
				ConnectionTypeButtonPressed(this, CONNECTIONTYPES.DOWNSTREAM);
			}
		}

		private void pb_toupstream_Click(object sender, System.EventArgs e)
		{
			if(ConnectionTypeButtonPressed != null)
			{
				ConnectionTypeButtonPressed(this, CONNECTIONTYPES.UPSTREAM);
			}
		}
	}
}
