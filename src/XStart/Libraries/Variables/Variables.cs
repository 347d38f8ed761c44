using System;
using Lordero.Components.ImageListEx ;
using Lordero.Components.IconListEx ;
using System.Windows.Forms;
using System.Drawing;

namespace XStart.Libraries.Variables
{
    /// <summary>
    /// struct with interface path information
    /// </summary>
    public struct path_struct
    {
        #region string values

        /// <summary>
        /// path where the ini files for the configuration of the program are stored
        /// (in conjunction with <see cref="ProgramPath"/>)
        /// </summary>
        public string ProgramKey;

        /// <summary>
        /// the registry key of the Root group (see also <see cref="ProgramKey"/>)
        /// </summary>
        public string RootKey;
        
        /// <summary>
        /// path to the language ini files
        /// </summary>
        public string LanguageKey;

        /// <summary>
        /// the user's data folder, holding Root, Themes and the dat files
        /// </summary>
        public string ApplicationPath;
        
        /// <summary>
        /// the folder of the XStart executable, holding the Default profile
        /// </summary>
        public string ProgramPath;

        /// <summary>
        /// path to the XStart executable (see <see cref="System.Windows.Forms.Application.ExecutablePath"/>)
        /// </summary>
        public string ProgramFilePath;

        /// <summary>
        /// the path where theme files reside
        /// </summary>
        public string ThemesPath;

        /// <summary>
        /// internal path, where some temporary files and files for internal updates reside
        /// </summary>
        public string TempPath;

        /// <summary>
        /// the web address of Lordero
        /// </summary>
        public string LorderoUrl;

        /// <summary>
        /// the web address where the current version can be examined
        /// </summary>
        public string LorderoUpdateUrl;

        #endregion
    }

    /// <summary>
    /// struct with general program information
    /// </summary>
    public struct product_struct
    {
        #region string values        
        
        public string ProgramName;
        public string ProgramDate;
        public string ProgramVersion;

        public string ProductID;

        /// <summary>
        /// If Xstart was started with Administrator rights 
        /// </summary>
        public bool IsAdmin;                            
        /// <summary>
        /// Set alongside IsAdmin when the program starts, so code can branch on the Windows version
        /// it runs on.
        /// </summary>
        public Version OSVersion;

        #endregion
    }

    /// <summary>
    /// struct with theme information
    /// </summary>
    public struct theme_struct
    {
        #region Color values

        public Color Window_BackgroundColor;

        #endregion

        #region string values

        public string Name;

        /// <summary>
        /// Paired arrays describing the title bar layout; TitleBar_SepItems is read together with
        /// TitleBar_Items.
        /// </summary>
        public char[] TitleBar_Items;
        public int[] TitleBar_SepItems;

        public int TitleBar_ButtonsOffset;
        public int TitleBar_TitleOffset;
        public Point TitleBar_HideIconOffset;


        public Font Title_Font;
        public Color Title_TextColor;
        public Color Title_ShadowColor;
        /// <summary>
        /// Alignment is held as text, so it must be parsed before use.
        /// </summary>
        public string Title_Alignment;
        public bool Title_AntiAliasing;

        public Font Icons_Font;
        public Color Icons_TextColor;
        #endregion
    }

    /// <summary>
    /// struct with window positions
    /// </summary>
    public struct window_struct
    {
        #region bool values
        /// <summary>
        /// These are copied by value as a struct, so a change made to a copy does not reach the
        /// stored instance.
        /// </summary>
        public bool      WindowDragDisable;
         public bool      WindowInternalDock;
         public bool      WindowChangedPos;

        public bool ButtonIsMouseUp;
        public bool TrayIsMouseUp;
        public bool TrialAllowUse;
        public bool TrialDialogOpen;

        #endregion

        #region string values

        public string    DefaultWindow;
        public string    ButtonIsMouseHover;
        public string    ButtonIsMouseDown;
        public string    ProcessMessageData;

        #endregion

        #region Point values

        public Point     WindowMousePos;              
         public Point     WindowCenterPos;              
         /// <summary>
         /// A Point is used here to hold dock type values rather than a screen position.
         /// </summary>
         public Point     WindowDockType;              

        #endregion
    }

}
