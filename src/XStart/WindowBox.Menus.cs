/*
 * Builds the window's cascading menus from the group folder tree under iconList.RootPath and
 * handles their clicks: the open menu, the buttons menu and the default-window menu. Each builder
 * clears its target, reads names through GetItemsName, and recurses into subfolders, storing a
 * path in each item's Name. The shared click handlers later read that Name back to launch a file
 * or switch iconList.GroupPath and GroupName. The file also creates new group folders with a
 * desktop.ini icon, toggles the Run registry entry, gates set-menu items by OS version and trial
 * state, reports update checks, and applies colour and icon-text settings through WriteSettings.
 */
#region Namespaces

	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.IO;
	using System.Security.Principal;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using Lordero.Components.ShortcutEx;
	using Lordero.Dialogs.MsgBoxEx;
	using Lordero.Dialogs.ProxyBoxEx;
	using Shell32;
	
#endregion

namespace XStart
{
	public partial class WindowBox 
		: Form
	{
		#region Add New Icon
		
			/// <summary>
			/// Creates a new group folder under groupPath (relative to RootPath, e.g. "\Tools") and
			/// returns true, or returns false when the user gives an empty name; nothing is created
			/// in that case.
			/// </summary>
			private bool AddNewIcon(string groupPath)
			{
				bool exists = false;
				string name = "";

				// Keeps prompting until the typed name does not match an existing folder, showing
				// a NameUsed message after each clash.
				do
				{
					exists = false;
					name = TxtBox(lang.Text("InsertNameI"), lang.Text("NewGroup"), "");
					
					if (name == "")
						return false;
					if (Directory.Exists(iconList.RootPath + groupPath + @"\" + name))
					{
						exists = true;
						DialogPrep(true);
						msgBox = new MsgBox(lang.Text("NameUsed"), lang.Text("Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this.Visible);
						msgBox.ShowDialog(this);
						DialogPrep(false);
					}
				} while (exists);
				
				Directory.CreateDirectory(iconList.RootPath + groupPath + @"\" + name);
				
				// Resets an existing desktop.ini to plain Archive so that it can be recreated with
				// FileMode.Create, which otherwise fails on a hidden or system file.
				if (File.Exists(iconList.RootPath + groupPath + @"\" + name + @"\desktop.ini")) 
					File.SetAttributes(iconList.RootPath + groupPath + @"\" + name + @"\desktop.ini", FileAttributes.Archive);
				
				FileStream file = null;
				try
				{
					file = new FileStream(iconList.RootPath + groupPath + @"\" + name + @"\desktop.ini", FileMode.Create, FileAccess.Write);
					StreamWriter sw = new StreamWriter(file);
					sw.WriteLine("[.ShellClassInfo]");
					sw.WriteLine(@"IconFile=%SystemRoot%\system32\SHELL32.dll");
                    // The icon index written depends only on whether the OS major version is 6 or
                    // higher.
                    if (var.Product.OSVersion.Major >= 6)
                        sw.WriteLine("IconIndex=3");
                    else
                        sw.WriteLine("IconIndex=19");
					sw.Close();
				}
				catch (Exception) { if (file != null) file.Close(); }
				
				// The shell reads desktop.ini only when the folder is marked System, so both
				// attribute calls are needed for the custom folder icon to show.
				File.SetAttributes(iconList.RootPath + groupPath + @"\" + name + @"\desktop.ini", FileAttributes.Hidden | FileAttributes.System);
				File.SetAttributes(iconList.RootPath + groupPath + @"\" + name, FileAttributes.System);
				
				return true;
			}
			
		#endregion
		
		#region Create Open Menu
		
			/// <summary>
			/// Fills menuItem with one entry per name in the group folder and recurses into
			/// subfolders. Shortcut (.lnk) and .url entries store their full rooted file path in
			/// Name. Folder entries store the group-relative path without its leading backslash.
			/// For example, with groupPath "\Tools" and folder "Net", Name becomes "Tools\Net".
			/// openSubMenu_Click tells the kinds apart by whether Name is rooted. An entry matching
			/// no branch keeps an empty Name, which the click handler treats as the root group.
			/// </summary>
			public void CreateSubOpenMenu(string groupPath, ToolStripMenuItem menuItem)
			{
				menuItem.DropDownItems.Clear();
				
				ToolStripItem[] newIcons;
				
				if (Directory.Exists(iconList.RootPath + groupPath))
				{
					string[] items = GetItemsName(groupPath, false);
					
					int itemIndex = 0;
					newIcons = new ToolStripItem[items.Length];
					
					foreach (string itemName in items)
					{
						ToolStripMenuItem subMenu = new ToolStripMenuItem();
						
						// MergeIndex follows the position of the entry in newIcons, so the order
						// of GetItemsName is kept.
						subMenu.MergeIndex = itemIndex;
						
						string itemType = Path.GetExtension(itemName).ToLower();
						
						if (itemType == ".lnk")
						{
							subMenu.Name = iconList.RootPath + groupPath + @"\" + itemName;
							subMenu.Text = Path.GetFileNameWithoutExtension(itemName);

                            try
                            {
                                ShellLink newIcon = new ShellLink();
                                newIcon.Open(subMenu.Name);
                                // The shortcut's own small icon is preferred; its handle is
                                // released after ToBitmap copies it, and a FileIcon(0, false)
                                // image is used when the shortcut gives none.
                                if (newIcon.SmallIconHandle != IntPtr.Zero)
                                {
                                    subMenu.Image = Icon.FromHandle(newIcon.SmallIconHandle).ToBitmap();
                                    newIcon.DisposeIconHandle();
                                }
                                else
                                {
                                    FileIcon dImage = new FileIcon(0, false);
                                    if (dImage.GetIconHandle != IntPtr.Zero)
                                        subMenu.Image = Icon.FromHandle(dImage.GetIconHandle).ToBitmap();
                                    dImage.Dispose();
                                }
                                newIcon.Dispose();
                            }
                            catch (Exception) { }
						}
						else if (itemType == ".url")
						{
							subMenu.Name = iconList.RootPath + groupPath + @"\" + itemName;
							subMenu.Text = Path.GetFileNameWithoutExtension(itemName);
							
							try
							{
								// Tries FileIcon(0, true) first and falls back to FileIcon(0,
								// false) when that yields no handle.
								FileIcon fileImage = new FileIcon(0, true);
								if (fileImage.GetIconHandle == IntPtr.Zero)
									fileImage = new FileIcon(0, false);
								if (fileImage.GetIconHandle != IntPtr.Zero)
									subMenu.Image = Icon.FromHandle(fileImage.GetIconHandle).ToBitmap();
								fileImage.Dispose();
							}
							catch (Exception) { }
						}
                        else if (Directory.Exists(iconList.RootPath + groupPath + @"\" + itemName))
						{
							// Name is set only when groupPath is non-empty; CreateOpenMenu always
							// passes a path that starts with a backslash, so Substring(1) strips
							// just that character.
							if (groupPath.Length > 0)
                                subMenu.Name = groupPath.Substring(1) + @"\" + itemName;
							subMenu.Text = itemName;

                            try
                            {
                                FileIcon dImage = new FileIcon(iconList.RootPath + groupPath + @"\" + itemName);
                                if (dImage.GetIconHandle == IntPtr.Zero)
                                    dImage = new FileIcon(0, false);
                                if (dImage.GetIconHandle != IntPtr.Zero)
                                    subMenu.Image = Icon.FromHandle(dImage.GetIconHandle).ToBitmap();
                                dImage.Dispose();
                            }
                            catch (Exception) { }

                            // Recursion builds the whole subtree at once, so opening a deep folder
                            // tree costs one directory read per folder.
                            CreateSubOpenMenu(groupPath + @"\" + itemName, subMenu);
						}
						
						subMenu.Click += new EventHandler(openSubMenu_Click);
						newIcons[itemIndex] = subMenu;
						
						itemIndex++;
					}
					
					menuItem.DropDownItems.AddRange(newIcons);
				}
			}
			
			/// <summary>
			/// Rebuilds the iconOpen submenu for the first selected icon, which is treated as a
			/// subfolder of the current group; it requires at least one selected index, or indexing
			/// SelectedIndices[0] throws.
			/// </summary>
			private void CreateOpenMenu()
			{
				this.Cursor = Cursors.WaitCursor;
				
				iconOpen.DropDownItems.Clear();
				
				CreateSubOpenMenu(iconList.GroupPath + @"\" + iconList.Items[iconList.SelectedIndices[0]].Name, iconOpen);
				
				this.Cursor = Cursors.Default;
			}
			
		#endregion
		
		#region Open Menu Click
		
			/// <summary>
			/// Dispatches on the Name stored by the menu builders. An empty Name returns to the
			/// root group. A rooted path is launched. Anything else is treated as a folder path
			/// relative to RootPath and becomes the current group.
			/// </summary>
			private void openSubMenu_Click(object sender, EventArgs e)
			{
				ToolStripMenuItem clickedMenu = (ToolStripMenuItem)sender;
				
				// The context menu is closed first so that it does not stay open over a launched
				// program or an error dialog.
				iconMenu.Close();
				
				if (clickedMenu.Name == "")
				{
					iconList.GroupName = iconList.RootName;
					iconList.GroupPath = "";
					
					UpdateList();
					WriteSettings("Last Group");
					return;
				}
				
				if (Path.IsPathRooted(clickedMenu.Name) == true)
				{
					try
					{
						// The window hides only after a successful start; on failure an error is
						// shown and UpdateAll refreshes the view instead.
						Process.Start(clickedMenu.Name);
						WindowHide();
					}
					catch (Exception)
					{
						DialogPrep(true);
						msgBox = new MsgBox(lang.Text("RunError"), lang.Text("Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this.Visible);
						msgBox.ShowDialog(this);
						DialogPrep(false);
						UpdateAll();
					}
				}
				else if (Directory.Exists(iconList.RootPath + @"\" + clickedMenu.Name))
				{
					// GroupPath keeps the leading backslash form used elsewhere, e.g. Name
					// "Tools\Net" gives GroupPath "\Tools\Net".
					iconList.GroupPath = @"\" + clickedMenu.Name;
					iconList.GroupName = clickedMenu.Text;
							
					try
					{
						UpdateList();
					}
					catch (Exception)
					{
						// If the new group cannot be listed, state falls back to the root before
						// UpdateAll, and WriteSettings still records whatever group is current.
						iconList.GroupName = iconList.RootName;
						iconList.GroupPath = "";
						UpdateAll();
					}
					WriteSettings("Last Group");
				}
			}
			
		#endregion
		
		#region Create and Click for Buttons Menu
		
			/// <summary>
			/// Recursively fills menuItem with the subfolders of groupPath and highlights the entry
			/// on the current group's path. groups holds the remaining path segments for this
			/// level. The first segment is dropped before comparing, so at each depth the item
			/// whose Text equals currentGroups[0] is highlighted. A single remaining segment
			/// becomes [""], which ends highlighting below that level.
			/// </summary>
			public void CreateSubButtonsMenu(string groupPath, string[] groups, ToolStripMenuItem menuItem)
			{
				menuItem.DropDownItems.Clear();
				
				string[] currentGroups = null;
				if (groups.Length > 1)
				{
					// Shifting the array by one moves the comparison one level deeper, e.g.
					// ["A","B"] becomes ["B"] for the submenus under each top-level folder.
					currentGroups = new string[groups.Length - 1];
					for (int i = 0; i < groups.Length - 1; i++)
						currentGroups[i] = groups[i + 1];
				}
				else
				{
					currentGroups = new string[1];
					currentGroups[0] = "";
				}
				
				if (Directory.Exists(iconList.RootPath + groupPath))
				{
					ToolStripItem[] newGroups;
					
					// Every name returned with the true flag is treated as a folder here: its icon
					// comes from the folder path and it is recursed into.
					string[] items = GetItemsName(groupPath, true);
					
					int itemIndex = 0;
					newGroups = new ToolStripItem[items.Length];
					
					foreach (string itemName in items)
					{
						ToolStripMenuItem subMenu = new ToolStripMenuItem();

                        subMenu.MergeIndex = itemIndex;

                        // As in the open menu, Name is the path relative to RootPath without a
                        // leading backslash, which buttonsSubMenu_Click prefixes again.
                        if (groupPath.Length > 0)
                            subMenu.Name = groupPath.Substring(1) + @"\" + itemName;
                        subMenu.Text = itemName;

                        // Unlike the open menu, these FileIcon calls are not wrapped in try/catch,
                        // so an icon failure propagates out of the menu build.
                        FileIcon dImage = new FileIcon(iconList.RootPath + groupPath + @"\" + itemName);
                        if (dImage.GetIconHandle == IntPtr.Zero)
                            dImage = new FileIcon(0, false);
                        if (dImage.GetIconHandle != IntPtr.Zero)
                            subMenu.Image = Icon.FromHandle(dImage.GetIconHandle).ToBitmap();
                        dImage.Dispose();

                        // Highlighting matches by name only, so a same-named folder under a
                        // non-current parent at the same depth is also highlighted.
                        if (currentGroups[0] == subMenu.Text)
                            subMenu.BackColor = Color.FromArgb(255, 231, 162);
						
						subMenu.Click += new EventHandler(buttonsSubMenu_Click);
						newGroups[itemIndex] = subMenu;
						
						itemIndex++;
						
						// Recursion happens after the entry is stored, but the child items are
						// added to subMenu before the top-level AddRange.
						CreateSubButtonsMenu(groupPath + @"\" + itemName, currentGroups, subMenu);
					}
					
					menuItem.DropDownItems.AddRange(newGroups);
				}
			}
			
			/// <summary>
			/// Same group-switching logic as openSubMenu_Click, without the launch branch, since
			/// this menu only contains folders and the root entry with an empty Name.
			/// </summary>
			private void buttonsSubMenu_Click(object sender, EventArgs e)
			{
				ToolStripMenuItem clickedMenu = (ToolStripMenuItem)sender;
				buttonsMenu.Close();
				
				if (clickedMenu.Name == "")
				{
					iconList.GroupName = iconList.RootName;
					iconList.GroupPath = "";
					
					UpdateList();
					WriteSettings("Last Group");
					return;
				}
				
				if (Directory.Exists(iconList.RootPath + @"\" + clickedMenu.Name))
				{
					iconList.GroupPath = @"\" + clickedMenu.Name;
					iconList.GroupName = clickedMenu.Text;
						
					try
					{
						UpdateList();
					}
					catch (Exception)
					{
						iconList.GroupName = iconList.RootName;
						iconList.GroupPath = "";
						UpdateAll();
					}
					WriteSettings("Last Group");
				}
			}
			
			/// <summary>
			/// Rebuilds the buttons menu every time it opens: a root entry, then a separator and
			/// one entry per top-level folder, each with its recursive submenu. Drag is disabled
			/// here and not restored in this method.
			/// </summary>
			private void buttonsMenu_Opening(object sender, CancelEventArgs e)
			{
				iconList.DragDisable = true;
				this.Cursor = Cursors.WaitCursor;
				
				buttonsMenu.Items.Clear();
				
				// With no root folder the menu is left empty after the Clear above, and only the
				// cursor is reset.
				if (Directory.Exists(iconList.RootPath) == false)
				{
                    this.Cursor = Cursors.Default;
					return;
				}
				
				// GroupPath "\A\B" splits into ["", "A", "B"]; dropping the empty first segment
				// gives ["A","B"] for highlighting. The root group "" splits into [""], which
				// stays [""] and highlights the root entry.
				string[] currentGroups = iconList.GroupPath.Split('\\');
				string[] newGroups = null;
				
				int i;
				if (currentGroups.Length > 1)
				{
					newGroups = new string[currentGroups.Length - 1];
					for (i = 0; i < currentGroups.Length - 1; i++)
						newGroups[i] = currentGroups[i + 1];
				}
				else
				{
					newGroups = new string[1];
					newGroups[0] = "";
				}

                string[] items = GetItemsName("", true);
                ToolStripItem[] buttonsMenuItems;
                // Slots are root + separator + folders, e.g. 3 folders give 5 slots; with no
                // folders only the root slot exists and no separator is added.
                if (items.Length == 0)
                    buttonsMenuItems = new ToolStripItem[1];
                else
                    buttonsMenuItems = new ToolStripItem[1 + 1 + items.Length];

                ToolStripMenuItem menuRoot = new ToolStripMenuItem();
                menuRoot.MergeIndex = 0;
                menuRoot.Name = "";
                menuRoot.Text = iconList.RootName;

                // Like CreateSubButtonsMenu, these icon calls have no try/catch around them.
                FileIcon dImage = new FileIcon(iconList.RootPath);
                if (dImage.GetIconHandle == IntPtr.Zero)
                    dImage = new FileIcon(0, false);
                if (dImage.GetIconHandle != IntPtr.Zero)
                    menuRoot.Image = Icon.FromHandle(dImage.GetIconHandle).ToBitmap();
                dImage.Dispose();

                if (newGroups[0] == "")
                    menuRoot.BackColor = Color.FromArgb(255, 231, 162);

                menuRoot.Click += new EventHandler(buttonsSubMenu_Click);
                buttonsMenuItems[0] = menuRoot;

                if (items.Length > 0)
				{
					ToolStripSeparator menuSeparator = new ToolStripSeparator();
					menuSeparator.MergeIndex = 1;
					buttonsMenuItems[1] = menuSeparator;

                    // Folder entries start at index 2, after the root (0) and the separator (1),
                    // matching their MergeIndex.
                    int itemIndex = 2;
                    foreach (string itemName in items)
					{
						ToolStripMenuItem menuSubItem = new ToolStripMenuItem();
						menuSubItem.MergeIndex = itemIndex;
                        menuSubItem.Name = itemName;
                        menuSubItem.Text = itemName;
                        FileIcon dSubImage = new FileIcon(iconList.RootPath + @"\" + itemName);
                        if (dSubImage.GetIconHandle == IntPtr.Zero)
                            dSubImage = new FileIcon(0, false);
                        if (dSubImage.GetIconHandle != IntPtr.Zero)
                            menuSubItem.Image = Icon.FromHandle(dSubImage.GetIconHandle).ToBitmap();
                        dSubImage.Dispose();

                        if (newGroups[0] == menuSubItem.Text)
                            menuSubItem.BackColor = Color.FromArgb(255, 231, 162);

						menuSubItem.Click += new EventHandler(buttonsSubMenu_Click);
						buttonsMenuItems[itemIndex] = menuSubItem;

                        itemIndex++;
                        // Top-level entries store the bare folder name as Name, and the recursion
                        // gets "\"+name as groupPath, so child Names become "name\child".
                        CreateSubButtonsMenu(@"\" + itemName, newGroups, menuSubItem);
					}
                }
				
				buttonsMenu.Items.AddRange(buttonsMenuItems);
				
				this.Cursor = Cursors.Default;
			}
			
		#endregion
		
		#region Create and Click for Default Window Menu
		
			/// <summary>
			/// Builds the default-window choices under menuItem. Here Name is the full group path
			/// with a leading backslash, e.g. "\A\B", because each child appends to its parent's
			/// Name and the top level starts with "\"+name. That same Name is used as the groupPath
			/// for recursion and is compared with var.Window.DefaultWindow to set Checked.
			/// </summary>
			public void CreateSubDefaultWindowMenu(string groupPath, ToolStripMenuItem menuItem)
			{
				menuItem.DropDownItems.Clear();
				
				if (Directory.Exists(iconList.RootPath + groupPath))
				{
					ToolStripItem[] newGroups;
					
					string[] items = GetItemsName(groupPath, true);
					
					int itemIndex = 0;
					newGroups = new ToolStripItem[items.Length];
					
					foreach (string itemName in items)
					{
						ToolStripMenuItem subMenu = new ToolStripMenuItem();
						
						subMenu.MergeIndex = itemIndex;
						
						subMenu.Name = menuItem.Name + @"\" + itemName;
						subMenu.Text = itemName;

						if (var.Window.DefaultWindow == subMenu.Name)
							subMenu.Checked = true;
						else
							subMenu.Checked = false;
						
						subMenu.Click += new EventHandler(defaultWindowMenu_Click);
						newGroups[itemIndex] = subMenu;
						
						itemIndex++;
						
						CreateSubDefaultWindowMenu(subMenu.Name, subMenu);
					}
					
					menuItem.DropDownItems.AddRange(newGroups);
				}
			}
			
			/// <summary>
			/// Stores the clicked Name as the default window: "##last" for the last-used group, ""
			/// for the root, or a "\A\B" style path, and persists it.
			/// </summary>
			private void defaultWindowMenu_Click(object sender, EventArgs e)
			{
				this.Cursor = Cursors.WaitCursor;
				
				ToolStripMenuItem clickedMenu = (ToolStripMenuItem)sender;
				setMenu.Close();
				
				var.Window.DefaultWindow = clickedMenu.Name;
				WriteSettings("Default Window");

				this.Cursor = Cursors.Default;
			}

			/// <summary>
			/// Rebuilds the default-window submenu each time the set menu opens. The order is "last
			/// group", the root, then a separator and the top-level folders with their recursive
			/// submenus.
			/// </summary>
			private void CreateDefaultWindowMenu()
			{
				this.Cursor = Cursors.WaitCursor;
				
				setDefaultWindow.DropDown.Items.Clear();
				
				string[] items = GetItemsName("", true);
				ToolStripItem[] defaultWindowMenuItems;
				// Two fixed entries exist even with no folders; with folders the count is 3 +
				// folders, e.g. 4 folders give 7 slots.
				if (items.Length == 0)
					defaultWindowMenuItems = new ToolStripItem[2];
				else
					defaultWindowMenuItems = new ToolStripItem[3 + items.Length];

				ToolStripMenuItem menuLast = new ToolStripMenuItem();
				menuLast.MergeIndex = 0;
				// "##last" is a marker value distinct from any path, since real group Names are
				// either "" or start with a backslash.
				menuLast.Name = "##last";
				menuLast.Text = lang.Text("LastGroup");
				if (var.Window.DefaultWindow == "##last")
					menuLast.Checked = true;
				else
					menuLast.Checked = false;
				menuLast.Click += new EventHandler(defaultWindowMenu_Click);
				defaultWindowMenuItems[0] = menuLast;

                ToolStripMenuItem menuRoot = new ToolStripMenuItem();
				menuRoot.MergeIndex = 1;
				menuRoot.Name = "";
				menuRoot.Text = iconList.RootName;
				if (var.Window.DefaultWindow == "")
					menuRoot.Checked = true;
				else
					menuRoot.Checked = false;
                menuRoot.Click += new EventHandler(defaultWindowMenu_Click);
				defaultWindowMenuItems[1] = menuRoot;
				
				if (items.Length > 0)
				{
					ToolStripSeparator menuSeparator = new ToolStripSeparator();
					menuSeparator.MergeIndex = 2;
					defaultWindowMenuItems[2] = menuSeparator;

					// Folder entries start at index 3, after the last-group entry, the root entry
					// and the separator.
					int itemIndex = 3;
					foreach (string itemName in items)
					{
						ToolStripMenuItem menuSubItem = new ToolStripMenuItem();
						menuSubItem.MergeIndex = itemIndex;
						menuSubItem.Name = @"\" + itemName;
						menuSubItem.Text = itemName;
						if (var.Window.DefaultWindow == menuSubItem.Name)
							menuSubItem.Checked = true;
						else
							menuSubItem.Checked = false;

						menuSubItem.Click += new EventHandler(defaultWindowMenu_Click);
						defaultWindowMenuItems[itemIndex] = menuSubItem;
						
						itemIndex++;
						CreateSubDefaultWindowMenu(menuSubItem.Name, menuSubItem);
					}
				}
				
				setDefaultWindow.DropDownItems.AddRange(defaultWindowMenuItems);
				
				this.Cursor = Cursors.Default;
			}
			
		#endregion
		
		#region Write Auto Run

            /// <summary>
            /// Adds or removes the "xstart" value under the Run key, storing the program path so
            /// that it starts at logon. The key is per-user when the OS major version is above 4,
            /// and per-machine otherwise. setAutoRun.Checked changes only on success.
            /// </summary>
            private void WriteAutoRun(bool enabled, bool showErrMsg)
            {
                RegistryKey autoRunKey;
                if (enabled == true)
                {
                    try
                    {
                        if (var.Product.OSVersion.Major > 4)
                            autoRunKey = Registry.CurrentUser.OpenSubKey(@"software\microsoft\windows\currentversion\run", true);
                        else
                            autoRunKey = Registry.LocalMachine.OpenSubKey(@"software\microsoft\windows\currentversion\run", true);

                        // If OpenSubKey returns null for a missing key, the call here throws and
                        // lands in the catch, which shows an error only when showErrMsg is true.
                        autoRunKey.SetValue("xstart", var.Path.ProgramFilePath);
                        autoRunKey.Close();

                        setAutoRun.Checked = true;
                    }
                    catch (Exception)
                    {
                        if (showErrMsg == true)
                        {
                            DialogPrep(true);
                            msgBox = new MsgBox(lang.Text("ProcessError"), lang.Text("Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this.Visible);
                            msgBox.ShowDialog(this);
                            DialogPrep(false);
                        }
                    }
                }
                else
                {
                    try
                    {
                        if (var.Product.OSVersion.Major > 4)
                            autoRunKey = Registry.CurrentUser.OpenSubKey(@"software\microsoft\windows\currentversion\run", true);
                        else
                            autoRunKey = Registry.LocalMachine.OpenSubKey(@"software\microsoft\windows\currentversion\run", true);

                        // The value is deleted only if present, so disabling an entry that was
                        // never written just closes the key.
                        if ((String)autoRunKey.GetValue("xstart") != null)
                            autoRunKey.DeleteValue("xstart");
                        autoRunKey.Close();

                        setAutoRun.Checked = false;
                    }
                    catch (Exception)
                    {
                        if (showErrMsg == true)
                        {
                            DialogPrep(true);
                            msgBox = new MsgBox(lang.Text("ProcessError"), lang.Text("Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this.Visible);
                            msgBox.ShowDialog(this);
                            DialogPrep(false);
                        }
                    }
                }
            }
            
		#endregion
		
		#region Set Menu
		
			/// <summary>
			/// Sets the enabled state of set-menu items before it is shown. The checks test the OS
			/// version and the trial and admin flags.
			/// </summary>
			private void OpeningSetMenu()
			{
				iconList.DragDisable = true;
				this.Cursor = Cursors.WaitCursor;
				
				// These shell shortcuts are disabled only for OS version 4.0 exactly, and nothing
				// here re-enables them.
				if (var.Product.OSVersion.Major == 4 && var.Product.OSVersion.Minor == 0)
				{
					setMyDocuments.Enabled = false;
					setMyComputer.Enabled = false;
					setSearch.Enabled = false;
					setRun.Enabled = false;
					setShutDown.Enabled = false;
				}
				
				if (var.Product.OSVersion.Major > 4)
                    setFading.Enabled = true;
                else
                    setFading.Enabled = false;

                // Icon size choice requires version 5.1 or later, or major 6 and up; otherwise its
                // submenu is emptied and IconsSize is forced to 0.
                if (var.Product.OSVersion.Major > 5 || (var.Product.OSVersion.Major > 4 && var.Product.OSVersion.Minor > 0))
                    setIconSize.Enabled = true;
                else
                {
                    setIconSize.Enabled = false;
                    setIconSize.DropDownItems.Clear();
                    iconList.IconsSize = 0;
                }

				// While trial use is not allowed, About and Settings are disabled and the hide
				// item always offers Show. That item is itself disabled while the trial dialog is
				// open.
				if (var.Window.TrialAllowUse == true)
				{
					setAbout.Enabled = true;
					setSettings.Enabled = true;
					setHide.Enabled = true;
					
					if (this.Visible == true)
						setHide.Text = lang.Text("Hide");
					else
						setHide.Text = lang.Text("Show");
				}
				else
				{
					setAbout.Enabled = false;
					setSettings.Enabled = false;
					setHide.Text = lang.Text("Show");
					
					if (var.Window.TrialDialogOpen == true)
						setHide.Enabled = false;
					else
						setHide.Enabled = true;
				}
				
				if (var.Product.IsAdmin == true)
					setAsDefault.Enabled = true;
				else
					setAsDefault.Enabled = false;
				
				this.Cursor = Cursors.Default;
			}
			
			/// <summary>
			/// Both steps run on every opening, so the menu state and the default-window list
			/// always reflect current settings and folders.
			/// </summary>
			private void setMenu_Opening(object sender, CancelEventArgs e)
			{
				OpeningSetMenu();
				CreateDefaultWindowMenu();
			}
			
			private void setHide_Click(object sender, EventArgs e)
			{
				WindowShowHide();
			}
			
			/// <summary>
			/// The About box is shown modally between the DialogPrep(true) and DialogPrep(false)
			/// pair used around every dialog here.
			/// </summary>
			private void setAbout_Click(object sender, EventArgs e)
			{
				DialogPrep(true);
				
				AboutBox aboutBox = new AboutBox(this.Visible);
				aboutBox.ShowDialog(this);
				aboutBox.Close();
				
				DialogPrep(false);
			}
			
			private void setWeb_Click(object sender, EventArgs e)
			{
				try
				{		
					// Launch failures are ignored; the window hides either way.
					Process.Start(met.Url.GenerateWebLink("home"));
				}
				catch (Exception)
				{
					
				}
				
				WindowHide();
			}
			
			/// <summary>
			/// Reports the outcome of met.Update after ReadUpdatePage. The checks run in order:
			/// page not read, updates disabled, new version, up to date. Manual checks show a
			/// dialog for each case; automatic ones only show a balloon when a new version exists.
			/// It always ends with DialogPrep(false), pairing with the DialogPrep(true) of its
			/// caller.
			/// </summary>
			private void ReadUpdateComplete(bool isManualCheck)
			{
				if (met.Update.IsRead == false)
				{
					if (isManualCheck == true)
					{
						msgBox = new MsgBox(lang.Text("NoInternetConnection"), lang.Text("Updates"), true, MessageBoxIcon.Exclamation, this.Visible);
						// In this dialog Cancel opens the proxy settings box, so the user can
						// configure a connection after a failed read.
						if (msgBox.ShowDialog(this) == DialogResult.Cancel)
						{
							msgBox.Close();
							ProxyBox proxyBox = new ProxyBox(this.Visible);
							proxyBox.ShowDialog(this);
							proxyBox.Close();
						}
						else
							msgBox.Close();
					}
				}
				else if (met.Update.IsEnabled == false)
				{
					if (isManualCheck == true)
					{
						msgBox = new MsgBox(lang.Text("UpdateDisabled"), lang.Text("Updates"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this.Visible);
						msgBox.ShowDialog(this);
						msgBox.Close();
					}
				}
				else if (met.Update.IsAvailable() == true)
				{
					if (isManualCheck == true)
					{
						msgBox = new MsgBox(lang.Text("NewVersionAvailable"), lang.Text("Updates"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.Visible);
						if (msgBox.ShowDialog(this) == DialogResult.Yes)
						{
							WindowHide();
							try
							{
								Process.Start(met.Url.GenerateWebLink("download"));
							}
							catch (Exception) {  }
						}
						msgBox.Close();
					}
					else
						notifyIcon.ShowBalloonTip(10000, "Lordero XStart - " + lang.Text("Updates"), lang.Text("NewVersionAvailableBallon"), ToolTipIcon.Info);
				}
				else
				{
					if (isManualCheck == true)
					{
						msgBox = new MsgBox(lang.Text("LatestVersion"), lang.Text("Updates"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this.Visible);
						msgBox.ShowDialog(this);
						msgBox.Close();
					}
				}
				
				DialogPrep(false);
			}
			
			private void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
			{
				DialogPrep(true);
				
				WindowHide();
				try
				{
					Process.Start(met.Url.GenerateWebLink("download"));
				}
				catch (Exception) {  }
				
				DialogPrep(false);
			}
			
			/// <summary>
			/// A manual check stops the automatic update timer first, so the two checks do not
			/// overlap. The page read then runs synchronously under a wait cursor.
			/// </summary>
			private void setUpdate_Click(object sender, EventArgs e)
			{
				autoUpdateTimer.Stop();
				autoUpdateTimer.Enabled = false;
				
				DialogPrep(true);
				this.Cursor = Cursors.WaitCursor;
				
				met.Update.ReadUpdatePage();
				
				this.Cursor = Cursors.Default;
				ReadUpdateComplete(true);
			}
			
			private void setControlPanel_Click(object sender, EventArgs e)
			{
				try
				{
					Process.Start("control.exe");
					WindowHide();
				}
				catch (Exception) {  }
			}
			
			private void setMyDocuments_Click(object sender, EventArgs e)
			{
				try
				{
					// Opens a shell namespace location through explorer; like the other shell
					// items, failures are ignored and the window stays visible.
					Process.Start("explorer.exe", "::{450D8FBA-AD25-11D0-98A8-0800361B1103}");
                    WindowHide();
				}
				catch (Exception) {  }
			}
			
			private void setMyComputer_Click(object sender, EventArgs e)
			{
				try
				{
					Process.Start("explorer.exe", "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}");
					WindowHide();
				}
				catch (Exception) {  }
			}
			
			private void setSearch_Click(object sender, EventArgs e)
			{
				try
				{
					// The Shell32 COM object opens the system search, run or shutdown dialogs; the
					// window hides only if the call succeeds.
					Shell shell = new ShellClass();
					shell.FindFiles();
					WindowHide();
				}
				catch (Exception) {  }
			}
			
			private void setRun_Click(object sender, EventArgs e)
			{
				try
				{
					Shell shell = new ShellClass();
					shell.FileRun();
					WindowHide();
				}
				catch (Exception) {  }
			}
			
			private void setShutDown_Click(object sender, EventArgs e)
			{
				try
				{
					Shell shell = new ShellClass();
					shell.ShutdownWindows();
					WindowHide();
				}
				catch (Exception) {  }
			}
			
			/// <summary>
			/// Centres the window in the working area of its screen. For an area at (0,0) sized
			/// 1920x1040 and a 400x300 window the location is (760, 370). The dock state is then
			/// cleared and the position saved.
			/// </summary>
			private void setCenterForm_Click(object sender, EventArgs e)
			{
				Rectangle screenArea = Screen.GetWorkingArea(this);
				this.Location = new Point(screenArea.Width / 2 + screenArea.Left - (this.Bounds.Width / 2), screenArea.Height / 2 + screenArea.Top - (this.Bounds.Height / 2));
				
				// The centre is recorded as the window's position, and the dock type (0,0) with
				// internal docking off marks it as undocked.
				var.Window.WindowChangedPos = true;
				GetCenterWindowLocation();
				var.Window.WindowDockType = new Point(0, 0);
				var.Window.WindowInternalDock = false;
				WriteSettings("Window Location");
			}
			
			/// <summary>
			/// Auto mode clears WindowChangedPos before UpdateWindow(true) recalculates the window;
			/// it writes no settings here, unlike manual mode.
			/// </summary>
			private void setWindowAuto_Click(object sender, EventArgs e)
			{
				this.Cursor = Cursors.WaitCursor;
				
				setWindowAuto.Checked = true;
				setWindowManual.Checked = false;
				
				var.Window.WindowChangedPos = false;
				UpdateWindow(true);

				this.Cursor = Cursors.Default;
			}
			
			private void setWindowManual_Click(object sender, EventArgs e)
			{
				this.Cursor = Cursors.WaitCursor;
				
				setWindowAuto.Checked = false;
				setWindowManual.Checked = true;
				
				WriteSettings("Window Size");

				this.Cursor = Cursors.Default;
			}

            /// <summary>
            /// A second theme box is not opened while themeBox is still set.
            /// </summary>
            private void setTheme1_Click(object sender, EventArgs e)
            {
                if (this.themeBox == null)
                    ShowTheme();
            }
			
			/// <summary>
			/// The icon list and the four internal panels are always given the same colour, here
			/// the theme background.
			/// </summary>
			private void setBackDefault_Click(object sender, EventArgs e)
			{
				iconList.BackColor = var.Theme.Window_BackgroundColor;

                topIntPl.BackColor = var.Theme.Window_BackgroundColor;
                bottomIntPl.BackColor = var.Theme.Window_BackgroundColor;
                leftIntPl.BackColor = var.Theme.Window_BackgroundColor;
                rightIntPl.BackColor = var.Theme.Window_BackgroundColor;
				
				setBackDefault.Checked = true;
				setBackCustom.Checked = false;
				
				WriteSettings("Back Color");
			}
			
			private void setBackCustom_Click(object sender, EventArgs e)
			{
				DialogPrep(true);
				
				// The dialog is seeded with the current background so that Cancel or OK without
				// changes keeps it; nothing changes unless OK is pressed.
				colorDialog.Color = iconList.BackColor;
				if (colorDialog.ShowDialog(this) == DialogResult.OK)
				{
					iconList.BackColor = colorDialog.Color;

                    topIntPl.BackColor = colorDialog.Color;
                    bottomIntPl.BackColor = colorDialog.Color;
                    leftIntPl.BackColor = colorDialog.Color;
                    rightIntPl.BackColor = colorDialog.Color;
					
					setBackDefault.Checked = false;
					setBackCustom.Checked = true;
					
					WriteSettings("Back Color");
				}
				
				DialogPrep(false);
			}
			
			private void setTextDefault_Click(object sender, EventArgs e)
			{
				iconList.ForeColor = var.Theme.Icons_TextColor;
				
				setTextDefault.Checked = true;
				setTextCustom.Checked = false;
				
				WriteSettings("Text Color");
			}
			
			private void setTextCustom_Click(object sender, EventArgs e)
			{
				DialogPrep(true);
				
				// Unlike the background picker, the shared colorDialog is not seeded, so it opens
				// with whatever colour it last held.
				if (colorDialog.ShowDialog(this) == DialogResult.OK)
				{
					iconList.ForeColor = colorDialog.Color;
					
					setTextDefault.Checked = false;
					setTextCustom.Checked = true;
					
					WriteSettings("Text Color");
				}
				
				DialogPrep(false);
			}
			
			/// <summary>
			/// Showing or hiding icon text changes item sizes, so the list is rebuilt,
			/// WindowChangedPos is set, and the window is updated before the setting is saved.
			/// </summary>
			private void setIconTextShow_Click(object sender, EventArgs e)
			{
				this.Cursor = Cursors.WaitCursor;
				
				iconList.IconText = true;
				setIconTextShow.Checked = true;
				setIconTextHide.Checked = false;
				
				var.Window.WindowChangedPos = true;
				UpdateList();
				UpdateWindow(true);
				
				WriteSettings("Icon Text");
				
				this.Cursor = Cursors.Default;
			}
			
			private void setIconTextHide_Click(object sender, EventArgs e)
			{
				this.Cursor = Cursors.WaitCursor;
				
				iconList.IconText = false;
				setIconTextShow.Checked = false;
				setIconTextHide.Checked = true;
				
				var.Window.WindowChangedPos = true;
				UpdateList();
				UpdateWindow(true);
				
				WriteSettings("Icon Text");
				
				this.Cursor = Cursors.Default;
			}
		#endregion
	}
}
