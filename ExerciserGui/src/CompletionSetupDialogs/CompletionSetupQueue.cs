/*
 * Edits one completion queue of the exerciser as a list of completion lines shown in a packet
 * viewer, and moves that list to and from hardware or XML. Each line is kept twice at the same
 * index: as a Data.TLPCompletion object in completions and as a packet in protocolwrapper. Every
 * insert, paste, delete, drag or load updates both, so indices stay matched. Button, keyboard,
 * field-edit and drag-and-drop handlers change the list and then refresh button states and raise
 * CompletionQueueChanged. write_completionlines replaces the hardware queue with the list, and
 * read_completionlines rebuilds the list from it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


using System.IO;
using System.Text;
using System.Xml;

using FEATURES = Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.FeatureTable.FEATURES;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.CompletionSetupDialogs
{
	/// <summary>
	/// One instance serves one hardware completion queue, chosen at construction. Button states and
	/// tooltips are mirrored into the owning CompletionSetupDisplay so its menu matches the
	/// buttons.
	/// </summary>
	public class CompletionSetupQueue : UserControl{
		/// <summary>
		/// Tooltip texts for the side buttons, applied in setIconsAndToolTipTexts.
		/// </summary>
		public const string LABEL_TOOLTIP_ADD_BUTTON = "Insert New Completion Below Selected Completion";
		public const string LABEL_TOOLTIP_INSERT_BUTTON = "Insert New Completion Above Selected Completion";
		public const string LABEL_TOOLTIP_DELETE_BUTTON = "Delete Selected Completions";
		
		public const string LABEL_TOOLTIP_ADD_MENU = "Insert Completion Below";
		public const string LABEL_TOOLTIP_INSERT_MENU = "Insert Completion Above";
		public const string LABEL_TOOLTIP_DELETE_MENU = "Delete Completion";		
		
		/// <summary>
		/// Owning display; it gives access to the test form, exerciser, progress dialog, image list
		/// and shared analyzer configuration.
		/// </summary>
		private CompletionSetupDisplay _displayfather = null;
		/// <summary>
		/// Which hardware queue is read and written; set once by the constructor.
		/// </summary>
		private AgtPCIE.EPCIECompQueue _queue = AgtPCIE.EPCIECompQueue.agtePCIECompQueue0;
		private AgtPCIE.EPCIECompQueue Queue {get{return _queue;}}
		private CompletionSetupDisplay DisplayFather {get{return _displayfather;}}
		/// <summary>
		/// Upper limit on lines accepted by setContentFromXML. It is separate from the
		/// feature-table maximum that updateEnable uses for the insert buttons.
		/// </summary>
		const int MaxLines = 512;

        /// <summary>
        /// Line objects in display order; index i must match packet i in protocolwrapper.
        /// </summary>
        private ArrayList completions = new ArrayList(20); 
        private ArrayList completions_copy = new ArrayList(20); 

// subpanel objects
		private GroupBox gb_completion = null;
		private Panel p_border_completion = null;

		private SerialProtocolSuite.Widgets.PacketViewer packetviewer = null;
		private SerialProtocolSuite.Communication.ProtocolWrapper protocolwrapper = null;
		private SerialProtocolSuite.Widgets.PacketViewerFieldValueController fieldvaluecontroller = null;
		/// <summary>
		/// Index of the line whose field was just edited, or -1 for none; applyLineChanges consumes
		/// it and resets it to -1.
		/// </summary>
		private int current_line_editing = -1;
		/// <summary>
		/// Running counter that gives each inserted packet its own packet number. It is never
		/// reset, so numbers stay unique across clears and reloads.
		/// </summary>
		private Int64 packet_nr_id = 0;
		/// <summary>
		/// Line objects picked up by the latest copy or drag, held by reference so a move can later
		/// remove exactly those originals.
		/// </summary>
		private ArrayList draggedCompletions = new ArrayList(5);
		/// <summary>
		/// Set while configuration is pushed into the viewer, so the viewer's resulting change
		/// event is not stored back into the shared configuration.
		/// </summary>
		private bool packetviewerConfigUpdating = false;		
		/// <summary>
		/// Set by fireChangedEvent when a change is reported to subscribers.
		/// </summary>
		internal bool Changed = false;

		/// <summary>
		/// Left-button press position; X of -1 means no drag can start from the current press.
		/// </summary>
		private int Mouse_Down_X = -1;
		private int Mouse_Down_Y = -1;
		/// <summary>
		/// Viewer where the current drag began; it is compared with the destination to choose
		/// between move and copy.
		/// </summary>
		private SerialProtocolSuite.Widgets.PacketViewer local_source_packetviewer = null;
		private SerialProtocolSuite.Widgets.PacketViewer local_destination_packetviewer = null;
		/// <summary>
		/// Last drop effect reported to the drag source through GiveFeedback; QueryContinueDrag
		/// reads it to decide whether to remove moved lines.
		/// </summary>
		private DragDropEffects local_source_dragdrop_effect = DragDropEffects.None;

		/// <summary>
		/// Display name used in progress and error texts; any queue other than 0 or 1 yields an
		/// empty string.
		/// </summary>
		public string QueueTitle	
		{
			get
			{
				switch (Queue)
				{
					case AgtPCIE.EPCIECompQueue.agtePCIECompQueue0:
						return "Completion Queue 0";
						
					case AgtPCIE.EPCIECompQueue.agtePCIECompQueue1:
						return "Completion Queue 1";
					
					default:
						return "";
				}
			}
		}

#region Constructor
		/// <summary>
		/// InitializeComponent must run first, because the icon, tooltip and viewer setup all use
		/// the designer-created controls.
		/// </summary>
		public CompletionSetupQueue(CompletionSetupDisplay csdisplay, AgtPCIE.EPCIECompQueue queue)
			: base()
		{
			_displayfather = csdisplay;
			_queue = queue;

			InitializeComponent();
			setIconsAndToolTipTexts();

			generateQueueTabs();
			// Subscribes after the initial configuration is stored, so later changes to the shared
			// packet-viewer configuration reach this viewer.
			DisplayFather.TestFather.Master_AnalyzerControl_Config.MasterAnalyzerControlConfigChange += new AnalyzerControlConfig.MasterAnalyzerControlConfigChangeHandler(MainAppMasterAnalyzerControlConfigChanged);

		}

		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	
		/// <summary>
		/// Image indices point into the owner's shared menu image list, so the buttons use the same
		/// icons as the menu entries.
		/// </summary>
		private void setIconsAndToolTipTexts(){
			b_insert_below_line.ImageList = DisplayFather.MenuImageList;
			b_insert_below_line.ImageIndex = 11;
			b_insert_above_line.ImageList = DisplayFather.MenuImageList;
			b_insert_above_line.ImageIndex = 12;
			b_delete_line.ImageList = DisplayFather.MenuImageList;
			b_delete_line.ImageIndex = 13;
		
			Insert_Below_ToolTip = LABEL_TOOLTIP_ADD_BUTTON;
			Insert_Above_ToolTip = LABEL_TOOLTIP_INSERT_BUTTON;
			Delete_ToolTip = LABEL_TOOLTIP_DELETE_BUTTON;
			
		}
		
		/// <summary>
		/// Write-only setters such as this one push the same value to the local button and to the
		/// owner's matching menu item.
		/// </summary>
		private string Insert_Below_ToolTip
		{
			set
			{
				DisplayFather.Insert_Below_ToolTip = value;
                this.toolTip1.SetToolTip(this.b_insert_below_line, value);
			}
		}
		
		private bool Insert_Below_Enable
		{
			set
			{
				b_insert_below_line.Enabled = value;
				DisplayFather.Insert_Below_Enable = value;
			}
		}

		private string Insert_Above_ToolTip
		{
			set
			{
				DisplayFather.Insert_Above_ToolTip = value;
                this.toolTip1.SetToolTip(this.b_insert_above_line, value);
			}
		}
		
		private bool Insert_Above_Enable
		{
			set
			{
				b_insert_above_line.Enabled = value;
				DisplayFather.Insert_Above_Enable = value;
			}
		}
		
		private string Delete_ToolTip
		{
			set
			{
				DisplayFather.Delete_ToolTip = value;
                this.toolTip1.SetToolTip(this.b_delete_line, value);
			}
		}
		
		private bool Delete_Enable
		{
			
			set
			{
				DisplayFather.Delete_Enable = value;
				b_delete_line.Enabled = value;
			}
		}

        private void InitializeComponent()
        {
        	this.components = new System.ComponentModel.Container();
        	this.p_action_background = new System.Windows.Forms.Panel();
        	this.b_insert_below_line = new System.Windows.Forms.Button();
        	this.b_insert_above_line = new System.Windows.Forms.Button();
        	this.b_delete_line = new System.Windows.Forms.Button();
        	this.p_completion_background = new System.Windows.Forms.Panel();
        	this.p_completions = new System.Windows.Forms.Panel();
        	this.p_actions_background = new System.Windows.Forms.Panel();
        	this.label5 = new System.Windows.Forms.Label();
        	this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        	this.p_action_background.SuspendLayout();
        	this.p_completion_background.SuspendLayout();
        	this.p_actions_background.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// p_action_background
        	// 
        	this.p_action_background.Controls.Add(this.b_insert_below_line);
        	this.p_action_background.Controls.Add(this.b_insert_above_line);
        	this.p_action_background.Controls.Add(this.b_delete_line);
        	this.p_action_background.Dock = System.Windows.Forms.DockStyle.Left;
        	this.p_action_background.Location = new System.Drawing.Point(0, 0);
        	this.p_action_background.Name = "p_action_background";
        	this.p_action_background.Size = new System.Drawing.Size(48, 424);
        	this.p_action_background.TabIndex = 7;
        	// 
        	// b_insert_below_line
        	// 
        	this.b_insert_below_line.Location = new System.Drawing.Point(8, 8);
        	this.b_insert_below_line.Name = "b_insert_below_line";
        	this.b_insert_below_line.Size = new System.Drawing.Size(32, 32);
        	this.b_insert_below_line.TabIndex = 13;
        	this.b_insert_below_line.Click += new System.EventHandler(this.b_insert_below_line_Click);
        	// 
        	// b_insert_above_line
        	// 
        	this.b_insert_above_line.Location = new System.Drawing.Point(8, 48);
        	this.b_insert_above_line.Name = "b_insert_above_line";
        	this.b_insert_above_line.Size = new System.Drawing.Size(32, 32);
        	this.b_insert_above_line.TabIndex = 11;
        	this.b_insert_above_line.Click += new System.EventHandler(this.b_insert_above_line_Click);
        	// 
        	// b_delete_line
        	// 
        	this.b_delete_line.Location = new System.Drawing.Point(8, 88);
        	this.b_delete_line.Name = "b_delete_line";
        	this.b_delete_line.Size = new System.Drawing.Size(32, 32);
        	this.b_delete_line.TabIndex = 12;
        	this.b_delete_line.Click += new System.EventHandler(this.b_delete_line_Click);
        	// 
        	// p_completion_background
        	// 
        	this.p_completion_background.Controls.Add(this.p_completions);
        	this.p_completion_background.Controls.Add(this.p_actions_background);
        	this.p_completion_background.Dock = System.Windows.Forms.DockStyle.Fill;
        	this.p_completion_background.Location = new System.Drawing.Point(48, 0);
        	this.p_completion_background.Name = "p_completion_background";
        	this.p_completion_background.Size = new System.Drawing.Size(528, 424);
        	this.p_completion_background.TabIndex = 8;
        	// 
        	// p_completions
        	// 
        	this.p_completions.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        	this.p_completions.Dock = System.Windows.Forms.DockStyle.Fill;
        	this.p_completions.Location = new System.Drawing.Point(0, 0);
        	this.p_completions.Name = "p_completions";
        	this.p_completions.Size = new System.Drawing.Size(528, 404);
        	this.p_completions.TabIndex = 7;
        	// 
        	// p_actions_background
        	// 
        	this.p_actions_background.Controls.Add(this.label5);
        	this.p_actions_background.Dock = System.Windows.Forms.DockStyle.Bottom;
        	this.p_actions_background.Location = new System.Drawing.Point(0, 404);
        	this.p_actions_background.Name = "p_actions_background";
        	this.p_actions_background.Size = new System.Drawing.Size(528, 20);
        	this.p_actions_background.TabIndex = 6;
        	// 
        	// label5
        	// 
        	this.label5.Location = new System.Drawing.Point(4, 4);
        	this.label5.Name = "label5";
        	this.label5.Size = new System.Drawing.Size(256, 16);
        	this.label5.TabIndex = 15;
        	this.label5.Text = "Fields with \"*\" can be set by user.";
        	this.label5.Visible = false;
        	// 
        	// CompletionSetupQueue
        	// 
        	this.Controls.Add(this.p_completion_background);
        	this.Controls.Add(this.p_action_background);
        	this.Name = "CompletionSetupQueue";
        	this.Size = new System.Drawing.Size(576, 424);
        	this.p_action_background.ResumeLayout(false);
        	this.p_completion_background.ResumeLayout(false);
        	this.p_actions_background.ResumeLayout(false);
        	this.ResumeLayout(false);
        }

#endregion

#region Init
		/// <summary>
		/// Builds the packet viewer and field editor, inserts one default line, and then merges the
		/// feature-table field lists into the stored viewer configuration. It needs the owner's
		/// configuration to return loadable XML.
		/// </summary>
		private void generateQueueTabs()
		{

			protocolwrapper  = new SerialProtocolSuite.Communication.ProtocolWrapper();
			// The viewer shows packets from protocolwrapper. Every handler below reads or changes
			// that wrapper through the viewer.
			packetviewer = new SerialProtocolSuite.Widgets.PacketViewer(SerialProtocolSuite.Widgets.PacketViewerMode.ExerciserMode, HelperFunctions.HelpNamespaceGet() );

			packetviewer.Wrapper    = protocolwrapper;
			packetviewer.Dock = DockStyle.Fill;
			packetviewer.ConfigurationChangedEvent += new EventHandler(packetViewerConfigChangedEventFired);
			packetviewer.FieldClick += new SerialProtocolSuite.Widgets.PacketViewer.FieldClickHandler(packetviewer_FieldClicked);
			packetviewer.AnalyzerControlEvent += new SerialProtocolSuite.Widgets.AnalyzerControlEventHandler(packetviewer_AnalyzerControlEvent);

			p_border_completion = new Panel();
			p_border_completion.Dock = DockStyle.Fill;
			p_border_completion.BorderStyle = BorderStyle.FixedSingle;
			p_border_completion.Controls.Add(packetviewer);
			// Keyboard, mouse and drag events drive copy/paste, delete and drag-and-drop of lines.
			packetviewer.KeyDown +=new KeyEventHandler(packetviewerKeyDown);
			packetviewer.AllowDrop = true;
			packetviewer.MouseDown +=new MouseEventHandler(packetviewer_MouseDown);
			packetviewer.MouseMove +=new MouseEventHandler(packetviewer_MouseMove);
			packetviewer.MouseUp +=new MouseEventHandler(packetviewer_MouseUp);		
			packetviewer.DragEnter += new DragEventHandler(packetviewer_DragEnter);
			packetviewer.DragLeave += new EventHandler(packetviewer_DragLeave);
			packetviewer.DragOver += new DragEventHandler(packetviewer_DragOver);
			packetviewer.DragDrop += new DragEventHandler(packetviewer_DragDrop);
			packetviewer.QueryContinueDrag += new QueryContinueDragEventHandler(packetviewer_QueryContinueDrag);
			packetviewer.GiveFeedback += new GiveFeedbackEventHandler(packetviewer_giveFeedback);
			
			gb_completion = new GroupBox();
			gb_completion.Dock = DockStyle.Fill;
			gb_completion.Text = "Completions";
			gb_completion.Controls.Add(p_border_completion);
			
			fieldvaluecontroller = new SerialProtocolSuite.Widgets.PacketViewerFieldValueController();
			fieldvaluecontroller.ExerciserMode = true;
			fieldvaluecontroller.Dock = DockStyle.Bottom;
			fieldvaluecontroller.Name = "gb_FieldValueController";
			
			p_completions.Controls.Clear();
			p_completions.Controls.AddRange(new Control[] {
			gb_completion,
			fieldvaluecontroller});
			
			fieldvaluecontroller.fieldValueChanged += new SerialProtocolSuite.Widgets.PacketViewerFieldValueController.fieldValueChangedEventHandler(fieldvaluecontroller_field_changed);	

			//insert one completion with default values:
			b_insert_below_line_Click(null, null);
			
			const string PV_HEADER = "Configuration/PacketViewer";
			const string PV_COMPLEMENT = "Configuration/PacketViewer/AgtCompletions";			

			XmlDocument doc = new XmlDocument();
			// Loads the stored configuration and creates the Configuration, PacketViewer and
			// AgtCompletions nodes in turn if any are missing. The XPath lookups that follow
			// therefore always find a parent.
			doc.LoadXml(DisplayFather.TestFather.Master_AnalyzerControl_Config.readAnalyzerControlConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.COMPLETION_PACKETVIEWER));
			if(doc.SelectSingleNode("Configuration") == null)
			{
				doc.AppendChild(doc.CreateElement("Configuration"));
			}			
			
			XmlNode packetViewerNodeRef = doc.SelectSingleNode(PV_HEADER);
			if(packetViewerNodeRef == null)
			{
				packetViewerNodeRef = doc.CreateElement("PacketViewer");	
				doc.FirstChild.AppendChild(packetViewerNodeRef);
			}
			
			XmlNode analyzerCompNodeRef = doc.SelectSingleNode(PV_COMPLEMENT);			
			if(analyzerCompNodeRef == null)
			{
				analyzerCompNodeRef = doc.CreateElement("AgtCompletions");
				packetViewerNodeRef.AppendChild(analyzerCompNodeRef);
			}

			// HiddenFields and SummaryFields are overwritten on every start with the feature
			// table's comma-joined lists, for example {"A","B"} becomes "A,B". Values saved
			// earlier for these two nodes are replaced.
			string[] hiddenFields = ((CompletionSetupFeatureTableItem)FeatureTable.getFeature(FEATURES.COMPLETION_SETUP)).getHiddenFields();				
			
			if(doc.SelectSingleNode(PV_COMPLEMENT + "/HiddenFields") == null)
			{
				XmlNode childNode = doc.CreateElement("HiddenFields");
				childNode.InnerText = String.Join(",", hiddenFields);
				analyzerCompNodeRef.AppendChild(childNode);
			}
			else
			{
				doc.SelectSingleNode(PV_COMPLEMENT + "/HiddenFields").InnerText = String.Join(",", hiddenFields);
			}
			
			string [] summaryFields = ((CompletionSetupFeatureTableItem)FeatureTable.getFeature(FEATURES.COMPLETION_SETUP)).getColumns();
			if(doc.SelectSingleNode(PV_COMPLEMENT + "/SummaryFields") == null)
			{
				XmlNode childNode = doc.CreateElement("SummaryFields");
				childNode.InnerText = String.Join(",", summaryFields);
				analyzerCompNodeRef.AppendChild(childNode);				
			}
			else
			{
				doc.SelectSingleNode(PV_COMPLEMENT + "/SummaryFields").InnerText = String.Join(",", summaryFields);
			}
			
			// GetBuffer can be longer than the data written, so only ms.Length bytes are decoded
			// before the XML is stored back.
			MemoryStream ms = new MemoryStream();
			doc.Save(ms);
			
			DisplayFather.TestFather.Master_AnalyzerControl_Config.storeAnalyzerConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.COMPLETION_PACKETVIEWER, System.Text.Encoding.ASCII.GetString(ms.GetBuffer(), 0, (int)ms.Length));
			
			// Pushes the merged configuration into the viewer; updateDisplay then sets the initial
			// button states.
			updateAnalyzerConfiguration();
		
			updateDisplay();
		}

		/// <summary>
		/// Runs after the field editor changes a value. It reads the field back from the wrapper as
		/// a binary string, converts it from base 2 (for example "101" gives 5), stores it in the
		/// line object, and then re-imports that line's bits.
		/// </summary>
		private void fieldvaluecontroller_field_changed(object sender, SerialProtocolSuite.Widgets.PacketViewerFieldValueController.FieldValueChangedArgs e)
		{
			current_line_editing = (int)e.FieldPosition.PacketIdx;
			string val_str = protocolwrapper.GetField( e.FieldPosition.PacketIdx, e.FieldPosition.FieldID, SerialProtocolSuite.ProtocolClasses.DisplayTypes.Binary);
			uint val = Convert.ToUInt32( val_str, 2);
			((Data.TLPCompletion)completions[(int)e.FieldPosition.PacketIdx]).setValueForField( e.FieldPosition.Name , val);
			applyLineChanges();
		}

		/// <summary>
		/// Stores the viewer's own layout changes as the shared configuration, except while
		/// updateAnalyzerConfiguration is applying one.
		/// </summary>
		private void packetViewerConfigChangedEventFired(object sender, EventArgs e)
		{
			if(!packetviewerConfigUpdating)
			{
				DisplayFather.TestFather.Master_AnalyzerControl_Config.storeAnalyzerConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.COMPLETION_PACKETVIEWER, ((SerialProtocolSuite.Widgets.PacketViewer)sender).Configuration);
			}
		}

		private void packetviewer_FieldDisplayed(object sender, Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets.PacketViewer.FieldDisplayEventArgs e)
		{
		}

		/// <summary>
		/// Gives the field editor the wrapper before forwarding the click, so it can read the
		/// clicked field's value.
		/// </summary>
		private void packetviewer_FieldClicked(object sender, SerialProtocolSuite.Widgets.PacketViewer.FieldPosition fp)
		{
			fieldvaluecontroller.Wrapper = protocolwrapper;
			fieldvaluecontroller.packetviewer_FieldClicked(sender, fp);
		}

		/// <summary>
		/// Reacts only to changes of the completion packet-viewer configuration type.
		/// </summary>
		private void MainAppMasterAnalyzerControlConfigChanged(object sender, AnalyzerControlConfig.AnalyzerControlTypes type)
		{			
			if(type == AnalyzerControlConfig.AnalyzerControlTypes.COMPLETION_PACKETVIEWER)
			{
				updateAnalyzerConfiguration();
			}		
		}
		
		/// <summary>
		/// Failures while applying the configuration are swallowed, and the guard flag is cleared
		/// afterwards in either case.
		/// </summary>
		public void updateAnalyzerConfiguration()
		{		
			packetviewerConfigUpdating = true;
			try
			{
				packetviewer.Configuration = DisplayFather.TestFather.Master_AnalyzerControl_Config.readAnalyzerControlConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.COMPLETION_PACKETVIEWER);
			}
			catch(System.Exception){}
			packetviewerConfigUpdating = false;
		}
		
		/// <summary>
		/// Protocol variables passed with every packet import or insert; the only entry is
		/// "RCBUnit" set to 1.
		/// </summary>
		private Hashtable getProtocolVars()
        {
            Hashtable htVars = new Hashtable(1);        
            htVars.Add("RCBUnit", (byte)0x01);
			return htVars;
        }	
        
        /// <summary>
        /// Changed is set, and the event raised, only when at least one handler is attached.
        /// </summary>
        private void fireChangedEvent()
		{
			
			if(h != null)
			{
				Changed = true;
				h(this, new EventArgs());
			}
		}		
#endregion

		
#region Line Operations
	#region Update content/display
		/// <summary>
		/// Re-exports one line's bits into the wrapper packet at the same index; -1 means nothing
		/// to refresh.
		/// </summary>
		private void updatePacketViewer(int line)
		{
			if(line == -1)
				return;
			byte[] bitsOfCompletionLine = ((Data.Completion)completions[line]).exportBitStreamToProtocolWrapper();
			protocolwrapper.ImportBitStream((uint)line, bitsOfCompletionLine, null, null, 0x00, "AgtCompletions", getProtocolVars());
			fireChangedEvent();
		}

		/// <summary>
		/// After this call current_line_editing is -1 again, so a repeated call only refreshes the
		/// buttons.
		/// </summary>
		private void applyLineChanges()
		{
			updatePacketViewer(current_line_editing);
			updateEnable();
			current_line_editing = -1;
		}

		public void updateDisplay(){
			updateEnable();
		}
	

		/// <summary>
		/// At or above the feature-table maximum both insert actions are disabled. Below it,
		/// inserting below is always allowed and inserting above needs the cursor on an existing
		/// line. Delete needs at least one selected line in both cases.
		/// </summary>
		private void updateEnable()
		{
			if(completions.Count >= ((CompletionSetupFeatureTableItem)FeatureTable.getFeature(FEATURES.COMPLETION_SETUP)).getMaxCompletions())
			{
				Insert_Below_Enable = false;
				Insert_Above_Enable = false;
				Delete_Enable = (packetviewer.SelectedPacketIndices != null && packetviewer.SelectedPacketIndices.Length > 0);
			
			}
			else
			{
				Insert_Below_Enable = true;
				Insert_Above_Enable = ((uint)packetviewer.CursorPacket < completions.Count);
				Delete_Enable = (packetviewer.SelectedPacketIndices != null && packetviewer.SelectedPacketIndices.Length > 0);
			}
			
		}

	#endregion
	
	#region Line Functions
	
		/// <summary>
		/// Ctrl+C copies the selected lines, Ctrl+V pastes clipboard text, and Delete removes the
		/// selection. The Delete test is separate from the Ctrl branches.
		/// </summary>
		private void packetviewerKeyDown(object sender, KeyEventArgs e)
		{
			if ( e.KeyCode == Keys.C && e.Control ){
            	CopyToClipboard();
            	e.Handled = true;
			}
            else 
            if( e.KeyCode == Keys.V && e.Control ){
            	IDataObject data =  Clipboard.GetDataObject();
            	PasteFromClipboard((string)data.GetData( typeof(string) ));
            	e.Handled = true;
            }       
            
            if( e.KeyCode == Keys.Delete ){
            	b_delete_line_Click(sender, new EventArgs());
            	e.Handled = true;
            }           		
		}
		
		/// <summary>
		/// Builds a &lt;PCIEExerciser&gt; document holding each selected line's XML, in selection
		/// order, and adds the same objects to the given list for a later move. It returns null
		/// when nothing is selected or export fails.
		/// </summary>
		private string getCopyContent(ref ArrayList l_draggedCompletions)
		{
			draggedCompletions.Clear();
			uint[] selectedIndices = packetviewer.SelectedPacketIndices;
			if ((selectedIndices == null) || (selectedIndices.Length == 0))
			{
				return(null);
			}
		
			try
			{
				StringBuilder copyContent = new StringBuilder( 1000 );
				copyContent.Append("<PCIEExerciser>\n");
				for ( int i = 0; i < (int)selectedIndices.Length; i++ )
				{
					copyContent.Append(((Data.TLPCompletion)completions[(int)selectedIndices[i]]).exportAsXML() + "\n");
					l_draggedCompletions.Add(completions[(int)selectedIndices[i]]);			//Add object to temporary list
				}
				copyContent.Append("</PCIEExerciser>");
				return(copyContent.ToString());
			}
			catch(System.Exception)
			{}
			
			return(null);
		}
		public void CopyToClipboard()
		{
			string copyContent = getCopyContent(ref draggedCompletions);
		
			if (copyContent != null)
			{
				Clipboard.SetDataObject((object)copyContent.ToString());
			}
		}		
		
		/// <summary>
		/// Inserts every TLPCompletionLine element found in the text, starting at inspos. The
		/// position advances after each insert, so two pasted lines at 3 land at 3 and 4 in their
		/// original order. The parser resolves no external resources and does no validation. Other
		/// elements are skipped, and on an error the lines already inserted stay.
		/// </summary>
		private void pasteCopyContent(string clipboard_content, int inspos)
		{
			XmlValidatingReader reader = null; 
			try
			{
				XmlTextReader textReader = new XmlTextReader(new StringReader(clipboard_content));
				textReader.XmlResolver = null;
				reader = new XmlValidatingReader(textReader);
				reader.ValidationType = ValidationType.None;
				reader.XmlResolver = null;
				
				while (reader.Read())
				{
					XmlNodeType nType = reader.NodeType;
					if (nType == XmlNodeType.Element)
					{
						switch(reader.Name)
						{                    
							case "TLPCompletionLine":
								Data.TLPCompletion tlpcompcontent = new Data.TLPCompletion();
								tlpcompcontent.importFromXML(reader);
								completions.Insert(inspos, tlpcompcontent);
								
								// Each pasted line is a new object with a new packet number, so it
								// is never the same reference as a dragged original.
								protocolwrapper.InsertPacket((uint)inspos++, packet_nr_id++, tlpcompcontent.exportBitStreamToProtocolWrapper(), null, 0x00, "AgtCompletions", getProtocolVars());
								fireChangedEvent();
								break;						
					
						}
					}
				}
			}
			catch(System.Exception){}
			
			updateDisplay();				
		}

		/// <summary>
		/// Pasted lines go before the first selected line, or at the end when nothing is selected.
		/// </summary>
		public void PasteFromClipboard(string content){
			int pasteline = 0;
			uint[] selectedIndices = packetviewer.SelectedPacketIndices;
			if (selectedIndices.Length > 0)
			{
			    pasteline = (int)selectedIndices[0];
			}
			else
			{
			    pasteline = completions.Count;
			}
			
			pasteCopyContent(content, pasteline);
		}
		
		/// <summary>
		/// Accepts text only if it contains a TLPCompletionLine start tag; null is rejected.
		/// </summary>
		private bool checkDataForPacketViewer( String data )
		{
			if (data != null && data.IndexOf("<TLPCompletionLine>") > -1)
				return( true );
			else
			    return( false );
		}  

		/// <summary>
		/// Bit 8 of KeyState is the Ctrl key. Inside one viewer a plain drag moves and Ctrl copies;
		/// between different viewers the meaning is swapped, so a plain drag copies.
		/// </summary>
		private void packetviewer_DragEnter(object sender, DragEventArgs e)
		{
			if (!checkDataForPacketViewer((string)e.Data.GetData( typeof(string) )))
			{
				e.Effect = DragDropEffects.None;
			}
			else
			{
				bool ctrl_key = (e.KeyState & 8) == 8;
				if (local_destination_packetviewer != local_source_packetviewer)
				    ctrl_key = !ctrl_key;
				
				if (ctrl_key)
				    e.Effect = DragDropEffects.Copy;
				else
				    e.Effect = DragDropEffects.Move;
			}

		    ((SerialProtocolSuite.Widgets.PacketViewer)sender).DragInProgress = true;
		    local_destination_packetviewer = (SerialProtocolSuite.Widgets.PacketViewer)sender;
		    ((SerialProtocolSuite.Widgets.PacketViewer)sender).Invalidate();
		}

		private void packetviewer_DragLeave(object sender, EventArgs e)
		{
		    ((SerialProtocolSuite.Widgets.PacketViewer)sender).DragInProgress = false;
		    local_destination_packetviewer = null;
		}

		/// <summary>
		/// Repeats the DragEnter effect choice on every move, so pressing or releasing Ctrl during
		/// a drag changes the effect.
		/// </summary>
		private void packetviewer_DragOver(object sender, DragEventArgs e)
		{
		    local_destination_packetviewer = (SerialProtocolSuite.Widgets.PacketViewer)sender;   

			if (checkDataForPacketViewer((string)e.Data.GetData( typeof(string)) ))
			{
				bool ctrl_key = (e.KeyState & 8) == 8;
				if (local_destination_packetviewer != local_source_packetviewer)
					ctrl_key = !ctrl_key;
				
				if (ctrl_key)
					e.Effect = DragDropEffects.Copy;
				else
					e.Effect = DragDropEffects.Move;
				
				local_destination_packetviewer.DragInProgress = true;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
			
			local_destination_packetviewer.Invalidate();
		}

		/// <summary>
		/// Drops at the viewer's separator index, or appends when the separator is UInt32.MaxValue.
		/// For a move within the same viewer, the originals are then removed by reference, leaving
		/// the newly inserted copies.
		/// </summary>
		private void packetviewer_DragDrop(object sender, DragEventArgs e)
		{
			((SerialProtocolSuite.Widgets.PacketViewer)sender).DragInProgress = false;
			if (e.Data != null)
			{
				uint sepIndex = ((SerialProtocolSuite.Widgets.PacketViewer)sender).SeparatorBeforeIdx;
				if (sepIndex != UInt32.MaxValue)
				{
					pasteCopyContent((string)e.Data.GetData( typeof(string) ), (int)sepIndex);
				}
				else
				{
				    pasteCopyContent((string)e.Data.GetData( typeof(string) ), completions.Count);
				}
				
				if (local_source_packetviewer == local_destination_packetviewer)
				if (e.Effect == DragDropEffects.Move)
				{                
					clearDraggedObjectsFromSource(draggedCompletions);
				}
			}

			
			local_destination_packetviewer = null;
			local_source_packetviewer = null;
		}

		/// <summary>
		/// Only a left-button press is recorded as a drag starting point.
		/// </summary>
		private void packetviewer_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != System.Windows.Forms.MouseButtons.Left) 
				return;
			
			Mouse_Down_X = e.X;
			Mouse_Down_Y = e.Y;
			
		}
		
		/// <summary>
		/// Releasing the button cancels any pending drag start and forgets the source viewer.
		/// </summary>
		private void packetviewer_MouseUp(object sender, MouseEventArgs e)
		{
			Mouse_Down_X = -1;
			local_source_packetviewer = null;
		}
		
		
		/// <summary>
		/// A drag starts only when the mouse has moved more than 5 pixels on both axes, at least
		/// one line is selected, and a packet is under the pointer. The press position is cleared
		/// afterwards, so one press starts at most one drag.
		/// </summary>
		private void packetviewer_MouseMove(object sender, MouseEventArgs e)
		{
			SerialProtocolSuite.Widgets.PacketViewer sp = (SerialProtocolSuite.Widgets.PacketViewer)sender;
			const int delta_threshold = 5;
			if (Mouse_Down_X != -1)
			if ((Math.Abs(Mouse_Down_X-e.X) > delta_threshold) &&
				(Math.Abs(Mouse_Down_Y-e.Y) > delta_threshold))
			{
				if (sp.SelectedPacketIndices.Length > 0)
				{
					if (sp.IsPacketUnderMouse())
					{
						string copyContent = null;
				
						copyContent = getCopyContent(ref draggedCompletions);
			
						if (copyContent != null)
						{
							local_source_dragdrop_effect = DragDropEffects.None;
							local_source_packetviewer = sp;
							
							// DoDragDrop blocks until the drop ends; QueryContinueDrag and
							// GiveFeedback run meanwhile.
							sp.DoDragDrop((object)copyContent, DragDropEffects.Copy | DragDropEffects.Move );
							
						}
					}
				}
				Mouse_Down_X = -1;
			}
		}
		
		/// <summary>
		/// Removes each line from the wrapper at its current index and then from completions,
		/// looking each one up again. This keeps working after earlier removals have shifted
		/// indices.
		/// </summary>
		private void clearDraggedObjectsFromSource(ArrayList l_draggedCompletions)
		{
			int idx = -1;
			foreach(Data.TLPCompletion c in l_draggedCompletions)
			{
				idx = completions.IndexOf(c);
				protocolwrapper.RemovePacket((uint)idx);
				completions.Remove(c);
			}
		}
		
		
        /// <summary>
        /// On the source side, a Move dropped on a different viewer removes the dragged lines here;
        /// a same-viewer move is handled in DragDrop instead. Cancel clears both viewer references.
        /// </summary>
        private void packetviewer_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
			switch (e.Action)
			{
				case DragAction.Drop:
					if ((local_source_dragdrop_effect == DragDropEffects.Move)
					&&(local_source_packetviewer != local_destination_packetviewer))
					{
						clearDraggedObjectsFromSource(draggedCompletions);
					}
					break;
					
				case DragAction.Cancel:
					local_source_packetviewer = null;
					local_destination_packetviewer = null;
					break;
			}
        }

        private void packetviewer_giveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            local_source_dragdrop_effect = e.Effect;
        }

	#endregion

	#region Read/Write Completion Behaviors


		/// <summary>
		/// The progress display is stopped only if this call started it.
		/// </summary>
		public void write_completionlines(){
			bool progress_started = false;
			progress_started = DisplayFather.TestFather.ProgressF.startProgress("Write Completion Behavior Memory To Hardware", 10, true);

			write_completionlines_nonthreading();
				
			if (progress_started)
			{
				DisplayFather.TestFather.ProgressF.stopProgress();
			}			

		}
		
		
		
		private void write_completionlines_nonthreading(){
			try
			{
				AgtPCIE.AgtPCIEExerciser exerciser = DisplayFather.TestFather.Exerciser;
				int portHandle = DisplayFather.TestFather.PortHandle;
				
		   		int i = 0;
				
				// A false result from the progress step means the user cancelled; the resulting
				// UserCancelException ends the write silently.
				if (DisplayFather.TestFather.ProgressF.nextStep("Deleting Old Completion Behavior Of " + QueueTitle) != true) 
					throw new UserCancelException();
				
		        while (exerciser.CompBehLineCountGet(portHandle, Queue) > 0)
		        {
		            if (i++ >= 1024)
		                break;
		            else
		                exerciser.CompBehLineDelete(portHandle, Queue, 0);

		        }		
					
				if (completions.Count > 0)
				{
					if (DisplayFather.TestFather.ProgressF.nextStep("Write " + completions.Count + " Completion Behavior(s)  Of " + QueueTitle) != true) 
						throw new UserCancelException();

					for (i = 0; i < completions.Count; i++)
					{
						((Data.TLPCompletion)completions[i]).insertLineToMemory(exerciser, portHandle, Queue, i);
					}
					
					exerciser.CompBehGenSet(	portHandle, 
												Queue, 
												AgtPCIE.EPCIECompBehGen.agtePCIECompBeh_LOOP_CNTR, 
												0
											);

					exerciser.CompBehGenSet(	portHandle, 
												Queue, 
												AgtPCIE.EPCIECompBehGen.agtePCIECompBeh_LOOP_END, 
												completions.Count-1
											);
				}
				
			}
			catch(UserCancelException){}
			catch(System.Exception e)
			{
				// Two specific COM error codes get their own messages; every other failure gets
				// the generic message.
				bool additionalErrorInfo = false;
				if (e is System.Runtime.InteropServices.COMException)
				{
					System.Runtime.InteropServices.COMException comException = (System.Runtime.InteropServices.COMException)e;
					if (comException.ErrorCode == -2147220975)
					{
						System.Windows.Forms.MessageBox.Show(	this.ParentForm, 
										"Unable to write Completion Behavior(s) to Hardware\n"+
										"Completion Behavior(s) cannot be written while Exerciser is running!", 
										"Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						additionalErrorInfo = true;
					}
					else if (comException.ErrorCode == -2147220982)
					{
						System.Windows.Forms.MessageBox.Show(	this.ParentForm, 
										"Unable to write Completion Behavior(s) to Hardware\n"+
										"Clock is invalid!", 
										"Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						additionalErrorInfo = true;
					}
				}
				
				if (!additionalErrorInfo)
				{
					System.Windows.Forms.MessageBox.Show(	this.ParentForm, 
									"Unable to write Completion Behavior(s) to Hardware!", 
									"Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
		}
		
		/// <summary>
		/// Errors inside the read are reported by read_completionlines_nonthreading itself. This
		/// outer handler covers failures around it, such as starting the progress display.
		/// </summary>
		public void read_completionlines(){
			try
			{
				bool progress_started = DisplayFather.TestFather.ProgressF.startProgress("Read Completion Behavior From Hardware", 10, true);

				read_completionlines_nonthreading();
				
				if (progress_started)
				{
					DisplayFather.TestFather.ProgressF.stopProgress();
				}
			}
			catch (System.Exception)
			{
				MessageBox.Show("Unable to read Completion Behavior from Hardware", "Error") ;
			}
		}


		/// <summary>
		/// Clears the list, with a change event, and then appends each hardware line together with
		/// its wrapper packet. A nonzero result from readLineFromMemory stops the read with an
		/// error message, and lines read before it stay in the list.
		/// </summary>
		private void read_completionlines_nonthreading(){
			try{
				//reset Content
				resetContent();
				
				AgtPCIE.AgtPCIEExerciser exerciser = DisplayFather.TestFather.Exerciser;
				int portHandle = DisplayFather.TestFather.PortHandle;
				
				int lineCount = exerciser.CompBehLineCountGet(portHandle, Queue);
				
				if (lineCount > 0)
				{
					if (DisplayFather.TestFather.ProgressF.nextStep("Read " + lineCount + " Completion Behavior Line(s) Of " + QueueTitle) != true) 
						throw new UserCancelException();
				
					for (int i = 0; i < lineCount; i++)
					{
						Data.TLPCompletion line = new Data.TLPCompletion();					
						if (line.readLineFromMemory(exerciser, portHandle, Queue, i) != 0)
							throw(new System.Exception());
						completions.Add(line);
						protocolwrapper.InsertPacket((uint)completions.Count-1, packet_nr_id++, line.exportBitStreamToProtocolWrapper(), null, 0x00, "AgtCompletions", getProtocolVars());
					}
				}
			}
			catch(UserCancelException){}
			catch(System.Exception)
			{
				MessageBox.Show("Unable to read Completion Behavior from Hardware", "Error") ;
			}
			
			// Runs on success, cancel and error alike, so button states always match whatever was
			// loaded.
			applyLineChanges();
		}			
		

	#endregion

	#region Operations of the Buttons (Above, Below, Delete)
		private Data.Completion getDefaultCompletion(){
			return( new Data.TLPCompletion() );
		}
		
		/// <summary>
		/// Both insert buttons insert relative to the viewer's cursor line.
		/// </summary>
		internal void b_insert_below_line_Click(object sender, EventArgs e){
			insert_line_do(false, (int)packetviewer.CursorPacket);
		}

		internal void b_insert_above_line_Click(object sender, EventArgs e){
			insert_line_do(true, (int)packetviewer.CursorPacket);
		}
		
		/// <summary>
		/// Inserts after the cursor, or at the cursor when above_cursor is true; any position at or
		/// past the end appends. For example, with 3 lines and the cursor on 2, inserting below
		/// appends at 3. The new line is selected, opened and announced to the viewer as selected.
		/// </summary>
		private void insert_line_do(bool above_cursor, int _sel_idx)
		{
			Data.Completion tlpComp = getDefaultCompletion();
			
			if (tlpComp == null)
				return;
			
			int ins_pos = 0;
			if (!above_cursor)
			    ins_pos = _sel_idx + 1;
			else
			    ins_pos = _sel_idx;
			
			if (ins_pos >= completions.Count)
			{
				completions.Add(tlpComp);
				uint selectedIdx = (uint)(completions.Count - 1);
				protocolwrapper.InsertPacket(selectedIdx, packet_nr_id++, tlpComp.exportBitStreamToProtocolWrapper(), null, 0x00, "AgtCompletions", getProtocolVars());
				packetviewer.SelectedPacketIndices = new uint[]{selectedIdx};
				packetviewer.CursorPacket = selectedIdx;
				packetviewer.OpenPackets( new uint[]{selectedIdx});
				
			    Int64 packet_nr = protocolwrapper.GetPacketNr(selectedIdx);
			    
				packetviewer.SendEvent(this,
					new SerialProtocolSuite.Widgets.AnalyzerControlEventArgs(Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets.AnalyzerControlEventArgs.AnalyzerControlEventType.packetSelected, new Int64[]{packet_nr}));
				
			}
			else
			{
				completions.Insert(ins_pos, (Data.TLPCompletion)tlpComp);
				uint selectedIdx = (uint)ins_pos;
				protocolwrapper.InsertPacket(selectedIdx, packet_nr_id++, tlpComp.exportBitStreamToProtocolWrapper(), null, 0x00, "AgtCompletions", getProtocolVars());
				packetviewer.SelectedPacketIndices = new uint[]{selectedIdx};
				packetviewer.CursorPacket = selectedIdx;
				packetviewer.OpenPackets( new uint[]{selectedIdx});
				
			    Int64 packet_nr = protocolwrapper.GetPacketNr(selectedIdx);
			    
				packetviewer.SendEvent(this,
					new SerialProtocolSuite.Widgets.AnalyzerControlEventArgs(Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets.AnalyzerControlEventArgs.AnalyzerControlEventType.packetSelected, new Int64[]{packet_nr}));
			}
			
			fireChangedEvent();
			updateDisplay();
		}
		
		
		/// <summary>
		/// Clears the field editor and then captures the selected line objects before removing
		/// their packets. Those objects are then removed from completions by reference, so index
		/// shifts cannot remove the wrong lines. An empty selection does nothing.
		/// </summary>
		internal void b_delete_line_Click(object sender, EventArgs e)
		{
			fieldvaluecontroller.ClearValues();
			uint[] selectedIndices = packetviewer.SelectedPacketIndices;
			if (selectedIndices.Length == 0)
				return;
				
			object[] stored_selected_objects = new object[selectedIndices.Length];

			for( int i = 0; i < selectedIndices.Length; i++ )
			{
				stored_selected_objects[ i ]= (Data.Completion)completions[(int)selectedIndices[i]];
			}					              						
				
			protocolwrapper.RemovePacket( selectedIndices );
				               
			for( int i = 0; i < stored_selected_objects.Length; i++ )
				completions.Remove( stored_selected_objects[ i ] );
			
			fireChangedEvent();
			updateDisplay();
		}
	#endregion

	#endregion
  
	#region Load/Save
		/// <summary>
		/// Empties both stores from the front; the change event is optional so loading can clear
		/// without reporting a change.
		/// </summary>
		private void resetContent(bool firechangedevent){
			while (completions.Count > 0){
				completions.RemoveAt(0);
				protocolwrapper.RemovePacket(0);
			}
			if (firechangedevent)
				fireChangedEvent();
		}
		
		private void resetContent(){
			resetContent(true);
		}

		/// <summary>
		/// Returns each line's XML followed by a newline, without an enclosing element; an empty
		/// queue gives an empty string.
		/// </summary>
		public string getContentAsXML()
		{
			StringBuilder description = new StringBuilder( 100000 );
			
			for ( int i = 0; i < completions.Count ; i ++ )
			{
				description.Append(((Data.Completion)completions[i]).exportAsXML() + "\n");
			}		
			
			return( description.ToString() );
		}
		
		/// <summary>
		/// Replaces the list with the TLPCompletionLine elements read until the CompletionQueue end
		/// tag. More than MaxLines (512) lines throws FormatException, leaving the lines already
		/// added. No change event is raised.
		/// </summary>
		public void setContentFromXML(XmlValidatingReader reader)
		{
    		resetContent(false);
    		while (reader.Read())
			{
				XmlNodeType nType = reader.NodeType;
				switch(nType)
				{
					case XmlNodeType.Element:
						if (reader.Name == "TLPCompletionLine")
						{
							if (completions.Count < MaxLines)
							{	

								Data.TLPCompletion tlpcompcontent = new Data.TLPCompletion();
								tlpcompcontent.importFromXML(reader);
								completions.Add(tlpcompcontent);
								
								protocolwrapper.InsertPacket((uint)completions.Count-1, packet_nr_id++, tlpcompcontent.exportBitStreamToProtocolWrapper(), null, 0x00, "AgtCompletions", getProtocolVars());
								
							}
							else
								throw new FormatException("Too many TLPCompletionLines for " + QueueTitle + " are defined in file.");
						}
						break;
					
					case XmlNodeType.EndElement:
						if((string)reader.Name == "CompletionQueue")
							return;
						break;
				}
			}
			updateDisplay();

	

		}
		
		/// <summary>
		/// Content changes and packet selection refresh the button states; selection changes alone
		/// are ignored.
		/// </summary>
		private void packetviewer_AnalyzerControlEvent(object sender, SerialProtocolSuite.Widgets.AnalyzerControlEventArgs e)
		{
			switch (e.Type)
			{
				case Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets.AnalyzerControlEventArgs.AnalyzerControlEventType.selectionChanged:
				{
					break;
				}
				case Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets.AnalyzerControlEventArgs.AnalyzerControlEventType.contentChanged:
				case Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets.AnalyzerControlEventArgs.AnalyzerControlEventType.packetSelected:
				{
					updateEnable();
					break;
				}
			}
			
		}
#endregion

#region Data
		private System.ComponentModel.IContainer components;
		private Panel p_action_background;
		private Button b_insert_below_line;
		private Button b_insert_above_line;
		private Button b_delete_line;
		private Panel p_completion_background;
		private Panel p_actions_background;
		private Label label5;
		private Panel p_completions;
		private ToolTip toolTip1;
#endregion

#region Events
		/// <summary>
		/// Add and remove are synchronized; handlers are kept in h and invoked by fireChangedEvent.
		/// </summary>
		public event System.EventHandler CompletionQueueChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				h += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				h -= value;
			}
		}
		private EventHandler h;


		/// <summary>
		/// Thrown when the user cancels a progress step; the hardware read and write catch it
		/// without showing a message.
		/// </summary>
		[Serializable]
		private class UserCancelException : System.Exception
		{
			public UserCancelException():base(){}		
		}
#endregion
	}
}
