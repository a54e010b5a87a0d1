/*
 * Drives the offline program through its private handlers to check copy, paste and drag of request
 * and completion lines, import of analyzer text, and the data-source radios of a request channel.
 * Each test starts its own MainWindow, reaches controls and lists through Gui's reflection
 * helpers, and lets Dialogs answer the modal dialogs a handler opens while it runs. Results are
 * compared as exported XML text, or as the page settings Gui.Settings collects, so content is
 * checked rather than object identity.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets;
using Xunit;

namespace ExerciserGui.Setup.Tests
{
    /// <summary>Copy, paste and drag of request and completion lines; requests from analyzer text.</summary>
    public class LineTests
    {
        /// <summary>
        /// Lines are compared by their exportAsXML text, so two lines count as equal when their
        /// content is equal, whatever objects hold them.
        /// </summary>
        static string Xml(object line)
        {
            return (string)Gui.Call(line, "exportAsXML");
        }

        /// <summary>A test holding rich.exs, showing the given page (changes applied).</summary>
        static ExerciserTest OpenRich(MainWindow mw, ExerciserTest.TEST_PAGE page)
        {
            // The first answer types rich.exs into the file dialog, and the second presses OK on
            // the sections dialog with its description and sections left as they are. Any further
            // dialog is cancelled. A modal dialog blocks the Click until it closes, so the using
            // ends only after both dialogs are answered.
            using (new Dialogs(Dialogs.File(Gui.Fixture("rich.exs")), Dialogs.Sections(null, null)))
                Gui.Click(mw, "mi_file_opentestport_Click");
            ExerciserTest t = Gui.Current(mw);
            Gui.Call(mw, "displayTestPage", 0, page);
            return t;
        }

        static object ChannelA(ExerciserTest t)
        {
            object rsd = Gui.Get(t, "blockmemorysetupdisplay");
            return Gui.Get(((Array)Gui.Get(rsd, "block_channels")).GetValue(0), "ChannelContent");
        }

        [Fact]
        public void EditCopyAndPasteInsertTheCopiedLineBeforeTheSelection()
        {
            MainWindow mw = Gui.StartOffline();
            ExerciserTest t = OpenRich(mw, ExerciserTest.TEST_PAGE.TEST_PAGE_BLOCK_MEMORY);
            object a = ChannelA(t);
            ArrayList lines = (ArrayList)Gui.Get(a, "lines");
            PacketViewer pv = (PacketViewer)Gui.Get(a, "pv");
            string second = Xml(lines[1]);
            pv.SelectedPacketIndices = new uint[] { 1 };
            Gui.Click(t, "mc_edit_copy_Click");
            pv.SelectedPacketIndices = new uint[] { 0 };
            Gui.Click(t, "mc_edit_paste_Click");
            Assert.Equal(3, lines.Count);
            Assert.Equal(new[] { second, second }, new[] { Xml(lines[0]), Xml(lines[2]) });

            // Leaving the page opens a dialog, which is answered Yes. Settings(t)[3] is the
            // blockmemorysetupdisplay page, so its three TLPRequest entries show that the paste
            // reached what the test would save.
            using (new Dialogs(Dialogs.Press(DialogResult.Yes)))
                Gui.Call(mw, "displayTestPage", 0, ExerciserTest.TEST_PAGE.TEST_PAGE_COMPLETIONS);
            Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(Gui.Settings(t)[3], "<TLPRequest>").Count);
            object queue = ((Array)Gui.Get(Gui.Get(t, "completiondisplay"), "queues")).GetValue(0);
            ArrayList completions = (ArrayList)Gui.Get(queue, "completions");
            ((PacketViewer)Gui.Get(queue, "packetviewer")).SelectedPacketIndices = new uint[] { 0 };
            // Copy and paste both run with completion 0 selected. The result is two completions
            // with equal exports, so the copy carries the same repeat count of 2.
            Gui.Click(t, "mc_edit_copy_Click");
            Gui.Click(t, "mc_edit_paste_Click");
            Assert.Equal(2, completions.Count);
            Assert.Equal(Xml(completions[0]), Xml(completions[1]));
            Assert.Contains("<BEH_REPEAT>2</BEH_REPEAT>", Xml(completions[0]));
        }
    
        [Fact]
        public void DraggingARequestLineWithinItsListMovesIt()
        {
            MainWindow mw = Gui.StartOffline();
            ExerciserTest t = OpenRich(mw, ExerciserTest.TEST_PAGE.TEST_PAGE_BLOCK_MEMORY);
            object channel = ((Array)Gui.Get(Gui.Get(t, "blockmemorysetupdisplay"), "block_channels")).GetValue(0);
            object a = Gui.Get(channel, "ChannelContent");
            ArrayList lines = (ArrayList)Gui.Get(a, "lines");
            PacketViewer pv = (PacketViewer)Gui.Get(a, "pv");
            string first = Xml(lines[0]), second = Xml(lines[1]);

            // what a mouse drag of the selected second line does before DoDragDrop
            pv.SelectedPacketIndices = new uint[] { 1 };
            // The true flag and the channel's own draggedRequests and draggedBehaviors lists go to
            // getCopyContent, and the string it returns becomes the dragged data.
            object[] args = { true, Gui.Get(channel, "draggedRequests"), Gui.Get(channel, "draggedBehaviors") };
            string data = (string)Gui.Call(channel, "getCopyContent", args);
            // pv is set as the channel's local_source_packetviewer, as a drag that starts in this
            // list would leave it.
            channel.GetType().GetField("local_source_packetviewer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(channel, pv);
            // dropped on the top of the same list, no Ctrl key
            DragEventArgs drop = new DragEventArgs(new DataObject(data), 0, 0, 0, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
            // Enter, Over and Drop are called in the order Windows Forms raises them. DragOver
            // sets Effect, and with Copy and Move allowed and no key state it must choose Move.
            Gui.Call(channel, "packetviewer_DragEnter", pv, drop);
            Gui.Call(channel, "packetviewer_DragOver", pv, drop);
            Assert.Equal(DragDropEffects.Move, drop.Effect);
            Gui.Call(channel, "packetviewer_DragDrop", pv, drop);
            // Dropped at the top of the list, the moved second line now comes first.
            Assert.Equal(new[] { second, first }, new[] { Xml(lines[0]), Xml(lines[1]) });
        }

        [Fact]
        public void ImportOfAnalyzerTextAddsTheChosenRequestsAndCopiesTheirPayloadIntoMemory()
        {
            // a 32-bit memory write of one dword (DEADBEEF) to 0x100, as the analyzer exports it:
            // STP, sequence number, header, payload, LCRC, END, one bit per hex digit's bits
            string trace = Path.Combine(Path.GetTempPath(), "exg-trace-" + Guid.NewGuid().ToString("N") + ".txt");
            // The trace goes to a temporary file with a unique name because the import reads it
            // through the file dialog. The finally block removes the file even when an assert
            // fails.
            File.WriteAllText(trace, "PCI Express Protocol Data v1.0\nSET:Protocol=PCI Express\n"
                + "BIN:0,0,0,0,192,FB0000400000010000000F00000100DEADBEEF00000000FD\n");
            try
            {
                MainWindow mw = Gui.StartOffline();
                ExerciserTest t = Gui.Current(mw);
                Gui.Call(mw, "displayTestPage", 0, ExerciserTest.TEST_PAGE.TEST_PAGE_BLOCK_MEMORY);
                ArrayList lines = (ArrayList)Gui.Get(ChannelA(t), "lines");
                int before = lines.Count;
                Action<Form> chooseAddressAndCopy = f =>
                {
                    // data memory at internal address 0x40, "Copy Payload Into Memory" ticked, Apply
                    ((RadioButton)Gui.Get(f, "rb_mem")).Checked = true;
                    ((Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel)Gui.Get(f, "vcb_internal_address")).UInt32Value = 0x40;
                    CheckBox copy = (CheckBox)Gui.Get(f, "cb_copydata");
                    // Unticking first makes the tick a real change, so the box's CheckedChanged
                    // handler runs even if the box was already ticked.
                    copy.Checked = false;
                    copy.Checked = true;
                    ((Button)Gui.Get(f, "b_apply")).PerformClick();
                };
                // The two answers are used in order: the trace path for the file dialog, then the
                // address choice for the dialog that follows it.
                using (Dialogs d = new Dialogs(Dialogs.File(trace), chooseAddressAndCopy))
                {
                    Gui.Click(Gui.Get(t, "blockmemorysetupdisplay"), "mi_file_import_Click");
                    // Exactly two dialogs were seen, so the import opened no third dialog that
                    // would have been cancelled.
                    Assert.Equal(2, d.Seen.Count);
                }
                // The single packet in the trace becomes one request, appended after the existing
                // lines at index before.
                Assert.Equal(before + 1, lines.Count);
                string request = Xml(lines[before]);
                // Resource 1 is what the memory radio sets (compare rb_mem in the last test), and
                // 64 is 0x40.
                Assert.Contains("<BLOCK_RESOURCE>1</BLOCK_RESOURCE>", request);
                Assert.Contains("<BLOCK_INTADDR>64</BLOCK_INTADDR>", request);
                // Settings(t)[8] is the memorydisplay page. Its Data element holds memory as
                // Base64, and the + 6 skips the "<Data>" tag. The payload bytes must sit at 0x40
                // to 0x43.
                string memory = Gui.Settings(t)[8];
                int start = memory.IndexOf("<Data>") + 6;
                byte[] data = Convert.FromBase64String(memory.Substring(start, memory.IndexOf("</Data>") - start).Trim());
                Assert.Equal(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF }, new[] { data[0x40], data[0x41], data[0x42], data[0x43] });
                // Importing gives the test no file path.
                Assert.Null(t.TestPath);
            }
            finally
            {
                File.Delete(trace);
            }
        }

        /// <summary>A Memory Write 32 line inserted into a request channel, as the insert button and the template chooser do.</summary>
        static Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data.TLPRequest InsertWrite(object channel)
        {
            // Pick(2) selects the third template in the chooser. The new line is then read as the
            // last entry of the channel's lines.
            using (new Dialogs(Dialogs.Pick(2)))
                Gui.Click(channel, "b_insert_below_line_Click");
            ArrayList lines = (ArrayList)Gui.Get(Gui.Get(channel, "ChannelContent"), "lines");
            return (Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.Data.TLPRequest)lines[lines.Count - 1];
        }

        /// <summary>
        /// Setting Checked raises the radio's CheckedChanged, as a click on it would.
        /// </summary>
        static void Choose(object channel, string radio)
        {
            ((RadioButton)Gui.Get(channel, radio)).Checked = true;
        }

        [Fact]
        public void EachDataSourceRadioSetsTheResourceTheDataFieldAndTheAddressFollow()
        {
            MainWindow mw = Gui.StartOffline();
            ExerciserTest t = Gui.Current(mw);
            object block = ((Array)Gui.Get(Gui.Get(t, "blockmemorysetupdisplay"), "block_channels")).GetValue(0);
            var line = InsertWrite(block);
            Choose(block, "rb_gen");
            Assert.Equal("use data from data generator", line.getFieldValue("Data", "payload"));
            Choose(block, "rb_mem");
            Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel at = (Agilent.BRARENIA.SPT.Widgets.NumericValueEditPanel)Gui.Get(block, "nvtb_internal_address");
            Assert.True(at.Enabled);
            // 100 typed (hex) and entered
            ((TextBox)Gui.Get(at, "tb_value")).Text = "100";
            // commitText takes the typed hex 100, which is 256. The payload text then reads 0x100,
            // and the XML stores BLOCK_INTADDR 256 with resource 1.
            Gui.Call(at, "commitText");
            Assert.Equal("use data from memory at address 0x100", line.getFieldValue("Data", "payload"));
            Assert.Contains("<BLOCK_RESOURCE>1</BLOCK_RESOURCE>", Xml(line));
            Assert.Contains("<BLOCK_INTADDR>256</BLOCK_INTADDR>", Xml(line));

            // The send-immediate channel also has a discard source. Choosing it disables the
            // address panel and sets the Data field back to plain "payload".
            object si = Gui.Get(Gui.Get(t, "sendimmediatesetupdisplay"), "si_channel");
            line = InsertWrite(si);
            Choose(si, "rb_mem");
            Assert.True(((Control)Gui.Get(si, "nvtb_internal_address")).Enabled);
            Assert.StartsWith("use data from memory at address", line.getFieldValue("Data", "payload"));
            Choose(si, "rb_simem_discard");
            Assert.False(((Control)Gui.Get(si, "nvtb_internal_address")).Enabled);
            Assert.Equal("payload", line.getFieldValue("Data", "payload"));
        }
    }
}
