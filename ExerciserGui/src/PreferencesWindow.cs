/*
 * A preferences window with one tab per packet viewer layout. Each tab shows that layout's hidden
 * fields and summary fields as comma-separated text, plus a line wrap check box, all read from the
 * layout's XML. The constructor receives the four layout strings and fills the tabs, and
 * SettingsChanged replaces one layout and refreshes its tab. Apply and OK compare each tab with
 * its last received layout and send only the changed ones to the AnalyzerControlConfig. Each
 * changed layout is rebuilt from the received XML string, so its other nodes survive. Cancel just
 * closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Edits the four packet viewer layouts that AnalyzerControlConfig keeps (requests, single
	/// packet behaviors, block behaviors, completions): the hidden fields, the summary fields
	/// shown as columns, and line wrapping. Apply and OK store the changed layouts back into the
	/// AnalyzerControlConfig, which passes them on to every packet viewer; the column widths and
	/// anything else in a layout are kept as they are.
	/// </summary>
	public class PreferencesWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Index i of TYPES matches index i of TITLES, PROTOCOL_NODES, configurations and the three
		/// control arrays, so all of them must keep the same order and a length of four.
		/// </summary>
		private static readonly AnalyzerControlConfig.AnalyzerControlTypes[] TYPES = {
			AnalyzerControlConfig.AnalyzerControlTypes.REQUEST_PACKETVIEWER,
			AnalyzerControlConfig.AnalyzerControlTypes.SI_BEHAVIOR_PACKETVIEWER,
			AnalyzerControlConfig.AnalyzerControlTypes.BLOCK_BEHAVIOR_PACKETVIEWER,
			AnalyzerControlConfig.AnalyzerControlTypes.COMPLETION_PACKETVIEWER };
		private static readonly string[] TITLES = {
			"Requests", "Single Packet Behaviors", "Block Behaviors", "Completions" };
		/// <summary>
		/// The protocol node below Configuration/PacketViewer that each layout's field lists sit in.
		/// </summary>
		private static readonly string[] PROTOCOL_NODES = {
			"PCI_Express", "AgtReqBehavior", "AgtReqBehavior", "AgtCompletions" };

		private AnalyzerControlConfig config;
		/// <summary>
		/// The layouts as last received, per entry of TYPES.
		/// </summary>
		private string[] configurations = new string[4];

		private System.Windows.Forms.TabControl tc_layouts;
		private System.Windows.Forms.Panel p_buttons;
		private System.Windows.Forms.Button b_ok;
		private System.Windows.Forms.Button b_apply;
		private System.Windows.Forms.Button b_cancel;
		private System.Windows.Forms.TextBox[] tb_hidden = new System.Windows.Forms.TextBox[4];
		private System.Windows.Forms.TextBox[] tb_summary = new System.Windows.Forms.TextBox[4];
		private System.Windows.Forms.CheckBox[] cb_linewrap = new System.Windows.Forms.CheckBox[4];

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent runs first because it creates the text boxes and check boxes that
		/// showConfiguration writes into.
		/// </summary>
		public PreferencesWindow(AnalyzerControlConfig config, string request_configuration,
			string si_beh_configuration, string block_beh_configuration, string compl_configuration)
		{
			InitializeComponent();

			this.config = config;
			this.configurations[0] = request_configuration;
			this.configurations[1] = si_beh_configuration;
			this.configurations[2] = block_beh_configuration;
			this.configurations[3] = compl_configuration;
			for (int i = 0; i < TYPES.Length; i++)
			{
				showConfiguration(i);
			}
		}

		/// <summary>
		/// Called by AnalyzerControlConfig whenever a layout is stored: shows the new layout of
		/// that type.
		/// </summary>
		public void SettingsChanged(AnalyzerControlConfig.AnalyzerControlTypes type)
		{
			int i = Array.IndexOf(TYPES, type);
			// Refreshing the tab replaces anything typed there that was not yet applied.
			this.configurations[i] = this.config.readAnalyzerControlConfiguration(type);
			showConfiguration(i);
		}

		/// <summary>
		/// Reads the hidden fields, summary fields and line wrapping of layout i.
		/// </summary>
		private void readConfiguration(int i, out string hidden, out string summary, out bool linewrap)
		{
			// Missing nodes read as an empty string or false. Line wrap is on only for the text
			// true in any letter case after trimming, so " TRUE " counts and "yes" does not.
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(this.configurations[i]);
			XmlNode node = doc.SelectSingleNode("Configuration/PacketViewer/" + PROTOCOL_NODES[i] + "/HiddenFields");
			hidden = (node != null) ? node.InnerText : "";
			node = doc.SelectSingleNode("Configuration/PacketViewer/" + PROTOCOL_NODES[i] + "/SummaryFields");
			summary = (node != null) ? node.InnerText : "";
			node = doc.SelectSingleNode("Configuration/PacketViewer/LineFeed");
			linewrap = (node != null) && (node.InnerText.Trim().ToLower() == "true");
		}

		private void showConfiguration(int i)
		{
			string hidden, summary;
			bool linewrap;
			readConfiguration(i, out hidden, out summary, out linewrap);
			this.tb_hidden[i].Text = hidden;
			this.tb_summary[i].Text = summary;
			this.cb_linewrap[i].Checked = linewrap;
		}

		/// <summary>
		/// Returns the layout i with the values of its tab, creating the nodes that are missing.
		/// </summary>
		private string getConfiguration(int i)
		{
			// Starts from the last received layout, so every node this method does not touch is
			// kept. Line wrap is written as True or False, which readConfiguration reads back as
			// on or off.
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(this.configurations[i]);
			XmlNode config = doc.SelectSingleNode("Configuration");
			if (config == null)
				config = doc.AppendChild(doc.CreateElement("Configuration"));
			XmlNode viewer = getOrCreate(doc, config, "PacketViewer");
			XmlNode protocol = getOrCreate(doc, viewer, PROTOCOL_NODES[i]);
			getOrCreate(doc, protocol, "HiddenFields").InnerText = this.tb_hidden[i].Text;
			getOrCreate(doc, protocol, "SummaryFields").InnerText = this.tb_summary[i].Text;
			getOrCreate(doc, viewer, "LineFeed").InnerText = this.cb_linewrap[i].Checked ? "True" : "False";
			return doc.OuterXml;
		}

		/// <summary>
		/// Looks up a direct child by name and, if none exists, appends an empty element with that
		/// name at the end of the parent.
		/// </summary>
		private static XmlNode getOrCreate(XmlDocument doc, XmlNode parent, string name)
		{
			XmlNode node = parent.SelectSingleNode(name);
			if (node == null)
				node = parent.AppendChild(doc.CreateElement(name));
			return node;
		}

		/// <summary>
		/// Stores each layout whose values were changed in the window.
		/// </summary>
		private void applySettings()
		{
			// Compares each tab against the last received layout, not the last Apply. A layout
			// without a HiddenFields node reads as empty, so an empty box counts as unchanged and
			// no node is added for it.
			for (int i = 0; i < TYPES.Length; i++)
			{
				string hidden, summary;
				bool linewrap;
				readConfiguration(i, out hidden, out summary, out linewrap);
				if ((hidden != this.tb_hidden[i].Text) || (summary != this.tb_summary[i].Text) || (linewrap != this.cb_linewrap[i].Checked))
				{
					this.config.storeAnalyzerConfiguration(TYPES[i], getConfiguration(i));
				}
			}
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
		/// Builds one tab per title in a loop and keeps only the text boxes and check boxes in the
		/// arrays; the labels live only on the tab pages.
		/// </summary>
		private void InitializeComponent()
		{
			this.tc_layouts = new System.Windows.Forms.TabControl();
			this.p_buttons = new System.Windows.Forms.Panel();
			this.b_ok = new System.Windows.Forms.Button();
			this.b_apply = new System.Windows.Forms.Button();
			this.b_cancel = new System.Windows.Forms.Button();
			this.tc_layouts.SuspendLayout();
			this.p_buttons.SuspendLayout();
			this.SuspendLayout();
			// 
			// one tab per layout
			// 
			for (int i = 0; i < TITLES.Length; i++)
			{
				TabPage page = new TabPage(TITLES[i]);
				Label l_hidden = new Label();
				l_hidden.Location = new System.Drawing.Point(8, 12);
				l_hidden.Size = new System.Drawing.Size(104, 20);
				l_hidden.Text = "Hidden Fields:";
				l_hidden.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.tb_hidden[i] = new TextBox();
				this.tb_hidden[i].Location = new System.Drawing.Point(112, 12);
				this.tb_hidden[i].Size = new System.Drawing.Size(280, 20);
				this.tb_hidden[i].TabIndex = 0;
				Label l_summary = new Label();
				l_summary.Location = new System.Drawing.Point(8, 40);
				l_summary.Size = new System.Drawing.Size(104, 20);
				l_summary.Text = "Summary Fields:";
				l_summary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this.tb_summary[i] = new TextBox();
				this.tb_summary[i].Location = new System.Drawing.Point(112, 40);
				this.tb_summary[i].Size = new System.Drawing.Size(280, 20);
				this.tb_summary[i].TabIndex = 1;
				Label l_note = new Label();
				l_note.Location = new System.Drawing.Point(112, 64);
				l_note.Size = new System.Drawing.Size(280, 20);
				l_note.Text = "(field names separated by commas)";
				this.cb_linewrap[i] = new CheckBox();
				this.cb_linewrap[i].Location = new System.Drawing.Point(8, 92);
				this.cb_linewrap[i].Size = new System.Drawing.Size(200, 20);
				this.cb_linewrap[i].Text = "Line Wrap";
				this.cb_linewrap[i].TabIndex = 2;
				page.Controls.AddRange(new System.Windows.Forms.Control[] {
					l_hidden, this.tb_hidden[i], l_summary, this.tb_summary[i], l_note, this.cb_linewrap[i] });
				this.tc_layouts.TabPages.Add(page);
			}
			// 
			// tc_layouts
			// 
			this.tc_layouts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tc_layouts.Name = "tc_layouts";
			this.tc_layouts.Size = new System.Drawing.Size(408, 152);
			this.tc_layouts.TabIndex = 0;
			// 
			// p_buttons
			// 
			this.p_buttons.Controls.Add(this.b_ok);
			this.p_buttons.Controls.Add(this.b_apply);
			this.p_buttons.Controls.Add(this.b_cancel);
			this.p_buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.p_buttons.Name = "p_buttons";
			this.p_buttons.Size = new System.Drawing.Size(408, 40);
			this.p_buttons.TabIndex = 1;
			// 
			// b_ok
			// 
			this.b_ok.Location = new System.Drawing.Point(160, 8);
			this.b_ok.Name = "b_ok";
			this.b_ok.TabIndex = 0;
			this.b_ok.Text = "OK";
			this.b_ok.Click += new System.EventHandler(this.b_ok_Click);
			// 
			// b_apply
			// 
			this.b_apply.Location = new System.Drawing.Point(242, 8);
			this.b_apply.Name = "b_apply";
			this.b_apply.TabIndex = 1;
			this.b_apply.Text = "Apply";
			this.b_apply.Click += new System.EventHandler(this.b_apply_Click);
			// 
			// b_cancel
			// 
			this.b_cancel.Location = new System.Drawing.Point(324, 8);
			this.b_cancel.Name = "b_cancel";
			this.b_cancel.TabIndex = 2;
			this.b_cancel.Text = "Cancel";
			this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
			// 
			// PreferencesWindow
			// 
			this.AcceptButton = this.b_ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.b_cancel;
			this.ClientSize = new System.Drawing.Size(408, 192);
			this.Controls.Add(this.tc_layouts);
			this.Controls.Add(this.p_buttons);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreferencesWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Preferences";
			this.tc_layouts.ResumeLayout(false);
			this.p_buttons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void b_ok_Click(object sender, System.EventArgs e)
		{
			applySettings();
			Close();
		}

		/// <summary>
		/// Stores the changed layouts but keeps the window open for more edits.
		/// </summary>
		private void b_apply_Click(object sender, System.EventArgs e)
		{
			applySettings();
		}

		/// <summary>
		/// Drops the edits; the next opening shows the stored layouts again.
		/// </summary>
		private void b_cancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
