using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.Widgets;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs
{
	/// <summary>
	/// Summary description for base_capability_control.
	/// </summary>
	public class ConfigSpaceCapability : System.Windows.Forms.UserControl
	{
		protected uint    _base_address;
		protected bool    _base_address_movable;
		protected bool    _required;
		protected TYPES   _type;
		protected CAPABILITY_TYPES _capability_type;
		protected uint    _size;
		/// <summary>
		/// Reported through Cap_Name until a derived panel assigns its own name.
		/// </summary>
		protected string  _name="Not implemented Capability";

		#region Enum def
		public enum TYPES
		{
			PCI_CFG_HEADER=0,
 			PCI_CFG_CAPABILITY=1,
			PCI_EXPRESS_CFG_CAPABILITY=2,
		}

		/// <summary>
		/// Standard and extended capability IDs share this one enum, so names from the two sets can
		/// hold the same number (both unknown markers are -1, and 1 appears in both sets).
		/// </summary>
		public enum CAPABILITY_TYPES
		{
			PCI_POWER_MANAGEMENT=0x01,
			PCI_MSI=0x05,
			PCI_EXPRESS=0x10,
			PCI_UNKNOWN=-1,

			ENHANCED_ADVANCED_ERROR_REPORTING=1,
			ENHANCED_VIRTUAL_CHANNEL=0x02,
			ENHANCED_DEVICE_SERIAL_NUMBER= 0x03,
			ENHANCED_POWER_BUDGETING=0x04,
			ENHANCED_UNKNOWN=-1,
		}
		#endregion
		protected ConfigSpaceMaster master = null;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// First child of every capability panel: ConfigSpaceDisplay scrolls it back to the top
		/// when the tab is selected.
		/// </summary>
		protected System.Windows.Forms.Panel p_registers;
		/// <summary>
		/// One value box per register dword, named by registerNames, set up by addRegisters.
		/// </summary>
		private string[] registerNames = new string[0];
		private CSValueGroupBox[] registerBoxes = new CSValueGroupBox[0];

		public ConfigSpaceCapability()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			// Runs after the designer container is released, whether or not disposing is true.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.p_registers = new System.Windows.Forms.Panel();
			this.p_registers.AutoScroll = true;
			this.p_registers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.p_registers.Name = "p_registers";
			this.Controls.Add(this.p_registers);
			this.Size = new System.Drawing.Size(640, 480);
		}
		#endregion

		#region Access methods to change layout 
		/// <summary>
		/// The only writable property, so the block can be relocated while size, kind and flags
		/// stay fixed.
		/// </summary>
		public uint Cap_Base_Address
		{
			get {return _base_address;}
			set {_base_address = value;}
		}
		public bool Cap_Base_Address_Movable
		{
			get {return _base_address_movable;}
		}
		public bool Cap_Required
		{
			get {return _required;}
		}
		public TYPES Cap_Type
		{
			get {return _type;}
		}		
		public CAPABILITY_TYPES Cap_Sub_Type
		{
			get {return _capability_type;}
		}		
		public uint Cap_Size
		{
			get {return _size;}
		}

		public string Cap_Name
		{
			get{return _name;}
		}

		public ConfigSpaceMaster CSMaster
		{
			get{return master;}
		}
		#endregion
		/// <summary>
		/// Refreshes the register value boxes from the master's config space at the current base
		/// address; derived panels with further fields override it and call it.
		/// </summary>
		public virtual void updateDisplay()
		{
			for (int i=0; i<registerBoxes.Length; i++)
			{
				registerBoxes[i].Text = registerNames[i] + " ( " + Convert.ToString(_base_address + 4*i, 16) + "h )";
				registerBoxes[i].DWOffset = _base_address/4 + i;
				registerBoxes[i].updateValue();
			}
		}

		/// <summary>
		/// Shows one value box per register dword of the capability, in the order of the names, from
		/// the top of the panel down.
		/// </summary>
		protected void addRegisters(string[] names)
		{
			registerNames = names;
			registerBoxes = new CSValueGroupBox[names.Length];
			p_registers.SuspendLayout();
			for (int i=0; i<names.Length; i++)
			{
				registerBoxes[i] = new CSValueGroupBox();
				registerBoxes[i].BackColorMixedMask = System.Drawing.Color.Yellow;
				registerBoxes[i].BackColorRWMask = System.Drawing.Color.LightBlue;
				registerBoxes[i].DisplayCoding = NUMERIC_VALUE_TEXTBOX_CODING.HEX;
				registerBoxes[i].DWPosMask = 0xFFFFFFFFL;
				registerBoxes[i].EnabledAllowed = true;
				registerBoxes[i].CSCapability = this;
				registerBoxes[i].Location = new System.Drawing.Point(8, 8 + 48*i);
				registerBoxes[i].Size = new System.Drawing.Size(576, 44);
				registerBoxes[i].TabStop = false;
				p_registers.Controls.Add(registerBoxes[i]);
			}
			p_registers.ResumeLayout(false);
		}

		/// <summary>
		/// Vertical position below the register value boxes.
		/// </summary>
		protected int RegistersBottom
		{
			get { return 8 + 48*registerBoxes.Length; }
		}

		public ConfigSpaceCapability(ConfigSpaceMaster master)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.master = master;
		}

		/// <summary>
		/// Picks the editor panel from the block kind and capability ID. An unrecognized ID within
		/// a known kind gets that kind's generic unknown panel.
		/// </summary>
		public static ConfigSpaceCapability createCapability(TYPES type,CAPABILITY_TYPES captype,ConfigSpaceMaster master)
		{
			// For the header, the capability ID is ignored.
			switch (type)
			{
				case TYPES.PCI_CFG_HEADER:
					return new PCICommonConfigurationSpaceHeaderControl(master);
				case TYPES.PCI_CFG_CAPABILITY:
					switch (captype)
					{
						case CAPABILITY_TYPES.PCI_POWER_MANAGEMENT:
							return new PCIPowerManagementCapabilityControl(master);
						case CAPABILITY_TYPES.PCI_MSI:
							return new PCIMSICapabilityControl(master);
						case CAPABILITY_TYPES.PCI_EXPRESS:
							return new PCIExpressCapabilityControl(master);
                        default:
                            return new PCIUnknownCapabilityControl(master); 
					}
				case TYPES.PCI_EXPRESS_CFG_CAPABILITY:
					switch (captype)
					{
						case CAPABILITY_TYPES.PCI_POWER_MANAGEMENT:
							// Enum members compare by value, and ENHANCED_ADVANCED_ERROR_REPORTING
							// also equals 1, so an extended capability of ID 1 reaches the
							// advanced error reporting panel through this label.
							return new ENHANCEDAdvancedErrorCapabilityControl(master);
						case CAPABILITY_TYPES.ENHANCED_VIRTUAL_CHANNEL:
							return new ENHANCEDVirtualChannelCapabilityControl(master);
						case CAPABILITY_TYPES.ENHANCED_POWER_BUDGETING:
							return new ENHANCEDPowerBudgetingCapabilityControl(master);
						case CAPABILITY_TYPES.ENHANCED_DEVICE_SERIAL_NUMBER:
							return new ENHANCEDDeviceSerialNumberCapabilityControl(master);
						default:
							return new ENHANCEDUnknownCapabilityControl(master);
					}
				default:
					// A value outside the three block kinds yields null, so callers must check
					// before using the result.
					return null;
			}
		}
	}
}
