namespace XStart
{
    using Lordero.Components.ContextMenuStripEx;
    using Lordero.Components.PanelEx;
    using Lordero.Components.IconListEx;
    using System.Windows.Forms;

    partial class WindowBox : Form
    {
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WindowBox));
            this.winPaintTimer = new System.Windows.Forms.Timer(this.components);
            this.hideImg = new System.Windows.Forms.ImageList(this.components);
            this.upImg = new System.Windows.Forms.ImageList(this.components);
            this.previousImg = new System.Windows.Forms.ImageList(this.components);
            this.nextImg = new System.Windows.Forms.ImageList(this.components);
            this.defaultButtonImg = new System.Windows.Forms.ImageList(this.components);
            this.defaultTopWinImg = new System.Windows.Forms.ImageList(this.components);
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.windowFadeTimer = new System.Windows.Forms.Timer(this.components);
            this.buttonToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.iconTextTimer = new System.Windows.Forms.Timer(this.components);
            this.autoUpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.processMessageTimer = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.defaultBorderWinImg = new System.Windows.Forms.ImageList(this.components);
            this.menuTimer = new System.Windows.Forms.Timer(this.components);
            this.centerPl = new PanelEx();
            this.iconList = new IconListEx();
            this.iconMenu = new ContextMenuStripEx();
            this.iconOpen = new ToolStripMenuItemEx();
            this.iconSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.iconCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.iconPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.iconSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.iconNew = new System.Windows.Forms.ToolStripMenuItem();
            this.iconDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.iconRename = new System.Windows.Forms.ToolStripMenuItem();
            this.iconSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.iconChangeIcon = new System.Windows.Forms.ToolStripMenuItem();
            this.iconProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.iconSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.iconSort = new System.Windows.Forms.ToolStripMenuItem();
            this.rightIntPl = new PanelEx();
            this.leftIntPl = new PanelEx();
            this.bottomIntPl = new PanelEx();
            this.topIntPl = new PanelEx();
            this.rightExtPl = new PanelEx();
            this.leftExtPl = new PanelEx();
            this.bottomExtPl = new PanelEx();
            this.topExtPl = new PanelEx();
            this.setWindowAuto = new System.Windows.Forms.ToolStripMenuItem();
            this.setWindowManual = new System.Windows.Forms.ToolStripMenuItem();
            this.groupMenu = new ContextMenuStripEx();
            this.groupOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.groupSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.groupRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.groupHide = new System.Windows.Forms.ToolStripMenuItem();
            this.groupSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.groupNew = new System.Windows.Forms.ToolStripMenuItem();
            this.groupDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.groupRename = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonsMenu = new ContextMenuStripEx();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.setMenu = new ContextMenuStripEx();
            this.setHide = new System.Windows.Forms.ToolStripMenuItem();
            this.setSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.setUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.setAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.setWeb = new System.Windows.Forms.ToolStripMenuItem();
            this.setSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.setControlPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.setSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.setCenterForm = new System.Windows.Forms.ToolStripMenuItem();
            this.setDefaultWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.setWindowSize1 = new System.Windows.Forms.ToolStripMenuItem();
            this.setSep11 = new System.Windows.Forms.ToolStripSeparator();
            this.setIconText = new System.Windows.Forms.ToolStripMenuItem();
            this.setIconTextShow = new System.Windows.Forms.ToolStripMenuItem();
            this.setIconTextHide = new System.Windows.Forms.ToolStripMenuItem();
            this.setIconSize = new System.Windows.Forms.ToolStripMenuItem();
            this.setSizeNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.setSizeLarge = new System.Windows.Forms.ToolStripMenuItem();
            this.setSep8 = new System.Windows.Forms.ToolStripSeparator();
            this.setTheme1 = new System.Windows.Forms.ToolStripMenuItem();
            this.setBackColor = new System.Windows.Forms.ToolStripMenuItem();
            this.setBackDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.setBackCustom = new System.Windows.Forms.ToolStripMenuItem();
            this.setTextColor = new System.Windows.Forms.ToolStripMenuItem();
            this.setTextDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.setTextCustom = new System.Windows.Forms.ToolStripMenuItem();
            this.setSep9 = new System.Windows.Forms.ToolStripSeparator();
            this.setLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.setLgEnglish = new System.Windows.Forms.ToolStripMenuItem();
            this.setLgGerman = new System.Windows.Forms.ToolStripMenuItem();
            this.setLgFrench = new System.Windows.Forms.ToolStripMenuItem();
            this.setLgSpanish = new System.Windows.Forms.ToolStripMenuItem();
            this.setLgItalian = new System.Windows.Forms.ToolStripMenuItem();
            this.setLgHungarian = new System.Windows.Forms.ToolStripMenuItem();
            this.setAdvanced = new System.Windows.Forms.ToolStripMenuItem();
            this.setAutoUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.setAutoRun = new System.Windows.Forms.ToolStripMenuItem();
            this.setOpenMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.setExitWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.setFading = new System.Windows.Forms.ToolStripMenuItem();
            this.setSep7 = new System.Windows.Forms.ToolStripSeparator();
            this.setShortcutKeys = new System.Windows.Forms.ToolStripMenuItem();
            this.setConfProxy = new System.Windows.Forms.ToolStripMenuItem();
            this.setAsDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.setSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.setMyDocuments = new System.Windows.Forms.ToolStripMenuItem();
            this.setMyComputer = new System.Windows.Forms.ToolStripMenuItem();
            this.setSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.setSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.setRun = new System.Windows.Forms.ToolStripMenuItem();
            this.setSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.setShutDown = new System.Windows.Forms.ToolStripMenuItem();
            this.setExit = new System.Windows.Forms.ToolStripMenuItem();
            this.centerPl.SuspendLayout();
            this.iconMenu.SuspendLayout();
            this.groupMenu.SuspendLayout();
            this.buttonsMenu.SuspendLayout();
            this.setMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // winPaintTimer
            // 
            this.winPaintTimer.Interval = 300;
            this.winPaintTimer.Tick += new System.EventHandler(this.winPaintTimer_Tick);
            // 
            // hideImg
            // 
            this.hideImg.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.hideImg.ImageSize = new System.Drawing.Size(16, 16);
            this.hideImg.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // upImg
            // 
            this.upImg.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.upImg.ImageSize = new System.Drawing.Size(16, 16);
            this.upImg.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // previousImg
            // 
            this.previousImg.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.previousImg.ImageSize = new System.Drawing.Size(16, 16);
            this.previousImg.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // nextImg
            // 
            this.nextImg.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.nextImg.ImageSize = new System.Drawing.Size(16, 16);
            this.nextImg.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // defaultButtonImg
            // 
            this.defaultButtonImg.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("defaultButtonImg.ImageStream")));
            this.defaultButtonImg.TransparentColor = System.Drawing.Color.Transparent;
            this.defaultButtonImg.Images.SetKeyName(0, "button_hide.png");
            this.defaultButtonImg.Images.SetKeyName(1, "button_up.png");
            this.defaultButtonImg.Images.SetKeyName(2, "button_previous.png");
            this.defaultButtonImg.Images.SetKeyName(3, "button_next.png");
            // 
            // defaultTopWinImg
            // 
            this.defaultTopWinImg.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("defaultTopWinImg.ImageStream")));
            this.defaultTopWinImg.TransparentColor = System.Drawing.Color.Transparent;
            this.defaultTopWinImg.Images.SetKeyName(0, "win_top_left.png");
            this.defaultTopWinImg.Images.SetKeyName(1, "win_top_center.png");
            this.defaultTopWinImg.Images.SetKeyName(2, "win_top_right.png");
            this.defaultTopWinImg.Images.SetKeyName(3, "win_top_left_9x.png");
            this.defaultTopWinImg.Images.SetKeyName(4, "win_top_right_9x.png");
            // 
            // windowFadeTimer
            // 
            this.windowFadeTimer.Interval = 30;
            this.windowFadeTimer.Tick += new System.EventHandler(this.windowFadeTimer_Tick);
            // 
            // buttonToolTip
            // 
            this.buttonToolTip.Active = false;
            this.buttonToolTip.AutoPopDelay = 5000;
            this.buttonToolTip.InitialDelay = 500;
            this.buttonToolTip.ReshowDelay = 100;
            // 
            // iconTextTimer
            // 
            this.iconTextTimer.Interval = 3000;
            this.iconTextTimer.Tick += new System.EventHandler(this.iconTextTimer_Tick);
            // 
            // autoUpdateTimer
            // 
            this.autoUpdateTimer.Interval = 60000;
            this.autoUpdateTimer.Tick += new System.EventHandler(this.autoUpdateTimer_Tick);
            // 
            // processMessageTimer
            // 
            this.processMessageTimer.Tick += new System.EventHandler(this.processMessageTimer_Tick);
            // 
            // notifyIcon
            // 
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "XStart";
            this.notifyIcon.BalloonTipClicked += new System.EventHandler(this.notifyIcon_BalloonTipClicked);
            this.notifyIcon.Click += new System.EventHandler(this.tray_Click);
            this.notifyIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tray_MouseDown);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // defaultBorderWinImg
            // 
            this.defaultBorderWinImg.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("defaultBorderWinImg.ImageStream")));
            this.defaultBorderWinImg.TransparentColor = System.Drawing.Color.Transparent;
            this.defaultBorderWinImg.Images.SetKeyName(0, "win_bottom_left.png");
            this.defaultBorderWinImg.Images.SetKeyName(1, "win_bottom_center.png");
            this.defaultBorderWinImg.Images.SetKeyName(2, "win_bottom_right.png");
            this.defaultBorderWinImg.Images.SetKeyName(3, "win_left.png");
            this.defaultBorderWinImg.Images.SetKeyName(4, "win_right.png");
            // 
            // menuTimer
            // 
            this.menuTimer.Interval = 400;
            this.menuTimer.Tick += new System.EventHandler(this.menuTimer_Tick);
            // 
            // centerPl
            // 
            this.centerPl.BackColor = System.Drawing.Color.White;
            this.centerPl.Controls.Add(this.iconList);
            this.centerPl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.centerPl.Location = new System.Drawing.Point(20, 45);
            this.centerPl.Name = "centerPl";
            this.centerPl.Size = new System.Drawing.Size(792, 405);
            this.centerPl.TabIndex = 8;
            // 
            // iconList
            // 
            this.iconList.AllowDrop = true;
            this.iconList.BackColor = System.Drawing.Color.FromArgb(236, 242, 249);
            this.iconList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.iconList.CelSize = new System.Drawing.Size(75, 75);
            this.iconList.ContextMenuStrip = this.iconMenu;
            this.iconList.Cursor = System.Windows.Forms.Cursors.Default;
            this.iconList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.iconList.DragDisable = false;
            this.iconList.DragType = Lordero.Components.IconListDragType.None;
            this.iconList.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iconList.GroupName = null;
            this.iconList.GroupPath = null;
            this.iconList.IconsSize = 0;
            this.iconList.IconText = false;
            this.iconList.IsMouseDown = false;
            this.iconList.IsMouseUp = false;
            this.iconList.LastCel = new System.Drawing.Point(-1, -1);
            this.iconList.LastHoverItem = -1;
            this.iconList.Location = new System.Drawing.Point(0, 0);
            this.iconList.Margin = new System.Windows.Forms.Padding(0);
            this.iconList.MaxItemsOnWindow = 0;
            this.iconList.MouseDownPosition = new System.Drawing.Point(0, 0);
            this.iconList.MultiSelect = false;
            this.iconList.Name = "iconList";
            this.iconList.NowCel = new System.Drawing.Point(2, 1);
            this.iconList.RootName = null;
            this.iconList.RootPath = null;
            this.iconList.Scrollable = false;
            this.iconList.Size = new System.Drawing.Size(792, 405);
            this.iconList.TabIndex = 0;
            this.iconList.ToExternal = false;
            this.iconList.UseCompatibleStateImageBehavior = false;
            this.iconList.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.iconList_ItemMouseHover);
            this.iconList.Click += new System.EventHandler(this.iconList_Click);
            this.iconList.DragDrop += new System.Windows.Forms.DragEventHandler(this.iconList_DragDrop);
            this.iconList.DragEnter += new System.Windows.Forms.DragEventHandler(this.iconList_DragEnter);
            this.iconList.DragLeave += new System.EventHandler(this.iconList_DragLeave);
            this.iconList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.iconList_KeyPress);
            this.iconList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.iconList_MouseDown);
            this.iconList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.iconList_MouseMove);
            // 
            // iconMenu
            // 
            this.iconMenu.BackColor = System.Drawing.Color.White;
            this.iconMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.iconOpen,
            this.iconSep1,
            this.iconCopy,
            this.iconPaste,
            this.iconSep2,
            this.iconNew,
            this.iconDelete,
            this.iconRename,
            this.iconSep3,
            this.iconChangeIcon,
            this.iconProperties,
            this.iconSep4,
            this.iconSort});
            this.iconMenu.Name = "iconMenu";
            this.iconMenu.Size = new System.Drawing.Size(147, 226);
            this.iconMenu.Opening += new System.ComponentModel.CancelEventHandler(this.iconMenu_Opening);
            // 
            // iconOpen
            // 
            this.iconOpen.Name = "iconOpen";
            this.iconOpen.Size = new System.Drawing.Size(146, 22);
            this.iconOpen.Text = "Open";
            this.iconOpen.Click += new System.EventHandler(this.iconOpen_Click);
            this.iconOpen.MouseEnter += new System.EventHandler(this.iconOpen_MouseEnter);
            this.iconOpen.MouseLeave += new System.EventHandler(this.iconOpen_MouseLeave);
            // 
            // iconSep1
            // 
            this.iconSep1.Name = "iconSep1";
            this.iconSep1.Size = new System.Drawing.Size(143, 6);
            // 
            // iconCopy
            // 
            this.iconCopy.Name = "iconCopy";
            this.iconCopy.Size = new System.Drawing.Size(146, 22);
            this.iconCopy.Text = "Copy";
            this.iconCopy.Click += new System.EventHandler(this.iconCopy_Click);
            // 
            // iconPaste
            // 
            this.iconPaste.Name = "iconPaste";
            this.iconPaste.Size = new System.Drawing.Size(146, 22);
            this.iconPaste.Text = "Paste";
            this.iconPaste.Click += new System.EventHandler(this.iconPaste_Click);
            // 
            // iconSep2
            // 
            this.iconSep2.Name = "iconSep2";
            this.iconSep2.Size = new System.Drawing.Size(143, 6);
            // 
            // iconNew
            // 
            this.iconNew.Name = "iconNew";
            this.iconNew.Size = new System.Drawing.Size(146, 22);
            this.iconNew.Text = "New";
            this.iconNew.Click += new System.EventHandler(this.iconNew_Click);
            // 
            // iconDelete
            // 
            this.iconDelete.Name = "iconDelete";
            this.iconDelete.Size = new System.Drawing.Size(146, 22);
            this.iconDelete.Text = "Delete";
            this.iconDelete.Click += new System.EventHandler(this.iconDelete_Click);
            // 
            // iconRename
            // 
            this.iconRename.Name = "iconRename";
            this.iconRename.Size = new System.Drawing.Size(146, 22);
            this.iconRename.Text = "Rename";
            this.iconRename.Click += new System.EventHandler(this.iconRename_Click);
            // 
            // iconSep3
            // 
            this.iconSep3.Name = "iconSep3";
            this.iconSep3.Size = new System.Drawing.Size(143, 6);
            // 
            // iconChangeIcon
            // 
            this.iconChangeIcon.Name = "iconChangeIcon";
            this.iconChangeIcon.Size = new System.Drawing.Size(146, 22);
            this.iconChangeIcon.Text = "Change Icon";
            this.iconChangeIcon.Click += new System.EventHandler(this.iconChangeIcon_Click);
            // 
            // iconProperties
            // 
            this.iconProperties.Name = "iconProperties";
            this.iconProperties.Size = new System.Drawing.Size(146, 22);
            this.iconProperties.Text = "Properties";
            this.iconProperties.Click += new System.EventHandler(this.iconProperties_Click);
            // 
            // iconSep4
            // 
            this.iconSep4.Name = "iconSep4";
            this.iconSep4.Size = new System.Drawing.Size(143, 6);
            // 
            // iconSort
            // 
            this.iconSort.Checked = true;
            this.iconSort.CheckState = System.Windows.Forms.CheckState.Checked;
            this.iconSort.Name = "iconSort";
            this.iconSort.Size = new System.Drawing.Size(146, 22);
            this.iconSort.Text = "Sort by Name";
            this.iconSort.Click += new System.EventHandler(this.iconSort_Click);
            // 
            // rightIntPl
            // 
            this.rightIntPl.BackColor = System.Drawing.Color.FromArgb(236, 242, 249);
            this.rightIntPl.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightIntPl.Location = new System.Drawing.Point(812, 45);
            this.rightIntPl.Name = "rightIntPl";
            this.rightIntPl.Size = new System.Drawing.Size(16, 405);
            this.rightIntPl.TabIndex = 7;
            // 
            // leftIntPl
            // 
            this.leftIntPl.BackColor = System.Drawing.Color.FromArgb(236, 242, 249);
            this.leftIntPl.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftIntPl.Location = new System.Drawing.Point(4, 45);
            this.leftIntPl.Name = "leftIntPl";
            this.leftIntPl.Size = new System.Drawing.Size(16, 405);
            this.leftIntPl.TabIndex = 6;
            // 
            // bottomIntPl
            // 
            this.bottomIntPl.BackColor = System.Drawing.Color.FromArgb(236, 242, 249);
            this.bottomIntPl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomIntPl.Location = new System.Drawing.Point(4, 450);
            this.bottomIntPl.Name = "bottomIntPl";
            this.bottomIntPl.Size = new System.Drawing.Size(824, 7);
            this.bottomIntPl.TabIndex = 5;
            // 
            // topIntPl
            // 
            this.topIntPl.BackColor = System.Drawing.Color.FromArgb(236, 242, 249);
            this.topIntPl.Dock = System.Windows.Forms.DockStyle.Top;
            this.topIntPl.Location = new System.Drawing.Point(4, 30);
            this.topIntPl.Name = "topIntPl";
            this.topIntPl.Size = new System.Drawing.Size(824, 15);
            this.topIntPl.TabIndex = 4;
            // 
            // rightExtPl
            // 
            this.rightExtPl.BackColor = System.Drawing.Color.Transparent;
            this.rightExtPl.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightExtPl.Location = new System.Drawing.Point(828, 30);
            this.rightExtPl.Name = "rightExtPl";
            this.rightExtPl.Size = new System.Drawing.Size(4, 427);
            this.rightExtPl.TabIndex = 3;
            this.rightExtPl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.window_MouseDown);
            this.rightExtPl.MouseLeave += new System.EventHandler(this.window_MouseLeave);
            this.rightExtPl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.window_MouseMove);
            this.rightExtPl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.window_MouseUp);
            // 
            // leftExtPl
            // 
            this.leftExtPl.BackColor = System.Drawing.Color.Transparent;
            this.leftExtPl.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftExtPl.Location = new System.Drawing.Point(0, 30);
            this.leftExtPl.Name = "leftExtPl";
            this.leftExtPl.Size = new System.Drawing.Size(4, 427);
            this.leftExtPl.TabIndex = 2;
            this.leftExtPl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.window_MouseDown);
            this.leftExtPl.MouseLeave += new System.EventHandler(this.window_MouseLeave);
            this.leftExtPl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.window_MouseMove);
            this.leftExtPl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.window_MouseUp);
            // 
            // bottomExtPl
            // 
            this.bottomExtPl.BackColor = System.Drawing.Color.Transparent;
            this.bottomExtPl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomExtPl.Location = new System.Drawing.Point(0, 457);
            this.bottomExtPl.Name = "bottomExtPl";
            this.bottomExtPl.Size = new System.Drawing.Size(832, 4);
            this.bottomExtPl.TabIndex = 1;
            this.bottomExtPl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.window_MouseDown);
            this.bottomExtPl.MouseLeave += new System.EventHandler(this.window_MouseLeave);
            this.bottomExtPl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.window_MouseMove);
            this.bottomExtPl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.window_MouseUp);
            // 
            // topExtPl
            // 
            this.topExtPl.BackColor = System.Drawing.Color.Transparent;
            this.topExtPl.Dock = System.Windows.Forms.DockStyle.Top;
            this.topExtPl.Location = new System.Drawing.Point(0, 0);
            this.topExtPl.Name = "topExtPl";
            this.topExtPl.Size = new System.Drawing.Size(832, 30);
            this.topExtPl.TabIndex = 0;
            this.topExtPl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.window_MouseDown);
            this.topExtPl.MouseLeave += new System.EventHandler(this.window_MouseLeave);
            this.topExtPl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.window_MouseMove);
            this.topExtPl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.window_MouseUp);
            // 
            // setWindowAuto
            // 
            this.setWindowAuto.Checked = true;
            this.setWindowAuto.CheckState = System.Windows.Forms.CheckState.Checked;
            this.setWindowAuto.Name = "setWindowAuto";
            this.setWindowAuto.Size = new System.Drawing.Size(130, 22);
            this.setWindowAuto.Text = "Automatic";
            this.setWindowAuto.Click += new System.EventHandler(this.setWindowAuto_Click);
            // 
            // setWindowManual
            // 
            this.setWindowManual.Name = "setWindowManual";
            this.setWindowManual.Size = new System.Drawing.Size(130, 22);
            this.setWindowManual.Text = "Manual";
            this.setWindowManual.Click += new System.EventHandler(this.setWindowManual_Click);
            // 
            // groupMenu
            // 
            this.groupMenu.BackColor = System.Drawing.Color.White;
            this.groupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.groupOpenFolder,
            this.groupSep1,
            this.groupRefresh,
            this.groupHide,
            this.groupSep2,
            this.groupNew,
            this.groupDelete,
            this.groupRename});
            this.groupMenu.Name = "groupMenu";
            this.groupMenu.Size = new System.Drawing.Size(158, 148);
            this.groupMenu.Opening += new System.ComponentModel.CancelEventHandler(this.groupMenu_Opening);
            // 
            // groupOpenFolder
            // 
            this.groupOpenFolder.Name = "groupOpenFolder";
            this.groupOpenFolder.Size = new System.Drawing.Size(157, 22);
            this.groupOpenFolder.Text = "Open Folder";
            this.groupOpenFolder.Click += new System.EventHandler(this.groupOpenFolder_Click);
            // 
            // groupSep1
            // 
            this.groupSep1.Name = "groupSep1";
            this.groupSep1.Size = new System.Drawing.Size(154, 6);
            // 
            // groupRefresh
            // 
            this.groupRefresh.Name = "groupRefresh";
            this.groupRefresh.Size = new System.Drawing.Size(157, 22);
            this.groupRefresh.Text = "Refresh / Repair";
            this.groupRefresh.Click += new System.EventHandler(this.groupRefresh_Click);
            // 
            // groupHide
            // 
            this.groupHide.Name = "groupHide";
            this.groupHide.Size = new System.Drawing.Size(157, 22);
            this.groupHide.Text = "Hide";
            this.groupHide.Click += new System.EventHandler(this.groupHide_Click);
            // 
            // groupSep2
            // 
            this.groupSep2.Name = "groupSep2";
            this.groupSep2.Size = new System.Drawing.Size(154, 6);
            // 
            // groupNew
            // 
            this.groupNew.Name = "groupNew";
            this.groupNew.Size = new System.Drawing.Size(157, 22);
            this.groupNew.Text = "New";
            this.groupNew.Click += new System.EventHandler(this.groupNew_Click);
            // 
            // groupDelete
            // 
            this.groupDelete.Name = "groupDelete";
            this.groupDelete.Size = new System.Drawing.Size(157, 22);
            this.groupDelete.Text = "Delete";
            this.groupDelete.Click += new System.EventHandler(this.groupDelete_Click);
            // 
            // groupRename
            // 
            this.groupRename.Name = "groupRename";
            this.groupRename.Size = new System.Drawing.Size(157, 22);
            this.groupRename.Text = "Rename";
            this.groupRename.Click += new System.EventHandler(this.groupRename_Click);
            // 
            // buttonsMenu
            // 
            this.buttonsMenu.BackColor = System.Drawing.Color.White;
            this.buttonsMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1});
            this.buttonsMenu.Name = "buttonsMenu";
            this.buttonsMenu.Size = new System.Drawing.Size(61, 10);
            this.buttonsMenu.Opening += new System.ComponentModel.CancelEventHandler(this.buttonsMenu_Opening);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(57, 6);
            // 
            // setMenu
            // 
            this.setMenu.BackColor = System.Drawing.Color.White;
            this.setMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setHide,
            this.setSep1,
            this.setUpdate,
            this.setAbout,
            this.setWeb,
            this.setSep2,
            this.setControlPanel,
            this.setSettings,
            this.setSep3,
            this.setMyDocuments,
            this.setMyComputer,
            this.setSep4,
            this.setSearch,
            this.setRun,
            this.setSep5,
            this.setShutDown,
            this.setExit});
            this.setMenu.Name = "setMenu";
            this.setMenu.Size = new System.Drawing.Size(172, 298);
            this.setMenu.Opening += new System.ComponentModel.CancelEventHandler(this.setMenu_Opening);
            // 
            // setHide
            // 
            this.setHide.Name = "setHide";
            this.setHide.Size = new System.Drawing.Size(171, 22);
            this.setHide.Text = "Hide";
            this.setHide.Click += new System.EventHandler(this.setHide_Click);
            // 
            // setSep1
            // 
            this.setSep1.Name = "setSep1";
            this.setSep1.Size = new System.Drawing.Size(168, 6);
            // 
            // setUpdate
            // 
            this.setUpdate.Name = "setUpdate";
            this.setUpdate.Size = new System.Drawing.Size(171, 22);
            this.setUpdate.Text = "Check for Updates";
            this.setUpdate.Click += new System.EventHandler(this.setUpdate_Click);
            // 
            // setAbout
            // 
            this.setAbout.Name = "setAbout";
            this.setAbout.Size = new System.Drawing.Size(171, 22);
            this.setAbout.Text = "About";
            this.setAbout.Click += new System.EventHandler(this.setAbout_Click);
            // 
            // setWeb
            // 
            this.setWeb.Name = "setWeb";
            this.setWeb.Size = new System.Drawing.Size(171, 22);
            this.setWeb.Text = "Web page";
            this.setWeb.Click += new System.EventHandler(this.setWeb_Click);
            // 
            // setSep2
            // 
            this.setSep2.Name = "setSep2";
            this.setSep2.Size = new System.Drawing.Size(168, 6);
            // 
            // setControlPanel
            // 
            this.setControlPanel.Name = "setControlPanel";
            this.setControlPanel.Size = new System.Drawing.Size(171, 22);
            this.setControlPanel.Text = "Control Panel";
            this.setControlPanel.Click += new System.EventHandler(this.setControlPanel_Click);
            // 
            // setSettings
            // 
            this.setSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setCenterForm,
            this.setDefaultWindow,
            this.setWindowSize1,
            this.setSep11,
            this.setIconText,
            this.setIconSize,
            this.setSep8,
            this.setTheme1,
            this.setBackColor,
            this.setTextColor,
            this.setSep9,
            this.setLanguage,
            this.setAdvanced});
            this.setSettings.Name = "setSettings";
            this.setSettings.Size = new System.Drawing.Size(171, 22);
            this.setSettings.Text = "Settings";
            // 
            // setCenterForm
            // 
            this.setCenterForm.Name = "setCenterForm";
            this.setCenterForm.Size = new System.Drawing.Size(176, 22);
            this.setCenterForm.Text = "Center the Window";
            this.setCenterForm.Click += new System.EventHandler(this.setCenterForm_Click);
            // 
            // setDefaultWindow
            // 
            this.setDefaultWindow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItem2});
            this.setDefaultWindow.Name = "setDefaultWindow";
            this.setDefaultWindow.Size = new System.Drawing.Size(176, 22);
            this.setDefaultWindow.Text = "Default Window";
            // 
            // menuItem2
            // 
            this.menuItem2.Name = "menuItem2";
            this.menuItem2.Size = new System.Drawing.Size(57, 6);
            // 
            // setWindowSize1
            // 
            this.setWindowSize1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setWindowAuto,
            this.setWindowManual});
            this.setWindowSize1.Name = "setWindowSize1";
            this.setWindowSize1.Size = new System.Drawing.Size(176, 22);
            this.setWindowSize1.Text = "Window Size";
            // 
            // setSep11
            // 
            this.setSep11.Name = "setSep11";
            this.setSep11.Size = new System.Drawing.Size(173, 6);
            // 
            // setIconText
            // 
            this.setIconText.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setIconTextShow,
            this.setIconTextHide});
            this.setIconText.Name = "setIconText";
            this.setIconText.Size = new System.Drawing.Size(176, 22);
            this.setIconText.Text = "Icon Text";
            // 
            // setIconTextShow
            // 
            this.setIconTextShow.Checked = true;
            this.setIconTextShow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.setIconTextShow.Name = "setIconTextShow";
            this.setIconTextShow.Size = new System.Drawing.Size(103, 22);
            this.setIconTextShow.Text = "Show";
            this.setIconTextShow.Click += new System.EventHandler(this.setIconTextShow_Click);
            // 
            // setIconTextHide
            // 
            this.setIconTextHide.Name = "setIconTextHide";
            this.setIconTextHide.Size = new System.Drawing.Size(103, 22);
            this.setIconTextHide.Text = "Hide";
            this.setIconTextHide.Click += new System.EventHandler(this.setIconTextHide_Click);
            // 
            // setIconSize
            // 
            this.setIconSize.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setSizeNormal,
            this.setSizeLarge});
            this.setIconSize.Name = "setIconSize";
            this.setIconSize.Size = new System.Drawing.Size(176, 22);
            this.setIconSize.Text = "Icon Size";
            // 
            // setSizeNormal
            // 
            this.setSizeNormal.Checked = true;
            this.setSizeNormal.CheckState = System.Windows.Forms.CheckState.Checked;
            this.setSizeNormal.Name = "setSizeNormal";
            this.setSizeNormal.Size = new System.Drawing.Size(114, 22);
            this.setSizeNormal.Text = "Normal";
            this.setSizeNormal.Click += new System.EventHandler(this.setSizeNormal_Click);
            // 
            // setSizeLarge
            // 
            this.setSizeLarge.Name = "setSizeLarge";
            this.setSizeLarge.Size = new System.Drawing.Size(114, 22);
            this.setSizeLarge.Text = "Large";
            this.setSizeLarge.Click += new System.EventHandler(this.setSizeLarge_Click);
            // 
            // setSep8
            // 
            this.setSep8.Name = "setSep8";
            this.setSep8.Size = new System.Drawing.Size(173, 6);
            // 
            // setTheme1
            // 
            this.setTheme1.Name = "setTheme1";
            this.setTheme1.Size = new System.Drawing.Size(176, 22);
            this.setTheme1.Text = "Themes";
            this.setTheme1.Click += new System.EventHandler(this.setTheme1_Click);
            // 
            // setBackColor
            // 
            this.setBackColor.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setBackDefault,
            this.setBackCustom});
            this.setBackColor.Name = "setBackColor";
            this.setBackColor.Size = new System.Drawing.Size(176, 22);
            this.setBackColor.Text = "Background Color";
            // 
            // setBackDefault
            // 
            this.setBackDefault.Checked = true;
            this.setBackDefault.CheckState = System.Windows.Forms.CheckState.Checked;
            this.setBackDefault.Name = "setBackDefault";
            this.setBackDefault.Size = new System.Drawing.Size(116, 22);
            this.setBackDefault.Text = "Default";
            this.setBackDefault.Click += new System.EventHandler(this.setBackDefault_Click);
            // 
            // setBackCustom
            // 
            this.setBackCustom.Name = "setBackCustom";
            this.setBackCustom.Size = new System.Drawing.Size(116, 22);
            this.setBackCustom.Text = "Custom";
            this.setBackCustom.Click += new System.EventHandler(this.setBackCustom_Click);
            // 
            // setTextColor
            // 
            this.setTextColor.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setTextDefault,
            this.setTextCustom});
            this.setTextColor.Name = "setTextColor";
            this.setTextColor.Size = new System.Drawing.Size(176, 22);
            this.setTextColor.Text = "Text Color";
            // 
            // setTextDefault
            // 
            this.setTextDefault.Checked = true;
            this.setTextDefault.CheckState = System.Windows.Forms.CheckState.Checked;
            this.setTextDefault.Name = "setTextDefault";
            this.setTextDefault.Size = new System.Drawing.Size(116, 22);
            this.setTextDefault.Text = "Default";
            this.setTextDefault.Click += new System.EventHandler(this.setTextDefault_Click);
            // 
            // setTextCustom
            // 
            this.setTextCustom.Name = "setTextCustom";
            this.setTextCustom.Size = new System.Drawing.Size(116, 22);
            this.setTextCustom.Text = "Custom";
            this.setTextCustom.Click += new System.EventHandler(this.setTextCustom_Click);
            // 
            // setSep9
            // 
            this.setSep9.Name = "setSep9";
            this.setSep9.Size = new System.Drawing.Size(173, 6);
            // 
            // setLanguage
            // 
            this.setLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setLgEnglish,
            this.setLgGerman,
            this.setLgFrench,
            this.setLgSpanish,
            this.setLgItalian,
            this.setLgHungarian});
            this.setLanguage.Name = "setLanguage";
            this.setLanguage.Size = new System.Drawing.Size(176, 22);
            this.setLanguage.Text = "Language";
            // 
            // setLgEnglish
            // 
            this.setLgEnglish.Checked = true;
            this.setLgEnglish.CheckState = System.Windows.Forms.CheckState.Checked;
            this.setLgEnglish.Name = "setLgEnglish";
            this.setLgEnglish.Size = new System.Drawing.Size(117, 22);
            this.setLgEnglish.Text = "English";
            this.setLgEnglish.Click += new System.EventHandler(this.setLgEnglish_Click);
            // 
            // setLgGerman
            // 
            this.setLgGerman.Name = "setLgGerman";
            this.setLgGerman.Size = new System.Drawing.Size(117, 22);
            this.setLgGerman.Text = "Deutsch";
            this.setLgGerman.Click += new System.EventHandler(this.setLgGerman_Click);
            // 
            // setLgFrench
            // 
            this.setLgFrench.Name = "setLgFrench";
            this.setLgFrench.Size = new System.Drawing.Size(117, 22);
            this.setLgFrench.Text = "Français";
            this.setLgFrench.Click += new System.EventHandler(this.setLgFrench_Click);
            // 
            // setLgSpanish
            // 
            this.setLgSpanish.Name = "setLgSpanish";
            this.setLgSpanish.Size = new System.Drawing.Size(117, 22);
            this.setLgSpanish.Text = "Español";
            this.setLgSpanish.Click += new System.EventHandler(this.setLgSpanish_Click);
            // 
            // setLgItalian
            // 
            this.setLgItalian.Name = "setLgItalian";
            this.setLgItalian.Size = new System.Drawing.Size(117, 22);
            this.setLgItalian.Text = "Italiano";
            this.setLgItalian.Click += new System.EventHandler(this.setLgItalian_Click);
            // 
            // setLgHungarian
            // 
            this.setLgHungarian.Name = "setLgHungarian";
            this.setLgHungarian.Size = new System.Drawing.Size(117, 22);
            this.setLgHungarian.Text = "Magyar";
            this.setLgHungarian.Click += new System.EventHandler(this.setLgHungarian_Click);
            // 
            // setAdvanced
            // 
            this.setAdvanced.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setAutoUpdate,
            this.setAutoRun,
            this.setOpenMenu,
            this.setExitWindow,
            this.setFading,
            this.setSep7,
            this.setShortcutKeys,
            this.setConfProxy,
            this.setAsDefault});
            this.setAdvanced.Name = "setAdvanced";
            this.setAdvanced.Size = new System.Drawing.Size(176, 22);
            this.setAdvanced.Text = "Advanced";
            // 
            // setAutoUpdate
            // 
            this.setAutoUpdate.Checked = true;
            this.setAutoUpdate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.setAutoUpdate.Name = "setAutoUpdate";
            this.setAutoUpdate.Size = new System.Drawing.Size(224, 22);
            this.setAutoUpdate.Text = "Check for Updates at startup";
            this.setAutoUpdate.Click += new System.EventHandler(this.setAutoUpdate_Click);
            // 
            // setAutoRun
            // 
            this.setAutoRun.Checked = true;
            this.setAutoRun.CheckState = System.Windows.Forms.CheckState.Checked;
            this.setAutoRun.Name = "setAutoRun";
            this.setAutoRun.Size = new System.Drawing.Size(224, 22);
            this.setAutoRun.Text = "Activate the Auto Run";
            this.setAutoRun.Click += new System.EventHandler(this.setAutoRun_Click);
            // 
            // setOpenMenu
            // 
            this.setOpenMenu.Checked = true;
            this.setOpenMenu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.setOpenMenu.Name = "setOpenMenu";
            this.setOpenMenu.Size = new System.Drawing.Size(224, 22);
            this.setOpenMenu.Text = "Activate the \"Open\" Menu";
            this.setOpenMenu.Click += new System.EventHandler(this.setOpenMenu_Click);
            // 
            // setExitWindow
            // 
            this.setExitWindow.Checked = true;
            this.setExitWindow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.setExitWindow.Name = "setExitWindow";
            this.setExitWindow.Size = new System.Drawing.Size(224, 22);
            this.setExitWindow.Text = "Activate the \"Exit\" Window";
            this.setExitWindow.Click += new System.EventHandler(this.setExitWindow_Click);
            // 
            // setFading
            // 
            this.setFading.Checked = true;
            this.setFading.CheckState = System.Windows.Forms.CheckState.Checked;
            this.setFading.Name = "setFading";
            this.setFading.Size = new System.Drawing.Size(224, 22);
            this.setFading.Text = "Activate the Fading Effect";
            this.setFading.Click += new System.EventHandler(this.setFading_Click);
            // 
            // setSep7
            // 
            this.setSep7.Name = "setSep7";
            this.setSep7.Size = new System.Drawing.Size(221, 6);
            // 
            // setShortcutKeys
            // 
            this.setShortcutKeys.Name = "setShortcutKeys";
            this.setShortcutKeys.Size = new System.Drawing.Size(224, 22);
            this.setShortcutKeys.Text = "Shortcut Keys";
            this.setShortcutKeys.Click += new System.EventHandler(this.setShortcutKeys_Click);
            // 
            // setConfProxy
            // 
            this.setConfProxy.Name = "setConfProxy";
            this.setConfProxy.Size = new System.Drawing.Size(224, 22);
            this.setConfProxy.Text = "Configure Proxy";
            this.setConfProxy.Click += new System.EventHandler(this.setConfProxy_Click);
            // 
            // setAsDefault
            // 
            this.setAsDefault.Image = global::XStart.Properties.Resources.auc;
            this.setAsDefault.Name = "setAsDefault";
            this.setAsDefault.Size = new System.Drawing.Size(224, 22);
            this.setAsDefault.Text = "Set the Settings as Default";
            this.setAsDefault.Click += new System.EventHandler(this.setAsDefault_Click);
            // 
            // setSep3
            // 
            this.setSep3.Name = "setSep3";
            this.setSep3.Size = new System.Drawing.Size(168, 6);
            // 
            // setMyDocuments
            // 
            this.setMyDocuments.Name = "setMyDocuments";
            this.setMyDocuments.Size = new System.Drawing.Size(171, 22);
            this.setMyDocuments.Text = "My Documents";
            this.setMyDocuments.Click += new System.EventHandler(this.setMyDocuments_Click);
            // 
            // setMyComputer
            // 
            this.setMyComputer.Name = "setMyComputer";
            this.setMyComputer.Size = new System.Drawing.Size(171, 22);
            this.setMyComputer.Text = "My Computer";
            this.setMyComputer.Click += new System.EventHandler(this.setMyComputer_Click);
            // 
            // setSep4
            // 
            this.setSep4.Name = "setSep4";
            this.setSep4.Size = new System.Drawing.Size(168, 6);
            // 
            // setSearch
            // 
            this.setSearch.Name = "setSearch";
            this.setSearch.Size = new System.Drawing.Size(171, 22);
            this.setSearch.Text = "Search";
            this.setSearch.Click += new System.EventHandler(this.setSearch_Click);
            // 
            // setRun
            // 
            this.setRun.Name = "setRun";
            this.setRun.Size = new System.Drawing.Size(171, 22);
            this.setRun.Text = "Run";
            this.setRun.Click += new System.EventHandler(this.setRun_Click);
            // 
            // setSep5
            // 
            this.setSep5.Name = "setSep5";
            this.setSep5.Size = new System.Drawing.Size(168, 6);
            // 
            // setShutDown
            // 
            this.setShutDown.Name = "setShutDown";
            this.setShutDown.Size = new System.Drawing.Size(171, 22);
            this.setShutDown.Text = "Shut Down";
            this.setShutDown.Click += new System.EventHandler(this.setShutDown_Click);
            // 
            // setExit
            // 
            this.setExit.Name = "setExit";
            this.setExit.Size = new System.Drawing.Size(171, 22);
            this.setExit.Text = "Exit";
            this.setExit.Click += new System.EventHandler(this.setExit_Click);
            // 
            // WindowBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LimeGreen;
            this.ClientSize = new System.Drawing.Size(832, 461);
            this.Controls.Add(this.centerPl);
            this.Controls.Add(this.rightIntPl);
            this.Controls.Add(this.leftIntPl);
            this.Controls.Add(this.bottomIntPl);
            this.Controls.Add(this.topIntPl);
            this.Controls.Add(this.rightExtPl);
            this.Controls.Add(this.leftExtPl);
            this.Controls.Add(this.bottomExtPl);
            this.Controls.Add(this.topExtPl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "WindowBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "XStart";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.LimeGreen;
            this.Closed += new System.EventHandler(this.Window_Closed);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.WindowBox_FormClosed);
            this.LocationChanged += new System.EventHandler(this.Window_LocationChanged);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.WindowBox_KeyUp);
            this.Resize += new System.EventHandler(this.WindowBox_Resize);
            this.centerPl.ResumeLayout(false);
            this.iconMenu.ResumeLayout(false);
            this.groupMenu.ResumeLayout(false);
            this.buttonsMenu.ResumeLayout(false);
            this.setMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
