/*
 * Checks on a live session that the General page reads pattern terms from the device when it
 * binds, that Apply writes its trigger-out enables and its own pattern term, and that Cancel after
 * Unmask all keeps the applied trigger-out state.
 */
using System.Windows.Forms;
using AgtPCIE;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Xunit;

namespace ExerciserGui.Pages.Tests
{
	public class GeneralPageTests
	{
		// the pattern terms are read back from the device when the setup binds to its port,
		// trigger-out enables are edited; Apply writes both, Cancel returns to the applied state
		[Fact]
		public void ApplyWritesPatternTermsAndTriggerOutCancelRestores()
		{
			using (Gui g = Gui.Online())
			{
				g.Device.PatternValueWrite(g.Port, 2, EPCIEPattern.eHeaderDword0, 0x20000001);
				g.Device.PatternMaskWrite(g.Port, 2, EPCIEPattern.eHeaderDword0, unchecked((int)0xFF000000));
				g.Test.bindToPort(g.Device, g.Port, g.Test.PortName);
				GeneralDisplay page = g.Page<GeneralDisplay>("generaldisplay", ExerciserTest.TEST_PAGE.TEST_PAGE_GENERAL);
				object triggerout = R.Get(page, "triggerout");
				Assert.False(page.applyChangesNeeded());

				R.Click(triggerout, "b_mask_all_Click");
				Assert.True(page.applyChangesNeeded());
				// A device-side change after the bind is overwritten on Apply by the page's value,
				// 0x20000001.
				g.Device.PatternValueWrite(g.Port, 2, EPCIEPattern.eHeaderDword0, 0);
				R.Click(page, "b_apply_Click");
				Assert.False(page.applyChangesNeeded());
				Assert.Equal(1, g.Device.TriggerOutGet(g.Port, EPCIETriggerOut.EPCIETriggerOutPatternMatcher));
				Assert.Equal(1, g.Device.TriggerOutGet(g.Port, EPCIETriggerOut.EPCIETriggerOutDataCompareError));
				Assert.Equal(0x20000001, g.Device.PatternValueRead(g.Port, 2, EPCIEPattern.eHeaderDword0));
				Assert.Equal(unchecked((int)0xFF000000), g.Device.PatternMaskRead(g.Port, 2, EPCIEPattern.eHeaderDword0));

				R.Click(triggerout, "b_unmask_all_Click");
				R.Click(page, "b_discard_Click");
				Assert.False(page.applyChangesNeeded());
				// Cancel discards Unmask all and returns to the applied Mask all, so the box stays
				// checked.
				Assert.True(((CheckBox)R.Get(triggerout, "protocolErrorCheckBox")).Checked);
			}
		}
	}
}
