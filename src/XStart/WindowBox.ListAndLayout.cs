/*
 * Keeps the icon list, its navigation buttons and the window geometry in step with the folder tree
 * under the root path and with the per-group registry keys. Item names come from GetItemsName,
 * which merges a saved "Order" value in the registry with the folders and links found on disk.
 * UpdateList turns those names into list items. UpdateNavigationButtons fills the shared buttons
 * array, which UpdateToolTip then reads. CalculateMaxItemsOnWindow finds the largest folder in the
 * tree, and UpdateWindow grows the grid of cells until that many items fit, then resizes, places
 * and saves the window. MaxItemsOnWindow must be computed before UpdateWindow runs, and the
 * buttons must be filled before the tooltips are set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using Lordero.Components.ImageListEx;
using Lordero.Components.IconListEx;

using Lordero.Dialogs.InputBoxEx;
using Lordero.Dialogs.MsgBoxEx;

namespace XStart
{
	public partial class WindowBox : Form
	{
        /// <summary>
        /// Sets every caption from the lang lookup, then checks only the language item whose
        /// position matches lang.GetId(). An id outside 0 to 5 leaves all six language items
        /// unchecked.
        /// </summary>
        private void UpdateLanguage()
        {
            // The tooltips use whatever the buttons array last held, so a language change relabels
            // the navigation targets without recomputing them.
            UpdateToolTip();
            buttonToolTip.SetToolTip(hidePl, lang.Text("HideISettings"));

            groupHide.Text = lang.Text("Hide");
            setExit.Text = lang.Text("Exit");

            groupNew.Text = iconNew.Text = lang.Text("New");
            groupRename.Text = iconRename.Text = lang.Text("Rename");
            groupDelete.Text = iconDelete.Text = lang.Text("Delete");
            groupOpenFolder.Text = lang.Text("OpenFolder");
            groupRefresh.Text = lang.Text("RefreshIRepair");

            iconOpen.Text = lang.Text("Open");
            iconCopy.Text = lang.Text("Copy");
            iconPaste.Text = lang.Text("Paste");
            iconChangeIcon.Text = lang.Text("ChangeIcon");
            iconProperties.Text = lang.Text("Properties");
            iconSort.Text = lang.Text("SortByName");

            setAbout.Text = lang.Text("AboutIRegistration");
            setWeb.Text = lang.Text("WebPage");
            setUpdate.Text = lang.Text("CheckForUpdate");
            setSettings.Text = lang.Text("Settings");
            setControlPanel.Text = lang.Text("ControlPanel");
            setMyDocuments.Text = lang.Text("MyDocuments");
            setMyComputer.Text = lang.Text("MyComputer");
            setSearch.Text = lang.Text("Search");
            setRun.Text = lang.Text("Run");
            setShutDown.Text = lang.Text("ShutDown");
            setTheme1.Text = lang.Text("Themes");
            setDefaultWindow.Text = lang.Text("DefaultWindow");
            setBackColor.Text = lang.Text("BackColor");
            setTextColor.Text = lang.Text("TextColor");
            setBackDefault.Text = setTextDefault.Text = lang.Text("Default");
            setBackCustom.Text = setTextCustom.Text = lang.Text("Custom");
            setLanguage.Text = lang.Text("Language");
            setIconText.Text = lang.Text("IconText");
            setIconTextShow.Text = lang.Text("Show");
            setIconTextHide.Text = lang.Text("Hide");
            setIconSize.Text = lang.Text("IconSize");
            setSizeNormal.Text = lang.Text("Normal32");
            setSizeLarge.Text = lang.Text("Large48");
            setWindowSize1.Text = lang.Text("WindowSize");
            setWindowAuto.Text = lang.Text("Automatic");
            setWindowManual.Text = lang.Text("Manual");
            setAdvanced.Text = lang.Text("Advanced");
            setOpenMenu.Text =  lang.Text("ActivateOpenMenu");
            setExitWindow.Text = lang.Text("ActivateExitWindow");
            setFading.Text = lang.Text("ActivateFadingEffect");
            setAutoRun.Text = lang.Text("ActivateAutoRun");
            setAutoUpdate.Text = lang.Text("CheckAutoUpdates");
            setShortcutKeys.Text = lang.Text("ShortcutKeys");
            setConfProxy.Text = lang.Text("ProxySettings");
            setCenterForm.Text = lang.Text("CenterWindowScreen");
            setAsDefault.Text = lang.Text("SetSettingsAsDefault");

            // All six are cleared first so that only the item picked by the switch stays checked
            // after a language change.
            setLgEnglish.Checked = false;
            setLgGerman.Checked = false;
            setLgFrench.Checked = false;
            setLgSpanish.Checked = false;
            setLgItalian.Checked = false;
            setLgHungarian.Checked = false;
            switch (lang.GetId())
            {
                case 0:    { setLgEnglish.Checked = true; break; }
                case 1:    { setLgGerman.Checked = true; break; }
                case 2:    { setLgFrench.Checked = true; break; }
                case 3:    { setLgSpanish.Checked = true; break; }
                case 4:    { setLgItalian.Checked= true; break; }
                case 5:    { setLgHungarian.Checked = true; break; }
            }
            // setAsDefault.Text was reset just above, so repeated calls add this suffix only once.
            if (!var.Product.IsAdmin) setAsDefault.Text += " (only admin)";
        }

        /// <summary>
        /// Fills buttons[0] with the previous top-level group, buttons[1] with the next one (both
        /// wrapping around) and buttons[2] with the parent group path, using the top-level group
        /// names in display order. An empty string stands for the root, which UpdateToolTip shows
        /// by the root name.
        /// </summary>
        private void UpdateNavigationButtons()
        {
            string[] groups = GetItemsName("", true);

            buttons[0] = "";
            buttons[1] = "";
            buttons[2] = "";

            // GetItemsName returns null when the root folder is missing or cannot be listed, so
            // all three buttons stay empty.
            if (groups == null) return;

            // At the root, previous is the last group and next is the first. For example, groups
            // A, B, C give C and A. With no groups, both stay empty.
            if (iconList.IsRoot)
            {
                if (groups.Length > 0)
                {
                    buttons[0] = groups[groups.Length - 1];
                    buttons[1] = groups[0];
                }
            }
            else
            {
                // j is the index of the top-level group that holds the current group. It stays 0
                // when no name matches.
                int j = 0;

                for (int i = 0; i < groups.Length; i++)
                {
                    
                    // The first character of GroupPath is dropped. For a path such as \Games\Old
                    // this leaves Games\Old, whose first segment Games is matched. With no further
                    // backslash, the group is top-level and GroupName itself is matched.
                    string myPath = "";
                    if (iconList.GroupPath.Length > 0) myPath = iconList.GroupPath.Substring(1);
                    if (myPath.IndexOf('\\') == -1)
                    {
                        if (groups[i] == iconList.GroupName)
                        {
                            j = i;
                        }
                    }
                    else
                    {
                        if (groups[i] == myPath.Substring(0, myPath.IndexOf('\\')))
                        {
                            j = i;
                        }
                    }
                    
                    // This runs on every pass, so the final values come from the last match.
                    // Neighbours wrap around: with A, B, C and j = 0, previous is C and next is B.
                    if (j == 0)
                    {
                        buttons[0] = groups[groups.Length - 1];
                    }
                    else
                    {
                        buttons[0] = groups[j - 1];
                    }

                    if (j == groups.Length - 1)
                    {
                        buttons[1] = groups[0];
                    }
                    else
                    {
                        buttons[1] = groups[j + 1];
                    }

                }

                // buttons[2] becomes the path up to the last backslash. \Games\Old gives \Games,
                // while \Games gives an empty string, which means the root. A path with no
                // backslash leaves it empty.
                if (iconList.GroupPath.Length > 0)
                {
                    if (iconList.GroupPath.IndexOf('\\') != -1)
                    {
                        buttons[2] = iconList.GroupPath.Substring(0, iconList.GroupPath.LastIndexOf('\\'));
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the list for the current group. It refreshes the title, the buttons and the
        /// tooltips, fills items from GetItemsName with icons from the system image list, and sizes
        /// the grid cells from the first item.
        /// </summary>
        private void UpdateList()
        {
            UpdateWindowTitle();
            UpdateNavigationButtons();
            UpdateToolTip();
            iconList.SetExStyles();
            iconList.BeginUpdate();
            iconList.Items.Clear();

            SysImageList sil = null;
            // An IconsSize of 1 selects the extra-large system icons. Any other value uses the
            // large ones.
            if (iconList.IconsSize == 1) sil = new SysImageList(SysImageListSize.extraLargeIcons);
            else sil = new SysImageList(SysImageListSize.largeIcons);

            // The image list is bound before any item is added, so each ImageIndex below refers to
            // it. The list is disposed only after every item has its index.
            SysImageListHelper.SetListViewImageList(iconList, sil, false);
            iconList.View = View.LargeIcon;

            string[] list = GetItemsName(iconList.GroupPath, false);

            if (list != null)
            {
                string path = "";
                IconListItemEx item;

                foreach (string s in list)
                {
                    path = iconList.RootPath + iconList.GroupPath;
                    item = new IconListItemEx();

                    // Folders keep their full name, while links lose their extension. For example,
                    // the link Editor.lnk shows Editor, and the folder Tools.old stays Tools.old.
                    // With icon text off, the caption is empty but Name is still set.
                    if (iconList.IconText == true)
                    {
                        if (Directory.Exists(path + "\\" + s)) item.Text = Path.GetFileName(path + "\\" + s);
                        else item.Text = Path.GetFileNameWithoutExtension(path + "\\" + s);
                    }
                    else item.Text = "";
                    
                    item.ImageIndex = sil.IconIndex(path + "\\" + s, true);

                    // Name keeps the on-disk file name with its extension. SetOrderItems saves
                    // these names, and GetItemsName matches them against disk names, so the two
                    // must agree.
                    item.Name = Path.GetFileName(path + "\\" + s);

                    iconList.Items.Add(item);
                }
            }

            sil.Dispose();

            iconList.EndUpdate();

            // The cell is made square, one pixel wider than the first item's bounds. For example,
            // an item 75 wide gives a 76 by 76 cell. Only the first item is measured, and the size
            // is set only when the width differs.
            if (iconList.Items.Count > 0)
            {
                if (iconList.CelSize.Width != iconList.Items[0].Bounds.Width + 1) iconList.CelSize = new Size(iconList.Items[0].Bounds.Width + 1, iconList.Items[0].Bounds.Width + 1);
            }

            if (iconList.Items.Count > 0) iconList.Items[0].Focused = true;
        }

        /// <summary>
        /// Labels the previous, next and up buttons with the "GoTo" text, replacing its "xx" with
        /// the target name. An empty entry shows the root name. The up button shows only the last
        /// segment of the parent path, so \Games shows Games.
        /// </summary>
        private void UpdateToolTip()
        {          
            buttonToolTip.Active = false;

            if (buttons[0] == "") buttonToolTip.SetToolTip(previousPl, lang.Text("GoTo").Replace("xx", iconList.RootName));            
            else buttonToolTip.SetToolTip(previousPl, lang.Text("GoTo").Replace("xx", buttons[0]));

            if (buttons[1] == "") buttonToolTip.SetToolTip(nextPl, lang.Text("GoTo").Replace("xx", iconList.RootName));
            else buttonToolTip.SetToolTip(nextPl, lang.Text("GoTo").Replace("xx", buttons[1]));

            if (buttons[2] == "") buttonToolTip.SetToolTip(upPl, lang.Text("GoTo").Replace("xx", iconList.RootName));
            else buttonToolTip.SetToolTip(upPl, lang.Text("GoTo").Replace("xx", buttons[2].Substring(buttons[2].LastIndexOf('\\') + 1)));
        }

        /// <summary>
        /// Picks the group to show from DefaultWindow. "##last" keeps the current GroupPath, an
        /// empty string means the root, and a name that exists under RootPath opens that folder.
        /// Anything else falls back to the root. The list is then rebuilt and the chosen group is
        /// saved as "Last Group".
        /// </summary>
        private void UpdateDefaultWindow()
        {
            if (var.Window.DefaultWindow == "##last")
            {
                iconList.GroupPath = iconList.GroupPath;
                // The name is the last path segment, so \Games\Old gives Old.
                iconList.GroupName = Path.GetFileName(iconList.GroupPath);
            }
            else if (var.Window.DefaultWindow == "")
            {
                iconList.GroupPath = "";
                iconList.GroupName = iconList.RootName;
            }
            else if (Directory.Exists(iconList.RootPath + var.Window.DefaultWindow))
            {
                iconList.GroupPath = var.Window.DefaultWindow;
                iconList.GroupName = Path.GetFileName(var.Window.DefaultWindow);
            }
            else
            {
                iconList.GroupPath = "";
                iconList.GroupName = iconList.RootName;
            }

            UpdateList();

            WriteSettings("Last Group");
        }

        /// <summary>
        /// Hiding and showing the tray icon again makes the shell redraw it. Nothing happens while
        /// it is hidden.
        /// </summary>
        private void UpdateNotifyIcon()
        {
            if (notifyIcon.Visible == true)
            {
                notifyIcon.Visible = false;
                notifyIcon.Visible = true;
            }
        }

        /// <summary>
        /// Recursively returns the largest count of folders plus links found in path or any folder
        /// below it, never less than the maxItems passed in. For example, a root with 3 folders and
        /// 2 links counts 5, and a subfolder holding 7 links raises the result to 7. Other files
        /// are not counted. Exceptions reach the caller.
        /// </summary>
        public int GetSubMaxItems(string path, int maxItems)
        {
            int counter = 0;

            counter += Directory.GetDirectories(path).Length;

            foreach (string item in Directory.GetFiles(path))
            {
                if (met.Utility.IsLink(item)) counter++;
            }

            if (counter > maxItems) maxItems = counter;

            foreach (string p in Directory.GetDirectories(path))
            {
                maxItems = GetSubMaxItems(p, maxItems);
            }

            return maxItems;
        }

        /// <summary>
        /// Creates the root folder with a shell icon if it is missing, then stores the largest item
        /// count in the tree. Any failure sets the count to 0.
        /// </summary>
        public void CalculateMaxItemsOnWindow()
        {
            try
            {
                if (!Directory.Exists(iconList.RootPath))
                {
                    Directory.CreateDirectory(iconList.RootPath);

                    FileStream fs = new FileStream(iconList.RootPath + "\\desktop.ini", FileMode.Create, FileAccess.Write);
                    StreamWriter sw = new StreamWriter(fs);
                    sw.WriteLine("[.ShellClassInfo]");
                    sw.WriteLine("IconFile=%SystemRoot%\\system32\\SHELL32.dll");
                    // The icon index written depends on whether the OS major version is 6 or
                    // higher.
                    if (var.Product.OSVersion.Major >= 6) sw.WriteLine("IconIndex=3");
                    else sw.WriteLine("IconIndex=19");

                    sw.Close();

                    // Windows applies a folder's desktop.ini only when the folder itself carries
                    // the System or ReadOnly attribute, so the folder is marked System. The ini
                    // file is hidden.
                    File.SetAttributes(iconList.RootPath + "\\desktop.ini", FileAttributes.Hidden | FileAttributes.System);
                    File.SetAttributes(iconList.RootPath, FileAttributes.System);
                }

                iconList.MaxItemsOnWindow = GetSubMaxItems(iconList.RootPath, 0);
            }
            catch (Exception)
            {
                // A zero count is raised to 1 by AllowWindowReducement before it is used there.
                iconList.MaxItemsOnWindow = 0;
            }
        }

        /// <summary>
        /// The width is the four side panels plus NowCel.X cells, and the height is the four top
        /// and bottom panels plus NowCel.Y cells. For example, a 4 by 2 grid of 76-pixel cells
        /// gives an icon area of 304 by 152 plus the panels. The bottom inner panel gets 4 pixels
        /// only when icon text is shown.
        /// </summary>
        private void SetWindowSize()
        {
            if (setIconTextShow.Checked == true) bottomIntPl.Height = 4;
            else bottomIntPl.Height = 0;

            this.Size = new Size(leftExtPl.Width + leftIntPl.Width + iconList.NowCel.X*iconList.CelSize.Width + rightIntPl.Width + rightExtPl.Width, topExtPl.Height + topIntPl.Height + iconList.NowCel.Y*iconList.CelSize.Height + bottomIntPl.Height + bottomExtPl.Height);

            UpdateAllBorder();
        }

        /// <summary>
        /// Returns true when the largest group still fits after removing one column (xAllow
        /// nonzero) or one row (yAllow nonzero). The row test wins if both are set. For example,
        /// with NowCel 4 by 3 and a maximum of 8, dropping a column leaves 3 by 3 = 9, so the
        /// result is true. The maximum is recalculated first.
        /// </summary>
        private bool AllowWindowReducement(int xAllow, int yAllow)
        {
            CalculateMaxItemsOnWindow();

            if (iconList.MaxItemsOnWindow == 0) iconList.MaxItemsOnWindow = 1;

            iconList.CalculateNowCel();

            int oldWindowSize = 0;

            if (xAllow != 0) oldWindowSize = (iconList.NowCel.X - 1) * iconList.NowCel.Y;
            if (yAllow != 0) oldWindowSize = iconList.NowCel.X * (iconList.NowCel.Y - 1);

            if (iconList.MaxItemsOnWindow <= oldWindowSize) return true;
            else return false;
        }

        private void UpdateWindow()
        {
            UpdateWindow(false);
        }

        /// <summary>
        /// In automatic mode the grid starts at 2 by 1; in manual mode it starts at the current
        /// grid, so it can only grow. Columns are added while X is at most Y + 2, otherwise rows
        /// are added, until MaxItemsOnWindow fits. For example, automatic mode with 9 items goes
        /// 3x1, 4x1, 4x2, 5x2.
        /// </summary>
        private void UpdateWindow(bool updateMandatory)
        {
            Point lastWindowSize = new Point();
            Point newWindowSize = new Point();

            iconList.CalculateNowCel();

            newWindowSize = iconList.NowCel;

            if (setWindowAuto.Checked == true)
            {
                lastWindowSize.X = 2; lastWindowSize.Y = 1;
            }
            else
            {
                lastWindowSize = newWindowSize;
            }

            while (iconList.MaxItemsOnWindow > lastWindowSize.X * lastWindowSize.Y)
            {
                if (lastWindowSize.X <= lastWindowSize.Y + 2) lastWindowSize.X += 1;
                else lastWindowSize.Y += 1;
            }

            // Work is done only when the grid changes or updateMandatory is set. The window is
            // sized before it is placed, because SetWindowLocation uses the new Bounds.
            if (newWindowSize != lastWindowSize || updateMandatory == true)
            {
                iconList.NowCel = new Point(lastWindowSize.X, lastWindowSize.Y);
                SetWindowSize();
                SetWindowLocation();
                UpdateWindowTitle();
                WriteSettings("Window Size");
                // This records a new centre only if the window has moved since the last record,
                // for example by the SetWindowLocation call above.
                GetCenterWindowLocation();
                WriteSettings("Window Location");
            }

            return;
        }

        /// <summary>
        /// MaxItemsOnWindow is computed first because the grid loop in UpdateWindow reads it.
        /// </summary>
        private void UpdateAll()
        {
            CalculateMaxItemsOnWindow();
            UpdateList();
            UpdateWindow();
        }

        /// <summary>
        /// Falls back to the root if the current folder is gone, then prunes registry keys and
        /// recounts items. If CleanGroupIcons returns true on OS version 6 or later, it starts
        /// xstart.exe with -restart, adding -show when the window is visible. After that it
        /// rebuilds the list, forces a window update, reapplies the theme and refreshes the tray
        /// icon.
        /// </summary>
        private void UpdateAndCleanAll()
        {
            if (!Directory.Exists(iconList.RootPath + iconList.GroupPath))
            {
                iconList.GroupPath = "";
                iconList.GroupName = iconList.RootName;
            }

            CleanKeysTree();
            CalculateMaxItemsOnWindow();

            if (CleanGroupIcons() == true && var.Product.OSVersion.Major >= 6)
            {
                if (this.Visible == false) Process.Start(var.Path.ProgramPath + "\\xstart.exe", "-restart");
                else Process.Start(var.Path.ProgramPath + "\\xstart.exe", "-restart -show");
            }

            UpdateList();
            UpdateWindow(true);
            SetTheme();
            UpdateNotifyIcon();
        }

        /// <summary>
        /// Returns the folder names of the group followed by its link names. The link names are
        /// left out when onlyGroups is set. The result is null when the folder does not exist or
        /// listing throws.
        /// </summary>
        private string[] GetExistingItems(string groupPath, bool onlyGroups)
        {
            string path = iconList.RootPath + groupPath;
            string[] items = null;

            try
            {
                if (Directory.Exists(path) == true)
                {
                    int lnks = 0;
                    int counter = 0;

                    if (onlyGroups == false)
                    {
                        foreach (string item in Directory.GetFiles(path))
                        {
                            if (met.Utility.IsLink(item)) lnks++;
                        }
                    }

                    // The array is sized from a first pass that counts the links, so the second
                    // pass fills it exactly.
                    items = new string[Directory.GetDirectories(path).Length + lnks];

                    foreach (string item in Directory.GetDirectories(path))
                    {
                        items[counter] = Path.GetFileName(item);
                        counter++;
                    }
                    // groups marks where folder names end and link names begin, so the two sorts
                    // below stay separate.
                    int groups = counter;

                    if (onlyGroups == false)
                    {
                        foreach (string item in Directory.GetFiles(path))
                        {
                            if (met.Utility.IsLink(item))
                            {
                                items[counter] = Path.GetFileName(item);
                                counter++;
                            }
                        }
                    }

                    // NTFS lists names in order, other file systems do not, so the groups and the
                    // links are each put in name order here.
                    Array.Sort(items, 0, groups, StringComparer.OrdinalIgnoreCase);
                    Array.Sort(items, groups, counter - groups, StringComparer.OrdinalIgnoreCase);
                }
            }
            catch (Exception)
            {
                items = null;
            }

            return items;
        }

        /// <summary>
        /// Reads the "Order" value of the group's key under the current user and splits it on
        /// '&gt;'. For example, "B.lnk&gt;A&gt;" gives B.lnk, A and a trailing empty entry. A
        /// missing key or value gives a single "&gt;", which no file or folder name can equal on
        /// Windows.
        /// </summary>
        private string[] GetOrderItems(string groupPath)
        {
            if (Registry.CurrentUser.OpenSubKey(var.Path.RootKey + groupPath) == null)
            {
                string[] a = new string[1]; a[0] = ">";
                return a;
            }

            if (Registry.CurrentUser.OpenSubKey(var.Path.RootKey + groupPath).GetValue("Order") == null)
            {
                string[] a = new string[1]; a[0] = ">";
                return a;
            }

            string order = (string)Registry.CurrentUser.OpenSubKey(var.Path.RootKey + groupPath).GetValue("Order");
            return order.Split(new Char[] { '>' });
        }

        /// <summary>
        /// Saves the current item names in list order, each followed by '&gt;', so items A and
        /// B.lnk give "A&gt;B.lnk&gt;". An empty list removes the value and also the key when it
        /// has no subkeys. Any registry error is ignored.
        /// </summary>
        private void SetOrderItems()
        {
            try
            {
                string order = "";
                for (int i = 0; i < iconList.Items.Count; i++)
                {
                    order += iconList.Items[i].Name + ">";
                }

                if (order == "")
                {
                    if (Registry.CurrentUser.OpenSubKey(var.Path.RootKey + iconList.GroupPath) != null)
                    {
                        if (Registry.CurrentUser.OpenSubKey(var.Path.RootKey + iconList.GroupPath).GetValue("Order") != null)
                        {
                            Registry.CurrentUser.OpenSubKey(var.Path.RootKey + iconList.GroupPath, true).DeleteValue("Order");
                        }

                        // DeleteSubKey throws when subkeys exist, so the key is deleted only when
                        // it has none.
                        if (Registry.CurrentUser.OpenSubKey(var.Path.RootKey + iconList.GroupPath).SubKeyCount == 0)
                        {
                            Registry.CurrentUser.DeleteSubKey(var.Path.RootKey + iconList.GroupPath, false);
                        }
                    }
                }
                else
                {
                    // The key is created on first save so the value can be written into it.
                    if (Registry.CurrentUser.OpenSubKey(var.Path.RootKey + iconList.GroupPath) == null)
                    {
                        Registry.CurrentUser.CreateSubKey(var.Path.RootKey + iconList.GroupPath);
                    }

                    Registry.CurrentUser.OpenSubKey(var.Path.RootKey + iconList.GroupPath, true).SetValue("Order", order);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Lists the group in saved order. Entries of the order that exist on disk come first, in
        /// saved order. Any remaining names follow in GetExistingItems order. For example, order
        /// C&gt;A with A, B, C on disk gives C, A, B. Matching is case-sensitive, and names that
        /// are saved but no longer on disk are dropped.
        /// </summary>
        private string[] GetItemsName(string groupPath, bool onlyGroups)
        {
            string[] order = GetOrderItems(groupPath);
            string[] items = GetExistingItems(groupPath, onlyGroups);
            if (items == null) return null;

            string[] output = new string[items.Length];

            int j = 0;
            for (int i = 0; i < order.Length; i++)
            {
                for (int k = 0; k < items.Length; k++)
                {
                    if (order[i] == items[k])
                    {
                        output[j] = order[i];
                        // A matched name is overwritten with ">" so that a repeated order entry
                        // cannot copy it twice and the second pass can skip it. This keeps j
                        // within the output length.
                        items[k] = ">";
                        j++;
                    }
                }
            }

            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] != ">")
                {
                    output[j] = items[i];
                    j++;
                }
            }

            return output;
        }

        /// <summary>
        /// Runs only if the window moved since the last call. It stores the window's centre and
        /// clears the flag. For example, a location of (100, 50) with a size of 200 by 120 stores
        /// (200, 110).
        /// </summary>
        private void GetCenterWindowLocation()
        {
            if (var.Window.WindowChangedPos == false) return;
            var.Window.WindowChangedPos = false;

            var.Window.WindowCenterPos = new Point(this.Location.X + (this.Bounds.Width / 2), var.Window.WindowCenterPos.Y);
            var.Window.WindowCenterPos = new Point(var.Window.WindowCenterPos.X, this.Location.Y + (this.Bounds.Height / 2));
        }

        /// <summary>
        /// Places the window from the saved centre and dock type. A centre of (-1000, -1000) means
        /// no saved position, and the window is centred on the working area of the screen that
        /// holds (0, 0). Otherwise the screen under the centre is used.
        /// </summary>
        private void SetWindowLocation()
        {
            Rectangle defaultRect;

            if (var.Window.WindowCenterPos == new Point(-1000, -1000))
            {
                defaultRect = Screen.GetWorkingArea(new Point(0, 0));
                this.Location = new Point(defaultRect.Width / 2 + defaultRect.Left - this.Bounds.Width / 2, defaultRect.Height / 2 + defaultRect.Top - this.Bounds.Height / 2);
                return;
            }

            Rectangle specifiedRect = Screen.GetBounds(var.Window.WindowCenterPos);
            Rectangle specifiedWorkingRect = Screen.GetWorkingArea(var.Window.WindowCenterPos);
            
            // A centre too close to a side for the window to fit is moved to the middle of the
            // screen on that axis. For example, on a screen spanning 0 to 1920 with a window 400
            // wide, X must lie between 199 and 1721. X = 1800 becomes 960.
            if (var.Window.WindowCenterPos.X > (specifiedRect.Width + specifiedRect.Left) - this.Bounds.Width / 2 + 1
                || var.Window.WindowCenterPos.X < (specifiedRect.X) + this.Bounds.Width / 2 - 1)
            {
                var.Window.WindowCenterPos = new Point(specifiedRect.Width / 2 + specifiedRect.Left, var.Window.WindowCenterPos.Y);
            }

            if (var.Window.WindowCenterPos.Y > (specifiedRect.Height + specifiedRect.Top) - this.Bounds.Height / 2 + 1
                || var.Window.WindowCenterPos.Y < (specifiedRect.Y) + this.Bounds.Height / 2 - 1)
            {
                var.Window.WindowCenterPos = new Point(var.Window.WindowCenterPos.X, specifiedRect.Height / 2 + specifiedRect.Top);
            }

            // Dock type 0 centres the window on the saved point. Type 1 aligns it to the left or
            // top edge, and type 2 to the right or bottom edge. Internal docking uses the working
            // area instead of the full screen bounds.
            switch (var.Window.WindowDockType.X)
            {
                case 0:
                    this.Location = new Point(var.Window.WindowCenterPos.X - this.Bounds.Width / 2, this.Location.Y);
                    break;
                case 1:
                    if (var.Window.WindowInternalDock == true) this.Location = new Point(specifiedWorkingRect.X, this.Location.Y);
                    else this.Location = new Point(specifiedRect.X, this.Location.Y);
                    break;
                case 2:
                    if (var.Window.WindowInternalDock == true) this.Location = new Point(specifiedWorkingRect.Width + specifiedWorkingRect.Left - this.Bounds.Width, this.Location.Y);
                    else this.Location = new Point(specifiedRect.Width + specifiedRect.Left - this.Bounds.Width, this.Location.Y);
                    break;
            }

            switch (var.Window.WindowDockType.Y)
            {
                case 0:
                    this.Location = new Point(this.Location.X, var.Window.WindowCenterPos.Y - this.Bounds.Height / 2);
                    break;
                case 1:
                    if (var.Window.WindowInternalDock == true) this.Location = new Point(this.Location.X, specifiedWorkingRect.Y);
                    else this.Location = new Point(this.Location.X, specifiedRect.Y);
                    break;
                case 2:
                    if (var.Window.WindowInternalDock == true) this.Location = new Point(this.Location.X, specifiedWorkingRect.Height + specifiedWorkingRect.Top - this.Bounds.Height);
                    else this.Location = new Point(this.Location.X, specifiedRect.Height + specifiedRect.Top - this.Bounds.Height);
                    break;
            }
        }

        /// <summary>
        /// The flag is consumed by GetCenterWindowLocation. Moves made by SetWindowLocation set it
        /// as well.
        /// </summary>
        private void Window_LocationChanged(object sender, EventArgs e)
        {
            var.Window.WindowChangedPos = true;
        }

        /// <summary>
        /// Snaps the window to a screen edge that lies within 15 pixels, checking full screen edges
        /// before working-area edges and left or top before right or bottom. It records dock type 1
        /// or 2 per axis, or 0 when there is no snap. For example, X = 8 on a screen starting at 0
        /// snaps to 0 with type 1.
        /// </summary>
        private void UpdateWindowDocking()
        {
            var.Window.WindowDockType = new Point(0, 0);
            var.Window.WindowInternalDock = false;

            Rectangle specifiedRect = Screen.GetBounds(this);
            Rectangle specifiedWorkingRect = Screen.GetWorkingArea(this);
            
            if (this.Location.X > specifiedRect.X - 15 && this.Location.X < specifiedRect.X + 15)
            {
                this.Location = new Point(specifiedRect.Left, this.Location.Y);
                var.Window.WindowDockType = new Point(1, var.Window.WindowDockType.Y);
                var.Window.WindowInternalDock = false;
            }
            else if (this.Location.X > specifiedWorkingRect.X - 15 && this.Location.X < specifiedWorkingRect.X + 15)
            {
                this.Location = new Point(specifiedWorkingRect.X, this.Location.Y);
                var.Window.WindowDockType = new Point(1, var.Window.WindowDockType.Y);
                var.Window.WindowInternalDock = true;
            }
            else if (this.Location.X + this.Bounds.Width > (specifiedRect.Width + specifiedRect.Left) - 15 && this.Location.X + this.Bounds.Width < (specifiedRect.Width + specifiedRect.Left) + 15)
            {
                this.Location = new Point((specifiedRect.Width + specifiedRect.Left) - this.Bounds.Width, this.Location.Y);
                var.Window.WindowDockType = new Point(2, var.Window.WindowDockType.Y);
                var.Window.WindowInternalDock = false;
            }
            else if (this.Location.X + this.Bounds.Width > (specifiedWorkingRect.Width + specifiedWorkingRect.Left) - 15 && this.Location.X + this.Bounds.Width < (specifiedWorkingRect.Width + specifiedWorkingRect.Left) + 15)
            {
                this.Location = new Point((specifiedWorkingRect.Width + specifiedWorkingRect.Left) - this.Bounds.Width, this.Location.Y);
                var.Window.WindowDockType = new Point(2, var.Window.WindowDockType.Y);
                var.Window.WindowInternalDock = true;
            }

            // WindowInternalDock is a single flag, so a vertical snap overwrites the value set by
            // the horizontal checks. Without a vertical snap, the horizontal value stays.
            if (this.Location.Y > specifiedRect.Y - 15 && this.Location.Y < specifiedRect.Y + 15)
            {
                this.Location = new Point(this.Location.X, specifiedRect.Y);
                var.Window.WindowDockType = new Point(var.Window.WindowDockType.X, 1);
                var.Window.WindowInternalDock = false;
            }
            else if (this.Location.Y > specifiedWorkingRect.Y - 15 && this.Location.Y < specifiedWorkingRect.Y + 15)
            {
                this.Location = new Point(this.Location.X, specifiedWorkingRect.Y);
                var.Window.WindowDockType = new Point(var.Window.WindowDockType.X, 1);
                var.Window.WindowInternalDock = true;
            }
            else if (this.Location.Y + this.Bounds.Height > (specifiedRect.Height + specifiedRect.Top) - 15 && this.Location.Y + this.Bounds.Height < (specifiedRect.Height + specifiedRect.Top) + 15)
            {
                this.Location = new Point(this.Location.X, (specifiedRect.Height + specifiedRect.Top) - this.Bounds.Height);
                var.Window.WindowDockType = new Point(var.Window.WindowDockType.X, 2);
                var.Window.WindowInternalDock = false;
            }
            else if (this.Location.Y + this.Bounds.Height > (specifiedWorkingRect.Height + specifiedWorkingRect.Top) - 15 && this.Location.Y + this.Bounds.Height < (specifiedWorkingRect.Height + specifiedWorkingRect.Top) + 15)
            {
                this.Location = new Point(this.Location.X, (specifiedWorkingRect.Height + specifiedWorkingRect.Top) - this.Bounds.Height);
                var.Window.WindowDockType = new Point(var.Window.WindowDockType.X, 2);
                var.Window.WindowInternalDock = true;
            }
        }

        /// <summary>
        /// Detaches the tray context menu while a dialog is open (true) and restores setMenu
        /// afterwards (false). Calls must come in pairs.
        /// </summary>
        private void DialogPrep(bool isBefore)
        {
            if (isBefore == true) notifyIcon.ContextMenuStrip = null;
            else notifyIcon.ContextMenuStrip = setMenu;
        }

        /// <summary>
        /// Asks for a name until the user enters a valid one or cancels. Cancelling returns an
        /// empty string. The tray menu is restored on both exits.
        /// </summary>
        private string TxtBox(string phrase, string title, string defaultText)
        {
            DialogPrep(true);

            bool error;
            string output = "";

            while (true)
            {
                error = false;

                InputBoxResult msgIn;
                msgIn = InputBox.Show(phrase, title, defaultText);
                if (msgIn.OK == true)
                {
                    // Only an empty string or a single space is rejected here. Other whitespace is
                    // left to IsValidSystemName.
                    if (msgIn.Text == "" || msgIn.Text == " ")
                    {
                        msgBox = new MsgBox(lang.Text("PleaseInsertName"), lang.Text("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning, this.Visible);
                        msgBox.ShowDialog(this);
                        error = true;
                    }
                    else
                    {
                        output = msgIn.Text;
                    }
                }
                else
                {
                    output = "";
                }

                if (error == false)
                {
                    error = false;

                    if (output == "")
                    {
                        DialogPrep(false);
                        return "";
                    }

                    // A name that fails the system-name check shows a warning and the prompt is
                    // shown again.
                    if (!met.Utility.IsValidSystemName(output))
                    {
                        error = true;
                        msgBox = new MsgBox(lang.Text("InvalidCharacter"), lang.Text("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning, this.Visible);
                        msgBox.ShowDialog(this);
                    }

                    if (!error)
                    {
                        break;
                    }
                }
            }

            DialogPrep(false);
            return output;
        }

        /// <summary>
        /// When saveAsDefault is true, it copies the user's program key to the Default key under
        /// the local machine and the root folder to ProgramPath\Default. When false, it copies the
        /// other way. Writing to the local machine hive normally needs administrator rights. The
        /// result reflects the registry copy, and any exception gives false.
        /// </summary>
        private bool CopyDefaultProfile(bool saveAsDefault)
        {
            bool status = true;

            try
            {
                string sourcePath = null;
                string destinationPath = null;

                if (saveAsDefault == true)
                {
                    sourcePath = iconList.RootPath;
                    destinationPath = var.Path.ProgramPath + "\\Default";
                    status = met.Utility.CopyKeyTree(Registry.CurrentUser, Registry.LocalMachine, var.Path.ProgramKey, var.Path.ProgramKey + "\\Default", true);
                }
                else
                {
                    sourcePath = var.Path.ProgramPath + "\\Default";
                    destinationPath = iconList.RootPath;
                    status = met.Utility.CopyKeyTree(Registry.LocalMachine, Registry.CurrentUser, var.Path.ProgramKey + "\\Default", var.Path.ProgramKey, true);
                }
                met.Utility.CopyDirectoryTree(sourcePath, destinationPath, true);
            }
            catch (Exception)
            {
                status = false;
            }
            return status;
        }

        /// <summary>
        /// Removes a group's "Order" value when its folder holds no links and no subfolders. Each
        /// subkey is then kept and cleaned, or deleted if no folder matches it.
        /// </summary>
        private void CleanSubKeys(string groupPath)
        {
            if (Registry.CurrentUser.OpenSubKey(var.Path.RootKey + groupPath) == null) return;

            if (Registry.CurrentUser.OpenSubKey(var.Path.RootKey + groupPath).GetValue("Order") != null)
            {
                bool hasItems = false;

                // Only links count as items here; other files do not keep the order value.
                foreach (string item in Directory.GetFiles(iconList.RootPath + groupPath))
                {
                    if (met.Utility.IsLink(item))
                    {
                        hasItems = true;
                        break;
                    }
                }

                if (hasItems == false)
                {
                    foreach (string item in Directory.GetDirectories(iconList.RootPath + groupPath))
                    {
                        hasItems = true;
                        break;
                    }
                }

                if (hasItems == false) Registry.CurrentUser.OpenSubKey(var.Path.RootKey + groupPath, true).DeleteValue("Order", false);
            }

            // The subkey names and folders are read once before the loop, so deleting keys inside
            // it does not shift the indexes used.
            int subKeysCount = Registry.CurrentUser.OpenSubKey(var.Path.RootKey + groupPath).SubKeyCount;
            if (subKeysCount > 0)
            {
                string[] subKeys = Registry.CurrentUser.OpenSubKey(var.Path.RootKey + groupPath).GetSubKeyNames();
                string[] dirs = Directory.GetDirectories(iconList.RootPath + groupPath);

                // Subkeys with a matching folder are cleaned recursively. Subkeys without one are
                // deleted with their whole tree. A key matches its folder without regard to case,
                // as on Windows (Mono's registry gives key names in lower case).
                for (int i = 0; i < subKeysCount; i++)
                {
                    string dir = null;
                    foreach (string item in dirs)
                    {
                        if (string.Equals(Path.GetFileName(item), subKeys[i], StringComparison.OrdinalIgnoreCase))
                            dir = item;
                    }
                    if (dir != null)
                        CleanSubKeys("\\" + groupPath + "\\" + Path.GetFileName(dir));
                    else
                        Registry.CurrentUser.DeleteSubKeyTree(var.Path.RootKey + groupPath + "\\" + subKeys[i]);
                }
            }
        }

        /// <summary>
        /// Starts the cleaning at the program's root key itself.
        /// </summary>
        private void CleanKeysTree()
        {
            CleanSubKeys("");
        }

        /// <summary>
        /// Writes the same shell icon desktop.ini used for the root into a group folder, replacing
        /// any existing file, and marks the file hidden and the folder System so Windows applies
        /// it. All errors are ignored.
        /// </summary>
        private void SetDefaultIcon(string groupPath)
        {
            try
            {
                FileStream fs = new FileStream(iconList.RootPath + groupPath + "\\desktop.ini", FileMode.Create, FileAccess.Write);
                StreamWriter sw = new StreamWriter(fs);
                sw.WriteLine("[.ShellClassInfo]");
                sw.WriteLine("IconFile=%SystemRoot%\\system32\\SHELL32.dll");

                if (var.Product.OSVersion.Major >= 6) sw.WriteLine("IconIndex=3");
                else sw.WriteLine("IconIndex=19");

                sw.Close();

                File.SetAttributes(iconList.RootPath + groupPath + "\\desktop.ini", FileAttributes.Hidden | FileAttributes.System);
                File.SetAttributes(iconList.RootPath + groupPath, FileAttributes.System);
            }
            catch (Exception) { }
        }
    }
}
