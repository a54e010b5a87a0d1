/****************************************************************************************
 * Module:  ConfigSpaceDisplay.cs
 *
 * Description:
 *      implements class ConfigSpaceDisplay
 *      a gui to display the PCI Express Config Space
 ****************************************************************************************/

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AgtPCIE;
using System.Xml;
using System.Text;
using Crownwood.DotNetMagic.Controls;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs;
using System.Timers;
using TabPage = Crownwood.DotNetMagic.Controls.TabPage;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Summary description for PCIE_ConfigSpaceDisplay.
	/// </summary>
	public class ConfigSpaceDisplay : System.Windows.Forms.UserControl, TestPage
	{
        public static string PAGE_NAME = "Config Space";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Docked at the bottom, this panel holds the three colour legend labels, which are shown
        /// only while a capability tab is selected.
        /// </summary>
        private System.Windows.Forms.Panel panel_buttons;
        private System.Windows.Forms.Panel panel_document_manager;
        private Crownwood.DotNetMagic.Controls.TabControl tab_capabilities;

        /// <summary>
        /// Supplies the progress display, the port handle and the exerciser that the mode change
        /// handler and the hardware read use.
        /// </summary>
        private ExerciserTest testfather;
        public ExerciserTest TestFather { get { return this.testfather; } }
        
        private System.Windows.Forms.Label l_color2;
        private System.Windows.Forms.Label l_color1;
        private System.Windows.Forms.Label l_color0;
        private ConfigSpaceDialogs.ConfigSpaceMaster _csm;
        /// <summary>
        /// Setting a non-null master hooks its structure-changed event, which rebuilds every tab,
        /// and its CapDisplay event, which brings the tab holding a given capability to the front.
        /// </summary>
        private ConfigSpaceDialogs.ConfigSpaceMaster CSM
        {
            get{ return _csm;}
            set
            {
                this._csm = value;
                if (this._csm!=null)
                {
                    this._csm.configSpaceStructureChanged += new EventHandler(CSM_configSpaceStructureChanged);
                    this._csm.CapDisplay += new ConfigSpaceMaster.CapDisplayHandler(CSM_ConfigSpaceDisplayCap);
                }
            }
        }
        /// <summary>
        /// Stands in for the whole tab set when building the overview or capability tabs throws, so
        /// the page shows a red notice instead of a half-built tab list.
        /// </summary>
        private class ErrorTab : System.Windows.Forms.UserControl
        {
            private System.Windows.Forms.Label errorlabel;
            public ErrorTab()
            {
                errorlabel = new System.Windows.Forms.Label();
                errorlabel.Text = "config space not able to analyse and display";
                errorlabel.AutoSize = true;
                errorlabel.BackColor = System.Drawing.Color.Red;
                this.Dock = System.Windows.Forms.DockStyle.Fill;
                this.Resize +=new EventHandler(this_resize);
                
                this.Controls.Add(errorlabel);
            }

            private void this_resize(object sender, System.EventArgs e)
            {
                // Keeps the label centred: for a 400x300 tab and a 200x20 label, the label goes to
                // (100, 140).
                this.errorlabel.Location = new Point(
                    (int)(this.Size.Width  - this.errorlabel.Size.Width )/2,
                    (int)(this.Size.Height - this.errorlabel.Size.Height)/2);
            }

        }

        /// <summary>
        /// A single delegate instance is kept so that the handler added to the exerciser's
        /// ConfigSpaceChanged event in the mode change handler can later be removed by the
        /// Exerciser setter and by unregisterCallbacksFromExerciser.
        /// </summary>
        private AgtPCIE.IAgtPCIEExerciserEvents_ConfigSpaceChangedEventHandler _configspaceChangedEventHandler;

        private System.Windows.Forms.Panel p_apply;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button b_help;

        public string PageName {get{ return PAGE_NAME;}}
        public ExerciserTest.TEST_PAGE PageID {get{return ExerciserTest.TEST_PAGE.TEST_PAGE_CONFIGSPACE;}}

        /// <summary>
        /// InitializeComponent must run first because it creates helpProvider1. The timer and event
        /// delegate are then ready before the master's events can call back into this page, and
        /// displayCapabilities builds the first tabs.
        /// </summary>
        public ConfigSpaceDisplay(ExerciserTest test)
        {
            InitializeComponent();
            helpProvider1.HelpNamespace = HelperFunctions.HelpNamespaceGet();
            helpProvider1.SetHelpKeyword(this, "PCIEExerciserGUI.chm::/topics/Config_Space.htm");
            helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);

            this.testfather = test;

            // A burst of lost-events updates is replayed once, 500 ms after the last one, on the
            // UI thread.
            this._timer = new System.Timers.Timer(500);
            // With AutoReset off, each Start gives at most one Elapsed call.
            this._timer.AutoReset = false;
            this._timer.SynchronizingObject = this;
            this._timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
            this._configspaceChangedEventHandler = new AgtPCIE.IAgtPCIEExerciserEvents_ConfigSpaceChangedEventHandler(this.configSpaceUpdate);

            // Assigning through the property, not the field, is what subscribes this page to the
            // master's events.
            this.CSM = new ConfigSpaceMaster(test);
            test.modeStatusChanged += new ExerciserTest.modeStatusChangedHandler(testFatherModeChangedHandler);
            this.displayCapabilities();
        }

        private AgtPCIE.AgtPCIEExerciser _exerciser = null;

        /// <summary>
        /// Drops the config space subscription of the previous exerciser; the mode change handler
        /// subscribes the new one once the space has been read.
        /// </summary>
        public AgtPCIE.AgtPCIEExerciser Exerciser
        {
            set
            {
                if (this._exerciser != null)
                    this._exerciser.ConfigSpaceChanged -= this._configspaceChangedEventHandler;
                this._exerciser = value;
            }
        }

        /// <summary>
        /// This page adds no menu entries and no toolbar buttons.
        /// </summary>
        public MainWindow.MenuItemTransporter[] getMenuItems()
        {
            return new MainWindow.MenuItemTransporter[0];
        }
        public Crownwood.DotNetMagic.Controls.Command.CommandBase[] getToolBarButtons()
        {
            return null;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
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
            this.panel_buttons = new System.Windows.Forms.Panel();
            this.l_color0 = new System.Windows.Forms.Label();
            this.l_color2 = new System.Windows.Forms.Label();
            this.l_color1 = new System.Windows.Forms.Label();
            this.panel_document_manager = new System.Windows.Forms.Panel();
            this.tab_capabilities = new Crownwood.DotNetMagic.Controls.TabControl();
            this.p_apply = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.b_help = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.panel_buttons.SuspendLayout();
            this.panel_document_manager.SuspendLayout();
            this.p_apply.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_buttons
            // 
            this.panel_buttons.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_buttons.Controls.Add(this.l_color0);
            this.panel_buttons.Controls.Add(this.l_color2);
            this.panel_buttons.Controls.Add(this.l_color1);
            this.panel_buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel_buttons.Location = new System.Drawing.Point(0, 464);
            this.panel_buttons.Name = "panel_buttons";
            this.panel_buttons.Size = new System.Drawing.Size(712, 56);
            this.panel_buttons.TabIndex = 0;
            // 
            // l_color0
            // 
            this.l_color0.BackColor = System.Drawing.SystemColors.Window;
            this.l_color0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_color0.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.l_color0.Location = new System.Drawing.Point(4, 6);
            this.l_color0.Name = "l_color0";
            this.l_color0.Size = new System.Drawing.Size(300, 14);
            this.l_color0.TabIndex = 2;
            this.l_color0.Text = "field set with default access mask (see PCI Express Specification)";
            // 
            // l_color2
            // 
            this.l_color2.BackColor = System.Drawing.Color.LightBlue;
            this.l_color2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_color2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.l_color2.Location = new System.Drawing.Point(4, 21);
            this.l_color2.Name = "l_color2";
            this.l_color2.Size = new System.Drawing.Size(300, 14);
            this.l_color2.TabIndex = 1;
            this.l_color2.Text = "field set with \'rw\' access mask (complete r/w access)";
            // 
            // l_color1
            // 
            this.l_color1.BackColor = System.Drawing.Color.Yellow;
            this.l_color1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.l_color1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.l_color1.Location = new System.Drawing.Point(4, 36);
            this.l_color1.Name = "l_color1";
            this.l_color1.Size = new System.Drawing.Size(300, 14);
            this.l_color1.TabIndex = 0;
            this.l_color1.Text = "field has mixed \'default\'/\'rw\' access mask";
            // 
            // panel_document_manager
            // 
            this.panel_document_manager.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_document_manager.Controls.Add(this.tab_capabilities);
            this.panel_document_manager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_document_manager.Location = new System.Drawing.Point(0, 0);
            this.panel_document_manager.Name = "panel_document_manager";
            this.panel_document_manager.Size = new System.Drawing.Size(712, 464);
            this.panel_document_manager.TabIndex = 1;
            // 
            // tab_capabilities
            // 
            this.tab_capabilities.BoldSelectedPage = true;
            this.tab_capabilities.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab_capabilities.Location = new System.Drawing.Point(0, 0);
            this.tab_capabilities.Multiline = true;
            this.tab_capabilities.Name = "tab_capabilities";
            this.tab_capabilities.OfficeDockSides = false;
            this.tab_capabilities.PositionTop = true;
            this.tab_capabilities.Size = new System.Drawing.Size(710, 462);
            this.tab_capabilities.Style = Crownwood.DotNetMagic.Common.VisualStyle.IDE;
            this.tab_capabilities.TabIndex = 0;
            this.tab_capabilities.TextTips = true;
            this.tab_capabilities.SelectionChanged += new Crownwood.DotNetMagic.Controls.SelectTabHandler(this.tab_capabilities_TabIndexChanged);
            // 
            // p_apply
            // 
            this.p_apply.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_apply.Controls.Add(this.panel1);
            this.p_apply.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_apply.Location = new System.Drawing.Point(0, 520);
            this.p_apply.Name = "p_apply";
            this.p_apply.Size = new System.Drawing.Size(712, 32);
            this.p_apply.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.b_help);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(438, 0);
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
            // ConfigSpaceDisplay
            // 
            this.Controls.Add(this.panel_document_manager);
            this.Controls.Add(this.panel_buttons);
            this.Controls.Add(this.p_apply);
            this.Name = "ConfigSpaceDisplay";
            this.Size = new System.Drawing.Size(712, 552);
            this.panel_buttons.ResumeLayout(false);
            this.panel_document_manager.ResumeLayout(false);
            this.p_apply.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
        #region save content handling

        /// <summary>
        /// Registers the config space setup as one of the items a save can include.
        /// </summary>
        public void updateSaveControl(ref SaveControl savecontrol)
        {
            savecontrol.AddSaveItem(SaveControl.SAVEITEMS.CONFIGSPACE_SETUP, false);
        }
        /// <summary>
        /// Returns an empty string unless the config space setup is among the requested items.
        /// Otherwise it returns a ConfigSpace element holding Data and Mask elements, each in the
        /// text form written by ConfigSpaceToString. The elements are left empty when there is no
        /// master.
        /// </summary>
        public string getContentAsXML(SaveControl.SAVEITEMS[] itemstosave)
        {
            if (!SaveControl.checkForItemInList(itemstosave, SaveControl.SAVEITEMS.CONFIGSPACE_SETUP))
                return "";

            string retstr = "<ConfigSpace>\n";
            if (this.CSM == null)
                retstr += "<Data/>\n<Mask/>\n";
            else
                retstr += "<Data>\n" + ConfigSpaceToString(CSM.ConfigSpace) +"\n</Data>\n<Mask>\n"+ ConfigSpaceToString(CSM.ConfigSpaceMask) +"\n</Mask>\n";
            
            retstr += "</ConfigSpace>";

            return retstr;
        }
        /// <summary>
        /// Reads until the closing ConfigSpace tag, or to the end of the stream. Each Data or Mask
        /// element replaces the whole matching array, so offsets not listed become zero. The result
        /// is written to hardware in both cases. ReadElementString moves past the element's end
        /// tag, so only the outer end tag reaches the EndElement case.
        /// </summary>
        public void setContentFromXML(XmlValidatingReader reader, SaveControl.SAVEITEMS[] itemstosave)
        {
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (SaveControl.checkForItemInList(itemstosave, SaveControl.SAVEITEMS.CONFIGSPACE_SETUP))
                        {
                            if (reader.Name == "Data")
                            {
                                if (this.CSM!=null)
                                    this.CSM.ConfigSpace = getConfigSpaceFromString(reader.ReadElementString());
                            }
                            else if (reader.Name == "Mask")
                            {
                                if (this.CSM!=null)
                                    this.CSM.ConfigSpaceMask = getConfigSpaceFromString(reader.ReadElementString());
                            }
                        }
                    break;

                    case XmlNodeType.EndElement:
                        if (reader.Name == "ConfigSpace")
                        {
                            CSM.writeConfigSpaceToHardware();
                            return; //all handled
                        }
                        break;
                }
            }

            CSM.writeConfigSpaceToHardware();
        }
        /// <summary>
        /// Writes one line per non-zero dword as byte offset and value in lower-case hex. For
        /// example, data[3] = 0x12345678 gives "0xc:0x12345678". Zero dwords are left out, and the
        /// parser restores them as zero. The cast to int still prints values of 0x80000000 and
        /// above as eight hex digits, such as 0xffffffff.
        /// </summary>
        internal static string ConfigSpaceToString(uint[] data)
        {
            System.Text.StringBuilder retstr = new System.Text.StringBuilder(200);
            for (int i=0; i<data.Length; i++)
            {
                if (data[i]!=0)
                {
                    retstr.Append("0x"+Convert.ToString((uint)(i*4),16)+":");
                    retstr.Append("0x"+Convert.ToString((int)data[i],16)+"\n");
                }
            }
            return retstr.ToString();
        }
        /// <summary>
        /// Builds a 1024-dword array, which covers 4096 bytes, and starts with every entry zero. A
        /// null string returns that zero array.
        /// </summary>
        internal static uint[] getConfigSpaceFromString(string str)
        {
            uint[] retval = new uint[1024];

            if (str == null)
                return retval;

            string[] temp = str.Split('\n');
            String[] line = null;
            uint offset;
            uint value;
            foreach (string cur_line in temp)
            {
                try
                {
                    line = cur_line.Split(':');
                    // Lines that do not split into exactly two parts on ':', such as the blank
                    // lines around the data, are skipped.
                    if (line.Length != 2) continue;
          
                    // Substring(2) removes the "0x" prefix. The byte offset is converted to a
                    // dword index, so "0xc" gives 12, which gives index 3. An offset past 0xffc
                    // fails on the array index.
                    offset = Convert.ToUInt32(line[0].Trim().Substring(2),16);
                    if (offset % 4 !=0)
                        throw new System.FormatException("exception analysing configspace-string-representation\naddresses for configspace have to be DW-aligned\nvalue "+offset+" is not DW-aligned");
                    offset = offset / 4;
                    value  = Convert.ToUInt32(line[1].Trim().Substring(2),16);
                    retval[offset] = value;
                } 
                catch (Exception e)
                {
                    // Any failure, including a bad hex digit, a short line, a misaligned offset or
                    // an out-of-range offset, reaches the caller as a FormatException that carries
                    // the original message.
                    throw new System.FormatException(e.Message);
                }
            }
            return retval;
        }

        #endregion
        /// <summary>
        /// In online mode the page reads the whole space from hardware first and subscribes to
        /// change events only afterwards, so updates apply to a freshly read space. In any other
        /// mode the master re-analyses the data it already holds. All exceptions here are
        /// swallowed.
        /// </summary>
        private void testFatherModeChangedHandler(ExerciserTest sender, ExerciserTest.TEST_MODES mode)
        {   
            try
            {
                if (mode==ExerciserTest.TEST_MODES.TEST_MODE_ONLINE) //read and display data form hardware
                {
                    TestFather.ProgressF.nextStep("Reading Config Space From Hardware");
                    this.readCompleteConfigSpaceFromHardware();
                    TestFather.Exerciser.ConfigSpaceChanged += this._configspaceChangedEventHandler;
                }
                else
                {
                    CSM.analyseConfigSpace();
                }
            }
            catch(Exception ex)
            {}
        }
        /// <summary>
        /// Exceptions, for example when there is no exerciser, are ignored.
        /// </summary>
        public void unregisterCallbacksFromExerciser()
        {
            try {TestFather.Exerciser.ConfigSpaceChanged -= this._configspaceChangedEventHandler;}
            catch(Exception ex) {}
        }
        /// <summary>
        /// Forwards the request to the master, or returns null when there is none.
        /// </summary>
        public object[] getFriendInformation(object[] request)
        {
            if (CSM!=null)
                return CSM.getFriendInformation(request);
            return null;
        }
        private void CSM_configSpaceStructureChanged(Object sender, EventArgs e)
        {
            this.displayCapabilities();
        }
        /// <summary>
        /// Selects the tab page whose controls contain the given capability. If no tab contains it,
        /// the selection is left unchanged.
        /// </summary>
        private void CSM_ConfigSpaceDisplayCap(ConfigSpaceCapability cap)
        {
            try
            {
                foreach (TabPage tp in this.tab_capabilities.TabPages)
                {
                    if (tp.Controls.Contains(cap))
                        this.tab_capabilities.SelectedTab = tp;
                }
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// The page is named after its title and added hidden and unselected; displayCapabilities
        /// selects the page that should show.
        /// </summary>
        private TabPage addTabPage(string title)
        {
            TabPage retval = new TabPage(title);

            retval.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            retval.Location = new System.Drawing.Point(0, 25);
            retval.Name  = retval.Title;

            retval.Selected = false;        
            retval.Visible = false;
            
            tab_capabilities.TabPages.Add(retval);
            return retval;            
        }
        /// <summary>
        /// Rebuilds the tab set from the master: an Overview tab holding the master itself, then
        /// one tab per capability. If any of this throws, the whole set is replaced by a single
        /// Overview tab with the error notice. Either way at least one tab exists, so the
        /// reselection below can always index it. The SuspendLayout here is matched by the
        /// ResumeLayout at the end.
        /// </summary>
        public void displayCapabilities()
        {
            this.SuspendLayout();
            
            //save current page selected
            int idx = this.tab_capabilities.SelectedIndex;
            string pageName = "";
            
            if (idx >=0)
            {
                try
                {
                    pageName = this.tab_capabilities.TabPages[idx].Title;
                }
                catch (Exception e)
                {
                }
            }

            // Clearing first moves the master and capability controls out of their old pages
            // before they are added to the new ones.
            this.tab_capabilities.TabPages.Clear();

            TabPage tabpage;
            try
            {
                //add ConfigSpace-Overview-Tab
                tabpage = addTabPage("Overview");
                CSM.Dock = DockStyle.Fill;
                tabpage.Controls.Add(CSM);

                //Capabilities-Tabs
                ConfigSpaceCapability[] capabilities = CSM.Capabilities;
                if (capabilities!=null)
                {

                    foreach (ConfigSpaceCapability cap in capabilities)
                    {
                        tabpage = addTabPage(cap.Cap_Name);
                        cap.Dock = System.Windows.Forms.DockStyle.Fill;
                        tabpage.Controls.Add(cap);
                    }
                }
            }
            catch (Exception)
            {
                this.tab_capabilities.TabPages.Clear();
                TabPage er = addTabPage("Overview"); er.Controls.Add (new ErrorTab());
            }
            //reselect old page if possible
            {
                // The previous index is kept only if the tab there still has the same title. For
                // example, if the user was on tab 2 and the rebuilt tab 2 has another capability's
                // name, selection falls back to Overview at index 0.
                int newIdx = 0;
                if (idx >=0 && idx<this.tab_capabilities.TabPages.Count)
                {
                    if (pageName == this.tab_capabilities.TabPages[idx].Title)
                        newIdx = idx;
                }

                this.tab_capabilities.SelectedIndex=newIdx;
                this.tab_capabilities.TabPages[newIdx].Selected=true;
                // Called directly so the legend visibility and scroll position match the new
                // selection even if no selection event fires.
                tab_capabilities_TabIndexChanged(this.tab_capabilities,null,null);
                this.ResumeLayout(true);
            }
        }
        private void readCompleteConfigSpaceFromHardware()
        {
            // Uses the same master call that replays lost events, passing zero offset, value and
            // mask with a lost-events count of one.
            CSM.configSpaceUpdate(TestFather.PortHandle, 0,0,0,1);
        }
        #region color legend code (tab selection changed)
        /// <summary>
        /// Index 0 is the Overview tab, which hides the legend; every capability tab shows it.
        /// </summary>
        private void tab_capabilities_TabIndexChanged(Crownwood.DotNetMagic.Controls.TabControl sender, Crownwood.DotNetMagic.Controls.TabPage oldpage, Crownwood.DotNetMagic.Controls.TabPage newpage)
        {
            if (tab_capabilities.SelectedIndex > 0) 
            {
                l_color0.Visible=true;
                l_color1.Visible=true;
                l_color2.Visible=true;
                
                try
                {
                   //at first scroll to top for repaint-issue
                   ((System.Windows.Forms.Panel)((Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.ConfigSpaceCapability)((System.Windows.Forms.Control)tab_capabilities.SelectedTab).Controls[0]).Controls[0]).AutoScrollPosition = new Point(0,0);
                }
                catch (Exception)
                {}
            }
            else 
            {
                l_color0.Visible=false;
                l_color1.Visible=false;
                l_color2.Visible=false;
            }
        }
        #endregion

        /// <summary>
        /// This page never holds pending changes, so apply always succeeds.
        /// </summary>
        public bool applyChangesNeeded()
        {
            return false;
        }
        public bool applyChanges()
        {
            return true;
        }
        /// <summary>
        /// Only refreshes the master's view; tabs are not rebuilt here.
        /// </summary>
        public void InvalidateContent()
        {
            CSM.updateDisplay();
        }

        /// <summary>
        /// A user level change is never refused.
        /// </summary>
        public bool acceptUserLevelChange(FeatureTable.FEATURE_MODES newusermode)
        {
            return true;
        }

        /// <summary>
        /// Opens the same help topic that the help provider set for this page in the constructor.
        /// </summary>
        private void b_help_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Help.ShowHelp(this, helpProvider1.HelpNamespace, helpProvider1.GetHelpNavigator(this), helpProvider1.GetHelpKeyword(this));		
        }

        /// <summary>
        /// Copy and paste do nothing, and the Supports properties report this.
        /// </summary>
        public void CopyToClipBoard()
        {
        }
        public void PasteFromClipBoard(string content)
        {
        }
        public bool SupportsCopy { get { return false; } }
        public bool SupportsPaste { get { return false; } }

        private System.Windows.Forms.HelpProvider helpProvider1;
        //workaround for lostEvents
        struct TimerParams
        {
            public int porthandle;
            public int offset;
            public int new_value;
            public int new_mask;
            public int lostEvents;
        }
        /// <summary>
        /// Holds only the arguments of the latest lost-events notification; earlier ones in the
        /// same burst are overwritten.
        /// </summary>
        private TimerParams _timerParams;
        private System.Timers.Timer _timer;
        /// <summary>
        /// Runs on the UI thread through the SynchronizingObject and replays the stored
        /// notification into the master.
        /// </summary>
        private void _timer_Elapsed(Object sender, ElapsedEventArgs e)
        {
            this.CSM.configSpaceUpdate(_timerParams.porthandle, _timerParams.offset,_timerParams.new_value,_timerParams.new_mask,_timerParams.lostEvents);
        }
        /// <summary>
        /// Handler for the exerciser's ConfigSpaceChanged event. A notification with no lost events
        /// goes straight to the master. Each one with lost events restarts the 500 ms timer and
        /// replaces the stored arguments. For example, notifications at 0, 100 and 200 ms lead to a
        /// single replay near 700 ms, using the third notification's arguments.
        /// </summary>
        public void configSpaceUpdate(int porthandle, int offset,int new_value, int new_mask, int lostEvents)
        {
            if (lostEvents != 0)
            {
                this._timer.Stop();
                this._timerParams.porthandle  = porthandle;
                this._timerParams.offset      = offset;
                this._timerParams.new_value   = new_value;
                this._timerParams.new_mask    = new_mask;
                this._timerParams.lostEvents  = lostEvents;
                this._timer.Start();
            }
            else
                this.CSM.configSpaceUpdate(porthandle, offset,new_value,new_mask,lostEvents);
        }

	}
}
