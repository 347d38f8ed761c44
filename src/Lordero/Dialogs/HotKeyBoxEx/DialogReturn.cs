namespace Lordero.Dialogs.HotKeyBoxEx
{
    /// <summary>
    /// Result of HotKeyBox.Show: OK, the modifier bits (1 Alt, 2 Ctrl, 4 Shift, 8 Win) and the
    /// key code.
    /// </summary>
    public class DialogReturn
    {
        private bool ok;
        private int modKey;
        private int key;

        public bool OK
        {
            get
            {
                return ok;
            }
            set
            {
                ok = value;
            }
        }
        public int ModKey
        {
            get
            {
                return modKey;
            }
            set
            {
                modKey = value;
            }
        }
        public int Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }
    }
}
