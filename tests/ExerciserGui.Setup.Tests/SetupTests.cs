/*
 * Exercises the setup file commands of the exerciser GUI without hardware. Each test starts the
 * main window offline and fires its private menu and page handlers by name through Gui. It answers
 * the modal dialogs those handlers raise with a Dialogs scope, which hands out its queued answers
 * in order and records each dialog's text in Seen. Outcomes are read from the current
 * ExerciserTest's name, path and description, the status bar text, and Gui.Settings, an array of
 * per-section setup strings compared whole or by index. Files a test writes live in a temporary
 * directory owned by that test's instance.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Xunit;
using ITEMS = Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.SaveControl.SAVEITEMS;

namespace ExerciserGui.Setup.Tests
{
    /// <summary>New, open, save, save as, close, select, import, export of setups.</summary>
    public class SetupTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the GUID suffix gives each test its own
        /// directory and names such as copy.exs never collide between tests.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "exg-setup-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// This fixture setup differs from the defaults in several sections; the tests here only
        /// read it or open it, and never write to it.
        /// </summary>
        readonly string rich = Gui.Fixture("rich.exs");

        public SetupTests()
        {
            // The directory must exist before a test writes into it, because File.WriteAllText
            // does not create missing folders.
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The recursive delete removes every setup a test saved, exported or wrote.
            Directory.Delete(dir, true);
        }

        string Temp(string name)
        {
            // Temp only builds the path, and Temp("missing.xml") relies on that to name a file
            // that never exists.
            return Path.Combine(dir, name);
        }

        /// <summary>File › Open as the user does it: the file, then OK in the section dialog.</summary>
        static void Open(MainWindow mw, string file)
        {
            // The answers are used in order: the file dialog gets the path, then the section
            // dialog is confirmed. With no description supplied, the opened test shows the
            // description stored in the file.
            using (new Dialogs(Dialogs.File(file), Dialogs.Sections(null, null)))
                Gui.Click(mw, "mi_file_opentestport_Click");
        }

        [Fact]
        public void OfflineStartAndFileNewCreateUntitledTestsFromTheDefaultSetup()
        {
            using (Dialogs d = new Dialogs())
            {
                // The offline start already opens Untitled0, so the first File › New yields
                // Untitled1.
                MainWindow mw = Gui.StartOffline();
                Gui.Click(mw, "mc_file_newtest_Click");
                ExerciserTest t = Gui.Current(mw);
                Assert.Equal(new object[] { "Untitled1", null, "Default Setup" }, new object[] { t.TestName, t.TestPath, t.Description });
                // The new test must match the start-up test section by section, since both come
                // from the default setup file.
                Assert.Equal(Gui.Settings(Gui.Test(mw, 0)), Gui.Settings(t));

                // without the default setup file a new setup still opens, with the pages' own values
                using (Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(HelperFunctions.RegKeyName))
                {
                    // Pointing DefaultSetup at a file that doesn't exist checks the fallback. The
                    // finally restores the fixture path even if the click throws, so later tests
                    // still load the default setup.
                    k.SetValue("DefaultSetup", Temp("missing.xml"));
                    try { Gui.Click(mw, "mc_file_newtest_Click"); }
                    finally { k.SetValue("DefaultSetup", Gui.Fixture("defaultsetup.xml")); }
                }
                // Numbering keeps counting past the fallback test, and the empty Seen shows that
                // the missing file raised no dialog.
                Assert.Equal("Untitled2", Gui.Current(mw).TestName);
                Assert.Empty(d.Seen);
            }
        }

        [Fact]
        public void OpenSaveAsAndOpenAgainGiveBackEveryPageSetting()
        {
            MainWindow mw = Gui.StartOffline();
            string[] defaults = Gui.Settings(Gui.Current(mw));
            Open(mw, rich);
            ExerciserTest t = Gui.Current(mw);
            // The test name is the file name without its extension.
            Assert.Equal(new object[] { "rich", rich, "rich setup", "Setup Opened" },
                new object[] { t.TestName, t.TestPath, t.Description, Gui.Get(mw, "StatusBarText") });
            string[] loaded = Gui.Settings(t);
            // This guards the round trip below: if rich matched the defaults, equal settings after
            // reopening would prove nothing.
            Assert.NotEqual(defaults, loaded);

            string copy = Temp("copy.exs");
            // The save dialog receives the new description "saved copy", and the reopened test
            // shows it later.
            using (Dialogs d = new Dialogs(Dialogs.File(copy), Dialogs.Sections("saved copy", null)))
            {
                Gui.Click(mw, "mi_file_saveas_Click");
                Assert.Equal(new[] { "Save As: ", "Save Setup: " }, d.Seen);
            }
            // Save As renames and repoints the same test object.
            Assert.Equal(new object[] { "copy", copy, "Setup Saved" }, new object[] { t.TestName, t.TestPath, Gui.Get(mw, "StatusBarText") });

            Gui.Click(mw, "mc_file_newtest_Click");
            Open(mw, copy);
            ExerciserTest again = Gui.Current(mw);
            Assert.NotSame(t, again);
            Assert.Equal("saved copy", again.Description);
            // The copy, opened into a new test, must give back every section that was loaded from
            // rich.
            Assert.Equal(loaded, Gui.Settings(again));
        }

        [Fact]
        public void SaveAsksForAFileOnlyWhileTheTestHasNone()
        {
            MainWindow mw = Gui.StartOffline();
            string file = Temp("s.exs");
            // Three answers are queued for two saves. The untitled test's first save asks for a
            // file and then a description; the second, with TestPath now set, shows only the
            // section dialog.
            using (Dialogs d = new Dialogs(Dialogs.File(file), Dialogs.Sections("first", null), Dialogs.Sections("second", null)))
            {
                Gui.Click(mw, "mi_file_save_Click");
                Assert.Contains("<description>first</description>", File.ReadAllText(file));
                Gui.Click(mw, "mi_file_save_Click");
                Assert.Equal(new[] { "Save As: ", "Save Setup: ", "Save Setup: " }, d.Seen);
            }
            Assert.Contains("<description>second</description>", File.ReadAllText(file));
            Assert.Equal(file, Gui.Current(mw).TestPath);
        }

        [Fact]
        public void CloseAsksToSaveAndCancelKeepsTheTest()
        {
            MainWindow mw = Gui.StartOffline();
            Gui.Click(mw, "mc_file_newtest_Click");
            System.Collections.ArrayList tests = (System.Collections.ArrayList)Gui.Get(mw, "openTests");
            // Cancel answers the first close and No the second. Both prompts name Untitled1
            // because the newest test is current.
            using (Dialogs d = new Dialogs(Dialogs.Press(DialogResult.Cancel), Dialogs.Press(DialogResult.No)))
            {
                Gui.Click(mw, "mi_file_close_Click");
                Assert.Equal(2, tests.Count);
                Gui.Click(mw, "mi_file_close_Click");
                Assert.Equal(new[] { "closing setup ...: Do you want to save 'Untitled1' ?", "closing setup ...: Do you want to save 'Untitled1' ?" }, d.Seen);
            }
            // No closes Untitled1 without saving, and the remaining Untitled0 becomes current.
            Assert.Equal(1, tests.Count);
            Assert.Equal("Untitled0", Gui.Current(mw).TestName);
            Assert.Equal("Exerciser Setup Closed", Gui.Get(mw, "StatusBarText"));
        }

        [Fact]
        public void OverviewAndTestButtonsSelectThePageAndTheTest()
        {
            MainWindow mw = Gui.StartOffline();
            Gui.Click(mw, "mc_file_newtest_Click");
            ExerciserTest first = Gui.Test(mw, 0), second = Gui.Test(mw, 1);
            OutlookBar.OutlookBarButton blockButton = (OutlookBar.OutlookBarButton)Gui.Get(mw, "ob_b_block_memory");
            // Picking Block Memory on the second test's overview switches that test's page and
            // pushes the matching sidebar button.
            Gui.Call(mw, "settings_button_Clicked", second.Overview, ExerciserTestOverview.BUTTONS.BLOCKMEMORY);
            Assert.Equal(ExerciserTest.TEST_PAGE.TEST_PAGE_BLOCK_MEMORY, second.CurrentTestPage);
            Assert.True(blockButton.Pushed);

            OutlookBar.OutlookBarCategory tests = (OutlookBar.OutlookBarCategory)Gui.Get(mw, "oB_C_open_projects");
            // Buttons[0] in the open-projects category is the first test's button.
            Gui.Call(mw, "ob_testbar_ButtonClick", null, new OutlookBar.OutlookBarButtonClickEventArgs((OutlookBar.OutlookBarButton)tests.Buttons[0]));
            Assert.Same(first, Gui.Current(mw));
            Assert.Equal(new[] { true, false }, new[] { ((OutlookBar.OutlookBarButton)tests.Buttons[0]).Pushed, ((OutlookBar.OutlookBarButton)tests.Buttons[1]).Pushed });
            // Each test keeps its own current page. The block button is released because the newly
            // selected first test is still on General.
            Assert.Equal(new[] { ExerciserTest.TEST_PAGE.TEST_PAGE_GENERAL, ExerciserTest.TEST_PAGE.TEST_PAGE_BLOCK_MEMORY },
                new[] { first.CurrentTestPage, second.CurrentTestPage });
            Assert.False(blockButton.Pushed);
        }

        [Fact]
        public void ImportAndExportOfBlockTransfersCarryOnlyTheirSections()
        {
            MainWindow mw = Gui.StartOffline();
            ExerciserTest t = Gui.Current(mw);
            string[] defaults = Gui.Settings(t);
            Gui.Call(mw, "displayTestPage", 0, ExerciserTest.TEST_PAGE.TEST_PAGE_BLOCK_MEMORY);
            RequestSetupDisplay block = (RequestSetupDisplay)Gui.Page(t, "blockmemorysetupdisplay");
            using (Dialogs d = new Dialogs(Dialogs.File(rich), Dialogs.Sections(null, null)))
            {
                Gui.Click(block, "mi_file_import_Click");
                Assert.Equal(new[] { "Import: ", "Import Setup: " }, d.Seen);
            }
            // Importing changes settings only, not the test's name or path.
            Assert.Equal(new object[] { "Untitled0", null }, new object[] { t.TestName, t.TestPath });
            string[] imported = Gui.Settings(t);
            // Entry 3 must change, and once it is reset to its default the whole array must equal
            // the defaults, so no other section was imported.
            Assert.NotEqual(defaults[3], imported[3]);
            imported[3] = defaults[3];
            Assert.Equal(defaults, imported);

            string export = Temp("block.exs");
            using (new Dialogs(Dialogs.File(export), Dialogs.Sections(null, null)))
                Gui.Click(block, "mi_file_export_Click");
            string text = File.ReadAllText(export);
            // The export holds the block memory section alone, without the other sections or the
            // setup's description.
            Assert.Contains("<BlockMemorySetup>", text);
            Assert.DoesNotContain("<CompletionSetup>", text);
            Assert.DoesNotContain("rich setup", text);

            Gui.Click(mw, "mc_file_newtest_Click");
            Open(mw, export);
            // Opening the exported file in a new test reproduces the block memory entry it came
            // from.
            Assert.Equal(Gui.Settings(t)[3], Gui.Settings(Gui.Current(mw))[3]);
        }

        [Fact]
        public void AFileThatBreaksTheSchemaIsRefusedAndChangesNothing()
        {
            MainWindow mw = Gui.StartOffline();
            ExerciserTest t = Gui.Current(mw);
            string[] before = Gui.Settings(t);
            string bad = Temp("bad.exs");
            // Only Repeat is made non-numeric, so the schema check is the one thing that fails.
            File.WriteAllText(bad, File.ReadAllText(rich).Replace("<Repeat>3</Repeat>", "<Repeat>three</Repeat>"));
            using (Dialogs d = new Dialogs(Dialogs.File(bad)))
            {
                Gui.Click(mw, "mi_file_opentestport_Click");
                // Only the file answer is queued. The second dialog is the error message, and no
                // section dialog appears because reading fails first.
                Assert.Equal(2, d.Seen.Count);
                Assert.StartsWith("Error Reading Setup from XML-file: Error reading file: " + bad, d.Seen[1]);
            }
            Assert.Equal(new object[] { "Untitled0", null, "Opening Exerciser Setup Failed" }, new object[] { t.TestName, t.TestPath, Gui.Get(mw, "StatusBarText") });
            // The refused file leaves every section as it was.
            Assert.Equal(before, Gui.Settings(t));
        }
    
        [Fact]
        public void ASetupWithTheOldRequestHeaderFieldsIsConvertedAndOpened()
        {
            const string head = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<exerciser_setup xmlns=\"http://tempuri.org/exerciser_setup.xsd\">\n"
                + "<BlockMemorySetup>\n<HWChannel channel=\"0\">\n<TLPRequest>";
            const string tail = "<BLOCK_LEN>1</BLOCK_LEN>\n<BLOCK_RESOURCE>1</BLOCK_RESOURCE>\n<BLOCK_INTADDR>0</BLOCK_INTADDR>\n<BLOCK_PATTERN_TERM>0</BLOCK_PATTERN_TERM>\n"
                + "<BLOCK_REPEAT>0</BLOCK_REPEAT>\n<BLOCK_WAITREPEAT>0</BLOCK_WAITREPEAT>\n</TLPRequest>\n<Repeat>2</Repeat>\n</HWChannel>\n</BlockMemorySetup>\n</exerciser_setup>";
            // the pages read setup files as the program writes them: one element a line
            string current = Temp("current.exs"), old = Temp("old.exs");
            // The current form carries the request as a base64 Header. The old file spells the
            // same request as separate BLOCK_ fields.
            byte[] header = { 0x40, 0x30, 0, 0, 0, 0, 0, 0x0F, 0, 0, 1, 0, 0, 0, 0, 0 };
            File.WriteAllText(current, head + "<Header>" + Convert.ToBase64String(header) + "</Header>\n" + tail);
            File.WriteAllText(old, head + "<BLOCK_FMT>2</BLOCK_FMT>\n<BLOCK_TYPE>0</BLOCK_TYPE>\n<BLOCK_TC>3</BLOCK_TC>\n"
                + "<BLOCK_BYTES47>15</BLOCK_BYTES47>\n<BLOCK_BYTES811>256</BLOCK_BYTES811>" + tail);

            MainWindow mw = Gui.StartOffline();
            Open(mw, current);
            string[] expected = Gui.Settings(Gui.Current(mw));
            // This makes sure the request was read, so the comparison below checks a real request.
            Assert.Contains("<TLPRequest>", expected[3]);
            Gui.Click(mw, "mc_file_newtest_Click");
            using (Dialogs d = new Dialogs(Dialogs.File(old), Dialogs.Sections(null, null)))
            {
                Gui.Click(mw, "mi_file_opentestport_Click");
                Assert.Equal(new[] { "Open: ", "Open Setup: " }, d.Seen);
            }
            // The old-field file must convert to exactly the block memory entry of the header
            // form.
            Assert.Equal(expected[3], Gui.Settings(Gui.Current(mw))[3]);
        }

        [Fact]
        public void ErrorInsertionKeepsTheCreditsOfAnOpenedSetupAndACreditTypedBeforeAPeriodChange()
        {
            string file = Temp("credits.exs");
            File.WriteAllText(file, File.ReadAllText(rich).Replace("<flowcontrol_hwa_ph>64<", "<flowcontrol_hwa_ph>32<").Replace("<offset_seqno>0<", "<offset_seqno>5<"));
            MainWindow mw = Gui.StartOffline();
            Open(mw, file);
            ExerciserTest t = Gui.Current(mw);
            TestPage page = Gui.Page(t, "errordisplay");
            // The credit combo box shows the opened value, and settings entry 7 carries both
            // changed fields.
            Assert.Equal("32", ((ComboBox)Gui.Get(page, "cb_hwa_ph")).Text);
            Assert.Contains("<flowcontrol_hwa_ph>32</flowcontrol_hwa_ph>", Gui.Settings(t)[7]);
            Assert.Contains("<offset_seqno>5</offset_seqno>", Gui.Settings(t)[7]);

            ((ComboBox)Gui.Get(page, "cb_hwa_cd")).Text = "16";
            ((NumericUpDown)Gui.Get(page, "nud_resend_period")).Value = 400;
            // The typed credit must survive the resend-period change made just after it.
            Assert.Equal("16", ((ComboBox)Gui.Get(page, "cb_hwa_cd")).Text);
            Gui.Click(page, "b_apply_Click");
            Assert.Contains("<flowcontrol_hwa_cd>16</flowcontrol_hwa_cd>", Gui.Settings(t)[7]);
            Assert.Contains("<fc_resend_period>400</fc_resend_period>", Gui.Settings(t)[7]);
        }

        [Fact]
        public void AfterAKnownValueIsPickedAndAppliedASetupOpens()
        {
            MainWindow mw = Gui.StartOffline();
            TestPage display = Gui.Page(Gui.Current(mw), "completiondisplay");
            object queue = ((Array)Gui.Get(display, "queues")).GetValue(0);
            var pv = (Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets.PacketViewer)Gui.Get(queue, "packetviewer");
            var pw = (Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.ProtocolWrapper)Gui.Get(queue, "protocolwrapper");
            // a click on the Completion Status of the first line, then Completer Abort picked in
            // the field editor's list of known values
            Gui.Call(queue, "packetviewer_FieldClicked", pv, new Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets.PacketViewer.FieldPosition(0, pw[0].IDforField("Completion Status"), "Completion Status"));
            object editor = Gui.Get(Gui.Get(queue, "fieldvaluecontroller"), "ep_FieldValue");
            ComboBox known = (ComboBox)Gui.Get(editor, "cb_known");
            // If several known values matched, the last one would stay selected.
            for (int i = 0; i < known.Items.Count; i++)
                if (known.Items[i].ToString().Contains("Completer Abort"))
                    known.SelectedIndex = i;
            // Setting SelectedIndex in code doesn't raise SelectionChangeCommitted, so the handler
            // is called directly to commit the choice.
            Gui.Call(editor, "cb_known_SelectionChangeCommitted", known, EventArgs.Empty);
            // The commit writes the status into settings entry 6 even before Apply.
            Assert.Contains("<BEH_COMPSTATUS>4</BEH_COMPSTATUS>", Gui.Settings(Gui.Current(mw))[6]);
            Gui.Click(display, "b_apply_Click");

            using (Dialogs d = new Dialogs(Dialogs.File(rich), Dialogs.Sections(null, null)))
            {
                Gui.Click(mw, "mi_file_opentestport_Click");
                // Opening afterwards shows just the file and section dialogs, with no error.
                Assert.Equal(2, d.Seen.Count);
            }
            Assert.Equal(new object[] { "rich", "Setup Opened" }, new object[] { Gui.Current(mw).TestName, Gui.Get(mw, "StatusBarText") });
        }
    }
}
