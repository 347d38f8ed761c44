/*
 * ListViewItem subclass whose parameterless constructor explicitly sets Text and Name to empty
 * strings.
 */
using Lordero.Components.ImageListEx ;
using Lordero.Components.IconListEx ;
using System.Windows.Forms;


namespace Lordero.Components.IconListEx
{
    public class IconListItemEx : ListViewItem
    {
        public IconListItemEx()
            : base()
        {
            this.Text = "";
            this.Name = "";
        }
    }
}
