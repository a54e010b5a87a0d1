/*
 * Shows and edits the exerciser's data memory as a page of the test window. A hex editor holds a
 * local image with one byte per ushort entry, and a second tab shows the data-compare enable flag
 * and the last compare error. Edits made in the editor or through getFriendInformation are queued
 * as dword indices in changedDWs, and a one-second timer writes those dwords to hardware. Import,
 * init and XML load instead write the whole image in 1024-byte chunks, and reload reads it back in
 * chunks of 0x100000 entries. The compare flag lives in MemoryData, with a second copy holding the
 * last applied value so Cancel can restore it. Access to the image and the queue is serialized by
 * locking on hexEditor.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using System.Runtime.InteropServices;
using Agilent.BRARENIA.SPT.Widgets;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.MemorySetupDialogs;
using AgtPCIE;
using Crownwood.DotNetMagic.Common;
using Crownwood.DotNetMagic.Controls;
using Crownwood.DotNetMagic.Docking;
using Crownwood.DotNetMagic.Menus;
using Crownwood.DotNetMagic.Controls.Command;
using Crownwood.DotNetMagic.Forms;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
    public partial class MemoryDisplay : System.Windows.Forms.UserControl, TestPage
	{
		/// <summary>
		/// Each caption is used both as the menu item text and as the tooltip of the matching
		/// toolbar button, so the two stay in step.
		/// </summary>
		private const string import_str			= "Import Data Memory from File"; 
		private const string export_str			= "Export Data Memory to File"; 
		private const string reload_str			= "Reload Data Memory"; 
		private const string find_str			= "&Find in Data Memory";
		private const string goto_str			= "&Goto Data Memory Address";
		private const string init_str			= "Initialize Data Memory"; 

		/// <summary>
		/// Number of entries requested from DataMemRead per call in read_memory_hw; with the
		/// default size of 0x200000 entries a reload takes two calls, at offsets 0 and 0x100000.
		/// </summary>
		private const int API_CHUNK_MEM_SIZE	= 0x100000;
		/// <summary>
		/// Entry count of the local memory image when the registry key or its memsize value is
		/// absent; each entry holds one byte of data memory.
		/// </summary>
		private const int DEFAULT_MEM_SIZE =	0x200000;
		
		/// <summary>
		/// Returned by PageName.
		/// </summary>
		public static string PAGE_NAME = "Data Memory";

		private System.Windows.Forms.Panel p_apply;
		private System.Windows.Forms.Panel p_back;
		private System.Windows.Forms.Panel p_memview;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button b_help;
		private System.Windows.Forms.Button b_apply;
		private System.Windows.Forms.Button b_discard;
		private System.Windows.Forms.ToolTip toolTip1;
		private Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets.HexEditor hexEditor;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Label l_DataDisplayFormat;
		private System.Windows.Forms.ComboBox cb_DataDisplayFormat;
		private System.Windows.Forms.ComboBox cb_BytesPerLine;
		private System.Windows.Forms.Label l_BytesPerLine;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private Crownwood.DotNetMagic.Controls.TabControl tabControl1;
		private Crownwood.DotNetMagic.Controls.TabPage tab_edit_memory;
		private Crownwood.DotNetMagic.Controls.TabPage tab_mem_compare;
		private System.Windows.Forms.GroupBox gb_memcmp_setup;
		private System.Windows.Forms.GroupBox gb_memcmp_info;
		private System.Windows.Forms.CheckBox cb_memcmp_enable;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Button b_refresh;
		private System.Windows.Forms.Button b_reset;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label l_error_status;
		private Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel nvp_datacmp_expected;
		private Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel nvp_datacmp_real;
		private Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel nvp_datacmp_intaddr;
		/// <summary>
		/// Points at readStatusAndUpdateDisplay; Exerciser_ExerciserStatusChanged passes it to
		/// BeginInvoke, so the hardware read and the display update run on the thread that owns
		/// this control.
		/// </summary>
		private UpdateDisplayDelegate readStatusAndUpdateDisplayDelegateMethod;

		/// <summary>
		/// Holds the memory-compare enable flag, which is the one setting written to hardware and
		/// saved to XML. It also holds the compare status values last read back from hardware,
		/// which are only displayed and never written.
		/// </summary>
		class MemoryData
		{
			public bool  datacmp_enabled = false;
			public int   datacmp_intaddr = 0;
			public int   datacmp_data_expected = 0;
			public int   datacmp_data_real = 0;
			public int   datacmp_error_occurred = 0;

			/// <summary>
			/// Copies only the enable flag, so Apply and Cancel snapshot the setting while the
			/// status values in the target stay as they were.
			/// </summary>
			public void  copyTo(ref MemoryData cpto)
			{
				cpto.datacmp_enabled       = this.datacmp_enabled;
			}

			/// <summary>
			/// Writes the enable flag as 1 or 0 and does nothing when there is no exerciser. A COM
			/// error for a running exerciser or a missing reference clock gets its own message, and
			/// any other failure gets the generic one; no exception leaves the method.
			/// </summary>
			public void WriteToHardware(AgtPCIEExerciser exerciser, int porthandle)
			{
				if(exerciser == null)
					return;
				try
				{
					exerciser.ExerciserSet(porthandle,EPCIEExerciser.EXERCISER_DATA_COMPARE_ENABLE, datacmp_enabled==true?1:0);
				}
				catch(Exception e)
				{
					bool err_is_handled = false;
					if(e is System.Runtime.InteropServices.COMException)
					{
						System.Runtime.InteropServices.COMException com_exception = (System.Runtime.InteropServices.COMException)e;
						if (com_exception.ErrorCode == (int)EPCIEExerciserErrors.EXERCISER_ERROR_RUNNING)
						{
							MessageBox.Show(Form.ActiveForm, "Unable to write Memory Settings to Hardware\nMemory Settings cannot be written while Exerciser is running!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							err_is_handled = true;
						}
						else if (com_exception.ErrorCode == (int)EPCIEExerciserErrors.EXERCISER_NO_REF_CLOCK)
						{
							MessageBox.Show(Form.ActiveForm, "Unable to write Memory Settings to Hardware\nClock is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							err_is_handled = true;
						}
					}
					if(!err_is_handled)
						MessageBox.Show(Form.ActiveForm, "Unable to write Memory Settings to Hardware!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			/// <summary>
			/// Reads address, expected data, real data and the error flag in that order. If one
			/// read throws, the fields read before it keep their new values, the later ones keep
			/// their old values, and a single message box is shown.
			/// </summary>
			public void ReadDataCmpStatusFromHardware(AgtPCIEExerciser exerciser, int porthandle)
			{
				if(exerciser == null)
					return;
				try
				{
					datacmp_intaddr        = exerciser.ExerciserStatusRead(porthandle, EPCIEExerciserStatus.EXERCISER_DATA_COMPARE_ADDR);
					datacmp_data_expected  = exerciser.ExerciserStatusRead(porthandle, EPCIEExerciserStatus.EXERCISER_DATA_COMPARE_EXP_DATA);
					datacmp_data_real      = exerciser.ExerciserStatusRead(porthandle, EPCIEExerciserStatus.EXERCISER_DATA_COMPARE_REAL_DATA);
					datacmp_error_occurred = exerciser.ExerciserStatusRead(porthandle, EPCIEExerciserStatus.EXERCISER_DATA_COMPARE_ERROR_OCCURED);
				}
				catch(Exception)
				{
					MessageBox.Show("Unable to read Data Memory Compare Status from Hardware!");
				}
			}
			
			/// <summary>
			/// Any nonzero value from the hardware counts as enabled; the compare status is then
			/// read as well, so one call refreshes every field.
			/// </summary>
			public void ReadFromHardware(AgtPCIEExerciser exerciser, AgtPCIEControl control, int porthandle)
			{
				if(exerciser == null)
					return;
				try
				{
					int value=0;
					value = exerciser.ExerciserGet(porthandle,EPCIEExerciser.EXERCISER_DATA_COMPARE_ENABLE);
					datacmp_enabled       = value == 0 ? false : true;
					ReadDataCmpStatusFromHardware(exerciser, porthandle);
				}
				catch(Exception)
				{
					MessageBox.Show("Unable to read Data Memory Settings from Hardware!");
				}
			}

			/// <summary>
			/// Emits the flag as a single datacmp_enabled element holding 1 or 0; getContentAsXML
			/// wraps it in a MemoryCompare element.
			/// </summary>
			public string WriteToXML()
			{
				System.Text.StringBuilder xml = new System.Text.StringBuilder(10000);
				xml.Append("<datacmp_enabled>" + (datacmp_enabled == true ? "1":"0") + "</datacmp_enabled>\n");
				return xml.ToString();
			}

			/// <summary>
			/// Consumes nodes until the MemoryCompare end tag, so the caller's reader continues
			/// after the block. The flag is taken only when MEMORY_SETUP is among the items to
			/// load; text 1 enables, and any other integer, for example 0 or 2, disables.
			/// </summary>
			public void ReadFromXML(System.Xml.XmlValidatingReader reader, SaveControl.SAVEITEMS[] itemstoload)
			{
				while(reader.Read()) 
				{
					switch (reader.NodeType)
					{
						case XmlNodeType.Element : // The node is an element.
							if (SaveControl.checkForItemInList(itemstoload,SaveControl.SAVEITEMS.MEMORY_SETUP))
							switch(reader.Name)
							{
								case "datacmp_enabled":
									datacmp_enabled = int.Parse(reader.ReadElementString()) == 1;
									break;
							}
							break;
						case XmlNodeType.EndElement:
							if(reader.Name == "MemoryCompare")
								return;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Live settings edited on the page; memory_data_copy holds the values last applied, which
		/// b_discard_Click copies back.
		/// </summary>
		MemoryData memory_data = new MemoryData();
		MemoryData memory_data_copy = new MemoryData();

		private delegate void UpdateDisplayDelegate();
		
		/// <summary>
		/// Dialogs are created on first use and then kept, so each reopens with the addresses and
		/// values entered last time; the find form is the exception once disposed, because
		/// MemoryFindForm_Disposed clears its field.
		/// </summary>
		MemoryInitForm memoryInitForm = null;
		MemoryGotoForm memoryGotoForm = null;
		MemoryFindForm memoryFindForm = null;
		MemoryExportForm memoryExportForm = null;
		MemoryImportForm memoryImportForm = null;

		// Member variables
		ExerciserTest _testfather				= null;

		// menus

		MenuCommand mi_file_sep_import			= new MenuCommand("-");
		MenuCommand mi_edit_sep_import			= new MenuCommand("-");
		MenuCommand mi_action_sep				= new MenuCommand("-");
		MenuCommand mi_file_mem_import			= new MenuCommand(import_str); 
		MenuCommand mi_file_mem_export			= new MenuCommand(export_str); 
		MenuCommand mi_action_reload			= new MenuCommand(reload_str); 
		MenuCommand mi_edit_find				= new MenuCommand(find_str);
		MenuCommand mi_edit_goto				= new MenuCommand(goto_str);
		MenuCommand mi_action_init				= new MenuCommand(init_str); 

		// toolbar
		ButtonCommand tbb_file_mem_import		= new ButtonCommand();
		ButtonCommand tbb_file_mem_export		= new ButtonCommand();
		ButtonCommand tbb_action_reload			= new ButtonCommand();
		ButtonCommand tbb_edit_find				= new ButtonCommand();
		ButtonCommand tbb_edit_goto				= new ButtonCommand();
		ButtonCommand tbb_action_init			= new ButtonCommand();

		/// <summary>
		/// _changed tracks unapplied edits of the compare flag; updating is set while updateDisplay
		/// writes to controls, so their change handlers ignore those writes.
		/// </summary>
		private bool _changed = false;
		private bool updating = false;

		#region public properites

		public ExerciserTest TestFather
		{
			get { return _testfather; }
		}
		
		#endregion 

		/// <summary>
		/// Setting this also enables the Apply button exactly when there are unapplied changes.
		/// </summary>
		private bool ChangedStatus
		{
			get {return _changed;}
			set { 
				_changed = value;
				if(_changed)
					this.b_apply.Enabled = true;
				else
					this.b_apply.Enabled = false;
			} 
		}

		#region public functions & properties

		public MemoryDisplay( ExerciserTest test )
		{
			// Assigned before InitializeComponent constructs hexEditor.
			HexEditor.DEFAULT_FONT = new Font(FontFamily.GenericMonospace, 10);
			readStatusAndUpdateDisplayDelegateMethod = null;
			readStatusAndUpdateDisplayDelegateMethod += new UpdateDisplayDelegate(this.readStatusAndUpdateDisplay);

			InitializeComponent();

			helpProvider1.HelpNamespace = HelperFunctions.HelpNamespaceGet();
			helpProvider1.SetHelpKeyword(this, "PCIEExerciserGUI.chm::/topics/Data_Memory.htm");
			helpProvider1.SetHelpNavigator(this,HelpNavigator.Topic);

			_testfather = test;
			
			_testfather.modeStatusChanged += new ExerciserTest.modeStatusChangedHandler(testFatherModeChangedHandler);

			// A Windows Forms timer raises Tick on the UI thread, here once a second, to push the
			// dwords queued in changedDWs to hardware.
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
			t.Interval = 1000; // 1 sec
			t.Tick += new EventHandler(updatehwtimer_Tick);
			
			hexEditor.DataChangedEvent += new HexEditor.DataChangedHandler(hexEditorDataChanged);

			// initown allocates hexEditor.Data, so starting the timer only afterwards means the
			// first tick finds the memory image in place.
			initown();
			t.Start();

			ChangedStatus = false;
			// Every show or hide refreshes the menu items and toolbar buttons through
			// updateDisplay.
			this.VisibleChanged += new EventHandler(MemoryDisplay_VisibleChanged);

			tabControl1.SelectedIndex = 0;
		}

		/// <summary>
		/// Enables the page's menu items and toolbar buttons only while it is visible, then copies
		/// memory_data into the compare tab. When no error flag is set, the address and data fields
		/// show 0 rather than older values. The updating flag keeps cb_memcmp_enable_CheckedChanged
		/// from treating the Checked assignment as a user edit.
		/// </summary>
		private void updateDisplay()
		{
			updating = true;
			mi_file_mem_export.Enabled = this.Visible;
			mi_file_mem_import.Enabled = this.Visible;
			mi_edit_find.Enabled       = this.Visible;
			mi_edit_goto.Enabled       = this.Visible;
			mi_action_init.Enabled     = this.Visible;
			mi_action_reload.Enabled   = this.Visible;
			this.tbb_file_mem_export.Enabled = this.Visible;
			this.tbb_file_mem_import.Enabled = this.Visible;
			this.tbb_edit_find.Enabled       = this.Visible;
			this.tbb_edit_goto.Enabled       = this.Visible;
			this.tbb_action_init.Enabled     = this.Visible;
			this.tbb_action_reload.Enabled   = this.Visible;
			
			cb_memcmp_enable.Checked = memory_data.datacmp_enabled;

			if(memory_data.datacmp_error_occurred != 0)
			{
				l_error_status.Text = "Error occurred";
				// Status values are stored as int and shown as unsigned, so a register value of -1
				// appears as 0xFFFFFFFF.
				nvp_datacmp_intaddr.UInt32Value = (uint)memory_data.datacmp_intaddr;
				nvp_datacmp_expected.UInt32Value = (uint)memory_data.datacmp_data_expected;
				nvp_datacmp_real.UInt32Value = (uint)memory_data.datacmp_data_real;
			}
			else
			{
				l_error_status.Text = "No Errors";
				nvp_datacmp_intaddr.UInt32Value = 0;
				nvp_datacmp_expected.UInt32Value = 0;
				nvp_datacmp_real.UInt32Value = 0;
			}
			updating = false;
		}
		#endregion

		#region overrides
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

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MemoryDisplay));
            this.p_apply = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.b_help = new System.Windows.Forms.Button();
            this.b_apply = new System.Windows.Forms.Button();
            this.b_discard = new System.Windows.Forms.Button();
            this.p_back = new System.Windows.Forms.Panel();
            this.tabControl1 = new Crownwood.DotNetMagic.Controls.TabControl();
            this.tab_edit_memory = new Crownwood.DotNetMagic.Controls.TabPage();
            this.p_memview = new System.Windows.Forms.Panel();
            this.hexEditor = new Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets.HexEditor();
            this.panel5 = new System.Windows.Forms.Panel();
            this.cb_BytesPerLine = new System.Windows.Forms.ComboBox();
            this.l_BytesPerLine = new System.Windows.Forms.Label();
            this.cb_DataDisplayFormat = new System.Windows.Forms.ComboBox();
            this.l_DataDisplayFormat = new System.Windows.Forms.Label();
            this.tab_mem_compare = new Crownwood.DotNetMagic.Controls.TabPage();
            this.gb_memcmp_info = new System.Windows.Forms.GroupBox();
            this.nvp_datacmp_real = new Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel();
            this.nvp_datacmp_expected = new Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel();
            this.nvp_datacmp_intaddr = new Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel();
            this.label25 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.l_error_status = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.b_refresh = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.b_reset = new System.Windows.Forms.Button();
            this.gb_memcmp_setup = new System.Windows.Forms.GroupBox();
            this.cb_memcmp_enable = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.p_apply.SuspendLayout();
            this.panel1.SuspendLayout();
            this.p_back.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tab_edit_memory.SuspendLayout();
            this.p_memview.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tab_mem_compare.SuspendLayout();
            this.gb_memcmp_info.SuspendLayout();
            this.panel6.SuspendLayout();
            this.gb_memcmp_setup.SuspendLayout();
            this.SuspendLayout();
            // 
            // p_apply
            // 
            this.p_apply.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_apply.Controls.Add(this.panel1);
            this.p_apply.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_apply.Location = new System.Drawing.Point(0, 448);
            this.p_apply.Name = "p_apply";
            this.p_apply.Size = new System.Drawing.Size(664, 32);
            this.p_apply.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.b_help);
            this.panel1.Controls.Add(this.b_apply);
            this.panel1.Controls.Add(this.b_discard);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(390, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(272, 30);
            this.panel1.TabIndex = 4;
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
            // p_back
            // 
            this.p_back.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_back.Controls.Add(this.tabControl1);
            this.p_back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_back.Location = new System.Drawing.Point(0, 0);
            this.p_back.Name = "p_back";
            this.p_back.Size = new System.Drawing.Size(664, 448);
            this.p_back.TabIndex = 6;
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.OfficeDockSides = false;
            this.tabControl1.PositionTop = true;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(662, 446);
            this.tabControl1.Style = Crownwood.DotNetMagic.Common.VisualStyle.IDE;
            this.tabControl1.TabIndex = 10;
            this.tabControl1.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
            this.tab_edit_memory,
            this.tab_mem_compare});
            this.tabControl1.TextTips = true;
            // 
            // tab_edit_memory
            // 
            this.tab_edit_memory.Controls.Add(this.p_memview);
            this.tab_edit_memory.InactiveBackColor = System.Drawing.Color.Empty;
            this.tab_edit_memory.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tab_edit_memory.InactiveTextColor = System.Drawing.Color.Empty;
            this.tab_edit_memory.Location = new System.Drawing.Point(0, 25);
            this.tab_edit_memory.Name = "tab_edit_memory";
            this.tab_edit_memory.SelectBackColor = System.Drawing.Color.Empty;
            this.tab_edit_memory.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tab_edit_memory.SelectTextColor = System.Drawing.Color.Empty;
            this.tab_edit_memory.Size = new System.Drawing.Size(662, 421);
            this.tab_edit_memory.TabIndex = 3;
            this.tab_edit_memory.Title = "Edit Memory";
            this.tab_edit_memory.ToolTip = "";
            // 
            // p_memview
            // 
            this.p_memview.AutoScroll = true;
            this.p_memview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.p_memview.Controls.Add(this.hexEditor);
            this.p_memview.Controls.Add(this.panel5);
            this.p_memview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_memview.Location = new System.Drawing.Point(0, 0);
            this.p_memview.Name = "p_memview";
            this.p_memview.Size = new System.Drawing.Size(662, 421);
            this.p_memview.TabIndex = 9;
            // 
            // hexEditor
            // 
            this.hexEditor.Data = null;
            this.hexEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hexEditor.DockPadding.All = 2;
            this.hexEditor.LineLength = 8;
            this.hexEditor.Location = new System.Drawing.Point(0, 0);
            this.hexEditor.Name = "hexEditor";
            this.hexEditor.Size = new System.Drawing.Size(658, 385);
            this.hexEditor.SplitterVisible = true;
            this.hexEditor.TabIndex = 0;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.cb_BytesPerLine);
            this.panel5.Controls.Add(this.l_BytesPerLine);
            this.panel5.Controls.Add(this.cb_DataDisplayFormat);
            this.panel5.Controls.Add(this.l_DataDisplayFormat);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 385);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(658, 32);
            this.panel5.TabIndex = 1;
            // 
            // cb_BytesPerLine
            // 
            this.cb_BytesPerLine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_BytesPerLine.Items.AddRange(new object[] {
            "4",
            "8",
            "16",
            "32"});
            this.cb_BytesPerLine.Location = new System.Drawing.Point(480, 7);
            this.cb_BytesPerLine.Name = "cb_BytesPerLine";
            this.cb_BytesPerLine.TabIndex = 3;
            this.cb_BytesPerLine.SelectedIndexChanged += new System.EventHandler(this.cb_BytesPerLine_SelectedIndexChanged);
            // 
            // l_BytesPerLine
            // 
            this.l_BytesPerLine.Location = new System.Drawing.Point(368, 7);
            this.l_BytesPerLine.Name = "l_BytesPerLine";
            this.l_BytesPerLine.Size = new System.Drawing.Size(112, 21);
            this.l_BytesPerLine.TabIndex = 2;
            this.l_BytesPerLine.Text = "Bytes per Line:";
            this.l_BytesPerLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cb_DataDisplayFormat
            // 
            this.cb_DataDisplayFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_DataDisplayFormat.Location = new System.Drawing.Point(120, 7);
            this.cb_DataDisplayFormat.Name = "cb_DataDisplayFormat";
            this.cb_DataDisplayFormat.Size = new System.Drawing.Size(240, 21);
            this.cb_DataDisplayFormat.TabIndex = 1;
            this.cb_DataDisplayFormat.SelectedIndexChanged += new System.EventHandler(this.cb_DataDisplayFormat_SelectedIndexChanged);
            // 
            // l_DataDisplayFormat
            // 
            this.l_DataDisplayFormat.Location = new System.Drawing.Point(8, 7);
            this.l_DataDisplayFormat.Name = "l_DataDisplayFormat";
            this.l_DataDisplayFormat.Size = new System.Drawing.Size(112, 21);
            this.l_DataDisplayFormat.TabIndex = 0;
            this.l_DataDisplayFormat.Text = "Data Display Format:";
            this.l_DataDisplayFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tab_mem_compare
            // 
            this.tab_mem_compare.Controls.Add(this.gb_memcmp_info);
            this.tab_mem_compare.Controls.Add(this.panel6);
            this.tab_mem_compare.Controls.Add(this.gb_memcmp_setup);
            this.tab_mem_compare.InactiveBackColor = System.Drawing.Color.Empty;
            this.tab_mem_compare.InactiveTextBackColor = System.Drawing.Color.Empty;
            this.tab_mem_compare.InactiveTextColor = System.Drawing.Color.Empty;
            this.tab_mem_compare.Location = new System.Drawing.Point(0, 25);
            this.tab_mem_compare.Name = "tab_mem_compare";
            this.tab_mem_compare.SelectBackColor = System.Drawing.Color.Empty;
            this.tab_mem_compare.Selected = false;
            this.tab_mem_compare.SelectTextBackColor = System.Drawing.Color.Empty;
            this.tab_mem_compare.SelectTextColor = System.Drawing.Color.Empty;
            this.tab_mem_compare.Size = new System.Drawing.Size(662, 421);
            this.tab_mem_compare.TabIndex = 4;
            this.tab_mem_compare.Title = "Memory Compare";
            this.tab_mem_compare.ToolTip = "";
            // 
            // gb_memcmp_info
            // 
            this.gb_memcmp_info.Controls.Add(this.nvp_datacmp_real);
            this.gb_memcmp_info.Controls.Add(this.nvp_datacmp_expected);
            this.gb_memcmp_info.Controls.Add(this.nvp_datacmp_intaddr);
            this.gb_memcmp_info.Controls.Add(this.label25);
            this.gb_memcmp_info.Controls.Add(this.label23);
            this.gb_memcmp_info.Controls.Add(this.label20);
            this.gb_memcmp_info.Controls.Add(this.label19);
            this.gb_memcmp_info.Controls.Add(this.l_error_status);
            this.gb_memcmp_info.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb_memcmp_info.Location = new System.Drawing.Point(48, 56);
            this.gb_memcmp_info.Name = "gb_memcmp_info";
            this.gb_memcmp_info.Size = new System.Drawing.Size(614, 365);
            this.gb_memcmp_info.TabIndex = 1;
            this.gb_memcmp_info.TabStop = false;
            this.gb_memcmp_info.Text = "Information";
            // 
            // nvp_datacmp_real
            // 
            this.nvp_datacmp_real.BinaryValue = "00000000";
            this.nvp_datacmp_real.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.BIN;
            this.nvp_datacmp_real.InputEnabled = false;
            this.nvp_datacmp_real.Location = new System.Drawing.Point(128, 117);
            this.nvp_datacmp_real.Name = "nvp_datacmp_real";
            this.nvp_datacmp_real.ShowCalculatorButton = false;
            this.nvp_datacmp_real.SignificantBits = ((uint)(8u));
            this.nvp_datacmp_real.Size = new System.Drawing.Size(169, 20);
            this.nvp_datacmp_real.SupportsMaskChars = false;
            this.nvp_datacmp_real.TabIndex = 27;
            this.nvp_datacmp_real.Value = "00";
            // 
            // nvp_datacmp_expected
            // 
            this.nvp_datacmp_expected.BinaryValue = "00000000";
            this.nvp_datacmp_expected.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.BIN;
            this.nvp_datacmp_expected.InputEnabled = false;
            this.nvp_datacmp_expected.Location = new System.Drawing.Point(128, 85);
            this.nvp_datacmp_expected.Name = "nvp_datacmp_expected";
            this.nvp_datacmp_expected.ShowCalculatorButton = false;
            this.nvp_datacmp_expected.SignificantBits = ((uint)(8u));
            this.nvp_datacmp_expected.Size = new System.Drawing.Size(169, 20);
            this.nvp_datacmp_expected.SupportsMaskChars = false;
            this.nvp_datacmp_expected.TabIndex = 26;
            this.nvp_datacmp_expected.Value = "00";
            // 
            // nvp_datacmp_intaddr
            // 
            this.nvp_datacmp_intaddr.BinaryValue = "00000000000000000000000000000000";
            this.nvp_datacmp_intaddr.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.BIN;
            this.nvp_datacmp_intaddr.InputEnabled = false;
            this.nvp_datacmp_intaddr.Location = new System.Drawing.Point(128, 53);
            this.nvp_datacmp_intaddr.Name = "nvp_datacmp_intaddr";
            this.nvp_datacmp_intaddr.ShowCalculatorButton = false;
            this.nvp_datacmp_intaddr.SignificantBits = ((uint)(32u));
            this.nvp_datacmp_intaddr.Size = new System.Drawing.Size(169, 20);
            this.nvp_datacmp_intaddr.SupportsMaskChars = false;
            this.nvp_datacmp_intaddr.TabIndex = 25;
            this.nvp_datacmp_intaddr.Value = "00000000";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(8, 120);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(93, 17);
            this.label25.TabIndex = 24;
            this.label25.Text = "Error Actual data:";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(8, 88);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(109, 17);
            this.label23.TabIndex = 23;
            this.label23.Text = "Error Expected Data:";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(8, 56);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(76, 17);
            this.label20.TabIndex = 21;
            this.label20.Text = "Error Address:";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(8, 24);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(68, 17);
            this.label19.TabIndex = 17;
            this.label19.Text = "Error Status:";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // l_error_status
            // 
            this.l_error_status.AutoSize = true;
            this.l_error_status.Location = new System.Drawing.Point(128, 24);
            this.l_error_status.Name = "l_error_status";
            this.l_error_status.Size = new System.Drawing.Size(52, 17);
            this.l_error_status.TabIndex = 18;
            this.l_error_status.Text = "xNo Error";
            this.l_error_status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.b_refresh);
            this.panel6.Controls.Add(this.b_reset);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel6.Location = new System.Drawing.Point(0, 56);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(48, 365);
            this.panel6.TabIndex = 3;
            // 
            // b_refresh
            // 
            this.b_refresh.ImageIndex = 1;
            this.b_refresh.ImageList = this.imageList1;
            this.b_refresh.Location = new System.Drawing.Point(8, 48);
            this.b_refresh.Name = "b_refresh";
            this.b_refresh.Size = new System.Drawing.Size(32, 32);
            this.b_refresh.TabIndex = 14;
            this.toolTip1.SetToolTip(this.b_refresh, "Refresh");
            this.b_refresh.Click += new System.EventHandler(this.b_refresh_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(20, 20);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // b_reset
            // 
            this.b_reset.ImageIndex = 0;
            this.b_reset.ImageList = this.imageList1;
            this.b_reset.Location = new System.Drawing.Point(8, 8);
            this.b_reset.Name = "b_reset";
            this.b_reset.Size = new System.Drawing.Size(32, 32);
            this.b_reset.TabIndex = 13;
            this.toolTip1.SetToolTip(this.b_reset, "Clear Status");
            this.b_reset.Click += new System.EventHandler(this.b_reset_Click);
            // 
            // gb_memcmp_setup
            // 
            this.gb_memcmp_setup.Controls.Add(this.cb_memcmp_enable);
            this.gb_memcmp_setup.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_memcmp_setup.Location = new System.Drawing.Point(0, 0);
            this.gb_memcmp_setup.Name = "gb_memcmp_setup";
            this.gb_memcmp_setup.Size = new System.Drawing.Size(662, 56);
            this.gb_memcmp_setup.TabIndex = 0;
            this.gb_memcmp_setup.TabStop = false;
            this.gb_memcmp_setup.Text = "Setup";
            // 
            // cb_memcmp_enable
            // 
            this.cb_memcmp_enable.Location = new System.Drawing.Point(16, 24);
            this.cb_memcmp_enable.Name = "cb_memcmp_enable";
            this.cb_memcmp_enable.Size = new System.Drawing.Size(336, 24);
            this.cb_memcmp_enable.TabIndex = 0;
            this.cb_memcmp_enable.Text = "Enable Memory Compare";
            this.cb_memcmp_enable.CheckedChanged += new System.EventHandler(this.cb_memcmp_enable_CheckedChanged);
            // 
            // MemoryDisplay
            // 
            this.Controls.Add(this.p_back);
            this.Controls.Add(this.p_apply);
            this.Name = "MemoryDisplay";
            this.Size = new System.Drawing.Size(664, 480);
            this.p_apply.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.p_back.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tab_edit_memory.ResumeLayout(false);
            this.p_memview.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.tab_mem_compare.ResumeLayout(false);
            this.gb_memcmp_info.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.gb_memcmp_setup.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Wires the menu items and toolbar buttons to the shared click handlers, sizes and clears
		/// the memory image from the registry setting, and sets the editor's initial line length
		/// and display format. Each menu item and its toolbar button use the same index, 14, 15, 7,
		/// 8, 9 or 10, into the test's menu image list.
		/// </summary>
		private void initown()
		{
			ImageList.ImageCollection ic = _testfather.MenuImageList.Images;

			mi_file_mem_import.ImageList = _testfather.MenuImageList;
			mi_file_mem_import.ImageIndex = 14;
			mi_file_mem_import.Click += new System.EventHandler(this.import_Click);

			mi_file_mem_export.ImageList = _testfather.MenuImageList;
			mi_file_mem_export.ImageIndex = 15;
			mi_file_mem_export.Click += new System.EventHandler(this.export_Click);

			mi_action_reload.ImageList = _testfather.MenuImageList;
			mi_action_reload.ImageIndex = 7;
			mi_action_reload.Click += new System.EventHandler(this.reload_Click);
			mi_action_reload.Shortcut = Shortcut.F5;

			mi_edit_find.ImageIndex = 8;
			mi_edit_find.ImageList = _testfather.MenuImageList;
			mi_edit_find.Click += new System.EventHandler(this.find_Click);
			mi_edit_find.Shortcut = Shortcut.CtrlF;

			mi_edit_goto.ImageList = _testfather.MenuImageList;
			mi_edit_goto.ImageIndex = 9;
			mi_edit_goto.Click += new System.EventHandler(this.goto_Click);
			mi_edit_goto.Shortcut = Shortcut.CtrlG;

			mi_action_init.ImageList = _testfather.MenuImageList;
			mi_action_init.ImageIndex = 10;
			mi_action_init.Click += new System.EventHandler(this.init_Click);

			tbb_file_mem_import.ButtonStyle	    = ButtonStyle.ToolBarButton;
			tbb_file_mem_import.Image			= ic[14];
			tbb_file_mem_import.Click			+= new System.EventHandler(this.import_Click);
			tbb_file_mem_import.Text			= "";

			tbb_file_mem_export.ButtonStyle	    = ButtonStyle.ToolBarButton;
			tbb_file_mem_export.Image			= ic[15];
			tbb_file_mem_export.Click			+= new System.EventHandler(this.export_Click);
			tbb_file_mem_export.Text			= "";

			tbb_edit_find.ButtonStyle	    = ButtonStyle.ToolBarButton;
			tbb_edit_find.Image			= ic[8];
			tbb_edit_find.Click			+= new System.EventHandler(this.find_Click);
			tbb_edit_find.Text			= "";

			tbb_edit_goto.ButtonStyle	    = ButtonStyle.ToolBarButton;
			tbb_edit_goto.Image			= ic[9];
			tbb_edit_goto.Click			+= new System.EventHandler(this.goto_Click);
			tbb_edit_goto.Text			= "";

			tbb_action_reload.ButtonStyle	    = ButtonStyle.ToolBarButton;
			tbb_action_reload.Image			= ic[7];
			tbb_action_reload.Click			+= new System.EventHandler(this.reload_Click);
			tbb_action_reload.Text			= "";

			tbb_action_init.ButtonStyle	    = ButtonStyle.ToolBarButton;
			tbb_action_init.Image			= ic[10];
			tbb_action_init.Click			+= new System.EventHandler(this.init_Click);
			tbb_action_init.Text			= "";

			tbb_file_mem_import.Tooltip			= import_str;
			tbb_file_mem_export.Tooltip			= export_str;
			tbb_action_reload.Tooltip			= reload_str;
			tbb_edit_find.Tooltip				= find_str;
			tbb_edit_goto.Tooltip				= goto_str;
			tbb_action_init.Tooltip				= init_str;

			// Opens the key for reading only; a missing key gives the default size below.
			Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(HelperFunctions.RegKeyName, false);

			// GetValue returns the default when memsize is absent, so both a missing key and a
			// missing value give 0x200000 entries.
			int mem_size = rk == null ? DEFAULT_MEM_SIZE : (int) rk.GetValue("memsize", DEFAULT_MEM_SIZE);
			if(rk != null)
				rk.Close();
			Console.Out.WriteLine("MemoryDisplay: assumed size of data memory: " + mem_size + " bytes\n");

			// One ushort per memory byte; every reader and writer in this class masks each entry
			// with 0xff.
			ushort[] newmemory = new ushort[mem_size];
			clearMem(newmemory);
			hexEditor.Data = newmemory;
			
			// Selecting 16 raises cb_BytesPerLine_SelectedIndexChanged, which changes the editor's
			// line length from the 8 set in InitializeComponent.
			cb_BytesPerLine.SelectedItem = 16.ToString();

			cb_DataDisplayFormat.DisplayMember = "Description";
			cb_DataDisplayFormat.Items.Clear();
			// The list holds the converters of editor column 1, shown by their Description;
			// selecting index 0 raises the handler that applies that converter to column 1.
			cb_DataDisplayFormat.Items.AddRange(hexEditor.Columns[1].Converters);
			cb_DataDisplayFormat.SelectedIndex = 0;
		}

		/// <summary>
		/// Lets other pages read and write the memory image through an object array whose first
		/// entry is the command. Command 0 returns a one-item array with the requested bytes, and
		/// command 1 writes bytes and returns an empty array. Any other command, and any exception
		/// such as a failed cast, returns null.
		/// </summary>
		public object[] getFriendInformation(object[] request)
		{
			object[] ret;
			try
			{
				// first item is the command byte
				int cmd = (int)request[0];
				switch(cmd)
				{
					// return data requested. out: byte[] with the data, in: int - requested memory start address, int - requested number of bytes 
					case 0: 
					{
						int memmory_address			= (int) request[1];
						int numberOfBytesRequested	= (int) request[2];
						byte[] data = new byte[numberOfBytesRequested];
						// Stops at the end of the image and leaves the rest of the result at 0, so
						// asking for 8 bytes at the last index yields one real byte and seven
						// zeros.
						for(int i=0; i<numberOfBytesRequested && memmory_address+i<hexEditor.Data.Length;i++)
							data[i] = (byte)(hexEditor.Data[memmory_address+i] & 0xff);
						
						ret = new object[]{data};
						return ret;
					}
					// write data to memory. first is the start address, second is the data (byte[]) to write to start_address
					case 1:
					{
						int memmory_address	= (int) request[1];
						byte[] data         = (byte[]) request[2];
						
						// The lock keeps the timer from snapshotting changedDWs while the bytes
						// and their dword indices are being added.
						lock (hexEditor)
						{
							for(int i=0; i<data.Length;i++)
							{
								hexEditor.Data[memmory_address+i] = data[i];	
								// Indices are added without a duplicate check; writing 4 bytes at
								// address 6 adds 1, 1, 2, 2.
								changedDWs.Add((memmory_address+i)/4);	// remember all dws that have changed
							}
						}

						// Refreshes the editor view, since the image was changed outside the
						// editor.
						hexEditor.UpdateData();

						// return an empty array - no exception
						return new object[0];
					}
					default:
						// return null to foundFriend that there is no such friend function
						return null;
				}
			}
			catch(Exception)
			{
				return null;
			}
		}
		/// <summary>
		/// Dword indices, each a byte address divided by 4, waiting to be written to hardware.
		/// hexEditorDataChanged and getFriendInformation fill it and updatehwtimer_Tick drains it,
		/// all under lock(hexEditor). Byte 13 queues index 3, which the timer writes back as bytes
		/// 12 to 15.
		/// </summary>
		ArrayList changedDWs = new ArrayList(50);

		public void unregisterCallbacksFromExerciser()
		{
		}

		/// <summary>
		/// Sets every entry to 0; initMem also falls back to this when no init dialog exists.
		/// </summary>
		private void clearMem(ushort[] mem)
		{
			for(int i=0; i< mem.Length; i++) 
			{
				mem[i] = 0;
			}
		}
		/// <summary>
		/// Fills memory from the Init dialog in 4-byte steps, starting at StartAddress. A step runs
		/// while its start is at most StopAddress, which is inclusive, and lies inside the array; a
		/// step at the end of the array writes only the bytes that fit.
		/// </summary>
		private void initMem(ushort[] mem)
		{
			if(memoryInitForm == null) // Should not happen
			{
				clearMem(mem);
				return;
			}
			uint start_addr = memoryInitForm.StartAddress;
			uint stop_addr = memoryInitForm.StopAddress;
			uint v;
			switch(memoryInitForm.Filltype)
			{

				// A fill value written from 0 to 7 puts the same four bytes at 0 and at 4.
				case 0: // Fill w value
					v = memoryInitForm.FillValue;
					for(int i=(int)start_addr; ((i<mem.Length) && (i<=stop_addr)); i+=4)
					{
						byte[] bytes= HelperFunctions.DWordToByteArray(v,true);
						// Math.Min trims the last copy when fewer than four entries remain; for
						// example two bytes are written when i is the length minus 2. Each byte
						// widens into one ushort entry.
						Array.Copy(bytes,0,mem,i,Math.Min(bytes.Length,mem.Length-i));
					}
					break;
				// Start value 0x10 with increment 4 writes dwords 0x10, 0x14 and 0x18 at
				// successive 4-byte steps; the uint sum wraps past 0xFFFFFFFF.
				case 1: // Increment
					v = memoryInitForm.StartValue;
					uint inc = memoryInitForm.Increment;
					for(int i=(int)start_addr; ((i<mem.Length) && (i<=stop_addr)); i+=4)
					{
						byte[] bytes= HelperFunctions.DWordToByteArray(v,true);
						Array.Copy(bytes,0,mem,i,Math.Min(bytes.Length,mem.Length-i));
						v+= inc;
					}
					break;
				// Any other fill type alternates the two patterns by swapping them after each
				// step, so the steps at 0, 4 and 8 get Pattern1, Pattern2 and Pattern1.
				default: // Pattern
					v = memoryInitForm.Pattern1;
					uint tmp = memoryInitForm.Pattern2;
					for(int i=(int)start_addr; ((i<mem.Length) && (i<=stop_addr)); i+=4)
					{
						byte[] bytes= HelperFunctions.DWordToByteArray(v,true);
						Array.Copy(bytes,0,mem,i,Math.Min(bytes.Length,mem.Length-i));
						uint x = v;
						v = tmp;
						tmp = x;
					}
					break;
			}
		}


		/// <summary>
		/// Reports only unapplied compare-flag edits; memory edits are not counted, because the
		/// timer and the bulk transfers write them directly.
		/// </summary>
		public bool applyChangesNeeded()
		{
			return ChangedStatus;
		}

		/// <summary>
		/// Writes the compare flag, records it as the applied value for Cancel, clears the pending
		/// flag and refreshes the display. Returns true even when the hardware write failed,
		/// because WriteToHardware only shows a message.
		/// </summary>
		public bool applyChanges()
		{
			memory_data.WriteToHardware(TestFather.Exerciser, TestFather.PortHandle);
			memory_data.copyTo(ref memory_data_copy);
			this.ChangedStatus = false;
			updateDisplay();
			return true;
		}

		public void InvalidateContent()
		{
		}

		/// <summary>
		/// Any user level change is accepted.
		/// </summary>
		public bool acceptUserLevelChange(FeatureTable.FEATURE_MODES newusermode)
		{
			return true;
		}

		public string PageName
		{
			get{return PAGE_NAME;}
		}

		public ExerciserTest.TEST_PAGE PageID
		{
			get{return ExerciserTest.TEST_PAGE.TEST_PAGE_MEMORY;}
		}

		/// <summary>
		/// Hands the page's menu items to the main window with their target menus. Import and
		/// export carry 8 and 9 as their third argument and the edit and action items carry -1. In
		/// the action menu the separator comes first, followed by reload and init.
		/// </summary>
		public MainWindow.MenuItemTransporter[] getMenuItems()
		{
			ArrayList ret = new ArrayList();

			ret.Add(new MainWindow.MenuItemTransporter(mi_file_mem_import,  MainWindow.MENU_ITEMS.MENU_FILE_IMPORT, 8 ));
			ret.Add(new MainWindow.MenuItemTransporter(mi_file_mem_export,  MainWindow.MENU_ITEMS.MENU_FILE_EXPORT, 9 ));

			ret.Add(new MainWindow.MenuItemTransporter(mi_edit_find,    MainWindow.MENU_ITEMS.MENU_EDIT,   -1));
			ret.Add(new MainWindow.MenuItemTransporter(mi_edit_goto,    MainWindow.MENU_ITEMS.MENU_EDIT,   -1));

			ret.Add(new MainWindow.MenuItemTransporter(mi_action_sep,    MainWindow.MENU_ITEMS.MENU_ACTION,   -1));
			ret.Add(new MainWindow.MenuItemTransporter(mi_action_reload,    MainWindow.MENU_ITEMS.MENU_ACTION,   -1));
			ret.Add(new MainWindow.MenuItemTransporter(mi_action_init,    MainWindow.MENU_ITEMS.MENU_ACTION,   -1));

			return (MainWindow.MenuItemTransporter[])ret.ToArray(typeof(MainWindow.MenuItemTransporter));
		}

		/// <summary>
		/// Returns three button groups, each preceded by a new separator: import and export, then
		/// find and goto, then reload and init.
		/// </summary>
		public Crownwood.DotNetMagic.Controls.Command.CommandBase[] getToolBarButtons()
		{
			ArrayList ret = new ArrayList();

			ret.Add(new SeparatorCommand());
			ret.Add(tbb_file_mem_import); 
			ret.Add(tbb_file_mem_export); 

			ret.Add(new SeparatorCommand());
			ret.Add(tbb_edit_find);
			ret.Add(tbb_edit_goto);

			ret.Add(new SeparatorCommand());
			ret.Add(tbb_action_reload);
			ret.Add(tbb_action_init);

			return (CommandBase[])ret.ToArray(typeof(CommandBase));
		}

		// call this function regularly to update the the data in the hardware
		private void updatehwtimer_Tick(object sender, EventArgs e)
		{
			// save the data to write in a temp. array
			ArrayList _changedDWs_	= new ArrayList(20);
			ArrayList _writevalues_ = new ArrayList(20);

			// Copies each queued dword's four bytes while holding the lock and then empties the
			// queue, so the hardware writes below run without blocking editor changes or friend
			// writes.
			lock(hexEditor)
			{
				// copy the data to write
				for(int i=0;i<changedDWs.Count;i++)
				{
					_changedDWs_.Add((int)changedDWs[i]);

					// copy the data to write:
					byte[] data = new byte[4];
					// Dword index i maps to bytes 4i to 4i+3; index 3 reads entries 12 to 15.
					for(int j=0;j<4; j++)
						data[j] = (byte)(hexEditor.Data[(((int)changedDWs[i])*4)+j] & 0xff);
					_writevalues_.Add(data);
				}
				changedDWs.Clear();
			}

			// now write it to hardware
			AgtPCIE.AgtPCIEExerciser exr  = this.TestFather.Exerciser;
			int porthandle = TestFather.PortHandle;
			try
			{
				// With no exerciser the snapshot is dropped and nothing is written.
				if(exr != null)
				{
					System.Array data = null;
					for(int  i=0; i<_changedDWs_.Count; i++)
					{
						data = (byte[])_writevalues_[i];
						// Each dword is written in its own call, at byte address index times 4
						// with length 4.
						exr.DataMemWrite(porthandle, ((int)_changedDWs_[i])*4, 4, ref data);
					}
				}
			}
			catch(Exception ex)
			{
				// Running-exerciser and missing-clock COM errors get their own messages and any
				// other exception gets the generic one, so a message box can appear from a timer
				// tick.
				bool err_is_handled = false;
				if(ex is System.Runtime.InteropServices.COMException)
				{
					System.Runtime.InteropServices.COMException com_exception = (System.Runtime.InteropServices.COMException)ex;
					if (com_exception.ErrorCode == (int)EPCIEExerciserErrors.EXERCISER_ERROR_RUNNING)
					{
						MessageBox.Show(this.ParentForm, "Unable to write Data Memory to Hardware\nData Memory cannot be written while Exerciser is running!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						err_is_handled = true;
					}
					else if (com_exception.ErrorCode == (int)EPCIEExerciserErrors.EXERCISER_NO_REF_CLOCK)
					{
						MessageBox.Show(this.ParentForm, "Unable to write Data Memory to Hardware\nClock is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						err_is_handled = true;
					}
				}
				if(!err_is_handled)
					MessageBox.Show(this.ParentForm, "Unable to write Data Memory to Hardware!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Turns the editor's changed byte indices into dword indices and queues each one only
		/// once; bytes 5, 6 and 9 queue dwords 1 and 2.
		/// </summary>
		private void hexEditorDataChanged(object sender, int [] bytesthatchanged)
		{
			int cur;
			lock(hexEditor)
			{
				foreach(int i in bytesthatchanged)
				{
					cur = i / 4;
					if(changedDWs.IndexOf(cur) == -1)
						changedDWs.Add(cur);
				}
			}
		}

		/// <summary>
		/// Reads the hardware memory into the image in chunks of API_CHUNK_MEM_SIZE entries, copies
		/// readdwords elements of each result to the current offset, then refreshes the editor. A
		/// false return from nextStep ends the loop early and leaves later chunks unread. The lock
		/// holds off the timer and friend writes for the whole transfer.
		/// </summary>
		void read_memory_hw(bool showprogress)
		{
			AgtPCIE.AgtPCIEExerciser exr  = this.TestFather.Exerciser;
			int porthandle = TestFather.PortHandle;

			if(exr == null)
				return;

			bool progressmesurbar_started = TestFather.ProgressF.startProgress("Read Memory From Hardware", 10, true, false, false); // after calling startProgress all you can do is call nextStep or StopProgress...
			try
			{
				int readdwords   = 0;
				int memoryoffset = 0;
				int where        = 0;
				int lastProgVal  = 0;
				ushort[] data = new ushort[API_CHUNK_MEM_SIZE];
				System.Array memarray = data;
				try
				{
					lock (hexEditor)
					{
						while(memoryoffset < hexEditor.Data.Length)
						{
							where = ((memoryoffset*100)/hexEditor.Data.Length);
							if(where > lastProgVal+10)
							{
								lastProgVal = where;
								if(TestFather.ProgressF.nextStep("Reading Data Memory - " + lastProgVal + " %") == false)
									break;
							}

							exr.DataMemRead(porthandle, memoryoffset, API_CHUNK_MEM_SIZE, ref readdwords, out memarray);
							// A zero count leaves that chunk of the image unchanged, but the
							// offset still advances.
							if(readdwords > 0)
							{
								Array.Copy(memarray, 0, hexEditor.Data, memoryoffset, readdwords);
							}
							else
							{
								Console.Out.WriteLine("zero read... \n");
							}
							memoryoffset += API_CHUNK_MEM_SIZE;
						}
					}
				}
				catch(System.Exception e)
				{
					bool err_is_handled = false;
					if(e is System.Runtime.InteropServices.COMException)
					{
						System.Runtime.InteropServices.COMException com_exception = (System.Runtime.InteropServices.COMException)e;
						if (com_exception.ErrorCode == (int)EPCIEExerciserErrors.EXERCISER_ERROR_RUNNING)
						{
							MessageBox.Show(this.ParentForm, "Unable to read Data Memory from Hardware\nData Memory cannot be read while Exerciser is running!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							err_is_handled = true;
						}
						else if (com_exception.ErrorCode == (int)EPCIEExerciserErrors.EXERCISER_NO_REF_CLOCK)
						{
							MessageBox.Show(this.ParentForm, "Unable to read Data Memory from Hardware\nClock is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							err_is_handled = true;
						}
					}
					if(!err_is_handled)
						MessageBox.Show(this.ParentForm, "Unable to read Data Memory from Hardware!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// Hardware errors end the transfer but still reach this refresh, so the editor
				// shows whatever was read.
				if(hexEditor != null)
					hexEditor.UpdateData();
			}
			catch(Exception e)
			{
				// Catches failures outside the hardware loop, such as in UpdateData, and shows the
				// full exception text.
				System.Windows.Forms.MessageBox.Show("Error while reading memory from hardware (" + e.ToString() + ").", "Error reading memory.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			// stopProgress runs only if startProgress reported that it began; reload_Click, import
			// and XML load call stopProgress again afterwards.
			if(progressmesurbar_started)
				TestFather.ProgressF.stopProgress();
		}

		/// <summary>
		/// Writes the whole image to hardware in 1024-byte chunks, masking each entry to a byte;
		/// 0x200000 entries take 2048 calls. A step is reported only when the percentage exceeds
		/// the last reported one by more than 10, so steps appear at 11, 22, 33 and so on up to 99
		/// percent. A false from nextStep stops writing and leaves the rest of the hardware memory
		/// as it was.
		/// </summary>
		void write_memory_hw(bool showprogress)
		{
			int chunk_size = 1024;

			AgtPCIE.AgtPCIEExerciser exr  = this.TestFather.Exerciser;
			int porthandle                = TestFather.PortHandle;
			if(exr == null)
				return;
			bool progressmesurbar_started = TestFather.ProgressF.startProgress("Write Memory To Hardware", 10, true, false, false); // after calling startProgress all you can do is call nextStep or StopProgress...
			try
			{
				int offset       = 0;
				int lastProgVal  = 0;
				System.Array wData = null;
				try
				{
					lock (hexEditor)
					{
						while(offset < hexEditor.Data.Length)
						{
							int where = ((offset*100)/hexEditor.Data.Length);
							if(where > lastProgVal+10)
							{
								lastProgVal = where;
								if(TestFather.ProgressF.nextStep("Writing Data Memory - " + lastProgVal + " %") == false)
									break;
							}
							byte[] data = new byte[chunk_size];
							for(int i=0; i<chunk_size;i++)
								data[i] = (byte)(hexEditor.Data[offset+i] & 0xff);
							wData = data;
							exr.DataMemWrite(porthandle,offset, chunk_size,ref wData);
							offset += chunk_size;
						}
					}
				}
				catch(System.Exception e)
				{
					bool err_is_handled = false;
					if(e is System.Runtime.InteropServices.COMException)
					{
						System.Runtime.InteropServices.COMException com_exception = (System.Runtime.InteropServices.COMException)e;
						if (com_exception.ErrorCode == (int)EPCIEExerciserErrors.EXERCISER_ERROR_RUNNING)
						{
							MessageBox.Show(this.ParentForm, "Unable to write Data Memory to Hardware\nData Memory cannot be written while Exerciser is running!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							err_is_handled = true;
						}
						else if (com_exception.ErrorCode == (int)EPCIEExerciserErrors.EXERCISER_NO_REF_CLOCK)
						{
							MessageBox.Show(this.ParentForm, "Unable to write Data Memory to Hardware\nClock is invalid!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							err_is_handled = true;
						}
					}
					if(!err_is_handled)
						MessageBox.Show(this.ParentForm, "Unable to write Data Memory to Hardware!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show("Error while writing memory to hardware (" + e.ToString() + ").", "Error writing memory.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			if(progressmesurbar_started)
				TestFather.ProgressF.stopProgress();
		}


		public void updateSaveControl(ref SaveControl savecontrol)
		{
			// Offers the memory setup as one item for the save dialog.
			savecontrol.AddSaveItem(SaveControl.SAVEITEMS.MEMORY_SETUP,false);
		}

		/// <summary>
		/// Returns an empty string unless MEMORY_SETUP is requested. Otherwise it emits a
		/// MemorySetup element with the image's low bytes as one Base64 string in Data, followed by
		/// the compare settings in MemoryCompare; setContentFromXML reads the same layout.
		/// </summary>
		public string getContentAsXML(SaveControl.SAVEITEMS[] itemstoload)
		{
			if(SaveControl.checkForItemInList(itemstoload,SaveControl.SAVEITEMS.MEMORY_SETUP) == false)
				return "";
			byte[] data = new byte[hexEditor.Data.Length];
			int i;
			for(i=0;i<data.Length;i++)
				data[i] = (byte)(hexEditor.Data[i]&0xff);
			string enc_str = Convert.ToBase64String(data);
			// Base64 of 0x200000 bytes is about 2.8 million characters, so the builder is sized
			// from enc_str.
			System.Text.StringBuilder xml = new System.Text.StringBuilder(enc_str.Length+100);
			xml.Append("<MemorySetup>\n<Data>\n");
			xml.Append(enc_str+"\n");
			xml.Append("</Data>\n");
			xml.Append("<MemoryCompare>");
			xml.Append(memory_data.WriteToXML());
			xml.Append("</MemoryCompare>\n");
			xml.Append("</MemorySetup>\n");
			return xml.ToString();
		}

		/// <summary>
		/// Reads until the MemorySetup end tag. Unlike the compare flag, Data is loaded whatever
		/// itemstoload holds; it is decoded, copied into the image and written to hardware, and a
		/// decoding failure is ignored. At the end the display is refreshed and b_apply_Click
		/// pushes the loaded compare flag to hardware and records it for Cancel.
		/// </summary>
		public void setContentFromXML(System.Xml.XmlValidatingReader reader, SaveControl.SAVEITEMS[] itemstoload)
		{
			while(reader.Read()) 
			{
				switch (reader.NodeType)
				{
					case XmlNodeType.Element : // The node is an element.
						if(reader.Name == "Data")
						{
							string encstr = reader.ReadElementString();
							try
							{
								byte[] data = Convert.FromBase64String(encstr);
								// A shorter Data block overwrites only the start of the image, and
								// a longer one is cut to the image size.
								Array.Copy(data,hexEditor.Data, Math.Min(data.Length, hexEditor.Data.Length));
								write_memory_hw(true);
								TestFather.ProgressF.stopProgress();
								hexEditor.UpdateData();
							}
							catch(Exception)
							{}
						}
						else if(reader.Name == "MemoryCompare")
						{
							memory_data.ReadFromXML(reader, itemstoload);
						}
						break;
					case XmlNodeType.EndElement:
						if(reader.Name == "MemorySetup")
						{
							updateDisplay();
							b_apply_Click(this, new EventArgs());
							return;
						}
						break;
				}
			}
		}

		#region ui callbacks

		/// <summary>
		/// Copies up to StopAddress minus StartAddress plus 1 bytes from the start of the chosen
		/// file into the image at StartAddress, cut to the file size and to the image end, then
		/// writes the whole image to hardware. With the default size, start 0x1FFFFC, a 16-byte
		/// range and a 100-byte file give 4 bytes. Any exception, such as a missing file, shows a
		/// warning.
		/// </summary>
		private void import_Click (object sender, System.EventArgs ea)
		{
			try
			{
				if(memoryImportForm == null)
				{
					memoryImportForm = new MemoryImportForm();
					memoryImportForm.StartAddress = 0;
					memoryImportForm.StopAddress = (uint) (hexEditor.Data.Length-1);
				}
		
				DialogResult result = memoryImportForm.ShowDialog(Form.ActiveForm);
				if(result == DialogResult.OK)
				{
					FileStream fs = new FileStream(memoryImportForm.FileName, FileMode.Open, FileAccess.Read);
					// read to memory...
					int size = (int) ((memoryImportForm.StopAddress-memoryImportForm.StartAddress)+1);
					int start_pos = (int)memoryImportForm.StartAddress;
					int filesize = (int)(new FileInfo(memoryImportForm.FileName)).Length;
					if(size > filesize)
						size = filesize;
					if(start_pos >= hexEditor.Data.Length)
						return;
					if((start_pos+size) > hexEditor.Data.Length)
						size = hexEditor.Data.Length - start_pos;
					byte[] data = new byte[size];
					fs.Read(data, 0, size);
					fs.Close();
					// Array.Copy widens each file byte into one ushort entry.
					Array.Copy(data, 0, hexEditor.Data, start_pos, data.Length);
					write_memory_hw(true);
					hexEditor.UpdateData();
					TestFather.ProgressF.stopProgress();
				}
			}
			catch(Exception e)
			{
				string title = "Error importing file!";
				string message = "An error occurred while importing file! (" + e.Message +")";
				MessageBox.Show(Form.ActiveForm, message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Writes image bytes StartAddress through StopAddress, inclusive, to the chosen file,
		/// creating it or overwriting it; 0x10 to 0x1F writes 16 bytes. The whole image is
		/// converted to bytes first, but only the chosen range is written.
		/// </summary>
		private void export_Click (object sender, System.EventArgs ea)
		{
			try
			{
				if(memoryExportForm == null)
				{
					memoryExportForm = new MemoryExportForm();
					memoryExportForm.StartAddress = 0;
					memoryExportForm.StopAddress = (uint) (hexEditor.Data.Length-1);
				}
		
				DialogResult result = memoryExportForm.ShowDialog(Form.ActiveForm);
				if(result == DialogResult.OK)
				{
					FileStream fs = new FileStream(memoryExportForm.FileName, FileMode.Create, FileAccess.Write);
					byte[] data = new byte[hexEditor.Data.Length];
					for(int i=0;i<data.Length;i++)
						data[i] = (byte)(hexEditor.Data[i]&0xff);
					fs.Write(data, (int)memoryExportForm.StartAddress, (int)(memoryExportForm.StopAddress-memoryExportForm.StartAddress+1));
					fs.Flush();
					fs.Close();
				}
			}
			catch(Exception e)
			{
				string title = "Error exporting file!";
				string message = "An error occurred while exporting file! (" + e.Message +")";
				MessageBox.Show(Form.ActiveForm, message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void reload_Click (object sender, System.EventArgs e)
		{
			// Reads the image back from hardware; the F5 shortcut set in initown also lands here.
			read_memory_hw(true);
			TestFather.ProgressF.stopProgress();
		}


		/// <summary>
		/// Shows the find window without blocking the page and passes it the editor to search in.
		/// FormStartPosition.Manual makes it open at its Location value instead of a position
		/// chosen by the system.
		/// </summary>
		private void find_Click (object sender, System.EventArgs e)
		{
			if(memoryFindForm == null)
			{
				memoryFindForm = new MemoryFindForm(hexEditor);
				memoryFindForm.Disposed += new EventHandler(MemoryFindForm_Disposed);
				memoryFindForm.StartPosition = FormStartPosition.Manual;
			}
			memoryFindForm.Show();
		}

		/// <summary>
		/// Fills the image from the dialog settings through initMem and writes the whole image to
		/// hardware; cancelling the dialog leaves both unchanged.
		/// </summary>
		private void init_Click (object sender, System.EventArgs e)
		{
			if(memoryInitForm == null)
			{
				memoryInitForm = new MemoryInitForm();
				memoryInitForm.StartAddress = 0;
				memoryInitForm.StopAddress = (uint) (hexEditor.Data.Length-1);
			}
		
			DialogResult result = memoryInitForm.ShowDialog(Form.ActiveForm);
			if(result == DialogResult.OK)
			{
				initMem(hexEditor.Data);
				write_memory_hw(true);
				hexEditor.UpdateData();
			}
		}

		/// <summary>
		/// Changes hexEditor-view to goto addr
		/// </summary>
		private void goto_Click (object sender, System.EventArgs e)
		{
			if(memoryGotoForm == null)
				memoryGotoForm = new MemoryGotoForm();
		
			DialogResult result = memoryGotoForm.ShowDialog();
			if(result == DialogResult.OK)
			{
				hexEditor.Goto( (int) memoryGotoForm.GotoAddress );
			}
		}

		/// <summary>
		/// This function will be called if the Find dialog is disposed
		/// </summary>
		private void MemoryFindForm_Disposed(object sender, EventArgs ea)
		{
			memoryFindForm = null;
		}

		private void MemoryDisplay_VisibleChanged(object sender, System.EventArgs e)
		{
			updateDisplay();
		}

		private void b_help_Click(object sender, System.EventArgs e)
		{
			// Opens the help file at the topic and navigator set in the constructor.
			Help.ShowHelp(this, helpProvider1.HelpNamespace, helpProvider1.GetHelpNavigator(this), helpProvider1.GetHelpKeyword(this));
		}
		public void CopyToClipBoard()
		{

		}

		public void PasteFromClipBoard(string content)
		{

		}

		private void b_apply_Click(object sender, System.EventArgs e)
		{
			applyChanges();
		}

		/// <summary>
		/// Restores the compare flag from the last applied copy, clears the pending flag and shows
		/// the restored value; memory edits are not affected, because the timer has already sent
		/// them to hardware.
		/// </summary>
		private void b_discard_Click(object sender, System.EventArgs e)
		{
			memory_data_copy.copyTo(ref memory_data);
			ChangedStatus = false;
			updateDisplay();
		}

		#endregion

		/// <summary>
		/// Applies the chosen line length only when it differs. Re-selecting the editor's
		/// LineLength raises this handler again, and the equality check ends that second call.
		/// </summary>
		private void cb_BytesPerLine_SelectedIndexChanged(object sender, EventArgs e)
		{
			int newLineLength = Convert.ToInt32(cb_BytesPerLine.SelectedItem);
			if(hexEditor.LineLength != newLineLength)
			{
				hexEditor.LineLength = newLineLength;
				cb_BytesPerLine.SelectedItem = hexEditor.LineLength.ToString();
			}
		}

		private void cb_DataDisplayFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The combo box indices match the converters of column 1, because the list was filled
			// from that column.
			hexEditor.ChangeDataConverter(1, cb_DataDisplayFormat.SelectedIndex);
		}

		/// <summary>
		/// Ignored while updateDisplay sets the box; a user click changes the live flag and enables
		/// Apply, but nothing reaches hardware until Apply.
		/// </summary>
		private void cb_memcmp_enable_CheckedChanged(object sender, System.EventArgs e)
		{
			if(updating)
				return;
			memory_data.datacmp_enabled = cb_memcmp_enable.Checked;
			ChangedStatus = true;
		}

		#region cmp status

		/// <summary>
		/// Clears the hardware status and reads it back (offline there is no status to clear).
		/// </summary>
		private void b_reset_Click(object sender, System.EventArgs e)
		{
			if (TestFather.Exerciser != null)
				TestFather.Exerciser.ExerciserStatusReset(TestFather.PortHandle);
			// With no exerciser the read returns at once, so the displayed status stays as it was.
			memory_data.ReadDataCmpStatusFromHardware(TestFather.Exerciser, TestFather.PortHandle);
			updateDisplay();
			this.ChangedStatus = false;
		}

		private void b_refresh_Click(object sender, System.EventArgs e)
		{
			// Reads the compare status again without clearing it on the hardware.
			memory_data.ReadDataCmpStatusFromHardware(TestFather.Exerciser, TestFather.PortHandle);
			updateDisplay();
			this.ChangedStatus = false;
		}

		#endregion

        /// <summary>
        /// The page reports no copy or paste support.
        /// </summary>
        public bool SupportsCopy
		{
			get { return false; }
		}

        public bool SupportsPaste
		{
			get { return false; }
		}

        /// <summary>
        /// Queued through BeginInvoke; it reads both the enable flag and the compare status, then
        /// refreshes the page.
        /// </summary>
        private void readStatusAndUpdateDisplay()
		{
			memory_data.ReadFromHardware(TestFather.Exerciser, TestFather.AgtControl, TestFather.PortHandle);			
			updateDisplay();
		}

		/// <summary>
		/// Reacts only to data-compare error events for this page's port, and queues the status
		/// read on the thread that owns the control.
		/// </summary>
		private void Exerciser_ExerciserStatusChanged( int portHandle, EPCIEExerciserStatusEvent prop, int status)
		{
			if(portHandle != TestFather.PortHandle)
				return;
			switch(prop)
			{
				case EPCIEExerciserStatusEvent.EXERCISER_DATA_COMPARE_ERROR_OCCURED:
					this.BeginInvoke(readStatusAndUpdateDisplayDelegateMethod);
					break;
				default:
					break;
			}
		}
	}
}
