/*
 * Modal dialog that lists the given template names and reports the chosen position through
 * SelectedTemplate, or -1 if the user cancels. OK and a double click on an entry both store the
 * selected index and close the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Summary description for TemplateChooserDialog.
	/// </summary>
	public class TemplateChooserDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox li_templates;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;


		/// <summary>
		/// Zero-based index into the constructor's items array; it stays -1 unless OK or a double
		/// click confirms a selection.
		/// </summary>
		private int selectedtemplate = -1;
		public int SelectedTemplate{ get{ return selectedtemplate; } } 

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TemplateChooserDialog(string[] items)
		{
			InitializeComponent();
			
			li_templates.Items.Clear();
			foreach(string s in items)
				li_templates.Items.Add(s);
			// Preselects the first entry, so items must hold at least one string; setting index 0
			// on an empty ListBox throws.
			li_templates.SelectedIndex = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(TemplateChooserDialog));
			this.li_templates = new System.Windows.Forms.ListBox();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// li_templates
			// 
			this.li_templates.Location = new System.Drawing.Point(8, 8);
			this.li_templates.Name = "li_templates";
			this.li_templates.Size = new System.Drawing.Size(232, 108);
			this.li_templates.TabIndex = 0;
			this.li_templates.DoubleClick += new System.EventHandler(this.li_templates_DoubleClick);
			this.li_templates.SelectedIndexChanged += new System.EventHandler(this.li_templates_SelectedIndexChanged);
			// 
			// b_ok
			// 
			this.b_ok.Location = new System.Drawing.Point(48, 0);
			this.b_ok.Name = "b_ok";
			this.b_ok.TabIndex = 1;
			this.b_ok.Text = "OK";
			this.b_ok.Click += new System.EventHandler(this.b_ok_Click);
			// 
			// b_cancel
			// 
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.b_cancel.Location = new System.Drawing.Point(128, 0);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.TabIndex = 2;
			this.b_cancel.Text = "Cancel";
			this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 127);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(248, 24);
			this.panel1.TabIndex = 3;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.b_cancel);
			this.panel2.Controls.Add(this.b_ok);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2.Location = new System.Drawing.Point(40, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(208, 24);
			this.panel2.TabIndex = 3;
			// 
			// TemplateChooserDialog
			// 
			this.AcceptButton = this.b_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(248, 151);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.li_templates);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TemplateChooserDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Select A Template ...";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void b_ok_Click(object sender, System.EventArgs e)
		{
			if(li_templates.SelectedIndex == -1)
				return;
			selectedtemplate = li_templates.SelectedIndex;
			// Setting DialogResult on a modal form closes it, and ShowDialog then returns OK.
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void b_cancel_Click(object sender, System.EventArgs e)
		{
			selectedtemplate = -1;
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void li_templates_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Disables OK while nothing is selected, which the guard in b_ok_Click also covers.
			b_ok.Enabled = li_templates.SelectedIndex != -1;
		}

		/// <summary>
		/// Double-clicking accepts the entry directly, with the same outcome as OK.
		/// </summary>
		private void li_templates_DoubleClick(object sender, System.EventArgs e)
		{
			if(li_templates.SelectedIndex == -1)
				return;
			selectedtemplate = li_templates.SelectedIndex;
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}
	}
}
