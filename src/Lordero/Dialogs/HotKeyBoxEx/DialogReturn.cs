namespace Lordero.Dialogs.HotKeyBoxEx
{
	/// <summary>
	/// Result of HotKeyBox.Show: OK, the modifier bits (1 Alt, 2 Ctrl, 4 Shift, 8 Win) and the
	/// key code.
	/// </summary>
	public class DialogReturn
	{
		public bool OK { get; set; }

		public int ModKey { get; set; }

		public int Key { get; set; }
	}
}
