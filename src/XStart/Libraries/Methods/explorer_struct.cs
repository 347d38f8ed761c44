/*
 * Wraps user32 and shell32 calls behind plain methods: dragging a borderless form, sending a file
 * to the Recycle Bin, opening a Properties sheet, adding to recent documents, reading the
 * foreground window title, moving the cursor and registering global hotkeys. Each public method
 * either fills a native struct or passes its arguments straight through. The struct holds no
 * instance state, so a default value works for every call. CheckArrowShortcutSymbol is the
 * exception to the wrapper pattern: it repairs registry values under HKLM.
 */
using System;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace XStart.Libraries.Methods
{

	public struct explorer_struct
	{

		/// <summary>
		/// Used with SendMessage in MoveForm: releasing the mouse capture first lets the window
		/// manager take over the drag.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool ReleaseCapture();

		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		public static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);

		[DllImport("Shell32.dll", CharSet = CharSet.Auto)]
		public static extern int ShellExecuteEx(SHELLEXECUTEINFO shinfo);

		[DllImport("user32.dll")]
		private static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int count);

		[DllImport("user32.dll")]
		private static extern uint SetCursorPos(uint X, uint Y);

		[DllImport("user32.dll")]
		public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vlc);

		[DllImport("user32.dll")]
		public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

		[DllImport("Shell32.dll")]
		private static extern void SHAddToRecentDocs(int flags, string file);

		/// <summary>
		/// With HTCAPTION as wParam, this message makes Windows treat a click as one on the title
		/// bar, so a window move begins.
		/// </summary>
		public const int WM_NCLBUTTONDOWN = 161;

		public const int HTCAPTION = 2;

		public const int FO_DELETE = 3;

		public const int FOF_ALLOWUNDO = 64;

		public const int FOF_NOCONFIRMATION = 16;

		private const int SEE_MASK_INVOKEIDLIST = 12;

		/// <summary>
		/// Once this is called during a mouse press, the form follows the mouse until the button is
		/// released, as if its title bar were being dragged.
		/// </summary>
		public void MoveForm(IntPtr Handle)
		{
			explorer_struct.ReleaseCapture();
			explorer_struct.SendMessage(Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
		}

		public void AddToMyRecentDocuments(string filePath)
		{
			explorer_struct.SHAddToRecentDocs(2, filePath);
		}

		/// <summary>
		/// Goes through the shell instead of File.Delete, so the user can restore the file from the
		/// Recycle Bin.
		/// </summary>
		public void DeleteFile(string filePath)
		{
			// pFrom needs a double null terminator; the unmanaged block is freed after the call.
			IntPtr pathBuffer = Marshal.StringToHGlobalUni(filePath + "\0\0");
			SHFILEOPSTRUCT shfileopstruct = default(SHFILEOPSTRUCT);
			shfileopstruct.wFunc = FO_DELETE;
			shfileopstruct.pFrom = pathBuffer;
			// The file goes to the Recycle Bin without a prompt.
			shfileopstruct.fFlags = FOF_ALLOWUNDO | FOF_NOCONFIRMATION;
			explorer_struct.SHFileOperation(ref shfileopstruct);
			Marshal.FreeHGlobal(pathBuffer);
		}

		/// <summary>
		/// hwnd is left at zero, so the Properties sheet opens without an owner window.
		/// </summary>
		public void FilePropertiesDialog(string path)
		{
			SHELLEXECUTEINFO shellexecuteinfo = new SHELLEXECUTEINFO();
			shellexecuteinfo.cbSize = Marshal.SizeOf(typeof(SHELLEXECUTEINFO));
			// SEE_MASK_INVOKEIDLIST is required for the Properties verb.
			shellexecuteinfo.fMask = SEE_MASK_INVOKEIDLIST;
			shellexecuteinfo.lpVerb = "Properties";
			shellexecuteinfo.lpParameters = null;
			shellexecuteinfo.lpDirectory = null;
			shellexecuteinfo.lpFile = path;
			explorer_struct.ShellExecuteEx(shellexecuteinfo);
		}

		/// <summary>
		/// Reads the title of whichever window has focus anywhere on the system, not only in this
		/// process. At most 255 characters fit, and an untitled window or a failed call gives null.
		/// </summary>
		public string GetWindowText()
		{
			StringBuilder stringBuilder = new StringBuilder(256);
			IntPtr foregroundWindow = explorer_struct.GetForegroundWindow();
			if (explorer_struct.GetWindowText(foregroundWindow, stringBuilder, 256) > 0)
			{
				return stringBuilder.ToString();
			}
			return null;
		}

		public void SetCursorPos(Point pos)
		{
			explorer_struct.SetCursorPos((uint)pos.X, (uint)pos.Y);
		}

		public void SetCursorPos(int x, int y)
		{
			explorer_struct.SetCursorPos((uint)x, (uint)y);
		}

		/// <summary>
		/// The id must be unique for the window. The window then receives WM_HOTKEY messages until
		/// UnregisterShortcutKey is called with the same handle and id. False means the key
		/// combination could not be registered, for example because another program already holds
		/// it.
		/// </summary>
		public bool RegisterShortcutKey(IntPtr handle, int id, int modifiers, int key)
		{
			return explorer_struct.RegisterHotKey(handle, id, modifiers, key);
		}

		public bool UnregisterShortcutKey(IntPtr handle, int id)
		{
			return explorer_struct.UnregisterHotKey(handle, id);
		}

		/// <summary>
		/// Makes sure the lnkfile and piffile classes under HKLM carry IsShortcut as the string
		/// "1". Explorer uses this value to draw the shortcut arrow overlay. Three cases are
		/// handled: a missing value is added, a value of another registry type is deleted and
		/// rewritten as a string, and a string other than "1" is overwritten. Writing to HKLM needs
		/// administrator rights. Any failure, access denied included, is swallowed.
		/// </summary>
		public void CheckArrowShortcutSymbol()
		{
			RegistryKey registryKey = Registry.LocalMachine;
			try
			{
				if (registryKey.OpenSubKey("Software\\Classes\\lnkfile") != null)
				{
					if (registryKey.OpenSubKey("Software\\Classes\\lnkfile").GetValue("IsShortcut") == null)
					{
						registryKey = registryKey.OpenSubKey("Software\\Classes\\lnkfile", true);
						registryKey.SetValue("IsShortcut", "1");
					}
					else if (registryKey.OpenSubKey("Software\\Classes\\lnkfile").GetValue("IsShortcut").GetType().ToString() != "System.String")
					{
						registryKey = registryKey.OpenSubKey("Software\\Classes\\lnkfile", true);
						registryKey.DeleteValue("IsShortcut");
						registryKey.SetValue("IsShortcut", "1");
					}
					else if (((string)registryKey.OpenSubKey("Software\\Classes\\lnkfile").GetValue("IsShortcut")) != "1")
					{
						registryKey = registryKey.OpenSubKey("Software\\Classes\\lnkfile", true);
						registryKey.SetValue("IsShortcut", "1");
					}
				}
				// Reset to the hive root, because the lnkfile branch may have left registryKey
				// pointing at the writable subkey.
				registryKey = Registry.LocalMachine;
				if (registryKey.OpenSubKey("Software\\Classes\\piffile") != null)
				{
					if (registryKey.OpenSubKey("Software\\Classes\\piffile").GetValue("IsShortcut") == null)
					{
						registryKey = registryKey.OpenSubKey("Software\\Classes\\piffile", true);
						registryKey.SetValue("IsShortcut", "1");
					}
					else if (registryKey.OpenSubKey("Software\\Classes\\piffile").GetValue("IsShortcut").GetType().ToString() != "System.String")
					{
						registryKey = registryKey.OpenSubKey("Software\\Classes\\piffile", true);
						registryKey.DeleteValue("IsShortcut");
						registryKey.SetValue("IsShortcut", "1");
					}
					else if (((string)registryKey.OpenSubKey("Software\\Classes\\piffile").GetValue("IsShortcut")) != "1")
					{
						registryKey = registryKey.OpenSubKey("Software\\Classes\\piffile", true);
						registryKey.SetValue("IsShortcut", "1");
					}
				}
			}
			catch (Exception)
			{
			}
			registryKey = null;
		}

		/// <summary>
		/// Declared as a class, so ShellExecuteEx receives a pointer to the marshalled block.
		/// cbSize must equal that marshalled size.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class SHELLEXECUTEINFO
		{
			public int cbSize;

			public int fMask;

			public int hwnd;

			[MarshalAs(UnmanagedType.LPWStr)]
			public string lpVerb;

			[MarshalAs(UnmanagedType.LPWStr)]
			public string lpFile;

			[MarshalAs(UnmanagedType.LPWStr)]
			public string lpParameters;

			[MarshalAs(UnmanagedType.LPWStr)]
			public string lpDirectory;

			public int nShow;

			public int hInstApp;

			public int lpIDList;

			public string lpClass;

			public int hkeyClass;

			public int dwHotKey;

			public int hIcon;

			public int hProcess;
		}

		/// <summary>
		/// Field order mirrors the native structure. pFrom is a raw pointer, so the caller controls
		/// the exact null-terminated list of paths.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		public struct SHFILEOPSTRUCT
		{
			public IntPtr hwnd;

			public uint wFunc;

			public IntPtr pFrom;

			public IntPtr pTo;

			public ushort fFlags;

			public int fAnyOperationsAborted;

			public IntPtr hNameMappings;

			[MarshalAs(UnmanagedType.LPWStr)]
			public string lpszProgressTitle;
		}
	}
}
