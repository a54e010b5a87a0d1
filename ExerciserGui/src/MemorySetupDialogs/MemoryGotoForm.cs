/*
 * A small modal dialog asks for one data memory address in hex. OK and Cancel close it with their
 * DialogResult, and GotoAddress then gives the entered value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.Widgets;
namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.MemorySetupDialogs
{
	/// <summary>
	/// Asks for the data memory address the editor goes to.
	/// </summary>
	public class MemoryGotoForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button buCancel;
		private System.Windows.Forms.Button buOK;
		private NumericValueEditPanel nvb_Address;
		private System.Windows.Forms.Label l_Address;
		/// <summary>
		/// The address entered.
		/// </summary>
		public int GotoAddress
		{
			get
			{
				// Reads the edit box each time it is called, so the caller reads it after the
				// dialog has closed with OK.
				return (int)nvb_Address.UInt32Value;
			}
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public MemoryGotoForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components!=null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Enter triggers buOK through AcceptButton and Escape triggers buCancel through
		/// CancelButton; the address box holds 32 significant bits and shows them in hex.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.buCancel = new System.Windows.Forms.Button();
			this.buOK = new System.Windows.Forms.Button();
			this.nvb_Address = new NumericValueEditPanel();
			this.l_Address = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.nvb_Address);
			this.panel1.Controls.Add(this.l_Address);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(312, 36);
			this.panel1.TabIndex = 0;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.buCancel);
			this.panel2.Controls.Add(this.buOK);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(312, 40);
			this.panel2.TabIndex = 1;
			// 
			// buCancel
			// 
			this.buCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buCancel.Location = new System.Drawing.Point(232, 8);
			this.buCancel.Name = "buCancel";
			this.buCancel.TabIndex = 1;
			this.buCancel.Text = "Cancel";
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(152, 8);
			this.buOK.Name = "buOK";
			this.buOK.TabIndex = 0;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// nvb_Address
			// 
			this.nvb_Address.SignificantBits = 32;
			this.nvb_Address.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.HEX;
			this.nvb_Address.Location = new System.Drawing.Point(120, 8);
			this.nvb_Address.Name = "nvb_Address";
			this.nvb_Address.Size = new System.Drawing.Size(176, 20);
			this.nvb_Address.TabIndex = 1;
			// 
			// l_Address
			// 
			this.l_Address.Location = new System.Drawing.Point(8, 8);
			this.l_Address.Name = "l_Address";
			this.l_Address.Size = new System.Drawing.Size(104, 20);
			this.l_Address.TabIndex = 0;
			this.l_Address.Text = "Address:";
			this.l_Address.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MemoryGotoForm
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buCancel;
			this.ClientSize = new System.Drawing.Size(312, 76);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MemoryGotoForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Goto Data Memory Address";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Moves the focus off the value box first, so a typed address is taken before the
		/// caller reads it.
		/// </summary>
		private void buOK_Click(object sender, System.EventArgs e)
		{
			buOK.Focus();
		}
	}
}
