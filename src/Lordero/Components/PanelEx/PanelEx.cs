/*
 * A panel whose constructor turns on double buffering, which reduces flicker when it repaints.
 */
using System.Windows.Forms;

namespace Lordero.Components.PanelEx
{
    public class PanelEx : Panel
    {
        public PanelEx()
            : base()
        {
            this.DoubleBuffered = true;
        }
    }
}
