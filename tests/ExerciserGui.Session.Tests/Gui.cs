using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Agilent.BRARENIA.SPT.SerialProtocolSuite.Widgets;
using Xunit;

// Windows Forms under Mono is not thread-safe
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExerciserGui.Session.Tests
{
    /// <summary>
    /// Test plumbing. Each test runs on its own STA thread with a time limit. The modal dialogs
    /// the program opens are answered from a timer on that thread, as a user would answer them.
    /// </summary>
    internal static class Gui
    {
        // One UI thread for all tests, as the program has: Windows Forms under Mono posts to the
        // thread that first set up its synchronization context.
        private static readonly System.Collections.Concurrent.BlockingCollection<Action> work = new System.Collections.Concurrent.BlockingCollection<Action>();
        private static Thread ui;

        public static void Run(int seconds, Action body)
        {
            if (ui == null)
            {
                ui = new Thread(delegate () { foreach (Action a in work.GetConsumingEnumerable()) a(); });
                ui.SetApartmentState(ApartmentState.STA);
                ui.IsBackground = true;
                ui.Start();
            }
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            work.Add(delegate ()
            {
                try { body(); }
                catch (Exception e) { error = e; }
                done.Set();
            });
            if (!done.WaitOne(seconds * 1000))
                throw new TimeoutException("the test did not end within " + seconds + " s");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// Hands every form that opens while this is active to answer (once, queued on the UI
        /// thread, so the answer may itself open dialogs); answer returns false to pass a form by.
        /// </summary>
        public static IDisposable Answer(Func<Form, bool> answer)
        {
            return new Answerer(answer);
        }

        private class Answerer : IDisposable
        {
            private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            private readonly List<Form> seen = new List<Form>();

            public Answerer(Func<Form, bool> answer)
            {
                foreach (Form f in Application.OpenForms)
                    seen.Add(f);
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    foreach (Form f in new List<Form>(OpenForms()))
                    {
                        if (seen.Contains(f) || !f.Visible)
                            continue;
                        seen.Add(f);
                        Form form = f;
                        form.BeginInvoke((MethodInvoker)delegate
                        {
                            if (!answer(form))
                                seen.Remove(form);
                        });
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        private static IEnumerable<Form> OpenForms()
        {
            foreach (Form f in Application.OpenForms)
                yield return f;
        }

        /// <summary>Text of a message box (the form Mono shows for MessageBox.Show), else null.</summary>
        public static string MessageText(Form f)
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return fi == null ? null : (string)fi.GetValue(f);
        }

        /// <summary>Clicks the button with this text (without '&amp;') among the form's controls.</summary>
        public static bool Press(Control parent, string text)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button && c.Text.Replace("&", "") == text)
                {
                    ((Button)c).PerformClick();
                    return true;
                }
                if (Press(c, text))
                    return true;
            }
            return false;
        }

        /// <summary>Pumps messages until done() or the time is up.</summary>
        public static bool WaitFor(Func<bool> done, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static void Pump()
        {
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (f != null)
                    return (T)f.GetValue(o);
                PropertyInfo p = t.GetProperty(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (p != null)
                    return (T)p.GetValue(o, null);
            }
            throw new MissingMemberException(o.GetType().Name, name);
        }

        /// <summary>Clicks a menu item or toolbar button of the main window as the user does.</summary>
        public static void Click(object command)
        {
            ToolStripItem item = Get<ToolStripItem>(command, "Item");
            Assert.True(item.Enabled && item.Available, "command not available: " + item.Text);
            item.PerformClick();
        }

        /// <summary>Builds the main window as Main does: splash screen with the embedded bitmap, then the window.</summary>
        public static MainWindow Start(params string[] args)
        {
            // A new offline test loads the default setup beside the executable, which here is the
            // test runner; the user setting that names the file points at the program's copy.
            using (Microsoft.Win32.RegistryKey k = UserKey())
                k.SetValue("DefaultSetup", System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(typeof(MainWindow).Assembly.CodeBase).LocalPath), "defaultsetup.xml"));
            SplashScreen frm = new SplashScreen();
            Assembly asm = Assembly.GetAssembly(typeof(MainWindow));
            System.IO.Stream imageStream = asm.GetManifestResourceStream("Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui.images.Splash_Screen_Exerciser.bmp");
            frm.SetImage(new System.Drawing.Bitmap(imageStream));
            frm.Show();
            Application.DoEvents();
            MainWindow mw = new MainWindow(args, frm);
            Assert.True(frm.IsDisposed, "splash screen still open");
            mw.Show();
            Pump();
            return mw;
        }

        /// <summary>
        /// File > Exit: the tests are not saved; a session this window was the last GUI of is
        /// closed, so its ports are free for the next test.
        /// </summary>
        public static void Exit(MainWindow mw)
        {
            using (Answer(delegate (Form f)
            {
                string text = MessageText(f);
                return text != null && Press(f, text.StartsWith("You are the last GUI") ? "Yes" : "No");
            }))
            {
                Click(Get<object>(mw, "mc_file_exit"));
                Pump();
            }
            if (!mw.IsDisposed)
                mw.Dispose();
        }

        /// <summary>The insert button of a request channel, the first template chosen.</summary>
        public static void InsertRequest(object channel)
        {
            using (Answer(delegate (Form f) { return f is TemplateChooserDialog && Press(f, "OK"); }))
            {
                channel.GetType().GetMethod("b_insert_below_line_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(channel, new object[] { null, EventArgs.Empty });
                Pump();
            }
        }

        /// <summary>The names of the fields a packet viewer shows of a packet.</summary>
        public static List<string> ShownFields(PacketViewer pv, int packet)
        {
            List<string> names = new List<string>();
            foreach (object cell in Get<System.Collections.ArrayList>(Get<System.Collections.ArrayList>(pv, "layouts")[packet], "Cells"))
                names.Add(Get<string>(cell, "FieldName"));
            return names;
        }

        public static System.Collections.ArrayList Tests(MainWindow mw)
        {
            return Get<System.Collections.ArrayList>(mw, "openTests");
        }

        /// <summary>Drops the window layout a former run stored, as on a first start.</summary>
        public static void ForgetLayout()
        {
            using (Microsoft.Win32.RegistryKey k = UserKey())
                foreach (string v in new[] { "Width", "Height", "Maximized", "DockingStatus" })
                    k.DeleteValue(v, false);
        }

        public static Microsoft.Win32.RegistryKey UserKey()
        {
            return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(HelperFunctions.RegKeyName);
        }
    }
}
