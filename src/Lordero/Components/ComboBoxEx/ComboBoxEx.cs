/*
 * Owner-drawn combo box whose items are ComboBoxItemEx objects holding text and an image index.
 * OnDrawItem paints each row itself: a light blue highlight for the selected row, an image from
 * the attached ImageList, and the item text shifted past the image width. No text is drawn until
 * ImageList is set, because its image size is read before the text is drawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing ;

namespace Lordero.Components.ComboBoxEx
{
    internal class ComboBoxEx : ComboBox
    {
        private ImageList imageList;

        public ImageList ImageList
        {
            get { return imageList; }
            set { imageList = value; }
        }

        public ComboBoxEx()
            : base()
        {
            // OwnerDrawFixed makes the base control call OnDrawItem for every row, all at one
            // fixed height.
            this.DrawMode = DrawMode.OwnerDrawFixed;

        }
        override protected void OnDrawItem(DrawItemEventArgs ea)
        {
            ea.DrawBackground();
            ea.DrawFocusRectangle();

            ComboBoxItemEx bi;

            Rectangle bounds = ea.Bounds;
            bool selected = ((ea.State & DrawItemState.Selected) > 0);

            if (selected)
            {
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(196, 225, 255)))
                    ea.Graphics.FillRectangle(brush, bounds.X, bounds.Y, bounds.Width-1, bounds.Height);
                // The border uses Width-1 and Height-1 because a 1-pixel pen in DrawRectangle
                // reaches one pixel past the given size, so this keeps the outline inside the row.
                using (Pen pen = new Pen(Color.FromArgb(51, 153, 255), 1))
                    ea.Graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);

            }
            else
                ea.Graphics.FillRectangle(Brushes.White , bounds.X, bounds.Y, bounds.Width , bounds.Height );
            


            // Any exception in this block is swallowed, so an Index of -1, an item that is not a
            // ComboBoxItemEx or a null ImageList leaves only the painted background.
            try
            {
                bi = (ComboBoxItemEx)Items[ea.Index];

                Size isz = imageList.ImageSize;
                // Text starts at the image width plus 12 and is centred vertically: with 16-pixel
                // images and a 20-pixel row, 13-pixel-high text lands at Left+28, Top+3.5.
                SizeF lsz = ea.Graphics.MeasureString(bi.Text, ea.Font);
                // draw item image

                if (bi.ImageIndex == 1)
                {
                    imageList.Draw(ea.Graphics, bounds.Left + 7, bounds.Top + 6, 0);
                }
                // print the text

                ea.Graphics.DrawString(bi.Text, ea.Font,
                        Brushes.Black,
                        bounds.Left +  isz.Width + 2+10 ,
                        bounds.Top + bounds.Height / 2 - lsz.Height / 2f);
            }
            catch
            {}
            base.OnDrawItem(ea);
        }
    }
    internal class ComboBoxItemEx
    {
        private string _text;
        private int _imageIndex;

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        public ComboBoxItemEx() : this("") { }
        public ComboBoxItemEx(string text) : this(text, -1) { }
        public ComboBoxItemEx(string text, int imageIndex)
        {
            _text = text;
            _imageIndex = imageIndex;
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
