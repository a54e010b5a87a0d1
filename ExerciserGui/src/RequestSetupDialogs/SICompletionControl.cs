/*
 * Keeps a bounded, oldest-first list of single-packet completions read back from the exerciser and
 * shows them in an embedded PacketViewer. The ArrayList lines and the ProtocolWrapper hold the
 * same packets at the same indices, so every insertion and removal touches both under a lock on
 * lines. readSendImmediateCompletion trims the list to one below the hold limit, reads the
 * completion for the last single-packet request, appends it and opens it in the viewer. The viewer
 * layout is synced with the master analyzer configuration in both directions, and
 * packetviewerConfigUpdating keeps an applied layout from being written back.
 */
using System;
using System.ComponentModel;

using System.Collections;



using System.Windows.Forms;

using System.Drawing;


using Agilent.BRARENIA.SPT.Widgets;

using Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;

// Project Sepcific Namespaces
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.RequestSetupDialogs
{
	/// <summary>
	/// Summary description for SICompletionControl.
	/// </summary>
	public class SICompletionControl : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.Panel p_action_background;
        private System.Windows.Forms.Button b_clear;
        private System.Windows.Forms.Panel p_completions_background;
        private System.Windows.Forms.Panel p_completions;
        private System.Windows.Forms.GroupBox gb_Properties;
        private AgtNumericUpDown nud_hold_completions;
        private System.Windows.Forms.Label l_hold_completions;
        private System.Windows.Forms.GroupBox gb_received_completions;
        private System.Windows.Forms.Panel p_border_packetviewer;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;

        // Return reference to the RequestSetupDisplay Form
		RequestSetupDisplay DisplayFather
		{
			get { return _displayfather; }
			set	{ _displayfather = value; }
		}
		private RequestSetupDisplay _displayfather=null;

        /// <summary>
        /// Running number handed to the wrapper for each inserted packet; it keeps rising across
        /// clears and trims, so numbers are not reused within one control.
        /// </summary>
        long packet_nr_id = 0;

        private PacketViewer packetviewer = null;
        private ProtocolWrapper protocolwrapper=null;

        /// <summary>
        /// Completion TLPRequests in display order; index i here is packet i in protocolwrapper,
        /// which is why both are removed at index 0 together.
        /// </summary>
        private ArrayList lines= new ArrayList( 64 );

        /// <summary>
        /// True only while updateAnalyzerConfiguration assigns the viewer configuration, so the
        /// configuration-changed handler does not store a layout that came from the master
        /// configuration.
        /// </summary>
        bool packetviewerConfigUpdating= false;	

		/// <summary>
		/// The parent display is stored first because setIconsAndToolTipTexts, initown and the
		/// subscription below all read it through DisplayFather.
		/// </summary>
		public SICompletionControl(RequestSetupDisplay rsdisplay)
		{
			this._displayfather = rsdisplay;
			InitializeComponent();
			setIconsAndToolTipTexts();
			// init own classes
			this.initown();

            DisplayFather.TestFather.Master_AnalyzerControl_Config.MasterAnalyzerControlConfigChange += new AnalyzerControlConfig.MasterAnalyzerControlConfigChangeHandler(MainAppMasterAnalyzerControlConfigChanged);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
            this.components = new System.ComponentModel.Container();
            this.p_action_background = new System.Windows.Forms.Panel();
            this.b_clear = new System.Windows.Forms.Button();
            this.p_completions_background = new System.Windows.Forms.Panel();
            this.p_completions = new System.Windows.Forms.Panel();
            this.gb_Properties = new System.Windows.Forms.GroupBox();
            this.nud_hold_completions = new Agilent.BRARENIA.SPT.Widgets.AgtNumericUpDown();
            this.l_hold_completions = new System.Windows.Forms.Label();
            this.gb_received_completions = new System.Windows.Forms.GroupBox();
            this.p_border_packetviewer = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.p_action_background.SuspendLayout();
            this.p_completions_background.SuspendLayout();
            this.p_completions.SuspendLayout();
            this.gb_Properties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_hold_completions)).BeginInit();
            this.gb_received_completions.SuspendLayout();
            this.SuspendLayout();
            // 
            // p_action_background
            // 
            this.p_action_background.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                              this.b_clear});
            this.p_action_background.Dock = System.Windows.Forms.DockStyle.Left;
            this.p_action_background.Name = "p_action_background";
            this.p_action_background.Size = new System.Drawing.Size(48, 464);
            this.p_action_background.TabIndex = 6;
            // 
            // b_clear
            // 
            this.b_clear.Location = new System.Drawing.Point(8, 8);
            this.b_clear.Name = "b_clear";
            this.b_clear.Size = new System.Drawing.Size(32, 32);
            this.b_clear.TabIndex = 13;
            this.b_clear.Click += new System.EventHandler(this.b_clear_Click);
            // 
            // p_completions_background
            // 
            this.p_completions_background.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.p_completions_background.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                  this.p_completions,
                                                                                                  this.gb_Properties});
            this.p_completions_background.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_completions_background.Location = new System.Drawing.Point(48, 0);
            this.p_completions_background.Name = "p_completions_background";
            this.p_completions_background.Size = new System.Drawing.Size(704, 464);
            this.p_completions_background.TabIndex = 7;
            // 
            // p_completions
            // 
            this.p_completions.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                        this.gb_received_completions});
            this.p_completions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_completions.Name = "p_completions";
            this.p_completions.Size = new System.Drawing.Size(700, 412);
            this.p_completions.TabIndex = 8;
            // 
            // gb_Properties
            // 
            this.gb_Properties.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                        this.l_hold_completions,
                                                                                        this.nud_hold_completions});
            this.gb_Properties.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gb_Properties.Location = new System.Drawing.Point(0, 412);
            this.gb_Properties.Name = "gb_Properties";
            this.gb_Properties.Size = new System.Drawing.Size(700, 48);
            this.gb_Properties.TabIndex = 7;
            this.gb_Properties.TabStop = false;
            this.gb_Properties.Text = "Properties";
            // 
            // nud_hold_completions
            // 
            this.nud_hold_completions.Location = new System.Drawing.Point(128, 21);
            this.nud_hold_completions.Maximum = new System.Decimal(new int[] {
                                                                                 128,
                                                                                 0,
                                                                                 0,
                                                                                 0});
            this.nud_hold_completions.Minimum = new System.Decimal(new int[] {
                                                                                 1,
                                                                                 0,
                                                                                 0,
                                                                                 0});
            this.nud_hold_completions.Name = "nud_hold_completions";
            this.nud_hold_completions.Size = new System.Drawing.Size(80, 20);
            this.nud_hold_completions.TabIndex = 0;
            this.nud_hold_completions.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nud_hold_completions.Value = new System.Decimal(new int[] {
                                                                               16,
                                                                               0,
                                                                               0,
                                                                               0});
            // 
            // l_hold_completions
            // 
            this.l_hold_completions.Location = new System.Drawing.Point(8, 24);
            this.l_hold_completions.Name = "l_hold_completions";
            this.l_hold_completions.Size = new System.Drawing.Size(112, 16);
            this.l_hold_completions.TabIndex = 1;
            this.l_hold_completions.Text = "Completions To Hold";
            // 
            // gb_received_completions
            // 
            this.gb_received_completions.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                  this.p_border_packetviewer});
            this.gb_received_completions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_received_completions.Name = "gb_received_completions";
            this.gb_received_completions.Size = new System.Drawing.Size(700, 412);
            this.gb_received_completions.TabIndex = 0;
            this.gb_received_completions.TabStop = false;
            this.gb_received_completions.Text = "Received Completions";
            // 
            // p_border_packetviewer
            // 
            this.p_border_packetviewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_border_packetviewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_border_packetviewer.Location = new System.Drawing.Point(3, 16);
            this.p_border_packetviewer.Name = "p_border_packetviewer";
            this.p_border_packetviewer.Size = new System.Drawing.Size(694, 393);
            this.p_border_packetviewer.TabIndex = 0;
            // 
            // SICompletionControl
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.p_completions_background,
                                                                          this.p_action_background});
            this.Name = "SICompletionControl";
            this.Size = new System.Drawing.Size(752, 464);
            this.p_action_background.ResumeLayout(false);
            this.p_completions_background.ResumeLayout(false);
            this.p_completions.ResumeLayout(false);
            this.gb_Properties.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nud_hold_completions)).EndInit();
            this.gb_received_completions.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


        # region Control Properties

        internal string Title
        {
            get { return "Received Completions"; }
        }

        # endregion // Control Properties

        # region Control Events

        private void packetviewer_FieldDisplayed(object sender, PacketViewer.FieldDisplayEventArgs e)
        {
            if (sender == packetviewer)
            {
                lock (lines)
                {
                    // PacketIdx comes from the viewer, so it is bounds-checked against lines,
                    // which a trim or clear may have shortened; out-of-range fields keep the
                    // viewer's own value and error.
                    if (e.PacketIdx < lines.Count 
                        && e.PacketIdx >= 0)
                    {
                        e.FieldValue = ((Data.Request)lines[(int)e.PacketIdx]).getFieldValue(e.FieldName, e.FieldValue);
                        // The note is appended after getFieldValue, so it ends the returned text,
                        // and only for requests that carry data.
                        if (e.FieldName.CompareTo("Length") == 0 && ((TLPRequest)lines[(int)e.PacketIdx]).isDataToSend())
                        {
                            e.FieldValue += "  (might be split into multiple completions)";
                        }
                        e.FieldError = ((Data.Request)lines[(int)e.PacketIdx]).getNewErrorString(e.FieldName, e.FieldError);
                    }
                }
            }
        }

        private void packetViewerConfigChangedEventFired(object sender, EventArgs e)
        {
            // Only changes not caused by updateAnalyzerConfiguration are saved; while the flag is
            // set, the layout came from the master configuration and storing it again is skipped.
            if (sender == packetviewer && packetviewerConfigUpdating == false)
                DisplayFather.TestFather.Master_AnalyzerControl_Config.storeAnalyzerConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.REQUEST_PACKETVIEWER, packetviewer.Configuration);
        }

        private void MainAppMasterAnalyzerControlConfigChanged(object sender, AnalyzerControlConfig.AnalyzerControlTypes type)
        {
            if (type == AnalyzerControlConfig.AnalyzerControlTypes.REQUEST_PACKETVIEWER)
                updateAnalyzerConfiguration();
        }

        public void updateAnalyzerConfiguration()
        {
            // Exceptions from reading or applying the stored layout are swallowed, and the flag is
            // cleared after the try in either case.
            packetviewerConfigUpdating= true;
            try
            {
                packetviewer.Configuration = DisplayFather.TestFather.Master_AnalyzerControl_Config.readAnalyzerControlConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.REQUEST_PACKETVIEWER);
            }
            catch (System.Exception)
            {
            }
            packetviewerConfigUpdating= false;
        }

        # endregion // Control Events


        # region Control Specific Methods

        private void setIconsAndToolTipTexts()
        {
            // Reuses the parent's menu image list, so the clear button's icon depends on index 21
            // existing there.
            this.b_clear.ImageList = DisplayFather.MenuImageList;
            this.b_clear.ImageIndex = 21;            
            this.toolTip1.SetToolTip(this.b_clear, "Remove Single Packet Completions");
        }
	
        /// <summary>
        /// Builds the viewer inside the bordered panel, gives it a fresh wrapper as its packet
        /// source and hooks its events before pulling the shared layout, so any
        /// configuration-changed event raised then is filtered by the flag.
        /// </summary>
        private void initown()
		{
            // instantiate PacketViewer
            packetviewer= new PacketViewer(PacketViewerMode.AnalyzerMode,
                                              HelperFunctions.HelpNamespaceGet());

            // set property settings
            packetviewer.Dock= DockStyle.Fill;

            // place control to panel
            this.p_border_packetviewer.Controls.Add(packetviewer);

            // create and set wrapper
            protocolwrapper= new ProtocolWrapper();
            packetviewer.Wrapper= protocolwrapper;

            // hook up events
            packetviewer.ConfigurationChangedEvent   += new EventHandler(packetViewerConfigChangedEventFired);
            packetviewer.FieldDisplayEvent           += new PacketViewer.FieldDisplayEventHandler(this.packetviewer_FieldDisplayed);

            // update configurations
            updateAnalyzerConfiguration();
        }

        /// <summary>
        /// Empties both stores from the front, one packet at a time, keeping lines and the wrapper
        /// index-aligned at every step.
        /// </summary>
        internal void clearAllCompletions()
        {
            lock (lines)
            {
                while (lines.Count > 0)
                {
                    lines.RemoveAt(0);
                    protocolwrapper.RemovePacket(0);
                }
            }
        }


        /// <summary>
        /// Drops the oldest completions until at most count remain; with 20 held and count 15, five
        /// are removed, and a count of zero clears everything.
        /// </summary>
        private void checkforcompletionscount( int count)
        {
            lock (lines)
            {
                while ( lines.Count > count)
                {
                    lines.RemoveAt(0);
                    protocolwrapper.RemovePacket(0);
                }
            }
        }
        
        public void readSendImmediateCompletion()
        {
            try
            {
                TLPRequest req = DisplayFather.SI_Channel.LastSIRequest;
                
                if (req == null)
                    return;
                
                DisplayFather.SI_Channel.sendImmediatePendingChanged(true);
                
                // Trims to one below the hold limit so that the completion added below leaves at
                // most the limit: with a limit of 16 and 16 held, the list trims to 15, and adding
                // gives 16.
                checkforcompletionscount((int)nud_hold_completions.Value - 1);
                
                TLPRequest compl = new TLPRequest(true, true);
                
                // Reads SI_LEN times four from completion memory at the request's resource and
                // internal address; a nonzero return code throws into the catch, which shows an
                // error box instead of adding a packet.
                int code = compl.readLineFromSICompletionMemory(DisplayFather.TestFather.Exerciser,
                                                                DisplayFather.TestFather.PortHandle,
                                                                true,
                                                                (AgtPCIE.EPCIESiValResource)req.SI_RESOURCE,
                                                                (int)req.SI_INTADDR,
                                                                (int)req.SI_LEN * 4);
                
                if (code != 0)
                    throw new System.Exception();
                
                lock (lines)
                {
                    lines.Add(compl);

                    Hashtable tags = new Hashtable(2);

                    // The new packet goes at the last index, matching its position in lines, and
                    // takes the next running number.
                    protocolwrapper.InsertPacket((uint)(lines.Count-1),
                        packet_nr_id++,
                        compl.exportBitStreamToProtocolWrapper(),
                        null,
                        null,
                        0,
                        "PCI Express",
                        tags);
                    packetviewer.SendEvent(this, new AnalyzerControlEventArgs(AnalyzerControlEventArgs.AnalyzerControlEventType.PacketCaptured, new long[] { protocolwrapper.GetPacketNr((uint)(lines.Count - 1)) }));
                    packetviewer.OpenPackets(new uint[] { (uint)(lines.Count-1) });
                }
            }
            catch (System.Exception)
            {
                MessageBox.Show(this.ParentForm, 
                                "Unable to read Single Packet Completion!", 
                                "Error",
                                MessageBoxButtons.OK, 
                                MessageBoxIcon.Error);
            }
        }

        internal void b_clear_Click(object sender, System.EventArgs e)
        {
            clearAllCompletions();
        }
        # endregion // Control Specific Methods
    }
}
