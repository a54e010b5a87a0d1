/*
 * Defines the panels for the extended capabilities that the master finds in the list starting at
 * 100h: one class per known ID, plus one for unknown IDs. Each constructor only sets the
 * descriptive fields of ConfigSpaceCapability and passes addRegisters one name per register dword.
 * In every fixed-size class here, the name count times four equals _size. Only the virtual channel
 * panel changes after construction: its updateDisplay reads the VC count from the config space,
 * resizes itself and adds one VC_Settings_Panel per VC resource.
 */
using System;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs
{
	/// <summary>
	/// Advanced error reporting extended capability (ID 0001h).
	/// </summary>
	public class ENHANCEDAdvancedErrorCapabilityControl : ConfigSpaceCapability
	{
		public ENHANCEDAdvancedErrorCapabilityControl(ConfigSpaceMaster master) : base(master)
		{
			_name = "Advanced Error Reporting Capability";
			_type = TYPES.PCI_EXPRESS_CFG_CAPABILITY;
			_capability_type = CAPABILITY_TYPES.ENHANCED_ADVANCED_ERROR_REPORTING;
			// Eleven dwords (the header, six error registers and four header log dwords) make 11 *
			// 4 = 2Ch bytes.
			_size = 0x2C;
			_required = false;
			_base_address_movable = true;
			addRegisters(new string[] {
				"Enhanced Capability Header",
				"Uncorrectable Error Status Register",
				"Uncorrectable Error Mask Register",
				"Uncorrectable Error Severity Register",
				"Correctable Error Status Register",
				"Correctable Error Mask Register",
				"Advanced Error Capabilities and Control Register",
				"Header Log Register (1st DW)",
				"Header Log Register (2nd DW)",
				"Header Log Register (3rd DW)",
				"Header Log Register (4th DW)"});
		}
	}

	/// <summary>
	/// Virtual channel extended capability (ID 0002h): the port VC registers as value boxes, then
	/// one VC_Settings_Panel per VC resource (Extended VC Count + 1 of Port VC Capability
	/// Register 1).
	/// </summary>
	public class ENHANCEDVirtualChannelCapabilityControl : ConfigSpaceCapability
	{
		/// <summary>
		/// Starts empty so that the first updateDisplay always builds the panels, because at least
		/// one VC is always counted.
		/// </summary>
		private VC_Settings_Panel[] vc_panels = new VC_Settings_Panel[0];

		public ENHANCEDVirtualChannelCapabilityControl(ConfigSpaceMaster master) : base(master)
		{
			_name = "Virtual Channel Capability";
			_type = TYPES.PCI_EXPRESS_CFG_CAPABILITY;
			_capability_type = CAPABILITY_TYPES.ENHANCED_VIRTUAL_CHANNEL;
			// Size for a single VC: 10h bytes of port registers plus 12 bytes. updateDisplay
			// replaces it once the real count has been read.
			_size = 0x1C;
			_required = false;
			_base_address_movable = true;
			addRegisters(new string[] {
				"Enhanced Capability Header",
				"Port VC Capability Register 1",
				"Port VC Capability Register 2",
				"Port VC Status Register / Port VC Control Register"});
		}

		public override void updateDisplay()
		{
			base.updateDisplay();
			// Takes the low three bits of the dword after the header (Port VC Capability Register
			// 1) plus one, giving 1 to 8 resources; for example, bits 010b give 3.
			int vc_count = (int)(master.ConfigSpace[_base_address/4 + 1] & 0x7) + 1;
			// Each VC resource takes three dwords after the 10h bytes of port registers, so 3 VCs
			// give 10h + 36 = 34h.
			_size = (uint)(0x10 + 12*vc_count);
			// The panels are rebuilt only when the count changes; otherwise the existing ones are
			// just refreshed in the loop below.
			if (vc_panels.Length != vc_count)
			{
				p_registers.SuspendLayout();
				foreach (VC_Settings_Panel panel in vc_panels)
					p_registers.Controls.Remove(panel);
				vc_panels = new VC_Settings_Panel[vc_count];
				for (int i=0; i<vc_count; i++)
				{
					// Dword index of resource i. With the capability at 100h, resource 0 starts at
					// dword 44h (byte 110h) and resource 1 at dword 47h (byte 11Ch).
					vc_panels[i] = new VC_Settings_Panel(this, (uint)(_base_address/4 + 4 + 3*i));
					// Panels are stacked below the register boxes, 8 pixels apart.
					// AutoScrollPosition.Y is zero or negative, so adding it keeps the placement
					// correct when the container is scrolled.
					vc_panels[i].Location = new System.Drawing.Point(8, RegistersBottom + i*(vc_panels[i].Height + 8) + p_registers.AutoScrollPosition.Y);
					p_registers.Controls.Add(vc_panels[i]);
				}
				p_registers.ResumeLayout(true);
			}
			for (int i=0; i<vc_count; i++)
				vc_panels[i].updateDisplay();
		}
	}

	/// <summary>
	/// Power budgeting extended capability (ID 0004h).
	/// </summary>
	public class ENHANCEDPowerBudgetingCapabilityControl : ConfigSpaceCapability
	{
		public ENHANCEDPowerBudgetingCapabilityControl(ConfigSpaceMaster master) : base(master)
		{
			_name = "Power Budgeting Capability";
			_type = TYPES.PCI_EXPRESS_CFG_CAPABILITY;
			_capability_type = CAPABILITY_TYPES.ENHANCED_POWER_BUDGETING;
			_size = 0x10;
			_required = false;
			_base_address_movable = true;
			addRegisters(new string[] {
				"Enhanced Capability Header",
				"Reserved / Data Select Register",
				"Data Register",
				"Reserved / Power Budget Capability Register"});
		}
	}

	/// <summary>
	/// Device serial number extended capability (ID 0003h).
	/// </summary>
	public class ENHANCEDDeviceSerialNumberCapabilityControl : ConfigSpaceCapability
	{
		public ENHANCEDDeviceSerialNumberCapabilityControl(ConfigSpaceMaster master) : base(master)
		{
			_name = "Device Serial Number Capability";
			_type = TYPES.PCI_EXPRESS_CFG_CAPABILITY;
			_capability_type = CAPABILITY_TYPES.ENHANCED_DEVICE_SERIAL_NUMBER;
			_size = 0x0C;
			_required = false;
			_base_address_movable = true;
			addRegisters(new string[] {
				"Enhanced Capability Header",
				"Serial Number Register (Lower DW)",
				"Serial Number Register (Upper DW)"});
		}
	}

	/// <summary>
	/// An extended capability with an ID not known here: its header dword.
	/// </summary>
	public class ENHANCEDUnknownCapabilityControl : ConfigSpaceCapability
	{
		public ENHANCEDUnknownCapabilityControl(ConfigSpaceMaster master) : base(master)
		{
			_name = "Unknown Enhanced Capability";
			_type = TYPES.PCI_EXPRESS_CFG_CAPABILITY;
			_capability_type = CAPABILITY_TYPES.ENHANCED_UNKNOWN;
			// Only the header dword, whose ID and next pointer the master reads, is shown for an
			// ID that is not recognised.
			_size = 0x04;
			_required = false;
			_base_address_movable = true;
			addRegisters(new string[] {
				"Enhanced Capability Header"});
		}
	}
}
