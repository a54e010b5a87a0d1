/*
 * A modal dialog that gathers the settings for initializing data memory: a fill mode chosen by
 * three radio buttons, the 32-bit hex values for that mode, and a start and stop address. Each
 * radio button change runs updateEnables, so only the value boxes of the chosen mode can be
 * edited. The other boxes keep their values and stay readable through the properties. The caller
 * may preset the addresses, shows the dialog, and after OK reads Filltype and the values that
 * belong to it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.Widgets;
namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.MemorySetupDialogs
{
	/// <summary>
	/// Asks how to initialize the data memory between a start and a stop address: with one fill
	/// value, with a value that is incremented per dword, or with two patterns that alternate per
	/// dword. Filltype tells which (0 fill, 1 increment, 2 patterns).
	/// </summary>
	public class MemoryInitForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button buCancel;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.RadioButton rb_Fill;
		private System.Windows.Forms.RadioButton rb_Increment;
		private System.Windows.Forms.RadioButton rb_Pattern;
		private NumericValueEditPanel nvb_FillValue;
		private System.Windows.Forms.Label l_FillValue;
		private NumericValueEditPanel nvb_StartValue;
		private System.Windows.Forms.Label l_StartValue;
		private NumericValueEditPanel nvb_Increment;
		private System.Windows.Forms.Label l_Increment;
		private NumericValueEditPanel nvb_Pattern1;
		private System.Windows.Forms.Label l_Pattern1;
		private NumericValueEditPanel nvb_Pattern2;
		private System.Windows.Forms.Label l_Pattern2;
		private NumericValueEditPanel nvb_StartAddress;
		private System.Windows.Forms.Label l_StartAddress;
		private NumericValueEditPanel nvb_StopAddress;
		private System.Windows.Forms.Label l_StopAddress;

		/// <summary>
		/// 0: fill with FillValue; 1: StartValue incremented by Increment; 2: Pattern1 and
		/// Pattern2 alternating.
		/// </summary>
		public int Filltype
		{
			get
			{
				// The three radio buttons share panel1, so checking one clears the others;
				// anything other than Fill or Increment is read as the pattern mode, 2.
				if(rb_Fill.Checked) return 0;
				if(rb_Increment.Checked) return 1;
				return 2;
			}
		}
		/// <summary>
		/// Reads the box even when its mode is not chosen, so callers must pick the values to use
		/// by Filltype.
		/// </summary>
		public uint FillValue
		{
			get { return nvb_FillValue.UInt32Value; }
		}
		public uint StartValue
		{
			get { return nvb_StartValue.UInt32Value; }
		}
		public uint Increment
		{
			get { return nvb_Increment.UInt32Value; }
		}
		public uint Pattern1
		{
			get { return nvb_Pattern1.UInt32Value; }
		}
		public uint Pattern2
		{
			get { return nvb_Pattern2.UInt32Value; }
		}
		public uint StartAddress
		{
			get { return nvb_StartAddress.UInt32Value; }
			set { nvb_StartAddress.UInt32Value=value; }
		}
		public uint StopAddress
		{
			get { return nvb_StopAddress.UInt32Value; }
			set { nvb_StopAddress.UInt32Value=value; }
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public MemoryInitForm()
		{
			InitializeComponent();
			// Set after InitializeComponent, which creates the box, so the incrementing mode
			// offers a step of 1 until the user changes it.
			nvb_Increment.UInt32Value=1;
			// Brings the enables in line with rb_Fill, which InitializeComponent checks, so at
			// first only the fill value box is editable.
			updateEnables();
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

		/// <summary>
		/// Places a value box at x 120 and its label at x 8 on the same row y, and names them with
		/// the nvb_ and l_ prefixes; for example, name FillValue at y 32 gives nvb_FillValue and
		/// l_FillValue on one row.
		/// </summary>
		private static void setupValueBox(NumericValueEditPanel nvb, Label l, string name, string text, int y, int tabindex)
		{
			nvb.SignificantBits = 32;
			nvb.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.HEX;
			nvb.Location = new System.Drawing.Point(120, y);
			nvb.Name = "nvb_" + name;
			nvb.Size = new System.Drawing.Size(176, 20);
			nvb.TabIndex = tabindex;
			l.Location = new System.Drawing.Point(8, y);
			l.Name = "l_" + name;
			l.Size = new System.Drawing.Size(104, 20);
			l.Text = text;
			l.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.buCancel = new System.Windows.Forms.Button();
			this.buOK = new System.Windows.Forms.Button();
			this.rb_Fill = new System.Windows.Forms.RadioButton();
			this.rb_Increment = new System.Windows.Forms.RadioButton();
			this.rb_Pattern = new System.Windows.Forms.RadioButton();
			this.nvb_FillValue = new NumericValueEditPanel();
			this.l_FillValue = new System.Windows.Forms.Label();
			this.nvb_StartValue = new NumericValueEditPanel();
			this.l_StartValue = new System.Windows.Forms.Label();
			this.nvb_Increment = new NumericValueEditPanel();
			this.l_Increment = new System.Windows.Forms.Label();
			this.nvb_Pattern1 = new NumericValueEditPanel();
			this.l_Pattern1 = new System.Windows.Forms.Label();
			this.nvb_Pattern2 = new NumericValueEditPanel();
			this.l_Pattern2 = new System.Windows.Forms.Label();
			this.nvb_StartAddress = new NumericValueEditPanel();
			this.l_StartAddress = new System.Windows.Forms.Label();
			this.nvb_StopAddress = new NumericValueEditPanel();
			this.l_StopAddress = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// rb_Fill
			// 
			this.rb_Fill.Checked = true;
			this.rb_Fill.Location = new System.Drawing.Point(8, 8);
			this.rb_Fill.Name = "rb_Fill";
			this.rb_Fill.Size = new System.Drawing.Size(288, 20);
			this.rb_Fill.TabIndex = 0;
			this.rb_Fill.Text = "Fill with value";
			this.rb_Fill.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			setupValueBox(this.nvb_FillValue, this.l_FillValue, "FillValue", "Fill Value:", 32, 1);
			// 
			// rb_Increment
			// 
			this.rb_Increment.Location = new System.Drawing.Point(8, 60);
			this.rb_Increment.Name = "rb_Increment";
			this.rb_Increment.Size = new System.Drawing.Size(288, 20);
			this.rb_Increment.TabIndex = 2;
			this.rb_Increment.Text = "Incrementing value";
			this.rb_Increment.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			setupValueBox(this.nvb_StartValue, this.l_StartValue, "StartValue", "Start Value:", 84, 3);
			setupValueBox(this.nvb_Increment, this.l_Increment, "Increment", "Increment:", 108, 4);
			// 
			// rb_Pattern
			// 
			this.rb_Pattern.Location = new System.Drawing.Point(8, 136);
			this.rb_Pattern.Name = "rb_Pattern";
			this.rb_Pattern.Size = new System.Drawing.Size(288, 20);
			this.rb_Pattern.TabIndex = 5;
			this.rb_Pattern.Text = "Alternating patterns";
			this.rb_Pattern.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
			setupValueBox(this.nvb_Pattern1, this.l_Pattern1, "Pattern1", "Pattern 1:", 160, 6);
			setupValueBox(this.nvb_Pattern2, this.l_Pattern2, "Pattern2", "Pattern 2:", 184, 7);
			setupValueBox(this.nvb_StartAddress, this.l_StartAddress, "StartAddress", "Start Address:", 220, 8);
			setupValueBox(this.nvb_StopAddress, this.l_StopAddress, "StopAddress", "Stop Address:", 244, 9);
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.rb_Fill, this.nvb_FillValue, this.l_FillValue,
				this.rb_Increment, this.nvb_StartValue, this.l_StartValue, this.nvb_Increment, this.l_Increment,
				this.rb_Pattern, this.nvb_Pattern1, this.l_Pattern1, this.nvb_Pattern2, this.l_Pattern2,
				this.nvb_StartAddress, this.l_StartAddress, this.nvb_StopAddress, this.l_StopAddress});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(312, 272);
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
			// MemoryInitForm
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buCancel;
			this.ClientSize = new System.Drawing.Size(312, 312);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MemoryInitForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Initialize Data Memory";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only the values of the chosen fill type can be edited.
		/// </summary>
		private void updateEnables()
		{
			nvb_FillValue.Enabled = rb_Fill.Checked;
			nvb_StartValue.Enabled = rb_Increment.Checked;
			nvb_Increment.Enabled = rb_Increment.Checked;
			nvb_Pattern1.Enabled = rb_Pattern.Checked;
			nvb_Pattern2.Enabled = rb_Pattern.Checked;
		}

		/// <summary>
		/// Switching modes raises CheckedChanged on both the button losing the check and the button
		/// gaining it, so updateEnables runs twice; each run sets the same state.
		/// </summary>
		private void rb_CheckedChanged(object sender, System.EventArgs e)
		{
			updateEnables();
		}

		/// <summary>
		/// Moves the focus off the value boxes first, so a typed value is taken before the
		/// caller reads it.
		/// </summary>
		private void buOK_Click(object sender, System.EventArgs e)
		{
			buOK.Focus();
		}
	}
}
