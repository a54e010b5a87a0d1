/*
 * Hosts the completion-queue editor page. Each hardware completion queue gets its own
 * CompletionSetupQueue control on its own tab, with Apply, Cancel and Help buttons below. An edit
 * raised by a queue marks the page changed, which enables Apply. Apply stores an XML snapshot of
 * all queues in savesettings and, when the test is online, writes the changed queues to hardware.
 * Cancel replays that snapshot through setContentFromXML, which applies again at its closing tag,
 * so the restored contents become the new baseline. Going online reads queue memory from the
 * device and snapshots it without writing back, and menu, toolbar, clipboard and edit-line
 * commands go to the queue on the selected tab.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Docking;
using Crownwood.DotNetMagic;
using Crownwood.DotNetMagic.Menus;
using Crownwood.DotNetMagic.Controls.Command;

using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.CompletionSetupDialogs;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
    public class CompletionSetupDisplay : System.Windows.Forms.UserControl, TestPage
    {
        /// <summary>
        /// Lets the mode-change handler queue the read-and-redisplay work on the control's thread
        /// with BeginInvoke.
        /// </summary>
        delegate void UpdateDisplayDelegate();

        public static string PAGE_NAME = "Completion";

        #region TestPage inplementation
        public ExerciserTest TestFather
        {
            get { return _testfather; }
        }

        bool ChangedStatus
        {
            // The setter keeps the Apply button's enabled state equal to the flag, so Apply can be
            // clicked exactly while the page is marked changed.
            set { if (value == true) 
                    { 
                        b_apply.Enabled = true;
                    }
                    else
                    {
                        b_apply.Enabled = false;
                    }
                _changed = value; }
            get { return _changed; }
        }
        /// <summary>
        /// Offers only the import and export entries to the main window's File menu.
        /// </summary>
        public MainWindow.MenuItemTransporter[] getMenuItems()
        {
            ArrayList menuitems = new ArrayList();

            menuitems.Add(new MainWindow.MenuItemTransporter( mi_file_import, MainWindow.MENU_ITEMS.MENU_FILE_IMPORT, 8));
            menuitems.Add(new MainWindow.MenuItemTransporter( mi_file_export, MainWindow.MENU_ITEMS.MENU_FILE_EXPORT, 9));

            return (MainWindow.MenuItemTransporter[])(menuitems.ToArray(typeof(MainWindow.MenuItemTransporter)));
        }

        /// <summary>
        /// Only import, export and a trailing separator go on the toolbar; the three edit-line
        /// buttons configured in setIconsAndToolTipTexts are not in this list.
        /// </summary>
        public CommandBase[] getToolBarButtons()
        {
            ArrayList buttons = new ArrayList(5);
            buttons.Add(tbb_file_import);
            buttons.Add(tbb_file_export);
            buttons.Add(new SeparatorCommand());
            
            return (CommandBase[])(buttons.ToArray(typeof(CommandBase)));
        }

        public string PageName
        {
            get { return CompletionSetupDisplay.PAGE_NAME; }
        }

        public ExerciserTest.TEST_PAGE PageID
        {
            get { return ExerciserTest.TEST_PAGE.TEST_PAGE_COMPLETIONS; }
        }

        public ImageList MenuImageList
        {
            get { return TestFather.MenuImageList; }
        }

        #endregion

        /// <summary>
        /// Sizes queues and queuetabs; translateIntToCompQueue maps only indexes 0 and 1 to
        /// distinct library queues.
        /// </summary>
        private const int HW_QUEUE_COUNT = 2;

        internal const string COMPLETION_IMPORT_STRING = "Import Completions";
        internal const string COMPLETION_EXPORT_STRING = "Export Completions";

        private Crownwood.DotNetMagic.Controls.TabControl tab_queues;
        private System.Windows.Forms.Panel p_view;
        private System.Windows.Forms.Panel p_apply;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button b_help;
        private System.Windows.Forms.Button b_apply;
        private System.Windows.Forms.Button b_discard;

        private UpdateDisplayDelegate readCompletionLinesAndUpdateDisplayDelegateMethod;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private ExerciserTest _testfather = null;

        /// <summary>
        /// queues[i] and queuetabs[i] are parallel: the tab at index i hosts the queue control at
        /// index i, and every selected-tab lookup below depends on that pairing.
        /// </summary>
        CompletionSetupDialogs.CompletionSetupQueue[] queues = null;
        Crownwood.DotNetMagic.Controls.TabPage[] queuetabs = null;

        bool _changed = false;
        private System.Windows.Forms.HelpProvider helpProvider1;

        /// <summary>
        /// XML snapshot of all queues from the last apply that got past its ChangedStatus check;
        /// Cancel replays it. Stays null until then.
        /// </summary>
        System.Text.StringBuilder savesettings = null;

        MenuCommand mi_file_sep_import = new MenuCommand("-");
        MenuCommand mi_file_import = new MenuCommand(COMPLETION_IMPORT_STRING);
        MenuCommand mi_file_export = new MenuCommand(COMPLETION_EXPORT_STRING);

        /// <summary>
        /// The three edit buttons are configured and wired in setIconsAndToolTipTexts; their
        /// tooltips and enabled states are set from outside through the internal setters further
        /// down.
        /// </summary>
        ButtonCommand tbb_edit_insert_below_line = new ButtonCommand();
        ButtonCommand tbb_edit_insert_above_line = new ButtonCommand();
        ButtonCommand tbb_edit_delete_line = new ButtonCommand();
        ButtonCommand tbb_file_import = new ButtonCommand();
        ButtonCommand tbb_file_export = new ButtonCommand();

        #region Constructor,Destruktor / Init
        public CompletionSetupDisplay(ExerciserTest test)
        {
            // Must run first, since it creates helpProvider1 and b_apply, which the help setup and
            // the ChangedStatus setter below use.
            InitializeComponent();
            // Built before subscribing to modeStatusChanged, so the handler never calls
            // BeginInvoke with a null delegate.
            readCompletionLinesAndUpdateDisplayDelegateMethod = new UpdateDisplayDelegate(readCompletionLinesAndUpdateDisplay);

            helpProvider1.HelpNamespace = HelperFunctions.HelpNamespaceGet();
            helpProvider1.SetHelpKeyword(this, "PCIEExerciserGUI.chm::/topics/Completion.htm");
            helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);

            // Assigned before initown and setIconsAndToolTipTexts; the latter reads
            // TestFather.MenuImageList.
            _testfather = test;
            initown();
            setIconsAndToolTipTexts();

            TestFather.modeStatusChanged += new ExerciserTest.modeStatusChangedHandler(testFatherModeChangedHandler);

            // Goes through the setter so Apply starts disabled.
            ChangedStatus = false;
            // Running updateDisplay on every visibility change keeps the import and export
            // commands enabled only while the page is visible.
            VisibleChanged += new EventHandler(CompletionSetupDisplay_VisibleChanged);
            
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tab_queues = new Crownwood.DotNetMagic.Controls.TabControl();
            this.p_view = new System.Windows.Forms.Panel();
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
            // 
            // tab_queues
            // 
            this.tab_queues.BoldSelectedPage = true;
            this.tab_queues.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.tab_queues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab_queues.Location = new System.Drawing.Point(0, 0);
            this.tab_queues.Name = "tab_queues";
            this.tab_queues.OfficeDockSides = false;
            this.tab_queues.PositionTop = true;
            this.tab_queues.Size = new System.Drawing.Size(718, 470);
            this.tab_queues.Style = Crownwood.DotNetMagic.Common.VisualStyle.Office2003;
            this.tab_queues.TabIndex = 0;
            this.tab_queues.TextTips = true;
            this.tab_queues.SelectionChanged += new Crownwood.DotNetMagic.Controls.SelectTabHandler(this.tab_queues_SelectionChanged);
            // 
            // p_view
            // 
            this.p_view.AutoScroll = true;
            this.p_view.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_view.Controls.Add(this.tab_queues);
            this.p_view.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_view.Location = new System.Drawing.Point(0, 0);
            this.p_view.Name = "p_view";
            this.p_view.Size = new System.Drawing.Size(720, 472);
            this.p_view.TabIndex = 1;
            // 
            // p_apply
            // 
            this.p_apply.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_apply.Controls.Add(this.panel1);
            this.p_apply.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_apply.Location = new System.Drawing.Point(0, 472);
            this.p_apply.Name = "p_apply";
            this.p_apply.Size = new System.Drawing.Size(720, 32);
            this.p_apply.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.b_help);
            this.panel1.Controls.Add(this.b_apply);
            this.panel1.Controls.Add(this.b_discard);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(446, 0);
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
            // CompletionSetupDisplay
            // 
            this.Controls.Add(this.p_view);
            this.Controls.Add(this.p_apply);
            this.Name = "CompletionSetupDisplay";
            this.Size = new System.Drawing.Size(720, 504);
            this.p_view.ResumeLayout(false);
            this.p_apply.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Reads first, then redraws, so the tabs show the freshly read contents and the new
        /// snapshot.
        /// </summary>
        void readCompletionLinesAndUpdateDisplay()
        {
            readCompletionLines();
            updateDisplay();
        }

        private void testFatherModeChangedHandler(ExerciserTest sender, ExerciserTest.TEST_MODES mode)
        {
            try
            {
                // When the test goes online, device memory is read again and becomes the Cancel
                // baseline. The event may arrive off the UI thread, so the work is then queued
                // with BeginInvoke. Any exception is discarded and the display is left as it was.
                if (mode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
                {
                    TestFather.ProgressF.nextStep("Read Completion Behavior Memory From Hardware");
                    if (this.InvokeRequired)
                        this.BeginInvoke(this.readCompletionLinesAndUpdateDisplayDelegateMethod, null);
                    else
                        this.readCompletionLinesAndUpdateDisplay();

                    
                }
                else
                {
                    // For any other mode only the display is refreshed; queue contents and the
                    // snapshot stay as they are.
                    updateDisplay();
                }
            }
            catch (System.Exception)
            {
            }

        }
        /// <summary>
        /// Answers every request with null.
        /// </summary>
        public object[] getFriendInformation(object[] request)
        {
            return null;
        }
        public void unregisterCallbacksFromExerciser()
        { }

        /// <summary>
        /// The page reaches the exerciser through TestFather and subscribes no exerciser events.
        /// </summary>
        public AgtPCIE.AgtPCIEExerciser Exerciser
        {
            set { }
        }
        #endregion

        #region translateXYZ


        /// <summary>
        /// Maps a queue index to the library enum: 0 gives epcieCompQueue0, 1 gives
        /// epcieCompQueue1, and any other value falls back to epcieCompQueue0.
        /// </summary>
        AgtPCIE.EPCIECompQueue translateIntToCompQueue ( int c )
        {
            switch ( c )
            {
                case 0:
                    return AgtPCIE.EPCIECompQueue.epcieCompQueue0;
                case 1:
                    return AgtPCIE.EPCIECompQueue.epcieCompQueue1;
                default:
                    return AgtPCIE.EPCIECompQueue.epcieCompQueue0;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The tab page is created unselected, with its Name copied from its title.
        /// </summary>
        private Crownwood.DotNetMagic.Controls.TabPage createDefaultTabPage(string title)
        {
            Crownwood.DotNetMagic.Controls.TabPage retval = new Crownwood.DotNetMagic.Controls.TabPage(title);
            retval.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            retval.Location = new System.Drawing.Point(0, 25);
            retval.Name = retval.Title;
            retval.Selected = false;
            retval.Visible = true;
            return retval;
        }

        /// <summary>
        /// Builds one queue control and one tab per hardware queue, then fills the tab control. The
        /// closing Apply call runs while _changed is still false, because the constructor clears it
        /// only afterwards. So b_apply_Click_do returns at once unless a queue has already raised
        /// CompletionQueueChanged.
        /// </summary>
        private void initown()
        {
            queues = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.CompletionSetupDialogs.CompletionSetupQueue[HW_QUEUE_COUNT];
            queuetabs = new Crownwood.DotNetMagic.Controls.TabPage[HW_QUEUE_COUNT];
            for (int queue = 0; queue < HW_QUEUE_COUNT; queue++)
            {
                queues[queue] = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.CompletionSetupDialogs.CompletionSetupQueue(this, translateIntToCompQueue(queue));
                queues[queue].Dock = System.Windows.Forms.DockStyle.Fill;

                queuetabs[queue] = createDefaultTabPage(queues[queue].QueueTitle);
                queuetabs[queue].Controls.Add(queues[queue]);
                // An edit in any queue lands in completionQueueDataChanged, which marks the whole
                // page changed.
                queues[queue].CompletionQueueChanged += new EventHandler(this.completionQueueDataChanged);
            }
            updateDisplay();
            b_apply_Click (null,null);
        }

        /// <summary>
        /// Rebuilds the tab list from scratch on each call and refreshes every queue control.
        /// </summary>
        private void updateDisplay()
        {
            this.mi_file_export.Enabled = Visible;
            this.mi_file_import.Enabled = Visible;

            this.tbb_file_export.Enabled = Visible;
            this.tbb_file_import.Enabled = Visible;

            tab_queues.SuspendLayout();
            this.tab_queues.TabPages.Clear();
            for (int queue = 0; queue < queuetabs.Length; queue++)
            {
                // Queue 0's tab is always shown; queue 1's tab is shown only when the
                // completion-setup feature entry reports getSupportAllQueues. A hidden queue still
                // exists, is still refreshed below, and still takes part in apply, discard, import
                // and export.
                if (queue == 0 ||
                    ((CompletionSetupFeatureTableItem)FeatureTable.getFeature(FeatureTable.FEATURES.COMPLETION_SETUP)).getSupportAllQueues())
                {
                    tab_queues.TabPages.Add(queuetabs[queue]);
                }
                // Runs for every queue, whether or not its tab was added.
                queues[queue].updateDisplay();
            }
            tab_queues.ResumeLayout();
        }

        /// <summary>
        /// A menu entry and its matching toolbar button use the same index into the menu image
        /// list, so both show the same icon.
        /// </summary>
        private void setIconsAndToolTipTexts()
        {
            ImageList.ImageCollection maincollection = this.MenuImageList.Images;

            //Files Menu Entries
            mi_file_import.ImageList = TestFather.MenuImageList;
            mi_file_import.ImageIndex = 14;
            // Menu entries and toolbar buttons are wired to the same handlers, so both paths run
            // identical import and export code.
            mi_file_import.Click += new EventHandler(mi_file_import_Click);

            mi_file_export.ImageList = TestFather.MenuImageList;
            mi_file_export.ImageIndex = 15;
            mi_file_export.Click += new EventHandler(mi_file_export_Click);

            //MenuItem Buttons
            this.tbb_file_import.ButtonStyle = ButtonStyle.PushButton;
            this.tbb_file_import.Image = maincollection[14];
            this.tbb_file_import.Click += new System.EventHandler(mi_file_import_Click);

            tbb_file_import.Tooltip = "Import Completions";
            this.tbb_file_import.Text = "";

            this.tbb_file_export.ButtonStyle = ButtonStyle.PushButton;
            this.tbb_file_export.Image = maincollection[15];
            this.tbb_file_export.Click += new System.EventHandler(mi_file_export_Click);

            tbb_file_export.Tooltip = "Export Completions";
            this.tbb_file_export.Text = "";


            tbb_edit_insert_below_line.ButtonStyle = ButtonStyle.PushButton;
            tbb_edit_insert_below_line.Image = maincollection[11];
            tbb_edit_insert_below_line.Click += new EventHandler(this.mi_insert_below_line_Clicked);
            tbb_edit_insert_below_line.Text = "";

            tbb_edit_insert_above_line.ButtonStyle = ButtonStyle.PushButton;
            tbb_edit_insert_above_line.Image = maincollection[12];
            tbb_edit_insert_above_line.Click += new EventHandler(this.mi_insert_above_line_Clicked);
            tbb_edit_insert_above_line.Text = "";

            tbb_edit_delete_line.ButtonStyle = ButtonStyle.PushButton;
            tbb_edit_delete_line.Image = maincollection[13];
            tbb_edit_delete_line.Click += new EventHandler(this.mi_delete_line_Clicked);
            tbb_edit_delete_line.Text = "";
        }


        /// <summary>
        /// Write-only pass-throughs to the edit-line toolbar buttons; they keep no state of their
        /// own.
        /// </summary>
        internal string Insert_Below_ToolTip
        {
            set { tbb_edit_insert_below_line.Tooltip = value; }
        }
        internal bool Insert_Below_Enable
        {
            set { tbb_edit_insert_below_line.Enabled = value; }
        }
        internal string Insert_Above_ToolTip
        {
            set { tbb_edit_insert_above_line.Tooltip = value; }
        }
        internal bool Insert_Above_Enable
        {
            set { tbb_edit_insert_above_line.Enabled = value; }
        }
        internal string Delete_ToolTip
        {
            set { tbb_edit_delete_line.Tooltip = value; }
        }
        internal bool Delete_Enable
        {
            set { tbb_edit_delete_line.Enabled = value; }
        }

        /// <summary>
        /// Forwards to the queue whose tab is selected. If the selection matches no tab, nothing
        /// happens. The other edit handlers, copy, paste and tab selection use the same lookup.
        /// </summary>
        private void mi_insert_below_line_Clicked(object sender, EventArgs e)
        {
            for (int queue = 0; queue < queuetabs.Length; queue++)
            {
                if (tab_queues.SelectedTab == queuetabs[queue])
                {
                    queues[queue].b_insert_below_line_Click(sender, e);
                    return;
                }
            }
        }

        private void mi_insert_above_line_Clicked(object sender, EventArgs e)
        {
            for (int queue = 0; queue < queuetabs.Length; queue++)
            {
                if (tab_queues.SelectedTab == queuetabs[queue])
                {
                    queues[queue].b_insert_above_line_Click(sender, e);
                    return;
                }
            }
        }

        private void mi_delete_line_Clicked(object sender, EventArgs e)
        {
            for (int queue = 0; queue < queuetabs.Length; queue++)
            {
                if (tab_queues.SelectedTab == queuetabs[queue])
                {
                    queues[queue].b_delete_line_Click(sender, e);
                    return;
                }
            }
        }

        #region Import/Export Handlers, Methods
        /// <summary>
        /// Hands only the two completion-queue items to TestFather's import, so only this page's
        /// queues are requested.
        /// </summary>
        internal void mi_file_import_Click(object sender, EventArgs e)
        {
            ExerciserTest tf = TestFather;
            tf.importTest(new SaveControl.SAVEITEMS[] { SaveControl.SAVEITEMS.COMPLETION_QUEUE_0, SaveControl.SAVEITEMS.COMPLETION_QUEUE_1 });
        }

        /// <summary>
        /// Hands only the two completion-queue items to TestFather's export.
        /// </summary>
        internal void mi_file_export_Click(object sender, EventArgs e)
        {
            ExerciserTest tf = TestFather;
            tf.exportTest(new SaveControl.SAVEITEMS[] { SaveControl.SAVEITEMS.COMPLETION_QUEUE_0, SaveControl.SAVEITEMS.COMPLETION_QUEUE_1 });
        }
        #endregion

        /// <summary>
        /// When online, each queue reloads its lines from device memory, with one progress step per
        /// queue.
        /// </summary>
        private void readCompletionLines()
        {
            if (TestFather.TestMode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
            {
                for (int i = 0; i < queues.Length; i++)
                {
                    TestFather.ProgressF.nextStep("Reading Completion Behavior Memory for " + queues[i].QueueTitle);
                    queues[i].read_completionlines();
                }
            }
     
            // Forcing the flag true lets b_apply_Click_do(false) get past its early return. It
            // stores the current contents as the Cancel baseline without writing them back, then
            // clears the flag. Offline, only the snapshot is taken.
            ChangedStatus = true;
            b_apply_Click_do(false);
        }

        #endregion

        #region Event handlers
        /// <summary>
        /// Writes every queue to hardware, but only when online. Apply, by contrast, writes only
        /// queues whose Changed flag is set.
        /// </summary>
        private void writeCompletionLines()
        {
            if (TestFather.TestMode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
            {
                for (int i = 0; i < queues.Length; i++)
                {
                    TestFather.ProgressF.nextStep("Writing Completion Behavior Memory for " + queues[i].QueueTitle);
                    queues[i].write_completionlines();
                }
            }
        }

        private void completionQueueDataChanged(object sender, System.EventArgs e)
        {
            ChangedStatus = true;
        }

        #region ApplyDiscard
        /// <summary>
        /// Apply is needed exactly while ChangedStatus is true.
        /// </summary>
        public bool applyChangesNeeded()
        {
            return ChangedStatus;
        }
        /// <summary>
        /// With no pending changes it returns true without asking. Otherwise, Yes applies and No
        /// discards, and both return true. Cancel or any other answer returns false and leaves the
        /// edits pending.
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

                    case DialogResult.Cancel:
                    default:
                        return false;

                }
            }
            return true;
        }
        /// <summary>
        /// The dialog's result is ignored; the display is rebuilt whatever the user chose.
        /// </summary>
        public void InvalidateContent()
        {
            applyChanges();
            updateDisplay();
        }
        /// <summary>
        /// Accepts every user level change without checks.
        /// </summary>
        public bool acceptUserLevelChange(FeatureTable.FEATURE_MODES newusermode)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// With write_hw false, as after a hardware read, it only snapshots. With true, and only
        /// when online, it also writes each queue whose Changed flag is set. It does nothing at all
        /// while ChangedStatus is false.
        /// </summary>
        private void b_apply_Click_do(bool write_hw)
        {
            if (!ChangedStatus)
                return;

            savesettings = new StringBuilder(10000);
            // Wraps getContentAsXML in an exerciser_setup root that carries the schema namespace
            // b_discard_Click validates against, so Cancel can read the snapshot back through the
            // same schema.
            savesettings.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n"+
                "<exerciser_setup \n"+
                "xmlns=\"http://tempuri.org/exerciser_setup.xsd\"" + "\n" +
                "xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\"" + "\n" +
                "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" >\n\n\n");

            savesettings.Append(getContentAsXML(SaveControl.ALL_SAVEITEMS) + "\n");
            

            savesettings.Append("</exerciser_setup>\n");


            if (TestFather.TestMode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
            {
                if (write_hw)
                {
                    for (int queue = 0; queue < queues.Length; queue++)
                    {
                        if (queues[queue].Changed)
                        {
                            queues[queue].write_completionlines();

                        }
                        // Per-queue Changed flags are cleared only on this online write path;
                        // offline they stay set.
                        queues[queue].Changed = false;
                    }
                }
            }
            // Clearing the flag also disables Apply through the setter.
            ChangedStatus = false;
        }

        /// <summary>
        /// Also called from initown, applyChanges and setContentFromXML; each of those calls
        /// requests a hardware write.
        /// </summary>
        private void b_apply_Click(object sender, System.EventArgs e)
        {
            b_apply_Click_do(true);
        }

        private void b_discard_Click(object sender, System.EventArgs e)
        {
            // With no snapshot there is nothing to restore, so the flag is cleared, Apply is
            // disabled and the queues keep their edits.
            if (savesettings == null)
            {
                ChangedStatus = false;
                return;
            }

            // The progress display is stopped in finally only if startProgress reported that it
            // began it.
            bool progress = TestFather.ProgressF.startProgress("Discarding Changes", 10, false);
            TestFather.ProgressF.nextStep("Calculating Changes");

            XmlValidatingReader reader = null;
            try
            {
                // Parses the snapshot with schema validation. Each CompletionSetup element hands
                // the reader to setContentFromXML, which restores the queues and applies again.
                // That makes the restored contents the new baseline and, when online, writes the
                // changed queues back.
                reader = new XmlValidatingReader(new XmlTextReader(new StringReader(savesettings.ToString())));
                reader.ValidationType = ValidationType.Schema;
                reader.Schemas.Add("http://tempuri.org/exerciser_setup.xsd", new XmlTextReader(TestFather.getXMLSchemaStream()));

                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element: // The node is an element.
                            switch (reader.Name)
                            {
                                case "CompletionSetup":
                                    setContentFromXML(reader,SaveControl.ALL_SAVEITEMS);
                                    break;
                            }
                            break;
                    }
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                if (progress)
                    TestFather.ProgressF.stopProgress();

            }
            // Cleared even when parsing threw, so a failed restore still leaves Apply disabled,
            // with the queues in whatever state the reader had reached.
            ChangedStatus = false;
        }
        #endregion

        #region import/export support

        /// <summary>
        /// Registers both completion-queue items with the SaveControl, each passed false.
        /// </summary>
        public void updateSaveControl(ref SaveControl savecontrol)
        {
            savecontrol.AddSaveItem(SaveControl.SAVEITEMS.COMPLETION_QUEUE_0, false);
            savecontrol.AddSaveItem(SaveControl.SAVEITEMS.COMPLETION_QUEUE_1, false);
        }

        /// <summary>
        /// Returns an empty string when neither queue item is requested. Otherwise it emits one
        /// CompletionQueue element per selected queue inside CompletionSetup. Example: with only
        /// COMPLETION_QUEUE_1 in itemstoload, queue 0 fails its check, and the output is
        /// CompletionSetup holding just queue="1".
        /// </summary>
        public string getContentAsXML(SaveControl.SAVEITEMS[] itemstoload)
        {
            if (!SaveControl.checkForItemInList(itemstoload, SaveControl.SAVEITEMS.COMPLETION_QUEUE_0) &&
                !SaveControl.checkForItemInList(itemstoload, SaveControl.SAVEITEMS.COMPLETION_QUEUE_1))
                return "";

            StringBuilder retval = new StringBuilder(100000);

            retval.Append("<CompletionSetup>\n");

            for (int queue = 0; queue < queues.Length; queue++)
            {
                // The two nested ifs act as one AND. Each condition filters only its own index, so
                // queue 0 needs COMPLETION_QUEUE_0, queue 1 needs COMPLETION_QUEUE_1, and any
                // other index passes both.
                if ( queue != 0 || SaveControl.checkForItemInList(itemstoload,SaveControl.SAVEITEMS.COMPLETION_QUEUE_0))
                if (queue != 1 || SaveControl.checkForItemInList(itemstoload, SaveControl.SAVEITEMS.COMPLETION_QUEUE_1))
                {
                    retval.Append("<CompletionQueue queue=\"" + queue + "\">\n");
                    retval.Append(queues[queue].getContentAsXML() + "\n");
                    retval.Append("</CompletionQueue>\n");
                }


            }

            retval.Append("</CompletionSetup>");

            return retval.ToString();
        }

        /// <summary>
        /// Reads forward from the reader's current position to the closing CompletionSetup tag,
        /// loading each selected CompletionQueue element into the queue with that index.
        /// </summary>
        public void setContentFromXML(System.Xml.XmlValidatingReader reader, SaveControl.SAVEITEMS[] itemstoload)
        {
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name == "CompletionQueue")
                        {
                            // int.Parse throws when the attribute is missing or not a number, and
                            // an index outside queues throws FormatException. Either one aborts
                            // the load, with queues already read left replaced.
                            int queue = int.Parse(reader.GetAttribute("queue"));
                            if (queue < 0 || queue >= queues.Length)
                                throw (new FormatException("Too many completion queues are defined in file."));
                            // A queue not listed in itemstoload is skipped, and the outer loop
                            // steps over its child nodes.
                            if (queue != 0 ||SaveControl.checkForItemInList(itemstoload,SaveControl.SAVEITEMS.COMPLETION_QUEUE_0))
                            if (queue != 1 ||SaveControl.checkForItemInList(itemstoload, SaveControl.SAVEITEMS.COMPLETION_QUEUE_1))
                            {
                            // Marked changed before loading, so the apply at the closing tag gets
                            // past its ChangedStatus check.
                            ChangedStatus = true;
                            queues[queue].setContentFromXML(reader);
                            }
                        }
                        break;

                    case XmlNodeType.EndElement:
                        // The closing tag triggers an apply, which rebuilds the snapshot and, when
                        // online, writes the changed queues. If the stream ends before this tag,
                        // the loop exits without applying and the page stays marked changed.
                        if (reader.Name == "CompletionSetup")
                        {
                            b_apply_Click(this, new EventArgs());// is stored for discard
                            return;
                        }
                        break;

                    default:
                        break;
                }

            }
        }
        #endregion

        /// <summary>
        /// Refreshes only the queue whose tab is now selected.
        /// </summary>
        private void tab_queues_SelectionChanged(Crownwood.DotNetMagic.Controls.TabControl sender, Crownwood.DotNetMagic.Controls.TabPage oldpage, Crownwood.DotNetMagic.Controls.TabPage newpage)
        {
            for (int queue = 0; queue < queuetabs.Length; queue++)
            {
                if (tab_queues.SelectedTab == queuetabs[queue])
                {
                    queues[queue].updateDisplay();
                    return;
                }
            }
        }

        private void CompletionSetupDisplay_VisibleChanged(object sender, System.EventArgs e)
        {
            updateDisplay();
        }

        /// <summary>
        /// Opens the help topic that the constructor set on helpProvider1 for this control.
        /// </summary>
        private void b_help_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Help.ShowHelp(this, helpProvider1.HelpNamespace, helpProvider1.GetHelpNavigator(this), helpProvider1.GetHelpKeyword(this));
        }

        #region Implement content support interface

        /// <summary>
        /// Copies from the queue on the selected tab; if the selection matches no tab, nothing is
        /// copied.
        /// </summary>
        public void CopyToClipBoard()
        {
            for (int queue = 0; queue < queuetabs.Length; queue++)
            {
                if (tab_queues.SelectedTab == queuetabs[queue])
                {
                    queues[queue].CopyToClipboard();
                    return;
                }
            }
        }

        /// <summary>
        /// Pastes into the queue on the selected tab; if the selection matches no tab, the content
        /// is dropped.
        /// </summary>
        public void PasteFromClipBoard(string content)
        {
            for (int queue = 0; queue < queuetabs.Length; queue++)
            {
                if (tab_queues.SelectedTab == queuetabs[queue])
                {
                    queues[queue].PasteFromClipboard(content);
                    return;
                }
            }
        }

        /// <summary>
        /// Copy and paste are always reported as supported, even though the forwarders above do
        /// nothing without a matching selected tab.
        /// </summary>
        public bool SupportsCopy
        {
            get
            {
                return true;
            }
        }

        public bool SupportsPaste
        {
            get
            {
                return true;
            }
        }
        #endregion       
    }
}
