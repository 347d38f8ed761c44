using System.Windows.Forms;

namespace Lordero.Components.ContextMenuStripEx
{
	/// <summary>
	/// Context menu of the XStart window and tray icon.
	/// </summary>
	public class ContextMenuStripEx : ContextMenuStrip
	{
		public ContextMenuStripEx()
			: base()
		{
		}
	}

	/// <summary>
	/// Menu item of ContextMenuStripEx.
	/// </summary>
	public class ToolStripMenuItemEx : ToolStripMenuItem
	{
		public ToolStripMenuItemEx()
			: base()
		{
		}
	}
}
