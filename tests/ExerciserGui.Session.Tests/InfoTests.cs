/*
 * Drives Help and File menu commands of the main window and the application's thread-exception
 * handler. What the dialogs show is captured by Gui.Answer callbacks, which record a text or a
 * flag and press a button. The online tests open a session with a port and start the window on
 * localhost, while the version test starts it with /offline. Each test runs through Gui.Run with a
 * 120 s limit and calls Gui.Exit in finally. The exception test registers the handler as Main does
 * and removes it again in finally, so later tests run without it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets;
using Agilent.BRARENIA.SPT.Widgets;
using AgtPCIE;
using Microsoft.Win32;
using Xunit;

namespace ExerciserGui.Session.Tests
{
    /// <summary>Software packages, session, version and about information, help, unhandled exceptions.</summary>
    public class InfoTests
    {
        /// <summary>
        /// Gathers the text of a control and of all its descendants depth first, each followed by a
        /// newline, so a value can be found as a whole line. For example, a form "T" holding a
        /// label "L" gives "T\nL\n".
        /// </summary>
        private static string Texts(Control c)
        {
            string s = c.Text + "\n";
            foreach (Control child in c.Controls)
                s += Texts(child);
            return s;
        }

        [Fact]
        public void SessionInformationAndSoftwarePackagesOfTheOnlineTest()
        {
            Gui.Run(120, delegate
            {
                int port;
                int session = StartTests.OpenSessionWithAPort(out port);
                MainWindow mw = Gui.Start("localhost", session.ToString());
                try
                {
                    ExerciserTest t = (ExerciserTest)Gui.Tests(mw)[0];
                    // This stays null if no message box appears, and the equality check below then
                    // fails.
                    string info = null;
                    using (Gui.Answer(delegate (Form f)
                    {
                        // Returning false makes the answerer drop the form from its seen list, so
                        // a form that is not a message box is offered again on a later tick.
                        if (Gui.MessageText(f) == null)
                            return false;
                        info = Gui.MessageText(f);
                        return Gui.Press(f, "OK");
                    }))
                    {
                        // Gui.Click asserts that the command is enabled and available before
                        // performing the click.
                        Gui.Click(Gui.Get<object>(mw, "mc_help_sessioninfo"));
                        Gui.Pump();
                    }
                    // With session 5, port name X and port id 2, the expected text is "Connected
                    // to server: localhost\nSession-ID: 5\nUsed Ports:\nX (id:2)\n".
                    Assert.Equal("Connected to server: localhost\nSession-ID: " + session + "\nUsed Ports:\n" + t.PortName + " (id:" + port + ")\n", info);

                    // the licence check of the device: nothing installed, an install is refused
                    Gui.Click(Gui.Get<object>(mw, "mc_file_swpackage"));
                    Gui.Pump();
                    // Open forms are scanned for the package form, and the last one found is the
                    // one kept.
                    SWPackageForm swp = null;
                    foreach (Form f in Application.OpenForms)
                        if (f is SWPackageForm)
                            swp = (SWPackageForm)f;
                    Assert.NotNull(swp);
                    Assert.Equal("", Gui.Get<TextBox>(swp, "tbIntalledPackages").Text);
                    Gui.Get<TextBox>(swp, "tbLicense").Text = "1234-5678";
                    // The button click runs the install with the key entered above, and the status
                    // label must report that it failed.
                    Assert.True(Gui.Press(swp, "Apply"));
                    Assert.StartsWith("Software Package installation FAILED", Gui.Get<Label>(swp, "lStatus").Text);
                    // After the refused install, the installed list must still be empty.
                    Assert.Equal("", Gui.Get<TextBox>(swp, "tbIntalledPackages").Text);
                    // The form is closed here, so it is not still open when Exit answers its own
                    // dialogs.
                    Gui.Press(swp, "Close");
                }
                finally
                {
                    Gui.Exit(mw);
                }
            });
        }

        [Fact]
        public void VersionInformationAboutAndHelpOfflineWithoutSessionOrPackages()
        {
            Gui.Run(120, delegate
            {
                MainWindow mw = Gui.Start("/offline");
                try
                {
                    string version = null;
                    bool about = false;
                    // One callback serves both dialogs, and every other form is passed by so it is
                    // offered again later.
                    using (Gui.Answer(delegate (Form f)
                    {
                        if (f is VersionInfoDialog)
                        {
                            version = Texts(f);
                            // The dialog is accepted with OK if it has that button, otherwise with
                            // Close; the second press runs only when the first finds no button.
                            return Gui.Press(f, "OK") || Gui.Press(f, "Close");
                        }
                        if (f is AboutBox)
                        {
                            about = true;
                            return Gui.Press(f, "OK");
                        }
                        return false;
                    }))
                    {
                        Gui.Click(Gui.Get<object>(mw, "mc_help_versioninfo"));
                        Gui.Click(Gui.Get<object>(mw, "mc_help_about"));
                    }
                    Assert.True(about);
                    // the settings step's values; no controller offline
                    using (RegistryKey k = Registry.LocalMachine.OpenSubKey(HelperFunctions.RegKeyName))
                        Assert.Contains("\n" + k.GetValue("Version") + "\n", version);
                    Assert.Contains("\n2.0.3.1\n", version);
                    Assert.Contains("\nUnknown (offline)\n", version);

                    // help: the file the settings step names
                    using (RegistryKey k = Registry.LocalMachine.OpenSubKey(HelperFunctions.RegKeyName))
                        Assert.Equal(k.GetValue("HelpFile"), Gui.Get<HelpProvider>(mw, "helpProvider1").HelpNamespace);
                    // Mono's Help.ShowHelp returns at once, so the menu item can be used
                    Gui.Click(Gui.Get<object>(mw, "mc_help_onlinehelp"));

                    // offline there is no session to describe and no device to ask for packages
                    Assert.False(Gui.Get<Crownwood.DotNetMagic.Menus.MenuCommand>(mw, "mc_help_sessioninfo").Enabled);
                    // Offline, the software-package command must leave no package form open once
                    // messages have been pumped.
                    Gui.Click(Gui.Get<object>(mw, "mc_file_swpackage"));
                    Gui.Pump();
                    foreach (Form f in Application.OpenForms)
                        Assert.False(f is SWPackageForm);
                }
                finally
                {
                    Gui.Exit(mw);
                }
            });
        }

        [Fact]
        public void UnhandledDeviceErrorsGetTheirMessagesOtherErrorsTheExceptionDialog()
        {
            Gui.Run(120, delegate
            {
                int port;
                int session = StartTests.OpenSessionWithAPort(out port);
                MainWindow mw = Gui.Start("localhost", session.ToString());
                // as Main registers it
                ThreadExceptionEventHandler handler = (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler),
                    typeof(MainWindow).GetMethod("Application_ThreadException", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static));
                // The program's private static handler is bound by reflection and added, so
                // exceptions reach it the way Main arranges.
                Application.ThreadException += handler;
                List<string> shown = new List<string>();
                try
                {
                    ExerciserTest t = (ExerciserTest)Gui.Tests(mw)[0];
                    // While the exerciser runs, a hardware set must throw a COMException; that
                    // exception is kept and raised again through the handler below.
                    t.Exerciser.Run(port);
                    COMException running = Assert.Throws<COMException>(delegate { t.Exerciser.ExerciserSet(port, EPCIEExerciser.EPCIEExerciser_ActPatternTerms, 1); });
                    // The exerciser is stopped before the handler runs, so the error checked below
                    // comes only from the rethrown exception.
                    t.Exerciser.Stop(port);
                    using (Gui.Answer(delegate (Form f)
                    {
                        if (Gui.MessageText(f) != null)
                        {
                            shown.Add(Gui.MessageText(f));
                            return Gui.Press(f, "OK");
                        }
                        if (f is ExceptionDialog)
                        {
                            shown.Add("ExceptionDialog");
                            return Gui.Press(f, "Continue");
                        }
                        return false;
                    }))
                    {
                        // Each call raises ThreadException for the handler, so the entries in
                        // shown follow the order of these three calls.
                        Application.OnThreadException(running);
                        Application.OnThreadException(new COMException("no clock", (int)EPCIEExerciserErrors.EXERCISER_NO_REF_CLOCK));
                        Application.OnThreadException(new InvalidOperationException("other"));
                    }
                    // The two device errors must each get their own message text, while the other
                    // exception must get the exception dialog, answered with Continue.
                    Assert.Equal(new[] { "Unable to access Hardware while Exerciser is running!", "Unable to access Hardware! Clock is invalid!", "ExceptionDialog" }, shown);
                    // Continuing from the exception dialog must leave the main window open.
                    Assert.False(mw.IsDisposed);
                }
                finally
                {
                    // The handler is removed before Exit, so it stays registered for no other
                    // test.
                    Application.ThreadException -= handler;
                    Gui.Exit(mw);
                }
            });
        }
    }
}
