/*
 * Shows a modal dialog where a hotkey is picked as modifier check boxes (ALT, CTRL, SHIFT, WIN)
 * plus one key from a drop-down list, and returns the choice. The constructor is private, so the
 * static Show method is the only way in. Show fills the list, preselects the key and modifiers it
 * was given, and opens the form almost transparent. The Load handler then starts a timer whose
 * first tick makes the form opaque and activates it. After OK, Show turns the check boxes back
 * into a bit sum and the chosen list text back into a key code in a DialogReturn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using XStart.Libraries.Languages;

namespace Lordero.Dialogs.HotKeyBoxEx
{
    public class HotKeyBox : System.Windows.Forms.Form
    {
        /// <summary>
        /// Owns the timer, so disposing the form also releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer winPaintTimer;
        protected System.Windows.Forms.Button cancelButton;
        /// <summary>
        /// Its DialogResult of OK, set in InitializeComponent, is what closes the modal dialog and
        /// makes Show read the selection back.
        /// </summary>
        protected System.Windows.Forms.Button okButton;
        private CheckBox ctrlBox;
        private ComboBox keyBox;
        private CheckBox winBox;
        private CheckBox shiftBox;
        private CheckBox altBox;

        /// <summary>
        /// Supplies the localized captions used in the constructor.
        /// </summary>
        LanguagesLib lang = new LanguagesLib();

        /// <summary>
        /// Releases the components container, and with it the timer, only on explicit disposal,
        /// which Show's using block triggers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tab order runs OK, Cancel, CTRL, ALT, WIN, SHIFT, then the key list. The list is
        /// DropDownList, so only listed entries can be chosen. No timer Interval is set, so the
        /// Windows Forms default of 100 ms applies.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.winPaintTimer = new System.Windows.Forms.Timer(this.components);
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.ctrlBox = new System.Windows.Forms.CheckBox();
            this.keyBox = new System.Windows.Forms.ComboBox();
            this.winBox = new System.Windows.Forms.CheckBox();
            this.shiftBox = new System.Windows.Forms.CheckBox();
            this.altBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // winPaintTimer
            // 
            this.winPaintTimer.Tick += new System.EventHandler(this.winPaintTimer_Tick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cancelButton.Location = new System.Drawing.Point(133, 94);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 24);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.okButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.okButton.Location = new System.Drawing.Point(45, 94);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(80, 24);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            // 
            // ctrlBox
            // 
            this.ctrlBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ctrlBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctrlBox.Location = new System.Drawing.Point(24, 21);
            this.ctrlBox.Name = "ctrlBox";
            this.ctrlBox.Size = new System.Drawing.Size(45, 23);
            this.ctrlBox.TabIndex = 2;
            this.ctrlBox.Text = "CTRL";
            this.ctrlBox.UseVisualStyleBackColor = true;
            // 
            // keyBox
            // 
            this.keyBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.keyBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.keyBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.keyBox.FormattingEnabled = true;
            this.keyBox.Location = new System.Drawing.Point(24, 50);
            this.keyBox.Name = "keyBox";
            this.keyBox.Size = new System.Drawing.Size(211, 21);
            this.keyBox.TabIndex = 6;
            // 
            // winBox
            // 
            this.winBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.winBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.winBox.Location = new System.Drawing.Point(134, 21);
            this.winBox.Name = "winBox";
            this.winBox.Size = new System.Drawing.Size(39, 23);
            this.winBox.TabIndex = 4;
            this.winBox.Text = "WIN";
            this.winBox.UseVisualStyleBackColor = true;
            // 
            // shiftBox
            // 
            this.shiftBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.shiftBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.shiftBox.Location = new System.Drawing.Point(187, 21);
            this.shiftBox.Name = "shiftBox";
            this.shiftBox.Size = new System.Drawing.Size(48, 23);
            this.shiftBox.TabIndex = 5;
            this.shiftBox.Text = "SHIFT";
            this.shiftBox.UseVisualStyleBackColor = true;
            // 
            // altBox
            // 
            this.altBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.altBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.altBox.Location = new System.Drawing.Point(83, 21);
            this.altBox.Name = "altBox";
            this.altBox.Size = new System.Drawing.Size(37, 23);
            this.altBox.TabIndex = 3;
            this.altBox.Text = "ALT";
            this.altBox.UseVisualStyleBackColor = true;
            // 
            // HotKeyBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(258, 130);
            this.Controls.Add(this.ctrlBox);
            this.Controls.Add(this.keyBox);
            this.Controls.Add(this.winBox);
            this.Controls.Add(this.shiftBox);
            this.Controls.Add(this.altBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HotKeyBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Shortcut Keys";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.HotKeyBox_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The localized captions overwrite the English defaults from InitializeComponent, so they
        /// must come after it.
        /// </summary>
        private HotKeyBox()
        {
            InitializeComponent();

            okButton.Text = lang.Text("Ok");
            cancelButton.Text = lang.Text("Cancel");
            this.Text = lang.Text("ShortcutKeys");
        }


        /// <summary>
        /// Runs on the first interval after Load. Stopping first keeps it from ticking again; then
        /// the form, opened at opacity 0.001 by Show, becomes fully visible and is brought to the
        /// front.
        /// </summary>
        private void winPaintTimer_Tick(object sender, EventArgs e)
        {
            winPaintTimer.Stop();
            winPaintTimer.Enabled = false;
            this.Opacity = 1;
            Activate();
        }

        /// <summary>
        /// Load runs inside ShowDialog, after Show has already set the low opacity.
        /// </summary>
        private void HotKeyBox_Load(object sender, EventArgs e)
        {
            winPaintTimer.Enabled = true;
            winPaintTimer.Start();
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// modKey is a bit set (1 ALT, 2 CTRL, 4 SHIFT, 8 WIN), key is a Keys value with 0 meaning
        /// none, and parentVisible chooses centering on the parent or on the screen.
        /// </summary>
        public static DialogReturn Show(int modKey, int key, bool parentVisible)
        {
            using (HotKeyBox hotKeyBox = new HotKeyBox())
            {
                // Every entry carries a leading space that the OK path strips with Substring(1);
                // index 0, None, is what key 0 selects.
                hotKeyBox.keyBox.Items.Add(" None");
                hotKeyBox.keyBox.Items.Add(" F1");
                hotKeyBox.keyBox.Items.Add(" F2");
                hotKeyBox.keyBox.Items.Add(" F3");
                hotKeyBox.keyBox.Items.Add(" F4");
                hotKeyBox.keyBox.Items.Add(" F5");
                hotKeyBox.keyBox.Items.Add(" F6");
                hotKeyBox.keyBox.Items.Add(" F7");
                hotKeyBox.keyBox.Items.Add(" F8");
                hotKeyBox.keyBox.Items.Add(" F9");
                hotKeyBox.keyBox.Items.Add(" F10");
                hotKeyBox.keyBox.Items.Add(" F11");
                hotKeyBox.keyBox.Items.Add(" F12");
                hotKeyBox.keyBox.Items.Add(" F13");
                hotKeyBox.keyBox.Items.Add(" F14");
                hotKeyBox.keyBox.Items.Add(" F15");
                hotKeyBox.keyBox.Items.Add(" F16");
                hotKeyBox.keyBox.Items.Add(" F17");
                hotKeyBox.keyBox.Items.Add(" F18");
                hotKeyBox.keyBox.Items.Add(" F19");
                hotKeyBox.keyBox.Items.Add(" Return");
                hotKeyBox.keyBox.Items.Add(" Escape");
                hotKeyBox.keyBox.Items.Add(" Space");
                hotKeyBox.keyBox.Items.Add(" Tab");
                hotKeyBox.keyBox.Items.Add(" Capital");
                hotKeyBox.keyBox.Items.Add(" Home");
                hotKeyBox.keyBox.Items.Add(" End");
                hotKeyBox.keyBox.Items.Add(" PageDown");
                hotKeyBox.keyBox.Items.Add(" PageUp");
                hotKeyBox.keyBox.Items.Add(" Insert");
                hotKeyBox.keyBox.Items.Add(" Delete");
                hotKeyBox.keyBox.Items.Add(" Back");
                hotKeyBox.keyBox.Items.Add(" PrintScreen");
                hotKeyBox.keyBox.Items.Add(" Pause");
                hotKeyBox.keyBox.Items.Add(" Scroll");
                hotKeyBox.keyBox.Items.Add(" Up");
                hotKeyBox.keyBox.Items.Add(" Down");
                hotKeyBox.keyBox.Items.Add(" Left");
                hotKeyBox.keyBox.Items.Add(" Right");
                hotKeyBox.keyBox.Items.Add(" MediaNextTrack");
                hotKeyBox.keyBox.Items.Add(" MediaPreviousTrack");
                hotKeyBox.keyBox.Items.Add(" MediaPlayPause");
                hotKeyBox.keyBox.Items.Add(" MediaStop");
                hotKeyBox.keyBox.Items.Add(" VolumeUp");
                hotKeyBox.keyBox.Items.Add(" VolumeDown");
                hotKeyBox.keyBox.Items.Add(" VolumeMute");
                hotKeyBox.keyBox.Items.Add(" BrowserBack");
                hotKeyBox.keyBox.Items.Add(" BrowserForward");
                hotKeyBox.keyBox.Items.Add(" BrowserHome");
                hotKeyBox.keyBox.Items.Add(" BrowserStop");
                hotKeyBox.keyBox.Items.Add(" BrowserRefresh");
                hotKeyBox.keyBox.Items.Add(" BrowserFavorites");
                hotKeyBox.keyBox.Items.Add(" BrowserSearch");
                hotKeyBox.keyBox.Items.Add(" LaunchApplication1");
                hotKeyBox.keyBox.Items.Add(" LaunchApplication2");
                hotKeyBox.keyBox.Items.Add(" LaunchMail");
                hotKeyBox.keyBox.Items.Add(" LButton");
                hotKeyBox.keyBox.Items.Add(" MButton");
                hotKeyBox.keyBox.Items.Add(" RButton");
                hotKeyBox.keyBox.Items.Add(" XButton1");
                hotKeyBox.keyBox.Items.Add(" XButton2");
                hotKeyBox.keyBox.Items.Add(" NumLock");
                hotKeyBox.keyBox.Items.Add(" NumPad0");
                hotKeyBox.keyBox.Items.Add(" NumPad1");
                hotKeyBox.keyBox.Items.Add(" NumPad2");
                hotKeyBox.keyBox.Items.Add(" NumPad3");
                hotKeyBox.keyBox.Items.Add(" NumPad4");
                hotKeyBox.keyBox.Items.Add(" NumPad5");
                hotKeyBox.keyBox.Items.Add(" NumPad6");
                hotKeyBox.keyBox.Items.Add(" NumPad7");
                hotKeyBox.keyBox.Items.Add(" NumPad8");
                hotKeyBox.keyBox.Items.Add(" NumPad9");
                // Adds the digits '0' to '9' (codes 48 to 57), then the letters 'A' to 'Z' (codes
                // 65 to 90), as single characters.
                for (int i = 48; i < 58; i++)
                {
                    hotKeyBox.keyBox.Items.Add(" " + ((char)i));
                }
                for (int j = 65; j < 91; j++)
                {
                    hotKeyBox.keyBox.Items.Add(" " + ((char)j));
                }
                // Any exception while preselecting is swallowed, leaving the list as it was.
                try
                {
                    if (key == 0)
                    {
                        hotKeyBox.keyBox.SelectedIndex = 0;
                    }
                    else if (key > 47 && key < 58)
                    {
                        // Digit keys appear as the bare digit: key 53 becomes " 5".
                        hotKeyBox.keyBox.SelectedItem = " " + (key - 48).ToString();
                    }
                    else
                    {
                        string s = ((Keys)key).ToString();
                        // Keys.Next and Keys.PageDown share one value; when ToString yields
                        // "Next", the list has no such entry, so the " PageDown" entry is selected
                        // instead.
                        if (s == "Next")
                        {
                            hotKeyBox.keyBox.SelectedItem = " PageDown";
                        }
                        else
                        {
                            hotKeyBox.keyBox.SelectedItem = " " + ((Keys)key).ToString();
                        }
                    }
                }
                catch (Exception) { }
                // Each bit checks its box on its own: modKey 6 checks CTRL and SHIFT.
                if ((modKey & 1) == 1)
                {
                    hotKeyBox.altBox.Checked = true;
                }
                if ((modKey & 2) == 2)
                {
                    hotKeyBox.ctrlBox.Checked = true;
                }
                if ((modKey & 4) == 4)
                {
                    hotKeyBox.shiftBox.Checked = true;
                }
                if ((modKey & 8) == 8)
                {
                    hotKeyBox.winBox.Checked = true;
                }
                // Stays nearly transparent until the timer tick after Load restores full opacity.
                hotKeyBox.Opacity = 0.001;
                // Replaces the CenterParent from InitializeComponent with CenterScreen when the
                // parent is not visible.
                if (parentVisible)
                {
                    hotKeyBox.StartPosition = FormStartPosition.CenterParent;
                }
                else
                {
                    hotKeyBox.StartPosition = FormStartPosition.CenterScreen;
                }

                // Blocks until OK or Cancel closes the form; on Cancel the DialogReturn is
                // returned as its constructor left it.
                DialogResult dialogResult = hotKeyBox.ShowDialog();
                DialogReturn dialogReturn = new DialogReturn();
                if (dialogResult == DialogResult.OK)
                {
                    dialogReturn.OK = true;
                    // Rebuilds the same bit layout Show read: WIN and ALT give 8 + 1 = 9.
                    int modKeyTemp = 0;
                    if (hotKeyBox.winBox.Checked)
                    {
                        modKeyTemp += 8;
                    }
                    if (hotKeyBox.shiftBox.Checked)
                    {
                        modKeyTemp += 4;
                    }
                    if (hotKeyBox.ctrlBox.Checked)
                    {
                        modKeyTemp += 2;
                    }
                    if (hotKeyBox.altBox.Checked)
                    {
                        modKeyTemp++;
                    }
                    dialogReturn.ModKey = modKeyTemp;
                    // With no entry chosen, such as for a key code the list lacks, the key the
                    // dialog was opened with is kept.
                    string text = (string)hotKeyBox.keyBox.SelectedItem ?? " " + ((Keys)key).ToString();
                    text = text.Substring(1);
                    // -1 marks text that is not a whole number: Int32.Parse throws on entries like
                    // "F5", and the empty catch leaves -1 in place.
                    int number = -1;
                    try
                    {
                        number = Int32.Parse(text);
                    }
                    catch (Exception) { }
                    try
                    {
                        // Digits return their character: "5" gives '5', code 53, the same value
                        // that preselects " 5" on the way in.
                        if (number > -1 && number < 10)
                        {
                            dialogReturn.Key = text[0];
                        }
                        else
                        {
                            // Other entries are parsed back by name, ignoring case: "F5" gives
                            // Keys.F5, "A" gives 65, "None" gives 0.
                            dialogReturn.Key = (int)(Keys)Enum.Parse(typeof(Keys), text, true);
                        }
                    }
                    catch (Exception)
                    {
                        // Text that Enum.Parse cannot read yields 0, the same result as None.
                        dialogReturn.Key = 0;
                    }
                }

                return dialogReturn;
            }
        }

    }
}
