#pragma warning restore 1591

using System;
using Agilent.BRARENIA.SPT.Widgets;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs
{
    public class VC_Settings_Panel : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        // The 'object' Dialog Box which contains this Control.
        private ENHANCEDVirtualChannelCapabilityControl father_dialog = null;

        private System.Windows.Forms.Label l_offset_0;
        private System.Windows.Forms.Label l_offset_1;
        private System.Windows.Forms.Label l_offset_2;
        private AgtGroupBox groupBox4;
        private CSBitValueGroupBox bvgb_vc_resource_status_reg_1_0;
        private CSValueGroupBox vgb_vc_resource_status_reg_15_2;
        private AgtGroupBox groupBox3;
        private CSBitValueGroupBox bvgb_vc_resource_control_reg_map;
        private CSValueGroupBox vgb_vc_resource_control_reg_id;
        private CSValueGroupBox vgb_vc_resource_control_reg_30_27;
        private CSValueGroupBox vgb_vc_resource_control_reg_enable;
        private CSValueGroupBox vgb_vc_resource_control_reg_23_20;
        private CSValueGroupBox vgb_vc_resource_control_reg_select;
        private CSValueGroupBox vgb_vc_resource_control_reg_load;
        private CSValueGroupBox vgb_vc_resource_control_reg_15_8;
        private AgtGroupBox groupBox2;
        private CSValueGroupBox vgb_vc_resource_cap_reg_offset;
        private CSBitValueGroupBox bvgb_vc_resource_cap_reg_15_0;
        private CSValueGroupBox vgb_vc_resource_cap_reg_time_slots;
        private CSValueGroupBox vgb_vc_resource_cap_reg_reserved_23;
        private AgtGroupBox groupBox5;
        private CSValueGroupBox vgb_vc_reserved_15_0_;

        // The Double-Word position of the VC Capability in the Configuration Space
        private uint dw_pos = 0;

        /// <summary>
        /// Constructor for VC_Settings_Panel Panel.
        /// </summary>
        /// <param name="father">Capability Controller that confronts the User Interface displayed by this control.</param>
        /// <param name="dwpos">Double-Word Position.</param>
        public VC_Settings_Panel(ENHANCEDVirtualChannelCapabilityControl father,
                                  uint                                    dwpos)
        {
            father_dialog = father;
            dw_pos = dwpos;
        
            InitializeComponent();
            
            vgb_vc_resource_cap_reg_offset.CSCapability = father_dialog;
            vgb_vc_resource_cap_reg_reserved_23.CSCapability = father_dialog;
            vgb_vc_resource_cap_reg_time_slots.CSCapability = father_dialog;
            bvgb_vc_resource_cap_reg_15_0.CSCapability = father_dialog;

            vgb_vc_resource_control_reg_enable.CSCapability = father_dialog;
            vgb_vc_resource_control_reg_30_27.CSCapability = father_dialog;
            vgb_vc_resource_control_reg_id.CSCapability = father_dialog;
            vgb_vc_resource_control_reg_23_20.CSCapability = father_dialog;
            vgb_vc_resource_control_reg_select.CSCapability = father_dialog;
            vgb_vc_resource_control_reg_load.CSCapability = father_dialog;
            vgb_vc_resource_control_reg_15_8.CSCapability = father_dialog;
            bvgb_vc_resource_control_reg_map.CSCapability = father_dialog;

            vgb_vc_resource_status_reg_15_2.CSCapability = father_dialog;
            bvgb_vc_resource_status_reg_1_0.CSCapability = father_dialog;

            vgb_vc_reserved_15_0_.CSCapability = father_dialog;
            
            updateDisplay();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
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
            this.l_offset_0 = new System.Windows.Forms.Label();
            this.l_offset_1 = new System.Windows.Forms.Label();
            this.l_offset_2 = new System.Windows.Forms.Label();
            this.groupBox4 = new Agilent.BRARENIA.SPT.Widgets.AgtGroupBox();
            this.bvgb_vc_resource_status_reg_1_0 = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.CSBitValueGroupBox();
            this.vgb_vc_resource_status_reg_15_2 = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.CSValueGroupBox();
            this.groupBox3 = new Agilent.BRARENIA.SPT.Widgets.AgtGroupBox();
            this.bvgb_vc_resource_control_reg_map = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.CSBitValueGroupBox();
            this.vgb_vc_resource_control_reg_id = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.CSValueGroupBox();
            this.vgb_vc_resource_control_reg_30_27 = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.CSValueGroupBox();
            this.vgb_vc_resource_control_reg_enable = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.CSValueGroupBox();
            this.vgb_vc_resource_control_reg_23_20 = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.CSValueGroupBox();
            this.vgb_vc_resource_control_reg_select = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.CSValueGroupBox();
            this.vgb_vc_resource_control_reg_load = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.CSValueGroupBox();
            this.vgb_vc_resource_control_reg_15_8 = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.CSValueGroupBox();
            this.groupBox2 = new Agilent.BRARENIA.SPT.Widgets.AgtGroupBox();
            this.vgb_vc_resource_cap_reg_offset = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.CSValueGroupBox();
            this.bvgb_vc_resource_cap_reg_15_0 = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.CSBitValueGroupBox();
            this.vgb_vc_resource_cap_reg_time_slots = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.CSValueGroupBox();
            this.vgb_vc_resource_cap_reg_reserved_23 = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.CSValueGroupBox();
            this.groupBox5 = new Agilent.BRARENIA.SPT.Widgets.AgtGroupBox();
            this.vgb_vc_reserved_15_0_ = new Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs.CSValueGroupBox();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // l_offset_0
            // 
            this.l_offset_0.AutoSize = true;
            this.l_offset_0.Location = new System.Drawing.Point(592, 8);
            this.l_offset_0.Name         = "l_offset_0";
            this.l_offset_0.Size = new System.Drawing.Size(23, 16);
            this.l_offset_0.TabIndex     = 147;
            this.l_offset_0.Text         = "08h";
            // 
            // l_offset_1
            // 
            this.l_offset_1.AutoSize = true;
            this.l_offset_1.Location = new System.Drawing.Point(592, 272);
            this.l_offset_1.Name         = "l_offset_1";
            this.l_offset_1.Size = new System.Drawing.Size(23, 16);
            this.l_offset_1.TabIndex     = 147;
            this.l_offset_1.Text         = "08h";
            // 
            // l_offset_2
            // 
            this.l_offset_2.AutoSize = true;
            this.l_offset_2.Location = new System.Drawing.Point(592, 672);
            this.l_offset_2.Name         = "l_offset_2";
            this.l_offset_2.Size = new System.Drawing.Size(23, 16);
            this.l_offset_2.TabIndex     = 147;
            this.l_offset_2.Text         = "08h";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.bvgb_vc_resource_status_reg_1_0);
            this.groupBox4.Controls.Add(this.vgb_vc_resource_status_reg_15_2);
            this.groupBox4.Location = new System.Drawing.Point(0, 664);
            this.groupBox4.Name         = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(296, 152);
            this.groupBox4.TabIndex     = 151;
            this.groupBox4.TabStop      = false;
            this.groupBox4.Text         = "VC Resource Status Register";
            // 
            // bvgb_vc_resource_status_reg_1_0
            // 
            this.bvgb_vc_resource_status_reg_1_0.BackColorMixedMask = System.Drawing.Color.Yellow;
            this.bvgb_vc_resource_status_reg_1_0.BackColorRWMask = System.Drawing.Color.LightBlue;
            this.bvgb_vc_resource_status_reg_1_0.BitDescription = new string[] {
        "VC Negotiation Pending",
        "Port Arbitration Table Status"};
            this.bvgb_vc_resource_status_reg_1_0.CSCapability = null;
            this.bvgb_vc_resource_status_reg_1_0.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.bvgb_vc_resource_status_reg_1_0.DWOffset      = 0L;
            this.bvgb_vc_resource_status_reg_1_0.DWPosMask     = ((long)(196608u));
            this.bvgb_vc_resource_status_reg_1_0.EnabledAllowed = true;
            this.bvgb_vc_resource_status_reg_1_0.Location = new System.Drawing.Point(8, 56);
            this.bvgb_vc_resource_status_reg_1_0.Name         = "bvgb_vc_resource_status_reg_1_0";
            this.bvgb_vc_resource_status_reg_1_0.Size = new System.Drawing.Size(280, 88);
            this.bvgb_vc_resource_status_reg_1_0.TabStop      = false;
            this.bvgb_vc_resource_status_reg_1_0.Text         = "Bits 1..0";
            // 
            // vgb_vc_resource_status_reg_15_2
            // 
            this.vgb_vc_resource_status_reg_15_2.BackColorMixedMask = System.Drawing.Color.Yellow;
            this.vgb_vc_resource_status_reg_15_2.BackColorRWMask = System.Drawing.Color.LightBlue;
            this.vgb_vc_resource_status_reg_15_2.CSCapability = null;
            this.vgb_vc_resource_status_reg_15_2.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.vgb_vc_resource_status_reg_15_2.DWOffset      = 0L;
            this.vgb_vc_resource_status_reg_15_2.DWPosMask     = ((long)(4294705152u));
            this.vgb_vc_resource_status_reg_15_2.EnabledAllowed = true;
            this.vgb_vc_resource_status_reg_15_2.Location = new System.Drawing.Point(8, 16);
            this.vgb_vc_resource_status_reg_15_2.Name         = "vgb_vc_resource_status_reg_15_2";
            this.vgb_vc_resource_status_reg_15_2.Size = new System.Drawing.Size(280, 40);
            this.vgb_vc_resource_status_reg_15_2.TabStop      = false;
            this.vgb_vc_resource_status_reg_15_2.Text         = "Reserved ( Bits 15..2 )";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.bvgb_vc_resource_control_reg_map);
            this.groupBox3.Controls.Add(this.vgb_vc_resource_control_reg_id);
            this.groupBox3.Controls.Add(this.vgb_vc_resource_control_reg_30_27);
            this.groupBox3.Controls.Add(this.vgb_vc_resource_control_reg_enable);
            this.groupBox3.Controls.Add(this.vgb_vc_resource_control_reg_23_20);
            this.groupBox3.Controls.Add(this.vgb_vc_resource_control_reg_select);
            this.groupBox3.Controls.Add(this.vgb_vc_resource_control_reg_load);
            this.groupBox3.Controls.Add(this.vgb_vc_resource_control_reg_15_8);
            this.groupBox3.Location = new System.Drawing.Point(0, 264);
            this.groupBox3.Name         = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(592, 400);
            this.groupBox3.TabIndex     = 149;
            this.groupBox3.TabStop      = false;
            this.groupBox3.Text         = "VC Resource Control Register";
            // 
            // bvgb_vc_resource_control_reg_map
            // 
            this.bvgb_vc_resource_control_reg_map.BackColorMixedMask = System.Drawing.Color.Yellow;
            this.bvgb_vc_resource_control_reg_map.BackColorRWMask = System.Drawing.Color.LightBlue;
            this.bvgb_vc_resource_control_reg_map.BitDescription = new string[] {
        "TC 7",
        "TC 6",
        "TC 5",
        "TC 4",
        "TC 3",
        "TC 2",
        "TC 1",
        "TC 0"};
            this.bvgb_vc_resource_control_reg_map.CSCapability = null;
            this.bvgb_vc_resource_control_reg_map.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.bvgb_vc_resource_control_reg_map.DWOffset      = 0L;
            this.bvgb_vc_resource_control_reg_map.DWPosMask     = ((long)(255u));
            this.bvgb_vc_resource_control_reg_map.Enabled = false;
            this.bvgb_vc_resource_control_reg_map.EnabledAllowed = false;
            this.bvgb_vc_resource_control_reg_map.Location = new System.Drawing.Point(8, 296);
            this.bvgb_vc_resource_control_reg_map.Name         = "bvgb_vc_resource_control_reg_map";
            this.bvgb_vc_resource_control_reg_map.Size = new System.Drawing.Size(576, 96);
            this.bvgb_vc_resource_control_reg_map.TabStop      = false;
            this.bvgb_vc_resource_control_reg_map.Text         = "TC/VC Map ( Bits 7..0 )";
            // 
            // vgb_vc_resource_control_reg_id
            // 
            this.vgb_vc_resource_control_reg_id.BackColorMixedMask = System.Drawing.Color.Yellow;
            this.vgb_vc_resource_control_reg_id.BackColorRWMask = System.Drawing.Color.LightBlue;
            this.vgb_vc_resource_control_reg_id.CSCapability = null;
            this.vgb_vc_resource_control_reg_id.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.vgb_vc_resource_control_reg_id.DWOffset      = 0L;
            this.vgb_vc_resource_control_reg_id.DWPosMask     = ((long)(117440512u));
            this.vgb_vc_resource_control_reg_id.EnabledAllowed = true;
            this.vgb_vc_resource_control_reg_id.Location = new System.Drawing.Point(8, 96);
            this.vgb_vc_resource_control_reg_id.Name         = "vgb_vc_resource_control_reg_id";
            this.vgb_vc_resource_control_reg_id.Size = new System.Drawing.Size(576, 40);
            this.vgb_vc_resource_control_reg_id.TabStop      = false;
            this.vgb_vc_resource_control_reg_id.Text         = "VC ID ( Bits 26..24)";
            // 
            // vgb_vc_resource_control_reg_30_27
            // 
            this.vgb_vc_resource_control_reg_30_27.BackColorMixedMask = System.Drawing.Color.Yellow;
            this.vgb_vc_resource_control_reg_30_27.BackColorRWMask = System.Drawing.Color.LightBlue;
            this.vgb_vc_resource_control_reg_30_27.CSCapability = null;
            this.vgb_vc_resource_control_reg_30_27.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.vgb_vc_resource_control_reg_30_27.DWOffset      = 0L;
            this.vgb_vc_resource_control_reg_30_27.DWPosMask     = ((long)(939524096u));
            this.vgb_vc_resource_control_reg_30_27.EnabledAllowed = true;
            this.vgb_vc_resource_control_reg_30_27.Location = new System.Drawing.Point(8, 56);
            this.vgb_vc_resource_control_reg_30_27.Name         = "vgb_vc_resource_control_reg_30_27";
            this.vgb_vc_resource_control_reg_30_27.Size = new System.Drawing.Size(576, 40);
            this.vgb_vc_resource_control_reg_30_27.TabStop      = false;
            this.vgb_vc_resource_control_reg_30_27.Text         = "Reserved ( Bits 30..27 )";
            // 
            // vgb_vc_resource_control_reg_enable
            // 
            this.vgb_vc_resource_control_reg_enable.BackColorMixedMask = System.Drawing.Color.Yellow;
            this.vgb_vc_resource_control_reg_enable.BackColorRWMask = System.Drawing.Color.LightBlue;
            this.vgb_vc_resource_control_reg_enable.CSCapability = null;
            this.vgb_vc_resource_control_reg_enable.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.vgb_vc_resource_control_reg_enable.DWOffset      = 0L;
            this.vgb_vc_resource_control_reg_enable.DWPosMask     = ((long)(2147483648u));
            this.vgb_vc_resource_control_reg_enable.EnabledAllowed = true;
            this.vgb_vc_resource_control_reg_enable.Location = new System.Drawing.Point(8, 16);
            this.vgb_vc_resource_control_reg_enable.Name         = "vgb_vc_resource_control_reg_enable";
            this.vgb_vc_resource_control_reg_enable.Size = new System.Drawing.Size(576, 40);
            this.vgb_vc_resource_control_reg_enable.TabStop      = false;
            this.vgb_vc_resource_control_reg_enable.Text         = "VC Enable ( Bit 31 )";
            // 
            // vgb_vc_resource_control_reg_23_20
            // 
            this.vgb_vc_resource_control_reg_23_20.BackColorMixedMask = System.Drawing.Color.Yellow;
            this.vgb_vc_resource_control_reg_23_20.BackColorRWMask = System.Drawing.Color.LightBlue;
            this.vgb_vc_resource_control_reg_23_20.CSCapability = null;
            this.vgb_vc_resource_control_reg_23_20.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.vgb_vc_resource_control_reg_23_20.DWOffset      = 0L;
            this.vgb_vc_resource_control_reg_23_20.DWPosMask     = ((long)(15728640u));
            this.vgb_vc_resource_control_reg_23_20.EnabledAllowed = true;
            this.vgb_vc_resource_control_reg_23_20.Location = new System.Drawing.Point(8, 136);
            this.vgb_vc_resource_control_reg_23_20.Name         = "vgb_vc_resource_control_reg_23_20";
            this.vgb_vc_resource_control_reg_23_20.Size = new System.Drawing.Size(576, 40);
            this.vgb_vc_resource_control_reg_23_20.TabStop      = false;
            this.vgb_vc_resource_control_reg_23_20.Text         = "Reserved ( Bits 23..20 )";
            // 
            // vgb_vc_resource_control_reg_select
            // 
            this.vgb_vc_resource_control_reg_select.BackColorMixedMask = System.Drawing.Color.Yellow;
            this.vgb_vc_resource_control_reg_select.BackColorRWMask = System.Drawing.Color.LightBlue;
            this.vgb_vc_resource_control_reg_select.CSCapability = null;
            this.vgb_vc_resource_control_reg_select.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.vgb_vc_resource_control_reg_select.DWOffset      = 0L;
            this.vgb_vc_resource_control_reg_select.DWPosMask     = ((long)(917504u));
            this.vgb_vc_resource_control_reg_select.EnabledAllowed = true;
            this.vgb_vc_resource_control_reg_select.Location = new System.Drawing.Point(8, 176);
            this.vgb_vc_resource_control_reg_select.Name         = "vgb_vc_resource_control_reg_select";
            this.vgb_vc_resource_control_reg_select.Size = new System.Drawing.Size(576, 40);
            this.vgb_vc_resource_control_reg_select.TabStop      = false;
            this.vgb_vc_resource_control_reg_select.Text         = "Port Arbitration Select ( Bits 19..17 )";
            // 
            // vgb_vc_resource_control_reg_load
            // 
            this.vgb_vc_resource_control_reg_load.BackColorMixedMask = System.Drawing.Color.Yellow;
            this.vgb_vc_resource_control_reg_load.BackColorRWMask = System.Drawing.Color.LightBlue;
            this.vgb_vc_resource_control_reg_load.CSCapability = null;
            this.vgb_vc_resource_control_reg_load.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.vgb_vc_resource_control_reg_load.DWOffset      = 0L;
            this.vgb_vc_resource_control_reg_load.DWPosMask     = ((long)(65536u));
            this.vgb_vc_resource_control_reg_load.EnabledAllowed = true;
            this.vgb_vc_resource_control_reg_load.Location = new System.Drawing.Point(8, 216);
            this.vgb_vc_resource_control_reg_load.Name         = "vgb_vc_resource_control_reg_load";
            this.vgb_vc_resource_control_reg_load.Size = new System.Drawing.Size(576, 40);
            this.vgb_vc_resource_control_reg_load.TabStop      = false;
            this.vgb_vc_resource_control_reg_load.Text         = "Load Port Arbitration Table ( Bit 16 )";
            // 
            // vgb_vc_resource_control_reg_15_8
            // 
            this.vgb_vc_resource_control_reg_15_8.BackColorMixedMask = System.Drawing.Color.Yellow;
            this.vgb_vc_resource_control_reg_15_8.BackColorRWMask = System.Drawing.Color.LightBlue;
            this.vgb_vc_resource_control_reg_15_8.CSCapability = null;
            this.vgb_vc_resource_control_reg_15_8.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.vgb_vc_resource_control_reg_15_8.DWOffset      = 0L;
            this.vgb_vc_resource_control_reg_15_8.DWPosMask     = ((long)(65280u));
            this.vgb_vc_resource_control_reg_15_8.EnabledAllowed = true;
            this.vgb_vc_resource_control_reg_15_8.Location = new System.Drawing.Point(8, 256);
            this.vgb_vc_resource_control_reg_15_8.Name         = "vgb_vc_resource_control_reg_15_8";
            this.vgb_vc_resource_control_reg_15_8.Size = new System.Drawing.Size(576, 40);
            this.vgb_vc_resource_control_reg_15_8.TabStop      = false;
            this.vgb_vc_resource_control_reg_15_8.Text         = "Reserved ( Bits 15..8 )";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.vgb_vc_resource_cap_reg_offset);
            this.groupBox2.Controls.Add(this.bvgb_vc_resource_cap_reg_15_0);
            this.groupBox2.Controls.Add(this.vgb_vc_resource_cap_reg_time_slots);
            this.groupBox2.Controls.Add(this.vgb_vc_resource_cap_reg_reserved_23);
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name         = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(592, 264);
            this.groupBox2.TabIndex     = 148;
            this.groupBox2.TabStop      = false;
            this.groupBox2.Text         = "VC Resource Capability Register";
            // 
            // vgb_vc_resource_cap_reg_offset
            // 
            this.vgb_vc_resource_cap_reg_offset.BackColorMixedMask = System.Drawing.Color.Yellow;
            this.vgb_vc_resource_cap_reg_offset.BackColorRWMask = System.Drawing.Color.LightBlue;
            this.vgb_vc_resource_cap_reg_offset.CSCapability = null;
            this.vgb_vc_resource_cap_reg_offset.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.vgb_vc_resource_cap_reg_offset.DWOffset      = 0L;
            this.vgb_vc_resource_cap_reg_offset.DWPosMask     = ((long)(4278190080u));
            this.vgb_vc_resource_cap_reg_offset.EnabledAllowed = true;
            this.vgb_vc_resource_cap_reg_offset.Location = new System.Drawing.Point(8, 16);
            this.vgb_vc_resource_cap_reg_offset.Name         = "vgb_vc_resource_cap_reg_offset";
            this.vgb_vc_resource_cap_reg_offset.Size = new System.Drawing.Size(576, 40);
            this.vgb_vc_resource_cap_reg_offset.TabStop      = false;
            this.vgb_vc_resource_cap_reg_offset.Text         = "Port Arbitration Table Offset ( Bits 31..24 )";
            // 
            // bvgb_vc_resource_cap_reg_15_0
            // 
            this.bvgb_vc_resource_cap_reg_15_0.BackColorMixedMask = System.Drawing.Color.Yellow;
            this.bvgb_vc_resource_cap_reg_15_0.BackColorRWMask = System.Drawing.Color.LightBlue;
            this.bvgb_vc_resource_cap_reg_15_0.BitDescription = new string[] {
        "Reject Snoop Transactions",
        "Advanced Packet Switching",
        "Reserved",
        "Reserved",
        "Reserved",
        "Reserved",
        "Reserved",
        "Reserved",
        "Reserved",
        "Reserved",
        "WRR arbitration with 256 phases",
        "Time-based WRR with 128 phases",
        "WRR arbitration with 128 phases",
        "WRR arbitration with 64 phases",
        "Weighted Round Robin (WRR) arbitration with 32 phases",
        "Non-configurable hardware-fixed arbitration"};
            this.bvgb_vc_resource_cap_reg_15_0.CSCapability = null;
            this.bvgb_vc_resource_cap_reg_15_0.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.bvgb_vc_resource_cap_reg_15_0.DWOffset      = 0L;
            this.bvgb_vc_resource_cap_reg_15_0.DWPosMask     = ((long)(65535u));
            this.bvgb_vc_resource_cap_reg_15_0.EnabledAllowed = true;
            this.bvgb_vc_resource_cap_reg_15_0.Location = new System.Drawing.Point(8, 136);
            this.bvgb_vc_resource_cap_reg_15_0.Name         = "bvgb_vc_resource_cap_reg_15_0";
            this.bvgb_vc_resource_cap_reg_15_0.Size = new System.Drawing.Size(576, 120);
            this.bvgb_vc_resource_cap_reg_15_0.TabStop      = false;
            this.bvgb_vc_resource_cap_reg_15_0.Text         = "Bits 15..0";
            // 
            // vgb_vc_resource_cap_reg_time_slots
            // 
            this.vgb_vc_resource_cap_reg_time_slots.BackColorMixedMask = System.Drawing.Color.Yellow;
            this.vgb_vc_resource_cap_reg_time_slots.BackColorRWMask = System.Drawing.Color.LightBlue;
            this.vgb_vc_resource_cap_reg_time_slots.CSCapability = null;
            this.vgb_vc_resource_cap_reg_time_slots.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.vgb_vc_resource_cap_reg_time_slots.DWOffset      = 0L;
            this.vgb_vc_resource_cap_reg_time_slots.DWPosMask     = ((long)(8323072u));
            this.vgb_vc_resource_cap_reg_time_slots.EnabledAllowed = true;
            this.vgb_vc_resource_cap_reg_time_slots.Location = new System.Drawing.Point(8, 96);
            this.vgb_vc_resource_cap_reg_time_slots.Name         = "vgb_vc_resource_cap_reg_time_slots";
            this.vgb_vc_resource_cap_reg_time_slots.Size = new System.Drawing.Size(576, 40);
            this.vgb_vc_resource_cap_reg_time_slots.TabStop      = false;
            this.vgb_vc_resource_cap_reg_time_slots.Text         = "Maximum Time Slots ( Bits 22..16 )";
            // 
            // vgb_vc_resource_cap_reg_reserved_23
            // 
            this.vgb_vc_resource_cap_reg_reserved_23.BackColorMixedMask = System.Drawing.Color.Yellow;
            this.vgb_vc_resource_cap_reg_reserved_23.BackColorRWMask = System.Drawing.Color.LightBlue;
            this.vgb_vc_resource_cap_reg_reserved_23.CSCapability = null;
            this.vgb_vc_resource_cap_reg_reserved_23.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.vgb_vc_resource_cap_reg_reserved_23.DWOffset      = 0L;
            this.vgb_vc_resource_cap_reg_reserved_23.DWPosMask     = ((long)(8388608u));
            this.vgb_vc_resource_cap_reg_reserved_23.EnabledAllowed = true;
            this.vgb_vc_resource_cap_reg_reserved_23.Location = new System.Drawing.Point(8, 56);
            this.vgb_vc_resource_cap_reg_reserved_23.Name         = "vgb_vc_resource_cap_reg_reserved_23";
            this.vgb_vc_resource_cap_reg_reserved_23.Size = new System.Drawing.Size(576, 40);
            this.vgb_vc_resource_cap_reg_reserved_23.TabStop      = false;
            this.vgb_vc_resource_cap_reg_reserved_23.Text         = "Reserved ( Bit 23 )";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.vgb_vc_reserved_15_0_);
            this.groupBox5.Location = new System.Drawing.Point(296, 664);
            this.groupBox5.Name         = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(296, 152);
            this.groupBox5.TabIndex     = 150;
            this.groupBox5.TabStop      = false;
            this.groupBox5.Text         = "Reserved";
            // 
            // vgb_vc_reserved_15_0_
            // 
            this.vgb_vc_reserved_15_0_.BackColorMixedMask = System.Drawing.Color.Yellow;
            this.vgb_vc_reserved_15_0_.BackColorRWMask = System.Drawing.Color.LightBlue;
            this.vgb_vc_reserved_15_0_.CSCapability = null;
            this.vgb_vc_reserved_15_0_.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.vgb_vc_reserved_15_0_.DWOffset      = 0L;
            this.vgb_vc_reserved_15_0_.DWPosMask     = ((long)(65535u));
            this.vgb_vc_reserved_15_0_.EnabledAllowed = true;
            this.vgb_vc_reserved_15_0_.Location = new System.Drawing.Point(8, 16);
            this.vgb_vc_reserved_15_0_.Name         = "vgb_vc_reserved_15_0_";
            this.vgb_vc_reserved_15_0_.Size = new System.Drawing.Size(280, 40);
            this.vgb_vc_reserved_15_0_.TabStop      = false;
            this.vgb_vc_reserved_15_0_.Text         = "Reserved ( Bits 15..0 )";
            // 
            // VC_Settings_Panel
            // 
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.l_offset_0);
            this.Controls.Add(this.l_offset_1);
            this.Controls.Add(this.l_offset_2);
            this.Name = "VC_Settings_Panel";
            this.Size = new System.Drawing.Size(632, 824);
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Update all the Values and Labels displayed in the User Interface.
        /// </summary>
        public void updateDisplay()
        {
            l_offset_0.Text = Convert.ToString(4 * dw_pos, 16) + "h";
            l_offset_1.Text = Convert.ToString(4 * dw_pos + 4, 16) + "h";
            l_offset_2.Text = Convert.ToString(4 * dw_pos + 8, 16) + "h";

            vgb_vc_resource_cap_reg_offset.DWOffset         = dw_pos;
            vgb_vc_resource_cap_reg_reserved_23.DWOffset    = dw_pos;
            vgb_vc_resource_cap_reg_time_slots.DWOffset     = dw_pos;
            bvgb_vc_resource_cap_reg_15_0.DWOffset          = dw_pos;

            vgb_vc_resource_control_reg_enable.DWOffset     = dw_pos + 1;
            vgb_vc_resource_control_reg_30_27.DWOffset      = dw_pos + 1;
            vgb_vc_resource_control_reg_id.DWOffset         = dw_pos + 1;
            vgb_vc_resource_control_reg_23_20.DWOffset      = dw_pos + 1;
            vgb_vc_resource_control_reg_select.DWOffset     = dw_pos + 1;
            vgb_vc_resource_control_reg_load.DWOffset       = dw_pos + 1;
            vgb_vc_resource_control_reg_15_8.DWOffset       = dw_pos + 1;
            bvgb_vc_resource_control_reg_map.DWOffset       = dw_pos + 1;

            vgb_vc_resource_status_reg_15_2.DWOffset        = dw_pos + 2;
            bvgb_vc_resource_status_reg_1_0.DWOffset        = dw_pos + 2;

            vgb_vc_reserved_15_0_.DWOffset        = dw_pos + 2;
        
            vgb_vc_resource_cap_reg_offset.updateValue();
            vgb_vc_resource_cap_reg_reserved_23.updateValue();
            vgb_vc_resource_cap_reg_time_slots.updateValue();
            bvgb_vc_resource_cap_reg_15_0.updateValue();
        
            vgb_vc_resource_control_reg_enable.updateValue();
            vgb_vc_resource_control_reg_30_27.updateValue();
            vgb_vc_resource_control_reg_id.updateValue();
            vgb_vc_resource_control_reg_23_20.updateValue();
            vgb_vc_resource_control_reg_select.updateValue();
            vgb_vc_resource_control_reg_load.updateValue();
            vgb_vc_resource_control_reg_15_8.updateValue();
            bvgb_vc_resource_control_reg_map.updateValue();

            vgb_vc_resource_status_reg_15_2.updateValue();
            bvgb_vc_resource_status_reg_1_0.updateValue();

            vgb_vc_reserved_15_0_.updateValue();
        }
    
        /// <summary> 
        /// Get Port Arbitration Table offset.
        /// </summary>
        public uint getPAT_Offset()
        {
            return vgb_vc_resource_cap_reg_offset.UInt32Value;
        }

        public uint getArb_Select()
        {
            return vgb_vc_resource_control_reg_select.UInt32Value;
        }
    }
}
