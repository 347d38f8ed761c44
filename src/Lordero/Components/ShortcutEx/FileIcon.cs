using System;
using System.Runtime.InteropServices;

namespace Lordero.Components.ShortcutEx
{
	/// <summary>
	/// Small (menu size) icon handle given by the shell, either for a file or folder or for an
	/// icon of the system's shell32.dll or url.dll. Dispose destroys the handle. Its shell calls
	/// serve the library's other icon classes too.
	/// </summary>
	public class FileIcon : IDisposable
	{
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		internal struct SHFILEINFO
		{
			public IntPtr hIcon;
			public int iIcon;
			public uint dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string szTypeName;
		}

		private const uint SHGFI_SMALLICON = 0x1;
		private const uint SHGFI_ICON = 0x100;

		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		internal static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		internal static extern uint ExtractIconEx(string lpszFile, int nIconIndex, IntPtr[] phiconLarge, IntPtr[] phiconSmall, uint nIcons);

		[DllImport("user32.dll")]
		internal static extern bool DestroyIcon(IntPtr hIcon);

		private IntPtr iconHandle = IntPtr.Zero;

		/// <summary>
		/// IntPtr.Zero when the shell gave no icon.
		/// </summary>
		public IntPtr GetIconHandle
		{
			get { return iconHandle; }
		}

		/// <summary>
		/// The icon the shell shows for the file or folder at path.
		/// </summary>
		public FileIcon(string path)
		{
			SHFILEINFO shfi = new SHFILEINFO();
			if (SHGetFileInfo(path, 0, ref shfi, (uint)Marshal.SizeOf(shfi), SHGFI_ICON | SHGFI_SMALLICON) != IntPtr.Zero)
				iconHandle = shfi.hIcon;
		}

		/// <summary>
		/// Icon number iconIndex of the system's url.dll (the Internet shortcut icons) when urlIcon
		/// is true, else of shell32.dll, where icon 0 is the generic document.
		/// </summary>
		public FileIcon(int iconIndex, bool urlIcon)
		{
			string file = Environment.GetFolderPath(Environment.SpecialFolder.System) + (urlIcon ? "\\url.dll" : "\\shell32.dll");
			IntPtr[] small = new IntPtr[1];
			ExtractIconEx(file, iconIndex, null, small, 1);
			iconHandle = small[0];
		}

		public void Dispose()
		{
			if (iconHandle != IntPtr.Zero)
			{
				DestroyIcon(iconHandle);
				iconHandle = IntPtr.Zero;
			}
		}
	}
}
