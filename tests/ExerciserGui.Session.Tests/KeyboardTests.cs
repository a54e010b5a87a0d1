/*
 * Drives the offline main window with real X input from an xdotool process and checks what the
 * keys did: hex digits typed into the data memory editor, Ctrl+C and Ctrl+V on a Send Single
 * Packet request line, and a user level switch while that page holds the focus. Xdotool keeps a
 * message loop running under Application.Run until shortly after the process ends, so keystrokes
 * reach the menu's shortcuts. Show presses a button on the current test's overview and returns the
 * page field it opens, and Find walks the control tree. Each test exits its window in a finally
 * block.
 */
using System.Collections;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets;
using Xunit;

namespace ExerciserGui.Session.Tests
{
    /// <summary>Keys typed into the pages and the menu shortcuts, as the user types them.</summary>
    public class KeyboardTests
    {
        /// <summary>
        /// Mouse and keys on the X display, while the message loop runs as Application.Run runs
        /// it (Application.DoEvents passes keys by the menu's shortcuts and mnemonics), until a
        /// moment after the last key.
        /// </summary>
        static void Xdotool(string args)
        {
            // A context with no main form, so the loop runs until the timer calls ExitThread.
            ApplicationContext loop = new ApplicationContext();
            using (System.Diagnostics.Process p = System.Diagnostics.Process.Start("xdotool", args))
            using (Timer t = new Timer())
            {
                // The loop ends one tick after the tick that first saw the process gone, so the
                // last keys get at least one more 200 ms of message handling. For example, if
                // xdotool exits at 450 ms, the 600 ms tick sets exited and the 800 ms tick ends
                // the loop.
                bool exited = false;
                t.Interval = 200;
                t.Tick += delegate
                {
                    if (exited)
                        loop.ExitThread();
                    exited = p.HasExited;
                };
                t.Start();
                Application.Run(loop);
            }
        }

        /// <summary>A page of the shown test, shown by its button on the test's overview.</summary>
        static TestPage Show(MainWindow mw, string button, string field)
        {
            // The currentTest index picks the shown test from the list Gui.Tests returns.
            ExerciserTest t = (ExerciserTest)Gui.Tests(mw)[Gui.Get<int>(mw, "currentTest")];
            Assert.True(Gui.Press(t.Overview, button));
            Gui.Pump();
            return Gui.Get<TestPage>(t, field);
        }

        /// <summary>
        /// Depth first in Controls order: each child is tested itself before its subtree is
        /// searched, and the first match is returned. Returns null when no control of type T is
        /// found.
        /// </summary>
        static T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T ?? Find<T>(c);
                if (found != null)
                    return found;
            }
            return null;
        }

        static object SinglePacketChannel(MainWindow mw)
        {
            // Opens the Send Single Packet page of the current test and returns its channel field.
            return Gui.Get<object>(Show(mw, "Send Single Packet", "sendimmediatesetupdisplay"), "si_channel");
        }

        [Fact]
        public void HexDigitsTypedIntoTheDataMemoryEditorGoIntoTheMemory()
        {
            Gui.Run(120, delegate
            {
                MainWindow mw = Gui.Start("/offline");
                try
                {
                    HexEditor editor = Gui.Get<HexEditor>(Show(mw, "Data Memory", "memorydisplay"), "hexEditor");
                    Control viewer = Find<DataConverterViewer>(editor);
                    // a click on the first byte puts the caret there
                    System.Drawing.Rectangle data = Gui.Get<System.Drawing.Rectangle>(viewer, "dataRect");
                    // The coordinates are relative to the viewer's window, 2 pixels inside the
                    // data rectangle. The click places the caret and the keys a and e make the
                    // first byte 0xAE.
                    Xdotool("mousemove --window " + viewer.Handle + " " + (data.X + 2) + " " + (data.Y + 2) + " click 1 key a e");
                    Assert.Equal(0xAE, editor.Data[0]);
                }
                finally
                {
                    Gui.Exit(mw);
                }
            });
        }

        [Fact]
        public void CtrlCAndCtrlVCopyAndPasteARequestLineOfTheTestShown()
        {
            Gui.Run(120, delegate
            {
                MainWindow mw = Gui.Start("/offline");
                try
                {
                    // The first test's lines are read before a second test is added, so the test
                    // can later show that the paste went only into the new test's channel.
                    ArrayList firstLines = Gui.Get<ArrayList>(Gui.Get<object>(SinglePacketChannel(mw), "ChannelContent"), "lines");
                    int firstCount = firstLines.Count;
                    Gui.Click(Gui.Get<object>(mw, "mc_file_new_test"));
                    object channel = SinglePacketChannel(mw);
                    Gui.InsertRequest(channel);
                    ArrayList lines = Gui.Get<ArrayList>(Gui.Get<object>(channel, "ChannelContent"), "lines");
                    // The new test's channel holds just the one request inserted.
                    Assert.Single(lines);
                    // the line selected, as a click selects it
                    PacketViewer pv = Gui.Get<PacketViewer>(Gui.Get<object>(channel, "ChannelContent"), "pv");
                    pv.SelectedPacketIndices = new uint[] { 0 };
                    pv.Focus();
                    // The --sync option waits until the window has the focus before the keys are
                    // sent. Copy and then paste of the selected line gives 2 lines.
                    Xdotool("windowfocus --sync " + mw.Handle + " key ctrl+c ctrl+v");
                    Assert.Equal(2, lines.Count);
                    Assert.Equal(firstCount, firstLines.Count);
                }
                finally
                {
                    Gui.Exit(mw);
                }
            });
        }

        [Fact]
        public void UserLevelSwitchWithSendSinglePacketShownAndFocusedRebuildsThePage()
        {
            Gui.Run(120, delegate
            {
                MainWindow mw = Gui.Start("/offline");
                try
                {
                    object channel = SinglePacketChannel(mw);
                    // A click inside the packet viewer gives the Send Single Packet page the
                    // focus.
                    Xdotool("mousemove --window " + Gui.Get<PacketViewer>(Gui.Get<object>(channel, "ChannelContent"), "pv").Handle + " 40 40 click 1");
                    // the focus on another window meanwhile
                    Gui.Click(Gui.Get<object>(mw, "mc_view_preferences"));
                    Xdotool("windowfocus --sync " + Gui.Get<AnalyzerControlConfig>(mw, "analyzercontrolconfig").PreferencesWindow.Handle);
                    Assert.True(Gui.Press(Gui.Get<AnalyzerControlConfig>(mw, "analyzercontrolconfig").PreferencesWindow, "OK"));
                    Gui.Click(Gui.Get<object>(mw, "mc_file_userlevel_user"));
                    Gui.Pump();
                    // The first test's page must still have 2 channel tabs with the first one
                    // selected after the switch.
                    System.Windows.Forms.TabControl tabs = Gui.Get<System.Windows.Forms.TabControl>(Gui.Get<object>(Gui.Tests(mw)[0], "sendimmediatesetupdisplay"), "tab_channels");
                    Assert.Equal(2, tabs.TabCount);
                    Assert.Equal(0, tabs.SelectedIndex);
                }
                finally
                {
                    // The level is kept for the next start, so expert is set again before exit.
                    Gui.Click(Gui.Get<object>(mw, "mc_file_userlevel_expert"));
                    Gui.Exit(mw);
                }
            });
        }
    }
}
