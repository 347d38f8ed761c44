/*
 * Builds themes as folders of blank PNGs plus a theme.ini, then drives the theme, shortcut key,
 * about and message boxes that the window opens modally, answering each through an OnDialog
 * handler armed before the click that opens it. Nested dialogs, such as the hot key box inside the
 * shortcut key box, are armed from inside the outer handler. Results are read from the window's
 * controls and the program's registry key. The last tests send command lines to the running copy
 * through ProcessMsgEx and poll with Program.Until, because those commands are acted on later from
 * the message loop rather than at once.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Lordero.Dialogs.HotKeyBoxEx;
using Lordero.Dialogs.MsgBoxEx;
using Lordero.Dialogs.ShortcutKeyBoxEx;
using Lordero.Dialogs.ThemeBoxEx;
using Microsoft.Win32;
using Xunit;

namespace XStart.Tests
{
	public class ThemesTests : FreshProfile
	{
		[Fact]
		public void ThemeBoxPreviewsAndAppliesATheme()
		{
			// Made before the start so the theme box lists it.
			MakeTheme(Var.Path.ThemesPath + "/Green");
			WindowBox window = Program.StartInTrial(null);
			string[] listed = null;
			Image preview = null;
			string info = null;
			Program.OnDialog<ThemeBox>(box =>
			{
				listed = Program.Field<ComboBox>(box, "groupBox").Items.Cast<object>().Select(i => i.ToString()).ToArray();
				// Selecting through the property updates the preview and the info label at once,
				// and both are read straight after.
				box.SelectedTheme = "Green";
				preview = Program.Field<PictureBox>(box, "pictureBoxCustom").Image;
				info = Program.Field<Label>(box, "infoLabel").Text;
				Program.Field<Button>(box, "okButton").PerformClick();
			});
			Program.Click(window, "setTheme1_Click");

			Assert.Equal(new[] { "Default", "Green" }, listed);
			// The preview is the theme's 20 by 10 screenshot.png.
			Assert.Equal(new Size(20, 10), preview.Size);
			Assert.StartsWith("Author: Tester", info);
			// The list colour comes from theme.ini's backgroundcolor 200;240;200.
			Assert.Equal(Color.FromArgb(200, 240, 200), Program.Field<ListView>(window, "iconList").BackColor);
			// The top border image, drawn 90 pixels tall, gives a panel a third as tall: 30.
			Assert.Equal(30, Program.Field<Panel>(window, "topExtPl").Height);
			// Each 72-pixel-wide button image splits into three 24-pixel states; the height
			// asserted is 30, the same as the top panel's.
			Assert.Equal(new Size(24, 30), Program.Field<ImageList>(window, "hideImg").ImageSize);
			// The chosen theme is stored by its folder name.
			Assert.Equal("Green", Registry.CurrentUser.OpenSubKey(Var.Path.ProgramKey).GetValue("Theme Name"));

			// The theme in use gone from the themes folder, the box opens on Default.
			Directory.Delete(Var.Path.ThemesPath + "/Green", true);
			// OK with no choice made: with Green gone the box opens on Default, which is stored as
			// ##default.
			Program.OnDialog<ThemeBox>(box => Program.Field<Button>(box, "okButton").PerformClick());
			Program.Click(window, "setTheme1_Click");
			Assert.Equal("##default", Registry.CurrentUser.OpenSubKey(Var.Path.ProgramKey).GetValue("Theme Name"));
			window.Dispose();
		}

		[Fact]
		public void ThemeInUseIsKeptAnotherIsDeletedAndDefaultComesBack()
		{
			MakeTheme(Var.Path.ThemesPath + "/Green");
			MakeTheme(Var.Path.ThemesPath + "/Blue");
			WindowBox window = Program.StartInTrial(null);
			// Green is applied first so that it is the theme in use.
			Program.OnDialog<ThemeBox>(box => { box.SelectedTheme = "Green"; Program.Field<Button>(box, "okButton").PerformClick(); });
			Program.Click(window, "setTheme1_Click");

			bool inUseDeletable = true;
			Program.OnDialog<ThemeBox>(box =>
			{
				box.SelectedTheme = "Green";
				// The delete button is read while the theme in use is selected, and it must be
				// disabled.
				inUseDeletable = Program.Field<Button>(box, "deleteButton").Enabled;
				box.SelectedTheme = "Blue";
				// The delete question is armed before the click that asks it; answering Yes
				// removes Blue.
				Program.OnDialog<MsgBox>(question => question.DialogResult = DialogResult.Yes);
				Program.Field<Button>(box, "deleteButton").PerformClick();
				// Default is chosen before OK, so its own background colour is checked below.
				box.SelectedTheme = "Default";
				Program.Field<Button>(box, "okButton").PerformClick();
			});
			Program.Click(window, "setTheme1_Click");

			Assert.False(inUseDeletable);
			Assert.False(Directory.Exists(Var.Path.ThemesPath + "/Blue"));
			Assert.True(Directory.Exists(Var.Path.ThemesPath + "/Green"));
			Assert.Equal("##default", Registry.CurrentUser.OpenSubKey(Var.Path.ProgramKey).GetValue("Theme Name"));
			Assert.Equal(Color.FromArgb(236, 242, 249), Program.Field<ListView>(window, "iconList").BackColor);
			window.Dispose();
		}

		[Fact]
		public void ShortcutKeysAreStoredAndWinAloneTurnsAKeyOff()
		{
			WindowBox window = Program.StartInTrial(null);
			// A stored key that the key list lacks (F20) stays when OK is pressed with no key chosen.
			Registry.CurrentUser.OpenSubKey(Var.Path.ProgramKey, true).SetValue("ShortcutKey Hide", "2,131");
			string kept = null;
			Program.OnDialog<ShortcutKeyBox>(box =>
			{
				// With no key chosen, OK keeps the stored key, shown as CTRL + F20.
				Choose(box, "hidePanel_Click", ctrl: true, alt: false, win: false, key: null);
				kept = Program.Field<Label>(box, "hideKey").Text;
				// Each row stores modifiers,key code, with ALT 1, CTRL 2 and WIN 8 added up:
				// CTRL+ALT with H gives 3,72, CTRL+WIN with U gives 10,85, and ALT with F5 gives
				// 1,116.
				Choose(box, "hidePanel_Click", ctrl: true, alt: true, win: false, key: " H");
				Choose(box, "upPanel_Click", ctrl: true, alt: false, win: true, key: " U");
				Choose(box, "nextPanel_Click", ctrl: false, alt: true, win: false, key: " F5");
				// WIN with None stores 0,0, which turns the key off and drops the modifiers too.
				Choose(box, "previousPanel_Click", ctrl: false, alt: false, win: true, key: " None");
				Program.Field<Button>(box, "okButton").PerformClick();
			});
			// The whole handler above runs inside this click's modal loop, so the click returns
			// only after OK.
			Program.Click(window, "setShortcutKeys_Click");

			Assert.Equal("CTRL + F20", kept);
			RegistryKey key = Registry.CurrentUser.OpenSubKey(Var.Path.ProgramKey);
			Assert.Equal("3,72", key.GetValue("ShortcutKey Hide"));
			Assert.Equal("10,85", key.GetValue("ShortcutKey Up"));
			Assert.Equal("1,116", key.GetValue("ShortcutKey Next"));
			Assert.Equal("0,0", key.GetValue("ShortcutKey Previous"));
			window.Dispose();
		}

		[Fact]
		public void AboutBoxShowsVersionDateAndLicenceAndChangeOpensRegistration()
		{
			WindowBox window = Program.StartInTrial(null);
			string title = null, version = null, date = null, type = null;
			bool editable = false;
			Program.OnDialog<AboutBox>(box =>
			{
				title = box.Text;
				version = Program.Field<Label>(box, "versionLabel").Text;
				date = Program.Field<Label>(box, "dateLabel").Text;
				type = Program.Field<TextBox>(box, "typeBox").Text;
				// Change makes the licence and code boxes editable for a new registration.
				Program.Field<Button>(box, "changeButton").PerformClick();
				editable = !Program.Field<TextBox>(box, "licenceBox").ReadOnly && !Program.Field<TextBox>(box, "codeBox").ReadOnly;
				// Closing the box lets the setAbout_Click call return.
				box.Close();
			});
			Program.Click(window, "setAbout_Click");

			Assert.Equal("About Lordero XStart (30 days remaining)", title);
			Assert.Equal("Version: " + Var.Product.ProgramVersion, version);
			Assert.Equal(Var.Product.ProgramDate, date);
			// An unregistered copy shows the licence type None.
			Assert.Equal("None", type);
			Assert.True(editable);
			window.Dispose();
		}

		[Fact]
		public void SettingsSavedAsDefaultStartANewProfile()
		{
			// Defaults live in the program's own folder and under HKEY_LOCAL_MACHINE, shared by
			// all profiles, so the finally block removes both whatever the outcome.
			string defaultFolder = Var.Path.ProgramPath + "/Default";
			try
			{
				WindowBox window = Program.StartInTrial(null);
				Directory.CreateDirectory(Var.Path.ApplicationPath + "/Root/Tools");
				Registry.CurrentUser.OpenSubKey(Var.Path.ProgramKey, true).SetValue("ShortcutKey Hide", "3,72");
				// The question is answered Yes and the notice after it OK; the inner OnDialog is
				// armed before Yes so it is ready when the notice opens.
				Program.OnDialog<MsgBox>(question =>
				{
					Program.OnDialog<MsgBox>(done => done.DialogResult = DialogResult.OK);
					question.DialogResult = DialogResult.Yes;
				});
				Program.Click(window, "setAsDefault_Click");
				window.Dispose();

				// Saving copies the profile's ShortcutKey Hide under the machine-wide Default key
				// and Root's Tools folder to Default/Tools.
				Assert.Equal("3,72", Registry.LocalMachine.OpenSubKey(Var.Path.ProgramKey + "\\Default").GetValue("ShortcutKey Hide"));
				Assert.True(Directory.Exists(defaultFolder + "/Tools"));

				// A new user.
				NewProfile();
				// The first start of the new profile copies both defaults back in.
				window = Program.StartInTrial(null);
				Assert.True(Directory.Exists(Var.Path.ApplicationPath + "/Root/Tools"));
				Assert.Equal("3,72", Registry.CurrentUser.OpenSubKey(Var.Path.ProgramKey).GetValue("ShortcutKey Hide"));
				window.Dispose();
			}
			finally
			{
				Registry.LocalMachine.DeleteSubKeyTree(Var.Path.ProgramKey + "\\Default", false);
				if (Directory.Exists(defaultFolder))
					Directory.Delete(defaultFolder, true);
			}
		}

		[Fact]
		public void RunningCopyFollowsWindowCommands()
		{
			WindowBox window = Program.StartInTrial(null);
			// ProcessMsgEx hands a command line to the running copy, which acts on it later from
			// its message loop, so each result is awaited with Until.
			new ProcessMsgEx().SendMessage("-show/hide");
			Assert.True(Program.Until(() => !window.Visible));
			new ProcessMsgEx().SendMessage("-show");
			Assert.True(Program.Until(() => window.Visible));
			new ProcessMsgEx().SendMessage("-hide");
			Assert.True(Program.Until(() => !window.Visible));
			new ProcessMsgEx().SendMessage("-show/hide");
			Assert.True(Program.Until(() => window.Visible));
			new ProcessMsgEx().SendMessage("-exit");
			// -exit disposes the window, and the quit messages it leaves are taken before the next
			// test.
			Assert.True(Program.Until(() => window.IsDisposed));
			Program.TakeQuitMessages();
		}

		[Fact]
		public void RunningCopyAddsAFileAndAFolderAndImportsATheme()
		{
			// A random temp folder holds a file, a folder and a theme, the theme both as a folder
			// and zipped as .rxt.
			string dropped = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dropped + "/Folder");
			File.WriteAllText(dropped + "/notes.txt", "x");
			MakeTheme(dropped + "/Green");
			// The .rxt holds the theme's files at the zip's root, without the folder name.
			using (ZipOutputStream zip = new ZipOutputStream(File.Create(dropped + "/Green.rxt")))
				foreach (string file in Directory.GetFiles(dropped + "/Green"))
				{
					zip.PutNextEntry(new ZipEntry(Path.GetFileName(file)));
					byte[] data = File.ReadAllBytes(file);
					zip.Write(data, 0, data.Length);
				}
			WindowBox window = Program.StartInTrial(null);

			new ProcessMsgEx().SendMessage(dropped + "/notes.txt");
			// A file sent to the running copy becomes a .lnk in Root, named after the file without
			// its extension.
			Assert.True(Program.Until(() => File.Exists(Var.Path.ApplicationPath + "/Root/notes.lnk")));
			new ProcessMsgEx().SendMessage(dropped + "/Folder");
			Assert.True(Program.Until(() => File.Exists(Var.Path.ApplicationPath + "/Root/Folder.lnk")));

			string shown = null;
			// A failed import shows an error instead of the theme box.
			Program.OnDialog<Form>(box =>
			{
				// Records the theme box's selection, or else the title of whatever other form
				// opened, so a failed import makes the equality check fail.
				shown = box is ThemeBox ? ((ThemeBox)box).SelectedTheme : box.Text;
				box.DialogResult = DialogResult.OK;
			});
			new ProcessMsgEx().SendMessage(dropped + "/Green.rxt");
			// Waits until a dialog has been answered and the window's themeBox field has been
			// cleared.
			Program.Until(() => shown != null && Program.Field<ThemeBox>(window, "themeBox") == null);
			Assert.Equal("Green", shown);
			// The import unpacks into the themes folder under the archive's name and applies the
			// theme.
			Assert.True(File.Exists(Var.Path.ThemesPath + "/Green/window_top.png"));
			Assert.Equal("Green", Registry.CurrentUser.OpenSubKey(Var.Path.ProgramKey).GetValue("Theme Name"));
			window.Dispose();
			Directory.Delete(dropped, true);
		}

		/// <summary>
		/// A theme of plain images: borders a third as tall (top, bottom) or as wide (sides) as
		/// drawn, buttons of three 24-pixel states, and a preview.
		/// </summary>
		private static void MakeTheme(string folder)
		{
			Directory.CreateDirectory(folder);
			// theme.ini supplies the author shown in the theme box and the window colour as R;G;B.
			File.WriteAllText(folder + "/theme.ini", "[theme]\nauthor = Tester\n[window]\nbackgroundcolor = 200;240;200\n");
			string[] names = { "window_top", "window_bottom", "window_left", "window_right", "button_hide", "button_up", "button_previous", "button_next", "screenshot" };
			// Names and sizes pair by index: the 8×90 top gives 30 pixels, the 8×24 bottom 8, the
			// 6-wide sides 2, and each 72-wide button holds three 24-pixel states.
			Size[] sizes = { new Size(8, 90), new Size(8, 24), new Size(6, 30), new Size(6, 30), new Size(72, 20), new Size(72, 20), new Size(72, 20), new Size(72, 20), new Size(20, 10) };
			// Blank bitmaps are enough here, since the tests check sizes and not pixels.
			for (int i = 0; i < names.Length; i++)
				using (Bitmap image = new Bitmap(sizes[i].Width, sizes[i].Height))
					image.Save(Path.GetFullPath(folder + "/" + names[i] + ".png"), ImageFormat.Png);
		}

		/// <summary>
		/// In the shortcut key box, clicks a row and picks its keys in the hot key box it opens.
		/// </summary>
		private static void Choose(ShortcutKeyBox box, string row, bool ctrl, bool alt, bool win, string key)
		{
			// The hot key box is armed before the row click that opens it, inside the shortcut key
			// box's own modal loop.
			Program.OnDialog<HotKeyBox>(keys =>
			{
				Program.Field<CheckBox>(keys, "ctrlBox").Checked = ctrl;
				Program.Field<CheckBox>(keys, "altBox").Checked = alt;
				Program.Field<CheckBox>(keys, "winBox").Checked = win;
				// Shift is always cleared, so the stored modifiers come only from ctrl, alt and
				// win.
				Program.Field<CheckBox>(keys, "shiftBox").Checked = false;
				// The items are key names with a leading space, as the callers pass them, for
				// example " H".
				Program.Field<ComboBox>(keys, "keyBox").SelectedItem = key;
				Program.Field<Button>(keys, "okButton").PerformClick();
			});
			Program.Click(box, row);
		}
	}
}
