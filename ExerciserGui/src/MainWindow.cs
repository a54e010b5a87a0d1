/*
 * Runs the main window of a Windows Forms tool that edits and drives PCI Express exerciser setups,
 * each held as an ExerciserTest in openTests and selected through currentTest. initSession either
 * connects to a session on a controller host, which sets the Exerciser property, or falls back to
 * offline mode with no exerciser at all. createDefaultTests then opens one setup per unused
 * session port, or one offline setup. Nearly every change, whether a property setter, an event
 * from the outlook bar or a setup, or a menu handler, ends in updateDisplay, which rebuilds the
 * navigation buttons, the menus, the toolbars and the status bar from that shared state. The
 * static CreateCOMObjects.HOST and SESSIONHANDLE must be written before any COM factory call, and
 * window, docking and user-level settings persist in the current user's registry key.
 */
namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Agilent.BRARENIA.SPT.Widgets;
	using AgtSession;
	using AgtPCIE;
	using System.Threading;
	using System.Text;
	using Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets;
	using Crownwood.DotNetMagic.Controls;
	using Crownwood.DotNetMagic.Common;
	using Crownwood.DotNetMagic.Docking;
	using Crownwood.DotNetMagic.Menus;
	using Crownwood.DotNetMagic.Controls.Command;
	using AGTRESOURCEMANAGERLib;
	using Agilent.BRARENIA.SPT.Serial_Protocol_Suite;

	/// <summary>
	/// PCIExpress Exerciser GUI
	/// Since it is DotNetMagic conformant, no special look and feel code is needed here.
	/// First  the GUI app is created from the Registry "Server" and "Session" entry.
	/// If this connect fails, the Session Chooser Dialog is shown.
	/// If the session is online the Exerciser COM Object is retrieved and the DecoratorPageControl is created
	/// When an Exerciser is created a new DecoratorPageControl Entry is added to the DecoratorPageControl
	/// It uses the imagelist "imagelist_ob" as image list
	/// The Port Selector is started as a dialog    
	/// </summary>
    public partial class MainWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Placeholder for any version that could not be read; checkFrameWorkVersion compares
		/// against it by string value to detect an unreachable controller, so the text must not
		/// change in one place only.
		/// </summary>
		public const string UNKNOWN_STRING = "Unknown";
		/// <summary>
		/// Static so that the static Application_ThreadException can hand them to the exception
		/// dialog; checkFrameWorkVersion fills them when it reaches a controller.
		/// </summary>
		public static string DetectedFrameworkVersion_Controller = UNKNOWN_STRING;
		public static string DetectedFrameworkVersion_Client = UNKNOWN_STRING;
		
		/// <summary>
		/// displayTest resets both to Unknown and then rereads them each time a setup is shown, so
		/// they describe the setup most recently displayed.
		/// </summary>
		public static string DetectedFPGA0Version = UNKNOWN_STRING;
		public static string DetectedFPGA1Version = UNKNOWN_STRING;
		
		/// <summary>
		/// Thrown by initSession when the session chooser is dismissed without OK; Main catches it
		/// around Application.Run so the program ends without a window, createTest rethrows it past
		/// its general handler, and closeApplication swallows it and reports failure.
		/// </summary>
		[Serializable]
		public class UserCanceledException : Exception
		{
			public UserCanceledException()
				:base("user canceled the creation of the Testsession while selecting session or offline mode")
			{
			}
		}

		//**************************************************************************************************
		//** Frindly Definitions
		//**************************************************************************************************
		private delegate bool CreateTestDelegate(TEST_CREATE_TYPES type, int handle);
		/// <summary>
		/// The two signatures match createTest(TEST_CREATE_TYPES, int) and closeTest(int, bool), so
		/// ps_PortAdded and ps_PortRemoved can queue those methods onto the UI thread through
		/// BeginInvoke.
		/// </summary>
		private delegate bool CloseTestDelegate(int testidx, bool removePort);

		/// <summary>
		/// Chooses the branch in createTest: offline builds a setup with no exerciser, specific
		/// port uses the given handle, next free port asks getNextUnusedPortHandle, and user
		/// selected port only opens the port chooser without building a setup.
		/// </summary>
		private enum TEST_CREATE_TYPES
		{
			CREATE_OFFLINE_TEST = 0,
			CREATE_ONLINE_TEST_SPECIFIC_PORT = 1,
			CREATE_ONLINE_TEST_NEXT_FREE_PORT = 2,
			CREATE_ONLINE_TEST_USER_SELECTED_PORT = 3,
		}

		/// <summary>
		/// Names the top-level menu a setup's extra menu item belongs under; updateMenu maps each
		/// value to mc_file, mc_file_import, mc_file_export, mc_edit, mc_view, mc_action or mc_help
		/// when it adds or removes that item.
		/// </summary>
		public enum MENU_ITEMS
		{
			MENU_FILE = 0,
			MENU_FILE_IMPORT,
			MENU_FILE_EXPORT,
			MENU_EDIT,
			MENU_VIEW,
			MENU_ACTION,
			MENU_HELP,
		};

		/// <summary>
		/// Read-only triple handed over by ExerciserTest.GetAllMenuItems: the item, the menu it
		/// goes under, and its position, where -1 or a position past the end appends it.
		/// </summary>
		public class MenuItemTransporter
		{
			MENU_ITEMS loc;
			MenuCommand m;
			int idx;
			//------------------------------------------------------------------------------
			public MENU_ITEMS Location
			{
				get { return loc; }
			}
			//------------------------------------------------------------------------------
			public MenuCommand	MItem
			{
				get { return m; }
			}
			//------------------------------------------------------------------------------
			public int	Index
			{
				get { return idx; }
			}
			//------------------------------------------------------------------------------
			public MenuItemTransporter(MenuCommand m, MENU_ITEMS loc, int idx)
			{
				this.m = m;
				this.loc = loc;
				this.idx = idx;
			}
		}

		//**************************************************************************************************
		//** Constants
		//**************************************************************************************************
		private const string THIS_TITLE = "Agilent E2960A Protocol Exerciser for PCI Express";		
		/// <summary>
		/// Minimum version for both the controller and the local system; versionNumber turns both
		/// sides into numbers, and a lower version only produces a warning box, never a refusal.
		/// </summary>
		private const string RequiredFrameworkVersion = "2.0.3.1";
		//**************************************************************************************************
		//** internal variables
		//**************************************************************************************************
		private PaintEventHandler FirstTimePaintCreateNewTestHandler = null;
		private AgtPortSelector portSelector = null;
		//**************************************************************************************************
		//** private variables from graphical Interface
		//**************************************************************************************************
		//-------------------------------------------------
		// Components
		//-------------------------------------------------
		private System.ComponentModel.IContainer components;
		private ImageList imagelist_menu;
		private ImageList imagelist_ob;
		private DockingManager dockingManager;
		private Content hardwarestatusContent;
		private Content outlookbarContent;

		//-------------------------------------------------
		// shared variables
		//-------------------------------------------------
		private int newtestcount;
		/// <summary>
		/// Index into openTests, or -1 when no setup is open; after a removal it can briefly point
		/// past the end, so every reader checks it against openTests.Count.
		/// </summary>
		private int  _currentTest = -1;
		/// <summary>
		/// Holds the open ExerciserTest objects; updateOutlookBox builds the Exercisers buttons in
		/// this same order, and the click and context-menu handlers turn a button's position back
		/// into an index here.
		/// </summary>
		private ArrayList openTests = new ArrayList();
		private MenuCommand[] orig_menus;
		/// <summary>
		/// Menu items inserted for the setup shown last, kept so the next updateMenu can take
		/// exactly those out again before inserting the items of the now current setup.
		/// </summary>
		private MenuItemTransporter[] last_test_menus;
		/// <summary>
		/// Toolbar commands of the current setup's page, present only while the Settings category
		/// is selected; updateMenu removes them on every call and re-adds them when still wanted.
		/// </summary>
		private CommandBase[] last_testpage_toolbars;
		/// <summary>
		/// Toolbar commands belonging to the current setup as a whole, swapped out by updateMenu
		/// whenever it runs with a setup selected.
		/// </summary>
		private CommandBase[] last_test_toolbars;
		private AnalyzerControlConfig analyzercontrolconfig;
		/// <summary>
		/// Set when a setup button in the Exercisers category is clicked and cleared on every other
		/// click, so ob_testbar_DoubleClick only reacts to a double click on a setup.
		/// </summary>
		private OutlookBar.OutlookBarButton lastbuttonclick;
		/// <summary>
		/// The setup button under the open context menu; the Save, Save As and Close popup handlers
		/// look up its position to find the setup.
		/// </summary>
		private OutlookBar.OutlookBarButton lastbuttonrightclick;
		//**************************************************************************************************
		//** private variables from functionality
		//**************************************************************************************************
		private AgtPCIEExerciser _exerciser = null;
		/// <summary>
		/// Session number on the controller, 0 when offline; paired with host for the COM
		/// factories, the port chooser and the session information box.
		/// </summary>
		private int sessionHandle;
		private string host;
		private string sessiontype;
		AGTRESOURCEMANAGERLib.AgtSessionManager sessionManager;
		HardwareStatusWindow hardwarestatuswindow;

		//-------------------------------------------------
		// Controls
		//-------------------------------------------------
		private ToolControl main_toolControl;
		private ButtonCommand tb_file_new;
		private ButtonCommand tb_file_open;
		private ButtonCommand tb_file_save;
		private ButtonCommand tb_view_navigation;
		private Panel panel_toolbars;
		private OutlookBar.OutlookBar ob_testbar;
		private OutlookBar.OutlookBarCategory oB_C_open_projects;
		private OutlookBar.OutlookBarCategory ob_C_test_settings;
		private OutlookBar.OutlookBarButton ob_b_exerc_setup;
		private OutlookBar.OutlookBarButton ob_b_dec_setup;
		private OutlookBar.OutlookBarButton ob_b_config_space;
		private OutlookBar.OutlookBarButton ob_b_tc_vc;
		private OutlookBar.OutlookBarButton ob_b_completion;
		private OutlookBar.OutlookBarButton ob_b_memory;
		private ToolTip toolTip1;
		private OutlookBar.OutlookBarButton ob_b_block_memory;
		private OutlookBar.OutlookBarButton ob_b_send_immediate;
		private OutlookBar.OutlookBarButton ob_b_error;
		private OutlookBar.OutlookBarButton ob_b_protocol_checker;
		private MenuCommand mc_file;
		private MenuCommand mc_edit;
		private MenuCommand mc_view;
		private MenuCommand mc_action;
		private MenuCommand mc_help;
		private MenuCommand mc_file_new_test;
		private MenuCommand mc_file_open_test;
		private MenuCommand mc_file_sep2;
		private MenuCommand mc_file_save_as;
		private MenuCommand mc_file_save;
		private MenuCommand mc_file_sep3;
		private MenuCommand mc_file_close;
		private MenuCommand mc_file_sep4;
		private MenuCommand mc_file_sessionmode;
		private MenuCommand mc_file_userlevel;
		private MenuCommand mc_file_sep5;
		private MenuCommand mc_file_exit;
		private MenuCommand mc_view_navigation;
		private MenuCommand mc_view_hardwarestatus;
		private MenuCommand mc_view_sep1;
		private MenuCommand mc_view_preferences;
		private MenuCommand mc_action_runsession;
		private MenuCommand mc_action_stopsession;
		private MenuCommand mc_help_onlinehelp;
		private MenuCommand mc_help_sep1;
		private MenuCommand mc_help_about;
		private MenuCommand mc_file_userlevel_user;
		private MenuCommand mc_file_userlevel_expert;
		private MenuCommand mc_file_userlevel_master;
		private MenuCommand mc_file_userlevel_debug;
		private Panel p_CurrentTest;
		private MenuCommand mc_file_sessionmode_offline;
		private MenuCommand mc_file_sessionmode_online;
		private MenuControl main_menuControl;
		private HelpProvider helpProvider1;
		private StatusPanel sbp_status;
		private StatusPanel sbp_user_level;
		private StatusPanel sbp_session_mode;
		private StatusPanel sbp_test_mode;
		private MenuCommand mc_help_versioninfo;
		private MenuCommand mc_file_import;
		private MenuCommand mc_file_export;
		private MenuCommand mc_file_sep6;
		private MenuCommand mc_help_sessioninfo;
		private MenuCommand mc_help_sep2;
		private StatusBarControl statusBar_main;
		private MenuCommand mc_file_sep7;
		private MenuCommand mc_file_swpackage;

		/// <summary>
		/// Exposes the 32x32 image list used by the outlook bar so setup views can use the same
		/// icons.
		/// </summary>
		public ImageList Settings_ImageList
		{
			get { return imagelist_ob; }
		}

		public ImageList MenuImageList
		{
			get { return imagelist_menu; }
		}

		/// <summary>
		/// The setter only moves the selection when the currently selected setup accepts its
		/// pending edits through applyChanges; if it refuses, the assignment is silently ignored
		/// and callers keep the old index. When the stored index is -1 or past the end, as right
		/// after a close, the new value is taken without asking.
		/// </summary>
		private int currentTest
		{
			set
			{
				if(_currentTest == -1 || _currentTest >= openTests.Count)
					_currentTest = value;
				else if(((ExerciserTest)openTests[_currentTest]).applyChanges())
					_currentTest = value;				
			}
			get
			{
				return _currentTest;
			}
		}

		public  AnalyzerControlConfig Master_AnalyzerControl_Config
		{
			get { return analyzercontrolconfig; }
		}


		/// <summary>
		/// Assigning null takes the GUI offline for every online setup: each applies its pending
		/// edits and is unbound from its port with bindToPort(null, 0, null), while offline setups
		/// are left alone. Every assignment, null or not, ends in a full updateDisplay.
		/// </summary>
		private AgtPCIEExerciser Exerciser
		{
			get { return _exerciser; }
			set 
			{
				_exerciser = value;
				if(_exerciser == null)
				{
					for(int i=0; i<openTests.Count; i++)
					{
						if(((ExerciserTest)openTests[i]).TestMode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
						{
							((ExerciserTest)openTests[i]).applyChanges();
							((ExerciserTest)openTests[i]).bindToPort(null,0,null);
						}
					}
				}
				updateDisplay();
			}
		}   
		/// <summary>
		/// The COM factory reads the static HOST and SESSIONHANDLE, so both are written just before
		/// GetControl; offline, with host null, no control is made and null is returned.
		/// </summary>
		public AgtPCIEControl AgtControl
		{
			get
			{
				if(host!=null)
				{
					Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects.HOST			= host;
					Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects.SESSIONHANDLE	= sessionHandle;
					return Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects.GetControl();
				}
				else return null;
			}
		}   

		//*******************************************************************
		// status bar access properties
		//--------------------------------------------------------------
		/// <summary>
		/// returns and sets the text in the status bar text label
		/// </summary>
		public string StatusBarText
		{
			set {sbp_status.Text = value;}
			get {return sbp_status.Text;}
		}
		//*******************************************************************

		//*******************************************************************
		// other publicly accessable properties
		//--------------------------------------------------------------
		public HardwareStatusWindow HardwareStatWin
		{
			get { return hardwarestatuswindow;}
		}
		//--------------------------------------------------------------
		//*******************************************************************

		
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainWindow));
			this.imagelist_menu = new System.Windows.Forms.ImageList(this.components);
			this.imagelist_ob = new System.Windows.Forms.ImageList(this.components);
			this.panel_toolbars = new System.Windows.Forms.Panel();
			this.ob_testbar = new OutlookBar.OutlookBar();
			this.oB_C_open_projects = new OutlookBar.OutlookBarCategory();
			this.ob_C_test_settings = new OutlookBar.OutlookBarCategory();
			this.ob_b_exerc_setup = new OutlookBar.OutlookBarButton();
			this.ob_b_send_immediate = new OutlookBar.OutlookBarButton();
			this.ob_b_block_memory = new OutlookBar.OutlookBarButton();
			this.ob_b_dec_setup = new OutlookBar.OutlookBarButton();
			this.ob_b_config_space = new OutlookBar.OutlookBarButton();
			this.ob_b_completion = new OutlookBar.OutlookBarButton();
			this.ob_b_memory = new OutlookBar.OutlookBarButton();
			this.ob_b_tc_vc = new OutlookBar.OutlookBarButton();
			this.ob_b_error = new OutlookBar.OutlookBarButton();
			this.ob_b_protocol_checker = new OutlookBar.OutlookBarButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.main_menuControl = new Crownwood.DotNetMagic.Menus.MenuControl();
			this.mc_file = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_new_test = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_open_test = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_sep2 = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_save = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_save_as = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_sep3 = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_close = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_sep4 = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_import = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_export = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_sep5 = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_sessionmode = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_sessionmode_offline = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_sessionmode_online = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_userlevel = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_userlevel_user = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_userlevel_expert = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_userlevel_master = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_userlevel_debug = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_sep7 = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_swpackage = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_sep6 = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_file_exit = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_edit = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_view = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_view_navigation = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_view_hardwarestatus = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_view_sep1 = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_view_preferences = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_action = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_action_runsession = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_action_stopsession = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_help = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_help_onlinehelp = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_help_sep1 = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_help_sessioninfo = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_help_versioninfo = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_help_sep2 = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.mc_help_about = new Crownwood.DotNetMagic.Menus.MenuCommand();
			this.p_CurrentTest = new System.Windows.Forms.Panel();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.statusBar_main = new Crownwood.DotNetMagic.Controls.StatusBarControl();
			this.sbp_status = new Crownwood.DotNetMagic.Controls.StatusPanel();
			this.sbp_user_level = new Crownwood.DotNetMagic.Controls.StatusPanel();
			this.sbp_session_mode = new Crownwood.DotNetMagic.Controls.StatusPanel();
			this.sbp_test_mode = new Crownwood.DotNetMagic.Controls.StatusPanel();
			this.p_CurrentTest.SuspendLayout();
			this.SuspendLayout();
			// 
			// imagelist_menu
			// 
			this.imagelist_menu.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
			this.imagelist_menu.ImageSize = new System.Drawing.Size(16, 16);
			this.imagelist_menu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagelist_menu.ImageStream")));
			this.imagelist_menu.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imagelist_ob
			// 
			this.imagelist_ob.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imagelist_ob.ImageSize = new System.Drawing.Size(32, 32);
			this.imagelist_ob.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagelist_ob.ImageStream")));
			this.imagelist_ob.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// panel_toolbars
			// 
			this.panel_toolbars.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel_toolbars.Location = new System.Drawing.Point(0, 25);
			this.panel_toolbars.Name = "panel_toolbars";
			this.panel_toolbars.Size = new System.Drawing.Size(992, 26);
			this.panel_toolbars.TabIndex = 11;
			// 
			// ob_testbar
			// 
			this.ob_testbar.AllowDrop = true;
			this.ob_testbar.AnimationSpeed = 300;
			this.ob_testbar.BackColor = System.Drawing.SystemColors.Window;
			this.ob_testbar.Categories.Add(this.oB_C_open_projects);
			this.ob_testbar.Categories.Add(this.ob_C_test_settings);
			this.ob_testbar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ob_testbar.DockPadding.All = 3;
			this.ob_testbar.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ob_testbar.ImageList = this.imagelist_ob;
			this.ob_testbar.Location = new System.Drawing.Point(0, 0);
			this.ob_testbar.Name = "ob_testbar";
			this.ob_testbar.SelectedCategory = this.ob_C_test_settings;
			this.ob_testbar.Size = new System.Drawing.Size(988, 599);
			this.ob_testbar.TabIndex = 1;
			this.ob_testbar.ToolTipProvider = this.toolTip1;
			this.ob_testbar.ToolTipText = null;
			this.ob_testbar.DoubleClick += new System.EventHandler(this.ob_testbar_DoubleClick);
			this.ob_testbar.DragOverSelectContinue += new OutlookBar.OutlookBar.DragOverSelectContinueEventHandler(this.ob_testbar_DragOverSelectContinue);
			this.ob_testbar.SelectedCategoryChanging += new OutlookBar.OutlookBar.SelectedCategoryChangingEventHandler(this.ob_testbar_SelectedCategoryChanging);
			this.ob_testbar.NonLeftButtonClick += new OutlookBar.OutlookBar.NonLeftButtonClickEventHandler(this.ob_testbar_NonLeftButtonClick);
			this.ob_testbar.SelectedCategoryChanged += new OutlookBar.OutlookBar.SelectedCategoryChangedEventHandler(this.ob_testbar_SelectedCategoryChanged);
			this.ob_testbar.LeftButtonClick += new OutlookBar.OutlookBar.LeftButtonClickEventHandler(this.ob_testbar_ButtonClick);
			// 
			// oB_C_open_projects
			// 
			this.oB_C_open_projects.Text = "Exercisers";
			// 
			// ob_C_test_settings
			// 
			this.ob_C_test_settings.Buttons.Add(this.ob_b_exerc_setup);
			this.ob_C_test_settings.Buttons.Add(this.ob_b_send_immediate);
			this.ob_C_test_settings.Buttons.Add(this.ob_b_block_memory);
			this.ob_C_test_settings.Buttons.Add(this.ob_b_dec_setup);
			this.ob_C_test_settings.Buttons.Add(this.ob_b_config_space);
			this.ob_C_test_settings.Buttons.Add(this.ob_b_completion);
			this.ob_C_test_settings.Buttons.Add(this.ob_b_memory);
			this.ob_C_test_settings.Buttons.Add(this.ob_b_tc_vc);
			this.ob_C_test_settings.Buttons.Add(this.ob_b_error);
			this.ob_C_test_settings.Buttons.Add(this.ob_b_protocol_checker);
			this.ob_C_test_settings.Text = "Settings";
			// 
			// ob_b_exerc_setup
			// 
			this.ob_b_exerc_setup.ContextMenu = null;
			this.ob_b_exerc_setup.ImageIndex = 3;
			this.ob_b_exerc_setup.Tag = null;
			this.ob_b_exerc_setup.Text = "x General";
			this.ob_b_exerc_setup.ToolTipText = null;
			// 
			// ob_b_send_immediate
			// 
			this.ob_b_send_immediate.ContextMenu = null;
			this.ob_b_send_immediate.ImageIndex = 1;
			this.ob_b_send_immediate.Tag = null;
			this.ob_b_send_immediate.Text = "x Send Single Packet";
			this.ob_b_send_immediate.ToolTipText = null;
			// 
			// ob_b_block_memory
			// 
			this.ob_b_block_memory.ContextMenu = null;
			this.ob_b_block_memory.ImageIndex = 8;
			this.ob_b_block_memory.Tag = null;
			this.ob_b_block_memory.Text = "x Send Block Transfers";
			this.ob_b_block_memory.ToolTipText = null;
			// 
			// ob_b_dec_setup
			// 
			this.ob_b_dec_setup.ContextMenu = null;
			this.ob_b_dec_setup.ImageIndex = 7;
			this.ob_b_dec_setup.Tag = null;
			this.ob_b_dec_setup.Text = "x Decoder";
			this.ob_b_dec_setup.ToolTipText = null;
			// 
			// ob_b_config_space
			// 
			this.ob_b_config_space.ContextMenu = null;
			this.ob_b_config_space.ImageIndex = 6;
			this.ob_b_config_space.Tag = null;
			this.ob_b_config_space.Text = "x Config Space";
			this.ob_b_config_space.ToolTipText = null;
			// 
			// ob_b_completion
			// 
			this.ob_b_completion.ContextMenu = null;
			this.ob_b_completion.ImageIndex = 9;
			this.ob_b_completion.Tag = null;
			this.ob_b_completion.Text = "x Completion";
			this.ob_b_completion.ToolTipText = null;
			// 
			// ob_b_memory
			// 
			this.ob_b_memory.ContextMenu = null;
			this.ob_b_memory.ImageIndex = 4;
			this.ob_b_memory.Tag = null;
			this.ob_b_memory.Text = "x Data Memory";
			this.ob_b_memory.ToolTipText = null;
			// 
			// ob_b_tc_vc
			// 
			this.ob_b_tc_vc.ContextMenu = null;
			this.ob_b_tc_vc.ImageIndex = 5;
			this.ob_b_tc_vc.Tag = null;
			this.ob_b_tc_vc.Text = "x Virtual Channel";
			this.ob_b_tc_vc.ToolTipText = null;
			// 
			// ob_b_error
			// 
			this.ob_b_error.ContextMenu = null;
			this.ob_b_error.ImageIndex = 10;
			this.ob_b_error.Tag = null;
			this.ob_b_error.Text = "x Error Insertion";
			this.ob_b_error.ToolTipText = null;
			// 
			// ob_b_protocol_checker
			// 
			this.ob_b_protocol_checker.ContextMenu = null;
			this.ob_b_protocol_checker.ImageIndex = 11;
			this.ob_b_protocol_checker.Tag = null;
			this.ob_b_protocol_checker.Text = "x Protocol Checker";
			this.ob_b_protocol_checker.ToolTipText = null;
			// 
			// main_menuControl
			// 
			this.main_menuControl.AllowLayered = false;
			this.main_menuControl.AnimateStyle = Crownwood.DotNetMagic.Menus.Animation.SystemDefault;
			this.main_menuControl.AnimateTime = 100;
			this.main_menuControl.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.main_menuControl.Direction = Crownwood.DotNetMagic.Common.LayoutDirection.Horizontal;
			this.main_menuControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.main_menuControl.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
			this.main_menuControl.HighlightTextColor = System.Drawing.SystemColors.MenuText;
			this.main_menuControl.IgnoreF10 = false;
			this.main_menuControl.Location = new System.Drawing.Point(0, 0);
			this.main_menuControl.MenuCommands.AddRange(new Crownwood.DotNetMagic.Menus.MenuCommand[] {
																																									this.mc_file,
																																									this.mc_edit,
																																									this.mc_view,
																																									this.mc_action,
																																									this.mc_help});
			this.main_menuControl.Name = "main_menuControl";
			this.main_menuControl.Size = new System.Drawing.Size(992, 25);
			this.main_menuControl.Style = Crownwood.DotNetMagic.Common.VisualStyle.IDE;
			this.main_menuControl.TabIndex = 14;
			this.main_menuControl.TabStop = false;
			this.main_menuControl.Text = "m_mainmenuControl";
			// 
			// mc_file
			// 
			this.mc_file.Description = "&File";
			this.mc_file.ImageList = this.imagelist_menu;
			this.mc_file.MenuCommands.AddRange(new Crownwood.DotNetMagic.Menus.MenuCommand[] {
																																	this.mc_file_new_test,
																																	this.mc_file_open_test,
																																	this.mc_file_sep2,
																																	this.mc_file_save,
																																	this.mc_file_save_as,
																																	this.mc_file_sep3,
																																	this.mc_file_close,
																																	this.mc_file_sep4,
																																	this.mc_file_import,
																																	this.mc_file_export,
																																	this.mc_file_sep5,
																																	this.mc_file_sessionmode,
																																	this.mc_file_userlevel,
																																	this.mc_file_sep7,
																																	this.mc_file_swpackage,
																																	this.mc_file_sep6,
																																	this.mc_file_exit});
			this.mc_file.Text = "&File";
			// 
			// mc_file_new_test
			// 
			this.mc_file_new_test.Description = "New";
			this.mc_file_new_test.ImageIndex = 0;
			this.mc_file_new_test.ImageList = this.imagelist_menu;
			this.mc_file_new_test.Text = "&New";
			this.mc_file_new_test.Click += new System.EventHandler(this.mc_file_newtest_Click);
			// 
			// mc_file_open_test
			// 
			this.mc_file_open_test.Description = "Open...";
			this.mc_file_open_test.ImageIndex = 1;
			this.mc_file_open_test.ImageList = this.imagelist_menu;
			this.mc_file_open_test.Text = "&Open...";
			this.mc_file_open_test.Click += new System.EventHandler(this.mi_file_opentestport_Click);
			// 
			// mc_file_sep2
			// 
			this.mc_file_sep2.Description = "-";
			this.mc_file_sep2.Text = "-";
			// 
			// mc_file_save
			// 
			this.mc_file_save.Description = "Save";
			this.mc_file_save.ImageIndex = 2;
			this.mc_file_save.ImageList = this.imagelist_menu;
			this.mc_file_save.Text = "&Save";
			this.mc_file_save.Click += new System.EventHandler(this.mi_file_save_Click);
			// 
			// mc_file_save_as
			// 
			this.mc_file_save_as.Description = "Save As...";
			this.mc_file_save_as.Text = "Save &As...";
			this.mc_file_save_as.Click += new System.EventHandler(this.mi_file_saveas_Click);
			// 
			// mc_file_sep3
			// 
			this.mc_file_sep3.Description = "Crownwood.DotNetMagic.Menus.MenuCommand";
			this.mc_file_sep3.Text = "-";
			// 
			// mc_file_close
			// 
			this.mc_file_close.Description = "Close";
			this.mc_file_close.Text = "C&lose";
			this.mc_file_close.Click += new System.EventHandler(this.mi_file_close_Click);
			// 
			// mc_file_sep4
			// 
			this.mc_file_sep4.Description = "Crownwood.DotNetMagic.Menus.MenuCommand";
			this.mc_file_sep4.Text = "-";
			// 
			// mc_file_import
			// 
			this.mc_file_import.Description = "MenuItem";
			this.mc_file_import.ImageList = this.imagelist_menu;
			this.mc_file_import.Text = "&Import";
			// 
			// mc_file_export
			// 
			this.mc_file_export.Description = "MenuItem";
			this.mc_file_export.ImageList = this.imagelist_menu;
			this.mc_file_export.Text = "&Export";
			// 
			// mc_file_sep5
			// 
			this.mc_file_sep5.Description = "Crownwood.DotNetMagic.Menus.MenuCommand";
			this.mc_file_sep5.Text = "-";
			// 
			// mc_file_sessionmode
			// 
			this.mc_file_sessionmode.Description = "Session Mode";
			this.mc_file_sessionmode.MenuCommands.AddRange(new Crownwood.DotNetMagic.Menus.MenuCommand[] {
																																											 this.mc_file_sessionmode_offline,
																																											 this.mc_file_sessionmode_online});
			this.mc_file_sessionmode.Text = "Session &Mode";
			this.mc_file_sessionmode.Visible = false;
			// 
			// mc_file_sessionmode_offline
			// 
			this.mc_file_sessionmode_offline.Description = "Crownwood.DotNetMagic.Menus.MenuCommand";
			this.mc_file_sessionmode_offline.Text = "Go Session Offline";
			// 
			// mc_file_sessionmode_online
			// 
			this.mc_file_sessionmode_online.Description = "Crownwood.DotNetMagic.Menus.MenuCommand";
			this.mc_file_sessionmode_online.Text = "Go Session Online";
			// 
			// mc_file_userlevel
			// 
			this.mc_file_userlevel.Description = "User level";
			this.mc_file_userlevel.MenuCommands.AddRange(new Crownwood.DotNetMagic.Menus.MenuCommand[] {
																																						this.mc_file_userlevel_user,
																																						this.mc_file_userlevel_expert,
																																						this.mc_file_userlevel_master,
																																						this.mc_file_userlevel_debug});
			this.mc_file_userlevel.Text = "User &Level";
			// 
			// mc_file_userlevel_user
			// 
			this.mc_file_userlevel_user.Description = "User";
			this.mc_file_userlevel_user.Text = "User";
			this.mc_file_userlevel_user.Click += new System.EventHandler(this.mi_file_level_user_Click);
			// 
			// mc_file_userlevel_expert
			// 
			this.mc_file_userlevel_expert.Description = "Expert";
			this.mc_file_userlevel_expert.Text = "Expert";
			this.mc_file_userlevel_expert.Click += new System.EventHandler(this.mi_file_level_expert_Click);
			// 
			// mc_file_userlevel_master
			// 
			this.mc_file_userlevel_master.Description = "Master";
			this.mc_file_userlevel_master.Text = "Master";
			this.mc_file_userlevel_master.Click += new System.EventHandler(this.mi_file_level_master_Click);
			// 
			// mc_file_userlevel_debug
			// 
			this.mc_file_userlevel_debug.Description = "Debug";
			this.mc_file_userlevel_debug.Text = "Debug";
			this.mc_file_userlevel_debug.Click += new System.EventHandler(this.mi_file_level_debug_Click);
			// 
			// mc_file_sep7
			// 
			this.mc_file_sep7.Description = "Menu";
			this.mc_file_sep7.Text = "-";
			// 
			// mc_file_swpackage
			// 
			this.mc_file_swpackage.Description = "SW Packages";
			this.mc_file_swpackage.Text = "Software &Packages";
			this.mc_file_swpackage.Click += new System.EventHandler(this.mc_file_swpackage_Click);
			// 
			// mc_file_sep6
			// 
			this.mc_file_sep6.Description = "MenuItem";
			this.mc_file_sep6.Text = "-";
			// 
			// mc_file_exit
			// 
			this.mc_file_exit.Description = "Exit";
			this.mc_file_exit.Text = "E&xit";
			this.mc_file_exit.Click += new System.EventHandler(this.mi_file_exit_Click);
			// 
			// mc_edit
			// 
			this.mc_edit.Description = "Edit";
			this.mc_edit.Text = "&Edit";
			// 
			// mc_view
			// 
			this.mc_view.Description = "&View";
			this.mc_view.MenuCommands.AddRange(new Crownwood.DotNetMagic.Menus.MenuCommand[] {
																																	this.mc_view_navigation,
																																	this.mc_view_hardwarestatus,
																																	this.mc_view_sep1,
																																	this.mc_view_preferences});
			this.mc_view.Text = "&View";
			// 
			// mc_view_navigation
			// 
			this.mc_view_navigation.Description = "Navigation Window";
			this.mc_view_navigation.Text = "&Navigation Window";
			this.mc_view_navigation.Click += new System.EventHandler(this.mi_display_view_navigation_Click);
			// 
			// mc_view_hardwarestatus
			// 
			this.mc_view_hardwarestatus.Description = "Hardware Status Window";
			this.mc_view_hardwarestatus.Text = "&Hardware Status Window";
			this.mc_view_hardwarestatus.Click += new System.EventHandler(this.mc_view_hwstatus_Click);
			// 
			// mc_view_sep1
			// 
			this.mc_view_sep1.Description = "Crownwood.DotNetMagic.Menus.MenuCommand";
			this.mc_view_sep1.Text = "-";
			// 
			// mc_view_preferences
			// 
			this.mc_view_preferences.Description = "Preferences...";
			this.mc_view_preferences.Text = "&Preferences...";
			this.mc_view_preferences.Click += new System.EventHandler(this.mi_view_preferences_Click);
			// 
			// mc_action
			// 
			this.mc_action.Description = "Action";
			this.mc_action.MenuCommands.AddRange(new Crownwood.DotNetMagic.Menus.MenuCommand[] {
																																		 this.mc_action_runsession,
																																		 this.mc_action_stopsession});
			this.mc_action.Text = "&Action";
			// 
			// mc_action_runsession
			// 
			this.mc_action_runsession.Description = "Run Session";
			this.mc_action_runsession.Text = "Run Session";
			this.mc_action_runsession.Visible = false;
			// 
			// mc_action_stopsession
			// 
			this.mc_action_stopsession.Description = "Stop Session";
			this.mc_action_stopsession.Text = "Stop Session";
			this.mc_action_stopsession.Visible = false;
			// 
			// mc_help
			// 
			this.mc_help.Description = "Help";
			this.mc_help.MenuCommands.AddRange(new Crownwood.DotNetMagic.Menus.MenuCommand[] {
																																	 this.mc_help_onlinehelp,
																																	 this.mc_help_sep1,
																																	 this.mc_help_sessioninfo,
																																	 this.mc_help_versioninfo,
																																	 this.mc_help_sep2,
																																	 this.mc_help_about});
			this.mc_help.Text = "&Help";
			// 
			// mc_help_onlinehelp
			// 
			this.mc_help_onlinehelp.Description = "Online Help";
			this.mc_help_onlinehelp.Text = "Online &Help";
			this.mc_help_onlinehelp.Click += new System.EventHandler(this.mc_help_onlinehelp_Click);
			// 
			// mc_help_sep1
			// 
			this.mc_help_sep1.Description = "Crownwood.DotNetMagic.Menus.MenuCommand";
			this.mc_help_sep1.Text = "-";
			// 
			// mc_help_sessioninfo
			// 
			this.mc_help_sessioninfo.Description = "Session Setup";
			this.mc_help_sessioninfo.Text = "&Session Information";
			this.mc_help_sessioninfo.Click += new System.EventHandler(this.mc_help_sessioninfo_Click);
			// 
			// mc_help_versioninfo
			// 
			this.mc_help_versioninfo.Description = "Version Info";
			this.mc_help_versioninfo.Text = "&Version Information";
			this.mc_help_versioninfo.Click += new System.EventHandler(this.mc_help_versioninfo_Click);
			// 
			// mc_help_sep2
			// 
			this.mc_help_sep2.Description = "MenuItem";
			this.mc_help_sep2.Text = "-";
			// 
			// mc_help_about
			// 
			this.mc_help_about.Description = "About";
			this.mc_help_about.Text = "&About";
			this.mc_help_about.Click += new System.EventHandler(this.mi_help_about_Click);
			// 
			// p_CurrentTest
			// 
			this.p_CurrentTest.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.p_CurrentTest.Controls.Add(this.ob_testbar);
			this.p_CurrentTest.Dock = System.Windows.Forms.DockStyle.Fill;
			this.p_CurrentTest.Location = new System.Drawing.Point(0, 51);
			this.p_CurrentTest.Name = "p_CurrentTest";
			this.p_CurrentTest.Size = new System.Drawing.Size(992, 603);
			this.p_CurrentTest.TabIndex = 15;
			// 
			// statusBar_main
			// 
			this.statusBar_main.Location = new System.Drawing.Point(0, 654);
			this.statusBar_main.Name = "statusBar_main";
			this.statusBar_main.Size = new System.Drawing.Size(992, 19);
			this.statusBar_main.SizingGrip = false;
			this.statusBar_main.StatusPanels.AddRange(new Crownwood.DotNetMagic.Controls.StatusPanel[] {
																																																	 this.sbp_status,
																																																	 this.sbp_user_level,
																																																	 this.sbp_session_mode,
																																																	 this.sbp_test_mode});
			this.statusBar_main.Style = Crownwood.DotNetMagic.Common.VisualStyle.IDE;
			this.statusBar_main.TabIndex = 16;
			// 
			// sbp_status
			// 
			this.sbp_status.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.sbp_status.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.sbp_status.AutoSizing = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.sbp_status.Location = new System.Drawing.Point(2, 2);
			this.sbp_status.Name = "sbp_status";
			this.sbp_status.RequestedWidth = 370;
			this.sbp_status.Size = new System.Drawing.Size(538, 13);
			this.sbp_status.TabIndex = 0;
			this.sbp_status.Text = "ready";
			// 
			// sbp_user_level
			// 
			this.sbp_user_level.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.sbp_user_level.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.sbp_user_level.Location = new System.Drawing.Point(2, 2);
			this.sbp_user_level.Name = "sbp_user_level";
			this.sbp_user_level.Size = new System.Drawing.Size(100, 13);
			this.sbp_user_level.TabIndex = 0;
			this.sbp_session_mode.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.sbp_session_mode.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.sbp_session_mode.Location = new System.Drawing.Point(2, 2);
			this.sbp_session_mode.Name = "sbp_session_mode";
			this.sbp_session_mode.RequestedWidth = 180;
			this.sbp_session_mode.Size = new System.Drawing.Size(180, 13);
			this.sbp_session_mode.TabIndex = 0;
			// 
			// sbp_test_mode
			// 
			this.sbp_test_mode.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.sbp_test_mode.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.sbp_test_mode.Location = new System.Drawing.Point(2, 2);
			this.sbp_test_mode.Name = "sbp_test_mode";
			this.sbp_test_mode.RequestedWidth = 150;
			this.sbp_test_mode.Size = new System.Drawing.Size(150, 13);
			this.sbp_test_mode.TabIndex = 0;
			// 
			// MainWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(992, 673);
			this.Controls.Add(this.p_CurrentTest);
			this.Controls.Add(this.panel_toolbars);
			this.Controls.Add(this.main_menuControl);
			this.Controls.Add(this.statusBar_main);
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainWindow";
			this.helpProvider1.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PCI Express Exerciser";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainWindow_Closing);
			this.p_CurrentTest.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region MainWindow extended Constructor
		/// <summary>
		/// Replaces the designer's placeholder captions on the Settings buttons with each page
		/// class's PAGE_NAME, creates the hardware status window, and registers both panes with
		/// dockingManager, which must already exist when this runs.
		/// </summary>
		private void initownGUI()
		{
			ob_b_block_memory.Text = RequestSetupDisplay.PAGE_NAME_BLOCK;
			ob_b_completion.Text = CompletionSetupDisplay.PAGE_NAME;
			ob_b_config_space.Text = ConfigSpaceDisplay.PAGE_NAME;
			ob_b_dec_setup.Text = DecoderDisplay.PAGE_NAME;
			ob_b_error.Text = ErrorDisplay.PAGE_NAME;
			ob_b_exerc_setup.Text = GeneralDisplay.PAGE_NAME;
			ob_b_memory.Text = MemoryDisplay.PAGE_NAME;
			ob_b_send_immediate.Text = RequestSetupDisplay.PAGE_NAME_SEND_IMMEDIATE;
			ob_b_tc_vc.Text = MappingDisplay.PAGE_NAME;
			ob_b_protocol_checker.Text = ProtocolCheckerDisplay.PAGE_NAME;
			


			// Docked to fill so it takes the whole docking pane created for it just below.
			hardwarestatuswindow = new HardwareStatusWindow();
			hardwarestatuswindow.Dock = DockStyle.Fill;
			
			//------------------------------------------------------
			// initialize docking manager
			//------------------------------------------------------
			outlookbarContent = new Content(this.dockingManager, ob_testbar, "Navigation");

			hardwarestatusContent = new Content(this.dockingManager, hardwarestatuswindow, "Hardware Status");

			dockingManager.Contents.Add(outlookbarContent);
			dockingManager.Contents.Add(hardwarestatusContent);

			// Both events go to one handler that keeps the View menu check marks equal to each
			// pane's actual visibility.
			dockingManager.ContentHidden += new DockingManager.ContentHandler(this.dockingManager_VisibleChanged);
			dockingManager.ContentShown += new DockingManager.ContentHandler(this.dockingManager_VisibleChanged);
		
			// The outlook bar starts docked left and the hardware status pane docked right; the
			// hide and show calls below leave only the navigation pane visible until a saved
			// layout says otherwise.
			dockingManager.AddContentWithState(outlookbarContent, State.DockLeft);
			dockingManager.AddContentWithState(hardwarestatusContent, State.DockRight);

			dockingManager.HideContent(hardwarestatusContent);
			dockingManager.ShowContent(outlookbarContent);

			// Master and Debug cannot be picked from the menu; Master can still return from a
			// saved UserLevel of "1", while Debug is never written or read back by the settings
			// code.
			mc_file_userlevel_master.Visible = false;
			mc_file_userlevel_debug.Visible = false;
		}
        #endregion
        #region Main
        /// <summary>
        /// Startup order: COM and the apartment are set up first, the thread-exception handler is
        /// installed before any form exists, a splash image is shown and given two seconds, and
        /// then the main window runs the message loop.
        /// </summary>
        [STAThread]
		static void Main(string[] args) 
		{
			// COM is initialised before any COM object is created. [STAThread] and the apartment
			// setting keep this thread STA for COM and Windows Forms; a thread that is already STA
			// is left alone (setting it again throws on some runtimes).
			Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects.InitializeCOM();
			if(Thread.CurrentThread.GetApartmentState() != System.Threading.ApartmentState.STA)
				Thread.CurrentThread.ApartmentState = System.Threading.ApartmentState.STA;

			SplashScreen frm = null;
			// Exceptions thrown on the UI thread from here on reach Application_ThreadException
			// instead of ending the program straight away.
			Application.ThreadException	+= new ThreadExceptionEventHandler(Application_ThreadException);
			frm = new SplashScreen();
			System.Reflection.Assembly Asm = System.Reflection.Assembly.GetAssembly(typeof (MainWindow));
			// The name must match the embedded resource exactly; a missing resource gives a null
			// stream and the Bitmap constructor throws before any window appears.
			System.IO.Stream imageStream = Asm.GetManifestResourceStream("Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.images.Splash_Screen_Exerciser.bmp");
			System.Drawing.Bitmap bit = new System.Drawing.Bitmap(imageStream);
			frm.SetImage(bit);
			frm.Show();
			// Lets the splash paint once before Thread.Sleep blocks the thread for two seconds.
			Application.DoEvents();
			Thread.Sleep(2000);
			try
			{
				// The splash form is passed to the main window; a cancel in the session chooser
				// surfaces here as UserCanceledException and simply ends Main.
				Application.Run(new MainWindow(args,frm));
			}
			catch(UserCanceledException)
			{
			}
		}

        #endregion
		/// <summary>
		/// Reads every value under the user's registry key into a hashtable, creating the key if it
		/// is missing, then restores size, maximised state, docking layout, preferences and user
		/// level. A present Width implies Height and Maximized, as saveApplicationSettings writes
		/// them.
		/// </summary>
		private void loadApplicationSettings()
		{
			Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(HelperFunctions.RegKeyName,true);
			if(k == null)
				k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(HelperFunctions.RegKeyName);
			Hashtable appvalues = new Hashtable();
			string[] valuenames = k.GetValueNames();
			foreach(string v in valuenames)
			{
				appvalues[v] = k.GetValue(v);
			}
			if(appvalues.ContainsKey("Width"))
			{
				// Clamps the saved size to the working area of the current screen; a saved width
				// of 1600 on a 1280-pixel working area becomes 1280.
				this.Width = Math.Min((int)appvalues["Width"],Screen.GetWorkingArea(this).Width);
				this.Height = Math.Min((int)appvalues["Height"],Screen.GetWorkingArea(this).Height);
				// The form scales itself once, before its Load event; the restored size is set again there.
				Size restored = this.Size;
				this.Load += delegate { this.Size = restored; };
				// Maximized was stored as the text of a bool ("True" or "False"), so it is parsed
				// rather than cast.
				if(bool.Parse(appvalues["Maximized"].ToString()))
					this.WindowState = FormWindowState.Maximized;
				else
				{
					// Pulls the window back inside the working area: with Left 500 and Width 1000
					// on a 1280-wide area, Left becomes 280. The same is done vertically.
					if(this.Left+this.Width>Screen.GetWorkingArea(this).Width)
						this.Left = Screen.GetWorkingArea(this).Width-this.Width;
					if(this.Top+this.Height>Screen.GetWorkingArea(this).Height)
						this.Top = Screen.GetWorkingArea(this).Height-this.Height;
				}
			}
			// The layout is stored as a binary value; a value of another type makes the cast fail
			// and leaves configdata null, so the default layout from initownGUI stays in place.
			byte[] configdata = null;;
			if(appvalues.ContainsKey("DockingStatus"))
			{
				try
				{
					configdata = (byte[]) appvalues["DockingStatus"];
				}
				catch(Exception) 
				{}
			}
			if(configdata != null)
			{
				try
				{
					// A layout that cannot be applied is ignored for the same reason, keeping the
					// default docking.
					dockingManager.LoadConfigFromArray(configdata);
				}
				catch(Exception) {}
			}
			// Whatever the saved layout says, the navigation pane is forced visible, and the
			// hardware status check mark is synced to the pane's real state.
			dockingManager.ShowContent(outlookbarContent);
			mc_view_hardwarestatus.Checked = hardwarestatusContent.Visible;


			// The shared analyzer control configuration loads its own settings separately from the
			// values read above.
			analyzercontrolconfig.loadSettings();

			// "2" gives Expert, "1" gives Master, and "0" or any other text gives User; this must
			// stay the inverse of the switch in saveApplicationSettings.
			if(appvalues.ContainsKey("UserLevel"))
			{
				switch((string)appvalues["UserLevel"])
				{
					case "2":
	                    FeatureTable.FeatureMode = FeatureTable.FEATURE_MODES.EXPERT;
						break;
					case "1":
						FeatureTable.FeatureMode = FeatureTable.FEATURE_MODES.MASTER;
						break;
					case "0":
					default:
					    FeatureTable.FeatureMode = FeatureTable.FEATURE_MODES.USER;
						break;
				}
			}
		}
		

		/// <summary>
		/// Opens the same key that loadApplicationSettings and connectToSession create when
		/// missing, and writes window state, docking layout, user level and the analyzer
		/// preferences.
		/// </summary>
		private void saveApplicationSettings()
		{
			Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(HelperFunctions.RegKeyName,true);
			// Size is written only while not maximised, so a maximised window keeps the last
			// normal size for the next start.
			if(this.WindowState != FormWindowState.Maximized)
			{
				k.SetValue("Width",this.Width);
				k.SetValue("Height",this.Height);
			}
			// Written as the bool's text so that bool.Parse in loadApplicationSettings can read it
			// back.
			k.SetValue("Maximized",(this.WindowState == FormWindowState.Maximized).ToString());
			k.SetValue("DockingStatus",dockingManager.SaveConfigToArray());
			// Debug has no case of its own and falls through to "0", so it comes back as User on
			// the next start.
			switch(FeatureTable.FeatureMode)
			{
				case FeatureTable.FEATURE_MODES.EXPERT:
					k.SetValue("UserLevel","2");
					break;
				case FeatureTable.FEATURE_MODES.MASTER:
					k.SetValue("UserLevel","1");
					break;
				case FeatureTable.FEATURE_MODES.USER:
				default:
					k.SetValue("UserLevel","0");
					break;
			}

			analyzercontrolconfig.saveSettings();
		}
		/// <summary>
		/// Assigns through the Exerciser property first, which unbinds online setups and refreshes
		/// the display, then clears the session data that the offline state must not keep.
		/// </summary>
		private void initOfflineMode()
		{
			Exerciser		= null;
			sessionHandle	= 0;
			sessionManager	= null;
			host 			= null;
			sessiontype		= null;
		}
		public string getGUIVersion()
		{
			return HelperFunctions.VersionGet();
		}
		public string getGUIReleaseDate()
		{
			return HelperFunctions.ReleaseDateGet();
		}
		/// <summary>
		/// This method retrieves the firmware version from the attached router
		/// </summary>
		/// <returns>firmware version as a string</returns> 
		public string getControllerPCFrameworkVersion()
		{
			// Offline there is no host to ask, so the placeholder is returned without any COM
			// call.
			if(host!=null)
				return getControllerPCFrameworkVersion(host);
			else
				return UNKNOWN_STRING;
		}
		/// <summary>
		/// Sets the static HOST, which stays changed for later factory calls, then asks that host's
		/// manager for its version; any exception yields UNKNOWN_STRING, which
		/// checkFrameWorkVersion treats as an unreachable controller.
		/// </summary>
		public string getControllerPCFrameworkVersion(string host)
		{
			try
			{
				Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects.HOST = host;
				AGTRESOURCEMANAGERLib.AgtHostManager hostmanager = Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects.GetHostManager();
				string ver;
				hostmanager.GetVersion(out ver);
				return ver;
			}
			catch(Exception)
			{
				return UNKNOWN_STRING;
			}
		}
		/// <summary>
		/// Reads the locally installed version from the machine-wide registry; a missing key leaves
		/// k null, the resulting exception is caught, and the placeholder is returned, which
		/// versionNumber turns into ulong.MaxValue so no warning follows.
		/// </summary>
		public string getClientPCFrameworkVersion()
		{
			try
			{
				Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Agilent\\RouterTester");
				return k.GetValue("Version").ToString();
			}
			catch(Exception)
			{
				return UNKNOWN_STRING;
			}
		}
		/// <summary>
		/// A version "a.b.c.d" as one number, 16 bits a part; a version that cannot be read as four
		/// numbers gives ulong.MaxValue, so it gives no warning.
		/// </summary>
		private static ulong versionNumber(string version)
		{
			try
			{
				string[] parts = version.Split('.');
				return ulong.Parse(parts[0]) << 48 | ulong.Parse(parts[1]) << 32 | ulong.Parse(parts[2]) << 16 | ulong.Parse(parts[3]);
			}
			catch(Exception)
			{
				return ulong.MaxValue;
			}
		}
		/// <summary>
		/// Returns false only when the controller version cannot be read; versions below
		/// RequiredFrameworkVersion only raise warning boxes and still return true. On success it
		/// records both detected versions for the exception dialog.
		/// </summary>
		private bool checkFrameWorkVersion(string host)
		{
			string frameWorkVersionController = getControllerPCFrameworkVersion(host);
			if(frameWorkVersionController == UNKNOWN_STRING) return false;
			else
			{
				DetectedFrameworkVersion_Controller = frameWorkVersionController;
			}
			ulong basecontrollerversion  		= versionNumber(frameWorkVersionController);
			string frameWorkVersionClient 		= getClientPCFrameworkVersion();
			DetectedFrameworkVersion_Client = frameWorkVersionClient;
			ulong baseclientversion 			= versionNumber(frameWorkVersionClient);
			ulong baserequiredversion	 		= versionNumber(RequiredFrameworkVersion);

			
			if(basecontrollerversion < baserequiredversion)
			{
				MessageBox.Show(this,"The software version on the Controller PC is "+ frameWorkVersionController +". Please upgrade to "+ RequiredFrameworkVersion +" or higher.","Wrong version", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			if(baseclientversion < baserequiredversion)
			{
				MessageBox.Show(this,"The software version on your local system is "+ frameWorkVersionClient +". Please upgrade to "+ RequiredFrameworkVersion +" or higher.","Wrong version", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return true;

		}
		/// <summary>
		/// Remembers the host as Server in the registry before connecting, so even a failed attempt
		/// prefills the chooser next time. It registers this GUI with the session under its type
		/// and labels it, then fetches the exerciser. COM errors propagate to initSession.
		/// </summary>
		private void connectToSession(string host, int sessionnumber)
		{
			Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(HelperFunctions.RegKeyName,true);
			if(k==null)
				k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(HelperFunctions.RegKeyName);
			k.SetValue("Server",host);

			AGTRESOURCEMANAGERLib.AgtSessionManager		sessionmanager;
			Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects.HOST				= host;
			sessionmanager					= Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects.GetSessionManager();
			string type						= sessionmanager.GetSessionType(sessionnumber);
			sessionmanager.ConnectGui(sessionnumber,type);
			sessionmanager.SetSessionLabel(sessionnumber,type+" GUI");
			Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects.HOST				= host;
			// The exerciser factory reads host and session number from these statics, so both must
			// be set right before GetExerciser.
			Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects.SESSIONHANDLE		= sessionnumber;
			AgtPCIEExerciser exerciser		= Agilent.BRARENIA.SPT.PCIExpress.Communication.CreateCOMObjects.GetExerciser();
			// The fields are filled before Exerciser is assigned, because that setter's
			// updateDisplay shows the session as online and needs host and session data in place.
			this.host						= host;
			sessionHandle					= sessionnumber;
			this.sessionManager				= sessionmanager;
			this.sessiontype				= type;

			
			Exerciser						= exerciser;

		}

		/// <summary>
		/// With a host argument, "/offline" in any letter case goes offline; any other host gets a
		/// version check, whose result is ignored here, and a connect. COM or access errors there
		/// show a message and go offline without the chooser. With no host the chooser dialog
		/// decides, and a cancel throws UserCanceledException to the caller.
		/// </summary>
		private void initSession(string l_host, int l_sessionNumber) 
		{
			try
			{
				if(l_host != null)
				{
					if(l_host.ToLower() == "/offline")
					{
						initOfflineMode();
						return;
					}
					checkFrameWorkVersion(l_host);
					
					connectToSession(l_host,l_sessionNumber);
					return;
				}
			}
			catch(System.Runtime.InteropServices.COMException)
			{
				MessageBox.Show("Exception in COM-communication\nPlease ensure that server is set correctly and session-ID is ID of compatible session.","error");
				initOfflineMode();
				return;
			}
			catch(UnauthorizedAccessException eacc)
			{
				MessageBox.Show("Sorry - Access denied\n"+eacc.ToString(),"error");
				initOfflineMode();
				return;
			}

			try
			{
				Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(HelperFunctions.RegKeyName,true);
				if(k==null)
					k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(HelperFunctions.RegKeyName);
				string hostname = k.GetValue("Server","").ToString();
				string type = k.GetValue("SessionType","").ToString();


				//--------------------------
				// show chooser dialog		
				//--------------------------
				ConnectionChooser cc = new ConnectionChooser(ConnectionChooser.SESSION_REQUESTOR.PCIEExerciser, HelperFunctions.HelpNamespaceGet(),hostname);
				// The stored marker is spelled with a zero, exactly as written below, and both
				// spellings must stay identical for the offline choice to be preselected.
				if(type=="0ffline")
					cc.OnlineType = ConnectionChooser.OnlineTypes.Offline;


				if(cc.ShowDialog()== DialogResult.OK)
				{
					switch(cc.OnlineType)
					{
						case ConnectionChooser.OnlineTypes.Existing:
						case ConnectionChooser.OnlineTypes.New:
							try
							{
								// Online is remembered before connecting; the version check below
								// turns it back to offline when the controller cannot be reached.
								k.SetValue("SessionType","Online");
								if(!checkFrameWorkVersion(cc.ServerName))
								{
									k.SetValue("SessionType","0ffline");
									initOfflineMode();
									break;
								}
								connectToSession(cc.ServerName,cc.SessionNumber);
								break;
							}
							catch(System.Runtime.InteropServices.COMException coe)
							{
								// On a failed bind the stored SessionType stays Online, so the
								// chooser next time does not preselect offline.
								MessageBox.Show(this,"Unable to bind to session. Opening offline session.","Unable to bind to session");
								Console.WriteLine(coe);
								initOfflineMode();
								return;
							}
						case ConnectionChooser.OnlineTypes.Offline:
							// Stores the marker that preselects offline in the chooser on the next
							// start.
							k.SetValue("SessionType","0ffline");
							initOfflineMode();
							break;
					}
				}
				else throw new UserCanceledException();
			}
			catch(System.Runtime.InteropServices.COMException coe)
			{
				// Covers COM failures outside the bind itself, such as those raised while the
				// chooser is shown.
				MessageBox.Show("Exception in COM-communication\n" + coe.ToString(),"error");
				initOfflineMode();
			}
			catch(UnauthorizedAccessException eacc)
			{
				MessageBox.Show("Sorry - Access denied\n"+eacc.ToString(),"error");
				initOfflineMode();
			}
		}
		/// <summary>
		/// Unregisters this GUI from the session, and with removeSession asks whether to close the
		/// session when no other GUI remains. COM errors are ignored, and the method always ends in
		/// offline mode.
		/// </summary>
		private void goSessionOffline(bool removeSession)
		{
			if(Exerciser != null)
			{
				try
				{
					int pid = 0;
					sessionManager.DisconnectGui(sessionHandle,sessiontype);
					if(removeSession)
					{
						pid = sessionManager.GetSessionPid(sessionHandle);

						// The count is read after this GUI's own DisconnectGui, so 0 means no
						// other GUI still uses the session.
						if(sessionManager.GetNumGuiConnections(sessionHandle,sessiontype) == 0)
						{
							if(MessageBox.Show("You are the last GUI connected to the session. Do you want to remove the session?","Closing Session...",  MessageBoxButtons.YesNo) == DialogResult.Yes)
							{
								sessionManager.CloseSession(sessionHandle);
							}
						}
					}


				}
				catch(System.Runtime.InteropServices.COMException)
				{
				}
			}
			initOfflineMode();
		}
		/// <summary>
		/// Offline there is no session, so nothing is removed; the port selector factory uses
		/// whatever HOST and SESSIONHANDLE were last written, and COM errors are ignored.
		/// </summary>
		private void removePortFromSession(int porthandle)
		{
			if(Exerciser != null)
			{
				try
				{
					AgtSession.IAgtPortSelector portselector = Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects.GetPortSelector();
					portselector.RemovePort(porthandle);
				}
				catch(System.Runtime.InteropServices.COMException)
				{}
			}
		}

		/// <summary>
		/// Online, creates one setup per session port not yet used, stopping at the first creation
		/// that fails; without that break a failing port would stay unused and be returned again
		/// forever. Offline, creates one offline setup.
		/// </summary>
		private void createDefaultTests()
		{
			if(Exerciser != null)
			{
				for(int portid = getNextUnusedPortHandle(); portid != -1; portid = getNextUnusedPortHandle())
				{
					if(!createTest(TEST_CREATE_TYPES.CREATE_ONLINE_TEST_SPECIFIC_PORT,portid))
						break;
				}
				// With a session but no setup created, the port chooser is deferred to the first
				// Paint of the setup area so it opens over a visible main window (the window's own
				// Paint does not come while its children cover all of it).
				if(this.openTests.Count == 0)
				{
					FirstTimePaintCreateNewTestHandler = new PaintEventHandler(this.FirstTimePaintCreateNewTest);
					this.p_CurrentTest.Paint += FirstTimePaintCreateNewTestHandler;
				}

			}
			else
			{
				createTest(TEST_CREATE_TYPES.CREATE_OFFLINE_TEST,0);
			}		
		}
		/// <summary>
		/// Lists the session's ports and returns the first whose handle matches no online setup's
		/// PortHandle, for example ports [5, 7] with an online setup on 5 give 7. No ports, all
		/// used, or any exception give -1; offline, sessionManager is null and the exception path
		/// returns -1.
		/// </summary>
		private int getNextUnusedPortHandle()
		{			
			int porthandle = -1;
			int num = 0;
			Array a = null;
		
			try
			{
				sessionManager.ListSessionPorts(this.sessionHandle,ref num,ref a);		
				for(int i=0; i< num; i++)
				{
					// With no setups open every port is free, so the first listed handle is taken
					// directly.
					if(openTests.Count == 0)
					{
						porthandle = (int)a.GetValue(i);
						break;
					}
					bool found = false;
					for(int j = 0; j < openTests.Count; j++)
					{
						if(((ExerciserTest)openTests[j]).TestMode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
						{
							found |= ((ExerciserTest)openTests[j]).PortHandle == (int)a.GetValue(i);
						}
						if(found) break;
					}
					if(!found)
					{
						porthandle = (int)a.GetValue(i);
						break;
					}
				}
			}
			catch
			{
				porthandle = -1;
			}
			return porthandle;
		}
		private bool createTest(TEST_CREATE_TYPES porttype, int porthandle)
		{
			return createTest(porttype,porthandle,null);
		}
		/// <summary>
		/// Builds a setup in a hidden, fill-docked panel, registers it, and selects it; returns
		/// false when nothing was built. The user-selected path only opens the port chooser and so
		/// always returns false, and the next-free path does the same when no port is free while
		/// online.
		/// </summary>
		private bool createTest(TEST_CREATE_TYPES porttype, int porthandle, string filename)
		{
			this.StatusBarText = "Creating Setup...";
			Application.DoEvents();
			ExerciserTest t = null;
			switch(porttype)
			{
				case TEST_CREATE_TYPES.CREATE_OFFLINE_TEST:
					Panel p1 = new Panel();
					p1.Dock = DockStyle.Fill;
					p1.Visible = false;
					// The counter rises with every setup made, so the first is Untitled0 and the
					// next Untitled1, even after earlier ones are closed.
					t = new ExerciserTest(this,p1,"Untitled"+(this.newtestcount++),null,0,null,filename);
					t.Overview = new ExerciserTestOverview(t);
					t.Overview.SettingButtonClicked += new ExerciserTestOverview.settingButtonClickedHandler(this.settings_button_Clicked);
					break;
				case TEST_CREATE_TYPES.CREATE_ONLINE_TEST_SPECIFIC_PORT:
				case TEST_CREATE_TYPES.CREATE_ONLINE_TEST_NEXT_FREE_PORT:
				case TEST_CREATE_TYPES.CREATE_ONLINE_TEST_USER_SELECTED_PORT:
					if(porttype == TEST_CREATE_TYPES.CREATE_ONLINE_TEST_USER_SELECTED_PORT) 
					{
						if(Exerciser == null)
							break;
						this.showPortChooser();
						break;
					}
					if(porttype == TEST_CREATE_TYPES.CREATE_ONLINE_TEST_NEXT_FREE_PORT)
					{
						porthandle = getNextUnusedPortHandle();
						if(porthandle == -1)
						{
							if(Exerciser != null)
								this.showPortChooser();
							break;
						}
					}
					try
					{
						AgtSession.IAgtPortSelector ps = Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects.GetPortSelector();
						int porthwid;
						int portnum;
						// Hardware id and port number give the port name, so id 2 with port 1
						// becomes "2/1".
						ps.GetPortDetails(porthandle,out porthwid,out portnum);
						Panel p = new Panel();
						p.Dock = DockStyle.Fill;
						p.Visible = false;
						t = new ExerciserTest(this,p,"Untitled"+(this.newtestcount++),""+porthwid+"/"+portnum, porthandle,Exerciser,filename);
						t.Overview = new ExerciserTestOverview(t);
						t.Overview.SettingButtonClicked += new ExerciserTestOverview.settingButtonClickedHandler(this.settings_button_Clicked);
					}
					catch(UserCanceledException uce)
					{
						throw uce;
					}
					catch(Exception e)
					{
						// Any other failure, including a port the selector does not know, is
						// reported and makes the method return false, which stops the loop in
						// createDefaultTests.
						MessageBox.Show("Unable to create Setup for port-id:"+porthandle + " \n Exception:"+ e.ToString(),
									    "Error creating setup...",
										MessageBoxButtons.OK,
										MessageBoxIcon.Error
										);
						return false;
					}
					break;
			}
			if(t==null) return false;
			t.changedStatusChanged += new ExerciserTest.changedStatusChangedHandler(this.testChangeStatusChanged);
						
			this.openTests.Add(t);
			this.p_CurrentTest.Controls.Add(t.TestView);
			// Goes through the currentTest setter, so if the previous setup refuses its pending
			// edits the new setup is added but not selected.
			this.currentTest = openTests.Count-1;
			ob_testbar.SelectedCategory = oB_C_open_projects;


			updateDisplay();


			this.StatusBarText = "";
			// A setup now exists, so an open port chooser is closed and released; showPortChooser
			// makes a fresh one next time.
			if(pc != null && !pc.IsDisposed)
			{
				pc.Close();
				pc.Dispose();
				pc = null;
			}
			return true;
		}
		/// <summary>
		/// Always closes the first remaining setup without removing its port from the session and
		/// stops at the first refusal; returns true only when every setup was closed.
		/// </summary>
		private bool closeAllTests()
		{
			while(openTests.Count > 0)
			{
				if(!this.closeTest(0,false))
					break;
			}
			if(openTests.Count > 0)
				return false;
			return true;
		}
		/// <summary>
		/// Closes the setup at testidx after the current one has applied its edits. With
		/// enable_remove_port an online setup is taken offline and its port removed from the
		/// session. The selection then resets to the first setup or -1, not to a neighbour.
		/// </summary>
		private bool closeTest(int testidx, bool enable_remove_port)
		{
			try
			{
				// With no setup selected the index -1 throws, the exception is ignored, and
				// closing goes on.
				if(!((ExerciserTest) openTests[currentTest]).applyChanges()) return false;
			}
			catch(Exception)
			{}
			if(testidx >= 0 && this.openTests.Count > testidx)
			{
				ExerciserTest tst = (ExerciserTest)this.openTests[testidx];
				if(tst.closeTest())
				{
					if(tst.TestMode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
					{
						if(enable_remove_port)
						{
							tst.Offline();
							this.removePortFromSession(tst.PortHandle);
						}
					}
					openTests.Remove(tst);
					this.p_CurrentTest.Controls.Remove(tst.TestView);
					// Example: three setups, current 2, closing 2 leaves Count 2; the stored index
					// 2 is now past the end, so the setter takes 0 without asking.
					this.currentTest = (openTests.Count>0)? 0: -1;
					updateDisplay();
					StatusBarText = "Exerciser Setup Closed";
					return true;
                }
			}
			StatusBarText = "Exerciser Setup Close Failed";
			return false;
		}
		/// <summary>
		/// Rebuilds every setup button from openTests on each call, marking only the current one
		/// pushed; the tooltip shows the file path once the setup has one, otherwise its name.
		/// </summary>
		private void updateOutlookBox()
		{
			this.oB_C_open_projects.Buttons.Clear();
			int idx = 0;
			foreach(ExerciserTest testlet in this.openTests)
			{
				OutlookBar.OutlookBarButton b = new OutlookBar.OutlookBarButton();
				b.ImageIndex = 0;
				b.Tag = null;
				if(idx == this.currentTest)
					b.Pushed = true;
				else
					b.Pushed = false;

				b.Text = testlet.DisplayTestName;
				b.ToolTipText = (testlet.TestPath != null?testlet.TestPath:testlet.TestName);

				oB_C_open_projects.Buttons.Add(b);
				idx++;
			}
		}
		/// <summary>
		/// Enables the session items by whether an exerciser is bound, then for a selected setup
		/// swaps the previous setup's toolbar and menu items for the current one's. It adds the
		/// page toolbar only in the Settings category, and brings the user-level check marks and
		/// status bar text in line.
		/// </summary>
		private void updateMenu()
		{
			if(Exerciser != null)
			{
				this.mc_file_sessionmode_offline.Enabled = true;
				this.mc_file_sessionmode_online.Enabled = false;
				this.mc_action_runsession.Enabled = true;
				this.mc_action_stopsession.Enabled = false;
				this.mc_help_sessioninfo.Enabled = true;
			}
			else
			{
				this.mc_file_sessionmode_offline.Enabled = false;
				this.mc_file_sessionmode_online.Enabled = true;
				this.mc_action_runsession.Enabled = false;
				this.mc_action_stopsession.Enabled = false;
				this.mc_help_sessioninfo.Enabled = false;
			}

			if(currentTest >= 0 && currentTest < openTests.Count)
			{
				this.mc_file_close.Enabled 				= true;
				this.mc_file_save.Enabled					= ((ExerciserTest)openTests[currentTest]).Changed;
				this.mc_file_save_as.Enabled				= true;
				this.tb_file_save.Enabled					= ((ExerciserTest)openTests[currentTest]).Changed;
	  			this.mc_file_open_test.Enabled			= true;
	  			this.tb_file_open.Enabled					= true;
				this.tb_file_save.Tooltip					= "Save "+ ((ExerciserTest)openTests[currentTest]).TestName;
				// The previous setup's commands are removed first so they do not pile up over
				// repeated refreshes; a removal error is ignored and the list is replaced just
				// below anyway.
				if(this.last_test_toolbars != null)
				{
					try
					{
						for(int i = 0; i < this.last_test_toolbars.Length; i++)
						{
							this.main_toolControl.Commands.Remove(this.last_test_toolbars[i]);
						}
						this.last_test_toolbars = null; 
					}
					catch 
					{}
				}
				last_test_toolbars = ((ExerciserTest)openTests[currentTest]).getToolBar();
				if(this.last_test_toolbars != null)
				{
					for(int i = 0; i < this.last_test_toolbars.Length; i++)
					{
						this.main_toolControl.Commands.Add(this.last_test_toolbars[i]);
					}
				}
				//////////////////////////
				if(last_test_menus != null)
				{
					foreach(MenuItemTransporter mt in last_test_menus)
					{
						if(mt.MItem != null)
						{
							switch(mt.Location)
							{
								case MENU_ITEMS.MENU_FILE:
									this.mc_file.MenuCommands.Remove(mt.MItem);
									break;
								case MENU_ITEMS.MENU_FILE_IMPORT:
									this.mc_file_import.MenuCommands.Remove(mt.MItem);
									break;
								case MENU_ITEMS.MENU_FILE_EXPORT:
									this.mc_file_export.MenuCommands.Remove(mt.MItem);
									break;
								case MENU_ITEMS.MENU_EDIT:
									this.mc_edit.MenuCommands.Remove(mt.MItem);
									break;
								case MENU_ITEMS.MENU_VIEW:
									this.mc_view.MenuCommands.Remove(mt.MItem);
									break;
								case MENU_ITEMS.MENU_ACTION:
									this.mc_action.MenuCommands.Remove(mt.MItem);
									break;
								case MENU_ITEMS.MENU_HELP:
									this.mc_help.MenuCommands.Remove(mt.MItem);
									break;
							}
						}
					}
					this.last_test_menus = null;
				}
				// Index -1 appends; an Index above the menu's count also appends, and otherwise
				// the item is inserted before that position. With 17 items, Index 20 appends and
				// Index 3 lands before the fourth item; an insert that throws falls back to
				// appending.
				MenuItemTransporter[] m = ((ExerciserTest)openTests[currentTest]).GetAllMenuItems();
				foreach(MenuItemTransporter mt in m)
				{
					if(mt.MItem != null)
					{
						MenuCommand command = null;
						switch(mt.Location)
						{
							case MENU_ITEMS.MENU_FILE:
								command = mc_file;
								break;
							case MENU_ITEMS.MENU_FILE_IMPORT:
								command = mc_file_import;
								break;
							case MENU_ITEMS.MENU_FILE_EXPORT:
								command = mc_file_export;
								break;
							case MENU_ITEMS.MENU_EDIT:
								command = mc_edit;
								break;
							case MENU_ITEMS.MENU_VIEW:
								command = mc_view;
								break;
							case MENU_ITEMS.MENU_ACTION:
								command = mc_action;
								break;
							case MENU_ITEMS.MENU_HELP:
								command = mc_help;
								break;
						}
						if(command != null)
						{
							if(mt.Index == -1)
								command.MenuCommands.Add(mt.MItem);
							else
							{
								try
								{
									if(command.MenuCommands.Count < mt.Index)
										command.MenuCommands.Add(mt.MItem);
									else
										command.MenuCommands.Insert(mt.Index,mt.MItem);
								}
								catch(Exception)
								{
                                    command.MenuCommands.Add(mt.MItem);
								}
							}
						}
					}
				}
				// Remembered so the next call can remove these items before adding others.
				last_test_menus = m;
				((ExerciserTest)openTests[currentTest]).UpdateEnables();
				//////////////////////////////
			}
			else
			{
				this.mc_file_close.Enabled = false;
				this.mc_file_save.Enabled					= false;
				this.mc_file_save_as.Enabled				= false;
				this.tb_file_save.Enabled					= false;
				this.mc_file_open_test.Enabled			= false;
				this.tb_file_open.Enabled					= false;
				if(this.last_test_toolbars != null)
				{
					try
					{
						for(int i = 0; i < this.last_test_toolbars.Length; i++)
						{
							this.main_toolControl.Commands.Remove(this.last_test_toolbars[i]);
						}
						this.last_test_toolbars = null; 
					}
					catch 
					{}
				}
				if(last_test_menus != null)
				{
					foreach(MenuItemTransporter mt in last_test_menus)
					{
						if(mt.MItem != null)
						{
							switch(mt.Location)
							{
								case MENU_ITEMS.MENU_FILE:
									this.mc_file.MenuCommands.Remove(mt.MItem);
									break;
								case MENU_ITEMS.MENU_FILE_IMPORT:
									this.mc_file_import.MenuCommands.Remove(mt.MItem);
									break;
								case MENU_ITEMS.MENU_FILE_EXPORT:
									this.mc_file_export.MenuCommands.Remove(mt.MItem);
									break;
								case MENU_ITEMS.MENU_EDIT:
									this.mc_edit.MenuCommands.Remove(mt.MItem);
									break;
								case MENU_ITEMS.MENU_VIEW:
									this.mc_view.MenuCommands.Remove(mt.MItem);
									break;
								case MENU_ITEMS.MENU_ACTION:
									this.mc_action.MenuCommands.Remove(mt.MItem);
									break;
								case MENU_ITEMS.MENU_HELP:
									this.mc_help.MenuCommands.Remove(mt.MItem);
									break;
							}
						}
					}
					this.last_test_menus = null;
				}
			}
			// Edit and Action are enabled only when they hold any items after the setup's items
			// were added; with no setup both are disabled.
			if(currentTest >= 0 && currentTest < openTests.Count)
			{
				this.mc_edit.Enabled = (this.mc_edit.MenuCommands.Count>0);
				this.mc_action.Enabled = (this.mc_action.MenuCommands.Count>0);
			}
			else
			{
				this.mc_edit.Enabled = false;
				this.mc_action.Enabled = false;
			}
			// Page toolbars are dropped on every call and only re-added in the Settings category,
			// so switching to Exercisers hides them.
			if(last_testpage_toolbars != null)
			{
				try
				{
					for(int i = 0; i < this.last_testpage_toolbars.Length; i++)
					{
						this.main_toolControl.Commands.Remove(this.last_testpage_toolbars[i]);
					}
					this.last_testpage_toolbars = null; 
				}
				catch 
				{}
			}
			if(currentTest >= 0 && currentTest < openTests.Count && ob_testbar.SelectedCategory == ob_C_test_settings) 
			{
				last_testpage_toolbars = ((ExerciserTest)openTests[currentTest]).getTestPageToolBar();
				if(this.last_testpage_toolbars != null)
				{
					for(int i = 0; i < this.last_testpage_toolbars.Length; i++)
					{
						this.main_toolControl.Commands.Add(this.last_testpage_toolbars[i]);
					}
				}
			}
			// Exactly one user-level entry carries a check mark, the one for the global
			// FeatureTable mode.
			switch(FeatureTable.FeatureMode)
			{
				case FeatureTable.FEATURE_MODES.DEBUG:
					this.mc_file_userlevel_debug.Checked	= true;
					this.mc_file_userlevel_expert.Checked	= false;
					this.mc_file_userlevel_master.Checked	= false;
					this.mc_file_userlevel_user.Checked		= false;
					break;
				case FeatureTable.FEATURE_MODES.EXPERT:
					this.mc_file_userlevel_debug.Checked	= false;
					this.mc_file_userlevel_expert.Checked	= true;
					this.mc_file_userlevel_master.Checked	= false;
					this.mc_file_userlevel_user.Checked		= false;
					break;
				case FeatureTable.FEATURE_MODES.MASTER:
					this.mc_file_userlevel_debug.Checked	= false;
					this.mc_file_userlevel_expert.Checked	= false;
					this.mc_file_userlevel_master.Checked	= true;
					this.mc_file_userlevel_user.Checked		= false;
					break;
				case FeatureTable.FEATURE_MODES.USER:
				default:
					this.mc_file_userlevel_debug.Checked	= false;
					this.mc_file_userlevel_expert.Checked	= false;
					this.mc_file_userlevel_master.Checked	= false;
					this.mc_file_userlevel_user.Checked		= true;
					break;
			}

			switch(FeatureTable.FeatureMode)
			{
				case FeatureTable.FEATURE_MODES.DEBUG:
					sbp_user_level.Text			= "User level: Debug";
					break;
				case FeatureTable.FEATURE_MODES.EXPERT:
					sbp_user_level.Text =	"User level: Expert";
					break;
				case FeatureTable.FEATURE_MODES.MASTER:
					sbp_user_level.Text =	"User level: Master";
					break;
				case FeatureTable.FEATURE_MODES.USER:
				default:
					sbp_user_level.Text =	"User level: User";
					break;
			}

			// Reads the field, not the property, and reports online whenever an exerciser is
			// bound.
			sbp_session_mode.Text		=	"Session: " + (this._exerciser == null?"offline":"online");

			// With no setup selected the test mode panel is left as it was.
			if(this.currentTest >= 0 && this.currentTest < this.openTests.Count)
			{
				sbp_test_mode.Text		=	"Exerciser: "+(((ExerciserTest)openTests[currentTest]).TestMode == ExerciserTest.TEST_MODES.TEST_MODE_OFFLINE? "offline " : "online ");
			}
		}

		/// <summary>
		/// Central refresh: with a setup selected it makes the Settings category exist, names it
		/// and the window title after the setup, and shows either its current page or, in the
		/// Exercisers category, its overview. With none selected it removes Settings and all views.
		/// Layout is suspended throughout.
		/// </summary>
		public void updateDisplay()
		{
			this.SuspendLayout();
			if(currentTest < openTests.Count && currentTest >=0)
			{
				mc_view_hardwarestatus.Enabled = true;
				if(!ob_testbar.Categories.Contains(this.ob_C_test_settings))
				{
					ob_testbar.Categories.Add(ob_C_test_settings);
				}
				ob_C_test_settings.Text = ((ExerciserTest) openTests[currentTest]).DisplayTestName;
				this.Text = "Agilent E2960A Protocol Exerciser for PCI Express - "+((ExerciserTest) openTests[currentTest]).DisplayTestName;
				if(this.hardwarestatuswindow != null)
				{
					hardwarestatuswindow.Test = (ExerciserTest)openTests[currentTest];
				}
				if(ob_testbar.SelectedCategory == ob_C_test_settings)
				{
					((ExerciserTest)openTests[currentTest]).ShowOverview = false;
					// A false result means displayTest already switched to the General page and
					// ran a complete updateDisplay itself, so this call only resumes layout and
					// stops.
					if(!this.displayTest(currentTest)) 
					{
						this.ResumeLayout(false);
                        return;
					}
				}
				else
				{
					((ExerciserTest)openTests[currentTest]).Overview.updateDisplay();
					((ExerciserTest) openTests[currentTest]).ShowOverview = true;
					this.displayTest(currentTest);
				}
			}
			else
			{
				this.Text = THIS_TITLE;
				if(this.hardwarestatuswindow != null)
				{
					hardwarestatuswindow.Test = null;
				}
				if(ob_testbar.Categories.Contains(this.ob_C_test_settings))
				{
					ob_testbar.Categories.Remove(ob_C_test_settings);
				}
				if(ob_testbar.SelectedCategory != this.oB_C_open_projects)
					this.ob_testbar.SelectedCategory = this.oB_C_open_projects;
				// No setup is selected, so every setup view is removed from the work area.
				this.p_CurrentTest.Controls.Clear();
			}
			updateMenu();
			updateOutlookBox();
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Any change to a setup's changed state leads to a full refresh, which updates the Save
		/// enables and the names shown.
		/// </summary>
		private void testChangeStatusChanged(object sender, EventArgs e)
		{
			ExerciserTest t = (ExerciserTest) sender;
			int idx = this.openTests.IndexOf(t);
			updateDisplay();
		}
		/// <summary>
		/// Rereads the FPGA versions, shows only this setup's view, and in page mode enables and
		/// pushes the Settings buttons to match its pages. Returns false only after it had to fall
		/// back to the General page and refresh.
		/// </summary>
		private bool displayTest(int test)
		{
			if(test >= 0 && test < openTests.Count)
			{
				DetectedFPGA0Version = UNKNOWN_STRING;
				DetectedFPGA1Version = UNKNOWN_STRING;
				try
				{
					DetectedFPGA0Version = ((ExerciserTest)openTests[test]).getFPGAVersion(true);
					DetectedFPGA1Version = ((ExerciserTest)openTests[test]).getFPGAVersion(false);
				}
				catch(Exception)
				{}
				// Hiding every view and showing one keeps exactly one setup visible in the shared
				// work area.
				if(!((ExerciserTest)openTests[test]).TestView.Visible)
				{
					for(int i=0; i<this.openTests.Count; i++)
					{
						((ExerciserTest)openTests[i]).TestView.Visible = false;
					}
					((ExerciserTest)openTests[test]).TestView.Visible = true;
				}
				if(!((ExerciserTest)openTests[test]).ShowOverview)
				{
					// A page can become disabled, for example after a user-level change, so the
					// setup is moved to General before the buttons are set.
					if(!((ExerciserTest)openTests[test]).TestPageEnabled(((ExerciserTest)openTests[test]).CurrentTestPage))
					{
						this.displayTestPage(test, ExerciserTest.TEST_PAGE.TEST_PAGE_GENERAL);
						updateDisplay();
						return false;
					}						   
					ob_b_exerc_setup.Enabled 				= ((ExerciserTest)openTests[test]).TestPageEnabled(ExerciserTest.TEST_PAGE.TEST_PAGE_GENERAL);
					ob_b_dec_setup.Enabled	 				= ((ExerciserTest)openTests[test]).TestPageEnabled(ExerciserTest.TEST_PAGE.TEST_PAGE_DECODER);
					ob_b_tc_vc.Enabled 						= ((ExerciserTest)openTests[test]).TestPageEnabled(ExerciserTest.TEST_PAGE.TEST_PAGE_VC_MAPPING);
					ob_b_config_space.Enabled 				= ((ExerciserTest)openTests[test]).TestPageEnabled(ExerciserTest.TEST_PAGE.TEST_PAGE_CONFIGSPACE);
					ob_b_send_immediate.Enabled 			= ((ExerciserTest)openTests[test]).TestPageEnabled(ExerciserTest.TEST_PAGE.TEST_PAGE_SEND_IMMEDIATE);
					ob_b_block_memory.Enabled 				= ((ExerciserTest)openTests[test]).TestPageEnabled(ExerciserTest.TEST_PAGE.TEST_PAGE_BLOCK_MEMORY);
					ob_b_completion.Enabled					= ((ExerciserTest)openTests[test]).TestPageEnabled(ExerciserTest.TEST_PAGE.TEST_PAGE_COMPLETIONS);
					ob_b_memory.Enabled 					= ((ExerciserTest)openTests[test]).TestPageEnabled(ExerciserTest.TEST_PAGE.TEST_PAGE_MEMORY);
					ob_b_error.Enabled						= ((ExerciserTest)openTests[test]).TestPageEnabled(ExerciserTest.TEST_PAGE.TEST_PAGE_ERROR);
					ob_b_protocol_checker.Enabled			= ((ExerciserTest)openTests[test]).TestPageEnabled(ExerciserTest.TEST_PAGE.TEST_PAGE_PROTOCOL_CHECKER);

					// All ten buttons are cleared first so that only the current page's button
					// ends up pushed.
					ob_b_completion.Pushed = ob_b_config_space.Pushed = ob_b_dec_setup.Pushed = ob_b_exerc_setup.Pushed = ob_b_memory.Pushed = 
						ob_b_block_memory.Pushed = ob_b_tc_vc.Pushed = ob_b_send_immediate.Pushed = ob_b_error.Pushed = ob_b_protocol_checker.Pushed = false;
					
					// The loop body runs once; the closing break leaves it after the switch.
					while(true)
					{
						switch(((ExerciserTest)openTests[test]).CurrentTestPage)
						{
							case ExerciserTest.TEST_PAGE.TEST_PAGE_COMPLETIONS:
								ob_b_completion.Pushed = true;
								break;
							case ExerciserTest.TEST_PAGE.TEST_PAGE_CONFIGSPACE:
								ob_b_config_space.Pushed = true;
								break;
							case ExerciserTest.TEST_PAGE.TEST_PAGE_DECODER:
								ob_b_dec_setup.Pushed = true;
								break;
							case ExerciserTest.TEST_PAGE.TEST_PAGE_GENERAL:
								ob_b_exerc_setup.Pushed=true;
								break;
							case ExerciserTest.TEST_PAGE.TEST_PAGE_MEMORY:
								ob_b_memory.Pushed=true;
								break;
							case ExerciserTest.TEST_PAGE.TEST_PAGE_BLOCK_MEMORY:
								ob_b_block_memory.Pushed=true;
								break;
							case ExerciserTest.TEST_PAGE.TEST_PAGE_SEND_IMMEDIATE:
								ob_b_send_immediate.Pushed=true;
								break;
							case ExerciserTest.TEST_PAGE.TEST_PAGE_VC_MAPPING:
								ob_b_tc_vc.Pushed=true;
								break;
							case ExerciserTest.TEST_PAGE.TEST_PAGE_ERROR:
								ob_b_error.Pushed=true;
								break;
							case ExerciserTest.TEST_PAGE.TEST_PAGE_PROTOCOL_CHECKER:
								ob_b_protocol_checker.Pushed=true;
								break;
							default:
								break;
						}
						break;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// The page changes only when the setup accepts its pending edits; otherwise it stays on
		/// the old page.
		/// </summary>
		private void displayTestPage(int test, ExerciserTest.TEST_PAGE testpage)
		{
			if(test >= 0 && test < openTests.Count)
			{
				if(((ExerciserTest)openTests[test]).applyChanges())
				{
					((ExerciserTest)openTests[test]).CurrentTestPage = testpage;
				}
			}
		}

		/// <summary>
		/// Applies the current setup's edits first, where an exception from an empty selection is
		/// ignored and a refusal cancels. Online the user picks a port in the chooser; offline an
		/// offline setup is made at once.
		/// </summary>
		private void mc_file_newtest_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!((ExerciserTest) openTests[currentTest]).applyChanges()) return;
			}
			catch(Exception)
			{
			}
			TEST_CREATE_TYPES t = TEST_CREATE_TYPES.CREATE_OFFLINE_TEST;
			if(Exerciser != null)
				t = TEST_CREATE_TYPES.CREATE_ONLINE_TEST_USER_SELECTED_PORT;
			Cursor old = this.Cursor;
			this.Cursor = Cursors.WaitCursor;
			Application.DoEvents();
			this.createTest(t,0);		
			this.Cursor = old;
		}

////////////////////////////////////////////////
// event handlers
private void ob_testbar_DragOverSelectContinue(object sender, OutlookBar.OutlookBarButton newbutton, ref bool cancel)
{
	try
	{
		// Cancels hovering into another selection while the current setup still has edits to
		// apply; with no setup selected the lookup throws and the move is also cancelled.
		cancel = ((ExerciserTest) openTests[currentTest]).applyChangesNeeded();
	}
	catch(Exception)
	{
		cancel = true;
	}
}

		/// <summary>
		/// Applies pending edits first. A click on a setup button selects that setup by its
		/// position in the Exercisers category, and a click on a Settings button switches the
		/// current setup to that page; the view is then refreshed.
		/// </summary>
		private void ob_testbar_ButtonClick(object sender, OutlookBar.OutlookBarButtonClickEventArgs e)
		{
			try
			{
				if(!((ExerciserTest) openTests[currentTest]).applyChanges()) return;
			}
			catch(Exception)
			{
			}
			ob_testbar.SuspendLayout();
			this.lastbuttonclick = null;
			int idx = 0;
			foreach(OutlookBar.OutlookBarButton b in oB_C_open_projects.Buttons)
			{
				if(e.Button == b)
				{
					// Through the setter, so a refusal by the previous setup leaves the selection
					// unchanged.
					currentTest = idx;
					lastbuttonclick = b;
				}
				idx++;
			}
			if(e.Button == ob_b_exerc_setup)
				this.displayTestPage(currentTest, ExerciserTest.TEST_PAGE.TEST_PAGE_GENERAL);
			else if(e.Button == ob_b_dec_setup)
				this.displayTestPage(currentTest, ExerciserTest.TEST_PAGE.TEST_PAGE_DECODER);				
			else if(e.Button == ob_b_config_space)
				this.displayTestPage(currentTest, ExerciserTest.TEST_PAGE.TEST_PAGE_CONFIGSPACE);
			else if(e.Button == ob_b_tc_vc)
				this.displayTestPage(currentTest, ExerciserTest.TEST_PAGE.TEST_PAGE_VC_MAPPING);	
			else if(e.Button == ob_b_block_memory)
				this.displayTestPage(currentTest, ExerciserTest.TEST_PAGE.TEST_PAGE_BLOCK_MEMORY);
			else if(e.Button == ob_b_send_immediate)
				this.displayTestPage(currentTest, ExerciserTest.TEST_PAGE.TEST_PAGE_SEND_IMMEDIATE);
			else if(e.Button == ob_b_completion)
				this.displayTestPage(currentTest, ExerciserTest.TEST_PAGE.TEST_PAGE_COMPLETIONS);
			else if(e.Button == ob_b_memory)
				this.displayTestPage(currentTest, ExerciserTest.TEST_PAGE.TEST_PAGE_MEMORY);
			else if(e.Button == ob_b_error)
				this.displayTestPage(currentTest, ExerciserTest.TEST_PAGE.TEST_PAGE_ERROR);
			else if(e.Button == ob_b_protocol_checker)
				this.displayTestPage(currentTest, ExerciserTest.TEST_PAGE.TEST_PAGE_PROTOCOL_CHECKER);
			updateDisplay();
			ob_testbar.ResumeLayout(true);
		}

		/// <summary>
		/// The context menu exists only for setup buttons in the Exercisers category; in Settings
		/// the remembered button is cleared.
		/// </summary>
		private void ob_testbar_NonLeftButtonClick(object sender, OutlookBar.OutlookBarButtonClickEventArgs e)
		{
			if(ob_testbar.SelectedCategory == this.oB_C_open_projects)
			{
				lastbuttonrightclick = e.Button;
				this.getOutlookBarPopupMenu().TrackPopup(Cursor.Position);
			}
			else lastbuttonrightclick = null;
		}

		/// <summary>
		/// Jumps from a setup's overview into its settings: selects the Settings category, then
		/// replays a click on the Settings button matching the overview button.
		/// </summary>
		private void settings_button_Clicked(object sender, ExerciserTestOverview.BUTTONS button)
		{
			ob_testbar.SelectedCategory = ob_C_test_settings;
			OutlookBar.OutlookBarButton b = null;
			switch(button)
			{
				case ExerciserTestOverview.BUTTONS.GENERAL:
					b = this.ob_b_exerc_setup;
					break;
				case ExerciserTestOverview.BUTTONS.CONFIGSPACE:
					b =  this.ob_b_config_space;
					break;
				case ExerciserTestOverview.BUTTONS.DECODER:
					b =  this.ob_b_dec_setup;
					break;
				case ExerciserTestOverview.BUTTONS.TCVC:
					b =  this.ob_b_tc_vc;
					break;
				case ExerciserTestOverview.BUTTONS.BLOCKMEMORY:
					b =  this.ob_b_block_memory;
					break;
				case ExerciserTestOverview.BUTTONS.SENDIMMEDIATE:
					b =  this.ob_b_send_immediate;
					break;
				case ExerciserTestOverview.BUTTONS.COMPLETION:
					b =  this.ob_b_completion;
					break;
				case ExerciserTestOverview.BUTTONS.MEM:
					b =  this.ob_b_memory;
					break;
				case ExerciserTestOverview.BUTTONS.ERROR:
					b =  this.ob_b_error;
					break;
				case ExerciserTestOverview.BUTTONS.PROTOCOL_CHECKER:
					b =  this.ob_b_protocol_checker;
					break;
			}
			if(b != null) ob_testbar_ButtonClick(ob_testbar, new OutlookBar.OutlookBarButtonClickEventArgs(b));

		}

		/// <summary>
		/// A double click on a setup button opens its settings; the reference is cleared so a later
		/// double click elsewhere does nothing.
		/// </summary>
		private void ob_testbar_DoubleClick(object sender, EventArgs e)
		{
			if(lastbuttonclick != null)
			{
				ob_testbar.SelectedCategory = ob_C_test_settings;
				lastbuttonclick = null;
			}
		}

		/// <summary>
		/// Closing from the menu also removes the setup's port from the session, unlike
		/// closeAllTests.
		/// </summary>
		private void mi_file_close_Click(object sender, System.EventArgs e)
		{
			this.closeTest(currentTest,true);
		}

		/// <summary>
		/// Uses the check mark as the state, which dockingManager_VisibleChanged keeps equal to the
		/// pane's visibility.
		/// </summary>
		private void mi_display_view_navigation_Click(object sender, System.EventArgs e)
		{
			if( mc_view_navigation.Checked == true)
				dockingManager.HideContent(outlookbarContent);
			else
				dockingManager.ShowContent(outlookbarContent);
		}

		private void mc_view_hwstatus_Click(object sender, System.EventArgs e)
		{
			if( hardwarestatusContent.Visible == true)
				dockingManager.HideContent(hardwarestatusContent);
			else
				dockingManager.ShowContent(hardwarestatusContent);
		}

		private void dockingManager_VisibleChanged(Content sender, System.EventArgs e)
		{
			if(sender == outlookbarContent)
				mc_view_navigation.Checked = outlookbarContent.Visible;
			else if(sender == hardwarestatusContent)
				mc_view_hardwarestatus.Checked = hardwarestatusContent.Visible;
		}

		private void mi_file_save_Click(object sender, System.EventArgs e)
		{
			do_save(currentTest);
		}

		/// <summary>
		/// The setup must accept its pending edits before it is saved with every save item; the
		/// status bar reports the result.
		/// </summary>
		private void do_save(int testidx)
		{
			if(!((ExerciserTest)openTests[testidx]).applyChanges()) return;
			if(((ExerciserTest) openTests[testidx]).saveTest(SaveControl.ALL_SAVEITEMS))
				this.StatusBarText = "Setup Saved";
			else
				this.StatusBarText = "Setup Saved Failed";
		}

		private void mi_file_saveas_Click(object sender, System.EventArgs e)
		{
			do_saveas(currentTest);
		}

		private void do_saveas(int testidx)
		{
			if(!((ExerciserTest)openTests[testidx]).applyChanges()) return;
			if(((ExerciserTest) openTests[testidx]).saveTestAs(SaveControl.ALL_SAVEITEMS))
				this.StatusBarText = "Setup Saved";
			else
				this.StatusBarText = "Setup Saved Failed";
		}

		/// <summary>
		/// Opens a stored setup into the currently selected setup rather than into a new one.
		/// </summary>
		private void mi_file_opentestport_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(!((ExerciserTest) openTests[currentTest]).applyChanges()) return;
			}
			catch(Exception)
			{
			}
			StatusBarText = "Opening Setup...";
			if(((ExerciserTest) openTests[currentTest]).OpenTest())
				this.StatusBarText = "Setup Opened";
			else
				this.StatusBarText = "Opening Exerciser Setup Failed";

		}

		/// <summary>
		/// One port chooser at a time; showPortChooser reuses it until it is disposed, and
		/// createTest closes it once a setup is made.
		/// </summary>
		private PortChooser pc;

		/// <summary>
		/// Shows the chooser without blocking; a new one is created for the current host and
		/// session when none exists or the old one was disposed, otherwise the existing one is
		/// brought to the front.
		/// </summary>
		private void showPortChooser()
		{
			if(pc == null || pc.IsDisposed)
			{
				pc				= new PortChooser(host, sessionHandle);
				pc.Show();
			}
			else
			{
				pc.Show();
				pc.BringToFront();
			}
		}

		/// <summary>
		/// Set just before Application.Exit so that the Closing event raised by that exit does not
		/// run the shutdown a second time.
		/// </summary>
		private bool exiting = false;

		/// <summary>
		/// Shutdown order: close every setup, keeping its port, then leave the session while asking
		/// about removing it, then save settings, and only then exit. Any refusal or a cancel
		/// leaves the program running and returns false.
		/// </summary>
		private bool closeApplication()
		{
			try
			{
				if(closeAllTests())
				{	
					goSessionOffline(true);
					saveApplicationSettings();
					exiting = true;
					Application.Exit();
					return true;
				}
			}
			catch(UserCanceledException)
			{}
			return false;
		}

		private void mi_file_exit_Click(object sender, System.EventArgs e)
		{
			this.closeApplication();
		}

		private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Application.Exit closes this window again; that close belongs to the exit under way.
			if(exiting) return;
			// Cancels the window close whenever the shutdown was refused.
			e.Cancel = !this.closeApplication();;
		}

		/// <summary>
		/// Builds the about box from the embedded image, the window icon and the version and
		/// release date helpers, and shows it modally over the active form.
		/// </summary>
		private void mi_help_about_Click(object sender, System.EventArgs e)
		{
			System.Reflection.Assembly Asm = System.Reflection.Assembly.GetAssembly(typeof (MainWindow));
			System.IO.Stream imageStream = Asm.GetManifestResourceStream("Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.images.About_Box.png");
			System.Drawing.Bitmap bit = new System.Drawing.Bitmap(imageStream);
			AboutBox m_AboutBox = new AboutBox(bit, this.Icon,HelperFunctions.VersionGet(), HelperFunctions.ReleaseDateGet());
			m_AboutBox.ShowDialog(Form.ActiveForm);
		}

		/// <summary>
		/// Switching between Exercisers and Settings changes what is shown, so the whole display is
		/// refreshed.
		/// </summary>
		private void ob_testbar_SelectedCategoryChanged()
		{
			updateDisplay();
		}

		/// <summary>
		/// Vetoes a category change while the current setup refuses its pending edits.
		/// </summary>
		private void ob_testbar_SelectedCategoryChanging(OutlookBar.OutlookBarSelectionChangingEventArgs e)
		{
			if(openTests.Count > currentTest && currentTest > -1)
			{
				if(!((ExerciserTest)openTests[currentTest]).applyChanges())
					e.accept = false;
			}
		}


		/// <summary>
		/// Created on first use and reused for every later right click.
		/// </summary>
		private PopupMenu _outlookbarpopupmenu = null;

		private PopupMenu getOutlookBarPopupMenu()
		{
			if(_outlookbarpopupmenu != null) return _outlookbarpopupmenu;

			_outlookbarpopupmenu = new PopupMenu();
			_outlookbarpopupmenu.Style = VisualStyle.IDE;
			_outlookbarpopupmenu.AllowLayered = false;

			// Uses image 2 of the menu list, the same icon as File Save.
			MenuCommand save = new MenuCommand("Save",this.MenuImageList,2);
			MenuCommand saveas = new MenuCommand("Save As...");
			MenuCommand close = new MenuCommand("Close");
			save.Click += new EventHandler(this.mi_cm_save_Click);
			saveas.Click += new EventHandler(this.mi_cm_saveas_Click);
			close.Click += new EventHandler(this.mi_cm_close_Click);
			_outlookbarpopupmenu.MenuCommands.Add(save);
			_outlookbarpopupmenu.MenuCommands.Add(saveas);
			_outlookbarpopupmenu.MenuCommands.Add(new MenuCommand("-"));
			_outlookbarpopupmenu.MenuCommands.Add(close);

			return _outlookbarpopupmenu;
		}

		private void mi_cm_save_Click(object sender, System.EventArgs e)
		{
			// The button's position equals the setup's index because updateOutlookBox builds
			// buttons in openTests order; a button not found gives -1 and nothing happens.
			int idx = this.oB_C_open_projects.Buttons.IndexOf(this.lastbuttonrightclick);
			if(idx < 0 || idx >= this.openTests.Count)
			{
				return;
			}
			do_save(idx);
		}

		private void mi_cm_saveas_Click(object sender, System.EventArgs e)
		{
			int idx = this.oB_C_open_projects.Buttons.IndexOf(this.lastbuttonrightclick);
			if(idx < 0 || idx >= this.openTests.Count)
			{
				return;
			}
			do_saveas(idx);
		}

		private void mi_cm_close_Click(object sender, System.EventArgs e)
		{
			int idx = this.oB_C_open_projects.Buttons.IndexOf(this.lastbuttonrightclick);
			if(idx < 0 || idx >= this.openTests.Count)
			{
				return;
			}
			// Closing from the context menu removes the port from the session, as File Close does.
			closeTest(idx,true);
		}

		/// <summary>
		/// Shows the shared configuration's preferences window without blocking.
		/// </summary>
		private void mi_view_preferences_Click(object sender, System.EventArgs e)
		{
			this.analyzercontrolconfig.PreferencesWindow.Show();
		}

		/// <summary>
		/// Every open setup must apply its edits and accept the new level, and the first refusal
		/// stops the change; setups before it may already have applied their edits. An exception
		/// from a setup counts as acceptance.
		/// </summary>
		private bool ask_Test_For_Acceptance_Of_ModeChange(FeatureTable.FEATURE_MODES newusermode)
		{
			
			foreach(ExerciserTest et in openTests)
			{
				try
				{
					if(!et.applyChanges()) 
						return false;
					if(!et.acceptUserLevelChange(newusermode))
						return false;
				}
				catch(Exception)
				{
				}
			}
			return true;
		}
		/// <summary>
		/// The four level handlers are the same apart from the mode: ask all setups, set the global
		/// mode, invalidate the current setup's content, ignoring the error when none is selected,
		/// and refresh.
		/// </summary>
		private void mi_file_level_user_Click(object sender, System.EventArgs e)
		{
			if(!ask_Test_For_Acceptance_Of_ModeChange(FeatureTable.FEATURE_MODES.USER))
				return;

			FeatureTable.FeatureMode = FeatureTable.FEATURE_MODES.USER;
			try
			{
				((ExerciserTest)openTests[currentTest]).InvalidateContent();
			}
			catch(Exception)
			{}
			updateDisplay();
		}
		private void mi_file_level_expert_Click(object sender, System.EventArgs e)
		{
			if(!ask_Test_For_Acceptance_Of_ModeChange(FeatureTable.FEATURE_MODES.EXPERT))
				return;
			FeatureTable.FeatureMode = FeatureTable.FEATURE_MODES.EXPERT;
			try
			{
				((ExerciserTest)openTests[currentTest]).InvalidateContent();
			}
			catch(Exception)
			{}
			updateDisplay();
		}
		private void mi_file_level_master_Click(object sender, System.EventArgs e)
		{
			
			if(!ask_Test_For_Acceptance_Of_ModeChange(FeatureTable.FEATURE_MODES.MASTER))
				return;
			FeatureTable.FeatureMode = FeatureTable.FEATURE_MODES.MASTER;
			try
			{
				((ExerciserTest)openTests[currentTest]).InvalidateContent();
			}
			catch(Exception)
			{}
			updateDisplay();
		}
		private void mi_file_level_debug_Click(object sender, System.EventArgs e)
		{
			if(!ask_Test_For_Acceptance_Of_ModeChange(FeatureTable.FEATURE_MODES.DEBUG))
				return;

			FeatureTable.FeatureMode = FeatureTable.FEATURE_MODES.DEBUG;
			try
			{
				((ExerciserTest)openTests[currentTest]).InvalidateContent();
			}
			catch(Exception)
			{}
			updateDisplay();
		}


		/// <summary>
		/// This func displays the session info.
		/// You can identify all attached 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void mc_help_sessioninfo_Click(object sender, System.EventArgs e)
		{
			// Lists only setups bound to an exerciser; offline the host part is empty and the
			// session id shows 0.
			string text = "Connected to server: "+host+"\nSession-ID: "+sessionHandle+"\nUsed Ports:\n";
			for(int k = 0; k < openTests.Count; k++)
			{
				if(((ExerciserTest) openTests[k]).Exerciser != null)
				{
					text += ((ExerciserTest) openTests[k]).PortName+" (id:"+((ExerciserTest) openTests[k]).PortHandle+")\n";
				}
			}
			MessageBox.Show(this,text,"Session Information");
		}
//////////////
		private void mc_help_versioninfo_Click(object sender, System.EventArgs e) 
		{
			// Collects every version for the dialog; the controller stays "Unknown (offline)"
			// without a host, and the FPGA versions stay Unknown when no setup is selected or the
			// read fails.
			string GUI_version_Text = getGUIVersion(),
				GUI_releaseDate_Text = getGUIReleaseDate(),
				Client_version_Text = getClientPCFrameworkVersion(),
				Controller_version_Text = "Unknown (offline)",
				FPGA_version0_Text = UNKNOWN_STRING,
				FPGA_version1_Text = UNKNOWN_STRING;

			if(host != null)
			{
				try
				{
					Controller_version_Text = getControllerPCFrameworkVersion(host);
				}
				catch(Exception) {}
			}
			try
			{
				FPGA_version0_Text = ((ExerciserTest)openTests[currentTest]).getFPGAVersion(true);
				FPGA_version1_Text = ((ExerciserTest)openTests[currentTest]).getFPGAVersion(false);
			}
			catch(Exception)
			{}
			VersionInfoDialog dlgVersionInfo = new VersionInfoDialog(GUI_version_Text,GUI_releaseDate_Text,Client_version_Text,Controller_version_Text,FPGA_version0_Text,FPGA_version1_Text);
			dlgVersionInfo.ShowDialog(this);			
		}

		private void mc_help_onlinehelp_Click(object sender, System.EventArgs e)
		{
			// Opens help with the namespace and navigator from helpProvider1; the navigator was
			// set to Topic for this form at startup.
			Help.ShowHelp(this,helpProvider1.HelpNamespace,helpProvider1.GetHelpNavigator(this),helpProvider1.GetHelpKeyword(this));			

		}

		/// <summary>
		/// Two specific COM error codes get a fixed message box and nothing more. Any other
		/// exception opens the exception dialog with the detected versions, where Cancel ends the
		/// program; if that dialog itself fails, the original exception is wrapped and thrown on.
		/// </summary>
		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			
			bool already_handled = false;
			if(e.Exception is System.Runtime.InteropServices.COMException)
			{
				System.Runtime.InteropServices.COMException ce= (System.Runtime.InteropServices.COMException) e.Exception;
				// Matched by exact HRESULT value, which is what COMException.ErrorCode returns.
				if(ce.ErrorCode == -2147220975)
				{
					MessageBox.Show(Form.ActiveForm,"Unable to access Hardware while Exerciser is running!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                    already_handled = true;
				}
				else if(ce.ErrorCode == -2147220982)
				{
					MessageBox.Show(Form.ActiveForm,"Unable to access Hardware! Clock is invalid!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					already_handled = true;
				}
			}
			if(already_handled == false)
			{
				try
				{
					ExceptionDialog m_ExceptionDialog = new ExceptionDialog(e.Exception, DetectedFrameworkVersion_Controller, DetectedFrameworkVersion_Client,"0: "+DetectedFPGA0Version+", 1: "+DetectedFPGA1Version,HelperFunctions.HelpNamespaceGet(),HelperFunctions.VersionGet());
					if(m_ExceptionDialog.ShowDialog(Form.ActiveForm) == DialogResult.Cancel)
						Application.Exit();
				}
				catch(Exception)
				{
					throw new Exception("Unhandled Exception", e.Exception);
				}
			}
		}

		/// <summary>
		/// When called off the UI thread, BeginInvoke queues createTest there for the given port
		/// without waiting, and its result is discarded.
		/// </summary>
		private void ps_PortAdded(int handle)
		{
			if(this.InvokeRequired)
			{
				
				CreateTestDelegate d = new CreateTestDelegate(this.createTest);
				object[] args = new object[2];
				args[0] = TEST_CREATE_TYPES.CREATE_ONLINE_TEST_SPECIFIC_PORT;
				args[1] = handle;

	
				this.BeginInvoke(d,args);       				
			}
			else
			{
				createTest(TEST_CREATE_TYPES.CREATE_ONLINE_TEST_SPECIFIC_PORT,handle);
			}
		}

		/// <summary>
		/// Looks for the setup bound to the removed port, keeping the last match, and closes it
		/// with port removal on the UI thread; an unknown handle is ignored. The search itself runs
		/// on the calling thread.
		/// </summary>
		private void ps_PortRemoved(int handle)
		{
			int testindex = -1;
			for(int i = 0; i < this.openTests.Count; i++)
			{
				ExerciserTest t = (ExerciserTest) this.openTests[i];
				if(t.PortHandle == handle)
				{
					testindex = i;
				}
			}
			if( testindex == -1) return;
			if(this.InvokeRequired)
			{
				
				CloseTestDelegate d = new CloseTestDelegate(this.closeTest);
				object[] args = new object[2];
				
				args[0] = testindex;
				args[1] = true;

	
				this.BeginInvoke(d,args);       
			}
			else
			{
				this.closeTest(testindex,true);
			}
		}
		private void FirstTimePaintCreateNewTest(object sender, PaintEventArgs e)
		{
			// Unsubscribes first so the chooser opens only on the first paint and not on every
			// repaint.
			this.p_CurrentTest.Paint -= this.FirstTimePaintCreateNewTestHandler;
			this.createTest(TEST_CREATE_TYPES.CREATE_ONLINE_TEST_USER_SELECTED_PORT,0);
		}


		/// <summary>
		/// Opens the software package window for the current setup's port through its control;
		/// nothing happens without a selected setup or when that setup has no control.
		/// </summary>
		private void mc_file_swpackage_Click(object sender, EventArgs e)
		{
			if(currentTest >=0 && currentTest < openTests.Count)
			{
				ExerciserTest test = (ExerciserTest)openTests[currentTest];
				if(test.AgtControl != null)
				{
					SWPackageForm swp = new SWPackageForm(test.PortHandle,test.AgtControl,HelperFunctions.HelpNamespaceGet(),HelperFunctions.HelpKeywordFileGet());
					swp.Show();
				}
			}
		}
	}
}
