using System.IO;
using System.Windows.Forms;
using Lordero.Components.IconListEx;
using Lordero.Dialogs.MsgBoxEx;
using Lordero.Dialogs.RegistrationBoxEx;
using Microsoft.Win32;
using XStart.Libraries.Languages;
using Xunit;

namespace XStart.Tests
{
	public class StartTests : FreshProfile
	{
		[Fact]
		public void ContinuingTheTrialShowsTheWindowAndTheMenuExitEndsIt()
		{
			WindowBox window = Program.StartInTrial(null);
			Assert.True(window.Visible);
			Assert.True(Directory.Exists(Var.Path.ApplicationPath + "/Root"));

			bool iconGone = false;
			System.Exception error = null;
			System.Threading.ThreadExceptionEventHandler caught = (s, e) => error = e.Exception;
			Program.Field<NotifyIcon>(window, "notifyIcon").Disposed += (s, e) => iconGone = true;
			Application.ThreadException += caught;
			Program.OnDialog<MsgBox>(box => ((Button)box.Controls["yesButton"]).PerformClick());
			Program.Click(window, "setExit_Click");
			Program.TakeQuitMessages();
			Application.ThreadException -= caught;

			Assert.Null(error);
			Assert.True(window.IsDisposed);
			Assert.True(iconGone);
		}

		[Fact]
		public void FirstStartSetsUpTheProfileAndTheNextStartReadsItBack()
		{
			RegistryKey run = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
			run.DeleteValue("xstart", false);

			Program.Start(null).Dispose();
			RegistryKey settings = Registry.CurrentUser.OpenSubKey(Var.Path.ProgramKey, true);
			Assert.True(Directory.Exists(Var.Path.ApplicationPath + "/Root"));
			Assert.Equal(0, settings.GetValue("Language Id"));
			Assert.Equal("##default", settings.GetValue("Theme Name"));
			Assert.Equal(Var.Product.ProgramVersion, settings.GetValue("Version"));
			Assert.Equal(Var.Path.ProgramFilePath, run.GetValue("xstart"));

			// Autorun turned off and large icons chosen since: the next start is no first run and keeps both.
			run.DeleteValue("xstart");
			settings.SetValue("Icon Size", 1);
			WindowBox next = Program.Start(null);
			Assert.Null(run.GetValue("xstart"));
			Assert.Equal(1, Program.Field<IconListEx>(next, "iconList").IconsSize);
			next.Dispose();
		}

		[Fact]
		public void ExitArgumentWithNoRunningCopyOpensNoWindow()
		{
			typeof(WindowBox).Assembly.EntryPoint.Invoke(null, new object[] { new string[] { "-exit" } });
			Program.TakeQuitMessages();

			Assert.Empty(Application.OpenForms);
			Assert.False(Directory.Exists(Var.Path.ApplicationPath + "/Root"));
		}

		[Fact]
		public void TrialDialogShowsTheDaysLeftRefusesAWrongCodeAndExitEnds()
		{
			WindowBox window = Program.Start(null);
			string title = null, message = null;
			Program.OnDialog<RegistrationBox>(box =>
			{
				title = box.Text;
				Program.Click(box, "RegisterLabel_Click");
				Program.Field<TextBox>(box, "nameBox").Text = "Jane Tester";
				Program.Field<TextBox>(box, "codeBox").Text = "1234567890123";
				Program.OnDialog<MsgBox>(msg =>
				{
					message = msg.Controls["textLabel"].Text;
					((Button)msg.Controls["okButton"]).PerformClick();
				});
				Program.Click(box, "OkButton_Click");
				Program.Click(box, "ExitLabel_Click");
			});
			Program.Call(window, "TrialDialogShow");
			Program.TakeQuitMessages();

			Assert.Equal("Registration - Lordero XStart (30 days remaining)", title);
			Assert.Equal(new LanguagesLib().Text("RegistrationNotOk"), message);
			Assert.Null(Registry.CurrentUser.OpenSubKey(Var.Path.ProgramKey).GetValue("RegName"));
			Assert.True(window.IsDisposed);
		}
	}
}
