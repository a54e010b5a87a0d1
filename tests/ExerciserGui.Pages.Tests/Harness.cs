using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using System.Windows.Forms;
using AgtPCIE;
using AgtSession;
using AGTRESOURCEMANAGERLib;
using Agilent.BRARENIA.SPT.PCIExpress.ExerciserGui;
using Xunit;
using Base = Agilent.BRARENIA.SPT.SerialProtocolSuite.Communication.CreateCOMObjects;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExerciserGui.Pages.Tests
{
	/// <summary>
	/// A main window built as Main builds it, offline ("/offline") or on a new session of the
	/// device stand-in with one port added (as "server session" on the command line), and the
	/// setup its createDefaultTests created.
	/// </summary>
	sealed class Gui : IDisposable
	{
		public readonly MainWindow Window;
		public readonly ExerciserTest Test;
		public readonly int Session;
		public readonly AgtPCIEExerciser Device;
		public readonly int Port;

		/// <summary>exceptions thrown out of the message loop (Main hands them to its error box)</summary>
		public static readonly List<Exception> UiErrors = new List<Exception>();

		static Gui()
		{
			Application.ThreadException += delegate(object s, System.Threading.ThreadExceptionEventArgs e) { UiErrors.Add(e.Exception); };
		}

		Gui(string[] args, int session)
		{
			UiErrors.Clear();
			Session = session;
			// a new offline setup loads the default setup beside the program; the test host is
			// not the program, so it is named under DefaultSetup for this construction only
			RegistryKey k = Registry.CurrentUser.CreateSubKey(HelperFunctions.RegKeyName);
			object before = k.GetValue("DefaultSetup");
			k.SetValue("DefaultSetup", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "defaultsetup.xml"));
			try { Window = new MainWindow(args, null); }
			finally
			{
				if (before == null) k.DeleteValue("DefaultSetup", false); else k.SetValue("DefaultSetup", before);
				k.Close();
			}
			// Application.Run shows the window: the pages get their handles (device events are
			// passed to them with BeginInvoke)
			Window.Show();
			Application.DoEvents();
			Test = (ExerciserTest)((ArrayList)R.Get(Window, "openTests"))[0];
			Device = Test.Exerciser;
			Port = Test.PortHandle;
		}

		public static Gui Offline()
		{
			return new Gui(new[] { "/offline" }, 0);
		}

		public static Gui Online()
		{
			Base.HOST = "localhost";
			AgtSessionManager manager = Base.GetSessionManager();
			manager.SetMaxGuiConnections("PCIEExerciser", int.MaxValue);
			int session = manager.OpenSession("PCIEExerciser", default(EAgtSessionMode));
			IAgtPortSelector selector = Base.GetPortSelector("localhost", session);
			int modules = 0;
			Array boards = null;
			selector.ListModules(ref modules, ref boards);
			selector.AddPort(Array.Find((int[])boards, b => selector.GetModuleState(b) == EAgtModuleState.PXE_MOD_READY), 1);
			return new Gui(new[] { "localhost", session.ToString() }, session);
		}

		/// <summary>a page of the setup, selected as the navigation bar selects it</summary>
		public T Page<T>(string field, ExerciserTest.TEST_PAGE id)
		{
			Test.CurrentTestPage = id;
			return (T)R.Get(Test, field);
		}

		public void Dispose()
		{
			// nothing may ask on the way out
			Modal.Answer("No", () => Window.Dispose());
			if (Session != 0)
				Base.GetSessionManager().CloseSession(Session);
			Xunit.Assert.Empty(UiErrors);
		}
	}

	/// <summary>reaches the private members the buttons and menu items are wired to</summary>
	static class R
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		static FieldInfo FindField(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, All);
				if (f != null) return f;
			}
			throw new MissingFieldException(name);
		}

		public static object Get(object o, string field)
		{
			try { return FindField(o.GetType(), field).GetValue(o); }
			catch (MissingFieldException)
			{
				PropertyInfo p = o.GetType().GetProperty(field, All);
				if (p == null) throw;
				return p.GetValue(o, null);
			}
		}

		public static void Set(object o, string field, object value)
		{
			FindField(o.GetType(), field).SetValue(o, value);
		}

		public static object Call(object o, string method, params object[] args)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(All))
					if (m.Name == method && m.GetParameters().Length == args.Length)
					{
						try { return m.Invoke(o, args); }
						catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
					}
			throw new MissingMethodException(method);
		}

		/// <summary>a button's or menu item's Click handler, as a user click runs it</summary>
		public static void Click(object o, string handler)
		{
			Call(o, handler, null, EventArgs.Empty);
		}
	}

	static class Pump
	{
		/// <summary>captions of the boxes the last Until answered</summary>
		public static List<string> Seen = new List<string>();

		/// <summary>
		/// runs the message loop (device events are posted to it) until the condition holds or
		/// 5 s pass; boxes that open meanwhile are answered OK
		/// </summary>
		public static bool Until(Func<bool> done)
		{
			bool result = false;
			Seen = Modal.Answer("OK", delegate
			{
				DateTime end = DateTime.Now.AddSeconds(5);
				while (!(result = done()) && DateTime.Now < end)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(10);
				}
			});
			return result;
		}
	}

	/// <summary>
	/// Answers the modal boxes a path opens, as a user would: clicks the button with the given
	/// text (or closes the box) and records each box's caption.
	/// </summary>
	static class Modal
	{
		public static List<string> Answer(string button, Action action)
		{
			List<string> seen = new List<string>();
			Timer t = new Timer();
			t.Interval = 50;
			t.Tick += delegate
			{
				foreach (Form f in new ArrayList(Application.OpenForms))
				{
					if (!f.Modal) continue;
					// a box that is still open on the next tick is answered again
					if (f.Tag as string != "answered") seen.Add(f.Text);
					f.Tag = "answered";
					Button b = Find(f, button) ?? Find(f, "OK") ?? Find(f, "Cancel");
					if (b != null) b.PerformClick(); else f.Close();
				}
			};
			t.Start();
			try { action(); }
			finally { t.Stop(); t.Dispose(); }
			return seen;
		}

		static Button Find(Control c, string text)
		{
			foreach (Control child in c.Controls)
			{
				Button b = child as Button;
				if (b != null && b.Text.Replace("&", "") == text) return b;
				b = Find(child, text);
				if (b != null) return b;
			}
			return null;
		}
	}
}
