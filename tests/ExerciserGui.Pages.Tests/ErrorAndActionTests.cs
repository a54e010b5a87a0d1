using System.Collections;
using System.Windows.Forms;
using AgtPCIE;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Xunit;

namespace ExerciserGui.Pages.Tests
{
	public class ErrorAndActionTests
	{
		static bool PortState(Gui g, string field)
		{
			return (bool)R.Get(((IDictionary)R.Get(g.Device, "ports"))[g.Port], field);
		}

		// a lane skew chosen on Error Insertion reaches the device on Apply; Cancel returns
		// to the applied value
		[Fact]
		public void ErrorInsertionIsWrittenOnApplyAndCancelRestores()
		{
			using (Gui g = Gui.Online())
			{
				ErrorDisplay page = g.Page<ErrorDisplay>("errordisplay", ExerciserTest.TEST_PAGE.TEST_PAGE_ERROR);
				ComboBox lane3 = (ComboBox)R.Get(page, "cb_tx_ls_3");
				lane3.SelectedIndex = 5;
				Assert.True(page.applyChangesNeeded());
				R.Click(page, "b_apply_Click");
				Assert.False(page.applyChangesNeeded());
				Assert.Equal(5, g.Device.LaneSkewRead(g.Port, 3));

				lane3.SelectedIndex = 2;
				R.Click(page, "b_discard_Click");
				Assert.Equal(5, ((ComboBox)R.Get(page, "cb_tx_ls_3")).SelectedIndex);
				Assert.Equal(5, g.Device.LaneSkewRead(g.Port, 3));

				// a resend period the device holds below the page's range leaves the page editable
				g.Device.DllPhySet(g.Port, EPCIEDllPhy.EPCIE_DLL_RESEND_PERIOD, 0);
				Modal.Answer("OK", () => R.Call(g.Test, "reloadSettingsFromHardware"));
				((NumericUpDown)R.Get(page, "nud_update_period")).Value = 800;
				Assert.True(page.applyChangesNeeded());
			}
		}

		// NAK error Start/Stop Now; Link Up; Run restarts the NAK error insertion
		// when it is enabled and starts the exerciser; a page's Apply while it runs is refused by
		// the device and reported; Stop ends both
		[Fact]
		public void NakErrorLinkUpRunAndStop()
		{
			using (Gui g = Gui.Online())
			{
				ErrorDisplay page = g.Page<ErrorDisplay>("errordisplay", ExerciserTest.TEST_PAGE.TEST_PAGE_ERROR);
				R.Click(page, "b_start_nak_error_Click");
				Assert.True(PortState(g, "rxErrorRunning"));
				R.Click(page, "b_stop_nak_error_Click");
				Assert.False(PortState(g, "rxErrorRunning"));

				R.Click(g.Test, "mi_action_link_up_Clicked");
				Assert.Equal(2, g.Device.DataLinkStateRead(g.Port));

				((CheckBox)R.Get(page, "cb_enable_nak_error")).Checked = true;
				// Run applies the page first (the user confirms) and asks about the master enable bit
				Modal.Answer("Yes", () => R.Click(g.Test, "mi_action_run_Clicked"));
				Assert.False(page.applyChangesNeeded());
				Assert.Equal(1, g.Device.ExerciserStatusRead(g.Port, EPCIEExerciserStatus.EPCIEExerciser_DataGeneratorState));
				Assert.True(PortState(g, "rxErrorRunning"));

				((ComboBox)R.Get(page, "cb_tx_ls_1")).SelectedIndex = 3;
				Assert.Single(Modal.Answer("OK", () => R.Click(page, "b_apply_Click")));
				Assert.Equal(0, g.Device.LaneSkewRead(g.Port, 1));

				R.Click(g.Test, "mi_action_stop_Clicked");
				Assert.Equal(0, g.Device.ExerciserStatusRead(g.Port, EPCIEExerciserStatus.EPCIEExerciser_DataGeneratorState));
				Assert.False(PortState(g, "rxErrorRunning"));
			}
		}
	}
}
