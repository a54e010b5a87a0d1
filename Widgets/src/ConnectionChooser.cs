/*
 * A modal dialog in which the user picks offline mode, a new session on a server, or an existing
 * open session, and which records the chosen session number and type for the caller. Three radio
 * buttons decide which controls are enabled and which button the Enter key presses. Listing
 * sessions and opening a new one each run on a worker thread, while the UI thread polls Join and
 * pumps events. Workers report back only through the shared SubThreadErrors string and the three
 * FoundSessions lists, which the UI thread reads after the join. After an OK result the caller
 * reads OnlineType, SessionNumber and SessionType.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;
using Agilent.BRARENIA.SPT.Widgets;
using AGTRESOURCEMANAGERLib;
using AgtSession;

namespace Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets
{
    public class ConnectionChooser : System.Windows.Forms.Form
    {
        /// <summary>
        /// Passed as the mode argument to OpenSession in ConnectToServer. The constructor and
        /// ModeClick both set it to the enum's default value.
        /// </summary>
        private EAgtSessionMode ConnectionType;

        public enum SESSION_REQUESTOR
        {
            ProtocolAnalyzer,
            PCIEExerciser
        }

        /// <summary>
        /// Set from the list selection in SessionList_SelectedIndexChanged, or from OpenSession's
        /// result in ConnectToServer. It stays 0 until one of those runs.
        /// </summary>
        private int sessionNumber = 0;
        private SESSION_TYPES sessionType;
        private SESSION_REQUESTOR SessionRequestor;

        /// <summary>
        /// Parallel lists: entry i of each describes the same session. Entry i also matches row i
        /// of SessionList, because rows are copied from FoundSessionsText in order, and the
        /// selection handler depends on this to index the other two.
        /// </summary>
        private ArrayList FoundSessionsType = new ArrayList();
        private ArrayList FoundSessionsNumbers = new ArrayList();
        private ArrayList FoundSessionsText = new ArrayList();

        /// <summary>
        /// Null means the last worker succeeded. Workers write it and the UI thread reads it only
        /// after the join loop ends.
        /// </summary>
        private string SubThreadErrors;
        private Thread ChildThread = null;

        public string ServerName
        {
            get { return this.ServerNameBox.Text; }
            set { this.ServerNameBox.Text = value; }
        }

        // Method to read-back the desired session type
        public string SessionType
        {
            // Returns the name sent to the session manager, not the user label; for example
            // ProtocolAnalyzer gives "PCIEAnalyzer".
            get { return this.SessionTypeToCOMString(this.sessionType); }
        }

        // Method to read-back the current session number
        public int SessionNumber
        {
            get { return this.sessionNumber; }
        }

        /// <summary>
        /// Only the first member is given a value; the rest follow as 1, 2 and 3. The three
        /// exerciser variants share one user label but have distinct COM names.
        /// </summary>
        public enum SESSION_TYPES
        {
            PCIEExerciser = 0,
            PCIEExerciserToUpstream,
            PCIEExerciserToDownstream,
            ProtocolAnalyzer
        };

        public enum OnlineTypes
        {
            Offline = 0,
            Existing,
            New
        }

        public ConnectionChooser.OnlineTypes OnlineType
        {
            get
            {
                // Existing is tested first and then New; if neither is checked the result is
                // Offline.
                if (this.ConnectExisting.Checked)
                    return ConnectionChooser.OnlineTypes.Existing;
                else if (this.ConnectNew.Checked)
                    return ConnectionChooser.OnlineTypes.New;
                else
                    return ConnectionChooser.OnlineTypes.Offline;
            }

            set
            {
                // Each case checks one button only; the other buttons in groupBox1 are cleared by
                // the normal radio-button grouping.
                switch (value)
                {
                    case ConnectionChooser.OnlineTypes.Existing:
                        this.ConnectExisting.Checked = true;
                        break;
                    case ConnectionChooser.OnlineTypes.New:
                        this.ConnectNew.Checked = true;
                        break;
                    case ConnectionChooser.OnlineTypes.Offline:
                        this.ConnectOffline.Checked = true;
                        break;
                } // switch
            }
        }

        public ConnectionChooser(SESSION_REQUESTOR session_requestor, string helpNameSpace, string defaultHost)
        {
            ConnectionType = default(EAgtSessionMode);

            SessionRequestor = session_requestor;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            helpProvider1.HelpNamespace = helpNameSpace;
            // Setting Checked raises ConnectOffline_CheckedChanged, so the settings group starts
            // disabled.
            ConnectOffline.Checked = true; // Default to offline

            ChildThread = null; // No sub-thread needed on startup

            // The controls are created and events pumped so that all controls, including the ActiveX
            // ones, are created and sized before the first session list fetch uses them.
            CreateControl(); // Force controls to be sized and present on connectionchooser for all controlled activex
            // Lets pending messages run so the controls exist before the session list fetch below
            // writes to them.
            Application.DoEvents();

            // With a host given, the session list is fetched at once, before the dialog is shown.
            // For example, if the host has no open sessions, or the fetch fails and the list stays
            // empty, New is preselected; otherwise Existing is preselected.
            if (defaultHost.Length > 0)
            {
                ServerNameBox.Text = defaultHost;
                // The handler ignores its arguments, so null EventArgs is acceptable here.
                GetSessionListButton_Click(this, null); // See if there is already a session
                if (this.SessionList.Items.Count == 0)
                    ConnectNew.Checked = true; // No sessions - default to connecting to a new session
                else
                    ConnectExisting.Checked = true; // initial session list - so default to connecting to an existing session
            }

        }

        private void ModeClick(object sender, EventArgs e)
        {
            ConnectionType = default(EAgtSessionMode);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton ConnectOffline;
		private System.Windows.Forms.RadioButton ConnectNew;
		private System.Windows.Forms.RadioButton ConnectExisting;
		private System.Windows.Forms.GroupBox SessionSettings;
		private System.Windows.Forms.Button StartButton;
		private System.Windows.Forms.ListBox SessionList;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		Button ExitButton;
		private Button button1;
		private TextBox ServerNameBox;
		private HelpProvider helpProvider1;
		private Button helpButton;

		/// <summary>
		/// Builds the layout. ExitButton has no click handler: its DialogResult of Cancel is enough
		/// to close the dialog. Start is the initial AcceptButton.
		/// </summary>
		private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConnectionChooser));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ConnectOffline = new System.Windows.Forms.RadioButton();
            this.ConnectNew = new System.Windows.Forms.RadioButton();
            this.ConnectExisting = new System.Windows.Forms.RadioButton();
            this.SessionSettings = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SessionList = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ServerNameBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.StartButton = new System.Windows.Forms.Button();
            this.ExitButton = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.helpButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SessionSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.ConnectOffline);
            this.groupBox1.Controls.Add(this.ConnectNew);
            this.groupBox1.Controls.Add(this.ConnectExisting);
            this.groupBox1.Location = new System.Drawing.Point(6, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(280, 88);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Connection type";
            // 
            // ConnectOffline
            // 
            this.ConnectOffline.Location = new System.Drawing.Point(4, 62);
            this.ConnectOffline.Name = "ConnectOffline";
            this.ConnectOffline.Size = new System.Drawing.Size(160, 24);
            this.ConnectOffline.TabIndex = 5;
            this.ConnectOffline.TabStop = true;
            this.ConnectOffline.Text = "&Offline mode";
            this.ConnectOffline.CheckedChanged += new System.EventHandler(this.ConnectOffline_CheckedChanged);
            // 
            // ConnectNew
            // 
            this.ConnectNew.Location = new System.Drawing.Point(4, 38);
            this.ConnectNew.Name = "ConnectNew";
            this.ConnectNew.Size = new System.Drawing.Size(192, 24);
            this.ConnectNew.TabIndex = 4;
            this.ConnectNew.Text = "Connect to &new session";
            this.ConnectNew.CheckedChanged += new System.EventHandler(this.ConnectNew_CheckedChanged);
            // 
            // ConnectExisting
            // 
            this.ConnectExisting.Location = new System.Drawing.Point(4, 14);
            this.ConnectExisting.Name = "ConnectExisting";
            this.ConnectExisting.Size = new System.Drawing.Size(168, 24);
            this.ConnectExisting.TabIndex = 3;
            this.ConnectExisting.Text = "Connect to &existing session";
            this.ConnectExisting.CheckedChanged += new System.EventHandler(this.ConnectExisting_CheckedChanged);
            // 
            // SessionSettings
            // 
            this.SessionSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SessionSettings.Controls.Add(this.button1);
            this.SessionSettings.Controls.Add(this.SessionList);
            this.SessionSettings.Controls.Add(this.label2);
            this.SessionSettings.Controls.Add(this.ServerNameBox);
            this.SessionSettings.Controls.Add(this.label1);
            this.SessionSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.SessionSettings.Location = new System.Drawing.Point(6, 96);
            this.SessionSettings.Name = "SessionSettings";
            this.SessionSettings.Size = new System.Drawing.Size(280, 140);
            this.SessionSettings.TabIndex = 4;
            this.SessionSettings.TabStop = false;
            this.SessionSettings.Text = "Session setting";
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(176, 15);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(96, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "Get session list";
            this.button1.Click += new System.EventHandler(this.GetSessionListButton_Click);
            // 
            // SessionList
            // 
            this.SessionList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.SessionList.Location = new System.Drawing.Point(8, 64);
            this.SessionList.Name = "SessionList";
            this.SessionList.Size = new System.Drawing.Size(264, 69);
            this.SessionList.TabIndex = 3;
            this.SessionList.DoubleClick += new System.EventHandler(this.SessionList_DoubleClick);
            this.SessionList.SelectedIndexChanged += new System.EventHandler(this.SessionList_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Session list";
            // 
            // ServerNameBox
            // 
            this.ServerNameBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ServerNameBox.AutoSize = false;
            this.ServerNameBox.Location = new System.Drawing.Point(48, 16);
            this.ServerNameBox.Name = "ServerNameBox";
            this.ServerNameBox.Size = new System.Drawing.Size(120, 20);
            this.ServerNameBox.TabIndex = 6;
            this.ServerNameBox.Text = "";
            this.ServerNameBox.TextChanged += new System.EventHandler(this.ServerNameBox_TextChanged);
            this.ServerNameBox.Enter += new System.EventHandler(this.ServerNameBox_Enter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Server";
            // 
            // StartButton
            // 
            this.StartButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.StartButton.Location = new System.Drawing.Point(48, 248);
            this.StartButton.Name = "StartButton";
            this.StartButton.TabIndex = 5;
            this.StartButton.Text = "Start";
            this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
            // 
            // ExitButton
            // 
            this.ExitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ExitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ExitButton.Location = new System.Drawing.Point(128, 248);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.TabIndex = 6;
            this.ExitButton.Text = "Exit";
            // 
            // helpButton
            // 
            this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.helpButton.Location = new System.Drawing.Point(208, 248);
            this.helpButton.Name = "helpButton";
            this.helpButton.TabIndex = 7;
            this.helpButton.Text = "Help";
            this.helpButton.Click += new System.EventHandler(this.buHelp_Click);
            // 
            // ConnectionChooser
            // 
            this.AcceptButton = this.StartButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.ExitButton;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.StartButton);
            this.Controls.Add(this.SessionSettings);
            this.Controls.Add(this.groupBox1);
            this.helpProvider1.SetHelpKeyword(this, "PCIEAnalyzerGUI.chm::/Topics/Startup.htm");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ConnectionChooser";
            this.helpProvider1.SetShowHelp(this, true);
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Select type of connection";
            this.groupBox1.ResumeLayout(false);
            this.SessionSettings.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Runs on both checking and unchecking, and does not test Checked.
		/// </summary>
		private void ConnectExisting_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SessionSettings.Enabled = true;
			this.SessionList.Enabled = true;
			this.SessionList.BackColor = System.Drawing.SystemColors.Window;

			// Start is enabled only when there are rows to choose from. Otherwise focus moves to
			// the server box so the user can enter a host and fetch the list.
			if (this.SessionList.Items.Count > 0)
			{
				this.StartButton.Enabled = true;
				this.StartButton.Select();
			}
			else
			{
				this.StartButton.Enabled = false;
				this.ServerNameBox.Select();
			}
        }

		/// <summary>
		/// The list is disabled and greyed out because a new session needs only a server name. An
		/// empty name is later replaced by "localhost" in StartButton_Click, so Start is always
		/// enabled here.
		/// </summary>
		private void ConnectNew_CheckedChanged(object sender, System.EventArgs e)
		{
			this.SessionSettings.Enabled = true;
			this.SessionList.Enabled = false;
			this.SessionList.BackColor = System.Drawing.SystemColors.Control;

			if (this.ServerNameBox.Text.Length > 0) 
			{
				this.StartButton.Select();
			}
			else
			{
				this.ServerNameBox.Select();
			}

			this.StartButton.Enabled = true;
		}

		private void ConnectOffline_CheckedChanged(object sender, System.EventArgs e)
		{
			// Offline needs no server or session, so the whole settings group is disabled and
			// Start can be pressed at once.
			this.SessionSettings.Enabled = false;
			this.SessionList.BackColor = System.Drawing.SystemColors.Control;
			this.StartButton.Enabled = true;
			this.StartButton.Select();
		}

        /// <summary>
        /// All three exerciser variants map to the same label. ProtocolAnalyzer, and any other
        /// value, falls to the default.
        /// </summary>
        private string SessionTypeToUserString(SESSION_TYPES type)
        {
            switch (type)
            {
                case SESSION_TYPES.PCIEExerciser:
                case SESSION_TYPES.PCIEExerciserToDownstream:
                case SESSION_TYPES.PCIEExerciserToUpstream:
                    return "PCIE Exerciser";
                default:
                    return "Protocol Analyzer";
            }
        }

        /// <summary>
        /// The default branch covers ProtocolAnalyzer.
        /// </summary>
        private string SessionTypeToCOMString(SESSION_TYPES type)
        {
            switch (type)
            {
                case SESSION_TYPES.PCIEExerciser:
                    return "PCIEExerciser";
                    case SESSION_TYPES.PCIEExerciserToDownstream:
                    return "PCIEExerciserToDownstream";
                    case SESSION_TYPES.PCIEExerciserToUpstream:
                    return "PCIEExerciserToUpstream";
                default:
                    return "PCIEAnalyzer";
            }
        }

        /// <summary>
        /// Runs on ChildThread. It picks the session types to scan from the requestor and asks the
        /// manager for the open sessions of each type. Each session that has room for another GUI
        /// connection is connected to, so that its ports can be read. For example, session 3 of
        /// type ProtocolAnalyzer with ports at port 1, lanes 0 and 1, gives the row "3(Protocol
        /// Analyzer)(1/0,1/1)".
        /// </summary>
        private void GetSessionList()
        {
            int NumberOfSessions = 0;
            System.Array FoundSessions = null;

            AgtSessionManager sessionMgr = CreateCOMObjects.GetSessionManager();
            if (sessionMgr != null)
            {
                // The session types to scan depend on the requestor
                SESSION_TYPES[] types = null;
                switch (this.SessionRequestor)
                {
                    case SESSION_REQUESTOR.PCIEExerciser:
                        types = new SESSION_TYPES[] { SESSION_TYPES.PCIEExerciser, SESSION_TYPES.PCIEExerciserToDownstream, SESSION_TYPES.PCIEExerciserToUpstream };
                        break;
                    case SESSION_REQUESTOR.ProtocolAnalyzer:
                    default:
                        types = new SESSION_TYPES[] { SESSION_TYPES.ProtocolAnalyzer };
                        break;
                } // Switch

                // Cleared only once a manager is obtained. After a failure the old contents
                // remain, but the UI thread then reads only SubThreadErrors.
                this.FoundSessionsText.Clear();
                this.FoundSessionsType.Clear();
                this.FoundSessionsNumbers.Clear();
                
                foreach (SESSION_TYPES type in types)
                {
                    // NumberOfSessions and FoundSessions are reused for each type. FoundSessions
                    // is only iterated when the count is above zero.
                    sessionMgr.ListOpenSessionsByType(SessionTypeToCOMString(type), ref NumberOfSessions, ref FoundSessions);

                    if (NumberOfSessions > 0)
                    {
                        AgtSession.IAgtPortSelector sel;

                        // A session whose GUI connection count has reached the maximum for its
                        // type is skipped, and it appears in none of the three lists.
                        foreach (int SessionNumber in FoundSessions)
                        {
                            // Connect to the session and get the associated ports
                            if (sessionMgr.GetMaxGuiConnections(SessionTypeToCOMString(type)) > sessionMgr.GetNumGuiConnections(SessionNumber, SessionTypeToCOMString(type)))
                            {
                                ArrayList AssociatedPortsString = new ArrayList();
                                int AssociatedPort = 0, AssociatedLane = 0;
                                // Each matching session overwrites SESSIONHANDLE before
                                // ConnectSession is called for it.
                                CreateCOMObjects.SESSIONHANDLE = SessionNumber;
                                CreateCOMObjects.ConnectSession();

                                sel = CreateCOMObjects.GetPortSelector();

                                int NumberOfAssociatedPorts = 0;
                                Array FoundPorts = null;

                                sessionMgr.ListSessionPorts(SessionNumber, ref NumberOfAssociatedPorts, ref FoundPorts);
                                if (NumberOfAssociatedPorts > 0)
                                {
                                    foreach (int port in FoundPorts)
                                    {
                                        // Each port id is turned into a port and lane pair and
                                        // formatted as "port/lane".
                                        sel.GetPortDetails(port, out AssociatedPort, out AssociatedLane);
                                        AssociatedPortsString.Add(AssociatedPort + "/" + AssociatedLane);
                                    }
                                    // Copied into a string array so that string.Join can take it.
                                    string[] resultstrings = new string[AssociatedPortsString.Count];
                                    AssociatedPortsString.CopyTo(resultstrings);

                                    this.FoundSessionsText.Add(SessionNumber + "(" + SessionTypeToUserString(type) + ")(" + string.Join(",", resultstrings) + ")");
                                }
                                else
                                {   // No ports associated - i.e. no traces
                                    this.FoundSessionsText.Add(SessionNumber + "(" + SessionTypeToUserString(type) + ")(No ports)");
                                }
                                // Type and number are added after the text in both branches, which
                                // keeps the three lists in step.
                                FoundSessionsType.Add(type);
                                FoundSessionsNumbers.Add(SessionNumber);
                            } // If acceptable number of GUI connections
                        } // foreach
                    }
                }
                // Cleared here because the button handler does not reset the error before starting
                // this thread.
                SubThreadErrors = null;
            }
            else // Communication error
            {
                SubThreadErrors = "Unable to connect to server. Please check server is running and platform-software is installed correctly.";
            }
        }


        private void GetSessionListButton_Click(object sender, System.EventArgs e)
        {
            // Runs on the UI thread. The progress form stays up while the worker runs, and the
            // loop below pumps messages so the form can repaint.
            ProgressForm pf = new ProgressForm(this, "Getting list of open sessions from " + this.ServerNameBox.Text, false, true);
            pf.Show();

            this.AcceptButton = StartButton; // It is actually valid at this time to click 'Start'

            // Writing "localhost" back into the box raises ServerNameBox_TextChanged, which clears
            // the list rows.
            if (ServerNameBox.Text.Length == 0)
                ServerNameBox.Text = "localhost";
            CreateCOMObjects.HOST = ServerNameBox.Text;

            ChildThread = new Thread(new ThreadStart(GetSessionList));
            ChildThread.Name = "Get session list thread";
            ChildThread.Start();
            int timeout=100;
            // Each pass waits up to 1000 ms, and the counter starts at 100, so the limit is about
            // 100 seconds. When the counter reaches 0, the worker has not finished in time.
            while (!ChildThread.Join(1000) && timeout>0) // Yield the thread after 1s, then loop for max 100 times
            {
                timeout--;
                Application.DoEvents();
            }
            if (timeout == 0)
                SubThreadErrors = "Timeout getting session list";

            pf.Dispose();

            if (SubThreadErrors != null)
            {
                MessageBox.Show(Form.ActiveForm, SubThreadErrors, "Error getting session list");
                // The list is left unchanged, and Enter is set to run the fetch again.
                this.AcceptButton = button1;
            }
            else
            {
                this.SessionList.Items.Clear();
                foreach (string row in this.FoundSessionsText)
                    this.SessionList.Items.Add(row);
                if (this.FoundSessionsNumbers.Count > 0)
                {
                    // Selecting row 0 raises SelectedIndexChanged, which stores that session's
                    // number and type.
                    this.SessionList.SelectedIndex = 0;
                    this.StartButton.Enabled = true;
                    this.AcceptButton = StartButton;
                }
                else if (this.ConnectExisting.Checked)
                {
                    //When there is no open session to connect to, disable the Start button.
                    StartButton.Enabled = false; 
                    // Only in Existing mode does an empty result disable Start; in New or Offline
                    // mode Start is left as it was.
                    this.AcceptButton = button1;
                }
            }
        }

        /// <summary>
        /// Only New does work here. Existing and Offline close at once with OK, because the
        /// existing session was already recorded by the list selection.
        /// </summary>
        private void StartButton_Click(object sender, System.EventArgs e)
        {
            if (this.ConnectNew.Checked)  // Create a new session - actual session type depends on the requestor
            {
                // An exerciser requestor opens a PCIEExerciser session; any other requestor opens
                // a ProtocolAnalyzer session.
                this.sessionType = SESSION_TYPES.ProtocolAnalyzer;
                if (this.SessionRequestor == SESSION_REQUESTOR.PCIEExerciser)
                    this.sessionType = SESSION_TYPES.PCIEExerciser;

                ProgressForm p = new ProgressForm(this, "Connecting to server, please wait", false, true);
                p.Show();

                if (ServerNameBox.Text.Length == 0)
                    ServerNameBox.Text = "localhost";
                CreateCOMObjects.HOST = ServerNameBox.Text;

                // Reset here because ConnectToServer writes the error only on failure.
                SubThreadErrors = null;
                ChildThread = new Thread(new ThreadStart(ConnectToServer));
                ChildThread.Name = "Connect to server thread";
                ChildThread.Start();
                int timeout=100;
                // The loop allows 100 passes of 100 ms, about 10 seconds.
                while (!ChildThread.Join(100) && timeout>0) // Loops for 10s
                {
                    timeout--;
                    Application.DoEvents();
                }

                p.Dispose();
                if (timeout == 0)
                    SubThreadErrors = "Timeout connecting to server";

                if (SubThreadErrors != null)
                {
                    MessageBox.Show(Form.ActiveForm, SubThreadErrors, "Error creating new session");
                    // Returning without setting DialogResult keeps the dialog open, so the user
                    // can change the server or the mode.
                    return; 
                }
            }
            // Setting DialogResult closes the modal dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Runs on ChildThread. It opens a session, raises the GUI connection limit for the
        /// session's type, and then connects. sessionNumber is stored before connecting, so a
        /// failed connect still leaves the new number set, but StartButton_Click then returns
        /// without OK.
        /// </summary>
        private void ConnectToServer()
        {
            AgtSessionManager sessionMgr = CreateCOMObjects.GetSessionManager();
            if (sessionMgr != null)
            {
                // Attempt to create a new connection to the COM server
                try
                {
                    sessionNumber = sessionMgr.OpenSession(this.SessionTypeToCOMString(this.sessionType), this.ConnectionType);
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    SubThreadErrors = "ERROR: Could not open new session. Please check sessionmanager is running and permissions are correct";
                    return;
                }

                // With the maximum at int.MaxValue, sessions of this type pass the
                // GetMaxGuiConnections > GetNumGuiConnections test in GetSessionList.
                sessionMgr.SetMaxGuiConnections(SessionTypeToCOMString(this.sessionType), int.MaxValue); // Allow the PCIE widget to connect to this session too

                try
                {
                    CreateCOMObjects.SESSIONHANDLE = sessionNumber;
                    CreateCOMObjects.ConnectSession();
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    // This is a *generally* expected exception when attempting to connect to a
                    // session which isn't 'fresh'.
                    SubThreadErrors = "ERROR: Could not add port to session. Check whether port is in use by another session";
                }
            }
            else // Communication error
            {
                SubThreadErrors = "Unable to connect to server. Please check server is running and platform-software is installed correctly.";
            }

        }

		private void SessionList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Guards against -1 when the list is cleared and against a row that has no matching
			// entry in the parallel lists.
			if (SessionList.SelectedIndex < 0 || SessionList.SelectedIndex >= this.FoundSessionsNumbers.Count)
				return;
			sessionNumber = (int)this.FoundSessionsNumbers[SessionList.SelectedIndex];
			sessionType = (SESSION_TYPES)this.FoundSessionsType[this.SessionList.SelectedIndex]; // Store the session type associated with the selection
			StartButton.Enabled = true;
		}

		private void ServerNameBox_TextChanged(object sender, System.EventArgs e)
		{
			// The rows belong to the previous host, so any edit discards them. In Existing mode
			// Start stays disabled until the list is fetched again.
			this.SessionList.Items.Clear();
			if (this.ConnectExisting.Checked)
			{
				StartButton.Enabled = false;
			}	
		}

		private void ServerNameBox_Enter(object sender, System.EventArgs e)
		{
			// In Existing mode, pressing Enter in the server box fetches the session list instead
			// of starting.
			if (this.ConnectExisting.Checked)
			{
				this.AcceptButton = button1; 
			}
			else
			{
				this.AcceptButton = this.StartButton; // Connecting to new session - default should be the Start button
            }
        }

		private void SessionList_DoubleClick(object sender, System.EventArgs e)
		{
			// Reuses the Start handler only when a selection has enabled Start.
			if (StartButton.Enabled)
				StartButton_Click(sender, e); // A session is selected - pretend user clicked start button
		}

        private void buHelp_Click(object sender, EventArgs e)
        {
            // Opens the help namespace with the navigator and keyword registered on the form in
            // InitializeComponent.
            Help.ShowHelp(this, helpProvider1.HelpNamespace,
                          helpProvider1.GetHelpNavigator(this), helpProvider1.GetHelpKeyword(this));           
        }		
    }
}
