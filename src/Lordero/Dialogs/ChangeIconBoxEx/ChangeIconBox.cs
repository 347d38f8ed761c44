/*
 * Shows a dialog where the user picks one icon out of an executable, library or icon file, and
 * exposes the chosen path and position through IconFile and IconIndex. The constructors set the
 * starting file, index and target, and can also set a folder or URL kind. On Load the form fills
 * the type combo box, loads the file's icons into the picker and selects the requested index.
 * Switching the type to Default, Library or Custom reloads the icons from a derived path, from
 * shell32.dll, or from a file picked with Browse. Picker selection changes write iconIndex back,
 * so the properties reflect the last choice once the dialog closes.
 */
#region Using Directives

using Lordero.Components.ComboBoxEx;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using XStart.Libraries.Languages;
using XStart.Libraries.Variables;
using XStart.Properties;

#endregion Using Directives

namespace Lordero.Dialogs.ChangeIconBoxEx
{
    public class ChangeIconBox : Form
    {
        #region Declarations

        /// <summary>
        /// Supplies every visible caption through lang.Text key lookups in UpdateLanguage and
        /// UpdateTypeBox.
        /// </summary>
        private LanguagesLib lang = new LanguagesLib();
        /// <summary>
        /// Read only for the operating system major version when choosing the folder default icon.
        /// </summary>
        private VariablesLib var = new VariablesLib();

        /// <summary>
        /// SetType sets these two flags and nothing else does; when both are false, the Default
        /// choice takes its icon from iconTarget.
        /// </summary>
        private bool isURL = false;
        private bool isFolder = false;
        private string iconTarget = "";
        private string iconFile = "";
        /// <summary>
        /// -1 means no requested icon, so SelectIconIndex falls back to the first icon in the list.
        /// </summary>
        private int iconIndex = -1;
        /// <summary>
        /// Holds 0 for Default, 1 for Library and 2 for Custom, and doubles as the combo box's
        /// selected index; it starts at 2 so the box first shows Custom.
        /// </summary>
        private int idType = 2;
        /// <summary>
        /// Stays true while UpdateTypeBox rebuilds the combo box, so the selection-change events it
        /// raises are ignored instead of re-running the type logic.
        /// </summary>
        private bool refresh = false;

        private IContainer components;
        private Lordero.Controls.IconPickerEx.IconPickerEx listBox;
        private FileTextBoxEx filePathBox;
        private Button okButton;
        private Button cancelButton;
        private Button browseButton;
        private Label phraseLabel;
        private Timer winPaintTimer;
        private Lordero.Components.ComboBoxEx.ComboBoxEx typeBox;
        private ImageList imageList;
        private Panel top_pl;
        private Panel buttonsPl;
        private Panel panel2;
        private Panel panel3;
        private Panel panel4;
        private Panel panel5;
        private Panel panel6;
        private Panel panel8;
        private Panel panel9;

        #endregion Declarations

        #region Properties

        /// <summary>
        /// This is the path whose icons were last loaded, set by a constructor, Browse or a type
        /// switch.
        /// </summary>
        public string IconFile
        {
            get { return iconFile; }
        } // IconFile

        /// <summary>
        /// Follows the picker's selection through ListBox_SelectedIndexChanged, so it may differ
        /// from the value passed to the constructor.
        /// </summary>
        public int IconIndex
        {
            get { return iconIndex; }
        } // IconIndex

        #endregion Properties

        #region Constructors

        public ChangeIconBox()
        {
            InitializeComponent();

            // Small icon widths below 20 keep the icon assigned in InitializeComponent.
            if (SystemInformation.SmallIconSize.Width == 20)
            {
                Icon = Resources.xstart_20;
            }
            else if (SystemInformation.SmallIconSize.Width == 22)
            {
                Icon = Resources.xstart_22;
            }
            else if (SystemInformation.SmallIconSize.Width > 22)
            {
                Icon = Resources.xstart_24;
            }

            // Sizes each picker cell to the system large-icon size, overriding the fixed 36 set by
            // the designer.
            listBox.ColumnWidth = SystemInformation.IconSize.Width;
            listBox.ItemHeight = SystemInformation.IconSize.Height;
            // Centres the button vertically in the 48-pixel bottom panel; with a 24-pixel button
            // the Y position becomes 48/2 - 24/2 = 12.
            okButton.Location = new Point(okButton.Location.X, buttonsPl.Size.Height / 2 - okButton.Size.Height / 2);
            cancelButton.Location = new Point(cancelButton.Location.X, buttonsPl.Size.Height / 2 - cancelButton.Size.Height / 2);
            filePathBox.Flags = FileTextBoxEx.EnumFlags.SHACF_FILESYS_ONLY;
        } // ChangeIconBox()

        /// <summary>
        /// The index stays -1, so the first icon of the file is selected on load.
        /// </summary>
        public ChangeIconBox(string iconFile)
            : this()
        {
            this.iconFile = iconFile;
        } // ChangeIconBox()

        public ChangeIconBox(string iconTarget, string iconFile, int iconIndex)
            : this()
        {
            this.iconFile = iconFile;
            this.iconIndex = iconIndex;
            this.iconTarget = iconTarget;
        } // ChangeIconBox()

        /// <summary>
        /// The type argument goes through SetType, so values other than 0 and 1 leave both kind
        /// flags false.
        /// </summary>
        public ChangeIconBox(string iconTarget, string iconFile, int iconIndex, int type)
            : this()
        {
            this.iconFile = iconFile;
            this.iconIndex = iconIndex;
            this.iconTarget = iconTarget;
            SetType(type);
        } // ChangeIconBox()

        #endregion Constructors

        #region Public Methodes

        /// <summary>
        /// Matters only when the user later picks Default in the type box; 0 marks a folder and 1
        /// marks a URL.
        /// </summary>
        public void SetType(int type)
        {
            switch (type)
            {
                case 0:
                    isURL = false;
                    isFolder = true;
                    break;

                case 1:
                    isURL = true;
                    isFolder = false;
                    break;
            }
        } // SetType()

        #endregion Public Methodes

        #region Private Methodes

        private void UpdateLanguage()
        {
            browseButton.Text = lang.Text("BrowseI");
            phraseLabel.Text = lang.Text("ChooseIconFromList");
            okButton.Text = lang.Text("Ok");
            cancelButton.Text = lang.Text("Cancel");
            Text = lang.Text("ChangeIcon");
        } // UpdateLanguage()

        /// <summary>
        /// Rebuilds the three entries each time. The entry matching idType gets image index 1 and
        /// the others get 0, then that entry is selected.
        /// </summary>
        public void UpdateTypeBox()
        {
            refresh = true;
            typeBox.Items.Clear();
            typeBox.ImageList = imageList;
            typeBox.DropDownStyle = ComboBoxStyle.DropDownList;

            switch (idType)
            {
                case 0:
                    typeBox.Items.Add(new ComboBoxItemEx(lang.Text("Default"), 1));
                    typeBox.Items.Add(new ComboBoxItemEx(lang.Text("Library"), 0));
                    typeBox.Items.Add(new ComboBoxItemEx(lang.Text("Custom"), 0));
                    break;

                case 1:
                    typeBox.Items.Add(new ComboBoxItemEx(lang.Text("Default"), 0));
                    typeBox.Items.Add(new ComboBoxItemEx(lang.Text("Library"), 1));
                    typeBox.Items.Add(new ComboBoxItemEx(lang.Text("Custom"), 0));
                    break;

                case 2:
                default:
                    typeBox.Items.Add(new ComboBoxItemEx(lang.Text("Default"), 0));
                    typeBox.Items.Add(new ComboBoxItemEx(lang.Text("Library"), 0));
                    typeBox.Items.Add(new ComboBoxItemEx(lang.Text("Custom"), 1));
                    break;
            }

            typeBox.SelectedIndex = idType;
            refresh = false;
        } // UpdateTypeBox()

        /// <summary>
        /// Icons must load before SelectIconIndex runs, because the selection is checked against
        /// the loaded item count.
        /// </summary>
        private void ChangeIcon_Form_Load(object sender, EventArgs e)
        {
            winPaintTimer.Enabled = true;
            winPaintTimer.Start();
            UpdateLanguage();
            UpdateTypeBox();
            LoadIcons();
            SelectIconIndex();
        } // ChangeIcon_Form_Load()

        /// <summary>
        /// Fires once: the form is created almost fully transparent, and this first tick makes it
        /// opaque and brings it to the front.
        /// </summary>
        private void winPaintTimer_Tick(object sender, System.EventArgs e)
        {
            winPaintTimer.Stop();
            winPaintTimer.Enabled = false;
            Opacity = 1.0;
            Activate();
        } // winPaintTimer_Tick()

        /// <summary>
        /// An empty path leaves the list empty; the text box always mirrors iconFile, even when it
        /// is empty.
        /// </summary>
        private void LoadIcons()
        {
            listBox.Items.Clear();

            if (iconFile.Length > 0)
            {
                listBox.LoadIcons(iconFile);
            }

            filePathBox.Text = iconFile;
        } // LoadIcons()

        /// <summary>
        /// A requested index outside the list falls back to 0; for example, index 5 on a file with
        /// 3 icons selects the first icon. An empty list selects nothing.
        /// </summary>
        private void SelectIconIndex()
        {
            if ((iconIndex > -1) && (iconIndex < listBox.Items.Count))
            {
                listBox.SelectedIndex = iconIndex;
                return;
            }

            if (listBox.Items.Count > 0)
            {
                listBox.SelectedIndex = 0;
            }
        } // SelectIconIndex()

        private void ListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            iconIndex = listBox.SelectedIndex;
        } // ListBox_SelectedIndexChanged()

        private void Browse()
        {
            string path = filePathBox.Text;

            // The open dialog starts in the folder of the current text, so "C:\Tools\app.exe"
            // starts in "C:\Tools"; text with no backslash, or one only at position 0, starts at
            // "c:".
            if (path == null || path.IndexOf("\\") < 1)
            {
                path = "c:";
            }
            else
            {
                path = path.Substring(0, path.LastIndexOf("\\"));
            }

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Icon Files|*.EXE;*.DLL;*.ICO|Programs|*.EXE|Libraries|*.DLL|Icon Files|*.ICO|All Files (*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.InitialDirectory = path;

            // Only an accepted file replaces the icons and resets the index to 0; cancelling
            // leaves the current file and selection as they were.
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                iconFile = openFileDialog.FileName;
                iconIndex = 0;
                LoadIcons();
                SelectIconIndex();
            }
            openFileDialog.Dispose();
        } // Browse()

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            Browse();
        } // BrowseButton_Click()

        private void typeBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Ignores the events raised by UpdateTypeBox's own Clear and SelectedIndex assignment.
            if (refresh)
            {
                return;
            }

            idType = typeBox.SelectedIndex;

            // Default picks the icon by kind. Folders use shell32.dll at index 3 on major version
            // 6 or later and 19 otherwise, URLs use url.dll at index 0, and any other kind uses
            // the target itself.
            if (idType == 0)
            {
                if (isFolder)
                {
                    iconFile = Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\shell32.dll";
                    if (var.Product.OSVersion.Major >= 6)
                        iconIndex = 3;
                    else
                        iconIndex = 19;
                }
                else if (isURL)
                {
                    iconFile = Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\url.dll";
                    iconIndex = 0;
                }
                else
                {
                    iconFile = iconTarget;
                    iconIndex = 0;
                }
                LoadIcons();
                SelectIconIndex();
            }
            else if (idType == 1)
            {
                string path = Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\shell32.dll";
                // If shell32.dll is missing the icons stay as they were, yet the rebuild below
                // still marks Library as chosen.
                if (File.Exists(path))
                {
                    iconFile = path;
                    iconIndex = 0;
                    LoadIcons();
                    SelectIconIndex();
                }
            }
            else if (idType == 2)
            {
                // If the user cancels Browse, the old icons stay loaded while Custom is marked.
                Browse();
            }

            // Rebuilds the box so the check image moves to the entry that was just chosen.
            UpdateTypeBox();
        } // typeBox_SelectedIndexChanged()

        private void listBox_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyValue 13 is Enter, which accepts the current selection the same way the OK button
            // does.
            if (e.KeyValue == 13)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        } // listBox_KeyUp()

        #endregion Private Methodes

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the timer and image list, which were created in the components container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } // Dispose()

        /// <summary>
        /// Creates the nearly transparent, topmost form that centres on its parent. The fill panel
        /// is added first and the edge panels after it, so the edge panels take their space before
        /// the picker fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChangeIconBox));
            this.browseButton = new Button();
            this.phraseLabel = new Label();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.winPaintTimer = new Timer(this.components);
            this.imageList = new ImageList(this.components);
            this.top_pl = new Panel();
            this.buttonsPl = new Panel();
            this.panel2 = new Panel();
            this.panel3 = new Panel();
            this.panel4 = new Panel();
            this.typeBox = new Lordero.Components.ComboBoxEx.ComboBoxEx();
            this.panel5 = new Panel();
            this.filePathBox = new FileTextBoxEx();
            this.panel6 = new Panel();
            this.panel8 = new Panel();
            this.panel9 = new Panel();
            this.listBox = new Lordero.Controls.IconPickerEx.IconPickerEx();
            this.buttonsPl.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel9.SuspendLayout();
            this.SuspendLayout();
            // 
            // browseButton
            // 
            this.browseButton.AutoSize = true;
            this.browseButton.Dock = DockStyle.Fill;
            this.browseButton.FlatStyle = FlatStyle.System;
            this.browseButton.Location = new Point(0, 0);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new Size(100, 24);
            this.browseButton.TabIndex = 7;
            this.browseButton.Text = "Browse...";
            this.browseButton.Click += new EventHandler(this.BrowseButton_Click);
            // 
            // phraseLabel
            // 
            this.phraseLabel.AutoSize = true;
            this.phraseLabel.Location = new Point(0, 20);
            this.phraseLabel.Name = "phraseLabel";
            this.phraseLabel.Size = new Size(140, 13);
            this.phraseLabel.TabIndex = 100;
            this.phraseLabel.Text = "Choose an icon from the list";
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.okButton.AutoSize = true;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.FlatStyle = FlatStyle.System;
            this.okButton.Location = new Point(206, 12);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(88, 24);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cancelButton.AutoSize = true;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.FlatStyle = FlatStyle.System;
            this.cancelButton.Location = new Point(309, 12);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(88, 24);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            // 
            // winPaintTimer
            // 
            this.winPaintTimer.Tick += new EventHandler(this.winPaintTimer_Tick);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Check.png");
            // 
            // top_pl
            // 
            this.top_pl.Dock = DockStyle.Top;
            this.top_pl.Location = new Point(0, 0);
            this.top_pl.Margin = new Padding(4);
            this.top_pl.Name = "top_pl";
            this.top_pl.Size = new Size(439, 21);
            this.top_pl.TabIndex = 108;
            // 
            // buttonsPl
            // 
            this.buttonsPl.Controls.Add(this.cancelButton);
            this.buttonsPl.Controls.Add(this.okButton);
            this.buttonsPl.Dock = DockStyle.Bottom;
            this.buttonsPl.Location = new Point(21, 307);
            this.buttonsPl.Name = "buttonsPl";
            this.buttonsPl.Size = new Size(397, 48);
            this.buttonsPl.TabIndex = 109;
            // 
            // panel2
            // 
            this.panel2.Dock = DockStyle.Left;
            this.panel2.Location = new Point(0, 21);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(21, 334);
            this.panel2.TabIndex = 110;
            // 
            // panel3
            // 
            this.panel3.Dock = DockStyle.Right;
            this.panel3.Location = new Point(418, 21);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(21, 334);
            this.panel3.TabIndex = 111;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.typeBox);
            this.panel4.Dock = DockStyle.Top;
            this.panel4.Location = new Point(21, 21);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(397, 39);
            this.panel4.TabIndex = 112;
            // 
            // typeBox
            // 
            this.typeBox.Dock = DockStyle.Fill;
            this.typeBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.typeBox.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.typeBox.ImageList = null;
            this.typeBox.ItemHeight = 22;
            this.typeBox.Location = new Point(0, 0);
            this.typeBox.Margin = new Padding(4);
            this.typeBox.Name = "typeBox";
            this.typeBox.Size = new Size(397, 28);
            this.typeBox.TabIndex = 101;
            this.typeBox.SelectedIndexChanged += new EventHandler(this.typeBox_SelectedIndexChanged);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.filePathBox);
            this.panel5.Controls.Add(this.panel6);
            this.panel5.Dock = DockStyle.Top;
            this.panel5.Location = new Point(21, 60);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(397, 24);
            this.panel5.TabIndex = 113;
            // 
            // filePathBox
            // 
            this.filePathBox.Dock = DockStyle.Fill;
            this.filePathBox.Flags = FileTextBoxEx.EnumFlags.SHACF_FILESYS_ONLY;
            this.filePathBox.Location = new Point(0, 0);
            this.filePathBox.Name = "filePathBox";
            this.filePathBox.Size = new Size(297, 21);
            this.filePathBox.TabIndex = 6;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.browseButton);
            this.panel6.Dock = DockStyle.Right;
            this.panel6.Location = new Point(297, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new Size(100, 24);
            this.panel6.TabIndex = 0;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.phraseLabel);
            this.panel8.Dock = DockStyle.Top;
            this.panel8.Location = new Point(21, 84);
            this.panel8.Name = "panel8";
            this.panel8.Size = new Size(397, 39);
            this.panel8.TabIndex = 114;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.listBox);
            this.panel9.Dock = DockStyle.Fill;
            this.panel9.Location = new Point(21, 123);
            this.panel9.Name = "panel9";
            this.panel9.Size = new Size(397, 184);
            this.panel9.TabIndex = 115;
            // 
            // listBox
            // 
            this.listBox.ColumnWidth = 36;
            this.listBox.Dock = DockStyle.Fill;
            this.listBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.listBox.HorizontalScrollbar = true;
            this.listBox.IconSize = Lordero.Controls.IconPickerEx.IconPickerEx.IconPickerIconSize.large;
            this.listBox.ItemHeight = 36;
            this.listBox.Location = new Point(0, 0);
            this.listBox.MultiColumn = true;
            this.listBox.Name = "listBox";
            this.listBox.Size = new Size(397, 184);
            this.listBox.TabIndex = 0;
            this.listBox.SelectedIndexChanged += new EventHandler(this.ListBox_SelectedIndexChanged);
            this.listBox.KeyUp += new KeyEventHandler(this.listBox_KeyUp);
            // 
            // ChangeIconBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(439, 355);
            this.Controls.Add(this.panel9);
            this.Controls.Add(this.buttonsPl);
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.top_pl);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new Size(248, 168);
            this.Name = "ChangeIconBox";
            this.Opacity = 0.001D;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Change icon";
            this.TopMost = true;
            this.Load += new EventHandler(this.ChangeIcon_Form_Load);
            this.buttonsPl.ResumeLayout(false);
            this.buttonsPl.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.ResumeLayout(false);
        } // InitializeComponent()

        #endregion Windows Form Designer generated code
    }
}
