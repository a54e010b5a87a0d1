/*
 * Keeps an eight-entry table that maps each traffic class to one of eight virtual channels and
 * shows it as one drop-down per class. The combo boxes write into mapping, Apply sends mapping to
 * the exerciser and copies it into mapping_copy, and Cancel copies mapping_copy back.
 * ChangedStatus tracks unsent edits and enables Apply. Going online reads the table from the
 * device, and a loaded setup or a switch to User level is applied at once. updateDisplay sets the
 * updating flag so that its own selection changes are not taken as edits.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using AgtPCIE;
using Crownwood.DotNetMagic.Controls.Command;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Content page for the traffic class to virtual channel mapping. It is hidden at User level
	/// (FeatureTable MAPPING_SETUP), where every traffic class maps to VC0.
	/// </summary>
	public class MappingDisplay : System.Windows.Forms.UserControl, TestPage
	{
		public static string PAGE_NAME = "Virtual Channel";

		/// <summary>
		/// TC_COUNT sizes mapping, its copy and the combo array, and it bounds every loop. VC_COUNT
		/// sets the combo items, so a selected index equals the VC number, and it also bounds
		/// loaded VC values.
		/// </summary>
		private const int TC_COUNT = 8;
		private const int VC_COUNT = 8;

		/// <summary>
		/// Set once in the constructor; it supplies Exerciser, PortHandle and ProgressF, and it
		/// raises the mode changes the page reacts to.
		/// </summary>
		private ExerciserTest testfather = null;
		/// <summary>
		/// VC of each traffic class; mapping_copy is the last applied or read state for Cancel.
		/// </summary>
		private int[] mapping = new int[TC_COUNT];
		private int[] mapping_copy = new int[TC_COUNT];
		/// <summary>
		/// Backing field of ChangedStatus; it is written only through that property, so the enabled
		/// state of Apply stays in step with it.
		/// </summary>
		private bool _changed = false;
		/// <summary>
		/// True while updateDisplay writes into the combo boxes, so that cb_vc_SelectedIndexChanged
		/// ignores those changes made by code.
		/// </summary>
		private bool updating = false;

		private System.Windows.Forms.Panel p_view;
		private System.Windows.Forms.GroupBox gb_mapping;
		private System.Windows.Forms.ComboBox[] cb_vc = new System.Windows.Forms.ComboBox[TC_COUNT];
		private System.Windows.Forms.Panel p_apply;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button b_help;
		private System.Windows.Forms.Button b_apply;
		private System.Windows.Forms.Button b_discard;
		private System.Windows.Forms.HelpProvider helpProvider1;

		public ExerciserTest TestFather { get { return testfather; } }
		public string PageName { get { return PAGE_NAME; } }
		public ExerciserTest.TEST_PAGE PageID { get { return ExerciserTest.TEST_PAGE.TEST_PAGE_VC_MAPPING; } }

		public MappingDisplay(ExerciserTest test)
		{
			testfather = test;
			InitializeComponent();
			helpProvider1.HelpNamespace = HelperFunctions.HelpNamespaceGet();
			helpProvider1.SetHelpKeyword(this, "PCIEExerciserGUI.chm::/topics/Virtual_Channel.htm");
			helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);

			test.modeStatusChanged += new ExerciserTest.modeStatusChangedHandler(testFatherModeChangedHandler);
			// Runs after InitializeComponent because the setter touches b_apply; the page starts
			// with Apply disabled and every class on VC0, since new int arrays hold zeros.
			ChangedStatus = false;
			updateDisplay();
		}

		/// <summary>
		/// The page reaches the exerciser through TestFather and subscribes no exerciser events.
		/// </summary>
		public AgtPCIEExerciser Exerciser
		{
			set { }
		}

		private void InitializeComponent()
		{
			this.p_view = new System.Windows.Forms.Panel();
			this.gb_mapping = new System.Windows.Forms.GroupBox();
			this.p_apply = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.b_help = new System.Windows.Forms.Button();
			this.b_apply = new System.Windows.Forms.Button();
			this.b_discard = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.p_view.SuspendLayout();
			this.gb_mapping.SuspendLayout();
			this.p_apply.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();

			// one row per traffic class: label and VC selection
			for (int tc = 0; tc < TC_COUNT; tc++)
			{
				Label l = new Label();
				l.Location = new System.Drawing.Point(16, 28 + tc * 28);
				l.Size = new System.Drawing.Size(48, 20);
				l.Text = "TC" + tc;
				this.gb_mapping.Controls.Add(l);

				ComboBox cb = new ComboBox();
				cb.DropDownStyle = ComboBoxStyle.DropDownList;
				cb.Location = new System.Drawing.Point(72, 24 + tc * 28);
				cb.Size = new System.Drawing.Size(80, 21);
				cb.Name = "cb_vc" + tc;
				for (int vc = 0; vc < VC_COUNT; vc++)
					cb.Items.Add("VC" + vc);
				cb.SelectedIndexChanged += new EventHandler(this.cb_vc_SelectedIndexChanged);
				this.cb_vc[tc] = cb;
				this.gb_mapping.Controls.Add(cb);
			}
			this.gb_mapping.Location = new System.Drawing.Point(8, 8);
			this.gb_mapping.Name = "gb_mapping";
			this.gb_mapping.Size = new System.Drawing.Size(176, 40 + TC_COUNT * 28);
			this.gb_mapping.Text = "TC/VC Mapping";

			this.p_view.AutoScroll = true;
			this.p_view.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.p_view.Controls.Add(this.gb_mapping);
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
			this.Name = "MappingDisplay";
			this.Size = new System.Drawing.Size(776, 520);
			this.gb_mapping.ResumeLayout(false);
			this.p_view.ResumeLayout(false);
			this.p_apply.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The selected index doubles as the VC number; for example, mapping[3] = 2 selects "VC2"
		/// in the TC3 box.
		/// </summary>
		private void updateDisplay()
		{
			updating = true;
			for (int tc = 0; tc < TC_COUNT; tc++)
				cb_vc[tc].SelectedIndex = mapping[tc];
			updating = false;
		}

		private void cb_vc_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (updating)
				return;
			// Rereads every box rather than only the sender, so mapping always matches all eight
			// selections.
			for (int tc = 0; tc < TC_COUNT; tc++)
				mapping[tc] = cb_vc[tc].SelectedIndex;
			ChangedStatus = true;
		}

		#region Hardware
		/// <summary>
		/// Returns without writing when there is no exerciser. Classes are written in order; a COM
		/// error ends the loop, so classes after the failing one are not written, and the error is
		/// only shown to the user.
		/// </summary>
		private void writeToHardware()
		{
			AgtPCIEExerciser exerciser = TestFather.Exerciser;
			if (exerciser == null)
				return;
			try
			{
				for (int tc = 0; tc < TC_COUNT; tc++)
					exerciser.TCVCMappingSet(TestFather.PortHandle, tc, mapping[tc]);
			}
			catch (System.Runtime.InteropServices.COMException ex)
			{
				// This error code gets the message saying the mapping cannot be written while the
				// exerciser runs; any other COM error gets the generic message.
				if (ex.ErrorCode == unchecked((int)0x80040211))
					MessageBox.Show(Form.ActiveForm, "Unable to write TC/VC Mapping to Hardware\nTC/VC Mapping cannot be written while Exerciser is running!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				else
					MessageBox.Show(Form.ActiveForm, "Unable to write TC/VC Mapping to Hardware!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void readFromHardware()
		{
			AgtPCIEExerciser exerciser = TestFather.Exerciser;
			if (exerciser == null)
				return;
			try
			{
				// If a read throws, the entries already read keep their new values and the rest
				// keep their old ones.
				for (int tc = 0; tc < TC_COUNT; tc++)
					mapping[tc] = exerciser.TCVCMappingGet(TestFather.PortHandle, tc);
			}
			catch (Exception)
			{
				MessageBox.Show("Unable to read TC/VC Mapping from Hardware!");
			}
		}

		/// <summary>
		/// Going online reads the mapping back from the device; it becomes the Cancel baseline.
		/// </summary>
		private void testFatherModeChangedHandler(ExerciserTest sender, ExerciserTest.TEST_MODES mode)
		{
			if (mode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
			{
				TestFather.ProgressF.nextStep("Reading TC/VC Mapping From Hardware");
				readFromHardware();
				// The copy follows the read, so Cancel returns to what the device reported.
				mapping.CopyTo(mapping_copy, 0);
				ChangedStatus = false;
			}
			// Runs in every mode, so the boxes are refreshed even when nothing was read.
			updateDisplay();
		}
		#endregion

		#region Applying
		private bool ChangedStatus
		{
			get { return _changed; }
			set
			{
				_changed = value;
				b_apply.Enabled = value;
			}
		}

		private void b_apply_Click(object sender, EventArgs e)
		{
			writeToHardware();
			// The Cancel baseline is updated even when writeToHardware showed an error.
			mapping.CopyTo(mapping_copy, 0);
			ChangedStatus = false;
			updateDisplay();
		}

		private void b_discard_Click(object sender, EventArgs e)
		{
			mapping_copy.CopyTo(mapping, 0);
			ChangedStatus = false;
			updateDisplay();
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
			updateDisplay();
		}

		/// <summary>
		/// At User level there is no VC mapping: a mapping other than all-VC0 is reset (and
		/// applied) unless the user cancels, and a cancel rejects the level change.
		/// </summary>
		public bool acceptUserLevelChange(FeatureTable.FEATURE_MODES newusermode)
		{
			if (newusermode != FeatureTable.FEATURE_MODES.USER)
				return true;
			// For example, TC5 on VC1 makes isdefault false, and the warning is shown.
			bool isdefault = true;
			for (int tc = 0; tc < TC_COUNT; tc++)
				isdefault &= (mapping[tc] == 0);
			if (isdefault)
				return true;
			DialogResult dr = MessageBox.Show("TC/VC mapping is not available for selected usermode.\nIf you proceed all traffic classes will be mapped to VC0.", "Changing Usermode", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
			if (dr != DialogResult.OK)
				return false;
			for (int tc = 0; tc < TC_COUNT; tc++)
				mapping[tc] = 0;
			// Writes the all-zero table to the device and makes it the Cancel baseline.
			b_apply_Click(null, null);
			return true;
		}
		#endregion

		#region Save and load
		public void updateSaveControl(ref SaveControl savecontrol)
		{
			savecontrol.AddSaveItem(SaveControl.SAVEITEMS.TCVCMAPPING_SETUP, false);
		}

		/// <summary>
		/// One Mapping element per traffic class: attribute tc, content the VC number.
		/// </summary>
		public string getContentAsXML(SaveControl.SAVEITEMS[] itemstosave)
		{
			// Returns an empty string when this section is not among the items to save.
			if (!SaveControl.checkForItemInList(itemstosave, SaveControl.SAVEITEMS.TCVCMAPPING_SETUP))
				return "";
			StringBuilder sb = new StringBuilder(1000);
			sb.Append("<TCVCMappingSetup>\n");
			for (int tc = 0; tc < TC_COUNT; tc++)
				sb.Append("<Mapping tc=\"" + tc + "\">" + mapping[tc] + "</Mapping>\n");
			sb.Append("</TCVCMappingSetup>");
			return sb.ToString();
		}

		/// <summary>
		/// Reads up to the closing TCVCMappingSetup tag; when the section is selected the loaded
		/// mapping is applied at once.
		/// </summary>
		public void setContentFromXML(XmlValidatingReader reader, SaveControl.SAVEITEMS[] itemstoload)
		{
			bool load = SaveControl.checkForItemInList(itemstoload, SaveControl.SAVEITEMS.TCVCMAPPING_SETUP);
			// An empty element has no children and no end tag, so nothing is read and nothing is
			// applied.
			if (reader.IsEmptyElement)
				return;
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						if (load && reader.Name == "Mapping")
						{
							// A missing or non-numeric attribute or value makes int.Parse throw. A
							// pair out of range is skipped, and that class keeps its VC.
							int tc = int.Parse(reader.GetAttribute("tc"));
							// ReadElementString also consumes the Mapping end tag, so only the
							// TCVCMappingSetup end tag ends the loop.
							int vc = int.Parse(reader.ReadElementString());
							if (tc >= 0 && tc < TC_COUNT && vc >= 0 && vc < VC_COUNT)
								mapping[tc] = vc;
						}
						break;
					case XmlNodeType.EndElement:
						if (reader.Name == "TCVCMappingSetup")
						{
							if (load)
							{
								// b_apply_Click then writes the table, updates the baseline and
								// clears the flag again.
								ChangedStatus = true;
								b_apply_Click(this, new EventArgs());
							}
							return;
						}
						break;
				}
			}
		}
		#endregion

		#region Menus, toolbar, clipboard, friends, help
		/// <summary>
		/// The page offers no friend information, menu items or toolbar buttons, and it does not
		/// support copy or paste.
		/// </summary>
		public object[] getFriendInformation(object[] request)
		{
			return null;
		}

		public void unregisterCallbacksFromExerciser()
		{
		}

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
			// Opens the Virtual_Channel topic that the constructor set on this control.
			Help.ShowHelp(this, helpProvider1.HelpNamespace, helpProvider1.GetHelpNavigator(this), helpProvider1.GetHelpKeyword(this));
		}
		#endregion
	}
}
