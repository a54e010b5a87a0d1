using System.Collections;
using System.Windows.Forms;
using AgtPCIE;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Xunit;

namespace ExerciserGui.Pages.Tests
{
	public class CheckerAndMappingTests
	{
		// the rules are read from the device when the setup binds; Mask all and Apply
		// write every rule's mask, Unmask all and Cancel leave the device as applied
		[Fact]
		public void ProtocolCheckerMasksAreApplied()
		{
			using (Gui g = Gui.Online())
			{
				ProtocolCheckerDisplay page = g.Page<ProtocolCheckerDisplay>("protocol_checker_display", ExerciserTest.TEST_PAGE.TEST_PAGE_PROTOCOL_CHECKER);
				ICollection rules = (ICollection)R.Get(R.Get(page, "protocolCheckerData"), "rules");
				Assert.NotEmpty(rules);
				// Cancel before any Apply goes back to the rules as read
				int count = rules.Count;
				R.Click(page, "b_mask_all_Click");
				R.Click(page, "b_discard_Click");
				Assert.Equal(count, ((ICollection)R.Get(R.Get(page, "protocolCheckerData"), "rules")).Count);
				R.Click(page, "b_mask_all_Click");
				Assert.True(page.applyChangesNeeded());
				R.Click(page, "b_apply_Click");
				Assert.False(page.applyChangesNeeded());
				foreach (EPCIEProtRule rule in System.Enum.GetValues(typeof(EPCIEProtRule)))
					Assert.Equal(1, g.Device.ProtocolErrorMaskGet(g.Port, rule));

				R.Click(page, "b_unmask_all_Click");
				R.Click(page, "b_discard_Click");
				Assert.False(page.applyChangesNeeded());
				R.Click(page, "b_clear_status_Click");
				rules = (ICollection)R.Get(R.Get(page, "protocolCheckerData"), "rules");
				foreach (object row in rules)
					Assert.True((bool)row.GetType().GetProperty("Masked").GetValue(row, null));
			}
		}

		// a traffic class mapped to another virtual channel reaches the device on Apply and
		// is read back when the setup binds again
		[Fact]
		public void TcVcMappingIsWrittenAndReadBack()
		{
			using (Gui g = Gui.Online())
			{
				MappingDisplay page = g.Page<MappingDisplay>("vc_mapping_display", ExerciserTest.TEST_PAGE.TEST_PAGE_VC_MAPPING);
				ComboBox tc5 = ((ComboBox[])R.Get(page, "cb_vc"))[5];
				tc5.SelectedIndex = 3;
				Assert.True(page.applyChangesNeeded());
				R.Click(page, "b_apply_Click");
				Assert.Equal(3, g.Device.TCVCMappingGet(g.Port, 5));

				g.Device.TCVCMappingSet(g.Port, 5, 1);
				g.Test.bindToPort(g.Device, g.Port, g.Test.PortName);
				Assert.Equal(1, ((ComboBox[])R.Get(page, "cb_vc"))[5].SelectedIndex);
				Assert.False(page.applyChangesNeeded());
			}
		}

		// the rules of the default setup lie below the Protocol Checker's column header, and the
		// Trigger Out check boxes stand in the Enabled column after the form's scaling
		[Fact]
		public void TableRowsLieBelowTheHeaderWithEachCellInItsColumn()
		{
			using (Gui g = Gui.Offline())
			{
				ProtocolCheckerDisplay page = g.Page<ProtocolCheckerDisplay>("protocol_checker_display", ExerciserTest.TEST_PAGE.TEST_PAGE_PROTOCOL_CHECKER);
				int header = ((Control)R.Get(page, "agtTableHeaderRow")).Bottom, below = 0;
				foreach (Control c in ((Control)R.Get(page, "agtTable")).Controls)
					if (c is Agilent.BRARENIA.SPT.Widgets.AgtTableRow && c.Top >= header)
						below++;
				Assert.Equal(13, below);

				object triggerout = R.Get(g.Page<GeneralDisplay>("generaldisplay", ExerciserTest.TEST_PAGE.TEST_PAGE_GENERAL), "triggerout");
				Agilent.BRARENIA.SPT.Widgets.AgtTable table = (Agilent.BRARENIA.SPT.Widgets.AgtTable)R.Get(triggerout, "agtTable");
				Assert.Equal(table.ColumnList[0].ColumnWidth, ((Control)R.Get(triggerout, "protocolErrorCheckBox")).Left);
			}
		}
	}
}
