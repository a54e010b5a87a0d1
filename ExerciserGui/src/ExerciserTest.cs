/*
 * Manages one exerciser setup shown inside a panel of the main window. It builds ten setup pages
 * and shows one at a time, or an overview in their place, and supplies the menu items and toolbar
 * commands the main window merges into its own. Binding to a port swaps the device object, rewires
 * its status event and hands it to every page, then raises modeStatusChanged so listeners see the
 * online or offline mode. Setups are saved as XML assembled from each page's fragment plus setup
 * info and performance counter settings, and loaded by a schema-validated reader that passes each
 * section element to its page. The constructor fixes the call order: window and names first, then
 * the pages, then the device binding, then the initial setup load.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Drawing;
using System.Collections;
using System.Drawing.Printing;
using System.Diagnostics;
using System.Reflection;

using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Schema;

using Microsoft.Win32;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Controls.Command;
using Crownwood.DotNetMagic.Docking;
using Crownwood.DotNetMagic.Forms;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Menus;


namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{

    /// <summary>
    /// Holds one exerciser setup with its pages, menu items and toolbar commands.
    /// </summary>
    public class ExerciserTest
	{
        public const string APPLY_CHANGES_STRING = "Do you want to apply changes?";
		
    #region Global Graphics

        /// <summary>
        /// Returns the menu items of the page now shown, copied into a new array, so the result
        /// changes whenever CurrentTestPage selects another page; the setup's own items come from
        /// getMenuItems instead.
        /// </summary>
        public MainWindow.MenuItemTransporter[] getTestpageMenuItems()
        {
            ArrayList templist = new ArrayList();

            templist.AddRange(this.currentTestPage.getMenuItems());

            return (MainWindow.MenuItemTransporter[])templist.ToArray(typeof(MainWindow.MenuItemTransporter));
            
        }

        /// <summary>
        /// The same command objects are returned on every call, so when UpdateEnables or the
        /// MI_Action_* properties change their Enabled state, every menu holding them shows the
        /// change. The third argument counts upward across both menus, copy at 0 through stop at 6.
        /// </summary>
        public MainWindow.MenuItemTransporter[] getMenuItems()
        {
            ArrayList templist = new ArrayList();

            templist.Add(new MainWindow.MenuItemTransporter(mc_edit_copy, MainWindow.MENU_ITEMS.MENU_EDIT, 0));
            templist.Add(new MainWindow.MenuItemTransporter(mc_edit_paste, MainWindow.MENU_ITEMS.MENU_EDIT, 1));
            templist.Add(new MainWindow.MenuItemTransporter(mc_edit_sep1, MainWindow.MENU_ITEMS.MENU_EDIT, 2));

            templist.Add(new MainWindow.MenuItemTransporter(mi_action_link_up, MainWindow.MENU_ITEMS.MENU_ACTION, 3));
            templist.Add(new MainWindow.MenuItemTransporter(mi_action_link_sep, MainWindow.MENU_ITEMS.MENU_ACTION, 4));
            templist.Add(new MainWindow.MenuItemTransporter(mi_action_run, MainWindow.MENU_ITEMS.MENU_ACTION, 5));
            templist.Add(new MainWindow.MenuItemTransporter(mi_action_stop, MainWindow.MENU_ITEMS.MENU_ACTION, 6));
            
            return (MainWindow.MenuItemTransporter[])templist.ToArray(typeof(MainWindow.MenuItemTransporter));
        }

        /// <summary>
        /// With no current page, or a page that returns null, the result is an empty array rather
        /// than null, so callers can iterate it directly.
        /// </summary>
        public CommandBase[] getTestPageToolBar()
        {
            ArrayList templist = new ArrayList();

            if(this.currentTestPage != null)
            {
                CommandBase[] temp = this.currentTestPage.getToolBarButtons();
                if(temp != null)
                {
                    for(int i=0; i<temp.Length; i++)
                    {
                        templist.Add(temp[i]);
                    }
                }
            }
            
            return (CommandBase[])templist.ToArray(typeof(CommandBase));
        }

        /// <summary>
        /// Fixed toolbar layout: separator, link up, separator, run, stop. The separators are new
        /// objects on each call, while the three buttons are the shared fields that the constructor
        /// wires and the MI_Action_* properties enable.
        /// </summary>
        public CommandBase[] getToolBar()
        {
            ArrayList templist = new ArrayList();

            templist.Add(new SeparatorCommand());

            templist.Add(this.tbb_action_link_up);
            templist.Add(new SeparatorCommand());            

            templist.Add(this.tbb_action_run);
            templist.Add(this.tbb_action_stop);
            
            return (CommandBase[])templist.ToArray(typeof(CommandBase));
        }

        /// <summary>
        /// The constructor indexes this list with 4, 6 and 16 for run, stop and link up, so the
        /// main window's list must hold at least 17 images.
        /// </summary>
        public ImageList MenuImageList
        {
            get
            {
                return this.mainapp.MenuImageList;
            }
        }

        /// <summary>
        /// Cached copy of the main window's control object, filled on first read of AgtControl.
        /// </summary>
        AgtPCIE.AgtPCIEControl _agtControl = null;

        /// <summary>
        /// Fetched from the main window only while the cache is null, so a null answer is retried
        /// on the next read, while a non-null value is kept for the life of this setup.
        /// </summary>
        public AgtPCIE.AgtPCIEControl AgtControl
        {
            get
            {
                if(this._agtControl == null)
                    this._agtControl = this.mainapp.AgtControl;

                return this._agtControl;
            }
        }

        public AnalyzerControlConfig Master_AnalyzerControl_Config
        {
            get
            {
                return this.mainapp.Master_AnalyzerControl_Config;
            }
        }

        /// <summary>
        /// The progress display owned by this setup; page creation, loading and saving each start
        /// and stop it.
        /// </summary>
        public Progress ProgressF
        {
            get 
            {
                return this.progress;
            }
        }


        /// <summary>
        /// Set first in the constructor, because MenuImageList, AgtControl, StatusBarText and the
        /// cursor handling all read through it.
        /// </summary>
        private MainWindow mainapp = null;

        private Progress progress = new Progress();        

        /// <summary>
        /// SessionType starts at TOUPSTREAM; TestPageEnabled keeps the config space page enabled
        /// for it, and saveToFile writes the value's name into the setup info when online.
        /// </summary>
        public enum TEST_SESSION_TYPES 
        {
            TOUPSTREAM = 0,
            TODOWNSTREAM = 1,
        }

        /// <summary>
        /// Not stored anywhere; TestMode derives it from whether an exerciser object is bound.
        /// </summary>
        public enum TEST_MODES
        {
            TEST_MODE_ONLINE = 0,
            TEST_MODE_OFFLINE = 1,
        }

        /// <summary>
        /// CurrentTestPage and getFriendInformation each map every value to its page object, and
        /// the getter of CurrentTestPage returns the PageID that the shown page reports.
        /// </summary>
        public enum TEST_PAGE
        {
            TEST_PAGE_GENERAL = 0,
            TEST_PAGE_DECODER = 1,
            TEST_PAGE_CONFIGSPACE = 2,
            TEST_PAGE_VC_MAPPING = 3,
            TEST_PAGE_BLOCK_MEMORY = 4,
            TEST_PAGE_SEND_IMMEDIATE = 5,
            TEST_PAGE_COMPLETIONS = 6,
            TEST_PAGE_MEMORY = 7,
            TEST_PAGE_ERROR = 8,
            TEST_PAGE_PROTOCOL_CHECKER = 9,
        }

        ExerciserTest.TEST_SESSION_TYPES _session_type = ExerciserTest.TEST_SESSION_TYPES.TOUPSTREAM;

        /// <summary>
        /// The setter refreshes only the page now shown; hidden pages pick up the new session type
        /// when CurrentTestPage selects them, because that setter also calls InvalidateContent.
        /// </summary>
        public TEST_SESSION_TYPES SessionType
        {
            get
            {
                return this._session_type;
            }
            set
            {
                this._session_type = value;

                /// Sessiontype changed - need to re-config some gui control
                this.InvalidateContent();
            }
        }

        /// <summary>
        /// Null means offline; TestMode and UpdateEnables both derive their state from this alone.
        /// </summary>
        private AgtPCIE.AgtPCIEExerciser _exerciser = null;

        /// <summary>
        /// Read-only to callers; every change goes through IntExerciser so the event wiring and
        /// page bindings stay in step with this field.
        /// </summary>
        public AgtPCIE.AgtPCIEExerciser Exerciser
        {
            get
            {
                return this._exerciser;
            }
        }

        /// <summary>
        /// Setting it, even to the object already held, unhooks the status handler from the old
        /// device and hooks it to the new one, so this class stays subscribed at most once.
        /// reloadSettingsFromHardware relies on that to rerun the bindings without doubling the
        /// subscription.
        /// </summary>
        private AgtPCIE.AgtPCIEExerciser IntExerciser
        {
            get
            {
                return this._exerciser;
            }
            set
            {
                if (this._exerciser != null)
                    this._exerciser.StatusChanged -= new AgtPCIE._IAgtPCIEExerciserEvents_StatusChangedEventHandler(exerciserStatusChangedHandler);

                if (value != null)
                    value.StatusChanged += new AgtPCIE._IAgtPCIEExerciserEvents_StatusChangedEventHandler(exerciserStatusChangedHandler);                

                // Stored before the pages are bound, so TestMode, read when modeStatusChanged is
                // raised below, already reflects the new device.
                this._exerciser = value;                

                // set/reset handles for page objects
                this.configspacedisplay.Exerciser = value;
                this.decoderdisplay.Exerciser = value;
                this.vc_mapping_display.Exerciser = value;
                this.sendimmediatesetupdisplay.Exerciser = value;
                this.blockmemorysetupdisplay.Exerciser = value;
                this.completiondisplay.Exerciser = value; 
                this.errordisplay.Exerciser = value;
                this.memorydisplay.Exerciser = value;
                this.protocol_checker_display.Exerciser = value;
                // The status container also receives the port handle, which is why bindToPort
                // stores porthandle before assigning the exerciser.
                this._hwstatuscontainer.bindToPort(value, this.porthandle);

                // the pages read their settings back from the device (online) or refresh (offline)
                if (this.modeStatusChanged != null)
                {
                    this.modeStatusChanged(this, this.TestMode);
                }
            }
        }
        
        /// <summary>
        /// Online exactly when an exerciser object is bound; nothing about the device's own state
        /// is checked.
        /// </summary>
        public TEST_MODES TestMode
        {
            get
            {
                if(this.Exerciser == null)
                {
                    return TEST_MODES.TEST_MODE_OFFLINE;
                }
                else
                {
                    return TEST_MODES.TEST_MODE_ONLINE;
                }
            }
        }

        /// <summary>
        /// Null when offline; DisplayTestName shows Offline in that case and the port name
        /// otherwise.
        /// </summary>
        string portname = null;
        public string PortName
        {
            get
            {
                return this.portname;
            }
        }

        /// <summary>
        /// Passed to every device call below; bindToPort resets it to 0 when unbinding.
        /// </summary>
        int porthandle = 0;
        public int PortHandle
        {
            get
            {
                return this.porthandle;
            }
        }

        /// <summary>
        /// Null until the setup is opened from or saved to a file; saveTest then falls back to
        /// saveTestAs.
        /// </summary>
        string _testpath = null;
        public string TestPath
        {
            get
            {
                return this._testpath;
            }
            
        }

        /// <summary>
        /// Setting a path also renames the setup after the file: for setups\run.exs, GetFileName
        /// gives run.exs and the TestName setter cuts it to run. A null path leaves the name
        /// unchanged, and if GetFileName throws on an invalid path the old name is kept too.
        /// </summary>
        string TestPathInt
        {
            get
            {
                return this.TestPath;
            }
            set
            {
                this._testpath = value;
                if(this.TestPathInt != null)
                {
                    try
                    {
                        String s = System.IO.Path.GetFileName(this.TestPathInt);
                        if(s!=null)
                        {
                            this.TestName = s;
                        }
                    }
                    catch(Exception)
                    {
                    }
                }
            }
        }

        string _testname = null;
        /// <summary>
        /// The setter cuts the text from the last ".exs" on, but only when ".exs" occurs after the
        /// first character: "run.exs" becomes "run", "run.exs.exs" becomes "run.exs", ".exs" alone
        /// stays as it is. A null value throws, so callers must pass a name. Assigning Changed to
        /// itself keeps the flag but raises changedStatusChanged, so listeners see the new name.
        /// </summary>
        public virtual string TestName
        {
            get
            {
                return this._testname;
            }
            set
            {
                //remove the .exs from the file name.
                if (value.IndexOf(".exs") > 0)
                {
                    this._testname = value.Substring(0, value.LastIndexOf(".exs"));
                }
                else
                {
                    this._testname = value;
                }
                this.Changed = this.Changed;
            }
        }

        /// <summary>
        /// For TestName run on port 3 this gives "run (Port: 3) "; when offline, "run (Offline) ".
        /// The trailing space is part of the result.
        /// </summary>
        public virtual string DisplayTestName
        {
            get
            {
                return this.TestName + " (" + (this.portname == null ? "Offline" : "Port: " + this.portname) + ") ";
            }
        }

        /// <summary>
        /// Empty text rather than null when no page is selected.
        /// </summary>
        public virtual string TestPageName
        {
            get
            {
                if (this.currentTestPage == null)
                {
                    return "";
                }
                else
                {
                    return this.currentTestPage.PageName;
                }
            }
        }

        /// <summary>
        /// Optional for most members, which check it for null; saveTestAs and the save path of
        /// saveToFile call updateDisplay on it directly, so it has to be set before saving.
        /// </summary>
        ExerciserTestOverview overview = null;

        /// <summary>
        /// Replaces any previous overview in panel_page, ignoring a failed removal, and adds the
        /// new one hidden and filling the panel; ShowOverview reveals it. The value is dereferenced
        /// at once, so it must not be null.
        /// </summary>
        public ExerciserTestOverview Overview
        {
            get
            {
                return this.overview;
            }
            set
            {
                if(this.overview != null)
                {
                    try
                    {
                        this.panel_page.Controls.Remove(this.overview);
                    }
                    catch(Exception)
                    {
                    }
                }

                this.overview = value;
                this.overview.Visible = false;
                this.overview.Dock = DockStyle.Fill;
                this.panel_page.Controls.Add(this.overview);
            }
        }

        /// <summary>
        /// Overview and current page are shown alternately, and the header label follows them. With
        /// no overview assigned, the setter does nothing and the getter reports false.
        /// </summary>
        public bool ShowOverview
        {
            get
            {
                if(this.overview != null)
                {
                    return this.overview.Visible;
                }
                return false;
            }
            set
            {
                if(this.overview != null)
                {
                    this.overview.Visible = value;
                    ((UserControl)this.currentTestPage).Visible = !value;
                    if(value)
                    {
                        this.label_pagename.Text = "Overview";
                    }
                    else
                    {
                        this.label_pagename.Text = this.currentTestPage.PageName;
                    }
                }
            }
        }

        #region CHANGED - Start
        /// <summary>
        /// Opening of every saved file: the XML declaration and the root element, whose default
        /// namespace is the one loadAndParseFile registers with the embedded schema, so saved files
        /// validate on reload. saveToFile places the page fragments between this text and
        /// SETUP_XML_STOP_TEXT.
        /// </summary>
        public const string SETUP_XML_START_TEXT = 
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
            "<exerciser_setup \n" +
            "xmlns=\"http://tempuri.org/exerciser_setup.xsd\"\n" +
            "xmlns:msdata=\"urn:schemas-microsoft-com:xml-msdata\"\n" +
            "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" >\n\n\n";

        public const string SETUP_XML_STOP_TEXT = "</exerciser_setup>\n";

        public static string TEST_NO_DESCRIPTION = "Please enter a description for this setup.";

        /// <summary>
        /// loadAndParseFile compares against this marker to tell whether a description element has
        /// been read yet; the scan pass reports it for a file that has none.
        /// </summary>
        const string NO_DESC = "No description found in file.";

        string description = TEST_NO_DESCRIPTION;

        /// <summary>
        /// Written by saveToFile from the save dialog; loading replaces it with the file's first
        /// description element.
        /// </summary>
        public virtual string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }
        #endregion CHANGED - End

        /// <summary>
        /// Starts true, so a new setup counts as changed until something assigns false.
        /// </summary>
        bool _changed = true;

        /// <summary>
        /// The setter raises changedStatusChanged on every assignment, whether or not the value
        /// differs; the TestName setter relies on this to announce a rename.
        /// </summary>
        public bool Changed
        {
            get
            {
                return this._changed;
            }
            set
            {
                this._changed = value;

                if(changedStatusChanged != null)
                {
                    this.changedStatusChanged(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// applies the overview and asks the current page whether it has unapplied changes
        /// </summary>
        /// <returns>result of the current page; false if there is no current page</returns>
        public bool applyChangesNeeded()
        {
            // The overview's edits are committed here and play no part in the answer, which comes
            // from the current page alone.
            if(this.overview != null)
            {
                this.overview.applyChanges();
            }
            if(this.currentTestPage != null)
            {
                return this.currentTestPage.applyChangesNeeded();
            } else
            {
                return false;
            }
        }

        /// <summary>
        /// applies pending changes of the overview and the current page
        /// </summary>
        /// <returns>false if the current page rejected its input</returns>
        public bool applyChanges()
        {
            // Overview first, then the page. Only the page can veto, and with no page the result
            // is true, so run and link up go ahead.
            if(this.overview != null)
            {
                this.overview.applyChanges();
            }
            if(this.currentTestPage != null)
            {
                return this.currentTestPage.applyChanges();
            } else
            {
                return true;
            }

        }

        /// <summary>
        /// Only the visible page is refreshed; hidden pages refresh when CurrentTestPage selects
        /// them.
        /// </summary>
        public void InvalidateContent()
        {
            if(this.currentTestPage != null)
            {
                this.currentTestPage.InvalidateContent();
            }
        }

        

    #endregion


    #region Output Page Handling
        
        /// <summary>
        /// Null only until initializeOwnGraphics selects the general page; several members cast or
        /// dereference it without checking, so they expect that setup to have run.
        /// </summary>
        TestPage currentTestPage = null;

        /// <summary>
        /// Asks the pages in a fixed order and stops at the first that refuses, so later pages are
        /// not consulted once one says no. The result is true only when all ten accept.
        /// </summary>
        public bool acceptUserLevelChange(FeatureTable.FEATURE_MODES newusermode)
        {
            if(this.generaldisplay.acceptUserLevelChange(newusermode))
            if(this.decoderdisplay.acceptUserLevelChange(newusermode))
            if(this.vc_mapping_display.acceptUserLevelChange(newusermode))
            if(this.configspacedisplay.acceptUserLevelChange(newusermode))
            if(this.sendimmediatesetupdisplay.acceptUserLevelChange(newusermode))
            if(this.blockmemorysetupdisplay.acceptUserLevelChange(newusermode))
            if(this.completiondisplay.acceptUserLevelChange(newusermode))
            if(this.errordisplay.acceptUserLevelChange(newusermode))
            if(this.memorydisplay.acceptUserLevelChange(newusermode))
            if(this.protocol_checker_display.acceptUserLevelChange(newusermode))
            {
                return true;
            }
            return false;
        }

        public TEST_PAGE CurrentTestPage
        {
            get
            {
                // Reports the PageID the page object gives for itself, not the value last
                // assigned.
                return this.currentTestPage.PageID;
            }
            set
            {
                // Hiding every page first leaves at most one page visible after the switch.
                this.invisibleAllSubPages();
                switch(value)
                {
                    case TEST_PAGE.TEST_PAGE_CONFIGSPACE:
                        this.currentTestPage = this.configspacedisplay;
                        break;
                    case TEST_PAGE.TEST_PAGE_DECODER:
                        this.currentTestPage = this.decoderdisplay;
                        break;
                    case TEST_PAGE.TEST_PAGE_VC_MAPPING:
                        this.currentTestPage = this.vc_mapping_display;
                        break;
                    case TEST_PAGE.TEST_PAGE_BLOCK_MEMORY:
                        this.currentTestPage = this.blockmemorysetupdisplay;
                        break;
                    case TEST_PAGE.TEST_PAGE_SEND_IMMEDIATE:
                        this.currentTestPage = this.sendimmediatesetupdisplay;
                        break;
                    case TEST_PAGE.TEST_PAGE_COMPLETIONS:
                        this.currentTestPage = this.completiondisplay;
                        break;                    
                    case TEST_PAGE.TEST_PAGE_MEMORY:
                        this.currentTestPage = this.memorydisplay;
                        break;
                    case TEST_PAGE.TEST_PAGE_ERROR:
                        this.currentTestPage = this.errordisplay;
                        break;
                    case TEST_PAGE.TEST_PAGE_PROTOCOL_CHECKER:
                        this.currentTestPage = this.protocol_checker_display;
                        break;
                    // Any value without its own case, including a value outside the enum such as
                    // (TEST_PAGE)42, falls back to the general page.
                    case TEST_PAGE.TEST_PAGE_GENERAL:
                    default:
                        this.currentTestPage = this.generaldisplay;
                        break;
                }
                if(this.currentTestPage != null)
                {
                    this.label_pagename.Text = this.currentTestPage.PageName;
                    // Refreshed on every switch, so a page shows changes made while it was hidden,
                    // such as a new session type or device.
                    this.currentTestPage.InvalidateContent();
                    // Showing and focusing happen only through the UserControl cast, so a page
                    // object that is not a control stays invisible.
                    if(this.currentTestPage is UserControl)
                    {
                        ((UserControl)this.currentTestPage).Visible = true;
                        ((UserControl)this.currentTestPage).Focus();
                    }
                }
            }
        }

        
        /// <summary>
        /// Only the VC mapping and config space pages can be reported disabled; the config space
        /// page stays enabled in upstream sessions whatever its feature entry says. Every other
        /// page, and any unknown value, is reported enabled.
        /// </summary>
        public bool TestPageEnabled(TEST_PAGE testpage)
        {
            switch(testpage)
            {
                case TEST_PAGE.TEST_PAGE_VC_MAPPING:
                    return ((MappingSetupFeatureTableItem)FeatureTable.getFeature(FeatureTable.FEATURES.MAPPING_SETUP)).isEnabled();
                case TEST_PAGE.TEST_PAGE_CONFIGSPACE:
                    return ((ConfigspaceSetupFeatureTableItem)FeatureTable.getFeature(FeatureTable.FEATURES.CONFIGSPACE_SETUP)).isEnabled() || this.SessionType == TEST_SESSION_TYPES.TOUPSTREAM;
            }
            return true;
        }
        
    #endregion

    #region Exerciser Handling
        
        bool _test_running = false;
        public bool Test_Running
        {
            get
            {
                return this._test_running;
            }
        }
    #endregion Exerciser Handling

    #region Miscellaneous

        /// <summary>
        /// Reads and writes go straight to the main window's status bar text.
        /// </summary>
        public string StatusBarText
        {
            get
            {
                return this.mainapp.StatusBarText;
            }
            set
            {
                this.mainapp.StatusBarText = value;
            }
        }

        /// <summary>
        /// Created in the constructor before the pages and before the device binding, because the
        /// IntExerciser setter binds it to the port.
        /// </summary>
        HardwareStatusContainer _hwstatuscontainer = null;

        public HardwareStatusContainer HWStatusContainer
        {
            get
            {
                return this._hwstatuscontainer;
            }
        }

        /// <summary>
        /// The panel handed in by the main window; initializeOwnGraphics clears it and fills it
        /// with the page name header and the page panel.
        /// </summary>
        public System.Windows.Forms.Panel TestView
        {
            get
            {
                return this.superpanel;
            }
        }
    #endregion Miscellaneous



    #region Commands and events

     #region private porperties
     
        /// <summary>
        /// Gets and sets value indicating the status of the "RUN" command
        /// </summary>
        private bool MI_Action_Run_Enabled
        {
            // The getter reads only the menu item; the setter writes both the menu item and the
            // toolbar button, so the two agree whenever they are changed through this property.
            // The stop and link up properties below follow the same rule.
            get
            {
                return this.mi_action_run.Enabled;
            }
            set
            {
                this.mi_action_run.Enabled = value;
                this.tbb_action_run.Enabled = value;
            }
        }

        /// <summary>
        /// Gets and sets value indicating the status of the "Stop" command
        /// </summary>
        private bool MI_Action_Stop_Enabled
        {
            get
            {
                return this.mi_action_stop.Enabled;
            }
            set
            {
                this.mi_action_stop.Enabled = value;
                this.tbb_action_stop.Enabled = value;
            }
        }

        /// <summary>
        /// Gets and sets value indicating the status of the "Link UP" command
        /// </summary>
        private bool MI_Action_Link_Up_Enabled
        {
            get
            {
                return this.mi_action_link_up.Enabled;
            }
            set
            {
                this.mi_action_link_up.Enabled = value;
                this.tbb_action_link_up.Enabled = value;
            }
        }
    #endregion End private properties


    #region Event related varaibles
        
        /// <summary>
        /// Raised by every assignment to Changed, including the self-assignment in the TestName
        /// setter.
        /// </summary>
        public delegate void changedStatusChangedHandler(object sender, EventArgs e);
        public event changedStatusChangedHandler changedStatusChanged;

        /// <summary>
        /// Raised after each IntExerciser assignment, also when reloadSettingsFromHardware binds
        /// the same device again; the mode argument is TestMode after the change.
        /// </summary>
        public delegate void modeStatusChangedHandler(ExerciserTest sender, TEST_MODES mode);
        public event modeStatusChangedHandler modeStatusChanged;

    #endregion


    #region Exerciser handling

        /// <summary>
        /// Used only to queue reloadSettingsFromHardware through BeginInvoke on the main window.
        /// </summary>
        private delegate void ReloadSettingsDelegate();
        /// <summary>
        /// Assigning the current device to itself reruns the IntExerciser setter: the status
        /// handler is unhooked and hooked again, each page receives the device again and
        /// modeStatusChanged fires with online mode.
        /// </summary>
        private void reloadSettingsFromHardware()
        {
            this.IntExerciser = this._exerciser;
        }


        /// <summary>
        /// Reacts only to the init status event, and only when its value is the ready state; every
        /// other event and value is ignored. The reload is queued with BeginInvoke, so it runs
        /// later on the thread that owns the main window, not inside this handler.
        /// </summary>
        private void exerciserStatusChangedHandler(int porthandle, AgtPCIE.EPCIEExerciserStatusEvent prop, int propvalue)
        {
            switch(prop)
            {
                case AgtPCIE.EPCIEExerciserStatusEvent.epcieEventInitStatus:
                    if(propvalue == (int)AgtPCIE.EPCIEExerciserInitStatus.epcieExerciserReady)
                    {
                        this.mainapp.Focus();
                        this.mainapp.BeginInvoke(new ReloadSettingsDelegate(this.reloadSettingsFromHardware));
                    }
                    break;
            }
        }

        /// <summary>
        /// Lets one page query another through this setup: the request goes to the page named by
        /// request_target and its answer is returned unchanged. A value without a case yields null.
        /// </summary>
        internal object[] getFriendInformation(TEST_PAGE request_target, object[] request)
        {
            switch(request_target)
            {
                case TEST_PAGE.TEST_PAGE_BLOCK_MEMORY:
                    return this.blockmemorysetupdisplay.getFriendInformation(request);
                case TEST_PAGE.TEST_PAGE_COMPLETIONS:
                    return this.completiondisplay.getFriendInformation(request);            
                case TEST_PAGE.TEST_PAGE_DECODER:
                    return this.decoderdisplay.getFriendInformation(request);            
                case TEST_PAGE.TEST_PAGE_ERROR:
                    return this.errordisplay.getFriendInformation(request);            
                case TEST_PAGE.TEST_PAGE_GENERAL:
                    return this.generaldisplay.getFriendInformation(request);            
                case TEST_PAGE.TEST_PAGE_SEND_IMMEDIATE:
                    return this.sendimmediatesetupdisplay.getFriendInformation(request);            
                case TEST_PAGE.TEST_PAGE_VC_MAPPING:
                    return this.vc_mapping_display.getFriendInformation(request);            
                case TEST_PAGE.TEST_PAGE_CONFIGSPACE:
                    return this.configspacedisplay.getFriendInformation(request);
                case TEST_PAGE.TEST_PAGE_MEMORY:
                    return this.memorydisplay.getFriendInformation(request);
                case TEST_PAGE.TEST_PAGE_PROTOCOL_CHECKER:
                    return this.protocol_checker_display.getFriendInformation(request);
            }
            return null;
        }
    #endregion
    
    /// <summary>
    /// Run, stop and link up are enabled together whenever a device is bound, whatever the device
    /// is doing; copy and paste follow what the current page says it supports and are disabled when
    /// there is no page.
    /// </summary>
    public void UpdateEnables()
        {
            if(this.IntExerciser == null)
            {
                this.MI_Action_Run_Enabled = false;
                this.MI_Action_Stop_Enabled = false;
                this.MI_Action_Link_Up_Enabled = false;
            }
            else
            {
                this.MI_Action_Run_Enabled = true;
                this.MI_Action_Stop_Enabled = true;
                this.MI_Action_Link_Up_Enabled = true;
            }
        
            if(this.currentTestPage != null)
            {
                this.mc_edit_copy.Enabled = this.currentTestPage.SupportsCopy;
                this.mc_edit_paste.Enabled = this.currentTestPage.SupportsPaste;
            }
            else
            {
                this.mc_edit_copy.Enabled = false;
                this.mc_edit_paste.Enabled = false;
            }
        }

        /// <summary>
        /// The first element of the config space page's answer is unboxed as an int, so the page
        /// must return an int there. A value of 0 asks the user and only Yes lets the run go ahead;
        /// any other value passes without asking.
        /// </summary>
        internal bool checkForMasterEnableBit()
        {
            object[] temp = this.getFriendInformation(TEST_PAGE.TEST_PAGE_CONFIGSPACE, new object[] { ConfigSpaceDialogs.ConfigSpaceMaster.SUPPORTED_FRIEND_INFORMATION.MASTER_ENABLE_BIT });
            if((int)temp[0] == 0)
            {
                DialogResult dialogResult = MessageBox.Show(this.mainapp, "MasterEnableBit is not set in config space.\nDo you want to continue?",
                    "MasterEnableBit not set", MessageBoxButtons.YesNo, MessageBoxIcon.Warning); 
                if(dialogResult != DialogResult.Yes)
                {
                    return false;
                }
            }
            return true;
        }
  
        #region Toolbar's button handler
        
        /// <summary>
        /// Order matters: page edits are committed and validated before anything reaches the
        /// device, then the master enable check may ask the user, and only after that is the device
        /// started.
        /// </summary>
        private void mi_action_run_Clicked(object sender, System.EventArgs e)
        {
            if(this.IntExerciser != null)
            {
                if(!this.applyChanges())
                {
                    // Invalid user input detected
                    return;
                }
                
                try
                {
                    if(this.checkForMasterEnableBit())
                    {
                        // When the error page reports NAK error handling as enabled, receive error
                        // handling is stopped and started again just before Run. Exceptions from
                        // that restart are ignored and do not keep Run from being called.
                        object[] temp = this.getFriendInformation(TEST_PAGE.TEST_PAGE_ERROR, new object[] {ErrorDisplay.SUPPORTED_FRIEND_INFORMATION.GETNAKERRORENABLE});
                        if(temp != null)
                        {
                            try
                            {
                                if((bool)temp[0])
                                {
                                    this.IntExerciser.RxErrorStop(this.PortHandle);
                                    this.IntExerciser.RxErrorStart(this.PortHandle);
                                }
                            }
                            catch(System.Exception)
                            {
                            }
                        }
                        
                        this.IntExerciser.Run(this.PortHandle);
                    }
                }
                catch(System.Exception ex)
                {
                    // Exceptions from the master enable check, the page queries and the Run call
                    // all end here, with the full exception text shown.
                    MessageBox.Show("Error Occured While Call Run Exerciser.\n" + ex.ToString(), 
                        "error ...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Stops the exerciser first and receive error handling second, the reverse of the run
        /// order; an exception from Stop skips RxErrorStop and is shown to the user.
        /// </summary>
        private void mi_action_stop_Clicked(object sender, System.EventArgs e)
        {
            if(this.IntExerciser != null)
            {
                try
                {				
                    this.IntExerciser.Stop(this.PortHandle);
                    this.IntExerciser.RxErrorStop(this.PortHandle);
                }
                catch(System.Exception ex)
                {
                    MessageBox.Show("Error Occured While Call Stop Exerciser.\n" + ex.ToString(), 
                        "error ...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Like run, it commits page edits first and does nothing if the page rejects them. Any
        /// exception is reported with a fixed message; the exception itself is not shown.
        /// </summary>
        private void mi_action_link_up_Clicked(object sender, System.EventArgs e)
        {
            if(this.IntExerciser != null)
            {
                if(!this.applyChanges())
                {
                    // Invalid user input detected
                    return;
                }
                try
                {				
                    this.IntExerciser.LinkUp(this.PortHandle);
                }
                catch(System.Exception)
                {
                    MessageBox.Show("Error occured during LinkUp() (Missing Exerciser SW package ?)\n", 
                                   "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion End of Toolbar's button handler


        #region Copy Paste Handler

        /// <summary>
        /// The current page decides what is copied and in which format.
        /// </summary>
        private void mc_edit_copy_Click(object sender, System.EventArgs e)
        {
            if(this.currentTestPage != null)
            {
                this.currentTestPage.CopyToClipBoard();
            }
        }

        /// <summary>
        /// The clipboard content is read as a string and handed to the page to parse;
        /// loadAndParseFile uses the same PasteFromClipBoard path for whole protocol data files.
        /// </summary>
        private void mc_edit_paste_Click(object sender, System.EventArgs e)
        {
            if(this.currentTestPage != null)
            {
                IDataObject iData = Clipboard.GetDataObject();
                string theString = (string)iData.GetData(typeof(String));

                this.currentTestPage.PasteFromClipBoard(theString);
            }
        }
        #endregion End of Copy Paste Handler

    #endregion
        /// <summary>
        /// Handle and name are stored before the exerciser is assigned, because the IntExerciser
        /// setter passes porthandle to the status container and raises modeStatusChanged, whose
        /// handlers may read PortHandle or PortName. Unbinding with null resets them to 0 and null,
        /// so DisplayTestName shows Offline.
        /// </summary>
        public void bindToPort(AgtPCIE.AgtPCIEExerciser exerciser, int porthandle, String portname)
        {
            if(exerciser != null)
            {
                this.porthandle = porthandle;
                this.portname = portname;
            }
            else
            {
                this.porthandle = 0;
                this.portname = null;
            }		
            this.IntExerciser = exerciser;
        }

        /// <summary>
        /// leftfpga selects FPGA A, otherwise FPGA B. The reported type gets a trailing space; when
        /// offline, or on any exception, the text is Unknown.
        /// </summary>
        public string getFPGAType(bool leftfpga)
        {
            if(this.Exerciser == null)
            {
                return "Unknown";
            }
            String s;
            try 
            {
                s = "";
                s += this.AgtControl.FPGAInfoGet(this.porthandle, leftfpga?(int)AgtPCIE.EPCIEFPGAAddrs.epcieFPGA_A:(int)AgtPCIE.EPCIEFPGAAddrs.epcieFPGA_B, AgtPCIE.EPCIEFPGAInfo.epcieFPGAInfoType) + " ";
            }
            catch(System.Exception)
            {
                s = "Unknown";
            }
            return s;
        }

        public string getFPGAVersion(bool leftfpga)
        {
            if(this.Exerciser == null)
            {
                return "Unknown";
            }
            int v;
            int release, build;
            String s;
            try 
            {
                v = this.AgtControl.FPGAInfoGet(this.porthandle, leftfpga?(int)AgtPCIE.EPCIEFPGAAddrs.epcieFPGA_A:(int)AgtPCIE.EPCIEFPGAAddrs.epcieFPGA_B, AgtPCIE.EPCIEFPGAInfo.epcieFPGAInfoVersion);
                // Bits 8 to 23 hold the release and bits 0 to 7 the build; the top byte is
                // dropped. For v = 0x00010203, release = 0x0102 = 258 and build = 3, giving "258.3
                // " with a trailing space.
                release = (v & 0x00ffff00) >> 8;
                build = (v & 0x000000ff);
                s = "";
                s += release;
                s += '.';
                s += build;
                s += ' ';
            }
            catch(System.Exception)
            {
                s = "Unknown";
            }
            return s;
        }

    #region File Methods

        /// <summary>
        /// gets all MenuItems which should be integrated into the MainMenu of the MainWindow
        /// </summary>
        /// <returns>MenuItems</returns>
        public MainWindow.MenuItemTransporter[] GetAllMenuItems()
        {

            // The setup's own items come first, then each page's in a fixed page order; unlike
            // getTestpageMenuItems this covers every page, not only the one shown.
            ArrayList templist = new ArrayList();
            
            templist.AddRange(this.getMenuItems());
            templist.AddRange(this.generaldisplay.getMenuItems());
            templist.AddRange(this.decoderdisplay.getMenuItems());
            templist.AddRange(this.vc_mapping_display.getMenuItems());
            templist.AddRange(this.configspacedisplay.getMenuItems());
            templist.AddRange(this.sendimmediatesetupdisplay.getMenuItems());
            templist.AddRange(this.blockmemorysetupdisplay.getMenuItems());
            templist.AddRange(this.completiondisplay.getMenuItems());
            templist.AddRange(this.errordisplay.getMenuItems());
            templist.AddRange(this.memorydisplay.getMenuItems());
            templist.AddRange(this.protocol_checker_display.getMenuItems());
            
            return (MainWindow.MenuItemTransporter[])templist.ToArray(typeof(MainWindow.MenuItemTransporter));
        }


        /// <summary>
        /// True means the setup may close: after a successful save, or when the user declines
        /// saving. Cancel, closing the message box, or a failed or cancelled save return false.
        /// </summary>
        public bool closeTest()
        {
            bool succ = false;
            DialogResult res = MessageBox.Show("Do you want to save '" + this.TestName + "' ?", "closing setup ...", MessageBoxButtons.YesNoCancel);
            switch(res)
            {
                case DialogResult.Yes:
                    succ = saveTest(SaveControl.ALL_SAVEITEMS);
                    break;
                case DialogResult.No:
                    succ = true;
                    break;
                default:
                    succ = false;
                    break;
            }
            return succ;
        }

        /// <summary>
        /// switches test to offline mode
        /// </summary>
        public void Offline()
        {
            // Goes through IntExerciser, so the status handler is unhooked and the pages receive
            // null; unlike bindToPort with null, PortHandle and PortName keep their values.
            this.IntExerciser = null;
        }

        /// <summary>
        /// Save test
        /// </summary>
        /// <param name="items">which sub setups to save - specified by SaveControl.SAVEITEMS</param>
        public bool saveTest(SaveControl.SAVEITEMS[] items)
        {
            // Without a file this falls back to Save As; otherwise it writes to the known path
            // after the confirmation dialog in saveToFile.
            if (this.TestPath == null)
            {
                return this.saveTestAs(items);
            }
            else
            {
                return this.saveTestToFile(this.TestPath, items);
            }
        }

        /// <summary>
        /// Returns the chosen path, or null when the dialog is cancelled. CheckFileExists is false
        /// so a new name can be typed, and DefaultExt adds .exs when the typed name has no
        /// extension.
        /// </summary>
        public string getSaveExportFileName(bool exporting)
        {
            SaveFileDialog sFileDialog = new SaveFileDialog();
            if (!exporting)
            {
                sFileDialog.Title = "Save As";
            }
            else
            {
                sFileDialog.Title = "Export";
            }
            sFileDialog.DefaultExt = "exs";
            sFileDialog.CheckFileExists = false;       
            sFileDialog.Filter = "PCIEExerciser Setup (*.exs)|*.exs|All Files (*.*)|*.*";
            
            DialogResult res = sFileDialog.ShowDialog();            
            if(res == DialogResult.OK)
            {
                return sFileDialog.FileName;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Save test as...
        /// </summary>
        /// <param name="items">which sub setups to save - specified by SaveControl.SAVEITEMS</param>
        public bool saveTestAs(SaveControl.SAVEITEMS[] items)
        {
            string s = this.getSaveExportFileName(false);
            if(s == null)
            {
                return false;
            }

            bool succ = false;
            // The path, and with it the name, changes only after a successful write, so a failed
            // or cancelled save keeps the old file as the target. The overview is refreshed
            // whether or not the write succeeded.
            succ = this.saveTestToFile(s, items);
            if(succ)
            {
                this.TestPathInt = s;
            }
            this.Overview.updateDisplay();
            
            return succ;
        }

        /// <summary>
        /// Export test
        /// </summary>
        /// <param name="items">which sub setups to save - specified by SaveControl.SAVEITEMS</param>
        public bool exportTest(SaveControl.SAVEITEMS[] items)
        {
            // Writes to the chosen file without touching TestPath or TestName, so later saves
            // still go to the setup's own file.
            string s = this.getSaveExportFileName(true);
            if(s == null)
            {
                return false;
            }

            return this.exportTestToFile(s, items);
        }


        /// <summary>
        /// Turns every schema validation message into an exception, so the first violation aborts
        /// reading inside loadAndParseFile's try block and leads to the converter retry or the
        /// error message.
        /// </summary>
        public void XmlValidationEventHandler(object sender, ValidationEventArgs args)
        {
            throw new FormatException("XML validation error: " + args.Message);
        }

        /// <summary>
        /// Reads the schema embedded in the assembly that defines MainWindow;
        /// GetManifestResourceStream returns null when no resource has that name. Each reader needs
        /// a fresh stream, which is why loadAndParseFile calls this twice per attempt.
        /// </summary>
        public Stream getXMLSchemaStream()
        {
            Assembly assembly = Assembly.GetAssembly(typeof(MainWindow));
            Stream stream = assembly.GetManifestResourceStream("Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.exerciser_setup.xsd");
            return stream;
        }

        /// <summary>
        /// load test
        /// </summary>
        /// <param name="filename">filename of setup to be loaded</param>
        /// <param name="items">which sub setups to save - specified by SaveControl.SAVEITEMS</param>
        /// <param name="showselection">if true - a dialog is being shown which allows to pre-select the to be loaded settings</param>
        private bool loadTestFromFile(string filename, SaveControl.SAVEITEMS[] items, bool showselection)
        {            
            // A load rather than an import: on success the file becomes the setup's path and name.
            return this.loadFromFile(filename, items, false, showselection);
        }


        /// <summary>
        /// import a setup
        /// </summary>
        /// <param name="items">which sub setups to save - specified by SaveControl.SAVEITEMS</param>
        /// <returns>true/false</returns>
        public bool importTest(SaveControl.SAVEITEMS[] items)
        {
            // The filter also admits .txt files, which loadAndParseFile recognises by their first
            // line and pastes into the current page instead of parsing as XML.
            OpenFileDialog oFileDialog = new OpenFileDialog();
            oFileDialog.Title = "Import";
            oFileDialog.DefaultExt = "exs";
            oFileDialog.CheckFileExists = true;
            oFileDialog.CheckPathExists = true;
            oFileDialog.Filter = "Supported files (*.exs,*.txt)|*.exs;*.txt|PCIEExerciser Setup (*.exs)|*.exs|PCIEAnalyzer Trace (*.txt)|*.txt|All Files (*.*)|*.*";

            DialogResult res = oFileDialog.ShowDialog();            
            if(res == DialogResult.OK)
            {
                return this.importTestFromFile(oFileDialog.FileName, items, true);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// open a setup
        /// </summary>
        /// <returns>true/false</returns>
        public bool OpenTest()
        {
            // Opens into this setup with every section preselected; the selection dialog lets the
            // user narrow them, and a successful open makes the file this setup's path.
            OpenFileDialog oFileDialog = new OpenFileDialog();
            oFileDialog.Title = "Open";
            oFileDialog.DefaultExt = "exs";
            oFileDialog.CheckFileExists = true;
            oFileDialog.CheckPathExists = true;
            oFileDialog.Filter = "PCIEExerciser Setup (*.exs)|*.exs|All Files (*.*)|*.*";

            DialogResult res = oFileDialog.ShowDialog();            
            if(res == DialogResult.OK)
            {
                return this.loadFromFile(oFileDialog.FileName, SaveControl.ALL_SAVEITEMS, false, true);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Import test
        /// </summary>
        /// <param name="items">which sub setups to save - specified by SaveControl.SAVEITEMS</param>
        private bool importTestFromFile(string filename, SaveControl.SAVEITEMS[] items, bool showselection)
        {            
            // An import: on success the setup keeps its own path and name.
            return this.loadFromFile(filename, items, true, showselection);
        }

        /// <summary>
        /// load or import test
        /// </summary>
        /// <param name="filename">filename</param>
        /// <param name="items">which sub setups to be saved/exported</param>
        /// <param name="importing">true for import; false for load</param>
        /// <param name="showselection">true=show dialog to select even more fine grained which stuff to load; false=dont show this dialog</param>
        /// <returns></returns>
        private bool loadFromFile(string filename, SaveControl.SAVEITEMS[] items, bool importing, bool showselection)
        {
            SaveControl.SAVEITEMS[] templist;
            string founddescription;

            // With a selection the file is read twice: a scan pass that only records which
            // sections it contains and its first description, then a load pass limited to what the
            // user checked. A section is preselected only when it is also in items, and sections
            // missing from the file are not offered.
            if (showselection)
            {
                SaveControl scontrol = new SaveControl();

                SaveControl.SAVEITEMS[] foundSections;
                if (!this.loadAndParseFile(filename, out foundSections, out founddescription, SaveControl.ALL_SAVEITEMS, true))
                {
                    return false;
                }

                foreach (SaveControl.SAVEITEMS item in foundSections)
                {
                    scontrol.AddSaveItem(item, SaveControl.checkForItemInList(items, item));
                }

                // The dialog shows the description found by the scan, or the NO_DESC marker text
                // when the file has none.
                SaveExportDialog dialog = new SaveExportDialog(scontrol, founddescription, importing ? SaveExportDialog.MODE.IMPORT : SaveExportDialog.MODE.LOAD);
                DialogResult res = dialog.ShowDialog();
                if (res != DialogResult.OK)
                {
                    return false;
                }
                else
                {
                    templist = scontrol.getAllCheckedItems();
                }
            }
            else
            {
                templist = items;
            }

            // The load pass reports sections and a description again; they are not needed here and
            // are discarded.
            SaveControl.SAVEITEMS[] dummy;
            string dummydscription;
            bool succ = this.loadAndParseFile(filename, out dummy, out dummydscription, templist, false);
            if(succ && !importing)
            {
                // TestPath and TestName follow the file only on a successful open. An import keeps
                // the test's own file, so a later Save writes there.
                this.TestPathInt = filename;
            }
            return succ;
        }

        /// <summary>
        /// searchsections selects the scan pass, which records found sections and changes no page,
        /// or the load pass, which hands each section to its page limited to selectedItemsToLoad.
        /// The first line of the file picks the format: the protocol data marker leads to a paste
        /// into the current page, anything else is read as XML.
        /// </summary>
        private bool loadAndParseFile(string filename, out SaveControl.SAVEITEMS[] foundsections, out string founddescription, SaveControl.SAVEITEMS[] selectedItemsToLoad, bool searchsections)
        {
            founddescription = NO_DESC;
            ArrayList foundsecs = new ArrayList(10);
            
            if(!searchsections)
            {
                this.ProgressF.startProgress("Loading Setup", 30, false, false, true);
            }
            else
            {
                this.ProgressF.startProgress("Scanning Setup", 30, false, false, true);
            }
            // The cursor saved here is restored on every exit from both branches, together with
            // stopping the progress display.
            System.Windows.Forms.Cursor savedCursor = this.mainapp.Cursor;
            this.mainapp.Cursor = Cursors.WaitCursor;
            Application.DoEvents();

            // Only the first line is read through this reader; the XML branch closes it at once
            // and reopens the file through XmlTextReader.
            StreamReader input = new StreamReader(filename);
            String s;
            if((s=input.ReadLine()) != "PCI Express Protocol Data v1.0") {
                input.Close();
                //File format not recognized as protocol data, attempting to parse as XML
                string new_exs = null;
                // At most two attempts: step 0 reads the file itself; when that throws, the catch
                // converts the file with EXSConverter and continue retries on the converted text
                // as step 1. The loop has no increment of its own, so step changes only in the
                // catch.
                for (int step=0; step<=1; )
                {
                    XmlValidatingReader reader = null;
                    try
                    {
                        if(step==0)
                        {
                            reader = new XmlValidatingReader(new XmlTextReader(filename));
                        }
                        else
                        {
                            reader = new XmlValidatingReader(new XmlTextReader(new StringReader(new_exs)));
                        }
                        // Schema validation against the embedded schema for the root element's
                        // namespace; the handler registered next throws on any violation.
                        reader.ValidationType = ValidationType.Schema;
                        reader.ValidationEventHandler += new ValidationEventHandler(XmlValidationEventHandler);
                        string schemapath = "http://tempuri.org/exerciser_setup.xsd";
                        XmlTextReader xRdr = new XmlTextReader(getXMLSchemaStream());                        
                        reader.Schemas.Add(schemapath, xRdr);
                        // Load the XmlDocument with the XmlReader.
                        XmlDocument doc = new XmlDocument();
                        // First pass: the whole document is loaded only to pick up the
                        // PerformanceCounter element, which is applied to the hardware status
                        // window in both the scan and the load pass.
                        doc.Load(reader); 
                        foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                        {
                            if (node.Name == "PerformanceCounter")
                            {
                                String[] temp = new String[8];
                                foreach (XmlNode counternode in node.ChildNodes)
                                {
                                    // Each Counter's number attribute is its slot in an
                                    // eight-entry array; slots without a Counter stay null, and a
                                    // number outside 0 to 7 throws, which the catch handles like
                                    // any other read failure.
                                    temp[int.Parse(counternode.Attributes.GetNamedItem("number").Value)] = counternode.InnerText;
                                }
                                this.mainapp.HardwareStatWin.PerformanceCounterSettings = temp;
                            }
                        }
                        
                        if(step==0)
                        {
                            // The second pass needs a new reader and schema stream because the
                            // first have been read to the end; this pass walks the elements one at
                            // a time and dispatches the sections.
                            reader = new XmlValidatingReader(new XmlTextReader(filename));
                        }
                        else
                        {
                            reader = new XmlValidatingReader(new XmlTextReader(new StringReader(new_exs)));
                        }
                        reader.ValidationType = ValidationType.Schema;
                        reader.ValidationEventHandler += new ValidationEventHandler(XmlValidationEventHandler);
                        schemapath = "http://tempuri.org/exerciser_setup.xsd";
                        xRdr = new XmlTextReader(getXMLSchemaStream());
                        reader.Schemas.Add(schemapath, xRdr);
                        //Read the Xml document
                        while(reader.Read())
                        {
                            switch (reader.NodeType)
                            {
                                case XmlNodeType.Element:
                                    // Retrieve the APP Node
                                    switch (reader.Name)
                                    {
                                        // Only the first description element is read, since after
                                        // that founddescription no longer equals the NO_DESC
                                        // marker; in the load pass every description element
                                        // assigns that same first text to Description.
                                        case "description":
                                            if (founddescription == NO_DESC)
                                            {
                                                founddescription = reader.ReadElementString();
                                            }
                                            if (!searchsections)
                                            {
                                                this.Description = founddescription;
                                            }
                                            break;                            
                                        case "GeneralSetup":
                                            // In the load pass the reader, positioned on the
                                            // section element, is handed to the page, which reads
                                            // the section under selectedItemsToLoad; in the scan
                                            // pass only the section's presence is noted.
                                            if (!searchsections)
                                            {
                                                if (this.generaldisplay != null)
                                                {
                                                    this.generaldisplay.setContentFromXML(reader, selectedItemsToLoad);
                                                }
                                            }
                                            else
                                            {
                                                foundsecs.Add(SaveControl.SAVEITEMS.GENERAL_SETUP);
                                            }                                        
                                            break;
                                        case "ErrorSetup":
                                            if (!searchsections)
                                            {
                                                if (this.errordisplay != null)
                                                {
                                                    this.errordisplay.setContentFromXML(reader, selectedItemsToLoad);
                                                }
                                            }
                                            else
                                            {
                                                foundsecs.Add(SaveControl.SAVEITEMS.ERROR_SETUP);
                                            }
                                            break;                       
                                        case "ConfigSpace":
                                            if (!searchsections)
                                            {
                                                if (this.configspacedisplay != null)
                                                {
                                                    this.configspacedisplay.setContentFromXML(reader, selectedItemsToLoad);
                                                }
                                            }
                                            else
                                            {
                                                foundsecs.Add(SaveControl.SAVEITEMS.CONFIGSPACE_SETUP);
                                            }
                                            break;
                                        case "DecoderSetup":
                                            if (!searchsections)
                                            {
                                                if (this.decoderdisplay != null)
                                                {
                                                    this.decoderdisplay.setContentFromXML(reader, selectedItemsToLoad);
                                                }
                                            }
                                            else
                                            {
                                                foundsecs.Add(SaveControl.SAVEITEMS.DECODER_SETUP);
                                            }
                                            break;
                                        // BlockMemorySetup, SendImmediateSetup and CompletionSetup
                                        // add nothing in the scan pass; their items come from the
                                        // HWChannel, SendImmediate and CompletionQueue child
                                        // elements handled below.
                                        case "BlockMemorySetup":
                                            if (!searchsections)
                                            {
                                                if (this.blockmemorysetupdisplay != null)
                                                {
                                                    this.blockmemorysetupdisplay.setContentFromXML(reader, selectedItemsToLoad);
                                                }
                                            }
                                            break;
                                        case "SendImmediateSetup":
                                            if (!searchsections)
                                            {
                                                if (this.sendimmediatesetupdisplay != null)
                                                {
                                                    this.sendimmediatesetupdisplay.setContentFromXML(reader, selectedItemsToLoad);
                                                }
                                            }
                                            break;
                                        // Channels 0, 1 and 2 map to the three hardware block
                                        // memory items; other channel numbers add nothing. A
                                        // missing or non-numeric channel attribute makes
                                        // byte.Parse throw and fails the attempt.
                                        case "HWChannel":
                                            if (searchsections)
                                            {
                                                byte chan = byte.Parse(reader.GetAttribute("channel"));
                                                if (chan == 0)
                                                {
                                                    foundsecs.Add(SaveControl.SAVEITEMS.BLOCK_MEMORY_HWA_SETUP);
                                                }
                                                if (chan == 1)
                                                {
                                                    foundsecs.Add(SaveControl.SAVEITEMS.BLOCK_MEMORY_HWB_SETUP);
                                                }
                                                if (chan == 2)
                                                {
                                                    foundsecs.Add(SaveControl.SAVEITEMS.BLOCK_MEMORY_HWC_SETUP);
                                                }
                                            }
                                            break;
                                        case "SendImmediate":
                                            if (searchsections)
                                            {
                                                byte slot = byte.Parse(reader.GetAttribute("slot"));
                                                if (slot == 0)
                                                {
                                                    foundsecs.Add(SaveControl.SAVEITEMS.SEND_IMMEDIATE_SETUP);
                                                }
                                            }
                                            break;
                                        case "TCVCMappingSetup":
                                            if (!searchsections)
                                            {
                                                if (this.vc_mapping_display != null)
                                                {
                                                    this.vc_mapping_display.setContentFromXML(reader, selectedItemsToLoad);
                                                }
                                            }
                                            else
                                            {
                                                foundsecs.Add(SaveControl.SAVEITEMS.TCVCMAPPING_SETUP);
                                            }
                                            break;
                                        case "CompletionSetup":
                                            if (!searchsections)
                                            {
                                                if (this.completiondisplay != null)
                                                {
                                                    this.completiondisplay.setContentFromXML(reader, selectedItemsToLoad);
                                                }
                                            }
                                            break;
                                        // Queues 0 and 1 map to the two completion queue items;
                                        // other queue numbers add nothing.
                                        case "CompletionQueue":
                                            if (searchsections)
                                            {
                                                byte index = byte.Parse(reader.GetAttribute("queue"));
                                                if (index == 0)
                                                {
                                                    foundsecs.Add(SaveControl.SAVEITEMS.COMPLETION_QUEUE_0);
                                                }
                                                if (index == 1)
                                                {
                                                    foundsecs.Add(SaveControl.SAVEITEMS.COMPLETION_QUEUE_1);
                                                }
                                            }
                                            break;
                                        case "MemorySetup":
                                            if (!searchsections)
                                            {
                                                if (this.memorydisplay != null)
                                                {
                                                    this.memorydisplay.setContentFromXML(reader, selectedItemsToLoad);
                                                }
                                            }
                                            else
                                            {
                                                foundsecs.Add(SaveControl.SAVEITEMS.MEMORY_SETUP);
                                            }
                                            break;
                                        case "ProtocolCheckerSetup":
                                            if (!searchsections)
                                            {
                                                if (this.protocol_checker_display != null)
                                                {
                                                    this.protocol_checker_display.setContentFromXML(reader, selectedItemsToLoad);
                                                }
                                            }
                                            else
                                            {
                                                foundsecs.Add(SaveControl.SAVEITEMS.PROTOCOL_CHECKER_SETUP);
                                            }
                                            break;                                                                            
                                    }
                                    break;
                            }
                        }
                        // Both passes finished without an exception; the finally block below still
                        // runs before the method returns.
                        return true;

                    }
                    catch (System.Exception e)
                    {
                        // Only a failure of the first attempt is retried, and only when the
                        // converter reports success; a converter exception or a false result falls
                        // through to the error message with the original exception.
                        if (step == 0)
                        {
                            step++;
                            StreamReader old_reader = new StreamReader(filename);
                            try
                            {
                                EXSConverter converter = new EXSConverter();
                                if (converter.ParseEXS(old_reader.ReadToEnd(), out new_exs))
                                {
                                    // continue also runs the finally block below, which closes the
                                    // reader, stops the progress display and refreshes the
                                    // overview before the second attempt starts.
                                    continue;
                                }
                            }
                            catch
                            {
                                // ignore converter exceptions
                            }
                            finally
                            {
                                old_reader.Close();
                            }
                        }

                        // error - probably the xml is corrupt
                        if (searchsections)
                        {
                            // The scan pass shows a generic hint about older files; the load pass
                            // shows the exception message.
                            System.Windows.Forms.MessageBox.Show("Error reading file: " + filename + "\nThis XML-File cannot be loaded! \n\nMaybe it was created with an old version of the Exerciser GUI?",
                                "Error Reading Setup from XML-file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Error reading file: " + filename + "\n" + e.Message,
                                "Error Reading Setup from XML-file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        Console.WriteLine(e);
                        return false;
                    }
                    finally
                    {
                        // Runs on every exit from the try, including return and continue, so
                        // foundsections is always assigned from what has been collected so far. If
                        // the reader was never created, Close throws and the empty catch swallows
                        // it.
                        try
                        {
                            reader.Close();
                        }
                        catch (System.Exception)
                        { }
                        foundsections = new SaveControl.SAVEITEMS[foundsecs.Count];
                        foundsecs.CopyTo(foundsections);

                        this.mainapp.Cursor = savedCursor;                        
                        Application.DoEvents();
                        this.ProgressF.stopProgress();

                        // update overview
                        if (this.overview != null)
                        {
                            // The overview is refreshed after every attempt, successful or not.
                            this.overview.updateDisplay();
                        }
                    }
                }
            }
            else
            {
                // import setups file style
                StringBuilder temp = new StringBuilder();
                temp.Append(s);
                temp.Append("\n");
                // Reading continues until the reader reaches the end of the file (the underlying
                // stream is already at its end once the reader has buffered it). The rest of the
                // file is joined with "\n" line endings before the paste.
                while(!input.EndOfStream) 
                {
                    temp.Append(input.ReadLine() + "\n");
                }
                input.Close();
                // The whole text, marker line included, goes to whichever page is shown at the
                // moment; selectedItemsToLoad plays no part in it.
                this.currentTestPage.PasteFromClipBoard(temp.ToString());
                foundsections = selectedItemsToLoad;
                founddescription = "";
                this.mainapp.Cursor = savedCursor;                
                Application.DoEvents();
                this.ProgressF.stopProgress();
                // Reported as false, so loadFromFile neither opens the selection dialog nor sets
                // the path; when a selection was requested, the paste has already happened during
                // the scan pass.
                return false;
            }
            foundsections = null;
            return false;        
        }


        /// <summary>
        /// saves test to a given filename
        /// </summary>
        /// <param name="filename">filename</param>
        /// <param name="items">which sub setups to save - specified by SaveControl.SAVEITEMS</param>
        private bool saveTestToFile(string filename, SaveControl.SAVEITEMS[] items)
        {
            // Save: the dialog shows the current description, and a confirmed description replaces
            // it.
            return this.saveToFile(filename, items, false);
        }

        /// <summary>
        /// exports test to the given filename
        /// </summary>
        /// <param name="filename">filename</param>
        /// <param name="items">which sub setups to save - specified by SaveControl.SAVEITEMS</param>
        private bool exportTestToFile(string filename, SaveControl.SAVEITEMS[] items)
        {
            // Export: the dialog starts with an empty description, and Description is left as it
            // was.
            return this.saveToFile(filename, items, true);
        }


        /// <summary>
        /// saves or exports test to the given filename
        /// </summary>
        /// <param name="filename">filename</param>
        /// <param name="items">which sub setups to save - specified by SaveControl.SAVEITEMS</param>
        /// <param name="exporting">true for export; false for save</param>
        private bool saveToFile(string filename, SaveControl.SAVEITEMS[] items, bool exporting)
        {
            // Every item passed in starts checked; each page then adjusts the control through
            // updateSaveControl and the user can change it in the dialog, so what is written is
            // sc.getAllCheckedItems after the dialog, not items.
            SaveControl sc = new SaveControl();
            sc.resetAll();

            foreach (SaveControl.SAVEITEMS item in items)
            {
                sc.AddSaveItem(item, true);
            }
            this.generaldisplay.updateSaveControl(ref sc);
            this.configspacedisplay.updateSaveControl(ref sc);
            this.decoderdisplay.updateSaveControl(ref sc);
            this.blockmemorysetupdisplay.updateSaveControl(ref sc);
            this.sendimmediatesetupdisplay.updateSaveControl(ref sc);
            this.vc_mapping_display.updateSaveControl(ref sc);
            this.completiondisplay.updateSaveControl(ref sc);
            this.errordisplay.updateSaveControl(ref sc);
            this.memorydisplay.updateSaveControl(ref sc);
            this.protocol_checker_display.updateSaveControl(ref sc);

            SaveExportDialog dialog = new SaveExportDialog(
                sc,
                exporting ? "" : this.Description,
                exporting ? SaveExportDialog.MODE.EXPORT : SaveExportDialog.MODE.SAVE);
            
            DialogResult res = dialog.ShowDialog();
            if(res != DialogResult.OK)
            {
                return false;
            }    
            
            if(! exporting)
            {
                this.Description = dialog.Description;

                // needed to update overview
                this.overview.updateDisplay();
            }

            SaveControl.SAVEITEMS[] itemsToSave = sc.getAllCheckedItems();

            this.ProgressF.startProgress("Saving Setup", 50, false, false, true);
            System.Windows.Forms.Cursor savedCursor = this.mainapp.Cursor;
            this.mainapp.Cursor = Cursors.WaitCursor;
            Application.DoEvents();

            try 
            {
                // The document is assembled as text: the opening block, the escaped description,
                // setup info about GUI, framework and FPGA versions and the session, each page's
                // fragment for itemsToSave, then the closing tag. The FPGA and session entries
                // read Unknown and offline when no device is bound.
                StringBuilder temp = new StringBuilder(100000);
                temp.Append(SETUP_XML_START_TEXT);
                if(dialog.Description!= null)
                {
                    // SecurityElement.Escape replaces the XML special characters, so a description
                    // containing < or & does not break the document; a null description writes no
                    // element.
                    temp.Append("<description>" + System.Security.SecurityElement.Escape(dialog.Description) + "</description>\n\n\n");
                }
                temp.Append("<SetupInfo>\n");
                temp.Append("<gui_version>" + this.mainapp.getGUIVersion() + "</gui_version>\n");
                temp.Append("<gui_release_date>" + this.mainapp.getGUIReleaseDate() + "</gui_release_date>\n");
                temp.Append("<framework_local_version>" + this.mainapp.getClientPCFrameworkVersion() + "</framework_local_version>\n");
                temp.Append("<framework_remote_version>" + this.mainapp.getControllerPCFrameworkVersion() + "</framework_remote_version>\n");
                temp.Append("<fpga_left_version>" + this.getFPGAVersion(true) + "</fpga_left_version>\n");
                temp.Append("<fpga_left_type>" + this.getFPGAType(true) + "</fpga_left_type>\n");
                temp.Append("<fpga_right_version>" + this.getFPGAVersion(false) + "</fpga_right_version>\n");
                temp.Append("<fpga_right_type>" + this.getFPGAType(false) + "</fpga_right_type>\n");
                temp.Append("<sessiontype>" + (this.TestMode==TEST_MODES.TEST_MODE_ONLINE?this.SessionType.ToString():"offline") + "</sessiontype>\n");
                temp.Append("</SetupInfo>\n\n\n");
                temp.Append(this.generaldisplay.getContentAsXML(itemsToSave) + "\n\n\n");
                temp.Append(this.configspacedisplay.getContentAsXML(itemsToSave) + "\n\n\n");
                temp.Append(this.decoderdisplay.getContentAsXML(itemsToSave) + "\n\n\n");
                temp.Append(this.blockmemorysetupdisplay.getContentAsXML(itemsToSave) + "\n\n\n");
                temp.Append(this.sendimmediatesetupdisplay.getContentAsXML(itemsToSave) + "\n\n\n");
                temp.Append(this.vc_mapping_display.getContentAsXML(itemsToSave) + "\n\n\n");
                temp.Append(this.completiondisplay.getContentAsXML(itemsToSave) + "\n\n\n");
                temp.Append(this.errordisplay.getContentAsXML(itemsToSave) + "\n\n\n");
                temp.Append(this.memorydisplay.getContentAsXML(itemsToSave) + "\n\n\n");
                temp.Append(this.protocol_checker_display.getContentAsXML(itemsToSave) + "\n\n\n");
                temp.Append(SETUP_XML_STOP_TEXT);
                XmlDocument doc = new XmlDocument();
                // Parsing the assembled text checks that every fragment is well-formed before
                // anything is written; a malformed fragment throws here and the target file is
                // left untouched, because File.Create is reached only afterwards.
                doc.LoadXml(temp.ToString());
                // The counter block is added as DOM nodes in the root's namespace, so
                // loadAndParseFile finds it as PerformanceCounter with Counter children whose
                // number attribute equals the array index.
                XmlElement countersettings = doc.CreateElement(String.Empty, "PerformanceCounter", doc.DocumentElement.NamespaceURI);
                doc.DocumentElement.AppendChild(countersettings);
                string[] counternumbers = this.mainapp.HardwareStatWin.PerformanceCounterSettings;
                for (int i = 0; i < counternumbers.Length; i++)
                {
                    XmlElement counter = doc.CreateElement("Counter",doc.DocumentElement.NamespaceURI);
                    XmlAttribute attr = doc.CreateAttribute("number");
                    attr.Value = i.ToString();
                    counter.Attributes.Append(attr);
                    counter.InnerText = counternumbers[i];
                    countersettings.AppendChild(counter);
                }
                // File.Create truncates an existing file, so the whole previous content is
                // replaced.
                System.IO.StreamWriter testoutput = new StreamWriter(System.IO.File.Create(filename));
                doc.Save(testoutput);
                testoutput.Close();
                return true;
            }
            catch (System.Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message,
                    "error writing exerciser setup to XML-file");                
                Console.WriteLine(e);										    
                return false;
            }
            finally
            {
                this.ProgressF.stopProgress();
                this.mainapp.Cursor = savedCursor;                
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Called once, from the constructor. Opening a named file goes through the selection
        /// dialog; if that is cancelled or the load fails, the exception thrown here, wrapped once
        /// more below, leaves the constructor.
        /// </summary>
        private void loadSetupFromFile()
        {
            Cursor savedCursor = this.mainapp.Cursor;
            this.mainapp.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            // Stops the progress display that initializeOwnGraphics started, before any load
            // starts its own.
            this.ProgressF.stopProgress();
            
            try 
            {
                try
                {
                    // With no path, a default setup is loaded only when offline. The registry
                    // value DefaultSetup takes precedence over defaultsetup.xml beside the
                    // executable. A missing file is skipped, and the result of the load is not
                    // checked.
                    if(this.TestPathInt == null)
                    {
                        if(this.Exerciser == null)
                        {
                            // Opened writable and created when missing; only the DefaultSetup
                            // value is read from it.
                            Microsoft.Win32.RegistryKey reg = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(HelperFunctions.RegKeyName, true);
                            if(reg==null)
                            {
                                reg = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(HelperFunctions.RegKeyName);
                            }
                            string defaultsetup = reg.GetValue("DefaultSetup", "").ToString();
                            if(defaultsetup.Length == 0)
                            {
                                defaultsetup = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\defaultsetup.xml";
                            }
                            // The name is kept aside before loading because a successful
                            // loadTestFromFile renames the setup after the default file.
                            string untitled = this.TestName;
                            if(System.IO.File.Exists(defaultsetup))
                                this.loadTestFromFile(defaultsetup, SaveControl.ALL_SAVEITEMS, false);                     
                            // The default setup only fills the pages: the new setup keeps its
                            // name and has no file, so its first Save asks for one.
                            this.TestPathInt = null;
                            this.TestName = untitled;
                            this.StatusBarText = "Default Setup Created";

                        }
                        
                    }
                    else
                    {
                        if(!this.loadTestFromFile(this.TestPathInt, SaveControl.ALL_SAVEITEMS, true))
                        {
                            throw new System.Exception("unable to open setup");
                        }                        
                        this.StatusBarText = "Setup Opened";
                    }
                }
                catch(System.Exception e)
                {
                    // Any failure, including the one thrown above, is rethrown with the original
                    // as its inner exception.
                    throw new System.Exception("unable to open/create setup", e);
                }
            }
            finally
            {
                this.ProgressF.stopProgress();
                this.mainapp.Cursor = savedCursor;
            }
        }

    #endregion

    #region Initialists

        public ExerciserTest(MainWindow mainapp, System.Windows.Forms.Panel superpanel, String testname, String portname, int porthandle, AgtPCIE.AgtPCIEExerciser exerciser, String pathname)
        {
            // Order matters: mainapp must be set before the image list is read, testname must not
            // be null because the TestName setter dereferences it, and a non-null pathname then
            // renames the setup after that file. The status container and the pages exist before
            // IntExerciser binds the device, and the setup load comes last, once the pages can
            // receive it.
            this.mainapp = mainapp;
            this.TestName = testname;
            this.portname = portname;
            this.porthandle = porthandle;            
            this.superpanel = superpanel;
            this.TestPathInt = pathname;
            
            this._hwstatuscontainer = new HardwareStatusContainer();            
            
            // Menu items and toolbar buttons take their images from the main window's list: index
            // 4 for run, 6 for stop and 16 for link up.
            this.mi_action_run.ImageList = this.MenuImageList;
            this.mi_action_run.ImageIndex = 4;
            // Menu items and toolbar buttons share the same click handlers, so both paths run
            // identical code.
            this.mi_action_run.Click += new EventHandler(this.mi_action_run_Clicked);

            this.mi_action_stop.ImageList = this.MenuImageList;
            this.mi_action_stop.ImageIndex = 6;
            this.mi_action_stop.Click += new EventHandler(this.mi_action_stop_Clicked);

            this.mi_action_link_up.ImageList = this.MenuImageList;            
            this.mi_action_link_up.ImageIndex = 16;
            this.mi_action_link_up.Click += new EventHandler(this.mi_action_link_up_Clicked);

            mc_edit_copy.Click += new EventHandler(this.mc_edit_copy_Click);
            mc_edit_copy.Shortcut = (Shortcut.CtrlC);
            mc_edit_paste.Click += new EventHandler(this.mc_edit_paste_Click);
            mc_edit_paste.Shortcut = (Shortcut.CtrlV);

            this.tbb_action_run.ButtonStyle = ButtonStyle.Standard;
            this.tbb_action_run.Image = this.MenuImageList.Images[4];
            this.tbb_action_run.Click += new EventHandler(this.mi_action_run_Clicked);
            this.tbb_action_run.Tooltip = "Run Exerciser";
            this.tbb_action_run.Text = "";

            this.tbb_action_run.ButtonStyle = ButtonStyle.Standard;
            this.tbb_action_stop.Image = this.MenuImageList.Images[6];
            this.tbb_action_stop.Click += new EventHandler(this.mi_action_stop_Clicked);
            this.tbb_action_stop.Tooltip = "Stop Exerciser";
            this.tbb_action_stop.Text = "";

            this.tbb_action_link_up.ButtonStyle = ButtonStyle.Standard;
            this.tbb_action_link_up.Image = this.MenuImageList.Images[16];
            this.tbb_action_link_up.Click += new EventHandler(this.mi_action_link_up_Clicked);
            this.tbb_action_link_up.Tooltip = "Link Up";
            this.tbb_action_link_up.Text = "";

            this.initializeOwnGraphics();
            this.IntExerciser = exerciser;

            // Throws when a named setup cannot be opened, so construction fails in that case.
            this.loadSetupFromFile();
        }
        
        System.Windows.Forms.Panel superpanel = null;
        System.Windows.Forms.Label label_pagename = new System.Windows.Forms.Label();
        /// <summary>
        /// Hosts all ten pages and the overview, each filling it; visibility decides which one is
        /// seen.
        /// </summary>
        System.Windows.Forms.Panel panel_page = new Panel();
                
        /// <summary>
        /// Two instances of the same display class, told apart by the mode passed in
        /// initializeOwnGraphics.
        /// </summary>
        RequestSetupDisplay blockmemorysetupdisplay = null;
        RequestSetupDisplay sendimmediatesetupdisplay = null;
        ConfigSpaceDisplay configspacedisplay = null;
        DecoderDisplay decoderdisplay = null;
        MappingDisplay vc_mapping_display = null;
        CompletionSetupDisplay completiondisplay = null;
        ErrorDisplay errordisplay = null;
        GeneralDisplay generaldisplay = null;
        MemoryDisplay memorydisplay = null;
        ProtocolCheckerDisplay protocol_checker_display = null;

        /// <summary>
        /// Created with the object and shared by getMenuItems, the constructor's wiring and
        /// UpdateEnables, which changes their Enabled state in place.
        /// </summary>
        Crownwood.DotNetMagic.Menus.MenuCommand mi_action_link_up = new Crownwood.DotNetMagic.Menus.MenuCommand("Link Up");
        Crownwood.DotNetMagic.Menus.MenuCommand mi_action_link_sep = new Crownwood.DotNetMagic.Menus.MenuCommand("-");
        Crownwood.DotNetMagic.Menus.MenuCommand mi_action_run = new Crownwood.DotNetMagic.Menus.MenuCommand("Run");
        Crownwood.DotNetMagic.Menus.MenuCommand mi_action_stop = new Crownwood.DotNetMagic.Menus.MenuCommand("Stop");
        Crownwood.DotNetMagic.Menus.MenuCommand mc_edit_copy = new Crownwood.DotNetMagic.Menus.MenuCommand("&Copy");
        Crownwood.DotNetMagic.Menus.MenuCommand mc_edit_paste = new Crownwood.DotNetMagic.Menus.MenuCommand("&Paste");
        Crownwood.DotNetMagic.Menus.MenuCommand mc_edit_sep1 = new Crownwood.DotNetMagic.Menus.MenuCommand("-");

        /// <summary>
        /// Configured in the constructor; the MI_Action_* properties enable them together with the
        /// matching menu items.
        /// </summary>
        Crownwood.DotNetMagic.Controls.Command.ButtonCommand tbb_action_run = new Crownwood.DotNetMagic.Controls.Command.ButtonCommand();
        Crownwood.DotNetMagic.Controls.Command.ButtonCommand tbb_action_stop = new Crownwood.DotNetMagic.Controls.Command.ButtonCommand();
        Crownwood.DotNetMagic.Controls.Command.ButtonCommand tbb_action_link_up = new Crownwood.DotNetMagic.Controls.Command.ButtonCommand();
        
        /// <summary>
        /// initializes the page name header, the page panel and all sub pages
        /// </summary>
        private void initializeOwnGraphics()
        {
            // The progress display started here is not stopped in this method; loadSetupFromFile
            // stops it later in the constructor.
            this.ProgressF.startProgress("Creating Environment", 30, false, false, true);

            // page name panel
            this.superpanel.SuspendLayout();
            // Clearing removes whatever the panel held before, so afterwards it shows only this
            // setup's header and pages.
            this.superpanel.Controls.Clear();

            this.label_pagename.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_pagename.AutoSize = true;
            this.label_pagename.Location = new System.Drawing.Point((int)5, (int)5);
            this.label_pagename.Size = new System.Drawing.Size((int)121, (int)16);

            Panel panel_area_left_upper = new Panel();
            panel_area_left_upper.Controls.Add(this.label_pagename);
            panel_area_left_upper.Size = new System.Drawing.Size((int)336, (int)30);
            panel_area_left_upper.Dock = System.Windows.Forms.DockStyle.Top;
            panel_area_left_upper.BackColor = System.Drawing.SystemColors.Control;
            panel_area_left_upper.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;

            //page panel
            this.superpanel.BackColor = System.Drawing.SystemColors.Control;
            this.panel_page.AutoScroll = true;
            this.panel_page.BackColor = System.Drawing.SystemColors.Control;
            this.panel_page.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel_page.Dock = System.Windows.Forms.DockStyle.Fill;

            // panel_page goes in first so it docks last and fills the space the Top-docked header
            // leaves; WinForms lays out docked controls from the end of the collection backwards.
            this.superpanel.Controls.AddRange(new System.Windows.Forms.Control[] {this.panel_page,
                panel_area_left_upper});
            
            this.superpanel.ResumeLayout(true);
            
            // Each page is constructed with this setup as its owner; the two request setup pages
            // differ only in the mode argument.
            this.configspacedisplay = new ConfigSpaceDisplay(this);
            this.configspacedisplay.Dock = DockStyle.Fill;
            this.generaldisplay = new GeneralDisplay(this);
            this.generaldisplay.Dock = DockStyle.Fill;
            this.decoderdisplay = new DecoderDisplay(this);
            this.decoderdisplay.Dock = DockStyle.Fill;
            this.vc_mapping_display = new MappingDisplay(this);
            this.vc_mapping_display.Dock = DockStyle.Fill;
            this.sendimmediatesetupdisplay = new RequestSetupDisplay(this, RequestSetupDisplay.MODE.SEND_IMMEDIATE);
            this.sendimmediatesetupdisplay.Dock = DockStyle.Fill;
            this.blockmemorysetupdisplay = new RequestSetupDisplay(this, RequestSetupDisplay.MODE.BLOCK_MEMORY);
            this.blockmemorysetupdisplay.Dock = DockStyle.Fill;
            this.errordisplay = new ErrorDisplay(this);
            this.errordisplay.Dock = DockStyle.Fill;
            this.completiondisplay = new CompletionSetupDisplay(this);
            this.completiondisplay.Dock = DockStyle.Fill;
            this.memorydisplay = new MemoryDisplay(this);
            this.memorydisplay.Dock = DockStyle.Fill;
            this.protocol_checker_display = new ProtocolCheckerDisplay(this);
            this.protocol_checker_display.Dock = DockStyle.Fill;


            // Pages are hidden before being added, so none shows until CurrentTestPage selects the
            // general page below.
            this.invisibleAllSubPages();

            this.panel_page.Controls.Add(this.configspacedisplay);
            this.panel_page.Controls.Add(this.generaldisplay);
            this.panel_page.Controls.Add(this.decoderdisplay);
            this.panel_page.Controls.Add(this.vc_mapping_display);
            this.panel_page.Controls.Add(this.sendimmediatesetupdisplay);
            this.panel_page.Controls.Add(this.blockmemorysetupdisplay);
            this.panel_page.Controls.Add(this.errordisplay);
            this.panel_page.Controls.Add(this.completiondisplay);
            this.panel_page.Controls.Add(this.memorydisplay);
            this.panel_page.Controls.Add(this.protocol_checker_display);

            this.CurrentTestPage = TEST_PAGE.TEST_PAGE_GENERAL;
        }


        /// <summary>
        /// Requires all ten pages to exist. The overview is not touched, so switching pages while
        /// the overview is visible leaves it visible.
        /// </summary>
        private void invisibleAllSubPages()
        {
            this.configspacedisplay.Visible = false;
            this.generaldisplay.Visible = false;
            this.decoderdisplay.Visible = false;
            this.vc_mapping_display.Visible = false;
            this.sendimmediatesetupdisplay.Visible = false;
            this.blockmemorysetupdisplay.Visible = false;
            this.errordisplay.Visible = false;
            this.completiondisplay.Visible = false;
            this.memorydisplay.Visible = false;
            this.protocol_checker_display.Visible = false;
        }


    #endregion
    }
}
