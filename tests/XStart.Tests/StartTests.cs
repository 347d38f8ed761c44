/*
 * Checks what the program does at start: the trial dialog of a first start, the Root folder,
 * registry values and Run entry it sets up, what a later start keeps, the -exit argument through
 * the real entry point, and the trial dialog's own buttons. Each test runs on a fresh profile made
 * by FreshProfile.
 */
using System.IO;
using System.Windows.Forms;
using Lordero.Components.IconListEx;
using Lordero.Dialogs.MsgBoxEx;
using Lordero.Dialogs.RegistrationBoxEx;
using Microsoft.Win32;
using XStart.Libraries.Languages;
using XStart.Libraries.Methods;
using Xunit;

namespace XStart.Tests
{
	public class StartTests : FreshProfile
	{
		[Fact]
		public void FirstStartOpensTheTrialDialogByItselfAndContinuingShowsTheWindow()
		{
			// StartInTrial answers the trial dialog with Continue, and only then is the window
			// shown.
			WindowBox window = Program.StartInTrial(null);
			Assert.True(window.Visible);
			Assert.True(Directory.Exists(Var.Path.ApplicationPath + "/Root"));
			window.Dispose();
		}

		[Fact]
		public void FirstStartSetsUpTheProfileAndTheNextStartReadsItBack()
		{
			RegistryKey run = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
			// The Run value is removed first, so the assertion below shows that the first start
			// wrote it.
			run.DeleteValue("xstart", false);

			// The window is disposed at once, yet the profile is already set up by then.
			Program.Start(null).Dispose();
			// Under Mono a key closed by the program is lost to the other handles of that key, so it is opened anew.
			run = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
			RegistryKey settings = Registry.CurrentUser.OpenSubKey(Var.Path.ProgramKey, true);
			Assert.True(Directory.Exists(Var.Path.ApplicationPath + "/Root"));
			Assert.Equal(0, settings.GetValue("Language Id"));
			Assert.Equal("##default", settings.GetValue("Theme Name"));
			Assert.Equal(Var.Product.ProgramVersion, settings.GetValue("Version"));
			Assert.Equal(Var.Path.ProgramFilePath, run.GetValue("xstart"));

			// Autorun turned off and large icons chosen since: the next start is no first run and keeps both.
			run.DeleteValue("xstart");
			settings.SetValue("Icon Size", 1);
			// A first run would write the Run value again, so its absence shows that this start
			// reads the profile as it stands.
			WindowBox next = Program.Start(null);
			run = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
			Assert.Null(run.GetValue("xstart"));
			Assert.Equal(1, Program.Field<IconListEx>(next, "iconList").IconsSize);
			next.Dispose();
		}

		[Fact]
		public void ExitArgumentWithNoRunningCopyOpensNoWindow()
		{
			// Runs the assembly's entry point with -exit; with no running copy to tell, it opens
			// no window and sets up no Root folder.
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
			// TrialDialogShow opens the dialog modally, so the OnDialog above must be armed before
			// this call.
			Program.Call(window, "TrialDialogShow");
			Program.TakeQuitMessages();

			// A fresh profile's trial shows 30 days remaining in the title.
			Assert.Equal("Registration - Lordero XStart (30 days remaining)", title);
			Assert.Equal(new LanguagesLib().Text("RegistrationNotOk"), message);
			// The refused code leaves the trial status as it was, with 30 days still left.
			Assert.Equal(new[] { 1, 30 }, new trial_struct().GetTrialStatus());
			Assert.True(window.IsDisposed);
		}
	}
}
