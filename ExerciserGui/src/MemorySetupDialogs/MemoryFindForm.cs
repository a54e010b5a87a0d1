/*
 * A modeless helper dialog that searches another HexEditor, passed to the constructor, for a short
 * pattern typed into this form's own editor. The combo box sets the pattern length in words, and
 * the constructor copies the target editor's active data converter so the pattern is shown the
 * same way. Find and Find Next share the address field: Find restarts the search at 0, and Find
 * Next searches from one past the last match.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.MemorySetupDialogs
{
	/// <summary>
	/// Dialog to find data in memory
	/// </summary>
	public class MemoryFindForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button buHelp;
		private System.Windows.Forms.Button buFind;
		private System.Windows.Forms.Button buClose;
		private System.Windows.Forms.Label l_NumberOfBytes;
		private System.Windows.Forms.GroupBox gb_Editor;
		private HexEditor hexEditor1;
		private System.Windows.Forms.ComboBox cb_NumberOfBytes;
		/// <summary>
		/// First address found.
		/// </summary>
		public int Address
		{
			get 
			{
				return address;
			}
			set 
			{
				address=value;
			}
		}
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the start position and the last match; a miss (-1) leaves it unchanged.
		/// </summary>
		private int address=0;
		private HexEditor extHexEditor=null;
		private System.Windows.Forms.Button buFindNext;

		/// <summary>
		/// Constructor
		/// </summary>
		public MemoryFindForm(HexEditor hexEditor)
		{
			InitializeComponent();
			// Selecting an item raises SelectedIndexChanged, which gives the pattern editor a
			// 4-element zeroed data array.
			cb_NumberOfBytes.SelectedItem=(4).ToString();
			extHexEditor=hexEditor;
			hexEditor1.LineLength=4;
			HexEditor.ColumnSetup[] cols=hexEditor1.Columns;
			hexEditor1.Columns=new HexEditor.ColumnSetup[]{cols[0],cols[1]};

			// copy data converter
			Type t=typeof(HexDataConverter);
			// If the target has no second viewer, or it is not a DataConverterViewer, the
			// exception is swallowed and t stays HexDataConverter.
			try
			{
				// data converter is already in use. Copy it
				DataConverterViewer dv=(DataConverterViewer)extHexEditor.Viewers[1];
				t=dv.DataConverters[dv.SelectedDC].GetType();
			}
			catch (Exception){/*environment not suitable*/}
			// Chooses the first converter in the kept data column whose type matches; if none
			// matches, the default stays selected.
			for(int i=0;i<cols[1].Converters.Length;i++)
			{
				if(cols[1].Converters[i].GetType()==t)
				{
					hexEditor1.ChangeDataConverter(1,i);
					break;
				}
			}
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

		#region Code due to Windows Form-Designer- code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MemoryFindForm));
			this.l_NumberOfBytes = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cb_NumberOfBytes = new System.Windows.Forms.ComboBox();
			this.gb_Editor = new System.Windows.Forms.GroupBox();
			this.hexEditor1 = new HexEditor();
			this.panel2 = new System.Windows.Forms.Panel();
			this.buHelp = new System.Windows.Forms.Button();
			this.buClose = new System.Windows.Forms.Button();
			this.buFind = new System.Windows.Forms.Button();
			this.buFindNext = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.gb_Editor.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// l_NumberOfBytes
			// 
			this.l_NumberOfBytes.Location = new System.Drawing.Point(8, 8);
			this.l_NumberOfBytes.Name = "l_NumberOfBytes";
			this.l_NumberOfBytes.Size = new System.Drawing.Size(144, 20);
			this.l_NumberOfBytes.TabIndex = 0;
			this.l_NumberOfBytes.Text = "Number of Bytes to find:";
			this.l_NumberOfBytes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cb_NumberOfBytes);
			this.panel1.Controls.Add(this.gb_Editor);
			this.panel1.Controls.Add(this.l_NumberOfBytes);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(344, 261);
			this.panel1.TabIndex = 2;
			// 
			// cb_NumberOfBytes
			// 
			this.cb_NumberOfBytes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_NumberOfBytes.Items.AddRange(new object[] {
																  "1",
																  "2",
																  "4",
																  "8",
																  "16",
																  "32"});
			this.cb_NumberOfBytes.Location = new System.Drawing.Point(168, 7);
			this.cb_NumberOfBytes.Name = "cb_NumberOfBytes";
			this.cb_NumberOfBytes.Size = new System.Drawing.Size(168, 21);
			this.cb_NumberOfBytes.TabIndex = 8;
			this.cb_NumberOfBytes.SelectedIndexChanged += new System.EventHandler(this.cb_NumberOfBytes_SelectedIndexChanged);
			// 
			// gb_Editor
			// 
			this.gb_Editor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.gb_Editor.Controls.Add(this.hexEditor1);
			this.gb_Editor.Location = new System.Drawing.Point(8, 40);
			this.gb_Editor.Name = "gb_Editor";
			this.gb_Editor.Size = new System.Drawing.Size(328, 176);
			this.gb_Editor.TabIndex = 7;
			this.gb_Editor.TabStop = false;
			this.gb_Editor.Text = "Data to find";
			// 
			// hexEditor1
			// 
			this.hexEditor1.Data = ((ushort[])(null));
			this.hexEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.hexEditor1.LineLength = 8;
			this.hexEditor1.Location = new System.Drawing.Point(3, 16);
			this.hexEditor1.Name = "hexEditor1";
			this.hexEditor1.Size = new System.Drawing.Size(322, 157);
			this.hexEditor1.TabIndex = 0;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.buFindNext);
			this.panel2.Controls.Add(this.buHelp);
			this.panel2.Controls.Add(this.buClose);
			this.panel2.Controls.Add(this.buFind);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 221);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(344, 40);
			this.panel2.TabIndex = 6;
			// 
			// buHelp
			// 
			this.buHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buHelp.Location = new System.Drawing.Point(264, 8);
			this.buHelp.Name = "buHelp";
			this.buHelp.TabIndex = 2;
			this.buHelp.Text = "Help";
			// 
			// buClose
			// 
			this.buClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buClose.Location = new System.Drawing.Point(184, 8);
			this.buClose.Name = "buClose";
			this.buClose.TabIndex = 1;
			this.buClose.Text = "Close";
			this.buClose.Click += new System.EventHandler(this.buClose_Click);
			// 
			// buFind
			// 
			this.buFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buFind.Location = new System.Drawing.Point(24, 8);
			this.buFind.Name = "buFind";
			this.buFind.TabIndex = 0;
			this.buFind.Text = "Find";
			this.buFind.Click += new System.EventHandler(this.buFind_Click);
			// 
			// buFindNext
			// 
			this.buFindNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buFindNext.Location = new System.Drawing.Point(104, 8);
			this.buFindNext.Name = "buFindNext";
			this.buFindNext.TabIndex = 3;
			this.buFindNext.Text = "Find Next";
			this.buFindNext.Click += new System.EventHandler(this.buFindNext_Click);
			// 
			// MemoryFindForm
			// 
			this.AcceptButton = this.buFind;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buClose;
			this.ClientSize = new System.Drawing.Size(344, 261);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MemoryFindForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Find in Memory";
			this.Activated += new System.EventHandler(this.MemoryFindForm_Activated);
			this.panel1.ResumeLayout(false);
			this.gb_Editor.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void buFind_Click(object sender, System.EventArgs e)
		{
			address=0;
			int f=extHexEditor.Find(hexEditor1.Data,address);
			if(f!=-1) address=f;
		}

		private void buClose_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		private void MemoryFindForm_Activated(object sender, System.EventArgs e)
		{
			hexEditor1.Focus();
		}

		private void cb_NumberOfBytes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Resizing keeps the leading values: going from "4" to "8" copies the 4 entries and
			// zero-fills the rest, and going to "2" keeps the first 2.
			ushort[] data = new ushort[Convert.ToInt32(cb_NumberOfBytes.SelectedItem)];
			if(hexEditor1.Data!=null) Array.Copy(hexEditor1.Data,0,data,0,Math.Min(data.Length,hexEditor1.Data.Length));
			hexEditor1.Data = data;
		}

		private void buFindNext_Click(object sender, System.EventArgs e)
		{
			// A match at 10 makes the next search start at 11; after a miss the increment remains,
			// so each further click moves the start forward by one.
			address++;
			int f=extHexEditor.Find(hexEditor1.Data,address);
			if(f!=-1) address=f;
		}
	}
}
