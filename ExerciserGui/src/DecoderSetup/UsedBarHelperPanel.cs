/*
 * A fill-docked panel with two fixed labels: a bold "Note:" heading and a message that this bar is
 * unavailable because the previous decoder is 64 bit. It has no behaviour beyond building them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.DecoderSetup
{
	public class UsedBarHelperPanel : System.Windows.Forms.Panel
	{
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.ComponentModel.Container components = null;

		public UsedBarHelperPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing )
		{
			if( disposing )
			{
				// components is only set when the designer adds components, so this check lets
				// Dispose run when there are none.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 40);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(192, 32);
			this.label8.TabIndex = 3;
			this.label8.Text = "The previous decoder is a 64 Bit decoder thus this bar is not available.";
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(16, 16);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(100, 16);
			this.label7.TabIndex = 2;
			this.label7.Text = "Note:";
			// 
			// UsedBarHelperPanel
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.label8, this.label7 });
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Size = new System.Drawing.Size(232, 96);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
