/*
 * Defines the panels for the type 0 header and for the standard capabilities reached from the
 * pointer at 34h: one class per known ID, plus one for unknown IDs. Each constructor sets the
 * descriptive fields of ConfigSpaceCapability and passes addRegisters one name per register dword,
 * in address order. Within each name, fields are listed from the high bytes to the low ones. None
 * of these classes override updateDisplay, so their layout is fixed at construction.
 */
using System;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs
{
	/// <summary>
	/// Type 0 configuration space header (0x00..0x3f): one value box per register dword.
	/// </summary>
	public class PCICommonConfigurationSpaceHeaderControl : ConfigSpaceCapability
	{
		public PCICommonConfigurationSpaceHeaderControl(ConfigSpaceMaster master) : base(master)
		{
			_name = "Common Configuration Space Header";
			_type = TYPES.PCI_CFG_HEADER;
			// The header is not a list entry and has no ID; the master also records it with ID 0
			// at offset 0.
			_capability_type = CAPABILITY_TYPES.PCI_UNKNOWN;
			// Sixteen dwords, 00h to 3Fh. The master's walk of the standard list only follows
			// pointers of 40h or above, so no entry overlaps this range.
			_size = 0x40;
			_required = true;
			// The header always sits at offset 0, unlike the list entries, which lie wherever
			// their pointers lead.
			_base_address_movable = false;
			addRegisters(new string[] {
				"Device ID / Vendor ID",
				"Status / Command",
				"Class Code / Revision ID",
				"BIST / Header Type / Latency Timer / Cache Line Size",
				"Base Address Register 0",
				"Base Address Register 1",
				"Base Address Register 2",
				"Base Address Register 3",
				"Base Address Register 4",
				"Base Address Register 5",
				"Cardbus CIS Pointer",
				"Subsystem ID / Subsystem Vendor ID",
				"Expansion ROM Base Address",
				"Reserved / Capabilities Pointer",
				"Reserved",
				"Max_Lat / Min_Gnt / Interrupt Pin / Interrupt Line"});
		}
	}

	/// <summary>
	/// PCI power management capability (ID 01h).
	/// </summary>
	public class PCIPowerManagementCapabilityControl : ConfigSpaceCapability
	{
		public PCIPowerManagementCapabilityControl(ConfigSpaceMaster master) : base(master)
		{
			_name = "Power Management Capability";
			_type = TYPES.PCI_CFG_CAPABILITY;
			_capability_type = CAPABILITY_TYPES.PCI_POWER_MANAGEMENT;
			_size = 0x08;
			_required = true;
			_base_address_movable = true;
			addRegisters(new string[] {
				"Power Management Capabilities / Next Pointer / Capability ID",
				"Data / PMCSR Bridge Support Extensions / Power Management Control/Status"});
		}
	}

	/// <summary>
	/// Message signaled interrupts capability (ID 05h), shown with the 64 bit address layout.
	/// </summary>
	public class PCIMSICapabilityControl : ConfigSpaceCapability
	{
		public PCIMSICapabilityControl(ConfigSpaceMaster master) : base(master)
		{
			_name = "MSI Capability";
			_type = TYPES.PCI_CFG_CAPABILITY;
			_capability_type = CAPABILITY_TYPES.PCI_MSI;
			// Fixed at four dwords whether or not the function uses 64-bit addresses; the third
			// name covers both meanings of dword 2.
			_size = 0x10;
			_required = false;
			_base_address_movable = true;
			addRegisters(new string[] {
				"Message Control / Next Pointer / Capability ID",
				"Message Address",
				"Message Upper Address (64 bit) / Message Data (32 bit)",
				"Message Data (64 bit)"});
		}
	}

	/// <summary>
	/// PCI Express capability (ID 10h).
	/// </summary>
	public class PCIExpressCapabilityControl : ConfigSpaceCapability
	{
		public PCIExpressCapabilityControl(ConfigSpaceMaster master) : base(master)
		{
			_name = "PCI Express Capability";
			_type = TYPES.PCI_CFG_CAPABILITY;
			_capability_type = CAPABILITY_TYPES.PCI_EXPRESS;
			// Nine dwords (24h bytes), from the capability header to Root Status.
			_size = 0x24;
			_required = true;
			_base_address_movable = true;
			addRegisters(new string[] {
				"PCI Express Capabilities / Next Pointer / Capability ID",
				"Device Capabilities",
				"Device Status / Device Control",
				"Link Capabilities",
				"Link Status / Link Control",
				"Slot Capabilities",
				"Slot Status / Slot Control",
				"Reserved / Root Control",
				"Root Status"});
		}
	}

	/// <summary>
	/// A capability of the standard list with an ID not known here: its header dword.
	/// </summary>
	public class PCIUnknownCapabilityControl : ConfigSpaceCapability
	{
		public PCIUnknownCapabilityControl(ConfigSpaceMaster master) : base(master)
		{
			_name = "Unknown Capability";
			_type = TYPES.PCI_CFG_CAPABILITY;
			_capability_type = CAPABILITY_TYPES.PCI_UNKNOWN;
			// Only the dword holding the ID and the next pointer, the two fields the master reads
			// from each list entry.
			_size = 0x04;
			_required = false;
			_base_address_movable = true;
			addRegisters(new string[] {
				"Capability Specific / Next Pointer / Capability ID"});
		}
	}
}
