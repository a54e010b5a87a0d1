/*
 * Builds a fixed-size dialog that lists six version strings, each as a name label beside a value
 * label, with one OK button that serves as both accept and cancel. The constructor runs the
 * designer setup first so the value panel exists, then adds the label pairs to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Shows the versions of the GUI, the framework on this PC and on the controller, and of the
	/// two FPGAs of the current port, as the main window gathers them.
	/// </summary>
	public class VersionInfoDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel p_values;
		private System.Windows.Forms.Panel p_buttons;
		private System.Windows.Forms.Button b_ok;

		private System.ComponentModel.Container components = null;

		public VersionInfoDialog(string guiVersion, string guiReleaseDate, string clientVersion,
			string controllerVersion, string fpgaVersion0, string fpgaVersion1)
		{
			InitializeComponent();

			// Names and values are paired by position, so both arrays must keep the same order.
			// The loop counts over names, so a shorter values array would throw.
			string[] names = {
				"GUI Version:", "GUI Release Date:", "Framework Version (Client PC):",
				"Framework Version (Controller PC):", "FPGA 0 Version:", "FPGA 1 Version:" };
			string[] values = { guiVersion, guiReleaseDate, clientVersion, controllerVersion, fpgaVersion0, fpgaVersion1 };
			for (int i = 0; i < names.Length; i++)
			{
				Label name = new Label();
				// Rows are 24 pixels apart from y=8: the sixth row (i=5) starts at 128 and ends at
				// 148, inside the 152-pixel value panel.
				name.Location = new Point(8, 8 + i * 24);
				name.Size = new Size(200, 20);
				name.Text = names[i];
				name.TextAlign = ContentAlignment.MiddleLeft;
				Label value = new Label();
				// The value column starts at 208, right after the 200-pixel name label placed at
				// x=8.
				value.Location = new Point(208, 8 + i * 24);
				value.Size = new Size(200, 20);
				value.Text = values[i];
				value.TextAlign = ContentAlignment.MiddleLeft;
				this.p_values.Controls.Add(name);
				this.p_values.Controls.Add(value);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.p_values = new System.Windows.Forms.Panel();
			this.p_buttons = new System.Windows.Forms.Panel();
			this.b_ok = new System.Windows.Forms.Button();
			this.p_buttons.SuspendLayout();
			this.SuspendLayout();
			// 
			// p_values
			// 
			this.p_values.Dock = System.Windows.Forms.DockStyle.Fill;
			this.p_values.Name = "p_values";
			this.p_values.Size = new System.Drawing.Size(416, 152);
			this.p_values.TabIndex = 0;
			// 
			// p_buttons
			// 
			this.p_buttons.Controls.Add(this.b_ok);
			this.p_buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.p_buttons.Name = "p_buttons";
			this.p_buttons.Size = new System.Drawing.Size(416, 40);
			this.p_buttons.TabIndex = 1;
			// 
			// b_ok
			// 
			this.b_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.b_ok.Location = new System.Drawing.Point(333, 8);
			this.b_ok.Name = "b_ok";
			this.b_ok.TabIndex = 0;
			this.b_ok.Text = "OK";
			// 
			// VersionInfoDialog
			// 
			this.AcceptButton = this.b_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.b_ok;
			this.ClientSize = new System.Drawing.Size(416, 192);
			this.Controls.Add(this.p_values);
			this.Controls.Add(this.p_buttons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VersionInfoDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Version Information";
			this.p_buttons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
