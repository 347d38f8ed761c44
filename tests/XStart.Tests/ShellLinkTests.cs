using System;
using System.IO;
using System.Text;
using Lordero.Components.ShortcutEx;
using Xunit;

namespace XStart.Tests
{
	public class ShellLinkTests
	{
		[Fact]
		public void SavedLinkOpensWithItsTargetWorkingFolderAndIcon()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".lnk");
			ShellLink link = new ShellLink();
			link.ShortCutFile = file;
			link.Target = @"C:\Program Files\Édition\app.exe";
			link.WorkingDirectory = @"C:\Program Files\Édition";
			link.IconPath = @"C:\Windows\system32\shell32.dll";
			link.IconIndex = 12;
			link.Save();
			link.Dispose();

			ShellLink opened = new ShellLink();
			opened.Open(file);
			Assert.Equal(@"C:\Program Files\Édition\app.exe", opened.Target);
			Assert.Equal(@"C:\Windows\system32\shell32.dll", opened.IconPath);
			Assert.Equal(12, opened.IconIndex);
			opened.Dispose();
			// WorkingDirectory has no getter: the folder must be in the file's Unicode StringData.
			string bytes = BitConverter.ToString(File.ReadAllBytes(file));
			Assert.Contains(BitConverter.ToString(Encoding.Unicode.GetBytes(@"C:\Program Files\Édition")), bytes);
			File.Delete(file);
		}

		// Data/windows.lnk is a link to C:\Windows\notepad.exe laid out byte by byte per [MS-SHLLINK] as
		// Windows writes it, by a one-off Python script: ShellLinkHeader (flags HasLinkTargetIDList,
		// HasLinkInfo, HasRelativePath, HasWorkingDir, IsUnicode), an IDList of My Computer, C:\, Windows and
		// notepad.exe items, a LinkInfo with VolumeID and LocalBasePath, Unicode StringData, and a
		// SpecialFolderDataBlock before the TerminalBlock.
		[Fact]
		public void LinkWrittenByWindowsGivesItsTarget()
		{
			ShellLink link = new ShellLink();
			link.Open(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "windows.lnk"));
			Assert.Equal(@"C:\Windows\notepad.exe", link.Target);
			Assert.Equal("", link.IconPath);
			link.Dispose();
		}
	}
}
