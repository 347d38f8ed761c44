/*
 * ListView subclass that turns on native extended list-view styles by sending messages to its
 * window handle. It also keeps shared state for a grid of icon cells: root and group names and
 * paths, mouse and drag flags, and hover and cell positions. Cell size is a base size in 96-dpi
 * pixels scaled by the control's real DPI, both in the constructor and whenever IconsSize is set.
 * CalculateNowCel divides the control's current size by that cell size to get the columns and rows
 * that fit. Nothing here reruns it after a resize or a cell size change, so callers must do so.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Lordero.Components.ImageListEx ;

namespace Lordero.Components.IconListEx
{
    /// <summary>
    /// Win32 list-view messages: 0x1000+54 = 0x1036 writes the extended style bits and 0x1000+55 =
    /// 0x1037 reads them.
    /// </summary>
    public enum LVM
    {
        LVM_FIRST   =   0x1000,
        LVM_SETEXTENDEDLISTVIEWSTYLE=(LVM_FIRST+54),
        LVM_GETEXTENDEDLISTVIEWSTYLE=(LVM_FIRST+55),

    }

    /// <summary>
    /// Extended list-view style bits, one bit per value, so they combine with OR as SetExStyles
    /// does.
    /// </summary>
    public enum LVS_EX 
    {
        LVS_EX_GRIDLINES    =     0x00000001,
        LVS_EX_SUBITEMIMAGES=0x00000002,
        LVS_EX_CHECKBOXES=0x00000004,
        LVS_EX_TRACKSELECT=0x00000008,
        LVS_EX_HEADERDRAGDROP=0x00000010,
        LVS_EX_FULLROWSELECT=0x00000020,
        LVS_EX_ONECLICKACTIVATE=0x00000040,
        LVS_EX_TWOCLICKACTIVATE=0x00000080,

        LVS_EX_FLATSB     =     0x00000100,
        LVS_EX_REGIONAL     =   0x00000200,
        LVS_EX_INFOTIP      =   0x00000400 ,  // listview does InfoTips for you
        LVS_EX_UNDERLINEHOT  =  0x00000800 ,
        LVS_EX_UNDERLINECOLD =  0x00001000 ,
        LVS_EX_MULTIWORKAREAS  =0x00002000 ,
        LVS_EX_LABELTIP      =  0x00004000 ,  // listview unfolds partly hidden labels if it does not have infotip text
        LVS_EX_BORDERSELECT  =  0x00008000 ,  // border selection style instead of highlight
        LVS_EX_DOUBLEBUFFER  =  0x00010000,
        LVS_EX_HIDELABELS    =  0x00020000,
        LVS_EX_SINGLEROW     =  0x00040000,
        LVS_EX_SNAPTOGRID    =  0x00080000,  // Icons automatically snap to grid.
        LVS_EX_SIMPLESELECT  =  0x00100000,  // Also changes overlay rendering to top right for icon view.

    }
    public class IconListEx:ListView
    {
        LVS_EX styles;
        private string rootName;
        private string rootPath;
        private string groupName;
        private string groupPath;
        private bool isMouseDown;
        private bool isMouseUp;
        private int dragType;
        private bool dragDisable;
        private bool toExternal;
        private Point nowCel;
        private Point lastCel;
        private bool iconText;
        private int lastHoverItem;
        private Point mouseDownPosition;
        private int iconsSize;
        private Size celSize;
        private int maxItemsOnWindow;
        /// <summary>
        /// Raw user32 SendMessage with int parameters; its return value carries the result of
        /// queries such as the extended-style read.
        /// </summary>
        [DllImport("user32.dll",CharSet=CharSet.Auto)]
        public static extern int SendMessage(IntPtr handle, int messg, int wparam, int lparam);
 
        /// <summary>
        /// Reads the current extended style bits, ORs in LVS_EX_DOUBLEBUFFER and writes the whole
        /// set back, so styles already on are kept; the result is also cached in styles. Reading
        /// Handle creates the window if it does not exist yet.
        /// </summary>
        public void SetExStyles()
        {
            styles= (LVS_EX)(SendMessage(this.Handle,(int)LVM.LVM_GETEXTENDEDLISTVIEWSTYLE, 0,
            0)|(int)LVS_EX.LVS_EX_DOUBLEBUFFER);
            SendMessage(this.Handle, (int)LVM.LVM_SETEXTENDEDLISTVIEWSTYLE, 0, (int)styles);
        }
        /// <summary>
        /// Same read, OR and write sequence with the given flags, e.g. GRIDLINES|FULLROWSELECT adds
        /// 0x21 to whatever bits are already set.
        /// </summary>
        public void SetExStyles(LVS_EX exStyle)
        {
            styles=(LVS_EX)SendMessage(this.Handle,(int)LVM.LVM_GETEXTENDEDLISTVIEWSTYLE, 0,0);
            styles|=exStyle;
            SendMessage(this.Handle, (int)LVM.LVM_SETEXTENDEDLISTVIEWSTYLE, 0, (int)styles);
        }
        public IconListEx():base()
        {
            // Managed double buffering for the control's painting; the native LVS_EX_DOUBLEBUFFER
            // style is separate and is set only by SetExStyles.
            DoubleBuffered = true;
            rootPath = null;
            rootName = null;
            groupName = null;
            
            isMouseDown = false;
            isMouseUp = false;
            dragType = IconListDragType.None;
            dragDisable = false;
            toExternal = false;
            // Starting grid of 2 by 1 cells until CalculateNowCel is run against the real control
            // size.
            nowCel = new Point(2, 1);
            // lastCel and lastHoverItem start at -1, a value no real cell or item index takes.
            lastCel = new Point(-1, -1);
            lastHoverItem = -1;
            mouseDownPosition = new Point(0, 0);

            // DPI comes from a temporary Graphics of the control, disposed at once; the 74-pixel
            // base cell is 74 at 96 dpi and Ceiling(74*144/96) = 111 at 144 dpi.
            Graphics graph = this.CreateGraphics();
            float dpiY = graph.DpiY;
            float dpiX = graph.DpiX;
            graph.Dispose();
            iconsSize = 0;
            celSize = new Size((int)Math.Ceiling(74 * dpiX / 96), (int)Math.Ceiling(74 * dpiY / 96));
        }
        public string RootName
        {
            get
            {
                return rootName;
            }
            set
            {
                rootName = value;
            }
        }
        public string RootPath
        {
            get
            {
                return rootPath;
            }
            set
            {
                rootPath = value;
            }
        }
        public string GroupPath
        {
            get
            {
                return groupPath;
            }
            set
            {
                groupPath = value;
            }
        }
        public string GroupName
        {
            get
            {
                return groupName;
            }
            set
            {
                groupName = value;
            }
        }
        /// <summary>
        /// True only when groupPath is the empty string; the constructor leaves groupPath null, so
        /// IsRoot stays false until GroupPath is assigned.
        /// </summary>
        public bool IsRoot
        {
            get
            {
                if (groupPath == "") { return true; } else { return false; }
            }
        }
        public bool IsMouseDown
        {
            get
            {
                return isMouseDown;
            }
            set
            {
                isMouseDown = value;
            }
        }
        public bool IsMouseUp
        {
            get
            {
                return isMouseUp;
            }
            set
            {
                isMouseUp = value;
            }
        }
        public int DragType
        {
            get
            {
                return dragType;
            }
            set
            {
                dragType = value;
            }
        }
        public bool DragDisable
        {
            get
            {
                return dragDisable;
            }
            set
            {
                dragDisable = value;
            }
        }
        public bool ToExternal
        {
            get
            {
                return toExternal;
            }
            set
            {
                toExternal = value;
            }
        }
        public Point NowCel
        {
            get
            {
                return nowCel;
            }
            set
            {
                nowCel = value;
            }
        }
        public Point LastCel
        {
            get
            {
                return lastCel;
            }
            set
            {
                lastCel = value;
            }
        }
        public bool IconText
        {
            get
            {
                return iconText;
            }
            set
            {
                iconText = value;
            }
        }
        public int LastHoverItem
        {
            get
            {
                return lastHoverItem;
            }
            set
            {
                lastHoverItem = value;
            }
        }
        public Point MouseDownPosition
        {
            get
            {
                return mouseDownPosition;
            }
            set
            {
                mouseDownPosition = value;
            }
        }
        public int IconsSize
        {
            get
            {
                return iconsSize;
            }
            // Also recomputes celSize from the current DPI: 0 picks a 75-pixel base and any other
            // value 91, so at 120 dpi the cell becomes 94 or 114 pixels square.
            set
            {
                iconsSize = value;

                Graphics graph = this.CreateGraphics();
                float dpiY = graph.DpiY;
                float dpiX = graph.DpiX;
                graph.Dispose();

                if (value == 0)
                {
                    celSize = new Size((int)Math.Ceiling(75 * dpiX / 96), (int)Math.Ceiling(75 * dpiY / 96));
                }
                else
                {
                    celSize = new Size((int)Math.Ceiling(91 * dpiX / 96), (int)Math.Ceiling(91 * dpiY / 96));
                }

            }
        }
        /// <summary>
        /// Assigning CelSize directly skips DPI scaling, and a later IconsSize assignment
        /// overwrites it.
        /// </summary>
        public Size CelSize
        {
            get
            {
                return celSize;
            }
            set
            {
                celSize = value;

            }
        }
        public int MaxItemsOnWindow
        {
            get
            {
                return maxItemsOnWindow;
            }
            set
            {
                maxItemsOnWindow = value;
            }
        }
        public void CalculateNowCel()
        {
            // Both divisions are integer divisions, so the counts are already truncated before the
            // float cast and Round changes nothing: a 400 by 300 control with 74-pixel cells gives
            // 5 by 4.
            nowCel = new Point(((int)Math.Round((float)(this.Size.Width / celSize.Width), 1)), ((int)Math.Round((float)(this.Size.Height / celSize.Height), 1)));
            // Each count is raised to at least 1, so a control smaller than one cell still reports
            // a 1-by-1 grid.
            if (nowCel.X == 0)
            {
                nowCel = new Point(1, nowCel.Y);
            }
            if (nowCel.Y == 0)
            {
                nowCel = new Point(nowCel.X, 1);
            }

        }
    }
}
