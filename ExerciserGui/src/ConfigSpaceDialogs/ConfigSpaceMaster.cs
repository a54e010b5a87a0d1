using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using AgtPCIE;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs
{
	/// <summary>
	/// Holds the exerciser's configuration space (data and write mask of 1024 dwords), finds the
	/// capabilities in it (header, standard list from the pointer at 34h, extended list from
	/// 100h) with one ConfigSpaceCapability panel each, and keeps it in step with the exerciser
	/// of its test when one is bound. Shown as the overview of the config space page: the list
	/// of capabilities, a double click shows the capability's own tab.
	/// </summary>
	public class ConfigSpaceMaster : System.Windows.Forms.UserControl
	{
		public delegate void CapDisplayHandler(ConfigSpaceCapability cap);
		/// <summary>
		/// Asks the page to show the panel of this capability.
		/// </summary>
		public event CapDisplayHandler CapDisplay;
		/// <summary>
		/// Raised when the capabilities found (kind, ID or place) have changed.
		/// </summary>
		public event EventHandler configSpaceStructureChanged;

		public enum SUPPORTED_FRIEND_INFORMATION
		{
			MASTER_ENABLE_BIT
		}

		public const int CONFIG_SPACE_DWORDS = 1024;

		private uint[] configspace = new uint[CONFIG_SPACE_DWORDS];
		private uint[] configspacemask = new uint[CONFIG_SPACE_DWORDS];
		private ConfigSpaceCapability[] capabilities = new ConfigSpaceCapability[0];
		// "type/id/offset" of each capability found, to tell a changed structure
		private string[] capabilitykeys = new string[0];
		private ExerciserTest testfather;

		private System.Windows.Forms.ListView lv_capabilities;
		private System.Windows.Forms.ColumnHeader ch_name;
		private System.Windows.Forms.ColumnHeader ch_offset;
		private System.Windows.Forms.ColumnHeader ch_size;
		private System.Windows.Forms.Label l_hint;

		private delegate void configSpaceUpdateDelegate(int porthandle, int offset, int new_value, int new_mask, int lostEvents);

		public ConfigSpaceMaster(ExerciserTest testFather)
		{
			this.testfather = testFather;
			InitializeComponent();
			analyseConfigSpace();
		}

		private void InitializeComponent()
		{
			this.lv_capabilities = new System.Windows.Forms.ListView();
			this.ch_name = new System.Windows.Forms.ColumnHeader();
			this.ch_offset = new System.Windows.Forms.ColumnHeader();
			this.ch_size = new System.Windows.Forms.ColumnHeader();
			this.l_hint = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lv_capabilities
			// 
			this.lv_capabilities.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.ch_name, this.ch_offset, this.ch_size });
			this.lv_capabilities.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lv_capabilities.FullRowSelect = true;
			this.lv_capabilities.HideSelection = false;
			this.lv_capabilities.MultiSelect = false;
			this.lv_capabilities.Name = "lv_capabilities";
			this.lv_capabilities.TabIndex = 0;
			this.lv_capabilities.View = System.Windows.Forms.View.Details;
			this.lv_capabilities.DoubleClick += new System.EventHandler(this.lv_capabilities_DoubleClick);
			this.ch_name.Text = "Capability";
			this.ch_name.Width = 320;
			this.ch_offset.Text = "Offset";
			this.ch_offset.Width = 80;
			this.ch_size.Text = "Size";
			this.ch_size.Width = 80;
			// 
			// l_hint
			// 
			this.l_hint.Dock = System.Windows.Forms.DockStyle.Top;
			this.l_hint.Name = "l_hint";
			this.l_hint.Size = new System.Drawing.Size(600, 24);
			this.l_hint.Text = "Capabilities found in the config space (double click to show one):";
			this.l_hint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ConfigSpaceMaster
			// 
			this.Controls.Add(this.lv_capabilities);
			this.Controls.Add(this.l_hint);
			this.Name = "ConfigSpaceMaster";
			this.Size = new System.Drawing.Size(600, 400);
			this.ResumeLayout(false);
		}

		#region config space content
		/// <summary>
		/// The data dwords (index = byte offset / 4). A new array is copied in and analysed.
		/// </summary>
		public uint[] ConfigSpace
		{
			get { return configspace; }
			set
			{
				configspace = new uint[CONFIG_SPACE_DWORDS];
				Array.Copy(value, configspace, Math.Min(value.Length, CONFIG_SPACE_DWORDS));
				analyseConfigSpace();
			}
		}

		/// <summary>
		/// The write masks (1 = bit set with 'rw' access, 0 = default access).
		/// </summary>
		public uint[] ConfigSpaceMask
		{
			get { return configspacemask; }
			set
			{
				configspacemask = new uint[CONFIG_SPACE_DWORDS];
				Array.Copy(value, configspacemask, Math.Min(value.Length, CONFIG_SPACE_DWORDS));
				analyseConfigSpace();
			}
		}

		public ConfigSpaceCapability[] Capabilities
		{
			get { return capabilities; }
		}

		private AgtPCIEExerciser Exerciser
		{
			get { return (testfather == null) ? null : testfather.Exerciser; }
		}

		/// <summary>
		/// A value box changed one dword: keep it, write it to the exerciser, and analyse the
		/// config space again once the box's event is done (a pointer or ID may have changed).
		/// </summary>
		internal void writeDWord(int dwoffset, uint value, uint mask)
		{
			configspace[dwoffset] = value;
			configspacemask[dwoffset] = mask;
			AgtPCIEExerciser exerciser = this.Exerciser;
			if (exerciser != null)
			{
				try
				{
					exerciser.ConfigSpaceWrite(testfather.PortHandle, dwoffset*4, (int)value, (int)mask);
				}
				catch (Exception)
				{
					MessageBox.Show(this.ParentForm, "Unable to write Config Space to Hardware!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			if (this.IsHandleCreated)
				this.BeginInvoke(new MethodInvoker(analyseConfigSpace));
			else
				analyseConfigSpace();
		}

		/// <summary>
		/// Writes the whole config space (data and masks) to the bound exerciser.
		/// </summary>
		public void writeConfigSpaceToHardware()
		{
			AgtPCIEExerciser exerciser = this.Exerciser;
			if (exerciser == null)
				return;
			try
			{
				for (int i=0; i<CONFIG_SPACE_DWORDS; i++)
					exerciser.ConfigSpaceWrite(testfather.PortHandle, i*4, (int)configspace[i], (int)configspacemask[i]);
			}
			catch (Exception)
			{
				MessageBox.Show(this.ParentForm, "Unable to write Config Space to Hardware!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Takes a change of the exerciser's config space: with lostEvents the whole space is
		/// read back, otherwise the dword at byte offset 'offset' gets the new value and mask.
		/// Changes of other ports are not this test's.
		/// </summary>
		public void configSpaceUpdate(int porthandle, int offset, int new_value, int new_mask, int lostEvents)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new configSpaceUpdateDelegate(configSpaceUpdate), new object[] { porthandle, offset, new_value, new_mask, lostEvents });
				return;
			}
			AgtPCIEExerciser exerciser = this.Exerciser;
			if (exerciser == null || porthandle != testfather.PortHandle)
				return;
			if (lostEvents != 0)
			{
				for (int i=0; i<CONFIG_SPACE_DWORDS; i++)
				{
					configspace[i] = (uint)exerciser.ConfigSpaceRead(porthandle, i*4);
					configspacemask[i] = (uint)exerciser.ConfigSpaceMaskRead(porthandle, i*4);
				}
			}
			else
			{
				// the echo of a value this page has just written changes nothing
				if (configspace[offset/4] == (uint)new_value && configspacemask[offset/4] == (uint)new_mask)
					return;
				configspace[offset/4] = (uint)new_value;
				configspacemask[offset/4] = (uint)new_mask;
			}
			analyseConfigSpace();
		}
		#endregion

		#region capabilities
		/// <summary>
		/// Finds the capabilities: the header, the standard list (when the status register's
		/// capabilities-list bit is set) and the extended list from 100h. A changed structure gets
		/// new panels and raises configSpaceStructureChanged; otherwise the panels are refreshed.
		/// </summary>
		public void analyseConfigSpace()
		{
			ArrayList types = new ArrayList();
			ArrayList ids = new ArrayList();
			ArrayList offsets = new ArrayList();
			Hashtable visited = new Hashtable();

			types.Add(ConfigSpaceCapability.TYPES.PCI_CFG_HEADER); ids.Add(0); offsets.Add(0u);

			if ((configspace[1] & 0x00100000) != 0)
			{
				uint ptr = configspace[0x34/4] & 0xFC;
				while (ptr >= 0x40 && !visited.Contains(ptr))
				{
					visited.Add(ptr, null);
					uint header = configspace[ptr/4];
					types.Add(ConfigSpaceCapability.TYPES.PCI_CFG_CAPABILITY); ids.Add((int)(header & 0xFF)); offsets.Add(ptr);
					ptr = (header >> 8) & 0xFC;
				}
			}

			uint extptr = 0x100;
			while (extptr >= 0x100 && !visited.Contains(extptr))
			{
				visited.Add(extptr, null);
				uint header = configspace[extptr/4];
				if (header == 0 || header == 0xFFFFFFFF)
					break;
				types.Add(ConfigSpaceCapability.TYPES.PCI_EXPRESS_CFG_CAPABILITY); ids.Add((int)(header & 0xFFFF)); offsets.Add(extptr);
				extptr = (header >> 20) & 0xFFC;
			}

			string[] keys = new string[types.Count];
			bool changed = (keys.Length != capabilitykeys.Length);
			for (int i=0; i<keys.Length; i++)
			{
				keys[i] = types[i] + "/" + ids[i] + "/" + offsets[i];
				if (!changed && keys[i] != capabilitykeys[i])
					changed = true;
			}

			if (!changed)
			{
				updateDisplay();
				return;
			}

			ConfigSpaceCapability[] caps = new ConfigSpaceCapability[keys.Length];
			for (int i=0; i<keys.Length; i++)
			{
				caps[i] = ConfigSpaceCapability.createCapability((ConfigSpaceCapability.TYPES)types[i], (ConfigSpaceCapability.CAPABILITY_TYPES)(int)ids[i], this);
				caps[i].Cap_Base_Address = (uint)offsets[i];
			}
			ConfigSpaceCapability[] oldcaps = capabilities;
			capabilities = caps;
			capabilitykeys = keys;
			updateDisplay();
			if (configSpaceStructureChanged != null)
				configSpaceStructureChanged(this, new EventArgs());
			// the page has shown the new panels in place of the old ones
			foreach (ConfigSpaceCapability cap in oldcaps)
				cap.Dispose();
		}

		/// <summary>
		/// Refreshes the list of capabilities and every capability panel.
		/// </summary>
		public void updateDisplay()
		{
			foreach (ConfigSpaceCapability cap in capabilities)
				cap.updateDisplay();

			lv_capabilities.BeginUpdate();
			lv_capabilities.Items.Clear();
			foreach (ConfigSpaceCapability cap in capabilities)
			{
				ListViewItem item = new ListViewItem(new string[] {
					cap.Cap_Name,
					Convert.ToString(cap.Cap_Base_Address, 16) + "h",
					Convert.ToString(cap.Cap_Size, 16) + "h" });
				item.Tag = cap;
				lv_capabilities.Items.Add(item);
			}
			lv_capabilities.EndUpdate();
		}

		private void lv_capabilities_DoubleClick(object sender, EventArgs e)
		{
			if (lv_capabilities.SelectedItems.Count > 0 && CapDisplay != null)
				CapDisplay((ConfigSpaceCapability)lv_capabilities.SelectedItems[0].Tag);
		}
		#endregion

		/// <summary>
		/// MASTER_ENABLE_BIT: the bus master enable bit (command register bit 2) as int 0 or 1.
		/// </summary>
		public object[] getFriendInformation(object[] request)
		{
			try
			{
				if ((SUPPORTED_FRIEND_INFORMATION)request[0] == SUPPORTED_FRIEND_INFORMATION.MASTER_ENABLE_BIT)
					return new object[1] { (int)((configspace[1] >> 2) & 1) };
			}
			catch (Exception) { }
			return null;
		}
	}
}
