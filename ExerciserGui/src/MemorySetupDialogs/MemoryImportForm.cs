/*
 * A modal dialog that collects a file name and a 32-bit start and stop address, shown in hex, for
 * a memory import. The file can be typed in or picked through an open-file dialog, and the caller
 * can preset the addresses before showing the form. OK and Cancel close the dialog through their
 * DialogResult values, and AcceptButton and CancelButton map Enter and Escape to them. After OK
 * the caller reads FileName, StartAddress and StopAddress.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.Widgets;
namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.MemorySetupDialogs
{
	/// <summary>
	/// Asks for the file to import into data memory and the address range it goes to.
	/// </summary>
	public class MemoryImportForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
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
		/// Get file name
		/// </summary>
		public string FileName
		{
			// Returns the text box content as it stands, so a typed name is not checked for
			// existence and may be empty.
			get 
			{
				return tb_FileName.Text;
			}
		}
		/// <summary>
		/// Gets and sets the first address the file is written to.
		/// </summary>
		public uint StartAddress
		{
			get
			{
				return nvb_StartAddress.UInt32Value;
			}
			set
			{
				nvb_StartAddress.UInt32Value=value;
			}
		}
		/// <summary>
		/// Get and sets the last address the file may fill.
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
		public MemoryImportForm()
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
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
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
			this.panel2.Controls.Add(this.buCancel);
			this.panel2.Controls.Add(this.buOK);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 93);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(312, 40);
			this.panel2.TabIndex = 6;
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
			// nvb_StartAddress
			// 
			this.nvb_StartAddress.SignificantBits = 32;
			this.nvb_StartAddress.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.HEX;
			this.nvb_StartAddress.Location = new System.Drawing.Point(120, 32);
			this.nvb_StartAddress.Name = "nvb_StartAddress";
			this.nvb_StartAddress.Size = new System.Drawing.Size(176, 20);
			this.nvb_StartAddress.TabIndex = 7;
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
			this.nvb_StopAddress.SignificantBits = 32;
			this.nvb_StopAddress.DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.HEX;
			this.nvb_StopAddress.Location = new System.Drawing.Point(120, 56);
			this.nvb_StopAddress.Name = "nvb_StopAddress";
			this.nvb_StopAddress.Size = new System.Drawing.Size(176, 20);
			this.nvb_StopAddress.TabIndex = 6;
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
			// MemoryImportForm
			// 
			this.AcceptButton = this.buOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buCancel;
			this.ClientSize = new System.Drawing.Size(312, 133);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MemoryImportForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Import Memory from File";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Moves the focus off the value boxes first, so a typed value is taken before the
		/// caller reads it.
		/// </summary>
		private void buOK_Click(object sender, System.EventArgs e)
		{
			buOK.Focus();
		}

		/// <summary>
		/// Only a name picked in the dialog replaces the text box content; cancelling the dialog
		/// leaves it unchanged.
		/// </summary>
		private void b_fileDialog_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog ofd=new OpenFileDialog();
			ofd.Title=Text;
			ofd.Filter="All Files (*.*)|*.*";
			// Makes the dialog refuse names of files that do not exist; this check covers picked
			// names only, not typed ones.
			ofd.CheckFileExists=true;
			if(ofd.ShowDialog()!=DialogResult.OK) return;
			tb_FileName.Text=ofd.FileName;
		}
	}
}
