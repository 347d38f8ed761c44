using System;
using System.IO;
using Lordero.Components.ShortcutEx;
using Xunit;

namespace XStart.Tests
{
	public class ShellLinkTests
	{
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
