using System;
using System.ComponentModel;
using System.Windows.Forms;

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
		/// No-op here, so derived panels that show register values override it to refresh their
		/// fields.
		/// </summary>
		public virtual void updateDisplay()
		{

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
