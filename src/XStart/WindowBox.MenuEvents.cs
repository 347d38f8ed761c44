/*
 * Handles the clicks of the main settings menu, the context menu over icons and the menu for the
 * current group, plus the tick of the auto-update timer. Items live as files and folders under
 * iconList.RootPath + iconList.GroupPath, and a group's registry key under var.Path.RootKey +
 * GroupPath is renamed or removed along with its folder. After a change, a handler refreshes with
 * UpdateList, UpdateAll or UpdateAndCleanAll. It also calls SetOrderItems when the group keeps a
 * custom order, which shows as an "Order" registry value or as IsSortByName() being false.
 * Settings persist through WriteSettings under a named key, most message boxes are wrapped in
 * paired DialogPrep(true)/DialogPrep(false) calls, and most file work falls back to UpdateAll when
 * it throws.
 */
namespace XStart {
 using System.Drawing;
 using System.Diagnostics;
 using System.Windows.Forms;
 using System.ComponentModel;
 using Microsoft.Win32;
 using System.IO;
 using System;
 using Lordero.Dialogs.MsgBoxEx;
 using Lordero.Dialogs.ChangeIconBoxEx;
 using Lordero.Dialogs.ShortcutKeyBoxEx;
 using Lordero.Components.ShortcutEx;
 using Lordero.Components.ContextMenuStripEx;


 partial class WindowBox
    {

        #region "Events"

        #region "Menu Events"

        /// <summary>
        /// Switches to normal icons (IconsSize 0) and unchecks the large option, so the two items
        /// act as a radio pair. CalculateNowCel runs before the size changes. The window is then
        /// resized and marked as moved, the list is rebuilt and the choice is saved under "Icon
        /// Size".
        /// </summary>
        private void setSizeNormal_Click(System.Object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            iconList.CalculateNowCel();
            iconList.IconsSize = 0;
            setSizeNormal.Checked = true;
            setSizeLarge.Checked = false;
            SetWindowSize();
            var.Window.WindowChangedPos = true;
            UpdateList();
            UpdateWindow(true);
            WriteSettings("Icon Size");
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Mirror of setSizeNormal_Click with IconsSize 1. Only the size value and the two check
        /// states differ, so both handlers must change together.
        /// </summary>
        private void setSizeLarge_Click(System.Object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            iconList.CalculateNowCel();
            iconList.IconsSize = 1;
            setSizeNormal.Checked = false;
            setSizeLarge.Checked = true;
            SetWindowSize();
            var.Window.WindowChangedPos = true;
            UpdateList();
            UpdateWindow(true);
            WriteSettings("Icon Size");
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Each language item passes its own index to lang.SetLanguage: 0 here, then 1 to 5 for
        /// German, French, Spanish, Italian and Hungarian. UpdateLanguage then reapplies the texts.
        /// </summary>
        private void setLgEnglish_Click(System.Object sender, System.EventArgs e)
        {
            lang.SetLanguage(0);
            UpdateLanguage();
        }

        private void setLgGerman_Click(System.Object sender, System.EventArgs e)
        {
            lang.SetLanguage(1);
            UpdateLanguage();
        }

        private void setLgFrench_Click(System.Object sender, System.EventArgs e)
        {
            lang.SetLanguage(2);
            UpdateLanguage();
        }

        private void setLgSpanish_Click(System.Object sender, System.EventArgs e)
        {
            lang.SetLanguage(3);
            UpdateLanguage();
        }

        private void setLgItalian_Click(System.Object sender, System.EventArgs e)
        {
            lang.SetLanguage(4);
            UpdateLanguage();
        }

        private void setLgHungarian_Click(System.Object sender, System.EventArgs e)
        {
            lang.SetLanguage(5);
            UpdateLanguage();
        }

        /// <summary>
        /// The check shows the current state, so a checked item passes false as the first argument
        /// to WriteAutoRun and an unchecked one passes true. WriteAutoRun is the call expected to
        /// update the check.
        /// </summary>
        private void setAutoRun_Click(System.Object sender, System.EventArgs e)
        {
            DialogPrep(true);
            if (setAutoRun.Checked)
            {
                WriteAutoRun(false, true);
            }
            else
            {
                WriteAutoRun(true, true);
            }
            DialogPrep(false);
        }

        /// <summary>
        /// The check is flipped here, not by the menu, and then stored under "Fading Effect". The
        /// three toggles below follow the same pattern with their own setting names.
        /// </summary>
        private void setFading_Click(System.Object sender, System.EventArgs e)
        {
            if (setFading.Checked)
            {
                setFading.Checked = false;
            }
            else
            {
                setFading.Checked = true;
            }
            WriteSettings("Fading Effect");
        }

        /// <summary>
        /// Whether the icon menu shows the "Open" submenu; iconMenu_Opening reads this check every
        /// time the menu opens.
        /// </summary>
        private void setOpenMenu_Click(System.Object sender, System.EventArgs e)
        {
            if (setOpenMenu.Checked)
            {
                setOpenMenu.Checked = false;
            }
            else
            {
                setOpenMenu.Checked = true;
            }
            WriteSettings("Open Menu");
        }
        
        /// <summary>
        /// Whether setExit_Click asks for confirmation; the exit dialog can also clear this check
        /// through its "don't show again" box.
        /// </summary>
        private void setExitWindow_Click(System.Object sender, System.EventArgs e)
        {
            if (setExitWindow.Checked)
            {
                setExitWindow.Checked = false;
            }
            else
            {
                setExitWindow.Checked = true;
            }
            WriteSettings("Exit Window");
        }

        private void setAutoUpdate_Click(System.Object sender, System.EventArgs e)
        {
            if (setAutoUpdate.Checked)
            {
                setAutoUpdate.Checked = false;
            }
            else
            {
                setAutoUpdate.Checked = true;
            }
            WriteSettings("Auto Check Updates");
        }

        /// <summary>
        /// Asks for confirmation, then reports success or failure based on the bool returned by
        /// CopyDefaultProfile(true). The wait cursor is shown only while the copy runs.
        /// </summary>
        private void setAsDefault_Click(System.Object sender, System.EventArgs e)
        {
            DialogPrep(true);
            msgBox = new MsgBox(lang.Text("SetSettingsAsDefaultQuestion"), lang.Text("SetSettingsAsDefault"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.Visible);
            if (msgBox.ShowDialog(this) == DialogResult.Yes)
            {
                this.Cursor = Cursors.WaitCursor;
                if (CopyDefaultProfile(true))
                {
                    msgBox = new MsgBox(lang.Text("EndOk"), lang.Text("SetSettingsAsDefault"), MessageBoxButtons.OK, MessageBoxIcon.Information, this.Visible);
                    msgBox.ShowDialog(this);
                }
                else
                {
                    msgBox = new MsgBox(lang.Text("EndNotOk"), lang.Text("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning, this.Visible);
                    msgBox.ShowDialog(this);
                }
                this.Cursor = Cursors.Default;
            }
            DialogPrep(false);
        }
        
        /// <summary>
        /// With confirmation on, the dialog is shown first and its "don't show again" box is read
        /// whatever the answer. A checked box clears setExitWindow and saves it even when the user
        /// then answers No.
        /// </summary>
        private void setExit_Click(System.Object sender, System.EventArgs e)
        {
            DialogPrep(true);
            if (setExitWindow.Checked)
            {
                msgBox = new MsgBox(lang.Text("ExitQuestion"), lang.Text("Exit"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.Visible, lang.Text("DontShowAgain"));
                msgBox.ShowDialog(this);
                if (msgBox.DisableWindow)
                {
                    setExitWindow.Checked = false;
                    WriteSettings("Exit Window");
                }
                if (msgBox.DialogResult == DialogResult.Yes)
                {
                    // On Yes the window is hidden and a running background worker is asked to
                    // cancel before the form closes and the application exits. CancelAsync only
                    // sets a request flag and does not wait.
                    WindowHide(true);
                    if (backgroundWorker.IsBusy)
                    {
                        backgroundWorker.CancelAsync();
                    }
                    this.Close();
                    Application.Exit();
                }
                else
                {
                    DialogPrep(false);
                }
            }
            else
            {
                // Without confirmation, control goes straight to Exit(), skipping the closing
                // DialogPrep(false).
                this.Exit();
            }
        }

        private void setShortcutKeys_Click(System.Object sender, System.EventArgs e)
        {
            DialogPrep(true);
            ShortcutKeyBox.Show(this.Visible, this.Handle);
            DialogPrep(false);
        }

        #region "Iconmenu Events"

        /// <summary>
        /// Runs each time the icon context menu opens. It turns off dragging, shows or hides the
        /// Open item and its separator from setOpenMenu, sets the sort check, and clears the Open
        /// submenu so that stale entries are not shown.
        /// </summary>
        private void iconMenu_Opening(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            iconList.DragDisable = true;
            if (setOpenMenu.Checked)
            {
                iconOpen.Visible = true;
                iconSep1.Visible = true;
            }
            else
            {
                iconOpen.Visible = false;
                iconSep1.Visible = false;
            }
            iconSort.Checked = IsSortByName();
            iconOpen.DropDown.Items.Clear();
            // Item actions are disabled when nothing is selected or the menu was opened over a
            // control other than "iconList". That also covers the case where a selection exists
            // but the click was elsewhere.
            if ((iconList.SelectedItems.Count == 0 || iconMenu.SourceControl.Name != "iconList"))
            {
                iconOpen.Enabled = false;
                iconCopy.Enabled = false;
                iconRename.Enabled = false;
                iconDelete.Enabled = false;
                iconChangeIcon.Enabled = false;
                iconProperties.Enabled = false;
            }
            else
            {
                iconOpen.Enabled = true;
                iconCopy.Enabled = true;
                iconRename.Enabled = true;
                iconDelete.Enabled = true;
                iconChangeIcon.Enabled = true;
                iconProperties.Enabled = true;
                if (setOpenMenu.Checked)
                {
                    // Only the first selected item is checked. Its path is root + group + "\" +
                    // item name, the same form every handler here uses for the selected item.
                    string subPath = this.iconList.RootPath + this.iconList.GroupPath + "\\" + this.iconList.Items[this.iconList.SelectedIndices[0]].Name;
                    // A submenu is offered only for a folder that holds at least one link file
                    // (tested with met.Utility.IsLink) or at least one subfolder. A plain file, or
                    // an empty folder, gets no submenu.
                    if (System.IO.Directory.Exists(subPath))
                    {
                        bool inc = false;
                        string[] files = Directory.GetFiles(subPath);
                        foreach (string file in files) {
                            if (met.Utility.IsLink(file))
                            {
                                inc = true;
                                break;
                            }
                        }
                        if (!inc)
                        {
                            string[] dirs = Directory.GetDirectories(subPath);
                            // The loop body runs at most once, so it just tests that dirs is not
                            // empty.
                            foreach (string dir in dirs) {
                                inc = true;
                                break;
                            }
                        }
                        if (inc)
                        {
                            // One empty placeholder item is enough to make the Open item show a
                            // submenu arrow. The real entries are built later by CreateOpenMenu in
                            // menuTimer_Tick.
                            this.iconOpen.DropDown.Items.Add("");
                        }
                    }

                }
            }
        }

        private void iconOpen_Click(System.Object sender, System.EventArgs e)
        {
            iconMenu.Close();
            IconListClick();
        }
        
        /// <summary>
        /// Hovering over Open closes any submenu that is showing and starts menuTimer. The submenu
        /// is built only if the pointer stays until the timer ticks.
        /// </summary>
        private void iconOpen_MouseEnter(System.Object sender, System.EventArgs e)
        {
            this.iconOpen.HideDropDown();
            this.menuTimer.Enabled = true;
            this.menuTimer.Start();
        }

        /// <summary>
        /// Leaving Open before the tick stops the timer, so CreateOpenMenu never runs for a brief
        /// pass over the item.
        /// </summary>
        private void iconOpen_MouseLeave(System.Object sender, System.EventArgs e)
        {
            this.menuTimer.Stop();
            this.menuTimer.Enabled = false;
        }

        /// <summary>
        /// Stops the timer first so the submenu is built once per hover. It then builds the submenu
        /// and opens it.
        /// </summary>
        private void menuTimer_Tick(System.Object sender, System.EventArgs e)
        {
            menuTimer.Stop();
            menuTimer.Enabled = false;
            CreateOpenMenu();
            iconOpen.ShowDropDown();
        }

        /// <summary>
        /// Renames the first selected item, either a group folder or a link file. Dragging is
        /// switched off first. The dialog repeats while the new name is already taken, and an empty
        /// name or an unchanged name leaves without any change.
        /// </summary>
        private void iconRename_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                iconList.DragType = Lordero.Components.IconListDragType.None;
                bool val = false;
                string newName = "";
                // Folders are renamed by their full name. For files, only the name without its
                // extension is edited, and the old extension is always kept.
                if (System.IO.Directory.Exists(iconList.RootPath + iconList.GroupPath + "\\" + iconList.SelectedItems[0].Name))
                {
                    string oldPath = iconList.RootPath + iconList.GroupPath + "\\" + iconList.SelectedItems[0].Name;
                    string oldName = System.IO.Path.GetFileName(oldPath);
                    do
                    {
                        val = false;
                        newName = TxtBox(lang.Text("InsertNewNameI"), lang.Text("RenameGroup"), oldName);
                        if (newName == "")
                        {
                            return;
                        }
                        else if (oldName == newName)
                        {
                            return;
                        }
                        else if (System.IO.Directory.Exists(iconList.RootPath + iconList.GroupPath + "\\" + newName))
                        {
                            val = true;
                            DialogPrep(true);
                            msgBox = new MsgBox(lang.Text("NameUsed"), lang.Text("RenameGroup"), MessageBoxButtons.OK, MessageBoxIcon.Warning, this.Visible);
                            msgBox.ShowDialog(this);
                            DialogPrep(false);
                        }
                    } while (val);
                    // The folder is moved first. The item's Name then gets the new name, and its
                    // Text is changed too only when icon captions are shown.
                    System.IO.Directory.Move(oldPath, iconList.RootPath + iconList.GroupPath + "\\" + newName);
                    if (iconList.IconText)
                    {
                        iconList.SelectedItems[0].Text = newName;
                    }
                    iconList.SelectedItems[0].Name = newName;
                    // The group's registry key under var.Path.RootKey is renamed to match the
                    // folder, so settings stored for it follow the new name.
                    met.Utility.RenameKey(Registry.CurrentUser, var.Path.RootKey + iconList.GroupPath + "\\" + oldName, var.Path.RootKey + iconList.GroupPath + "\\" + newName);
                    using (Microsoft.Win32.RegistryKey subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(var.Path.RootKey + iconList.GroupPath))
                    {
                        // Refresh choice: a current group with an "Order" value is re-stored with
                        // SetOrderItems, a key without it is reloaded by UpdateList, and a missing
                        // key rebuilds everything with UpdateAll.
                        if (subKey != null)
                        {
                            if (subKey.GetValue("Order") != null)
                            {
                                SetOrderItems();
                            }
                            else
                            {
                                UpdateList();
                            }
                        }
                        else
                        {
                            UpdateAll();
                        }
                    }
                }
                else
                {
                    // For a link such as "Editor.lnk", oldName is "Editor" and oldExt ".lnk". A
                    // new name "Notes" is tested and moved as "Notes.lnk", and that is also the
                    // new item Name.
                    string oldPath = iconList.RootPath + iconList.GroupPath + "\\" + iconList.SelectedItems[0].Name;
                    string oldName = Path.GetFileNameWithoutExtension(oldPath);
                    string oldExt = Path.GetExtension(oldPath);
                    do
                    {
                        val = false;
                        newName = TxtBox(lang.Text("InsertNewNameI"), lang.Text("RenameLink"), oldName);
                        if (newName == "")
                        {
                            return;
                        }
                        else if (oldName == newName)
                        {
                            return;
                        }
                        else if (File.Exists(iconList.RootPath + iconList.GroupPath + "\\" + newName + oldExt))
                        {
                            val = true;
                            DialogPrep(true);
                            msgBox = new MsgBox(lang.Text("NameUsed"), lang.Text("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning, this.Visible);
                            msgBox.ShowDialog(this);
                            DialogPrep(false);
                        }
                    } while (val);
                    File.Move(oldPath, iconList.RootPath + iconList.GroupPath + "\\" + newName + oldExt);
                    if (iconList.IconText)
                    {
                        iconList.SelectedItems[0].Text = newName;
                    }
                    iconList.SelectedItems[0].Name = newName + oldExt;
                    using (RegistryKey subKey = Registry.CurrentUser.OpenSubKey(var.Path.RootKey + iconList.GroupPath))
                    {
                        // Only a stored custom order is rewritten with the new name; a group sorted
                        // by name is reloaded in name order.
                        if (subKey != null && subKey.GetValue("Order") != null)
                        {
                            SetOrderItems();
                        }
                        else
                        {
                            UpdateList();
                        }
                    }
                }
            }
            catch (Exception)
            {
                UpdateAll();
            }
        }
        
        /// <summary>
        /// Deletes the first selected item after confirmation. The "xx" in the question text is
        /// replaced by the folder name, or for a link by its name without extension.
        /// </summary>
        private void iconDelete_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (System.IO.Directory.Exists(iconList.RootPath + iconList.GroupPath + "\\" + iconList.SelectedItems[0].Name))
                {
                    DialogPrep(true);
                    msgBox = new MsgBox(lang.Text("DeleteGroupQuestion").Replace("xx", iconList.SelectedItems[0].Name), lang.Text("DeleteGroup"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.Visible);
                    msgBox.ShowDialog(this);
                    DialogPrep(false);
                    if (msgBox.DialogResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        // On OS major versions below 5 the folder and its contents are removed
                        // with Directory.Delete(..., true). On later versions
                        // met.Explorer.DeleteFile is used.
                        if (var.Product.OSVersion.Major < 5)
                        {
                            System.IO.Directory.Delete(iconList.RootPath + iconList.GroupPath + "\\" + iconList.SelectedItems[0].Name, true);
                        }
                        else
                        {
                            met.Explorer.DeleteFile(iconList.RootPath + iconList.GroupPath + "\\" + iconList.SelectedItems[0].Name);
                        }
                        // The deleted group's stored order is removed through
                        // CheckDeleteOrderGroupKey, using the same path as the folder that was
                        // removed.
                        met.Utility.CheckDeleteOrderGroupKey(Registry.CurrentUser, var.Path.RootKey + iconList.GroupPath + "\\" + iconList.SelectedItems[0].Name);
                        UpdateAll();
                        // Re-storing the order is wrapped in its own empty catch, so an error
                        // there does not trigger a second UpdateAll from the outer handler.
                        try
                        {
                            if ((!IsSortByName()))
                            {
                                SetOrderItems();
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else
                {
                    DialogPrep(true);
                    msgBox = new MsgBox(lang.Text("DeleteLinkQuestion").Replace("xx", Path.GetFileNameWithoutExtension(iconList.SelectedItems[0].Name)), lang.Text("DeleteLink"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.Visible);
                    msgBox.ShowDialog(this);
                    DialogPrep(false);
                    if (msgBox.DialogResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (var.Product.OSVersion.Major < 5)
                        {
                            System.IO.File.Delete(iconList.RootPath + iconList.GroupPath + "\\" + iconList.SelectedItems[0].Name);
                        }
                        else
                        {
                            met.Explorer.DeleteFile(iconList.RootPath + iconList.GroupPath + "\\" + iconList.SelectedItems[0].Name);
                        }
                        UpdateAll();
                        try
                        {
                            if ((!IsSortByName()))
                            {
                                SetOrderItems();
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
                UpdateAll();
            }
        }
        
        /// <summary>
        /// With exactly one item selected, the new item is created inside that item's path.
        /// Otherwise it is created in the current group and then moved to where the mouse was
        /// pressed.
        /// </summary>
        private void iconNew_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (iconList.SelectedItems.Count == 1)
                {
                    if (!AddNewIcon(iconList.GroupPath + "\\" + iconList.SelectedItems[0].Name))
                    {
                        return;
                    }
                }
                else
                {
                    // The mouse-down point is read before AddNewIcon runs, and that saved point is
                    // used for the move.
                    Point mousePoint = iconList.MouseDownPosition;
                    if (!AddNewIcon(iconList.GroupPath))
                    {
                        return;
                    }
                    // For a name-sorted group, SetOrderItems runs before the list reloads. After
                    // UpdateList, SetOrderItems runs again and then the last item in the list is
                    // moved to the saved point.
                    if (IsSortByName())
                    {
                        SetOrderItems();
                    }
                    UpdateList();
                    SetOrderItems();
                    // MoveIcon runs with the Internal drag type and the type is set back to None
                    // afterwards. Both values are used as they are written.
                    iconList.DragType = Lordero.Components.IconListEx.DragTypes.Internal;
                    MoveIcon(iconList.Items.Count - 1, mousePoint);
                    iconList.DragType = Lordero.Components.IconListDragType.None;
                }
                // Both paths finish by recalculating how many items fit and redrawing the window.
                // The early returns when AddNewIcon fails skip this step.
                CalculateMaxItemsOnWindow();
                UpdateWindow();
            }
            catch (Exception)
            {
                UpdateAll();
            }
        }
        
        /// <summary>
        /// Puts the selected item's full path on the clipboard in FileDrop format, the same format
        /// a file copy uses in the shell, so it can be pasted as a file.
        /// </summary>
        private void iconCopy_Click(System.Object sender, System.EventArgs e)
        {
            string[] files = new string[1];
            IDataObject iData = new DataObject();
            files[0] = iconList.RootPath + iconList.GroupPath + "\\" + iconList.SelectedItems[0].Name;
            iData.SetData(DataFormats.FileDrop, files);
            Clipboard.SetDataObject(iData);
        }

        /// <summary>
        /// File drops are tried before text. Files go to AddIcons and text goes to AddUrlTextIcons.
        /// Each is placed either by the selected item or at the mouse-down point.
        /// </summary>
        private void iconPaste_Click(System.Object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                if (Clipboard.GetDataObject().GetDataPresent(DataFormats.FileDrop))
                {
                    if (iconList.SelectedItems.Count > 0)
                    {
                        // With a selection, the index is passed as a negative number. For example
                        // index 4 is passed as -4, and index 0 is first replaced by 11000 and so
                        // is passed as -11000, because negating 0 would still give 0.
                        int oldIndex = iconList.SelectedIndices[0];
                        if (oldIndex == 0)
                        {
                            oldIndex = 11000;
                        }
                        oldIndex = oldIndex * -1;
                        AddIcons((string[])Clipboard.GetDataObject().GetData(DataFormats.FileDrop), oldIndex);
                    }
                    else
                    {
                        AddIcons((string[])Clipboard.GetDataObject().GetData(DataFormats.FileDrop), iconList.MouseDownPosition);
                    }
                }
                else if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
                {
                    if (iconList.SelectedItems.Count > 0)
                    {
                        int oldIndex = iconList.SelectedIndices[0];
                        if (oldIndex == 0)
                        {
                            oldIndex = 11000;
                        }
                        oldIndex = oldIndex * -1;
                        AddUrlTextIcons((string)Clipboard.GetDataObject().GetData(DataFormats.Text), "", oldIndex);
                    }
                    else
                    {
                        AddUrlTextIcons((string)Clipboard.GetDataObject().GetData(DataFormats.Text), "", iconList.MouseDownPosition);
                    }
                }
            }
            catch (Exception)
            {
                UpdateAll();
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Lets the user choose a new icon for the selected item. Folders keep it in desktop.ini,
        /// .lnk files in the shortcut, and .url files in the file itself. Files with any other
        /// extension are not changed.
        /// </summary>
        private void iconChangeIcon_Click(System.Object sender, System.EventArgs e)
        {
            DialogPrep(true);
            try
            {
                if (System.IO.Directory.Exists(iconList.RootPath + iconList.GroupPath + "\\" + iconList.SelectedItems[0].Name))
                {
                    string subPath = iconList.RootPath + iconList.GroupPath + "\\" + iconList.SelectedItems[0].Name;
                    // Defaults for a folder that has no icon entries; values read from an existing
                    // desktop.ini replace them.
                    string iconFile = "%SystemRoot%\\system32\\SHELL32.dll";
                    int iconIndex = 3;
                    #region "desktop.ini"
                    //DESKTOP.INI
                    if (File.Exists(subPath + "\\desktop.ini"))
                    {
                        try
                        {
                            FileStream fs;
                            StreamReader sr;
                            using (fs = new FileStream(subPath + "\\desktop.ini", FileMode.Open, System.IO.FileAccess.Read))
                            {
                                sr = new StreamReader(fs);
                                string line = " ";
                                do
                                {
                                    line = sr.ReadLine();
                                    if (line != null)
                                    {
                                        // Keys are matched without regard to case. Substring(10)
                                        // skips "IconIndex=" and Substring(9) skips "IconFile=". A
                                        // value that int.Parse rejects ends the reading in the
                                        // empty catch, and the values read up to then are kept.
                                        if (line.ToLower().StartsWith("iconindex"))
                                        {
                                            iconIndex = int.Parse(line.Substring(10));
                                        }
                                        if (line.ToLower().StartsWith("iconfile"))
                                        {
                                            iconFile = line.Substring(9);
                                        }
                                    }
                                } while (!(line == null));
                                sr.Close();
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    #endregion
                    ChangeIconBox cIconBox = new ChangeIconBox(null, iconFile, iconIndex, 0);
                    if (cIconBox.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        iconFile = cIconBox.IconFile;
                        iconIndex = cIconBox.IconIndex;
                        // If the chosen file is shell32.dll or url.dll in the system folder, it is
                        // stored in the %SystemRoot% form used for the defaults. For example, with
                        // a system folder of C:\Windows\System32,
                        // "c:\windows\system32\shell32.dll" becomes
                        // "%SystemRoot%\system32\SHELL32.dll".
                        if (iconFile.ToLower() == (System.Environment.GetFolderPath(System.Environment.SpecialFolder.System).ToLower() + "\\shell32.dll"))
                        {
                            iconFile = "%SystemRoot%\\system32\\SHELL32.dll";
                        }
                        else if (iconFile.ToLower() == (System.Environment.GetFolderPath(System.Environment.SpecialFolder.System).ToLower() + "\\url.dll"))
                        {
                            iconFile = "%SystemRoot%\\system32\\URL.dll";
                        }
                        #region "desktop.ini"
                        //DESKTOP.INI
                        if (File.Exists(subPath + "\\desktop.ini"))
                        {
                            // An existing desktop.ini is reset to Archive only before it is
                            // rewritten, because FileMode.Create fails on a file marked hidden.
                            File.SetAttributes(subPath + "\\desktop.ini", System.IO.FileAttributes.Archive);
                        }
                        try
                        {
                            FileStream fs;
                            StreamWriter sw;
                            // The file is rebuilt from scratch, so only the [.ShellClassInfo]
                            // section with the IconFile and IconIndex lines remains in it.
                            using (fs = new FileStream(subPath + "\\desktop.ini", FileMode.Create, System.IO.FileAccess.Write))
                            {
                                sw = new StreamWriter(fs);
                                sw.WriteLine("[.ShellClassInfo]");
                                sw.WriteLine("IconFile=" + iconFile);
                                sw.WriteLine("IconIndex=" + iconIndex);
                                sw.Close();
                                fs.Close();
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // The ini is marked Hidden and System, and the folder is marked System,
                        // which the shell requires before it reads a folder's desktop.ini.
                        File.SetAttributes(subPath + "\\desktop.ini", System.IO.FileAttributes.Hidden | System.IO.FileAttributes.System);
                        File.SetAttributes(subPath, System.IO.FileAttributes.System);
                        #endregion
                        UpdateList();
                        // After the list is reloaded, on OS major version 6 or later, xstart.exe
                        // is started again with "-restart", plus "-show" when the window is
                        // visible.
                        if (var.Product.OSVersion.Major >= 6)
                        {
                            if (this.Visible)
                            {
                                Process.Start(var.Path.ProgramPath + "\\xstart.exe", "-restart -show");
                            }
                            else
                            {
                                Process.Start(var.Path.ProgramPath + "\\xstart.exe", "-restart");
                            }                            
                        }
                    }
                    cIconBox.Close();
                    cIconBox = null;
                }
                else
                {
                    string subPath = iconList.RootPath + iconList.GroupPath + "\\" + iconList.SelectedItems[0].Name;
                    string ext = Path.GetExtension(subPath);
                    if (ext == ".lnk")
                    {
                        ShellLink link = new ShellLink();
                        try
                        {
                            link.Open(subPath);
                            ChangeIconBox cIconBox = null;
                            // A shortcut with no icon path of its own opens the dialog on its
                            // target at index 0. Otherwise the dialog opens on the stored icon
                            // file and index.
                            if (link.IconPath.Length > 0)
                            {
                                cIconBox = new ChangeIconBox(link.Target, link.IconPath, link.IconIndex);
                            }
                            else
                            {
                                cIconBox = new ChangeIconBox(link.Target, link.Target, 0);
                            }
                            // The shortcut is saved and the list reloaded only after OK. Any error
                            // while opening or saving shows the RunError message and changes
                            // nothing else.
                            if (cIconBox.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                            {
                                link.IconPath = cIconBox.IconFile;
                                link.IconIndex = cIconBox.IconIndex;
                                link.Save();
                                UpdateList();
                            }
                            link.Dispose();
                            cIconBox.Close();
                            cIconBox = null;
                        }
                        catch (Exception)
                        {
                            msgBox = new MsgBox(lang.Text("RunError"), lang.Text("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning, this.Visible);
                            msgBox.ShowDialog(this);
                        }
                    }
                    else if (ext == ".url")
                    {
                        // Defaults for a .url file: url.dll at index 0 and a single-space URL,
                        // which are used when the file has no such lines.
                        string url = " ";
                        string iconFile = "%SystemRoot%\\system32\\URL.dll";
                        int iconIndex = 0;
                        if (File.Exists(subPath))
                        {
                            FileStream fs;
                            StreamReader sr;
                            try
                            {
                                using (fs = new FileStream(subPath, FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    sr = new StreamReader(fs);

                                    string line = " ";
                                    do
                                    {
                                        line = sr.ReadLine();
                                        if (line != null)
                                        {
                                            // Substring(4) drops "URL=". Any line whose start
                                            // matches "url" without regard to case is read this
                                            // way, and the last match wins.
                                            if (line.ToLower().StartsWith("url"))
                                            {
                                                url = line.Substring(4);
                                            }
                                            if (line.ToLower().StartsWith("iconindex"))
                                            {
                                                iconIndex = int.Parse(line.Substring(10));
                                            }
                                            if (line.ToLower().StartsWith("iconfile"))
                                            {
                                                iconFile = line.Substring(9);
                                            }
                                        }
                                    } while (!(line == null));
                                    sr.Close();
                                }
                            }
                            catch (Exception)
                            {
                            }

                            ChangeIconBox cIconBox = new ChangeIconBox(null, iconFile, iconIndex, 1);
                            if (cIconBox.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                            {
                                iconFile = cIconBox.IconFile;
                                iconIndex = cIconBox.IconIndex;
                                if (iconFile.ToLower() == (System.Environment.GetFolderPath(System.Environment.SpecialFolder.System).ToLower() + "\\shell32.dll"))
                                {
                                    iconFile = "%SystemRoot%\\system32\\SHELL32.dll";
                                }
                                else if (iconFile.ToLower() == (System.Environment.GetFolderPath(System.Environment.SpecialFolder.System).ToLower() + "\\url.dll"))
                                {
                                    iconFile = "%SystemRoot%\\system32\\URL.dll";
                                }
                                try
                                {
                                    StreamWriter sw;
                                    // The file is rewritten with only the [InternetShortcut]
                                    // header, the URL and, when not the default, the two icon
                                    // lines. Any other lines in the file are dropped.
                                    using (fs = new FileStream(subPath, FileMode.Create, System.IO.FileAccess.Write))
                                    {
                                        sw = new StreamWriter(fs);
                                        sw.WriteLine("[InternetShortcut]");
                                        sw.WriteLine("URL=" + url);
                                        // The icon entries are written only when they differ from the
                                        // default, url.dll at index 0. The comparison uses the
                                        // %SystemRoot% form the path was given above.
                                        if (iconIndex != 0 || iconFile != "%SystemRoot%\\system32\\URL.dll")
                                        {
                                            sw.WriteLine("IconIndex=" + iconIndex);
                                            sw.WriteLine("IconFile=" + iconFile);
                                        }
                                        sw.Close();
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                UpdateList();
                            }
                            cIconBox.Close();
                            cIconBox = null;
                        }
                    }
                }
            }
            catch (Exception)
            {
                UpdateAll();
            }
            this.DialogPrep(false);
        }
        
        /// <summary>
        /// Opens the shell properties dialog for the selected item's full path and then hides the
        /// window.
        /// </summary>
        private void iconProperties_Click(System.Object sender, System.EventArgs e)
        {
            met.Explorer.FilePropertiesDialog(iconList.RootPath + iconList.GroupPath + "\\" + iconList.SelectedItems[0].Name);
            WindowHide();
        }

        /// <summary>
        /// Sort by name: removes the group's stored order through CheckDeleteOrderGroupKey and
        /// reloads. iconMenu_Opening reads the resulting state back through IsSortByName for the
        /// check.
        /// </summary>
        private void iconSort_Click(System.Object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            met.Utility.CheckDeleteOrderGroupKey(Registry.CurrentUser, var.Path.RootKey + iconList.GroupPath);
            UpdateList();
            this.Cursor = Cursors.Default;
        }

        #endregion "IconMenu"

        #region "Groupmenu"

        /// <summary>
        /// The delete item is disabled at the root, so only subgroups can be deleted from this
        /// menu. Dragging is switched off here as well.
        /// </summary>
        private void groupMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            iconList.DragDisable = true;
            if (iconList.IsRoot)
            {
                groupDelete.Enabled = false;
            }
            else
            {
                groupDelete.Enabled = true;
            }
        }

        private void groupHide_Click(System.Object sender, System.EventArgs e)
        {
            WindowHide(true);
        }

        /// <summary>
        /// Creates an item in the current group, rebuilds everything, and then re-stores the order
        /// only when the group is not sorted by name.
        /// </summary>
        private void groupNew_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                AddNewIcon(iconList.GroupPath);
                UpdateAll();
                if ((!IsSortByName()))
                {
                    SetOrderItems();
                }
            }
            catch (Exception)
            {
                UpdateAll();
            }
        }

        /// <summary>
        /// At the root, only the display name changes: iconList.RootName is set, the title is
        /// refreshed and "Root Name" is saved, and no folder is moved.
        /// </summary>
        private void groupRename_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                string newName = "";
                if (iconList.IsRoot)
                {
                    string oldName = iconList.RootName;
                    newName = TxtBox(lang.Text("InsertNewNameI"), lang.Text("Rename"), oldName);
                    if (newName == "")
                    {
                        return;
                    }
                    else if (oldName == newName)
                    {
                        return;
                    }
                    iconList.RootName = newName;
                    iconList.CalculateNowCel();
                    UpdateWindowTitle();
                    WriteSettings("Root Name");
                }
                else
                {
                    // oldParent is GroupPath up to its last backslash. For "\Games\Old" it is
                    // "\Games"; for "\Old" it is the empty string, so the parent is the root
                    // folder.
                    string oldName = System.IO.Path.GetFileName(iconList.RootPath + iconList.GroupPath);
                    string oldParent = iconList.GroupPath.Substring(0, iconList.GroupPath.LastIndexOf('\\'));
                    bool val = false;
                    do
                    {
                        val = false;
                        newName = TxtBox(lang.Text("InsertNewNameI"), lang.Text("RenameGroup"), oldName);
                        if (newName == "")
                        {
                            return;
                        }
                        else if (oldName == newName)
                        {
                            return;
                        }
                        else if (System.IO.Directory.Exists(iconList.RootPath + oldParent + "\\" + newName))
                        {
                            val = true;
                            DialogPrep(true);
                            msgBox = new MsgBox(lang.Text("NameUsed"), lang.Text("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning, this.Visible);
                            msgBox.ShowDialog(this);
                            DialogPrep(false);
                        }
                    } while (val);
                    // The folder and its registry key are moved first. GroupPath and GroupName are
                    // then pointed at the new name, so that the list stays on the renamed group.
                    System.IO.Directory.Move(iconList.RootPath + iconList.GroupPath, iconList.RootPath + oldParent + "\\" + newName);
                    met.Utility.RenameKey(Registry.CurrentUser, var.Path.RootKey + iconList.GroupPath, var.Path.RootKey + oldParent + "\\" + newName);
                    iconList.GroupPath = oldParent + "\\" + newName;
                    iconList.GroupName = newName;
                    RegistryKey subKey = Registry.CurrentUser.OpenSubKey(var.Path.RootKey + oldParent);
                    if (subKey != null && subKey.GetValue("Order") != null)
                    {
                        // The parent's Order value is a single string, and the old name's entry
                        // (between '>' separators) is replaced in it by text. This keeps the group
                        // in its place in the custom order.
                        string oldOrder = (string)subKey.GetValue("Order");
                        subKey.Close();
                        subKey = Registry.CurrentUser.OpenSubKey(var.Path.RootKey + oldParent, true);
                        // Example: with Order "A>B>" and a rename of A to X, the value becomes
                        // ">A>B>", then ">X>B>", then "X>B>" after Substring(1). The added '>'
                        // lets the first entry match like the others.
                        subKey.SetValue("Order", (">" + oldOrder).Replace(">" + oldName + ">", ">" + newName + ">").Substring(1));
                    }
                    // Covers the key being open but having no "Order" value, and the key reopened
                    // for writing after the replacement.
                    if (subKey != null)
                    {
                        subKey.Close();
                    }
                    iconList.CalculateNowCel();
                    UpdateWindowTitle();
                }
            }
            catch (Exception)
            {
               UpdateAll();
            }
        }

        /// <summary>
        /// Deletes the group now shown, only below the root. On OS major versions below 5 it uses a
        /// recursive Directory.Delete and on later versions met.Explorer.DeleteFile, and it also
        /// removes the group's stored order.
        /// </summary>
        private void groupDelete_Click(System.Object sender, System.EventArgs e)
        {
            DialogPrep(true);
            try
            {
                if (iconList.IsRoot == false)
                {
                    msgBox = new MsgBox(lang.Text("DeleteGroupQuestion").Replace("xx", System.IO.Path.GetFileName(iconList.GroupPath)), lang.Text("DeleteGroup"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, Visible);
                    if (msgBox.ShowDialog(this) == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (var.Product.OSVersion.Major < 5)
                        {
                            System.IO.Directory.Delete(iconList.RootPath + iconList.GroupPath, true);
                        }
                        else
                        {
                            met.Explorer.DeleteFile(iconList.RootPath + iconList.GroupPath);
                        }
                        met.Utility.CheckDeleteOrderGroupKey(Registry.CurrentUser, var.Path.RootKey + iconList.GroupPath);
                        // The view then moves to the parent group. For "\Games\Old", GroupPath
                        // becomes "\Games" and GroupName "Games".
                        iconList.GroupPath = iconList.GroupPath.Substring(0, iconList.GroupPath.LastIndexOf('\\'));
                        iconList.GroupName = System.IO.Path.GetFileName(iconList.GroupPath);
                        UpdateAll();
                    }
                }
            }
            catch (Exception)
            {
                UpdateAll();
            }
            this.DialogPrep(false);
        }
        
        /// <summary>
        /// Process.Start on a folder path opens that folder in the shell. The window is hidden
        /// after that, and a failure rebuilds the view.
        /// </summary>
        private void groupOpenFolder_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                Process.Start(iconList.RootPath + iconList.GroupPath);
                WindowHide();
            }
            catch (Exception)
            {
                UpdateAll();
            }
        }

        /// <summary>
        /// Rebuilds the view through UpdateAndCleanAll behind a wait cursor.
        /// </summary>
        private void groupRefresh_Click(System.Object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            UpdateAndCleanAll();
            this.Cursor = Cursors.Default;
        }

        #endregion "GroupMenu"
        #endregion "Menu Events"
        #region "Background Workers"

        //Auto Update Timer
        private void autoUpdateTimer_Tick(System.Object sender, System.EventArgs e)
        {
            // The timer is stopped on every tick, so each tick is a single shot. An interval of
            // 60000 ms refreshes the notify icon and starts the background worker, and any other
            // interval calls Exit().
            this.autoUpdateTimer.Stop();
            this.autoUpdateTimer.Enabled = false;
            if (this.autoUpdateTimer.Interval == 60000)
            {
                UpdateNotifyIcon();
                backgroundWorker.RunWorkerAsync();
            }
            else
            {
                Exit();
            }
        }


        #endregion
        #endregion
    }

}
