/*
 * Drives the program's window through its private menu, mouse, key and hotkey handlers, called by
 * reflection through Program, and checks both what each setting does on screen and what it writes
 * under the program's registry key. Several tests dispose the window and start it again with
 * -show, so the second start reads back values written in the first half from the same fresh
 * profile. A handler that opens a modal dialog does not return until that dialog closes, so each
 * dialog is answered by an OnDialog timer armed before the click.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using Lordero.Components.IconListEx;
using Lordero.Components.PanelEx;
using Lordero.Dialogs.MsgBoxEx;
using XStart.Libraries.Languages;

namespace XStart.Tests
{
	public class SettingsTests : FreshProfile
	{
		/// <summary>
		/// Opens the key anew on each call, so each assertion reads what the handler has just
		/// written.
		/// </summary>
		RegistryKey Settings()
		{
			return Registry.CurrentUser.OpenSubKey(Var.Path.ProgramKey);
		}

		/// <summary>
		/// A single left click at (x, y), relative to the control the event is passed with, with no
		/// wheel movement.
		/// </summary>
		static MouseEventArgs Left(int x, int y)
		{
			return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
		}

		/// <summary>
		/// Replays a tray click in the order a real click raises the events: MouseDown with the
		/// left button first, then Click.
		/// </summary>
		static void TrayClick(WindowBox window)
		{
			Program.Call(window, "tray_MouseDown", window, Left(0, 0));
			Program.Click(window, "tray_Click");
		}

		static void Hotkey(WindowBox window, int id)
		{
			// Builds a WM_HOTKEY message (0x312) whose wParam carries the hotkey id and hands it
			// to WndProc, as Windows does when a registered hotkey is pressed.
			Program.Call(window, "WndProc", Message.Create(window.Handle, 0x312, (IntPtr)id, IntPtr.Zero));
		}

		/// <summary>
		/// Answers the colour dialog that opens next with the colour and OK.
		/// </summary>
		static void OnColorDialog(WindowBox window, Color color)
		{
			// The action sets the colour on the window's colorDialog field, where the handler
			// reads it, and setting DialogResult on the modal form closes it with OK.
			Program.OnDialog<Form>(form =>
			{
				Program.Field<ColorDialog>(window, "colorDialog").Color = color;
				form.DialogResult = DialogResult.OK;
			});
		}

		[Fact]
		public void TrayClickHideMenuHideButtonAndEscapeShowAndHideTheWindow()
		{
			WindowBox window = Program.StartInTrial(null);

			// Fading is on: the tray click starts the fade, and the window hides when it ends.
			TrayClick(window);
			Assert.True(Program.Field<System.Windows.Forms.Timer>(window, "windowFadeTimer").Enabled);
			// Up to 300 passes of 10 ms, three seconds in all, pumping messages so the fade
			// timer's ticks run; the loop stops as soon as the window is hidden.
			for (int i = 0; i < 300 && window.Visible; i++) { Application.DoEvents(); Thread.Sleep(10); }
			Assert.False(window.Visible);
			// With the window hidden, the same tray click brings it back, and the next assertion
			// shows it is visible without waiting.
			TrayClick(window);
			Assert.True(window.Visible);

			// Fading off: the Hide menu and the hide button hide at once.
			Program.Click(window, "setFading_Click");
			// setHide_Click toggles: the first call hides the window and the second shows it.
			Program.Click(window, "setHide_Click");
			Assert.False(window.Visible);
			Program.Click(window, "setHide_Click");
			Assert.True(window.Visible);
			// The hide button is a panel that acts through the window's shared mouse handlers, so
			// a press and a release inside it make the click.
			PanelEx hide = Program.Field<PanelEx>(window, "hidePl");
			Program.Call(window, "window_MouseDown", hide, Left(2, 2));
			Program.Call(window, "window_MouseUp", hide, Left(2, 2));
			Assert.False(window.Visible);
			TrayClick(window);
			// Escape reaches the window through its KeyUp handler; the tray click just before it
			// shows the window again so there is something to hide.
			Program.Call(window, "WindowBox_KeyUp", window, new KeyEventArgs(Keys.Escape));
			Assert.False(window.Visible);
			window.Dispose();
		}

		[Fact]
		public void HotkeyHideTogglesOthersOnlyShowAndNoneActsWhileADialogIsOpen()
		{
			WindowBox window = Program.StartInTrial(null);
			// Fading is turned off so that each hotkey's effect is in place before the next
			// assertion.
			Program.Click(window, "setFading_Click");

			// Id 100 hides the shown window.
			Hotkey(window, 100);
			Assert.False(window.Visible);
			// Id 102 shows the hidden window.
			Hotkey(window, 102);
			Assert.True(window.Visible);
			Hotkey(window, 100);
			// With DialogPrep(true) a dialog counts as open, and from here on no hotkey acts.
			Program.Call(window, "DialogPrep", true);
			// Id 101 would show the hidden window, yet it stays hidden while the dialog counts as
			// open.
			Hotkey(window, 101);
			Assert.False(window.Visible);
			window.Dispose();
		}

		[Fact]
		public void AppearanceIsWrittenShownAndReadBackAtTheNextStart()
		{
			WindowBox window = Program.StartInTrial(null);
			IconListEx list = Program.Field<IconListEx>(window, "iconList");
			// The theme's colours and the width are taken before any change, so the default-colour
			// clicks at the end can be checked against them.
			Color back = list.BackColor, text = list.ForeColor;
			int width = window.Width;

			// Each colour dialog is armed just before its own click, because an OnDialog answers
			// only the next matching form.
			OnColorDialog(window, Color.FromArgb(255, 255, 128));
			Program.Click(window, "setBackCustom_Click");
			OnColorDialog(window, Color.FromArgb(255, 0, 0));
			Program.Click(window, "setTextCustom_Click");
			// Large icons, hidden icon text and manual window size, each written at once.
			Program.Click(window, "setSizeLarge_Click");
			Program.Click(window, "setIconTextHide_Click");
			Program.Click(window, "setWindowManual_Click");
			Assert.Equal(Color.FromArgb(255, 255, 128), list.BackColor);
			Assert.Equal(Color.FromArgb(255, 0, 0), list.ForeColor);
			Assert.True(window.Width > width);
			// Colours are stored as R,G,B text, while icon size and icon text are stored as
			// integers.
			Assert.Equal("255,255,128", Settings().GetValue("Back Color"));
			Assert.Equal("255,0,0", Settings().GetValue("Text Color"));
			Assert.Equal(1, Settings().GetValue("Icon Size"));
			Assert.Equal(0, Settings().GetValue("Icon Text"));
			// Manual size is written as NowCel's X and Y and then False; a 4 by 3 grid, for
			// instance, gives "4,3,False".
			Assert.Equal(list.NowCel.X + "," + list.NowCel.Y + ",False", Settings().GetValue("Window Size"));

			// Each language item sets its own language, written and shown in the menus at once.
			string[] items = { "setLgEnglish", "setLgGerman", "setLgFrench", "setLgSpanish", "setLgItalian", "setLgHungarian" };
			// The items are listed in Language Id order, so item i must write i: English writes 0
			// and so on through Hungarian, which writes 5.
			for (int id = 0; id < items.Length; id++)
			{
				Program.Click(window, items[id] + "_Click");
				Assert.Equal(id, Settings().GetValue("Language Id"));
				Assert.True(Program.Field<ToolStripMenuItem>(window, items[id]).Checked);
				// The Exit item's text must equal what a new LanguagesLib gives now, so the menus
				// must be relabelled in the language just chosen.
				Assert.Equal(new LanguagesLib().Text("Exit"), Program.Field<ToolStripMenuItem>(window, "setExit").Text);
			}
			// German is chosen last so the next start can be checked for a non-default language by
			// its Exit label.
			Program.Click(window, "setLgGerman_Click");
			window.Dispose();

			// -show starts with the window shown, and the trial dialog still opens by itself, as
			// StartInTrial expects.
			window = Program.StartInTrial("-show");
			list = Program.Field<IconListEx>(window, "iconList");
			Assert.Equal(Color.FromArgb(255, 255, 128), list.BackColor);
			Assert.True(Program.Field<ToolStripMenuItem>(window, "setBackCustom").Checked);
			Assert.Equal(Color.FromArgb(255, 0, 0), list.ForeColor);
			Assert.Equal(1, list.IconsSize);
			Assert.False(list.IconText);
			Assert.True(Program.Field<ToolStripMenuItem>(window, "setWindowManual").Checked);
			Assert.True(Program.Field<ToolStripMenuItem>(window, "setLgGerman").Checked);
			Assert.Equal("Beenden", Program.Field<ToolStripMenuItem>(window, "setExit").Text);

			// The default colours come back from the theme, and automatic size is written too.
			Program.Click(window, "setBackDefault_Click");
			Program.Click(window, "setTextDefault_Click");
			Program.Click(window, "setWindowAuto_Click");
			Assert.Equal(back, list.BackColor);
			Assert.Equal(text, list.ForeColor);
			// Only the trailing flag is checked: automatic size writes True where manual size
			// writes False.
			Assert.EndsWith(",True", (string)Settings().GetValue("Window Size"));
			window.Dispose();
		}

		[Fact]
		public void AdvancedSettingsAndTheAutorunValueAreWrittenAndReadBack()
		{
			WindowBox window = Program.StartInTrial(null);
			RegistryKey run = Registry.CurrentUser.OpenSubKey("software\\microsoft\\windows\\currentversion\\run");
			// The first start of a fresh profile registers the program's own path under the Run
			// key.
			Assert.Equal(Var.Path.ProgramFilePath, run.GetValue("xstart"));

			// The item toggles autorun: the first click removes the Run value and unchecks the
			// item, and the second click restores both.
			Program.Click(window, "setAutoRun_Click");
			Assert.Null(run.GetValue("xstart"));
			Assert.False(Program.Field<ToolStripMenuItem>(window, "setAutoRun").Checked);
			Program.Click(window, "setAutoRun_Click");
			Assert.Equal(Var.Path.ProgramFilePath, run.GetValue("xstart"));
			// A third click leaves autorun off for the restart below.
			Program.Click(window, "setAutoRun_Click");

			// items and names pair by index: each menu item with the registry value it writes.
			string[] items = { "setFading", "setOpenMenu", "setExitWindow", "setAutoUpdate" };
			string[] names = { "Fading Effect", "Open Menu", "Exit Window", "Auto Check Updates" };
			for (int i = 0; i < items.Length; i++)
			{
				Program.Click(window, items[i] + "_Click");
				// One click turns each item off, yet the value written is 1 for all four, as the
				// unchecked items after the restart bear out.
				Assert.Equal(1, Settings().GetValue(names[i]));
			}
			window.Dispose();

			window = Program.StartInTrial("-show");
			// After the restart no item is checked, so each stored 1 is read back as off.
			Assert.False(Program.Field<ToolStripMenuItem>(window, "setAutoRun").Checked);
			foreach (string item in items)
				Assert.False(Program.Field<ToolStripMenuItem>(window, item).Checked);
			window.Dispose();
		}

		[Fact]
		public void EdgeDragResizesAndTheCentreAndDockingAreReadBackAtTheNextStart()
		{
			WindowBox window = Program.StartInTrial(null);
			IconListEx list = Program.Field<IconListEx>(window, "iconList");
			PanelEx right = Program.Field<PanelEx>(window, "rightExtPl");
			// The grid before the drag, against which the growth of one column is checked.
			Point cells = list.NowCel;

			// A press on the right edge and a drag of one cell to the right.
			Point edge = right.PointToScreen(new Point(right.Width - 1, right.Height / 2));
			// The cursor is moved for real, because the resize follows Cursor.Position while the
			// event coordinates stay at the press point.
			Cursor.Position = edge;
			// A move with no button over the edge comes before the press, as a real pointer
			// reaches the edge before pressing on it.
			Program.Call(window, "window_MouseMove", right, new MouseEventArgs(MouseButtons.None, 0, right.Width - 1, right.Height / 2, 0));
			Program.Call(window, "window_MouseDown", right, Left(right.Width - 1, right.Height / 2));
			// The cursor moves one cell width to the right while the event coordinates do not
			// change, so the growth can come only from the cursor's position.
			Cursor.Position = new Point(edge.X + list.CelSize.Width, edge.Y);
			Program.Call(window, "window_MouseMove", right, Left(right.Width - 1, right.Height / 2));
			Program.Call(window, "window_MouseUp", right, Left(right.Width - 1, right.Height / 2));
			// The grid gains one column and keeps its rows, and the size is written with False for
			// manual.
			Assert.Equal(new Point(cells.X + 1, cells.Y), list.NowCel);
			Assert.Equal((cells.X + 1) + "," + cells.Y + ",False", Settings().GetValue("Window Size"));

			// Centring puts the window's centre on the working area's centre; the location is
			// stored as that centre point followed by 0,0 and False.
			Program.Click(window, "setCenterForm_Click");
			Rectangle area = Screen.GetWorkingArea(window);
			Point centre = new Point(window.Left + window.Width / 2, window.Top + window.Height / 2);
			Assert.Equal(new Point(area.Left + area.Width / 2, area.Top + area.Height / 2), centre);
			Assert.Equal(centre.X + "," + centre.Y + ",0,0,False", Settings().GetValue("Window Location"));

			// Left near the screen's left edge, as Windows' own drag would leave it, a press on the
			// title docks it there.
			window.Location = new Point(area.Left + 8, 100);
			// The press on the title panel runs the docking check.
			Program.Call(window, "window_MouseDown", Program.Field<SepPanelEx>(window, "titlePl"), Left(20, 5));
			Assert.Equal(area.Left, window.Left);
			// Docked left, the stored centre keeps y at 100 plus half the height and the third
			// field becomes 1; with area.Left 0 and width 200, x is 100.
			Assert.Equal((area.Left + window.Width / 2) + "," + (100 + window.Height / 2) + ",1,0,False", Settings().GetValue("Window Location"));
			window.Dispose();

			window = Program.StartInTrial("-show");
			// The restart keeps the widened grid and places the window at the docked left edge, at
			// y 100.
			Assert.Equal(new Point(cells.X + 1, cells.Y), Program.Field<IconListEx>(window, "iconList").NowCel);
			Assert.Equal(new Point(area.Left, 100), window.Location);
			window.Dispose();
		}

		[Fact]
		public void ShellCommandsHandTheirFolderOrDialogToTheHostPrograms()
		{
			WindowBox window = Program.StartInTrial(null);
			string log = Path.GetTempFileName();
			// XSTART_STUB_LOG names the temp file that the started programs' command lines are
			// read back from below.
			Environment.SetEnvironmentVariable("XSTART_STUB_LOG", log);
			StringWriter shell = new StringWriter();
			TextWriter error = Console.Error;
			// The commands that go through Shell32 report on standard error, which is captured for
			// the final check and restored before the window is disposed.
			Console.SetError(shell);
			foreach (string item in new[] { "setControlPanel", "setMyDocuments", "setMyComputer", "setSearch", "setRun", "setShutDown" })
				Program.Click(window, item + "_Click");
			Console.SetError(error);
			window.Dispose();

			// The started programs run apart from the test, so the log is polled for up to 500 ×
			// 10 ms, five seconds, until it holds three lines.
			for (int i = 0; i < 500 && File.ReadAllLines(log).Length < 3; i++)
				Thread.Sleep(10);
			// Lines are trimmed and sorted because the three programs may write in any order.
			string[] folders = Array.ConvertAll(File.ReadAllLines(log), line => line.Trim());
			Array.Sort(folders);
			Assert.Equal(new[] { "control.exe", "explorer.exe ::{20D04FE0-3AEA-1069-A2D8-08002B30309D}", "explorer.exe ::{450D8FBA-AD25-11D0-98A8-0800361B1103}" }, folders);
			// The three Shell32 calls appear in click order; carriage returns are dropped so the
			// comparison holds for either line ending.
			Assert.Equal("[Shell32] FindFiles()\n[Shell32] FileRun()\n[Shell32] ShutdownWindows()\n", shell.ToString().Replace("\r", ""));
		}

		[Fact]
		public void ExitAsksUntilDontShowAgainThenExitsAndRemovesTheTrayIcon()
		{
			WindowBox window = Program.StartInTrial(null);
			// Kept so its Icon can be checked after the window is disposed.
			NotifyIcon tray = Program.Field<NotifyIcon>(window, "notifyIcon");

			// "No" with "Don't show again" keeps the program and turns the question off.
			Program.OnDialog<MsgBox>(box =>
			{
				((CheckBox)box.Controls["disableBox"]).Checked = true;
				((Button)box.Controls["noButton"]).PerformClick();
			});
			// The click returns once the MsgBox is answered No: the window stays, and Exit Window
			// is written as 1, which turns the question off.
			Program.Click(window, "setExit_Click");
			Assert.False(window.IsDisposed);
			Assert.Equal(1, Settings().GetValue("Exit Window"));

			// Taken now so it can be checked to be disposed along with the window.
			MsgBox asked = Program.Field<MsgBox>(window, "msgBox");
			// With the question off, this click exits with no dialog, so no OnDialog is armed.
			Program.Click(window, "setExit_Click");
			// The exit posts quit messages that would end later modal loops, and they are taken
			// here.
			Program.TakeQuitMessages();
			Assert.True(window.IsDisposed);
			Assert.True(asked.IsDisposed);
			// The exit clears the tray icon's Icon.
			Assert.Null(tray.Icon);
		}
	}
}
