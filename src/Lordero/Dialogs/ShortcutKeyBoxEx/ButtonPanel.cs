/*
 * Panel that raises MouseLeave only after the cursor exits its display rectangle, not on moving
 * over a child.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lordero.Dialogs.ShortcutKeyBoxEx
{
	public class ButtonPanel : System.Windows.Forms.Panel
	{
		protected override void OnMouseLeave(EventArgs e)
		{
			Point ptClient = PointToClient(Cursor.Position);
			// Cursor still inside, so the base handler and its MouseLeave event are skipped.
			if (this.DisplayRectangle.Contains(ptClient))
			{
				return;
			}
			base.OnMouseLeave (e);
		}
		
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ButtonPanel
			// 
			this.ResumeLayout(false);
		}
	}
}
