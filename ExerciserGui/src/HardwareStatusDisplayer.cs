/*
 * Displays a HardwareStatusContainer's status and eight performance counters that the user can
 * configure. Setting HWContainer subscribes to the container's UpdatedEvent, and each update
 * redraws the status labels on the UI thread. Refresh and Reset call updateFromContainer, which
 * refreshes the container and then reads the counters. The counter names live in countersettings,
 * apart from the combo boxes, so a name with no list entry survives a load and is saved again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AgtPCIE;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Shows the hardware status a test's HardwareStatusContainer holds: link state and width,
	/// RX polarity reversal, hardware channel states, outstanding requests, flow control status,
	/// protocol checker, data generator and memory compare state, and eight performance counters.
	/// The status follows the container's UpdatedEvent; Refresh reads everything from the
	/// hardware again, including the counters. What each counter shows is chosen per counter and
	/// kept in PerformanceCounterSettings, which the setup files save and load.
	/// </summary>
	public class HardwareStatusDisplayer : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Sizes the combo, label and name arrays and every loop over them; the counters box is 20
		/// + 8*24 = 212 pixels high.
		/// </summary>
		private const int COUNTERS = 8;

		private HardwareStatusContainer hwcontainer = null;
		private string[] countersettings = new string[COUNTERS];

		private System.Windows.Forms.Panel p_buttons;
		private System.Windows.Forms.Button b_refresh;
		private System.Windows.Forms.Button b_reset;
		private System.Windows.Forms.Label l_linkstate;
		private System.Windows.Forms.Label l_linkwidth;
		private System.Windows.Forms.Label l_polarity;
		private System.Windows.Forms.Label l_hwa;
		private System.Windows.Forms.Label l_hwb;
		private System.Windows.Forms.Label l_hwc;
		private System.Windows.Forms.Label l_outstanding;
		private System.Windows.Forms.Label l_flowcontrol_hwa;
		private System.Windows.Forms.Label l_flowcontrol_hwb;
		private System.Windows.Forms.Label l_protocolchecker;
		private System.Windows.Forms.Label l_datagenerator;
		private System.Windows.Forms.Label l_memorycompare;
		private System.Windows.Forms.ComboBox[] cb_counter = new System.Windows.Forms.ComboBox[COUNTERS];
		private System.Windows.Forms.Label[] l_counter = new System.Windows.Forms.Label[COUNTERS];

		private System.ComponentModel.Container components = null;

		public HardwareStatusDisplayer()
		{
			InitializeComponent();

			string[] names = Enum.GetNames(typeof(EPCIEPerformanceCounterStatus));
			for (int i = 0; i < COUNTERS; i++)
			{
				this.cb_counter[i].Items.AddRange(names);
				this.countersettings[i] = names[0];
				this.cb_counter[i].SelectedIndex = 0;
				// The handler is attached after index 0 is selected, so this initial selection
				// does not trigger a counter read.
				this.cb_counter[i].SelectedIndexChanged += new EventHandler(this.cb_counter_SelectedIndexChanged);
			}
			showStatus();
		}

		/// <summary>
		/// The container shown; its updates are followed while it is set.
		/// </summary>
		public HardwareStatusContainer HWContainer
		{
			set
			{
				// Removing the handler from the old container stops a replaced container from
				// redrawing this view.
				if (this.hwcontainer != null)
					this.hwcontainer.UpdatedEvent -= new EventHandler(this.hwcontainer_UpdatedEvent);
				this.hwcontainer = value;
				if (this.hwcontainer != null)
					this.hwcontainer.UpdatedEvent += new EventHandler(this.hwcontainer_UpdatedEvent);
				// With a null container this only disables both buttons; the labels keep their
				// last texts.
				showStatus();
			}
		}

		/// <summary>
		/// Per counter, the name of the EPCIEPerformanceCounterStatus value it shows. A name that
		/// is no such value is kept (and saved again) but shows no count.
		/// </summary>
		public string[] PerformanceCounterSettings
		{
			get
			{
				// A copy is returned, so callers cannot change the stored names.
				return (string[])this.countersettings.Clone();
			}
			set
			{
				// A shorter array changes only the first counters, a longer one is cut at eight,
				// and null entries leave a counter as it is: {"A", null, "B"} changes counters 0
				// and 2.
				for (int i = 0; (i < COUNTERS) && (i < value.Length); i++)
				{
					if (value[i] != null)
					{
						this.countersettings[i] = value[i];
						// -1 (no selection) for a name that is not in the list
						this.cb_counter[i].SelectedIndex = this.cb_counter[i].Items.IndexOf(value[i]);
					}
				}
				showCounters();
			}
		}

		/// <summary>
		/// Reads the whole status and the counters from the hardware and shows them.
		/// </summary>
		public void updateFromContainer()
		{
			if (this.hwcontainer == null)
				return;
			// raises UpdatedEvent, which shows the status
			this.hwcontainer.refreshContent();
			// The counters are read after refreshContent, so they come from the new snapshot.
			showCounters();
		}

		private void hwcontainer_UpdatedEvent(object sender, EventArgs e)
		{
			// device events may come in on another thread
			if (this.InvokeRequired)
			{
				// BeginInvoke queues this same handler on the UI thread without waiting; on that
				// thread InvokeRequired is false, so the call reaches showStatus.
				this.BeginInvoke(new EventHandler(this.hwcontainer_UpdatedEvent), new object[] { sender, e });
				return;
			}
			showStatus();
		}

		private bool isOnline()
		{
			// Counter values and Reset need an exerciser, while Refresh needs only a container.
			return (this.hwcontainer != null) && (this.hwcontainer.Exerciser != null);
		}

		private static string channelState(EPCIEHWChannelStateVal state)
		{
			string s = state.ToString();
			// Drops the 14-character prefix, so a name like epcieHWChannelX shows as X; names
			// without that prefix are shown whole.
			return s.StartsWith("epcieHWChannel") ? s.Substring(14) : s;
		}

		private static string words(uint[] values)
		{
			if (values == null || values.Length == 0)
				return "-";
			string s = "";
			foreach (uint v in values)
				s += (s.Length > 0 ? " " : "") + v.ToString("X8");
			return s;
		}

		private void showStatus()
		{
			this.b_refresh.Enabled = (this.hwcontainer != null);
			this.b_reset.Enabled = isOnline();
			if (this.hwcontainer == null)
				return;

			switch (this.hwcontainer.LinkState)
			{
				case HardwareStatusContainer.LINK_STATE.LINK_ACTIVE: this.l_linkstate.Text = "Active"; break;
				case HardwareStatusContainer.LINK_STATE.LINK_INIT: this.l_linkstate.Text = "Init"; break;
				// Any state other than active or init reads as Inactive.
				default: this.l_linkstate.Text = "Inactive"; break;
			}
			this.l_linkwidth.Text = "x" + this.hwcontainer.LinkWidth;

			// Lists the indexes of reversed lanes: lanes 0 and 3 reversed give "0, 3".
			string lanes = "";
			for (int i = 0; i < this.hwcontainer.RX_Polarity_Reversal.Length; i++)
			{
				if (this.hwcontainer.RX_Polarity_Reversal[i])
					lanes += (lanes.Length > 0 ? ", " : "") + i;
			}
			this.l_polarity.Text = (lanes.Length > 0) ? lanes : "none";

			this.l_hwa.Text = channelState(this.hwcontainer.HWA_Status);
			this.l_hwb.Text = channelState(this.hwcontainer.HWB_Status);
			this.l_hwc.Text = channelState(this.hwcontainer.HWC_Status);
			this.l_outstanding.Text = this.hwcontainer.OutstandingRequests.ToString();
			this.l_flowcontrol_hwa.Text = words(this.hwcontainer.Flowcontrol_Status_HWA);
			this.l_flowcontrol_hwb.Text = words(this.hwcontainer.Flowcontrol_Status_HWB);

			this.l_protocolchecker.Text = this.hwcontainer.ProtocolChecker_Status ? "Error" : "OK";
			this.l_datagenerator.Text = this.hwcontainer.DataGenerator_Status ? "Running" : "Stopped";
			this.l_memorycompare.Text = this.hwcontainer.MemoryCompare_Status ? "Active" : "Inactive";
		}

		/// <summary>
		/// Reads the counters from the last snapshot the container took.
		/// </summary>
		private void showCounters()
		{
			for (int i = 0; i < COUNTERS; i++)
			{
				// Offline, or for a stored name that is no enum value, the count shows "-".
				if (!isOnline() || !Enum.IsDefined(typeof(EPCIEPerformanceCounterStatus), this.countersettings[i]))
				{
					this.l_counter[i].Text = "-";
					continue;
				}
				EPCIEPerformanceCounterStatus prop = (EPCIEPerformanceCounterStatus)Enum.Parse(typeof(EPCIEPerformanceCounterStatus), this.countersettings[i]);
				// Index 1 gives the high half and index 0 the low half; both are cast to uint
				// before they are combined, so high 1 and low 5 give 4294967301.
				ulong value = ((ulong)(uint)this.hwcontainer.readPerformance(i, prop, 1) << 32)
					| (uint)this.hwcontainer.readPerformance(i, prop, 0);
				this.l_counter[i].Text = value.ToString();
			}
		}

		private void cb_counter_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The sender's position in cb_counter identifies which counter changed.
			int i = Array.IndexOf(this.cb_counter, sender);
			// Index -1, set by PerformanceCounterSettings for an unknown name, leaves that stored
			// name untouched.
			if (this.cb_counter[i].SelectedIndex >= 0)
			{
				this.countersettings[i] = (string)this.cb_counter[i].SelectedItem;
				showCounters();
			}
		}

		private void b_refresh_Click(object sender, EventArgs e)
		{
			updateFromContainer();
		}

		private void b_reset_Click(object sender, EventArgs e)
		{
			// Reset is enabled only online; reading again afterwards shows the reset counts.
			this.hwcontainer.resetPerformance();
			updateFromContainer();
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

		/// <summary>
		/// Adds a group box with one "name: value" row per name at y and returns the value labels.
		/// </summary>
		private Label[] addGroup(Control parent, string title, string[] names, ref int y)
		{
			GroupBox gb = new GroupBox();
			gb.Text = title;
			gb.Location = new Point(4, y);
			gb.Size = new Size(196, 20 + names.Length * 20);
			gb.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			Label[] values = new Label[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				Label l = new Label();
				l.Text = names[i];
				l.Location = new Point(8, 16 + i * 20);
				l.Size = new Size(124, 18);
				values[i] = new Label();
				values[i].Location = new Point(132, 16 + i * 20);
				values[i].Size = new Size(60, 18);
				values[i].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				values[i].Text = "-";
				gb.Controls.Add(l);
				gb.Controls.Add(values[i]);
			}
			parent.Controls.Add(gb);
			// Moves y below this box plus a 4 pixel gap: three rows at y=4 give height 80 and the
			// next y=88.
			y += gb.Height + 4;
			return values;
		}

		#region Component Designer generated code
		/// <summary>
		/// The four status groups stack through the shared y, and the counters box is placed at the
		/// y the last group leaves.
		/// </summary>
		private void InitializeComponent()
		{
			this.p_buttons = new System.Windows.Forms.Panel();
			this.b_refresh = new System.Windows.Forms.Button();
			this.b_reset = new System.Windows.Forms.Button();
			Panel p_status = new Panel();
			this.p_buttons.SuspendLayout();
			p_status.SuspendLayout();
			this.SuspendLayout();
			// 
			// status groups
			// 
			int y = 4;
			Label[] l = addGroup(p_status, "Link", new string[] { "Link State:", "Link Width:", "RX Polarity Reversed:" }, ref y);
			this.l_linkstate = l[0];
			this.l_linkwidth = l[1];
			this.l_polarity = l[2];
			l = addGroup(p_status, "Hardware Channels", new string[] { "Channel A:", "Channel B:", "Channel C:", "Outst. Requests:" }, ref y);
			this.l_hwa = l[0];
			this.l_hwb = l[1];
			this.l_hwc = l[2];
			this.l_outstanding = l[3];
			l = addGroup(p_status, "Flow Control", new string[] { "Channel A:", "Channel B:" }, ref y);
			this.l_flowcontrol_hwa = l[0];
			this.l_flowcontrol_hwb = l[1];
			l = addGroup(p_status, "State", new string[] { "Protocol Checker:", "Data Generator:", "Memory Compare:" }, ref y);
			this.l_protocolchecker = l[0];
			this.l_datagenerator = l[1];
			this.l_memorycompare = l[2];
			// 
			// performance counters: what each one shows, and its count
			// 
			GroupBox gb_counters = new GroupBox();
			gb_counters.Text = "Performance Counters";
			gb_counters.Location = new Point(4, y);
			gb_counters.Size = new Size(196, 20 + COUNTERS * 24);
			gb_counters.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			for (int i = 0; i < COUNTERS; i++)
			{
				this.cb_counter[i] = new ComboBox();
				this.cb_counter[i].DropDownStyle = ComboBoxStyle.DropDownList;
				this.cb_counter[i].Location = new Point(8, 16 + i * 24);
				this.cb_counter[i].Size = new Size(124, 21);
				this.cb_counter[i].Name = "cb_counter" + i;
				this.l_counter[i] = new Label();
				this.l_counter[i].Location = new Point(136, 18 + i * 24);
				this.l_counter[i].Size = new Size(56, 18);
				this.l_counter[i].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				this.l_counter[i].TextAlign = ContentAlignment.TopRight;
				this.l_counter[i].Text = "-";
				gb_counters.Controls.Add(this.cb_counter[i]);
				gb_counters.Controls.Add(this.l_counter[i]);
			}
			p_status.Controls.Add(gb_counters);
			// 
			// p_status
			// 
			p_status.AutoScroll = true;
			p_status.Dock = System.Windows.Forms.DockStyle.Fill;
			p_status.Name = "p_status";
			p_status.TabIndex = 0;
			// 
			// p_buttons
			// 
			this.p_buttons.Controls.Add(this.b_refresh);
			this.p_buttons.Controls.Add(this.b_reset);
			this.p_buttons.Dock = System.Windows.Forms.DockStyle.Top;
			this.p_buttons.Name = "p_buttons";
			this.p_buttons.Size = new System.Drawing.Size(208, 32);
			this.p_buttons.TabIndex = 1;
			// 
			// b_refresh
			// 
			this.b_refresh.Location = new System.Drawing.Point(4, 4);
			this.b_refresh.Name = "b_refresh";
			this.b_refresh.Size = new System.Drawing.Size(72, 23);
			this.b_refresh.TabIndex = 0;
			this.b_refresh.Text = "Refresh";
			this.b_refresh.Click += new System.EventHandler(this.b_refresh_Click);
			// 
			// b_reset
			// 
			this.b_reset.Location = new System.Drawing.Point(80, 4);
			this.b_reset.Name = "b_reset";
			this.b_reset.Size = new System.Drawing.Size(120, 23);
			this.b_reset.TabIndex = 1;
			this.b_reset.Text = "Reset Counters";
			this.b_reset.Click += new System.EventHandler(this.b_reset_Click);
			// 
			// HardwareStatusDisplayer
			// 
			this.Controls.Add(p_status);
			this.Controls.Add(this.p_buttons);
			this.Name = "HardwareStatusDisplayer";
			this.Size = new System.Drawing.Size(208, 592);
			this.p_buttons.ResumeLayout(false);
			p_status.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
