using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Lordero.Components.ShortcutEx;

namespace Lordero.Components.ImageListEx
{
	/// <summary>
	/// The shell's system image list of one icon size. The list is shared by the whole system, so
	/// Dispose only releases this reference to it; a list view that was given the list keeps it.
	/// </summary>
	public class SysImageList : IDisposable
	{
		private const uint SHGFI_SYSICONINDEX = 0x4000;
		private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

		[DllImport("shell32.dll")]
		private static extern int SHGetImageList(int iImageList, ref Guid riid, out IntPtr ppv);

		private IntPtr handle;

		/// <summary>
		/// The list handle (an HIMAGELIST), IntPtr.Zero when the shell gave none.
		/// </summary>
		internal IntPtr Handle
		{
			get { return handle; }
		}

		public SysImageList(SysImageListSize size)
		{
			// IID_IImageList; the interface pointer the shell returns is also the HIMAGELIST.
			Guid iid = new Guid("46EB5926-582E-4017-9FDF-E8998DAA0950");
			if (SHGetImageList((int)size, ref iid, out handle) != 0) handle = IntPtr.Zero;
		}

		/// <summary>
		/// Index of the path's icon in the system image list, read from the file.
		/// </summary>
		public int IconIndex(string path, bool forceLoadFromDisk)
		{
			FileIcon.SHFILEINFO shfi = new FileIcon.SHFILEINFO();
			FileIcon.SHGetFileInfo(path, FILE_ATTRIBUTE_NORMAL, ref shfi, (uint)Marshal.SizeOf(shfi), SHGFI_SYSICONINDEX);
			return shfi.iIcon;
		}

		public void Dispose()
		{
			if (handle != IntPtr.Zero)
			{
				Marshal.Release(handle);
				handle = IntPtr.Zero;
			}
		}
	}

	/// <summary>
	/// Gives a list view the system image list.
	/// </summary>
	public static class SysImageListHelper
	{
		private const int LVM_SETIMAGELIST = 0x1000 + 3;
		private const int LVSIL_NORMAL = 0;

		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Sets the list as the view's normal (large icon) list.
		/// </summary>
		public static void SetListViewImageList(ListView listView, SysImageList sysImageList, bool smallIcons)
		{
			SendMessage(listView.Handle, LVM_SETIMAGELIST, (IntPtr)LVSIL_NORMAL, sysImageList.Handle);
		}
	}
}
