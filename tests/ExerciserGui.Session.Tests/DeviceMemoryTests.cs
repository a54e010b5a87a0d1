using System;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data;
using AgtPCIE;
using Xunit;

namespace ExerciserGui.Session.Tests
{
    /// <summary>
    /// The exerciser an online test gets (004's GetExerciser, as MainWindow.connectToSession
    /// fetches it) keeps the lines the setup data classes write into its line memories.
    /// </summary>
    public class DeviceMemoryTests
    {
        [Fact]
        public void TheTestsExerciserKeepsTheRequestAndCompletionLinesWrittenToIt()
        {
            // The body is queued on the single STA thread; if it has not ended within 120 s a
            // TimeoutException is thrown, and an exception the body raises is rethrown here.
            Gui.Run(120, delegate
            {
                int port;
                // The port returned here is the one passed to every exerciser call below.
                int session = StartTests.OpenSessionWithAPort(out port);
                MainWindow mw = Gui.Start("localhost", session.ToString());
                try
                {
                    // The first open test is the one created for this session, so its exerciser is
                    // the one the GUI writes through.
                    AgtPCIEExerciser exerciser = ((ExerciserTest)Gui.Tests(mw)[0]).Exerciser;

                    // The pattern file is loaded before GetRequest is called for template 0.
                    TLPRequest.ReadTLPRequestsFromPatternFile();
                    TLPRequest first = TLPRequest.GetRequest(0, false);
                    // Both requests come from the same template, so only the two fields changed
                    // below can tell them apart, which the NotEqual check relies on.
                    TLPRequest second = TLPRequest.GetRequest(0, false);
                    second.blockp_REPEAT = 3;
                    second.blockp_INTADDR = 0x40;
                    // Each insert and read must return 0.
                    Assert.Equal(0, first.insertLineToMemory(exerciser, port, EPCIEHwChannel.PCIE_HW_CHANNEL_A, 0));
                    Assert.Equal(0, second.insertLineToMemory(exerciser, port, EPCIEHwChannel.PCIE_HW_CHANNEL_A, 1));
                    TLPRequest back = new TLPRequest(false, false);
                    Assert.Equal(0, back.readLineFromMemory(exerciser, port, EPCIEHwChannel.PCIE_HW_CHANNEL_A, 1));
                    Assert.Equal(second.exportBlockPropertiesToHW(), back.exportBlockPropertiesToHW());
                    Assert.NotEqual(first.exportBlockPropertiesToHW(), back.exportBlockPropertiesToHW());

                    TLPCompletion completion = new TLPCompletion();
                    completion.Beh_Repeat = 2;
                    completion.Beh_Completion_Status = 1;
                    Assert.Equal(0, completion.insertLineToMemory(exerciser, port, EPCIECompQueue.epcieCompQueue1, 0));
                    TLPCompletion read = new TLPCompletion();
                    Assert.Equal(0, read.readLineFromMemory(exerciser, port, EPCIECompQueue.epcieCompQueue1, 0));
                    // Both fields are compared in one array, so a failure shows both values
                    // together.
                    Assert.Equal(new uint[] { 2, 1 }, new uint[] { read.Beh_Repeat, read.Beh_Completion_Status });
                }
                finally
                {
                    Gui.Exit(mw);
                }
            });
        }
    }
}
