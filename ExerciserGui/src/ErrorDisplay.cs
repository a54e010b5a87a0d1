using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using AgtPCIE;
using Crownwood.DotNetMagic.Controls.Command;


namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui {
	/// <summary>
	///  Tab-Page used to get or set error settings.
	/// </summary>
	public class ErrorDisplay : System.Windows.Forms.UserControl, TestPage {

		/// <summary>
		/// Possible friend calls.
		/// </summary>
		public enum SUPPORTED_FRIEND_INFORMATION { GETNAKERRORENABLE } ;

		/// <summary>
		/// The pagename used as title by the test tabs.
		/// </summary>
		public static string PAGE_NAME = "Error Insertion";
		private ExerciserTest testfather = null;
		const string OTHER_ITEM = "Enter value -->";

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel p_apply;
		private System.Windows.Forms.Panel p_apply_right;
		private System.Windows.Forms.Button b_help;
		private System.Windows.Forms.Panel p_back;
		private Crownwood.DotNetMagic.Controls.TabControl tabControl1;
		private System.Windows.Forms.Panel panel19;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Panel panel20;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Panel panel21;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Panel panel22;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Panel panel23;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Panel panel24;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Panel panel25;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Panel panel26;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.ComboBox cb_tx_ls_0;
		private System.Windows.Forms.ComboBox cb_tx_ls_1;
		private System.Windows.Forms.ComboBox cb_tx_ls_2;
		private System.Windows.Forms.ComboBox cb_tx_ls_3;
		private System.Windows.Forms.ComboBox cb_tx_ls_4;
		private System.Windows.Forms.ComboBox cb_tx_ls_5;
		private System.Windows.Forms.ComboBox cb_tx_ls_6;
		private System.Windows.Forms.ComboBox cb_tx_ls_7;
		private ErrorData error_data = new ErrorData();
		private ErrorData error_data_copy = new ErrorData();
		private bool _changed = false;
		private bool updating = false;
		private string[] credits = new string[12] { "0 (unlimited)", "1", "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024" };
		private System.Windows.Forms.Panel p_tx_lane_skew;
		private System.Windows.Forms.Button b_apply;
		private System.Windows.Forms.Button b_discard;
		private Crownwood.DotNetMagic.Controls.TabPage tab_flowcontrol;
		private Crownwood.DotNetMagic.Controls.TabPage tab_lane_skew;
		private System.Windows.Forms.GroupBox groupBox4;
		private Agilent.BRARENIA.SPT.Widgets.AgtNumericUpDown nud_resend_period;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.Label label36;
		private Agilent.BRARENIA.SPT.Widgets.AgtNumericUpDown nud_update_period;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox gb_hwa;
		private System.Windows.Forms.ComboBox cb_hwa_nph;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.ComboBox cb_hwa_pd;
		private System.Windows.Forms.ComboBox cb_hwa_ph;
		private System.Windows.Forms.ComboBox cb_hwa_npd;
		private System.Windows.Forms.ComboBox cb_hwa_cd;
		private System.Windows.Forms.ComboBox cb_hwa_ch;
		private System.Windows.Forms.GroupBox gb_hwb;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.ComboBox cb_hwb_ph;
		private System.Windows.Forms.ComboBox cb_hwb_nph;
		private System.Windows.Forms.ComboBox cb_hwb_ch;
		private System.Windows.Forms.ComboBox cb_hwb_pd;
		private System.Windows.Forms.ComboBox cb_hwb_npd;
		private System.Windows.Forms.ComboBox cb_hwb_cd;
		private Crownwood.DotNetMagic.Controls.TabPage tab_acknak;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel ncb_nak_err_sequencenumber;
		private Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel ncb_nack_err_times;
		private System.Windows.Forms.ComboBox[] tx_lane_skew = null;
		private System.Windows.Forms.CheckBox cb_enable_nak_error;
		private System.Windows.Forms.Button b_start_nak_error;
		private System.Windows.Forms.Button b_stop_nak_error;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private Crownwood.DotNetMagic.Controls.TabPage tab_req_cpl;
		private System.Windows.Forms.GroupBox gb_replace_stp_end;
		private System.Windows.Forms.GroupBox gb_delay_completion;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox cb_replace_end;
		private Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel nv_replace_end;
		private System.Windows.Forms.ComboBox cb_replace_stp;
		private Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel nv_replace_stp;
		private System.Windows.Forms.GroupBox gb_offset_seqno;
		private System.Windows.Forms.Label label7;
		private Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel nv_offset_seqno;
		private System.Windows.Forms.Label label8;
		private Agilent.BRARENIA.SPT.Widgets.AgtNumericUpDown nud_delay_comp_queue0;
		private Agilent.BRARENIA.SPT.Widgets.AgtNumericUpDown nud_delay_comp_queue1;
		private System.Windows.Forms.Label label9;
		private int[] cb_replace_value_table = null;

		/// <summary>
		/// Reference to the test. Child elements should use this tab to retrieve information on the
		/// actual test status.
		/// </summary>
		public ExerciserTest TestFather {
			get { return testfather; }
		}

		/// <summary>
		/// Descriptive name for this page. Will be displayed at tab title.
		/// </summary>
		public string PageName {
			get { return PAGE_NAME; }
		}

		/// <summary>
		///  unique id of this page.
		/// </summary>
		public ExerciserTest.TEST_PAGE PageID {
			get { return ExerciserTest.TEST_PAGE.TEST_PAGE_ERROR; }
		}

		/// <summary>
		/// Returns an array of command items that are displayed when this test page is active.
		/// This can be used to display page-specific menus.
		/// </summary>
		public MainWindow.MenuItemTransporter[] getMenuItems() {
			return new MainWindow.MenuItemTransporter[0];
		}

		/// <summary>
		/// Returns an array of toolbar items that are displayed when this test page is active.
		/// </summary>
		public CommandBase[] getToolBarButtons() {
			return null;
		}

		/// <summary>
		///  Constructor.
		/// </summary>
		public ErrorDisplay(ExerciserTest test) {
			InitializeComponent();
			helpProvider1.HelpNamespace = HelperFunctions.HelpNamespaceGet();
			helpProvider1.SetHelpKeyword(this, "PCIEExerciserGUI.chm::/topics/Error_Insertion.htm");
			helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
			
			testfather = test;
			test.modeStatusChanged += new ExerciserTest.modeStatusChangedHandler(testFatherModeChangedHandler);
			// The array order is the lane order. Handlers and updateDisplay rely on index i being
			// lane i.
			tx_lane_skew = new ComboBox[8] { cb_tx_ls_0, cb_tx_ls_1, cb_tx_ls_2, cb_tx_ls_3, cb_tx_ls_4, cb_tx_ls_5, cb_tx_ls_6, cb_tx_ls_7 };
			// Replaces the designer's item lists with the credits array. That array also includes
			// "1", which the designer lists lack.
			cb_hwa_ph.Items.Clear();
			cb_hwa_ph.Items.AddRange(credits);
			cb_hwa_pd.Items.Clear();
			cb_hwa_pd.Items.AddRange(credits);
			cb_hwa_nph.Items.Clear();
			cb_hwa_nph.Items.AddRange(credits);
			cb_hwa_npd.Items.Clear();
			cb_hwa_npd.Items.AddRange(credits);
			cb_hwa_ch.Items.Clear();
			cb_hwa_ch.Items.AddRange(credits);
			cb_hwa_cd.Items.Clear();
			cb_hwa_cd.Items.AddRange(credits);
			cb_hwb_ph.Items.Clear();
			cb_hwb_ph.Items.AddRange(credits);
			cb_hwb_pd.Items.Clear();
			cb_hwb_pd.Items.AddRange(credits);
			cb_hwb_nph.Items.Clear();
			cb_hwb_nph.Items.AddRange(credits);
			cb_hwb_npd.Items.Clear();
			cb_hwb_npd.Items.AddRange(credits);
			cb_hwb_ch.Items.Clear();
			cb_hwb_ch.Items.AddRange(credits);
			cb_hwb_cd.Items.Clear();
			cb_hwb_cd.Items.AddRange(credits);
			// Set after InitializeComponent so the Apply button starts disabled.
			ChangedStatus = false;
			this.tabControl1.SelectedTab = this.tab_flowcontrol;	// Default-Tab
			string[] replaceSymbols = new string[12] { "K28.0", "K28.1", "K28.2", "K28.3", "K28.4", "K28.5", "K28.6",
				"K23.7","K27.7","K29.7","K30.7", OTHER_ITEM };
			cb_replace_stp.Items.AddRange(replaceSymbols);
			cb_replace_end.Items.AddRange(replaceSymbols);
			createValueTable(replaceSymbols);
			// Attached after the item lists are filled, so filling them does not mark the page as
			// changed.
			this.cb_replace_stp.SelectedIndexChanged += new System.EventHandler(this.cb_replace_SelectedIndexChanged);
			this.cb_replace_end.SelectedIndexChanged += new System.EventHandler(this.cb_replace_SelectedIndexChanged);
		}


		/// <summary>
		/// Creates the Value Table for the replace Symbols.
		/// </summary>
		/// <param name="values"></param>
		private void createValueTable(string[] values) {
			// Builds one encoded value per entry of the symbol list, at the same index as in the
			// combo boxes, so a selected index can be turned directly into the value sent to the
			// device. The OTHER_ITEM slot stays 0; updateDisplay skips zero entries when matching,
			// so that slot is only reached through the fallback branch.
			cb_replace_value_table = new int[values.Length];

			int i = 0;
			foreach (string item in values) {
				if (item != OTHER_ITEM) {
					int value = 0;
					if (item.StartsWith("K")) {
						// Bit 8 flags a K (control) symbol. Every entry in the list shown starts
						// with "K", so bit 8 is always set for the table entries.
						value |= (1 << 8);
					}
					// "K28.5" splits into "28" and "5". The parts are the x and y of the Kx.y
					// name.
					string[] itemparts = item.Substring(1).Split('.');
					int bx = Convert.ToInt32(itemparts[0]);
					int by = Convert.ToInt32(itemparts[1]);
					// y takes bits 5..7 and x takes bits 0..4. For example, K28.5 gives 0x100 | (5
					// << 5) | 28 = 256 + 160 + 28 = 444. This 9-bit layout matches the 9
					// significant bits of nv_replace_stp and nv_replace_end.
					value |= ((by & 7) << 5);
					value |= bx & 0x1F;
					cb_replace_value_table[i] = value;
				}
				i++;
			}

		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.p_apply = new System.Windows.Forms.Panel();
			this.p_apply_right = new System.Windows.Forms.Panel();
			this.b_help = new System.Windows.Forms.Button();
			this.b_apply = new System.Windows.Forms.Button();
			this.b_discard = new System.Windows.Forms.Button();
			this.p_back = new System.Windows.Forms.Panel();
			this.tabControl1 = new Crownwood.DotNetMagic.Controls.TabControl();
			this.tab_flowcontrol = new Crownwood.DotNetMagic.Controls.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.nud_resend_period = new Agilent.BRARENIA.SPT.Widgets.AgtNumericUpDown();
			this.label35 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.nud_update_period = new Agilent.BRARENIA.SPT.Widgets.AgtNumericUpDown();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.gb_hwa = new System.Windows.Forms.GroupBox();
			this.cb_hwa_nph = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.cb_hwa_pd = new System.Windows.Forms.ComboBox();
			this.cb_hwa_ph = new System.Windows.Forms.ComboBox();
			this.cb_hwa_npd = new System.Windows.Forms.ComboBox();
			this.cb_hwa_cd = new System.Windows.Forms.ComboBox();
			this.cb_hwa_ch = new System.Windows.Forms.ComboBox();
			this.gb_hwb = new System.Windows.Forms.GroupBox();
			this.label29 = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.label31 = new System.Windows.Forms.Label();
			this.label32 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.cb_hwb_ph = new System.Windows.Forms.ComboBox();
			this.cb_hwb_nph = new System.Windows.Forms.ComboBox();
			this.cb_hwb_ch = new System.Windows.Forms.ComboBox();
			this.cb_hwb_pd = new System.Windows.Forms.ComboBox();
			this.cb_hwb_npd = new System.Windows.Forms.ComboBox();
			this.cb_hwb_cd = new System.Windows.Forms.ComboBox();
			this.tab_lane_skew = new Crownwood.DotNetMagic.Controls.TabPage();
			this.p_tx_lane_skew = new System.Windows.Forms.Panel();
			this.panel19 = new System.Windows.Forms.Panel();
			this.cb_tx_ls_0 = new System.Windows.Forms.ComboBox();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.panel20 = new System.Windows.Forms.Panel();
			this.label19 = new System.Windows.Forms.Label();
			this.cb_tx_ls_1 = new System.Windows.Forms.ComboBox();
			this.panel21 = new System.Windows.Forms.Panel();
			this.label20 = new System.Windows.Forms.Label();
			this.cb_tx_ls_2 = new System.Windows.Forms.ComboBox();
			this.panel22 = new System.Windows.Forms.Panel();
			this.label21 = new System.Windows.Forms.Label();
			this.cb_tx_ls_3 = new System.Windows.Forms.ComboBox();
			this.panel23 = new System.Windows.Forms.Panel();
			this.label22 = new System.Windows.Forms.Label();
			this.cb_tx_ls_4 = new System.Windows.Forms.ComboBox();
			this.panel24 = new System.Windows.Forms.Panel();
			this.label23 = new System.Windows.Forms.Label();
			this.cb_tx_ls_5 = new System.Windows.Forms.ComboBox();
			this.panel25 = new System.Windows.Forms.Panel();
			this.label24 = new System.Windows.Forms.Label();
			this.cb_tx_ls_6 = new System.Windows.Forms.ComboBox();
			this.panel26 = new System.Windows.Forms.Panel();
			this.label25 = new System.Windows.Forms.Label();
			this.cb_tx_ls_7 = new System.Windows.Forms.ComboBox();
			this.tab_acknak = new Crownwood.DotNetMagic.Controls.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.b_start_nak_error = new System.Windows.Forms.Button();
			this.cb_enable_nak_error = new System.Windows.Forms.CheckBox();
			this.ncb_nack_err_times = new Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel();
			this.ncb_nak_err_sequencenumber = new Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.b_stop_nak_error = new System.Windows.Forms.Button();
			this.tab_req_cpl = new Crownwood.DotNetMagic.Controls.TabPage();
			this.gb_delay_completion = new System.Windows.Forms.GroupBox();
			this.gb_offset_seqno = new System.Windows.Forms.GroupBox();
			this.nv_offset_seqno = new Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel();
			this.label7 = new System.Windows.Forms.Label();
			this.gb_replace_stp_end = new System.Windows.Forms.GroupBox();
			this.cb_replace_end = new System.Windows.Forms.ComboBox();
			this.nv_replace_end = new Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel();
			this.cb_replace_stp = new System.Windows.Forms.ComboBox();
			this.nv_replace_stp = new Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.nud_delay_comp_queue0 = new Agilent.BRARENIA.SPT.Widgets.AgtNumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.nud_delay_comp_queue1 = new Agilent.BRARENIA.SPT.Widgets.AgtNumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.p_apply.SuspendLayout();
			this.p_apply_right.SuspendLayout();
			this.p_back.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tab_flowcontrol.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nud_resend_period)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_update_period)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.gb_hwa.SuspendLayout();
			this.gb_hwb.SuspendLayout();
			this.tab_lane_skew.SuspendLayout();
			this.p_tx_lane_skew.SuspendLayout();
			this.panel19.SuspendLayout();
			this.panel20.SuspendLayout();
			this.panel21.SuspendLayout();
			this.panel22.SuspendLayout();
			this.panel23.SuspendLayout();
			this.panel24.SuspendLayout();
			this.panel25.SuspendLayout();
			this.panel26.SuspendLayout();
			this.tab_acknak.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tab_req_cpl.SuspendLayout();
			this.gb_delay_completion.SuspendLayout();
			this.gb_offset_seqno.SuspendLayout();
			this.gb_replace_stp_end.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nud_delay_comp_queue0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_delay_comp_queue1)).BeginInit();
			this.SuspendLayout();
			// 
			// p_apply
			// 
			this.p_apply.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.p_apply.Controls.Add(this.p_apply_right);
			this.p_apply.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.p_apply.Location = new System.Drawing.Point(0, 456);
			this.p_apply.Name = "p_apply";
			this.p_apply.Size = new System.Drawing.Size(752, 32);
			this.p_apply.TabIndex = 6;
			// 
			// p_apply_right
			// 
			this.p_apply_right.Controls.Add(this.b_help);
			this.p_apply_right.Controls.Add(this.b_apply);
			this.p_apply_right.Controls.Add(this.b_discard);
			this.p_apply_right.Dock = System.Windows.Forms.DockStyle.Right;
			this.p_apply_right.Location = new System.Drawing.Point(478, 0);
			this.p_apply_right.Name = "p_apply_right";
			this.p_apply_right.Size = new System.Drawing.Size(272, 30);
			this.p_apply_right.TabIndex = 3;
			// 
			// b_help
			// 
			this.b_help.Location = new System.Drawing.Point(176, 4);
			this.b_help.Name = "b_help";
			this.b_help.Size = new System.Drawing.Size(80, 23);
			this.b_help.TabIndex = 2;
			this.b_help.Text = "Help";
			this.b_help.Click += new System.EventHandler(this.b_help_Click);
			// 
			// b_apply
			// 
			this.b_apply.Location = new System.Drawing.Point(0, 4);
			this.b_apply.Name = "b_apply";
			this.b_apply.Size = new System.Drawing.Size(80, 23);
			this.b_apply.TabIndex = 1;
			this.b_apply.Text = "Apply";
			this.b_apply.Click += new System.EventHandler(this.b_apply_Click);
			// 
			// b_discard
			// 
			this.b_discard.Location = new System.Drawing.Point(88, 4);
			this.b_discard.Name = "b_discard";
			this.b_discard.Size = new System.Drawing.Size(80, 23);
			this.b_discard.TabIndex = 2;
			this.b_discard.Text = "Cancel";
			this.b_discard.Click += new System.EventHandler(this.b_discard_Click);
			// 
			// p_back
			// 
			this.p_back.AutoScroll = true;
			this.p_back.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.p_back.Controls.Add(this.tabControl1);
			this.p_back.Dock = System.Windows.Forms.DockStyle.Fill;
			this.p_back.Location = new System.Drawing.Point(0, 0);
			this.p_back.Name = "p_back";
			this.p_back.Size = new System.Drawing.Size(752, 456);
			this.p_back.TabIndex = 7;
			// 
			// tabControl1
			// 
			this.tabControl1.BoldSelectedPage = true;
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Multiline = true;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.OfficeDockSides = false;
			this.tabControl1.PositionTop = true;
			this.tabControl1.SelectedIndex = 3;
			this.tabControl1.Size = new System.Drawing.Size(750, 454);
			this.tabControl1.Style = Crownwood.DotNetMagic.Common.VisualStyle.Office2003;
			this.tabControl1.TabIndex = 0;
			this.tabControl1.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
				this.tab_flowcontrol,
				this.tab_lane_skew,
				this.tab_acknak,
				this.tab_req_cpl});
			this.tabControl1.TextTips = true;
			// 
			// tab_flowcontrol
			// 
			this.tab_flowcontrol.AutoScroll = true;
			this.tab_flowcontrol.Controls.Add(this.groupBox4);
			this.tab_flowcontrol.Controls.Add(this.groupBox2);
			this.tab_flowcontrol.InactiveBackColor = System.Drawing.Color.Empty;
			this.tab_flowcontrol.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.tab_flowcontrol.InactiveTextColor = System.Drawing.Color.Empty;
			this.tab_flowcontrol.Location = new System.Drawing.Point(0, 25);
			this.tab_flowcontrol.Name = "tab_flowcontrol";
			this.tab_flowcontrol.SelectBackColor = System.Drawing.Color.Empty;
			this.tab_flowcontrol.Selected = false;
			this.tab_flowcontrol.SelectTextBackColor = System.Drawing.Color.Empty;
			this.tab_flowcontrol.SelectTextColor = System.Drawing.Color.Empty;
			this.tab_flowcontrol.Size = new System.Drawing.Size(750, 429);
			this.tab_flowcontrol.TabIndex = 3;
			this.tab_flowcontrol.Title = "Flow Control";
			this.tab_flowcontrol.ToolTip = "Page";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.nud_resend_period);
			this.groupBox4.Controls.Add(this.label35);
			this.groupBox4.Controls.Add(this.label36);
			this.groupBox4.Controls.Add(this.nud_update_period);
			this.groupBox4.Location = new System.Drawing.Point(8, 232);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(432, 88);
			this.groupBox4.TabIndex = 10;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Resend / Update Periods";
			// 
			// nud_resend_period
			// 
			this.nud_resend_period.Increment = new decimal(new int[] { 8, 0, 0, 0 });
			this.nud_resend_period.Location = new System.Drawing.Point(192, 24);
			this.nud_resend_period.Maximum = new decimal(new int[] { 50000, 0, 0, 0 });
			this.nud_resend_period.Minimum = new decimal(new int[] { 8, 0, 0, 0 });
			this.nud_resend_period.Name = "nud_resend_period";
			this.nud_resend_period.Size = new System.Drawing.Size(96, 21);
			this.nud_resend_period.TabIndex = 3;
			this.nud_resend_period.Value = new decimal(new int[] { 8, 0, 0, 0 });
			this.nud_resend_period.ValueChanged += new System.EventHandler(this.nud_resend_period_ValueChanged);
			// 
			// label35
			// 
			this.label35.Location = new System.Drawing.Point(16, 24);
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size(136, 16);
			this.label35.TabIndex = 1;
			this.label35.Text = "Resend Period Time (ns)";
			// 
			// label36
			// 
			this.label36.Location = new System.Drawing.Point(16, 56);
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size(136, 16);
			this.label36.TabIndex = 1;
			this.label36.Text = "Update Period Time (ns)";
			// 
			// nud_update_period
			// 
			this.nud_update_period.Increment = new decimal(new int[] { 8, 0, 0, 0 });
			this.nud_update_period.Location = new System.Drawing.Point(192, 56);
			this.nud_update_period.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
			this.nud_update_period.Minimum = new decimal(new int[] { 8, 0, 0, 0 });
			this.nud_update_period.Name = "nud_update_period";
			this.nud_update_period.Size = new System.Drawing.Size(96, 21);
			this.nud_update_period.TabIndex = 3;
			this.nud_update_period.Value = new decimal(new int[] { 8, 0, 0, 0 });
			this.nud_update_period.ValueChanged += new System.EventHandler(this.nud_update_period_ValueChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.gb_hwa);
			this.groupBox2.Controls.Add(this.gb_hwb);
			this.groupBox2.Location = new System.Drawing.Point(8, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(432, 216);
			this.groupBox2.TabIndex = 9;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Credit Limits";
			// 
			// gb_hwa
			// 
			this.gb_hwa.Controls.Add(this.cb_hwa_nph);
			this.gb_hwa.Controls.Add(this.label3);
			this.gb_hwa.Controls.Add(this.label1);
			this.gb_hwa.Controls.Add(this.label26);
			this.gb_hwa.Controls.Add(this.label27);
			this.gb_hwa.Controls.Add(this.label28);
			this.gb_hwa.Controls.Add(this.cb_hwa_pd);
			this.gb_hwa.Controls.Add(this.cb_hwa_ph);
			this.gb_hwa.Controls.Add(this.cb_hwa_npd);
			this.gb_hwa.Controls.Add(this.cb_hwa_cd);
			this.gb_hwa.Controls.Add(this.cb_hwa_ch);
			this.gb_hwa.Location = new System.Drawing.Point(8, 24);
			this.gb_hwa.Name = "gb_hwa";
			this.gb_hwa.Size = new System.Drawing.Size(416, 88);
			this.gb_hwa.TabIndex = 3;
			this.gb_hwa.TabStop = false;
			this.gb_hwa.Text = "Hardware Channel A";
			// 
			// cb_hwa_nph
			// 
			this.cb_hwa_nph.Items.AddRange(new object[] {
				"0 (unlimited)", "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024"});
			this.cb_hwa_nph.Location = new System.Drawing.Point(184, 32);
			this.cb_hwa_nph.Name = "cb_hwa_nph";
			this.cb_hwa_nph.Size = new System.Drawing.Size(96, 21);
			this.cb_hwa_nph.TabIndex = 2;
			this.cb_hwa_nph.Text = "comboBox1";
			this.cb_hwa_nph.TextChanged += new System.EventHandler(this.cb_credits_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 16);
			this.label3.TabIndex = 1;
			this.label3.Text = "Header";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Data";
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(72, 16);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(48, 16);
			this.label26.TabIndex = 1;
			this.label26.Text = "Posted";
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(184, 16);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(80, 16);
			this.label27.TabIndex = 1;
			this.label27.Text = "Non Posted";
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point(296, 16);
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size(80, 16);
			this.label28.TabIndex = 1;
			this.label28.Text = "Completion";
			// 
			// cb_hwa_pd
			// 
			this.cb_hwa_pd.Items.AddRange(new object[] {
				"0 (unlimited)", "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024"});
			this.cb_hwa_pd.Location = new System.Drawing.Point(72, 56);
			this.cb_hwa_pd.Name = "cb_hwa_pd";
			this.cb_hwa_pd.Size = new System.Drawing.Size(96, 21);
			this.cb_hwa_pd.TabIndex = 2;
			this.cb_hwa_pd.Text = "comboBox1";
			this.cb_hwa_pd.TextChanged += new System.EventHandler(this.cb_credits_TextChanged);
			// 
			// cb_hwa_ph
			// 
			this.cb_hwa_ph.Items.AddRange(new object[] {
				"0 (unlimited)", "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024"});
			this.cb_hwa_ph.Location = new System.Drawing.Point(72, 32);
			this.cb_hwa_ph.Name = "cb_hwa_ph";
			this.cb_hwa_ph.Size = new System.Drawing.Size(96, 21);
			this.cb_hwa_ph.TabIndex = 2;
			this.cb_hwa_ph.Text = "comboBox1";
			this.cb_hwa_ph.TextChanged += new System.EventHandler(this.cb_credits_TextChanged);
			// 
			// cb_hwa_npd
			// 
			this.cb_hwa_npd.Items.AddRange(new object[] {
				"0 (unlimited)", "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024"});
			this.cb_hwa_npd.Location = new System.Drawing.Point(184, 56);
			this.cb_hwa_npd.Name = "cb_hwa_npd";
			this.cb_hwa_npd.Size = new System.Drawing.Size(96, 21);
			this.cb_hwa_npd.TabIndex = 2;
			this.cb_hwa_npd.Text = "comboBox1";
			this.cb_hwa_npd.TextChanged += new System.EventHandler(this.cb_credits_TextChanged);
			// 
			// cb_hwa_cd
			// 
			this.cb_hwa_cd.Items.AddRange(new object[] {
				"0 (unlimited)", "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024"});
			this.cb_hwa_cd.Location = new System.Drawing.Point(296, 56);
			this.cb_hwa_cd.Name = "cb_hwa_cd";
			this.cb_hwa_cd.Size = new System.Drawing.Size(96, 21);
			this.cb_hwa_cd.TabIndex = 2;
			this.cb_hwa_cd.Text = "comboBox1";
			this.cb_hwa_cd.TextChanged += new System.EventHandler(this.cb_credits_TextChanged);
			// 
			// cb_hwa_ch
			// 
			this.cb_hwa_ch.Items.AddRange(new object[] {
				"0 (unlimited)", "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024"});
			this.cb_hwa_ch.Location = new System.Drawing.Point(296, 32);
			this.cb_hwa_ch.Name = "cb_hwa_ch";
			this.cb_hwa_ch.Size = new System.Drawing.Size(96, 21);
			this.cb_hwa_ch.TabIndex = 2;
			this.cb_hwa_ch.Text = "comboBox1";
			this.cb_hwa_ch.TextChanged += new System.EventHandler(this.cb_credits_TextChanged);
			// 
			// gb_hwb
			// 
			this.gb_hwb.Controls.Add(this.label29);
			this.gb_hwb.Controls.Add(this.label30);
			this.gb_hwb.Controls.Add(this.label31);
			this.gb_hwb.Controls.Add(this.label32);
			this.gb_hwb.Controls.Add(this.label33);
			this.gb_hwb.Controls.Add(this.cb_hwb_ph);
			this.gb_hwb.Controls.Add(this.cb_hwb_nph);
			this.gb_hwb.Controls.Add(this.cb_hwb_ch);
			this.gb_hwb.Controls.Add(this.cb_hwb_pd);
			this.gb_hwb.Controls.Add(this.cb_hwb_npd);
			this.gb_hwb.Controls.Add(this.cb_hwb_cd);
			this.gb_hwb.Location = new System.Drawing.Point(8, 120);
			this.gb_hwb.Name = "gb_hwb";
			this.gb_hwb.Size = new System.Drawing.Size(416, 88);
			this.gb_hwb.TabIndex = 6;
			this.gb_hwb.TabStop = false;
			this.gb_hwb.Text = "Hardware Channel B";
			// 
			// label29
			// 
			this.label29.Location = new System.Drawing.Point(16, 32);
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size(48, 16);
			this.label29.TabIndex = 1;
			this.label29.Text = "Header";
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(16, 56);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(48, 16);
			this.label30.TabIndex = 1;
			this.label30.Text = "Data";
			// 
			// label31
			// 
			this.label31.Location = new System.Drawing.Point(184, 16);
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size(80, 16);
			this.label31.TabIndex = 1;
			this.label31.Text = "Non Posted";
			// 
			// label32
			// 
			this.label32.Location = new System.Drawing.Point(72, 16);
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size(48, 16);
			this.label32.TabIndex = 1;
			this.label32.Text = "Posted";
			// 
			// label33
			// 
			this.label33.Location = new System.Drawing.Point(296, 16);
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size(80, 16);
			this.label33.TabIndex = 1;
			this.label33.Text = "Completion";
			// 
			// cb_hwb_ph
			// 
			this.cb_hwb_ph.Items.AddRange(new object[] {
				"0 (unlimited)", "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024"});
			this.cb_hwb_ph.Location = new System.Drawing.Point(72, 32);
			this.cb_hwb_ph.Name = "cb_hwb_ph";
			this.cb_hwb_ph.Size = new System.Drawing.Size(96, 21);
			this.cb_hwb_ph.TabIndex = 2;
			this.cb_hwb_ph.Text = "comboBox1";
			this.cb_hwb_ph.TextChanged += new System.EventHandler(this.cb_credits_TextChanged);
			// 
			// cb_hwb_nph
			// 
			this.cb_hwb_nph.Items.AddRange(new object[] {
				"0 (unlimited)", "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024"});
			this.cb_hwb_nph.Location = new System.Drawing.Point(184, 32);
			this.cb_hwb_nph.Name = "cb_hwb_nph";
			this.cb_hwb_nph.Size = new System.Drawing.Size(96, 21);
			this.cb_hwb_nph.TabIndex = 2;
			this.cb_hwb_nph.Text = "comboBox1";
			this.cb_hwb_nph.TextChanged += new System.EventHandler(this.cb_credits_TextChanged);
			// 
			// cb_hwb_ch
			// 
			this.cb_hwb_ch.Items.AddRange(new object[] {
				"0 (unlimited)", "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024"});
			this.cb_hwb_ch.Location = new System.Drawing.Point(296, 32);
			this.cb_hwb_ch.Name = "cb_hwb_ch";
			this.cb_hwb_ch.Size = new System.Drawing.Size(96, 21);
			this.cb_hwb_ch.TabIndex = 2;
			this.cb_hwb_ch.Text = "comboBox1";
			this.cb_hwb_ch.TextChanged += new System.EventHandler(this.cb_credits_TextChanged);
			// 
			// cb_hwb_pd
			// 
			this.cb_hwb_pd.Items.AddRange(new object[] {
				"0 (unlimited)", "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024"});
			this.cb_hwb_pd.Location = new System.Drawing.Point(72, 56);
			this.cb_hwb_pd.Name = "cb_hwb_pd";
			this.cb_hwb_pd.Size = new System.Drawing.Size(96, 21);
			this.cb_hwb_pd.TabIndex = 2;
			this.cb_hwb_pd.Text = "comboBox1";
			this.cb_hwb_pd.TextChanged += new System.EventHandler(this.cb_credits_TextChanged);
			// 
			// cb_hwb_npd
			// 
			this.cb_hwb_npd.Items.AddRange(new object[] {
				"0 (unlimited)", "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024"});
			this.cb_hwb_npd.Location = new System.Drawing.Point(184, 56);
			this.cb_hwb_npd.Name = "cb_hwb_npd";
			this.cb_hwb_npd.Size = new System.Drawing.Size(96, 21);
			this.cb_hwb_npd.TabIndex = 2;
			this.cb_hwb_npd.Text = "comboBox1";
			this.cb_hwb_npd.TextChanged += new System.EventHandler(this.cb_credits_TextChanged);
			// 
			// cb_hwb_cd
			// 
			this.cb_hwb_cd.Items.AddRange(new object[] {
				"0 (unlimited)", "2", "4", "8", "16", "32", "64", "128", "256", "512", "1024"});
			this.cb_hwb_cd.Location = new System.Drawing.Point(296, 56);
			this.cb_hwb_cd.Name = "cb_hwb_cd";
			this.cb_hwb_cd.Size = new System.Drawing.Size(96, 21);
			this.cb_hwb_cd.TabIndex = 2;
			this.cb_hwb_cd.Text = "comboBox1";
			this.cb_hwb_cd.TextChanged += new System.EventHandler(this.cb_credits_TextChanged);
			// 
			// tab_lane_skew
			// 
			this.tab_lane_skew.AutoScroll = true;
			this.tab_lane_skew.Controls.Add(this.p_tx_lane_skew);
			this.tab_lane_skew.InactiveBackColor = System.Drawing.Color.Empty;
			this.tab_lane_skew.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.tab_lane_skew.InactiveTextColor = System.Drawing.Color.Empty;
			this.tab_lane_skew.Location = new System.Drawing.Point(0, 25);
			this.tab_lane_skew.Name = "tab_lane_skew";
			this.tab_lane_skew.SelectBackColor = System.Drawing.Color.Empty;
			this.tab_lane_skew.Selected = false;
			this.tab_lane_skew.SelectTextBackColor = System.Drawing.Color.Empty;
			this.tab_lane_skew.SelectTextColor = System.Drawing.Color.Empty;
			this.tab_lane_skew.Size = new System.Drawing.Size(750, 429);
			this.tab_lane_skew.TabIndex = 4;
			this.tab_lane_skew.Title = "Lane Skew";
			this.tab_lane_skew.ToolTip = "Page";
			this.tab_lane_skew.Visible = false;
			// 
			// p_tx_lane_skew
			// 
			this.p_tx_lane_skew.Controls.Add(this.panel19);
			this.p_tx_lane_skew.Controls.Add(this.label18);
			this.p_tx_lane_skew.Controls.Add(this.panel20);
			this.p_tx_lane_skew.Controls.Add(this.panel21);
			this.p_tx_lane_skew.Controls.Add(this.panel22);
			this.p_tx_lane_skew.Controls.Add(this.panel23);
			this.p_tx_lane_skew.Controls.Add(this.panel24);
			this.p_tx_lane_skew.Controls.Add(this.panel25);
			this.p_tx_lane_skew.Controls.Add(this.panel26);
			this.p_tx_lane_skew.Location = new System.Drawing.Point(8, 16);
			this.p_tx_lane_skew.Name = "p_tx_lane_skew";
			this.p_tx_lane_skew.Size = new System.Drawing.Size(304, 224);
			this.p_tx_lane_skew.TabIndex = 7;
			// 
			// panel19
			// 
			this.panel19.Controls.Add(this.cb_tx_ls_0);
			this.panel19.Controls.Add(this.label17);
			this.panel19.Location = new System.Drawing.Point(48, 24);
			this.panel19.Name = "panel19";
			this.panel19.Size = new System.Drawing.Size(248, 24);
			this.panel19.TabIndex = 1;
			// 
			// cb_tx_ls_0
			// 
			this.cb_tx_ls_0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_tx_ls_0.Items.AddRange(new object[] {
				"0 Symbols", "1 Symbol", "2 Symbols", "3 Symbols", "4 Symbols", "5 Symbols", "6 Symbols", "7 Symbols"});
			this.cb_tx_ls_0.Location = new System.Drawing.Point(70, 0);
			this.cb_tx_ls_0.Name = "cb_tx_ls_0";
			this.cb_tx_ls_0.Size = new System.Drawing.Size(144, 21);
			this.cb_tx_ls_0.TabIndex = 1;
			this.cb_tx_ls_0.SelectedIndexChanged += new System.EventHandler(this.cb_tx_ls_SelectedIndexChanged);
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(0, 4);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(48, 16);
			this.label17.TabIndex = 0;
			this.label17.Text = "Lane 0:";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(0, 0);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(176, 16);
			this.label18.TabIndex = 0;
			this.label18.Text = "Lane Skew:";
			// 
			// panel20
			// 
			this.panel20.Controls.Add(this.label19);
			this.panel20.Controls.Add(this.cb_tx_ls_1);
			this.panel20.Location = new System.Drawing.Point(48, 48);
			this.panel20.Name = "panel20";
			this.panel20.Size = new System.Drawing.Size(248, 24);
			this.panel20.TabIndex = 1;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(0, 4);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(48, 16);
			this.label19.TabIndex = 0;
			this.label19.Text = "Lane 1:";
			// 
			// cb_tx_ls_1
			// 
			this.cb_tx_ls_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_tx_ls_1.Items.AddRange(new object[] {
				"0 Symbols", "1 Symbol", "2 Symbols", "3 Symbols", "4 Symbols", "5 Symbols", "6 Symbols", "7 Symbols"});
			this.cb_tx_ls_1.Location = new System.Drawing.Point(70, 0);
			this.cb_tx_ls_1.Name = "cb_tx_ls_1";
			this.cb_tx_ls_1.Size = new System.Drawing.Size(144, 21);
			this.cb_tx_ls_1.TabIndex = 1;
			this.cb_tx_ls_1.SelectedIndexChanged += new System.EventHandler(this.cb_tx_ls_SelectedIndexChanged);
			// 
			// panel21
			// 
			this.panel21.Controls.Add(this.label20);
			this.panel21.Controls.Add(this.cb_tx_ls_2);
			this.panel21.Location = new System.Drawing.Point(48, 72);
			this.panel21.Name = "panel21";
			this.panel21.Size = new System.Drawing.Size(248, 24);
			this.panel21.TabIndex = 1;
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(0, 4);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(48, 16);
			this.label20.TabIndex = 0;
			this.label20.Text = "Lane 2:";
			// 
			// cb_tx_ls_2
			// 
			this.cb_tx_ls_2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_tx_ls_2.Items.AddRange(new object[] {
				"0 Symbols", "1 Symbol", "2 Symbols", "3 Symbols", "4 Symbols", "5 Symbols", "6 Symbols", "7 Symbols"});
			this.cb_tx_ls_2.Location = new System.Drawing.Point(70, 0);
			this.cb_tx_ls_2.Name = "cb_tx_ls_2";
			this.cb_tx_ls_2.Size = new System.Drawing.Size(144, 21);
			this.cb_tx_ls_2.TabIndex = 1;
			this.cb_tx_ls_2.SelectedIndexChanged += new System.EventHandler(this.cb_tx_ls_SelectedIndexChanged);
			// 
			// panel22
			// 
			this.panel22.Controls.Add(this.label21);
			this.panel22.Controls.Add(this.cb_tx_ls_3);
			this.panel22.Location = new System.Drawing.Point(48, 96);
			this.panel22.Name = "panel22";
			this.panel22.Size = new System.Drawing.Size(248, 24);
			this.panel22.TabIndex = 1;
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(0, 4);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(48, 16);
			this.label21.TabIndex = 0;
			this.label21.Text = "Lane 3:";
			// 
			// cb_tx_ls_3
			// 
			this.cb_tx_ls_3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_tx_ls_3.Items.AddRange(new object[] {
				"0 Symbols", "1 Symbol", "2 Symbols", "3 Symbols", "4 Symbols", "5 Symbols", "6 Symbols", "7 Symbols"});
			this.cb_tx_ls_3.Location = new System.Drawing.Point(70, 0);
			this.cb_tx_ls_3.Name = "cb_tx_ls_3";
			this.cb_tx_ls_3.Size = new System.Drawing.Size(144, 21);
			this.cb_tx_ls_3.TabIndex = 1;
			this.cb_tx_ls_3.SelectedIndexChanged += new System.EventHandler(this.cb_tx_ls_SelectedIndexChanged);
			// 
			// panel23
			// 
			this.panel23.Controls.Add(this.label22);
			this.panel23.Controls.Add(this.cb_tx_ls_4);
			this.panel23.Location = new System.Drawing.Point(48, 120);
			this.panel23.Name = "panel23";
			this.panel23.Size = new System.Drawing.Size(248, 24);
			this.panel23.TabIndex = 1;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(0, 4);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(48, 16);
			this.label22.TabIndex = 0;
			this.label22.Text = "Lane 4:";
			// 
			// cb_tx_ls_4
			// 
			this.cb_tx_ls_4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_tx_ls_4.Items.AddRange(new object[] {
				"0 Symbols", "1 Symbol", "2 Symbols", "3 Symbols", "4 Symbols", "5 Symbols", "6 Symbols", "7 Symbols"});
			this.cb_tx_ls_4.Location = new System.Drawing.Point(70, 0);
			this.cb_tx_ls_4.Name = "cb_tx_ls_4";
			this.cb_tx_ls_4.Size = new System.Drawing.Size(144, 21);
			this.cb_tx_ls_4.TabIndex = 1;
			this.cb_tx_ls_4.SelectedIndexChanged += new System.EventHandler(this.cb_tx_ls_SelectedIndexChanged);
			// 
			// panel24
			// 
			this.panel24.Controls.Add(this.label23);
			this.panel24.Controls.Add(this.cb_tx_ls_5);
			this.panel24.Location = new System.Drawing.Point(48, 144);
			this.panel24.Name = "panel24";
			this.panel24.Size = new System.Drawing.Size(248, 24);
			this.panel24.TabIndex = 1;
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(0, 4);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(48, 16);
			this.label23.TabIndex = 0;
			this.label23.Text = "Lane 5:";
			// 
			// cb_tx_ls_5
			// 
			this.cb_tx_ls_5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_tx_ls_5.Items.AddRange(new object[] {
				"0 Symbols", "1 Symbol", "2 Symbols", "3 Symbols", "4 Symbols", "5 Symbols", "6 Symbols", "7 Symbols"});
			this.cb_tx_ls_5.Location = new System.Drawing.Point(70, 0);
			this.cb_tx_ls_5.Name = "cb_tx_ls_5";
			this.cb_tx_ls_5.Size = new System.Drawing.Size(144, 21);
			this.cb_tx_ls_5.TabIndex = 1;
			this.cb_tx_ls_5.SelectedIndexChanged += new System.EventHandler(this.cb_tx_ls_SelectedIndexChanged);
			// 
			// panel25
			// 
			this.panel25.Controls.Add(this.label24);
			this.panel25.Controls.Add(this.cb_tx_ls_6);
			this.panel25.Location = new System.Drawing.Point(48, 168);
			this.panel25.Name = "panel25";
			this.panel25.Size = new System.Drawing.Size(248, 24);
			this.panel25.TabIndex = 1;
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(0, 4);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(48, 16);
			this.label24.TabIndex = 0;
			this.label24.Text = "Lane 6:";
			// 
			// cb_tx_ls_6
			// 
			this.cb_tx_ls_6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_tx_ls_6.Items.AddRange(new object[] {
				"0 Symbols", "1 Symbol", "2 Symbols", "3 Symbols", "4 Symbols", "5 Symbols", "6 Symbols", "7 Symbols"});
			this.cb_tx_ls_6.Location = new System.Drawing.Point(70, 0);
			this.cb_tx_ls_6.Name = "cb_tx_ls_6";
			this.cb_tx_ls_6.Size = new System.Drawing.Size(144, 21);
			this.cb_tx_ls_6.TabIndex = 1;
			this.cb_tx_ls_6.SelectedIndexChanged += new System.EventHandler(this.cb_tx_ls_SelectedIndexChanged);
			// 
			// panel26
			// 
			this.panel26.Controls.Add(this.label25);
			this.panel26.Controls.Add(this.cb_tx_ls_7);
			this.panel26.Location = new System.Drawing.Point(48, 192);
			this.panel26.Name = "panel26";
			this.panel26.Size = new System.Drawing.Size(248, 24);
			this.panel26.TabIndex = 1;
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(0, 4);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(56, 16);
			this.label25.TabIndex = 0;
			this.label25.Text = "Lane 7:";
			// 
			// cb_tx_ls_7
			// 
			this.cb_tx_ls_7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_tx_ls_7.Items.AddRange(new object[] {
				"0 Symbols", "1 Symbol", "2 Symbols", "3 Symbols", "4 Symbols", "5 Symbols", "6 Symbols", "7 Symbols"});
			this.cb_tx_ls_7.Location = new System.Drawing.Point(70, 0);
			this.cb_tx_ls_7.Name = "cb_tx_ls_7";
			this.cb_tx_ls_7.Size = new System.Drawing.Size(144, 21);
			this.cb_tx_ls_7.TabIndex = 1;
			this.cb_tx_ls_7.SelectedIndexChanged += new System.EventHandler(this.cb_tx_ls_SelectedIndexChanged);
			// 
			// tab_acknak
			// 
			this.tab_acknak.Controls.Add(this.groupBox1);
			this.tab_acknak.InactiveBackColor = System.Drawing.Color.Empty;
			this.tab_acknak.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.tab_acknak.InactiveTextColor = System.Drawing.Color.Empty;
			this.tab_acknak.Location = new System.Drawing.Point(0, 25);
			this.tab_acknak.Name = "tab_acknak";
			this.tab_acknak.SelectBackColor = System.Drawing.Color.Empty;
			this.tab_acknak.Selected = false;
			this.tab_acknak.SelectTextBackColor = System.Drawing.Color.Empty;
			this.tab_acknak.SelectTextColor = System.Drawing.Color.Empty;
			this.tab_acknak.Size = new System.Drawing.Size(750, 429);
			this.tab_acknak.TabIndex = 5;
			this.tab_acknak.Title = "ACK/NAK - Errors";
			this.tab_acknak.ToolTip = "Page";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.b_start_nak_error);
			this.groupBox1.Controls.Add(this.cb_enable_nak_error);
			this.groupBox1.Controls.Add(this.ncb_nack_err_times);
			this.groupBox1.Controls.Add(this.ncb_nak_err_sequencenumber);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.b_stop_nak_error);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(368, 136);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "NAK a TLP triggered by Sequence Number";
			// 
			// b_start_nak_error
			// 
			this.b_start_nak_error.Location = new System.Drawing.Point(16, 104);
			this.b_start_nak_error.Name = "b_start_nak_error";
			this.b_start_nak_error.TabIndex = 4;
			this.b_start_nak_error.Text = "Start Now";
			this.toolTip1.SetToolTip(this.b_start_nak_error, "Start error generation now");
			this.b_start_nak_error.Click += new System.EventHandler(this.b_start_nak_error_Click);
			// 
			// cb_enable_nak_error
			// 
			this.cb_enable_nak_error.Location = new System.Drawing.Point(16, 72);
			this.cb_enable_nak_error.Name = "cb_enable_nak_error";
			this.cb_enable_nak_error.Size = new System.Drawing.Size(208, 24);
			this.cb_enable_nak_error.TabIndex = 3;
			this.cb_enable_nak_error.Text = "Enable while exerciser is running";
			this.toolTip1.SetToolTip(this.cb_enable_nak_error, "Enable error generation while exerciser is running (automatically starts if exerciser starts running).");
			this.cb_enable_nak_error.CheckedChanged += new System.EventHandler(this.cb_enable_nak_error_CheckedChanged);
			// 
			// ncb_nack_err_times
			// 
			this.ncb_nack_err_times.BinaryValue = "0000";
			this.ncb_nack_err_times.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
			this.ncb_nack_err_times.InputEnabled = true;
			this.ncb_nack_err_times.Location = new System.Drawing.Point(192, 44);
			this.ncb_nack_err_times.Name = "ncb_nack_err_times";
			this.ncb_nack_err_times.ShowCalculatorButton = false;
			this.ncb_nack_err_times.SignificantBits = 4;
			this.ncb_nack_err_times.Size = new System.Drawing.Size(169, 20);
			this.ncb_nack_err_times.SupportsMaskChars = false;
			this.ncb_nack_err_times.TabIndex = 2;
			this.ncb_nack_err_times.Value = "0";
			this.ncb_nack_err_times.ValueChanged += new System.EventHandler(this.ncb_nack_err_times_ValueChanged);
			// 
			// ncb_nak_err_sequencenumber
			// 
			this.ncb_nak_err_sequencenumber.BinaryValue = "0000000000000000";
			this.ncb_nak_err_sequencenumber.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
			this.ncb_nak_err_sequencenumber.InputEnabled = true;
			this.ncb_nak_err_sequencenumber.Location = new System.Drawing.Point(192, 20);
			this.ncb_nak_err_sequencenumber.Name = "ncb_nak_err_sequencenumber";
			this.ncb_nak_err_sequencenumber.ShowCalculatorButton = false;
			this.ncb_nak_err_sequencenumber.SignificantBits = 16;
			this.ncb_nak_err_sequencenumber.Size = new System.Drawing.Size(169, 20);
			this.ncb_nak_err_sequencenumber.SupportsMaskChars = false;
			this.ncb_nak_err_sequencenumber.TabIndex = 1;
			this.ncb_nak_err_sequencenumber.Value = "0000";
			this.ncb_nak_err_sequencenumber.ValueChanged += new System.EventHandler(this.ncb_nak_err_sequencenumber_ValueChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(160, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "Sequence Number to trigger:";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(160, 16);
			this.label4.TabIndex = 0;
			this.label4.Text = "Trigger n times:";
			// 
			// b_stop_nak_error
			// 
			this.b_stop_nak_error.Location = new System.Drawing.Point(104, 104);
			this.b_stop_nak_error.Name = "b_stop_nak_error";
			this.b_stop_nak_error.TabIndex = 4;
			this.b_stop_nak_error.Text = "Stop Now";
			this.toolTip1.SetToolTip(this.b_stop_nak_error, "Stop error generation now");
			this.b_stop_nak_error.Click += new System.EventHandler(this.b_stop_nak_error_Click);
			// 
			// tab_req_cpl
			// 
			this.tab_req_cpl.Controls.Add(this.gb_delay_completion);
			this.tab_req_cpl.Controls.Add(this.gb_offset_seqno);
			this.tab_req_cpl.Controls.Add(this.gb_replace_stp_end);
			this.tab_req_cpl.InactiveBackColor = System.Drawing.Color.Empty;
			this.tab_req_cpl.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.tab_req_cpl.InactiveTextColor = System.Drawing.Color.Empty;
			this.tab_req_cpl.Location = new System.Drawing.Point(0, 25);
			this.tab_req_cpl.Name = "tab_req_cpl";
			this.tab_req_cpl.SelectBackColor = System.Drawing.Color.Empty;
			this.tab_req_cpl.SelectTextBackColor = System.Drawing.Color.Empty;
			this.tab_req_cpl.SelectTextColor = System.Drawing.Color.Empty;
			this.tab_req_cpl.Size = new System.Drawing.Size(750, 429);
			this.tab_req_cpl.TabIndex = 6;
			this.tab_req_cpl.Title = "Request and Completion Errors";
			this.tab_req_cpl.ToolTip = "Error Properties for Request and Completion Errors";
			this.toolTip1.SetToolTip(this.tab_req_cpl, "Error Properties for Request and Completion Errors");
			// 
			// gb_delay_completion
			// 
			this.gb_delay_completion.Controls.Add(this.nud_delay_comp_queue1);
			this.gb_delay_completion.Controls.Add(this.label9);
			this.gb_delay_completion.Controls.Add(this.nud_delay_comp_queue0);
			this.gb_delay_completion.Controls.Add(this.label8);
			this.gb_delay_completion.Dock = System.Windows.Forms.DockStyle.Top;
			this.gb_delay_completion.Location = new System.Drawing.Point(0, 156);
			this.gb_delay_completion.Name = "gb_delay_completion";
			this.gb_delay_completion.Size = new System.Drawing.Size(750, 84);
			this.gb_delay_completion.TabIndex = 2;
			this.gb_delay_completion.TabStop = false;
			this.gb_delay_completion.Text = "Delay Completion";
			// 
			// gb_offset_seqno
			// 
			this.gb_offset_seqno.Controls.Add(this.nv_offset_seqno);
			this.gb_offset_seqno.Controls.Add(this.label7);
			this.gb_offset_seqno.Dock = System.Windows.Forms.DockStyle.Top;
			this.gb_offset_seqno.Location = new System.Drawing.Point(0, 88);
			this.gb_offset_seqno.Name = "gb_offset_seqno";
			this.gb_offset_seqno.Size = new System.Drawing.Size(750, 68);
			this.gb_offset_seqno.TabIndex = 1;
			this.gb_offset_seqno.TabStop = false;
			this.gb_offset_seqno.Text = "Offset Sequence Number";
			// 
			// nv_offset_seqno
			// 
			this.nv_offset_seqno.BinaryValue = "000000000000";
			this.nv_offset_seqno.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.DEC;
			this.nv_offset_seqno.InputEnabled = true;
			this.nv_offset_seqno.Location = new System.Drawing.Point(152, 29);
			this.nv_offset_seqno.Name = "nv_offset_seqno";
			this.nv_offset_seqno.SignificantBits = 12;
			this.nv_offset_seqno.Size = new System.Drawing.Size(169, 20);
			this.nv_offset_seqno.SupportsMaskChars = false;
			this.nv_offset_seqno.TabIndex = 3;
			this.nv_offset_seqno.Value = "0";
			this.nv_offset_seqno.ValueChanged += new System.EventHandler(this.nv_offset_seqno_ValueChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(16, 32);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(133, 17);
			this.label7.TabIndex = 2;
			this.label7.Text = "Sequence Number Offset:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gb_replace_stp_end
			// 
			this.gb_replace_stp_end.Controls.Add(this.cb_replace_end);
			this.gb_replace_stp_end.Controls.Add(this.nv_replace_end);
			this.gb_replace_stp_end.Controls.Add(this.cb_replace_stp);
			this.gb_replace_stp_end.Controls.Add(this.nv_replace_stp);
			this.gb_replace_stp_end.Controls.Add(this.label6);
			this.gb_replace_stp_end.Controls.Add(this.label5);
			this.gb_replace_stp_end.Dock = System.Windows.Forms.DockStyle.Top;
			this.gb_replace_stp_end.Location = new System.Drawing.Point(0, 0);
			this.gb_replace_stp_end.Name = "gb_replace_stp_end";
			this.gb_replace_stp_end.Size = new System.Drawing.Size(750, 88);
			this.gb_replace_stp_end.TabIndex = 0;
			this.gb_replace_stp_end.TabStop = false;
			this.gb_replace_stp_end.Text = "Replace STP/END";
			// 
			// cb_replace_end
			// 
			this.cb_replace_end.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_replace_end.Location = new System.Drawing.Point(152, 56);
			this.cb_replace_end.Name = "cb_replace_end";
			this.cb_replace_end.TabIndex = 5;
			// 
			// nv_replace_end
			// 
			this.nv_replace_end.BinaryValue = "000000000";
			this.nv_replace_end.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
			this.nv_replace_end.InputEnabled = true;
			this.nv_replace_end.Location = new System.Drawing.Point(280, 56);
			this.nv_replace_end.Name = "nv_replace_end";
			this.nv_replace_end.SignificantBits = 9;
			this.nv_replace_end.Size = new System.Drawing.Size(169, 20);
			this.nv_replace_end.SupportsMaskChars = false;
			this.nv_replace_end.TabIndex = 4;
			this.nv_replace_end.Value = "000";
			this.nv_replace_end.ValueChanged += new System.EventHandler(this.nv_replace_end_ValueChanged);
			// 
			// cb_replace_stp
			// 
			this.cb_replace_stp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_replace_stp.Location = new System.Drawing.Point(152, 24);
			this.cb_replace_stp.Name = "cb_replace_stp";
			this.cb_replace_stp.TabIndex = 3;
			// 
			// nv_replace_stp
			// 
			this.nv_replace_stp.BinaryValue = "000000000";
			this.nv_replace_stp.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
			this.nv_replace_stp.InputEnabled = true;
			this.nv_replace_stp.Location = new System.Drawing.Point(280, 24);
			this.nv_replace_stp.Name = "nv_replace_stp";
			this.nv_replace_stp.SignificantBits = 9;
			this.nv_replace_stp.Size = new System.Drawing.Size(169, 20);
			this.nv_replace_stp.SupportsMaskChars = false;
			this.nv_replace_stp.TabIndex = 2;
			this.nv_replace_stp.Value = "000";
			this.nv_replace_stp.ValueChanged += new System.EventHandler(this.nv_replace_stp_ValueChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(16, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(97, 17);
			this.label6.TabIndex = 1;
			this.label6.Text = "Replace END with:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(16, 24);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(95, 17);
			this.label5.TabIndex = 0;
			this.label5.Text = "Replace STP with:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nud_delay_comp_queue0
			// 
			this.nud_delay_comp_queue0.Increment = new decimal(new int[] { 16, 0, 0, 0 });
			this.nud_delay_comp_queue0.Location = new System.Drawing.Point(192, 20);
			this.nud_delay_comp_queue0.Maximum = new decimal(new int[] { 268435440, 0, 0, 0 });
			this.nud_delay_comp_queue0.Name = "nud_delay_comp_queue0";
			this.nud_delay_comp_queue0.Size = new System.Drawing.Size(96, 21);
			this.nud_delay_comp_queue0.TabIndex = 5;
			this.nud_delay_comp_queue0.ValueChanged += new System.EventHandler(this.nud_delay_comp_queue0_ValueChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(16, 24);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(162, 17);
			this.label8.TabIndex = 4;
			this.label8.Text = "Queue0 Completion Delay (ns):";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nud_delay_comp_queue1
			// 
			this.nud_delay_comp_queue1.Increment = new decimal(new int[] { 16, 0, 0, 0 });
			this.nud_delay_comp_queue1.Location = new System.Drawing.Point(192, 54);
			this.nud_delay_comp_queue1.Maximum = new decimal(new int[] { 268435440, 0, 0, 0 });
			this.nud_delay_comp_queue1.Name = "nud_delay_comp_queue1";
			this.nud_delay_comp_queue1.Size = new System.Drawing.Size(96, 21);
			this.nud_delay_comp_queue1.TabIndex = 7;
			this.nud_delay_comp_queue1.ValueChanged += new System.EventHandler(this.nud_delay_comp_queue1_ValueChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(16, 58);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(162, 17);
			this.label9.TabIndex = 6;
			this.label9.Text = "Queue1 Completion Delay (ns):";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ErrorDisplay
			// 
			this.Controls.Add(this.p_back);
			this.Controls.Add(this.p_apply);
			this.Name = "ErrorDisplay";
			this.Size = new System.Drawing.Size(752, 488);
			this.p_apply.ResumeLayout(false);
			this.p_apply_right.ResumeLayout(false);
			this.p_back.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tab_flowcontrol.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nud_resend_period)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_update_period)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.gb_hwa.ResumeLayout(false);
			this.gb_hwb.ResumeLayout(false);
			this.tab_lane_skew.ResumeLayout(false);
			this.p_tx_lane_skew.ResumeLayout(false);
			this.panel19.ResumeLayout(false);
			this.panel20.ResumeLayout(false);
			this.panel21.ResumeLayout(false);
			this.panel22.ResumeLayout(false);
			this.panel23.ResumeLayout(false);
			this.panel24.ResumeLayout(false);
			this.panel25.ResumeLayout(false);
			this.panel26.ResumeLayout(false);
			this.tab_acknak.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tab_req_cpl.ResumeLayout(false);
			this.gb_delay_completion.ResumeLayout(false);
			this.gb_offset_seqno.ResumeLayout(false);
			this.gb_replace_stp_end.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nud_delay_comp_queue0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nud_delay_comp_queue1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Callback from test

		// Reads the error settings from hardware when the test goes online.
		private void testFatherModeChangedHandler(ExerciserTest sender, ExerciserTest.TEST_MODES mode) {
			try {
				// Settings are read back only when the test goes online. In other modes only the
				// display is refreshed from the values already held.
				if (mode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE) {

					TestFather.ProgressF.nextStep("Reading Error Settings From Hardware");
					error_data.ReadFromHardware(TestFather.Exerciser, TestFather.PortHandle);
					// Reading from the device also resets the Cancel baseline to what the device
					// holds.
					error_data.copyTo(ref error_data_copy);
					updateDisplay();
				} else {
					updateDisplay();
				}
			} catch (Exception) { }
		}

		/// <summary>
		/// A function which is called by the ExerciserTest class to serve friend information.
		/// </summary>
		public object[] getFriendInformation(object[] request) {
			try {
				// request[0] must be a SUPPORTED_FRIEND_INFORMATION. An empty, null or wrongly
				// typed request is caught and the method returns null.
				if ((SUPPORTED_FRIEND_INFORMATION)request[0] == SUPPORTED_FRIEND_INFORMATION.GETNAKERRORENABLE) {
					// Returns the value held in error_data, which may differ from the device until
					// Apply is pressed.
					return new object[1] { error_data.enable_nak_error };
				}
			} catch (Exception) { }
			return null;
		}


		/// <summary>
		/// Called when the page is unregistered from the gui.
		/// </summary>
		public void unregisterCallbacksFromExerciser() {}

		/// <summary>
		/// The page reaches the exerciser through TestFather and subscribes no exerciser events.
		/// </summary>
		public AgtPCIEExerciser Exerciser {
			set { }
		}

		#endregion

		#region GUI-Event Handler
		private void b_apply_Click(object sender, System.EventArgs e) {
			// The credit combo boxes are editable text; their values are checked here, just before
			// writing to the device.
			ComboBox container = readCompleteCreditsFromGUI();
			if (container != null) {
				MessageBox.Show("Please input a positive numeric value.", "Error...");
				tabControl1.SelectedTab = this.tab_flowcontrol;
				container.Focus();
				container.SelectAll();
				return;
			}
			// WriteToHardware reports its own errors and does not throw. So the copy and the
			// cleared changed state follow even when the device write failed.
			error_data.WriteToHardware(TestFather.Exerciser, TestFather.PortHandle);
			// error_data_copy keeps the last applied or read state. Cancel restores from it.
			error_data.copyTo(ref error_data_copy);
			ChangedStatus = false;
			updateDisplay();
		}

		/// <summary>
		/// Aborts the changes made through the gui and restores the hardware-settings which were active.
		/// </summary>
		private void b_discard_Click(object sender, System.EventArgs e) {
			// Copies back over the edited values. Nothing is written to the hardware.
			error_data_copy.copyTo(ref error_data);
			ChangedStatus = false;
			updateDisplay();
		}

		/// <summary>
		/// Every lane skew combo box has changed its value.
		/// </summary>
		private void cb_tx_ls_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (updating)
				return;
			// The handler is shared by all eight boxes. The sender decides which lane is updated.
			for (int i = 0; i < tx_lane_skew.Length; ++i) {
				if (sender == tx_lane_skew[i]) {
					error_data.tx_lane_skew[i] = tx_lane_skew[i].SelectedIndex;
				}
			}
			ChangedStatus = true;
		}

		/// <summary>
		/// A combo box for credits has been changed
		/// </summary>
		private void cb_credits_TextChanged(object sender, System.EventArgs e) {
			if (updating)
				return;
			readCompleteCreditsFromGUI();
			ChangedStatus = true;
		}

		/// <summary>
		/// Resend Period NumericUpDown Value Changed.
		/// </summary>
		private void nud_resend_period_ValueChanged(object sender, System.EventArgs e) {
			if (updating)
				return;
			// The control's minimum of 8 and step of 8 keep the value a multiple of the 8 ns
			// hardware unit.
			error_data.fc_resend_period = decimal.ToInt32(nud_resend_period.Value);
			ChangedStatus = true;
			updateDisplay();
		}

		/// <summary>
		/// Update Period NumericUpDown Value Changed.
		/// </summary>
		private void nud_update_period_ValueChanged(object sender, System.EventArgs e) {
			if (updating)
				return;
			error_data.fc_update_period = decimal.ToInt32(nud_update_period.Value);
			ChangedStatus = true;
			updateDisplay();
		}

		/// <summary>
		/// Reads all the Flowcontrol Values from the GUI.
		/// </summary>
		/// <returns>Combobox handle with illegal content or null if all values are correct.</returns>
		private ComboBox readCompleteCreditsFromGUI() {
			// container always names the combo box being parsed. If int.Parse throws, the catch
			// leaves container pointing at that box and the caller focuses it. Fields parsed
			// before the failure have already been changed in error_data.
			ComboBox container = cb_hwa_cd;
			try {

				// Only the text before the first space is parsed, so "0 (unlimited)" reads as 0
				// and a plain "64" is read whole.
				error_data.fc_hwa_cd = int.Parse(cb_hwa_cd.Text.Substring(0, cb_hwa_cd.Text.IndexOf(" ") == -1 ? cb_hwa_cd.Text.Length : cb_hwa_cd.Text.IndexOf(" ")));
				container = cb_hwa_ch;
				error_data.fc_hwa_ch = int.Parse(cb_hwa_ch.Text.Substring(0, cb_hwa_ch.Text.IndexOf(" ") == -1 ? cb_hwa_ch.Text.Length : cb_hwa_ch.Text.IndexOf(" ")));
				container = cb_hwa_pd;
				error_data.fc_hwa_pd = int.Parse(cb_hwa_pd.Text.Substring(0, cb_hwa_pd.Text.IndexOf(" ") == -1 ? cb_hwa_pd.Text.Length : cb_hwa_pd.Text.IndexOf(" ")));
				container = cb_hwa_ph;
				error_data.fc_hwa_ph = int.Parse(cb_hwa_ph.Text.Substring(0, cb_hwa_ph.Text.IndexOf(" ") == -1 ? cb_hwa_ph.Text.Length : cb_hwa_ph.Text.IndexOf(" ")));
				container = cb_hwa_npd;
				error_data.fc_hwa_npd = int.Parse(cb_hwa_npd.Text.Substring(0, cb_hwa_npd.Text.IndexOf(" ") == -1 ? cb_hwa_npd.Text.Length : cb_hwa_npd.Text.IndexOf(" ")));
				container = cb_hwa_nph;
				error_data.fc_hwa_nph = int.Parse(cb_hwa_nph.Text.Substring(0, cb_hwa_nph.Text.IndexOf(" ") == -1 ? cb_hwa_nph.Text.Length : cb_hwa_nph.Text.IndexOf(" ")));
				container = cb_hwb_cd;
				error_data.fc_hwb_cd = int.Parse(cb_hwb_cd.Text.Substring(0, cb_hwb_cd.Text.IndexOf(" ") == -1 ? cb_hwb_cd.Text.Length : cb_hwb_cd.Text.IndexOf(" ")));
				container = cb_hwb_ch;
				error_data.fc_hwb_ch = int.Parse(cb_hwb_ch.Text.Substring(0, cb_hwb_ch.Text.IndexOf(" ") == -1 ? cb_hwb_ch.Text.Length : cb_hwb_ch.Text.IndexOf(" ")));
				container = cb_hwb_pd;
				error_data.fc_hwb_pd = int.Parse(cb_hwb_pd.Text.Substring(0, cb_hwb_pd.Text.IndexOf(" ") == -1 ? cb_hwb_pd.Text.Length : cb_hwb_pd.Text.IndexOf(" ")));
				container = cb_hwb_ph;
				error_data.fc_hwb_ph = int.Parse(cb_hwb_ph.Text.Substring(0, cb_hwb_ph.Text.IndexOf(" ") == -1 ? cb_hwb_ph.Text.Length : cb_hwb_ph.Text.IndexOf(" ")));
				container = cb_hwb_npd;
				error_data.fc_hwb_npd = int.Parse(cb_hwb_npd.Text.Substring(0, cb_hwb_npd.Text.IndexOf(" ") == -1 ? cb_hwb_npd.Text.Length : cb_hwb_npd.Text.IndexOf(" ")));
				container = cb_hwb_nph;
				error_data.fc_hwb_nph = int.Parse(cb_hwb_nph.Text.Substring(0, cb_hwb_nph.Text.IndexOf(" ") == -1 ? cb_hwb_nph.Text.Length : cb_hwb_nph.Text.IndexOf(" ")));
				// Reaching this line means all twelve boxes parsed. Returning null tells the
				// caller the input is complete.
				container = null;
			} catch (Exception) { }
			return container;
		}

		/// <summary>
		/// NakErrortimes changed .
		/// </summary>
		private void ncb_nack_err_times_ValueChanged(object sender, EventArgs e) {
			if (updating)
				return;
			// The field is limited to 4 significant bits, so the value fits into int without
			// changing sign.
			error_data.times_to_trigger_nak = (int)ncb_nack_err_times.UInt32Value;
			ChangedStatus = true;
			updateDisplay();
		}

		private void ncb_nak_err_sequencenumber_ValueChanged(object sender, EventArgs e) {
			if (updating)
				return;
			error_data.sequencenumber_to_trigger_nak = (int)ncb_nak_err_sequencenumber.UInt32Value;
			ChangedStatus = true;
			updateDisplay();
		}
		#endregion


		/// <summary>
		/// Update visualization.
		/// </summary>
		private void updateDisplay() {
			if (TestFather.Exerciser != null) {
				b_start_nak_error.Enabled = true;
				b_stop_nak_error.Enabled = true;
			} else {
				b_start_nak_error.Enabled = false;
				b_stop_nak_error.Enabled = false;
			}

			// The button enabling above runs even during a nested call. Everything below changes
			// controls whose change handlers call updateDisplay again; the updating flag stops
			// that recursion and keeps the handlers from writing display values back into
			// error_data.
			if (updating) return;
			updating = true;
			int counter;
			for (counter = 0; counter < tx_lane_skew.Length; ++counter) {
				// The modulo keeps a skew read from hardware or XML inside the 8 entries of the
				// combo box. For example, a stored 9 shows as index 1. The value in error_data is
				// left as it is.
				tx_lane_skew[counter].SelectedIndex = (error_data.tx_lane_skew[counter]) % tx_lane_skew[counter].Items.Count;
			}

			// 0 means unlimited and maps to the "0 (unlimited)" entry at index 0. Other values are
			// written as text, so a number that is not in the list is still shown.
			if (error_data.fc_hwa_ph == 0) {
				cb_hwa_ph.SelectedIndex = 0;
			} else {
				cb_hwa_ph.Text = error_data.fc_hwa_ph.ToString();
			}
			if (error_data.fc_hwa_pd == 0) {
				cb_hwa_pd.SelectedIndex = 0;
			} else {
				cb_hwa_pd.Text = error_data.fc_hwa_pd.ToString();
			}
			if (error_data.fc_hwa_nph == 0) {
				cb_hwa_nph.SelectedIndex = 0;
			} else {
				cb_hwa_nph.Text = error_data.fc_hwa_nph.ToString();
			}
			if (error_data.fc_hwa_npd == 0) {
				cb_hwa_npd.SelectedIndex = 0;
			} else {
				cb_hwa_npd.Text = error_data.fc_hwa_npd.ToString();
			}
			if (error_data.fc_hwa_ch == 0) {
				cb_hwa_ch.SelectedIndex = 0;
			} else {
				cb_hwa_ch.Text = error_data.fc_hwa_ch.ToString();
			}
			if (error_data.fc_hwa_cd == 0) {
				cb_hwa_cd.SelectedIndex = 0;
			} else {
				cb_hwa_cd.Text = error_data.fc_hwa_cd.ToString();
			}

			if (error_data.fc_hwb_ph == 0) {
				cb_hwb_ph.SelectedIndex = 0;
			} else {
				cb_hwb_ph.Text = error_data.fc_hwb_ph.ToString();
			}
			if (error_data.fc_hwb_pd == 0) {
				cb_hwb_pd.SelectedIndex = 0;
			} else {
				cb_hwb_pd.Text = error_data.fc_hwb_pd.ToString();
			}
			if (error_data.fc_hwb_nph == 0) {
				cb_hwb_nph.SelectedIndex = 0;
			} else {
				cb_hwb_nph.Text = error_data.fc_hwb_nph.ToString();
			}
			if (error_data.fc_hwb_npd == 0) {
				cb_hwb_npd.SelectedIndex = 0;
			} else {
				cb_hwb_npd.Text = error_data.fc_hwb_npd.ToString();
			}
			if (error_data.fc_hwb_ch == 0) {
				cb_hwb_ch.SelectedIndex = 0;
			} else {
				cb_hwb_ch.Text = error_data.fc_hwb_ch.ToString();
			}
			if (error_data.fc_hwb_cd == 0) {
				cb_hwb_cd.SelectedIndex = 0;
			} else {
				cb_hwb_cd.Text = error_data.fc_hwb_cd.ToString();
			}

			// A period or delay outside a control's range is shown at the nearest limit, as
			// setting it would throw and leave the updating flag set. The value in error_data is
			// left as it is.
			nud_resend_period.Value = Math.Max(nud_resend_period.Minimum, Math.Min(nud_resend_period.Maximum, (decimal)error_data.fc_resend_period));
			nud_update_period.Value = Math.Max(nud_update_period.Minimum, Math.Min(nud_update_period.Maximum, (decimal)error_data.fc_update_period));

			ncb_nak_err_sequencenumber.UInt32Value = (uint)error_data.sequencenumber_to_trigger_nak;
			ncb_nack_err_times.UInt32Value = (uint)error_data.times_to_trigger_nak;
			cb_enable_nak_error.Checked = error_data.enable_nak_error;

			//Replace-Symbols
			bool replaceStpSet = false;
			bool replaceEndSet = false;
			// Finds the first non-zero table entry equal to the stored replace value. A match
			// selects that symbol and locks the numeric field. The flags make sure only the first
			// match is used.
			for (counter = 0; counter < cb_replace_value_table.Length; ++counter) {
				int val = cb_replace_value_table[counter];
				if (val != 0) {
					if(val == error_data.replace_stp && !replaceStpSet) {
						replaceStpSet = true;
						cb_replace_stp.SelectedIndex = counter;
						nv_replace_stp.UInt32Value = (uint)val;
						nv_replace_stp.InputEnabled = false;
					}
					if(val == error_data.replace_end && !replaceEndSet) {
						replaceEndSet = true;
						cb_replace_end.SelectedIndex = counter;
						nv_replace_end.UInt32Value =(uint)val;
						nv_replace_end.InputEnabled = false;
					}
				}
			}

			// No table entry matched, so the value is shown as a free number under OTHER_ITEM and
			// the numeric field is made editable again.
			if(!replaceStpSet) {
				cb_replace_stp.SelectedItem = OTHER_ITEM;
				nv_replace_stp.UInt32Value = (uint)error_data.replace_stp;
				nv_replace_stp.InputEnabled = true;
			}

			if(!replaceEndSet) {
				cb_replace_end.SelectedItem = OTHER_ITEM;
				nv_replace_end.UInt32Value = (uint)error_data.replace_end;
				nv_replace_end.InputEnabled = true;
			}

			// offset_seqno is shown as a 12-bit decimal field.
			nv_offset_seqno.UInt32Value = (uint)error_data.offset_seqno;

			nud_delay_comp_queue0.Value = Math.Max(nud_delay_comp_queue0.Minimum, Math.Min(nud_delay_comp_queue0.Maximum, (decimal)error_data.delay_comp_queue0));
			nud_delay_comp_queue1.Value = Math.Max(nud_delay_comp_queue1.Minimum, Math.Min(nud_delay_comp_queue1.Maximum, (decimal)error_data.delay_comp_queue1));

			updating = false;
		}

		#region error-data class
		/// <summary>
		/// An instance of ErrorData keeps values of the Error Form.
		/// </summary>
		private class ErrorData {
			private const int ERR_LINK_DEACTIVATED = -2147220975;
			private const int ERR_CLOCK_NOT_VALID = -2147220982;

			/// <summary>
			/// Array of Lane-Skew settings.
			/// </summary>
			public int[] tx_lane_skew = new int[8] { 0, 0, 0, 0, 0, 0, 0, 0 };
			public int fc_hwa_ph = 64, fc_hwa_pd = 64, fc_hwa_nph = 64, fc_hwa_npd = 64, fc_hwa_ch = 64, fc_hwa_cd = 64,
				fc_hwb_ph = 64, fc_hwb_pd = 64, fc_hwb_nph = 64, fc_hwb_npd = 64, fc_hwb_ch = 64, fc_hwb_cd = 64;
			public int fc_resend_period = 256, fc_update_period = 5000;

			//Rx-Errors
			public int replace_stp = 507;
			public int replace_end = 509;
			public int offset_seqno = 0;
			public int delay_comp_queue0 = 0;
			public int delay_comp_queue1 = 0;

			//Nak-Error
			public int sequencenumber_to_trigger_nak = 0;
			public int times_to_trigger_nak = 0;
			public bool enable_nak_error = false;

			public void copyTo(ref ErrorData cpto) {
				for (int i = 0; i < tx_lane_skew.Length; ++i) {
					cpto.tx_lane_skew[i] = tx_lane_skew[i];
				}
				cpto.fc_hwa_ph = fc_hwa_ph;
				cpto.fc_hwa_pd = fc_hwa_pd;
				cpto.fc_hwa_nph = fc_hwa_nph;
				cpto.fc_hwa_npd = fc_hwa_npd;
				cpto.fc_hwa_ch = fc_hwa_ch;
				cpto.fc_hwa_cd = fc_hwa_cd;

				cpto.fc_hwb_ph = fc_hwb_ph;
				cpto.fc_hwb_pd = fc_hwb_pd;
				cpto.fc_hwb_nph = fc_hwb_nph;
				cpto.fc_hwb_npd = fc_hwb_npd;
				cpto.fc_hwb_ch = fc_hwb_ch;
				cpto.fc_hwb_cd = fc_hwb_cd;
				cpto.fc_resend_period = fc_resend_period;
				cpto.fc_update_period = fc_update_period;

				//Nak-Error
				cpto.sequencenumber_to_trigger_nak = sequencenumber_to_trigger_nak;
				cpto.times_to_trigger_nak = times_to_trigger_nak;
				cpto.enable_nak_error = enable_nak_error;

				cpto.replace_stp = replace_stp;
				cpto.replace_end = replace_end;
				cpto.offset_seqno = offset_seqno;
				cpto.delay_comp_queue0 = delay_comp_queue0;
				cpto.delay_comp_queue1 = delay_comp_queue1;
			}

			/// <summary>
			/// Writes the error parameters to the hardware.
			/// </summary>
			public void WriteToHardware(AgtPCIEExerciser exerciser, int porthandle) {
				if (exerciser == null)
					return;
				try {
					//Lane Skew
					for (int counter = 0; counter < tx_lane_skew.Length; ++counter) {
						// The write order is lane skew, credits, periods, NAK, then Rx errors. A
						// failure stops the remaining writes, so earlier settings may already be
						// on the device.
						exerciser.LaneSkewWrite(porthandle, counter, tx_lane_skew[counter]);
					}
					//Flow Control - Channel A
					exerciser.HWChannelWrite(porthandle, EPCIEHwChannel.EPCIE_CHA, EPCIEHwChannelProp.CD_PD, fc_hwa_pd);
					exerciser.HWChannelWrite(porthandle, EPCIEHwChannel.EPCIE_CHA, EPCIEHwChannelProp.CD_PH, fc_hwa_ph);
					exerciser.HWChannelWrite(porthandle, EPCIEHwChannel.EPCIE_CHA, EPCIEHwChannelProp.CD_NPD, fc_hwa_npd);
					exerciser.HWChannelWrite(porthandle, EPCIEHwChannel.EPCIE_CHA, EPCIEHwChannelProp.CD_NPH, fc_hwa_nph);
					exerciser.HWChannelWrite(porthandle, EPCIEHwChannel.EPCIE_CHA, EPCIEHwChannelProp.CD_CD, fc_hwa_cd);
					exerciser.HWChannelWrite(porthandle, EPCIEHwChannel.EPCIE_CHA, EPCIEHwChannelProp.CD_CH, fc_hwa_ch);
					//Flow Control - Channel B
					exerciser.HWChannelWrite(porthandle, EPCIEHwChannel.EPCIE_CHB, EPCIEHwChannelProp.CD_PD, fc_hwb_pd);
					exerciser.HWChannelWrite(porthandle, EPCIEHwChannel.EPCIE_CHB, EPCIEHwChannelProp.CD_PH, fc_hwb_ph);
					exerciser.HWChannelWrite(porthandle, EPCIEHwChannel.EPCIE_CHB, EPCIEHwChannelProp.CD_NPD, fc_hwb_npd);
					exerciser.HWChannelWrite(porthandle, EPCIEHwChannel.EPCIE_CHB, EPCIEHwChannelProp.CD_NPH, fc_hwb_nph);
					exerciser.HWChannelWrite(porthandle, EPCIEHwChannel.EPCIE_CHB, EPCIEHwChannelProp.CD_CD, fc_hwb_cd);
					exerciser.HWChannelWrite(porthandle, EPCIEHwChannel.EPCIE_CHB, EPCIEHwChannelProp.CD_CH, fc_hwb_ch);

					//Resend / Update Period
					exerciser.DllPhySet(porthandle, EPCIEDllPhy.EPCIE_DLL_RESEND_PERIOD, fc_resend_period / 8);
					exerciser.DllPhySet(porthandle, EPCIEDllPhy.EPCIE_DLL_UPDATE_PERIOD, fc_update_period / 8);

					//Nak Error
					exerciser.RxErrorSet(porthandle, EPCIERxError.EPCIE_RXERR_SEQNR_T2TRIG, sequencenumber_to_trigger_nak);
					exerciser.RxErrorSet(porthandle, EPCIERxError.EPCIE_RXERR_SEQNR_N_TIMES, times_to_trigger_nak);
					//Rx-Errors
					exerciser.DllPhySet(porthandle, EPCIEDllPhy.EPCIE_DLL_REP_STP, replace_stp);
					exerciser.DllPhySet(porthandle, EPCIEDllPhy.EPCIE_DLL_REP_END, replace_end);
					exerciser.DllPhySet(porthandle, EPCIEDllPhy.EPCIE_DLL_OFFSET_SEQNO, offset_seqno);
					// Completion delays are in units of 16 ns. For example, 160 ns is written as
					// 10. This matches the increment of 16 on the up-down controls; their maximum
					// of 268435440 is 16777215 × 16.
					exerciser.DllPhySet(porthandle, EPCIEDllPhy.EPCIE_DLL_DELAY_COMP_QUEUE0, delay_comp_queue0 / 16);
					exerciser.DllPhySet(porthandle, EPCIEDllPhy.EPCIE_DLL_DELAY_COMP_QUEUE1, delay_comp_queue1 / 16);

				} catch (Exception e) {
					bool messageShown = false;
					//check for common error messages
					if (e is System.Runtime.InteropServices.COMException) {
						System.Runtime.InteropServices.COMException comex = (System.Runtime.InteropServices.COMException)e;
						// The HRESULT values are compared as signed ints because
						// COMException.ErrorCode is an int.
						if (comex.ErrorCode == ERR_LINK_DEACTIVATED) {
							MessageBox.Show(Form.ActiveForm, "Unable to write Error Settings to Hardware\nError Settings cannot be written while Exerciser is running!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							messageShown = true;
						} else if (comex.ErrorCode == ERR_CLOCK_NOT_VALID) {
							MessageBox.Show(Form.ActiveForm, "Unable to write Error Settings to Hardware\nClock is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							messageShown = true;
						}
					}
					// The generic message is shown only when neither known error code was
					// recognized.
					if (messageShown == false) {
						MessageBox.Show(Form.ActiveForm, "Unable to write Error Settings to Hardware!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}

			/// <summary>
			/// Reads Error parameters from hardware and stores these values.
			/// </summary>
			public void ReadFromHardware(AgtPCIEExerciser exerciser, int porthandle) {
				if (exerciser == null)
					return;
				try {
					//Lane Skew
					for (int counter = 0; counter < tx_lane_skew.Length; ++counter) {
						tx_lane_skew[counter] = exerciser.LaneSkewRead(porthandle, counter);
					}
					//Read Flow Control - Channel A
					fc_hwa_pd = exerciser.HWChannelRead(porthandle, EPCIEHwChannel.EPCIE_CHA, EPCIEHwChannelProp.CD_PD);
					fc_hwa_ph = exerciser.HWChannelRead(porthandle, EPCIEHwChannel.EPCIE_CHA, EPCIEHwChannelProp.CD_PH);
					fc_hwa_npd = exerciser.HWChannelRead(porthandle, EPCIEHwChannel.EPCIE_CHA, EPCIEHwChannelProp.CD_NPD);
					fc_hwa_nph = exerciser.HWChannelRead(porthandle, EPCIEHwChannel.EPCIE_CHA, EPCIEHwChannelProp.CD_NPH);
					fc_hwa_cd = exerciser.HWChannelRead(porthandle, EPCIEHwChannel.EPCIE_CHA, EPCIEHwChannelProp.CD_CD);
					fc_hwa_ch = exerciser.HWChannelRead(porthandle, EPCIEHwChannel.EPCIE_CHA, EPCIEHwChannelProp.CD_CH);

					//Read Flow Control - Channel B
					fc_hwb_pd = exerciser.HWChannelRead(porthandle, EPCIEHwChannel.EPCIE_CHB, EPCIEHwChannelProp.CD_PD);
					fc_hwb_ph = exerciser.HWChannelRead(porthandle, EPCIEHwChannel.EPCIE_CHB, EPCIEHwChannelProp.CD_PH);
					fc_hwb_npd = exerciser.HWChannelRead(porthandle, EPCIEHwChannel.EPCIE_CHB, EPCIEHwChannelProp.CD_NPD);
					fc_hwb_nph = exerciser.HWChannelRead(porthandle, EPCIEHwChannel.EPCIE_CHB, EPCIEHwChannelProp.CD_NPH);
					fc_hwb_cd = exerciser.HWChannelRead(porthandle, EPCIEHwChannel.EPCIE_CHB, EPCIEHwChannelProp.CD_CD);
					fc_hwb_ch = exerciser.HWChannelRead(porthandle, EPCIEHwChannel.EPCIE_CHB, EPCIEHwChannelProp.CD_CH);

					//Resend / Update Period
					fc_resend_period = exerciser.DllPhyGet(porthandle, EPCIEDllPhy.EPCIE_DLL_RESEND_PERIOD) * 8;
					fc_update_period = exerciser.DllPhyGet(porthandle, EPCIEDllPhy.EPCIE_DLL_UPDATE_PERIOD) * 8;

					//Nak Error
					sequencenumber_to_trigger_nak = exerciser.RxErrorGet(porthandle, EPCIERxError.EPCIE_RXERR_SEQNR_T2TRIG);
					times_to_trigger_nak = exerciser.RxErrorGet(porthandle, EPCIERxError.EPCIE_RXERR_SEQNR_N_TIMES);
					//Rx-Errors
					replace_stp = exerciser.DllPhyGet(porthandle, EPCIEDllPhy.EPCIE_DLL_REP_STP);
					replace_end = exerciser.DllPhyGet(porthandle, EPCIEDllPhy.EPCIE_DLL_REP_END);
					offset_seqno = exerciser.DllPhyGet(porthandle, EPCIEDllPhy.EPCIE_DLL_OFFSET_SEQNO);
					delay_comp_queue0 = exerciser.DllPhyGet(porthandle, EPCIEDllPhy.EPCIE_DLL_DELAY_COMP_QUEUE0) * 16;
					delay_comp_queue1 = exerciser.DllPhyGet(porthandle, EPCIEDllPhy.EPCIE_DLL_DELAY_COMP_QUEUE1) * 16;
				} catch (Exception) {
					// On failure, the fields read before the error keep their new values and the
					// rest keep their old ones.
					MessageBox.Show("Unable to read Error Settings from Hardware!");
				}
			}

			/// <summary>
			/// Serializes the data to an XML-string.
			/// </summary>
			public string WriteToXML() {
				// This writes only the inner elements. getContentAsXML wraps them in ErrorSetup,
				// which ReadFromXML uses as its end marker.
				StringBuilder xml = new StringBuilder(10000);

				xml.Append("<tx_lane_skews>\n");
				for (int counter = 0; counter < tx_lane_skew.Length; ++counter) {
					xml.Append("<lane>" + tx_lane_skew[counter] + "</lane>\n");
				}
				xml.Append("</tx_lane_skews>\n");

				xml.Append("<flowcontrol_hwa_pd>" + fc_hwa_pd + "</flowcontrol_hwa_pd>\n");
				xml.Append("<flowcontrol_hwa_ph>" + fc_hwa_ph + "</flowcontrol_hwa_ph>\n");
				xml.Append("<flowcontrol_hwa_npd>" + fc_hwa_npd + "</flowcontrol_hwa_npd>\n");
				xml.Append("<flowcontrol_hwa_nph>" + fc_hwa_nph + "</flowcontrol_hwa_nph>\n");
				xml.Append("<flowcontrol_hwa_cd>" + fc_hwa_cd + "</flowcontrol_hwa_cd>\n");
				xml.Append("<flowcontrol_hwa_ch>" + fc_hwa_ch + "</flowcontrol_hwa_ch>\n");

				xml.Append("<flowcontrol_hwb_pd>" + fc_hwb_pd + "</flowcontrol_hwb_pd>\n");
				xml.Append("<flowcontrol_hwb_ph>" + fc_hwb_ph + "</flowcontrol_hwb_ph>\n");
				xml.Append("<flowcontrol_hwb_npd>" + fc_hwb_npd + "</flowcontrol_hwb_npd>\n");
				xml.Append("<flowcontrol_hwb_nph>" + fc_hwb_nph + "</flowcontrol_hwb_nph>\n");
				xml.Append("<flowcontrol_hwb_cd>" + fc_hwb_cd + "</flowcontrol_hwb_cd>\n");
				xml.Append("<flowcontrol_hwb_ch>" + fc_hwb_ch + "</flowcontrol_hwb_ch>\n");
				xml.Append("<fc_resend_period>" + fc_resend_period + "</fc_resend_period>\n");
				xml.Append("<fc_update_period>" + fc_update_period + "</fc_update_period>\n");

				xml.Append("<nak_err_seq_number>" + sequencenumber_to_trigger_nak + "</nak_err_seq_number>\n");
				xml.Append("<nak_err_times>" + times_to_trigger_nak + "</nak_err_times>\n");
				xml.Append("<nak_err_enable>" + (enable_nak_error ? "1" : "0") + "</nak_err_enable>\n");

				xml.Append("<replace_stp>" + replace_stp + "</replace_stp>\n");
				xml.Append("<replace_end>" + replace_end + "</replace_end>\n");
				xml.Append("<offset_seqno>" + offset_seqno + "</offset_seqno>\n");
				xml.Append("<delay_comp_queue0>" + delay_comp_queue0 + "</delay_comp_queue0>\n");
				xml.Append("<delay_comp_queue1>" + delay_comp_queue1 + "</delay_comp_queue1>\n");

				return xml.ToString();
			}

			/// <summary>
			/// Receives the Error-Data-Settings from an external XML-Reader.
			/// </summary>
			/// <param name="reader">A ValidatingReader-object which should read Error-Information.</param>
			/// <param name="itemstoload">Only use this address keys for this class.</param>
			public void ReadFromXML(XmlValidatingReader reader, SaveControl.SAVEITEMS[] itemstoload) {
				int counter = 0;
				// Reads until the closing ErrorSetup element, so the reader is left just after
				// this page's section. Elements are only taken when ERROR_SETUP is in itemstoload;
				// otherwise they are skipped over without being used.
				while (reader.Read()) {
					switch (reader.NodeType) {
						case XmlNodeType.Element:
							if (SaveControl.checkForItemInList(itemstoload, SaveControl.SAVEITEMS.ERROR_SETUP)) {
								switch (reader.Name) {
									case "tx_lane_skews":
										counter = 0;
										// Inner loop over the lane elements. It ends at the first
										// non-element node named tx_lane_skews, which is the end
										// tag.
										while (reader.Read()) {
											if (reader.NodeType == XmlNodeType.Element) {
												switch (reader.Name) {
													case "lane":
														// Lanes past the eighth are ignored. A file with
														// fewer lanes leaves the remaining skews unchanged.
														if (counter < tx_lane_skew.Length) {
															// A non-integer value makes int.Parse throw out of
															// the whole load.
															int counter_int = int.Parse(reader.ReadElementString());
															tx_lane_skew[counter++] = counter_int;
														}
														break;
													default:
														break;
												}
											} else if (reader.Name == "tx_lane_skews") { //ending element
												break;
											}

										}
										break;
									case "flowcontrol_hwa_pd":
										fc_hwa_pd = int.Parse(reader.ReadElementString());
										break;
									case "flowcontrol_hwa_ph":
										fc_hwa_ph = int.Parse(reader.ReadElementString());
										break;
									case "flowcontrol_hwa_npd":
										fc_hwa_npd = int.Parse(reader.ReadElementString());
										break;
									case "flowcontrol_hwa_nph":
										fc_hwa_nph = int.Parse(reader.ReadElementString());
										break;
									case "flowcontrol_hwa_cd":
										fc_hwa_cd = int.Parse(reader.ReadElementString());
										break;
									case "flowcontrol_hwa_ch":
										fc_hwa_ch = int.Parse(reader.ReadElementString());
										break;

									case "flowcontrol_hwb_pd":
										fc_hwb_pd = int.Parse(reader.ReadElementString());
										break;
									case "flowcontrol_hwb_ph":
										fc_hwb_ph = int.Parse(reader.ReadElementString());
										break;
									case "flowcontrol_hwb_npd":
										fc_hwb_npd = int.Parse(reader.ReadElementString());
										break;
									case "flowcontrol_hwb_nph":
										fc_hwb_nph = int.Parse(reader.ReadElementString());
										break;
									case "flowcontrol_hwb_cd":
										fc_hwb_cd = int.Parse(reader.ReadElementString());
										break;
									case "flowcontrol_hwb_ch":
										fc_hwb_ch = int.Parse(reader.ReadElementString());
										break;
									case "fc_resend_period":
										fc_resend_period = int.Parse(reader.ReadElementString());
										break;
									case "fc_update_period":
										fc_update_period = int.Parse(reader.ReadElementString());
										break;

									case "nak_err_seq_number":
										sequencenumber_to_trigger_nak = int.Parse(reader.ReadElementString());
										break;
									case "nak_err_times":
										times_to_trigger_nak = int.Parse(reader.ReadElementString());
										break;
									case "nak_err_enable":
										// Only the text "1" enables the NAK error, matching what
										// WriteToXML writes.
										enable_nak_error = (int.Parse(reader.ReadElementString()) == 1);
										break;

									case "replace_stp":
										replace_stp = int.Parse(reader.ReadElementString());
										break;

									case "replace_end":
										replace_end = int.Parse(reader.ReadElementString());
										break;

									case "offset_seqno":
										offset_seqno = int.Parse(reader.ReadElementString());
										break;
									case "delay_comp_queue0":
										delay_comp_queue0 = int.Parse(reader.ReadElementString());
										break;
									case "delay_comp_queue1":
										delay_comp_queue1 = int.Parse(reader.ReadElementString());
										break;
								}
							}
							break;
						case XmlNodeType.EndElement:
							if (reader.Name == "ErrorSetup") {
								return;
							}
							break;
					}

				}

			}
		}
		#endregion

		#region copy and paste support
		/// <summary>
		/// not supported
		/// </summary>
		public void CopyToClipBoard() {
		}

		/// <summary>
		/// not supported
		/// </summary>
		/// <param name="content">
		/// Clipboard content
		/// </param>
		public void PasteFromClipBoard(string content) {
		}

		/// <summary>
		/// not supported
		/// </summary>
		public Boolean SupportsCopy {
			get { return false; }
		}

		/// <summary>
		/// not supported
		/// </summary>
		public bool SupportsPaste {
			get { return false; }
		}
		#endregion

		#region Handle ACK/NAK Error
		private void b_start_nak_error_Click(object sender, EventArgs e) {
			if (TestFather.Exerciser != null) {
				// Stopping first means a start request also restarts a run that is already going.
				TestFather.Exerciser.RxErrorStop(TestFather.PortHandle);
				TestFather.Exerciser.RxErrorStart(TestFather.PortHandle);
			}
		}

		private void b_stop_nak_error_Click(object sender, EventArgs e) {
			if (TestFather.Exerciser != null) {
				TestFather.Exerciser.RxErrorStop(TestFather.PortHandle);
			}
		}
		private void cb_enable_nak_error_CheckedChanged(object sender, EventArgs e) {
			if (this.updating) return;
			error_data.enable_nak_error = cb_enable_nak_error.Checked;
			ChangedStatus = true;
			updateDisplay();
		}
		#endregion

		#region Help
		// Click on Help-Button.
		private void b_help_Click(object sender, System.EventArgs e) {
			Help.ShowHelp(this, helpProvider1.HelpNamespace, helpProvider1.GetHelpNavigator(this), helpProvider1.GetHelpKeyword(this));
		}
		#endregion

		#region TX-Errors

		/// <summary>
		/// A Combobox (Replace STP or END) has changed its value.
		/// </summary>
		private void cb_replace_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (updating)
				return;

			if (sender is ComboBox) {
				ComboBox cb = (ComboBox)sender;
				if(cb == cb_replace_stp) {
					// The selected index maps straight into cb_replace_value_table. Selecting
					// OTHER_ITEM stores 0; updateDisplay then shows that under OTHER_ITEM and
					// unlocks the numeric field.
					error_data.replace_stp = cb_replace_value_table[cb.SelectedIndex];
				} else {
					error_data.replace_end = cb_replace_value_table[cb.SelectedIndex];
				}
				ChangedStatus = true;
				updateDisplay();
			}
		}

		private void nv_replace_stp_ValueChanged(object sender, EventArgs e) {
			if (updating)
				return;
			error_data.replace_stp = (int)nv_replace_stp.UInt32Value;
			ChangedStatus = true;
			updateDisplay();
		}

		private void nv_replace_end_ValueChanged(object sender, EventArgs e) {
			if (updating)
				return;
			error_data.replace_end = (int)nv_replace_end.UInt32Value;
			ChangedStatus = true;
			updateDisplay();
		}

		private void nv_offset_seqno_ValueChanged(object sender, EventArgs e) {
			if (updating)
				return;
			error_data.offset_seqno = (int)nv_offset_seqno.UInt32Value;
			ChangedStatus = true;
			updateDisplay();
		}

		private void nud_delay_comp_queue0_ValueChanged(object sender, EventArgs e) {
			if (updating)
				return;
			error_data.delay_comp_queue0 = (int)nud_delay_comp_queue0.Value;
			ChangedStatus = true;
			updateDisplay();
		}

		private void nud_delay_comp_queue1_ValueChanged(object sender, EventArgs e) {
			if (updating)
				return;
			error_data.delay_comp_queue1 = (int)nud_delay_comp_queue1.Value;
			ChangedStatus = true;
			updateDisplay();
		}

		#endregion

		#region Applying
		/// <summary>
		/// helper variable if and when you should apply changes
		/// </summary>
		private bool ChangedStatus {
			get { return _changed; }
			// The Apply button is enabled exactly while there are unapplied changes.
			set {
				_changed = value;
				if (_changed) {
					b_apply.Enabled = true;
				} else {
					b_apply.Enabled = false;
				}
			}
		}

		public bool applyChangesNeeded() {
			return ChangedStatus;
		}

		/// <summary>
		/// Returns false only when the dialog is cancelled, so the caller can stay on this page.
		/// Yes applies and No discards, and both return true.
		/// </summary>
		public bool applyChanges() {
			if (ChangedStatus) {
				switch (UniDialogs.showApplyDialog()) {
					case DialogResult.Yes:
						this.b_apply_Click(null, null);
						return true;
					case DialogResult.No:
						this.b_discard_Click(null, null);
						return true;
					default:
						return false;
				}
			} else {
				return true;
			}
		}

		public void InvalidateContent() {
			this.updateDisplay();
		}


		public bool acceptUserLevelChange(FeatureTable.FEATURE_MODES newusermode) {
			return true;
		}

		/// <summary>
		/// Load/save required?
		/// </summary>
		public void updateSaveControl(ref SaveControl savecontrol) {
			// The page takes part in load/save under ERROR_SETUP.
			savecontrol.AddSaveItem(SaveControl.SAVEITEMS.ERROR_SETUP, false);
		}

		/// <summary>
		/// Returns the content of this in a XML-Format.
		/// </summary>
		public string getContentAsXML(SaveControl.SAVEITEMS[] itemstoload) {
			// An empty string means this page contributes nothing to the saved file.
			if (!SaveControl.checkForItemInList(itemstoload, SaveControl.SAVEITEMS.ERROR_SETUP))
				return "";

			StringBuilder xml = new StringBuilder(100000);
			xml.Append("<ErrorSetup>\n");
			xml.Append(error_data.WriteToXML());
			xml.Append("</ErrorSetup>");
			return xml.ToString();
		}

		/// <summary>
		/// Sets the content of this from a XML-Format.
		/// </summary>
		public void setContentFromXML(XmlValidatingReader reader, SaveControl.SAVEITEMS[] itemstoload) {
			// Loaded values are shown and applied to the device at once. ChangedStatus is set first
			// so the apply flow runs as after a user edit.
			error_data.ReadFromXML(reader, itemstoload);
			updateDisplay();
			ChangedStatus = true;
			b_apply_Click(this, new EventArgs());

		}
		#endregion

	}
}
