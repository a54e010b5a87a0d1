/*
 * Lists which entries of a fixed package table are installed on one port of the control object,
 * and lets the user install a selected entry with a license key. The constructor stores the
 * control and port handle, then fills the installed list and the selection list from the same
 * table in the same order. Apply passes the selected code and the typed key to the control, checks
 * the code again, shows the result in the status label and refreshes the installed list. Help
 * opens the topic that the constructor set on the help provider.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
	/// <summary>
	/// Summary description for SWPackageForm.
	/// </summary>
	public class SWPackageForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox gbInstalled;
		private System.Windows.Forms.GroupBox gbNew;
		private System.Windows.Forms.Panel pButtons;
		private System.Windows.Forms.Button buClose;
		private System.Windows.Forms.Button buHelp;
		private System.Windows.Forms.TextBox tbIntalledPackages;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cbPackages;
		private System.Windows.Forms.TextBox tbLicense;
		private System.Windows.Forms.Label lStatus;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.Button buApply;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Each row is {code, description}. The combo box lists the rows in this order, so its
		/// selected index points straight back to a row here.
		/// </summary>
		readonly string [][] availablePackages = {
													 new String []{"E2961A", "Protocol Analyzer ASP for PCI-Express x1"},
													 new String []{"E2965A", "Protocol Analyzer ASP for PCI-Express x4"},
													 new String []{"E2962A", "Protocol Analyzer ASP for PCI-Express x8"},
													 new String []{"E2963A", "Protocol Exerciser ESP for PCI-Express x1"},
													 new String []{"E2966A", "Protocol Exerciser ESP for PCI-Express x4"},
													 new String []{"E2964A", "Protocol Exerciser ESP for PCI-Express x8"},
													 new String []{"E2948A", "Protocol Analyzer GHI 833 Mb/s ASP for PCIe x1"},
													 new String []{"E2949A", "Protocol Exerciser GHI 833 Mb/s ESP for PCIe x1"}
												 };

		/// <summary>
		/// Both are set in the constructor before any refresh, because every package check and
		/// install call passes them.
		/// </summary>
		AgtPCIE.AgtPCIEControl control = null;
		int portHandle = 0;

		public SWPackageForm(int portHandle, AgtPCIE.AgtPCIEControl control, String helpNameSpace, String helpKeywordFile)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			helpProvider1.HelpNamespace = helpNameSpace;
			helpProvider1.SetHelpKeyword(this, helpKeywordFile+"::/Topics/Software_Packages.htm");
			helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
			this.control = control;
			this.portHandle = portHandle;

			// Must run after control and portHandle are assigned, because refreshInstalledPackages
			// calls control without a null check.
			refreshInstalledPackages();
			refreshNewPackages();
															   
			cbPackages.Focus();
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

		void refreshInstalledPackages()
		{
			tbIntalledPackages.Clear();
			foreach (string [] s in availablePackages) 
			{
				// An entry counts as installed only when the check returns exactly 1. Any other
				// value leaves it out of the list.
				if (control.SWPackageCheck(portHandle, s[0]) == 1)
					tbIntalledPackages.AppendText(s[0] + " " + s[1] + "\r\n");
			}
		}

		void refreshNewPackages()
		{
			cbPackages.Items.Clear();
			tbLicense.Clear();
			lStatus.Text = "";
			foreach (string [] s in availablePackages) 
			{
				cbPackages.Items.Add(s[0]+" "+s[1]+"");
			}
			// Selects the first row so that Apply always has a row to index. The table is
			// non-empty, so index 0 exists.
			cbPackages.SelectedIndex = 0;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SWPackageForm));
			this.gbInstalled = new System.Windows.Forms.GroupBox();
			this.tbIntalledPackages = new System.Windows.Forms.TextBox();
			this.gbNew = new System.Windows.Forms.GroupBox();
			this.lStatus = new System.Windows.Forms.Label();
			this.tbLicense = new System.Windows.Forms.TextBox();
			this.cbPackages = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.pButtons = new System.Windows.Forms.Panel();
			this.buHelp = new System.Windows.Forms.Button();
			this.buClose = new System.Windows.Forms.Button();
			this.buApply = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.gbInstalled.SuspendLayout();
			this.gbNew.SuspendLayout();
			this.pButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbInstalled
			// 
			this.gbInstalled.Controls.Add(this.tbIntalledPackages);
			this.gbInstalled.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbInstalled.Location = new System.Drawing.Point(0, 0);
			this.gbInstalled.Name = "gbInstalled";
			this.gbInstalled.Size = new System.Drawing.Size(450, 112);
			this.gbInstalled.TabIndex = 0;
			this.gbInstalled.TabStop = false;
			this.gbInstalled.Text = "Installed Software Packages";
			// 
			// tbIntalledPackages
			// 
			this.tbIntalledPackages.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbIntalledPackages.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.tbIntalledPackages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbIntalledPackages.Location = new System.Drawing.Point(3, 16);
			this.tbIntalledPackages.Multiline = true;
			this.tbIntalledPackages.Name = "tbIntalledPackages";
			this.tbIntalledPackages.ReadOnly = true;
			this.tbIntalledPackages.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbIntalledPackages.Size = new System.Drawing.Size(444, 93);
			this.tbIntalledPackages.TabIndex = 0;
			this.tbIntalledPackages.Text = "xxxE1234: blabla";
			// 
			// gbNew
			// 
			this.gbNew.Controls.Add(this.lStatus);
			this.gbNew.Controls.Add(this.tbLicense);
			this.gbNew.Controls.Add(this.cbPackages);
			this.gbNew.Controls.Add(this.label2);
			this.gbNew.Controls.Add(this.label1);
			this.gbNew.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbNew.Location = new System.Drawing.Point(0, 112);
			this.gbNew.Name = "gbNew";
			this.gbNew.Size = new System.Drawing.Size(450, 135);
			this.gbNew.TabIndex = 1;
			this.gbNew.TabStop = false;
			this.gbNew.Text = "New Software Package";
			// 
			// lStatus
			// 
			this.lStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lStatus.Location = new System.Drawing.Point(16, 88);
			this.lStatus.Name = "lStatus";
			this.lStatus.Size = new System.Drawing.Size(384, 40);
			this.lStatus.TabIndex = 4;
			this.lStatus.Text = "xxxStatus";
			// 
			// tbLicense
			// 
			this.tbLicense.Location = new System.Drawing.Point(136, 48);
			this.tbLicense.Name = "tbLicense";
			this.tbLicense.Size = new System.Drawing.Size(304, 20);
			this.tbLicense.TabIndex = 3;
			this.tbLicense.Text = "";
			// 
			// cbPackages
			// 
			this.cbPackages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPackages.Location = new System.Drawing.Point(136, 19);
			this.cbPackages.Name = "cbPackages";
			this.cbPackages.Size = new System.Drawing.Size(304, 21);
			this.cbPackages.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 20);
			this.label2.TabIndex = 1;
			this.label2.Text = "Enter License Key:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 21);
			this.label1.TabIndex = 0;
			this.label1.Text = "Select Package:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pButtons
			// 
			this.pButtons.Controls.Add(this.buHelp);
			this.pButtons.Controls.Add(this.buClose);
			this.pButtons.Controls.Add(this.buApply);
			this.pButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pButtons.Location = new System.Drawing.Point(0, 247);
			this.pButtons.Name = "pButtons";
			this.pButtons.Size = new System.Drawing.Size(450, 40);
			this.pButtons.TabIndex = 2;
			// 
			// buHelp
			// 
			this.buHelp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buHelp.Location = new System.Drawing.Point(258, 9);
			this.buHelp.Name = "buHelp";
			this.buHelp.TabIndex = 2;
			this.buHelp.Text = "Help";
			this.buHelp.Click += new System.EventHandler(this.buHelp_Click);
			// 
			// buClose
			// 
			this.buClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buClose.Location = new System.Drawing.Point(170, 9);
			this.buClose.Name = "buClose";
			this.buClose.TabIndex = 1;
			this.buClose.Text = "Close";
			this.buClose.Click += new System.EventHandler(this.buClose_Click);
			// 
			// buApply
			// 
			this.buApply.Location = new System.Drawing.Point(85, 9);
			this.buApply.Name = "buApply";
			this.buApply.TabIndex = 0;
			this.buApply.Text = "Apply";
			this.buApply.Click += new System.EventHandler(this.buOK_Click);
			// 
			// SWPackageForm
			// 
			this.AcceptButton = this.buApply;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buClose;
			this.ClientSize = new System.Drawing.Size(450, 287);
			this.Controls.Add(this.gbNew);
			this.Controls.Add(this.pButtons);
			this.Controls.Add(this.gbInstalled);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SWPackageForm";
			this.helpProvider1.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Software Package Management";
			this.gbInstalled.ResumeLayout(false);
			this.gbNew.ResumeLayout(false);
			this.pButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void buClose_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;						
			this.Close();
			this.Dispose();
		}

		private void buOK_Click(object sender, System.EventArgs e)
		{
			if (control != null)
			{
				try
				{
					// The return value is ignored. Success is judged only by the follow-up check.
					control.SWPackageInstall(portHandle, availablePackages[cbPackages.SelectedIndex][0], tbLicense.Text);       
					
					if (control.SWPackageCheck(portHandle, availablePackages[cbPackages.SelectedIndex][0]) == 1)
						lStatus.Text = "Software Package successfully installed for " + availablePackages[cbPackages.SelectedIndex][0] + ".\r\nPlease close the session for activation.";
					else
						lStatus.Text = "Software Package installation FAILED for " + availablePackages[cbPackages.SelectedIndex][0];
				}
				catch (Exception)
				{
					// An exception from the install or the check gives the same text as a failed
					// check.
					lStatus.Text = "Software Package installation FAILED for " + availablePackages[cbPackages.SelectedIndex][0];
				}
				finally
				{
					// Runs on success, failure and exception alike, so the installed list always
					// reflects a fresh check.
					refreshInstalledPackages();
				}
			}		
		}

		private void buHelp_Click(object sender, System.EventArgs e)
		{
			// Uses the namespace, navigator and keyword set in the constructor, so this button and
			// F1 open the same topic.
			Help.ShowHelp(this, helpProvider1.HelpNamespace, helpProvider1.GetHelpNavigator(this), helpProvider1.GetHelpKeyword(this));
		}
	}
}
