using System;
using System.Runtime.InteropServices;

namespace XStart
{
	/// <summary>
	/// Hands a command to the running XStart: the window titled "XStart" gets a WM_COPYDATA holding
	/// "xstart" followed by the command, as a null-terminated UTF-16 string.
	/// </summary>
	public class ProcessMsgEx
	{
		private const int WM_COPYDATA = 0x4A;

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

		private struct COPYDATASTRUCT
		{
			public IntPtr dwData;
			public Int32 cbData;
			public IntPtr lpData;
		}

		public void SendMessage(string text)
		{
			IntPtr hWnd = FindWindow(null, "XStart");
			if (hWnd == IntPtr.Zero)
				return;

			string data = "xstart" + text;
			COPYDATASTRUCT cds = new COPYDATASTRUCT();
			cds.cbData = (data.Length + 1) * 2;
			cds.lpData = Marshal.StringToHGlobalUni(data);
			try
			{
				SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, ref cds);
			}
			finally
			{
				Marshal.FreeHGlobal(cds.lpData);
			}
		}
	}
}
