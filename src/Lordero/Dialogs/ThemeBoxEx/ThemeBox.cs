/*
 * Shows a dialog that lists the themes found as subfolders of the themes path, after a fixed
 * Default entry, previews the selected one and returns the choice through SelectedTheme. The
 * constructor records the theme in use, fills the list with UpdateGroupBox, may select a requested
 * theme, then starts a timer that reveals the almost transparent form. Each change of selection
 * runs groupBox_SelectedIndexChanged, which sets the Delete button and calls ReadTheme to load
 * theme.ini details and screenshot.png from the theme's folder. The field themeUsed is shared
 * state: it marks the item in use and blocks its deletion.
 */
namespace Lordero.Dialogs.ThemeBoxEx
{
    using System;
    using System.IO;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Diagnostics;
    using Lordero.Components.ComboBoxEx;
    using Lordero.Dialogs.MsgBoxEx;
    using XStart.Properties;
    using XStart.Libraries.Languages;
    using XStart.Libraries.Variables;
    using XStart.Libraries.Methods;

    public partial class ThemeBox : Form
    {
        LanguagesLib lang = new LanguagesLib();
        VariablesLib var = new VariablesLib();
        MethodsLib met = new MethodsLib();

        /// <summary>
        /// Name of the theme in use, with "##default" standing for the built-in one; it must be set
        /// before UpdateGroupBox runs, because that method reads it to mark and select the item.
        /// </summary>
        private string themeUsed = "";

        public string SelectedTheme
        {
            get
            {
                // Index 0 is always the Default item, since UpdateGroupBox adds it first, so it
                // maps back to the "##default" key rather than its display text.
                if (groupBox.SelectedIndex == 0)
                {
                    return "##default";
                }
                else
                {
                    return groupBox.Items[groupBox.SelectedIndex].ToString();
                }
            }
            set
            {
                // The list is rebuilt before the lookup, so a value matching no folder name
                // (including "##default") gets index 0 from GetGroupBoxId and selects Default.
                UpdateGroupBox();
                groupBox.SelectedIndex = GetGroupBoxId(value);
            }
        }

        public ThemeBox(string themeName, string showTheme, bool classicVisible)
        {
            InitializeComponent();

            // The form starts nearly invisible and is only shown at full opacity by
            // winPaintTimer_Tick, once the list and selection are in place.
            Opacity = 0.001;

            // Small icon widths under 20 match no branch and keep the icon loaded by
            // InitializeComponent.
            if (SystemInformation.SmallIconSize.Width == 20)
            {
                this.Icon = Resources.xstart_20;
            }
            else if (SystemInformation.SmallIconSize.Width == 22)
            {
                this.Icon = Resources.xstart_22;
            }
            else if (SystemInformation.SmallIconSize.Width > 22)
            {
                this.Icon = Resources.xstart_24;
            }

            if (!Directory.Exists(var.Path.ThemesPath)) { Directory.CreateDirectory(var.Path.ThemesPath); }

            themeUsed = themeName;
            UpdateLanguage();
            // The placeholder image is copied in so the custom picture box is never empty before a
            // screenshot is loaded.
            pictureBoxCustom.Image = pictureBoxNA.Image;
            UpdateGroupBox();

            // With a null showTheme, the selection made by UpdateGroupBox stays, which is the
            // theme in use (or Default when its folder is gone).
            if (showTheme != null)
            {
                // Selecting here raises SelectedIndexChanged, so the preview and Delete state
                // follow the requested theme; an unknown name falls back to Default.
                groupBox.SelectedIndex = GetGroupBoxId(showTheme);
            }

            // Centers each button vertically in the bottom panel; with a 48-pixel panel and a
            // 24-pixel button, y = 24 - 12 = 12.
            okButton.Location = new Point(okButton.Location.X, bottomRight_pl.Size.Height / 2 - okButton.Size.Height / 2);
            cancelButton.Location = new Point(cancelButton.Location.X, bottomRight_pl.Size.Height / 2 - cancelButton.Size.Height / 2);
            deleteButton.Location = new Point(deleteButton.Location.X, bottomRight_pl.Size.Height / 2 - deleteButton.Size.Height / 2);

            if (classicVisible == true)
            {
                this.StartPosition = FormStartPosition.CenterParent;
            }
            else
            {
                this.StartPosition = FormStartPosition.CenterScreen;
            }

            // The timer's interval is not set by the designer, so the first tick comes after the
            // Windows Forms default of 100 ms.
            winPaintTimer.Enabled = true;
            winPaintTimer.Start();
        }

        private void winPaintTimer_Tick(object sender, System.EventArgs e)
        {
            // Stopping first makes this a one-shot handler: later ticks never re-run it.
            winPaintTimer.Stop();
            winPaintTimer.Enabled = false;

            this.Opacity = 1;
            this.Activate();
            groupBox.Select();
        }

        public void UpdateGroupBox()
        {
            this.Cursor = Cursors.WaitCursor;

            // Clearing the items also drops the selection, so the check for -1 further down can
            // tell whether any item was chosen.
            groupBox.Items.Clear();

            groupBox.ImageList = imageList;
            groupBox.DropDownStyle = ComboBoxStyle.DropDownList;

            int id = 0;

            // Image index 1 marks the theme in use in the list and index 0 marks every other item.
            if (themeUsed == "##default")
            {
                groupBox.Items.Add(new ComboBoxItemEx("Default", 1));
                groupBox.SelectedIndex = 0;
            }
            else
            {
                groupBox.Items.Add(new ComboBoxItemEx("Default", 0));
            }
            // id tracks the index the next folder item will get, starting at 1 because Default
            // holds index 0.
            id++;

            if (var.Path.ThemesPath != null)
            {
                if (!Directory.Exists(var.Path.ThemesPath)) { Directory.CreateDirectory(var.Path.ThemesPath); }

                // Each subfolder name becomes one entry; selecting the match here fires
                // SelectedIndexChanged and so ReadTheme.
                foreach (string t in Directory.GetDirectories(var.Path.ThemesPath))
                {
                    if (themeUsed == Path.GetFileName(t))
                    {
                        groupBox.Items.Add(new ComboBoxItemEx(Path.GetFileName(t), 1));
                        groupBox.SelectedIndex = id;
                    }
                    else
                    {
                        groupBox.Items.Add(new ComboBoxItemEx(Path.GetFileName(t), 0));
                    }

                    id++;
                }
            }

            // A theme in use whose folder is gone is not listed, so Default is selected instead.
            if (groupBox.SelectedIndex == -1) { groupBox.SelectedIndex = 0; }

            this.Cursor = Cursors.Default;
        }

        private void UpdateLanguage()
        {
            this.Text = lang.Text("Themes");
            phraseLabel.Text = lang.Text("ChooseThemeFromList");
            okButton.Text = lang.Text("Ok");
            cancelButton.Text = lang.Text("Cancel");
            deleteButton.Text = lang.Text("Delete");
            linkLabel.Text = lang.Text("DownloadMore");
        }

        private void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try { Process.Start(met.Url.GenerateWebLink("themes")); } catch (Exception) { }
        }

        private void ReadTheme()
        {
            // Invisible pictures
            if (groupBox.SelectedIndex == 0)
            {
                pictureBoxCustom.Visible = false;
                pictureBoxNA.Visible = false;
                pictureBoxDefault.Visible = true;
                infoLabel.Text = "Author: Lordero     Version: 1.0     Date: 01/02/2008";
            }
            else
            {
                pictureBoxDefault.Visible = false;
                pictureBoxCustom.Visible = false;
                pictureBoxNA.Visible = true;

                string[] themeInfo = new String[4];
                // Every field starts as "N/A" and keeps it when theme.ini lacks the key or cannot
                // be read.
                for (int l = 0; l < 4; l++) { themeInfo[l] = "N/A"; }

                pictureBoxCustom.Image = null;

                string filename = var.Path.ThemesPath + "\\" + groupBox.Items[groupBox.SelectedIndex].ToString();
                try
                {
                    if (File.Exists(filename + "\\" + "theme.ini"))
                    {
                        FileStream select_fs = new FileStream(filename + "\\" + "theme.ini", FileMode.Open, FileAccess.Read);
                        StreamReader theme_sr = new StreamReader(select_fs);

                        string line = " ";
                        string type = "";

                        do
                        {
                            line = theme_sr.ReadLine();

                            if (line != null)
                            {
                                line = met.Ini.RemoveSpace(line);
                                // The current section name is carried from line to line, so only
                                // keys that follow a [THEME] header fill the four fields.
                                type = met.Ini.GetGroup(line, type);

                                if (type == "[THEME]")
                                {
                                    if (met.Ini.GetProperty(line, "author")) { themeInfo[0] = met.Ini.GetValue(line); }
                                    if (met.Ini.GetProperty(line, "version")) { themeInfo[1] = met.Ini.GetValue(line); }
                                    if (met.Ini.GetProperty(line, "date")) { themeInfo[2] = met.Ini.GetValue(line); }
                                    if (met.Ini.GetProperty(line, "description")) { themeInfo[3] = met.Ini.GetValue(line); }
                                }
                            }
                        }
                        while (line != null);

                        theme_sr.Close();
                    }

                    if (File.Exists(filename + @"\" + "screenshot.png"))
                    {
                        pictureBoxNA.Visible = false;
                        pictureBoxCustom.Visible = true;

                        // The file bitmap is copied and then disposed so the shown image does not
                        // keep screenshot.png open, which would get in the way of deleting the
                        // folder.
                        Bitmap screenshot = new Bitmap(Path.GetFullPath(filename + @"\" + "screenshot.png"));
                        pictureBoxCustom.Image = new Bitmap(screenshot);
                        screenshot.Dispose();
                    }
                }
                catch (Exception) { }

                infoLabel.Text = "Author: " + themeInfo[0] + "     Version: " + themeInfo[1] + "     Date: " + themeInfo[2] + "     Description: " + themeInfo[3];
            }
        }

        /// <summary>
        /// Returns the index of the first item whose text matches exactly (case-sensitive), or 0,
        /// the Default item, when none does.
        /// </summary>
        private int GetGroupBoxId(string text)
        {
            int id = 0;

            for (int i = 0; i < groupBox.Items.Count; i++)
            {
                if (groupBox.Items[i].ToString() == text)
                {
                    id = i;
                    break;
                }
            }

            return id;
        }

        private void groupBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Delete stays disabled for Default and for the theme in use, so neither can be
            // removed from this dialog.
            if (groupBox.SelectedIndex == 0)
            {
                pictureBoxCustom.Visible = false;
                pictureBoxDefault.Visible = true;
                deleteButton.Enabled = false;
            }
            else
            {
                pictureBoxDefault.Visible = false;
                pictureBoxCustom.Visible = true;

                if (themeUsed == groupBox.Items[groupBox.SelectedIndex].ToString())
                {
                    deleteButton.Enabled = false;
                }
                else
                {
                    deleteButton.Enabled = true;
                }
            }

            ReadTheme();
        }

        private void groupBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Key value 13 is Enter, which accepts the dialog the same way the OK button does.
            if (e.KeyValue == 13)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (themeUsed != groupBox.Items[groupBox.SelectedIndex].ToString())
                {
                    // The localized question has its "xx" placeholder replaced by the theme's
                    // folder name.
                    MsgBox question = new MsgBox(lang.Text("DeleteThemeQuestion").Replace("xx", groupBox.Items[groupBox.SelectedIndex].ToString()), lang.Text("Themes"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, this.Visible);
                    if (question.ShowDialog(this) == DialogResult.Yes)
                    {
                        // Systems with a major OS version below 5 remove the folder and its
                        // contents directly; the rest go through the shared explorer helper.
                        if (var.Product.OSVersion.Major < 5) { Directory.Delete(var.Path.ThemesPath + @"\" + groupBox.Items[groupBox.SelectedIndex].ToString(), true); }
                        else { met.Explorer.DeleteFile(var.Path.ThemesPath + @"\" + groupBox.Items[groupBox.SelectedIndex].ToString()); }
                        // After the rebuild, the selection returns to the theme in use, or to
                        // Default when that is the built-in theme.
                        UpdateGroupBox();
                    }
                }
            }
            catch (Exception) { }
        }
    }
}
