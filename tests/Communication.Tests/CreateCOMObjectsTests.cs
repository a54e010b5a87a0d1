/*
 * Runs the communication layer against the session manager on localhost: opens a session, connects
 * to it, adds a port, then writes and reads request block lines and completion-behaviour lines
 * through the exerciser, and checks that connecting to an unknown session handle throws
 * COMException. HOST and SESSIONHANDLE are set on Base before ConnectSession, which takes no
 * arguments.
 */
using System;
using System.Runtime.InteropServices;
using AgtPCIE;
using AgtSession;
using AGTRESOURCEMANAGERLib;
using Xunit;
using Base = Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects;
using Exerciser = Agilent.BRARENIA.SPT.PCIExpress.Communication.CreateCOMObjects;

namespace Communication.Tests
{
    public class CreateCOMObjectsTests
    {
        // one record as TLPRequest.insertBlockPropertyToArray writes it: property byte, value little endian
        private static void Record(byte[] b, int pos, EPCIEBlock prop, uint value)
        {
            // Five bytes per record: the property code, then the 32-bit value as
            // BitConverter.GetBytes lays it out.
            b[pos] = (byte)prop;
            BitConverter.GetBytes(value).CopyTo(b, pos + 1);
        }

        [Fact]
        public void NewSessionOnLocalhostGivesAnExerciserThatKeepsItsLines()
        {
            // ConnectionChooser.ConnectToServer
            Base.HOST = "localhost";
            AgtSessionManager sessionMgr = Base.GetSessionManager();
            int session = sessionMgr.OpenSession("PCIEExerciser", default(EAgtSessionMode));
            sessionMgr.SetMaxGuiConnections("PCIEExerciser", int.MaxValue);
            Base.SESSIONHANDLE = session;
            Assert.IsAssignableFrom<IAgtTestSession>(Base.ConnectSession());

            // PortChooser adds a port, MainWindow finds it in the session
            IAgtPortSelector selector = Base.GetPortSelector("localhost", session);
            int modules = 0;
            Array boards = null;
            selector.ListModules(ref modules, ref boards);
            // Array.Find picks the first board whose state is ready; with none it yields 0.
            int board = Array.Find((int[])boards, b => selector.GetModuleState(b) == EAgtModuleState.PXE_MOD_READY);
            selector.AddPort(board, 1);
            int count = 0;
            Array ports = null;
            sessionMgr.ListSessionPorts(session, ref count, ref ports);
            int port = (int)ports.GetValue(0);
            int hwid, portnum;
            Base.GetPortSelector().GetPortDetails(port, out hwid, out portnum);
            // One port in the session, on that board, as port 1.
            Assert.Equal(new[] { 1, board, 1 }, new[] { count, hwid, portnum });

            // RequestSetupChannel.write_RequestAndBehaviorLines: clear from the count down to 0, then insert
            AgtPCIEExerciser exerciser = Exerciser.GetExerciser();
            byte[] first = new byte[10], second = new byte[10];
            Record(first, 0, EPCIEBlock.epcieBlockLen, 4);
            Record(second, 0, EPCIEBlock.epcieBlockLen, 8);
            // The second record of this line starts at byte 5, right after the 5-byte length
            // record.
            Record(second, 5, EPCIEBlock.epcieBlockWaitRepeat, 3);
            // The second pass must first clear the two lines the first pass inserted, so it checks
            // that the clear leaves zero lines.
            for (int pass = 0; pass < 2; pass++)
            {
                for (int l = exerciser.BlockLineCountGet(port, EPCIEHwChannel.Channel_A); l >= 0; l--)
                    exerciser.BlockLineDelete(port, EPCIEHwChannel.Channel_A, l);
                Assert.Equal(0, exerciser.BlockLineCountGet(port, EPCIEHwChannel.PCIE_HW_CHANNEL_A));
                Array a1 = first, a2 = second;
                exerciser.BlockLineInsert(port, EPCIEHwChannel.Channel_A, 0, 10, ref a1);
                exerciser.BlockLineInsert(port, EPCIEHwChannel.Channel_A, 1, 10, ref a2);
            }

            // TLPRequest.readLineFromMemory, through another connection of the same session
            AgtPCIEExerciser again = Exerciser.GetExerciser();
            int size = 0;
            Array read;
            again.BlockLineRead(port, EPCIEHwChannel.PCIE_HW_CHANNEL_A, 1, ref size, out read);
            Assert.Equal(second, (byte[])read);
            Assert.Equal(3, again.BlockGet(port, EPCIEHwChannel.PCIE_HW_CHANNEL_A, 1, EPCIEBlock.epcieBlockWaitRepeat));

            // TLPCompletion.insertLineToMemory / readLineFromMemory: 16 records of 5 bytes
            byte[] completion = new byte[80];
            // Byte 40 starts record 8 of 16 (40 / 5): property REPEAT with value 2 in its lowest
            // byte, all other records zero.
            completion[40] = (byte)EPCIECompBeh.PCIE_BEH_REPEAT;
            completion[41] = 2;
            Array c = completion;
            again.CompBehLineInsert(port, EPCIECompQueue.agtePCIECompQueue1, 0, 80, ref c);
            again.CompBehLineRead(port, EPCIECompQueue.epcieCompQueue1, 0, ref size, out read);
            Assert.Equal(completion, (byte[])read);
        }

        [Fact]
        public void ConnectingToAnUnknownSessionThrowsCOMException()
        {
            // ConnectionChooser.ConnectToServer catches this to report the failed connect
            Base.HOST = "localhost";
            // No session here has handle -1, so connecting must fail.
            Base.SESSIONHANDLE = -1;
            Assert.Throws<COMException>(() => Base.ConnectSession());
        }
    }
}
