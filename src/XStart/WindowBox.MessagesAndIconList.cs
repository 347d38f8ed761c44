/*
 * Turns text sent by other XStart processes (WM_COPYDATA) and global hot keys (WM_HOTKEY) into
 * window actions, and also runs the icon list's drag, click and hover handling and builds the
 * title bar from theme settings. ProcessReceived never acts directly: it writes a one-character
 * opcode plus payload into the shared var.Window.ProcessMessageData and starts
 * processMessageTimer, and processMessageTimer_Tick later reads that string and does the work.
 * While a tick handles a shortcut add or a theme import, it parks the marker "-1" or "-2" in the
 * same field, and ProcessReceived drops most new messages until the field is reset, so at most one
 * message is pending or in progress. The image helpers cut single frames out of theme strips for
 * the title bar buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace XStart
{
	/// <summary>
	/// XStart's main window
	/// </summary>
	public partial class WindowBox : System.Windows.Forms.Form
	{
		/// <summary>
		/// Runs on the BackgroundWorker's thread, so the update page is read without blocking the
		/// window; the result is handled in backgroundWorker_RunWorkerCompleted.
		/// </summary>
		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			met.Update.ReadUpdatePage();
		}

		/// <summary>
		/// The update result is only passed on when the auto-update menu option is checked;
		/// otherwise the read finishes with no visible effect.
		/// </summary>
		private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (this.setAutoUpdate.Checked)
				ReadUpdateComplete(false);
		}

		private void setConfProxy_Click(object sender, System.EventArgs e)
		{
            // DialogPrep(true) and DialogPrep(false) bracket the modal dialog; the other dialogs
            // in this class follow the same pairing.
            DialogPrep(true);
            // The window's current visibility is handed to the dialog, as is done for every MsgBox
            // in this class.
            Lordero.Dialogs.ProxyBoxEx.ProxyBox frmProxyBox = new Lordero.Dialogs.ProxyBoxEx.ProxyBox(this.Visible);
            frmProxyBox.ShowDialog(this);
            frmProxyBox.Close();
            DialogPrep(false);
		}

        #region Process Messaging Service

        #region Receive process messages

        /// <summary>
        /// Called after a process message has been received.
        /// </summary>
        /// <param name="text"></param>
        private void ProcessReceived(string text)
        {
            // While the trial dialog is open, every incoming message is discarded rather than
            // deferred, so nothing interrupts that dialog.
            if (var.Window.TrialDialogOpen)
                return;

            //Check if the text is sent from XStart
            if (!text.StartsWith("xstart"))
                return;

            // Removes the six-character "xstart" prefix and compares the rest exactly, e.g.
            // "xstart-hide" gives "-hide"; any other remainder is tried as a file path and then as
            // a folder path.
            string cmd = text.Substring(6);

            #region Commands

            //xstart -show/hide
            if(cmd == "-show/hide")
            {
                // A command is accepted only when no tick is pending and the tick is not in the
                // middle of a shortcut add ("-1") or theme import ("-2"); a message that arrives
                // during either is dropped, not queued.
                if(processMessageTimer.Enabled == false &&
                    var.Window.ProcessMessageData != "-1" &&
                    var.Window.ProcessMessageData != "-2")
                {
                    // No command in this group is acted on while the tray icon has no context
                    // menu.
                    if (this.notifyIcon.ContextMenuStrip == null)
                        return;

                    // The first character is the opcode that processMessageTimer_Tick reads: 0
                    // toggle, 1 theme, 2 file, 3 folder, 4 show, 5 hide, 6 exit, 7 restart, 8
                    // restart success. Whatever follows it is the payload.
                    var.Window.ProcessMessageData = "0" + cmd;
                    // The work is deferred to the timer, so WndProc returns before the window is
                    // shown, hidden or closed; commands wait 40 ms, while files and folders below
                    // wait 300 ms.
                    processMessageTimer.Interval = 40;
                    processMessageTimer.Enabled = true;
                    processMessageTimer.Start();
                }
            }

            //xstart -show
            else if (cmd == "-show")
            {
                if (processMessageTimer.Enabled == false &&
                    var.Window.ProcessMessageData != "-1" &&
                    var.Window.ProcessMessageData != "-2")
                {
                    if (this.notifyIcon.ContextMenuStrip == null)
                        return;

                    // Opcode 4 shows the window; unlike opcode 0, it does nothing when the window
                    // is already visible, because WindowShow is called unconditionally.
                    var.Window.ProcessMessageData = "4" + cmd;
                    processMessageTimer.Interval = 40;
                    processMessageTimer.Enabled = true;
                    processMessageTimer.Start();
                }
            }

            //xstart -hide
            else if (cmd == "-hide")
            {
                if (processMessageTimer.Enabled == false &&
                    var.Window.ProcessMessageData != "-1" &&
                    var.Window.ProcessMessageData != "-2")
                {
                    if (this.notifyIcon.ContextMenuStrip == null)
                        return;

                    var.Window.ProcessMessageData = "5" + cmd;
                    processMessageTimer.Interval = 40;
                    processMessageTimer.Enabled = true;
                    processMessageTimer.Start();
                }
            }

            //xstart -exit
            else if (cmd == "-exit")
            {
                if (processMessageTimer.Enabled == false &&
                    var.Window.ProcessMessageData != "-1" &&
                    var.Window.ProcessMessageData != "-2")
                {
                    if (this.notifyIcon.ContextMenuStrip == null)
                        return;

                    var.Window.ProcessMessageData = "6" + cmd;
                    processMessageTimer.Interval = 40;
                    processMessageTimer.Enabled = true;
                    processMessageTimer.Start();
                }
            }

            //xstart -restart
            else if (cmd == "-restart")
            {
                if (processMessageTimer.Enabled == false &&
                    var.Window.ProcessMessageData != "-1" &&
                    var.Window.ProcessMessageData != "-2")
                {
                    if (this.notifyIcon.ContextMenuStrip == null)
                        return;

                    // Opcode 7 makes this process send "-restart -success" itself before it exits;
                    // that text arrives here as opcode 8.
                    var.Window.ProcessMessageData = "7" + cmd;
                    processMessageTimer.Interval = 40;
                    processMessageTimer.Enabled = true;
                    processMessageTimer.Start();
                }
            }

            //xstart -restart -success
            else if (cmd == "-restart -success")
            {
                if (processMessageTimer.Enabled == false &&
                    var.Window.ProcessMessageData != "-1" &&
                    var.Window.ProcessMessageData != "-2")
                {
                    if (this.notifyIcon.ContextMenuStrip == null)
                        return;

                    var.Window.ProcessMessageData = "8" + cmd;
                    processMessageTimer.Interval = 40;
                    processMessageTimer.Enabled = true;
                    processMessageTimer.Start();
                }
            }

            #endregion
            #region Files recieved

            //File exists
            else if (File.Exists(cmd))
            {
                // File and folder paths are ignored while the trial does not allow use, although
                // the commands above are still accepted.
                if (!var.Window.TrialAllowUse)
                    return;

                //Check files extension, .rxt?
                if (Path.GetExtension(cmd) == ".rxt")
                {
                    // Only "-1" blocks a theme file, so an .rxt can still be accepted while a
                    // previous theme import has left the marker at "-2".
                    if (processMessageTimer.Enabled == false &&
                        var.Window.ProcessMessageData != "-1")
                    {
                        // The tick strips the leading "1" to get the path back, e.g. "1C:\t\a.rxt"
                        // gives "C:\t\a.rxt".
                        var.Window.ProcessMessageData = "1" + cmd;
                        processMessageTimer.Interval = 300;
                        processMessageTimer.Enabled = true;
                        processMessageTimer.Start();
                    }
                }

                //No - another file
                else
                {
                    if (processMessageTimer.Enabled == false &&
                        var.Window.ProcessMessageData != "-1" &&
                        var.Window.ProcessMessageData != "-2")
                    {
                        var.Window.ProcessMessageData = "2" + cmd;
                        processMessageTimer.Interval = 300;
                        processMessageTimer.Enabled = true;
                        processMessageTimer.Start();
                    }
                }
            }

            //Folder exists
            else if (Directory.Exists(cmd))
            {
                if (!var.Window.TrialAllowUse)
                    return;

                if (processMessageTimer.Enabled == false &&
                    var.Window.ProcessMessageData != "-1" &&
                    var.Window.ProcessMessageData != "-2")
                {
                    // Opcodes 2 and 3 both fall into the tick's final branch, which handles files
                    // and folders the same way, as new icons.
                    var.Window.ProcessMessageData = "3" + cmd;
                    processMessageTimer.Interval = 300;
                    processMessageTimer.Enabled = true;
                    processMessageTimer.Start();
                }
            }

            #endregion
        }
        
        #endregion

        /// <summary>
        /// Called after a timer tick.
        /// </summary>
        private void processMessageTimer_Tick(object sender, EventArgs e)
		{
            // Stopping first makes every tick one-shot; from here on, ProcessReceived's Enabled
            // check passes again, and only the "-1"/"-2" markers set below keep new messages out.
            processMessageTimer.Stop();
            processMessageTimer.Enabled = false;

            #region Process only messages

            //T Show/Hide XStart
            if (var.Window.ProcessMessageData.Substring(0, 1) == "0")
            {
                // A toggle also refreshes the tray icon; the direct show and hide opcodes below do
                // not.
                WindowShowHide();
                UpdateNotifyIcon();
            }

            //T Show XStart
            else if (var.Window.ProcessMessageData.Substring(0, 1) == "4")
            {
                WindowShow();
            }

            //T Hide XStart
            else if (var.Window.ProcessMessageData.Substring(0, 1) == "5")
            {
                WindowHide(true);
            }

            //Exit XStart
            else if (var.Window.ProcessMessageData.Substring(0, 1) == "6")
            {
                Exit();
            }

            //Restart XStart
            else if (var.Window.ProcessMessageData.Substring(0, 1) == "7")
            {
                //Hide and clear XStart
                WindowHide(true);
                // The window is hidden and its title emptied before the restart message is sent
                // and the process exits.
                this.Text = "";

                //Send message "-restart -success"
                ProcessMsgEx p = new ProcessMsgEx();
                // Sent before Exit so the message leaves while this process is still running;
                // which window receives it is decided by ProcessMsgEx.
                p.SendMessage("-restart -success");

                //Close process
                Exit();
            }

                //T "-restart -success"
            else if (var.Window.ProcessMessageData.Substring(0, 1) == "8")
            {
                // The auto-update timer is stopped during the reload and always restarted below at
                // 60000 ms, whatever the trial status.
                autoUpdateTimer.Stop();
                UpdateAll();

                // Only a first status value of 1 re-enables use and clears the open-dialog flag;
                // any other value leaves both flags as they were.
                int[] trialStatus = met.Trial.GetTrialStatus();
                if (trialStatus[0] == 1)
                {
                    var.Window.TrialAllowUse = true;
                    var.Window.TrialDialogOpen = false;
                }

                // The window or trial dialog is shown only while the interval is still 1900;
                // because it is set to 60000 just below, a later opcode 8 skips this step unless
                // the interval is 1900 again.
                if (autoUpdateTimer.Interval == 1900)
                {
                    if (var.Window.TrialAllowUse)
                        WindowShow();
                    else
                        TrialDialogShow();
                }

                autoUpdateTimer.Interval = 60000;
                autoUpdateTimer.Start();
            }

            #endregion
            #region Process Theme files and mix with other messages

            //T Import *.rxt
            else if (var.Window.ProcessMessageData.Substring(0, 1) == "1")
            {
                // On success, this branch leaves DialogPrep(true) in effect and the marker at
                // "-2"; it resets both only on failure when no theme box is open.
                DialogPrep(true);

                string file = var.Window.ProcessMessageData.Substring(1);
                // Strips two extensions, then decodes %20 and trims, e.g.
                // "C:\t\Dark%20Blue.xs.rxt" gives "Dark%20Blue.xs", then "Dark%20Blue", then "Dark
                // Blue".
                string theme = Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(file)).Replace("%20", " ").TrimStart().TrimEnd();
                // "-2" makes ProcessReceived reject everything except further .rxt files while the
                // import runs.
                var.Window.ProcessMessageData = "-2";

                if (met.Theme.ImportThemeFile(file))
                {
                    // With no theme box open, ShowTheme opens one on the imported theme; otherwise
                    // the open box is switched to it and restored if minimized.
                    if (themeBox == null)
                        ShowTheme(theme);
                    else
                    {
                        themeBox.SelectedTheme = theme;

                        if (themeBox.WindowState == FormWindowState.Minimized)
                            themeBox.WindowState = FormWindowState.Normal;
                    }
                }
                else
                {
                    // The dialog is stored in the msgBox field, which WindowBox_FormClosed closes.
                    msgBox = new Lordero.Dialogs.MsgBoxEx.MsgBox(lang.Text("EndNotOk"), lang.Text("Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this.Visible);
                    msgBox.ShowDialog(this);
                    msgBox.Close();

                    if (themeBox == null)
                    {
                        DialogPrep(false);
                        var.Window.ProcessMessageData = null;
                    }
                }
            }
            
            //T Add shortcuts
            else
            {
                DialogPrep(true);

                // The payload is copied before the field is overwritten with "-1", which blocks
                // all new messages until the reset at the end of this branch.
                string file = var.Window.ProcessMessageData;
                var.Window.ProcessMessageData = "-1";

                // Drops the opcode, e.g. "3C:\Games" gives "C:\Games"; a one-character value is
                // kept as it is.
                if(file.Length > 1)
                    file = file.Substring(1);

                // The path is checked again because up to 300 ms have passed since ProcessReceived
                // saw it; if it is gone, nothing is added but the markers are still reset.
                if (File.Exists(file) || Directory.Exists(file))
                {
                    // A hidden window is shown first, before the item is added to the list.
                    if (!Visible)
                        WindowShow();

                    string[] files = new string[1];
                    files[0] = file;
                    // Passing the current item count as the index appends the new icon after all
                    // existing ones.
                    AddIcons(files, iconList.Items.Count);
                }

                DialogPrep(false);
                // Clearing the field, after DialogPrep(false), lets ProcessReceived accept
                // messages again.
                var.Window.ProcessMessageData = null;
            }

            #endregion
        }

        /// <summary>
        /// Called after a process message has been received.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // These are the standard Win32 message numbers for a registered hot key and for
            // WM_COPYDATA.
            int WM_HOTKEY = 0x312;
            int WM_COPYDATA = 0x4A;

            //Recieve COPYDATA Windows Message

            #region Windows Messages

            //Windows Messages
            if (m.Msg == WM_HOTKEY)
            {
                // These early returns also skip base.WndProc, so a hot key that is ignored here
                // gets no default processing either.
                if (this.notifyIcon.ContextMenuStrip == null)
                    return;

                if (!var.Window.TrialAllowUse)
                    return;

                // For WM_HOTKEY, WParam is the registered hot key id, compared here as decimal
                // text; ids 100 to 103 are the ones WindowBox_FormClosed unregisters.
                switch (m.WParam.ToString())
                {
                    //Show/Hide
                    case "100":
                        if (this.Visible)
                            WindowHide(true);
                        else
                            WindowShow();
                        break;
                    //Up
                    case "101":
                        // Up, Next and Previous act only on a visible window; when the window is
                        // hidden, each of them just shows it.
                        if (this.Visible)
                            DoUp();
                        else
                            WindowShow();
                        break;
                    //Next
                    case "102":
                        if (this.Visible)
                            DoNext();
                        else
                            WindowShow();
                        break;
                    //Previous
                    case "103":
                        if (this.Visible)
                            DoPrevious();
                        else
                            WindowShow();
                        break;
                }
            }

            #endregion
            #region Copy Data

            //Copy Data
            else if (m.Msg == WM_COPYDATA)
            {
                COPYDATASTRUCT temp_cds = new COPYDATASTRUCT();
                // For WM_COPYDATA, lParam points to a COPYDATASTRUCT; GetLParam copies it into a
                // managed struct so that lpData can be read.
                temp_cds = (COPYDATASTRUCT)m.GetLParam(temp_cds.GetType());
                // lpData is read as a null-terminated UTF-16 string, so the sender must send
                // Unicode text ending in a null character.
                ProcessReceived(Marshal.PtrToStringUni(temp_cds.lpData));
            }

            #endregion

            // Every message, handled or not, reaches the base handler, except hot keys stopped by
            // the early returns above.
            base.WndProc(ref m);
        }

        #endregion

        #region Forms code

        /// <summary>
        /// Unregisters the four hot key ids registered for this window and closes any dialog kept
        /// in msgBox.
        /// </summary>
        private void WindowBox_FormClosed(object sender, FormClosedEventArgs e)
		{
			//Show/Hide, Up, Next, Previous
			// Under Mono, Application.Exit in the Closed event has already destroyed the handle.
			if (IsHandleCreated)
			{
				met.Explorer.UnregisterShortcutKey(this.Handle, 100);
				met.Explorer.UnregisterShortcutKey(this.Handle, 101);
				met.Explorer.UnregisterShortcutKey(this.Handle, 102);
				met.Explorer.UnregisterShortcutKey(this.Handle, 103);
			}

            msgBox.Close();
        }
		
		#endregion
		#region iconList code

		private void iconList_DragDrop(object sender, DragEventArgs e)
		{
			// The drop ends the press that iconList_MouseDown started, so MouseMove stops treating
			// the button as held.
			iconList.IsMouseDown = false;
			// DragType was set by iconList_DragEnter from the formats on offer when the drag
			// entered the list.
			switch (iconList.DragType)
			{
				//In drag
				case Lordero.Components.IconListEx.DragTypes.Internal:
					// Drag events give screen coordinates; both branches convert them to list
					// coordinates before placing icons.
					Point clientPoint = iconList.PointToClient(new Point(e.X , e.Y));
					// Empty text is the marker iconList_MouseMove uses for moving one of the
					// list's own icons; any other text becomes a new icon through AddUrlTextIcons.
					if(e.Data.GetData(DataFormats.Text).ToString() == "")
					{
						// Only the first selected icon is moved, whatever else is selected.
						MoveIcon(iconList.SelectedIndices[0], clientPoint);
					}
					else
					{
						AddUrlTextIcons((string)e.Data.GetData(DataFormats.Text), met.Explorer.GetWindowText(), clientPoint);
					}
					break;

				//File drop
				case Lordero.Components.IconListEx.DragTypes.External:
					Point clientPoint2 = iconList.PointToClient(new Point(e.X , e.Y));
					// Every dropped path is passed to AddIcons at once, placed at the drop point.
					AddIcons((string[])e.Data.GetData(DataFormats.FileDrop), clientPoint2);
					break;
			}
		}

		private void iconList_DragEnter(object sender, DragEventArgs e)
		{
			// Text is tested before FileDrop, so data that offers both formats is treated as an
			// internal drag.
			if(e.Data.GetDataPresent(DataFormats.Text))
			{
				iconList.DragType = Lordero.Components.IconListEx.DragTypes.Internal;
				e.Effect = DragDropEffects.All;
			}
			else if(e.Data.GetDataPresent(DataFormats.FileDrop, false))
			{
				iconList.DragType = Lordero.Components.IconListEx.DragTypes.External;
				e.Effect = DragDropEffects.All;
			}
			else
			{
				iconList.DragType = Lordero.Components.IconListDragType.None;
				e.Effect = DragDropEffects.None;
			}
		}

		private void iconList_DragLeave(object sender, System.EventArgs e)
		{
			// Leaving the list blocks new drags until the next left-button press clears
			// DragDisable in iconList_MouseDown.
			iconList.DragDisable = true;
		}

		private void iconList_MouseDown(object sender, MouseEventArgs e)
		{
			// Position and pressed state are recorded for every button, but only a left press arms
			// the click and drag flags below.
			iconList.IsMouseDown = true;
			iconList.MouseDownPosition = new Point(e.X,e.Y);

			if(e.Button == MouseButtons.Right)
				return;

			// IsMouseUp arms iconList_Click; any left-button movement clears it, so a press that
			// turns into a drag does not open the item.
			iconList.IsMouseUp = true;
			iconList.DragDisable = false;
		}

		private void iconList_MouseMove(object sender, MouseEventArgs e)
		{
			if(!iconList.IsMouseDown)
				return;

			if(e.Button == MouseButtons.Right)
				return;

			// Clears the click flag before the DragDisable test, so a small move also cancels the
			// open even when no drag can start.
			iconList.IsMouseUp = false;

			if(iconList.DragDisable)
				return;

			if(iconList.SelectedItems.Count != 0)
			{
				// The empty string marks this drag as an internal icon move for DragDrop to
				// recognise. A drag in progress starts no second one.
				iconList.DragDisable = true;
				iconList.DoDragDrop("", DragDropEffects.All);
			}
			
		}
		
		/// <summary>
		/// Builds the item path from RootPath, GroupPath and the first selected name; a folder is
		/// entered as a group, and anything else is launched and the window hidden.
		/// </summary>
		private void IconListClick()
		{	
			iconList.DragDisable = true;

			this.Cursor = Cursors.WaitCursor;
			// E.g. RootPath "C:\X", GroupPath "\Games", name "Tools" gives "C:\X\Games\Tools"; if
			// that folder exists, GroupPath becomes "\Games\Tools".
			if(Directory.Exists(iconList.RootPath + iconList.GroupPath + @"\" + iconList.SelectedItems[0].Name))
			{
				iconList.GroupPath = iconList.GroupPath + @"\" + iconList.SelectedItems[0].Name;
				iconList.GroupName = iconList.SelectedItems[0].Name;
				try
				{
					// If the group cannot be listed, the view falls back to the root (empty group
					// name and path) and is rebuilt with UpdateAll.
					UpdateList();
				}
				catch(Exception)
				{
					iconList.GroupName = "";
					iconList.GroupPath = "";
					UpdateAll();	
				}
				// The current group is saved after both the normal case and the fallback, so a
				// fallback saves the root.
				WriteSettings("Last Group");
			}
			else
			{
				string path = iconList.RootPath + iconList.GroupPath + @"\" + iconList.SelectedItems[0].Name;
				try
				{
					// Process.Start opens the path with the shell, so documents open in their
					// associated programs as well as executables.
					Process.Start(path);
					met.Explorer.AddToMyRecentDocuments(path);
					WindowHide();
				}
				catch(Exception)
				{
					// Clearing path on failure stops the recent-documents call after this block
					// from recording an item that did not start.
					path = "";
					DialogPrep(true);
					msgBox = new Lordero.Dialogs.MsgBoxEx.MsgBox(lang.Text("RunError"), lang.Text("Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this.Visible);
					msgBox.ShowDialog(this);
					DialogPrep(false);
					
					// After the error dialog, the list is rebuilt with UpdateAndCleanAll.
					UpdateAndCleanAll();
				}
				try
				{
					// Any exception from this recording is swallowed, so it cannot stop the cursor
					// from being reset.
					if(path != "")
						met.Explorer.AddToMyRecentDocuments(path);
				}
				catch(Exception)
				{
				}
			}

			this.Cursor = Cursors.Default;
		}

		private void iconList_Click(object sender, EventArgs e)
		{
			// Opens only after a left press that MouseMove did not turn into a drag; the flag is
			// cleared so one press opens the item once.
			if(!iconList.IsMouseUp)
				return;
			else
				iconList.IsMouseUp = false;

			IconListClick();
		}

		private void iconList_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Character 13 is Enter; with exactly one item selected, it is opened, otherwise the
			// focused item is selected and opened.
			if(e.KeyChar == 13)
			{
				if(iconList.SelectedItems.Count == 1)
				{
					IconListClick();
				}
				else
				{
					if(iconList.Items.Count>0)
					{
						// FocusedItem is null when no item has focus, and then nothing is opened.
						if(iconList.FocusedItem != null && iconList.FocusedItem.Index > -1)
						{
							iconList.Items[iconList.FocusedItem.Index].Selected = true;
							IconListClick();
						}
					}
				}
			}
		}

		private void iconList_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
		{
			// Hover labels apply only while icon text is switched off: every label is cleared, the
			// hovered item shows its name without extension (e.g. "Notepad.lnk" shows "Notepad"),
			// and iconTextTimer clears it again.
			if(iconList.IconText == false)
			{
				for(int i = 0; i < iconList.Items.Count; i++)
				{
					iconList.Items[i].Text = "";
				}
				iconList.LastHoverItem = e.Item.Index;
				iconList.Items[e.Item.Index].Text = Path.GetFileNameWithoutExtension(iconList.Items[e.Item.Index].Name);
				iconTextTimer.Enabled = true;
				iconTextTimer.Start();
			}
		}

		private void iconTextTimer_Tick(object sender, System.EventArgs e)
		{
			// One-shot like processMessageTimer: each hover starts one tick.
			iconTextTimer.Stop();
            iconTextTimer.Enabled = false;

			if(iconList.IconText == false)
			{
				// The index is checked against the current count because the list may have been
				// rebuilt or shortened since the hover.
				if(iconList.LastHoverItem > -1 && iconList.LastHoverItem < iconList.Items.Count)
					iconList.Items[iconList.LastHoverItem].Text = "";
			}
		}

		#endregion

        /// <summary>
        /// Treats the source as three equal bands stacked vertically and copies band pos (0 to 2),
        /// e.g. a 30x90 source with pos 2 gives a 30x30 copy of rows 60 to 89; with a height of 91,
        /// the band is 30 rows and the extra row is never used.
        /// </summary>
        private Bitmap GetBorderImg(Image sourceImg, int pos)
        {
            Bitmap tempBmp = new Bitmap(sourceImg.Width, sourceImg.Height / 3);
            Graphics tempGfx = Graphics.FromImage(tempBmp);

            tempGfx.SmoothingMode = SmoothingMode.HighQuality;
            tempGfx.DrawImage(sourceImg, new Rectangle(0, 0, tempBmp.Width, tempBmp.Height), 0, tempBmp.Height * pos, tempBmp.Width, tempBmp.Height, GraphicsUnit.Pixel);

            tempGfx.Dispose();
            return tempBmp;
        }
        
		/// <summary>
		/// Returns scaled image.
		/// </summary>
		private Bitmap GetButtonImg(Image sourceImg, Size destinationSize, int pos)
		{
			// Same as the four-argument form without the hide icon overlay.
			return GetButtonImg(sourceImg, destinationSize, pos, false);
		}
		
		/// <summary>
		/// Returns scaled image.
		/// </summary>
		private Bitmap GetButtonImg(Image sourceImg, Size destinationSize, int pos, bool isHide)
		{
			Bitmap tempBmp = new Bitmap(destinationSize.Width, destinationSize.Height);
			Graphics tempGfx = Graphics.FromImage(tempBmp);

			tempGfx.SmoothingMode = SmoothingMode.HighQuality;
            // Y is dH - sH - (dH - sH) / 2 plus the theme offset, e.g. dH 24 and sH 16 give 4;
            // with dH 25, integer division gives 5, so the odd pixel goes above the frame.
            Point imgPos = new Point(0, destinationSize.Height - sourceImg.Height - (destinationSize.Height - sourceImg.Height) / 2 + var.Theme.TitleBar_ButtonsOffset);
            Size imgSize = new Size(destinationSize.Width, sourceImg.Height);
            tempGfx.DrawImage(sourceImg, new Rectangle(imgPos.X, imgPos.Y, imgSize.Width, imgSize.Height), destinationSize.Width * pos, 0, destinationSize.Width, sourceImg.Height, GraphicsUnit.Pixel);
			
			if(isHide)
			{
                // An X offset of -10000 turns the 16x16 overlay off; otherwise it is centred on
                // the frame (8 is half of 16) and shifted by the theme offset.
                if (var.Theme.TitleBar_HideIconOffset.X != -10000)
                    tempGfx.DrawImage(Properties.Resources.xstart_16, new Rectangle(imgPos.X + imgSize.Width / 2 - 8 + var.Theme.TitleBar_HideIconOffset.X, imgPos.Y + imgSize.Height / 2 - 8 + var.Theme.TitleBar_HideIconOffset.Y, 16, 16), 0, 0, 16, 16, GraphicsUnit.Pixel);
			}
			tempGfx.Dispose();
			return tempBmp;
		}

        #region TitleBar items methods

        /// <summary>
        /// Rebuilds the title bar panels from the theme and adds them to topExtPl so that docking
        /// puts them in theme order.
        /// </summary>
        private void UpdateTitleBarItems()
        {
            // New panels are created on every call; topExtPl.Controls.Clear below removes the
            // previous set.
            sepPl = new Lordero.Components.PanelEx.SepPanelEx[var.Theme.TitleBar_SepItems.Length];

            hidePl = new Lordero.Components.PanelEx.PanelEx();
            upPl = new Lordero.Components.PanelEx.PanelEx();
            previousPl = new Lordero.Components.PanelEx.PanelEx();
            nextPl = new Lordero.Components.PanelEx.PanelEx();
            titlePl = new Lordero.Components.PanelEx.SepPanelEx();

            int tempW = 0;
            int tempSep = 0;
            int tempItem = 0;
            // Counts from 1 so that a separator's value in items can be 0 for "no separator" and
            // index + 1 otherwise.
            int tempSepCount = 1;
            bool isSep = true;
            bool lastItemWasSep = true;

            // The slots alternate separator, item, separator and so on, giving 2n + 1 slots for n
            // items; TitleBar_SepItems is read n + 1 times, so it needs at least that many
            // entries.
            int[] items = new int[var.Theme.TitleBar_Items.Length + var.Theme.TitleBar_Items.Length + 1];

            for (int i = 0; i < var.Theme.TitleBar_Items.Length + var.Theme.TitleBar_Items.Length + 1; i++)
            {
                if (lastItemWasSep)
                {
                    // A separator width of 0 creates no panel and leaves the slot's value in items
                    // at 0, which both adding loops skip.
                    if (var.Theme.TitleBar_SepItems[tempSep] != 0)
                    {
                        Lordero.Components.PanelEx.SepPanelEx tempSepPl = new Lordero.Components.PanelEx.SepPanelEx();
                        // isSep stays true until 'T' is seen, so everything before the title docks
                        // left and everything after it docks right.
                        if (isSep)
                            tempSepPl.Dock = DockStyle.Left;
                        else
                            tempSepPl.Dock = DockStyle.Right;
                        tempSepPl.Location = new Point(tempW, 0);
                        tempSepPl.Name = "sepPl";
                        tempSepPl.Size = new Size(var.Theme.TitleBar_SepItems[tempSep], topExtPl.Height);
                        tempSepPl.TabIndex = 0;
                        tempSepPl.MouseUp += new MouseEventHandler(window_MouseUp);
                        tempSepPl.MouseMove += new MouseEventHandler(window_MouseMove);
                        tempSepPl.MouseLeave += new EventHandler(window_MouseLeave);
                        tempSepPl.MouseDown += new MouseEventHandler(window_MouseDown);

                        Point tempP = tempSepPl.Location;
                        tempW = tempP.X + tempSepPl.Width;
                        // E.g. items "HTN" with separator widths {2,0,3,4} give items =
                        // {1,-1,0,-2,2,-5,3}, filling sepPl[0] to sepPl[2].
                        sepPl[tempSepCount - 1] = tempSepPl;

                        items[i] = tempSepCount;
                        tempSepCount++;
                    }
                    tempSep++;
                    lastItemWasSep = false;
                }
                else
                {
                    // Each item character maps to one panel and a negative code in items; 'O' and
                    // any unlisted character leave the slot at 0.
                    switch (var.Theme.TitleBar_Items[tempItem])
                    {
                        //Hide button
                        case 'H':
                            if (isSep)
                                hidePl.Dock = DockStyle.Left;
                            else
                                hidePl.Dock = DockStyle.Right;
                            hidePl.Location = new Point(tempW, 0);
                            hidePl.Name = "hidePl";
                            hidePl.Size = new Size(hideImg.ImageSize.Width, topExtPl.Height);
                            hidePl.TabIndex = 1;
                            hidePl.MouseUp += new MouseEventHandler(window_MouseUp);
                            hidePl.MouseMove += new MouseEventHandler(window_MouseMove);
                            hidePl.MouseLeave += new EventHandler(window_MouseLeave);
                            hidePl.MouseDown += new MouseEventHandler(window_MouseDown);

                            tempW = hidePl.Location.X + hidePl.Width;
                            items[i] = -1;
                            break;
                        //Title box
                        case 'T':
                            {
                                //Set/lock docking mode
                                isSep = false;

                                // The title fills whatever width the docked buttons and separators
                                // leave; its width of 1 only matters before layout.
                                titlePl.Dock = DockStyle.Fill;
                                titlePl.IsMouseDown = false;
                                titlePl.IsMouseUp = false;
                                titlePl.Location = new Point(tempW, 0);
                                titlePl.Name = "titlePl";
                                titlePl.Size = new Size(1, topExtPl.Height);
                                titlePl.TabIndex = 0;
                                titlePl.MouseUp += new MouseEventHandler(window_MouseUp);
                                titlePl.Paint += new PaintEventHandler(titlePl_Paint);
                                titlePl.DoubleClick += new EventHandler(titlePl_DoubleClick);
                                titlePl.MouseMove += new MouseEventHandler(window_MouseMove);
                                titlePl.MouseLeave += new EventHandler(window_MouseLeave);
                                titlePl.MouseDown += new MouseEventHandler(window_MouseDown);

                                Point tempP = titlePl.Location;
                                tempW = tempP.X + titlePl.Width;
                                items[i] = -2;
                            }
                            break;
                        //Up button
                        case 'U':
                            if (isSep)
                                upPl.Dock = DockStyle.Left;
                            else
                                upPl.Dock = DockStyle.Right;
                            upPl.Location = new Point(tempW, 0);
                            upPl.Name = "upPl";
                            upPl.Size = new Size(upImg.ImageSize.Width, topExtPl.Height);
                            upPl.TabIndex = 2;
                            upPl.MouseUp += new MouseEventHandler(window_MouseUp);
                            upPl.MouseMove += new MouseEventHandler(window_MouseMove);
                            upPl.MouseLeave += new EventHandler(window_MouseLeave);
                            upPl.MouseDown += new MouseEventHandler(window_MouseDown);

                            tempW = upPl.Location.X + upPl.Width;
                            items[i] = -3;
                            break;
                        //Previous button
                        case 'P':
                            if (isSep)
                                previousPl.Dock = DockStyle.Left;
                            else
                                previousPl.Dock = DockStyle.Right;
                            previousPl.Location = new Point(tempW, 0);
                            previousPl.Name = "previousPl";
                            previousPl.Size = new Size(previousImg.ImageSize.Width, topExtPl.Height);
                            previousPl.TabIndex = 3;
                            previousPl.MouseUp += new MouseEventHandler(window_MouseUp);
                            previousPl.MouseMove += new MouseEventHandler(window_MouseMove);
                            previousPl.MouseLeave += new EventHandler(window_MouseLeave);
                            previousPl.MouseDown += new MouseEventHandler(window_MouseDown);

                            tempW = previousPl.Location.X + previousPl.Width;
                            items[i] = -4;
                            break;
                        //Next button
                        case 'N':
                            if (isSep)
                                nextPl.Dock = DockStyle.Left;
                            else
                                nextPl.Dock = DockStyle.Right;
                            nextPl.Location = new Point(tempW, 0);
                            nextPl.Name = "nextPl";
                            nextPl.Size = new Size(nextImg.ImageSize.Width, topExtPl.Height);
                            nextPl.TabIndex = 4;
                            nextPl.MouseUp += new MouseEventHandler(window_MouseUp);
                            nextPl.MouseMove += new MouseEventHandler(window_MouseMove);
                            nextPl.MouseLeave += new EventHandler(window_MouseLeave);
                            nextPl.MouseDown += new MouseEventHandler(window_MouseDown);

                            tempW = nextPl.Location.X + nextPl.Width;
                            items[i] = -5;
                            break;
                        //Ignore other items
                        case 'O':
                            break;
                    }
                    tempItem++;
                    lastItemWasSep = true;
                }
            }

            topExtPl.SuspendLayout();
            this.SuspendLayout();

            // The title is added first so that it is docked last and takes the remaining space.
            topExtPl.Controls.Clear();
            topExtPl.Controls.Add(titlePl);

            //Add right items
            bool added = false;
            // Adds the slots after 'T' in forward order; WinForms docks controls from the end of
            // the collection inward, so the slot farthest from the title ends up at the right
            // edge.
            for (int i = 0; i < items.Length; i++)
            {
                if (added)
                {
                    switch (items[i])
                    {
                        //Hide button
                        case -1:
                            topExtPl.Controls.Add(hidePl);
                            break;
                        //Title box
                        case -2:
                            topExtPl.Controls.Add(titlePl);
                            break;
                        //Up button
                        case -3:
                            topExtPl.Controls.Add(upPl);
                            break;
                        //Previous button
                        case -4:
                            topExtPl.Controls.Add(previousPl);
                            break;
                        //Next button
                        case -5:
                            topExtPl.Controls.Add(nextPl);
                            break;
                        default:
                            if (items[i] != 0)
                                topExtPl.Controls.Add(sepPl[items[i] - 1]);
                            break;
                    }
                }
                else if (items[i] == -2)
                    added = true;
            }

            //Add left items
            added = false;
            // Walks backwards from 'T', so the left-side slots are also added from nearest to
            // farthest, and the farthest lands at the left edge; with the example above, the order
            // is sepPl[0], hide, title, sepPl[1], next, sepPl[2].
            for (int i = items.Length - 1; i > -1; i--)
            {
                if (added)
                {
                    switch (items[i])
                    {
                        //Hide button
                        case -1:
                            topExtPl.Controls.Add(hidePl);
                            break;
                        //Title box
                        case -2:
                            topExtPl.Controls.Add(titlePl);
                            break;
                        //Up button
                        case -3:
                            topExtPl.Controls.Add(upPl);
                            break;
                        //Previous button
                        case -4:
                            topExtPl.Controls.Add(previousPl);
                            break;
                        //Next button
                        case -5:
                            topExtPl.Controls.Add(nextPl);
                            break;
                        default:
                            if (items[i] != 0)
                                topExtPl.Controls.Add(sepPl[items[i] - 1]);
                            break;
                    }
                }
                else if (items[i] == -2)
                    added = true;
            }

            // Layout was suspended so that clearing and re-adding the panels produces one layout
            // pass here instead of one per control.
            topExtPl.ResumeLayout(true);
            this.ResumeLayout(true);
        }

        #endregion
    }
}
