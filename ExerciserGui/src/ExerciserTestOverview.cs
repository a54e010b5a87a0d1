/*
 * Builds the overview page of one test and lets the user jump from it to that test's settings
 * pages. Each settings button carries its BUTTONS value in its Tag. A click first stores an edited
 * description in the test, then raises SettingButtonClicked with that value. updateDisplay refills
 * the labels and description from the test and sets which buttons are enabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Overview of one test: its name, port, file and description, and a button per settings
	/// page that asks the main window to show that page.
	/// </summary>
	public class ExerciserTestOverview : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The values double as indexes into b_settings and into the title array, so their order
		/// must match the titles built in InitializeComponent.
		/// </summary>
		public enum BUTTONS
		{
			GENERAL, CONFIGSPACE, DECODER, TCVC, BLOCKMEMORY, SENDIMMEDIATE, COMPLETION, MEM, ERROR,
			PROTOCOL_CHECKER
		}

		public delegate void settingButtonClickedHandler(object sender, BUTTONS button);
		public event settingButtonClickedHandler SettingButtonClicked;

		private ExerciserTest test = null;

		private System.Windows.Forms.Label l_name;
		private System.Windows.Forms.Label l_port;
		private System.Windows.Forms.Label l_path;
		private System.Windows.Forms.Label l_description;
		private System.Windows.Forms.TextBox tb_description;
		private System.Windows.Forms.GroupBox gb_settings;
		private System.Windows.Forms.Button[] b_settings;

		public ExerciserTestOverview(ExerciserTest test)
		{
			this.test = test;
			InitializeComponent();
			updateDisplay();
		}

		private void InitializeComponent()
		{
			this.l_name = new System.Windows.Forms.Label();
			this.l_port = new System.Windows.Forms.Label();
			this.l_path = new System.Windows.Forms.Label();
			this.l_description = new System.Windows.Forms.Label();
			this.tb_description = new System.Windows.Forms.TextBox();
			this.gb_settings = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();

			this.l_name.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
			this.l_name.Location = new System.Drawing.Point(8, 8);
			this.l_name.Size = new System.Drawing.Size(600, 20);
			this.l_port.Location = new System.Drawing.Point(8, 32);
			this.l_port.Size = new System.Drawing.Size(600, 16);
			this.l_path.Location = new System.Drawing.Point(8, 52);
			this.l_path.Size = new System.Drawing.Size(600, 16);

			this.l_description.Location = new System.Drawing.Point(8, 76);
			this.l_description.Size = new System.Drawing.Size(200, 16);
			this.l_description.Text = "Description:";
			this.tb_description.Location = new System.Drawing.Point(8, 94);
			this.tb_description.Multiline = true;
			this.tb_description.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tb_description.Size = new System.Drawing.Size(400, 80);
			this.tb_description.Name = "tb_description";

			// one button per settings page, in BUTTONS order
			string[] titles = new string[] {
				GeneralDisplay.PAGE_NAME, ConfigSpaceDisplay.PAGE_NAME, DecoderDisplay.PAGE_NAME,
				MappingDisplay.PAGE_NAME, RequestSetupDisplay.PAGE_NAME_BLOCK,
				RequestSetupDisplay.PAGE_NAME_SEND_IMMEDIATE, CompletionSetupDisplay.PAGE_NAME,
				MemoryDisplay.PAGE_NAME, ErrorDisplay.PAGE_NAME, ProtocolCheckerDisplay.PAGE_NAME };
			this.b_settings = new System.Windows.Forms.Button[titles.Length];
			for (int i = 0; i < titles.Length; i++)
			{
				Button b = new Button();
				b.Location = new System.Drawing.Point(12 + (i % 2) * 200, 20 + (i / 2) * 30);
				b.Size = new System.Drawing.Size(188, 24);
				b.Text = titles[i];
				b.Tag = (BUTTONS)i;
				b.Click += new EventHandler(this.b_settings_Click);
				this.b_settings[i] = b;
				this.gb_settings.Controls.Add(b);
			}
			this.gb_settings.Location = new System.Drawing.Point(8, 184);
			this.gb_settings.Size = new System.Drawing.Size(412, 30 + (titles.Length + 1) / 2 * 30);
			this.gb_settings.Text = "Settings";

			this.AutoScroll = true;
			this.Controls.Add(this.l_name);
			this.Controls.Add(this.l_port);
			this.Controls.Add(this.l_path);
			this.Controls.Add(this.l_description);
			this.Controls.Add(this.tb_description);
			this.Controls.Add(this.gb_settings);
			this.Name = "ExerciserTestOverview";
			this.Size = new System.Drawing.Size(640, 400);
			this.ResumeLayout(false);
		}

		private void b_settings_Click(object sender, EventArgs e)
		{
			// Applying first means the page that opens already finds the edited description in the
			// test.
			applyChanges();
			if (SettingButtonClicked != null)
				SettingButtonClicked(this, (BUTTONS)((Button)sender).Tag);
		}

		/// <summary>
		/// Takes an edited description into the test.
		/// </summary>
		public void applyChanges()
		{
			// Only a real difference marks the test as changed, so opening a page without editing
			// leaves Changed alone.
			if (tb_description.Text != test.Description)
			{
				test.Description = tb_description.Text;
				test.Changed = true;
			}
		}

		/// <summary>
		/// Shows the test's current name, port, file and description, and enables the buttons of
		/// the pages the test offers.
		/// </summary>
		public void updateDisplay()
		{
			l_name.Text = test.TestName;
			l_port.Text = "Port: " + (test.PortName == null ? "Offline" : test.PortName);
			l_path.Text = "File: " + (test.TestPath == null ? "-" : test.TestPath);
			tb_description.Text = test.Description;
			// Only these two buttons depend on the test; all others stay enabled.
			b_settings[(int)BUTTONS.CONFIGSPACE].Enabled = test.TestPageEnabled(ExerciserTest.TEST_PAGE.TEST_PAGE_CONFIGSPACE);
			b_settings[(int)BUTTONS.TCVC].Enabled = test.TestPageEnabled(ExerciserTest.TEST_PAGE.TEST_PAGE_VC_MAPPING);
		}
	}
}
