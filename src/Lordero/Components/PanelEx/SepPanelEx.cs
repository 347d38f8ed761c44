/*
 * A double-buffered panel that carries two public flags, IsMouseDown and IsMouseUp, both false at
 * construction; the panel itself never changes them, so other code sets and reads them around
 * mouse events.
 */
using System;
using System.Windows.Forms;

namespace Lordero.Components.PanelEx
{
    public class SepPanelEx : Panel
    {
        private Boolean isMouseDown;
        private Boolean isMouseUp;

        public Boolean IsMouseDown
        {
            get { return isMouseDown; }
            set { isMouseDown = value; }
        }

        public Boolean IsMouseUp
        {
            get { return isMouseUp; }
            set { isMouseUp = value; }
        }
	
        public SepPanelEx()
            : base()
        {
            isMouseDown = false;
            isMouseUp = false;
            this.DoubleBuffered = true;
        }
    }
}
