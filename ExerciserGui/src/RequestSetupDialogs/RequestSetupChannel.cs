using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.RequestSetupDialogs
{
	public class RequestSetupChannel : System.Windows.Forms.UserControl
	{
		private const int BLOCKCHANNEL_MAX_LINES = 512;
		private const int SICHANNEL_MIX_LINES = 64;
		public enum CHANNEL_TYPE
			{
				BLOCK_CHANNEL	= 0,
				SI_CHANNEL		= 1
			};
		private const string LABEL_ADD_BUTTON_SI					= "Insert Single Packet Below Selected Packet";
		private const string LABEL_INSERT_BUTTON_SI					= "Insert Single Packet Above Selected Packet";
		private const string LABEL_DELETE_BUTTON_SI					= "Delete Packet";
		private const string LABEL_ADD_LINE_MENU_SI					= "Insert Single Packet Below";
		private const string LABEL_INSERT_LINE_MENU_SI				= "Insert Single Packet Above";
		private const string LABEL_DELETE_LINE_MENU_SI				= "Delete Packet";
		private const string LABEL_ADD_LINE_BUTTON_BLOCK			= "Insert New Request Below Selected Request";
		private const string LABEL_DELETE_LINE_BUTTON_BLOCK			= "Delete Selected Request(s)";
		private const string LABEL_INSERT_LINE_BUTTON_BLOCK			= "Insert New Request Above Selected Request";
		private const string LABEL_ADD_BEH_LINE_BUTTON_BLOCK		= "Insert New Behavior Below Selected Behavior";
		private const string LABEL_DELETE_BEH_LINE_BUTTON_BLOCK		= "Delete Selected Behavior(s)";
		private const string LABEL_INSERT_BEH_LINE_BUTTON_BLOCK		= "Insert New Behavior Above Selected Behavior";
		private const string LABEL_ADD_LINE_MENU_BLOCK				= "Insert Request Below";
		private const string LABEL_INSERT_LINE_MENU_BLOCK			= "Insert Request Above";
		private const string LABEL_DELETE_LINE_MENU_BLOCK			= "Delete Request";
		private const string LABEL_ADD_BEH_LINE_MENU_BLOCK			= "Insert Behavior Below";
		private const string LABEL_INSERT_BEH_LINE_MENU_BLOCK		= "Insert Behavior Above";
		private const string LABEL_DELETE_BEH_LINE_MENU_BLOCK		= "Delete Behavior";

		private int _maxlines;
		private int MaxLines { get {return _maxlines;} }
		private CHANNEL_TYPE _channelType;
		public CHANNEL_TYPE ChannelType { get {return _channelType;} }
		private AgtPCIE.EPCIEHwChannel _block_channel;
		private AgtPCIE.EPCIEHwChannel BlockChannel { get {return _block_channel;} }
		public string ChannelTitle { get {switch (ChannelType)
		  {
			case CHANNEL_TYPE.BLOCK_CHANNEL : return "HardwareChannel "+convertBlockChannelToString();
		    case CHANNEL_TYPE.SI_CHANNEL : return "Single Packet";
			}
			return "";
		}}
	    private string convertBlockChannelToString()
		{
			switch (BlockChannel)
			{
				case AgtPCIE.EPCIEHwChannel.Channel_A : return "A";
				case AgtPCIE.EPCIEHwChannel.Channel_B : return "B";
				case AgtPCIE.EPCIEHwChannel.Channel_C : return "C";
			}
			return "";
		}

		private RequestSetupDisplay _displayfather = null;
		public RequestSetupDisplay DisplayFather { get {return _displayfather;}}

		
		private bool updating=false;
		private int current_req_line_editing=-1;
		private int current_req_beh_line_editing=-1;
		private long packet_nr_id = 0L;
		public int Repeat = 1;
		internal bool Changed = false;

		private SerialProtocolSuite.Widgets.PacketViewerFieldValueController fieldvaluecontroller = null;

		#region HW CHANNEL CONTENT MANAGEMENT

		private class HWChannelContent
		{
			public SerialProtocolSuite.Communication.ProtocolWrapper		pw=null;
			public SerialProtocolSuite.Widgets.PacketViewer	pv=null;	
			public SerialProtocolSuite.Communication.ProtocolWrapper		beh_pw=null;
			public SerialProtocolSuite.Widgets.PacketViewer	beh_pv=null;	
			public System.Collections.ArrayList			lines = new System.Collections.ArrayList();
			public System.Collections.ArrayList			beh_lines = new System.Collections.ArrayList();
		}
		private HWChannelContent ChannelContent 
		{
			get
			{
				return _channelcontent;
			}
			set
			{
				_channelcontent = value;
			}
		}
		private HWChannelContent _channelcontent;

		#endregion

		[Serializable]
		private class UserCancelException : Exception
		{
			public UserCancelException()
			{
			}
		}

		#region SENDIMMEDIATE_MANAGEMENT

		private bool _si_pending = false;
		bool SI_Pending  
		{
			get
			{
				return _si_pending;
			}
			set
			{
				_si_pending = value;
				update_SI_Menu_Button();
			}
		}

		#endregion 


		#region EVENTHANDLING
		public event System.EventHandler RequestChannelChanged;
		#endregion 

		private System.Windows.Forms.RadioButton rb_simem_discard;
		private System.Windows.Forms.RadioButton rb_gen;
		private System.Windows.Forms.RadioButton rb_mem;
		private Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel nvtb_length;
		private System.Windows.Forms.Label l_mem_address;
		private System.Windows.Forms.Label l_mem_length;
		private System.Windows.Forms.GroupBox groupBox_data;

		private System.Windows.Forms.GroupBox gb_request=null;
		private System.Windows.Forms.GroupBox gb_beh_request=null;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button b_insert_below_line;
		private System.Windows.Forms.Button b_delete_line;
		private System.Windows.Forms.Button b_insert_above_line;
		private System.Windows.Forms.GroupBox groupBox_repeat_settings;
		private System.Windows.Forms.Panel p_repeat_background;
		private System.Windows.Forms.Label label1;
		private Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel nvtb_repeat;
		private System.Windows.Forms.Panel p_action_background;
		private System.Windows.Forms.Panel p_requests_background;
		private System.Windows.Forms.Panel p_requests;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button b_insert_below_beh_line;
		private System.Windows.Forms.Button b_insert_above_beh_line;
		private System.Windows.Forms.Button b_delete_beh_line;
		private System.Windows.Forms.Panel p_info_background;
		private System.Windows.Forms.Panel p_req_metadata;
		private System.Windows.Forms.Panel p_req_metadata_inner;
		private System.Windows.Forms.Panel p_action_behavior;
		private System.Windows.Forms.Panel p_action_request;
		private System.Windows.Forms.CheckBox ch_infinite_block_run;
		private System.Windows.Forms.Panel p_repeat_wait;
		private System.Windows.Forms.CheckBox ch_patternmatch4;
		private System.Windows.Forms.CheckBox ch_patternmatch2;
		private System.Windows.Forms.CheckBox ch_patternmatch3;
		private System.Windows.Forms.CheckBox ch_patternmatch1;
		private System.Windows.Forms.ComboBox cb_wait_repeat;
		private System.Windows.Forms.ToolTip toolTip1;
		private Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel nvtb_internal_address;
		private System.Windows.Forms.Label l_mem_length_DW;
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

		#region COMPONENT DESIGNER GENERATED

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.p_req_metadata = new System.Windows.Forms.Panel();
			this.p_req_metadata_inner = new System.Windows.Forms.Panel();
			this.groupBox_repeat_settings = new System.Windows.Forms.GroupBox();
			this.p_repeat_background = new System.Windows.Forms.Panel();
			this.p_repeat_wait = new System.Windows.Forms.Panel();
			this.cb_wait_repeat = new System.Windows.Forms.ComboBox();
			this.ch_patternmatch4 = new System.Windows.Forms.CheckBox();
			this.ch_patternmatch2 = new System.Windows.Forms.CheckBox();
			this.ch_patternmatch3 = new System.Windows.Forms.CheckBox();
			this.ch_patternmatch1 = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.nvtb_repeat = new Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel();
			this.ch_infinite_block_run = new System.Windows.Forms.CheckBox();
			this.groupBox_data = new System.Windows.Forms.GroupBox();
			this.nvtb_internal_address = new Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel();
			this.l_mem_length_DW = new System.Windows.Forms.Label();
			this.l_mem_length = new System.Windows.Forms.Label();
			this.l_mem_address = new System.Windows.Forms.Label();
			this.nvtb_length = new Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel();
			this.rb_simem_discard = new System.Windows.Forms.RadioButton();
			this.rb_gen = new System.Windows.Forms.RadioButton();
			this.rb_mem = new System.Windows.Forms.RadioButton();
			this.b_insert_below_line = new System.Windows.Forms.Button();
			this.b_delete_line = new System.Windows.Forms.Button();
			this.b_insert_above_line = new System.Windows.Forms.Button();
			this.p_action_background = new System.Windows.Forms.Panel();
			this.p_action_behavior = new System.Windows.Forms.Panel();
			this.b_insert_below_beh_line = new System.Windows.Forms.Button();
			this.b_insert_above_beh_line = new System.Windows.Forms.Button();
			this.b_delete_beh_line = new System.Windows.Forms.Button();
			this.p_action_request = new System.Windows.Forms.Panel();
			this.p_requests_background = new System.Windows.Forms.Panel();
			this.p_requests = new System.Windows.Forms.Panel();
			this.p_info_background = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.p_req_metadata.SuspendLayout();
			this.p_req_metadata_inner.SuspendLayout();
			this.groupBox_repeat_settings.SuspendLayout();
			this.p_repeat_background.SuspendLayout();
			this.p_repeat_wait.SuspendLayout();
			this.groupBox_data.SuspendLayout();
			this.p_action_background.SuspendLayout();
			this.p_action_behavior.SuspendLayout();
			this.p_action_request.SuspendLayout();
			this.p_requests_background.SuspendLayout();
			this.p_info_background.SuspendLayout();
			this.SuspendLayout();
			// 
			// p_req_metadata
			// 
			this.p_req_metadata.AutoScroll = true;
			this.p_req_metadata.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.p_req_metadata.Controls.Add(this.p_req_metadata_inner);
			this.p_req_metadata.Dock = System.Windows.Forms.DockStyle.Right;
			this.p_req_metadata.Location = new System.Drawing.Point(488, 0);
			this.p_req_metadata.Name = "p_req_metadata";
			this.p_req_metadata.Size = new System.Drawing.Size(224, 512);
			this.p_req_metadata.TabIndex = 0;
			// 
			// p_req_metadata_inner
			// 
			this.p_req_metadata_inner.Controls.Add(this.groupBox_repeat_settings);
			this.p_req_metadata_inner.Controls.Add(this.groupBox_data);
			this.p_req_metadata_inner.Dock = System.Windows.Forms.DockStyle.Top;
			this.p_req_metadata_inner.Location = new System.Drawing.Point(0, 0);
			this.p_req_metadata_inner.Name = "p_req_metadata_inner";
			this.p_req_metadata_inner.Size = new System.Drawing.Size(222, 264);
			this.p_req_metadata_inner.TabIndex = 34;
			// 
			// groupBox_repeat_settings
			// 
			this.groupBox_repeat_settings.Controls.Add(this.p_repeat_background);
			this.groupBox_repeat_settings.Controls.Add(this.ch_infinite_block_run);
			this.groupBox_repeat_settings.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox_repeat_settings.Location = new System.Drawing.Point(0, 144);
			this.groupBox_repeat_settings.Name = "groupBox_repeat_settings";
			this.groupBox_repeat_settings.Size = new System.Drawing.Size(222, 120);
			this.groupBox_repeat_settings.TabIndex = 11;
			this.groupBox_repeat_settings.TabStop = false;
			this.groupBox_repeat_settings.Text = "Wait / Repeat Settings";
			// 
			// p_repeat_background
			// 
			this.p_repeat_background.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.p_repeat_background.Controls.Add(this.p_repeat_wait);
			this.p_repeat_background.Controls.Add(this.label1);
			this.p_repeat_background.Controls.Add(this.nvtb_repeat);
			this.p_repeat_background.Dock = System.Windows.Forms.DockStyle.Fill;
			this.p_repeat_background.Location = new System.Drawing.Point(3, 16);
			this.p_repeat_background.Name = "p_repeat_background";
			this.p_repeat_background.Size = new System.Drawing.Size(216, 85);
			this.p_repeat_background.TabIndex = 13;
			// 
			// p_repeat_wait
			// 
			this.p_repeat_wait.Controls.Add(this.cb_wait_repeat);
			this.p_repeat_wait.Controls.Add(this.ch_patternmatch4);
			this.p_repeat_wait.Controls.Add(this.ch_patternmatch2);
			this.p_repeat_wait.Controls.Add(this.ch_patternmatch3);
			this.p_repeat_wait.Controls.Add(this.ch_patternmatch1);
			this.p_repeat_wait.Location = new System.Drawing.Point(0, 8);
			this.p_repeat_wait.Name = "p_repeat_wait";
			this.p_repeat_wait.Size = new System.Drawing.Size(200, 48);
			this.p_repeat_wait.TabIndex = 20;
			// 
			// cb_wait_repeat
			// 
			this.cb_wait_repeat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_wait_repeat.Items.AddRange(new object[] {
															 "Repeat until Pattern Matched",
															 "Wait for Pattern Matched",
															 "Wait for Completions finished",
															 "Wait for External Trigger In"});
			this.cb_wait_repeat.Location = new System.Drawing.Point(8, 0);
			this.cb_wait_repeat.Name = "cb_wait_repeat";
			this.cb_wait_repeat.Size = new System.Drawing.Size(184, 21);
			this.cb_wait_repeat.TabIndex = 20;
			// 
			// ch_patternmatch4
			// 
			this.ch_patternmatch4.Enabled = false;
			this.ch_patternmatch4.Location = new System.Drawing.Point(101, 24);
			this.ch_patternmatch4.Name = "ch_patternmatch4";
			this.ch_patternmatch4.Size = new System.Drawing.Size(26, 24);
			this.ch_patternmatch4.TabIndex = 18;
			this.ch_patternmatch4.Text = "4";
			this.ch_patternmatch4.CheckedChanged += new System.EventHandler(this.ch_patternmatch4_CheckedChanged);
			// 
			// ch_patternmatch2
			// 
			this.ch_patternmatch2.Enabled = false;
			this.ch_patternmatch2.Location = new System.Drawing.Point(40, 24);
			this.ch_patternmatch2.Name = "ch_patternmatch2";
			this.ch_patternmatch2.Size = new System.Drawing.Size(26, 24);
			this.ch_patternmatch2.TabIndex = 17;
			this.ch_patternmatch2.Text = "2";
			this.ch_patternmatch2.CheckedChanged += new System.EventHandler(this.ch_patternmatch2_CheckedChanged);
			// 
			// ch_patternmatch3
			// 
			this.ch_patternmatch3.Enabled = false;
			this.ch_patternmatch3.Location = new System.Drawing.Point(69, 24);
			this.ch_patternmatch3.Name = "ch_patternmatch3";
			this.ch_patternmatch3.Size = new System.Drawing.Size(27, 24);
			this.ch_patternmatch3.TabIndex = 16;
			this.ch_patternmatch3.Text = "3";
			this.ch_patternmatch3.CheckedChanged += new System.EventHandler(this.ch_patternmatch3_CheckedChanged);
			// 
			// ch_patternmatch1
			// 
			this.ch_patternmatch1.Enabled = false;
			this.ch_patternmatch1.Location = new System.Drawing.Point(8, 24);
			this.ch_patternmatch1.Name = "ch_patternmatch1";
			this.ch_patternmatch1.Size = new System.Drawing.Size(26, 24);
			this.ch_patternmatch1.TabIndex = 15;
			this.ch_patternmatch1.Text = "1";
			this.ch_patternmatch1.CheckedChanged += new System.EventHandler(this.ch_patternmatch1_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 64);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 13;
			this.label1.Text = "Repeat Request";
			// 
			// nvtb_repeat
			// 
			this.nvtb_repeat.BinaryValue = "00000000";
			this.nvtb_repeat.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.DEC;
			this.nvtb_repeat.InputEnabled = true;
			this.nvtb_repeat.Location = new System.Drawing.Point(96, 60);
			this.nvtb_repeat.Name = "nvtb_repeat";
			this.nvtb_repeat.SignificantBits = 8;
			this.nvtb_repeat.Size = new System.Drawing.Size(104, 20);
			this.nvtb_repeat.SupportsMaskChars = false;
			this.nvtb_repeat.TabIndex = 12;
			this.nvtb_repeat.Value = "0";
			this.nvtb_repeat.ValueChanged += new System.EventHandler(this.nvtb_repeat_ValueChanged);
			// 
			// ch_infinite_block_run
			// 
			this.ch_infinite_block_run.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ch_infinite_block_run.Location = new System.Drawing.Point(3, 101);
			this.ch_infinite_block_run.Name = "ch_infinite_block_run";
			this.ch_infinite_block_run.Size = new System.Drawing.Size(216, 16);
			this.ch_infinite_block_run.TabIndex = 12;
			this.ch_infinite_block_run.Text = "Infinite Run";
			this.ch_infinite_block_run.CheckedChanged += new System.EventHandler(this.ch_infinite_block_run_CheckedChanged);
			// 
			// groupBox_data
			// 
			this.groupBox_data.Controls.Add(this.nvtb_internal_address);
			this.groupBox_data.Controls.Add(this.l_mem_length_DW);
			this.groupBox_data.Controls.Add(this.l_mem_length);
			this.groupBox_data.Controls.Add(this.l_mem_address);
			this.groupBox_data.Controls.Add(this.nvtb_length);
			this.groupBox_data.Controls.Add(this.rb_simem_discard);
			this.groupBox_data.Controls.Add(this.rb_gen);
			this.groupBox_data.Controls.Add(this.rb_mem);
			this.groupBox_data.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox_data.Location = new System.Drawing.Point(0, 0);
			this.groupBox_data.Name = "groupBox_data";
			this.groupBox_data.Size = new System.Drawing.Size(222, 144);
			this.groupBox_data.TabIndex = 33;
			this.groupBox_data.TabStop = false;
			this.groupBox_data.Text = "data from/to";
			// 
			// nvtb_internal_address
			// 
			this.nvtb_internal_address.BinaryValue = "0000000000000000000000";
			this.nvtb_internal_address.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
			this.nvtb_internal_address.InputEnabled = true;
			this.nvtb_internal_address.Location = new System.Drawing.Point(56, 80);
			this.nvtb_internal_address.Name = "nvtb_internal_address";
			this.nvtb_internal_address.SignificantBits = 22;
			this.nvtb_internal_address.Size = new System.Drawing.Size(120, 20);
			this.nvtb_internal_address.SupportsMaskChars = false;
			this.nvtb_internal_address.TabIndex = 41;
			this.nvtb_internal_address.Value = "000000";
			this.nvtb_internal_address.ValueChanged += new System.EventHandler(this.nvtb_internal_address_ValueChanged);
			// 
			// l_mem_length_DW
			// 
			this.l_mem_length_DW.Location = new System.Drawing.Point(184, 113);
			this.l_mem_length_DW.Name = "l_mem_length_DW";
			this.l_mem_length_DW.Size = new System.Drawing.Size(32, 16);
			this.l_mem_length_DW.TabIndex = 39;
			this.l_mem_length_DW.Text = "DWs";
			// 
			// l_mem_length
			// 
			this.l_mem_length.Location = new System.Drawing.Point(8, 113);
			this.l_mem_length.Name = "l_mem_length";
			this.l_mem_length.Size = new System.Drawing.Size(48, 16);
			this.l_mem_length.TabIndex = 35;
			this.l_mem_length.Text = "Length:";
			// 
			// l_mem_address
			// 
			this.l_mem_address.Location = new System.Drawing.Point(32, 83);
			this.l_mem_address.Name = "l_mem_address";
			this.l_mem_address.Size = new System.Drawing.Size(24, 16);
			this.l_mem_address.TabIndex = 34;
			this.l_mem_address.Text = "At:";
			// 
			// nvtb_length
			// 
			this.nvtb_length.BinaryValue = "1111101000";
			this.nvtb_length.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.DEC;
			this.nvtb_length.InputEnabled = true;
			this.nvtb_length.Location = new System.Drawing.Point(56, 110);
			this.nvtb_length.Name = "nvtb_length";
			this.nvtb_length.SignificantBits = 10;
			this.nvtb_length.Size = new System.Drawing.Size(120, 20);
			this.nvtb_length.SupportsMaskChars = false;
			this.nvtb_length.TabIndex = 33;
			this.nvtb_length.Value = "1000";
			this.nvtb_length.ValueChanged += new System.EventHandler(this.nvtb_length_ValueChanged);
			// 
			// rb_simem_discard
			// 
			this.rb_simem_discard.Location = new System.Drawing.Point(8, 16);
			this.rb_simem_discard.Name = "rb_simem_discard";
			this.rb_simem_discard.Size = new System.Drawing.Size(160, 16);
			this.rb_simem_discard.TabIndex = 6;
			this.rb_simem_discard.Text = "Single Packet Memory";
			this.rb_simem_discard.CheckedChanged += new System.EventHandler(this.rb_simem_discard_Click);
			// 
			// rb_gen
			// 
			this.rb_gen.Location = new System.Drawing.Point(8, 32);
			this.rb_gen.Name = "rb_gen";
			this.rb_gen.Size = new System.Drawing.Size(160, 16);
			this.rb_gen.TabIndex = 2;
			this.rb_gen.Text = "Data Generator";
			this.rb_gen.CheckedChanged += new System.EventHandler(this.rb_gen_Click);
			// 
			// rb_mem
			// 
			this.rb_mem.Location = new System.Drawing.Point(8, 48);
			this.rb_mem.Name = "rb_mem";
			this.rb_mem.Size = new System.Drawing.Size(112, 16);
			this.rb_mem.TabIndex = 1;
			this.rb_mem.Text = "Data Memory";
			this.rb_mem.CheckedChanged += new System.EventHandler(this.rb_mem_Click);
			// 
			// b_insert_below_line
			// 
			this.b_insert_below_line.Location = new System.Drawing.Point(8, 8);
			this.b_insert_below_line.Name = "b_insert_below_line";
			this.b_insert_below_line.Size = new System.Drawing.Size(32, 32);
			this.b_insert_below_line.TabIndex = 13;
			this.b_insert_below_line.Click += new System.EventHandler(this.b_insert_below_line_Click);
			// 
			// b_delete_line
			// 
			this.b_delete_line.Location = new System.Drawing.Point(8, 88);
			this.b_delete_line.Name = "b_delete_line";
			this.b_delete_line.Size = new System.Drawing.Size(32, 32);
			this.b_delete_line.TabIndex = 12;
			this.b_delete_line.Click += new System.EventHandler(this.b_delete_line_Click);
			// 
			// b_insert_above_line
			// 
			this.b_insert_above_line.Location = new System.Drawing.Point(8, 48);
			this.b_insert_above_line.Name = "b_insert_above_line";
			this.b_insert_above_line.Size = new System.Drawing.Size(32, 32);
			this.b_insert_above_line.TabIndex = 11;
			this.b_insert_above_line.Click += new System.EventHandler(this.b_insert_above_line_Click);
			// 
			// p_action_background
			// 
			this.p_action_background.Controls.Add(this.p_action_behavior);
			this.p_action_background.Controls.Add(this.p_action_request);
			this.p_action_background.Dock = System.Windows.Forms.DockStyle.Left;
			this.p_action_background.Location = new System.Drawing.Point(0, 0);
			this.p_action_background.Name = "p_action_background";
			this.p_action_background.Size = new System.Drawing.Size(48, 512);
			this.p_action_background.TabIndex = 5;
			// 
			// p_action_behavior
			// 
			this.p_action_behavior.Controls.Add(this.b_insert_below_beh_line);
			this.p_action_behavior.Controls.Add(this.b_insert_above_beh_line);
			this.p_action_behavior.Controls.Add(this.b_delete_beh_line);
			this.p_action_behavior.Dock = System.Windows.Forms.DockStyle.Fill;
			this.p_action_behavior.Location = new System.Drawing.Point(0, 128);
			this.p_action_behavior.Name = "p_action_behavior";
			this.p_action_behavior.Size = new System.Drawing.Size(48, 384);
			this.p_action_behavior.TabIndex = 0;
			// 
			// b_insert_below_beh_line
			// 
			this.b_insert_below_beh_line.Location = new System.Drawing.Point(8, 8);
			this.b_insert_below_beh_line.Name = "b_insert_below_beh_line";
			this.b_insert_below_beh_line.Size = new System.Drawing.Size(32, 32);
			this.b_insert_below_beh_line.TabIndex = 12;
			this.b_insert_below_beh_line.Visible = false;
			this.b_insert_below_beh_line.Click += new System.EventHandler(this.b_insert_below_beh_line_Click);
			// 
			// b_insert_above_beh_line
			// 
			this.b_insert_above_beh_line.Location = new System.Drawing.Point(8, 48);
			this.b_insert_above_beh_line.Name = "b_insert_above_beh_line";
			this.b_insert_above_beh_line.Size = new System.Drawing.Size(32, 32);
			this.b_insert_above_beh_line.TabIndex = 12;
			this.b_insert_above_beh_line.Visible = false;
			this.b_insert_above_beh_line.Click += new System.EventHandler(this.b_insert_above_beh_line_Click);
			// 
			// b_delete_beh_line
			// 
			this.b_delete_beh_line.Location = new System.Drawing.Point(8, 88);
			this.b_delete_beh_line.Name = "b_delete_beh_line";
			this.b_delete_beh_line.Size = new System.Drawing.Size(32, 32);
			this.b_delete_beh_line.TabIndex = 12;
			this.b_delete_beh_line.Visible = false;
			this.b_delete_beh_line.Click += new System.EventHandler(this.b_delete_beh_line_Click);
			// 
			// p_action_request
			// 
			this.p_action_request.Controls.Add(this.b_insert_below_line);
			this.p_action_request.Controls.Add(this.b_insert_above_line);
			this.p_action_request.Controls.Add(this.b_delete_line);
			this.p_action_request.Dock = System.Windows.Forms.DockStyle.Top;
			this.p_action_request.Location = new System.Drawing.Point(0, 0);
			this.p_action_request.Name = "p_action_request";
			this.p_action_request.Size = new System.Drawing.Size(48, 128);
			this.p_action_request.TabIndex = 0;
			// 
			// p_requests_background
			// 
			this.p_requests_background.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.p_requests_background.Controls.Add(this.p_requests);
			this.p_requests_background.Controls.Add(this.p_info_background);
			this.p_requests_background.Dock = System.Windows.Forms.DockStyle.Fill;
			this.p_requests_background.Location = new System.Drawing.Point(48, 0);
			this.p_requests_background.Name = "p_requests_background";
			this.p_requests_background.Size = new System.Drawing.Size(440, 512);
			this.p_requests_background.TabIndex = 6;
			// 
			// p_requests
			// 
			this.p_requests.Dock = System.Windows.Forms.DockStyle.Fill;
			this.p_requests.Location = new System.Drawing.Point(0, 0);
			this.p_requests.Name = "p_requests";
			this.p_requests.Size = new System.Drawing.Size(436, 488);
			this.p_requests.TabIndex = 8;
			// 
			// p_info_background
			// 
			this.p_info_background.Controls.Add(this.label5);
			this.p_info_background.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.p_info_background.Location = new System.Drawing.Point(0, 488);
			this.p_info_background.Name = "p_info_background";
			this.p_info_background.Size = new System.Drawing.Size(436, 20);
			this.p_info_background.TabIndex = 5;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(4, 4);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(256, 16);
			this.label5.TabIndex = 15;
			this.label5.Text = "Fields with \"*\" can be set by user.";
			// 
			// RequestSetupChannel
			// 
			this.AutoScroll = true;
			this.Controls.Add(this.p_requests_background);
			this.Controls.Add(this.p_action_background);
			this.Controls.Add(this.p_req_metadata);
			this.Name = "RequestSetupChannel";
			this.Size = new System.Drawing.Size(712, 512);
			this.p_req_metadata.ResumeLayout(false);
			this.p_req_metadata_inner.ResumeLayout(false);
			this.groupBox_repeat_settings.ResumeLayout(false);
			this.p_repeat_background.ResumeLayout(false);
			this.p_repeat_wait.ResumeLayout(false);
			this.groupBox_data.ResumeLayout(false);
			this.p_action_background.ResumeLayout(false);
			this.p_action_behavior.ResumeLayout(false);
			this.p_action_request.ResumeLayout(false);
			this.p_requests_background.ResumeLayout(false);
			this.p_info_background.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public RequestSetupChannel(RequestSetupDisplay rsdisplay, CHANNEL_TYPE channel_type, AgtPCIE.EPCIEHwChannel block_channel)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			cb_wait_repeat.SelectedIndex=0;
			// The pattern checkboxes start enabled here, and combo item 0 is preselected before
			// its change handler is attached, so no edit fires during setup.
			ch_patternmatch_Enabled = true;
			cb_wait_repeat.SelectedIndexChanged +=new EventHandler(this.cb_wait_repeat_SelectedIndexChanged);
			this._displayfather = rsdisplay;
			this._channelType = channel_type;
			this._block_channel = block_channel;
			initIconsAndToolTipTexts();
			
			setIconsAndToolTipTexts();
			switch (ChannelType)
			{
				case CHANNEL_TYPE.BLOCK_CHANNEL : 
					// MaxLines caps inserts and XML loads: 512 lines for a hardware channel and 64
					// for Single Packet.
					this._maxlines=BLOCKCHANNEL_MAX_LINES;
					break;
				case CHANNEL_TYPE.SI_CHANNEL : 
					this._maxlines=SICHANNEL_MIX_LINES;
					break;
			}
			generateHardwareChannelTabs();
			
			DisplayFather.TestFather.Master_AnalyzerControl_Config.MasterAnalyzerControlConfigChange+=new AnalyzerControlConfig.MasterAnalyzerControlConfigChangeHandler(MainAppMasterAnalyzerControlConfigChanged);
		}
		private void generateHardwareChannelTabs()
		{

			//################################################################################################################
			//#                                               PCI INITIALISATIONS                                            #
			//################################################################################################################
			SerialProtocolSuite.Widgets.PacketViewer gb_requestview = 
				new SerialProtocolSuite.Widgets.PacketViewer(SerialProtocolSuite.Widgets.PacketViewerMode.ExerciserMode,HelperFunctions.HelpNamespaceGet()); 
			gb_requestview.Dock = System.Windows.Forms.DockStyle.Fill;
			gb_requestview.Location = new System.Drawing.Point(0, 0);
			gb_requestview.ScaleFactor=1.0f;
			gb_requestview.LineWrap = true;
			SerialProtocolSuite.Communication.ProtocolWrapper gb_wrapper = new SerialProtocolSuite.Communication.ProtocolWrapper();
			gb_requestview.Wrapper = 					gb_wrapper;
			System.Windows.Forms.Panel	gb_panel = new System.Windows.Forms.Panel();
			gb_panel.Dock = System.Windows.Forms.DockStyle.Fill;
			gb_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			gb_panel.Controls.Add(gb_requestview);
			gb_requestview.AllowDrop=true;
			gb_requestview.MouseDown+=new MouseEventHandler(packetviewer_MouseDown);
			gb_requestview.MouseMove+=new MouseEventHandler(packetviewer_MouseMove);
			gb_requestview.MouseUp+=new MouseEventHandler(packetviewer_MouseUp);
			gb_requestview.DragEnter+=new DragEventHandler(packetviewer_DragEnter);
			gb_requestview.DragLeave+=new EventHandler(packetviewer_DragLeave);
			gb_requestview.DragOver+=new DragEventHandler(packetviewer_DragOver);
			gb_requestview.DragDrop+=new DragEventHandler(packetviewer_DragDrop);
			gb_requestview.KeyDown+=new KeyEventHandler(packetviewerKeyDown);
			gb_requestview.QueryContinueDrag+=new QueryContinueDragEventHandler(packetviewer_QueryContinueDrag);
			gb_requestview.GiveFeedback+=new GiveFeedbackEventHandler(packetviewer_giveFeedback);
			SerialProtocolSuite.Widgets.PacketViewer gb_requestbehaviorview = 
				new SerialProtocolSuite.Widgets.PacketViewer(SerialProtocolSuite.Widgets.PacketViewerMode.ExerciserMode,HelperFunctions.HelpNamespaceGet()); 
			gb_requestbehaviorview.Dock = System.Windows.Forms.DockStyle.Fill;
			gb_requestbehaviorview.Location = new System.Drawing.Point(0, 0);
			gb_requestbehaviorview.ScaleFactor=1.0f;
			gb_requestbehaviorview.LineWrap = true;

			SerialProtocolSuite.Communication.ProtocolWrapper gb_behavior_wrapper = new SerialProtocolSuite.Communication.ProtocolWrapper();
			gb_requestbehaviorview.Wrapper = 					gb_behavior_wrapper;
			System.Windows.Forms.Panel	gb_behavior_panel = new System.Windows.Forms.Panel();
			gb_behavior_panel.Dock = System.Windows.Forms.DockStyle.Fill;
			gb_behavior_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			gb_behavior_panel.Controls.Add(gb_requestbehaviorview);
			gb_requestbehaviorview.KeyDown+=new KeyEventHandler(packetviewerKeyDown);
			gb_requestbehaviorview.AllowDrop=true;
			gb_requestbehaviorview.MouseDown+=new MouseEventHandler(packetviewer_MouseDown);
			gb_requestbehaviorview.MouseMove+=new MouseEventHandler(packetviewer_MouseMove);
			gb_requestbehaviorview.MouseUp+=new MouseEventHandler(packetviewer_MouseUp);
			gb_requestbehaviorview.DragEnter+=new DragEventHandler(packetviewer_DragEnter);
			gb_requestbehaviorview.DragLeave+=new EventHandler(packetviewer_DragLeave);
			gb_requestbehaviorview.DragOver+=new DragEventHandler(packetviewer_DragOver);
			gb_requestbehaviorview.DragDrop+=new DragEventHandler(packetviewer_DragDrop);
			
			gb_requestbehaviorview.QueryContinueDrag+=new QueryContinueDragEventHandler(packetviewer_QueryContinueDrag);
			gb_requestbehaviorview.GiveFeedback+=new GiveFeedbackEventHandler(packetviewer_giveFeedback);
	
			System.Windows.Forms.Splitter splitter1 = new System.Windows.Forms.Splitter();
			splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			// The metadata panel is moved from this control into the request group box, next to
			// the request viewer.
			this.Controls.Remove(p_req_metadata);
		
			gb_request = new System.Windows.Forms.GroupBox();
			gb_request.Dock = System.Windows.Forms.DockStyle.Top;
			gb_request.Controls.AddRange(new System.Windows.Forms.Control[] {gb_panel,splitter1,p_req_metadata});			
			gb_request.Resize+=new EventHandler(gb_Request_Resized);
			ChannelContent = new HWChannelContent();
			ChannelContent.pw = gb_wrapper;
			ChannelContent.pv = gb_requestview;
			ChannelContent.beh_pw = gb_behavior_wrapper;
			ChannelContent.beh_pv = gb_requestbehaviorview;
			gb_beh_request = new System.Windows.Forms.GroupBox();
			gb_beh_request.Dock = System.Windows.Forms.DockStyle.Fill;
			gb_beh_request.Controls.Add(gb_behavior_panel);
			
			System.Windows.Forms.Splitter splitter2 = new System.Windows.Forms.Splitter();
			splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.p_requests.Controls.AddRange(new System.Windows.Forms.Control[] { gb_beh_request, splitter2, gb_request});
			if (ChannelType == RequestSetupChannel.CHANNEL_TYPE.BLOCK_CHANNEL)
			{
				this.gb_request.Text = "Request";
				this.gb_beh_request.Text = "Request Behavior";
			}
			if (ChannelType == RequestSetupChannel.CHANNEL_TYPE.SI_CHANNEL)
			{
				this.gb_request.Text = "Request";
				this.gb_beh_request.Text = "Request Behavior";
			}
			this.Resize+=new EventHandler(this_resize_event);
			this_resize_event(this,new System.EventArgs());
			gb_requestview.ConfigurationChangedEvent+=new EventHandler(packetViewerConfigChangedEventFired);
			gb_requestbehaviorview.ConfigurationChangedEvent+=new EventHandler(packetViewerConfigChangedEventFired);
			gb_requestview.FieldClick+=new SerialProtocolSuite.Widgets.PacketViewer.FieldClickHandler(packetviewer_FieldClicked);
			gb_requestbehaviorview.FieldClick+=new SerialProtocolSuite.Widgets.PacketViewer.FieldClickHandler(packetviewer_FieldClicked);
			gb_requestview.FieldDisplayEvent+=new SerialProtocolSuite.Widgets.PacketViewer.FieldDisplayEventHandler(packetviewer_FieldDisplayed);
			gb_requestbehaviorview.FieldDisplayEvent+=new SerialProtocolSuite.Widgets.PacketViewer.FieldDisplayEventHandler(packetviewer_FieldDisplayed);
			gb_requestview.AnalyzerControlEvent+=new SerialProtocolSuite.Widgets.AnalyzerControlEventHandler(packetviewer_AnalyzerControlEvent);
			gb_requestbehaviorview.AnalyzerControlEvent+=new SerialProtocolSuite.Widgets.AnalyzerControlEventHandler(packetviewer_AnalyzerControlEvent);

			fieldvaluecontroller = new SerialProtocolSuite.Widgets.PacketViewerFieldValueController();
			fieldvaluecontroller.ExerciserMode = true;
			fieldvaluecontroller.Dock  = System.Windows.Forms.DockStyle.Bottom;
			fieldvaluecontroller.Name = "gb_FieldValueController";
			// The background panel is refilled so the field value editor sits between the request
			// area and the info bar.
			this.p_requests_background.Controls.Clear();
			this.p_requests_background.Controls.AddRange(new System.Windows.Forms.Control[] {p_requests,fieldvaluecontroller,p_info_background});
			fieldvaluecontroller.fieldValueChanged+=new SerialProtocolSuite.Widgets.PacketViewerFieldValueController.fieldValueChangedEventHandler(fieldvaluecontroller_field_changed);
			//
			// default analyzercontrol for requests
			//
			XmlDocument xd = new XmlDocument();
			// The behaviour viewer layout is rebuilt on every construction. The hidden-field list
			// and summary columns always overwrite any stored values before the configuration is
			// saved back.
			if (isSendImmediateSelected())
			{
				xd.LoadXml(DisplayFather.TestFather.Master_AnalyzerControl_Config.readAnalyzerControlConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.SI_BEHAVIOR_PACKETVIEWER));
				if (xd.SelectSingleNode("Configuration")==null)
					xd.AppendChild(xd.CreateElement("Configuration"));
				XmlNode node = xd.SelectSingleNode("Configuration/PacketViewer");
				if (node==null)
				{
					node = xd.CreateElement("PacketViewer");
					xd.FirstChild.AppendChild(node);
				}
				XmlNode node2 = xd.SelectSingleNode("Configuration/PacketViewer/AgtReqBehavior");
				if (node2==null)
				{
					node2 = xd.CreateElement("AgtReqBehavior");
					node.AppendChild(node2);
				}
				string[] hidden = ((RequestSetupFeatureTableItem)FeatureTable.getFeature(FeatureTable.FEATURES.REQUEST_SETUP)).getBehaviorHiddenFields();
				if (xd.SelectSingleNode(@"Configuration/PacketViewer/AgtReqBehavior/HiddenFields") == null)
				{
					XmlNode elem = xd.CreateElement("HiddenFields");
					elem.InnerText=String.Join(",",hidden);
					node2.AppendChild(elem);
				}
				else
				{
					xd.SelectSingleNode(@"Configuration/PacketViewer/AgtReqBehavior/HiddenFields").InnerText=String.Join(",",hidden);
				}

				
				
				string[] summary = new string[]{"Line No","Errors"};
				if (xd.SelectSingleNode(@"Configuration/PacketViewer/AgtReqBehavior/SummaryFields") == null)
				{
					XmlNode elem = xd.CreateElement("SummaryFields");
					elem.InnerText=String.Join(",",summary);
					node2.AppendChild(elem);
				}
				else
				{
					xd.SelectSingleNode(@"Configuration/PacketViewer/AgtReqBehavior/SummaryFields").InnerText=String.Join(",",summary);
				}

				MemoryStream ms = new MemoryStream();
				xd.Save(ms);
				// GetBuffer returns the whole internal buffer, which can include unused trailing
				// bytes past the saved XML.
				DisplayFather.TestFather.Master_AnalyzerControl_Config.storeAnalyzerConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.SI_BEHAVIOR_PACKETVIEWER,System.Text.Encoding.ASCII.GetString(ms.GetBuffer(), 0, (int)ms.Length));
			}
			else
			{
				xd.LoadXml(DisplayFather.TestFather.Master_AnalyzerControl_Config.readAnalyzerControlConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.BLOCK_BEHAVIOR_PACKETVIEWER));
				if (xd.SelectSingleNode("Configuration")==null)
					xd.AppendChild(xd.CreateElement("Configuration"));
				XmlNode node = xd.SelectSingleNode("Configuration/PacketViewer");
				if (node==null)
				{
					node = xd.CreateElement("PacketViewer");
					xd.FirstChild.AppendChild(node);
				}
				XmlNode node2 = xd.SelectSingleNode("Configuration/PacketViewer/AgtReqBehavior");
				if (node2==null)
				{
					node2 = xd.CreateElement("AgtReqBehavior");
					node.AppendChild(node2);
				}
				string[] hidden = ((RequestSetupFeatureTableItem)FeatureTable.getFeature(FeatureTable.FEATURES.REQUEST_SETUP)).getBehaviorHiddenFields();
				if (xd.SelectSingleNode(@"Configuration/PacketViewer/AgtReqBehavior/HiddenFields") == null)
				{
					XmlNode elem = xd.CreateElement("HiddenFields");
					elem.InnerText=String.Join(",",hidden);
					node2.AppendChild(elem);
				}
				else
				{
					xd.SelectSingleNode(@"Configuration/PacketViewer/AgtReqBehavior/HiddenFields").InnerText=String.Join(",",hidden);
				}

				
				
				string[] columns = ((RequestSetupFeatureTableItem)FeatureTable.getFeature(FeatureTable.FEATURES.REQUEST_SETUP)).getBehaviorColumns();
				if (xd.SelectSingleNode(@"Configuration/PacketViewer/AgtReqBehavior/SummaryFields") == null)
				{
					XmlNode elem = xd.CreateElement("SummaryFields");
					elem.InnerText=String.Join(",",columns);
					node2.AppendChild(elem);
				}
				else
				{
					xd.SelectSingleNode(@"Configuration/PacketViewer/AgtReqBehavior/SummaryFields").InnerText=String.Join(",",columns);
				}

				MemoryStream ms = new MemoryStream();
				xd.Save(ms);
				DisplayFather.TestFather.Master_AnalyzerControl_Config.storeAnalyzerConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.BLOCK_BEHAVIOR_PACKETVIEWER,System.Text.Encoding.ASCII.GetString(ms.GetBuffer(), 0, (int)ms.Length));
			}
			updateAnalyzerConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.REQUEST_PACKETVIEWER);
			updateAnalyzerConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.BLOCK_BEHAVIOR_PACKETVIEWER);
			updateAnalyzerConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.SI_BEHAVIOR_PACKETVIEWER);

			updateEnables();
		}
		private void this_resize_event(object sender, System.EventArgs e)
		{
			this.SuspendLayout();
			int i = this.p_requests.Height/2;
			// The request pane takes half the height, but never less than the metadata panel plus
			// 25 pixels.
			if (i < (p_req_metadata_inner.Height + 25))
				i = p_req_metadata_inner.Height + 25;
			this.gb_request.Height = i;
			this.ResumeLayout(true);
		}
		private void gb_Request_Resized(object sender, System.EventArgs e)
		{
			// The request action panel is never shorter than 216 pixels, so all three buttons stay
			// reachable.
			if (this.gb_request.Height < 216 )
				this.p_action_request.Height = 216;
			else
				this.p_action_request.Height = this.gb_request.Height+15;
		}
		private void fieldvaluecontroller_field_changed(object sender,SerialProtocolSuite.Widgets.PacketViewerFieldValueController.FieldValueChangedArgs e)
		{
			if (fieldvaluecontroller.Wrapper == ChannelContent.pw)
			{
				((PCIExpress.ExerciserGui.Data.Request)ChannelContent.lines[(int)e.FieldPosition.PacketIdx]).importBitStreamFromProtocolWrapper(ChannelContent.pw.CreateBitStream(e.FieldPosition.PacketIdx));
				current_req_line_editing=(int)e.FieldPosition.PacketIdx;
				applyRequestLineChanges();
			}
			else if (fieldvaluecontroller.Wrapper == ChannelContent.beh_pw)
			{

				current_req_beh_line_editing=(int)e.FieldPosition.PacketIdx;
				string value=ChannelContent.beh_pw.GetField(e.FieldPosition.PacketIdx,e.FieldPosition.FieldID,SerialProtocolSuite.ProtocolClasses.DisplayTypes.Binary);
					
				// Spaces are removed from the binary field text before the base-2 parse.
				for (int i=0;i<value.Length;)
					if (value[i] == ' ')
						{
							value = value.Remove(i,1);
						}
					else i++;
						
				uint changeval = Convert.ToUInt32(value,2);
				((PCIExpress.ExerciserGui.Data.TLPReqBehavior)ChannelContent.beh_lines[(int)e.FieldPosition.PacketIdx]).SetValueForField(e.FieldPosition.Name,changeval);

				applyReqBehaviorLineChanges();
			}

		}
		private void packetViewerConfigChangedEventFired(object sender, System.EventArgs e)
		{
			if(sender == ChannelContent.pv)
			{
				if (!packetviewerConfigUpdating)	DisplayFather.TestFather.Master_AnalyzerControl_Config.storeAnalyzerConfiguration(
					AnalyzerControlConfig.AnalyzerControlTypes.REQUEST_PACKETVIEWER, 
					((SerialProtocolSuite.Widgets.PacketViewer)sender).Configuration);
			}
			else if(sender == ChannelContent.beh_pv)
			{
				if (!packetviewerConfigUpdating)
				{
					if (isSendImmediateSelected())
					{
						DisplayFather.TestFather.Master_AnalyzerControl_Config.storeAnalyzerConfiguration(
						AnalyzerControlConfig.AnalyzerControlTypes.SI_BEHAVIOR_PACKETVIEWER, 
						((SerialProtocolSuite.Widgets.PacketViewer)sender).Configuration);
					}
					else
					{
						DisplayFather.TestFather.Master_AnalyzerControl_Config.storeAnalyzerConfiguration(
						AnalyzerControlConfig.AnalyzerControlTypes.BLOCK_BEHAVIOR_PACKETVIEWER, 
						((SerialProtocolSuite.Widgets.PacketViewer)sender).Configuration);	
					}
				}
			}
		}
		private void packetviewer_FieldDisplayed(object sender, SerialProtocolSuite.Widgets.PacketViewer.FieldDisplayEventArgs e)
		{
			if(sender == ChannelContent.pv)
			{
				if (e.PacketIdx < ChannelContent.lines.Count)
				{
					e.FieldValue = ((PCIExpress.ExerciserGui.Data.Request)ChannelContent.lines[(int)e.PacketIdx]).getFieldValue(e.FieldName, e.FieldValue);
					e.FieldName  = ((PCIExpress.ExerciserGui.Data.Request)ChannelContent.lines[(int)e.PacketIdx]).getNewFieldName(e.FieldName);
					e.FieldError = ((PCIExpress.ExerciserGui.Data.Request)ChannelContent.lines[(int)e.PacketIdx]).getNewErrorString(e.FieldName,e.FieldError);
				}
			}
		}
		private void packetviewer_FieldClicked(object sender, SerialProtocolSuite.Widgets.PacketViewer.FieldPosition fp)
		{
			SerialProtocolSuite.Communication.ProtocolWrapper pw = null;
			if (!canStartRequestLineEdit()) 
				return;

			_analyzerControlEventDispatcher.Clear();
			if (sender == ChannelContent.pv)
			{
				_analyzerControlEventDispatcher.Add(ChannelContent.pv);
				pw = ChannelContent.pw;
				PCIExpress.ExerciserGui.Data.Request selected_request = (PCIExpress.ExerciserGui.Data.Request)ChannelContent.lines[(int)fp.PacketIdx];
				// Fields that the request marks as not editable clear the value editor instead of
				// opening it.
				if (!selected_request.isFieldEditable(fp.Name))
				{
					fieldvaluecontroller.ClearValues();
					return;
				}
			}
			else if (sender == ChannelContent.beh_pv)
			{
				_analyzerControlEventDispatcher.Add(ChannelContent.beh_pv);
				pw = ChannelContent.beh_pw;
			}
			if (pw != null)
			{	
				fieldvaluecontroller.Wrapper = pw;
				fieldvaluecontroller.packetviewer_FieldClicked(sender,fp);
			}

		}
		private void MainAppMasterAnalyzerControlConfigChanged(object sender, AnalyzerControlConfig.AnalyzerControlTypes type)
		{
			updateAnalyzerConfiguration(type);
		}
			
		private bool packetviewerConfigUpdating=false;
		public void updateAnalyzerConfiguration(AnalyzerControlConfig.AnalyzerControlTypes type)
		{
			// The flag stops the ConfigurationChangedEvent raised by this assignment from storing
			// the configuration straight back.
			packetviewerConfigUpdating = true;
				
			try
			{
				if (ChannelContent != null)
				{
					string tmp = DisplayFather.TestFather.Master_AnalyzerControl_Config.readAnalyzerControlConfiguration(type);	
					
					if (type == AnalyzerControlConfig.AnalyzerControlTypes.REQUEST_PACKETVIEWER)
					{
						ChannelContent.pv.Configuration = tmp;
					}
					else if(type == AnalyzerControlConfig.AnalyzerControlTypes.BLOCK_BEHAVIOR_PACKETVIEWER)
					{
						// The block and Single Packet behaviour configurations share one viewer.
						// Only the type that matches this channel is applied.
						if (!isSendImmediateSelected())
						{
							ChannelContent.beh_pv.Configuration = tmp;
						}
					}
					else if(type == AnalyzerControlConfig.AnalyzerControlTypes.SI_BEHAVIOR_PACKETVIEWER)
					{
						if (isSendImmediateSelected())
						{
							ChannelContent.beh_pv.Configuration = tmp;
						}
					}
				}
			}
			catch(Exception)
			{
				
			}
			packetviewerConfigUpdating = false;
		}
		//#################################################################################################################	
		//#                                                 END PACKET VIEWER CREATION		                              #
		//#################################################################################################################	
		
		
		//#################################################################################################################
		//#                                                 INITIALISATIONS                                               #
		//#################################################################################################################
		private void initIconsAndToolTipTexts()
		{
			this.b_insert_below_line.ImageList = DisplayFather.MenuImageList;
			this.b_insert_above_line.ImageList = DisplayFather.MenuImageList;
			this.b_delete_line.ImageList = DisplayFather.MenuImageList;
			this.b_insert_below_beh_line.ImageList = DisplayFather.MenuImageList;
			this.b_insert_above_beh_line.ImageList = DisplayFather.MenuImageList;
			this.b_delete_beh_line.ImageList = DisplayFather.MenuImageList;
		}
		private void setIconsAndToolTipTexts()
		{
			this.b_insert_below_line.ImageIndex = 11;
			this.b_insert_above_line.ImageIndex = 12;
			this.b_delete_line.ImageIndex = 13;
			this.b_insert_below_beh_line.ImageIndex = 18;
			this.b_insert_above_beh_line.ImageIndex = 19;
			this.b_delete_beh_line.ImageIndex = 20;
		}
		private string Insert_Below_ToolTip
		{set{toolTip1.SetToolTip(b_insert_below_line,value);}}
		private bool Insert_Below_Enable
		{get{return b_insert_below_line.Enabled;}set{b_insert_below_line.Enabled=value;}}
		private string Insert_Below_Beh_Line_ToolTip
		{set{toolTip1.SetToolTip(b_insert_below_beh_line,value);}}
		private bool Insert_Below_Beh_Line_Enable
		{get{return b_insert_below_beh_line.Enabled;}set{b_insert_below_beh_line.Enabled=value;}}
		private bool Insert_Below_Beh_Line_Visible
		{set{b_insert_below_beh_line.Visible=value;}}
		private string Insert_Above_ToolTip
		{set{toolTip1.SetToolTip(b_insert_above_line,value);}}
		private bool Insert_Above_Enable
		{get{return b_insert_above_line.Enabled;}set{b_insert_above_line.Enabled=value;}}
		private string Insert_Above_Beh_Line_ToolTip
		{set{toolTip1.SetToolTip(b_insert_above_beh_line,value);}}
		private bool Insert_Above_Beh_Line_Enable
		{get{return b_insert_above_line.Enabled;}set{b_insert_above_beh_line.Enabled=value;}}
		private bool Insert_Above_Beh_Line_Visible
		{set{b_insert_above_beh_line.Visible=value;}}
		private string Delete_ToolTip
		{set{toolTip1.SetToolTip(b_delete_line,value);}}
		private bool Delete_Enable
		{get{return b_delete_line.Enabled;}set{b_delete_line.Enabled=value;}}
		private string Delete_Beh_Line_ToolTip
		{set{toolTip1.SetToolTip(b_delete_beh_line,value);}}
		private bool Delete_Beh_Line_Enable
		{get{return b_delete_line.Enabled;}set{b_delete_beh_line.Enabled=value;}}
		private bool Delete_Beh_Line_Visible
		{set{b_delete_beh_line.Visible=value;}}
		private bool p_req_metadata_visible
		{get{return p_req_metadata_inner.Visible;}set{p_req_metadata_inner.Visible=value;}}
		private bool ch_patternmatch_Enabled
		{
			get{return ch_patternmatch1.Enabled;}
			set
			{
				ch_patternmatch1.Enabled=value;
				ch_patternmatch2.Enabled=value;
				ch_patternmatch3.Enabled=value;
				ch_patternmatch4.Enabled=value;
			}
		}
		private bool isSendImmediateSelected()
		{
			return (ChannelType == CHANNEL_TYPE.SI_CHANNEL);
		}
		private void updatePacketViewer(int line)
		{
			// -1 means no line is being edited. An index past the list end is ignored, so a stale
			// index can't throw here.
			if(line==-1) return;
			if(line >= ChannelContent.lines.Count) return;
			byte[] bits = ((PCIExpress.ExerciserGui.Data.Request)ChannelContent.lines[line]).exportBitStreamToProtocolWrapper();
			System.Collections.Hashtable vars = new System.Collections.Hashtable(2);
			ChannelContent.pw.ImportBitStream((uint)line, bits, null, null, 0x00, "PCI Express", vars );
		}
		private void updateBehPacketViewer(int line)
		{
			if(line==-1) return;
			byte[] bits = ((PCIExpress.ExerciserGui.Data.ReqBehavior)ChannelContent.beh_lines[line]).exportBitStreamToProtocolWrapper();
			ChannelContent.beh_pw.ImportBitStream((uint)line, bits, null, null, 0x00,"AgtReqBehavior", getProtocolVars());
		}
		private void update_SI_Menu_Button()
		{
			// Send Immediate is only offered when no send is pending, both lists are non-empty and
			// the test runs online. The SI_Pending setter calls this every time it changes.
			DisplayFather.MI_Send_Immediate_Enabled=(!SI_Pending && ChannelContent.lines.Count > 0 && ChannelContent.beh_lines.Count > 0 && ((DisplayFather.TestFather.TestMode == ExerciserTest.TEST_MODES.TEST_MODE_ONLINE)));
		}
		private void updateEnables()
		{
			
			RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK request_behavior_lock = ((RequestSetupFeatureTableItem)FeatureTable.getFeature(FeatureTable.FEATURES.REQUEST_SETUP)).getLockMode();
			switch (request_behavior_lock)
			{
				case RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK.X_REQ_1_BEH:
					Insert_Below_Beh_Line_Visible = false;
					Insert_Above_Beh_Line_Visible = false;
					Delete_Beh_Line_Visible = false;
					break;
				case RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK.X_REQ_Y_BEH:
					Insert_Below_Beh_Line_Visible = (!isSendImmediateSelected());
					Insert_Above_Beh_Line_Visible = (!isSendImmediateSelected());
					Delete_Beh_Line_Visible = (!isSendImmediateSelected());
					break;
			}
			rb_gen.Visible = ((!isSendImmediateSelected()) && FeatureTable.getFeature(FeatureTable.FEATURES.RESCOURCE_GEN).isVisible());
			this.SuspendLayout();
			// updating blocks the control handlers below, because setting checkboxes and fields
			// programmatically would otherwise be written back into the request as user edits.
			updating=true;

			// Field values stay shown only while the edited line is still the cursor line. When
			// nothing is being edited they are always cleared.
			if (current_req_line_editing != -1 && current_req_line_editing != ChannelContent.pv.CursorPacket)
				fieldvaluecontroller.ClearValues();
			else if (current_req_beh_line_editing != -1 && current_req_beh_line_editing != ChannelContent.beh_pv.CursorPacket)
				fieldvaluecontroller.ClearValues();
			else if (current_req_line_editing == -1 && current_req_beh_line_editing == -1)
				fieldvaluecontroller.ClearValues();


			uint line = ChannelContent.pv.CursorPacket;

			
			// CursorPacket is unsigned, so the comparison also rejects the 0xFFFFFFFF cursor of an
			// empty list.
			if (line < ChannelContent.lines.Count)
			{
				PCIExpress.ExerciserGui.Data.Request selected_request = (PCIExpress.ExerciserGui.Data.Request)ChannelContent.lines[(int)line];
				if ((selected_request.getRequestType() == PCIExpress.ExerciserGui.Data.Request.REQUEST_TYPE.REQUEST_TYPE_TLP))
				{
					p_req_metadata_visible = true;
					
					if (!isSendImmediateSelected())
					{
						groupBox_repeat_settings.Visible = true;
						nvtb_repeat.UInt32Value					= ((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).blockp_REPEAT;
						// Bits 0 to 3 of blockp_PATTERN_TERM map to pattern-match checkboxes 1 to
						// 4.
						ch_patternmatch1.Checked = (((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).blockp_PATTERN_TERM & 0x00000001) == 0x00000001;
						ch_patternmatch2.Checked = (((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).blockp_PATTERN_TERM & 0x00000002) == 0x00000002;
						ch_patternmatch3.Checked = (((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).blockp_PATTERN_TERM & 0x00000004) == 0x00000004;
						ch_patternmatch4.Checked = (((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).blockp_PATTERN_TERM & 0x00000008) == 0x00000008;
						// The wait/repeat codes 4, 5 and 6 map to combo items 1 to 3. Any other
						// value shows as item 0, which cb_wait_repeat_SelectedIndexChanged writes
						// back as 0.
						switch (((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).blockp_WAITREPEAT)
						{
							case 0x00000004 : cb_wait_repeat.SelectedIndex = 1; break;
							case 0x00000005 : cb_wait_repeat.SelectedIndex = 2; break;
							case 0x00000006 : cb_wait_repeat.SelectedIndex = 3; break;
							default 		: cb_wait_repeat.SelectedIndex = 0; break;
						}
						
						// Pattern checkboxes only take part in the two pattern-matched modes. The
						// other modes clear PATTERN_TERM when chosen.
						if (cb_wait_repeat.SelectedIndex == 0)
						{
							ch_patternmatch_Enabled = true;
						}
						else
							if (cb_wait_repeat.SelectedIndex == 1)
							{
								ch_patternmatch_Enabled = true;
							}
							else
							{
								ch_patternmatch_Enabled = false;														
							}
						ch_infinite_block_run.Checked = Repeat==0;
					}
					else
					{
						groupBox_repeat_settings.Visible = false;
					}
					rb_mem.Enabled			= ((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).showDataMemAllowed();
					if (isSendImmediateSelected())
					{
						rb_simem_discard.Text	="Single Packet Memory";
						rb_simem_discard.Enabled= ((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).showDataSiMemAllowed();
					}
					else
					{
						rb_simem_discard.Text	="Discard";
						rb_simem_discard.Enabled= (!((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).isDataToSend());
					}
					rb_gen.Enabled			= ((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).showDataGenAllowed();
					nvtb_internal_address.Enabled = ((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).showIntMemAddressAllowed();
					l_mem_address.Enabled = nvtb_internal_address.Enabled;
		
					if (((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).isDataToSend() )
					{
						this.groupBox_data.Text = "Read Data From ...";
						rb_gen.Text = "Data Generator";
					}
					else
					{
						this.groupBox_data.Text = "Write Data To ...";
						
						rb_gen.Text = "Data Comparator";
					}
					// A message or completion whose FMT bit 1 is clear has its data group
					// disabled. Every other request keeps it enabled.
					if (((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).isMessage()	&& ((((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).blockp_FMT & 0x02) == 0))
					{
						groupBox_data.Enabled = false;
					}
					else
						if (((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).isCompletion() && ((((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).blockp_FMT & 0x02) == 0))
						{
							groupBox_data.Enabled = false;
						}
						else
						{
							groupBox_data.Enabled = true;
						}
					
					if (isSendImmediateSelected())
					{
						switch (((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).blockp_RESOURCE)
						{
							case (uint)AgtPCIE.EPCIESiValResource.EPCIESiValResourceSiMemory :
								this.rb_mem.Checked = true;
								break;
							case (uint)AgtPCIE.EPCIESiValResource.EPCIESiValResourceDiscard :
								this.rb_simem_discard.Checked = true;
								break;
							case (uint)AgtPCIE.EPCIESiValResource.EPCIESiValResourceGen :
								this.rb_gen.Checked = true;
								break;
						}
					}
					else
					{
						switch (((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).blockp_RESOURCE)
						{
							case (uint)AgtPCIE.EPCIEBlockValResource.EPCIEBlockValResourceDataMemory :
								this.rb_mem.Checked = true;
								break;
							case (uint)AgtPCIE.EPCIEBlockValResource.EPCIEBlockValResourceSiMemory :
								this.rb_simem_discard.Checked = true;
								break;
							case (uint)AgtPCIE.EPCIEBlockValResource.EPCIEBlockValResourceGen :
								this.rb_gen.Checked = true;
								break;
						}
					}
					try
					{
						nvtb_internal_address.UInt32Value		= ((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).blockp_INTADDR;
						// The length field width follows the maximum allowed value. For example, a
						// maximum of 1024 is "10000000000" in binary, which gives 11 significant
						// bits.
						nvtb_length.SignificantBits				= (uint)System.Convert.ToString((long)((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).showMaxLengthValue(), 2).Length;
						nvtb_length.UInt32Value					= ((PCIExpress.ExerciserGui.Data.TLPRequest)selected_request).blockp_LEN;	
					}
					catch
					{}
					
					
				}
				else
				{
					p_req_metadata_visible = false;
				}
			}
			else
			{
				p_req_metadata_visible = false;
			}

			Delete_Enable				= false;
			Delete_Beh_Line_Enable		= false;

			if ( (ChannelContent.pv.SelectedPacketIndices != null) && (ChannelContent.pv.SelectedPacketIndices.Length > 0))
			{
				Delete_Enable				= true;
			}
			if ( (ChannelContent.beh_pv.SelectedPacketIndices != null) && (ChannelContent.beh_pv.SelectedPacketIndices.Length > 0))
			{
				Delete_Beh_Line_Enable		= true;
			}
			if (isSendImmediateSelected())
			{
				update_SI_Menu_Button();
				Insert_Below_ToolTip		= LABEL_ADD_BUTTON_SI;
				Delete_ToolTip				= "Delete Packet";
				Insert_Above_ToolTip		= LABEL_INSERT_BUTTON_SI;
			}
			else
			{
				Insert_Below_ToolTip		= LABEL_ADD_LINE_BUTTON_BLOCK;
				Insert_Below_Beh_Line_ToolTip = LABEL_ADD_BEH_LINE_BUTTON_BLOCK;
				Delete_ToolTip				= LABEL_DELETE_LINE_BUTTON_BLOCK;
				Delete_Beh_Line_ToolTip		= LABEL_DELETE_BEH_LINE_BUTTON_BLOCK;
				Insert_Above_ToolTip		= LABEL_INSERT_LINE_BUTTON_BLOCK;
				Insert_Above_Beh_Line_ToolTip		= LABEL_INSERT_BEH_LINE_BUTTON_BLOCK;
				
			}
			// All insert buttons are disabled first and then re-enabled only while the list is
			// below MaxLines. That is 512 for a hardware channel and 64 for Single Packet.
			Insert_Below_Enable = false;
			Insert_Below_Beh_Line_Enable = false;
			Insert_Above_Enable = false;
			Insert_Above_Beh_Line_Enable = false;
			if (ChannelContent.lines.Count < this.MaxLines) Insert_Below_Enable = true;
			if (ChannelContent.beh_lines.Count < this.MaxLines) Insert_Below_Beh_Line_Enable = true;
			if (ChannelContent.lines.Count < this.MaxLines) Insert_Above_Enable = true;
			if (ChannelContent.beh_lines.Count < this.MaxLines) Insert_Above_Beh_Line_Enable = true;

			this.ResumeLayout(false);
			updating=false;
		}
		//#################################################################################################################

		//#################################################################################################################
		//#                                                INCLUDE FUNCTIONS                                              #
		//#################################################################################################################
		private void applyRequestLineChanges()
		{
			fireChangedEvent();
			updatePacketViewer(current_req_line_editing);
			current_req_line_editing=-1;
			updateEnables();
		}
		private void applyReqBehaviorLineChanges()
		{
			fireChangedEvent();
			updateBehPacketViewer(current_req_beh_line_editing);
			current_req_beh_line_editing=-1;
			updateEnables();
		}
		public void updateDisplay()
		{
			// The cursor is pulled back onto the last line when it points past the end. With an
			// empty list the unsigned subtraction gives 0xFFFFFFFF.
			if (ChannelContent.pv.CursorPacket >= ChannelContent.lines.Count) 
				ChannelContent.pv.CursorPacket = (uint)(ChannelContent.lines.Count-1);
			if (ChannelContent.lines.Count > 0)	
			{
				updatePacketViewer(0);
			}
			if (ChannelContent.beh_lines.Count > 0)
			{
				updateBehPacketViewer(0);	
			}
			setIconsAndToolTipTexts();		
			updateEnables();
		}
		private void fireChangedEvent()
		{
			// Changed is set only when someone is subscribed. With no subscriber the edit is not
			// marked as changed.
			if (RequestChannelChanged != null)
			{
				Changed=true;
				RequestChannelChanged(this,new EventArgs());
			}
		}

		//COPY AND PASTE

		//############################################################################
		private void packetviewerKeyDown(object sender, KeyEventArgs e)
		{
			if ((e.KeyCode == Keys.C ) && (e.Control))
			{
				CopyToClipboard((sender == ChannelContent.pv));
				e.Handled=true;
			}
			else if ((e.KeyCode == Keys.V ) && (e.Control))
			{
				IDataObject idata = Clipboard.GetDataObject();

				PasteFromClipboard((string)idata.GetData(typeof(System.String)),(sender == ChannelContent.pv));
				e.Handled=true;
			}
			if (e.KeyCode == Keys.Delete)
			{
				// Delete removes behaviours only in hardware-channel mode. In Single Packet mode
				// they are removed together with their request.
				if (sender == ChannelContent.pv)
				{
					b_delete_line_Click(sender,new EventArgs());
				}
				else if (sender == ChannelContent.beh_pv && !isSendImmediateSelected())
				{
					b_delete_beh_line_Click(sender,new EventArgs());
				}
				e.Handled=true;
			}
				
		}
		private string getCopyContent(bool fromRequests, ref System.Collections.ArrayList l_draggedRequests, ref System.Collections.ArrayList l_draggedBehavior)
		{
			l_draggedRequests.Clear();
			l_draggedBehavior.Clear();
			uint[] selected_requests=null;
			if (fromRequests)
				selected_requests=ChannelContent.pv.SelectedPacketIndices;
			else
				selected_requests=ChannelContent.beh_pv.SelectedPacketIndices;

			if (selected_requests == null)
				return null;

			if (selected_requests.Length == 0) 
				return null;
			// Indices are sorted so the copied text keeps the on-screen order, whatever order the
			// selection was made in.
			Array.Sort(selected_requests);
			try
			{
				System.Text.StringBuilder retval = new System.Text.StringBuilder(1000);
				retval.Append("<PCIEExerciser>\n");
				for (int l_num=0;l_num<selected_requests.Length;l_num++)
				{
					// In Single Packet mode each request is copied with the behaviour at the same
					// index, because the two lists are kept in lockstep there.
					if (this.isSendImmediateSelected())
					{
						retval.Append(((PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[(int)(selected_requests[l_num])]).exportAsXML()+"\n");
						retval.Append(((PCIExpress.ExerciserGui.Data.TLPReqBehavior)ChannelContent.beh_lines[(int)(selected_requests[l_num])]).exportAsXML()+"\n");
						l_draggedRequests.Add((PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[(int)(selected_requests[l_num])]);
						l_draggedBehavior.Add((PCIExpress.ExerciserGui.Data.TLPReqBehavior)ChannelContent.beh_lines[(int)(selected_requests[l_num])]);
					}
					else
					{
						if (fromRequests)
						{
							retval.Append(((PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[(int)(selected_requests[l_num])]).exportAsXML()+"\n");
							l_draggedRequests.Add((PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[(int)(selected_requests[l_num])]);
						}
						else
						{
							retval.Append(((PCIExpress.ExerciserGui.Data.TLPReqBehavior)ChannelContent.beh_lines[(int)(selected_requests[l_num])]).exportAsXML()+"\n");
							l_draggedBehavior.Add((PCIExpress.ExerciserGui.Data.TLPReqBehavior)ChannelContent.beh_lines[(int)(selected_requests[l_num])]);
						}
					}
				}
				retval.Append("</PCIEExerciser>");
				return retval.ToString();
			}
			catch (Exception)
			{
				return null;
			}
		}
		public void CopyToClipboard()
		{
			CopyToClipboard(true);
		}
		public void CopyToClipboard(bool requests)
		{
			// Behaviours can't be copied on their own in Single Packet mode, because requests and
			// behaviours are copied as pairs.
			if (!requests && isSendImmediateSelected())
				return;

			string cdata = getCopyContent(requests, ref draggedRequests, ref draggedBehaviors);
			if (cdata != null)
				Clipboard.SetDataObject(cdata);			
		}
		private bool decodeCopyContentInfoRequestsAndBehavior(SerialProtocolSuite.Widgets.PacketViewer target, string clipboard_content, ref System.Collections.ArrayList reqs, ref System.Collections.ArrayList reqbehs)
		{
			return decodeCopyContentInfoRequestsAndBehavior(target, clipboard_content, ref reqs, ref reqbehs,false);
		}
		private bool decodeCopyContentInfoRequestsAndBehavior(SerialProtocolSuite.Widgets.PacketViewer target, string clipboard_content, ref System.Collections.ArrayList reqs, ref System.Collections.ArrayList reqbehs, bool processmetadata)
		{
			try
			{
				// ######################### XML CONTENT
				if ((clipboard_content.IndexOf("<PCIEExerciser>") != -1) && (clipboard_content.IndexOf("</PCIEExerciser>") != -1))
				{
					XmlValidatingReader reader = null;
					XmlTextReader textreader = new XmlTextReader(new StringReader(clipboard_content));
					// Clearing the resolver on both readers stops the clipboard XML from fetching
					// any external entity or DTD.
					textreader.XmlResolver = null;
					reader = new XmlValidatingReader(textreader);
					reader.XmlResolver = null;
					reader.ValidationType=ValidationType.None;
					while (reader.Read())
					{
						XmlNodeType nType = reader.NodeType;
						if (nType == XmlNodeType.Element) 
						{
							switch (reader.Name)
							{
								case "TLPRequest" :
									PCIExpress.ExerciserGui.Data.TLPRequest request = 
										new PCIExpress.ExerciserGui.Data.TLPRequest(isSendImmediateSelected(), false, true);
									request.importFromXML(reader);
									reqs.Add(request);
								break;
								case "TLPReqBehavior" :
									PCIExpress.ExerciserGui.Data.TLPReqBehavior rb =
										new PCIExpress.ExerciserGui.Data.TLPReqBehavior(isSendImmediateSelected());
									rb.importFromXML(reader);
									reqbehs.Add(rb);
									break;
							}
						}
					}
					// Content is accepted only if it holds at least one item of the kind the
					// target viewer shows. Drag feedback relies on this to refuse a wrong drop.
					if ((target == ChannelContent.beh_pv) && reqbehs.Count == 0)
						return false;
					if ((target == ChannelContent.pv) && reqs.Count == 0)
						return false;
					return true;
				}
				else
				{
					// #########################  Others Content
					if (target == ChannelContent.beh_pv )
						return false;
					int origin = 0;
					
					string[] lines = new string[1];
					lines[0]= clipboard_content;
					try
					{
						lines = clipboard_content.Split('\n');
					}
					catch (Exception)
					{

					}

					System.Collections.ArrayList plist = new System.Collections.ArrayList(10);
					System.Collections.ArrayList plist_respl = new System.Collections.ArrayList(10);
					System.Collections.ArrayList plist_resval = new System.Collections.ArrayList(10);
					clipboard_content="";
					foreach (string lit in lines )
					{
						if (lit.StartsWith("PCI Express Protocol Data v1.0"))
						{
							origin = 1; // generic_pci
							clipboard_content = clipboard_content + lit + "\n";
						}
								
						// origin 2 is set only when the SET:Protocol value starts with "PCI
						// Express". BIN lines are decoded only while origin is 2.
						if (lit.StartsWith("SET:Protocol=")) 
						{
							if (lit.Substring(lit.IndexOf("=") + 1).StartsWith("PCI Express"))
							{
								origin = 2; //pci express
							}
							else
							{
								origin = 1; // generic_pci
							}
							clipboard_content = clipboard_content + lit + "\n";
						}
								
						if ((lit.StartsWith("BIN:")) && (origin == 2) )
						{  
							string[] parsed = new string[1];
							parsed[0] = lit;
							
							try
							{
								parsed = lit.Split(',');
							}
							catch (Exception)
							{

							}
							int p_offset = 0;
							// A 7-field BIN line has one extra leading field, so the length and
							// data columns shift right by one. With 6 fields they are at indices 4
							// and 5.
							if (parsed.Length == 7)
							{
								p_offset = 1;
							}
							// sum of binary bytes stored in bit list count
							int p_length = int.Parse(parsed[4 + p_offset]);
							byte[] p_bits = new byte[p_length];
							//convert from character to bit
							byte[] p_bit_list = new byte[parsed[5 + p_offset].Length * 4];
							try
							{
								for (int i_fill = 0; i_fill < parsed[5 + p_offset].Length; i_fill++) 
								{
									SerialProtocolSuite.ProtocolClasses.GlobalFunctions.HexCharToBinaryByteArray[(byte)parsed[5 + p_offset][i_fill]].CopyTo(p_bit_list, i_fill * 4);
								} 
							}
							catch (Exception)
							{
							}

							// If p_length is larger than the decoded bit count, Array.Copy throws.
							// The outer catch then rejects the whole clipboard content.
							Array.Copy(p_bit_list, 0, p_bits, 0, p_length);
							PCIExpress.ExerciserGui.Data.TLPRequest p = new PCIExpress.ExerciserGui.Data.TLPRequest(isSendImmediateSelected(), false, true);
							byte[] resources_list = null;
							try
							{
								p.importBitStreamFromProtocolWrapper(p_bits, out resources_list, true);
								plist.Add(p);
								plist_respl.Add(resources_list);
								plist_resval.Add ((resources_list != null));
								clipboard_content = clipboard_content + lit + "\n";
							}
							catch (PCIExpress.ExerciserGui.Data.Request.NotSupportedBitStreamException)
							{
							}
						}

								
					}
					// if PCI Express content does not exist then return
					if (plist.Count == 0) return false;
					// if Ask For Meta Content, then call Question Game dialog

					if (processmetadata && plist.Count > 0)
					{
						// ############################
						// create a list of requests and boolean pl

						PCIExpress.ExerciserGui.Data.TLPRequest[] plist_req = new PCIExpress.ExerciserGui.Data.TLPRequest[plist.Count];
						bool[] plist_resval_req			   = new bool[plist_resval.Count];
						byte[][] plist_respl_req = new byte[plist_respl.Count][];
						for (int conv = 0; conv < plist_req.Length;conv++)
						{
							plist_req[conv] = (PCIExpress.ExerciserGui.Data.TLPRequest)plist[conv];
							plist_resval_req[conv] = (bool) plist_resval[conv];
							plist_respl_req[conv] = (byte[])plist_respl[conv];

						}

						ProcessRequestMetaDataForm frm = new ProcessRequestMetaDataForm(DisplayFather.TestFather, isSendImmediateSelected());
						if (!frm.initData(clipboard_content, ref plist_req, plist_resval_req))
							return false;

						if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							// pasteval is indexed by position in the list after any subset is
							// picked in the dialog. So the selected arrays are rebuilt first and
							// then indexed the same way.
							bool[] pasteval = frm.getCopyPayloadAction();
							if (frm.SelectedPackets.Length < plist_req.Length)
							{
								uint[] selpack = frm.SelectedPackets;
								byte[][] new_plist_respl_req = new byte[selpack.Length][];
								bool[] new_plist_resval_req = new bool[selpack.Length];
								PCIExpress.ExerciserGui.Data.TLPRequest[] new_plist_req = new PCIExpress.ExerciserGui.Data.TLPRequest[selpack.Length];
								for (int selIdx=0;selIdx<selpack.Length;selIdx++)
								{
									new_plist_respl_req[selIdx] = plist_respl_req[(selpack[selIdx])];
									new_plist_resval_req[selIdx] = plist_resval_req[(selpack[selIdx])];
									new_plist_req[selIdx] = plist_req[(selpack[selIdx])];

								}
								plist_respl_req = new_plist_respl_req;
								plist_resval_req = new_plist_resval_req;
								plist_req = new_plist_req;

							}
							for (int p_cnt = 0; p_cnt < plist_req.Length;p_cnt++)
							{
								// Payload is handed on only when the user asked for it and the
								// line carried resource data. It is handed on only for the memory
								// resource type of the current mode.
								if ((pasteval[p_cnt]) && (plist_resval_req[p_cnt]))
								{
									if (isSendImmediateSelected())
									{
										switch ((AgtPCIE.EPCIESiValResource)((uint)plist_req[p_cnt].blockp_RESOURCE))
										{
											case AgtPCIE.EPCIESiValResource.EPCIESiValResourceSiMemory :
												DisplayFather.TestFather.getFriendInformation(ExerciserTest.TEST_PAGE.TEST_PAGE_MEMORY, new object [] { 1, (int)plist_req[p_cnt].blockp_INTADDR, plist_respl_req[p_cnt] });
												break;
										}
									}
									else
									{
										switch ((AgtPCIE.EPCIEBlockValResource)((uint)plist_req[p_cnt].blockp_RESOURCE))
										{
											case AgtPCIE.EPCIEBlockValResource.EPCIEBlockValResourceDataMemory :
												DisplayFather.TestFather.getFriendInformation(ExerciserTest.TEST_PAGE.TEST_PAGE_MEMORY, new object [] { 1, (int)plist_req[p_cnt].blockp_INTADDR, plist_respl_req[p_cnt] });
												break;
										}
									}
								}
								reqs.Add(plist_req[p_cnt]);
							}
							return true;
						}
						else
							return false;
					}


					foreach (PCIExpress.ExerciserGui.Data.TLPRequest v in plist)
						reqs.Add(v);
					return true;
				}
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e);
				return false;
			}
		}
		private void pasteCopyContent(bool requests, string clipboard_content, int inspos)
		{
			try
			{
				System.Collections.ArrayList image_ptv_list = new ArrayList(5);
				System.Collections.ArrayList image_ptv_rb_list = new ArrayList(5);
				SerialProtocolSuite.Widgets.PacketViewer key = requests ? ChannelContent.pv : ChannelContent.beh_pv;
				if (!decodeCopyContentInfoRequestsAndBehavior(key, clipboard_content, ref image_ptv_list, ref image_ptv_rb_list,true))
				{
					// A rejected paste is signalled with this exception, which the catch below
					// swallows. A failed paste changes nothing and shows nothing.
					throw new Exception("illegal content in clipboard for PCIE requests and behaviors");
				}
				if (isSendImmediateSelected())
				{
					// Single Packet pastes insert a request and a behaviour at the same position.
					// A missing behaviour is replaced by a default one, so the lists stay paired.
					for (int imlist=0;imlist<image_ptv_list.Count;imlist++)
					{
						PCIExpress.ExerciserGui.Data.TLPRequest p = (PCIExpress.ExerciserGui.Data.TLPRequest)image_ptv_list[imlist];
						PCIExpress.ExerciserGui.Data.TLPReqBehavior b = null;
						if (image_ptv_rb_list.Count >imlist) 
							b = (PCIExpress.ExerciserGui.Data.TLPReqBehavior)image_ptv_rb_list[imlist];
						else 
							b = new PCIExpress.ExerciserGui.Data.TLPReqBehavior(true);
		 						
						ChannelContent.lines.Insert(inspos,p);
						ChannelContent.pw.InsertPacket((uint)inspos, packet_nr_id++, p.exportBitStreamToProtocolWrapper(),null,0,"PCI Express",getProtocolVars());
						ChannelContent.beh_lines.Insert(inspos,b);
						// inspos is advanced only after the behaviour insert, so each request and
						// its behaviour share one index.
						ChannelContent.beh_pw.InsertPacket((uint)(inspos++), packet_nr_id++, b.exportBitStreamToProtocolWrapper(),null,0,"AgtReqBehavior", getProtocolVars());
					}
					if (image_ptv_list.Count > 0)
						applyRequestLineChanges();
				}					
				else
				{
					if ((requests) && (image_ptv_list.Count > 0))
					{
						foreach (PCIExpress.ExerciserGui.Data.TLPRequest p in image_ptv_list)
						{
							ChannelContent.lines.Insert(inspos,p);
							ChannelContent.pw.InsertPacket((uint)(inspos++), packet_nr_id++, p.exportBitStreamToProtocolWrapper(),null,0,"PCI Express",getProtocolVars()); 
						}
						RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK request_behavior_lock = ((RequestSetupFeatureTableItem)FeatureTable.getFeature(FeatureTable.FEATURES.REQUEST_SETUP)).getLockMode();
						switch (request_behavior_lock)
						{
							case RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK.X_REQ_1_BEH:
								// Under the one-behaviour lock a paste into an empty behaviour
								// list also creates the single required behaviour.
								if (ChannelContent.beh_lines.Count == 0)
								{
									insert_beh_line_do(true,0);
								}
								break;
						} 
						applyRequestLineChanges();
					}
					else if ((!requests) && (image_ptv_rb_list.Count > 0))
					{
						foreach (PCIExpress.ExerciserGui.Data.TLPReqBehavior b in image_ptv_rb_list)
						{
							ChannelContent.beh_lines.Insert(inspos,b);
							ChannelContent.beh_pw.InsertPacket((uint)(inspos++), packet_nr_id++, b.exportBitStreamToProtocolWrapper(),null,0,"AgtReqBehavior", getProtocolVars());
						}
						applyRequestLineChanges();
					}
				}
			}
			catch (Exception )
			{
			}
		}
		public void PasteFromClipboard(string content)
		{
			PasteFromClipboard(content, true);
		}
		public void PasteFromClipboard(string content, bool requests)
		{

			// Behaviours can't be pasted on their own in Single Packet mode, because they are tied
			// one-to-one to requests.
			if (!requests && isSendImmediateSelected())
				return;

			if (!isSendImmediateSelected() && !requests)
			{
				// block transfer behaviour could not be inserted and pasted because number of requests = 1
				RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK request_behavior_lock = ((RequestSetupFeatureTableItem)FeatureTable.getFeature(FeatureTable.FEATURES.REQUEST_SETUP)).getLockMode();
				if (request_behavior_lock == RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK.X_REQ_1_BEH)
					return;
			}
			uint[] selected;
			int inspos=0;
			if (requests)
			{
				selected = ChannelContent.pv.SelectedPacketIndices;
				// A paste goes in front of the first selected packet. With no selection it is
				// appended at the end.
				if (selected.Length > 0)
					inspos = (int)selected[0];
				else 
					inspos = ChannelContent.lines.Count;
			}
			else
			{
				selected = ChannelContent.beh_pv.SelectedPacketIndices;
				if (selected.Length > 0)
					inspos = (int)selected[0];
				else 
					inspos = ChannelContent.beh_lines.Count;
			}
			pasteCopyContent(requests,content,inspos);
		}

		private void packetviewer_DragEnter(object sender, DragEventArgs e)
		{
			System.Collections.ArrayList dummy1=new System.Collections.ArrayList();
			System.Collections.ArrayList dummy2=new System.Collections.ArrayList();
			if (!decodeCopyContentInfoRequestsAndBehavior((SerialProtocolSuite.Widgets.PacketViewer)sender, 
				(string)e.Data.GetData(typeof(System.String)), ref dummy1, ref dummy2))
			{
				e.Effect = DragDropEffects.None;
			}
			else
			{
				// KeyState bit 8 is the Ctrl key. Within one viewer Ctrl means copy. Between the
				// request and behaviour viewers the meaning flips, so a plain drag copies and Ctrl
				// moves.
				bool copy = ((e.KeyState & 8) == 8);
				if (local_destination_packetviewer != local_source_packetviewer)
					copy = !copy;
				if (copy)
					e.Effect = DragDropEffects.Copy;
				else
					e.Effect = DragDropEffects.Move;						
			}
			((SerialProtocolSuite.Widgets.PacketViewer)sender).DragInProgress = true;
			local_destination_packetviewer = (SerialProtocolSuite.Widgets.PacketViewer)sender;
			((SerialProtocolSuite.Widgets.PacketViewer)sender).Invalidate();
		}
		private void packetviewer_DragLeave(object sender, System.EventArgs e)
		{
			((SerialProtocolSuite.Widgets.PacketViewer)sender).DragInProgress = false;
			local_destination_packetviewer = null;
		}
		private void packetviewer_DragOver(object sender, DragEventArgs e)
		{
			local_destination_packetviewer = (SerialProtocolSuite.Widgets.PacketViewer)sender;
			System.Collections.ArrayList dummy1=new System.Collections.ArrayList();
			System.Collections.ArrayList dummy2=new System.Collections.ArrayList();
			if (decodeCopyContentInfoRequestsAndBehavior(
				(SerialProtocolSuite.Widgets.PacketViewer)sender, (string)e.Data.GetData(typeof(System.String)), ref dummy1, ref dummy2))
			{
				// The effect is chosen here the same way as in DragEnter, because the key state
				// can change while dragging.
				bool copy = ((e.KeyState & 8) == 8);
				if (local_destination_packetviewer != local_source_packetviewer)
					copy = !copy;
				if (copy)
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
		private void packetviewer_DragDrop(object sender, DragEventArgs e)
		{
			((SerialProtocolSuite.Widgets.PacketViewer)sender).DragInProgress = false;
			if (e.Data != null)
			{
				if (sender == ChannelContent.pv)
				{
					uint inspos = ((SerialProtocolSuite.Widgets.PacketViewer)sender).SeparatorBeforeIdx;
					// 0xFFFFFFFF means no separator is under the drop point, so the content is
					// appended.
					if (inspos != 0xFFFFFFFF)
						pasteCopyContent(true, (string)e.Data.GetData(typeof(System.String)), (int)inspos);
					else
						pasteCopyContent(true, (string)e.Data.GetData(typeof(System.String)), ChannelContent.lines.Count);			
				}
				else
				{
					if (sender == ChannelContent.beh_pv)
					{
						uint inspos = ((SerialProtocolSuite.Widgets.PacketViewer)sender).SeparatorBeforeIdx;
						if (inspos != 0xFFFFFFFF)
							pasteCopyContent(false, (string)e.Data.GetData(typeof(System.String)), (int)inspos);
						else
							pasteCopyContent(false, (string)e.Data.GetData(typeof(System.String)), ChannelContent.beh_lines.Count);			
					}

				}
				// A move inside one viewer removes the originals here, after the paste, by object
				// identity. The pasted objects are freshly parsed copies, so the originals are the
				// ones found.
				if ((local_source_packetviewer == local_destination_packetviewer) &&(e.Effect == DragDropEffects.Move))
				{
					clearDraggedObjectsFromSource(draggedRequests,draggedBehaviors);
				}					
			}
			local_destination_packetviewer = null;
			local_source_packetviewer = null;
		}
		private void packetviewer_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			Mouse_Down_X = e.X;
			Mouse_Down_Y = e.Y;
		}
		private int Mouse_Down_X = -1;
		private int Mouse_Down_Y = -1;
		private void packetviewer_MouseUp(object sender, MouseEventArgs e)
		{
			Mouse_Down_X = -1;
			local_source_packetviewer = null;
		}

		private void packetviewer_MouseMove(object sender, MouseEventArgs e)
		{
			SerialProtocolSuite.Widgets.PacketViewer pv = (SerialProtocolSuite.Widgets.PacketViewer)sender;
			int DRAG_TOLERANCE = 5;
			// A drag starts only after the mouse moves more than 5 pixels on both axes from the
			// press point. A purely horizontal or purely vertical move never starts one.
			if (Mouse_Down_X != -1)
			if (Math.Abs(Mouse_Down_X - e.X) > DRAG_TOLERANCE  && Math.Abs(Mouse_Down_Y - e.Y) > DRAG_TOLERANCE )
			{
				if (pv.SelectedPacketIndices.Length > 0)
				{
					if (pv.IsPacketUnderMouse())
					{
						string cdata=null;
						if (pv == ChannelContent.pv)
						{
							cdata = getCopyContent(true, ref draggedRequests,ref draggedBehaviors);
						}
						else
						{
							cdata = getCopyContent(false, ref draggedRequests, ref draggedBehaviors);
						}
						if (cdata != null)
						{
							local_source_dragdrop_effect = DragDropEffects.None;
							local_source_packetviewer = pv;
							pv.DoDragDrop(cdata, DragDropEffects.Copy | DragDropEffects.Move);
						}
					}
				}
				// The press point is reset after the first threshold crossing, so one press starts
				// at most one drag attempt.
				Mouse_Down_X = -1;
			}
		}

		System.Collections.ArrayList draggedRequests = 
			new System.Collections.ArrayList(5);
		System.Collections.ArrayList draggedBehaviors = 
			new System.Collections.ArrayList(5);
		private void clearDraggedObjectsFromSource(System.Collections.ArrayList l_draggedRequests, System.Collections.ArrayList l_draggedBehavior)
		{
			int number;
			foreach(PCIExpress.ExerciserGui.Data.TLPRequest currReq in l_draggedRequests)
			{
				// IndexOf is taken before the object is removed from lines, so the wrapper packet
				// and the list entry stay aligned. An object that is no longer present gives -1,
				// which becomes uint.MaxValue.
				number = ChannelContent.lines.IndexOf(currReq);
				ChannelContent.pw.RemovePacket((uint)number);
				ChannelContent.lines.Remove(currReq);
			}
			foreach(PCIExpress.ExerciserGui.Data.TLPReqBehavior currReqBehavior in l_draggedBehavior)
			{
				number = ChannelContent.beh_lines.IndexOf(currReqBehavior);
				ChannelContent.beh_pw.RemovePacket((uint)number);
				ChannelContent.beh_lines.Remove(currReqBehavior);
			}

			
		}

		private void packetviewer_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			switch (e.Action)
			{
				case DragAction.Continue :
					break;
				case DragAction.Drop :
					// A move between different viewers removes the originals from the source side
					// when the drop happens. The effect seen last in GiveFeedback decides whether
					// it was a move.
					if (local_source_dragdrop_effect == DragDropEffects.Move)
						if (local_source_packetviewer != local_destination_packetviewer)
						{
							clearDraggedObjectsFromSource(draggedRequests,draggedBehaviors);
						}
					break;
				case DragAction.Cancel :
					local_source_packetviewer = null;
					local_destination_packetviewer = null;
					break;
			}
		}
		private void packetviewer_giveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			local_source_dragdrop_effect = e.Effect;
		}
		private SerialProtocolSuite.Widgets.PacketViewer local_source_packetviewer = null;
		private SerialProtocolSuite.Widgets.PacketViewer local_destination_packetviewer = null;
		private DragDropEffects local_source_dragdrop_effect = DragDropEffects.None;

		public bool containsCompletion()
		{
			foreach(PCIExpress.ExerciserGui.Data.TLPRequest curr in ChannelContent.lines)
			{
				if(curr.isCompletion()) return true;
			}
			return false;
		}
		//#################################################################################################################

		SerialProtocolSuite.Widgets.PacketViewerConfigEventDispatcher _analyzerControlEventDispatcher = new SerialProtocolSuite.Widgets.PacketViewerConfigEventDispatcher();

		//#################################################################################################################
		//#                                                     HANDLER                                                   #
		//#################################################################################################################

		private bool canStartRequestLineEdit()
		{
			// Edits are refused while updateEnables is filling the controls, and also when the
			// cursor is not on an existing request.
			if(updating == true) return false;
			if (ChannelContent == null) return false;
			if (ChannelContent.pv == null) return false;

			this.current_req_line_editing=(int)ChannelContent.pv.CursorPacket;
			if(this.current_req_line_editing < 0) return false;
			if(this.current_req_line_editing >= ChannelContent.lines.Count) return false;
			return true;
		}

		public void write_RequestAndBehaviorLines()
		{

			// Check if process (Action) is caller than init progress
			bool progress_by_self = DisplayFather.TestFather.ProgressF.startProgress("Write Requestor Block Transfer Memory To Hardware",10,true);
			if (isSendImmediateSelected())
			{
				write_SIRequestAndBehavior_nonthreading();
			}
			else
			{
				write_RequestAndBehaviorLines_nonthreading();
			}
			// stop progress
			if (progress_by_self)
				DisplayFather.TestFather.ProgressF.stopProgress();
		}

		private void write_RequestAndBehaviorLines_nonthreading()
		{
			AgtPCIE.AgtPCIEExerciser e;
			int handle;
			
			try
			{
				e = (AgtPCIE.AgtPCIEExerciser)DisplayFather.TestFather.Exerciser;
				handle =  DisplayFather.TestFather.PortHandle;
				// delete existing lines
				if (!DisplayFather.TestFather.ProgressF.nextStep("Deleting Old Requests Of " + ChannelTitle))
					throw new UserCancelException();
				int del_line_max = e.BlockLineCountGet(handle, BlockChannel);
				// Deletes from index del_line_max down to 0, so the count returned by
				// BlockLineCountGet is also passed as an index. Going from the top keeps the lower
				// indices valid while lines are removed.
				for(int l_remove=del_line_max;l_remove>=0;l_remove--)
					e.BlockLineDelete(handle, BlockChannel, l_remove);

				if (!DisplayFather.TestFather.ProgressF.nextStep("Deleting Old Behaviors Of " + ChannelTitle))
					throw new UserCancelException();
				int del_beh_line_max = e.ReqBehLineCountGet(handle, BlockChannel);
				// Behaviour lines are cleared the same way, top index first, starting at the
				// reported count.
				for(int l_remove=del_beh_line_max;l_remove>=0;l_remove--)
					e.ReqBehLineDelete(handle, BlockChannel, l_remove);

				if (ChannelContent.lines.Count > 0)						
				{
					if (!DisplayFather.TestFather.ProgressF.nextStep("Write " + ChannelContent.lines.Count + " Request(s) Of " + ChannelTitle))
						throw new UserCancelException();
					for (int l_line = 0; l_line < ChannelContent.lines.Count;l_line++)
					{
						((PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[l_line]).insertLineToMemory(e,handle,BlockChannel,l_line);
					}
					// The valid line window is set to 0 through Count-1 and only then is the block
					// generator enabled. With no requests the generator is disabled instead, so
					// stale lines are never run.
					e.BlockGenSet(handle, BlockChannel, AgtPCIE.EPCIEBlockGen.EPCIEBlockGenFirstValidLineNumber, 0);
					e.BlockGenSet(handle, BlockChannel, AgtPCIE.EPCIEBlockGen.EPCIEBlockGenLastValidLineNumber, ChannelContent.lines.Count-1);
					e.BlockGenSet(handle, BlockChannel, AgtPCIE.EPCIEBlockGen.EPCIEBlockGenEnable, 1);
				}
				else	
				{
					e.BlockGenSet(handle, BlockChannel, AgtPCIE.EPCIEBlockGen.EPCIEBlockGenEnable, 0);
				}
							
				if (ChannelContent.beh_lines.Count > 0)
				{
					if (!DisplayFather.TestFather.ProgressF.nextStep("Write " + ChannelContent.beh_lines.Count + " Behavior(s) Of " + ChannelTitle))
						throw new UserCancelException();
					for (int l_line = 0; l_line < ChannelContent.beh_lines.Count;l_line++)
					{
						((PCIExpress.ExerciserGui.Data.TLPReqBehavior)ChannelContent.beh_lines[l_line]).insertLineToMemory(e,handle,BlockChannel,l_line);
					}
					// Only the valid window is set for behaviours. If no behaviours exist,
					// whatever window the hardware already held is left unchanged.
					e.ReqBehGenSet(handle, BlockChannel, AgtPCIE.EPCIEReqBehGen.EPCIEReqBehGenFirstValidLineNumber, 0);
					e.ReqBehGenSet(handle, BlockChannel, AgtPCIE.EPCIEReqBehGen.EPCIEReqBehGenLastValidLineNumber, ChannelContent.beh_lines.Count-1);
				}	
				// Repeat is written even when there are no requests. Zero is the value the
				// Infinite Run checkbox sets.
				e.BlockGenSet(handle, BlockChannel, AgtPCIE.EPCIEBlockGen.EPCIEBlockGenRepeat, Repeat);
			}
			catch (UserCancelException )
			{
			}
			catch(Exception e1)
			{
				bool somethinghandled=false;
				if (e1 is COMException)
				{
					COMException ce = (COMException)e1;
					// The two COM error codes get dedicated messages: one for writing while
					// running and one for an invalid clock. Any other failure falls through to the
					// generic message.
					if (ce.ErrorCode == -2147220975)
					{
						MessageBox.Show(this.ParentForm,"Unable to write Block Transfer Memory to Hardware\nBlock Transfer Memory cannot be written while Exerciser is running!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						somethinghandled=true;
					}
					else if (ce.ErrorCode == -2147220982)
					{
						MessageBox.Show(this.ParentForm,"Unable to write Block Transfer Memory to Hardware\nClock is invalid!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						somethinghandled=true;
					} 
				}
				if (!somethinghandled)
					MessageBox.Show(this.ParentForm,"Unable to write Block Transfer Memory to Hardware","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		private bool write_SIRequestAndBehavior_nonthreading()
		{
			uint lnr;
			try
			{
				lnr = ChannelContent.pv.CursorPacket;
				if (!DisplayFather.TestFather.ProgressF.nextStep("Write Single Packet To Hardware"))
					throw new UserCancelException();

				// LastSIRequest is set before the hardware write. Both catch paths clear it, so
				// only a packet whose request and behaviour writes returned zero stays recorded.
				LastSIRequest = ((PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[(int)lnr]);
				// A nonzero return from either SI write is turned into an exception, so the caller
				// sees false and no send is issued.
				if (((PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[(int)lnr]).writeLineToSIMemory(DisplayFather.TestFather.Exerciser, DisplayFather.TestFather.PortHandle) != 0)
					throw new Exception();
				if (((PCIExpress.ExerciserGui.Data.TLPReqBehavior)ChannelContent.beh_lines[(int)lnr]).writeLineToSIMemory(DisplayFather.TestFather.Exerciser, DisplayFather.TestFather.PortHandle) != 0)
					throw new Exception();
			}
			catch (UserCancelException )
			{
				LastSIRequest = null;
				return false;
			}
			catch(Exception e1)
			{
				bool somethinghandled=false;
				LastSIRequest = null;

				if (e1 is COMException)
				{
					COMException ce = (COMException)e1;
					if (ce.ErrorCode == -2147220975)
					{
						System.Windows.Forms.MessageBox.Show(this.ParentForm,"Unable to write Single Packet to Hardware\nSingle Packet cannot be written while Exerciser is running!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						somethinghandled=true;
					}
					else if (ce.ErrorCode == -2147220982)
					{
						System.Windows.Forms.MessageBox.Show(this.ParentForm,"Unable to write Single Packet to Hardware\nClock is invalid!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						somethinghandled=true;

					}
				}
				if (!somethinghandled)
					System.Windows.Forms.MessageBox.Show(this.ParentForm,"Unable to write Single Packet to Hardware!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
			return true;

		}
		public void read_RequestAndBehaviorLines()
		{
			// As in write_RequestAndBehaviorLines, the progress is stopped here only when this
			// call started it.
			bool progress_by_self = false;
			try
			{

				progress_by_self = DisplayFather.TestFather.ProgressF.startProgress("Read Block Transfer Memory From Hardware",10,true);
				if (isSendImmediateSelected())
					read_SI_RequestAndBehavior_nonthreading();
				else
					read_RequestAndBehaviorLines_nonthreading();
			}
			catch(Exception)
			{
				System.Windows.Forms.MessageBox.Show(this.ParentForm,"Unable to read Single Packet from Hardware!","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			if (progress_by_self)
				DisplayFather.TestFather.ProgressF.stopProgress();
		}

		private void read_RequestAndBehaviorLines_nonthreading()
		{
			try
			{
				resetContent();
				AgtPCIE.AgtPCIEExerciser e = DisplayFather.TestFather.Exerciser;
				int handle =  DisplayFather.TestFather.PortHandle;
				int num_lines = e.BlockLineCountGet(DisplayFather.TestFather.PortHandle,BlockChannel);
				int num_behav_lines = e.ReqBehLineCountGet(DisplayFather.TestFather.PortHandle,BlockChannel);
				if (num_lines > 0)			
				{
					if (!DisplayFather.TestFather.ProgressF.nextStep("Read " + num_lines + " BlockLine(s) Of " + ChannelTitle))
						throw new UserCancelException();
					for (int l_line = 0;l_line < num_lines;l_line++)
					{
						PCIExpress.ExerciserGui.Data.TLPRequest l_request = new PCIExpress.ExerciserGui.Data.TLPRequest(false, false);
						// A nonzero read result aborts the whole read. Lines already read stay in
						// the lists.
						if (l_request.readLineFromMemory(e,handle,BlockChannel,l_line) != 0) 
							throw new Exception();
						ChannelContent.lines.Add(l_request);
						ChannelContent.pw.InsertPacket((uint)ChannelContent.lines.Count-1, packet_nr_id++, l_request.exportBitStreamToProtocolWrapper(),null,0,"PCI Express",getProtocolVars()); 
					}
				}
				if (num_behav_lines > 0)			
				{
					if (!DisplayFather.TestFather.ProgressF.nextStep("Read " + num_behav_lines + " BehaviorLine(s) Of " + ChannelTitle))
						throw new UserCancelException();
					for (int l_line = 0;l_line < num_behav_lines;l_line++)
					{
						PCIExpress.ExerciserGui.Data.TLPReqBehavior l_behavior = new PCIExpress.ExerciserGui.Data.TLPReqBehavior(false);
						if (l_behavior.readLineFromMemory(e,handle,BlockChannel,l_line) != 0) 
							throw new Exception();
						ChannelContent.beh_lines.Add(l_behavior);
						ChannelContent.beh_pw.InsertPacket((uint)ChannelContent.beh_lines.Count-1, packet_nr_id++, l_behavior.exportBitStreamToProtocolWrapper(),null,0,"AgtReqBehavior", getProtocolVars()); 
					}
				}
				Repeat = e.BlockGenGet(handle, BlockChannel, AgtPCIE.EPCIEBlockGen.EPCIEBlockGenRepeat);		
			}
			catch(UserCancelException)
			{
			}
			catch(Exception )
			{
				System.Windows.Forms.MessageBox.Show("Unable to read Block Transfer Memory from Hardware","error...");
			}
			// Viewer refresh and user-level trimming run even after a cancel or failure, so
			// partial content is shown consistently.
			applyRequestLineChanges();
			makeValidForCurrentUserLevel(FeatureTable.FeatureMode, false);
			updateDisplay(); 
		}

		private void read_SI_RequestAndBehavior_nonthreading()
		{
			try
			{
				resetContent();
				if (!DisplayFather.TestFather.ProgressF.nextStep("Read Single Packet From Hardware"))
					throw new UserCancelException();
				// REQUEST PACKETS
				PCIExpress.ExerciserGui.Data.TLPRequest l_request = new PCIExpress.ExerciserGui.Data.TLPRequest(true, false);
				if (l_request.readLineFromSIMemory(DisplayFather.TestFather.Exerciser, DisplayFather.TestFather.PortHandle,true) == 0)
				{
					ChannelContent.lines.Add(l_request);
					ChannelContent.pw.InsertPacket(0x00000000, packet_nr_id++, l_request.exportBitStreamToProtocolWrapper(), null, 0x00,"PCI Express",getProtocolVars());
				}
				else
					throw new Exception();
				PCIExpress.ExerciserGui.Data.TLPReqBehavior l_behavior = new PCIExpress.ExerciserGui.Data.TLPReqBehavior(true);
				if (l_behavior.readLineFromSIMemory(DisplayFather.TestFather.Exerciser, DisplayFather.TestFather.PortHandle) == 0)
				{
					ChannelContent.beh_lines.Add(l_behavior);
					ChannelContent.beh_pw.InsertPacket(0x00000000, packet_nr_id++, l_behavior.exportBitStreamToProtocolWrapper(), null, 0x00,"AgtReqBehavior", getProtocolVars());
				}
				else
					throw new Exception();
				applyRequestLineChanges();
			}
			catch(UserCancelException)
			{
			}
			catch(Exception )
			{
				System.Windows.Forms.MessageBox.Show("Error reading Single Packet from hardware","error...");
			}
	
		}

		private void send_immediate_write_and_send_nonthreading()
		{
			try
			{
				DisplayFather.TestFather.ProgressF.nextStep("Write Single Packet To Hardware");
				// SI_Pending is raised before the completion warning and the write. Every early
				// exit and every failure path below must lower it again, or the menu stays
				// disabled.
				SI_Pending = true;
				uint lnr = ChannelContent.pv.CursorPacket;
				if (((PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[(int)lnr]).isCompletion())
				{
					DialogResult res = System.Windows.Forms.MessageBox.Show(System.Windows.Forms.Form.ActiveForm,"Sending a completion packet directly is not spec-conform and \nuses up credits from the receiver. This may lead to unwanted behavior."
						,"Sending Completion",MessageBoxButtons.OKCancel,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button1);
					if (res != DialogResult.OK)
					{
						SI_Pending = false;
						return;
					}
				}

				// On success SI_Pending stays set. Only sendImmediatePendingChanged clears it once
				// the hardware outcome is known.
				if(this.write_SIRequestAndBehavior_nonthreading())
				{
					DisplayFather.TestFather.ProgressF.nextStep("Call Send Single Packet In Hardware");
					DisplayFather.TestFather.Exerciser.SiSend(DisplayFather.TestFather.PortHandle);
				}
				else
				{
					SI_Pending = false;
				}
			}
			catch(UserCancelException)
			{
				LastSIRequest = null;
				SI_Pending = false;
			}
			catch(Exception )
			{
				LastSIRequest = null;
				System.Windows.Forms.MessageBox.Show("Unable to write and/or send Single Packet","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				SI_Pending = false;
			}

		}
		public void b_send_immediate_clicked(object sender, System.EventArgs e)
		{
			if(DisplayFather.TestFather.checkForMasterEnableBit())
			{
				SI_Pending = true;
				sendImmediate();
			}
		}
		private void sendImmediate()
		{
			if (!isSendImmediateSelected())
			{
				SI_Pending = false;
				return;
			}
			uint lnr = ChannelContent.pv.CursorPacket;
			if (lnr >= ChannelContent.lines.Count) 
			{
				SI_Pending = false;
				return;
			}

			bool progress_by_self = DisplayFather.TestFather.ProgressF.startProgress("Send Single Packet",10,false);
			send_immediate_write_and_send_nonthreading();
			// stop progress
			if (progress_by_self)
				DisplayFather.TestFather.ProgressF.stopProgress();
		}
		private PCIExpress.ExerciserGui.Data.TLPRequest _lastsirequest = null;
		private object lastsirequest_mutex = new object();
		/// <summary>
		/// The getter is read-once. It hands back the stored request and clears it under the lock,
		/// so a second read returns null until the next write sets it again.
		/// </summary>
		internal PCIExpress.ExerciserGui.Data.TLPRequest LastSIRequest 
		{
			get
			{
				PCIExpress.ExerciserGui.Data.TLPRequest retval = null;
				lock (lastsirequest_mutex)
				{
					retval = _lastsirequest;
					_lastsirequest = null;
				}
				return retval;
			}
			set
			{
				lock (lastsirequest_mutex)
				{
					_lastsirequest = value;					
				}
			}
		}
		public void sendImmediatePendingChanged(bool successfully)
		{
			if (!isSendImmediateSelected())
				return;
			// The pending flag is cleared whether or not the send succeeded. A timeout only adds a
			// message.
			SI_Pending = false;	
			if (!successfully)
				System.Windows.Forms.MessageBox.Show(System.Windows.Forms.Form.ActiveForm,"Timeout Occured While Send Single Packet","error while Send Single Packet...");
		}
		private System.Collections.Hashtable getProtocolVars()
		{
			System.Collections.Hashtable retval = new System.Collections.Hashtable(1);
			retval.Add("SI_Behavior", isSendImmediateSelected());
			return retval;
	
		}
		private PCIExpress.ExerciserGui.Data.TLPRequest getDefaultLine(bool si)
		{
			// Templates are re-read from the pattern file on every insert. Cancelling the chooser
			// returns null, and nothing is inserted.
			PCIExpress.ExerciserGui.Data.TLPRequest.ReadTLPRequestsFromPatternFile();

			TemplateChooserDialog picker = new TemplateChooserDialog(PCIExpress.ExerciserGui.Data.TLPRequest.GetRequestNames());
			if (picker.ShowDialog() == DialogResult.OK)return PCIExpress.ExerciserGui.Data.TLPRequest.GetRequest(picker.SelectedTemplate, si);
			return null;
				
		}

		#region EVENTHANDLING REQUEST SETUP  
		internal void b_insert_below_line_Click(object sender, System.EventArgs e)
		{
			insert_line_do(false, (int)ChannelContent.pv.CursorPacket);
			
		}


		internal void b_insert_above_line_Click(object sender, System.EventArgs e)
		{
			insert_line_do(true, (int)ChannelContent.pv.CursorPacket);
			
		}
		private void insert_line_do(bool above_cursor, int _sel_idx)
		{
			PCIExpress.ExerciserGui.Data.TLPRequest request = getDefaultLine(isSendImmediateSelected());
			if (request == null) return;
			int insertion_idx;
			if (!above_cursor)
				insertion_idx = _sel_idx+1;
			else insertion_idx = _sel_idx;
			if (insertion_idx < 0) insertion_idx = 0;
			uint new_line;
			// An index at or past the end appends the request. The selection, the cursor and the
			// opened packet all follow the new line.
			if (insertion_idx >= ChannelContent.lines.Count) 
			{
				ChannelContent.lines.Add(request); 
				new_line = (uint)(ChannelContent.lines.Count - 1);
				
				ChannelContent.pw.InsertPacket((uint)new_line, packet_nr_id++, request.exportBitStreamToProtocolWrapper(),null,0,"PCI Express",getProtocolVars()); 
				ChannelContent.pv.SelectedPacketIndices = new uint[]{new_line};
				ChannelContent.pv.CursorPacket = new_line;
				ChannelContent.pv.OpenPackets(new uint[]{new_line});
				long pkt_nr= ChannelContent.pw.GetPacketNr(new_line);
				ChannelContent.pv.SendEvent(this,new SerialProtocolSuite.Widgets.AnalyzerControlEventArgs(SerialProtocolSuite.Widgets.AnalyzerControlEventArgs.AnalyzerControlEventType.PacketAccessAcknowledged,new long[]{pkt_nr}));
			}
			else
			{
				ChannelContent.lines.Insert(insertion_idx,request); 
				ChannelContent.pw.InsertPacket((uint)insertion_idx, packet_nr_id++, request.exportBitStreamToProtocolWrapper(),null,0,"PCI Express",getProtocolVars()); 
				ChannelContent.pv.SelectedPacketIndices = new uint[]{(uint)insertion_idx};
				ChannelContent.pv.CursorPacket = (uint)insertion_idx;
				ChannelContent.pv.OpenPackets(new uint[]{(uint)insertion_idx});
				long pkt_nr= ChannelContent.pw.GetPacketNr((uint)insertion_idx);
				ChannelContent.pv.SendEvent(this,new SerialProtocolSuite.Widgets.AnalyzerControlEventArgs(SerialProtocolSuite.Widgets.AnalyzerControlEventArgs.AnalyzerControlEventType.PacketAccessAcknowledged,new long[]{pkt_nr}));
			}
			// In Single Packet mode each new request gets a behaviour at the same position, so the
			// two lists stay in lockstep.
			if (isSendImmediateSelected())
			{
				insert_beh_line_do(above_cursor,_sel_idx);
			}
			else
			{
				// BEHAVIOR MINIMUM ONE
				RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK request_behavior_lock = ((RequestSetupFeatureTableItem)FeatureTable.getFeature(FeatureTable.FEATURES.REQUEST_SETUP)).getLockMode();
				switch (request_behavior_lock)
				{
					case RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK.X_REQ_1_BEH: 
						if(ChannelContent.beh_lines.Count == 0)
						{
							insert_beh_line_do(above_cursor,_sel_idx);
						}
						break;
				} 
			}
			applyRequestLineChanges();
			// Every insert guarantees at least one behaviour, even outside the one-behaviour lock.
			if(ChannelContent.beh_lines.Count == 0)
			{
				insert_beh_line_do(false,0);
			}
		}

		internal void b_insert_above_beh_line_Click(object sender, System.EventArgs e)
		{
			insert_beh_line_do(true, (int)ChannelContent.beh_pv.CursorPacket);
			
		}


		internal void b_insert_below_beh_line_Click(object sender, System.EventArgs e)
		{
			insert_beh_line_do(false, (int)ChannelContent.beh_pv.CursorPacket);
			
		}

		private void insert_beh_line_do(bool above_cursor, int _sel_idx)
		{
			PCIExpress.ExerciserGui.Data.TLPReqBehavior lBehavior = PCIExpress.ExerciserGui.Data.TLPReqBehavior.createDefaultReqBehavior(isSendImmediateSelected());
			if (lBehavior == null) return;
			int insertion_idx = 0;
			if (!above_cursor)
				insertion_idx = _sel_idx+1;
			else 
				insertion_idx = _sel_idx;
			if (insertion_idx < 0) insertion_idx = 0;
			uint new_line;
			if (insertion_idx >= ChannelContent.beh_lines.Count) 
			{
				ChannelContent.beh_lines.Add(lBehavior); 
				new_line = (uint)(ChannelContent.beh_lines.Count - 1);
				
				ChannelContent.beh_pw.InsertPacket((uint)new_line, packet_nr_id++, lBehavior.exportBitStreamToProtocolWrapper(),null,0,"AgtReqBehavior", getProtocolVars()); 
				ChannelContent.beh_pv.SelectedPacketIndices = new uint[]{new_line};
				ChannelContent.beh_pv.CursorPacket = new_line;
				ChannelContent.beh_pv.OpenPackets(new uint[]{new_line});
				long pkt_nr= ChannelContent.beh_pw.GetPacketNr(new_line);
				ChannelContent.beh_pv.SendEvent(this,new SerialProtocolSuite.Widgets.AnalyzerControlEventArgs(SerialProtocolSuite.Widgets.AnalyzerControlEventArgs.AnalyzerControlEventType.PacketAccessAcknowledged,new long[]{pkt_nr}));
			}
			else
			{
				ChannelContent.beh_lines.Insert(insertion_idx,lBehavior); 
				new_line = (uint)insertion_idx;
				ChannelContent.beh_pw.InsertPacket((uint)new_line, packet_nr_id++, lBehavior.exportBitStreamToProtocolWrapper(),null,0,"AgtReqBehavior", getProtocolVars()); 
				ChannelContent.beh_pv.SelectedPacketIndices = new uint[]{new_line};
				ChannelContent.beh_pv.CursorPacket = new_line;
				ChannelContent.beh_pv.OpenPackets(new uint[]{new_line});
				long pkt_nr= ChannelContent.beh_pw.GetPacketNr(new_line);
				ChannelContent.beh_pv.SendEvent(this,new SerialProtocolSuite.Widgets.AnalyzerControlEventArgs(SerialProtocolSuite.Widgets.AnalyzerControlEventArgs.AnalyzerControlEventType.PacketAccessAcknowledged,new long[]{pkt_nr}));
			}
			applyReqBehaviorLineChanges();
		}


		internal void b_delete_line_Click(object sender, System.EventArgs e)
		{
			uint[] selected_requests = ChannelContent.pv.SelectedPacketIndices;
			delete_line_do(selected_requests);
		}

		internal void delete_line_do(uint[] sels)
		{
			fieldvaluecontroller.ClearValues();
			PCIExpress.ExerciserGui.Data.Request[] l_todelete = new PCIExpress.ExerciserGui.Data.Request[sels.Length];
			// l_del is compared with the list count rather than with sels[l_del]. Selections that
			// point past the list can still throw on the cast.
			for(int l_del=0;l_del < sels.Length; l_del++)
				if(l_del < ChannelContent.lines.Count)
					l_todelete[l_del] = (PCIExpress.ExerciserGui.Data.Request)ChannelContent.lines[(int)(sels[l_del])];
			// The wrapper packets are removed by index first. The list entries are then removed by
			// object, so later indices don't shift under the loop.
			ChannelContent.pw.RemovePacket(sels);
			for(int l_del=0; l_del < l_todelete.Length;l_del++)
				if (l_todelete[l_del] != null)
					ChannelContent.lines.Remove(l_todelete[l_del]);
			if (isSendImmediateSelected())
			{
				delete_beh_line_do(sels);
			}
			else
			{
				RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK request_behavior_lock = ((RequestSetupFeatureTableItem)FeatureTable.getFeature(FeatureTable.FEATURES.REQUEST_SETUP)).getLockMode();

				switch (request_behavior_lock)
				{
					case RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK.X_REQ_1_BEH:
						// Under the one-behaviour lock, deleting the last request also removes
						// behaviour 0.
						if (ChannelContent.lines.Count == 0)
						{
							uint[] return_sels=new uint[1];
							delete_beh_line_do(return_sels);
						}
						break;
				}
				
			}
			applyRequestLineChanges();
		}


		internal void b_delete_beh_line_Click(object sender, System.EventArgs e)
		{
			uint[] selected_requests = ChannelContent.beh_pv.SelectedPacketIndices;
			delete_beh_line_do(selected_requests);
		}

		internal void delete_beh_line_do(uint[] sels)
		{
			fieldvaluecontroller.ClearValues();
			// Under the one-behaviour lock in hardware-channel mode the last remaining behaviour
			// can't be deleted.
			if ((((RequestSetupFeatureTableItem)FeatureTable.getFeature(FeatureTable.FEATURES.REQUEST_SETUP)).getLockMode() == RequestSetupFeatureTableItem.REQUEST_BEHAVIOR_LOCK.X_REQ_1_BEH) && 
				!isSendImmediateSelected() && (ChannelContent.beh_lines.Count == 1))
				return;
			PCIExpress.ExerciserGui.Data.ReqBehavior[] l_todelete = new PCIExpress.ExerciserGui.Data.ReqBehavior[sels.Length];
			for(int l_del=0;l_del < sels.Length; l_del++)
				l_todelete[l_del] = (PCIExpress.ExerciserGui.Data.ReqBehavior)ChannelContent.beh_lines[(int)(sels[l_del])];
			ChannelContent.beh_pw.RemovePacket(sels);
			for(int l_del=0; l_del < l_todelete.Length;l_del++)
				ChannelContent.beh_lines.Remove(l_todelete[l_del]);
			applyReqBehaviorLineChanges();
		}

		private void resetContent(bool firechangedevent)
		{
			fieldvaluecontroller.ClearValues();
			// Packets are removed from the front of both the list and the wrapper together, so the
			// two never differ in length.
			while ((int)ChannelContent.lines.Count > 0)
			{
				ChannelContent.lines.RemoveAt(0);
				ChannelContent.pw.RemovePacket(0u);
			}
			while ((int)ChannelContent.beh_lines.Count > 0)
			{
				ChannelContent.beh_lines.RemoveAt(0);
				ChannelContent.beh_pw.RemovePacket(0u);
			}
			if (firechangedevent)
				this.fireChangedEvent();
		}
		private void resetContent()
		{
			resetContent(true);
		}




		private bool makeValidForCurrentUserLevel(FeatureTable.FEATURE_MODES newusermode, bool suppressCancel)
		{
			bool retval = true;
			if (isSendImmediateSelected())	
				return true;
			switch (newusermode)
			{
				case (FeatureTable.FEATURE_MODES.USER) :
					// In USER mode at most one behaviour is allowed. Extras after the first are
					// removed unless the user cancels, and a cancel rejects the level change.
					if (ChannelContent.beh_lines.Count > 1)
					{
						DialogResult dr = DialogResult.OK;
						if (!suppressCancel)
							dr = MessageBox.Show("Only one behavior is allowed for selected usermode.\nIf you proceed all other behaviors will be deleted.","Changing Usermode",MessageBoxButtons.OKCancel,MessageBoxIcon.Warning);
						else 
							MessageBox.Show("Only one behavior is allowed for selected usermode.\nLoaded content is reduced to current usermode.\nSwitch to next upper usermode and reload to get full content.","Reduce To Current Usermode",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						if (dr == DialogResult.OK)
							while (ChannelContent.beh_lines.Count > 1)
							{
								ChannelContent.beh_lines.RemoveAt(1);
								ChannelContent.beh_pw.RemovePacket(new uint[]{1});
							}
						else 
							retval=false;
					}
					else if ((ChannelContent.beh_lines.Count == 0) && (ChannelContent.lines.Count > 0))
						insert_beh_line_do(false,0);
					else if ((ChannelContent.beh_lines.Count == 1) && (ChannelContent.lines.Count == 0))
					{
						DialogResult dr = DialogResult.OK;
						if (!suppressCancel)
							dr = MessageBox.Show("Only one behavior is allowed for selected usermode.\nIf you proceed all other behaviors will be deleted.","Changing Usermode",MessageBoxButtons.OKCancel,MessageBoxIcon.Warning);
						else 
							MessageBox.Show("Only one behavior is allowed for selected usermode.\nLoaded content is reduced to current usermode.\nSwitch to next upper usermode and reload to get full content.","Reduce To Current Usermode",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						if (dr == DialogResult.OK)
							delete_beh_line_do(new uint[]{0});
					}
					break;
				case FeatureTable.FEATURE_MODES.EXPERT :
					break;
				case FeatureTable.FEATURE_MODES.MASTER :
					break;
				case FeatureTable.FEATURE_MODES.DEBUG :
					break;
			}
			return retval;
		}
		internal bool acceptUserLevelChange(FeatureTable.FEATURE_MODES newusermode)
		{
			return makeValidForCurrentUserLevel(newusermode, false);
		}
		#endregion
		#region EVENTHANDLING ACKNOWLEDED PACKET

		private void nvtb_length_ValueChanged(object sender, System.EventArgs e)
		{
			if (!canStartRequestLineEdit()) 
				return;
			PCIExpress.ExerciserGui.Data.TLPRequest request			= (PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[current_req_line_editing];
			uint max_length				= request.showMaxLengthValue();
			// Lengths above the request's maximum are clamped to that maximum instead of being
			// rejected.
			if (nvtb_length.UInt32Value > max_length)
			{
				string caption="Invalid value in Length input field";
				string message = "The value in the Length input field is invalid!\n" + "Maximum Value for Length is: " + max_length + ",\n" + "the value will be changed from: " + Convert.ToString((long)nvtb_length.UInt32Value, 10) + " to: " + Convert.ToString((long)max_length, 10) + "!\n";
				MessageBox.Show(this.ParentForm,message,caption,MessageBoxButtons.OK,MessageBoxIcon.Information);	
				request.blockp_LEN=max_length;

			}
			else
			{
				request.blockp_LEN = nvtb_length.UInt32Value;
			}
			applyRequestLineChanges();
		}
		private void nvtb_internal_address_ValueChanged(object sender, System.EventArgs e)
		{
			if (!canStartRequestLineEdit()) 
				return;
			// The internal address is forced to DWord alignment by clearing the low two bits. For
			// example, 0x1007 is stored as 0x1004.
			if ((nvtb_internal_address.UInt32Value & 0x03) != 0)
			{
				string caption="Invalid value in Address input field";
				string message = "The value in the Address input field is invalid!\nOnly DWord aligned addresses can be entered,\nthe value will be changed from: " + Convert.ToString((long)nvtb_internal_address.UInt32Value, 16) + " to: " + Convert.ToString((long)(nvtb_internal_address.UInt32Value& 0xFFFFFFFC), 16) + "!\n(Note: Bytes can be addressed using First/Last Byte Enable Field )";
				MessageBox.Show(this.ParentForm,message,caption,MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
			PCIExpress.ExerciserGui.Data.TLPRequest request			= (PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[current_req_line_editing];
			request.blockp_INTADDR	= nvtb_internal_address.UInt32Value & 0xFFFFFFFC;
			applyRequestLineChanges();
		}
		private void rb_mem_Click(object sender, System.EventArgs e)
		{
			if (!this.rb_mem.Checked)
				return;
			if (!canStartRequestLineEdit())
				return;
			PCIExpress.ExerciserGui.Data.TLPRequest request = (PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[current_req_line_editing];
			if (isSendImmediateSelected())
			{
				request.blockp_RESOURCE=(uint)AgtPCIE.EPCIESiValResource.EPCIESiValResourceSiMemory;
			}
			else
			{
				request.blockp_RESOURCE=(uint)AgtPCIE.EPCIEBlockValResource.EPCIEBlockValResourceDataMemory;
			}
			applyRequestLineChanges();
		}
		private void rb_simem_discard_Click(object sender, System.EventArgs e)
		{
			if (!this.rb_simem_discard.Checked)
				return;
			if (!canStartRequestLineEdit())
				return;
			PCIExpress.ExerciserGui.Data.TLPRequest request = (PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[current_req_line_editing];
			if (isSendImmediateSelected())
			{
				request.blockp_RESOURCE=(uint)AgtPCIE.EPCIESiValResource.EPCIESiValResourceDiscard;
			}
			else
			{
				request.blockp_RESOURCE=(uint)AgtPCIE.EPCIEBlockValResource.EPCIEBlockValResourceSiMemory;
			}
			applyRequestLineChanges();
		}


		private void rb_gen_Click(object sender, System.EventArgs e)
		{
			if (!this.rb_gen.Checked)
				return;
			if (!canStartRequestLineEdit())
				return;
			PCIExpress.ExerciserGui.Data.TLPRequest request = (PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[current_req_line_editing];
			if (isSendImmediateSelected())
			{
				request.blockp_RESOURCE=(uint)AgtPCIE.EPCIESiValResource.EPCIESiValResourceGen;
			}
			else
			{
				request.blockp_RESOURCE=(uint)AgtPCIE.EPCIEBlockValResource.EPCIEBlockValResourceGen;
			}
			applyRequestLineChanges();
		}
		private void nvtb_repeat_ValueChanged(object sender, System.EventArgs e)
		{
			if (!canStartRequestLineEdit())
				return;
			PCIExpress.ExerciserGui.Data.TLPRequest request = (PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[current_req_line_editing];
			request.blockp_REPEAT	= nvtb_repeat.UInt32Value;
			applyRequestLineChanges();
		}
		private void ch_patternmatch1_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!canStartRequestLineEdit())
				return;
			PCIExpress.ExerciserGui.Data.TLPRequest request = (PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[current_req_line_editing];
			uint mask = 1;
			if (ch_patternmatch1.Checked)
				request.blockp_PATTERN_TERM |= mask;
			else
				request.blockp_PATTERN_TERM &= ~mask;
			applyRequestLineChanges();
		}
		private void ch_patternmatch2_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!canStartRequestLineEdit())
				return;
			PCIExpress.ExerciserGui.Data.TLPRequest request = (PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[current_req_line_editing];
			uint mask = 2;
			if (ch_patternmatch2.Checked)
				request.blockp_PATTERN_TERM |= mask;
			else
				request.blockp_PATTERN_TERM &= ~mask;
			applyRequestLineChanges();
		}
		private void ch_patternmatch3_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!canStartRequestLineEdit())
				return;
			PCIExpress.ExerciserGui.Data.TLPRequest request = (PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[current_req_line_editing];
			uint mask = 4;
			if (ch_patternmatch3.Checked)
				request.blockp_PATTERN_TERM |= mask;
			else
				request.blockp_PATTERN_TERM &= ~mask;
			applyRequestLineChanges();
		}
		private void ch_patternmatch4_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!canStartRequestLineEdit())
				return;
			PCIExpress.ExerciserGui.Data.TLPRequest request = (PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[current_req_line_editing];
			uint mask = 8;
			if (ch_patternmatch4.Checked)
				request.blockp_PATTERN_TERM |= mask;
			else
				request.blockp_PATTERN_TERM &= ~mask;
			applyRequestLineChanges();
		}
		#endregion
		//#################################################################################################################

		//#################################################################################################################
		//#                                                     INSTANCE ACCESS                                           #
		//#################################################################################################################
		public string getContentAsXML()
		{
			System.Text.StringBuilder retval = new System.Text.StringBuilder(100000);
			for (int l_entry = 0;l_entry < ChannelContent.lines.Count;l_entry++)
			{
				retval.Append(((PCIExpress.ExerciserGui.Data.Request)ChannelContent.lines[l_entry]).exportAsXML()+"\n");
			}
			for (int l_entry = 0;l_entry < ChannelContent.beh_lines.Count;l_entry++)
			{
				retval.Append(((PCIExpress.ExerciserGui.Data.ReqBehavior)ChannelContent.beh_lines[l_entry]).exportAsXML()+"\n");
			}
			if (ChannelType == RequestSetupChannel.CHANNEL_TYPE.BLOCK_CHANNEL)
					retval.Append("<Repeat>" + Repeat + "</Repeat>\n");
			return retval.ToString();
		}

		public void setContentFromXML(XmlValidatingReader reader)
		{
			// Content is reset without raising the changed event, because loading XML is not a
			// user edit.
			resetContent(false);
			while (reader.Read())
			{
				XmlNodeType nType = reader.NodeType;
				switch (nType) 
				{
					case XmlNodeType.Element :
						if (reader.Name == "TLPRequest")
						{
							// Loading stops adding requests once MaxLines is reached. Extra
							// elements are skipped, not reported.
							if (ChannelContent.lines.Count < this.MaxLines)
							{
								PCIExpress.ExerciserGui.Data.TLPRequest request = new PCIExpress.ExerciserGui.Data.TLPRequest(isSendImmediateSelected(), false);
								request.importFromXML(reader);
								ChannelContent.lines.Add(request);
								ChannelContent.pw.InsertPacket((uint)ChannelContent.lines.Count-1, packet_nr_id++, request.exportBitStreamToProtocolWrapper(),null,0,"PCI Express",getProtocolVars()); 
							}
						}
						else
							if (reader.Name == "TLPReqBehavior")
						{
							// Behaviours are capped by the request count, not the behaviour count.
							// So once requests reach MaxLines, later behaviours are skipped too.
							if (ChannelContent.lines.Count < this.MaxLines)
							{
								PCIExpress.ExerciserGui.Data.TLPReqBehavior behavior = new PCIExpress.ExerciserGui.Data.TLPReqBehavior(isSendImmediateSelected());
								behavior.importFromXML(reader);
								ChannelContent.beh_lines.Add(behavior);
								ChannelContent.beh_pw.InsertPacket((uint)ChannelContent.beh_lines.Count-1, packet_nr_id++, behavior.exportBitStreamToProtocolWrapper(),null,0,"AgtReqBehavior", getProtocolVars()); 
							}
						}
						else
							if (reader.Name == "Repeat")
						{
							Repeat = System.Int32.Parse(reader.ReadElementString());
						}
						break;
					case XmlNodeType.EndElement :
						// Reading stops at the closing HWChannel or SendImmediate element, so the
						// reader is left just after this channel's content.
						if (reader.Name == "HWChannel")
						{
							this.makeValidForCurrentUserLevel(FeatureTable.FeatureMode, false);
							updateDisplay();
							return;
						}
						else if (reader.Name == "SendImmediate")
						{
							this.makeValidForCurrentUserLevel(FeatureTable.FeatureMode, false);
							updateDisplay();
							return;
						}
						break;
				}
			}
			this.makeValidForCurrentUserLevel(FeatureTable.FeatureMode, false);
			updateDisplay();
		}
		private void ch_infinite_block_run_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!canStartRequestLineEdit())
				return;
			// Infinite run is encoded as a Repeat value of 0. Unchecking it restores a single run.
			Repeat = (ch_infinite_block_run.Checked ? 0 : 1);
			applyRequestLineChanges();
		}
		private void cb_wait_repeat_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!canStartRequestLineEdit())
				return;
			PCIExpress.ExerciserGui.Data.TLPRequest request = (PCIExpress.ExerciserGui.Data.TLPRequest)ChannelContent.lines[current_req_line_editing];

			switch (cb_wait_repeat.SelectedIndex)
			{
				case 0 : request.blockp_WAITREPEAT = 0x00; break;
				case 1 : request.blockp_WAITREPEAT = 0x04; break;
				// Choosing completion wait or trigger wait clears all pattern bits, because those
				// modes don't use them.
				case 2 :  request.blockp_WAITREPEAT = 0x05; request.blockp_PATTERN_TERM = 0; break;
				case 3 :  request.blockp_WAITREPEAT = 0x06; request.blockp_PATTERN_TERM = 0;break;
			}
			applyRequestLineChanges();
		}

		private void packetviewer_AnalyzerControlEvent(object sender, SerialProtocolSuite.Widgets.AnalyzerControlEventArgs e)
		{
			switch (e.Type)
			{
				case SerialProtocolSuite.Widgets.AnalyzerControlEventArgs.AnalyzerControlEventType.PacketMarked : break;
				case SerialProtocolSuite.Widgets.AnalyzerControlEventArgs.AnalyzerControlEventType.Status : return;
				case SerialProtocolSuite.Widgets.AnalyzerControlEventArgs.AnalyzerControlEventType.PacketAccessAcknowledged : break;
				default : return;
			}	
			updateEnables();
		}



	}
}
