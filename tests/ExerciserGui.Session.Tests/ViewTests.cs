/*
 * Checks view state of the main window and what a restart keeps. This covers the navigation
 * window's visibility and width, the user level's effect on every test's pages, the Send Single
 * Packet behavior fields shown per level, the hardware status window offline and online, and the
 * packet viewer layout preferences. Each test drives menu and toolbar commands through Gui.Click
 * and reads private fields through Gui.Get. It then exits and starts a fresh window to see what
 * was stored.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Crownwood.DotNetMagic.Docking;
using Crownwood.DotNetMagic.Menus;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets;
using Xunit;

namespace ExerciserGui.Session.Tests
{
    /// <summary>Navigation window, user level, hardware status window, preferences.</summary>
    public class ViewTests
    {
        [Fact]
        public void NavigationWindowHidesAndShowsAndComesBackAtTheNextStartWithItsWidth()
        {
            Gui.Run(120, delegate
            {
                Gui.ForgetLayout();
                MainWindow mw = Gui.Start("/offline");
                Content nav = Gui.Get<Content>(mw, "outlookbarContent");
                MenuCommand menu = Gui.Get<MenuCommand>(mw, "mc_view_navigation");
                int width;
                try
                {
                    Assert.True(nav.Visible && menu.Checked);
                    // The toolbar button and the menu command toggle the same content, and the
                    // menu's check mark follows it.
                    Gui.Click(Gui.Get<object>(mw, "tb_view_navigation"));
                    Assert.False(nav.Visible || menu.Checked);
                    Gui.Click(menu);
                    Assert.True(nav.Visible && menu.Checked);
                    // The width is taken while the window is shown, then the window is hidden
                    // again so that the hidden state is what gets stored at exit.
                    width = Gui.Get<Control>(nav, "panel").Width;
                    Gui.Click(menu);
                }
                finally
                {
                    Gui.Exit(mw);
                }
                // stored hidden, shown at start all the same, as wide as it was
                mw = Gui.Start("/offline");
                try
                {
                    nav = Gui.Get<Content>(mw, "outlookbarContent");
                    Assert.True(nav.Visible && Gui.Get<MenuCommand>(mw, "mc_view_navigation").Checked);
                    Assert.Equal(width, Gui.Get<Control>(nav, "panel").Width);
                }
                finally
                {
                    Gui.Exit(mw);
                }
            });
        }

        [Fact]
        public void UserLevelSwitchesThePagesOfEveryTestAndIsKeptForTheNextStart()
        {
            Gui.Run(120, delegate
            {
                MainWindow mw = Gui.Start("/offline");
                try
                {
                    // A second test shows that the level switch reaches every test, not only the
                    // current one.
                    Gui.Click(Gui.Get<object>(mw, "mc_file_new_test"));
                    Assert.Equal(2, Gui.Tests(mw).Count);
                    Gui.Click(Gui.Get<object>(mw, "mc_file_userlevel_user"));
                    Assert.Equal(FeatureTable.FEATURE_MODES.USER, FeatureTable.FeatureMode);
                    foreach (ExerciserTest t in Gui.Tests(mw))
                        Assert.False(t.TestPageEnabled(ExerciserTest.TEST_PAGE.TEST_PAGE_VC_MAPPING));
                    Assert.True(Gui.Get<MenuCommand>(mw, "mc_file_userlevel_user").Checked);
                    Assert.Equal("User level: User", Gui.Get<Crownwood.DotNetMagic.Controls.StatusPanel>(mw, "sbp_user_level").Text);

                    Gui.Click(Gui.Get<object>(mw, "mc_file_userlevel_expert"));
                    Assert.Equal(FeatureTable.FEATURE_MODES.EXPERT, FeatureTable.FeatureMode);
                    Assert.True(((ExerciserTest)Gui.Tests(mw)[0]).TestPageEnabled(ExerciserTest.TEST_PAGE.TEST_PAGE_VC_MAPPING));
                    // The master level command stays hidden in this session.
                    Assert.False(Gui.Get<MenuCommand>(mw, "mc_file_userlevel_master").Visible);
                }
                finally
                {
                    Gui.Exit(mw);
                }
                // The static mode is set to USER before the restart, so the EXPERT check can only
                // pass if the start restores the stored level.
                FeatureTable.FeatureMode = FeatureTable.FEATURE_MODES.USER;
                mw = Gui.Start("/offline");
                try
                {
                    Assert.Equal(FeatureTable.FEATURE_MODES.EXPERT, FeatureTable.FeatureMode);
                }
                finally
                {
                    Gui.Exit(mw);
                }
            });
        }

        [Fact]
        public void UserLevelHidesTheBehaviorFieldsItsFeatureTableHidesInNewSinglePacketPages()
        {
            Gui.Run(120, delegate
            {
                MainWindow mw = Gui.Start("/offline");
                try
                {
                    foreach (string level in new[] { "mc_file_userlevel_user", "mc_file_userlevel_expert" })
                    {
                        // The new test is made after the level switch, so its page is built under
                        // that level.
                        Gui.Click(Gui.Get<object>(mw, level));
                        Gui.Click(Gui.Get<object>(mw, "mc_file_new_test"));
                        // The last test in the list is the one just made.
                        object channel = Gui.Get<object>(Gui.Get<object>(Gui.Tests(mw)[Gui.Tests(mw).Count - 1], "sendimmediatesetupdisplay"), "si_channel");
                        Gui.InsertRequest(channel);
                        List<string> shown = Gui.ShownFields(Gui.Get<PacketViewer>(Gui.Get<object>(channel, "ChannelContent"), "beh_pv"), 0);
                        // User hides Priority, Gap, Automatic Tag and Tag; Expert only Priority and Gap
                        Assert.DoesNotContain("Priority", shown);
                        // For the user level Automatic Tag must be absent; for the expert level it
                        // must be present.
                        Assert.Equal(level.EndsWith("expert"), shown.Contains("Automatic Tag"));
                        Assert.Contains("Payload Size", shown);
                    }
                }
                finally
                {
                    Gui.Exit(mw);
                }
            });
        }

        [Fact]
        public void HardwareStatusWindowSaysOfflineOrShowsTheStatusOfTheOnlineTest()
        {
            Gui.Run(120, delegate
            {
                MainWindow mw = Gui.Start("/offline");
                // w belongs to this window only. After the restart it is read again from the new
                // window.
                HardwareStatusWindow w = Gui.Get<HardwareStatusWindow>(mw, "hardwarestatuswindow");
                try
                {
                    Gui.Click(Gui.Get<object>(mw, "mc_view_hardwarestatus"));
                    Assert.True(Gui.Get<Content>(mw, "hardwarestatusContent").Visible);
                    Assert.True(Gui.Get<MenuCommand>(mw, "mc_view_hardwarestatus").Checked);
                    Assert.True(Gui.Get<Control>(w, "p_offline").Visible);
                }
                finally
                {
                    Gui.Exit(mw);
                }

                int port;
                int session = StartTests.OpenSessionWithAPort(out port);
                mw = Gui.Start("localhost", session.ToString());
                try
                {
                    ExerciserTest t = (ExerciserTest)Gui.Tests(mw)[0];
                    w = Gui.Get<HardwareStatusWindow>(mw, "hardwarestatuswindow");
                    HardwareStatusDisplayer d = Gui.Get<HardwareStatusDisplayer>(w, "hardwareStatusDisplayer1");
                    // shown, as the layout stored at the last exit had it
                    Assert.True(Gui.Get<Content>(mw, "hardwarestatusContent").Visible);
                    Assert.False(Gui.Get<Control>(w, "p_offline").Visible);
                    // The displayer shows the online test's own status container.
                    Assert.Same(t.HWStatusContainer, Gui.Get<HardwareStatusContainer>(d, "hwcontainer"));
                    // Action > Link Up: the device's link events reach the status the window shows
                    Gui.Click(Gui.Get<object>(t, "mi_action_link_up"));
                    Assert.True(Gui.WaitFor(delegate { return t.HWStatusContainer.LinkState == HardwareStatusContainer.LINK_STATE.LINK_ACTIVE; }, 10));
                }
                finally
                {
                    Gui.Exit(mw);
                }
            });
        }

        [Fact]
        public void PreferencesChangeTheViewerLayoutsAndAreKeptForTheNextStart()
        {
            Gui.Run(60, delegate
            {
                // the request layout of the first start
                using (Microsoft.Win32.RegistryKey k = Gui.UserKey().CreateSubKey("RequestAnalyzerControl"))
                    k.DeleteValue("pv", false);
                MainWindow mw = Gui.Start("/offline");
                try
                {
                    Gui.Click(Gui.Get<object>(mw, "mc_view_preferences"));
                    Gui.Pump();
                    AnalyzerControlConfig config = Gui.Get<AnalyzerControlConfig>(mw, "analyzercontrolconfig");
                    PreferencesWindow p = config.PreferencesWindow;
                    Assert.True(p.Visible);
                    object channel = Gui.Get<object>(Gui.Get<object>(Gui.Tests(mw)[0], "sendimmediatesetupdisplay"), "si_channel");
                    Gui.InsertRequest(channel);
                    Gui.InsertRequest(channel);
                    PacketViewer pv = Gui.Get<PacketViewer>(Gui.Get<object>(channel, "ChannelContent"), "pv");
                    // the first line closed, as a double click closes it
                    Gui.Get<System.Collections.Hashtable>(pv, "openPackets").Remove(pv.Wrapper.GetPacketNr(0));
                    // Line Wrap lays the open second line out on one row unticked, on more ticked
                    Func<int> rows = delegate
                    {
                        HashSet<int> tops = new HashSet<int>();
                        foreach (object cell in Gui.Get<System.Collections.ArrayList>(Gui.Get<System.Collections.ArrayList>(pv, "layouts")[1], "Cells"))
                            tops.Add(Gui.Get<System.Drawing.Rectangle>(cell, "Rect").Y);
                        return tops.Count;
                    };
                    Gui.Get<CheckBox[]>(p, "cb_linewrap")[0].Checked = false;
                    // Apply changes the layout while the preferences window stays open; OK at the
                    // end applies and closes it.
                    Assert.True(Gui.Press(p, "Apply"));
                    Assert.Equal(1, rows());
                    Gui.Get<CheckBox[]>(p, "cb_linewrap")[0].Checked = true;
                    Gui.Get<TextBox[]>(p, "tb_hidden")[0].Text = "Traffic Class";
                    Gui.Get<TextBox[]>(p, "tb_summary")[0].Text = "Line No,Fmt,Errors";
                    Assert.True(Gui.Press(p, "OK"));
                    // a closed line shows its summary, the errors last
                    Assert.Equal(new string[] { "Fmt", null }, Gui.ShownFields(pv, 0));
                    // The hidden fields are written into the request viewer's configuration text.
                    Assert.Contains("<HiddenFields>Traffic Class</HiddenFields>", config.readAnalyzerControlConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.REQUEST_PACKETVIEWER));
                    // the request viewer of the test's Send Single Packet page follows
                    Assert.DoesNotContain("Traffic Class", Gui.ShownFields(pv, 1));
                    Assert.Contains("Type", Gui.ShownFields(pv, 1));
                    Assert.True(rows() > 1);
                }
                finally
                {
                    Gui.Exit(mw);
                }
                // A fresh start must read the hidden fields back from what was stored.
                mw = Gui.Start("/offline");
                try
                {
                    Assert.Contains("<HiddenFields>Traffic Class</HiddenFields>", Gui.Get<AnalyzerControlConfig>(mw, "analyzercontrolconfig").readAnalyzerControlConfiguration(AnalyzerControlConfig.AnalyzerControlTypes.REQUEST_PACKETVIEWER));
                }
                finally
                {
                    Gui.Exit(mw);
                }
            });
        }
    }
}
