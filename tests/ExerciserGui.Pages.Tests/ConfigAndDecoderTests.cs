using System.Windows.Forms;
using AgtPCIE;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.ConfigSpaceDialogs;
using Xunit;

namespace ExerciserGui.Pages.Tests
{
	public class ConfigAndDecoderTests
	{
		// BAR 2 enabled as a 64-bit BAR is written to the decoder on Apply (BAR 3 is then
		// shown as taken by it); the device's echo leaves nothing to apply
		[Fact]
		public void DecoderSettingsAreWrittenOnApply()
		{
			using (Gui g = Gui.Online())
			{
				DecoderDisplay page = g.Page<DecoderDisplay>("decoderdisplay", ExerciserTest.TEST_PAGE.TEST_PAGE_DECODER);
				object bars = R.Get(page, "cfgbars");
				((CheckBox[])R.Get(bars, "cb_enable"))[2].Checked = true;
				((ComboBox[])R.Get(bars, "cmb_location"))[2].SelectedIndex = 1;
				Assert.True(page.applyChangesNeeded());
				Assert.True(((Control[])R.Get(bars, "p_used"))[3].Visible);
				R.Click(page, "b_apply_Click");
				Assert.False(page.applyChangesNeeded());
				Assert.Equal(1, g.Device.DecoderGet(g.Port, EPCIEDec.epcieDecBar2, EPCIEDecProp.epcieDecPropEnable));
				Assert.Equal(1, g.Device.DecoderGet(g.Port, EPCIEDec.epcieDecBar2, EPCIEDecProp.epcieDecPropLocation));
				Pump.Until(() => false);
				Assert.False(page.applyChangesNeeded());
				Assert.Empty(Pump.Seen);
			}
		}

		// with the rule that Send and Run rest on: a command register edited on the config space
		// page sets the bus master enable bit on the device, so Run asks nothing; a change made
		// on the device side clears it again and the user is asked
		[Fact]
		public void ConfigSpaceEditsReachTheDeviceAndDecideTheMasterEnableQuestion()
		{
			using (Gui g = Gui.Online())
			{
				ConfigSpaceDisplay page = g.Page<ConfigSpaceDisplay>("configspacedisplay", ExerciserTest.TEST_PAGE.TEST_PAGE_CONFIGSPACE);
				object master = R.Get(page, "CSM");
				int command = g.Device.ConfigSpaceRead(g.Port, 4);
				int mask = g.Device.ConfigSpaceMaskRead(g.Port, 4);
				R.Call(master, "writeDWord", 1, (uint)(command | 4), (uint)mask);
				Assert.Equal(command | 4, g.Device.ConfigSpaceRead(g.Port, 4));
				bool answer = false;
				Assert.Empty(Modal.Answer("No", () => answer = (bool)R.Call(g.Test, "checkForMasterEnableBit")));
				Assert.True(answer);

				g.Device.ConfigSpaceWrite(g.Port, 4, command & ~4, mask);
				Pump.Until(() => ((uint[])R.Get(master, "configspace"))[1] == (uint)(command & ~4));
				Assert.Contains("MasterEnableBit not set", Modal.Answer("No", () => answer = (bool)R.Call(g.Test, "checkForMasterEnableBit")));
				Assert.False(answer);

				// a bit made read-write from the menu of a box that shows hex reaches the
				// device's mask as that bit
				CSValueGroupBox box = HexBox(page);
				int offset = (int)box.DWOffset, bit = 1 + (int)R.Get(box, "firstbit");
				Assert.Equal(0, g.Device.ConfigSpaceMaskRead(g.Port, offset) & (1 << bit));
				R.Call(box, "mi_rw_click", ((MenuItem[])R.Get(box, "mi_rws"))[1], System.EventArgs.Empty);
				Assert.Equal(1 << bit, g.Device.ConfigSpaceMaskRead(g.Port, offset) & (0x3F << (bit - 1)));
			}
		}

		static CSValueGroupBox HexBox(Control c)
		{
			CSValueGroupBox box = c as CSValueGroupBox;
			if (box != null && box.DisplayCoding == Agilent.BRARENIA.SPT.Widgets.NUMERIC_VALUE_TEXTBOX_CODING.HEX && box.UInt32Mask == 0 && box.BitDescription.Length > 4)
				return box;
			foreach (Control child in c.Controls)
				if ((box = HexBox(child)) != null)
					return box;
			return null;
		}
	}
}
