/*
 * Starts the main window in each way a session can begin: offline from the command line; through
 * the connection chooser offline, in a new session or in an existing session on localhost; or with
 * server and session given on the command line. Each test then checks the tests, pages, status bar
 * and registry values. Values written under Gui.UserKey before Gui.Start steer what the chooser
 * preselects. The delegate passed to Gui.Answer gets each dialog, presses a button on those it
 * handles and returns false for the others. OpenSessionWithAPort opens a session with one port the
 * way another client would, and ViewTests uses it too. Each started window is exited in a finally
 * block or, on a failed start, in a catch block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Agilent.BRARENIA.SPT.Serial_Protocol_Suite;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets;
using Microsoft.Win32;
using Xunit;
using Base = Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects;

namespace ExerciserGui.Session.Tests
{
    /// <summary>Start offline, through the connection chooser or to a given session; add a port; exit.</summary>
    public class StartTests
    {
        /// <summary>
        /// The ten page fields of ExerciserTest. The offline test checks that each one sits in the
        /// test's page panel and that their PageIDs all differ.
        /// </summary>
        private static readonly string[] PageFields = {
            "configspacedisplay", "generaldisplay", "decoderdisplay", "vc_mapping_display", "sendimmediatesetupdisplay",
            "blockmemorysetupdisplay", "errordisplay", "completiondisplay", "memorydisplay", "protocol_checker_display" };

        [Fact]
        public void OfflineStartOpensOneTestWithItsTenPagesAndTheDefaultSetup()
        {
            Gui.Run(120, delegate
            {
                MainWindow mw = Gui.Start("/offline");
                try
                {
                    ArrayList tests = Gui.Tests(mw);
                    Assert.Single(tests);
                    ExerciserTest t = (ExerciserTest)tests[0];
                    Assert.Null(t.Exerciser);
                    Assert.Equal(ExerciserTest.TEST_MODES.TEST_MODE_OFFLINE, t.TestMode);
                    Assert.Equal("Default Setup", t.Description);

                    Panel pages = Gui.Get<Panel>(t, "panel_page");
                    HashSet<ExerciserTest.TEST_PAGE> ids = new HashSet<ExerciserTest.TEST_PAGE>();
                    foreach (string name in PageFields)
                    {
                        TestPage page = Gui.Get<TestPage>(t, name);
                        Assert.True(pages.Controls.Contains((Control)page), name);
                        ids.Add(page.PageID);
                    }
                    // Ten distinct IDs from ten fields, so no two pages share an ID.
                    Assert.Equal(10, ids.Count);
                    Assert.True(Gui.Get<Panel>(mw, "p_CurrentTest").Controls.Contains(t.TestView));
                    Assert.Equal("Session: offline", Gui.Get<Crownwood.DotNetMagic.Controls.StatusPanel>(mw, "sbp_session_mode").Text);
                }
                finally
                {
                    Gui.Exit(mw);
                }
            });
        }

        [Fact]
        public void StartWithASavedWidthAsWideAsTheWorkingAreaShowsTheWholeWindow()
        {
            Gui.Run(120, delegate
            {
                // WorkingArea is the screen minus taskbars and docked bars.
                System.Drawing.Rectangle area = Screen.PrimaryScreen.WorkingArea;
                using (RegistryKey k = Gui.UserKey())
                {
                    // A stored width equal to the full working area, at half its height and not
                    // maximized. The window's bounds must still fit inside the area.
                    k.SetValue("Width", area.Width);
                    k.SetValue("Height", area.Height / 2);
                    k.SetValue("Maximized", "False");
                }
                MainWindow mw = Gui.Start("/offline");
                try
                {
                    Assert.True(area.Contains(mw.Bounds), mw.Bounds + " outside " + area);
                }
                finally
                {
                    Gui.Exit(mw);
                }
            });
        }

        [Fact]
        public void ChooserStartsOfflineAsLastTimeOrEndsQuietlyOnExit()
        {
            Gui.Run(120, delegate
            {
                using (RegistryKey k = Gui.UserKey())
                {
                    // No server is remembered. The chooser's preselection comes from the stored
                    // SessionType, which is read back unchanged after the start.
                    k.SetValue("Server", "");
                    k.SetValue("SessionType", "0ffline");
                }
                bool preselected = false;
                MainWindow mw;
                using (Gui.Answer(delegate (Form f)
                {
                    ConnectionChooser cc = f as ConnectionChooser;
                    if (cc == null)
                        return false;
                    // Records the preselection before Start is pressed, because pressing Start
                    // could change it.
                    preselected = cc.OnlineType == ConnectionChooser.OnlineTypes.Offline;
                    return Gui.Press(cc, "Start");
                }))
                    mw = Gui.Start();
                try
                {
                    Assert.True(preselected);
                    Assert.Single(Gui.Tests(mw));
                    Assert.Null(((ExerciserTest)Gui.Tests(mw)[0]).Exerciser);
                    using (RegistryKey k = Gui.UserKey())
                        Assert.Equal("0ffline", k.GetValue("SessionType"));
                }
                finally
                {
                    Gui.Exit(mw);
                }

                // Pressing Exit in the chooser makes Gui.Start throw UserCanceledException, so no
                // window is left to exit.
                using (Gui.Answer(delegate (Form f) { return f is ConnectionChooser && Gui.Press(f, "Exit"); }))
                    Assert.Throws<MainWindow.UserCanceledException>(delegate { Gui.Start(); });
            });
        }

        [Fact]
        public void ChooserOpensANewSessionOnLocalhostAndThePortChooserAddsAPortWithItsTest()
        {
            Gui.Run(180, delegate
            {
                using (RegistryKey k = Gui.UserKey())
                {
                    k.SetValue("Server", "");
                    k.SetValue("SessionType", "Online");
                }
                Gui.ForgetLayout();
                string chosenPort = null;
                MainWindow mw;
                using (Gui.Answer(delegate (Form f)
                {
                    ConnectionChooser cc = f as ConnectionChooser;
                    if (cc != null)
                    {
                        // Asks for a new session on localhost.
                        cc.OnlineType = ConnectionChooser.OnlineTypes.New;
                        cc.ServerName = "localhost";
                        return Gui.Press(cc, "Start");
                    }
                    if (f is PortChooser)
                    {
                        ListBox ports = Gui.Get<ListBox>(f, "PortListBox");
                        foreach (object item in ports.Items)
                            if (item.ToString().EndsWith("(ready)"))
                            {
                                ports.SelectedItem = item;
                                chosenPort = item.ToString().Split(' ')[0];
                                return Gui.Press(f, "Open port");
                            }
                    }
                    // Other forms are left unanswered.
                    return false;
                }))
                {
                    mw = Gui.Start();
                    try
                    {
                        // no port in the new session: the port chooser opens over the window
                        Assert.True(Gui.WaitFor(delegate { return Gui.Tests(mw).Count == 1; }, 60), "no test for the added port");
                        Assert.NotNull(chosenPort);
                    }
                    catch
                    {
                        Gui.Exit(mw);
                        throw;
                    }
                }
                try
                {
                    ExerciserTest t = (ExerciserTest)Gui.Tests(mw)[0];
                    Assert.NotNull(t.Exerciser);
                    Assert.Equal(ExerciserTest.TEST_MODES.TEST_MODE_ONLINE, t.TestMode);
                    Assert.Equal(chosenPort, t.PortName);
                    Assert.Contains("(Port: " + chosenPort + ")", t.DisplayTestName);
                    Assert.Equal("Session: online", Gui.Get<Crownwood.DotNetMagic.Controls.StatusPanel>(mw, "sbp_session_mode").Text);
                    // The port chooser field is cleared once the port is open.
                    Assert.True(Gui.Get<PortChooser>(mw, "pc") == null, "port chooser left open");
                    using (RegistryKey k = Gui.UserKey())
                        Assert.Equal("localhost", k.GetValue("Server"));

                    // another client takes the port out of the session: its test closes
                    using (Gui.Answer(delegate (Form f) { return Gui.MessageText(f) != null && Gui.Press(f, "No"); }))
                    {
                        // Removes the port through a separate port selector on the same session
                        // handle, as another client would.
                        Base.GetPortSelector("localhost", Gui.Get<int>(mw, "sessionHandle")).RemovePort(t.PortHandle);
                        Assert.True(Gui.WaitFor(delegate { return Gui.Tests(mw).Count == 0; }, 10), "test of the removed port still open");
                    }
                }
                finally
                {
                    Gui.Exit(mw);
                }
            });
        }

        [Fact]
        public void ChooserOffersTheOpenSessionsOfTheRememberedServer()
        {
            Gui.Run(120, delegate
            {
                int port;
                int session = OpenSessionWithAPort(out port);
                using (RegistryKey k = Gui.UserKey())
                {
                    k.SetValue("Server", "localhost");
                    k.SetValue("SessionType", "Online");
                }
                ConnectionChooser.OnlineTypes preselected = ConnectionChooser.OnlineTypes.Offline;
                MainWindow mw;
                using (Gui.Answer(delegate (Form f)
                {
                    ConnectionChooser cc = f as ConnectionChooser;
                    if (cc == null)
                        return false;
                    preselected = cc.OnlineType;
                    ListBox sessions = Gui.Get<ListBox>(cc, "SessionList");
                    // Selects the entry whose text starts with the session number and "(". Session
                    // 5 matches "5(...", but not "15(...".
                    for (int i = 0; i < sessions.Items.Count; i++)
                        if (sessions.Items[i].ToString().StartsWith(session + "("))
                            sessions.SelectedIndex = i;
                    return Gui.Press(cc, "Start");
                }))
                    mw = Gui.Start();
                try
                {
                    // A remembered server with an open session makes the chooser preselect
                    // Existing.
                    Assert.Equal(ConnectionChooser.OnlineTypes.Existing, preselected);
                    Assert.Equal(session, Gui.Get<int>(mw, "sessionHandle"));
                    Assert.Single(Gui.Tests(mw));
                    Assert.Equal(port, ((ExerciserTest)Gui.Tests(mw)[0]).PortHandle);
                }
                finally
                {
                    Gui.Exit(mw);
                }
            });
        }

        /// <summary>A session another program opened on the server, with one of its ports.</summary>
        internal static int OpenSessionWithAPort(out int port)
        {
            // HOST is set before GetSessionManager is called, so the manager comes from localhost.
            Base.HOST = "localhost";
            AGTRESOURCEMANAGERLib.AgtSessionManager sessions = Base.GetSessionManager();
            int session = sessions.OpenSession("PCIEExerciser", default(AgtSession.EAgtSessionMode));
            // Lifts the limit on GUI connections for this session type.
            sessions.SetMaxGuiConnections("PCIEExerciser", int.MaxValue);
            AgtSession.IAgtPortSelector selector = Base.GetPortSelector("localhost", session);
            int count = 0;
            Array boards = null;
            selector.ListModules(ref count, ref boards);
            // Takes the first listed board whose state is PXE_MOD_READY.
            int board = Array.Find((int[])boards, delegate (int b) { return selector.GetModuleState(b) == AgtSession.EAgtModuleState.PXE_MOD_READY; });
            selector.AddPort(board, 1);
            Array ports = null;
            sessions.ListSessionPorts(session, ref count, ref ports);
            // The session's first port is returned, and it is the only one added.
            port = (int)ports.GetValue(0);
            return session;
        }

        [Fact]
        public void CommandLineConnectsToAnOpenSessionWithATestPerPortOrStartsOfflineOnAnUnknownOne()
        {
            Gui.Run(180, delegate
            {
                int port;
                int session = OpenSessionWithAPort(out port);
                // Server and session number are given on the command line, so no chooser is shown.
                MainWindow mw = Gui.Start("localhost", session.ToString());
                try
                {
                    Assert.Single(Gui.Tests(mw));
                    ExerciserTest t = (ExerciserTest)Gui.Tests(mw)[0];
                    Assert.Equal(port, t.PortHandle);
                    Assert.NotNull(t.Exerciser);
                }
                finally
                {
                    Gui.Exit(mw);
                }

                // Only message boxes are answered, and their text is recorded before OK is
                // pressed.
                string message = null;
                using (Gui.Answer(delegate (Form f)
                {
                    if (Gui.MessageText(f) == null)
                        return false;
                    message = Gui.MessageText(f);
                    return Gui.Press(f, "OK");
                }))
                    mw = Gui.Start("localhost", "9999");
                try
                {
                    // An unknown session number gives a COM error message and an offline start
                    // with one test that has no exerciser.
                    Assert.StartsWith("Exception in COM-communication", message);
                    Assert.Single(Gui.Tests(mw));
                    Assert.Null(((ExerciserTest)Gui.Tests(mw)[0]).Exerciser);
                }
                finally
                {
                    Gui.Exit(mw);
                }
            });
        }

        [Fact]
        public void ExitAsksToSaveEachTestAndTheLastGuiClosesItsSession()
        {
            Gui.Run(180, delegate
            {
                int port;
                int session = OpenSessionWithAPort(out port);
                MainWindow mw = Gui.Start("localhost", session.ToString());
                using (RegistryKey k = Gui.UserKey())
                    k.DeleteValue("DockingStatus", false);
                List<string> asked = new List<string>();
                string answer = "Cancel";
                using (Gui.Answer(delegate (Form f)
                {
                    string text = Gui.MessageText(f);
                    if (text == null)
                        return false;
                    asked.Add(text);
                    // The last-GUI question is always answered Yes. The save questions get the
                    // current answer: first Cancel, then No.
                    return Gui.Press(f, text.StartsWith("You are the last GUI") ? "Yes" : answer);
                }))
                {
                    // The first exit attempt is cancelled at the save question, so the window and
                    // its test stay.
                    Gui.Click(Gui.Get<object>(mw, "mc_file_exit"));
                    Gui.Pump();
                    // cancelled: the window and its test stay
                    Assert.False(mw.IsDisposed);
                    Assert.Single(Gui.Tests(mw));

                    answer = "No";
                    mw.Close();
                    Gui.Pump();
                }
                try
                {
                    // The save question appears once for each exit attempt, then the last-GUI
                    // question once. Yes to that question removes the session.
                    Assert.Equal(new[] { "Do you want to save 'Untitled0' ?", "Do you want to save 'Untitled0' ?",
                        "You are the last GUI connected to the session. Do you want to remove the session?" }, asked);
                    Assert.True(mw.IsDisposed);
                    int count = 0;
                    Array open = null;
                    Base.GetSessionManager().ListOpenSessionsByType("PCIEExerciser", ref count, ref open);
                    // open can be null when no session of this type is left.
                    Assert.DoesNotContain(session, (open ?? new int[0]).Cast<int>());
                    using (RegistryKey k = Gui.UserKey())
                        Assert.NotNull(k.GetValue("DockingStatus"));
                }
                finally
                {
                    // The window is normally already disposed by the second close.
                    if (!mw.IsDisposed)
                        Gui.Exit(mw);
                }
            });
        }
    }
}
