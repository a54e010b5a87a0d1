/*
 * A modal dialog that lets the user tick the setup sections of a SaveControl through a
 * SaveControlView, with a description box below them. The mode sets the caption and the prompt. It
 * also decides whether the description can be edited (save), only read (open, import) or is hidden
 * (export). OK and Cancel close the dialog through their DialogResult values. The caller then
 * reads Description and the ticks from the SaveControl.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Lets the user choose the setup sections to save, open, import or export (the items of the
	/// given SaveControl, shown by a SaveControlView) and, when saving, enter the description of
	/// the setup. The checks are made on the SaveControl itself, so the caller reads the chosen
	/// sections from it after OK.
	/// </summary>
	public class SaveExportDialog : System.Windows.Forms.Form
	{
		public enum MODE
		{
			IMPORT, LOAD, EXPORT, SAVE
		}

		private System.Windows.Forms.Panel p_buttons;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_cancel;
		private System.Windows.Forms.Label l_sections;
		private SaveControlView saveControlView1;
		private System.Windows.Forms.Panel p_description;
		private System.Windows.Forms.Label l_description;
		private System.Windows.Forms.TextBox tb_description;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The description as shown in the dialog: the one entered when saving, the one found in
		/// the file when opening or importing.
		/// </summary>
		public string Description
		{
			// Still returns the text passed to the constructor in export mode, where the box is
			// hidden.
			get
			{
				return this.tb_description.Text;
			}
		}

		public SaveExportDialog(SaveControl savecontrol, string description, MODE mode)
		{
			InitializeComponent();

			this.tb_description.Text = description;

			switch (mode)
			{
				case MODE.SAVE:
					this.Text = "Save Setup";
					this.l_sections.Text = "Select the settings to save:";
					break;
				case MODE.EXPORT:
					this.Text = "Export Setup";
					this.l_sections.Text = "Select the settings to export:";
					// An export carries no description of its own.
					this.p_description.Visible = false;
					break;
				case MODE.LOAD:
					this.Text = "Open Setup";
					this.l_sections.Text = "Select the settings to load:";
					this.tb_description.ReadOnly = true;
					break;
				case MODE.IMPORT:
					this.Text = "Import Setup";
					this.l_sections.Text = "Select the settings to import:";
					this.tb_description.ReadOnly = true;
					break;
			}

			// The SaveControl is assigned to the view before initDisplay and updateDisplay are
			// called on it.
			this.saveControlView1.super_save_control = savecontrol;
			this.saveControlView1.initDisplay();
			this.saveControlView1.updateDisplay();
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
		/// <summary>
		/// saveControlView1 is added to Controls first, so it is docked last and fills the space
		/// left by the label docked at the top and the two panels docked at the bottom.
		/// </summary>
		private void InitializeComponent()
		{
			this.p_buttons = new System.Windows.Forms.Panel();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.l_sections = new System.Windows.Forms.Label();
			this.saveControlView1 = new SaveControlView();
			this.p_description = new System.Windows.Forms.Panel();
			this.l_description = new System.Windows.Forms.Label();
			this.tb_description = new System.Windows.Forms.TextBox();
			this.p_buttons.SuspendLayout();
			this.p_description.SuspendLayout();
			this.SuspendLayout();
			// 
			// p_buttons
			// 
			this.p_buttons.Controls.Add(this.b_ok);
			this.p_buttons.Controls.Add(this.b_cancel);
			this.p_buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.p_buttons.Name = "p_buttons";
			this.p_buttons.Size = new System.Drawing.Size(336, 40);
			this.p_buttons.TabIndex = 3;
			// 
			// b_ok
			// 
			this.b_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.b_ok.Location = new System.Drawing.Point(168, 8);
			this.b_ok.Name = "b_ok";
			this.b_ok.TabIndex = 0;
			this.b_ok.Text = "OK";
			// 
			// b_cancel
			// 
			this.b_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.b_cancel.Location = new System.Drawing.Point(252, 8);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.TabIndex = 1;
			this.b_cancel.Text = "Cancel";
			// 
			// l_sections
			// 
			this.l_sections.Dock = System.Windows.Forms.DockStyle.Top;
			this.l_sections.Name = "l_sections";
			this.l_sections.Size = new System.Drawing.Size(336, 24);
			this.l_sections.TabIndex = 0;
			this.l_sections.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// saveControlView1
			// 
			this.saveControlView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.saveControlView1.Name = "saveControlView1";
			this.saveControlView1.Size = new System.Drawing.Size(336, 256);
			this.saveControlView1.TabIndex = 1;
			// 
			// p_description
			// 
			this.p_description.Controls.Add(this.tb_description);
			this.p_description.Controls.Add(this.l_description);
			this.p_description.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.p_description.Name = "p_description";
			this.p_description.Size = new System.Drawing.Size(336, 96);
			this.p_description.TabIndex = 2;
			// 
			// l_description
			// 
			this.l_description.Dock = System.Windows.Forms.DockStyle.Top;
			this.l_description.Name = "l_description";
			this.l_description.Size = new System.Drawing.Size(336, 20);
			this.l_description.TabIndex = 0;
			this.l_description.Text = "Description:";
			this.l_description.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// tb_description
			// 
			this.tb_description.AcceptsReturn = true;
			this.tb_description.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tb_description.Multiline = true;
			this.tb_description.Name = "tb_description";
			this.tb_description.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tb_description.TabIndex = 1;
			this.tb_description.Text = "";
			// 
			// SaveExportDialog
			// 
			this.AcceptButton = this.b_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(336, 416);
			this.Controls.Add(this.saveControlView1);
			this.Controls.Add(this.l_sections);
			this.Controls.Add(this.p_description);
			this.Controls.Add(this.p_buttons);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveExportDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.p_buttons.ResumeLayout(false);
			this.p_description.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
