/*
 * Hosts the decoder editor (a CfgSpaceBars control) with Apply, Cancel and Help buttons, and keeps
 * it in step with the exerciser hardware. Mode changes from the owning ExerciserTest start the
 * flow: going online reads the setup and then subscribes to DecoderChanged, and going offline
 * refreshes the display. Hardware decoder events are passed to the UI thread with BeginInvoke.
 * Events that report lost events are collapsed by a 500 ms one-shot timer, so only the last one in
 * a burst triggers a read-back. The Apply button is enabled only while the editor reports pending
 * changes, and the setup is saved and loaded as XML inside a DecoderSetup element.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using AgtPCIE;
using Agilent.BRARENIA.SPT.PCIExpress.Communication;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Content page which displays and edits the decoder setup
	/// </summary>
	public class DecoderDisplay : System.Windows.Forms.UserControl,TestPage
	{
        /// <summary>
        /// Registered on ExerciserTest.modeStatusChanged in the constructor. Every exception is
        /// swallowed, so if the hardware read throws, the DecoderChanged subscription after it is
        /// skipped.
        /// </summary>
        private void testFatherModeChangedHandler(ExerciserTest sender, ExerciserTest.TEST_MODES mode)
        {
            try
            {
                // Going online reads the whole setup from the hardware and only then subscribes
                // to DecoderChanged for further changes.
                if (mode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
                {
                    this.TestFather.ProgressF.nextStep("Reading Decoder Settings From Hardware");
                    this.cfgbars.readDecoderSetupFromHardware(this.TestFather.Exerciser, this.TestFather.PortHandle);
                    AgtPCIE.IAgtPCIEExerciserEvents_Event event_ = (TestFather.Exerciser as AgtPCIE.IAgtPCIEExerciserEvents_Event);
                    event_.DecoderChanged += this._decoderChangedEventHandler;

                }
                else //changed mode to offline
                {
                    this.cfgbars.updateDisplay();
                    // Recomputes the Apply button state after the redraw; the null arguments do no
                    // harm because cfgbars_changed ignores them.
                    this.cfgbars_changed(null, null);
                }
            }
            catch (System.Exception)
            {
            }
        }

		private System.ComponentModel.Container components;
        private System.Windows.Forms.Panel p_back;
        private System.Windows.Forms.Button b_apply;
        private System.Windows.Forms.Button b_discard;
        private DecoderSetup.CfgSpaceBars cfgbars;
        private System.Windows.Forms.Panel p_apply;
        private System.Windows.Forms.Panel p_view;
        private System.Windows.Forms.Button b_help;
        private System.Windows.Forms.Panel panel1;
        private ExerciserTest testfather;
        /// <summary>
        /// Created once in the constructor and reused for every add to and remove from
        /// DecoderChanged, so each removal matches an earlier add.
        /// </summary>
        private AgtPCIE.IAgtPCIEExerciserEvents_DecoderChangedEventHandler _decoderChangedEventHandler;
        private System.Windows.Forms.HelpProvider helpProvider1;
        public static string PAGE_NAME = "Decoder";
        #region TestPage Members
        public ExerciserTest TestFather { get { return testfather; } }
        public string PageName { get { return DecoderDisplay.PAGE_NAME; } }
        public ExerciserTest.TEST_PAGE PageID { get { return ExerciserTest.TEST_PAGE.TEST_PAGE_DECODER; } }
        public MainWindow.MenuItemTransporter[] getMenuItems()
        { return new MainWindow.MenuItemTransporter[0]; }
        /// <summary>
        /// Returns null rather than an empty array, unlike getMenuItems.
        /// </summary>
        public Crownwood.DotNetMagic.Controls.Command.CommandBase[] getToolBarButtons()
        { return null; }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.p_back = new System.Windows.Forms.Panel();
            this.p_view = new System.Windows.Forms.Panel();
            this.cfgbars = new DecoderSetup.CfgSpaceBars();
            this.p_apply = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.b_help = new System.Windows.Forms.Button();
            this.b_apply = new System.Windows.Forms.Button();
            this.b_discard = new System.Windows.Forms.Button();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.p_back.SuspendLayout();
            this.p_view.SuspendLayout();
            this.p_apply.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // p_back
            // 
            this.p_back.Controls.Add(this.p_view);
            this.p_back.Controls.Add(this.p_apply);
            this.p_back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_back.Location = new System.Drawing.Point(0, 0);
            this.p_back.Name = "p_back";
            this.p_back.Size = new System.Drawing.Size(776, 520);
            this.p_back.TabIndex = 0;
            // 
            // p_view
            // 
            this.p_view.AutoScroll = true;
            this.p_view.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_view.Controls.Add(this.cfgbars);
            this.p_view.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_view.Location = new System.Drawing.Point(0, 0);
            this.p_view.Name = "p_view";
            this.p_view.Size = new System.Drawing.Size(776, 488);
            this.p_view.TabIndex = 4;
            // 
            // cfgbars
            // 
            this.cfgbars.BackColor = System.Drawing.SystemColors.Control;
            this.cfgbars.Location = new System.Drawing.Point(0, 0);
            this.cfgbars.Name = "cfgbars";
            this.cfgbars.Size = new System.Drawing.Size(616, 1096);
            this.cfgbars.TabIndex = 0;
            // 
            // p_apply
            // 
            this.p_apply.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_apply.Controls.Add(this.panel1);
            this.p_apply.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_apply.Location = new System.Drawing.Point(0, 488);
            this.p_apply.Name = "p_apply";
            this.p_apply.Size = new System.Drawing.Size(776, 32);
            this.p_apply.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.b_help);
            this.panel1.Controls.Add(this.b_apply);
            this.panel1.Controls.Add(this.b_discard);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(502, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(272, 30);
            this.panel1.TabIndex = 3;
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
            // DecoderDisplay
            // 
            this.Controls.Add(this.p_back);
            this.Name = "DecoderDisplay";
            this.Size = new System.Drawing.Size(776, 520);
            this.p_back.ResumeLayout(false);
            this.p_view.ResumeLayout(false);
            this.p_apply.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        public DecoderDisplay(ExerciserTest test)
        {
            // Must run first, because cfgbars and helpProvider1 are created inside
            // InitializeComponent.
            InitializeComponent();
            this.cfgbars.changed += new System.EventHandler(this.cfgbars_changed);
            this.helpProvider1.HelpNamespace = HelperFunctions.HelpNamespaceGet();
            this.helpProvider1.SetHelpKeyword(this, "PCIEExerciserGUI.chm::/topics/Decoder.htm");
            this.helpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);

            this.testfather = test;

            this.doDecoderUpdateDelegate = new doDecoderUpdate_TS(this.callDoDecoderUpdate);
            this._decoderChangedEventHandler = new AgtPCIE.IAgtPCIEExerciserEvents_DecoderChangedEventHandler(this.DecoderUpdateHandler);
            // A burst of lost-events notifications leads to one read-back, 500 ms after the last.
            this._timer = new System.Timers.Timer(500);
            // With AutoReset off, each Start produces at most one Elapsed call.
            this._timer.AutoReset = false;
            this._timer.Elapsed += new System.Timers.ElapsedEventHandler(this._timer_Elapsed);

            // Subscribed last, because the mode handler uses _decoderChangedEventHandler, which
            // must already exist when the handler runs.
            test.modeStatusChanged += new ExerciserTest.modeStatusChangedHandler(testFatherModeChangedHandler);
        }

        /// <summary>
        /// Used only by the Exerciser setter, to remember which object to unsubscribe from when a
        /// new one is set.
        /// </summary>
        private AgtPCIE.AgtPCIEExerciser _exerciser = null;

        /// <summary>
        /// Drops the decoder subscription of the previous exerciser; the mode change handler
        /// subscribes the new one once the setup has been read.
        /// </summary>
        public AgtPCIE.AgtPCIEExerciser Exerciser
        {
            set
            {
                AgtPCIE.IAgtPCIEExerciserEvents_Event event_ = (this._exerciser as AgtPCIE.IAgtPCIEExerciserEvents_Event);
                if (event_ != null)
                    event_.DecoderChanged -= this._decoderChangedEventHandler;
                this._exerciser = value;
            }
        }

        #region friend page information exchange
        public object[] getFriendInformation(object[] request)
        {
			return null;
        }
        #endregion

        public void unregisterCallbacksFromExerciser()
        {
            try
            {
                // If TestFather.Exerciser is null or lacks the event interface, the cast gives
                // null and the resulting exception is swallowed below.
                AgtPCIE.IAgtPCIEExerciserEvents_Event event_ = (TestFather.Exerciser as AgtPCIE.IAgtPCIEExerciserEvents_Event);
                event_.DecoderChanged -= this._decoderChangedEventHandler;
            }
            catch (System.Exception)
            {
            }
        }

        private void cfgbars_changed(object sender, System.EventArgs e)
        {
            // Apply is enabled exactly when the editor holds unapplied edits.
            if (cfgbars.ChangedStatus)
                this.b_apply.Enabled = true;
            else
                this.b_apply.Enabled = false;
        }

		private void b_apply_Click(object sender, System.EventArgs e)
		{
			this.cfgbars.writeDecoderSetupToHardware(this.TestFather.Exerciser, this.TestFather.PortHandle);
		}

		private void b_discard_Click(object sender, System.EventArgs e)
		{
			this.cfgbars.cancelDecChanges();
		}

		#region ReferenceSetSupport
		public bool applyChangesNeeded()
		{ return cfgbars.ChangedStatus; }
		/// <summary>
		/// Returns true when nothing is pending, when the user chooses Yes (edits written to
		/// hardware) or when the user chooses No (edits discarded). For any other dialog result it
		/// returns false and leaves the edits pending.
		/// </summary>
		public bool applyChanges()
		{
			if (cfgbars.ChangedStatus)
			{
				DialogResult result = UniDialogs.showApplyDialog();
				if ( result == DialogResult.Yes )
				{
					b_apply_Click(null,null);
                    return true;
				}
                if (result == DialogResult.No)
				{
					b_discard_Click(null,null);
					return true;
				}
                return false;
			}
            return true;
		}
		#endregion

		#region update Display
		/// <summary>
		///  callback function to refresh decoder setting displayed in the gui
		/// </summary>
		public void InvalidateContent()
		{
			// The return value is ignored, so the display is refreshed even when the user keeps
			// pending edits.
			applyChanges();
			cfgbars.updateDisplay();
		}
		#endregion

        public bool acceptUserLevelChange(FeatureTable.FEATURE_MODES newusermode)
        { return true; }

		/// <summary>
		/// Signature must match the two-element argument arrays that are passed to BeginInvoke.
		/// </summary>
		private delegate void doDecoderUpdate_TS(AgtPCIE.EPCIEDec decoder, int lostEvents);
        private void callDoDecoderUpdate(AgtPCIE.EPCIEDec decoder, int lostEvents)
        {
            if (cfgbars != null)
            {
                cfgbars.doDecoderUpdate(this.TestFather.Exerciser, this.TestFather.PortHandle, decoder, lostEvents);
            }
        }
        struct TimerParams { 
            public AgtPCIE.EPCIEDec decoder;
            public int lostEvents;
        }
        TimerParams _timerParams;
        System.Timers.Timer  _timer;
		/// <summary>
		/// Events for another port are dropped, but only while an exerciser is set. Events that
		/// arrive while this page is writing to the hardware are also dropped, so its own writes do
		/// not cause a read-back.
		/// </summary>
		public void DecoderUpdateHandler( int porthandle, AgtPCIE.EPCIEDec decoder, AgtPCIE.EPCIEDecProp setting, int new_value, int lostEvents)
		{
            if(this.TestFather.Exerciser != null && porthandle != this.TestFather.PortHandle)
                return;

            if(cfgbars.isWritingDecoderSettingToHardware) //ignore events, because setting just sent by us back from hardware
                return;

            
			try
			{
				// Example: three events with nonzero lostEvents arrive 100 ms apart. Each one
				// stops and restarts the timer, so one update runs 500 ms after the third event,
				// using the third event's decoder and count.
				if (lostEvents != 0)
				{ //read back setting which triggered the event from hardware after timeout.
                    _timer.Stop();
                    _timerParams.decoder = decoder;
                    _timerParams.lostEvents = lostEvents;
                    _timer.Start();
				}
				else
				{
                        // With no lost events, the update is queued to the UI thread at once,
                        // without the timer.
                        object[] args = new object[2] { decoder, lostEvents}; 
						BeginInvoke(doDecoderUpdateDelegate,args);
				}
			}
			catch(System.Exception e)
			{
				// Reached when BeginInvoke throws; the exception text is appended to the message.
				MessageBox.Show("Unable to update decoder triggered by hardware event (invoke failed).\nPlease disconnect from port and read complete setting while new connect." + e.ToString());
			}
		}
		/// <summary>
		/// Holds a doDecoderUpdate_TS instance pointing at callDoDecoderUpdate, and is shared by
		/// the event path and the timer path.
		/// </summary>
		private System.Delegate doDecoderUpdateDelegate;

        #region SaveControl
		public void updateSaveControl(ref SaveControl savecontrol)
		{ savecontrol.AddSaveItem(SaveControl.SAVEITEMS.DECODER_SETUP,false); }

		/// <summary>
		/// Returns an empty string when the decoder setup is not among the requested items.
		/// Otherwise it wraps the editor's XML in a DecoderSetup element.
		/// </summary>
		public string getContentAsXML(SaveControl.SAVEITEMS[] itemstosave)
		{
			if (!SaveControl.checkForItemInList(itemstosave,SaveControl.SAVEITEMS.DECODER_SETUP))
				return "";

			System.Text.StringBuilder sb = new System.Text.StringBuilder(1000*100);
			sb.Append("<DecoderSetup>\n");
			sb.Append(cfgbars.getContentAsXML()+"\n");
			sb.Append("</DecoderSetup>");
			return sb.ToString();
		}
		/// <summary>
		/// Reads forward and passes each bars element to the editor when the decoder setup is among
		/// the items to load. At the DecoderSetup end tag it writes the loaded setup to the
		/// hardware and returns. If the stream ends first, nothing is written.
		/// </summary>
		public void setContentFromXML(System.Xml.XmlValidatingReader reader, SaveControl.SAVEITEMS[] itemstoload)
		{	
			while (reader.Read() )
			{
				switch (reader.NodeType)
				{
					case System.Xml.XmlNodeType.Element:
						if ( SaveControl.checkForItemInList(itemstoload,SaveControl.SAVEITEMS.DECODER_SETUP)	&&	reader.Name == "bars")
						{
							cfgbars.setContentFromXML(reader);
						}
						break;
					case System.Xml.XmlNodeType.EndElement:
						if (reader.Name == "DecoderSetup")
						{
							// Runs even when the decoder setup was not among the items to load, so
							// the current editor state is written to the hardware in that case
							// too.
							this.b_apply_Click(this, new System.EventArgs());
							return;
						}
						break;
					default:
						break;
				}
			}


			return;
		}
		#endregion 

        private void b_help_Click(object sender, System.EventArgs e)
        {
           // Uses the help namespace, navigator and keyword set in the constructor, so the button
           // opens the same topic as the help provider.
           Help.ShowHelp(this, this.helpProvider1.HelpNamespace,
                helpProvider1.GetHelpNavigator(this), helpProvider1.GetHelpKeyword(this));
        }

        #region clipboard
        /// <summary>
        /// Copy and paste do nothing, matching SupportsCopy and SupportsPaste both returning false.
        /// </summary>
        public void CopyToClipBoard()
        {
        }
        public void PasteFromClipBoard(string content)
        {
        }
        public bool SupportsCopy
        {
            get { return false; }
        }
        public bool SupportsPaste
        {
            get { return false; }
        }
        #endregion
        
		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread when no SynchronizingObject
		/// is set, so the update is passed to the UI thread here. It uses the parameters stored by
		/// the last event before the timeout.
		/// </summary>
		private void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs eargs)
		{
			try
			{
				object[] args = new object[2] { _timerParams.decoder, _timerParams.lostEvents }; 
				BeginInvoke(doDecoderUpdateDelegate,args);
			}
			catch(System.Exception e)
			{
				MessageBox.Show("Unable to update decoder triggered by timer (invoke failed).\nPlease disconnect from port and read complete setting while new connect." + e.ToString());
			}
		}
        /// <summary>
        /// A docked control that shows a red error label centred in its area.
        /// </summary>
        private class ErrorTab : System.Windows.Forms.UserControl
        {
            Label errorlabel;
            public ErrorTab() : base()
            {
                errorlabel = new Label();
                errorlabel.Text = "config space not able to analyse and display";
                errorlabel.AutoSize = true;
                errorlabel.BackColor = System.Drawing.Color.Red;
                this.Dock = DockStyle.Fill;
                this.Resize +=new EventHandler(this_resize);
                this.Controls.Add(errorlabel);
            }
            private void this_resize(object sender, System.EventArgs e)
            {
                // Centres the label on each resize; for example, a 400×100 control with a 200×20
                // label puts the label at (100, 40).
                errorlabel.Location = new Point((Size.Width - errorlabel.Size.Width) / 2, (Size.Height - errorlabel.Size.Height) / 2);
            }
        }

	}

}
