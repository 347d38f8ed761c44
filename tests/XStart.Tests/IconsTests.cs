/*
 * Drives the main window through its private handlers by name and checks the results on disk, in
 * the registry and in the list. Each test starts a window, builds groups and .url files under
 * Root, then calls UpdateAll so the list picks them up. Dialogs are answered ahead of time with
 * Answer, so each Answer must come before the call that opens its dialogs. Group orders are read
 * back from the Order value of the group's key under RootKey.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Lordero.Components.IconListEx;
using Lordero.Components.ShortcutEx;
using Lordero.Dialogs.ChangeIconBoxEx;
using Lordero.Dialogs.MsgBoxEx;
using Microsoft.Win32;
using XStart.Libraries.Languages;
using Xunit;

namespace XStart.Tests
{
	/// <summary>
	/// Jobs 4 to 8: browse, open, add, edit and group the shortcuts of the window. No program here can
	/// drop onto the window, so drops go through iconList_DragEnter/iconList_DragDrop with the data a
	/// drop brings.
	/// </summary>
	public class IconsTests : FreshProfile
	{
		/// <summary>
		/// Gives the expected message texts by key, so the asserts match whatever language the
		/// library returns.
		/// </summary>
		readonly LanguagesLib lang = new LanguagesLib();
		/// <summary>
		/// Texts of the message boxes shown, in order. xUnit makes a new instance for each test, so
		/// this starts empty in every test.
		/// </summary>
		readonly List<string> said = new List<string>();

		string Root
		{
			// The folder the list shows; a GroupPath of "\\B" is the folder Root + "/B".
			get { return Var.Path.ApplicationPath + "/Root"; }
		}

		// A group as the program makes it: a folder with its desktop.ini (without one, Refresh/Repair
		// repairs it and restarts the program).
		void Group(string path)
		{
			Directory.CreateDirectory(Root + path);
			// The ini marks the folder as a group; the icon lines are only there to make the file
			// complete.
			File.WriteAllText(Root + path + "/desktop.ini", "[.ShellClassInfo]\r\nIconFile=%SystemRoot%\\system32\\SHELL32.dll\r\nIconIndex=3\r\n");
		}

		void Url(string path)
		{
			File.WriteAllText(Root + path, "[InternetShortcut]\r\nURL=http://example.com/\r\n");
		}

		string Order(string group)
		{
			// An empty group names the root key itself and "\\G" a subkey. Returns null when the
			// key is missing, as after the sort below.
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Var.Path.RootKey + group))
				return key == null ? null : (string)key.GetValue("Order");
		}

		static IconListEx List(WindowBox window)
		{
			return Program.Field<IconListEx>(window, "iconList");
		}

		static void Select(WindowBox window, string name)
		{
			// Sets every item, so exactly the named item is selected and any earlier selection is
			// cleared.
			foreach (ListViewItem item in List(window).Items)
				item.Selected = item.Name == name;
		}

		static string[] Names(WindowBox window)
		{
			// Names in the list's current display order, used to check sorting.
			return List(window).Items.Cast<ListViewItem>().Select(i => i.Name).ToArray();
		}

		// A drop at a point of the list (2,10 is the gap before the first item).
		static void Drop(WindowBox window, string format, object data, int x = 2, int y = 10)
		{
			IconListEx list = List(window);
			// DragEventArgs carries screen coordinates, so the point in the list is converted
			// first.
			System.Drawing.Point at = list.PointToScreen(new System.Drawing.Point(x, y));
			// No keys are held, every effect is allowed and none is chosen yet.
			DragEventArgs e = new DragEventArgs(new DataObject(format, data), 0, at.X, at.Y, DragDropEffects.All, DragDropEffects.None);
			// Enter runs before Drop, the same order a real drop goes through.
			Program.Call(window, "iconList_DragEnter", list, e);
			Program.Call(window, "iconList_DragDrop", list, e);
		}

		static Action<Form> Type(string text)
		{
			// Fills the dialog's text box and clicks OK, as a user typing a name would.
			return f => { f.Controls["textBox"].Text = text; ((Button)f.Controls["okButton"]).PerformClick(); };
		}

		/// <summary>
		/// Ok and Cancel close the dialog by setting DialogResult. Yes clicks the button, and
		/// YesToAll ticks disableBox first so the answer applies to the following questions.
		/// </summary>
		static readonly Action<Form> Ok = f => f.DialogResult = DialogResult.OK;
		static readonly Action<Form> Yes = f => ((Button)f.Controls["yesButton"]).PerformClick();
		static readonly Action<Form> YesToAll = f => { ((CheckBox)f.Controls["disableBox"]).Checked = true; Yes(f); };
		static readonly Action<Form> Cancel = f => f.DialogResult = DialogResult.Cancel;

		/// <summary>
		/// Answers the program's dialogs in turn; the text of each message goes to said.
		/// </summary>
		void Answer(params Action<Form>[] steps)
		{
			// Steps are used one per dialog. The rest are registered before steps[0] runs, because
			// that step may itself open the next dialog. Example: Answer(Type("a/b"), Ok, Cancel)
			// gives the name box "a/b", the error message Ok, and the reopened name box Cancel.
			Program.OnDialog<Form>(form =>
			{
				// Only message boxes are recorded; name and icon dialogs are not.
				if (form is MsgBox)
					said.Add(form.Controls["textLabel"].Text);
				if (steps.Length > 1)
					Answer(steps.Skip(1).ToArray());
				steps[0](form);
			});
		}

		[Fact]
		public void GroupsOpenByClickEnterAndTitleButtonsAndTheDefaultWindowShowsAtNextStart()
		{
			WindowBox window = Program.StartInTrial(null);
			Group("/A");
			Group("/B");
			Group("/B/Inner");
			Program.Call(window, "UpdateAll");
			IconListEx list = List(window);

			// A click on a group opens it, and Enter (character 13) on a selected group does the
			// same.
			Select(window, "B");
			Program.Call(window, "IconListClick");
			Assert.Equal("\\B", list.GroupPath);
			Select(window, "Inner");
			Program.Call(window, "iconList_KeyPress", list, new KeyPressEventArgs((char)13));
			Assert.Equal("\\B\\Inner", list.GroupPath);
			Program.Call(window, "DoUp");
			Assert.Equal("\\B", list.GroupPath);
			// With only A and B at the root, next from B wraps round to A, and previous returns to
			// B.
			Program.Call(window, "DoNext");
			Assert.Equal("\\A", list.GroupPath);
			Program.Call(window, "DoPrevious");
			Assert.Equal("\\B", list.GroupPath);

			// The menu must be built first so its items exist, keyed by group path.
			Program.Call(window, "CreateDefaultWindowMenu");
			ToolStripItem groupA = Program.Field<ToolStripMenuItem>(window, "setDefaultWindow").DropDownItems["\\A"];
			Program.Call(window, "defaultWindowMenu_Click", groupA, EventArgs.Empty);
			window.Dispose();

			// A fresh start with "-show" has to open on the group chosen as default.
			window = Program.StartInTrial("-show");
			Assert.Equal("\\A", List(window).GroupPath);
			window.Dispose();
		}

		// Mono hands a document to no program (Process.Start throws), so opening ends in the RunError message.
		[Fact]
		public void ShortcutsOpenByClickAndFromTheOpenSubmenu()
		{
			WindowBox window = Program.StartInTrial(null);
			Group("/G");
			Group("/G/Sub");
			Url("/G/Site.url");
			Url("/Home.url");
			Program.Call(window, "UpdateAll");

			// Two RunError messages are expected: one from the shortcut clicked at the root, one
			// from Site in the submenu.
			Answer(Ok, Ok);
			Select(window, "Home.url");
			Program.Call(window, "IconListClick");
			Select(window, "G");
			Program.Call(window, "CreateOpenMenu");
			ToolStripItemCollection open = Program.Field<ToolStripMenuItem>(window, "iconOpen").DropDownItems;
			// The submenu lists subgroups before shortcuts, and shortcuts without their extension.
			Assert.Equal(new[] { "Sub", "Site" }, open.Cast<ToolStripItem>().Select(i => i.Text));
			Program.Call(window, "openSubMenu_Click", open[1], EventArgs.Empty);
			// Opening a group from the submenu moves the list into it.
			Program.Call(window, "openSubMenu_Click", open[0], EventArgs.Empty);

			Assert.Equal(new[] { lang.Text("RunError"), lang.Text("RunError") }, said);
			Assert.Equal("\\G\\Sub", List(window).GroupPath);
			window.Dispose();
		}

		[Fact]
		public void DroppedFilesFoldersShortcutsAndAddressesPasteAndACommandLinePathAddShortcuts()
		{
			WindowBox window = Program.StartInTrial(null);
			string files = Var.Path.ApplicationPath + "/files";
			Directory.CreateDirectory(files + "/Docs");
			File.WriteAllText(files + "/notes.txt", "");
			File.WriteAllText(files + "/other.txt", "");
			File.WriteAllText(files + "/Site.url", "[InternetShortcut]\r\nURL=http://example.com/\r\n");
			Group("/G");
			Program.Call(window, "UpdateAll");

			// Files and folders become .lnk shortcuts pointing at them, while a dropped .url file
			// is copied as it is.
			Drop(window, DataFormats.FileDrop, new[] { files + "/notes.txt", files + "/Docs", files + "/Site.url" });
			// A dropped address asks for a name, and "Mono" becomes Mono.url holding the address.
			Answer(Type("Mono"));
			Drop(window, DataFormats.Text, "http://www.mono-project.com/");
			ShellLink link = new ShellLink();
			link.Open(Root + "/notes.lnk");
			Assert.Equal(files + "/notes.txt", link.Target);
			link.Open(Root + "/Docs.lnk");
			Assert.Equal(files + "/Docs", link.Target);
			link.Dispose();
			Assert.True(File.Exists(Root + "/Site.url"));
			Assert.Contains("URL=http://www.mono-project.com/", File.ReadAllText(Root + "/Mono.url"));

			// Both links exist: one question, "apply to all", both rewritten.
			File.WriteAllText(Root + "/notes.lnk", "old");
			File.WriteAllText(Root + "/Docs.lnk", "old");
			Answer(YesToAll);
			Drop(window, DataFormats.FileDrop, new[] { files + "/notes.txt", files + "/Docs" });
			// Only one question appears because the ticked box answers the second clash too.
			Assert.Single(said);
			Assert.NotEqual("old", File.ReadAllText(Root + "/notes.lnk"));
			Assert.NotEqual("old", File.ReadAllText(Root + "/Docs.lnk"));

			Select(window, "Mono.url");
			Program.Click(window, "iconCopy_Click");
			Select(window, "G");
			// With group G selected, the paste goes into G rather than into the open group.
			Program.Click(window, "iconPaste_Click");
			Assert.True(File.Exists(Root + "/G/Mono.url"));

			// The command arrives with the "xstart" prefix that ProcessMsgEx adds; the timer tick
			// then acts on it and adds the shortcut.
			Program.Call(window, "ProcessReceived", "xstart" + files + "/other.txt");
			Program.Click(window, "processMessageTimer_Tick");
			Assert.True(File.Exists(Root + "/other.lnk"));
			window.Dispose();
		}

		[Fact]
		public void ShortcutsAreReorderedRenamedSortedGivenAnIconCopiedAndDeleted()
		{
			WindowBox window = Program.StartInTrial(null);
			string ico = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "three.ico");
			Group("/G");
			Url("/G/a.url");
			Url("/G/b.url");
			Url("/G/c.url");
			ShellLink link = new ShellLink();
			link.ShortCutFile = Root + "/G/app.lnk";
			link.Target = Var.Path.ApplicationPath + "/app.exe";
			link.IconPath = ico;
			link.Save();
			Program.Call(window, "UpdateAll");
			Select(window, "G");
			Program.Call(window, "IconListClick");

			Select(window, "c.url");
			// A drop at the gap before the first item moves the selected item to the front. Before
			// it the order is a, app, b, c; after it c comes first, each name followed by '>'.
			Drop(window, DataFormats.Text, "");
			Assert.Equal("c.url>a.url>app.lnk>b.url>", Order("\\G"));
			Select(window, "c.url");
			Answer(Type("z"));
			// A rename keeps the item's place in the saved order.
			Program.Click(window, "iconRename_Click");
			Assert.True(File.Exists(Root + "/G/z.url"));
			Assert.Equal("z.url>a.url>app.lnk>b.url>", Order("\\G"));
			Program.Click(window, "iconSort_Click");
			// Sorting removes the saved order, and the list falls back to name order.
			Assert.Null(Order("\\G"));
			Assert.Equal(new[] { "a.url", "app.lnk", "b.url", "z.url" }, Names(window));

			Select(window, "app.lnk");
			// Data/three.ico holds three images: the last icon listed is number 2.
			Answer(f => { ListBox icons = (ListBox)f.Controls.Find("listBox", true)[0]; icons.SelectedIndex = icons.Items.Count - 1; ((Button)f.Controls.Find("okButton", true)[0]).PerformClick(); });
			Program.Click(window, "iconChangeIcon_Click");
			link = new ShellLink();
			link.Open(Root + "/G/app.lnk");
			Assert.Equal(ico, link.IconPath);
			Assert.Equal(2, link.IconIndex);
			link.Dispose();

			// An internet shortcut as Windows writes it, with short lines (an empty IDList, HotKey=0).
			File.WriteAllText(Root + "/G/b.url", "[InternetShortcut]\r\nIDList=\r\nURL=http://example.com/\r\nIconIndex=1\r\nHotKey=0\r\nIconFile=" + ico + "\r\n");
			Select(window, "b.url");
			Answer(Ok);
			Program.Click(window, "iconChangeIcon_Click");
			// Writing the icon drops the empty IDList and HotKey lines and keeps the other lines
			// in their order.
			Assert.Equal(new[] { "[InternetShortcut]", "URL=http://example.com/", "IconIndex=1", "IconFile=" + ico }, File.ReadAllLines(Root + "/G/b.url"));

			Select(window, "b.url");
			Program.Click(window, "iconCopy_Click");
			// Copy puts the shortcut's full path on the clipboard as a file drop.
			Assert.EndsWith("b.url", ((string[])Clipboard.GetDataObject().GetData(DataFormats.FileDrop))[0]);
			Select(window, "a.url");
			Answer(Yes);
			// Yes confirms the delete question.
			Program.Click(window, "iconDelete_Click");
			Assert.False(File.Exists(Root + "/G/a.url"));
			window.Dispose();
		}

		[Fact]
		public void GroupsAreMadeRenamedRepairedListedAndDeleted()
		{
			WindowBox window = Program.StartInTrial(null);
			Answer(Type("Net"));
			// A new group gets its desktop.ini right away.
			Program.Click(window, "groupNew_Click");
			Assert.True(File.Exists(Root + "/Net/desktop.ini"));
			Group("/Network");
			Program.Call(window, "UpdateAll");
			Select(window, "Network");
			// Dropping Network at the gap puts it before Net in the root order.
			Drop(window, DataFormats.Text, "");
			Assert.Equal("Network>Net>", Order(""));
			// A desktop.ini with a blank line: the icon after it is the one the dialog opens on.
			string ico = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "three.ico");
			File.WriteAllText(Root + "/Network/desktop.ini", "[.ShellClassInfo]\r\n\r\nIconFile=" + ico + "\r\nIconIndex=1\r\n");
			Select(window, "Network");
			ChangeIconBox box = null;
			Answer(f => { box = (ChangeIconBox)f; Cancel(f); });
			Program.Click(window, "iconChangeIcon_Click");
			// The dialog is cancelled, so the check reads the icon it was opened with.
			Assert.Equal(ico + ",1", box.IconFile + "," + box.IconIndex);

			Select(window, "Net");
			Program.Call(window, "IconListClick");
			Answer(Type("Web"));
			// The open group is renamed, and its entry in the root order is renamed in place.
			Program.Click(window, "groupRename_Click");
			Assert.True(Directory.Exists(Root + "/Web"));
			Assert.Equal("Network>Web>", Order(""));

			// Refresh/Repair keeps the key of a group that exists and drops the key of one that does not.
			Url("/Web/a.url");
			Url("/Web/b.url");
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Var.Path.RootKey + "\\Web"))
				key.SetValue("Order", "b.url>a.url>");
			Registry.CurrentUser.CreateSubKey(Var.Path.RootKey + "\\Gone").Close();
			Program.Click(window, "groupRefresh_Click");
			Assert.Equal("b.url>a.url>", Order("\\Web"));
			Assert.Null(Registry.CurrentUser.OpenSubKey(Var.Path.RootKey + "\\Gone"));

			// A rename onto the name of a key left by a group gone from disk keeps the group's own key.
			Registry.CurrentUser.CreateSubKey(Var.Path.RootKey + "\\Old").Close();
			Answer(Type("Old"));
			Program.Click(window, "groupRename_Click");
			Answer(Type("Web"));
			Program.Click(window, "groupRename_Click");
			Assert.Equal("b.url>a.url>", Order("\\Web"));

			Program.Call(window, "buttonsMenu_Opening", null, new System.ComponentModel.CancelEventArgs());
			ToolStripItemCollection buttons = Program.Field<ContextMenuStrip>(window, "buttonsMenu").Items;
			// The buttons menu lists the root name, a separator with empty text, then the root
			// groups.
			Assert.Equal(new[] { List(window).RootName, "", "Network", "Web" }, buttons.Cast<ToolStripItem>().Select(i => i.Text));

			Answer(Yes);
			Program.Click(window, "groupDelete_Click");
			Assert.False(Directory.Exists(Root + "/Web"));
			// Deleting the open group sends the list back to the root, whose GroupPath is "".
			Assert.Equal("", List(window).GroupPath);

			// A group dropped onto the first group, which holds one of its name, replaces that one.
			Group("/Web");
			Url("/Web/a.url");
			Group("/Network/Web");
			Program.Call(window, "UpdateAll");
			Select(window, "Web");
			Answer(Yes);
			// The centre of the first cell lands on Network, and Yes confirms replacing the Web
			// inside it.
			Drop(window, DataFormats.Text, "", List(window).CelSize.Width / 2, List(window).CelSize.Height / 2);
			Assert.True(File.Exists(Root + "/Network/Web/a.url"));
			Assert.False(Directory.Exists(Root + "/Web"));
			window.Dispose();
		}

		[Fact]
		public void BadNamesUsedGroupNamesAndAnEmptyGroupNameAreRefused()
		{
			WindowBox window = Program.StartInTrial(null);
			Group("/A");
			Url("/x.url");
			Program.Call(window, "UpdateAll");

			Select(window, "x.url");
			// "a/b" is refused with InvalidCharacter; Ok closes the message and Cancel closes the
			// reopened name box.
			Answer(Type("a/b"), Ok, Cancel);
			Program.Click(window, "iconRename_Click");
			Answer(Cancel);
			// Cancelling the name box adds no group and shows no message.
			Program.Click(window, "groupNew_Click");
			Answer(Type("A"), Ok, Cancel);
			Program.Click(window, "groupNew_Click");

			Assert.Equal(new[] { lang.Text("InvalidCharacter"), lang.Text("NameUsed") }, said);
			// Only the group and the shortcut remain, so no refused name reached the disk.
			Assert.Equal(new[] { "A", "x.url" }, Directory.GetFileSystemEntries(Root).Select(Path.GetFileName).Where(n => n != "desktop.ini").OrderBy(n => n));
			window.Dispose();
		}
	}
}
