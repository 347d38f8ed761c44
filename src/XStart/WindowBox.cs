namespace XStart
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public partial class WindowBox : Form
	{
		/// <summary>
		/// Components registered with this container are freed together by the single call in
		/// Dispose.
		/// </summary>
		private IContainer components;
		private Lordero.Components.ContextMenuStripEx.ContextMenuStripEx groupMenu;
		private ToolStripMenuItem groupHide;
		private ToolStripSeparator groupSep1;
		private ToolStripMenuItem groupNew;
		private ToolStripMenuItem groupRename;
		private ToolStripMenuItem groupDelete;
		private ToolStripSeparator groupSep2;
		private ToolStripMenuItem groupOpenFolder;
		private ToolStripMenuItem groupRefresh;
		private Lordero.Components.ContextMenuStripEx.ContextMenuStripEx buttonsMenu;
		private ToolStripMenuItem setWindowAuto;
		private Lordero.Components.ContextMenuStripEx.ContextMenuStripEx iconMenu;
		private Lordero.Components.ContextMenuStripEx.ToolStripMenuItemEx iconOpen;
		private ToolStripSeparator iconSep1;
		private ToolStripMenuItem iconCopy;
		private ToolStripMenuItem iconPaste;
		private ToolStripSeparator iconSep2;
		private ToolStripMenuItem iconRename;
		private ToolStripMenuItem iconDelete;
		private ToolStripMenuItem iconNew;
		private ToolStripSeparator iconSep3;
		private ToolStripMenuItem iconChangeIcon;
		private ToolStripMenuItem iconProperties;
		private ToolStripSeparator iconSep4;
		private ToolStripMenuItem iconSort;
		/// <summary>
		/// Windows Forms timers tick on the UI thread, so their handlers can touch controls
		/// directly; a slow handler stalls the window.
		/// </summary>
		private Timer winPaintTimer;
		private ImageList hideImg;
		private ImageList upImg;
		private ImageList previousImg;
		private ImageList nextImg;
		private ImageList defaultButtonImg;
		private ImageList defaultTopWinImg;
		private ColorDialog colorDialog;
		private Timer windowFadeTimer;
		private ToolTip buttonToolTip;
		private Timer iconTextTimer;
		private Timer autoUpdateTimer;
		private Timer processMessageTimer;
		/// <summary>
		/// Disposing a NotifyIcon removes its tray icon. An icon left undisposed can stay in the
		/// tray after exit until the pointer moves over it.
		/// </summary>
		private NotifyIcon notifyIcon;
		private Lordero.Components.PanelEx.PanelEx topExtPl;
		private Lordero.Components.PanelEx.PanelEx bottomExtPl;
		private Lordero.Components.PanelEx.PanelEx leftExtPl;
		private Lordero.Components.PanelEx.PanelEx rightExtPl;
		private Lordero.Components.PanelEx.PanelEx topIntPl;
		private Lordero.Components.PanelEx.PanelEx bottomIntPl;
		private Lordero.Components.PanelEx.PanelEx leftIntPl;
		private Lordero.Components.PanelEx.PanelEx rightIntPl;
		private Lordero.Components.PanelEx.PanelEx centerPl;
		private Lordero.Components.IconListEx.IconListEx iconList;
		private Lordero.Components.ContextMenuStripEx.ContextMenuStripEx setMenu;
		private ToolStripMenuItem setHide;
		private ToolStripSeparator setSep1;
		private ToolStripMenuItem setAbout;
		private ToolStripMenuItem setWeb;
		private ToolStripMenuItem setUpdate;
		private ToolStripSeparator setSep2;
		private ToolStripMenuItem setControlPanel;
		private ToolStripMenuItem setSettings;
		private ToolStripMenuItem setCenterForm;
		private ToolStripMenuItem setDefaultWindow;
		private ToolStripSeparator menuItem2;
		private ToolStripSeparator setSep11;
		private ToolStripMenuItem setBackColor;
		private ToolStripMenuItem setBackDefault;
		private ToolStripMenuItem setBackCustom;
		private ToolStripMenuItem setTextColor;
		private ToolStripMenuItem setTextDefault;
		private ToolStripMenuItem setTextCustom;
		private ToolStripSeparator setSep8;
		private ToolStripMenuItem setIconSize;
		private ToolStripMenuItem setSizeNormal;
		private ToolStripMenuItem setSizeLarge;
		private ToolStripMenuItem setIconText;
		private ToolStripMenuItem setIconTextShow;
		private ToolStripMenuItem setIconTextHide;
		private ToolStripSeparator setSep9;
		private ToolStripMenuItem setLanguage;
		private ToolStripMenuItem setLgEnglish;
		private ToolStripMenuItem setLgGerman;
		private ToolStripMenuItem setLgFrench;
		private ToolStripMenuItem setLgSpanish;
		private ToolStripMenuItem setLgItalian;
		private ToolStripMenuItem setAdvanced;
		private ToolStripMenuItem setAutoRun;
		private ToolStripMenuItem setFading;
		private ToolStripMenuItem setOpenMenu;
		private ToolStripMenuItem setExitWindow;
		private ToolStripMenuItem setAutoUpdate;
		private ToolStripMenuItem setConfProxy;
		private ToolStripSeparator setSep7;
		private ToolStripMenuItem setAsDefault;
		private ToolStripSeparator setSep3;
		private ToolStripMenuItem setMyDocuments;
		private ToolStripMenuItem setMyComputer;
		private ToolStripSeparator setSep4;
		private ToolStripMenuItem setSearch;
		private ToolStripMenuItem setRun;
		private ToolStripSeparator setSep5;
		private ToolStripMenuItem setShutDown;
		private ToolStripMenuItem setExit;
		private ToolStripMenuItem setWindowManual;
		private ToolStripSeparator toolStripMenuItem1;
		/// <summary>
		/// DoWork runs on a thread-pool thread, so controls may only be touched from
		/// ProgressChanged or RunWorkerCompleted, which run back on the UI thread.
		/// </summary>
		private BackgroundWorker backgroundWorker;
		private ImageList defaultBorderWinImg;
		private ToolStripMenuItem setShortcutKeys;
		private Timer menuTimer;
		private ToolStripMenuItem setTheme1;
		private ToolStripMenuItem setWindowSize1;
		private ToolStripMenuItem setLgHungarian;
		private Bitmap topImg;
		private Bitmap bottomImg;
		private Bitmap leftImg;
		private Bitmap rightImg;
		private Lordero.Dialogs.ThemeBoxEx.ThemeBox themeBox;

		/// <summary>
		/// The container is released only on the Dispose() path, not from the finalizer, because
		/// objects it holds may already have been finalized by then.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// A null container is skipped rather than failing, so disposal also works when no
			// components were registered.
			if (disposing && components != null) {
				components.Dispose();
				// Mono's NotifyIcon(IContainer) does not add the icon to the container.
				notifyIcon.Dispose();
			}
			// Runs on both paths so the Form base class still releases its window handle and child
			// controls.
			base.Dispose(disposing);
		}
	}
}
