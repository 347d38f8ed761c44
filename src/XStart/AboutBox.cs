/*
 * Shows an about and licence dialog that reads the registered name and a control code from the
 * current user's registry key, and shows the version, date and trial status. It also lets the user
 * enter a name and code to register. The constructor fills the controls from GetData and
 * UpdateLanguage, then keeps the form almost transparent until the first timer tick makes it
 * opaque. The change flag switches both buttons between viewing and editing. Change opens the
 * boxes or cancels, and OK either closes the form or, while editing, checks the input and hands it
 * to the trial registration. Each registration outcome calls GetData again, so the boxes show what
 * the registry holds afterward.
 */
#region

using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Lordero.Dialogs.MsgBoxEx;
using XStart.Libraries.Languages;
using XStart.Libraries.Methods;
using XStart.Libraries.Variables;
using XStart.Properties;

#endregion

namespace XStart {
    public class AboutBox : Form {
        private readonly LanguagesLib lang = new LanguagesLib();
        private readonly VariablesLib @var = new VariablesLib();
        private readonly MethodsLib met = new MethodsLib();
        private System.ComponentModel.IContainer components;
        private Panel headerPl;
        /// <summary>
        /// Replaced by a new dialog each time a message is shown.
        /// </summary>
        private MsgBox msgBox = new MsgBox();
        private Timer winPaintTimer;

        /// <summary>
        /// classicVisible picks centring on the parent or on the screen; this runs after
        /// InitializeComponent, so it replaces the designer's StartPosition and title.
        /// </summary>
        public AboutBox(bool classicVisible) {
            InitializeComponent();
            Opacity = 0.001;
            GetData();
            UpdateLanguage();
            // Only a zero in element 0 gives the plain title; otherwise element 1 is shown as the
            // count of remaining days, e.g. {1, 14} appends " (14 " plus the localized word and
            // ")".
            int[] trial = met.Trial.GetTrialStatus();
            if (trial[0] == 0) {
                Text = lang.Text("About") + " Lordero XStart";
            }
            else {
                Text = lang.Text("About") + " Lordero XStart" + " (" + trial[1] + " " +
                       lang.Text("DaysRemaining") + ")";
            }
            versionLabel.Text = "Version: " + @var.Product.ProgramVersion;
            dateLabel.Text = @var.Product.ProgramDate;
            if (classicVisible) {
                StartPosition = FormStartPosition.CenterParent;
            }
            else {
                StartPosition = FormStartPosition.CenterScreen;
            }
            // No Interval is set, so the WinForms default of 100 ms applies before the form turns
            // opaque.
            winPaintTimer.Enabled = true;
            winPaintTimer.Start();
        }

        /// <summary>
        /// Stops first so the tick runs only once, then shows the form at full opacity and brings
        /// it to the front.
        /// </summary>
        private void winPaintTimer_Tick(object sender, EventArgs e) {
            winPaintTimer.Stop();
            winPaintTimer.Enabled = false;
            Opacity = 1;
            Activate();
        }

        private void UpdateLanguage() {
            okButton.Text = lang.Text("Ok");
            changeButton.Text = lang.Text("Change");
            licenceLabel.Text = lang.Text("ProductLicencedToI");
            codeLabel.Text = lang.Text("ControlCodeI");
            typeLabel.Text = lang.Text("LicenseTypeI");
        }

        /// <summary>
        /// Any exception, whether from a missing key or value or a code that is not a number, lands
        /// in the catch and shows the unregistered defaults. The licence type is read outside the
        /// try, so it is filled in either way.
        /// </summary>
        private void GetData() {
            try {
                RegistryKey keyHKLM = Registry.CurrentUser.OpenSubKey(@var.Path.ProgramKey);
                string regName = (string) keyHKLM.GetValue("RegName");
                string regControlCode = (string) keyHKLM.GetValue("RegControlCode");
                long regCode = long.Parse(regControlCode);
                // The shown code is the stored one minus a fixed offset; a stored 12211500
                // displays as 42.
                regCode = regCode - 12211458;
                licenceBox.Text = regName;
                codeBox.Text = regCode.ToString();
            }
            catch (Exception) {
                licenceBox.Text = "Not registered";
                codeBox.Text = "None";
            }
            typeBox.Text = met.Trial.GetLicenceType();
        }

        #region Buttons

        /// <summary>
        /// In view mode OK just closes. In edit mode it first restores the read-only view, then
        /// registers only when the name has at least 2 characters and the code at least 10, all
        /// ASCII digits; every other case shows the same error.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e) {
            if (change) {
                change = false;
                licenceBox.ReadOnly = true;
                codeBox.ReadOnly = true;
                licenceBox.BorderStyle = BorderStyle.None;
                codeBox.BorderStyle = BorderStyle.None;
                changeButton.Text = lang.Text("Change");
                okButton.Text = lang.Text("Ok");
                codeLabel.Text = lang.Text("ControlCodeI");
                bool ok = true;
                for (int i = 0; i < codeBox.Text.Length; i++) {
                    // 47 and 58 bracket '0' (48) to '9' (57), so any non-digit, including a sign
                    // or a space, fails the check.
                    if (codeBox.Text[i] <= 47 || codeBox.Text[i] >= 58) {
                        ok = false;
                        break;
                    }
                }
                if (licenceBox.Text.Length > 1 && codeBox.Text.Length > 9) {
                    if (ok) {
                        // The entered code is passed as typed; no offset is applied here, unlike
                        // the display in GetData.
                        if (met.Trial.DoRegistration(licenceBox.Text, long.Parse(codeBox.Text))) {
                            GetData();
                            msgBox = new MsgBox(lang.Text("ThankYouI"), lang.Text("Registration"),
                                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk, Visible);
                            // After a success the title drops the remaining-days part that the
                            // constructor may have added.
                            Text = lang.Text("About") + " Lordero XStart";
                            msgBox.ShowDialog(this);
                        }
                        else {
                            GetData();
                            msgBox = new MsgBox(lang.Text("RegistrationNotOk"), lang.Text("Error"), MessageBoxButtons.OK,
                                                MessageBoxIcon.Exclamation, Visible);
                            msgBox.ShowDialog(this);
                        }
                    }
                    else {
                        GetData();
                        msgBox = new MsgBox(lang.Text("RegistrationNotOk"), lang.Text("Error"), MessageBoxButtons.OK,
                                            MessageBoxIcon.Exclamation, Visible);
                        msgBox.ShowDialog(this);
                    }
                }
                else {
                    GetData();
                    msgBox = new MsgBox(lang.Text("RegistrationNotOk"), lang.Text("Error"), MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation, Visible);
                    msgBox.ShowDialog(this);
                }
            }
            else {
                Close();
            }
        }

        /// <summary>
        /// Entering edit mode clears both boxes for fresh input; cancelling restores the read-only
        /// view and reloads the stored values through GetData, so nothing typed is kept.
        /// </summary>
        private void ChangeButton_Click(object sender, EventArgs e) {
            if (change) {
                change = false;
                licenceBox.ReadOnly = true;
                codeBox.ReadOnly = true;
                licenceBox.BorderStyle = BorderStyle.None;
                codeBox.BorderStyle = BorderStyle.None;
                changeButton.Text = lang.Text("Change");
                okButton.Text = lang.Text("Ok");
                codeLabel.Text = lang.Text("ControlCodeI");
                GetData();
            }
            else {
                change = true;
                licenceBox.ReadOnly = false;
                codeBox.ReadOnly = false;
                licenceBox.BorderStyle = BorderStyle.Fixed3D;
                codeBox.BorderStyle = BorderStyle.Fixed3D;
                changeButton.Text = lang.Text("Cancel");
                okButton.Text = lang.Text("RegisterIt");
                codeLabel.Text = lang.Text("RegistrationCodeI");
                licenceBox.Text = "";
                codeBox.Text = "";
            }
        }

        #endregion

        /// <summary>
        /// Opens the home link with the system's default handler; any failure to start it is
        /// ignored.
        /// </summary>
        private void LogoImage_Click(object sender, EventArgs e) {
            try {
                Process.Start(met.Url.GenerateWebLink("home"));
            }
            catch (Exception) {
            }
        }

        #region Paint

        private void AboutBox_Paint(object sender, PaintEventArgs e) {
            using (Pen pen = new Pen(Color.FromArgb(167, 166, 170), 1)) {
                e.Graphics.DrawLine(pen, 0, warning1.Location.Y - 10, Bounds.Width,
                                    warning1.Location.Y - 10);
                e.Graphics.DrawLine(pen, 0,
                                    warning3.Location.Y + warning3.Bounds.Height + 10, Bounds.Width,
                                    warning3.Location.Y + warning3.Bounds.Height + 10);
            }
        }

        /// <summary>
        /// The bottom border sits at Height - 1 so the line falls inside the panel's drawable area.
        /// </summary>
        private void headerPl_Paint(object sender, PaintEventArgs e) {
            using (Pen pen = new Pen(Color.FromArgb(167, 166, 170), 1))
                e.Graphics.DrawLine(pen, 0, headerPl.Bounds.Height - 1,
                                    headerPl.Bounds.Width, headerPl.Bounds.Height - 1);
        }

        #endregion

        #region System stuff

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.licenceBox = new System.Windows.Forms.TextBox();
            this.codeLabel = new System.Windows.Forms.Label();
            this.codeBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.changeButton = new System.Windows.Forms.Button();
            this.licenceLabel = new System.Windows.Forms.Label();
            this.headerPl = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.rightsLabel = new System.Windows.Forms.Label();
            this.versionLabel = new System.Windows.Forms.Label();
            this.logoImage = new System.Windows.Forms.PictureBox();
            this.dateLabel = new System.Windows.Forms.Label();
            this.winPaintTimer = new System.Windows.Forms.Timer(this.components);
            this.typeBox = new System.Windows.Forms.TextBox();
            this.typeLabel = new System.Windows.Forms.Label();
            this.warning1 = new System.Windows.Forms.Label();
            this.warning2 = new System.Windows.Forms.Label();
            this.warning3 = new System.Windows.Forms.Label();
            this.headerPl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoImage)).BeginInit();
            this.SuspendLayout();
            // 
            // licenceBox
            // 
            this.licenceBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.licenceBox.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.licenceBox.Location = new System.Drawing.Point(46, 99);
            this.licenceBox.Name = "licenceBox";
            this.licenceBox.ReadOnly = true;
            this.licenceBox.Size = new System.Drawing.Size(341, 15);
            this.licenceBox.TabIndex = 2;
            this.licenceBox.Text = "Not registered";
            // 
            // codeLabel
            // 
            this.codeLabel.AutoSize = true;
            this.codeLabel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.codeLabel.Location = new System.Drawing.Point(21, 129);
            this.codeLabel.Name = "codeLabel";
            this.codeLabel.Size = new System.Drawing.Size(81, 14);
            this.codeLabel.TabIndex = 101;
            this.codeLabel.Text = "Control code:";
            // 
            // codeBox
            // 
            this.codeBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.codeBox.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codeBox.Location = new System.Drawing.Point(46, 146);
            this.codeBox.Name = "codeBox";
            this.codeBox.ReadOnly = true;
            this.codeBox.Size = new System.Drawing.Size(341, 15);
            this.codeBox.TabIndex = 3;
            this.codeBox.Text = "None";
            // 
            // okButton
            // 
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.okButton.Location = new System.Drawing.Point(307, 301);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(88, 24);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // changeButton
            // 
            this.changeButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.changeButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.changeButton.Location = new System.Drawing.Point(204, 301);
            this.changeButton.Name = "changeButton";
            this.changeButton.Size = new System.Drawing.Size(88, 24);
            this.changeButton.TabIndex = 1;
            this.changeButton.Text = "Change";
            this.changeButton.Click += new System.EventHandler(this.ChangeButton_Click);
            // 
            // licenceLabel
            // 
            this.licenceLabel.AutoSize = true;
            this.licenceLabel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.licenceLabel.Location = new System.Drawing.Point(21, 82);
            this.licenceLabel.Name = "licenceLabel";
            this.licenceLabel.Size = new System.Drawing.Size(154, 14);
            this.licenceLabel.TabIndex = 6;
            this.licenceLabel.Text = "This product is licensed to:";
            this.licenceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // headerPl
            // 
            this.headerPl.BackColor = System.Drawing.Color.White;
            this.headerPl.Controls.Add(this.label1);
            this.headerPl.Controls.Add(this.rightsLabel);
            this.headerPl.Controls.Add(this.versionLabel);
            this.headerPl.Controls.Add(this.logoImage);
            this.headerPl.Controls.Add(this.dateLabel);
            this.headerPl.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPl.Location = new System.Drawing.Point(0, 0);
            this.headerPl.Name = "headerPl";
            this.headerPl.Size = new System.Drawing.Size(414, 62);
            this.headerPl.TabIndex = 7;
            this.headerPl.Paint += new System.Windows.Forms.PaintEventHandler(this.headerPl_Paint);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label1.Location = new System.Drawing.Point(287, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 14);
            this.label1.TabIndex = 105;
            this.label1.Text = "All rights reserved.";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // rightsLabel
            // 
            this.rightsLabel.AutoSize = true;
            this.rightsLabel.BackColor = System.Drawing.Color.Transparent;
            this.rightsLabel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.rightsLabel.Location = new System.Drawing.Point(287, 16);
            this.rightsLabel.Name = "rightsLabel";
            this.rightsLabel.Size = new System.Drawing.Size(115, 14);
            this.rightsLabel.TabIndex = 104;
            this.rightsLabel.Text = "© 2003-2010 Lordero";
            this.rightsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // versionLabel
            // 
            this.versionLabel.AutoSize = true;
            this.versionLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.versionLabel.Location = new System.Drawing.Point(118, 16);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(47, 14);
            this.versionLabel.TabIndex = 102;
            this.versionLabel.Text = "Version";
            this.versionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // logoImage
            // 
            this.logoImage.Image = global::XStart.Properties.Resources.Logo;
            this.logoImage.Location = new System.Drawing.Point(16, 16);
            this.logoImage.Name = "logoImage";
            this.logoImage.Size = new System.Drawing.Size(85, 30);
            this.logoImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.logoImage.TabIndex = 65;
            this.logoImage.TabStop = false;
            this.logoImage.Click += new System.EventHandler(this.LogoImage_Click);
            // 
            // dateLabel
            // 
            this.dateLabel.AutoSize = true;
            this.dateLabel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.dateLabel.Location = new System.Drawing.Point(118, 32);
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.Size = new System.Drawing.Size(33, 14);
            this.dateLabel.TabIndex = 103;
            this.dateLabel.Text = "Date";
            this.dateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // winPaintTimer
            // 
            this.winPaintTimer.Tick += new System.EventHandler(this.winPaintTimer_Tick);
            // 
            // typeBox
            // 
            this.typeBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.typeBox.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.typeBox.Location = new System.Drawing.Point(46, 193);
            this.typeBox.Name = "typeBox";
            this.typeBox.ReadOnly = true;
            this.typeBox.Size = new System.Drawing.Size(341, 15);
            this.typeBox.TabIndex = 104;
            this.typeBox.TabStop = false;
            this.typeBox.Text = "None";
            // 
            // typeLabel
            // 
            this.typeLabel.AutoSize = true;
            this.typeLabel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.typeLabel.Location = new System.Drawing.Point(21, 176);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new System.Drawing.Size(80, 14);
            this.typeLabel.TabIndex = 105;
            this.typeLabel.Text = "License type:";
            // 
            // warning1
            // 
            this.warning1.AutoSize = true;
            this.warning1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.warning1.Location = new System.Drawing.Point(12, 240);
            this.warning1.Name = "warning1";
            this.warning1.Size = new System.Drawing.Size(364, 12);
            this.warning1.TabIndex = 106;
            this.warning1.Text = "Warning: This computer program is protected by copyright law and international tr" +
                "eaties. ";
            // 
            // warning2
            // 
            this.warning2.AutoSize = true;
            this.warning2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.warning2.Location = new System.Drawing.Point(12, 252);
            this.warning2.Name = "warning2";
            this.warning2.Size = new System.Drawing.Size(390, 12);
            this.warning2.TabIndex = 107;
            this.warning2.Text = "Unauthorized reproduction or license distribution of this program, may result in" +
                " severe civil and ";
            // 
            // warning3
            // 
            this.warning3.AutoSize = true;
            this.warning3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.warning3.Location = new System.Drawing.Point(12, 264);
            this.warning3.Name = "warning3";
            this.warning3.Size = new System.Drawing.Size(366, 12);
            this.warning3.TabIndex = 108;
            this.warning3.Text = "criminal penalties, and will be prosecuted to the maximum extend possible under t" +
                "he law.";
            // 
            // AboutBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(414, 336);
            this.Controls.Add(this.headerPl);
            this.Controls.Add(this.warning3);
            this.Controls.Add(this.warning2);
            this.Controls.Add(this.warning1);
            this.Controls.Add(this.typeBox);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.codeBox);
            this.Controls.Add(this.licenceBox);
            this.Controls.Add(this.codeLabel);
            this.Controls.Add(this.licenceLabel);
            this.Controls.Add(this.changeButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Lordero XStart";
            this.TopMost = true;
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AboutBox_Paint);
            this.headerPl.ResumeLayout(false);
            this.headerPl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Form components

        private TextBox licenceBox;
        private Label codeLabel;
        private TextBox codeBox;
        private Button okButton;
        private Button changeButton;
        private Label licenceLabel;
        private PictureBox logoImage;
        /// <summary>
        /// True while the boxes are editable for registration; ChangeButton_Click toggles it and
        /// OkButton_Click resets it.
        /// </summary>
        private bool change;
        private Label versionLabel;
        private Label dateLabel;
        private Label rightsLabel;
        private Label label1;
        private TextBox typeBox;
        private Label typeLabel;
        private Label warning1;
        private Label warning2;
        private Label warning3;

        #endregion
    }
}
