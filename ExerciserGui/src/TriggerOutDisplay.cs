/*
 * A WinForms user control for a PCI Express exerciser's trigger-out settings, with three sources:
 * protocol error, pattern matcher and data compare error. Each source has an enable checkbox and a
 * fired-status label in an AgtTable. The checkboxes can be written to the exerciser through
 * TestFather, read back from it, or saved to and restored from a small XML fragment. The Status
 * group and the status labels show what the hardware reports. The shared updating flag is set
 * while the code itself is filling in controls or writing to the hardware, so that checkbox events
 * do not mark the control as edited.
 */
using System;
using System.Drawing;
using System.Text;
using System.IO;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.Widgets;
using System.Runtime.InteropServices;
using AgtPCIE;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	public partial class TriggerOutDisplay : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Set to true by any user-visible checkbox change that happens while updating is false,
		/// and cleared by a status refresh; callers read it to learn whether the settings were
		/// edited.
		/// </summary>
		internal bool Changed = false;
		/// <summary>
		/// While true, checkBoxCheckedChanged and Exerciser_ExerciserStatusChanged return at once;
		/// every code path that sets it resets it in a finally block.
		/// </summary>
		private bool updating = false;
		#region Agilent SPT generated. DON'T CHANGE THIS CODE
		private System.ComponentModel.IContainer components;
		#endregion
		private System.Windows.Forms.Panel p_view;
		private System.Windows.Forms.Panel p_apply;
		private System.Windows.Forms.GroupBox gb_Status;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label l_violated_rules;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label l_first_violated;
		private System.Windows.Forms.Panel p_Rules;
		private Agilent.BRARENIA.SPT.Widgets.AgtTable agtTable=null;
		private Agilent.BRARENIA.SPT.Widgets.AgtTableHeaderRow agtTableHeaderRow=null;
		private Agilent.BRARENIA.SPT.Widgets.AgtLabel l_proterr_status=null;
		private Agilent.BRARENIA.SPT.Widgets.AgtLabel l_patternmatcher_status=null;
		private Agilent.BRARENIA.SPT.Widgets.AgtLabel l_datacompare_status=null;
		private System.Windows.Forms.Panel p_action;
		private System.Windows.Forms.Button b_mask_all;
		private System.Windows.Forms.Button b_unmask_all;
		private System.Windows.Forms.Button b_clear_status;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Button b_refresh_status;
		private System.Windows.Forms.CheckBox protocolErrorCheckBox;
		private System.Windows.Forms.CheckBox patternMatcherCheckBox;
		private System.Windows.Forms.CheckBox dataCompareErrorCheckBox;

		/// <summary>
		/// Raised once for each checkbox change that happens while updating is false, so Mask All
		/// or Unmask All can raise it up to three times.
		/// </summary>
		public event EventHandler TriggerOutChanged;
		private ExerciserTest testFather;
		/// <summary>
		/// The owning test that supplies the exerciser, the port handle and the online or offline
		/// mode; a null assignment is ignored and the previous test is kept, and each non-null
		/// assignment adds a modeStatusChanged subscription.
		/// </summary>
		public ExerciserTest TestFather 
		{
			get{return testFather;}
			set 
			{
				if(value!= null)
				{
					testFather=value;
					testFather.modeStatusChanged+=new ExerciserTest.modeStatusChangedHandler(testFather_modeStatusChanged);
				}
			}
		}
		
		/// <summary>
		/// The table is built before InitializeComponent runs, but it can only be added to p_Rules
		/// afterwards, because p_Rules is created inside InitializeComponent.
		/// </summary>
		public TriggerOutDisplay ()
		{
			agtTable=new AgtTable();
			agtTable.BackColor = System.Drawing.Color.White;
			agtTable.Location = new System.Drawing.Point(0,0);
			agtTable.Dock=System.Windows.Forms.DockStyle.Fill;
			
			agtTable.AutoLayout=true;
			// Each row below must add its controls in this column order: description label, enable
			// checkbox, then status label.
			agtTable.ColumnDescriptions.AddRange(new object[] {
																  "Source Name",
																  "Enabled",
																  "Fired"});
			agtTableHeaderRow = new AgtTableHeaderRow();
			agtTableHeaderRow.Location = new System.Drawing.Point(0, 0);
			agtTableHeaderRow.BackColor = System.Drawing.Color.White;
			agtTableHeaderRow.Size = new System.Drawing.Size(agtTable.Width,agtTableHeaderRow.Height);
			agtTableHeaderRow.Dock=System.Windows.Forms.DockStyle.Top;
			agtTable.Controls.Add(agtTableHeaderRow);
			// Layout is suspended while the three rows are added and is resumed, with pending
			// layout performed, once the column widths are set.
			agtTable.SuspendLayout();
			agtTableHeaderRow.SuspendLayout();

			// Protocol error row; the checkbox and status label copy the description label's
			// height so the row stays one label high, and the status label starts blank until a
			// refresh fills it.
			AgtTableRow agtTableRow = new AgtTableRow();
			AgtLabel l_description=new AgtLabel();
			l_description.Text="Protocol Error";
			l_description.SetRequiredSize();
			protocolErrorCheckBox=new CheckBox();
			protocolErrorCheckBox.Height=l_description.Height;
			protocolErrorCheckBox.Width =40;
			protocolErrorCheckBox.CheckAlign=System.Drawing.ContentAlignment.MiddleCenter;
			protocolErrorCheckBox.CheckedChanged+=new EventHandler(checkBoxCheckedChanged);
			l_proterr_status=new AgtLabel();
			l_proterr_status.SetRequiredSize();
			l_proterr_status.Height=l_description.Height;
			l_proterr_status.Width=80;
			l_proterr_status.Text="";
			l_proterr_status.BackColor=Color.White;

			agtTableRow.Height=l_description.Height;
			agtTableRow.Controls.Add(l_description);
			agtTableRow.Controls.Add(protocolErrorCheckBox);	
			agtTableRow.Controls.Add(l_proterr_status);	
			agtTable.Controls.Add(agtTableRow);

			// Pattern matcher row, built the same way as the protocol error row.
			agtTableRow = new AgtTableRow();
			l_description=new AgtLabel();
			l_description.Text="Pattern Matcher";
			l_description.SetRequiredSize();
			patternMatcherCheckBox=new CheckBox();
			patternMatcherCheckBox.Height=l_description.Height;
			patternMatcherCheckBox.Width =40;
			patternMatcherCheckBox.CheckAlign=System.Drawing.ContentAlignment.MiddleCenter;
			patternMatcherCheckBox.CheckedChanged+=new EventHandler(checkBoxCheckedChanged);
			l_patternmatcher_status=new AgtLabel();
			l_patternmatcher_status.Text="";
			l_patternmatcher_status.BackColor=Color.White;
			l_patternmatcher_status.SetRequiredSize();
			l_patternmatcher_status.Height=l_description.Height;
			l_patternmatcher_status.Width=80;

			agtTableRow.Height=l_description.Height;
			agtTableRow.Controls.Add(l_description);
			agtTableRow.Controls.Add(patternMatcherCheckBox);	
			agtTableRow.Controls.Add(l_patternmatcher_status);	
			agtTable.Controls.Add(agtTableRow);

			// Data compare error row, built the same way as the other two rows.
			agtTableRow = new AgtTableRow();
			l_description=new AgtLabel();
			l_description.Text="Data Compare Error";
			l_description.SetRequiredSize();
			dataCompareErrorCheckBox=new CheckBox();
			dataCompareErrorCheckBox.Height=l_description.Height;
			dataCompareErrorCheckBox.Width =40;
			dataCompareErrorCheckBox.CheckAlign=System.Drawing.ContentAlignment.MiddleCenter;
			dataCompareErrorCheckBox.CheckedChanged+=new EventHandler(checkBoxCheckedChanged);
			
			l_datacompare_status=new AgtLabel();
			l_datacompare_status.Text="";
			l_datacompare_status.BackColor=Color.White;
			l_datacompare_status.SetRequiredSize();
			l_datacompare_status.Height=l_description.Height;
			l_datacompare_status.Width=80;

			agtTableRow.Height=l_description.Height;
			agtTableRow.Controls.Add(l_description);
			agtTableRow.Controls.Add(dataCompareErrorCheckBox);	
			agtTableRow.Controls.Add(l_datacompare_status);	
			agtTable.Controls.Add(agtTableRow);


			// Column widths are computed before and after UpdateRows so the table is sized for the
			// rows it now holds.
			agtTable.SetRequiredColumnWidths();
			agtTable.UpdateRows();
			agtTable.SetRequiredColumnWidths();
			
			agtTableHeaderRow.ResumeLayout (true);
			agtTable.ResumeLayout (true);

			InitializeComponent();
			this.p_Rules.Controls.Add(agtTable);	

			initIconsAndToolTipTexts();
			setIconsAndToolTipTexts();
		}
		 
		#region Agilent SPT generated. DON'T CHANGE THIS CODE
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		private void initIconsAndToolTipTexts()
		{
		}
		private void setIconsAndToolTipTexts()
		{
		}
		/// <summary>
		/// Docking decides the layout: p_apply is a thin strip at the bottom and p_view fills the
		/// rest. Inside p_view, gb_Status sits at the top, p_action holds the four 32-pixel icon
		/// buttons on the left, and p_Rules, which scrolls, takes what remains. The ImageIndex
		/// values pick icons from imageList1, whose images are loaded from the resources.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TriggerOutDisplay));
			this.p_apply = new System.Windows.Forms.Panel();
			this.p_view = new System.Windows.Forms.Panel();
			this.p_Rules = new System.Windows.Forms.Panel();
			this.p_action = new System.Windows.Forms.Panel();
			this.b_refresh_status = new System.Windows.Forms.Button();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.b_mask_all = new System.Windows.Forms.Button();
			this.b_unmask_all = new System.Windows.Forms.Button();
			this.b_clear_status = new System.Windows.Forms.Button();
			this.gb_Status = new System.Windows.Forms.GroupBox();
			this.l_first_violated = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.l_violated_rules = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.p_view.SuspendLayout();
			this.p_action.SuspendLayout();
			this.gb_Status.SuspendLayout();
			this.SuspendLayout();
			// 
			// p_apply
			// 
			this.p_apply.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.p_apply.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.p_apply.Location = new System.Drawing.Point(0, 576);
			this.p_apply.Name = "p_apply";
			this.p_apply.Size = new System.Drawing.Size(736, 8);
			this.p_apply.TabIndex = 6;
			// 
			// p_view
			// 
			this.p_view.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.p_view.Controls.Add(this.p_Rules);
			this.p_view.Controls.Add(this.p_action);
			this.p_view.Controls.Add(this.gb_Status);
			this.p_view.Dock = System.Windows.Forms.DockStyle.Fill;
			this.p_view.Location = new System.Drawing.Point(0, 0);
			this.p_view.Name = "p_view";
			this.p_view.Size = new System.Drawing.Size(736, 576);
			this.p_view.TabIndex = 5;
			// 
			// p_Rules
			// 
			this.p_Rules.AutoScroll=true;
			this.p_Rules.Dock = System.Windows.Forms.DockStyle.Fill;
			this.p_Rules.Location = new System.Drawing.Point(48, 80);
			this.p_Rules.Name = "p_Rules";
			this.p_Rules.Size = new System.Drawing.Size(686, 494);
			this.p_Rules.TabIndex=0;
			// 
			// p_action
			// 
			this.p_action.Controls.Add(this.b_refresh_status);
			this.p_action.Controls.Add(this.b_mask_all);
			this.p_action.Controls.Add(this.b_unmask_all);
			this.p_action.Controls.Add(this.b_clear_status);
			this.p_action.Dock = System.Windows.Forms.DockStyle.Left;
			this.p_action.Location = new System.Drawing.Point(0, 80);
			this.p_action.Name = "p_action";
			this.p_action.Size = new System.Drawing.Size(48, 494);
			this.p_action.TabIndex = 2;
			// 
            // b_refresh_status
            // 
            this.b_refresh_status.ImageIndex = 3;
            this.b_refresh_status.ImageList = this.imageList1;
			this.b_refresh_status.Location = new System.Drawing.Point(8, 128);
			this.b_refresh_status.Name = "b_refresh_status";
			this.b_refresh_status.Size = new System.Drawing.Size(32, 32);
			this.b_refresh_status.TabIndex = 13;
			this.toolTip1.SetToolTip(this.b_refresh_status, "Refresh Status");
			this.b_refresh_status.Click += new System.EventHandler(this.b_refresh_status_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(20, 20);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// b_mask_all
			// 
			this.b_mask_all.ImageIndex = 1;
			this.b_mask_all.ImageList = this.imageList1;
			this.b_mask_all.Location = new System.Drawing.Point(8, 8);
			this.b_mask_all.Name = "b_mask_all";
			this.b_mask_all.Size = new System.Drawing.Size(32, 32);
			this.b_mask_all.TabIndex = 12;
			this.toolTip1.SetToolTip(this.b_mask_all, "Mask All");
			this.b_mask_all.Click += new System.EventHandler(this.b_mask_all_Click);
			// 
			// b_unmask_all
			// 
			this.b_unmask_all.ImageIndex = 2;
			this.b_unmask_all.ImageList = this.imageList1;
			this.b_unmask_all.Location = new System.Drawing.Point(8, 48);
			this.b_unmask_all.Name = "b_unmask_all";
			this.b_unmask_all.Size = new System.Drawing.Size(32, 32);
			this.b_unmask_all.TabIndex = 12;
			this.toolTip1.SetToolTip(this.b_unmask_all, "Unmask All");
			this.b_unmask_all.Click += new System.EventHandler(this.b_unmask_all_Click);
			// 
			// b_clear_status
			// 
			this.b_clear_status.ImageIndex = 0;
			this.b_clear_status.ImageList = this.imageList1;
			this.b_clear_status.Location = new System.Drawing.Point(8, 88);
			this.b_clear_status.Name = "b_clear_status";
			this.b_clear_status.Size = new System.Drawing.Size(32, 32);
			this.b_clear_status.TabIndex = 12;
			this.toolTip1.SetToolTip(this.b_clear_status, "Clear Status");
			this.b_clear_status.Click += new System.EventHandler(this.b_clear_status_Click);
			// 
			// gb_Status
			// 
			this.gb_Status.Controls.Add(this.l_first_violated);
			this.gb_Status.Controls.Add(this.label3);
			this.gb_Status.Controls.Add(this.l_violated_rules);
			this.gb_Status.Controls.Add(this.label1);
			this.gb_Status.Dock = System.Windows.Forms.DockStyle.Top;
			this.gb_Status.Location = new System.Drawing.Point(0, 0);
			this.gb_Status.Name = "gb_Status";
			this.gb_Status.Size = new System.Drawing.Size(734, 80);
			this.gb_Status.TabIndex = 0;
			this.gb_Status.TabStop = false;
			this.gb_Status.Text = "Status";
			// 
			// l_first_violated
			// 
			this.l_first_violated.AutoSize = true;
			this.l_first_violated.Location = new System.Drawing.Point(120, 48);
			this.l_first_violated.Name = "l_first_violated";
			this.l_first_violated.Size = new System.Drawing.Size(40, 16);
			this.l_first_violated.TabIndex = 3;
			this.l_first_violated.Text = "x None";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(60, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "First event:";
			// 
			// l_violated_rules
			// 
			this.l_violated_rules.AutoSize = true;
			this.l_violated_rules.Location = new System.Drawing.Point(120, 24);
			this.l_violated_rules.Name = "l_violated_rules";
			this.l_violated_rules.Size = new System.Drawing.Size(40, 16);
			this.l_violated_rules.TabIndex = 1;
			this.l_violated_rules.Text = "x None";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(109, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Accumulated events:";
			// 
			// toolTip1
			// 
			this.toolTip1.ShowAlways = true;
			// 
			// TriggerOutDisplay
			// 
			this.Controls.Add(this.p_view);
			this.Controls.Add(this.p_apply);
			this.Name = "TriggerOutDisplay";
			this.Size = new System.Drawing.Size(736, 584);
			this.p_view.ResumeLayout(false);
			this.p_action.ResumeLayout(false);
			this.gb_Status.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sends the three checkbox states to the hardware as 1 or 0, in this order: data compare,
		/// pattern matcher, protocol error. If one call throws, the later sources are not written.
		/// A null testFather also ends up in the catch block and shows the generic message.
		/// </summary>
		public void WriteToHardware()
		{
			try
			{
				updating=true;
				// Offline nothing is written, and the method returns without any
				// message.
				if(testFather.TestMode==ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
				{
					testFather.Exerciser.TriggerOutSet(testFather.PortHandle,EPCIETriggerOut.EPCIETriggerOutDataCompareError, (dataCompareErrorCheckBox.Checked?1:0));
					testFather.Exerciser.TriggerOutSet(testFather.PortHandle,EPCIETriggerOut.EPCIETriggerOutPatternMatcher,  (patternMatcherCheckBox.Checked?1:0));
					testFather.Exerciser.TriggerOutSet(testFather.PortHandle,EPCIETriggerOut.EPCIETriggerOutProtocolError,   (protocolErrorCheckBox.Checked?1:0));
				}
			}
			catch(Exception ex)
			{
				bool b_exc=false;
				// Two specific COM error codes get their own explanation, one for a running
				// exerciser and one for an invalid clock; every other exception, COM or not, falls
				// through to the generic message.
				if(ex is System.Runtime.InteropServices.COMException)
				{
					System.Runtime.InteropServices.COMException com_ex=(System.Runtime.InteropServices.COMException)ex;
					if(com_ex.ErrorCode== -2147220975)
					{
						MessageBox.Show(this.ParentForm,"Unable to write TriggerOut Settings to Hardware"+"\n"+"Completion Behavior(s) cannot be written while Exerciser is running!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						b_exc=true;
					}
					if(com_ex.ErrorCode==-2147220982)
					{
						MessageBox.Show(this.ParentForm,"Unable to write TriggerOut Settings to Hardware"+"\n"+"Clock is invalid!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						b_exc=true;
					}
				}
				if(!b_exc)
				{
					MessageBox.Show(this.ParentForm,"Unable to write TriggerOut Settings to Hardware!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}			
			}
			finally
			{
				updating=false;
			}
		}
		/// <summary>
		/// Pulls the current enable states from the hardware; a value of exactly 1 checks a box and
		/// any other value clears it. Because updating is not set here, each box whose state
		/// actually changes sets Changed and raises TriggerOutChanged.
		/// </summary>
		public void updateDisplay()
		{
			if(testFather!=null && testFather.Exerciser!=null)
			{
				dataCompareErrorCheckBox.Checked= testFather.Exerciser.TriggerOutGet(testFather.PortHandle,EPCIETriggerOut.EPCIETriggerOutDataCompareError)==1;
				protocolErrorCheckBox.Checked= testFather.Exerciser.TriggerOutGet(testFather.PortHandle,EPCIETriggerOut.EPCIETriggerOutProtocolError)==1;
				patternMatcherCheckBox.Checked= testFather.Exerciser.TriggerOutGet(testFather.PortHandle,EPCIETriggerOut.EPCIETriggerOutPatternMatcher)==1;
			}
			this.setIconsAndToolTipTexts();
		}
		/// <summary>
		/// Produces a TriggerOut root element with ProtocolError, PatternMatcher and DataCompare
		/// children holding "true" or "false".
		/// </summary>
		public string getContentAsXML()
		{
			XmlDocument doc= new XmlDocument();
			XmlElement root= doc.CreateElement("TriggerOut");
			doc.AppendChild(root);
			
			XmlElement e;
			e= doc.CreateElement("ProtocolError");
			e.InnerText=(protocolErrorCheckBox.Checked? "true":"false");
			root.AppendChild(e);
						
			e= doc.CreateElement("PatternMatcher");
			e.InnerText=(patternMatcherCheckBox.Checked? "true":"false");
			root.AppendChild(e);
			
			e= doc.CreateElement("DataCompare");
			e.InnerText=(dataCompareErrorCheckBox.Checked?"true":"false");
			root.AppendChild(e);
			
			MemoryStream ms=new MemoryStream();
			doc.Save(ms);
			// GetBuffer can return a buffer longer than the written data, so only ms.Length bytes
			// are decoded.
			return Encoding.ASCII.GetString(ms.GetBuffer(),0,(int)ms.Length);
		}
		/// <summary>
		/// Reads forward from the reader's current position until the TriggerOut end element or the
		/// end of input. Only the exact text "true" checks a box, so "True" or "1" clears it. A
		/// child element that is absent leaves its checkbox as it was. As in updateDisplay, the
		/// changes here set Changed and raise TriggerOutChanged.
		/// </summary>
		public void setContentFromXML(XmlValidatingReader reader)
		{
			// Analyze XML tree.
			while(reader.Read()) 
			{
				switch (reader.NodeType) 
				{
					case XmlNodeType.Element :
					{
						// ReadElementString consumes the whole element, including its end tag, so
						// the EndElement case only ever sees the end tags of other elements.
						if(reader.Name=="PatternMatcher")
							patternMatcherCheckBox.Checked=reader.ReadElementString().Equals("true");
						else if(reader.Name=="ProtocolError")
							protocolErrorCheckBox.Checked=reader.ReadElementString().Equals("true");
						else if(reader.Name=="DataCompare")
							dataCompareErrorCheckBox.Checked=reader.ReadElementString().Equals("true");
						break;
					}

					case XmlNodeType.EndElement:
					{
						if(reader.Name == "TriggerOut")
							return;
						break;
					}
				}
			}
		}

		#region Users Event Handler
		/// <summary>
		/// Checks all three sources; each box that was not already checked raises its own change
		/// event.
		/// </summary>
		private void b_mask_all_Click(object sender, System.EventArgs e)
		{
			dataCompareErrorCheckBox.Checked=true;
			patternMatcherCheckBox.Checked=true;
			protocolErrorCheckBox.Checked=true;
		}

		private void b_unmask_all_Click(object sender, System.EventArgs e)
		{
			dataCompareErrorCheckBox.Checked=false;
			patternMatcherCheckBox.Checked=false;
			protocolErrorCheckBox.Checked=false;
		}
		/// <summary>
		/// Shared CheckedChanged handler for the three checkboxes; changes made while updating is
		/// true are not treated as user edits.
		/// </summary>
		private void checkBoxCheckedChanged(object sender, System.EventArgs e)
		{
			if(updating)
				return;
			this.Changed=true;
			if(TriggerOutChanged!=null)
				TriggerOutChanged(this,new EventArgs());
		}
		#endregion
		/// <summary>
		/// Decodes a status word in which each source has three bits: first-event bits 1, 8 and 64;
		/// enabled bits 4, 32 and 256; and fired bits 2, 16 and 128, in the order protocol error,
		/// pattern matcher, data compare. Events that arrive while updating is set are dropped, not
		/// queued.
		/// </summary>
		private void Exerciser_ExerciserStatusChanged(int portHandle, EPCIEExerciserStatusEvent prop, int status)
		{
			if(updating)
				return;
			try
			{
				updating=true;
				if(prop==EPCIEExerciserStatusEvent.EPCIEExerciserStatusEventTriggerOut)
				{
					l_violated_rules.Text="none";
					// The checks run in order, so a later set bit overwrites an earlier one; for
					// example, status 65 shows "Data Compare Error". If none of the three bits is
					// set, the previous text stays.
					if((status&1)==1)
						l_first_violated.Text="Protocol Error";
					if((status&8)==8)
						l_first_violated.Text="Pattern Matcher";
					if((status&64)==64)
						l_first_violated.Text="Data Compare Error";

					// These assignments run while updating is true, so hardware-driven checkbox
					// changes neither set Changed nor raise TriggerOutChanged.
					protocolErrorCheckBox.Checked=    ((status&4)  ==4   ? true:false);
					patternMatcherCheckBox.Checked=   ((status&32) ==32  ? true:false);
					dataCompareErrorCheckBox.Checked= ((status&256)==256 ? true:false);

					// Masking keeps only the three fired bits, leaving eight combinations. For
					// example, status 7 (1|2|4) gives first event "Protocol Error", protocol
					// enabled, and the case 2 branch marks only protocol error as fired.
					switch(status&(2|16|128))
					{
						case 0						: 
						{
							l_violated_rules.Text="none";
							l_proterr_status.Text="not fired";
							l_proterr_status.BackColor=Color.White;
							l_patternmatcher_status.Text="not fired";
							l_patternmatcher_status.BackColor=Color.White;
							l_datacompare_status.Text="not fired";
							l_datacompare_status.BackColor=Color.White;
							break;
						}
						case 2	:
						{
							l_violated_rules.Text="Protocol Error";
							l_proterr_status.Text="fired";
							l_proterr_status.BackColor=Color.Red;
							l_patternmatcher_status.Text="not fired";
							l_patternmatcher_status.BackColor=Color.White;
							l_datacompare_status.Text="not fired";
							l_datacompare_status.BackColor=Color.White;
							break;
						}
						case 16	:
						{
							l_violated_rules.Text="Pattern Matcher";
							l_proterr_status.Text="not fired";
							l_proterr_status.BackColor=Color.White;
							l_patternmatcher_status.Text="fired";
							l_patternmatcher_status.BackColor=Color.Red;
							l_datacompare_status.Text="not fired";
							l_datacompare_status.BackColor=Color.White;
							break;
						}
						case 128		:
						{
							l_violated_rules.Text="Data Compare Error";
							l_proterr_status.Text="not fired";
							l_proterr_status.BackColor=Color.White;
							l_patternmatcher_status.Text="not fired";
							l_patternmatcher_status.BackColor=Color.White;
							l_datacompare_status.Text="fired";
							l_datacompare_status.BackColor=Color.Red;
							break;
						}
						case 2   | 
							    16	:
						{
							l_violated_rules.Text="Protocol Error,Pattern Matcher";
							l_proterr_status.Text="fired";
							l_proterr_status.BackColor=Color.Red;
							l_patternmatcher_status.Text="fired";
							l_patternmatcher_status.BackColor=Color.Red;
							l_datacompare_status.Text="not fired";
							l_datacompare_status.BackColor=Color.White;
							break;
						}
						case 2   | 
							    128		:
						{
							l_violated_rules.Text="Protocol Error,Data Compare Error";
							l_proterr_status.Text="fired";
							l_proterr_status.BackColor=Color.Red;
							l_patternmatcher_status.Text="not fired";
							l_patternmatcher_status.BackColor=Color.White;
							l_datacompare_status.Text="fired";
							l_datacompare_status.BackColor=Color.Red;
							break;
						}
						case 16	 |		
							    128		:
						{
							l_violated_rules.Text="Pattern Matcher,Data Compare Error";
							l_proterr_status.Text="not fired";
							l_proterr_status.BackColor=Color.White;
							l_patternmatcher_status.Text="fired";
							l_patternmatcher_status.BackColor=Color.Red;
							l_datacompare_status.Text="fired";
							l_datacompare_status.BackColor=Color.Red;
							break;
						}
						case 2  |
							    16 |		
							    128		:
						{
							l_violated_rules.Text="Protocol Error,Pattern Matcher,Data Compare Error";
							l_proterr_status.Text="fired";
							l_proterr_status.BackColor=Color.Red;
							l_patternmatcher_status.Text="fired";
							l_patternmatcher_status.BackColor=Color.Red;
							l_datacompare_status.Text="fired";
							l_datacompare_status.BackColor=Color.Red;
							break;
						}
					
						default:
						{
							l_violated_rules.Text="none";
							l_proterr_status.Text="not fired";
							l_proterr_status.BackColor=Color.White;
							l_patternmatcher_status.Text="not fired";
							l_patternmatcher_status.BackColor=Color.White;
							l_datacompare_status.Text="not fired";
							l_datacompare_status.BackColor=Color.White;
							break;
						}

					}
				}
			}
			finally
			{
				updating=false;
			}
		}
		/// <summary>
		/// Lets refreshStatus be posted to the UI thread with BeginInvoke.
		/// </summary>
		private delegate void RefreshStatusDelegate(); 
		private void refreshStatus()
		{
			b_refresh_status_Click(b_refresh_status,new EventArgs());
		}
		/// <summary>
		/// Clears the hardware status only when online, then re-reads it. From another thread the
		/// refresh is queued asynchronously to the control's thread; on the UI thread it runs at
		/// once.
		/// </summary>
		private void b_clear_status_Click(object sender, System.EventArgs e)
		{
			if(TestFather.TestMode==ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
			{
				testFather.Exerciser.TriggerOutStatusClear(testFather.PortHandle);
				if(this.InvokeRequired)
					this.BeginInvoke(new RefreshStatusDelegate(refreshStatus));
				else
					refreshStatus();
			}
		}

		/// <summary>
		/// Reads two status parts, first violated event and accumulated violated events, and shows
		/// them only when online. Here the encoding is 1 for protocol error, 4 for pattern matcher
		/// and 8 for data compare.
		/// </summary>
		private void b_refresh_status_Click(object sender, System.EventArgs e)
		{
			if(TestFather.TestMode==ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)
			{
				int first_trigger=testFather.Exerciser.TriggerOutStatusRead(testFather.PortHandle,(int)EPCIETriggerOutStatusPart.EPCIETriggerOutStatusFirstViolatedEvent);
				int trigger      =testFather.Exerciser.TriggerOutStatusRead(testFather.PortHandle,(int)EPCIETriggerOutStatusPart.EPCIETriggerOutStatusViolatedEvents);
				try
				{
					updating=true;
					l_first_violated.Text="none";
					// The first event must equal exactly 1, 4 or 8; any other value, including a
					// combination, leaves "none".
					if(first_trigger==8)
						l_first_violated.Text="Data Compare Error";
					if(first_trigger==4)
						l_first_violated.Text="Pattern Matcher";
					if(first_trigger==1)
						l_first_violated.Text="Protocol Error";
					// Matching is exact, so a value with any extra bit falls to default and shows
					// "none". For example, 5 (1|4) marks protocol error and pattern matcher as
					// fired, while 17 shows nothing fired.
					switch(trigger)
					{
						case 8:
							l_violated_rules.Text="Data Compare Error";
						l_proterr_status.Text="not fired";
						l_proterr_status.BackColor=Color.White;
						l_patternmatcher_status.Text="not fired";
						l_patternmatcher_status.BackColor=Color.White;
						l_datacompare_status.Text="fired";
						l_datacompare_status.BackColor=Color.Red;
							break;
						case 1:
							l_violated_rules.Text="Protocol Error";
						l_proterr_status.Text="fired";
						l_proterr_status.BackColor=Color.Red;
						l_patternmatcher_status.Text="not fired";
						l_patternmatcher_status.BackColor=Color.White;
						l_datacompare_status.Text="not fired";
						l_datacompare_status.BackColor=Color.White;
							break;
						case 4:
							l_violated_rules.Text="Pattern Matcher";
						l_proterr_status.Text="not fired";
						l_proterr_status.BackColor=Color.White;
						l_patternmatcher_status.Text="fired";
						l_patternmatcher_status.BackColor=Color.Red;
						l_datacompare_status.Text="not fired";
						l_datacompare_status.BackColor=Color.White;
							break;
						case 4|8:
							l_violated_rules.Text="Pattern Matcher, Data Compare Error";
						l_proterr_status.Text="not fired";
						l_proterr_status.BackColor=Color.White;
						l_patternmatcher_status.Text="fired";
						l_patternmatcher_status.BackColor=Color.Red;
						l_datacompare_status.Text="fired";
						l_datacompare_status.BackColor=Color.Red;
							break;
						case 8|1:
							l_violated_rules.Text="Protocol Error, Data Compare Error";
						l_proterr_status.Text="fired";
						l_proterr_status.BackColor=Color.Red;
						l_patternmatcher_status.Text="not fired";
						l_patternmatcher_status.BackColor=Color.White;
						l_datacompare_status.Text="fired";
						l_datacompare_status.BackColor=Color.Red;
							break;
						case 1|4:
							l_violated_rules.Text="Protocol Error, Pattern Matcher";
						l_proterr_status.Text="fired";
						l_proterr_status.BackColor=Color.Red;
						l_patternmatcher_status.Text="fired";
						l_patternmatcher_status.BackColor=Color.Red;
						l_datacompare_status.Text="not fired";
						l_datacompare_status.BackColor=Color.White;
							break;
						case 1|4|8:
							l_violated_rules.Text="Protocol Error, Pattern Matcher, Data Compare Error";
							l_proterr_status.Text="fired";
							l_proterr_status.BackColor=Color.Red;
						l_patternmatcher_status.Text="fired";
						l_patternmatcher_status.BackColor=Color.Red;
						l_datacompare_status.Text="fired";
						l_datacompare_status.BackColor=Color.Red;
							break;
						default:
							l_violated_rules.Text="none";
						l_proterr_status.Text="not fired";
						l_proterr_status.BackColor=Color.White;
						l_patternmatcher_status.Text="not fired";
						l_patternmatcher_status.BackColor=Color.White;
						l_datacompare_status.Text="not fired";
						l_datacompare_status.BackColor=Color.White;
							break;
					}
				}
				finally
				{
					// Changed is cleared even though a refresh never touches the checkboxes, so a
					// refresh also discards the record of earlier edits.
					updating=false;
					this.Changed=false;
				}
			}
		}
	}
}
