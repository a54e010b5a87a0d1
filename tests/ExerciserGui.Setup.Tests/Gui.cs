using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using System.Windows.Forms;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExerciserGui.Setup.Tests
{
    /// <summary>The program as Main starts it offline, and reflection on its private members.</summary>
    internal static class Gui
    {
        static bool defaultSetupSet;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Main with "/offline". The default setup beside the program is looked up beside the
        /// test host, so it is named through the HKCU value DefaultSetup the program reads first;
        /// the value is removed again when the tests end.
        /// </summary>
        public static MainWindow StartOffline()
        {
            Dialogs.Watch();
            if (!defaultSetupSet)
            {
                defaultSetupSet = true;
                string file = Fixture("defaultsetup.xml");
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(HelperFunctions.RegKeyName))
                    k.SetValue("DefaultSetup", file);
                EventHandler remove = delegate
                {
                    using (RegistryKey k = Registry.CurrentUser.CreateSubKey(HelperFunctions.RegKeyName))
                        if (file.Equals(k.GetValue("DefaultSetup"))) k.DeleteValue("DefaultSetup");
                };
                // the tests run in their own application domain
                AppDomain.CurrentDomain.DomainUnload += remove;
                AppDomain.CurrentDomain.ProcessExit += remove;
            }
            return new MainWindow(new[] { "/offline" }, null);
        }

        public static object Get(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(o);
                PropertyInfo p = t.GetProperty(name, All | BindingFlags.DeclaredOnly);
                if (p != null) return p.GetValue(o, null);
            }
            throw new MissingMemberException(o.GetType().Name, name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(All | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args.Length)
                    {
                        try { return m.Invoke(o, args); }
                        catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
                    }
            throw new MissingMethodException(o.GetType().Name, name);
        }

        /// <summary>A menu/toolbar handler as the command's Click calls it.</summary>
        public static void Click(object o, string handler)
        {
            Call(o, handler, null, EventArgs.Empty);
        }

        static readonly string[] pages = { "generaldisplay", "configspacedisplay", "decoderdisplay",
            "blockmemorysetupdisplay", "sendimmediatesetupdisplay", "vc_mapping_display", "completiondisplay",
            "errordisplay", "memorydisplay", "protocol_checker_display" };

        /// <summary>What each page of a test would save (its settings), page by page.</summary>
        public static string[] Settings(ExerciserTest t)
        {
            string[] s = new string[pages.Length];
            for (int i = 0; i < pages.Length; i++)
                s[i] = Page(t, pages[i]).getContentAsXML(SaveControl.ALL_SAVEITEMS);
            return s;
        }

        public static TestPage Page(ExerciserTest t, string field)
        {
            return (TestPage)Get(t, field);
        }

        public static string Fixture(string name)
        {
            return Path.Combine(Path.GetDirectoryName(new Uri(typeof(Gui).Assembly.CodeBase).LocalPath), name);
        }

        public static ExerciserTest Test(MainWindow mw, int idx)
        {
            return (ExerciserTest)((System.Collections.ArrayList)Get(mw, "openTests"))[idx];
        }

        public static ExerciserTest Current(MainWindow mw)
        {
            return Test(mw, (int)Get(mw, "currentTest"));
        }
    }

    /// <summary>
    /// Answers the modal dialogs a job shows, as a user would, one answer per dialog in order.
    /// A timer on the test's thread (it runs inside every modal loop) looks for them; any dialog
    /// with no answer left, or shown while no Dialogs is open, is cancelled, so no test hangs on
    /// one. Every dialog's title and text is kept in Seen (in Unexpected when none is open).
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        [ThreadStatic] static Timer timer;
        [ThreadStatic] static Dialogs current;
        [ThreadStatic] static HashSet<Form> handled;
        public static readonly List<string> Unexpected = new List<string>();

        readonly Queue<Action<Form>> answers;
        public readonly List<string> Seen = new List<string>();

        public Dialogs(params Action<Form>[] answers)
        {
            this.answers = new Queue<Action<Form>>(answers);
            Watch();
            current = this;
        }

        public static void Watch()
        {
            if (timer != null) return;
            handled = new HashSet<Form>();
            timer = new Timer();
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
        }

        static void Tick(object sender, EventArgs e)
        {
            List<Form> open = new List<Form>();
            foreach (Form f in Application.OpenForms) open.Add(f);
            foreach (Form f in open)
            {
                if (!f.Modal || !f.Visible || handled.Contains(f)) continue;
                handled.Add(f);
                object text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic) != null
                    ? Gui.Get(f, "msgbox_text") : null;
                Dialogs d = current;
                (d != null ? d.Seen : Unexpected).Add(f.Text + ": " + text);
                try
                {
                    if (d != null && d.answers.Count > 0) d.answers.Dequeue()(f);
                    else f.DialogResult = DialogResult.Cancel;
                }
                catch (Exception x)
                {
                    // an answer that does not fit this dialog: note it and cancel the dialog
                    d.Seen.Add("(answer failed: " + x.Message + ")");
                    f.DialogResult = DialogResult.Cancel;
                }
                return;
            }
        }

        /// <summary>Presses a button of a message box or form.</summary>
        public static Action<Form> Press(DialogResult r)
        {
            return f => f.DialogResult = r;
        }

        /// <summary>Picks an entry of a list dialog (the request template chooser) and presses OK.</summary>
        public static Action<Form> Pick(int index)
        {
            return f =>
            {
                ((ListBox)Gui.Get(f, "li_templates")).SelectedIndex = index;
                ((Button)Gui.Get(f, "b_ok")).PerformClick();
            };
        }

        /// <summary>Types a file name into a file dialog and presses Open/Save.</summary>
        public static Action<Form> File(string path)
        {
            return f =>
            {
                object dialog = Gui.Get(f, "owner");
                ((ComboBox)Gui.Get(dialog, "fileNameComboBox")).Text = path;
                ((Button)Gui.Get(dialog, "openSaveButton")).PerformClick();
            };
        }

        /// <summary>Sets the sections of a SaveExportDialog (all others unticked) and the description, then OK.</summary>
        public static Action<Form> Sections(string description, params SaveControl.SAVEITEMS[] items)
        {
            return f =>
            {
                if (description != null)
                    ((TextBox)Gui.Get(f, "tb_description")).Text = description;
                if (items != null)
                {
                    SaveControl sc = (SaveControl)Gui.Get(Gui.Get(f, "saveControlView1"), "super_save_control");
                    foreach (SaveControl.SAVEITEMS i in SaveControl.ALL_SAVEITEMS)
                        sc.setSaveItemChecked(i, Array.IndexOf(items, i) >= 0);
                }
                f.DialogResult = DialogResult.OK;
            };
        }

        public void Dispose()
        {
            if (current == this) current = null;
        }
    }
}
