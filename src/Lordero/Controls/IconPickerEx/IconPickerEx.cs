using System;
using System.Drawing;
using Lordero.Components.ShortcutEx;
using System.Windows.Forms;

namespace Lordero.Controls.IconPickerEx
{
    /// <summary>
    /// Owner-drawn list box showing the icons a file holds; the index of an item is the index of
    /// its icon in the file.
    /// </summary>
    public class IconPickerEx : ListBox
    {
        /// <summary>
        /// large is the 32 pixel icon of the file.
        /// </summary>
        public enum IconPickerIconSize
        {
            large
        }

        private IconPickerIconSize iconSize = IconPickerIconSize.large;

        /// <summary>
        /// Size of the icons LoadIcons gives.
        /// </summary>
        public IconPickerIconSize IconSize
        {
            set { iconSize = value; }
        }

        public IconPickerEx()
            : base()
        {
            this.DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// Replaces the items with one per icon of file. An icon the shell could not extract
        /// keeps its place as an item drawn empty.
        /// </summary>
        public void LoadIcons(string file)
        {
            Items.Clear();

            int count = (int)FileIcon.ExtractIconEx(file, -1, null, null, 0);
            if (count <= 0) return;

            IntPtr[] icons = new IntPtr[count];
            FileIcon.ExtractIconEx(file, 0, icons, null, (uint)count);

            BeginUpdate();
            for (int i = 0; i < count; i++)
            {
                if (icons[i] == IntPtr.Zero)
                {
                    Items.Add(i);
                    continue;
                }
                // The bitmap is a copy, so the handle can be destroyed at once.
                Items.Add(Icon.FromHandle(icons[i]).ToBitmap());
                FileIcon.DestroyIcon(icons[i]);
            }
            EndUpdate();
        }

        override protected void OnDrawItem(DrawItemEventArgs ea)
        {
            if (ea.Index < 0) return;

            Rectangle bounds = ea.Bounds;
            bool selected = ((ea.State & DrawItemState.Selected) > 0);

            if (selected)
            {
                using (SolidBrush fill = new SolidBrush(Color.FromArgb(196, 225, 255)))
                    ea.Graphics.FillRectangle(fill, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height);
                using (Pen border = new Pen(Color.FromArgb(51, 153, 255), 1))
                    ea.Graphics.DrawRectangle(border, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }
            else
                ea.Graphics.FillRectangle(Brushes.White, bounds);

            // The icon is centred in its cell at the size it was extracted.
            Image image = Items[ea.Index] as Image;
            if (image != null)
                ea.Graphics.DrawImage(image, bounds.X + (bounds.Width - image.Width) / 2, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);

            base.OnDrawItem(ea);
        }
    }
}
