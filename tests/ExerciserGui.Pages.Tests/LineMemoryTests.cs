/*
 * Checks that the request-setup and completion-setup pages of an online device write their lines
 * into the device's line memories when applied. Each test opens a page and inserts one line
 * through the channel's or queue's insert handler. It then confirms the page reports pending
 * changes, applies, and compares the page's line list with the device's line-count getters. The
 * block test also rebinds the test to its port and looks the channel up again, so the last check
 * reads what the rebound page holds rather than the earlier object.
 */
using System.Collections;
using AgtPCIE;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Xunit;

namespace ExerciserGui.Pages.Tests
{
	public class LineMemoryTests
	{
		// a request inserted on channel B is written to the channel's block and behavior line
		// memories on Apply, the generator enabled, and read back when the setup rebinds
		[Fact]
		public void BlockChannelLinesAreWrittenAndReadBack()
		{
			using (Gui g = Gui.Online())
			{
				RequestSetupDisplay page = g.Page<RequestSetupDisplay>("blockmemorysetupdisplay", ExerciserTest.TEST_PAGE.TEST_PAGE_BLOCK_MEMORY);
				// Index 1 is the channel whose writes the device checks below read as
				// PCIE_HW_CHANNEL_B.
				object channel = ((object[])R.Get(page, "block_channels"))[1];
				// The insert handler opens a dialog, and answering it with OK is what adds the
				// line.
				Modal.Answer("OK", () => R.Click(channel, "b_insert_below_line_Click"));
				ArrayList lines = (ArrayList)R.Get(R.Get(channel, "_channelcontent"), "lines");
				Assert.Single(lines);
				Assert.True(page.applyChangesNeeded());
				// Apply must finish without any message having to be answered.
				Assert.Empty(Modal.Answer("OK", () => R.Click(page, "b_apply_Click")));

				Assert.Equal(1, g.Device.BlockLineCountGet(g.Port, EPCIEHwChannel.PCIE_HW_CHANNEL_B));
				Assert.Equal(1, g.Device.ReqBehLineCountGet(g.Port, EPCIEHwChannel.PCIE_HW_CHANNEL_B));
				// Apply must also switch on channel B's block generator, which reads back as 1.
				Assert.Equal(1, g.Device.BlockGenGet(g.Port, EPCIEHwChannel.PCIE_HW_CHANNEL_B, EPCIEBlockGen.EPCIEBlockGenEnable));
				// Channel A must stay empty, so the write cannot have landed on the wrong channel.
				Assert.Equal(0, g.Device.BlockLineCountGet(g.Port, EPCIEHwChannel.PCIE_HW_CHANNEL_A));

				g.Test.bindToPort(g.Device, g.Port, g.Test.PortName);
				// The channel is fetched again after rebinding, so the count comes from the setup
				// read back from the device.
				channel = ((object[])R.Get(page, "block_channels"))[1];
				Assert.Single((ArrayList)R.Get(R.Get(channel, "_channelcontent"), "lines"));
			}
		}

		// a completion behavior added to queue 0 is written to the queue's memory on Apply
		[Fact]
		public void CompletionQueueLinesAreWritten()
		{
			using (Gui g = Gui.Online())
			{
				CompletionSetupDisplay page = g.Page<CompletionSetupDisplay>("completiondisplay", ExerciserTest.TEST_PAGE.TEST_PAGE_COMPLETIONS);
				object queue = ((object[])R.Get(page, "queues"))[0];
				ArrayList lines = (ArrayList)R.Get(queue, "completions");
				// The queue may already hold lines, so the count is compared relative to its
				// starting value.
				int before = lines.Count;
				R.Click(queue, "b_insert_below_line_Click");
				Assert.Equal(before + 1, lines.Count);
				Assert.True(page.applyChangesNeeded());
				Assert.Empty(Modal.Answer("OK", () => R.Click(page, "b_apply_Click")));
				// The device's count must equal the whole list, including the lines that were
				// there before the insert.
				Assert.Equal(lines.Count, g.Device.CompBehLineCountGet(g.Port, EPCIECompQueue.agtePCIECompQueue0));
			}
		}
	}
}
