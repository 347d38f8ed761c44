/*
 * Lets the user view and change four global shortcut keys (hide, up, next, previous), held in a
 * four-by-two array of modifier flags and key codes. The constructor loads hard-coded defaults,
 * overlays any values saved under the program's registry key as "modifier,key" strings, and
 * renders each pair into its panel's key label. Clicking a panel opens HotKeyBox, and an accepted
 * change is unregistered and re-registered against the given window handle under id 100 plus the
 * row, then saved to the registry. Show opens the form nearly transparent, and a timer makes it
 * opaque after Load.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Lordero.Controls;
using Lordero.Dialogs.HotKeyBoxEx;
using System.Drawing;
using Lordero.Dialogs.MsgBoxEx;
using XStart.Libraries.Languages;
using XStart.Libraries.Methods;
using XStart.Libraries.Variables;

namespace Lordero.Dialogs.ShortcutKeyBoxEx
{
    /// <summary>
    ///  ShortcutKeyBox Shortcut key dialog window class.
    /// </summary>
    public class ShortcutKeyBox : Form
    {
        private System.ComponentModel.IContainer components;
        private Timer winPaintTimer;
        private ButtonPanel hidePanel;
        protected Label hideLabel;
        protected Label hideKey;
        private ButtonPanel nextPanel;
        protected Label nextLabel;
        protected Label nextKey;
        private ButtonPanel previousPanel;
        protected Label previousKey;
        protected Label previousLabel;
        private ButtonPanel upPanel;
        protected Label upLabel;
        protected Label upKey;
        protected Button okButton;
        protected Button resetButton;
        /// <summary>
        /// Window handle given to Show; every RegisterShortcutKey and UnregisterShortcutKey call
        /// here passes it with an id of 100 plus the row.
        /// </summary>
        private IntPtr handle;

        private LanguagesLib lang = new LanguagesLib();
        private MethodsLib met = new MethodsLib();
        private VariablesLib var = new VariablesLib();
        /// <summary>
        /// One row per action: 0 hide, 1 up, 2 next, 3 previous. Column 0 holds modifier flags as
        /// GetShortcutKeyCombination reads them (1 ALT, 2 CTRL, 4 SHIFT, 8 WIN), and column 1 holds
        /// a Keys code, where 0 means no key.
        /// </summary>
        private int[,] shortcutKey = new int[4, 2];

        /// <summary>
        /// ShortcutKeyBox constructor method.
        /// </summary>
        /// <param name="_handle">Handle.</param> 
        private ShortcutKeyBox(IntPtr _handle)
        {
            InitializeComponent();
            okButton.Text = lang.Text("Ok");
            resetButton.Text = lang.Text("Default");
            this.Text = lang.Text("ShortcutKeys");
            handle = _handle;
            // Order matters: defaults come first so that any registry value that is absent keeps
            // its default, and then the labels are built from the merged array.
            SetDefaultShortcutKeyVariables();
            GetCustomShortcutKeyRegistry();
            SetAllShortcutKeyCombination();
        }

        /// <summary>
        /// Dispose component(s).
        /// </summary>
        /// <param name="disposing">True if this method already does dispose.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.winPaintTimer = new Timer(this.components);
            this.okButton = new Button();
            this.resetButton = new Button();
            this.hidePanel = new ButtonPanel();
            this.hideLabel = new Label();
            this.hideKey = new Label();
            this.nextPanel = new ButtonPanel();
            this.nextLabel = new Label();
            this.nextKey = new Label();
            this.previousPanel = new ButtonPanel();
            this.previousKey = new Label();
            this.previousLabel = new Label();
            this.upPanel = new ButtonPanel();
            this.upLabel = new Label();
            this.upKey = new Label();
            this.hidePanel.SuspendLayout();
            this.nextPanel.SuspendLayout();
            this.previousPanel.SuspendLayout();
            this.upPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // winPaintTimer
            // 
            this.winPaintTimer.Tick += new EventHandler(this.winPaintTimer_Tick);
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.FlatStyle = FlatStyle.System;
            this.okButton.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.okButton.ImeMode = ImeMode.NoControl;
            this.okButton.Location = new Point(38, 284);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(90, 24);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            // 
            // resetButton
            // 
            this.resetButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.resetButton.FlatStyle = FlatStyle.System;
            this.resetButton.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.resetButton.ImeMode = ImeMode.NoControl;
            this.resetButton.Location = new Point(134, 284);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new Size(90, 24);
            this.resetButton.TabIndex = 1;
            this.resetButton.Text = "Default";
            this.resetButton.Click += new EventHandler(this.resetButton_Click);
            // 
            // hidePanel
            // 
            this.hidePanel.BackColor = Color.White;
            this.hidePanel.BackgroundImage = XStart.Properties.Resources.Background;
            this.hidePanel.BorderStyle = BorderStyle.FixedSingle;
            this.hidePanel.Controls.Add(this.hideLabel);
            this.hidePanel.Controls.Add(this.hideKey);
            this.hidePanel.Location = new Point(19, 213);
            this.hidePanel.Name = "hidePanel";
            this.hidePanel.Size = new Size(224, 50);
            this.hidePanel.TabIndex = 201;
            this.hidePanel.MouseLeave += new EventHandler(this.panel_MouseLeave);
            this.hidePanel.Click += new EventHandler(this.hidePanel_Click);
            this.hidePanel.MouseEnter += new EventHandler(this.panel_MouseEnter);
            // 
            // hideLabel
            // 
            this.hideLabel.AutoSize = true;
            this.hideLabel.BackColor = Color.Transparent;
            this.hideLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.hideLabel.ImeMode = ImeMode.NoControl;
            this.hideLabel.Location = new Point(22, 9);
            this.hideLabel.Name = "hideLabel";
            this.hideLabel.Size = new Size(164, 13);
            this.hideLabel.TabIndex = 168;
            this.hideLabel.Text = "Hide window / Show window";
            this.hideLabel.Click += new EventHandler(this.hidePanel_Click);
            // 
            // hideKey
            // 
            this.hideKey.AutoSize = true;
            this.hideKey.BackColor = Color.Transparent;
            this.hideKey.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.hideKey.ImeMode = ImeMode.NoControl;
            this.hideKey.Location = new Point(22, 26);
            this.hideKey.Name = "hideKey";
            this.hideKey.Size = new Size(69, 13);
            this.hideKey.TabIndex = 169;
            this.hideKey.Text = "WIN + Down";
            this.hideKey.Click += new EventHandler(this.hidePanel_Click);
            // 
            // nextPanel
            // 
            this.nextPanel.BackColor = Color.White;
            this.nextPanel.BackgroundImage = XStart.Properties.Resources.Background;
            this.nextPanel.BorderStyle = BorderStyle.FixedSingle;
            this.nextPanel.Controls.Add(this.nextLabel);
            this.nextPanel.Controls.Add(this.nextKey);
            this.nextPanel.Location = new Point(19, 85);
            this.nextPanel.Name = "nextPanel";
            this.nextPanel.Size = new Size(224, 50);
            this.nextPanel.TabIndex = 200;
            this.nextPanel.MouseLeave += new EventHandler(this.panel_MouseLeave);
            this.nextPanel.Click += new EventHandler(this.nextPanel_Click);
            this.nextPanel.MouseEnter += new EventHandler(this.panel_MouseEnter);
            // 
            // nextLabel
            // 
            this.nextLabel.AutoSize = true;
            this.nextLabel.BackColor = Color.Transparent;
            this.nextLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.nextLabel.ImeMode = ImeMode.NoControl;
            this.nextLabel.Location = new Point(22, 9);
            this.nextLabel.Name = "nextLabel";
            this.nextLabel.Size = new Size(156, 13);
            this.nextLabel.TabIndex = 168;
            this.nextLabel.Text = "Next group / Show window";
            this.nextLabel.Click += new EventHandler(this.nextPanel_Click);
            // 
            // nextKey
            // 
            this.nextKey.AutoSize = true;
            this.nextKey.BackColor = Color.Transparent;
            this.nextKey.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.nextKey.ImeMode = ImeMode.NoControl;
            this.nextKey.Location = new Point(22, 26);
            this.nextKey.Name = "nextKey";
            this.nextKey.Size = new Size(67, 13);
            this.nextKey.TabIndex = 169;
            this.nextKey.Text = "WIN + Right";
            this.nextKey.Click += new EventHandler(this.nextPanel_Click);
            // 
            // previousPanel
            // 
            this.previousPanel.BackColor = Color.White;
            this.previousPanel.BackgroundImage = XStart.Properties.Resources.Background;
            this.previousPanel.BorderStyle = BorderStyle.FixedSingle;
            this.previousPanel.Controls.Add(this.previousKey);
            this.previousPanel.Controls.Add(this.previousLabel);
            this.previousPanel.Location = new Point(19, 21);
            this.previousPanel.Name = "previousPanel";
            this.previousPanel.Size = new Size(224, 50);
            this.previousPanel.TabIndex = 198;
            this.previousPanel.MouseLeave += new EventHandler(this.panel_MouseLeave);
            this.previousPanel.Click += new EventHandler(this.previousPanel_Click);
            this.previousPanel.MouseEnter += new EventHandler(this.panel_MouseEnter);
            // 
            // previousKey
            // 
            this.previousKey.AutoSize = true;
            this.previousKey.BackColor = Color.Transparent;
            this.previousKey.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.previousKey.ImeMode = ImeMode.NoControl;
            this.previousKey.Location = new Point(22, 26);
            this.previousKey.Name = "previousKey";
            this.previousKey.Size = new Size(61, 13);
            this.previousKey.TabIndex = 169;
            this.previousKey.Text = "WIN + Left";
            this.previousKey.Click += new EventHandler(this.previousPanel_Click);
            // 
            // previousLabel
            // 
            this.previousLabel.AutoSize = true;
            this.previousLabel.BackColor = Color.Transparent;
            this.previousLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.previousLabel.ImeMode = ImeMode.NoControl;
            this.previousLabel.Location = new Point(22, 9);
            this.previousLabel.Name = "previousLabel";
            this.previousLabel.Size = new Size(179, 13);
            this.previousLabel.TabIndex = 168;
            this.previousLabel.Text = "Previous group / Show window";
            this.previousLabel.Click += new EventHandler(this.previousPanel_Click);
            // 
            // upPanel
            // 
            this.upPanel.BackColor = Color.White;
            this.upPanel.BackgroundImage = XStart.Properties.Resources.Background;
            this.upPanel.BorderStyle = BorderStyle.FixedSingle;
            this.upPanel.Controls.Add(this.upLabel);
            this.upPanel.Controls.Add(this.upKey);
            this.upPanel.Location = new Point(19, 149);
            this.upPanel.Name = "upPanel";
            this.upPanel.Size = new Size(224, 50);
            this.upPanel.TabIndex = 199;
            this.upPanel.MouseLeave += new EventHandler(this.panel_MouseLeave);
            this.upPanel.Click += new EventHandler(this.upPanel_Click);
            this.upPanel.MouseEnter += new EventHandler(this.panel_MouseEnter);
            // 
            // upLabel
            // 
            this.upLabel.AutoSize = true;
            this.upLabel.BackColor = Color.Transparent;
            this.upLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.upLabel.ImeMode = ImeMode.NoControl;
            this.upLabel.Location = new Point(22, 9);
            this.upLabel.Name = "upLabel";
            this.upLabel.Size = new Size(145, 13);
            this.upLabel.TabIndex = 168;
            this.upLabel.Text = "Up group / Show window";
            this.upLabel.Click += new EventHandler(this.upPanel_Click);
            // 
            // upKey
            // 
            this.upKey.AutoSize = true;
            this.upKey.BackColor = Color.Transparent;
            this.upKey.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.upKey.ImeMode = ImeMode.NoControl;
            this.upKey.Location = new Point(22, 26);
            this.upKey.Name = "upKey";
            this.upKey.Size = new Size(55, 13);
            this.upKey.TabIndex = 169;
            this.upKey.Text = "WIN + Up";
            this.upKey.Click += new EventHandler(this.upPanel_Click);
            // 
            // ShortcutKeyBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(263, 320);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.hidePanel);
            this.Controls.Add(this.nextPanel);
            this.Controls.Add(this.previousPanel);
            this.Controls.Add(this.upPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShortcutKeyBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Shortcut Keys";
            this.TopMost = true;
            this.Load += new EventHandler(this.ShortcutKeyBox_Load);
            this.hidePanel.ResumeLayout(false);
            this.hidePanel.PerformLayout();
            this.nextPanel.ResumeLayout(false);
            this.nextPanel.PerformLayout();
            this.previousPanel.ResumeLayout(false);
            this.previousPanel.PerformLayout();
            this.upPanel.ResumeLayout(false);
            this.upPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// First tick after Load: the timer stops itself so this runs once, then the form, opened
        /// at 0.001 opacity by Show, becomes fully visible and takes focus.
        /// </summary>
        private void winPaintTimer_Tick(object sender, EventArgs e)
        {
            winPaintTimer.Stop();
            winPaintTimer.Enabled = false;
            Opacity = 1;
            Activate();
        }

        private void ShortcutKeyBox_Load(object sender, EventArgs e)
        {
            // Starts the delay that ends the near-transparent start set by Show.
            winPaintTimer.Enabled = true;
            winPaintTimer.Start();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        // Create MouseEnter Event for panels.
        private void panel_MouseEnter(object sender, EventArgs e)
        {
            Panel ctl = (Panel)sender;
            ctl.BackgroundImage = XStart.Properties.Resources.Background2;
        }

        // Create MouseLeave Event for panels.
        private void panel_MouseLeave(object sender, EventArgs e)
        {
            Panel ctl = (Panel)sender;
            ctl.BackgroundImage = XStart.Properties.Resources.Background;
        }

        private void resetButton_Click(object sender, EventArgs e)
        {
            // Resets the array and deletes the saved registry values so later loads fall back to
            // defaults, then refreshes the labels before re-registering.
            SetDefaultShortcutKeyVariables();
            SetDefaultShortcutKeyRegistry();
            SetAllShortcutKeyCombination();
            // Each id from 100 to 103 is unregistered first and then registered again with its
            // default pair; the result of RegisterShortcutKey is not checked here.
            for (int i = 0; i < 4; i++)
            {
                met.Explorer.UnregisterShortcutKey(handle, 100 + i);
                met.Explorer.RegisterShortcutKey(handle, 100 + i, shortcutKey[i, 0], shortcutKey[i, 1]);
            }
        }

        private void hidePanel_Click(object sender, EventArgs e)
        {
            ChangeShortcutsKey(0);
        }

        private void upPanel_Click(object sender, EventArgs e)
        {
            ChangeShortcutsKey(1);
        }

        private void nextPanel_Click(object sender, EventArgs e)
        {
            ChangeShortcutsKey(2);
        }

        private void previousPanel_Click(object sender, EventArgs e)
        {
            ChangeShortcutsKey(3);
        }

        private void SetDefaultShortcutKeyVariables()
        {
            // All defaults use modifier 10 = 8 | 2, which GetShortcutKeyCombination shows as CTRL
            // + WIN; keys 40, 38, 39 and 37 are Keys.Down, Up, Right and Left, so row 0 reads
            // "CTRL + WIN + Down" and replaces the designer text.
            shortcutKey[0, 0] = 10;
            shortcutKey[0, 1] = 40;
            shortcutKey[1, 0] = 10;
            shortcutKey[1, 1] = 38;
            shortcutKey[2, 0] = 10;
            shortcutKey[2, 1] = 39;
            shortcutKey[3, 0] = 10;
            shortcutKey[3, 1] = 37;
        }

        private void GetCustomShortcutKeyRegistry()
        {
            string[] parts;
            // Each value is a "modifier,key" string such as "10,40"; only values that are present
            // override the defaults, and the first two comma-separated parts are parsed as
            // integers.
            RegistryKey rk = Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey);
            if (rk.GetValue("ShortcutKey Hide") != null)
            {
                parts = ((string)rk.GetValue("ShortcutKey Hide")).Trim().Split(',');
                shortcutKey[0, 0] = int.Parse(parts[0]);
                shortcutKey[0, 1] = int.Parse(parts[1]);
            }
            if (rk.GetValue("ShortcutKey Up") != null)
            {
                parts = ((string)rk.GetValue("ShortcutKey Up")).Trim().Split(',');
                shortcutKey[1, 0] = int.Parse(parts[0]);
                shortcutKey[1, 1] = int.Parse(parts[1]);
            }
            if (rk.GetValue("ShortcutKey Next") != null)
            {
                parts = ((string)rk.GetValue("ShortcutKey Next")).Trim().Split(',');
                shortcutKey[2, 0] = int.Parse(parts[0]);
                shortcutKey[2, 1] = int.Parse(parts[1]);
            }
            if (rk.GetValue("ShortcutKey Previous") != null)
            {
                parts = ((string)rk.GetValue("ShortcutKey Previous")).Trim().Split(',');
                shortcutKey[3, 0] = int.Parse(parts[0]);
                shortcutKey[3, 1] = int.Parse(parts[1]);
            }
            rk.Close();
        }

        private void SetDefaultShortcutKeyRegistry()
        {
            // Each value is deleted only if present, because the single-argument DeleteValue
            // throws when the name does not exist.
            if (Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey).GetValue("ShortcutKey Hide") != null)
            {
                Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).DeleteValue("ShortcutKey Hide");
            }
            if (Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey).GetValue("ShortcutKey Up") != null)
            {
                Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).DeleteValue("ShortcutKey Up");
            }
            if (Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey).GetValue("ShortcutKey Next") != null)
            {
                Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).DeleteValue("ShortcutKey Next");
            }
            if (Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey).GetValue("ShortcutKey Previous") != null)
            {
                Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).DeleteValue("ShortcutKey Previous");
            }
        }

        private void SetAllShortcutKeyCombination()
        {
            hideKey.Text = GetShortcutKeyCombination(0);
            upKey.Text = GetShortcutKeyCombination(1);
            nextKey.Text = GetShortcutKeyCombination(2);
            previousKey.Text = GetShortcutKeyCombination(3);
        }

        /// <summary>
        /// Builds the display text in a fixed order of CTRL, ALT, WIN, SHIFT and then the key,
        /// joined with " + "; the none flag tracks whether a separator is needed yet.
        /// </summary>
        private string GetShortcutKeyCombination(int id)
        {
            string text = "";
            bool none = true;
            if ((shortcutKey[id, 0] & 2) == 2)
            {
                text += "CTRL";
                none = false;
            }
            if ((shortcutKey[id, 0] & 1) == 1)
            {
                if (!none) text += " + ";
                text += "ALT";
                none = false;
            }
            if ((shortcutKey[id, 0] & 8) == 8)
            {
                if (!none) text += " + ";
                text += "WIN";
                none = false;
            }
            if ((shortcutKey[id, 0] & 4) == 4)
            {
                if (!none) text += " + ";
                text += "SHIFT";
                none = false;
            }
            if (shortcutKey[id, 1] != 0)
            {
                if (!none) text += " + ";
                // Codes 0x30 to 0x39 are the digit keys and are shown as the bare digit, so 0x35
                // becomes "5" instead of the enum name D5.
                if (shortcutKey[id, 1] > 0x2F && shortcutKey[id, 1] < 0x3A)
                {
                    text += (shortcutKey[id, 1] - 0x30).ToString();
                }
                else
                {
                    string key = ((Keys)shortcutKey[id, 1]).ToString();
                    // Keys.Next and Keys.PageDown share one value and the enum name comes out as
                    // Next, so it is renamed for display.
                    if (key == "Next")
                        text += "PageDown";
                    else
                        text += key;
                }
            }
            // When both columns are zero the text stays empty and is shown as None.
            if (text == "") text = "None";
            return text;
        }

        private void ChangeShortcutsKey(int id)
        {
            // Puts the clicked panel back to its normal background, replacing the hover image set
            // by panel_MouseEnter, before HotKeyBox opens.
            switch (id)
            {
                case 0:
                    hidePanel.BackgroundImage = XStart.Properties.Resources.Background;
                    break;

                case 1:
                    upPanel.BackgroundImage = XStart.Properties.Resources.Background;
                    break;

                case 2:
                    nextPanel.BackgroundImage = XStart.Properties.Resources.Background;
                    break;

                case 3:
                    previousPanel.BackgroundImage = XStart.Properties.Resources.Background;
                    break;
            }
            int oldKey = shortcutKey[id, 0];
            int oldKeyCode = shortcutKey[id, 1];
            DialogReturn results = HotKeyBox.Show(shortcutKey[id, 0], shortcutKey[id, 1], Visible);
            if (results.OK)
            {
                shortcutKey[id, 0] = results.ModKey;
                shortcutKey[id, 1] = results.Key;
                // An unchanged pair returns early and leaves both the registration and the
                // registry untouched.
                if (oldKey == shortcutKey[id, 0] && oldKeyCode == shortcutKey[id, 1])
                {
                    return;
                }
                // The old binding is released before any new registration, so the id is free even
                // when the new pair is cleared or fails.
                met.Explorer.UnregisterShortcutKey(handle, 100 + id);
                // WIN alone with no key counts as no shortcut and is stored as 0,0.
                if (shortcutKey[id, 0] == 8 && shortcutKey[id, 1] == 0)
                {
                    shortcutKey[id, 0] = 0;
                    shortcutKey[id, 1] = 0;
                }
                // A zero key is never registered. A failed registration shows an error and clears
                // the row to 0,0, which is still saved below.
                if ((shortcutKey[id, 1] != 0) && (!met.Explorer.RegisterShortcutKey(handle, 100 + id, shortcutKey[id, 0], shortcutKey[id, 1])))
                {
                    MsgBox mb = new MsgBox(lang.Text("EndNotOk"), lang.Text("Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, Visible);
                    mb.ShowDialog(this);
                    mb.Close();
                    shortcutKey[id, 0] = 0;
                    shortcutKey[id, 1] = 0;
                }
                // Creates the program key if it is absent, so the OpenSubKey calls below with
                // write access can find it.
                if (Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey) == null)
                {
                    Registry.CurrentUser.CreateSubKey(var.Path.ProgramKey);
                }
                // Written in the same "modifier,key" form that GetCustomShortcutKeyRegistry
                // parses, for example "10,39".
                string value = shortcutKey[id, 0] + "," + shortcutKey[id, 1];
                switch (id)
                {
                    case 0:
                        Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("ShortcutKey Hide", value);
                        hideKey.Text = GetShortcutKeyCombination(0);
                        break;

                    case 1:
                        Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("ShortcutKey Up", value);
                        upKey.Text = GetShortcutKeyCombination(1);
                        break;

                    case 2:
                        Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("ShortcutKey Next", value);
                        nextKey.Text = GetShortcutKeyCombination(2);
                        break;

                    case 3:
                        Registry.CurrentUser.OpenSubKey(var.Path.ProgramKey, true).SetValue("ShortcutKey Previous", value);
                        previousKey.Text = GetShortcutKeyCombination(3);
                        break;
                }
            }
        }

        /// <summary>
        /// Show Shortcut keys dialog window. 
        /// </summary>
        /// <param name="parentVisible">Visibility of the window.</param>
        /// <param name="_handle">Handle.</param> 
        public static void Show(bool parentVisible, IntPtr _handle)
        {
            using (ShortcutKeyBox dlg = new ShortcutKeyBox(_handle))
            {
                // Starts almost transparent, and winPaintTimer_Tick sets full opacity after Load;
                // parentVisible only decides between centring on the parent and centring on the
                // screen.
                dlg.Opacity = 0.001;
                if (parentVisible)
                {
                    dlg.StartPosition = FormStartPosition.CenterParent;
                }
                else
                {
                    dlg.StartPosition = FormStartPosition.CenterScreen;
                }
                // Shown modally without an explicit owner, and the using block disposes the form
                // once it closes.
                dlg.ShowDialog();
            }
        }
    }
}
