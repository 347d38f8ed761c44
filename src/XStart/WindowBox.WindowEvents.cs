/*
 * Handles the mouse, keyboard and timer events of the WindowBox form: resizing in whole icon-cell
 * steps by dragging the edge panels, the hide, up, previous and next buttons, the title bar,
 * fade-out hiding and the trial dialog. A button press spans two events. window_MouseDown stores
 * the button's name in var.Window.ButtonIsMouseDown and sets ButtonIsMouseUp, and window_MouseUp
 * runs the button's action only when both are set, then clears the name. Resizing follows the same
 * pattern: DoWindowMouseDown records the mouse position and sets WindowDragDisable,
 * DoWindowMouseMove resizes while that flag is set, and window_MouseUp clears it and saves the new
 * size. Every show and hide path checks var.Window.TrialAllowUse, and when it is false the show
 * paths open the registration dialog instead.
 */
using System;
using System.IO;

using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;

using Lordero.Dialogs.RegistrationBoxEx;

using Lordero.Components.PanelEx;
using Lordero.Components.IconListEx;
using Lordero.Components.ContextMenuStripEx;

using XStart.Libraries.Variables;
using XStart.Libraries.Methods;

namespace XStart
{
    public partial class WindowBox : Form
    {
// Methods

        // show/hide window button's and others events

        private void window_MouseDown(object sender, MouseEventArgs e)
        {
            // The sender is cast to Panel, so this handler must only be attached to panels.
            Panel btpl = (Panel)sender;
            string name = btpl.Name;
            // Buttons and the title sit inside an edge panel, so their name is replaced by the
            // parent's name. The first switch can then test which edge was hit, while btpl.Name
            // still identifies the exact control.
            switch (name)
            {
                case "hidePl": case "titlePl": case "upPl": case "previousPl": case "nextPl": case "sepPl":
                    name = btpl.Parent.Name;
                    break;
            }
            switch (name)
            {
                // A press on an edge starts a resize only if the cursor already shows a resize
                // shape. The top and bottom panels accept the diagonal and vertical shapes, and
                // the side panels accept only the horizontal one. Any other press falls through to
                // the button handling below.
                case "topExtPl":
                    if (this.Cursor == Cursors.SizeNWSE || this.Cursor == Cursors.SizeNESW || this.Cursor == Cursors.SizeNS)
                    {
                        DoWindowMouseDown();
                        return;
                    }
                    break;
                case "bottomExtPl":
                    if (this.Cursor == Cursors.SizeNESW || this.Cursor == Cursors.SizeNWSE || this.Cursor == Cursors.SizeNS)
                    {
                        DoWindowMouseDown();
                        return;
                    }
                    break;
                case "leftExtPl":
                    if (this.Cursor == Cursors.SizeWE)
                    {
                        DoWindowMouseDown();
                        return;
                    }
                    break;
                case "rightExtPl":
                    if (this.Cursor == Cursors.SizeWE)
                    {
                        DoWindowMouseDown();
                        return;
                    }
                    break;
            }
            // Only children of the top panel get button handling. Each button's image list is used
            // at index 2 on press, index 0 when reset, and index 1 on release in window_MouseUp.
            if (name == "topExtPl")
            {
                switch (btpl.Name)
                {
                    case "hidePl":
                        hidePl.BackgroundImage = hideImg.Images[2];
                        var.Window.ButtonIsMouseDown = "hidePl";
                        // A right press opens a menu instead of arming the button. The image is
                        // reset and ButtonIsMouseDown is cleared, so the following window_MouseUp
                        // does nothing for this button.
                        if (e.Button == MouseButtons.Right)
                        {
                            // The settings menu is rebuilt and prepared before it opens below the
                            // button's bottom-left corner.
                            CreateDefaultWindowMenu();
                            OpeningSetMenu();
                            setMenu.Show(hidePl, new Point(0, hidePl.Height));
                            hidePl.BackgroundImage = hideImg.Images[0];
                            var.Window.ButtonIsMouseDown = null;
                        }
                        else
                        {
                            // A left press arms the release: window_MouseUp checks ButtonIsMouseUp
                            // and sets iconList.DragDisable back to true.
                            var.Window.ButtonIsMouseUp = true;
                            iconList.DragDisable = false;
                        }
                        break;
                    case "upPl":
                        upPl.BackgroundImage = upImg.Images[2];
                        var.Window.ButtonIsMouseDown = "upPl";
                        if (e.Button == MouseButtons.Right)
                        {
                            // The up, previous and next buttons share one menu for right presses.
                            buttonsMenu.Show(upPl, new Point(0, upPl.Height));
                            upPl.BackgroundImage = upImg.Images[0];
                            var.Window.ButtonIsMouseDown = null;
                        }
                        else
                        {
                            var.Window.ButtonIsMouseUp = true;
                            iconList.DragDisable = false;
                        }
                        break;
                    case "previousPl":
                        previousPl.BackgroundImage = previousImg.Images[2];
                        var.Window.ButtonIsMouseDown = "previousPl";
                        if (e.Button == MouseButtons.Right)
                        {
                            buttonsMenu.Show(previousPl, new Point(0, previousPl.Height));
                            previousPl.BackgroundImage = previousImg.Images[0];
                            var.Window.ButtonIsMouseDown = null;
                        }
                        else
                        {
                            var.Window.ButtonIsMouseUp = true;
                            iconList.DragDisable = false;
                        }
                        break;
                    case "nextPl":
                        nextPl.BackgroundImage = nextImg.Images[2];
                        var.Window.ButtonIsMouseDown = "nextPl";
                        if (e.Button == MouseButtons.Right)
                        {
                            buttonsMenu.Show(nextPl, new Point(0, nextPl.Height));
                            nextPl.BackgroundImage = nextImg.Images[0];
                            var.Window.ButtonIsMouseDown = null;
                        }
                        else
                        {
                            var.Window.ButtonIsMouseUp = true;
                            iconList.DragDisable = false;
                        }
                        break;

                    case "titlePl":
                        titlePl.IsMouseDown = true;
                        if (e.Button == MouseButtons.Right)
                        {
                            // The group menu opens 14 px left of the click unless that would be
                            // negative. A click at X=30 opens it at 16, and a click at X=10 opens
                            // it at 10.
                            if (e.X - 14 >= 0)
                            {
                                groupMenu.Show(btpl, new Point(e.X - 14, titlePl.Height));
                            }
                            else
                            {
                                groupMenu.Show(btpl, new Point(e.X, titlePl.Height));
                            }
                        }
                        else
                        {
                            // On Win32NT a left press only sets titlePl.IsMouseUp, which
                            // titlePl_DoubleClick requires before it hides the window. On other
                            // platforms the form is moved through met.Explorer.MoveForm, docking
                            // is updated, and the centre location is saved only if
                            // WindowChangedPos is set.
                            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                            {
                                titlePl.IsMouseUp = true;
                            }
                            else
                            {
                                met.Explorer.MoveForm(Handle);
                                UpdateWindowDocking();
                                if (var.Window.WindowChangedPos)
                                {
                                    GetCenterWindowLocation();
                                    WriteSettings("Window Location");
                                }
                            }
                        }
                        break;
                }
            }
        }

        private void window_MouseLeave(object sender, EventArgs e)
        {
            // The cursor is reset on every leave. Hover state is cleared only when no button is
            // held, so a pressed button keeps its pressed image while the mouse is outside.
            this.Cursor = Cursors.Default;

            if (var.Window.ButtonIsMouseDown != null) return;
            Panel btpl = (Panel)sender;
            switch (btpl.Name)
            {
                case "hidePl": case "titlePl": case "upPl": case "previousPl": case "nextPl": case "sepPl":
                    DoButtonMouseLeave();
                    break;
            }
        }

        private void DoPrevious()
        {
            // The wait cursor covers the group change and list reload and is restored at the end.
            this.Cursor = Cursors.WaitCursor;

            // buttons[0] holds the target group name, and an empty string selects the root group.
            if (buttons[0] == "")
            {
                iconList.GroupName = iconList.RootName;
                iconList.GroupPath = "";
            }
            else
            {
                iconList.GroupName = buttons[0];
                // The path is the name after a backslash, relative to RootPath. For example,
                // "Games" gives GroupPath "\Games", and the folder RootPath + "\Games" is checked.
                iconList.GroupPath = "\\" + buttons[0];

                // If the folder no longer exists, both name and path are cleared to empty strings
                // and UpdateAndCleanAll runs before the list is reloaded.
                if (Directory.Exists(iconList.RootPath + iconList.GroupPath) == false)
                {
                    iconList.GroupPath = "";
                    iconList.GroupName = "";
                    UpdateAndCleanAll();
                }
            }

            // The list is rebuilt from the chosen group, which is then stored as the "Last Group"
            // setting.
            UpdateList();
            WriteSettings("Last Group");

            this.Cursor = Cursors.Default;
        }

        private void DoNext()
        {
            this.Cursor = Cursors.WaitCursor;

            // Same steps as DoPrevious, using buttons[1] as the target.
            if (buttons[1] == "")
            {
                iconList.GroupName = iconList.RootName;
                iconList.GroupPath = "";
            }
            else
            {
                iconList.GroupName = buttons[1];
                iconList.GroupPath = "\\" + buttons[1];

                if (Directory.Exists(iconList.RootPath + iconList.GroupPath) == false)
                {
                    iconList.GroupPath = "";
                    iconList.GroupName = "";
                    UpdateAndCleanAll();
                }
            }

            UpdateList();
            WriteSettings("Last Group");

            this.Cursor = Cursors.Default;
        }

        private void DoUp()
        {
            this.Cursor = Cursors.WaitCursor;

            // Unlike the other two, buttons[2] holds a whole relative path and not just a name.
            if (buttons[2] == "")
            {
                iconList.GroupName = iconList.RootName;
                iconList.GroupPath = "";
            }
            else
            {
                // The name is the part after the last backslash: "\A\B" gives "B" with path
                // "\A\B". Without any backslash, LastIndexOf returns -1 and the whole string
                // becomes the name.
                iconList.GroupName = buttons[2].Substring(buttons[2].LastIndexOf('\\') + 1);
                iconList.GroupPath = buttons[2];

                if (Directory.Exists(iconList.RootPath + iconList.GroupPath) == false)
                {
                    iconList.GroupPath = "";
                    iconList.GroupName = "";
                    UpdateAndCleanAll();
                }
            }

            UpdateList();
            WriteSettings("Last Group");

            this.Cursor = Cursors.Default;
        }

        private void window_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends any resize started by DoWindowMouseDown, so later moves no longer resize.
            var.Window.WindowDragDisable = false;
            var.Window.WindowMousePos = new Point(0, 0);

            if (var.Window.ButtonIsMouseDown == null)
            {
                // With no button held, a release after a resize compares the cell grid captured at
                // press (LastCel) with the current one (NowCel). A difference switches sizing to
                // manual and saves the size and the centre location.
                if (iconList.LastCel != iconList.NowCel)
                {
                    // LastCel equal to (-1,-1) means no resize snapshot is pending, so nothing is
                    // saved. It is set to that value before saving so a single resize is saved
                    // only once.
                    if (iconList.LastCel == new Point(-1, -1)) return;
                    iconList.LastCel = new Point(-1, -1);

                    setWindowAuto.Checked = false;
                    setWindowManual.Checked = true;
                    WriteSettings("Window Size");

                    GetCenterWindowLocation();
                    WriteSettings("Window Location");
                }
            }
            else
            {
                // Each button acts only when window_MouseDown armed it. ButtonIsMouseUp is cleared
                // first so the action runs once per press, and DragDisable is set back to true.
                switch (var.Window.ButtonIsMouseDown)
                {
                    case "hidePl":
                        if (var.Window.ButtonIsMouseUp == false) return;
                        var.Window.ButtonIsMouseUp = false;
                        iconList.DragDisable = true;
                        hidePl.BackgroundImage = hideImg.Images[1];
                        // The hide button hides with a fade when fading is enabled.
                        WindowHide(true);
                        break;
                    case "upPl":
                        if (var.Window.ButtonIsMouseUp == false) return;
                        var.Window.ButtonIsMouseUp = false;
                        iconList.DragDisable = true;
                        upPl.BackgroundImage = upImg.Images[1];
                        DoUp();
                        break;
                    case "previousPl":
                        if (var.Window.ButtonIsMouseUp == false) return;
                        var.Window.ButtonIsMouseUp = false;
                        iconList.DragDisable = true;
                        previousPl.BackgroundImage = previousImg.Images[1];
                        DoPrevious();
                        break;
                    case "nextPl":
                        if (var.Window.ButtonIsMouseUp == false) return;
                        var.Window.ButtonIsMouseUp = false;
                        iconList.DragDisable = true;
                        nextPl.BackgroundImage = nextImg.Images[1];
                        DoNext();
                        break;
                }
            }
            // Clearing the held button lets window_MouseLeave reset hover images again and makes
            // later releases take the resize path.
            var.Window.ButtonIsMouseDown = null;
        }

        private void DoWindowMouseMove(Int32 xAllow, Int32 yAllow)
        {
            // Resizes only between DoWindowMouseDown and the next window_MouseUp.
            if (var.Window.WindowDragDisable != false)
            {
                Int32 x = 0;
                Int32 y = 0;
                Int32 locX = 0;
                Int32 locY = 0;
                Boolean resize = false;

                Int32 allowSpaceX, allowSpaceY;
                Size winSpaceX, winSpaceY;
                Point mousePos;

                // Every step adds or removes one whole icon cell, so the window stays a whole
                // number of cells in size.
                winSpaceX = iconList.CelSize;
                winSpaceY = iconList.CelSize;
                mousePos = MousePosition;

                // A step fires once the mouse is cell width minus 20 px from the stored position.
                // Both thresholds come from the cell width: with 80 px cells, the mouse must move
                // 60 px.
                allowSpaceX = winSpaceX.Width - 20;
                allowSpaceY = winSpaceX.Width - 20;

                // For each axis, 0 disables resizing, 1 is the right or bottom edge, and any other
                // value is the left or top edge, where the window also moves. For example, on the
                // right edge with 80 px cells, moving 60 px right widens the window by 80.
                if (xAllow > 0)
                {
                    if (mousePos.X >= var.Window.WindowMousePos.X + allowSpaceX)
                    {
                        if (xAllow == 1)
                        {
                            x = winSpaceX.Width; resize = true;
                        }
                        else
                        {
                            // Shrinking needs the list to be at least one cell wide and
                            // AllowWindowReducement to agree.
                            if (iconList.Width >= winSpaceX.Width && AllowWindowReducement(xAllow, yAllow))
                            {
                                x = -winSpaceX.Width; locX = 1; resize = true;
                            }
                        }
                    }
                    else if (mousePos.X <= var.Window.WindowMousePos.X - allowSpaceX)
                    {
                        // Moving back past the threshold shrinks a right edge but widens a left
                        // edge. The left-edge cases set locX so that the opposite side stays in
                        // place.
                        if (xAllow == 1)
                        {
                            if (iconList.Width >= winSpaceX.Width && AllowWindowReducement(xAllow, yAllow))
                            {
                                x = -winSpaceX.Width; resize = true;
                            }
                        }
                        else
                        {
                            // Widening from the left edge by 80 moves the window 80 px left,
                            // because locX becomes -x below.
                            x = winSpaceX.Width; locX = 1; resize = true;
                        }
                    }
                }

                // The vertical axis repeats the horizontal logic, with yAllow, cell height and
                // locY.
                if (yAllow > 0)
                {
                    if (mousePos.Y >= var.Window.WindowMousePos.Y + allowSpaceY)
                    {
                        if (yAllow == 1)
                        {
                            y = winSpaceY.Height; resize = true;
                        }
                        else
                        {
                            if (iconList.Height >= winSpaceY.Height && AllowWindowReducement(xAllow, yAllow))
                            {
                                y = -winSpaceY.Height; locY = 1; resize = true;
                            }
                        }
                    }
                    else if (mousePos.Y <= var.Window.WindowMousePos.Y - allowSpaceY)
                    {
                        if (yAllow == 1)
                        {
                            if (iconList.Height >= winSpaceY.Height && AllowWindowReducement(xAllow, yAllow))
                            {
                                y = -winSpaceY.Height; resize = true;
                            }
                        }
                        else
                        {
                            y = winSpaceY.Height; locY = 1; resize = true;
                        }
                    }
                }

                if (resize == true)
                {
                    // The flag 1 turns into an offset opposite to the size change. Narrowing by 80
                    // from the left edge moves the window 80 px right, so the right edge stays
                    // put.
                    if (locX == 1) locX = -x;
                    if (locY == 1) locY = -y;

                    Location = new Point(Location.X + locX, Location.Y + locY);
                    Size = new Size(Size.Width + x, Size.Height + y);

                    // After resizing, the visible cell grid, borders and title are recalculated.
                    iconList.CalculateNowCel();

                    UpdateAllBorder();
                    UpdateWindowTitle();

                    // The stored mouse position is reset to the current one, so the next step
                    // needs another full threshold of movement.
                    var.Window.WindowMousePos = MousePosition;
                    Invalidate();
                }
            }
        }

        private void DoWindowMouseDown()
        {
            // Records the start point for DoWindowMouseMove and enables resizing.
            var.Window.WindowMousePos = MousePosition;
            var.Window.WindowDragDisable = true;
            
            iconList.CalculateNowCel();
            // Snapshots the cell grid so window_MouseUp can tell whether the resize changed it.
            iconList.LastCel = iconList.NowCel;
        }

        private void DoButtonMouseLeave()
        {
            // Does nothing unless a button is marked as hovered. It resets that button's image to
            // index 0, deactivates the tooltip and clears the hover mark.
            if (var.Window.ButtonIsMouseHover != null)
            {
                switch (var.Window.ButtonIsMouseHover)
                {
                    case "hidePl":
                        hidePl.BackgroundImage = hideImg.Images[0];
                        break;
                    case "upPl":
                        upPl.BackgroundImage = upImg.Images[0];
                        break;
                    case "previousPl":
                        previousPl.BackgroundImage = previousImg.Images[0];
                        break;
                    case "nextPl":
                        nextPl.BackgroundImage = nextImg.Images[0];
                        break;
                }
                buttonToolTip.Active = false;
                var.Window.ButtonIsMouseHover = null;
            }
        }

        // window events

        private void titlePl_DoubleClick(object sender, EventArgs e)
        {
            // Acts only after a left press on the title set IsMouseUp, which happens only on
            // Win32NT. The flag is cleared so each press hides at most once.
            if (titlePl.IsMouseUp == false)  return;
            titlePl.IsMouseUp = false;

            WindowHide(true);
        }

        private void winPaintTimer_Tick(object sender, EventArgs e)
        {
            // One-shot timer: it is stopped on its first tick, after WindowShow showed the form at
            // opacity 0, and then makes the form fully opaque and active.
            winPaintTimer.Stop();
            winPaintTimer.Enabled = false;

            this.Opacity = 1;
            this.Activate();
        }

        private void WindowBox_Resize(object sender, EventArgs e)
        {
            // Any minimize or maximize is immediately reverted to the normal state.
            if (this.WindowState != FormWindowState.Normal)
            {
                this.WindowState = FormWindowState.Normal;
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The message loop in Main has no main form, so closing this form would not end the
            // process without this call.
            Application.Exit();
        }

        private void WindowBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape hides the window unless the stored hide shortcut is exactly Escape with no
            // modifiers.
            try
            {
                string hideKey;
                // The value under the program's current-user registry key is read as
                // "modifiers,keycode" in integer form.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey))
                    hideKey = ((string)key.GetValue("ShortcutKey Hide")).Trim();
                string[] hideKeyParts = hideKey.Split(',');

                // A missing key or value, too few parts, or non-numeric parts throws, and the
                // catch falls back to hiding on Escape.
                Int32 modifiers = Int32.Parse(hideKeyParts[0]);
                Int32 keyCode = Int32.Parse(hideKeyParts[1]);

                if (modifiers != (Int32)KeyMouseModifiers.None || keyCode != (Int32)Keys.Escape)
                {
                    if (e.KeyCode == Keys.Escape)
                    {
                        WindowHide();
                    }
                }
            }
            catch (Exception)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    WindowHide();
                }
            }
        }

        // fading timer

        private void windowFadeTimer_Tick(object sender, EventArgs e)
        {
            // Each tick lowers opacity by 0.2, so about five ticks take it from 1 to 0. The tick
            // that finds it at 0 stops the timer and hides at once.
            if (Opacity > 0)
            {
                Opacity -= 0.2;
            }
            else
            {
                windowFadeTimer.Stop();
                windowFadeTimer.Enabled = false;
                WindowHide();
            }
        }

        // window hide/show/shohide/open

        private void WindowHide()
        {
            // Hides only while use is allowed. The hide button's image is reset and repainted
            // immediately, before the form is hidden.
            if (var.Window.TrialAllowUse != false)
            {
                hidePl.BackgroundImage = hideImg.Images[0];
                hidePl.Update();
                WindowHide(false);
            }
        }

        private void WindowHide(Boolean fading)
        {
            if (var.Window.TrialAllowUse != false)
            {
                // true fades out when the fading setting is checked, and otherwise hides at once
                // through the no-argument overload.
                if (fading == true)
                {
                    if (setFading.Checked == true)
                    {
                        windowFadeTimer.Enabled = true;
                        windowFadeTimer.Start();
                    }
                    else
                    {
                        WindowHide();
                    }
                }
                else
                {
                    // Removes the window from the taskbar, leaves opacity at 0 and hides the form.
                    // WindowShow's else branch relies on that opacity.
                    ShowInTaskbar = false;
                    Opacity = 0;
                    Hide();
                    UpdateDefaultWindow();
                }
            }
        }

        private void WindowShow()
        {
            if (var.Window.TrialAllowUse != false)
            {
                // Showing is ignored while a fade-out is running, so it cannot interrupt a hide in
                // progress.
                if (windowFadeTimer.Enabled == false)
                {
                    ShowInTaskbar = false;

                    // At full opacity, for example on a first show, the form is shown transparent
                    // and winPaintTimer reveals it later. After a hide, opacity is 0, so the form
                    // becomes opaque and is shown at once.
                    if (Opacity == 1)
                    {
                        Opacity = 0;
                        ShowInTaskbar = false;
                        base.Show();
                        winPaintTimer.Enabled = true;
                        winPaintTimer.Start();
                        Activate();
                    }
                    else
                    {
                        Opacity = 1;
                        base.Show();
                        Activate();
                    }
                }
            }
            else
            {
                // When use is not allowed, a show request opens the registration dialog.
                TrialDialogShow();
            }
        }

        private void WindowShowHide()
        {
            if (var.Window.TrialAllowUse != false)
            {
                // Toggles by current visibility, hiding with a fade when fading is enabled.
                if (this.Visible == true)
                {
                    WindowHide(true);
                }
                else
                {
                    WindowShow();
                }
            }
            else
            {
                TrialDialogShow();
            }
        }

        private void TrialDialogShow()
        {
            // TrialDialogOpen prevents a second dialog from opening while one is already showing.
            if (var.Window.TrialDialogOpen != false) return;

            // The trial status array from met.Trial is passed to the registration dialog.
            Int32[] inf = met.Trial.GetTrialStatus();
            RegistrationBox reg = null;
            reg = new RegistrationBox(inf);

            var.Window.TrialDialogOpen = true;
            // The dialog is modal and owned by this form, so execution waits here until it closes.
            reg.ShowDialog(this);

            // If the dialog asks to exit, the dialog and the form are closed and the message loop
            // is told to end.
            if (reg.ToExit == true)
            {
                reg.Close();
                Close();

                Application.Exit();
            }

            // The dialog's TrialInfo decides whether later show and hide calls are allowed.
            var.Window.TrialAllowUse = reg.TrialInfo;
            var.Window.TrialDialogOpen = false;

            reg.Close();

            // The language is refreshed after the dialog, and the window is shown only if use is
            // now allowed.
            UpdateLanguage();

            if (var.Window.TrialAllowUse != false)
            {
                WindowShow();
            }
        }

        // exit

        private void Exit()
        {
            // Starts a hide, which fades if enabled, before the form is closed below.
            WindowHide(true);

            // CancelAsync only requests cancellation; the worker has to check for it and stop.
            if (backgroundWorker.IsBusy == true)
            {
                backgroundWorker.CancelAsync();
            }

            // Closing, disposing and exiting end both the form and the formless message loop
            // started in Main.
            Close();
            this.Dispose();
            Application.Exit();
        }

        /// <summary>
        /// Mirrors the Win32 COPYDATASTRUCT used with WM_COPYDATA. Field order and sizes must match
        /// the native layout for marshalling.
        /// </summary>
        private struct COPYDATASTRUCT
        {
            /// <summary>
            /// Pointer-sized value with a meaning chosen by sender and receiver.
            /// </summary>
            public IntPtr dwData;
            /// <summary>
            /// Number of bytes pointed to by lpData.
            /// </summary>
            public Int32 cbData;
            /// <summary>
            /// Pointer to the data being passed.
            /// </summary>
            public IntPtr lpData;
        }
    }
}
