using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Lordero.Dialogs.ChangeIconBoxEx
{
    /// <summary>
    /// Text box for a path, with the shell's auto-completion of what is typed.
    /// </summary>
    public class FileTextBoxEx : TextBox
    {
        /// <summary>
        /// SHAutoComplete flags.
        /// </summary>
        [Flags]
        public enum EnumFlags
        {
            SHACF_FILESYS_ONLY = 0x10
        }

        [DllImport("shlwapi.dll")]
        private static extern int SHAutoComplete(IntPtr hwndEdit, uint dwFlags);

        private EnumFlags flags;

        /// <summary>
        /// Applied when the window handle is created.
        /// </summary>
        public EnumFlags Flags
        {
            set { flags = value; }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            SHAutoComplete(Handle, (uint)flags);
        }
    }
}
