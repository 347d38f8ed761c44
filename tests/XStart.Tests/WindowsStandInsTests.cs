using System;
using System.IO;
using Xunit;
using XStart.Libraries.Methods;

namespace XStart.Tests
{
	/// <summary>
	/// Calls that reach Windows; off Windows they need the stand-ins of stubs/windows/lib on LD_LIBRARY_PATH.
	/// </summary>
	public class WindowsStandInsTests
	{
		[Fact]
		public void DeleteFileRemovesFolderTree()
		{
			string root = Path.Combine(Path.GetTempPath(), "xstart-delete-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "group", "sub"));
			File.WriteAllText(Path.Combine(root, "group", "sub", "a.lnk"), "a");
			default(explorer_struct).DeleteFile(root + "\\group");
			Assert.False(Directory.Exists(Path.Combine(root, "group")));
			Directory.Delete(root);
		}

		[Fact]
		public void RegisterShortcutKeyIsAccepted()
		{
			Assert.True(default(explorer_struct).RegisterShortcutKey(IntPtr.Zero, 100, 2, 72));
		}
	}
}
