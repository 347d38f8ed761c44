using System;
using System.IO;
using Microsoft.Win32;
using Xunit;
using XStart.Libraries.Variables;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XStart.Tests
{
	/// <summary>
	/// Each test starts from a fresh profile: no XStart keys, no data folder. The trial, kept by the
	/// program's code alone, runs from the first test of the run (tests/run gives each run a new profile).
	/// </summary>
	public abstract class FreshProfile
	{
		protected readonly VariablesLib Var = new VariablesLib();

		protected FreshProfile()
		{
			NewProfile();
		}

		protected void NewProfile()
		{
			// The program's web addresses point at the tests' own server on this machine.
			Program.Settings()["LorderoUrl"] = "http://127.0.0.1:18731/";
			Program.Settings()["LorderoUpdateUrl"] = "http://127.0.0.1:18731/update.php";
			Registry.CurrentUser.DeleteSubKeyTree("Software\\Lordero", false);
			if (Directory.Exists(Var.Path.ApplicationPath))
				Directory.Delete(Var.Path.ApplicationPath, true);
			Directory.CreateDirectory(Var.Path.ApplicationPath);
		}
	}
}

namespace XStart.Tests
{
	/// <summary>
	/// Starts WindowBox as Program.Main does and reaches its private handlers and fields, the way
	/// the menus and events call them.
	/// </summary>
	public static class Program
	{
		public static WindowBox Start(string arg)
		{
			return new WindowBox(arg);
		}

		/// <summary>
		/// Starts the program and continues the trial in the trial dialog that opens by itself (at
		/// the first start, or with -show).
		/// </summary>
		public static WindowBox StartInTrial(string arg)
		{
			bool answered = false;
			WindowBox window = Start(arg);
			OnDialog<Lordero.Dialogs.RegistrationBoxEx.RegistrationBox>(box => { answered = true; Click(box, "ContinueLabel_Click"); });
			Until(() => answered);
			return window;
		}

		/// <summary>
		/// Runs the window's messages until done holds, ten seconds at most; whether it holds.
		/// </summary>
		public static bool Until(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while (!done() && DateTime.Now < end)
			{
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			return done();
		}

		static readonly System.Collections.Generic.List<System.Windows.Forms.Form> answering = new System.Collections.Generic.List<System.Windows.Forms.Form>();

		/// <summary>
		/// Runs the action on the next form of type T shown, other than the program's window and the
		/// dialogs whose actions still run, from inside the modal loop that shows it. The tests' one
		/// answerer of dialogs: a dialog that the action opens is answered by an OnDialog the action
		/// calls first.
		/// </summary>
		public static void OnDialog<T>(Action<T> action) where T : System.Windows.Forms.Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += (s, e) =>
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
					if (form is T && !(form is WindowBox) && form.Visible && !answering.Contains(form))
					{
						timer.Dispose();
						answering.Add(form);
						action((T)form);
						answering.Remove(form);
						return;
					}
			};
			timer.Start();
		}

		public static object Call(object target, string method, params object[] args)
		{
			System.Reflection.MethodInfo info = null;
			foreach (System.Reflection.MethodInfo m in target.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
				if (m.Name == method && m.GetParameters().Length == args.Length)
					info = m;
			return info.Invoke(target, args);
		}

		public static object Click(object target, string handler)
		{
			return Call(target, handler, target, EventArgs.Empty);
		}

		/// <summary>
		/// Exit ends in Application.Exit, which here posts a quit message for each window it closes
		/// (those of earlier tests too); each would end the next modal loop. Empty modal loops take
		/// them until one lasts to its timer.
		/// </summary>
		public static void TakeQuitMessages()
		{
			bool lasted = false;
			while (!lasted)
				using (System.Windows.Forms.Form empty = new System.Windows.Forms.Form())
				using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
				{
					timer.Interval = 10;
					timer.Tick += (s, e) => { lasted = true; empty.Close(); };
					timer.Start();
					empty.ShowDialog();
				}
		}

		public static System.Configuration.SettingsBase Settings()
		{
			return (System.Configuration.SettingsBase)typeof(WindowBox).Assembly.GetType("XStart.Properties.Settings").GetProperty("Default").GetValue(null);
		}

		public static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
		}
	}
}
