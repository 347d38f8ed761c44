/*
 * Starts the main launcher window and restores its saved state. The constructor first hides the
 * form, sets the tray icon and detaches its menu. It then prepares the data folders and moves an
 * old folder layout into Root. When the stored version differs from the current one, it runs
 * one-time registry and file fixes. After that it loads language, registry settings and hotkeys,
 * and builds the list. Last, it uses the command-line argument and the trial status to show the
 * window or pass a message through ProcessMsgEx. Settings live as separate named values under the
 * per-user program key: WriteSettings stores one value by name, and ReadSettings reads them all
 * back in the same formats.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Lordero.Components.PanelEx;
using Lordero.Components.IconListEx;
using Lordero.Components.ContextMenuStripEx;
using Lordero.Dialogs.MsgBoxEx;
using Lordero.Dialogs.InputBoxEx;
using Lordero.Dialogs.ThemeBoxEx;
using Microsoft.Win32;
using XStart.Libraries.Languages;
using XStart.Libraries.Variables;
using XStart.Libraries.Methods;

namespace XStart
  {
  public partial class WindowBox : Form
    {
    SepPanelEx titlePl = new SepPanelEx();
    SepPanelEx[] sepPl = new SepPanelEx[1];
    PanelEx hidePl = new PanelEx();
    PanelEx upPl = new PanelEx();
    PanelEx previousPl = new PanelEx();
    PanelEx nextPl = new PanelEx();
    MsgBox msgBox = new MsgBox();
    ProcessMsgEx processMsg = new ProcessMsgEx();
    LanguagesLib lang = new LanguagesLib();
    VariablesLib var = new VariablesLib();
    MethodsLib met = new MethodsLib();
    /// <summary>
    /// Three text slots, each set to an empty string in the constructor before any settings load.
    /// </summary>
    string[] buttons = new string[3];
    /// <summary>
    /// arg is the single command-line switch or message; null means the program was started with no
    /// argument.
    /// </summary>
    public WindowBox(string arg)
      {
      //SET AUTOSCALE OFF//
      AutoScale = false;

      //FIX MENU ARROWS//
      if (var.Product.IsAdmin)
        met.Explorer.CheckArrowShortcutSymbol();

      //INITIALIZE COMPONENTS//
      InitializeComponent();
      // Major 5, minor 0 gets the low-colour 16px icon; otherwise the icon follows the system
      // small-icon width, and widths under 20 keep whatever icon InitializeComponent set.
      if (var.Product.OSVersion.Major == 5 && var.Product.OSVersion.Minor == 0)
        notifyIcon.Icon = Properties.Resources.xstart_16_low;
      else
        {
        if (SystemInformation.SmallIconSize.Width == 20)
          notifyIcon.Icon = Properties.Resources.xstart_20;
        else if (SystemInformation.SmallIconSize.Width == 22)
          notifyIcon.Icon = Properties.Resources.xstart_22;
        else if (SystemInformation.SmallIconSize.Width > 22)
          notifyIcon.Icon = Properties.Resources.xstart_24;
        }
      notifyIcon.Visible = true;

      //INSTALL & UPGRADE CORE//
      buttons[0] = "";
      buttons[1] = "";
      buttons[2] = "";
      // Opacity stays 0 while the window is sized and filled, so no half-built frame is drawn; it
      // returns to 1 once UpdateWindow has run.
      DoubleBuffered = true;
      Opacity = 0;

      themeBox = null;
      // The tray menu is detached until start-up finishes and is reattached just before the
      // argument is handled, so it cannot be opened mid-initialisation.
      notifyIcon.ContextMenuStrip = null;

      // Must run before CheckDoUpgrade, which reads iconList.RootPath set here; isFirstTime is
      // true whenever the Root folder did not exist yet.
      bool isFirstTime = InitializeMainData();
      CheckDoUpgrade();

      //INSTALL & UPGRADE SETTINGS//
      if (!lang.CheckLanguage())
        lang.SetLanguage(0);
      // Language is applied before ReadSettings and list building, so the text created later uses
      // it.
      UpdateLanguage();
      ReadSettings();

      //FINISH INITIALIZING COMPONENTS//
      CalculateMaxItemsOnWindow();
      SetWindowSize();
      UpdateDefaultWindow();
      UpdateList();
      UpdateWindow(true);
      
      Opacity = 1;

      //SETTINGS TRIAL VARIABLE STATUS//
      int[] trialStatus = met.Trial.GetTrialStatus();
      // Use is allowed only when the first trial status element is 0; every other value blocks
      // WindowShow and sends "-show/hide" instead.
      if (trialStatus[0] == 0)
        var.Window.TrialAllowUse = true;
      else
        var.Window.TrialAllowUse = false;
      var.Window.TrialDialogOpen = false;

      //SHOW/HIDE IF PARAM IS SHOW/HIDE OR AUTORUN//
      notifyIcon.ContextMenuStrip = setMenu;
      if (arg != null)
        {
        switch (arg)
          {
          // "-hide" does nothing here, and the check after the switch also skips the first-run
          // show for it.
          case "-hide":
            break;

          // Both show switches show this window when use is allowed; otherwise "-show/hide" is
          // passed to SendMessage.
          case "-show":
          case "-show/hide":
            if (var.Window.TrialAllowUse)
              WindowShow();
            else
              {
              //OPEN RUNNING WINDOW..//
              ProcessMsgEx proc3 = new ProcessMsgEx();
              proc3.SendMessage("-show/hide");
              }
            break;

          // The title is blanked while "-restart" is sent and restored afterwards. The timer's new
          // interval also stops the 60000 check at the end from starting it a second time.
          case "-rshow":
            Text = null;
            ProcessMsgEx proc = new ProcessMsgEx();
            proc.SendMessage("-restart");
            Text = "XStart";
            autoUpdateTimer.Interval = 1900;
            autoUpdateTimer.Enabled = true;
            autoUpdateTimer.Start();
            break;

          // Same as "-rshow" except for the shorter timer interval of 1800.
          case "-rhide":
            Text = null;
            ProcessMsgEx proc2 = new ProcessMsgEx();
            proc2.SendMessage("-restart");
            Text = "XStart";
            autoUpdateTimer.Interval = 1800;
            autoUpdateTimer.Enabled = true;
            autoUpdateTimer.Start();
            break;

          // Any other argument is forwarded unchanged through SendMessage when use is allowed; a
          // blocked trial sends "-show/hide" in its place.
          default:
            if (var.Window.TrialAllowUse)
              {
              //SEND RUNNING MESSAGE..//
              ProcessMsgEx proc3 = new ProcessMsgEx();
              proc3.SendMessage(arg);
              }
            else
              {
              //OPEN RUNNING WINDOW..//
              ProcessMsgEx proc3 = new ProcessMsgEx();
              proc3.SendMessage("-show/hide");
              }
            break;
          }
        // On a first run every argument except the two hide switches also shows the window, or
        // requests a show when the trial blocks use.
        if (arg != "-hide" && arg != "-rhide")
          {
          if (var.Window.TrialAllowUse)
            {
            if (isFirstTime)
              WindowShow();
            }
          else
            {
            if (isFirstTime)
              {
              //OPEN RUNNING WINDOW..//
              ProcessMsgEx proc2 = new ProcessMsgEx();
              proc2.SendMessage("-show/hide");
              }
            }
          }
        }
      else
        {
        // With no argument, the window appears only on a first run, when the Root folder had to be
        // created.
        if (isFirstTime)
          {
          if (var.Window.TrialAllowUse)
            WindowShow();
          else
            {
            //OPEN RUNNING WINDOW..//
            ProcessMsgEx proc2 = new ProcessMsgEx();
            proc2.SendMessage("-show/hide");
            }
          }
        }

      // The timer is started here only if its interval is still 60000, meaning neither restart
      // branch changed it. Those branches have already started it with 1900 or 1800.
      if (autoUpdateTimer.Interval == 60000)
        {
        autoUpdateTimer.Enabled = true;
        autoUpdateTimer.Start();
        }
      }

    #region - INITIALIZE FUNCTIONS -
    /// <summary>
    /// Creates the application and themes folders if they are missing and points the icon list at
    /// the Root subfolder. If Root is absent and no old layout was moved into it, the default
    /// profile, the language and the autorun entry are written. It returns true whenever Root was
    /// absent, including after a migration.
    /// </summary>
    bool InitializeMainData()
      {
      bool isFirstTime = false;

      if (!Directory.Exists(var.Path.ApplicationPath))
        Directory.CreateDirectory(var.Path.ApplicationPath);

      if (!Directory.Exists(var.Path.ThemesPath))
        Directory.CreateDirectory(var.Path.ThemesPath);

      iconList.RootPath = var.Path.ApplicationPath + "\\Root";
      if (!Directory.Exists(iconList.RootPath))
        {
        if (!CheckDoRootUpgrade())
          {
          CopyDefaultProfile(false);
          lang.SetLanguage(lang.GetId());
          WriteAutoRun(true, false);
          }
        isFirstTime = true;
        }
      return isFirstTime;
      }

    /// <summary>
    /// Detects the old layout, in which shortcuts and group folders sat directly in the application
    /// folder, and moves them into Root. Each move sits in its own try, so one failed move does not
    /// stop the rest. The result is true whenever old items were found, even if every move failed.
    /// </summary>
    bool CheckDoRootUpgrade()
      {
      bool needUpgrade = false;
      try
        {
        string[] appFiles = Directory.GetFiles(var.Path.ApplicationPath);
        foreach (string _appFile in appFiles)
          {
          // Scanning stops at the first file that IsLink accepts; one is enough to trigger the
          // upgrade.
          if (met.Utility.IsLink(_appFile))
            {
            needUpgrade = true;
            break;
            }
          }
          {
          // The directory scan runs even when a link was already found, because appDirs is reused
          // below for moving. Example: subfolders "Themes" and "Games" — "themes" matches
          // case-insensitively and stays, while "Games" triggers the upgrade and becomes
          // Root\Games.
          string[] appDirs = Directory.GetDirectories(var.Path.ApplicationPath);
          foreach (string _appDir in appDirs)
            {
            if (Path.GetFileName(_appDir).ToLower() != "themes" && Path.GetFileName(_appDir).ToLower() != "root")
              {
              needUpgrade = true;
              break;
              }
            }
          if (needUpgrade)
            {
            // Root must exist before anything can be moved into it, because Directory.Move does
            // not create the target's parent.
            if (!Directory.Exists(var.Path.ApplicationPath + "\\Root"))
              Directory.CreateDirectory(var.Path.ApplicationPath + "\\Root");

            foreach (string _appFile in appFiles)
              {
              try
                {
                if (met.Utility.IsLink(_appFile))
                  File.Move(_appFile, var.Path.ApplicationPath + "\\Root\\" + Path.GetFileName(_appFile));
                }
              catch (Exception err)
                {
                }
              }

            foreach (string _appDir in appDirs)
              {
              try
                {
                if (Path.GetFileName(_appDir).ToLower() != "themes" && Path.GetFileName(_appDir).ToLower() != "root")
                  Directory.Move(_appDir, var.Path.ApplicationPath + "\\Root\\" + Path.GetFileName(_appDir));
                }
              catch (Exception err)
                {
                }
              }
            }
          }
        }
      catch (Exception err)
        {
        }
      return needUpgrade;
      }

    /// <summary>
    /// Runs one-time migration steps when the stored Version value differs from ProgramVersion,
    /// including when the value is missing. It writes the new version at the end, so later starts
    /// skip all of this. Each group of fixes has its own try, so a failure in one group does not
    /// skip the next.
    /// </summary>
    void CheckDoUpgrade()
      {
      if (Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey) == null)
        Registry.CurrentUser.CreateSubKey(var.Path.ProgramKey);

      string checkProgramVersion = null;
      if (Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey).GetValue("Version") != null)
        checkProgramVersion = (string)Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey).GetValue("Version");

      if (checkProgramVersion != var.Product.ProgramVersion)
        {
        //FIX OLD KEYS//
        try
          {
          // The old "My Group" subkey is renamed to "Root" to match the new folder name.
          if (Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey + "\\My Group") != null)
            met.Utility.RenameKey(Registry.CurrentUser, var.Path.ProgramKey + "\\My Group", var.Path.ProgramKey + "\\Root");

          if (Directory.Exists(iconList.RootPath))
            {
            // The old desktop.ini is first reset to Archive so FileMode.Create can overwrite it
            // while it is hidden or system.
            if (File.Exists(iconList.RootPath + "\\desktop.ini"))
              File.SetAttributes(iconList.RootPath + "\\desktop.ini", FileAttributes.Archive);
            FileStream rootIniStream = new FileStream(iconList.RootPath + "\\desktop.ini", FileMode.Create, FileAccess.Write);
            StreamWriter rootIniWriter = new StreamWriter(rootIniStream);
            rootIniWriter.WriteLine("[.ShellClassInfo]");
            rootIniWriter.WriteLine("IconFile=%SystemRoot%\\system32\\SHELL32.dll");
            // Major 6 and later use SHELL32 icon index 3; earlier systems use index 19.
            if (var.Product.OSVersion.Major >= 6)
              rootIniWriter.WriteLine("IconIndex=3");
            else
              rootIniWriter.WriteLine("IconIndex=19");
            rootIniWriter.Close();
            // The shell applies a folder's desktop.ini only when the folder has the System or
            // ReadOnly attribute, so the folder is marked System and the ini is hidden.
            File.SetAttributes(iconList.RootPath + "\\desktop.ini", FileAttributes.Hidden | FileAttributes.System);
            File.SetAttributes(iconList.RootPath, FileAttributes.System);
            }

          // Changes under HKLM and in the program folder are tried only when running as admin.
          if (var.Product.IsAdmin)
            {
            if (Registry.LocalMachine.OpenSubKey(var.Path.ProgramKey + "\\Default\\My Group") != null)
              met.Utility.RenameKey(Registry.LocalMachine, var.Path.ProgramKey + "\\Default\\My Group", var.Path.ProgramKey + "\\Default\\Root");

            //DELETE OLD UPDATE.EXE//
            if (File.Exists(var.Path.ProgramPath + "update.exe"))
              File.Delete(var.Path.ProgramPath + "update.exe");
            }
          }
        catch (Exception err)
          {
          }

        //FIX FORMAT STRINGS//
        try
          {
          if (Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey) != null)
            {
            // These values are removed because the current format rewrites them. A removed "Theme
            // Name" makes ReadSettings fall back to "##default" and call SetTheme.
            if (Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey).GetValue("Theme Name") != null)
              Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).DeleteValue("Theme Name");

            if (Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey).GetValue("Last Pos") != null)
              Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).DeleteValue("Last Pos");
            
            if (Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey).GetValue("My Group Name") != null)
              Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).DeleteValue("My Group Name");
            }

          if (var.Product.IsAdmin)
            {
            if (Registry.LocalMachine.OpenSubKey(var.Path.ProgramKey + "\\Default") != null)
              {
              if (Registry.LocalMachine.OpenSubKey(var.Path.ProgramKey + "\\Default").GetValue("Last Pos") != null)
                Registry.LocalMachine.OpenSubKey(var.Path.ProgramKey + "\\Default", true).DeleteValue("Last Pos");

              if (Registry.LocalMachine.OpenSubKey(var.Path.ProgramKey + "\\Default").GetValue("My Group Name") != null)
                Registry.LocalMachine.OpenSubKey(var.Path.ProgramKey + "\\Default", true).DeleteValue("My Group Name");

              if (Registry.LocalMachine.OpenSubKey(var.Path.ProgramKey).GetValue("bnd") != null)
                Registry.LocalMachine.OpenSubKey(var.Path.ProgramKey, true).DeleteValue("bnd");

              if (Registry.LocalMachine.OpenSubKey(var.Path.ProgramKey).GetValue("id") != null)
                Registry.LocalMachine.OpenSubKey(var.Path.ProgramKey, true).DeleteValue("id");
              }
            // Three whole subtrees under HKLM Software are deleted when present; this runs only as
            // admin.
            if (Registry.LocalMachine.OpenSubKey("Software\\Sys3x") != null)
              Registry.LocalMachine.DeleteSubKeyTree("Software\\Sys3x");

            if (Registry.LocalMachine.OpenSubKey("Software\\Sys4x") != null)
              Registry.LocalMachine.DeleteSubKeyTree("Software\\Sys4x");

            if (Registry.LocalMachine.OpenSubKey("Software\\Sys6x") != null)
              Registry.LocalMachine.DeleteSubKeyTree("Software\\Sys6x");
            }
          }
        catch (Exception err)
          {
          }

        //FIX LINKS AND ICONGROUPS//
        CleanKeysTree();
        CleanGroupIcons();

        //WRITE PROGRAM KEY//
        try
          {
          // Version is written last, so the stored version changes only after every step above has
          // run.
          Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Version", var.Product.ProgramVersion);
          }
        catch (Exception err)
          {
          }
        }
      }

    /// <summary>
    /// Persists one setting named by data under the per-user program key, creating the key first if
    /// it is missing. An unknown name writes nothing, and every failure is swallowed. Colours are
    /// stored as decimal "R,G,B", for example (30,144,255) becomes "30,144,255".
    /// </summary>
    void WriteSettings(string data)
      {
      try
        {
        if (Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey) == null)
          Registry.CurrentUser.CreateSubKey(var.Path.ProgramKey);

        switch (data)
          {
          case "Theme Name":
            Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Theme Name", var.Theme.Name);
            break;

          case "Default Window":
            Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Default Window", var.Window.DefaultWindow);
            break;

          case "Root Name":
            Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Root Name", iconList.RootName);
            break;

          case "Back Color":
            Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Back Color", iconList.BackColor.R + "," + iconList.BackColor.G + "," + iconList.BackColor.B);
            break;

          case "Text Color":
            Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Text Color", iconList.ForeColor.R + "," + iconList.ForeColor.G + "," + iconList.ForeColor.B);
            break;

          case "Window Size":
            // The bool is stored as "True" or "False"; ReadSettings compares it lowercased against
            // "true".
            Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Window Size", iconList.NowCel.X + "," + iconList.NowCel.Y + "," + setWindowAuto.Checked);
            break;

          case "Window Location":
            // Five comma-separated fields: centre X, centre Y, dock X, dock Y, and the
            // internal-dock bool.
            Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Window Location", var.Window.WindowCenterPos.X + "," + var.Window.WindowCenterPos.Y + "," + var.Window.WindowDockType.X + "," + var.Window.WindowDockType.Y + "," + var.Window.WindowInternalDock);
            break;

          case "Icon Size":
            Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Icon Size", iconList.IconsSize);
            break;

          case "Icon Text":
            // Icon Text is stored directly, with 1 for shown and 0 for hidden.
            if (iconList.IconText)
              {
              Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Icon Text", 1);
              }
            else
              {
              Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Icon Text", 0);
              }
            break;

          case "Fading Effect":
            // This flag and the three below are stored inverted: checked writes 0, unchecked
            // writes 1, and ReadSettings maps 1 back to unchecked.
            if (setFading.Checked)
              {
              Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Fading Effect", 0);
              }
            else
              {
              Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Fading Effect", 1);
              }
            break;

          case "Open Menu":
            if (setOpenMenu.Checked)
              {
              Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Open Menu", 0);
              }
            else
              {
              Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Open Menu", 1);
              }
            break;

          case "Exit Window":
            if (setExitWindow.Checked)
              {
              Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Exit Window", 0);
              }
            else
              {
              Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Exit Window", 1);
              }
            break;

          case "Auto Check Updates":
            if (setAutoUpdate.Checked)
              {
              Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Auto Check Updates", 0);
              }
            else
              {
              Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Auto Check Updates", 1);
              }
            break;

          case "Last Group":
            // GroupPath is stored relative to RootPath; ReadSettings joins the two back by plain
            // concatenation.
            Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Last Group", iconList.GroupPath);
            break;
          }
        }
      catch (Exception err)
        {
        }
      }

    /// <summary>
    /// Applies defaults first, then overrides each one that is present in the registry. A single
    /// try covers everything, so one bad value, such as a non-numeric colour field, skips every
    /// later setting, including the hotkeys and the autorun checkbox. The key is opened read-only;
    /// writes below reopen it with write access.
    /// </summary>
    void ReadSettings()
      {
      iconList.RootName = "My Shortcuts";
      iconList.GroupName = "";
      iconList.GroupPath = "";
      iconList.IconText = true;
      iconList.IconsSize = 0;

      string[] values = new string[5];
      // If the key is missing, ProgramKey is null; the first GetValue then throws inside the try
      // and all defaults remain. CheckDoUpgrade normally creates the key before this runs.
      RegistryKey ProgramKey = Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey);
      try
        {
        if (ProgramKey.GetValue("Root Name") != null)
          iconList.RootName = (string)ProgramKey.GetValue("Root Name");

        // A missing theme name falls back to "##default" with SetTheme. A stored "##default" uses
        // LoadTheme. A named theme is loaded only if its folder exists under ThemesPath; otherwise
        // it falls back to "##default" with SetTheme.
        if (ProgramKey.GetValue("Theme Name") == null)
          {
          var.Theme.Name = "##default";
          SetTheme();
          }
        else
          {
          if ((string)ProgramKey.GetValue("Theme Name") == "##default")
            {
            var.Theme.Name = "##default";
            LoadTheme();
            }
          else
            {
            if (Directory.Exists(var.Path.ThemesPath + "\\" + (string)ProgramKey.GetValue("Theme Name")))
              {
              values[0] = (string)ProgramKey.GetValue("Theme Name");
              var.Theme.Name = values[0];
              LoadTheme();
              }
            else
              {
              var.Theme.Name = "##default";
              SetTheme();
              }
            }
          }

        // A missing default-window value becomes "##last" and is written back immediately, so
        // later reads find it.
        if (ProgramKey.GetValue("Default Window") == null)
          {
          var.Window.DefaultWindow = "##last";
          WriteSettings("Default Window");
          }
        else
          {
          values[0] = (string)ProgramKey.GetValue("Default Window");
          var.Window.DefaultWindow = values[0];
          }

        if (ProgramKey.GetValue("Back Color") != null)
          {
          values = ((string)ProgramKey.GetValue("Back Color")).Trim().Split(',');
          // The int-to-byte cast is unchecked, so an out-of-range part wraps; for example 300
          // becomes 44.
          Color theBackColor = Color.FromArgb((byte)int.Parse(values[0]), (byte)int.Parse(values[1]), (byte)int.Parse(values[2]));
          iconList.BackColor = theBackColor;
          topIntPl.BackColor = theBackColor;
          bottomIntPl.BackColor = theBackColor;
          leftIntPl.BackColor = theBackColor;
          rightIntPl.BackColor = theBackColor;
          // The Default radio is set only when the stored colour equals the theme's colour; any
          // other stored colour marks Custom.
          if (theBackColor == var.Theme.Window_BackgroundColor)
            {
            setBackDefault.Checked = true;
            setBackCustom.Checked = false;
            }
          else
            {
            setBackDefault.Checked = false;
            setBackCustom.Checked = true;
            }
          }

        if (ProgramKey.GetValue("Text Color") != null)
          {
          values = ((string)ProgramKey.GetValue("Text Color")).Trim().Split(',');
          Color theTextColor = Color.FromArgb((byte)int.Parse(values[0]), (byte)int.Parse(values[1]), (byte)int.Parse(values[2]));
          iconList.ForeColor = theTextColor;
          if (theTextColor == var.Theme.Icons_TextColor)
            {
            setTextDefault.Checked = true;
            setTextCustom.Checked = false;
            }
          else
            {
            setTextDefault.Checked = false;
            setTextCustom.Checked = true;
            }
          }

        if (ProgramKey.GetValue("Window Size") != null)
          {
          values = ((string)ProgramKey.GetValue("Window Size")).Trim().Split(',');
          // Window Size holds column and row counts plus the auto flag, in the format
          // WriteSettings produces.
          iconList.NowCel = new Point(int.Parse(values[0]), int.Parse(values[1]));
          if (values[2].ToLower() == "true")
            {
            setWindowAuto.Checked = true;
            setWindowManual.Checked = false;
            }
          else
            {
            setWindowAuto.Checked = false;
            setWindowManual.Checked = true;
            }
          }

        if (ProgramKey.GetValue("Window Location") != null)
          {
          values = ((string)ProgramKey.GetValue("Window Location")).Trim().Split(',');
          var.Window.WindowCenterPos = new Point(int.Parse(values[0]), int.Parse(values[1]));
          var.Window.WindowDockType = new Point(int.Parse(values[2]), int.Parse(values[3]));
          if (values[4].ToLower() == "true")
            var.Window.WindowInternalDock = true;
          else
            var.Window.WindowInternalDock = false;
          }

        if (ProgramKey.GetValue("Last Group") != null)
          {
          // The stored path is appended straight to RootPath. For example, "\Games\Tools" gives
          // GroupName "Tools". An empty path keeps GroupName "", and a path whose folder is gone
          // resets to the root with GroupName set to RootName.
          if (Directory.Exists(iconList.RootPath + ((string)ProgramKey.GetValue("Last Group")).Trim()))
            {
            iconList.GroupPath = ((string)ProgramKey.GetValue("Last Group")).Trim();
            if (iconList.GroupPath.Length > 0)
              iconList.GroupName = iconList.GroupPath.Substring(iconList.GroupPath.LastIndexOf('\\') + 1);
            }
          else
            {
            iconList.GroupPath = "";
            iconList.GroupName = iconList.RootName;
            }
          }

        if (ProgramKey.GetValue("Icon Text") != null)
          {
          // The cast assumes a DWORD value, which WriteSettings produces by storing an int.
          if ((int)ProgramKey.GetValue("Icon Text") == 1)
            {
            iconList.IconText = true;
            setIconTextShow.Checked = true;
            setIconTextHide.Checked = false;
            }
          else
            {
            iconList.IconText = false;
            setIconTextShow.Checked = false;
            setIconTextHide.Checked = true;
            }
          }

        if (ProgramKey.GetValue("Icon Size") != null)
          {
          // Only 1 means large icons; every other stored number falls back to normal size 0.
          if ((int)ProgramKey.GetValue("Icon Size") == 1)
            {
            iconList.IconsSize = 1;
            setSizeNormal.Checked = false;
            setSizeLarge.Checked = true;
            }
          else
            {
            iconList.IconsSize = 0;
            setSizeNormal.Checked = true;
            setSizeLarge.Checked = false;
            }
          }

        if (ProgramKey.GetValue("Fading Effect") != null)
          {
          if ((int)ProgramKey.GetValue("Fading Effect") == 1)
            {
            setFading.Checked = false;
            }
          else
            {
            setFading.Checked = true;
            }
          }

        if (ProgramKey.GetValue("Auto Check Updates") != null)
          {
          if ((int)ProgramKey.GetValue("Auto Check Updates") == 1)
            {
            setAutoUpdate.Checked = false;
            }
          else
            {
            setAutoUpdate.Checked = true;
            }
          }

        if (ProgramKey.GetValue("Open Menu") != null)
          {
          if ((int)ProgramKey.GetValue("Open Menu") == 1)
            {
            setOpenMenu.Checked = false;
            }
          else
            {
            setOpenMenu.Checked = true;
            }
          }

        if (ProgramKey.GetValue("Exit Window") != null)
          {
          if ((int)ProgramKey.GetValue("Exit Window") == 1)
            {
            setExitWindow.Checked = false;
            }
          else
            {
            setExitWindow.Checked = true;
            }
          }

        // When no proxy value exists, 1 is written once. The key is reopened writable because
        // ProgramKey is read-only.
        if (ProgramKey.GetValue("Proxy Settings") == null)
          {
          try
            {
            if (Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true) == null)
              Registry.CurrentUser.CreateSubKey(var.Path.ProgramKey);
            Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("Proxy Settings", 1);
            }
          catch
            {
            }
          }

        // Hotkey ids 100–103 are hide, up, next and previous. A missing value registers modifier
        // 10 with an arrow key. A stored value has the form "modifier,key", and a modifier of 0
        // leaves that hotkey unregistered.
        int keyWin;
        if (ProgramKey.GetValue("ShortcutKey Hide") == null)
          {
          met.Explorer.RegisterShortcutKey(Handle, 100, 10, (int)Keys.Down);
          }
        else
          {
          values = ((string)ProgramKey.GetValue("ShortcutKey Hide")).Trim().Split(',');
          keyWin = int.Parse(values[0]);
          if (keyWin != 0)
            met.Explorer.RegisterShortcutKey(Handle, 100, keyWin, int.Parse(values[1]));
          }

        if (ProgramKey.GetValue("ShortcutKey Up") == null)
          {
          met.Explorer.RegisterShortcutKey(Handle, 101, 10, (int)Keys.Up);
          }
        else
          {
          values = ((string)ProgramKey.GetValue("ShortcutKey Up")).Trim().Split(',');
          keyWin = int.Parse(values[0]);
          if (keyWin != 0)
            met.Explorer.RegisterShortcutKey(Handle, 101, keyWin, int.Parse(values[1]));
          }

        if (ProgramKey.GetValue("ShortcutKey Next") == null)
          {
          met.Explorer.RegisterShortcutKey(Handle, 102, 10, (int)Keys.Right);
          }
        else
          {
          values = ((string)ProgramKey.GetValue("ShortcutKey Next")).Trim().Split(',');
          keyWin = int.Parse(values[0]);
          if (keyWin != 0)
            met.Explorer.RegisterShortcutKey(Handle, 102, keyWin, int.Parse(values[1]));
          }

        if (ProgramKey.GetValue("ShortcutKey Previous") == null)
          {
          met.Explorer.RegisterShortcutKey(Handle, 103, 10, (int)Keys.Left);
          }
        else
          {
          values = ((string)ProgramKey.GetValue("ShortcutKey Previous")).Trim().Split(',');
          keyWin = int.Parse(values[0]);
          if (keyWin != 0)
            met.Explorer.RegisterShortcutKey(Handle, 103, keyWin, int.Parse(values[1]));
          }

        RegistryKey runKey;
        // Versions above major 4 read the per-user Run key; older ones read the machine-wide Run
        // key.
        if (var.Product.OSVersion.Major > 4)
          runKey = Registry.CurrentUser.OpenSubKey("software\\microsoft\\windows\\currentversion\\run");
        else
          runKey = Registry.LocalMachine.OpenSubKey("software\\microsoft\\windows\\currentversion\\run");

        // The autorun checkbox reflects only whether an "xstart" value exists, not what it
        // contains.
        if (runKey.GetValue("xstart") == null)
          {
          setAutoRun.Checked = false;
          }
        else
          {
          setAutoRun.Checked = true;
          }
        runKey.Close();
        }
      catch (Exception err)
        {
        }
      // ProgramKey is closed outside the try, so it is released even when parsing failed partway
      // through.
      if (ProgramKey != null)
        ProgramKey.Close();
      }
    #endregion
    }
  }
