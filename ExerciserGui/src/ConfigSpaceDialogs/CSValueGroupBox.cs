using System;
using Agilent.BRARENIA.SPT.Components;
using Agilent.BRARENIA.SPT.Widgets;

namespace Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs
{
	/// <summary>
	/// Value box bound to the bits DWPosMask of config space dword DWOffset of its capability's
	/// master: shows that field's value and write mask (colors), and writes the user's value or
	/// mask changes back into the dword.
	/// </summary>
	public class CSValueGroupBox : BitValueGroupBox, ConfigSpaceValue
	{
		private ConfigSpaceCapability cscapability = null;
		private long dwoffset = 0;
		private long dwposmask = 0xFFFFFFFFL;
		private int firstbit = 0;
		private bool enabledallowed = true;
		private bool updating = false;

		public event EventHandler NewValueWritten;
		public event EventHandler NewMaskWritten;
		public event EventHandler ValueMaskUpdated;

		public CSValueGroupBox()
		{
			this.ValueChanged += new EventHandler(this_ValueChanged);
			this.MaskChanged += new EventHandler(this_MaskChanged);
		}

		public ConfigSpaceCapability CSCapability
		{
			get { return cscapability; }
			set { cscapability = value; }
		}

		/// <summary>
		/// Dword index into the config space (byte offset / 4).
		/// </summary>
		public long DWOffset
		{
			get { return dwoffset; }
			set { dwoffset = value; }
		}

		/// <summary>
		/// The bits of the dword this box shows; the value is shown shifted down to bit 0.
		/// </summary>
		public long DWPosMask
		{
			get { return dwposmask; }
			set
			{
				dwposmask = value;
				uint mask = (uint)value;
				firstbit = 0;
				while (firstbit < 31 && ((mask >> firstbit) & 1) == 0)
					firstbit++;
				int lastbit = 31;
				while (lastbit > firstbit && ((mask >> lastbit) & 1) == 0)
					lastbit--;
				setBitCount(lastbit - firstbit + 1, firstbit);
			}
		}

		/// <summary>
		/// Sets the width of the value (one bit per bit of DWPosMask).
		/// </summary>
		protected virtual void setBitCount(int count, int startbit)
		{
			string[] names = new string[count];
			for (int i=0; i<count; i++)
				names[i] = "";
			this.DisplayStartBitNr = startbit;
			base.BitDescription = names;
		}

		/// <summary>
		/// False keeps the box disabled, for fields the user must not change here.
		/// </summary>
		public bool EnabledAllowed
		{
			get { return enabledallowed; }
			set
			{
				enabledallowed = value;
				this.Enabled = value;
			}
		}

		private ConfigSpaceMaster Master
		{
			get { return (cscapability == null) ? null : cscapability.CSMaster; }
		}

		/// <summary>
		/// Shows the field's value and mask from the master's config space.
		/// </summary>
		public void updateValue()
		{
			ConfigSpaceMaster master = this.Master;
			if (master == null)
				return;
			uint posmask = (uint)dwposmask;
			updating = true;
			try
			{
				this.UInt32Value = (master.ConfigSpace[dwoffset] & posmask) >> firstbit;
				setMask((master.ConfigSpaceMask[dwoffset] & posmask) >> firstbit);
			}
			finally
			{
				updating = false;
			}
			if (ValueMaskUpdated != null)
				ValueMaskUpdated(this, new EventArgs());
		}

		/// <summary>
		/// The base box reads a mask text in its current display coding.
		/// </summary>
		private void setMask(uint mask)
		{
			switch (this.DisplayCoding)
			{
				case NUMERIC_VALUE_TEXTBOX_CODING.BIN:
					this.Mask = Convert.ToString((long)mask, 2);
					break;
				case NUMERIC_VALUE_TEXTBOX_CODING.DEC:
					this.Mask = mask.ToString();
					break;
				default:
					this.Mask = Convert.ToString((long)mask, 16).ToUpper();
					break;
			}
		}

		private void this_ValueChanged(object sender, EventArgs e)
		{
			ConfigSpaceMaster master = this.Master;
			if (updating || master == null)
				return;
			uint posmask = (uint)dwposmask;
			uint dword = (master.ConfigSpace[dwoffset] & ~posmask) | ((this.UInt32Value << firstbit) & posmask);
			master.writeDWord((int)dwoffset, dword, master.ConfigSpaceMask[dwoffset]);
			if (NewValueWritten != null)
				NewValueWritten(this, new EventArgs());
		}

		private void this_MaskChanged(object sender, EventArgs e)
		{
			ConfigSpaceMaster master = this.Master;
			if (updating || master == null)
				return;
			uint posmask = (uint)dwposmask;
			uint mask = (master.ConfigSpaceMask[dwoffset] & ~posmask) | ((this.UInt32Mask << firstbit) & posmask);
			master.writeDWord((int)dwoffset, master.ConfigSpace[dwoffset], mask);
			if (NewMaskWritten != null)
				NewMaskWritten(this, new EventArgs());
		}
	}
}
