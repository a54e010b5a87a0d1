/*
 * Dialog that lets the user set, for requests imported as a string, the resource their data comes
 * from or goes to, an internal address and whether dropped payload is copied into memory. The
 * constructor builds a packet viewer backed by its own protocol wrapper. initData loads the
 * packets and keeps the caller's request array, so every edit lands directly in that array.
 * Selection events call updateDisplay, which copies the first selected request's settings into the
 * controls. Control changes call saveSettingsForSelectedPackets, which writes to every selected
 * request. initData must run before any selection reaches updateDisplay, because requests stays
 * null until then.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication;

using System.Drawing.Printing;
using System.Xml.XPath;
using System.Drawing.Imaging;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui
{
	/// <summary>
	/// Dialog for setting the metadata of imported requests.
	/// </summary>
	public class ProcessRequestMetaDataForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Panel p_buttons;
        private System.Windows.Forms.Panel p_back;
        private System.Windows.Forms.Panel p_destination_groupbox;
        private System.Windows.Forms.GroupBox groupBox_data;
        private System.Windows.Forms.Label l_mem_address;
        private System.Windows.Forms.RadioButton rb_simem_discard;
        private System.Windows.Forms.RadioButton rb_gen;
        private System.Windows.Forms.RadioButton rb_mem;
        private Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel vcb_internal_address;
        private System.Windows.Forms.CheckBox cb_copydata;
        private System.Windows.Forms.Panel p_apply;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button b_help;
        private System.Windows.Forms.Button b_apply;
        private System.Windows.Forms.Button b_discard;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel p_packetviewer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.HelpProvider helpProvider1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
        private System.ComponentModel.Container components = null;
                
        /// <summary>
        /// Hosted in p_packetviewer; its selected packet indices are used directly as indices into
        /// requests, payloadavailable and copypayload.
        /// </summary>
        PacketViewer pv = null;//packetviewer pointer
        ProtocolWrapper pw = null;//protocol wrapper for communication with Analyzer
        ExerciserTest testfather = null;
        /// <summary>
        /// Chooses which resource enumeration is used to read and write blockp_RESOURCE.
        /// </summary>
        bool sendimmediate = false;
        
        /// <summary>
        /// The caller's array itself, not a copy, so the resource and address edits are visible to
        /// the caller as soon as they are made.
        /// </summary>
        Data.TLPRequest[] requests = null;//pointer to the array
        /// <summary>
        /// Per request, whether a payload exists; this is the only condition under which the copy
        /// checkbox can be enabled or set.
        /// </summary>
        bool[] payloadavailable = null;
        /// <summary>
        /// Per-request copy decision, sized to requests in initData and read back through
        /// getCopyPayloadAction.
        /// </summary>
        bool[] copypayload = null;//action to be performed

		public ProcessRequestMetaDataForm(ExerciserTest testfather, bool isSendImmediate)
		{
            InitializeComponent();

            // F1 and the Help button both use this namespace, keyword and navigator.
            helpProvider1.HelpNamespace = HelperFunctions.HelpNamespaceGet();
            this.helpProvider1.SetHelpKeyword(this, "PCIEExerciserGUI.chm::/topics/Copy_Paste.htm");
            this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);

            this.sendimmediate = isSendImmediate;
            this.testfather = testfather;

            //create the packetviewer
            pv = new PacketViewer(PacketViewerMode.AnalyzerMode, HelperFunctions.HelpNamespaceGet());

            //create protocol wrapper for communication with the Analyzer
            this.pw = new ProtocolWrapper();
            // The viewer displays whatever the wrapper holds, so initData's import into pw is what
            // fills the viewer.
            this.pv.Wrapper = pw;

            //register the packetviewer
            pv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_packetviewer.Controls.Add(pv);
            // Both a selection event and a field click lead to updateDisplay, which keeps the
            // controls in step with the current selection.
            pv.AnalyzerControlEvent += new AnalyzerControlEventHandler(this.analyzerControlEventFired);
            pv.FieldClick += new PacketViewer.FieldClickHandler(packetviewer_FieldClicked);
            pv.Configuration = testfather.Master_AnalyzerControl_Config.readAnalyzerControlConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.REQUEST_PACKETVIEWER);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.p_buttons = new System.Windows.Forms.Panel();
            this.p_apply = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.b_help = new System.Windows.Forms.Button();
            this.b_apply = new System.Windows.Forms.Button();
            this.b_discard = new System.Windows.Forms.Button();
            this.p_back = new System.Windows.Forms.Panel();
            this.p_packetviewer = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.p_destination_groupbox = new System.Windows.Forms.Panel();
            this.groupBox_data = new System.Windows.Forms.GroupBox();
            this.cb_copydata = new System.Windows.Forms.CheckBox();
            this.vcb_internal_address = new Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel();
            this.l_mem_address = new System.Windows.Forms.Label();
            this.rb_simem_discard = new System.Windows.Forms.RadioButton();
            this.rb_gen = new System.Windows.Forms.RadioButton();
            this.rb_mem = new System.Windows.Forms.RadioButton();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.p_buttons.SuspendLayout();
            this.p_apply.SuspendLayout();
            this.panel1.SuspendLayout();
            this.p_back.SuspendLayout();
            this.panel2.SuspendLayout();
            this.p_destination_groupbox.SuspendLayout();
            this.groupBox_data.SuspendLayout();
            this.SuspendLayout();
            // 
            // p_buttons
            // 
            this.p_buttons.Controls.Add(this.p_apply);
            this.p_buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_buttons.Location = new System.Drawing.Point(0, 414);
            this.p_buttons.Name = "p_buttons";
            this.p_buttons.Size = new System.Drawing.Size(648, 32);
            this.p_buttons.TabIndex = 0;
            this.p_buttons.Paint += new System.Windows.Forms.PaintEventHandler(this.p_buttons_Paint);
            // 
            // p_apply
            // 
            this.p_apply.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_apply.Controls.Add(this.panel1);
            this.p_apply.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_apply.Location = new System.Drawing.Point(0, 0);
            this.p_apply.Name = "p_apply";
            this.p_apply.Size = new System.Drawing.Size(648, 32);
            this.p_apply.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.b_help);
            this.panel1.Controls.Add(this.b_apply);
            this.panel1.Controls.Add(this.b_discard);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(270, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(376, 30);
            this.panel1.TabIndex = 4;
            // 
            // b_help
            // 
            this.b_help.Location = new System.Drawing.Point(288, 4);
            this.b_help.Name = "b_help";
            this.b_help.Size = new System.Drawing.Size(80, 23);
            this.b_help.TabIndex = 2;
            this.b_help.Text = "Help";
            this.b_help.Click += new System.EventHandler(this.b_help_Click);
            // 
            // b_apply
            // 
            this.b_apply.Location = new System.Drawing.Point(88, 4);
            this.b_apply.Name = "b_apply";
            this.b_apply.Size = new System.Drawing.Size(80, 23);
            this.b_apply.TabIndex = 1;
            this.b_apply.Text = "Apply";
            this.b_apply.Click += new System.EventHandler(this.b_apply_Click);
            // 
            // b_discard
            // 
            this.b_discard.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.b_discard.Location = new System.Drawing.Point(176, 4);
            this.b_discard.Name = "b_discard";
            this.b_discard.Size = new System.Drawing.Size(104, 23);
            this.b_discard.TabIndex = 2;
            this.b_discard.Text = "Cancel";
            // 
            // p_back
            // 
            this.p_back.Controls.Add(this.p_packetviewer);
            this.p_back.Controls.Add(this.panel2);
            this.p_back.Controls.Add(this.p_destination_groupbox);
            this.p_back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_back.Location = new System.Drawing.Point(0, 0);
            this.p_back.Name = "p_back";
            this.p_back.Size = new System.Drawing.Size(648, 414);
            this.p_back.TabIndex = 1;
            // 
            // p_packetviewer
            // 
            this.p_packetviewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.p_packetviewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_packetviewer.Location = new System.Drawing.Point(0, 32);
            this.p_packetviewer.Name = "p_packetviewer";
            this.p_packetviewer.Size = new System.Drawing.Size(648, 246);
            this.p_packetviewer.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(648, 32);
            this.panel2.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(416, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select request and set Metadata:";
            // 
            // p_destination_groupbox
            // 
            this.p_destination_groupbox.Controls.Add(this.groupBox_data);
            this.p_destination_groupbox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.p_destination_groupbox.Location = new System.Drawing.Point(0, 278);
            this.p_destination_groupbox.Name = "p_destination_groupbox";
            this.p_destination_groupbox.Size = new System.Drawing.Size(648, 136);
            this.p_destination_groupbox.TabIndex = 0;
            // 
            // groupBox_data
            // 
            this.groupBox_data.Controls.Add(this.cb_copydata);
            this.groupBox_data.Controls.Add(this.vcb_internal_address);
            this.groupBox_data.Controls.Add(this.l_mem_address);
            this.groupBox_data.Controls.Add(this.rb_simem_discard);
            this.groupBox_data.Controls.Add(this.rb_gen);
            this.groupBox_data.Controls.Add(this.rb_mem);
            this.groupBox_data.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_data.Location = new System.Drawing.Point(0, 0);
            this.groupBox_data.Name = "groupBox_data";
            this.groupBox_data.Size = new System.Drawing.Size(648, 136);
            this.groupBox_data.TabIndex = 34;
            this.groupBox_data.TabStop = false;
            this.groupBox_data.Text = "data from/to";
            // 
            // cb_copydata
            // 
            this.cb_copydata.Location = new System.Drawing.Point(8, 104);
            this.cb_copydata.Name = "cb_copydata";
            this.cb_copydata.Size = new System.Drawing.Size(384, 24);
            this.cb_copydata.TabIndex = 42;
            this.cb_copydata.Text = "Copy \"Drag&&Dropped\" Payload Into Memory";
            this.cb_copydata.CheckedChanged += new System.EventHandler(this.cb_copydata_CheckedChanged);
            // 
            // vcb_internal_address
            // 
            this.vcb_internal_address.BinaryValue = "0000000000000000000000";
            this.vcb_internal_address.DisplayCoding = Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX;
            this.vcb_internal_address.Location = new System.Drawing.Point(48, 80);
            this.vcb_internal_address.Name = "vcb_internal_address";
            this.vcb_internal_address.SignificantBits = 22;
            this.vcb_internal_address.Size = new System.Drawing.Size(104, 20);
            this.vcb_internal_address.SupportsMaskChars = false;
            this.vcb_internal_address.TabIndex = 41;
            this.vcb_internal_address.Value = "000000";
            this.vcb_internal_address.ValueChanged += new System.EventHandler(this.vcb_internal_address_ValueChanged);
            // 
            // l_mem_address
            // 
            this.l_mem_address.Location = new System.Drawing.Point(24, 83);
            this.l_mem_address.Name = "l_mem_address";
            this.l_mem_address.Size = new System.Drawing.Size(24, 16);
            this.l_mem_address.TabIndex = 34;
            this.l_mem_address.Text = "At:";
            // 
            // rb_simem_discard
            // 
            this.rb_simem_discard.Location = new System.Drawing.Point(8, 16);
            this.rb_simem_discard.Name = "rb_simem_discard";
            this.rb_simem_discard.Size = new System.Drawing.Size(160, 16);
            this.rb_simem_discard.TabIndex = 6;
            this.rb_simem_discard.Text = "Single Packet Memory";
            this.rb_simem_discard.Visible = false;
            this.rb_simem_discard.CheckedChanged += new System.EventHandler(this.rb_simem_discard_CheckedChanged);
            // 
            // rb_gen
            // 
            this.rb_gen.Location = new System.Drawing.Point(8, 32);
            this.rb_gen.Name = "rb_gen";
            this.rb_gen.Size = new System.Drawing.Size(160, 16);
            this.rb_gen.TabIndex = 2;
            this.rb_gen.Text = "Data Generator";
            this.rb_gen.Visible = false;
            this.rb_gen.CheckedChanged += new System.EventHandler(this.rb_gen_CheckedChanged);
            // 
            // rb_mem
            // 
            this.rb_mem.Location = new System.Drawing.Point(8, 48);
            this.rb_mem.Name = "rb_mem";
            this.rb_mem.Size = new System.Drawing.Size(112, 16);
            this.rb_mem.TabIndex = 1;
            this.rb_mem.Text = "Data Memory";
            this.rb_mem.CheckedChanged += new System.EventHandler(this.rb_mem_CheckedChanged);
            // 
            // ProcessRequestMetaDataForm
            // 
            this.AcceptButton = this.b_apply;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.b_discard;
            this.ClientSize = new System.Drawing.Size(648, 446);
            this.Controls.Add(this.p_back);
            this.Controls.Add(this.p_buttons);
            this.Name = "ProcessRequestMetaDataForm";
            this.Text = "Import requests from Analyzer...";
            this.p_buttons.ResumeLayout(false);
            this.p_apply.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.p_back.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.p_destination_groupbox.ResumeLayout(false);
            this.groupBox_data.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public enum LOCATION
        {
            SI=0,
            DATAGEN,
            MEM,
            MEMCOMP
        };
        
        private void p_buttons_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }

        /// <summary>
        /// Always returns true. The viewer's packet order must match the order of requests, and
        /// payloadavailable must be at least as long as requests.
        /// </summary>
        public bool initData(string importstring,ref Data.TLPRequest[] requests, bool[] payloadavailable)
        {
            //import the packets to the packetviewer
            pw.ImportFromString(importstring);
            this.requests = requests;
            this.payloadavailable = payloadavailable;

            this.copypayload = new bool[requests.Length];
            for (int i = 0; i < copypayload.Length; i++)
            {
                copypayload[i] = false;
            }

            // updating is false here, so any of these assignments that changes a control runs its
            // handler. That handler writes the defaults into whatever packets are selected at this
            // moment.
            rb_mem.Checked = true;
            cb_copydata.Checked = true;
            this.vcb_internal_address.UInt32Value = 0;

            //open all packets and select the first one
            this.pv.OpenAllPackets();
            // Selects the packet whose number the wrapper reports for index 0. updateDisplay is
            // then called directly, so the controls reflect that selection even if no event comes
            // back.
            this.pv.SendEvent(this, new AnalyzerControlEventArgs(AnalyzerControlEventArgs.AnalyzerControlEventType.SELECTEDPACKET, new long[] { pw.GetPacketNr(0) }));

            updateDisplay();

            return true;
        }

        private void analyzerControlEventFired(object sender, AnalyzerControlEventArgs e)
        {
            if (e.Type == AnalyzerControlEventArgs.AnalyzerControlEventType.SELECTEDPACKET) updateDisplay();
        }

        private void packetviewer_FieldClicked(object sender, PacketViewer.FieldPosition fp)
        {
            updateDisplay();
        }
        
        /// <summary>
        /// Set while updateDisplay fills the controls so their change handlers return early instead
        /// of saving and redrawing again.
        /// </summary>
        bool updating = false;
        private void updateDisplay()
        {
            updating = true;
            // With several packets selected, only the first one is shown, but a save writes to all
            // of them.
            uint[] selected = pv.SelectedPacketIndices;
            
            if (selected.Length == 0)//noone selected
            {
                this.groupBox_data.Enabled = false;
            }
            else
            {
                this.groupBox_data.Enabled = true;
                if (sendimmediate)
                {
                    // Values outside the three cases fall to Data Memory. For example, an unknown
                    // resource code selects rb_mem.
                    switch ((AgtPCIE.EPCIESiValResource)(int)requests[selected[0]].blockp_RESOURCE)
                    {
                        case AgtPCIE.EPCIESiValResource.EPCIE_SIVAL_DATA_GEN:
                            this.rb_gen.Checked = true;
                            break;
                        case AgtPCIE.EPCIESiValResource.EPCIE_SIVALRES_SINGLE_BLOCK:
                            this.rb_simem_discard.Checked = true;
                            break;
                        case AgtPCIE.EPCIESiValResource.EPCIE_SIVALRES_NORMAL_BLOCK:
                        default:
                            this.rb_mem.Checked = true;
                            break;
                    }
                }
                else
                {
                    switch ((AgtPCIE.EPCIEBlockValResource)(int)requests[selected[0]].blockp_RESOURCE)
                    {
                        case AgtPCIE.EPCIEBlockValResource.EPCIE_BLOCKRES_DATAGEN:
                            this.rb_gen.Checked = true;
                            break;
                        case AgtPCIE.EPCIEBlockValResource.EPCIE_BLOCKRES_SINGLE_BLOCK:
                            this.rb_simem_discard.Checked = true;
                            break;
                        case AgtPCIE.EPCIEBlockValResource.EPCIE_BLOCKRES_NORMAL_BLOCK:
                        default:
                            this.rb_mem.Checked = true;
                            break;
                    }
                }
                // For requests that send data, the resource is a source, so rb_gen is labelled as
                // generator. Otherwise it is a destination, and rb_gen is labelled as comparator.
                if (requests[selected[0]].isDataToSend())
                {
                    this.groupBox_data.Text = "Read Data From ...";
                    this.rb_gen.Text = "Data Generator";
                }
                else
                {
                    this.groupBox_data.Text = "Write Data To ...";
                    this.rb_gen.Text = "Data Comparator";
                }

                // Under the PCI Express Fmt encoding, bit 1 (value 2) marks a packet that carries
                // data. Messages and completions with FMT 0 or 1 carry no data and have their data
                // settings disabled, while FMT 2 or 3 leaves them enabled.
                if (requests[selected[0]].isMessage() && ((requests[selected[0]].blockp_FMT & 0x2) == 0))
                {
                    this.groupBox_data.Enabled = false;
                }
                else if (requests[selected[0]].isCompletion() && ((requests[selected[0]].blockp_FMT & 0x2) == 0))
                {
                    this.groupBox_data.Enabled = false;
                }
                else
                {
                    this.groupBox_data.Enabled = true;
                }

                this.vcb_internal_address.UInt32Value = requests[selected[0]].blockp_INTADDR;
                // Without a payload the checkbox is disabled. It still shows the stored flag,
                // which saving keeps false for such requests.
                this.cb_copydata.Enabled = payloadavailable[selected[0]];
                this.cb_copydata.Checked = copypayload[selected[0]];
            }
            updating = false;
        }

        /// <summary>
        /// Builds one resource code from the radio buttons, defaulting to the normal block, and
        /// applies it with the address and copy flag to every selected request.
        /// </summary>
        private void saveSettingsForSelectedPackets()
        {
            uint location = 0;
            if (sendimmediate)
            {
                location = (uint)AgtPCIE.EPCIESiValResource.EPCIE_SIVALRES_NORMAL_BLOCK;
                if (rb_gen.Checked)
                {
                    location = (uint)AgtPCIE.EPCIESiValResource.EPCIE_SIVAL_DATA_GEN;
                }
                else if (rb_simem_discard.Checked)
                {
                    location = (uint)AgtPCIE.EPCIESiValResource.EPCIE_SIVALRES_SINGLE_BLOCK;
                }                
            }
            else
            {
                location = (uint)AgtPCIE.EPCIEBlockValResource.EPCIE_BLOCKRES_NORMAL_BLOCK;
                if (rb_gen.Checked)
                {
                    location = (uint)AgtPCIE.EPCIEBlockValResource.EPCIE_BLOCKRES_DATAGEN;
                }
                else if (rb_simem_discard.Checked)
                {
                    location = (uint)AgtPCIE.EPCIEBlockValResource.EPCIE_BLOCKRES_SINGLE_BLOCK;
                }                
            }

            uint[] selected = pv.SelectedPacketIndices;

            for (int i = 0; i < selected.Length; i++)
            {
                this.requests[selected[i]].blockp_RESOURCE = location;
                this.requests[selected[i]].blockp_INTADDR = vcb_internal_address.UInt32Value;
                // The copy flag is true only if a payload exists and the box is checked. For
                // example, a checked box on a request without payload stores false.
                this.copypayload[selected[i]] = this.payloadavailable[selected[i]] && this.cb_copydata.Checked;
            }
        }

        public bool[] getCopyPayloadAction()
        {
            return copypayload;
        }

        /// <summary>
        /// Settings are already written by the change handlers, so Apply only closes the dialog
        /// with OK. Cancel closes it without undoing edits already made to the requests array.
        /// </summary>
        private void b_apply_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        public uint[] SelectedPackets
        {
            get { return pv.SelectedPacketIndices; }
        }
        
        /// <summary>
        /// Switching radios fires CheckedChanged on both the old and the new button. Only the newly
        /// checked one passes the check and saves, so a change is saved once.
        /// </summary>
        private void rb_simem_discard_CheckedChanged(object sender, System.EventArgs e)
        {
            if (updating) return;
            if (this.rb_simem_discard.Checked == false) return;
            saveSettingsForSelectedPackets();
            updateDisplay();
        }

        private void rb_gen_CheckedChanged(object sender, System.EventArgs e)
        {
            if (updating) return;
            if (this.rb_gen.Checked == false) return;
            saveSettingsForSelectedPackets();
            updateDisplay();
        }

        private void rb_mem_CheckedChanged(object sender, System.EventArgs e)
        {
            if (updating) return;
            if (this.rb_mem.Checked == false) return;
            saveSettingsForSelectedPackets();
            updateDisplay();
        }

        /// <summary>
        /// Any address change is written to all selected requests immediately.
        /// </summary>
        private void vcb_internal_address_ValueChanged(object sender, System.EventArgs e)
        {
            if (updating) return;
            saveSettingsForSelectedPackets();
            updateDisplay();
        }

        private void cb_copydata_CheckedChanged(object sender, System.EventArgs e)
        {
            if (updating) return;
            saveSettingsForSelectedPackets();
            updateDisplay();
        }

        /// <summary>
        /// Opens the same help topic that F1 uses.
        /// </summary>
        private void b_help_Click(object sender, System.EventArgs e)
        {
            Help.ShowHelp(this, helpProvider1.HelpNamespace,
                helpProvider1.GetHelpNavigator(this), this.helpProvider1.GetHelpKeyword(this));
        }
	}
}
