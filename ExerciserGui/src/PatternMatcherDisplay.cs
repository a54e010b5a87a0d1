/*
 * A WinForms user control that edits four PCI Express TLP match patterns, one at a time, in one
 * shared packet editor. Each slot pairs a TLPPattern with a ProtocolWrapper that holds a single
 * packet built from the pattern's bit stream and mask. The combo box picks which wrapper the
 * editor shows, and edits come back through the wrapper's DataChangedEvent into the matching
 * pattern. Slots can be reset, loaded from a template file, read from or written to the exerciser
 * hardware, and saved to or restored from XML. Changes raise PatternMatcherChanged and set
 * Changed, and a hardware read or write clears Changed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using AgtPCIE;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data;
using Microsoft.Win32;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui {
	/// <summary>
	/// Zusammenfassung für PatternMatcher.
	/// Zuständig für die darstellung des PatternGuiFensterteils.
	/// </summary>
	public partial class PatternMatcherDisplay : UserControl {
		public string PatternTitle {
			get { return "Pattern Matcher"; }
		}

		private GeneralDisplay _displayfather=null;
		private GeneralDisplay DisplayFather {
			get {return _displayfather;}
		}

		/// <summary>
		/// Number of pattern slots. It sizes both arrays and the combo list, and index i means the
		/// same slot in patterns, protocolwrapper and the combo box.
		/// </summary>
		private const int MaxLines=4;
		private TLPPattern[] patterns=new TLPPattern[MaxLines];	
		
		private Panel p_action_background;
		private Button b_load_default;
		private Button b_reset;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;
		private Panel p_patterns;
		private Panel p_pattern_background;
		private GroupBox gb_matcher;
		private Panel panel1;
		private ComboBox cb_patternMatcher;

		private PacketDecodeWindow packetEditor=null;
		private ProtocolWrapper[] protocolwrapper = new ProtocolWrapper[MaxLines];

		private bool packetEditorConfigUpdating=false;
		
		public event EventHandler PatternMatcherChanged;
		/// <summary>
		/// Set only by fireChangedEvent, which skips it when no handler is subscribed. Cleared
		/// after a hardware read and after any hardware write attempt.
		/// </summary>
		internal bool Changed=false;

		/// <summary>
		/// Order matters: generatePatternMatcherTabs creates the editor and wrappers and selects
		/// index 0, all of which resetContent needs to fill every slot with a default pattern.
		/// </summary>
		public PatternMatcherDisplay(GeneralDisplay displayfather) {
			this._displayfather=displayfather;
			InitializeComponent();

			this.initIconsAndToolTipTexts();
			this.setIconsAndToolTipTexts();
			this.generatePatternMatcherTabs();

			// Lets the control start the patterns whenever the test switches to online mode.
			this.DisplayFather.TestFather.modeStatusChanged += new ExerciserTest.modeStatusChangedHandler(TestFather_modeStatusChanged);
			
			this.resetContent();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void initIconsAndToolTipTexts() {
			this.b_load_default.ImageList=this.DisplayFather.TestFather.MenuImageList;
			this.b_reset.ImageList=this.DisplayFather.TestFather.MenuImageList;
		}
	
		private void setIconsAndToolTipTexts() {
			// Indexes into the shared MenuImageList, which initIconsAndToolTipTexts must assign
			// first.
			this.b_load_default.ImageIndex=14;
			this.b_reset.ImageIndex=7;

			this.Load_Default_ToolTip="Load Pattern";
			this.Reset_ToolTip="Reset to Default";
		}
		
		private string Load_Default_ToolTip {
			set {this.toolTip1.SetToolTip(this.b_load_default,value);}
		}
		private bool Load_Default_Enable {
			set {this.b_load_default.Enabled=value;}
		}
		private string Reset_ToolTip {
			set {this.toolTip1.SetToolTip(this.b_reset,value);}
		}
		private bool Reset_Enable {
			set {this.b_reset.Enabled=value;}
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.p_action_background = new Panel();
			this.b_load_default = new Button();
			this.b_reset = new Button();
			this.p_pattern_background = new Panel();
			this.p_patterns = new Panel();
			this.gb_matcher = new GroupBox();
			this.panel1 = new Panel();
			this.cb_patternMatcher = new ComboBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.p_action_background.SuspendLayout();
			this.p_pattern_background.SuspendLayout();
			this.p_patterns.SuspendLayout();
			this.panel1.SuspendLayout();
			base.SuspendLayout();
			// 
			// p_action_background
			// 
			this.p_action_background.Controls.Add(this.b_load_default);
			this.p_action_background.Controls.Add(this.b_reset);
			this.p_action_background.Dock = DockStyle.Left;
			this.p_action_background.Location = new Point(0, 0);
			this.p_action_background.Name = "p_action_background";
			this.p_action_background.Size = new Size(48, 424);
			this.p_action_background.TabIndex = 7;
			// 
			// b_load_default
			// 
			this.b_load_default.Location = new Point(8, 56);
			this.b_load_default.Name = "b_load_default";
			this.b_load_default.Size = new Size(32, 32);
			this.b_load_default.TabIndex = 13;
			this.b_load_default.Click += new EventHandler(this.b_load_default_Click);
			// 
			// b_reset
			// 
			this.b_reset.Location = new Point(8, 96);
			this.b_reset.Name = "b_reset";
			this.b_reset.Size = new Size(32, 32);
			this.b_reset.TabIndex = 12;
			this.b_reset.Click += new EventHandler(this.b_reset_Click);
			// 
			// p_pattern_background
			// 
			this.p_pattern_background.Controls.Add(this.p_patterns);
			this.p_pattern_background.Dock = DockStyle.Fill;
			this.p_pattern_background.Location = new Point(48, 0);
			this.p_pattern_background.Name = "p_pattern_background";
			this.p_pattern_background.Size = new Size(528, 424);
			this.p_pattern_background.TabIndex = 8;
			// 
			// p_patterns
			// 
			this.p_patterns.AutoScroll = true;
			this.p_patterns.BorderStyle = BorderStyle.Fixed3D;
			this.p_patterns.Controls.Add(this.gb_matcher);
			this.p_patterns.Controls.Add(this.panel1);
			this.p_patterns.Dock = DockStyle.Fill;
			this.p_patterns.Location = new Point(0, 0);
			this.p_patterns.Name = "p_patterns";
			this.p_patterns.Size = new Size(528, 424);
			this.p_patterns.TabIndex = 7;
			// 
			// gb_matcher
			// 
			this.gb_matcher.Dock = DockStyle.Fill;
			this.gb_matcher.Location = new Point(0, 40);
			this.gb_matcher.Name = "gb_matcher";
			this.gb_matcher.Size = new Size(524, 380);
			this.gb_matcher.TabIndex = 0;
			this.gb_matcher.TabStop = false;
			this.gb_matcher.Text = "Pattern Matcher";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cb_patternMatcher);
			this.panel1.Dock = DockStyle.Top;
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(524, 40);
			this.panel1.TabIndex = 1;
			// 
			// cb_patternMatcher
			// 
			this.cb_patternMatcher.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cb_patternMatcher.Location = new Point(8, 8);
			this.cb_patternMatcher.Name = "cb_patternMatcher";
			this.cb_patternMatcher.Size = new Size(184, 21);
			this.cb_patternMatcher.TabIndex = 0;
			// 
			// PatternMatcherDisplay
			// 
			this.Controls.Add(this.p_pattern_background);
			this.Controls.Add(this.p_action_background);
			this.Name = "PatternMatcherDisplay";
			this.Size = new Size(576, 424);
			this.p_action_background.ResumeLayout(false);
			this.p_pattern_background.ResumeLayout(false);
			this.p_patterns.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Builds the editor and one wrapper per slot, then hooks the editor's events and the combo
		/// selection.
		/// </summary>
		private void generatePatternMatcherTabs() {
			this.packetEditor=new PacketDecodeWindow();
			this.packetEditor.Dock=DockStyle.Fill;
			this.packetEditor.AutoScroll=true;
			this.packetEditor.ShowDataColumn=false;
			this.packetEditor.DelayUpdate=false;
			this.packetEditor.Editable=true;
			this.packetEditor.SupportsMaskChars=true;
			this.gb_matcher.Controls.Add(this.packetEditor);

			// The key is opened writable. If the key or the PacketEditorConfig value is missing,
			// the editor keeps its own default configuration.
			RegistryKey hkcu=Registry.CurrentUser.OpenSubKey(HelperFunctions.RegKeyName,true);
			if(hkcu!=null) {
				object val=hkcu.GetValue("PacketEditorConfig",null);
				if (val!=null) this.packetEditor.Configuration=val.ToString();
			}
			this.packetEditor.ConfigurationChangedEvent += new EventHandler(packetEditorConfigChangedEventFired);
			this.packetEditor.FieldDisplayEvent += new PacketDecodeViewer.FieldDisplayEventHandler(packetEditor_FieldDisplayed);
			
			this.cb_patternMatcher.Items.Clear();
			for(int i=0;i<MaxLines;i++) {
				this.cb_patternMatcher.Items.Add("Pattern Matcher "+(i+1));
				protocolwrapper[i]=new ProtocolWrapper();
				protocolwrapper[i].DataChangedEvent += new ProtocolWrapper.DataChangedEventHandler(PatternMatcherDisplay_DataChangedEvent);
			}
			
			// The handler is attached before SelectedIndex is set, so selecting slot 0 already
			// attaches its wrapper to the editor.
			cb_patternMatcher.SelectedIndexChanged+=new EventHandler(cb_patternMatcher_SelectedIndexChanged);
			this.cb_patternMatcher.SelectedIndex=0;

			this.updateDisplay();
		}

		/// <summary>
		/// Marks the link framing fields (start and end tags, sequence number, LCRC) with Skip, so
		/// the editor leaves them out of the pattern view.
		/// </summary>
		private void packetEditor_FieldDisplayed(object sender, PacketDecodeViewer.FieldDisplayEventArgs e) {
			switch(e.FieldName) {
				case "StartTag":
				case "EndTag":
				case "Sequence Number":
				case "LCRC":
					e.Skip = true;
					break;
			}
		}

		/// <summary>
		/// A new, empty table on each call, passed as the protocol variables to every InsertPacket.
		/// </summary>
		private System.Collections.Hashtable getProtocolVars() {
			System.Collections.Hashtable ht = new Hashtable();
			return ht;
		}

		/// <summary>
		/// With no subscriber, neither the event fires nor Changed is set.
		/// </summary>
		private void fireChangedEvent() {
			if (PatternMatcherChanged!=null){
				this.Changed=true;
				PatternMatcherChanged(this,new EventArgs());
			}
		}

		#region class UserCancelException
		[Serializable]
		class UserCancelException: Exception {
			public UserCancelException() : base() {
			}
		}
		#endregion

		#region public methods: update,write&read
		public void updateDisplay() {
			this.setIconsAndToolTipTexts();
		}

		public void write_PatternMatcherLines() {
			// startProgress reports whether this call opened the progress dialog. Only then is it
			// stopped, so a caller that already shows progress keeps its dialog.
			bool local=this.DisplayFather.TestFather.ProgressF.startProgress("Write Pattern Matcher To Hardware",10,true);
			
			// Hardware is only written online; in any other mode only the
			// progress dialog is shown.
			switch(this.DisplayFather.TestFather.TestMode) {
				case ExerciserTest.TEST_MODES.TEST_MODE_ONLINE:
					this.write_PatternMatcherLines_nonthreading();
					break;
			}

			if(local) this.DisplayFather.TestFather.ProgressF.stopProgress();
		}

		/// <summary>
		/// Writes slot i to hardware pattern i in order. The first nonzero result throws and stops
		/// the loop, so later slots are not written.
		/// </summary>
		private void write_PatternMatcherLines_nonthreading() {
			AgtPCIE.AgtPCIEExerciser exerciser=this.DisplayFather.TestFather.Exerciser;
			int porthandle=this.DisplayFather.TestFather.PortHandle;
			
			try {
				int res;
				for(int i=0;i<MaxLines;i++) {
					this.DisplayFather.TestFather.ProgressF.nextStep("Writing Pattern "+i+" To Hardware.");
					TLPPattern curPattern=this.patterns[i];					
					res=curPattern.writePatternToHardware(exerciser,porthandle,i);
					// This exception is caught just below and ends in the generic message box, so
					// the hex code (for example "0x1a" for 26) is never shown to the user.
					if(res!=0) throw new Exception("Could not write Pattern to hardware: 0x"+Convert.ToString(res,16));
				}
			} catch(Exception e) {
				bool supress_exception=false;
				if(e is System.Runtime.InteropServices.COMException) {
					System.Runtime.InteropServices.COMException cexception=(System.Runtime.InteropServices.COMException)e;
					// unchecked is needed because 0x80040211 is above int.MaxValue. It is read as
					// the negative HRESULT that ErrorCode returns.
					if(cexception.ErrorCode==unchecked((int)0x80040211)) {
						MessageBox.Show(this.ParentForm,"Unable to write Pattern Matcher Settings to Hardware\n" + 
							"Completion Behavior(s) cannot be written while Exerciser is running!",
							"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						supress_exception=true;
					} else if(cexception.ErrorCode==unchecked((int)0x8004020A)){
						MessageBox.Show(this.ParentForm,"Unable to write Pattern Matcher Settings to Hardware\n" +
							"Clock is invalid!",
							"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						supress_exception=true;
					}
				}
				if(supress_exception==false) MessageBox.Show(this.ParentForm,
					"Unable to write Pattern Matcher Settings to Hardware!",
					"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			} finally {
				// Runs even on failure, so a failed write also clears the unsaved flag.
				this.Changed=false;
			}
		}

		/// <summary>
		/// Unlike the write, this runs in every test mode.
		/// </summary>
		public void read_PatternMatcherLines() {
			bool local=this.DisplayFather.TestFather.ProgressF.startProgress("Read Pattern Matcher From Hardware",10,true);
			this.read_PatternMatcherLines_nonthreading();
			if(local) this.DisplayFather.TestFather.ProgressF.stopProgress();
		}

		private void read_PatternMatcherLines_nonthreading() {
			// Defaults all slots first. If slot k fails to read, the plain Exception leaves slots
			// before k from hardware and the rest at default.
			this.resetContent();
			AgtPCIE.AgtPCIEExerciser exerciser=this.DisplayFather.TestFather.Exerciser;
			int porthandle=this.DisplayFather.TestFather.PortHandle;
			
			for(int i=0;i<MaxLines;i++) {
				this.DisplayFather.TestFather.ProgressF.nextStep("Reading Pattern "+i+" From Hardware.");
				TLPPattern newPattern=new TLPPattern();
 				if(newPattern.readPatternFromHardware(exerciser,porthandle,i)!=0) throw new Exception();
				this.patterns[i]=newPattern;
				byte[] bitStream,mask;
				newPattern.exportToProtocolWrapper(out bitStream,out mask);
				// Each wrapper holds exactly one packet at index 0, which is replaced here.
				this.protocolwrapper[i].RemovePacket(0);
				this.protocolwrapper[i].InsertPacket(0,0,bitStream,mask,0,"PCI Express",this.getProtocolVars());
			}
			this.packetEditor.Wrapper=null;
			// Reattaches the current slot's wrapper so the editor shows the newly read packets.
			this.cb_patternMatcher_SelectedIndexChanged(this.cb_patternMatcher,new EventArgs());
			// Cleared after resetContent, which had set it.
			this.Changed=false;
		}
		#endregion
		#region Pattern Functions: load_default & reset
		private TLPPattern getDefaultPatternTerm() {
			// Rereads the pattern file on each call. Returns null when the dialog is cancelled.
			TLPPattern.ReadTLPPatternsFromPatternFile();
			TemplateChooserDialog dlg=new TemplateChooserDialog(TLPPattern.GetPatternNames());
			if(dlg.ShowDialog()==DialogResult.OK) {
				return TLPPattern.GetPattern(dlg.SelectedTemplate);
			} else return null;
		}

		internal void b_load_default_Click(object sender, EventArgs e){
			this.load_default();
		}

		private void load_default() {
			TLPPattern newPattern=this.getDefaultPatternTerm();
			// A cancelled dialog leaves the slot and Changed untouched.
			if(newPattern==null) return;

			this.protocolwrapper[cb_patternMatcher.SelectedIndex].RemovePacket(0);

			// The editor is detached while the slot's packet is swapped, then reattached with
			// packet 0 selected.
			this.packetEditor.Wrapper=null;
			this.patterns[cb_patternMatcher.SelectedIndex]=newPattern;
			byte[] bitStream,mask;
			newPattern.exportToProtocolWrapper(out bitStream,out mask);
			this.protocolwrapper[cb_patternMatcher.SelectedIndex].InsertPacket(0,0,bitStream,mask,0,"PCI Express",this.getProtocolVars());
			this.packetEditor.Wrapper=this.protocolwrapper[cb_patternMatcher.SelectedIndex];
			this.packetEditor.SendEvent(this,new AnalyzerControlEventArgs(AnalyzerControlEventArgs.AnalyzerControlEventType.SelectPacket,0u));
			
			this.fireChangedEvent();
			this.updateDisplay();
		}
		
		/// <summary>
		/// Resets only the selected slot to a new TLPPattern. The other slots keep their content.
		/// </summary>
		internal void b_reset_Click(object sender, EventArgs e){
			this.protocolwrapper[cb_patternMatcher.SelectedIndex].RemovePacket(0);

			this.packetEditor.Wrapper=null;
			this.patterns[cb_patternMatcher.SelectedIndex]=new TLPPattern();
			byte[] bitStream,mask;
			this.patterns[cb_patternMatcher.SelectedIndex].exportToProtocolWrapper(out bitStream,out mask);
			this.protocolwrapper[cb_patternMatcher.SelectedIndex].InsertPacket(0,0,bitStream,mask,0,"PCI Express",this.getProtocolVars());
			this.packetEditor.Wrapper=this.protocolwrapper[cb_patternMatcher.SelectedIndex];
			this.packetEditor.SendEvent(this,new AnalyzerControlEventArgs(AnalyzerControlEventArgs.AnalyzerControlEventType.SelectPacket,0u));

			this.fireChangedEvent();
			this.updateDisplay();
		}

		/// <summary>
		/// Needs the wrappers, the editor and a valid combo selection, so it must run after
		/// generatePatternMatcherTabs. It also raises the changed event.
		/// </summary>
		private void resetContent() {
			for(int i=0;i<MaxLines;i++) {
				this.protocolwrapper[i].RemovePacket(0);
				this.patterns[i]=new TLPPattern();
				byte[] bitStream,mask;
				this.patterns[i].exportToProtocolWrapper(out bitStream,out mask);
				this.protocolwrapper[i].InsertPacket(0,0,bitStream,mask,0,"PCI Express",this.getProtocolVars());
			}
			this.packetEditor.Wrapper=this.protocolwrapper[cb_patternMatcher.SelectedIndex];
			this.packetEditor.SendEvent(this,new AnalyzerControlEventArgs(AnalyzerControlEventArgs.AnalyzerControlEventType.SelectPacket,0u));
			this.fireChangedEvent();
		}
		#endregion
		#region acceptUserLevelChange
		/// <summary>
		/// Any user level is accepted; the display holds nothing that depends on it.
		/// </summary>
		internal bool acceptUserLevelChange(FeatureTable.FEATURE_MODES newusermode) {
			return true;
		}
		#endregion
		#region To & From XML
		public string getContentAsXML() {
			// 100000 is only the starting capacity. Each slot's XML is appended followed by a
			// newline.
			StringBuilder sb = new StringBuilder(100000);
			for(int i=0;i<MaxLines;i++) {
				sb.Append(this.patterns[i].exportAsXML()+"\n");
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Resets all slots, then fills slots in document order from TLPPattern elements until the
		/// PatternMatcher end element. With two TLPPattern elements, slots 0 and 1 are imported and
		/// slots 2 and 3 stay default. Elements beyond the fourth are ignored.
		/// </summary>
		public void setContentFromXML(XmlValidatingReader reader) {
			this.resetContent();
			int i=0;
			try {
				while (reader.Read()) {
					switch (reader.NodeType) {
						case XmlNodeType.Element:
							// An opening PatternMatcher element restarts filling at slot 0.
							if(reader.Name == "PatternMatcher") i=0;
							if(reader.Name == "TLPPattern" && i<this.patterns.Length) {
								this.protocolwrapper[i].RemovePacket(0);
								this.patterns[i].importFromXML(reader);
								byte[] bitStream,mask;
								this.patterns[i].exportToProtocolWrapper(out bitStream,out mask);
								this.protocolwrapper[i].InsertPacket(0,0,bitStream,mask,0,"PCI Express",this.getProtocolVars());
								i++;
							}
							break;
						case XmlNodeType.EndElement:
							if(reader.Name == "PatternMatcher") return;
							break;
					}
				}
			} finally {
				// Runs even if reading throws, so the editor always ends up showing the selected
				// slot's wrapper.
				this.packetEditor.Wrapper=null;
				this.cb_patternMatcher_SelectedIndexChanged(this.cb_patternMatcher,new EventArgs());
			}
		}
		#endregion

		private void cb_patternMatcher_SelectedIndexChanged(object sender, EventArgs e) {
			this.packetEditor.Wrapper=protocolwrapper[cb_patternMatcher.SelectedIndex];
			uint idx = 0;
			// An empty wrapper gets uint.MaxValue as the packet index instead of 0.
			if (protocolwrapper[cb_patternMatcher.SelectedIndex].PacketCount==0) idx=uint.MaxValue;
			this.packetEditor.SendEvent(this,new AnalyzerControlEventArgs(AnalyzerControlEventArgs.AnalyzerControlEventType.SelectPacket,idx));
			// Shows the combo text, e.g. "Pattern Matcher 2" for index 1, as the group caption.
			this.gb_matcher.Text=this.cb_patternMatcher.SelectedItem.ToString();
		}
	
		/// <summary>
		/// Finds the slot by comparing references with sender. It then copies the edited packet's
		/// bit stream and mask back into that slot's pattern and raises the changed event.
		/// </summary>
		private void PatternMatcherDisplay_DataChangedEvent(object sender, uint packetIdx) {
			// uint.MaxValue is treated as packet 0. Any index at or above PacketCount is ignored.
			if(packetIdx==uint.MaxValue) packetIdx=0;
			for(int i=0;i<protocolwrapper.Length;i++) {
				if(protocolwrapper[i]==sender) {
					ProtocolWrapper wrapper=(ProtocolWrapper)sender;
					if(packetIdx>=wrapper.PacketCount) return;
					byte[] bitStream=wrapper[packetIdx].BitStream;
					byte[] mask=wrapper[packetIdx].Mask;
					this.patterns[i].importFromProtocolWrapper(bitStream,mask);
					this.fireChangedEvent();
				}
			}
		}

		#region Winproc event handler and Helper Functions
		/// <summary>
		/// Entering online mode calls PatternRun on the exerciser for the current port. Other modes
		/// are ignored.
		/// </summary>
		private void TestFather_modeStatusChanged(ExerciserTest sender, ExerciserTest.TEST_MODES mode) {
			switch(mode) {
				case ExerciserTest.TEST_MODES.TEST_MODE_ONLINE:
					((IAgtPCIEExerciser)this.DisplayFather.TestFather.Exerciser).PatternRun(this.DisplayFather.TestFather.PortHandle);
					break;
			}
		}
		#endregion
	}
}
