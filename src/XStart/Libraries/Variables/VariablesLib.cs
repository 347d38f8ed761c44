/*
 * Builds the program-wide paths, product facts, theme defaults and window state. The constructor
 * fills Path from fixed registry key names, the per-user application-data folder, the temp folder,
 * the executable's folder and two addresses from the application settings. It fills Product from
 * the executing assembly and the current Windows identity. Theme keeps its default struct values
 * until ResetThemeVariables runs, and that method also picks the fonts by whether Segoe UI is
 * installed.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using XStart.Libraries.Methods;

namespace XStart.Libraries.Variables
{
    /// <summary>
    /// Holds the four variable structs; each new instance fills Path and Product.
    /// </summary>
    public class VariablesLib
    {
        /// <summary>
        /// Registry key names, folders and addresses, all assigned by the constructor.
        /// </summary>
        public path_struct Path;

        public product_struct Product;

        /// <summary>
        /// Holds only default struct values until ResetThemeVariables is called.
        /// </summary>
        public theme_struct Theme;

        public window_struct Window;

        public VariablesLib()
        {
            Path.ProgramKey = "Software\\Lordero\\XStart";
            // Built from ProgramKey, so ProgramKey must be set first; the tests read group orders
            // from subkeys of this key.
            Path.RootKey = Path.ProgramKey + "\\Root";
            Path.ApplicationPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Lordero\\XStart";
            // Derived from ApplicationPath, which must already be set.
            Path.ThemesPath = Path.ApplicationPath + "\\Themes";
            // GetTempPath ends with a separator, so "XStart" can be appended directly.
            Path.TempPath = System.IO.Path.GetTempPath() + "XStart";
            // Ends with a separator, so "update.exe" and "\\xstart.exe" can both be appended.
            Path.ProgramPath = AppDomain.CurrentDomain.BaseDirectory;
            Path.ProgramFilePath = Application.ExecutablePath;
            Path.LorderoUrl = XStart.Properties.Settings.Default.LorderoUrl;
            Path.LorderoUpdateUrl = XStart.Properties.Settings.Default.LorderoUpdateUrl;

            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            Product.ProgramName = "XStart";
            Product.ProgramVersion = version.Major + "." + version.Minor + "." + version.Build;
            // The date comes from the assembly file's last write time and uses the current
            // culture's short date format.
            Product.ProgramDate = System.IO.File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location).ToShortDateString();
            Product.ProductID = "xstart";
            // True only when the current Windows identity is in the built-in Administrators role.
            Product.IsAdmin = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
            Product.OSVersion = Environment.OSVersion.Version;

            // No saved centre yet.
            Window.WindowCenterPos = new Point(-1000, -1000);
        }

        /// <summary>
        /// These are the values used when no theme sets its own; Name is kept. The shadow colour
        /// is left empty, so no shadow is drawn.
        /// </summary>
        public void ResetThemeVariables()
        {
            Theme.Window_BackgroundColor = Color.FromArgb(236, 242, 249);
            Theme.TitleBar_Items = new char[5] {'H', 'T', 'U', 'P', 'N'};
            Theme.TitleBar_SepItems = new int[6] {4, 0, 5, 2, 2, 10};
            Theme.TitleBar_ButtonsOffset = 0;
            Theme.TitleBar_TitleOffset = 0;
            Theme.TitleBar_HideIconOffset = new Point(0, 0);
            Theme.Title_TextColor = Color.FromArgb(0, 0, 0);
            Theme.Title_ShadowColor = Color.Empty;
            Theme.Title_AntiAliasing = false;
            Theme.Title_Alignment = "Left";
            Theme.Icons_TextColor = Color.FromArgb(0, 0, 0);

            // Falls back to Tahoma when Segoe UI is missing; both branches keep the same 9 and
            // 8.25 point sizes.
            if (new utility_struct().CheckFontInstalled("Segoe UI")) {
                Theme.Title_Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
                Theme.Icons_Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            }
            else {
                Theme.Title_Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
                Theme.Icons_Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            }
        }
    }
}
