/*
 * A modal dialog that collects a target file name and a start and stop address for a memory
 * export. The three public properties read and write the controls directly, so the dialog holds no
 * separate copy: a caller sets them before ShowDialog and reads them back after an OK result. The
 * constructor switches both address editors to hex display after the designer code has set them to
 * decimal. The "..." button opens a save-file dialog whose chosen path replaces the text box
 * contents.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.Widgets;
namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.MemorySetupDialogs
{
	/// <summary>
	/// Editor form for MemoryExportSetup class-
	/// </summary>
	/// <example>
	/// MemorySetup<br></br>
	///	MemoryExportForm f= new MemoryExportForm();<br></br>
	///	f.FileName=setup.FileName;<br></br>
	///	f.StartAddress=setup.StartAddress;<br></br>
	///	f.StopAddress=setup.StopAddress;<br></br>
	///	if(f.ShowDialog()==DialogResult.OK)><br></br>
	///	{<br></br>
	///		setup.FileName=f.FileName;<br></br>
	///		setup.StartAddress=f.StartAddress;<br></br>
	///		setup.StopAddress=f.StopAddress;<br></br>
	///	}	<br></br>
	///	f.Dispose();<br></br>
	/// </example>
	public class MemoryExportForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button buHelp;
		private System.Windows.Forms.Button buCancel;
		private System.Windows.Forms.Button buOK;
		private NumericValueEditPanel nvb_StartAddress;
		private System.Windows.Forms.Label l_StartAddress;
		private NumericValueEditPanel nvb_StopAddress;
		private System.Windows.Forms.Label l_StopAddress;
		private System.Windows.Forms.Label l_FileName;
		private System.Windows.Forms.TextBox tb_FileName;
		private System.Windows.Forms.Button b_fileDialog;
		/// <summary>
		/// Get and Set file name
		/// </summary>
		public string FileName
		{
			get 
			{
				// Returns the text box contents as typed, with no trimming or checking that the
				// path exists.
				return tb_FileName.Text;
			}
			set
			{
				tb_FileName.Text=value;
			}
		}
		/// <summary>
		/// Gets and sets the start address for export.
		/// </summary>
		public uint StartAddress
		{
			get
			{
				// The value is converted by the edit panel, which InitializeComponent configures
				// with 22 significant bits and an all-zero default.
				return nvb_StartAddress.UInt32Value;
			}
			set
			{
				nvb_StartAddress.UInt32Value=value;
			}
		}
		/// <summary>
		/// Get and sets the stop address for export.
		/// </summary>
		public uint StopAddress
		{
			get
			{
				return nvb_StopAddress.UInt32Value;
			}
			set
			{
				nvb_StopAddress.UInt32Value=value;
			}
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public MemoryExportForm()
		{
			InitializeComponent();

			// This must run after InitializeComponent, which sets both panels to DEC; swapping the
			// order would leave them in decimal.
			nvb_StartAddress.DisplayCoding=NUMERIC_VALUE_TEXTBOX_CODING.HEX;
			nvb_StopAddress.DisplayCoding=NUMERIC_VALUE_TEXTBOX_CODING.HEX;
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
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MemoryExportForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.buHelp = new System.Windows.Forms.Button();
			this.buCancel = new System.Windows.Forms.Button();
			this.buOK = new System.Windows.Forms.Button();
			this.nvb_StartAddress = new NumericValueEditPanel();
			this.l_StartAddress = new System.Windows.Forms.Label();
			this.nvb_StopAddress = new NumericValueEditPanel();
			this.l_StopAddress = new System.Windows.Forms.Label();
			this.l_FileName = new System.Windows.Forms.Label();
			this.tb_FileName = new System.Windows.Forms.TextBox();
			this.b_fileDialog = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.b_fileDialog);
			this.panel1.Controls.Add(this.tb_FileName);
			this.panel1.Controls.Add(this.l_FileName);
			this.panel1.Controls.Add(this.nvb_StartAddress);
			this.panel1.Controls.Add(this.l_StartAddress);
			this.panel1.Controls.Add(this.nvb_StopAddress);
			this.panel1.Controls.Add(this.l_StopAddress);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(312, 133);
			this.panel1.TabIndex = 2;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.buHelp);
			this.panel2.Controls.Add(this.buCancel);
			this.panel2.Controls.Add(this.buOK);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 93);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(312, 40);
			this.panel2.TabIndex = 6;
			// 
			// buHelp
			// 
			this.buHelp.Location = new System.Drawing.Point(232, 8);
			this.buHelp.Name = "buHelp";
			this.buHelp.TabIndex = 2;
			this.buHelp.Text = "Help";
			// 
			// buCancel
			// 
			this.buCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buCancel.Location = new System.Drawing.Point(152, 8);
			this.buCancel.Name = "buCancel";
			this.buCancel.TabIndex = 1;
			this.buCancel.Text = "Cancel";
			this.buCancel.Click += new System.EventHandler(this.buCancel_Click);
			// 
			// buOK
			// 
			this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(72, 8);
			this.buOK.Name = "buOK";
			this.buOK.TabIndex = 0;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// nvb_StartAddress
			// 
			this.nvb_StartAddress.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.DEC;
			this.nvb_StartAddress.Location = new System.Drawing.Point(120, 32);
			this.nvb_StartAddress.Name = "nvb_StartAddress";
			this.nvb_StartAddress.SignificantBits = 22;
			this.nvb_StartAddress.Size = new System.Drawing.Size(176, 20);
			this.nvb_StartAddress.TabIndex = 7;
			this.nvb_StartAddress.Text = "0000000000000000000000";
			this.nvb_StartAddress.Value = "0000000000000000000000";
			// 
			// l_StartAddress
			// 
			this.l_StartAddress.Location = new System.Drawing.Point(8, 32);
			this.l_StartAddress.Name = "l_StartAddress";
			this.l_StartAddress.Size = new System.Drawing.Size(104, 20);
			this.l_StartAddress.TabIndex = 4;
			this.l_StartAddress.Text = "Start Address:";
			this.l_StartAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nvb_StopAddress
			// 
			this.nvb_StopAddress.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.DEC;
			this.nvb_StopAddress.Location = new System.Drawing.Point(120, 56);
			this.nvb_StopAddress.Name = "nvb_StopAddress";
			this.nvb_StopAddress.SignificantBits = 22;
			this.nvb_StopAddress.Size = new System.Drawing.Size(176, 20);
			this.nvb_StopAddress.TabIndex = 6;
			this.nvb_StopAddress.Text = "0000000000000000000000";
			this.nvb_StopAddress.Value = "0000000000000000000000";
			// 
			// l_StopAddress
			// 
			this.l_StopAddress.Location = new System.Drawing.Point(8, 56);
			this.l_StopAddress.Name = "l_StopAddress";
			this.l_StopAddress.Size = new System.Drawing.Size(104, 20);
			this.l_StopAddress.TabIndex = 5;
			this.l_StopAddress.Text = "Stop Address:";
			this.l_StopAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// l_FileName
			// 
			this.l_FileName.Location = new System.Drawing.Point(8, 8);
			this.l_FileName.Name = "l_FileName";
			this.l_FileName.Size = new System.Drawing.Size(104, 20);
			this.l_FileName.TabIndex = 8;
			this.l_FileName.Text = "File Name:";
			this.l_FileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tb_FileName
			// 
			this.tb_FileName.Location = new System.Drawing.Point(120, 8);
			this.tb_FileName.Name = "tb_FileName";
			this.tb_FileName.Size = new System.Drawing.Size(144, 20);
			this.tb_FileName.TabIndex = 9;
			this.tb_FileName.Text = "";
			// 
			// b_fileDialog
			// 
			this.b_fileDialog.Location = new System.Drawing.Point(272, 8);
			this.b_fileDialog.Name = "b_fileDialog";
			this.b_fileDialog.Size = new System.Drawing.Size(24, 20);
			this.b_fileDialog.TabIndex = 10;
			this.b_fileDialog.Text = "...";
			this.b_fileDialog.Click += new System.EventHandler(this.b_fileDialog_Click);
			// 
			// MemoryExportForm
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buCancel;
			this.ClientSize = new System.Drawing.Size(312, 133);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MemoryExportForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export Memory to File";
			this.Activated += new System.EventHandler(this.MemoryExportForm_Activated);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		private void buOK_Click(object sender, System.EventArgs e)
		{
			// Taking focus off the edit controls raises their Leave and Validating events before
			// the dialog closes and the caller reads the properties.
			buOK.Focus();
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		private void buCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		private void MemoryExportForm_Activated(object sender, System.EventArgs e)
		{
			// Activated fires each time the form regains activation, so the cursor returns to the
			// file name field every time.
			tb_FileName.Focus();
		}

		private void b_fileDialog_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog sfd=new SaveFileDialog();
			
			sfd.Title=Name;
			sfd.Filter="All Files (*.*)|*.*";
			// On cancel the existing file name is kept unchanged.
			if(sfd.ShowDialog()!=DialogResult.OK) return;
			tb_FileName.Text=sfd.FileName;
		}
	}
}
