/*
 * Handles drops onto the window's icon list and keeps group folder icons in order. Groups are
 * directories under iconList.RootPath plus GroupPath, and entries are files inside them. Each
 * group can have a registry key under var.Path.RootKey; an "Order" value there holds a custom
 * order, and without one the group is sorted by name. GetOutIndex turns a mouse point into a drop
 * code, which is either an insertion slot or a negated item index meaning "into that sub-group".
 * MoveIcon, AddIcons and AddUrlTextIcons decode that code, and AddIcons reuses MoveIcon to place
 * new entries. Overwrite questions go through MsgBox, each bracketed by DialogPrep(true) and
 * DialogPrep(false).
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using Lordero.Components.IconListEx;
using Lordero.Dialogs.MsgBoxEx;
using Lordero.Components.ShortcutEx;
using Microsoft.Win32;

namespace XStart
{
    /// <summary>
    /// WindowBox.
    /// </summary>
    public partial class WindowBox : System.Windows.Forms.Form
    {
        #region drag & drop to list

        #region clean sub icons
        
        /// <summary>
        /// Visits every direct sub-directory of RootPath + groupPath. It resets a sub-directory's
        /// icon with SetDefaultIcon when its desktop.ini is missing, cannot be read, lacks an
        /// IconIndex or IconFile line, or names the SHELL32 pair tested below, and then recurses
        /// into it. Returns true if any sub-group at any depth was reset, and false when groupPath
        /// does not exist or nothing needed a reset. groupPath is relative to RootPath and either
        /// starts with a backslash or is empty for the root.
        /// </summary>
        private bool CleanSubGroupIcons(string groupPath)
        {
            // Collects resets from this level and from every recursive call below it.
            bool anyReset = false;
            string subGroup;
            int index;
            string iconFile;
            
            bool iconIndexFilled;
            bool iconFileFilled;
            
            StreamReader streamReader;
            string text;
            
            if(Directory.Exists(iconList.RootPath + groupPath))
            {
                foreach(string subGroupDir in Directory.GetDirectories(iconList.RootPath + groupPath))
                {
                    // Keeps a leading backslash so the name can be appended straight to groupPath,
                    // for example "" + "\Games", then "\Games" + "\Tools" one level deeper.
                    subGroup = @"\" + Path.GetFileName(subGroupDir);
                    // index -1 and an empty iconFile mean "not read"; the SHELL32 test below runs
                    // only when both were read.
                    index = -1;
                    iconFile = "";
                    
                    if (File.Exists(iconList.RootPath + groupPath + subGroup + @"\desktop.ini"))
                    {
                        // Flags start false for each sub-group. If opening or parsing fails part
                        // way, the flags not yet set stay false, which leads to a reset below.
                        iconIndexFilled = false;
                        iconFileFilled = false;
                        FileStream fileStream = null;
                        try {
                            fileStream = new FileStream(iconList.RootPath + groupPath + subGroup + @"\desktop.ini", FileMode.Open, FileAccess.Read);
                            streamReader = new StreamReader(fileStream);

                            text = " ";
                            do
                            {
                                text = streamReader.ReadLine();
                                if(text != null)
                                {
                                    // The key is matched on its first 9 characters ignoring case,
                                    // and the value starts at position 10, skipping one separator.
                                    // For "IconIndex=19" the value is "19". A non-numeric value
                                    // makes int.Parse throw, and the catch below ends the read.
                                    if (text.Length > 9 && text.Substring(0, 9).ToLower() == "iconindex")
                                    {
                                        index = int.Parse(text.Substring(10));
                                        iconIndexFilled = true;
                                    }
                                    // "iconfile" is 8 characters, so the value starts at position
                                    // 9. "IconFile=%SystemRoot%\system32\SHELL32.dll" yields the
                                    // path after the '='.
                                    if (text.Length > 8 && text.Substring(0, 8).ToLower() == "iconfile")
                                    {
                                        iconFile = text.Substring(9);
                                        iconFileFilled = true;
                                    }
                                    
                                }
                            }
                            while(text != null);

                            // Closing the StreamReader also closes fileStream. On an exception the
                            // catch closes only the FileStream.
                            streamReader.Close();
                            
                        }
                        catch(Exception){ if (fileStream != null) fileStream.Close(); }
                        
                        if(index != -1 && iconFile != "")
                        {
                            // Which pair counts as unset depends on the Windows major version:
                            // SHELL32 index 19 when the major version is 6 or higher, and index 3
                            // below that. The path must match that exact string apart from case.
                            // Clearing iconIndexFilled makes the reset below run.
                            if(var.Product.OSVersion.Major >= 6)
                            {
                                if(index == 19 && iconFile.ToLower() == @"%SystemRoot%\system32\SHELL32.dll".ToLower())
                                {
                                    iconIndexFilled = false;
                                }
                            }
                            else
                            {
                                if(index == 3 && iconFile.ToLower() == @"%SystemRoot%\system32\SHELL32.dll".ToLower())
                                {
                                    iconIndexFilled = false;
                                }
                            }
                        }

                        if(iconIndexFilled == false || iconFileFilled == false)
                        {
                            anyReset = true;
                            // The attributes are reduced to Archive alone before SetDefaultIcon,
                            // which clears flags such as ReadOnly, Hidden or System on
                            // desktop.ini.
                            File.SetAttributes(iconList.RootPath + groupPath + subGroup + @"\desktop.ini", FileAttributes.Archive);
                            SetDefaultIcon(groupPath + subGroup);
                        }
                    }
                    else
                    {
                        // A sub-group with no desktop.ini at all is always reset.
                        anyReset = true;
                        SetDefaultIcon(groupPath + subGroup);
                    }
                    // Recursion happens for every sub-group whether or not it was reset, and a
                    // reset deeper down also makes this level report true.
                    if (CleanSubGroupIcons(groupPath + subGroup)) anyReset = true;
                }
            }
            return anyReset;
        }
        
        /// <summary>
        /// Gives the root folder a default icon when it has no desktop.ini, then cleans every
        /// sub-group under it. A reset of the root itself does not count toward the returned value;
        /// only sub-group resets do.
        /// </summary>
        private bool CleanGroupIcons()
        {        
            if(File.Exists(iconList.RootPath + @"\desktop.ini") == false)
            {
                SetDefaultIcon("");
            }
            return CleanSubGroupIcons("");
        }
        #endregion
                
        
        /// <summary>
        /// Maps a mouse point in iconList coordinates to a drop code. It walks a grid of CelSize
        /// cells in item order. A non-negative result is an insertion slot: i for the left edge
        /// band of item i, i + 1 for its right edge band, Items.Count for the empty area after the
        /// last item, and 0 for an empty list. A negative result means "into item i" and equals -i,
        /// with -11000 standing for item 0 because -0 is 0. -10000 means no usable position, and
        /// every caller returns on it.
        /// </summary>
        private int GetOutIndex(Point mousePos, bool dragIsExternal)
        {
            int itemX1 = 0;
            int itemX2 = 0;
            int itemY1 = 0;
            int itemY2 = 0;
            int incItemX = 0;
            int incItemY = 0;
            int limiteBox = 0;
            int i;            
            if(iconList.Items.Count > 0)
            {
                itemX1 = 0;
                itemX2 = iconList.CelSize.Width - 1;
                incItemX = iconList.CelSize.Width;
                itemY1 = 0;
                itemY2 = iconList.CelSize.Height - 1;
                incItemY = iconList.CelSize.Height;
                // limiteBox is the half-width of the band around each cell's left and right edges.
                // With CelSize.Width 80, item 0 covers X 0 to 79. X 22 to 57 is its centre, X up
                // to 20 is its left band (returns 0), and X 59 to 99 is its right band (returns
                // 1). X 21 and 58 fall in no band. Y must lie strictly inside the row.
                limiteBox = 21;
                
                for(i = 0; i < iconList.Items.Count; i++)
                {
                    // The centre test applies only when dragIsExternal is true, and every call in
                    // this file passes true. It is checked before the edge bands of the same cell.
                    if((mousePos.X > (itemX1 + limiteBox) && mousePos.X < (itemX2 - limiteBox) && mousePos.Y > itemY1 && mousePos.Y < itemY2) && (dragIsExternal == true))
                    {
                        if(i == 0)
                        {
                            // The centre of item 0 must still come out negative, so it is encoded
                            // as -11000 rather than -0.
                            i = 11000;
                        }
                        return(i * -1);
                    }
                    else
                    {
                        if(mousePos.X > (itemX1 - limiteBox) && mousePos.X < (itemX1 + limiteBox) && mousePos.Y > itemY1 && mousePos.Y < itemY2)
                        {
                            return(i);
                        }
                        else
                        {
                            if(mousePos.X > (itemX2 - limiteBox) && mousePos.X < (itemX2 + limiteBox) && mousePos.Y > itemY1 && mousePos.Y < itemY2)
                            {
                                return(i + 1);                            
                            }
                        }
                    }
                    // At the last item the walk ends. Two kinds of point return Items.Count: one
                    // below the bottom of the last row, or one to the right of the last cell and
                    // below that row's top. Any other point falls through to -10000.
                    if(i == iconList.Items.Count-1)
                    {
                        if((mousePos.X > 0 && mousePos.X < iconList.Bounds.Width && mousePos.Y > itemY2 && mousePos.Y < iconList.Bounds.Height) ||
                           (mousePos.X > itemX2 && mousePos.X < iconList.Bounds.Width && mousePos.Y > itemY1 && mousePos.Y < iconList.Bounds.Height))
                        {
                            return(iconList.Items.Count);
                        }
                        break;
                    }
                    // The next item's Bounds.Y decides whether it is on the same row. If it starts
                    // above the current row's bottom plus one, the cell moves one width right.
                    // Otherwise the walk drops one row and returns to X 0.
                    if(iconList.Items[i+1].Bounds.Y < itemY2 + 1)
                    {
                        itemX1 = itemX1 + incItemX;
                        itemX2 = itemX2 + incItemX;
                    }
                    else
                    {
                        itemY1 = itemY1 + incItemY;
                        itemY2 = itemY2 + incItemY;                        
                        itemX1 = 0;
                        itemX2 = incItemX - 1;
                    }
                }
            }
            else
            {
                return 0;
            }
            return -10000;
        }
        
        private bool IsSortByName()
        {
            // Checks the group that iconList currently shows.
            return IsSortByName(iconList.GroupPath);
        }
        
        private bool IsSortByName(string groupPath)
        {
            // A group counts as name-sorted unless its key exists and holds an "Order" value. A
            // missing key and a missing value give the same answer. The key is opened read-only
            // and disposed by the using block.
            using(RegistryKey regKey = Registry.CurrentUser.OpenSubKey(var.Path.RootKey + groupPath))
            {
                if(regKey == null) return true;
                if(regKey.GetValue("Order") == null) return true;
                return false;
            }
        }
        
        /// <summary>
        /// Copies an existing shortcut file and overwrites any file at the destination. Any
        /// exception becomes false, so callers can use the result as a success flag.
        /// </summary>
        private bool CopyLink(string sourceFilePath, string destinationFilePath)
        {
            try
            {
                File.Copy(sourceFilePath, destinationFilePath, true);
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }
        
        /// <summary>
        /// Writes a shell shortcut at destinationFilePath that points to sourceFilePath, with the
        /// working directory set to the target's parent folder. The ShellLink is disposed on both
        /// paths, and any exception returns false.
        /// </summary>
        private bool CreateLink(string sourceFilePath, string destinationFilePath)
        {            
            ShellLink shortcut = null;

            try
            {
                shortcut = new ShellLink();
                shortcut.ShortCutFile = destinationFilePath;
                shortcut.Target = sourceFilePath;
                shortcut.WorkingDirectory = Path.GetDirectoryName(sourceFilePath);
                shortcut.Save();
                shortcut.Dispose();
                shortcut = null;
                return true;
            }
            catch(Exception)
            {
                if (shortcut != null) shortcut.Dispose();
                shortcut = null;
                return false;
            }
        }
        
        /// <summary>
        /// Writes an Internet shortcut, an [InternetShortcut] section with the URL and an icon
        /// taken from URL.dll. FileMode.Create replaces an existing file. On failure whatever was
        /// opened is closed and false is returned.
        /// </summary>
        private bool CreateUrl(string sourceUrlPath, string destinationFilePath)
        {            
            FileStream fileStream = null;
            StreamWriter streamWriter = null;
            
            try
            {
                fileStream = new FileStream(destinationFilePath, FileMode.Create, FileAccess.Write);
                streamWriter = new StreamWriter(fileStream);
                streamWriter.WriteLine("[InternetShortcut]");
                streamWriter.WriteLine("URL=" + sourceUrlPath);
                streamWriter.WriteLine("IconIndex=0");
                streamWriter.WriteLine(@"IconFile=%SystemRoot%\system32\URL.dll");
                // The writer is closed first so its text is flushed into the stream before the
                // stream closes.
                streamWriter.Close();
                streamWriter = null;
                fileStream.Close();
                fileStream = null;
                return true;
            }
            catch(Exception)
            {
                if (streamWriter != null) streamWriter.Close();
                streamWriter = null;
                if (fileStream != null) fileStream.Close();
                fileStream = null;
                return false;
            }
        }
        
        private void MoveIcon(int inIndex, Point mousePos)
        {
            // An X of -1 means there is no drop position. Only drags of items already in this
            // list, DragType Internal, are handled here.
            if(mousePos.X == -1) return;
            
            if(iconList.DragType == DragTypes.Internal)
            {
                int outIndex = GetOutIndex(mousePos, true);
                if(outIndex == -10000) return;
                MoveIcon(inIndex, outIndex);
            }
        }
        
        /// <summary>
        /// Applies a drop code from GetOutIndex to the item at inIndex. A negative code moves the
        /// item's folder or file into the sub-group at the decoded index, and for folders it also
        /// moves their registry settings. A non-negative code moves the item to that slot in the
        /// group's "Order" list. Both paths end by refreshing the list.
        /// </summary>
        private void MoveIcon(int inIndex, int outIndex)
        {
            bool doMove;
            string orderList;
            string[] splitStr;
            int i;

            // Decoding: -5 means item 5, and -11000 means item 0.
            if(outIndex < 0)
            {
                if(outIndex == -11000)
                {
                    outIndex = 0;
                }
                else
                {
                    outIndex = outIndex * -1;
                }

                // Dropping an item onto itself does nothing.
                if(inIndex == outIndex)
                {
                    return;
                }
                // If the target item is a file rather than a group folder, nothing is moved.
                if(File.Exists(iconList.RootPath + iconList.GroupPath + @"\" + iconList.Items[outIndex].Name))
                {
                    return;
                }
                if(Directory.Exists(iconList.RootPath + iconList.GroupPath + @"\" + iconList.Items[inIndex].Name))
                {
                    if(Directory.Exists(iconList.RootPath + iconList.GroupPath + @"\" + iconList.Items[outIndex].Name + @"\" + iconList.Items[inIndex].Name))
                    {
                        // Only a Yes answer goes on to replace the existing sub-group of the same
                        // name.
                        DialogPrep(true);
                        msgBox = new MsgBox(lang.Text("GroupExistOverwriteQuestion").Replace("xx", Path.GetFileName(iconList.Items[inIndex].Name)),
                                            lang.Text("OverwriteGroup"),
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question,
                                            this.Visible);
                        msgBox.ShowDialog(this);
                        DialogPrep(false);
                        if(msgBox.DialogResult != DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    this.Cursor = Cursors.WaitCursor;
                    try
                    {
                        // Errors from the move or the registry copy are swallowed. The list is
                        // still refreshed below. An existing sub-group of that name, which the user
                        // agreed to overwrite, is deleted first.
                        if(Directory.Exists(iconList.RootPath + iconList.GroupPath + @"\" + iconList.Items[outIndex].Name + @"\" + iconList.Items[inIndex].Name))
                        {
                            Directory.Delete(iconList.RootPath + iconList.GroupPath + @"\" + iconList.Items[outIndex].Name + @"\" + iconList.Items[inIndex].Name, true);
                        }
                        Directory.Move(iconList.RootPath + iconList.GroupPath + @"\" + iconList.Items[inIndex].Name, iconList.RootPath + iconList.GroupPath + @"\" + iconList.Items[outIndex].Name + @"\" + iconList.Items[inIndex].Name);
                        // For a group that has its own key, the key tree is copied under the
                        // target group's key and then removed from the old place. Groups without a
                        // key skip this step.
                        if(Registry.CurrentUser.OpenSubKey(var.Path.RootKey + iconList.GroupPath + @"\" + iconList.Items[inIndex].Name) != null)
                        {
                            met.Utility.CopyKeyTree(Registry.CurrentUser,
                                                    Registry.CurrentUser,
                                                    var.Path.RootKey + iconList.GroupPath + @"\" + iconList.Items[inIndex].Name,
                                                    var.Path.RootKey + iconList.GroupPath + @"\" + iconList.Items[outIndex].Name + @"\" + iconList.Items[inIndex].Name,
                                                    true);
                            Registry.CurrentUser.DeleteSubKeyTree(var.Path.RootKey + iconList.GroupPath + @"\" + iconList.Items[inIndex].Name);
                        }
                    }
                    catch(Exception)
                    {
                    }
                    this.Cursor = Cursors.Default;
                }
                else
                {
                    // The file is copied with overwrite and then deleted. If the copy throws, the
                    // delete is skipped, so the source is kept.
                    if(File.Exists(iconList.RootPath + iconList.GroupPath + @"\" + iconList.Items[inIndex].Name))
                    {
                        doMove = true;
                        if(File.Exists(iconList.RootPath + iconList.GroupPath + @"\" + iconList.Items[outIndex].Name + @"\" + iconList.Items[inIndex].Name))
                        {
                            DialogPrep(true);
                            msgBox = new MsgBox(lang.Text("LinkExistOverwriteQuestion").Replace("xx", Path.GetFileNameWithoutExtension(iconList.Items[inIndex].Name)),
                                                lang.Text("OverwriteLink"),
                                                MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Question,
                                                this.Visible);
                            msgBox.ShowDialog(this);
                            DialogPrep(false);
                            if(msgBox.DialogResult != DialogResult.Yes)
                            {
                                doMove = false;
                            }
                        }
                        if(doMove)
                        {
                            this.Cursor = Cursors.WaitCursor;
                            try
                            {
                                File.Copy(iconList.RootPath + iconList.GroupPath + @"\" + iconList.Items[inIndex].Name,
                                          iconList.RootPath + iconList.GroupPath + @"\" + iconList.Items[outIndex].Name + @"\" + iconList.Items[inIndex].Name, true);
                                File.Delete(iconList.RootPath + iconList.GroupPath + @"\" + iconList.Items[inIndex].Name);
                            }
                            catch(Exception)
                            {
                            }
                            this.Cursor = Cursors.Default;
                        }
                    }
                }
                // Reloads after the move. SetOrderItems is called only for groups that keep a
                // custom order.
                UpdateAll();
                if(IsSortByName() == false)
                {
                    SetOrderItems();
                }
            }
            else
            {
                // Moving forward: the item's own removal shifts later slots down by one, so
                // outIndex is decremented. Slots inIndex and inIndex + 1 both leave the item where
                // it is, so they return early.
                if(inIndex < outIndex)
                {
                    if(inIndex == outIndex - 1)
                    {
                        return;
                    }
                    outIndex--;
                }
                else
                {
                    if(inIndex == outIndex)
                    {
                        return;
                    }
                }

                // SetOrderItems runs before "Order" is read. The value is then read through
                // OpenSubKey with no null check.
                SetOrderItems();
                
                orderList = (string)Registry.CurrentUser.OpenSubKey(var.Path.RootKey + iconList.GroupPath).GetValue("Order");
                // "Order" holds names, each followed by '>', so Split leaves one empty last
                // element, which the Length - 1 bound skips.
                splitStr = orderList.Split('>');
                orderList = "";
                // Trace with "A>B>C>D>": inIndex 0 and outIndex 3 (outIndex becomes 2) gives
                // "B>C>A>D>". inIndex 3 and outIndex 1 gives "A>D>B>C>". The moved name is written
                // next to splitStr[outIndex], on the side the direction calls for.
                for(i = 0; i < splitStr.Length - 1; i++)
                {
                    if(i != inIndex)
                    {
                        if(i == outIndex)
                        {
                            if(inIndex > outIndex)
                            {
                                orderList = orderList + splitStr[inIndex] + ">" + splitStr[outIndex] + ">";
                            }
                            else
                            {
                                orderList = orderList + splitStr[outIndex] + ">" + splitStr[inIndex] + ">" ;
                            }
                        }
                        else
                        {
                            orderList = orderList + splitStr[i] + ">";
                        }
                    }
                }
                splitStr = null;
                // An empty rebuild is not written. The key is reopened writable for SetValue.
                if(orderList != "")
                {
                    Registry.CurrentUser.OpenSubKey(var.Path.RootKey + iconList.GroupPath, true).SetValue("Order", orderList);
                }
                UpdateList();
            }
        }
                
        private void AddIcons(string[] inPath, Point mousePos)
        {
            // Uses the centre-aware drop code, so a drop on a group's centre adds the items into
            // that group.
            int outIndex = GetOutIndex(mousePos, true);
            if(outIndex == -10000) return;
            AddIcons(inPath, outIndex);
        }
        
        /// <summary>
        /// Adds dropped paths at a drop code. A negative code puts them into the sub-group folder
        /// at the decoded index. A non-negative code adds them to the current group and moves each
        /// new entry to that slot. Existing shortcut files are copied under their own name, and any
        /// other path gets a new .lnk that points to it. Name clashes ask whether to overwrite. The
        /// window is recalculated and redrawn once after the loop, unless the drop targets a
        /// sub-group item that is not a folder.
        /// </summary>
        private void AddIcons(string[] inPath, int groupIndex)
        {
            string groupName;
            bool noAnswer;
            bool reAnswer;
            string currentName;
            string currentNameM;
            string currentPath;

            if(groupIndex < 0)
            {
                if(groupIndex == -11000)
                {
                    groupIndex = 0;
                }
                else
                {
                    groupIndex = groupIndex * -1;
                }
                groupName = iconList.Items[groupIndex].Name;
                // Only a folder target takes items. If the item is a file, nothing is added and
                // nothing is redrawn.
                if(Directory.Exists(iconList.RootPath + iconList.GroupPath + @"\" + groupName))
                {
                   noAnswer = false;
                   reAnswer = false;
                   // inPath is replaced by the result of met.Utility.InvertString before the loop.
                   inPath = met.Utility.InvertString(inPath);
                   foreach(string inItem in inPath)
                   {
                        // Paths that met.Utility.IsLink accepts are copied as they are. Any other
                        // file or folder gets a shortcut created for it.
                        if(met.Utility.IsLink(inItem))
                        {
                            currentName = Path.GetFileName(inItem);
                            if(File.Exists(iconList.RootPath + iconList.GroupPath + @"\" + groupName + @"\" + currentName))
                            {
                                // With one dropped item the plain Yes/No prompt is shown. With
                                // several, the prompt adds an ApplyToAll option. Once it is ticked
                                // (DisableWindow), noAnswer stops further prompts, and the last
                                // reAnswer is reused for every later clash, link or not.
                                if(inPath.Length == 1)
                                {
                                    DialogPrep(true);
                                    msgBox = new MsgBox(lang.Text("LinkExistOverwriteQuestion").Replace("xx", Path.GetFileNameWithoutExtension(currentName)), lang.Text("OverwriteLink"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.Visible);
                                    msgBox.ShowDialog(this);
                                    DialogPrep(false);
                                    if(msgBox.DialogResult == DialogResult.Yes)
                                    {
                                       reAnswer = true;
                                    }
                                    else
                                    {
                                       reAnswer = false;
                                    }
                                }
                                else
                                {
                                    if(noAnswer == false)
                                    {
                                        DialogPrep(true);
                                        msgBox = new MsgBox(lang.Text("LinkExistOverwriteQuestion").Replace("xx", Path.GetFileNameWithoutExtension(currentName)), lang.Text("OverwriteLink"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.Visible, lang.Text("ApplyToAll"));
                                        msgBox.ShowDialog(this);
                                        DialogPrep(false);
                                        if(msgBox.DisableWindow == true)
                                        {
                                            noAnswer = true;
                                        }
                                        if(msgBox.DialogResult == DialogResult.Yes)
                                        {
                                            reAnswer = true;
                                        }
                                        else
                                        {
                                            reAnswer = false;
                                        }
                                    }
                                }
                                if(reAnswer)
                                {
                                    // CopyLink overwrites, so the old file needs no delete first.
                                    CopyLink(inItem, iconList.RootPath + iconList.GroupPath + @"\" + groupName + @"\" + currentName);
                                }
                            }
                            else
                            {
                                CopyLink(inItem, iconList.RootPath + iconList.GroupPath + @"\" + groupName + @"\" + currentName);
                            }
                        }
                        else
                        {
                            // Shortcut names come from the source: folder "C:\Data" gives
                            // "Data.lnk", and "C:\Tools\Editor.exe" gives "Editor.lnk".
                            currentNameM = null;
                            if(Directory.Exists(inItem) == true)
                            {
                                currentNameM = Path.GetFileName(inItem);
                            }
                            else
                            {
                                currentNameM = Path.GetFileNameWithoutExtension(inItem);
                            }
                            if(File.Exists(iconList.RootPath + iconList.GroupPath + @"\" + groupName + @"\" + currentNameM + ".lnk"))
                            {
                                if(inPath.Length == 1)
                                {
                                    DialogPrep(true);
                                    msgBox = new MsgBox(lang.Text("LinkExistOverwriteQuestion").Replace("xx", currentNameM + ".lnk"), lang.Text("OverwriteLink"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.Visible);
                                    msgBox.ShowDialog(this);
                                    DialogPrep(false);
                                    if(msgBox.DialogResult == DialogResult.Yes)
                                    {
                                       reAnswer = true;
                                    }
                                    else
                                    {
                                       reAnswer = false;
                                    }
                                }
                                else
                                {
                                    if(noAnswer == false)
                                    {
                                        DialogPrep(true);
                                        msgBox = new MsgBox(lang.Text("LinkExistOverwriteQuestion").Replace("xx", currentNameM + ".lnk"), lang.Text("OverwriteLink"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.Visible, lang.Text("ApplyToAll"));
                                        msgBox.ShowDialog(this);
                                        DialogPrep(false);
                                        if(msgBox.DisableWindow == true)
                                        {
                                            noAnswer = true;
                                        }
                                        if(msgBox.DialogResult == DialogResult.Yes)
                                        {
                                            reAnswer = true;
                                        }
                                        else
                                        {
                                            reAnswer = false;
                                        }
                                    }
                                }
                                if(reAnswer == true)
                                {
                                    // The old shortcut is removed before CreateLink writes the new
                                    // one to the same path.
                                    File.Delete(iconList.RootPath + iconList.GroupPath + @"\" + groupName + @"\" + currentNameM + ".lnk");
                                    CreateLink(inItem, iconList.RootPath + iconList.GroupPath + @"\" + groupName + @"\" + currentNameM + ".lnk");
                                }
                            }
                            else
                            {
                                CreateLink(inItem, iconList.RootPath + iconList.GroupPath + @"\" + groupName + @"\" + currentNameM + ".lnk");
                            }
                        }
                   }

                   // Layout is recalculated and the window redrawn once, after every item has been
                   // handled.
                   CalculateMaxItemsOnWindow();
                   UpdateWindow();
                }
                return;
            }
            else
            {
                // Read once, before any SetOrderItems call in the loop can add an "Order" value to
                // this group.
                bool isSortByName = IsSortByName();
                bool updateAfterMove;
                noAnswer = false;
                reAnswer = false;
                inPath = met.Utility.InvertString(inPath);
                foreach(string inItem in inPath)
                {
                    // Only a newly created entry that was written successfully sets this.
                    // Overwritten entries keep their current place.
                    updateAfterMove = false;
                    if(met.Utility.IsLink(inItem))
                    {
                        currentName = Path.GetFileName(inItem);
                        if(File.Exists(iconList.RootPath + iconList.GroupPath + @"\" + currentName))
                        {
                            if(inPath.Length == 1)
                            {
                                DialogPrep(true);
                                msgBox = new MsgBox(lang.Text("LinkExistOverwriteQuestion").Replace("xx", Path.GetFileNameWithoutExtension(currentName)), lang.Text("OverwriteLink"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.Visible);
                                msgBox.ShowDialog(this);
                                DialogPrep(false);
                                if(msgBox.DialogResult == DialogResult.Yes)
                                {
                                   reAnswer = true;
                                }
                                else
                                {
                                   reAnswer = false;
                                }
                            }
                            else
                            {
                                if(noAnswer == false)
                                {
                                    DialogPrep(true);
                                    msgBox = new MsgBox(lang.Text("LinkExistOverwriteQuestion").Replace("xx", Path.GetFileNameWithoutExtension(currentName)), lang.Text("OverwriteLink"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.Visible, lang.Text("ApplyToAll"));
                                    msgBox.ShowDialog(this);
                                    DialogPrep(false);
                                    if(msgBox.DisableWindow == true)
                                    {
                                        noAnswer = true;
                                    }
                                    if(msgBox.DialogResult == DialogResult.Yes)
                                    {
                                        reAnswer = true;
                                    }
                                    else
                                    {
                                        reAnswer = false;
                                    }
                                }
                            }
                            if(reAnswer)
                            {
                                CopyLink(inItem, iconList.RootPath + iconList.GroupPath + @"\" + currentName);
                                // An overwritten entry is refreshed in place and not moved.
                                UpdateList();
                            }
                        }
                        else
                        {
                            // For a name-sorted group SetOrderItems also runs before UpdateList,
                            // not only after. The move below takes Items.Count - 1 as the new
                            // entry's index.
                            updateAfterMove = CopyLink(inItem, iconList.RootPath + iconList.GroupPath + @"\" + currentName);
                            if(isSortByName)
                            {
                                SetOrderItems();
                            }
                            UpdateList();
                            SetOrderItems();
                        }
                    }
                    else
                    {
                        currentPath = null;
                        if(Directory.Exists(inItem) == true)
                        {
                            currentPath = Path.GetFileName(inItem);
                        }
                        else
                        {
                            currentPath = Path.GetFileNameWithoutExtension(inItem);
                        }
                        if(File.Exists(iconList.RootPath + iconList.GroupPath + @"\" + currentPath + ".lnk"))
                        {
                            if(inPath.Length == 1)
                            {
                                DialogPrep(true);
                                msgBox = new MsgBox(lang.Text("LinkExistOverwriteQuestion").Replace("xx", currentPath + ".lnk"), lang.Text("OverwriteLink"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.Visible);
                                msgBox.ShowDialog(this);
                                DialogPrep(false);
                                if(msgBox.DialogResult == DialogResult.Yes)
                                {
                                   reAnswer = true;
                                }
                                else
                                {
                                   reAnswer = false;
                                }
                            }
                            else
                            {
                                if(noAnswer == false)
                                {
                                    DialogPrep(true);
                                    msgBox = new MsgBox(lang.Text("LinkExistOverwriteQuestion").Replace("xx", currentPath + ".lnk"), lang.Text("OverwriteLink"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.Visible, lang.Text("ApplyToAll"));
                                    msgBox.ShowDialog(this);
                                    DialogPrep(false);
                                    if(msgBox.DisableWindow == true)
                                    {
                                        noAnswer = true;
                                    }
                                    if(msgBox.DialogResult == DialogResult.Yes)
                                    {
                                        reAnswer = true;
                                    }
                                    else
                                    {
                                        reAnswer = false;
                                    }
                                }
                            }
                            if(reAnswer == true)
                            {
                                File.Delete(iconList.RootPath + iconList.GroupPath + @"\" + currentPath + ".lnk");
                                CreateLink(inItem, iconList.RootPath + iconList.GroupPath + @"\" + currentPath + ".lnk");
                                UpdateList();
                            }
                        }
                        else
                        {
                            updateAfterMove = CreateLink(inItem, iconList.RootPath + iconList.GroupPath + @"\" + currentPath + ".lnk");
                            if(isSortByName)
                            {
                                SetOrderItems();
                            }
                            UpdateList();
                            SetOrderItems();
                        }
                    }
                    // Uses MoveIcon's reorder branch; DragType is Internal only for this call and
                    // is then set to External. Example: with 3 items and groupIndex 1, the new
                    // entry at index 3 moves to slot 1. With groupIndex 3 it is already at index
                    // 3, so MoveIcon returns early. Each entry goes to the same slot, so a later
                    // one lands before earlier ones.
                    if(updateAfterMove == true)
                    {
                        iconList.DragType = DragTypes.Internal;
                        MoveIcon(iconList.Items.Count-1, groupIndex);
                        iconList.DragType = DragTypes.External;
                    }
                }
                CalculateMaxItemsOnWindow();
                UpdateWindow();
                return;
            }
        }
        
        private void AddUrlTextIcons(string inPath, string inName, Point mousePos)
        {
            // Uses the centre-aware drop code, so a URL dropped on a group's centre goes into that
            // group.
            int groupIndex = GetOutIndex(mousePos, true);
            if(groupIndex == -10000) return;
            AddUrlTextIcons(inPath, inName, groupIndex);
        }
        
        private void AddUrlTextIcons(string inPath, string inName, int groupIndex)
        {
            string defText;
            int index;
            string groupName;
            bool nameUsed;
            string[] getPath;
            if(inName != null && inName != "")
            {
                // Cuts a browser suffix off the suggested name. Each suffix is tried in this order
                // and the first one found wins, cut at its last occurrence. For example, "Weather
                // - Mozilla Firefox" becomes "Weather".
                index = inName.LastIndexOf(" - Microsoft Internet Explorer");
                if(index == -1)
                {
                    index = inName.LastIndexOf(" - Mozilla");
                    if(index == -1)
                    {
                        index = inName.LastIndexOf(" - Opera");
                        if(index == -1)
                        {
                            index = inName.LastIndexOf(" - Netscape");
                        }
                    }
                }
                if(index != -1)
                {
                    inName = inName.Substring(0, index);
                }
            }
            // The window is brought to the front before the name dialog opens.
            this.Activate();
            // Length > 4 ensures the string has at least 5 characters for Substring(0, 5). The
            // https: test uses an ordinal StartsWith.
            if(inPath.Length > 4 && (inPath.Substring(0, 5) == "http:" ||
               inPath.StartsWith("https:", StringComparison.Ordinal) ||
               inPath.Substring(0, 4) == "ftp:" ||
               inPath.Substring(0, 4) == "www."))
            {

                defText = "";
                if(groupIndex < 0)
                {
                    // Same decoding as in MoveIcon: -11000 means item 0, and any other negative
                    // code means its absolute value.
                    index = 0;
                    if(groupIndex == -11000)
                    {
                        index = 0;
                    }
                    else
                    {
                        index = groupIndex * -1;
                    }
                    groupName = iconList.Items[index].Name;
                    // The name prompt repeats until the name is free. TxtBox is prefilled with the
                    // trimmed title, an empty answer cancels the whole drop, and a name that
                    // already has a .url in the target group shows an error and asks again.
                    if(Directory.Exists(iconList.RootPath + iconList.GroupPath + @"\" + groupName))
                    {
                        nameUsed = false;
                        do
                        {
                            nameUsed = false;
                            defText = TxtBox(lang.Text("InsertNameI"), lang.Text("NewLink"), inName);
                            if(defText == "")
                            {
                                return;
                            }
                            if(File.Exists(iconList.RootPath + iconList.GroupPath + @"\" + groupName + @"\" + defText + ".url"))
                            {
                                nameUsed = true;
                                DialogPrep(true);
                                msgBox = new MsgBox(lang.Text("NameUsed"), lang.Text("Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this.Visible);
                                msgBox.ShowDialog(this);
                                DialogPrep(false);
                            }
                        }
                        while(nameUsed == true);
                    }
                }
                else
                {
                    // Same prompt loop, checking for a clash in the current group instead.
                    nameUsed = false;
                    do
                    {
                        nameUsed = false;
                        defText = TxtBox(lang.Text("InsertNameI"), lang.Text("NewLink"), inName);
                        if(defText == "")
                        {
                            return;
                        }
                        if(File.Exists(iconList.RootPath + iconList.GroupPath + @"\" + defText + ".url"))
                        {
                            nameUsed = true;
                            DialogPrep(true);
                            msgBox = new MsgBox(lang.Text("NameUsed"), lang.Text("Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this.Visible);
                            msgBox.ShowDialog(this);
                            DialogPrep(false);
                        }
                    }
                    while(nameUsed == true);
                }

                // The temporary folder is deleted and recreated, so the new .url is the only file
                // in it.
                if(Directory.Exists(var.Path.TempPath) == true)
                {
                    Directory.Delete(var.Path.TempPath, true);
                }
                Directory.CreateDirectory(var.Path.TempPath);

                CreateUrl(inPath, var.Path.TempPath + @"\" + defText + ".url");

                // A one-element array means any clash prompt in AddIcons is the plain Yes/No form.
                // groupIndex is passed unchanged, so AddIcons decodes the same drop code.
                getPath = new string[] {var.Path.TempPath + @"\" + defText + ".url"};
                AddIcons(getPath, groupIndex);

                // Once AddIcons has copied or linked the file, the temporary folder is removed.
                if(Directory.Exists(var.Path.TempPath))
                {
                    Directory.Delete(var.Path.TempPath, true);
                }
            }
        }
        #endregion
    }
}
