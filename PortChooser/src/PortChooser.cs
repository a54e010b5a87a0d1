using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using AGTRESOURCEMANAGERLib;
using AgtSession;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;
using Agilent.BRARENIA.SPT.Widgets;


namespace Agilent.BRARENIA.SPT.Serial_Protocol_Suite
{
	/// <summary>
	/// The PortChooser dialog box enables the user to select a port under ISS control and bind it to the analyzer 
	/// session.
	/// In paramless mode, it re-scans for ports every 5 seconds.
	/// </summary>
	public class PortChooser : System.Windows.Forms.Form
	{
		//Scans for ports every 5 seconds.
		private System.Timers.Timer timer = new System.Timers.Timer();
		private System.Windows.Forms.ListBox PortListBox;
		private System.Windows.Forms.Button ChoosePortButton;
		private System.Windows.Forms.Button button3;


		private string SubThreadErrors;

		//Interface backing the COM object representing port control in an analyzer session
        private AgtSession.IAgtPortSelector PortSelector;
		
		//Object representing our analyzer session
		private int SessionHandle;
		private System.Windows.Forms.Button Refresh_Button;
		private System.Windows.Forms.HelpProvider helpProvider1;

        /// <summary>
        /// Name of the host running this analyzer session
        /// </summary>
        private string Host;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The timer starts at once: every 5000 ms, repeating, the list is rebuilt for as long as
		/// the form exists.
		/// </summary>
		private PortChooser()
		{
			InitializeComponent();
            helpProvider1.HelpNamespace = HelperFunctions.HelpNamespaceGet();
		    timer.Interval = 5000;
			timer.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Elapsed);
			timer.AutoReset = true; 
			timer.Start();
		}

		public PortChooser(string host, int sessionHandle):this()
		{
			Host = host;
			SessionHandle = sessionHandle;
			// Must be created before RefreshList, which calls PortSelector.ListModules.
			PortSelector  = CreateCOMObjects.GetPortSelector(Host, SessionHandle);

			RefreshList();

		}

		public PortChooser(string host, int sessionHandle, string cancelButtonText):this(host, sessionHandle)
		{
			// Set the text of the 'Cancel' button, if optional 'cancelButtonText' argument is not null.
			if (cancelButtonText != null)
			{
				button3.Text = cancelButtonText;
			}
		}



    /// <summary>
    /// Rebuilds the list as "board/port (state)" entries, for example "2/1 (ready)".
    /// BindPortToSession parses this format back. The state is per module, so all ports of a module
    /// show the same state.
    /// </summary>
    private void RefreshList()
    {
      PortListBox.SuspendLayout();

      //If there is no Agilent PXE module manager running on the host being used, fail silently  
      AGTRESOURCEMANAGERLib.AgtModuleManager modulemgr = null;
      try
      {
        modulemgr = (AGTRESOURCEMANAGERLib.AgtModuleManager)Microsoft.VisualBasic.Interaction.CreateObject("Agt.AgtModuleManager", Host);
      }
			catch(COMException) //don't provide more specific type here -> COMException is being thrown by many unrelated scenarios (e.g. refused connect(timeout))
			{
				//Ignore. Port selector will throw the same exception below.
			}

      // save current selection (can then be synchronized below)
      Object oldSelection = PortListBox.SelectedItem;

      PortListBox.Items.Clear();

      // Get analyzer boards (with the exception of Loopback mode)
      // will result in "250,340" which are board/port numbers
      int moduleCount = 0;
      Array arrBoard = null;
      PortSelector.ListModules(ref moduleCount, ref arrBoard);

      for (int i = 0; i < moduleCount; ++i)
      {
        // get port count for our module. Each port is listed separately as option in the dialog.
        int portCount = 0;
        // Only an initial value for the ref argument. If the description call fails, portCount
        // stays 0 and that module adds no entries.
        AGTRESOURCEMANAGERLib.EAgtModuleType moduleType = EAgtModuleType.SERIAL_CONFIGURABLE_DSD85;
        try
        {
          modulemgr.GetModuleDescription(modulemgr.GetSerialNumber((int) (arrBoard.GetValue(i))), ref moduleType, ref portCount);
        }
				catch (COMException)
				{
				   //Ignore. Port selector will throw the same exception below.
        }

        // add each and all ports to the dialog, example 2/1.
        for (int portitr = 1; portitr <= portCount; ++portitr)
        {
          string thisport = arrBoard.GetValue(i) + "/" + portitr;
          switch (PortSelector.GetModuleState((int)arrBoard.GetValue(i)))
          {
            case AgtSession.EAgtModuleState.PXE_MOD_READY:
              thisport += " (ready)";
              break;
            case AgtSession.EAgtModuleState.PXE_MOD_REBOOTING:
              thisport += " (rebooting)";
              break;
            case AgtSession.EAgtModuleState.PXE_MOD_IN_USE:
              thisport += " (in use)";
              break;
            case AgtSession.EAgtModuleState.PXE_MOD_NOT_RESPONDING:
              thisport += " (not responding)";
              break;
            case AgtSession.EAgtModuleState.PXE_MOD_SHUTDOWN_COMINITERFACE_LOST:
            case AgtSession.EAgtModuleState.PXE_MOD_SHUTDOWN:
              thisport += " (shut down)";
              break;
            default:
              thisport += " (unknown state)";
              break;
          }

          // finally add item to dialog.
          PortListBox.Items.Add(thisport);
        }
      }

      // if we have entries then, make the port open default button enabled
      if (moduleCount > 0)
      {
        //make the Choose Port button the default
        this.AcceptButton = ChoosePortButton;

        // move to top (NOTE: THIS IS A PROPERTY!!!)
        PortListBox.SelectedIndex = 0;
        ChoosePortButton.Enabled = true;

        // re-sync
        if (oldSelection != null)
          PortListBox.SelectedItem = oldSelection;
      }
      else
      {
        this.AcceptButton = Refresh_Button;
        ChoosePortButton.Enabled = false;
      }

      PortListBox.ResumeLayout();
    }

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PortChooser));
			this.PortListBox = new System.Windows.Forms.ListBox();
			this.ChoosePortButton = new System.Windows.Forms.Button();
			this.Refresh_Button = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.SuspendLayout();
			// 
			// PortListBox
			// 
			this.PortListBox.Location = new System.Drawing.Point(7, 8);
			this.PortListBox.Name = "PortListBox";
			this.PortListBox.Size = new System.Drawing.Size(156, 134);
			this.PortListBox.TabIndex = 0;
			this.PortListBox.DoubleClick += new System.EventHandler(this.PortListBox_DoubleClick);
			this.PortListBox.SelectedIndexChanged += new System.EventHandler(this.PortListBox_SelectedIndexChanged);
			// 
			// ChoosePortButton
			// 
			this.ChoosePortButton.Enabled = false;
			this.ChoosePortButton.Location = new System.Drawing.Point(7, 144);
			this.ChoosePortButton.Name = "ChoosePortButton";
			this.ChoosePortButton.TabIndex = 1;
			this.ChoosePortButton.Text = "Open port";
			this.ChoosePortButton.Click += new System.EventHandler(this.ChoosePortButton_Click);
			// 
			// Refresh_Button
			// 
			this.Refresh_Button.Location = new System.Drawing.Point(88, 144);
			this.Refresh_Button.Name = "Refresh_Button";
			this.Refresh_Button.TabIndex = 2;
			this.Refresh_Button.Text = "Refresh list";
			this.Refresh_Button.Click += new System.EventHandler(this.Refresh_Button_Click);
			// 
			// button3
			// 
			this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button3.Location = new System.Drawing.Point(7, 176);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(156, 23);
			this.button3.TabIndex = 3;
			this.button3.Text = "Switch to Offline-mode";
			// 
			// PortChooser
			// 
            this.AcceptButton = this.Refresh_Button;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.button3;
            this.ClientSize = new System.Drawing.Size(169, 205);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.Refresh_Button);
            this.Controls.Add(this.ChoosePortButton);
            this.Controls.Add(this.PortListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.helpProvider1.SetHelpKeyword(this, "PCIEAnalyzerGUI.chm::/Topics/User_Interface_Reference.htm");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "PortChooser";
            this.helpProvider1.SetShowHelp(this, true);
            this.Text = "Select port to use";
            this.ResumeLayout(false);

		}
		#endregion

		private void Refresh_Button_Click(object sender, System.EventArgs e)
		{
			RefreshList();
		}



		//This will run on its own thread
		private void BindPortToSession()
		{
			try
			{
				//Add port to session
                string selectedPortItem = PortListBox.SelectedItem.ToString();
                // "2/1 (ready)" is split into "2" and "1 (ready)", then cut at the space, giving
                // board 2 and port 1. Any failure, including no selection, ends in the catch
                // below.
                string [] sbs = Regex.Split(selectedPortItem,"/");
                sbs[1] = Regex.Split(sbs[1], " ")[0];
                int board = Int32.Parse(sbs[0]);
                int port = Int32.Parse(sbs[1]);
                PortSelector.AddPort(board, port);

				// Set only after AddPort succeeds, which closes the dialog with OK.
				DialogResult = DialogResult.OK;
			}
			catch (Exception)
			{
				SubThreadErrors = "ERROR: Unable to add port to session";
				return;
			}
		}

		private void ChoosePortButton_Click(object sender, System.EventArgs e)
		{
			// Cleared before each attempt so that an earlier error is not reported again.
			SubThreadErrors = null;
			ProgressForm progressForm = new ProgressForm(this, "Binding port " + PortListBox.SelectedItem.ToString() + " to session", false, true);
			progressForm.Show();
			Application.DoEvents();
			Thread portBindKicker = new Thread(new ThreadStart(this.BindPortToSession));
			// A background thread, so a bind still running after the timeout does not keep the
			// process alive.
			portBindKicker.IsBackground = true;
			portBindKicker.Name = "Bind port to session thread";
			portBindKicker.Start();

            //Wait at most 100 seconds for the port to be added
			int joinCounter = 100;
			while (!portBindKicker.Join(1000) && joinCounter > 0)
			{
				joinCounter --;
				Update();
			}
			if (joinCounter == 0)
			{
				SubThreadErrors = "Timeout binding port to session";
			}
			progressForm.Dispose();

			if (SubThreadErrors != null)
			{
				MessageBox.Show(Form.ActiveForm, SubThreadErrors, "Error binding port to session");

				// In case error - change default button from "Close" to "Choose Port" to allow next attempt, if any.
				this.AcceptButton = ChoosePortButton;
			}
		}

		private void PortListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ChoosePortButton.Enabled = true;
		}

		private void PortListBox_DoubleClick(object sender, System.EventArgs e)
		{
			// A double-click binds only when a port can be opened.
			if(ChoosePortButton.Enabled)
			{
				ChoosePortButton_Click(sender, e);
			}
		}

		private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			RefreshList();
		}
	}
}
