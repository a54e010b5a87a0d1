using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Crownwood.DotNetMagic.Controls.Command;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Content page for the general exerciser settings. It hosts the pattern matcher and the
	/// trigger-out panel and keeps both in the GeneralSetup section of the setup file.
	/// </summary>
	public class GeneralDisplay : System.Windows.Forms.UserControl, TestPage
	{
		public static string PAGE_NAME = "General";

		private ExerciserTest testfather = null;
		private PatternMatcherDisplay patternmatcher = null;
		private TriggerOutDisplay triggerout = null;
		/// <summary>
		/// GeneralSetup XML of the last applied, loaded or read state; Cancel restores it.
		/// </summary>
		private string savesettings = null;
		private bool _changed = false;

		private System.Windows.Forms.Panel p_view;
		private System.Windows.Forms.Panel p_apply;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button b_help;
		private System.Windows.Forms.Button b_apply;
		private System.Windows.Forms.Button b_discard;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private Crownwood.DotNetMagic.Controls.TabControl tab_general;

		public ExerciserTest TestFather { get { return testfather; } }
		public string PageName { get { return PAGE_NAME; } }
		public ExerciserTest.TEST_PAGE PageID { get { return ExerciserTest.TEST_PAGE.TEST_PAGE_GENERAL; } }

		public GeneralDisplay(ExerciserTest test)
		{
			// The sub panels reach the test through this page, so it is set first.
			testfather = test;
			InitializeComponent();
			helpProvider1.HelpNamespace = HelperFunctions.HelpNamespaceGet();
			helpProvider1.SetHelpKeyword(this, "PCIEExerciserGUI.chm::/topics/General.htm");
			helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);

			patternmatcher = new PatternMatcherDisplay(this);
			patternmatcher.Dock = DockStyle.Fill;
			patternmatcher.PatternMatcherChanged += new EventHandler(subpanelChanged);

			triggerout = new TriggerOutDisplay();
			triggerout.Dock = DockStyle.Fill;
			triggerout.TestFather = test;
			triggerout.TriggerOutChanged += new EventHandler(subpanelChanged);

			Crownwood.DotNetMagic.Controls.TabPage tp = new Crownwood.DotNetMagic.Controls.TabPage(patternmatcher.PatternTitle);
			tp.Controls.Add(patternmatcher);
			tab_general.TabPages.Add(tp);
			tp = new Crownwood.DotNetMagic.Controls.TabPage("Trigger Out");
			tp.Controls.Add(triggerout);
			tab_general.TabPages.Add(tp);
			tab_general.SelectedIndex = 0;

			// Subscribed after the sub panels, so they have read the device when this handler
			// takes the new Cancel baseline.
			test.modeStatusChanged += new ExerciserTest.modeStatusChangedHandler(testFatherModeChangedHandler);

			savesettings = getSettingsXML();
			ChangedStatus = false;
		}

		private void InitializeComponent()
		{
			this.p_view = new System.Windows.Forms.Panel();
			this.tab_general = new Crownwood.DotNetMagic.Controls.TabControl();
			this.p_apply = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.b_help = new System.Windows.Forms.Button();
			this.b_apply = new System.Windows.Forms.Button();
			this.b_discard = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.p_view.SuspendLayout();
			this.p_apply.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();

			this.tab_general.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tab_general.Name = "tab_general";
			this.tab_general.PositionTop = true;

			this.p_view.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.p_view.Controls.Add(this.tab_general);
			this.p_view.Dock = System.Windows.Forms.DockStyle.Fill;
			this.p_view.Name = "p_view";
			this.p_view.Size = new System.Drawing.Size(776, 488);

			this.p_apply.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.p_apply.Controls.Add(this.panel1);
			this.p_apply.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.p_apply.Name = "p_apply";
			this.p_apply.Size = new System.Drawing.Size(776, 32);

			this.panel1.Controls.Add(this.b_help);
			this.panel1.Controls.Add(this.b_apply);
			this.panel1.Controls.Add(this.b_discard);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(272, 30);

			this.b_apply.Location = new System.Drawing.Point(0, 4);
			this.b_apply.Name = "b_apply";
			this.b_apply.Size = new System.Drawing.Size(80, 23);
			this.b_apply.Text = "Apply";
			this.b_apply.Click += new System.EventHandler(this.b_apply_Click);

			this.b_discard.Location = new System.Drawing.Point(88, 4);
			this.b_discard.Name = "b_discard";
			this.b_discard.Size = new System.Drawing.Size(80, 23);
			this.b_discard.Text = "Cancel";
			this.b_discard.Click += new System.EventHandler(this.b_discard_Click);

			this.b_help.Location = new System.Drawing.Point(176, 4);
			this.b_help.Name = "b_help";
			this.b_help.Size = new System.Drawing.Size(80, 23);
			this.b_help.Text = "Help";
			this.b_help.Click += new System.EventHandler(this.b_help_Click);

			this.Controls.Add(this.p_view);
			this.Controls.Add(this.p_apply);
			this.Name = "GeneralDisplay";
			this.Size = new System.Drawing.Size(776, 520);
			this.p_view.ResumeLayout(false);
			this.p_apply.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#region Changes and applying
		/// <summary>
		/// The Apply button is enabled exactly while there are unapplied changes.
		/// </summary>
		private bool ChangedStatus
		{
			get { return _changed; }
			set
			{
				_changed = value;
				b_apply.Enabled = value;
			}
		}

		private void subpanelChanged(object sender, EventArgs e)
		{
			ChangedStatus = true;
		}

		/// <summary>
		/// Writes both panels to the device (online; offline they only keep their values) and
		/// takes the new Cancel baseline.
		/// </summary>
		private void b_apply_Click(object sender, EventArgs e)
		{
			patternmatcher.write_PatternMatcherLines();
			triggerout.WriteToHardware();
			patternmatcher.Changed = false;
			triggerout.Changed = false;
			savesettings = getSettingsXML();
			ChangedStatus = false;
		}

		/// <summary>
		/// Restores the last applied state; nothing is written to the device.
		/// </summary>
		private void b_discard_Click(object sender, EventArgs e)
		{
			XmlValidatingReader reader = new XmlValidatingReader(new XmlTextReader(new StringReader(savesettings)));
			reader.ValidationType = ValidationType.None;
			try
			{
				readSettingsXML(reader);
			}
			finally
			{
				reader.Close();
			}
			patternmatcher.Changed = false;
			triggerout.Changed = false;
			ChangedStatus = false;
		}

		public bool applyChangesNeeded()
		{
			return ChangedStatus;
		}

		/// <summary>
		/// Returns false only when the dialog is cancelled. Yes applies and No discards.
		/// </summary>
		public bool applyChanges()
		{
			if (ChangedStatus)
			{
				switch (UniDialogs.showApplyDialog())
				{
					case DialogResult.Yes:
						b_apply_Click(null, null);
						return true;
					case DialogResult.No:
						b_discard_Click(null, null);
						return true;
					default:
						return false;
				}
			}
			return true;
		}

		public void InvalidateContent()
		{
			patternmatcher.updateDisplay();
		}

		public bool acceptUserLevelChange(FeatureTable.FEATURE_MODES newusermode)
		{
			return patternmatcher.acceptUserLevelChange(newusermode);
		}
		#endregion

		#region Callback from test
		/// <summary>
		/// Going online reads the pattern matcher back from the device; the trigger-out panel
		/// reads its own settings. The result becomes the Cancel baseline.
		/// </summary>
		private void testFatherModeChangedHandler(ExerciserTest sender, ExerciserTest.TEST_MODES mode)
		{
			try
			{
				if (mode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
				{
					TestFather.ProgressF.nextStep("Reading Pattern Matcher From Hardware");
					patternmatcher.read_PatternMatcherLines();
					triggerout.Changed = false;
					savesettings = getSettingsXML();
					ChangedStatus = false;
				}
			}
			catch (Exception)
			{
			}
		}

		public object[] getFriendInformation(object[] request)
		{
			return null;
		}

		public void unregisterCallbacksFromExerciser()
		{
		}
		#endregion

		#region Save and load
		public void updateSaveControl(ref SaveControl savecontrol)
		{
			savecontrol.AddSaveItem(SaveControl.SAVEITEMS.GENERAL_SETUP, false);
		}

		/// <summary>
		/// GeneralSetup holds the four pattern terms in PatternMatcher and the trigger-out
		/// enables in TriggerOut.
		/// </summary>
		private string getSettingsXML()
		{
			StringBuilder sb = new StringBuilder(10000);
			sb.Append("<GeneralSetup>\n");
			sb.Append("<PatternMatcher>\n");
			sb.Append(patternmatcher.getContentAsXML());
			sb.Append("</PatternMatcher>\n");
			sb.Append(triggerout.getContentAsXML() + "\n");
			sb.Append("</GeneralSetup>");
			return sb.ToString();
		}

		/// <summary>
		/// Reads up to the closing GeneralSetup tag, handing each sub section to its panel.
		/// </summary>
		private void readSettingsXML(XmlValidatingReader reader)
		{
			if (reader.IsEmptyElement)
				return;
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						if (reader.Name == "PatternMatcher")
							patternmatcher.setContentFromXML(reader);
						else if (reader.Name == "TriggerOut")
							triggerout.setContentFromXML(reader);
						break;
					case XmlNodeType.EndElement:
						if (reader.Name == "GeneralSetup")
							return;
						break;
				}
			}
		}

		public string getContentAsXML(SaveControl.SAVEITEMS[] itemstosave)
		{
			// An empty string means this page contributes nothing to the saved file.
			if (!SaveControl.checkForItemInList(itemstosave, SaveControl.SAVEITEMS.GENERAL_SETUP))
				return "";
			return getSettingsXML();
		}

		/// <summary>
		/// Loaded values are applied at once, as after a user edit. When the section is not
		/// selected, it is only read over.
		/// </summary>
		public void setContentFromXML(XmlValidatingReader reader, SaveControl.SAVEITEMS[] itemstoload)
		{
			if (!SaveControl.checkForItemInList(itemstoload, SaveControl.SAVEITEMS.GENERAL_SETUP))
			{
				if (reader.IsEmptyElement)
					return;
				while (reader.Read())
				{
					if (reader.NodeType == XmlNodeType.EndElement && reader.Name == "GeneralSetup")
						return;
				}
				return;
			}
			readSettingsXML(reader);
			ChangedStatus = true;
			b_apply_Click(this, new EventArgs());
		}
		#endregion

		#region Menus, toolbar, clipboard, help
		public MainWindow.MenuItemTransporter[] getMenuItems()
		{
			return new MainWindow.MenuItemTransporter[0];
		}

		public CommandBase[] getToolBarButtons()
		{
			return null;
		}

		public void CopyToClipBoard()
		{
		}

		public void PasteFromClipBoard(string content)
		{
		}

		public bool SupportsCopy { get { return false; } }
		public bool SupportsPaste { get { return false; } }

		private void b_help_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp(this, helpProvider1.HelpNamespace, helpProvider1.GetHelpNavigator(this), helpProvider1.GetHelpKeyword(this));
		}
		#endregion
	}
}
