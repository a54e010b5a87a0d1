/*
 * Implements a tabbed page for editing exerciser request setups in one of two modes. In
 * block-transfer mode there is one tab per hardware channel; in single-packet mode there is one
 * request tab plus a completion tab. Edits inside the channel controls raise a change event that
 * enables Apply. Applying serializes the current setup into an XML snapshot and, when online,
 * writes changed block channels to hardware; Cancel replays that snapshot back through the XML
 * loader. Import and export go through the owning test, using the save items of the current mode.
 * Hardware status events may arrive on any thread, so they are filtered by port handle and
 * marshalled to the UI thread before the single-packet controls react.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Docking;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Menus;
using System.Text;
using System.Threading;
using System.IO;
using System.Xml;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.RequestSetupDialogs;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
    using System.Windows.Forms;

    public partial class RequestSetupDisplay : UserControl, TestPage
    {
        // this enum is used to specify if the display is used in the "single packet"-mode or the "block memory"-mode.
        public enum MODE {SEND_IMMEDIATE = 0, BLOCK_MEMORY = 1}; 

        /// <summary>
        /// Titles returned by PageName; which one applies depends on the mode fixed at
        /// construction.
        /// </summary>
        public static String PAGE_NAME_BLOCK = "Send Block Transfers";
        public static String PAGE_NAME_SEND_IMMEDIATE = "Send Single Packet";

        /// <summary>
        /// The block-transfer texts are the defaults of the import/export menu items; in
        /// send-immediate mode setIconsAndToolTipTexts replaces them with the single-packet pair.
        /// </summary>
        internal const string REQUEST_BM_IMPORT_STRING = "Import Block Transfer Requests";
        internal const string REQUEST_BM_EXPORT_STRING = "Export Block Transfer Requests";
        internal const string REQUEST_SI_IMPORT_STRING = "Import Single Packet Requests";
        internal const string REQUEST_SI_EXPORT_STRING = "Export Single Packet Requests";
        internal const string CLEAR_SI_COMPLETION_STRING = "Remove Single Packet Completions";

        private Crownwood.DotNetMagic.Controls.TabControl tab_channels;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The owning test supplies the exerciser, port handle, progress dialog, image list, XML
        /// schema and the import/export machinery used throughout this page.
        /// </summary>
        private ExerciserTest _testfather = null;

        public ExerciserTest TestFather { get { return _testfather; } }

		private bool _changed = false;
        /// <summary>
        /// The setter mirrors the flag into the Apply button's Enabled state, so every place that
        /// marks or clears pending changes also toggles the button. It can only be set after
        /// InitializeComponent has created b_apply.
        /// </summary>
        private bool ChangedStatus
        {
            set
            {
                _changed = value;
                if (_changed)
                {
                    b_apply.Enabled = true;
                }
                else
                {
                    b_apply.Enabled = false;
                }
            }
            get
            {
                return (_changed);
            }
        }

        /// <summary>
        /// XML snapshot of the setup as of the last apply that had pending changes. Cancel restores
        /// from it, and does nothing but clear the flag while it is still null.
        /// </summary>
        private StringBuilder savesettings = null;

        //Channel-Variables
        private RequestSetupChannel[] block_channels = null;
        /// <summary>
        /// Only one of block_channels and si_channel is created, depending on the mode; the other
        /// stays null, and several methods test for null to tell the modes apart.
        /// </summary>
        private RequestSetupChannel si_channel = null;

        //Completion-Channel-Variables
        private SICompletionControl si_channel_compl = null;

        /// <summary>
        /// Returns the number of HW channels that are controlled by this control
        /// </summary>
        private int HW_CHANNEL_COUNT
        {
            get
            {
                // Three channels (A, B, C) when the feature table's request-setup item reports
                // support for all hardware channels, otherwise one. The value is re-read from the
                // feature table on every access.
                if (((RequestSetupFeatureTableItem)FeatureTable.getFeature(FeatureTable.FEATURES.REQUEST_SETUP)).getSupportAllHWChannels())
                    return 3;
                else
                    return 1;
            }
        }

        //Init_Variables
        private Crownwood.DotNetMagic.Controls.TabPage[] block_channels_tabs = null;
        /// <summary>
        /// Tab pages hosting the channel controls; getSelctedRequestSetupChannel finds the active
        /// channel by comparing the selected tab against these references.
        /// </summary>
        private Crownwood.DotNetMagic.Controls.TabPage si_channel_tab = null;
        private Crownwood.DotNetMagic.Controls.TabPage si_channel_compl_tab = null;

        internal RequestSetupChannel SI_Channel { get { return si_channel; } }

        /// <summary>
        /// The setter keeps the menu item and the toolbar button in step; the getter reports only
        /// the menu item.
        /// </summary>
        public bool MI_Send_Immediate_Enabled
        {
            get 
            {
                return mi_action_send_immediate.Enabled;
            }
            set 
            {
                mi_action_send_immediate.Enabled = value;
                tbb_action_send_immediate.Enabled = value;
            }
        }

        // menuitems
        private MenuCommand mi_action_send_immediate = new MenuCommand("Send Single Packet");
        /// <summary>
        /// These texts fit block mode; send-immediate mode overwrites them in
        /// setIconsAndToolTipTexts.
        /// </summary>
        private MenuCommand mi_file_import = new MenuCommand("Import Block Transfer Requests");
        private MenuCommand mi_file_export = new MenuCommand("Export Block Transfer Requests");

        // toolbar buttons
        private Crownwood.DotNetMagic.Controls.Command.ButtonCommand tbb_action_send_immediate = new Crownwood.DotNetMagic.Controls.Command.ButtonCommand();
        private Crownwood.DotNetMagic.Controls.Command.ButtonCommand tbb_file_import = new Crownwood.DotNetMagic.Controls.Command.ButtonCommand();
        private Crownwood.DotNetMagic.Controls.Command.ButtonCommand tbb_file_export = new Crownwood.DotNetMagic.Controls.Command.ButtonCommand();

        private MODE mode;

        /// <summary>
        /// Handler reference that unregisterCallbacksFromExerciser removes from the exerciser's
        /// status event.
        /// </summary>
        private AgtPCIE.IAgtPCIEExerciserEvents_ExerciserStatusChangedEventHandler _exerciserStatusChangedEventhandler = null;
        private delegate void exerciserStatusChangedHandler_delegate(AgtPCIE.EPCIEExerciserStatusEvent prop, int val);
        /// <summary>
        /// Bound in the constructor to the thread-creating dispatcher; used as the BeginInvoke
        /// target so that status processing runs on the UI thread.
        /// </summary>
        private exerciserStatusChangedHandler_delegate exerciserStatusChangedHandler_delegate_instance = null;

        public RequestSetupDisplay(ExerciserTest test, MODE mode)
        {
            // The mode must be stored first, because initown, setIconsAndToolTipTexts and the help
            // setup all branch on it.
            this.mode = mode;
            InitializeComponent();
            this.helpProvider1.HelpNamespace = HelperFunctions.HelpNamespaceGet();
            // The tool bar menu
            if (mode == MODE.BLOCK_MEMORY)
            {
                this.helpProvider1.SetHelpKeyword(this, "PCIEExerciserGUI.chm::/topics/Block_Transfers.htm");
                this.helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
            }
            else if (mode == MODE.SEND_IMMEDIATE)
            {
                this.helpProvider1.SetHelpKeyword(this, "PCIEExerciserGUI.chm::/topics/Single_Packets.htm");
                this.helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
            }
            
            _testfather = test;
            // initown has to run before setIconsAndToolTipTexts: in send-immediate mode the latter
            // subscribes si_channel.b_send_immediate_clicked, and si_channel is null until initown
            // creates it.
            initown();
            setIconsAndToolTipTexts();

            //setup exerciser event-handlers (and thread-handling)
            exerciserStatusChangedHandler_delegate_instance = new exerciserStatusChangedHandler_delegate(exerciserStatusChangedEventHandler_CreateThread);

            TestFather.modeStatusChanged += new ExerciserTest.modeStatusChangedHandler(testFatherModeChangedHandler);
            // Disables Apply for the fresh page. The apply call made inside initown returned at
            // once because _changed starts false, so no snapshot exists yet after construction.
            ChangedStatus = false;
            this.VisibleChanged += new EventHandler(RequestSetupDisplay_VisibleChanged);
        }

		#region MainWindowFriendInterfaceFunctions
		/// <summary>
		/// Returns null for any request.
		/// </summary>
		public object[] getFriendInformation(object[] request)
		{
			return null;
		}

		#endregion


		/// <summary>
		/// Disposes designer components when disposing is true, then defers to the base control.
		/// </summary>
		protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>

        #endregion
        private System.Windows.Forms.Panel p_back;
        private System.Windows.Forms.Panel p_apply;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button b_help;
        private System.Windows.Forms.Button b_apply;
        private System.Windows.Forms.Button b_discard;
        private System.Windows.Forms.HelpProvider helpProvider1;

        /// <summary>
        /// Layout: the tab control fills the upper bordered panel, while Apply, Cancel and Help sit
        /// in a right-docked panel inside the bottom strip. Tab selection changes and button clicks
        /// are wired to handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            this.tab_channels = new Crownwood.DotNetMagic.Controls.TabControl();
            this.p_back = new System.Windows.Forms.Panel();
            this.p_apply = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.b_help = new System.Windows.Forms.Button();
            this.b_apply = new System.Windows.Forms.Button();
            this.b_discard = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.p_back.SuspendLayout();
            this.p_apply.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab_channels
            // 
            this.tab_channels.BoldSelectedPage = true;
            this.tab_channels.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tab_channels.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab_channels.Location = new System.Drawing.Point(0, 0);
            this.tab_channels.Name = "tab_channels";
            this.tab_channels.OfficeDockSides = false;
            this.tab_channels.PositionTop = true;
            this.tab_channels.Size = new System.Drawing.Size(614, 390);
            this.tab_channels.Style = Crownwood.DotNetMagic.Common.VisualStyle.IDE;
            this.tab_channels.TabIndex = 0;
            this.tab_channels.TextTips = true;
            this.tab_channels.SelectionChanged += new Crownwood.DotNetMagic.Controls.SelectTabHandler(this.tab_channels_SelectionChanged);
            // 
            // p_back
            // 
            this.p_back.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_back.Controls.Add(this.tab_channels);
            this.p_back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_back.Location = new System.Drawing.Point(0, 0);
            this.p_back.Name = "p_back";
            this.p_back.Size = new System.Drawing.Size(616, 392);
            this.p_back.TabIndex = 1;
            // 
            // p_apply
            // 
            this.p_apply.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_apply.Controls.Add(this.panel1);
            this.p_apply.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_apply.Location = new System.Drawing.Point(0, 392);
            this.p_apply.Name = "p_apply";
            this.p_apply.Size = new System.Drawing.Size(616, 32);
            this.p_apply.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.b_help);
            this.panel1.Controls.Add(this.b_apply);
            this.panel1.Controls.Add(this.b_discard);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(342, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(272, 30);
            this.panel1.TabIndex = 4;
            // 
            // b_help
            // 
            this.b_help.Location = new System.Drawing.Point(176, 4);
            this.b_help.Name = "b_help";
            this.b_help.Size = new System.Drawing.Size(80, 23);
            this.b_help.TabIndex = 2;
            this.b_help.Text = "Help";
            this.b_help.Click += new EventHandler(b_help_Click);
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
            // RequestSetupDisplay
            // 
            this.Controls.Add(this.p_back);
            this.Controls.Add(this.p_apply);
            this.Name = "RequestSetupDisplay";
            this.Size = new System.Drawing.Size(616, 424);
            this.p_back.ResumeLayout(false);
            this.p_apply.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Returns all the MenuItems. This is used by the Mainwindow to construct the Pagespecific Menu
        /// </summary>
        /// <returns></returns>
        public MainWindow.MenuItemTransporter[] getMenuItems()
        {
            // The send-single-packet action is offered only in send-immediate mode; import and
            // export appear in both modes. The trailing numbers are passed through to the main
            // window unchanged.
            ArrayList itemslist = new ArrayList(15);
            if (mode == MODE.SEND_IMMEDIATE)
            {
                itemslist.Add(new MainWindow.MenuItemTransporter(mi_action_send_immediate, MainWindow.MENU_ITEMS.MENU_ACTION, 3));
            }

            itemslist.Add(new MainWindow.MenuItemTransporter(mi_file_import, MainWindow.MENU_ITEMS.MENU_FILE_IMPORT, 8));
            itemslist.Add(new MainWindow.MenuItemTransporter(mi_file_export, MainWindow.MENU_ITEMS.MENU_FILE_EXPORT, 9));
            
            return ((MainWindow.MenuItemTransporter[])itemslist.ToArray(typeof(Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.MainWindow.MenuItemTransporter)));
        }

        /// <summary>
        /// Returns all tthe ToolBar-Buttons. This is used by the Mainwindow to construct the Pagespecific ToolBar
        /// </summary>
        /// <returns></returns>
        public Crownwood.DotNetMagic.Controls.Command.CommandBase[] getToolBarButtons()
        {

            // Send-immediate mode gets a separator and its send button ahead of the import/export
            // group.
            ArrayList itemslist = new ArrayList();
            if (mode == MODE.SEND_IMMEDIATE)
            {
                itemslist.Add(new Crownwood.DotNetMagic.Controls.Command.SeparatorCommand());
                itemslist.Add(tbb_action_send_immediate);
            }

            itemslist.Add(new Crownwood.DotNetMagic.Controls.Command.SeparatorCommand());
            itemslist.Add(tbb_file_import);
            itemslist.Add(tbb_file_export);
            // Refreshes the enabled state of import/export before the main window places these
            // buttons.
            updateDisplay();

            return ((Crownwood.DotNetMagic.Controls.Command.CommandBase[])itemslist.ToArray(typeof(Crownwood.DotNetMagic.Controls.Command.CommandBase)));
        }

        public ImageList MenuImageList
        {
            get { return TestFather.MenuImageList; }
        }

        public string PageName
        {
            get
            {
                // Any mode other than BLOCK_MEMORY falls through to the single-packet name; PageID
                // below follows the same rule.
                switch (mode)
                {
                    case MODE.BLOCK_MEMORY:
                        return PAGE_NAME_BLOCK;
                    case MODE.SEND_IMMEDIATE:
                    default:
                        return PAGE_NAME_SEND_IMMEDIATE;
                }
            }
        }

        public ExerciserTest.TEST_PAGE PageID
        {
            get
            {
                switch (mode)
                {
                    case MODE.BLOCK_MEMORY:
                        return ExerciserTest.TEST_PAGE.TEST_PAGE_BLOCK_MEMORY;
                    case MODE.SEND_IMMEDIATE:
                    default:
                        return ExerciserTest.TEST_PAGE.TEST_PAGE_SEND_IMMEDIATE;
                }
            }
        }


        private void setIconsAndToolTipTexts()
        {
            // Menu items take the whole image list plus an index, while toolbar buttons take a
            // single image picked from the same collection.
            ImageList.ImageCollection images = MenuImageList.Images;
            
            if(mode == MODE.SEND_IMMEDIATE)
            {
                mi_action_send_immediate.ImageList = TestFather.MenuImageList;
                mi_action_send_immediate.ImageIndex = 5; //sendsingle
                // In send-immediate mode both the menu item and the toolbar button call straight
                // into si_channel's send handler, which is why si_channel must already exist.
                mi_action_send_immediate.Click += new EventHandler(si_channel.b_send_immediate_clicked);

                mi_file_import.Text = REQUEST_SI_IMPORT_STRING;
                mi_file_export.Text = REQUEST_SI_EXPORT_STRING;
            }
            // The import/export menu items and toolbar buttons share the same click handlers, so
            // both paths run identical code.
            mi_file_import.ImageIndex = 14;
            mi_file_import.ImageList = TestFather.MenuImageList;
            mi_file_import.Click += new EventHandler(mi_file_import_Click);
            mi_file_export.ImageList = TestFather.MenuImageList;
            mi_file_export.ImageIndex = 15;
            mi_file_export.Click += new EventHandler(mi_file_export_Click);

            
            if(mode == MODE.SEND_IMMEDIATE)
            {
                tbb_action_send_immediate.ButtonStyle = ButtonStyle.PushButton; 
                tbb_action_send_immediate.Image = MenuImageList.Images[5];
                tbb_action_send_immediate.Click += new EventHandler(si_channel.b_send_immediate_clicked);
                tbb_action_send_immediate.Tooltip = "Send Single Packet";
                tbb_action_send_immediate.Text = "";

                tbb_file_import.ButtonStyle = ButtonStyle.PushButton;
                tbb_file_import.Image = images[14];
                tbb_file_import.Click += new EventHandler(mi_file_import_Click);
                tbb_file_import.Tooltip = REQUEST_SI_IMPORT_STRING;
                tbb_file_import.Text = "";

                tbb_file_export.ButtonStyle = ButtonStyle.PushButton;
                tbb_file_export.Image = images[15];
                tbb_file_export.Click += new EventHandler(mi_file_export_Click);
                tbb_file_export.Tooltip = REQUEST_SI_EXPORT_STRING;
                tbb_file_export.Text = "";
            }
            else //MODE.BLOCK_MEMORY
            {
                tbb_file_import.ButtonStyle = ButtonStyle.PushButton;
                tbb_file_import.Image = images[14];
                tbb_file_import.Click += new EventHandler(mi_file_import_Click);
                tbb_file_import.Tooltip = REQUEST_BM_IMPORT_STRING;
                tbb_file_import.Text = "";

                tbb_file_export.ButtonStyle = ButtonStyle.PushButton;
                tbb_file_export.Image = images[15];
                tbb_file_export.Click += new EventHandler(mi_file_export_Click);
                tbb_file_export.Tooltip = REQUEST_BM_EXPORT_STRING;
                tbb_file_export.Text = "";
            }

        }

        /// <summary>
        /// Returns the currently selected channel
        /// </summary>
        /// <returns></returns>
        private RequestSetupChannel getSelctedRequestSetupChannel()
        {
            // Returns null when the completion tab is selected or no tab matches, so callers must
            // check for null.
            RequestSetupChannel candidate = null;

            //Search for exerciser channel-tabs
            if (tab_channels.SelectedTab == si_channel_tab)
                candidate = si_channel as RequestSetupChannel;
            else if (block_channels != null)
            {
                // In send-immediate mode block_channels is null and the loop is skipped. In block
                // mode the tab and channel arrays share indices because initDisplay builds one tab
                // per channel; for example, when the second tab is selected, block_channels[1] is
                // returned.
                for (int c = 0; c < block_channels_tabs.Length; c++)
                {
                    if (tab_channels.SelectedTab == block_channels_tabs[c])
                        candidate = block_channels[c] as RequestSetupChannel;
                }
            }
            return candidate;
        }

        /// <summary>
        /// Switching tabs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="oldPage"></param>
        /// <param name="newPage"></param>
        private void tab_channels_SelectionChanged(Crownwood.DotNetMagic.Controls.TabControl sender, Crownwood.DotNetMagic.Controls.TabPage oldpage, Crownwood.DotNetMagic.Controls.TabPage newpage)
        {
            // Any tab switch refreshes the command states and the newly shown channel.
            updateDisplay();
        }

        /// <summary>
        /// Updates the display
        /// </summary>
        private void updateDisplay()
        {
            // Import and export are enabled only while the page is visible, so a hidden page's
            // commands stay inactive; VisibleChanged calls this method for that reason.
            mi_file_export.Enabled = Visible;
            mi_file_import.Enabled = Visible;
            tbb_file_export.Enabled = Visible;
            tbb_file_import.Enabled = Visible;

            RequestSetupChannel req_channel = getSelctedRequestSetupChannel();
            if (req_channel != null)
            {
                // The request channel on the selected tab redraws itself.
                req_channel.updateDisplay();
            }
            else if (tab_channels.SelectedTab == si_channel_compl_tab && si_channel_compl_tab != null)
            {
                // When the completion tab is selected, the single-packet request channel is
                // refreshed instead of the completion control.
                si_channel.updateDisplay();
            }
        }

        /// <summary>
        /// Import block successions.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void mi_file_import_Click(object sender, EventArgs e)
        {
            SaveControl.SAVEITEMS[] items;

            if(mode == MODE.BLOCK_MEMORY)
            {
                // All three block channel items are listed even when only one hardware channel
                // exists; setContentFromXML rejects channel indices beyond block_channels.
                items = new SaveControl.SAVEITEMS[]
                {
                    SaveControl.SAVEITEMS.BLOCK_MEMORY_HWA_SETUP, 
                    SaveControl.SAVEITEMS.BLOCK_MEMORY_HWB_SETUP,
                    SaveControl.SAVEITEMS.BLOCK_MEMORY_HWC_SETUP
                };            
                // A true result from the import marks the page changed, which enables Apply so the
                // imported setup can be applied or cancelled.
                if(TestFather.importTest(items))
                {   //refresh update str.
                    ChangedStatus = true;                
                }
            }
            else if(mode == MODE.SEND_IMMEDIATE)
            {            
                items = new SaveControl.SAVEITEMS[] 
                { 
                    SaveControl.SAVEITEMS.SEND_IMMEDIATE_SETUP 
                };
                // Same flow for the single send-immediate item.
                if(TestFather.importTest(items))
                {   //refresh update str.
                    ChangedStatus = true;
                }

            }
        }

        /// <summary>
        /// Export the block successions.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal void mi_file_export_Click(object sender, EventArgs e)
        {
            SaveControl.SAVEITEMS[] items;
            
            if(mode == MODE.BLOCK_MEMORY)
            {
                items = new SaveControl.SAVEITEMS[] 
                { 
                    SaveControl.SAVEITEMS.BLOCK_MEMORY_HWA_SETUP, 
                    SaveControl.SAVEITEMS.BLOCK_MEMORY_HWB_SETUP,
                    SaveControl.SAVEITEMS.BLOCK_MEMORY_HWC_SETUP
                };
                            
                // Export uses the same item set as import, so a file written here can be read back
                // by the matching import.
                TestFather.exportTest(items);
            }
            else if(mode == MODE.SEND_IMMEDIATE)
            {
                items = new SaveControl.SAVEITEMS[] 
                { 
                    SaveControl.SAVEITEMS.SEND_IMMEDIATE_SETUP 
                };
                           
                TestFather.exportTest(items);

            }
        }

#region Send Immediate Handling
        /// <summary>
        /// This function must be called to unregister the callback when the test is closed.
        /// </summary>
        public void unregisterCallbacksFromExerciser()
        {
            try
            {
                // Any exception, for example when no handler was registered, is swallowed so that
                // closing the test continues.
                TestFather.Exerciser.ExerciserStatusChanged -= _exerciserStatusChangedEventhandler;
            }
            catch (Exception)
            { } //silently ignore, e.g. because we're not registered
        }

        /// <summary>
        /// This function shall create a new thread and then call the destination function for further processing. Needed to stop GUI freezing while waiting for event to be fired
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="val"></param>
        private void exerciserStatusChangedEventHandler_CreateThread(AgtPCIE.EPCIEExerciserStatusEvent prop, int val)
        {
            // Runs on the UI thread, reached through BeginInvoke or a direct call from
            // exerciserStatusChangedHandler.
            switch (prop)
            {
                case AgtPCIE.EPCIEExerciserStatusEvent.PCIE_EXERCISER_STATUS_EVENT_SEND_IMMEDIATE_COMPLETION:
                    // Reading completions runs on a new thread so the UI thread is not held while
                    // the completion data is fetched. The thread name only labels it.
                    Thread newThread = new Thread(new ThreadStart(this.si_channel_compl.readSendImmediateCompletion));
                    newThread.Name = "RequestSetupDisplay:readSendImmediateCompletion - Thread";
                    newThread.Start();
                    break;
                case AgtPCIE.EPCIEExerciserStatusEvent.PCIE_EXERCISER_STATUS_EVENT_SEND_IMMEDIATE_PENDINGCHANGED:
                    // A value of 1 means pending; any other value is passed as false.
                    si_channel.sendImmediatePendingChanged(val == 1);
                    break;

                default:
                    // All other status events are dropped without action.
                    return; //silently ignore the status event
            }
        }

        /// <summary>
        /// This function shall be called by the exerciser if the exerciser status changes
        /// </summary>
        /// <param name="porthandle"></param>
        /// <param name="prop"></param>
        /// <param name="val"></param>
        private void exerciserStatusChangedHandler(int porthandle, AgtPCIE.EPCIEExerciserStatusEvent prop, int val)
        {
            // The callback can fire for any port, so events for ports other than the test's own
            // are dropped before any marshalling.
            if (porthandle != TestFather.PortHandle) return; //this is an events from a port not under our supervision...
            try
            {
                object[] args;
                args = new object[] { prop, val };
                // BeginInvoke posts the call asynchronously to the UI thread; when the handler is
                // already on that thread it calls the dispatcher directly.
                if (this.InvokeRequired)
                    this.BeginInvoke(exerciserStatusChangedHandler_delegate_instance, args);
                else
                    exerciserStatusChangedHandler_delegate_instance(prop, val);
            }
            catch (System.Exception ex)
            {
                // A failure to marshal is reported to the user in a message box instead of being
                // propagated into the exerciser's callback.
                MessageBox.Show("Unable to update Exerciser Status (Send Immediate) triggered by hardware event (invoke failed)\n" + ex.ToString());
            }
        }
#endregion



        #region changeEvents
        /// <summary>
        /// Called by all SubElements(RequestSetupDialogues) if for example a Checkbox gets clicked or a Control is changed. This will then activate the Apply-Button on the GUI.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void requestChannelDataChanged(object sender, EventArgs e)
        {
            // Any edit in any channel control only enables Apply; nothing is written until Apply
            // runs.
            ChangedStatus = true;
        }
        #endregion
        

        #region init & changefunctions
        /// <summary>
        /// Maps 0, 1 and 2 to channels A, B and C; any other index falls back to A.
        /// </summary>
        private AgtPCIE.EPCIEHwChannel translateIntToHWChannel(int c)
        {
            switch (c)
            {
                case 0: return AgtPCIE.EPCIEHwChannel.PCIE_HW_CHANNEL_A;
                case 1: return AgtPCIE.EPCIEHwChannel.PCIE_HW_CHANNEL_B;
                case 2: return AgtPCIE.EPCIEHwChannel.PCIE_HW_CHANNEL_C;
            }
            return AgtPCIE.EPCIEHwChannel.PCIE_HW_CHANNEL_A;
        }

        /// <summary>
        /// Creates a bordered, unselected page whose Name equals its title, below the tab strip.
        /// </summary>
        private Crownwood.DotNetMagic.Controls.TabPage createDefaultTabPage(string title)
        {
            Crownwood.DotNetMagic.Controls.TabPage tp = new Crownwood.DotNetMagic.Controls.TabPage(title);

            tp.BorderStyle = BorderStyle.Fixed3D;
            tp.Location = new System.Drawing.Point(0, 25);
            tp.Name = tp.Title;
                
            tp.Selected = false;
            tp.Visible = true;

            return tp;
        }

        /// <summary>
        /// Builds the channel controls for the current mode, each with its change event wired to
        /// requestChannelDataChanged, then builds the tabs.
        /// </summary>
        private void initown()
        {
            if (mode == MODE.BLOCK_MEMORY)
            {
                //create new subelements if needed
                block_channels = new RequestSetupChannel[HW_CHANNEL_COUNT];
                // HW_CHANNEL_COUNT is re-read from the feature table on each loop test.
                for (int c = 0; c < HW_CHANNEL_COUNT; c++)
                {
                    block_channels[c] = new RequestSetupChannel(this, RequestSetupChannel.CHANNEL_TYPE.BLOCK_CHANNEL, translateIntToHWChannel(c));
                    block_channels[c].Dock = DockStyle.Fill;
                    block_channels[c].RequestChannelChanged += new EventHandler(requestChannelDataChanged);
                }
            }
            else if (mode == MODE.SEND_IMMEDIATE)
            {
                //create new subelements if needed
                si_channel = new RequestSetupChannel(this, RequestSetupChannel.CHANNEL_TYPE.SI_CHANNEL, AgtPCIE.EPCIEHwChannel.PCIE_HW_CHANNEL_A);
                si_channel.Dock = DockStyle.Fill;
                si_channel.RequestChannelChanged += new EventHandler(requestChannelDataChanged);

                //create Send-Immediate Completion Tab
                si_channel_compl = new SICompletionControl(this);
                si_channel_compl.Dock = DockStyle.Fill;
            }

            // initDisplay places the controls created above into tabs, so it must come after them.
            initDisplay();
            // Has no effect here, since _changed is still false and b_apply_Click_do returns at
            // its first check.
            b_apply_Click(null, null);
        }

        private void initDisplay()
        {            
            // Clearing first lets InvalidateContent rebuild the tabs without duplicates; layout is
            // suspended while pages are added.
            tab_channels.SuspendLayout();
            tab_channels.TabPages.Clear();

            if(mode == MODE.BLOCK_MEMORY)
            {
                // Tabs are indexed exactly like block_channels, which
                // getSelctedRequestSetupChannel relies on.
                block_channels_tabs = new Crownwood.DotNetMagic.Controls.TabPage[HW_CHANNEL_COUNT];
                for (int c = 0; c < block_channels.Length; c++)
                {
                    block_channels_tabs[c] = createDefaultTabPage(block_channels[c].ChannelTitle);
                    block_channels_tabs[c].Controls.Add(block_channels[c]);
                    tab_channels.TabPages.Add(block_channels_tabs[c]);
                    block_channels[c].updateDisplay();
                }
                // Block mode turns off the send-single-packet menu item and toolbar button.
                MI_Send_Immediate_Enabled = false;
            }
            else if(mode == MODE.SEND_IMMEDIATE)
            {
                si_channel_tab = createDefaultTabPage(si_channel.ChannelTitle);
                si_channel_tab.Controls.Add(si_channel);
                tab_channels.TabPages.Add(si_channel_tab);
                si_channel.updateDisplay();

                //Add Complete-Tab
                si_channel_compl_tab = createDefaultTabPage(si_channel_compl.Title);
                si_channel_compl_tab.Controls.Add(si_channel_compl);
                tab_channels.TabPages.Add(si_channel_compl_tab);

            }
            // Selects the first tab and calls the selection handler directly, so the command
            // states and the first channel's view are refreshed after the rebuild.
            tab_channels.SelectedIndex = 0;
            tab_channels_SelectionChanged(tab_channels, null, null);
            tab_channels.ResumeLayout(true);
        }
        #endregion

        #region read & write functions
        /// <summary>
        /// Reads hardware only in online mode, advancing the progress dialog once per block channel
        /// and once more for pattern terms, or once for the single-packet channel.
        /// </summary>
        private void read_from_hardware()
        {
            if (TestFather.TestMode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
            {
                if(mode == MODE.BLOCK_MEMORY)
                {
                    for (int c = 0; c < block_channels.Length; c++)
                    {
                        if (block_channels[c] != null)
                        {
                            TestFather.ProgressF.nextStep("Reading Blockmemory For " + block_channels[c].ChannelTitle);
                            block_channels[c].read_RequestAndBehaviorLines();
                        }
                    }
                    TestFather.ProgressF.nextStep("Reading Pattern Terms For Requests");
                }
                else if(mode == MODE.SEND_IMMEDIATE)
                {
                    TestFather.ProgressF.nextStep("Reading Send Single Packet Data");

                    if (si_channel != null) //Function may be called, before GUI has been created
                    {
                        si_channel.read_RequestAndBehaviorLines();
                    }
                }
            }
            // Passing false skips both the completion warning and the hardware writes; the
            // snapshot is rebuilt only if changes are pending.
            b_apply_Click_do(false);
        }

        /// <summary>
        /// Unlike apply, this writes every existing block channel whether or not it is flagged
        /// Changed, and only in online mode.
        /// </summary>
        private void write_to_hardware()
        {
            if (TestFather.TestMode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
            {
                if(mode == MODE.BLOCK_MEMORY)
                {
                    for (int c = 0; c < block_channels.Length; c++)
                    {
                        if (block_channels[c] != null)
                        {
                            TestFather.ProgressF.nextStep("Writing Blockmemory For " + block_channels[c].ChannelTitle);
                            block_channels[c].write_RequestAndBehaviorLines();
                        }
                    }
                    TestFather.ProgressF.nextStep("Writing Pattern Terms For Requests");
                }
                else if(mode == MODE.SEND_IMMEDIATE)
                {
                    TestFather.ProgressF.nextStep("Writing Send Single Packet Data");

                    if (si_channel != null) //Function may be called, before GUI has been created
                    {
                        si_channel.write_RequestAndBehaviorLines();
                    }
                }
            }
        }
        #endregion


        #region interfaceFunctions
        /// <summary>
        /// Returns true, if parameters have been changed and they are not applied
        /// </summary>
        /// <returns></returns>
        public bool applyChangesNeeded()
        {

            return ChangedStatus;
        }

        /// <summary>
        /// Asks to apply changes.
        /// </summary>
        /// <returns>True if no changes are needed or if applying successful, else false</returns>
        public bool applyChanges()
        {
            // Asks only when changes are pending. Yes applies them, No restores the last snapshot,
            // and any other answer returns false with the changes still pending.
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
            // The result of the prompt is not checked; the tabs are rebuilt either way.
            applyChanges();
            initDisplay();
        }
        #endregion


        /// <summary>
        /// Called by mainwindow when user changes the level
        /// </summary>
        /// <param name="newusermode"></param>
        /// <returns>true if level change is possible (no values invalid due to new level restrictions)</returns>
        public bool acceptUserLevelChange(FeatureTable.FEATURE_MODES newusermode)
        {
            // Asks each block channel, then the single-packet channel. It returns false at the
            // first refusal, leaving later channels unasked. When all accept, it applies with a
            // hardware write.
            bool channelreturnstate = true;
            //Search for exerciser block-transfer channel-tabs
            if (block_channels != null)
            {
                for (int c = 0; c < block_channels.Length; c++)
                {
                    channelreturnstate &= block_channels[c].acceptUserLevelChange(newusermode);
                    if (!channelreturnstate)
                        return channelreturnstate;
                }
            }

            if (si_channel != null)//Function may be called, before GUI has been created
            {
                channelreturnstate &= si_channel.acceptUserLevelChange(newusermode);

                if (!channelreturnstate)
                    return channelreturnstate;

            }

            b_apply_Click(null, null);
            return channelreturnstate;
        }

        /// <summary>
        /// Shared apply path. write_hw=true comes from the Apply button and from the apply calls
        /// elsewhere in this class; false comes from read_from_hardware.
        /// </summary>
        private void b_apply_Click_do(bool write_hw)
        {
            if (!ChangedStatus)
                return; //no changes have been made, nothing to do

            // The completion warning and the hardware write apply only in block mode; in
            // send-immediate mode apply just rebuilds the snapshot and clears the flag.
            if (write_hw && block_channels != null)
            {
                bool wouldSend = false;
                if (block_channels != null)
                {
                    for (int c = 0; c < block_channels.Length; c++)
                    {
                        // ORs over all channels, so a completion in any single channel triggers
                        // the warning.
                        wouldSend |= block_channels[c].containsCompletion();
                    }
                }
                if (wouldSend)
                {
                    DialogResult result = MessageBox.Show(Form.ActiveForm, "Sending a completion packet directly is not spec-conform and \n" +
                        "uses up credits from the receiver. This may lead to unwanted behavior.", "Sending Completion", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    // Declining returns before the snapshot is built, so ChangedStatus stays true
                    // and Apply stays enabled.
                    if (result != DialogResult.OK)
                        return; //do not apply changes
                }
            }

            // The root element and its namespace declarations match the schema that
            // b_discard_Click validates against, so the snapshot can be read back.
            savesettings = new System.Text.StringBuilder(1000 * 10);
            savesettings.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
                                                "<exerciser_setup \n" +
                                                "xmlns=\"http://tempuri.org/exerciser_setup.xsd\"\n" +
                                                "xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\"\n" +
                                                "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" >\n\n\n");
           
            // Every channel whose save item appears in SaveControl.ALL_SAVEITEMS is captured.
            savesettings.Append(getContentAsXML(SaveControl.ALL_SAVEITEMS) + "\n");
            savesettings.Append("</exerciser_setup>\n");
            if (TestFather.TestMode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
            {
                // Only channels flagged Changed are written, but the flag is cleared on every
                // channel, so the next apply writes only channels edited after this one.
                if (write_hw && block_channels != null)
                {
                    for (int c = 0; c < block_channels.Length; c++)
                    {
                        if (block_channels[c].Changed)
                            block_channels[c].write_RequestAndBehaviorLines(); //update view
                        block_channels[c].Changed = false;
                    }
                }
            }

            // Clearing the flag also disables Apply through the ChangedStatus setter.
            ChangedStatus = false;
        }

        /// <summary>
        /// Apply has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_apply_Click(object sender, EventArgs e)
        {
            b_apply_Click_do(true);
        }

        /// <summary>
        /// Discard has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_discard_Click(object sender, EventArgs e)
        {
            // Without a snapshot nothing is restored; the pending flag is simply cleared.
            if (savesettings != null)
            {
                // startProgress reports whether this call opened the progress dialog; only then
                // does the finally block close it.
                bool progressF_created = TestFather.ProgressF.startProgress("Discarding Changes", 10, false);
                TestFather.ProgressF.nextStep("Calculating Changes");

                XmlValidatingReader reader = null;
                try
                {
                    // Parses the snapshot with schema validation, using the schema stream supplied
                    // by the test under the same namespace the snapshot declares.
                    reader = new XmlValidatingReader(new XmlTextReader(new StringReader(savesettings.ToString())));
                    reader.ValidationType = ValidationType.Schema;
                    reader.Schemas.Add("http://tempuri.org/exerciser_setup.xsd", new XmlTextReader(TestFather.getXMLSchemaStream()));
                    while (reader.Read())
                    {
                        XmlNodeType nType = reader.NodeType;
                        if (nType == XmlNodeType.Element)
                        {
                            switch (reader.Name)
                            {
                                // At the start of a section the reader is handed to
                                // setContentFromXML, which consumes it up to the section's end tag
                                // and applies; the outer loop then resumes after that tag.
                                case "BlockMemorySetup":
                                case "SendImmediateSetup":
                                    // ALL_SAVEITEMS is passed so that every channel present in the
                                    // snapshot is restored.
                                    setContentFromXML(reader, SaveControl.ALL_SAVEITEMS);
                                    break;
                                default:
                                    // other tags are not processed here
                                    break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                { 
                    // Runs whether or not parsing threw, so the progress dialog opened here is
                    // always closed.
                    if (progressF_created)
                        TestFather.ProgressF.stopProgress();
                }
				
            }

            // setContentFromXML marks the page changed while loading; clearing the flag here
            // leaves Apply disabled after a Cancel.
            ChangedStatus = false;
        }

        #region save & load functions
        /// <summary>
        /// This function adds all relevant SaveItems to the SaveControl component 
        /// </summary>
        /// <param name="savecontrol"></param>
        public void updateSaveControl(ref SaveControl savecontrol)
        {
            // Registers the save items this page owns for the current mode, each with the flag
            // false.
            if(mode == MODE.BLOCK_MEMORY)
            {
                savecontrol.AddSaveItem(SaveControl.SAVEITEMS.BLOCK_MEMORY_HWA_SETUP, false);
                savecontrol.AddSaveItem(SaveControl.SAVEITEMS.BLOCK_MEMORY_HWB_SETUP, false);
                savecontrol.AddSaveItem(SaveControl.SAVEITEMS.BLOCK_MEMORY_HWC_SETUP, false);
            }
            else if(mode == MODE.SEND_IMMEDIATE)
            {
                savecontrol.AddSaveItem(SaveControl.SAVEITEMS.SEND_IMMEDIATE_SETUP, false);
            }            
        }

        /// <summary>
        /// This will return the the requested items from the RequestSetupPage as XML-String. Will return "" if nothing is returned.
        /// </summary>
        /// <param name="itemstosave"></param>
        /// <returns></returns>
        public string getContentAsXML(SaveControl.SAVEITEMS[] itemstosave)
        {
            // Wraps the requested channels in the section element for the mode. For example, in
            // block mode with three channels and a list holding only the A and C items,
            // channel="0" and channel="2" are written and itemssaved ends at 2.
            int itemssaved = 0;
            System.Text.StringBuilder completeStrBuilder = new System.Text.StringBuilder(1000 * 100);

            if(mode == MODE.BLOCK_MEMORY)
            {
                completeStrBuilder.Append("<BlockMemorySetup>\n");
                for (int i = 0; i < block_channels.Length; i++)
                {
                    // Indices 0, 1 and 2 correspond to the A, B and C save items; a channel whose
                    // item is absent is skipped.
                    if ((i == 0 && !SaveControl.checkForItemInList(itemstosave, SaveControl.SAVEITEMS.BLOCK_MEMORY_HWA_SETUP))
                       || (i == 1 && !SaveControl.checkForItemInList(itemstosave, SaveControl.SAVEITEMS.BLOCK_MEMORY_HWB_SETUP))
                       || (i == 2 && !SaveControl.checkForItemInList(itemstosave, SaveControl.SAVEITEMS.BLOCK_MEMORY_HWC_SETUP)))
                        continue; //do not save a channel which has not been specified in the parameter
                    
                    itemssaved++;
                    completeStrBuilder.Append("<HWChannel channel=\"" + i + "\">\n");
                    completeStrBuilder.Append(block_channels[i].getContentAsXML() + "\n");
                    completeStrBuilder.Append("</HWChannel>\n");
                }
                completeStrBuilder.Append("</BlockMemorySetup>\n");
            }
            else if(mode == MODE.SEND_IMMEDIATE)
            {
                completeStrBuilder.Append("<SendImmediateSetup>\n");
                // The send-immediate section holds at most one entry, always written as slot 0.
                if (SaveControl.checkForItemInList(itemstosave, SaveControl.SAVEITEMS.SEND_IMMEDIATE_SETUP))
                {
                    itemssaved++;
                    completeStrBuilder.Append("<SendImmediate slot=\"0\" >\n");
                    completeStrBuilder.Append(si_channel.getContentAsXML() + "\n");
                    completeStrBuilder.Append("</SendImmediate>\n");
                }
                completeStrBuilder.Append("</SendImmediateSetup>\n");
            }

            // When nothing was selected, the wrapper built above is discarded and an empty string
            // is returned.
            if (itemssaved == 0)
            {
                return "";
            }

            return completeStrBuilder.ToString();
        }

        /// <summary>
        /// This will load the RequestSetupPage contents from the specified XML-String
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="itemstoload"></param>
        public void setContentFromXML(System.Xml.XmlValidatingReader reader, SaveControl.SAVEITEMS[] itemstoload)
        {
            // Reads forward from the reader's current position and returns on the end tag of
            // either section, after applying. If the stream ends first, it returns without
            // applying.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            case "HWChannel":
                                // int.Parse throws on a non-numeric attribute. For example, with
                                // one hardware channel, channel="1" fails the range check because
                                // 1 >= 1, and a FormatException is thrown.
                                int count = int.Parse(reader.GetAttribute("channel"));
                                if (count < 0 || count >= block_channels.Length)
                                    throw new FormatException("Too many hardware channels are defined in file.");

                                // A channel not named in itemstoload is skipped; the loop keeps
                                // reading and ignores its child elements, because they match no
                                // case here.
                                if ((count == 0 && !SaveControl.checkForItemInList(itemstoload, SaveControl.SAVEITEMS.BLOCK_MEMORY_HWA_SETUP))
                                   || (count == 1 && !SaveControl.checkForItemInList(itemstoload, SaveControl.SAVEITEMS.BLOCK_MEMORY_HWB_SETUP))
                                   || (count == 2 && !SaveControl.checkForItemInList(itemstoload, SaveControl.SAVEITEMS.BLOCK_MEMORY_HWC_SETUP)))
                                    break; //do not load a channel which has not been specified in the parameter

                                // The page is marked changed before loading, so the apply at the
                                // end of the section rebuilds the snapshot instead of returning
                                // early.
                                ChangedStatus = true;
                                block_channels[count].setContentFromXML(reader);
                                break;

                            case "SendImmediate":
                                int slot = int.Parse(reader.GetAttribute("slot"));
                                // Only slot 0 is accepted; any other value throws.
                                if (slot < 0 || slot > 0)
                                    throw new FormatException("Too many SendImmediate-slots are defined in file.");

                                if (!SaveControl.checkForItemInList(itemstoload, SaveControl.SAVEITEMS.SEND_IMMEDIATE_SETUP))
                                    break;  //do not load a channel which has not been specified in the parameter

                                ChangedStatus = true;
                                si_channel.setContentFromXML(reader);
                                break;

                            default:
                                // other elements are not processed here
                                break;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        switch (reader.Name)
                        {
                            case "BlockMemorySetup":
                            case "SendImmediateSetup":
                                // Applies with a hardware write, so in online block mode any
                                // channel flagged Changed is written and the snapshot is
                                // refreshed.
                                b_apply_Click(this, new EventArgs());
                                return; //we just read the end of our section.
                            default:
                                // other end elements are not processed here
                                break;
                        }
                        break;

                    default:
                        // other node types are not processed here
                        break;
                }
            }
        }
        #endregion

        /// <summary>
        /// Visibility changes toggle the import/export enabled state through updateDisplay.
        /// </summary>
        private void RequestSetupDisplay_VisibleChanged(object sender, EventArgs e)
        {
            updateDisplay();
        }

        #region help_functions
        private void b_help_Click(object sender, EventArgs e)
        {
            // Opens the help topic whose keyword the constructor chose for the current mode.
            Help.ShowHelp(this, helpProvider1.HelpNamespace, helpProvider1.GetHelpNavigator(this), helpProvider1.GetHelpKeyword(this));
        }
        #endregion

        public void CopyToClipBoard()
        {            
            // Does nothing when the completion tab is selected, because no request channel is
            // returned then.
            if (getSelctedRequestSetupChannel() != null)
            {
                getSelctedRequestSetupChannel().CopyToClipboard();
            }

        }

        /// <summary>
        /// Copy and paste report support unconditionally, even on the completion tab, where both
        /// calls do nothing.
        /// </summary>
        public bool SupportsCopy
        {
            get { return true; }
        }

        public bool SupportsPaste
        {
            get { return true; }
        }

        public void PasteFromClipBoard(string content)
        {
             // Pastes into the request channel of the selected tab, if there is one.
             if (getSelctedRequestSetupChannel() != null)
            {
                getSelctedRequestSetupChannel().PasteFromClipboard(content);
            }
        }

    }
}
