using System.Collections;
using AgtPCIE;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data;
using Xunit;

namespace ExerciserGui.Pages.Tests
{
	public class SinglePacketTests
	{
		static ArrayList Lines(object channel, string list)
		{
			return (ArrayList)R.Get(R.Get(channel, "_channelcontent"), list);
		}

		// a request is inserted from the first template (with its behavior), applied,
		// and sent: the request reaches the single-packet registers, the pending flag clears on
		// the device's events and the completion shows in "Received Completions"
		[Fact]
		public void InsertedRequestIsSentAndItsCompletionReceived()
		{
			using (Gui g = Gui.Online())
			{
				RequestSetupDisplay page = g.Page<RequestSetupDisplay>("sendimmediatesetupdisplay", ExerciserTest.TEST_PAGE.TEST_PAGE_SEND_IMMEDIATE);
				object si = R.Get(page, "si_channel");
				object received = R.Get(page, "si_channel_compl");
				// online the page starts with the packet read back from the device
				int before = Lines(si, "lines").Count;
				Assert.Contains("Select A Template ...", Modal.Answer("OK", () => R.Click(si, "b_insert_below_line_Click")));
				Assert.Equal(before + 1, Lines(si, "lines").Count);
				Assert.Equal(before + 1, Lines(si, "beh_lines").Count);
				Assert.True(page.applyChangesNeeded());
				R.Click(page, "b_apply_Click");
				Assert.False(page.applyChangesNeeded());

				TLPRequest request = (TLPRequest)Lines(si, "lines")[before];
				// requester ID in header bytes 4 (bus) and 5 (device, function)
				request.TLPHeader[4] = 0x12;
				request.TLPHeader[5] = 0x34;
				Modal.Answer("Yes", () => R.Click(si, "b_send_immediate_clicked"));
				Assert.True(Pump.Until(() => !(bool)R.Get(si, "_si_pending")));
				Assert.Empty(Pump.Seen);
				Assert.True(Pump.Until(() => ((ArrayList)R.Get(received, "lines")).Count == 1));
				Assert.Empty(Pump.Seen);
				Assert.Equal((int)request.SI_LEN, g.Device.SiReqGet(g.Port, EPCIESi.epciesiLen));
				Assert.Equal(0x1234, g.Device.SiReqGet(g.Port, EPCIESi.epciesiReqId));
				Assert.Equal(g.Device.SiReqGet(g.Port, EPCIESi.epciesiReqTag), g.Device.SiCompGet(g.Port, EPCIESi.epciesiCompTag));

				// Remove empties the received completions
				R.Click(received, "b_clear_Click");
				Assert.Empty((ArrayList)R.Get(received, "lines"));

				// the device's ready event reads the page back; the read's progress ends with it
				Modal.Answer("OK", () => R.Call(g.Test, "reloadSettingsFromHardware"));
				Assert.Null(R.Get(g.Test.ProgressF, "psf"));
			}
		}
	
		// offline: requests are edited and applied, Send Single Packet stays disabled
		[Fact]
		public void OfflineRequestsAreEditedButNotSent()
		{
			using (Gui g = Gui.Offline())
			{
				RequestSetupDisplay page = g.Page<RequestSetupDisplay>("sendimmediatesetupdisplay", ExerciserTest.TEST_PAGE.TEST_PAGE_SEND_IMMEDIATE);
				object si = R.Get(page, "si_channel");
				int before = Lines(si, "lines").Count;
				Modal.Answer("OK", () => R.Click(si, "b_insert_below_line_Click"));
				Assert.Equal(before + 1, Lines(si, "lines").Count);
				Assert.Equal(before + 1, Lines(si, "beh_lines").Count);
				R.Click(page, "b_apply_Click");
				Assert.False(page.applyChangesNeeded());
				Assert.False(page.MI_Send_Immediate_Enabled);
			}
		}
}
}
