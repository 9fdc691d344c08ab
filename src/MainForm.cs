using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;

internal sealed class MainForm : BaseDialog {
    private IContainer components;
    private MenuStrip mainMenuStrip;
    private AppStatusStrip statusStrip;
    private ToolStripMenuItem helpMenuItem;
    private ToolStripMenuItem helpContentsMenuItem;
    private ToolStripMenuItem aboutMenuItem;
    private ImageList imageList;
    private ToolStripMenuItem toolsMenuItem;
    private ToolStripMenuItem optionsMenuItem;
    private ToolStripMenuItem hiddenHelpMenuItem;
    private ToolStripMenuItem windowMenuItem;
    private ToolStripMenuItem leftHalfMenuItem;
    private ToolStripMenuItem rightHalfMenuItem;
    private ToolStripMenuItem topHalfMenuItem;
    private ToolStripMenuItem bottomHalfMenuItem;
    private ToolStripMenuItem fullScreenMenuItem;
    private BorderPanel borderPanel;
    private DetailSettings detailSettings;
    private ToolStripMenuItem websiteMenuItem;
    private ToolStripMenuItem fileMenuItem;
    private ToolStripSeparator fileSeparator1;
    private ToolStripMenuItem hiddenFileMenuItem;
    private ToolStripSeparator fileSeparator2;
    private ToolStripMenuItem exitMenuItem;
    private NotifyIcon notifyIcon;
    private ContextMenuStrip trayContextMenu;
    private ToolStripSeparator traySeparator1;
    private ToolStripMenuItem trayHelpMenuItem;
    private ToolStripMenuItem trayWebsiteMenuItem;
    private ToolStripMenuItem trayExitMenuItem;
    private ToolStripMenuItem startMenuItem;
    private ToolStripMenuItem stopMenuItem;
    private ToolStripMenuItem trayStartMenuItem;
    private ToolStripMenuItem trayStopMenuItem;
    private ImageList menuImageList;
    private ToolStripSeparator traySeparator2;
    private ToolStripMenuItem trayShowMenuItem;
    private ToolStripSeparator traySeparator6;
    private ToolStripMenuItem treeWindowMenuItem;
    private ToolStripSeparator toolsSeparator;
    private ToolStripSeparator traySeparator4;
    private ToolStripMenuItem trayTreeItemsMenuItem;
    private ToolStripMenuItem trayTreeWindowMenuItem;
    private ToolStripMenuItem trayTreeItemsPlaceholder;
    private ToolStripMenuItem trayDescriptionsMenuItem;
    private ToolStripMenuItem trayDescriptionsPlaceholder;
    private ToolStripSeparator traySeparator5;
    private ToolStripMenuItem trayImagesMenuItem;
    private ToolStripMenuItem trayImagesPlaceholder;
    private ToolStripMenuItem trayLinksMenuItem;
    private ToolStripSeparator traySeparator3;
    private ToolStripMenuItem trayLinksPlaceholder;
    private ToolStripMenuItem trayProcessWatcherMenuItem;
    private ToolStripSeparator windowSeparator;
    private ToolStripMenuItem processWatcherMenuItem;
    private SplashForm splashForm;
    private bool isShuttingDown;
    private bool isShown;
    private DataSet sampleData;
    private DataSet settingsData;
    private DataTable layoutTable;
    private DataTable settingsTable;
    private DataTable targetAppsTable;
    private DataSet contentData;
    private DataTable contentTable;
    private DataTable treeTable;
    private DataTable captionTable;
    private ActionWindow actionWindow;
    private ProcessWatcherForm processWatcher;
    private TreeToolWindow treeToolWindow;
    private RecordViewerForm recordViewer;
    private OptionsForm optionsForm;
    private DockablePanelForm dockablePanel;
    private FloatingTreeForm floatingTreeForm;
    private FloatingPanelForm floatingPanel;
    private int pollInterval;
    private int maxTooltipLength;
    private bool followTargetWindows;
    private string panelPosition;
    private ArrayList targetAppPaths;
    private IntPtr targetWindowHandle;
    private IntPtr lastForegroundHandle;
    private bool showProcessWatcher;
    private int maxDescriptionItems;
    private int maxImageItems;
    private System.Windows.Forms.Timer pollTimer;
    private DateTime startDate;

    public MainForm() {
        this.splashForm = new SplashForm();
        this.splashForm.Show();
        this.splashForm.Refresh();
        Application.DoEvents();
        Thread.Sleep(100);
        this.InitializeComponent();
        this.ShowInTaskbar = false;
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.startDate = DateTime.Today;
        this.settingsData = null;
        this.pollTimer = new System.Windows.Forms.Timer();
        this.pollTimer.Tick += new EventHandler(this.PollTimer_Tick);
        this.pollTimer.Stop();
        if (!this.DesignMode) {
            this.InitializeForm();
        }
        this.Load += new EventHandler(this.MainForm_Load);
        this.Shown += new EventHandler(this.MainForm_Shown);
        this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
        this.FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);
        this.maxTooltipLength = 0x100;
    }

    protected override void Dispose(bool disposing) {
        if (disposing && (this.components != null)) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.components = new Container();
        ComponentResourceManager manager = new ComponentResourceManager(typeof(MainForm));
        this.imageList = new ImageList(this.components);
        this.borderPanel = new BorderPanel();
        this.detailSettings = new DetailSettings();
        this.statusStrip = new AppStatusStrip();
        this.mainMenuStrip = new MenuStrip();
        this.fileMenuItem = new ToolStripMenuItem();
        this.startMenuItem = new ToolStripMenuItem();
        this.stopMenuItem = new ToolStripMenuItem();
        this.fileSeparator1 = new ToolStripSeparator();
        this.hiddenFileMenuItem = new ToolStripMenuItem();
        this.fileSeparator2 = new ToolStripSeparator();
        this.exitMenuItem = new ToolStripMenuItem();
        this.toolsMenuItem = new ToolStripMenuItem();
        this.treeWindowMenuItem = new ToolStripMenuItem();
        this.toolsSeparator = new ToolStripSeparator();
        this.optionsMenuItem = new ToolStripMenuItem();
        this.windowMenuItem = new ToolStripMenuItem();
        this.leftHalfMenuItem = new ToolStripMenuItem();
        this.rightHalfMenuItem = new ToolStripMenuItem();
        this.topHalfMenuItem = new ToolStripMenuItem();
        this.bottomHalfMenuItem = new ToolStripMenuItem();
        this.fullScreenMenuItem = new ToolStripMenuItem();
        this.windowSeparator = new ToolStripSeparator();
        this.processWatcherMenuItem = new ToolStripMenuItem();
        this.helpMenuItem = new ToolStripMenuItem();
        this.helpContentsMenuItem = new ToolStripMenuItem();
        this.hiddenHelpMenuItem = new ToolStripMenuItem();
        this.websiteMenuItem = new ToolStripMenuItem();
        this.aboutMenuItem = new ToolStripMenuItem();
        this.notifyIcon = new NotifyIcon(this.components);
        this.trayContextMenu = new ContextMenuStrip(this.components);
        this.trayShowMenuItem = new ToolStripMenuItem();
        this.trayProcessWatcherMenuItem = new ToolStripMenuItem();
        this.traySeparator1 = new ToolStripSeparator();
        this.trayStartMenuItem = new ToolStripMenuItem();
        this.trayStopMenuItem = new ToolStripMenuItem();
        this.traySeparator2 = new ToolStripSeparator();
        this.trayLinksMenuItem = new ToolStripMenuItem();
        this.trayLinksPlaceholder = new ToolStripMenuItem();
        this.traySeparator3 = new ToolStripSeparator();
        this.trayTreeWindowMenuItem = new ToolStripMenuItem();
        this.trayTreeItemsMenuItem = new ToolStripMenuItem();
        this.trayTreeItemsPlaceholder = new ToolStripMenuItem();
        this.traySeparator4 = new ToolStripSeparator();
        this.trayDescriptionsMenuItem = new ToolStripMenuItem();
        this.trayDescriptionsPlaceholder = new ToolStripMenuItem();
        this.trayImagesMenuItem = new ToolStripMenuItem();
        this.trayImagesPlaceholder = new ToolStripMenuItem();
        this.traySeparator5 = new ToolStripSeparator();
        this.trayHelpMenuItem = new ToolStripMenuItem();
        this.trayWebsiteMenuItem = new ToolStripMenuItem();
        this.traySeparator6 = new ToolStripSeparator();
        this.trayExitMenuItem = new ToolStripMenuItem();
        this.menuImageList = new ImageList(this.components);
        this.borderPanel.SuspendLayout();
        this.mainMenuStrip.SuspendLayout();
        this.trayContextMenu.SuspendLayout();
        base.SuspendLayout();
        this.imageList.ImageStream = (ImageListStreamer)manager.GetObject("ce.bhj(23809775)");
        this.imageList.TransparentColor = Color.Transparent;
        this.imageList.Images.SetKeyName(0, "ce.bhj(23792648)");
        this.imageList.Images.SetKeyName(1, "ce.bhj(23845531)");
        this.imageList.Images.SetKeyName(2, "ce.bhj(23812500)");
        this.imageList.Images.SetKeyName(3, "ce.bhj(23793026)");
        this.imageList.Images.SetKeyName(4, "ce.bhj(23813065)");
        this.imageList.Images.SetKeyName(5, "ce.bhj(23845517)");
        this.imageList.Images.SetKeyName(6, "ce.bhj(23845629)");
        this.imageList.Images.SetKeyName(7, "ce.bhj(23845608)");
        this.imageList.Images.SetKeyName(8, "ce.bhj(23845593)");
        this.imageList.Images.SetKeyName(9, "ce.bhj(23845578)");
        this.imageList.Images.SetKeyName(10, "ce.bhj(23821324)");
        this.imageList.Images.SetKeyName(11, "ce.bhj(23792752)");
        this.imageList.Images.SetKeyName(12, "ce.bhj(23807106)");
        this.imageList.Images.SetKeyName(13, "ce.bhj(23806502)");
        this.imageList.Images.SetKeyName(14, "ce.bhj(23799638)");
        this.imageList.Images.SetKeyName(15, "ce.bhj(23845428)");
        this.imageList.Images.SetKeyName(0x10, "ce.bhj(23806491)");
        this.imageList.Images.SetKeyName(0x11, "ce.bhj(23806476)");
        this.imageList.Images.SetKeyName(0x12, "ce.bhj(23845423)");
        this.imageList.Images.SetKeyName(0x13, "ce.bhj(23845410)");
        this.imageList.Images.SetKeyName(20, "ce.bhj(23845392)");
        this.imageList.Images.SetKeyName(0x15, "ce.bhj(23845383)");
        this.imageList.Images.SetKeyName(0x16, "ce.bhj(23802571)");
        this.imageList.Images.SetKeyName(0x17, "ce.bhj(23813501)");
        this.imageList.Images.SetKeyName(0x18, "ce.bhj(23821324)");
        this.imageList.Images.SetKeyName(0x19, "ce.bhj(23818606)");
        this.imageList.Images.SetKeyName(0x1a, "ce.bhj(23845488)");
        this.imageList.Images.SetKeyName(0x1b, "ce.bhj(23792643)");
        this.imageList.Images.SetKeyName(0x1c, "ce.bhj(23845477)");
        this.imageList.Images.SetKeyName(0x1d, "ce.bhj(23845464)");
        this.imageList.Images.SetKeyName(30, "ce.bhj(23845449)");
        this.imageList.Images.SetKeyName(0x1f, "ce.bhj(23845817)");
        this.imageList.Images.SetKeyName(0x20, "ce.bhj(23809570)");
        this.imageList.Images.SetKeyName(0x21, "ce.bhj(23811004)");
        this.imageList.Images.SetKeyName(0x22, "ce.bhj(23801316)");
        this.imageList.Images.SetKeyName(0x23, "ce.bhj(23845805)");
        this.imageList.Images.SetKeyName(0x24, "ce.bhj(23845792)");
        this.imageList.Images.SetKeyName(0x25, "ce.bhj(23797155)");
        this.imageList.Images.SetKeyName(0x26, "ce.bhj(23802584)");
        this.imageList.Images.SetKeyName(0x27, "ce.bhj(23802497)");
        this.imageList.Images.SetKeyName(40, "ce.bhj(23845780)");
        this.imageList.Images.SetKeyName(0x29, "ce.bhj(23845775)");
        this.borderPanel.SetBorderColor(Color.LightSlateGray);
        this.borderPanel.Controls.Add(this.detailSettings);
        this.borderPanel.Location = new Point(4, 0x38);
        this.borderPanel.Name = "ce.bhj(23845887)";
        this.borderPanel.Size = new Size(760, 0x1d8);
        this.borderPanel.TabIndex = 1;
        this.detailSettings.Location = new Point(8, 8);
        this.detailSettings.Name = "ce.bhj(23845869)";
        this.detailSettings.Size = new Size(0x2e8, 0x1c8);
        this.detailSettings.TabIndex = 0;
        this.statusStrip.Location = new Point(0, 0x21f);
        this.statusStrip.Name = "ce.bhj(23845853)";
        this.statusStrip.Size = new Size(0x318, 0x17);
        this.statusStrip.TabIndex = 2;
        this.mainMenuStrip.BackColor = Color.WhiteSmoke;
        ToolStripItemCollection items = this.mainMenuStrip.Items;
        ToolStripItem[] toolStripItemArray1 = new ToolStripItem[] { this.fileMenuItem, this.toolsMenuItem, this.windowMenuItem, this.helpMenuItem };
        items.AddRange(toolStripItemArray1);
        this.mainMenuStrip.Location = new Point(0, 0);
        this.mainMenuStrip.Name = "ce.bhj(23845831)";
        this.mainMenuStrip.Size = new Size(0x318, 0x38);
        this.mainMenuStrip.TabIndex = 0;
        this.mainMenuStrip.Text = "ce.bhj(23845831)";
        this.fileMenuItem.AutoSize = false;
        ToolStripItemCollection dropDownItems = this.fileMenuItem.DropDownItems;
        ToolStripItem[] toolStripItemArray2 = new ToolStripItem[] { this.startMenuItem, this.stopMenuItem, this.fileSeparator1, this.hiddenFileMenuItem, this.fileSeparator2, this.exitMenuItem };
        dropDownItems.AddRange(toolStripItemArray2);
        this.fileMenuItem.ImageScaling = ToolStripItemImageScaling.None;
        this.fileMenuItem.Name = "ce.bhj(23841044)";
        this.fileMenuItem.Size = new Size(80, 0x34);
        this.fileMenuItem.Text = "ce.bhj(23841035)";
        this.fileMenuItem.TextImageRelation = TextImageRelation.ImageAboveText;
        this.startMenuItem.Name = "ce.bhj(23845687)";
        this.startMenuItem.Size = new Size(0x97, 0x16);
        this.startMenuItem.Text = "ce.bhj(23845671)";
        this.stopMenuItem.Name = "ce.bhj(23845636)";
        this.stopMenuItem.Size = new Size(0x97, 0x16);
        this.stopMenuItem.Text = "ce.bhj(23845755)";
        this.fileSeparator1.Name = "ce.bhj(23845720)";
        this.fileSeparator1.Size = new Size(0x94, 6);
        this.hiddenFileMenuItem.Name = "ce.bhj(23798818)";
        this.hiddenFileMenuItem.Size = new Size(0x97, 0x16);
        this.hiddenFileMenuItem.Text = "ce.bhj(23798801)";
        this.fileSeparator2.Name = "ce.bhj(23845044)";
        this.fileSeparator2.Size = new Size(0x94, 6);
        this.exitMenuItem.Name = "ce.bhj(23845017)";
        this.exitMenuItem.ShortcutKeys = Keys.F4 | Keys.Alt;
        this.exitMenuItem.Size = new Size(0x97, 0x16);
        this.exitMenuItem.Text = "ce.bhj(23845000)";
        this.toolsMenuItem.AutoSize = false;
        ToolStripItemCollection items3 = this.toolsMenuItem.DropDownItems;
        ToolStripItem[] toolStripItemArray3 = new ToolStripItem[] { this.treeWindowMenuItem, this.toolsSeparator, this.optionsMenuItem };
        items3.AddRange(toolStripItemArray3);
        this.toolsMenuItem.ImageScaling = ToolStripItemImageScaling.None;
        this.toolsMenuItem.Name = "ce.bhj(23845115)";
        this.toolsMenuItem.Size = new Size(80, 0x34);
        this.toolsMenuItem.Text = "ce.bhj(23845098)";
        this.toolsMenuItem.TextImageRelation = TextImageRelation.ImageAboveText;
        this.treeWindowMenuItem.Name = "ce.bhj(23845079)";
        this.treeWindowMenuItem.Size = new Size(0xa1, 0x16);
        this.treeWindowMenuItem.Text = "ce.bhj(23844926)";
        this.toolsSeparator.Name = "ce.bhj(23807627)";
        this.toolsSeparator.Size = new Size(0x9e, 6);
        this.optionsMenuItem.Name = "ce.bhj(23844895)";
        this.optionsMenuItem.Size = new Size(0xa1, 0x16);
        this.optionsMenuItem.Text = "ce.bhj(23844872)";
        this.windowMenuItem.AutoSize = false;
        ToolStripItemCollection items4 = this.windowMenuItem.DropDownItems;
        ToolStripItem[] toolStripItemArray4 = new ToolStripItem[] { this.leftHalfMenuItem, this.rightHalfMenuItem, this.topHalfMenuItem, this.bottomHalfMenuItem, this.fullScreenMenuItem, this.windowSeparator, this.processWatcherMenuItem };
        items4.AddRange(toolStripItemArray4);
        this.windowMenuItem.ImageScaling = ToolStripItemImageScaling.None;
        this.windowMenuItem.Name = "ce.bhj(23844975)";
        this.windowMenuItem.Size = new Size(0x5e, 0x34);
        this.windowMenuItem.Text = "ce.bhj(23844952)";
        this.windowMenuItem.TextImageRelation = TextImageRelation.ImageAboveText;
        this.leftHalfMenuItem.Name = "ce.bhj(23844929)";
        this.leftHalfMenuItem.Size = new Size(0x9f, 0x16);
        this.leftHalfMenuItem.Text = "ce.bhj(23845294)";
        this.rightHalfMenuItem.Name = "ce.bhj(23845265)";
        this.rightHalfMenuItem.Size = new Size(0x9f, 0x16);
        this.rightHalfMenuItem.Text = "ce.bhj(23845375)";
        this.topHalfMenuItem.Name = "ce.bhj(23845346)";
        this.topHalfMenuItem.Size = new Size(0x9f, 0x16);
        this.topHalfMenuItem.Text = "ce.bhj(23845326)";
        this.bottomHalfMenuItem.Name = "ce.bhj(23845169)";
        this.bottomHalfMenuItem.Size = new Size(0x9f, 0x16);
        this.bottomHalfMenuItem.Text = "ce.bhj(23845144)";
        this.fullScreenMenuItem.Name = "ce.bhj(23845123)";
        this.fullScreenMenuItem.Size = new Size(0x9f, 0x16);
        this.fullScreenMenuItem.Text = "ce.bhj(23845224)";
        this.windowSeparator.Name = "ce.bhj(23807725)";
        this.windowSeparator.Size = new Size(0x9c, 6);
        this.processWatcherMenuItem.Name = "ce.bhj(23845197)";
        this.processWatcherMenuItem.Size = new Size(0x9f, 0x16);
        this.processWatcherMenuItem.Text = "ce.bhj(23846585)";
        this.helpMenuItem.AutoSize = false;
        ToolStripItemCollection items5 = this.helpMenuItem.DropDownItems;
        ToolStripItem[] toolStripItemArray5 = new ToolStripItem[] { this.helpContentsMenuItem, this.hiddenHelpMenuItem, this.websiteMenuItem, this.aboutMenuItem };
        items5.AddRange(toolStripItemArray5);
        this.helpMenuItem.ImageScaling = ToolStripItemImageScaling.None;
        this.helpMenuItem.Name = "ce.bhj(23846548)";
        this.helpMenuItem.Size = new Size(80, 0x34);
        this.helpMenuItem.Text = "ce.bhj(23846539)";
        this.helpMenuItem.TextImageRelation = TextImageRelation.ImageAboveText;
        this.helpContentsMenuItem.Name = "ce.bhj(23846640)";
        this.helpContentsMenuItem.ShortcutKeyDisplayString = "ce.bhj(23846627)";
        this.helpContentsMenuItem.Size = new Size(0xbd, 0x16);
        this.helpContentsMenuItem.Text = "{0} Help";
        this.hiddenHelpMenuItem.Name = "ce.bhj(23846459)";
        this.hiddenHelpMenuItem.Size = new Size(0xbd, 0x16);
        this.hiddenHelpMenuItem.Text = "ce.bhj(23846437)";
        this.websiteMenuItem.Name = "ce.bhj(23846400)";
        this.websiteMenuItem.Size = new Size(0xbd, 0x16);
        this.websiteMenuItem.Text = "ce.bhj(23846513)";
        this.aboutMenuItem.Name = "ce.bhj(23846482)";
        this.aboutMenuItem.Size = new Size(0xbd, 0x16);
        this.aboutMenuItem.Text = "ce.bhj(23846845)";
        this.notifyIcon.Visible = true;
        ToolStripItemCollection items6 = this.trayContextMenu.Items;
        ToolStripItem[] toolStripItemArray6 = new ToolStripItem[] { this.trayShowMenuItem, this.trayProcessWatcherMenuItem, this.traySeparator1, this.trayStartMenuItem, this.trayStopMenuItem, this.traySeparator2, this.trayLinksMenuItem, this.traySeparator3, this.trayTreeWindowMenuItem, this.trayTreeItemsMenuItem, this.traySeparator4, this.trayDescriptionsMenuItem, this.trayImagesMenuItem, this.traySeparator5, this.trayHelpMenuItem, this.trayWebsiteMenuItem, this.traySeparator6, this.trayExitMenuItem };
        items6.AddRange(toolStripItemArray6);
        this.trayContextMenu.Name = "ce.bhj(23846808)";
        this.trayContextMenu.Size = new Size(190, 0x130);
        this.trayShowMenuItem.Name = "ce.bhj(23846787)";
        this.trayShowMenuItem.Size = new Size(0xbd, 0x16);
        this.trayShowMenuItem.Text = "ce.bhj(23846890)";
        this.trayProcessWatcherMenuItem.Name = "ce.bhj(23846855)";
        this.trayProcessWatcherMenuItem.Size = new Size(0xbd, 0x16);
        this.trayProcessWatcherMenuItem.Text = "ce.bhj(23846701)";
        this.traySeparator1.Name = "ce.bhj(23846664)";
        this.traySeparator1.Size = new Size(0xba, 6);
        this.trayStartMenuItem.Name = "ce.bhj(23846767)";
        this.trayStartMenuItem.Size = new Size(0xbd, 0x16);
        this.trayStartMenuItem.Text = "ce.bhj(23845671)";
        this.trayStopMenuItem.Name = "ce.bhj(23846747)";
        this.trayStopMenuItem.Size = new Size(0xbd, 0x16);
        this.trayStopMenuItem.Text = "ce.bhj(23845755)";
        this.traySeparator2.Name = "ce.bhj(23846726)";
        this.traySeparator2.Size = new Size(0xba, 6);
        ToolStripItemCollection dropDownItems7 = this.trayLinksMenuItem.DropDownItems;
        ToolStripItem[] toolStripItemArray7 = new ToolStripItem[] { this.trayLinksPlaceholder };
        dropDownItems7.AddRange(toolStripItemArray7);
        this.trayLinksMenuItem.Name = "ce.bhj(23846059)";
        this.trayLinksMenuItem.Size = new Size(0xbd, 0x16);
        this.trayLinksMenuItem.Text = "ce.bhj(23846038)";
        this.trayLinksPlaceholder.Name = "ce.bhj(23846019)";
        this.trayLinksPlaceholder.Size = new Size(0x6c, 0x16);
        this.trayLinksPlaceholder.Text = "ce.bhj(23846123)";
        this.traySeparator3.Name = "ce.bhj(23846111)";
        this.traySeparator3.Size = new Size(0xba, 6);
        this.trayTreeWindowMenuItem.Name = "ce.bhj(23845948)";
        this.trayTreeWindowMenuItem.Size = new Size(0xbd, 0x16);
        this.trayTreeWindowMenuItem.Text = "ce.bhj(23845927)";
        ToolStripItemCollection items8 = this.trayTreeItemsMenuItem.DropDownItems;
        ToolStripItem[] toolStripItemArray8 = new ToolStripItem[] { this.trayTreeItemsPlaceholder };
        items8.AddRange(toolStripItemArray8);
        this.trayTreeItemsMenuItem.Name = "ce.bhj(23845888)";
        this.trayTreeItemsMenuItem.Size = new Size(0xbd, 0x16);
        this.trayTreeItemsMenuItem.Text = "ce.bhj(23845995)";
        this.trayTreeItemsPlaceholder.Name = "ce.bhj(23845960)";
        this.trayTreeItemsPlaceholder.Size = new Size(0x6c, 0x16);
        this.trayTreeItemsPlaceholder.Text = "ce.bhj(23846123)";
        this.traySeparator4.Name = "ce.bhj(23846316)";
        this.traySeparator4.Size = new Size(0xba, 6);
        ToolStripItemCollection items9 = this.trayDescriptionsMenuItem.DropDownItems;
        ToolStripItem[] toolStripItemArray9 = new ToolStripItem[] { this.trayDescriptionsPlaceholder };
        items9.AddRange(toolStripItemArray9);
        this.trayDescriptionsMenuItem.Name = "ce.bhj(23846285)";
        this.trayDescriptionsMenuItem.Size = new Size(0xbd, 0x16);
        this.trayDescriptionsMenuItem.Text = "ce.bhj(23846388)";
        this.trayDescriptionsPlaceholder.Name = "ce.bhj(23846359)";
        this.trayDescriptionsPlaceholder.Size = new Size(0x6c, 0x16);
        this.trayDescriptionsPlaceholder.Text = "ce.bhj(23846123)";
        ToolStripItemCollection items10 = this.trayImagesMenuItem.DropDownItems;
        ToolStripItem[] toolStripItemArray10 = new ToolStripItem[] { this.trayImagesPlaceholder };
        items10.AddRange(toolStripItemArray10);
        this.trayImagesMenuItem.Name = "ce.bhj(23846207)";
        this.trayImagesMenuItem.Size = new Size(0xbd, 0x16);
        this.trayImagesMenuItem.Text = "ce.bhj(23846183)";
        this.trayImagesPlaceholder.Name = "ce.bhj(23846146)";
        this.trayImagesPlaceholder.Size = new Size(0x6c, 0x16);
        this.trayImagesPlaceholder.Text = "ce.bhj(23846123)";
        this.traySeparator5.Name = "ce.bhj(23846251)";
        this.traySeparator5.Size = new Size(0xba, 6);
        this.trayHelpMenuItem.Name = "ce.bhj(23846219)";
        this.trayHelpMenuItem.Size = new Size(0xbd, 0x16);
        this.trayHelpMenuItem.Text = "{0} Help";
        this.trayWebsiteMenuItem.Name = "ce.bhj(23843506)";
        this.trayWebsiteMenuItem.Size = new Size(0xbd, 0x16);
        this.trayWebsiteMenuItem.Text = "ce.bhj(23846513)";
        this.traySeparator6.Name = "ce.bhj(23843487)";
        this.traySeparator6.Size = new Size(0xba, 6);
        this.trayExitMenuItem.Name = "ce.bhj(23843580)";
        this.trayExitMenuItem.Size = new Size(0xbd, 0x16);
        this.trayExitMenuItem.Text = "ce.bhj(23845000)";
        this.menuImageList.ImageStream = (ImageListStreamer)manager.GetObject("ce.bhj(23843567)");
        this.menuImageList.TransparentColor = Color.Transparent;
        this.menuImageList.Images.SetKeyName(0, "ce.bhj(23843535)");
        this.menuImageList.Images.SetKeyName(1, "ce.bhj(23804006)");
        this.menuImageList.Images.SetKeyName(2, "ce.bhj(23843522)");
        this.menuImageList.Images.SetKeyName(3, "ce.bhj(23843381)");
        base.AutoScaleDimensions = new SizeF(6f, 12f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(0x318, 0x236);
        base.Controls.Add(this.borderPanel);
        base.Controls.Add(this.statusStrip);
        base.Controls.Add(this.mainMenuStrip);
        HelpProvider.SetHelpNavigator(this, HelpNavigator.TableOfContents);
        base.Icon = (Icon)manager.GetObject("ce.bhj(23810746)");
        base.MainMenuStrip = this.mainMenuStrip;
        base.Name = "ce.bhj(23843370)";
        HelpProvider.SetShowHelp(this, true);
        this.Text = string.Empty;
        this.borderPanel.ResumeLayout(false);
        this.mainMenuStrip.ResumeLayout(false);
        this.mainMenuStrip.PerformLayout();
        this.trayContextMenu.ResumeLayout(false);
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    private void PollTimer_Tick(object sender, EventArgs e) {
        if (this.DesignMode) {
            return;
        }
        this.statusStrip.UpdateStatus();
        try {
            IntPtr windowHandle = NativeWindows.GetActiveWindowHandle();
            Process process = NativeWindows.GetWindowProcess(windowHandle);
            Process ownProcess = NativeWindows.GetWindowProcess(this.Handle);
            int id = process.Id;
            int ownProcessId = ownProcess.Id;
            string processName = process.ProcessName;
            string ownProcessName = ownProcess.ProcessName;
            string fileName = process.MainModule.FileName;
            string ownFileName = ownProcess.MainModule.FileName;
            process.Dispose();
            ownProcess.Dispose();
            if (windowHandle == this.Handle) {
                return;
            }
            if (windowHandle == this.actionWindow.Handle) {
                return;
            }
            if (windowHandle == this.processWatcher.Handle) {
                return;
            }
            if (windowHandle == this.dockablePanel.Handle) {
                return;
            }
            if (windowHandle == this.recordViewer.Handle) {
                return;
            }
            this.lastForegroundHandle = windowHandle;
            if (!this.followTargetWindows) {
                return;
            }
            if (!this.targetAppPaths.Contains(fileName.ToUpper())) {
                if (windowHandle == this.dockablePanel.Handle) {
                    if (NativeWindows.IsMinimized(this.targetWindowHandle)) {
                        this.dockablePanel.Hide();
                    }
                    return;
                }
                this.dockablePanel.Hide();
                return;
            }
            this.targetWindowHandle = windowHandle;
            if (IntPtr.Zero == windowHandle) {
                this.dockablePanel.Hide();
                return;
            }
            bool minimized = NativeWindows.IsMinimized(windowHandle);
            NativeWindows.RefreshWindow(windowHandle);
            if (minimized) {
                this.dockablePanel.Hide();
                return;
            }
            if (windowHandle == this.dockablePanel.Handle) {
                return;
            }
            if (id == ownProcessId) {
                this.dockablePanel.Hide();
                return;
            }
            this.targetWindowHandle = windowHandle;
            NativeWindows.WindowInfo windowInfo = NativeWindows.GetWindowInformation(windowHandle);
            NativeWindows.Rect bounds = windowInfo.WindowBounds;
            int right = bounds.Right;
            int bottom = bounds.Bottom;
            int left = bounds.Left;
            int top = bounds.Top;
            int gap = 2;
            int margin = 0x20;
            string position = this.panelPosition;
            if (position == "1") {
                left = right + gap;
                top += gap;
            } else if (position == "2") {
                left = right + gap;
                top = bottom - (this.dockablePanel.Height + gap);
            } else if (position == "3") {
                left += margin;
                top = bottom - (this.dockablePanel.Height + margin);
            } else if (position == "4") {
                left = right - (this.dockablePanel.Width + margin);
                top = bottom - (this.dockablePanel.Height + margin);
            }
            this.dockablePanel.Location = new Point(left, top);
            this.dockablePanel.TopMost = true;
            if (!this.dockablePanel.Visible) {
                this.dockablePanel.Show();
            }
            this.dockablePanel.TopMost = false;
            this.dockablePanel.SetTargetHandle(windowHandle);
        } catch (Exception exception) {
            string message = exception.Message;
        }
    }

    private void InitializeForm() {
        this.targetWindowHandle = IntPtr.Zero;
        this.followTargetWindows = false;
        this.targetAppPaths = new ArrayList();
        ToolStripManager.Renderer = new ToolStripProfessionalRenderer(new AppColorTable());
        this.borderPanel.Dock = DockStyle.Fill;
        this.Text = AppConstants.AppName;
        this.LoadMenuImages();
        this.sampleData = SampleDataFactory.Create();
        this.detailSettings.Dock = DockStyle.Fill;
        this.detailSettings.SetOwnerForm(this);
        this.detailSettings.AddHistoryChangedHandler(new EventHandler(this.DetailSettings_HistoryChanged));
        this.detailSettings.AddRestoreFocusHandler(new EventHandler(this.RestoreForegroundWindow));
        this.actionWindow = new ActionWindow();
        this.actionWindow.Text = this.Text;
        this.actionWindow.AddCloseRequestedHandler(new EventHandler(this.ActionWindow_CloseRequested));
        this.processWatcher = new ProcessWatcherForm();
        this.processWatcher.AddRefreshHandler(new EventHandler(this.ProcessWatcher_Refresh));
        this.processWatcher.AddWindowChangedHandler(new EventHandler(this.ProcessWatcher_WindowChanged));
        this.processWatcher.AddPinHandler(new EventHandler(this.ProcessWatcher_Pin));
        this.processWatcher.AddExitHandler(new EventHandler(this.ProcessWatcher_Exit));
        this.recordViewer = new RecordViewerForm();
        this.recordViewer.AddSuspendHandler(new EventHandler(this.SuspendClipboard));
        this.recordViewer.AddResumeHandler(new EventHandler(this.ResumeClipboard));
        this.recordViewer.AddRestoreFocusHandler(new EventHandler(this.RestoreForegroundWindow));
        this.helpContentsMenuItem.Text = string.Format(this.helpContentsMenuItem.Text, AppConstants.AppName);
        this.trayHelpMenuItem.Text = string.Format(this.trayHelpMenuItem.Text, AppConstants.AppName);
        this.WireMenuEvents();
        this.SetTrayMode(false);
        Assembly executingAssembly = Assembly.GetExecutingAssembly();
        Icon icon = new Icon(executingAssembly.GetManifestResourceStream("ce.bhj(23843348)"));
        this.notifyIcon.Text = "ce.bhj(23843445)";
        this.notifyIcon.Icon = icon;
        this.notifyIcon.Visible = false;
        this.notifyIcon.ContextMenuStrip = this.trayContextMenu;
        this.notifyIcon.MouseDown += new MouseEventHandler(this.NotifyIcon_MouseDown);
        this.notifyIcon.MouseDoubleClick += new MouseEventHandler(this.NotifyIcon_MouseDoubleClick);
        this.treeToolWindow = new TreeToolWindow();
        this.treeToolWindow.OwnerForm = this;
        this.treeToolWindow.AddSelectedHandler(new EventHandler(this.SuspendClipboard));
        this.treeToolWindow.AddRefreshedHandler(new EventHandler(this.ResumeClipboard));
        this.treeToolWindow.AddCommittedHandler(new EventHandler(this.TreeToolWindow_Committed));
        this.dockablePanel = new DockablePanelForm();
        this.dockablePanel.SetPrimaryTree(this.treeToolWindow.NodeTree);
        this.dockablePanel.SetSecondaryTree(this.detailSettings.GetHistoryPanel().GetTreeView());
        this.floatingTreeForm = new FloatingTreeForm();
        this.floatingTreeForm.SetTreeView(this.treeToolWindow.NodeTree);
        this.floatingPanel = new FloatingPanelForm();
        this.floatingPanel.SetTreeView(this.detailSettings.GetHistoryPanel().GetTreeView());

        this.processWatcher.SetProcessTree(this.treeToolWindow.NodeTree);
        this.processWatcher.SetWindowTree(this.detailSettings.GetHistoryPanel().GetTreeView());
    }

    private void MainForm_Load(object sender, EventArgs e) {
        if (this.DesignMode) {
            return;
        }
        this.Location = new Point(-9999, -9999);
        this.Size = new Size(0, 0);
        this.Visible = false;
        bool started = true;
        try {
            this.statusStrip.UpdateStatus();
            this.pollTimer.Enabled = true;
            this.InitializeViews(true);
            bool settingsFileExists = false;
            this.LoadSettings(out settingsFileExists);
            bool contentFileExists = false;
            this.LoadContent(out contentFileExists);
            if (contentFileExists) {
                this.BackupContentFile();
            }
            this.ApplyMonitoringSetting();
            this.RestoreHistory();
            string cbPath = this.GetSettingsFilePath();
            if (!settingsFileExists) {
                try {
                    AppUtilities.WriteDataSetToFile(cbPath, this.settingsData);
                } catch (UnauthorizedAccessException exception) {
                    string message = exception.Message;
                }
            }
            this.Visible = false;
            this.actionWindow.Controls.Add(this.borderPanel);
            this.actionWindow.Controls.Add(this.statusStrip);
            this.actionWindow.Controls.Add(this.mainMenuStrip);
            this.ShowActionWindowIfEnabled();
            this.floatingTreeForm.ResetList();
            if (this.floatingTreeForm.IsShowEnabled()) {
                this.floatingTreeForm.Show();
            }
            this.floatingPanel.ResetList();
            if (this.floatingPanel.IsShowEnabled()) {
                this.floatingPanel.Show();
            }
            this.dockablePanel.ShowLeftView();
            this.dockablePanel.RefreshRightView();
            this.processWatcher.ClearProcessTree();
            this.processWatcher.RefreshViews();
            if (this.showProcessWatcher) {
                this.processWatcher.Show();
            }
            this.processWatcher.SetProfile(this);
            this.processWatcher.SetActionWindow(this.actionWindow);
            this.processWatcher.SetHostWindow(this.dockablePanel);
            this.detailSettings.SetTreeToolWindow(this.treeToolWindow);
            this.detailSettings.SetMaxTooltipLength(this.maxTooltipLength);
        } catch (Exception exception2) {
            started = false;
            this.CloseSplash();
            if (this.IsDisposed) {
                return;
            }
            if (!this.isShuttingDown) {
                string message = exception2.Message;
                this.mainMenuStrip.Visible = false;
                this.statusStrip.Visible = false;
                AppUtilities.ShowError(this, AppConstants.AppName + "ce.bhj(23843394)");
                this.SetTrayMode(false);
            }
        } finally {
            if (!this.isShuttingDown) {
                this.statusStrip.GetProgressBar().Visible = false;
            }
            this.CloseSplash();
            if (started) {
                this.notifyIcon.Visible = true;
            }
        }
    }

    private void MainForm_Shown(object sender, EventArgs e) {
        this.isShown = true;
        Application.DoEvents();
        this.detailSettings.RefreshLayout();
        this.detailSettings.SelectLatest();
        this.detailSettings.SetReady(true);
    }

    private void LoadMenuImages() {
        this.fileMenuItem.Image = this.menuImageList.Images["ce.bhj(23843535)"];
        this.toolsMenuItem.Image = this.menuImageList.Images["ce.bhj(23843522)"];
        this.windowMenuItem.Image = this.menuImageList.Images["ce.bhj(23843381)"];
        this.helpMenuItem.Image = this.menuImageList.Images["ce.bhj(23804006)"];
        this.startMenuItem.Image = this.imageList.Images["ce.bhj(23845792)"];
        this.stopMenuItem.Image = this.imageList.Images["ce.bhj(23797155)"];
        this.hiddenFileMenuItem.Image = this.imageList.Images["ce.bhj(23811004)"];
        this.exitMenuItem.Image = this.imageList.Images["ce.bhj(23812500)"];
        this.treeWindowMenuItem.Image = this.imageList.Images["ce.bhj(23802584)"];
        this.optionsMenuItem.Image = this.imageList.Images["ce.bhj(23802571)"];
        this.leftHalfMenuItem.Image = this.imageList.Images["ce.bhj(23845593)"];
        this.rightHalfMenuItem.Image = this.imageList.Images["ce.bhj(23845578)"];
        this.topHalfMenuItem.Image = this.imageList.Images["ce.bhj(23845517)"];
        this.bottomHalfMenuItem.Image = this.imageList.Images["ce.bhj(23845629)"];
        this.fullScreenMenuItem.Image = this.imageList.Images["ce.bhj(23845608)"];
        this.processWatcherMenuItem.Image = this.imageList.Images["ce.bhj(23845775)"];
        this.helpContentsMenuItem.Image = this.imageList.Images["ce.bhj(23845423)"];
        this.hiddenHelpMenuItem.Image = this.imageList.Images["ce.bhj(23813065)"];
        this.trayShowMenuItem.Image = this.imageList.Images["ce.bhj(23802497)"];
        this.trayProcessWatcherMenuItem.Image = this.imageList.Images["ce.bhj(23845775)"];
        this.trayStartMenuItem.Image = this.imageList.Images["ce.bhj(23845792)"];
        this.trayStopMenuItem.Image = this.imageList.Images["ce.bhj(23797155)"];
        this.trayLinksMenuItem.Image = this.imageList.Images["ce.bhj(23845780)"];
        this.trayTreeWindowMenuItem.Image = this.imageList.Images["ce.bhj(23802584)"];
        this.trayExitMenuItem.Image = this.imageList.Images["ce.bhj(23812500)"];
        this.trayHelpMenuItem.Image = this.imageList.Images["ce.bhj(23845423)"];
    }

    private void WireMenuEvents() {
        this.startMenuItem.Click += new EventHandler(this.StartMenuItem_Click);
        this.stopMenuItem.Click += new EventHandler(this.StopMenuItem_Click);
        this.hiddenFileMenuItem.Visible = false;
        this.hiddenFileMenuItem.Enabled = false;
        this.fileSeparator2.Visible = false;
        this.exitMenuItem.Click += new EventHandler(this.ExitMenuItem_Click);
        this.treeWindowMenuItem.Click += new EventHandler(this.TreeWindowMenuItem_Click);
        this.optionsMenuItem.Click += new EventHandler(this.OptionsMenuItem_Click);
        this.leftHalfMenuItem.Click += new EventHandler(this.LeftHalfMenuItem_Click);
        this.rightHalfMenuItem.Click += new EventHandler(this.RightHalfMenuItem_Click);
        this.topHalfMenuItem.Click += new EventHandler(this.TopHalfMenuItem_Click);
        this.bottomHalfMenuItem.Click += new EventHandler(this.BottomHalfMenuItem_Click);
        this.fullScreenMenuItem.Click += new EventHandler(this.FullScreenMenuItem_Click);
        this.processWatcherMenuItem.Click += new EventHandler(this.ProcessWatcherMenuItem_Click);
        this.helpContentsMenuItem.Click += new EventHandler(this.HelpMenuItem_Click);
        this.aboutMenuItem.Click += new EventHandler(this.AboutMenuItem_Click);
        this.helpMenuItem.DropDownItems.Remove(this.hiddenHelpMenuItem);
        this.hiddenHelpMenuItem.Enabled = false;
        this.websiteMenuItem.Click += new EventHandler(this.WebsiteMenuItem_Click);
        this.trayShowMenuItem.Click += new EventHandler(this.TrayShowMenuItem_Click);
        this.trayProcessWatcherMenuItem.Click += new EventHandler(this.ProcessWatcherMenuItem_Click);
        this.trayStartMenuItem.Click += new EventHandler(this.StartMenuItem_Click);
        this.trayStopMenuItem.Click += new EventHandler(this.StopMenuItem_Click);
        this.trayTreeWindowMenuItem.Click += new EventHandler(this.TreeWindowMenuItem_Click);
        this.trayHelpMenuItem.Click += new EventHandler(this.HelpMenuItem_Click);
        this.trayWebsiteMenuItem.Click += new EventHandler(this.WebsiteMenuItem_Click);
        this.trayExitMenuItem.Click += new EventHandler(this.ExitMenuItem_Click);
        this.trayContextMenu.Opening += new CancelEventHandler(this.TrayContextMenu_Opening);
        this.trayLinksMenuItem.DropDownOpening += new EventHandler(this.TrayLinksMenuItem_DropDownOpening);
        this.trayTreeItemsMenuItem.DropDownOpening += new EventHandler(this.TrayTreeItemsMenuItem_DropDownOpening);
        this.trayDescriptionsMenuItem.DropDownOpening += new EventHandler(this.TrayDescriptionsMenuItem_DropDownOpening);
        this.trayImagesMenuItem.DropDownOpening += new EventHandler(this.TrayImagesMenuItem_DropDownOpening);
    }

    private void SetTrayMode(bool enabled) {
    }

    private void CloseSplash() {
        try {
            if ((this.splashForm != null) && !this.splashForm.IsDisposed) {
                this.splashForm.Close();
            }
        } catch {
        }
    }

    private void ActionWindow_CloseRequested(object sender, EventArgs e) {
        this.Close();
    }

    private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
        if (this.isShown) {
            if (!this.isShuttingDown) {
                try {
                    this.Cursor = Cursors.WaitCursor;
                    if (this.SaveContent()) {
                        this.SaveLayout();
                    } else {
                        e.Cancel = true;
                        this.OptionsMenuItem_Click(this, e);
                    }
                } catch (Exception exception) {
                    if (this.isShown) {
                        AppUtilities.ShowError(this, exception);
                    }
                } finally {
                    this.Cursor = Cursors.Default;
                }
            }
        }
    }

    private void MainForm_FormClosed(object sender, FormClosedEventArgs e) {
        try {
            this.StoreHistory();
            this.notifyIcon.Visible = false;
            this.notifyIcon.Dispose();
        } catch {
        }
    }

    private bool LoadSettings(out bool settingsFileExists) {
        settingsFileExists = false;
        string path = this.GetSettingsFilePath();
        if (!File.Exists(path)) {
            this.settingsData = SettingsData.CreateDefaultSettings();
        } else {
            settingsFileExists = true;

            try {
                DataSet dataSet = AppUtilities.ReadDataSetFromFile(path);
                if (SettingsData.IsSettingsValid(dataSet)) {
                    this.settingsData = dataSet;
                } else {
                    this.settingsData = SettingsData.MergeWithDefaults(dataSet);
                }
            } catch {
                this.settingsData = SettingsData.CreateDefaultSettings();
            }
        }

        this.layoutTable = this.settingsData.Tables[AppConstants.LayoutTableName];
        this.settingsTable = this.settingsData.Tables[AppConstants.OptionsTableName];
        this.targetAppsTable = this.settingsData.Tables[AppConstants.TargetAppsTableName];
        this.SetSettingsTable(this.settingsTable);
        this.ApplyLayout();
        return true;
    }

    private string GetSettingsFilePath() {
        return (AppUtilities.GetAppDataFolder() + AppConstants.SettingsFileName + AppConstants.SettingsFileExtension);
    }

    private bool ApplyLayout() {
        DataRow row = this.layoutTable.Rows[0];
        int top = Convert.ToInt32(row["windowStateNormal"]);
        int left = Convert.ToInt32(row["topNormal"]);
        int width = Convert.ToInt32(row["leftNormal"]);
        int height = Convert.ToInt32(row["bottomNormal"]);
        int windowState = Convert.ToInt32(row["rightNormal"]);
        if (top < 0) {
            top = 0;
        }
        if (left < 0) {
            left = 0;
        }
        int primarySplitterDistance = Convert.ToInt32(row["leftMin"]);
        int secondarySplitterDistance = Convert.ToInt32(row["topMin"]);
        int selectedTabIndex = Convert.ToInt32(row["bottomMin"]);
        int treeTop = Convert.ToInt32(row["windowStateMin"]);
        int treeLeft = Convert.ToInt32(row["rightMin"]);
        int treeWidth = Convert.ToInt32(row["leftMax"]);
        int treeHeight = Convert.ToInt32(row["topMax"]);
        int treeState = Convert.ToInt32(row["bottomMax"]);
        int viewerTop = Convert.ToInt32(row["windowStateMax"]);
        int viewerLeft = Convert.ToInt32(row["rightMax"]);
        int viewerWidth = Convert.ToInt32(row["modeMessageMinimized"]);
        int viewerHeight = Convert.ToInt32(row["modeMessageMaximized"]);
        int viewerState = Convert.ToInt32(row["modeCapture"]);
        int watcherTop = Convert.ToInt32(row["modeMessageNormal"]);
        int watcherLeft = Convert.ToInt32(row["modeConverter"]);
        int watcherWidth = Convert.ToInt32(row["modeAssembly"]);
        int watcherHeight = Convert.ToInt32(row["modeAssemblyWindowId"]);
        int watcherState = Convert.ToInt32(row["modeAssemblySetActive"]);
        bool watcherVisible = Convert.ToBoolean(row["showSource"]);
        int floatingTreeTop = Convert.ToInt32(row["modeAssemblyZoomRate"]);
        int floatingPanelTop = Convert.ToInt32(row["modeAssemblyIntervalMs"]);
        this.actionWindow.Location = new Point(left, top);
        this.actionWindow.Size = new Size(width, height);
        FormWindowState state = (FormWindowState) windowState;
        if (state == FormWindowState.Minimized) {
            state = FormWindowState.Normal;
        }
        this.actionWindow.WindowState = state;
        this.detailSettings.SetPrimarySplitterDistance(primarySplitterDistance);
        this.detailSettings.SetSecondarySplitterDistance(secondarySplitterDistance);
        this.detailSettings.SetSelectedTabIndex(selectedTabIndex);
        this.treeToolWindow.Size = new Size(treeWidth, treeHeight);
        this.treeToolWindow.Location = new Point(treeLeft, treeTop);
        this.treeToolWindow.WindowState = (FormWindowState) treeState;
        this.recordViewer.Size = new Size(viewerWidth, viewerHeight);
        this.recordViewer.Location = new Point(viewerLeft, viewerTop);
        this.recordViewer.WindowState = (FormWindowState) viewerState;
        this.processWatcher.Size = new Size(watcherWidth, watcherHeight);
        this.processWatcher.Location = new Point(watcherLeft, watcherTop);
        this.processWatcher.WindowState = (FormWindowState) watcherState;
        this.showProcessWatcher = watcherVisible;
        this.floatingTreeForm.Top = floatingTreeTop;
        this.floatingPanel.Top = floatingPanelTop;
        this.ApplySettings();
        this.CloseSplash();
        return true;
    }

    private bool SaveLayout() {
        DataRow row = this.layoutTable.Rows[0];
        FormWindowState windowState = this.actionWindow.WindowState;
        int top = this.actionWindow.Top;
        int left = this.actionWindow.Left;
        int width = this.actionWindow.Width;
        int height = this.actionWindow.Height;
        if (windowState != FormWindowState.Normal) {
            top = this.actionWindow.RestoreBounds.Top;
            left = this.actionWindow.RestoreBounds.Left;
            width = this.actionWindow.RestoreBounds.Width;
            height = this.actionWindow.RestoreBounds.Height;
        }
        row["rightNormal"] = (int)windowState;
        row["windowStateNormal"] = top;
        row["topNormal"] = left;
        row["leftNormal"] = width;
        row["bottomNormal"] = height;
        row["leftMin"] = this.detailSettings.GetPrimarySplitterDistance();
        row["topMin"] = this.detailSettings.GetSecondarySplitterDistance();
        row["bottomMin"] = this.detailSettings.GetSelectedTabIndex();
        FormWindowState treeState = this.treeToolWindow.WindowState;
        int treeTop = this.treeToolWindow.Top;
        int treeLeft = this.treeToolWindow.Left;
        int treeWidth = this.treeToolWindow.Width;
        int treeHeight = this.treeToolWindow.Height;
        if (treeState != FormWindowState.Normal) {
            treeTop = this.treeToolWindow.RestoreBounds.Top;
            treeLeft = this.treeToolWindow.RestoreBounds.Left;
            treeWidth = this.treeToolWindow.RestoreBounds.Width;
            treeHeight = this.treeToolWindow.RestoreBounds.Height;
        }
        FormWindowState viewerState = this.recordViewer.WindowState;
        int viewerTop = this.recordViewer.Top;
        int viewerLeft = this.recordViewer.Left;
        int viewerWidth = this.recordViewer.Width;
        int viewerHeight = this.recordViewer.Height;
        if (viewerState != FormWindowState.Normal) {
            viewerTop = this.recordViewer.RestoreBounds.Top;
            viewerLeft = this.recordViewer.RestoreBounds.Left;
            viewerWidth = this.recordViewer.RestoreBounds.Width;
            viewerHeight = this.recordViewer.RestoreBounds.Height;
        }
        FormWindowState watcherState = this.processWatcher.WindowState;
        int watcherTop = this.processWatcher.Top;
        int watcherLeft = this.processWatcher.Left;
        int watcherWidth = this.processWatcher.Width;
        int watcherHeight = this.processWatcher.Height;
        if (watcherState != FormWindowState.Normal) {
            watcherTop = this.processWatcher.RestoreBounds.Top;
            watcherLeft = this.processWatcher.RestoreBounds.Left;
            watcherWidth = this.processWatcher.RestoreBounds.Width;
            watcherHeight = this.processWatcher.RestoreBounds.Height;
        }
        bool watcherVisible = this.processWatcher.Visible;
        row["bottomMax"] = (int)treeState;
        row["windowStateMin"] = treeTop;
        row["rightMin"] = treeLeft;
        row["leftMax"] = treeWidth;
        row["topMax"] = treeHeight;
        row["modeCapture"] = (int)viewerState;
        row["windowStateMax"] = viewerTop;
        row["rightMax"] = viewerLeft;
        row["modeMessageMinimized"] = viewerWidth;
        row["modeMessageMaximized"] = viewerHeight;
        row["modeAssemblySetActive"] = (int)watcherState;
        row["modeMessageNormal"] = watcherTop;
        row["modeConverter"] = watcherLeft;
        row["modeAssembly"] = watcherWidth;
        row["modeAssemblyWindowId"] = watcherHeight;
        row["showSource"] = watcherVisible;
        int floatingTreeTop = this.floatingTreeForm.Top;
        int floatingPanelTop = this.floatingPanel.Top;
        row["modeAssemblyZoomRate"] = floatingTreeTop;
        row["modeAssemblyIntervalMs"] = floatingPanelTop;
        this.settingsData.Tables.Remove(AppConstants.TargetAppsTableName);
        this.settingsData.Tables.Add(this.targetAppsTable);
        string path = this.GetSettingsFilePath();
        try {
            AppUtilities.WriteDataSetToFile(path, this.settingsData);
        } catch (UnauthorizedAccessException exception) {
            string message = exception.Message;
        }
        return true;
    }

    private bool LoadContent(out bool contentFileExists) {
        contentFileExists = false;
        string path = this.GetContentFilePath();
        if (!File.Exists(path)) {
            this.contentData = ColumnNames.CreateDefaultData();
        } else {
            contentFileExists = true;

            try {
                DataSet dataSet = AppUtilities.ReadDataSetFromFile(path);
                if (ColumnNames.IsDataValid(dataSet)) {
                    this.contentData = dataSet;
                } else {
                    this.contentData = ColumnNames.MergeWithDefaults(dataSet);
                }
            } catch {
                this.contentData = ColumnNames.CreateDefaultData();
            }
        }

        this.contentTable = this.contentData.Tables[AppConstants.LinkTableName];
        this.treeTable = this.contentData.Tables[AppConstants.PhraseTableName];
        this.captionTable = this.contentData.Tables[AppConstants.CaptionTableName];
        this.ApplyContent();
        return true;
    }

    private string GetContentFilePath() {
        return GetSetting(SettingsData.BaseDirectory, string.Empty);
    }

    private bool ApplyContent() {
        this.detailSettings.SetTable(this.contentTable);
        this.treeToolWindow.Data = this.treeTable;
        try {
            DataRow row = this.captionTable.Rows[0];
            string primaryCaption = row["PRIMARYCAPTION"].ToString();
            string secondaryCaption = row["SECONDARYCAPTION"].ToString();
            bool statusBarVisible = false;
            string statusBarText = row["STATUSBARVISIBLE"].ToString();
            bool.TryParse(statusBarText, out statusBarVisible);
            this.detailSettings.SetPrimaryCaption(primaryCaption);
            this.detailSettings.SetSecondaryCaption(secondaryCaption);
            this.detailSettings.SetStatusBarVisible(statusBarVisible);
            string searchText = row["TREEROOTTEXT"].ToString();
            string treeCaption = row["TREESELECTEDPATH"].ToString();
            bool autoExpand = false;
            string autoExpandText = row["TREEAUTOEXPAND"].ToString();
            bool.TryParse(autoExpandText, out autoExpand);
            this.treeToolWindow.SearchText = searchText;
            this.treeToolWindow.Caption = treeCaption;
            this.treeToolWindow.AutoExpand = autoExpand;
        } catch {
        }
        return true;
    }

    private bool SaveContent() {
        string primaryCaption = this.detailSettings.GetPrimaryCaption();
        string secondaryCaption = this.detailSettings.GetSecondaryCaption();
        bool statusBarVisible = this.detailSettings.GetStatusBarVisible();
        string searchText = this.treeToolWindow.SearchText;
        string treeCaption = this.treeToolWindow.Caption;
        bool autoExpand = this.treeToolWindow.AutoExpand;
        DataRow row = this.captionTable.Rows[0];
        row["PRIMARYCAPTION"] = primaryCaption;
        row["SECONDARYCAPTION"] = secondaryCaption;
        row["STATUSBARVISIBLE"] = statusBarVisible;
        row["TREEROOTTEXT"] = searchText;
        row["TREESELECTEDPATH"] = treeCaption;
        row["TREEAUTOEXPAND"] = autoExpand;
        this.contentTable = this.detailSettings.GetTable();
        this.treeTable = this.treeToolWindow.Data;
        string filePath = this.GetContentFilePath();
        try {
            AppUtilities.WriteDataSetToFile(filePath, this.contentData);
        } catch (UnauthorizedAccessException exception) {
            string message = exception.Message;
            string errorText = string.Empty;
            errorText = errorText + "ce.bhj(23843745)";
            errorText = errorText + "ce.bhj(23792172)";
            errorText = errorText + "ce.bhj(23792253)";
            AppUtilities.ShowError(this, errorText);
            return false;
        } catch (ArgumentException exception2) {
            string message = exception2.Message;
            string errorText = string.Empty;
            errorText = errorText + "ce.bhj(23843745)";
            errorText = errorText + "ce.bhj(23843832)";
            errorText = errorText + "ce.bhj(23843789)";
            AppUtilities.ShowError(this, errorText);
            return false;
        }
        return true;
    }

    private void ShowActionWindowIfEnabled() {
        if (this.GetSetting(SettingsData.AutoHideEnabled, true)) {
            this.actionWindow.Show();
        }
    }

    private void BackupContentFile() {
        string backupPath;
        try {
            if (!this.GetSetting(SettingsData.UseDarkTheme, false)) {
                return;
            }
            string path = this.GetSetting(SettingsData.Filter, string.Empty);
            if (path.Length == 0) {
                return;
            }
            if (!Directory.Exists(path)) {
                Directory.CreateDirectory(path);
            }
            string timeFormat = "yyyyMMddHHmmss";
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString())) {
                path = path + Path.DirectorySeparatorChar;
            }
            string destinationPath = string.Empty;
            do {
                backupPath = path + AppConstants.AppName + " " + DateTime.Now.ToString(timeFormat) + AppConstants.ContentFileExtension;
            }
            while (File.Exists(backupPath));
            destinationPath = backupPath;
            string sourceFileName = this.GetContentFilePath();
            File.Copy(sourceFileName, destinationPath);
        } catch {
            AppUtilities.ShowError("ce.bhj(23843589)");
        }
    }

    private void ApplyMonitoringSetting() {
        if (this.GetSetting(SettingsData.KeepOnTop, true)) {
            this.StartMenuItem_Click(this, new EventArgs());
        } else {
            this.StopMenuItem_Click(this, new EventArgs());
        }
    }

    private void RestoreHistory() {
        if (this.GetSetting(SettingsData.ShowMarkers, false)) {
            try {
                string browseLocationDocPath = this.GetSetting(SettingsData.StoragePath, string.Empty);
                this.detailSettings.LoadHistory(browseLocationDocPath);
            } catch {
                AppUtilities.ShowError("ce.bhj(23843664)");
            }
        }
    }

    private void StoreHistory() {
        if (this.GetSetting(SettingsData.ShowMarkers, false)) {
            try {
                string browseLocationDocPath = this.GetSetting(SettingsData.StoragePath, string.Empty);
                FileInfo info = new FileInfo(browseLocationDocPath);
                string directoryName = info.DirectoryName;
                if (!Directory.Exists(info.DirectoryName)) {
                    Directory.CreateDirectory(directoryName);
                }
                this.detailSettings.SaveHistory(browseLocationDocPath);
            } catch (Exception exception) {
                string message = exception.Message;
                AppUtilities.ShowError("ce.bhj(23842991)");
            }
        }
    }

    private void InitializeViews(bool reload) {
        this.detailSettings.InitializeViews();
    }

    private void NotifyIcon_MouseDown(object sender, MouseEventArgs e) {
        switch (e.Button) {
            case MouseButtons.Left:
                break;
        }
    }

    private void NotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e) {
        if (e.Button == MouseButtons.Left) {
            this.TrayShowMenuItem_Click(sender, e);
        }
    }

    private void StartMenuItem_Click(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            this.detailSettings.SetMonitoringEnabled(true);
            this.stopMenuItem.Enabled = true;
            this.startMenuItem.Enabled = false;
            this.trayStopMenuItem.Enabled = true;
            this.trayStartMenuItem.Enabled = false;
            this.statusStrip.GetMessageLabel().Text = "ce.bhj(23842946)";
            this.statusStrip.GetIconLabel().Image = this.imageList.Images["ce.bhj(23845805)"];
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    private void StopMenuItem_Click(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            this.detailSettings.SetMonitoringEnabled(false);
            this.stopMenuItem.Enabled = false;
            this.startMenuItem.Enabled = true;
            this.trayStopMenuItem.Enabled = false;
            this.trayStartMenuItem.Enabled = true;
            this.statusStrip.GetMessageLabel().Text = string.Empty;
            this.statusStrip.GetIconLabel().Image = null;
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    private void ExitMenuItem_Click(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            this.Close();
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    private void TreeWindowMenuItem_Click(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            if (this.treeToolWindow.Visible) {
                this.treeToolWindow.TopMost = true;
                this.treeToolWindow.Select();
                this.treeToolWindow.TopMost = false;
            } else {
                this.treeToolWindow.Show();
            }
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.treeToolWindow.TopMost = false;
            this.Cursor = Cursors.Default;
        }
    }

    private void OptionsMenuItem_Click(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            if (this.optionsForm == null) {
                this.optionsForm = new OptionsForm();
            }
            
            this.optionsForm.SetSettingsTable(this.settingsTable);
            this.optionsForm.SetTable(this.targetAppsTable);
            if (DialogResult.Cancel == this.optionsForm.ShowDialog(this.actionWindow)) {
                return;
            }
            this.targetAppsTable = this.optionsForm.GetTable();
            this.ApplySettings();
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            if (this.optionsForm != null) {
                try {
                    this.optionsForm.Dispose();
                } catch { }
                this.optionsForm = null;
            }
            this.Cursor = Cursors.Default;
        }
    }

    private void TrayContextMenu_Opening(object sender, CancelEventArgs e) {
        string selectedNodeText = this.detailSettings.GetLinkEditor().GetSelectedNode().Text;
        this.trayLinksMenuItem.Text = AppUtilities.ReplaceSpecialChars(selectedNodeText) + "ce.bhj(23843051)";
        this.trayLinksMenuItem.DropDownItems.Clear();
        this.trayLinksMenuItem.DropDownItems.Add(this.trayLinksPlaceholder);
        this.trayTreeItemsMenuItem.DropDownItems.Clear();
        this.trayTreeItemsMenuItem.DropDownItems.Add(this.trayTreeItemsPlaceholder);
        this.trayDescriptionsMenuItem.DropDownItems.Clear();
        this.trayDescriptionsMenuItem.DropDownItems.Add(this.trayDescriptionsPlaceholder);
        this.trayImagesMenuItem.DropDownItems.Clear();
        this.trayImagesMenuItem.DropDownItems.Add(this.trayImagesPlaceholder);
    }

    private void TrayLinksMenuItem_DropDownOpening(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            this.trayLinksMenuItem.DropDownItems.Clear();
            this.BuildLinksMenu();
            if (this.trayLinksMenuItem.DropDownItems.Count == 0) {
                this.trayLinksMenuItem.DropDownItems.Add("ce.bhj(23842538)");
            }
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    private void TrayTreeItemsMenuItem_DropDownOpening(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            this.trayTreeItemsMenuItem.DropDownItems.Clear();
            this.BuildTreeItemsMenu();
            if (this.trayTreeItemsMenuItem.DropDownItems.Count == 0) {
                this.trayTreeItemsMenuItem.DropDownItems.Add("ce.bhj(23842538)");
            }
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    private void TrayDescriptionsMenuItem_DropDownOpening(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            this.trayDescriptionsMenuItem.DropDownItems.Clear();
            this.BuildDescriptionsMenu();
            if (this.trayDescriptionsMenuItem.DropDownItems.Count == 0) {
                this.trayDescriptionsMenuItem.DropDownItems.Add("ce.bhj(23842538)");
            }
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    private void TrayImagesMenuItem_DropDownOpening(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            this.trayImagesMenuItem.DropDownItems.Clear();
            this.BuildImagesMenu();
            if (this.trayImagesMenuItem.DropDownItems.Count == 0) {
                this.trayImagesMenuItem.DropDownItems.Add("ce.bhj(23842538)");
            }
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    private void LeftHalfMenuItem_Click(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            this.ArrangeWindow(WindowLayout.LeftHalf, this.actionWindow);
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    private void RightHalfMenuItem_Click(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            this.ArrangeWindow(WindowLayout.RightHalf, this.actionWindow);
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    private void TopHalfMenuItem_Click(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            this.ArrangeWindow(WindowLayout.TopHalf, this.actionWindow);
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    private void BottomHalfMenuItem_Click(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            this.ArrangeWindow(WindowLayout.BottomHalf, this.actionWindow);
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    private void FullScreenMenuItem_Click(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            this.ArrangeWindow(WindowLayout.Full, this.actionWindow);
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    private void TrayShowMenuItem_Click(object sender, EventArgs e) {
        try {
            if (this.actionWindow.WindowState == FormWindowState.Minimized) {
                this.actionWindow.WindowState = FormWindowState.Normal;
            }
            if (this.actionWindow.Visible) {
                this.actionWindow.TopMost = true;
                this.actionWindow.TopMost = false;
                this.actionWindow.Select();
            } else {
                this.actionWindow.Show();
                this.actionWindow.TopMost = true;
                this.actionWindow.TopMost = false;
                this.actionWindow.Select();
            }
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            if (this.actionWindow.TopMost) {
                this.TopMost = false;
            }
        }
    }

    private void ProcessWatcherMenuItem_Click(object sender, EventArgs e) {
        try {
            if (this.processWatcher.WindowState == FormWindowState.Minimized) {
                this.processWatcher.WindowState = FormWindowState.Normal;
            }
            if (this.processWatcher.Visible) {
                this.processWatcher.TopMost = true;
                this.processWatcher.Select();
            } else {
                this.processWatcher.Show();
                this.processWatcher.TopMost = true;
                this.processWatcher.Select();
            }
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        }
    }

    private void HelpMenuItem_Click(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            this.ShowHelp();
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    private void WebsiteMenuItem_Click(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            Process.Start("ce.bhj(23796192)");
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    private void AboutMenuItem_Click(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog(this.actionWindow);
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    private void RestoreForegroundWindow(object sender, EventArgs e) {
        try {
            this.pollTimer.Stop();
            if (IntPtr.Zero == this.lastForegroundHandle) {
                return;
            }
            NativeWindows.ActivateWindow(this.lastForegroundHandle);
        } catch (Exception exception) {
            string message = exception.Message;
        } finally {
            this.pollTimer.Start();
        }
    }

    private void BuildLinksMenu() {
        TreeView viewTree = this.detailSettings.GetLinkEditor().GetTreeView();
        ImageList images = viewTree.ImageList;
        if (0 < viewTree.Nodes.Count) {
            this.AddLinkMenuItems(this.trayLinksMenuItem, viewTree.Nodes[0].Nodes, images);
        }
    }

    private void AddLinkMenuItems(ToolStripMenuItem parentItem, TreeNodeCollection treeNodes, ImageList images) {
        parentItem.DropDownItems.Clear();
        for (int i = 0; i < treeNodes.Count; i++) {
            TreeNode node = treeNodes[i];
            string nodeText = node.Text;
            RecordData link = null;
            if (node.Tag != null) {
                link = (RecordData) node.Tag;
                link.SetTitle(nodeText);
                string imageKey = node.ImageKey;
                bool isRecordKey = TreeEditorControl.IsRecordKey(imageKey);
                ToolStripMenuItem menuItem = new ToolStripMenuItem(AppUtilities.ReplaceSpecialChars(nodeText));
                menuItem.Image = images.Images[imageKey];
                parentItem.DropDownItems.Add(menuItem);
                if (isRecordKey) {
                    menuItem.Tag = link;
                    menuItem.Click += new EventHandler(this.LinkMenuItem_Click);
                } else {
                    menuItem.Tag = node;
                    TreeNodeCollection nodes = node.Nodes;
                    if (0 < nodes.Count) {
                        menuItem.DropDownOpening += new EventHandler(this.LinkMenuItem_DropDownOpening);
                        ToolStripItem placeholder = menuItem.DropDownItems.Add(string.Empty);
                        placeholder.Tag = "ce.bhj(23842521)";
                    }
                }
            }
        }
    }

    private void LinkMenuItem_DropDownOpening(object sender, EventArgs e) {
        ToolStripMenuItem item = (ToolStripMenuItem) sender;
        if (item.Tag != null) {
            if (item.Tag.GetType() == typeof(TreeNode)) {
                TreeNode node = (TreeNode) item.Tag;
                TreeNodeCollection nodes = node.Nodes;
                TreeView treeView = node.TreeView;
                ImageList imageList = treeView.ImageList;
                this.AddLinkMenuItems(item, nodes, imageList);
                item.DropDownOpening -= new EventHandler(this.LinkMenuItem_DropDownOpening);
            }
        }
    }

    private void LinkMenuItem_Click(object sender, EventArgs e) {
        try {
            this.detailSettings.SetClipboardSuppressed(true);
            ToolStripMenuItem item = (ToolStripMenuItem) sender;
            string text = item.Text;
            if (item.Tag != null) {
                RecordData record = (RecordData) item.Tag;
                this.recordViewer.Text = record.GetTitle();
                if (this.recordViewer.Visible) {
                    this.recordViewer.TopMost = true;
                    this.recordViewer.Select();
                    this.recordViewer.TopMost = false;
                } else {
                    this.recordViewer.Show();
                }
                this.recordViewer.ShowRecord(record); // Mono: an Rtf set before the viewer is shown loses its formatting
            }
        } catch {
        } finally {
            this.recordViewer.TopMost = false;
            this.detailSettings.SetClipboardSuppressed(false);
        }
    }

    private void BuildTreeItemsMenu() {
        TreeView viewTree = this.treeToolWindow.NodeTree;
        ImageList images = viewTree.ImageList;
        if (0 < viewTree.Nodes.Count) {
            this.AddTreeMenuItems(this.trayTreeItemsMenuItem, viewTree.Nodes[0].Nodes, images);
        }
    }

    private void AddTreeMenuItems(ToolStripMenuItem parentItem, TreeNodeCollection treeNodes, ImageList images) {
        parentItem.DropDownItems.Clear();
        for (int i = 0; i < treeNodes.Count; i++) {
            TreeNode node = treeNodes[i];
            string nodeText = node.Text;
            TextPair pair = null;
            if (node.Tag != null) {
                pair = (TextPair) node.Tag;
                string copyText = pair.GetSecond();
                string imageKey = node.ImageKey;
                bool isTableKey = false;
                if (DataTreeControl.TableImageKey == imageKey) {
                    isTableKey = true;
                }
                ToolStripMenuItem menuItem = new ToolStripMenuItem(AppUtilities.ReplaceSpecialChars(nodeText));
                menuItem.Image = images.Images[imageKey];
                parentItem.DropDownItems.Add(menuItem);
                if (isTableKey) {
                    string toolTipText = copyText;
                    if (this.maxTooltipLength < toolTipText.Length) {
                        toolTipText = AppUtilities.Truncate(toolTipText, this.maxTooltipLength) + "...";
                    }
                    menuItem.ToolTipText = toolTipText;
                    menuItem.Tag = copyText;
                    menuItem.Click += new EventHandler(this.TreeMenuItem_Click);
                } else {
                    menuItem.Tag = node;
                    TreeNodeCollection nodes = node.Nodes;
                    if (0 < nodes.Count) {
                        menuItem.DropDownOpening += new EventHandler(this.TreeMenuItem_DropDownOpening);
                        ToolStripItem placeholder = menuItem.DropDownItems.Add(string.Empty);
                        placeholder.Tag = "ce.bhj(23842521)";
                    }
                }
            }
        }
    }

    private void TreeMenuItem_DropDownOpening(object sender, EventArgs e) {
        ToolStripMenuItem item = (ToolStripMenuItem) sender;
        if (item.Tag != null) {
            if (item.Tag.GetType() == typeof(TreeNode)) {
                TreeNode node = (TreeNode) item.Tag;
                TreeNodeCollection nodes = node.Nodes;
                TreeView treeView = node.TreeView;
                ImageList imageList = treeView.ImageList;
                this.AddTreeMenuItems(item, nodes, imageList);
                item.DropDownOpening -= new EventHandler(this.TreeMenuItem_DropDownOpening);
            }
        }
    }

    private void TreeMenuItem_Click(object sender, EventArgs e) {
        try {
            this.detailSettings.SetClipboardSuppressed(true);
            ToolStripMenuItem item = (ToolStripMenuItem) sender;
            if (item.Tag != null) {
                string copyText = item.Tag.ToString();
                if (!string.IsNullOrEmpty(copyText)) {
                    Clipboard.SetText(copyText);
                }
            }
        } catch {
        } finally {
            this.detailSettings.SetClipboardSuppressed(false);
        }
    }

    private void BuildDescriptionsMenu() {
        TreeView viewTree = this.detailSettings.GetHistoryPanel().GetTreeView();
        ImageList images = viewTree.ImageList;
        if (0 < viewTree.Nodes.Count) {
            this.AddDescriptionMenuItems(this.trayDescriptionsMenuItem, viewTree.Nodes, images);
        }
    }

    private void AddDescriptionMenuItems(ToolStripMenuItem parentItem, TreeNodeCollection treeNodes, ImageList images) {
        int count = 0;
        for (int i = 0; i < treeNodes.Count; i++) {
            TreeNode node = treeNodes[i];
            string nodeText = node.Text;
            RecordData link = null;
            if (node.Tag != null) {
                link = (RecordData) node.Tag;
                string description = link.GetDescription();
                if (!string.IsNullOrEmpty(description)) {
                    count++;
                    if (this.maxDescriptionItems < count) {
                        return;
                    }
                    string imageKey = node.ImageKey;
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(AppUtilities.ReplaceSpecialChars(nodeText));
                    menuItem.Image = images.Images[imageKey];
                    parentItem.DropDownItems.Add(menuItem);
                    string toolTipText = description;
                    if (this.maxTooltipLength < toolTipText.Length) {
                        toolTipText = AppUtilities.Truncate(toolTipText, this.maxTooltipLength) + "...";
                    }
                    menuItem.ToolTipText = toolTipText;
                    menuItem.Tag = description;
                    menuItem.Click += new EventHandler(this.DescriptionMenuItem_Click);
                }
            }
        }
    }

    private void DescriptionMenuItem_Click(object sender, EventArgs e) {
        try {
            this.detailSettings.SetClipboardSuppressed(true);
            ToolStripMenuItem item = (ToolStripMenuItem) sender;
            if (item.Tag != null) {
                string description = item.Tag.ToString();
                if (!string.IsNullOrEmpty(description)) {
                    Clipboard.SetText(description);
                }
            }
        } catch {
        } finally {
            this.detailSettings.SetClipboardSuppressed(false);
        }
    }

    private void BuildImagesMenu() {
        TreeView viewTree = this.detailSettings.GetHistoryPanel().GetTreeView();
        ImageList images = viewTree.ImageList;
        if (0 < viewTree.Nodes.Count) {
            this.AddImageMenuItems(this.trayImagesMenuItem, viewTree.Nodes, images);
        }
    }

    private void AddImageMenuItems(ToolStripMenuItem parentItem, TreeNodeCollection treeNodes, ImageList images) {
        int count = 0;
        for (int i = 0; i < treeNodes.Count; i++) {
            TreeNode node = treeNodes[i];
            string nodeText = node.Text;
            RecordData link = null;
            if (node.Tag != null) {
                link = (RecordData) node.Tag;
                string imageData = link.GetUrl();
                if (!string.IsNullOrEmpty(imageData)) {
                    Image image = AppUtilities.Base64ToImage(imageData);
                    count++;
                    if (this.maxImageItems < count) {
                        return;
                    }
                    string imageKey = node.ImageKey;
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(AppUtilities.ReplaceSpecialChars(nodeText));
                    menuItem.Image = image;
                    parentItem.DropDownItems.Add(menuItem);
                    menuItem.Tag = image;
                    menuItem.Click += new EventHandler(this.ImageMenuItem_Click);
                }
            }
        }
    }

    private void ImageMenuItem_Click(object sender, EventArgs e) {
        try {
            this.detailSettings.SetClipboardSuppressed(true);
            ToolStripMenuItem item = (ToolStripMenuItem) sender;
            if (item.Tag != null) {
                Image image = (Image) item.Tag;
                if (image != null) {
                    Clipboard.SetImage(image);
                }
            }
        } catch {
        } finally {
            this.detailSettings.SetClipboardSuppressed(false);
        }
    }

    private void SuspendClipboard(object sender, EventArgs e) {
        this.detailSettings.SetClipboardSuppressed(true);
    }

    private void ResumeClipboard(object sender, EventArgs e) {
        this.detailSettings.SetClipboardSuppressed(false);
    }

    private void DetailSettings_HistoryChanged(object sender, EventArgs e) {
        this.floatingPanel.ResetList();
        this.dockablePanel.RefreshRightView();
        this.processWatcher.RefreshViews();
    }

    private void TreeToolWindow_Committed(object sender, EventArgs e) {
        this.floatingTreeForm.ResetList();
        this.dockablePanel.ShowLeftView();
        this.processWatcher.ClearProcessTree();
    }

    private void ProcessWatcher_Refresh(object sender, EventArgs e) {
        this.TrayShowMenuItem_Click(sender, e);
    }

    private void ProcessWatcher_WindowChanged(object sender, EventArgs e) {
        if ((this.actionWindow != null) && this.actionWindow.Visible) {
            this.actionWindow.Close();
        }
    }

    private void ProcessWatcher_Pin(object sender, EventArgs e) {
        this.TreeWindowMenuItem_Click(sender, e);
    }

    private void ProcessWatcher_Exit(object sender, EventArgs e) {
        try {
            this.Cursor = Cursors.WaitCursor;
            if (this.optionsForm == null) {
                this.optionsForm = new OptionsForm();
            }
            this.optionsForm.SetSettingsTable(this.settingsTable);
            this.optionsForm.SetTable(this.targetAppsTable);
            if (DialogResult.Cancel == this.optionsForm.ShowDialog(this.processWatcher)) {
                return;
            }
            this.targetAppsTable = this.optionsForm.GetTable();
            this.ApplySettings();
        } catch (Exception exception) {
            AppUtilities.ShowError(this, exception);
        } finally {
            if (this.optionsForm != null) {
                try {
                    this.optionsForm.Dispose();
                } catch { }
                this.optionsForm = null;
            }
            this.Cursor = Cursors.Default;
        }
    }

    private void ArrangeWindow(WindowLayout layout, Form form) {
        Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
        int width = workingArea.Width;
        int height = workingArea.Height;
        int halfWidth = width / 2;
        int halfHeight = height / 2;
        Point location = new Point(0, 0);
        Size size = new Size(width, height);
        switch (layout) {
            case WindowLayout.LeftHalf:
                size = new Size(halfWidth, height);
                break;

            case WindowLayout.RightHalf:
                location = new Point(halfWidth, 0);
                size = new Size(halfWidth, height);
                break;

            case WindowLayout.TopHalf:
                size = new Size(width, halfHeight);
                break;

            case WindowLayout.BottomHalf:
                location = new Point(0, halfHeight);
                size = new Size(width, halfHeight);
                break;

            case WindowLayout.Full:
                break;

            default:
                break;
        }
        form.Location = location;
        form.Size = size;
    }

    private void ApplySettings() {
        DataRow row = this.GetSettingsTable().Rows[0];
        bool autoHide = Convert.ToBoolean(row[SettingsData.AutoHideEnabled]);
        bool showOnStartup = Convert.ToBoolean(row[SettingsData.ShowOnStartup]);
        bool keepOnTop = Convert.ToBoolean(row[SettingsData.KeepOnTop]);
        bool showMarkers = Convert.ToBoolean(row[SettingsData.ShowMarkers]);
        string storagePath = Convert.ToString(row[SettingsData.StoragePath]);
        string primaryFontText = Convert.ToString(row[SettingsData.DisplayFont]);
        string secondaryFontText = Convert.ToString(row[SettingsData.HeaderFont]);
        string contentFilePath = Convert.ToString(row[SettingsData.BaseDirectory]);
        bool backupEnabled = Convert.ToBoolean(row[SettingsData.UseDarkTheme]);
        string backupFolder = Convert.ToString(row[SettingsData.Filter]);
        string pollIntervalText = row[SettingsData.ItemSpacing].ToString();
        int pollIntervalChoice = 2;
        int.TryParse(pollIntervalText, out pollIntervalChoice);
        string selectedPageText = row[SettingsData.LeftMargin].ToString();
        int selectedPageChoice = 0;
        int.TryParse(selectedPageText, out selectedPageChoice);
        string detailLevelText = row[SettingsData.RightMargin].ToString();
        int detailLevelChoice = 0;
        int.TryParse(detailLevelText, out detailLevelChoice);
        string descriptionItemsText = row[SettingsData.TopMargin].ToString();
        int descriptionItemsChoice = 0;
        int.TryParse(descriptionItemsText, out descriptionItemsChoice);
        string imageItemsText = row[SettingsData.BottomMargin].ToString();
        int imageItemsChoice = 0;
        int.TryParse(imageItemsText, out imageItemsChoice);
        bool showFloatingTree = Convert.ToBoolean(row[SettingsData.ShowHidden]);
        bool showFloatingPanel = Convert.ToBoolean(row[SettingsData.ShowSystem]);
        bool autoShow = Convert.ToBoolean(row[SettingsData.SortDescending]);
        bool followTargets = Convert.ToBoolean(row[SettingsData.GroupByProcess]);
        string position = Convert.ToString(row[SettingsData.ExcludedNames]);
        string treeIndexText = row[SettingsData.SpacingX].ToString();
        int treeIndexChoice = 0;
        int.TryParse(treeIndexText, out treeIndexChoice);
        string historyCountText = row[SettingsData.SpacingY].ToString();
        int historyCountChoice = 0;
        int.TryParse(historyCountText, out historyCountChoice);
        FontConverter converter = new FontConverter();
        Font primaryFont = (Font) converter.ConvertFromString(primaryFontText);
        Font secondaryFont = (Font) converter.ConvertFromString(secondaryFontText);
        this.actionWindow.SetShowOnStartup(showOnStartup);
        this.detailSettings.SetPrimaryFont(primaryFont);
        this.detailSettings.SetSecondaryFont(secondaryFont);
        int interval = 200;
        switch (pollIntervalChoice) {
            case 0:
                interval = 0x3e8;
                break;

            case 1:
                interval = 500;
                break;

            case 2:
                interval = 200;
                break;

            case 3:
                interval = 100;
                break;

            default:
                break;
        }
        this.detailSettings.SetPollInterval(interval);
        this.pollTimer.Interval = this.pollInterval = interval;
        int maxHistoryCount = 20;
        switch (historyCountChoice) {
            case 0:
                maxHistoryCount = 100;
                break;

            case 1:
                maxHistoryCount = 50;
                break;

            case 2:
                maxHistoryCount = 20;
                break;

            case 3:
                maxHistoryCount = 10;
                break;

            default:
                break;
        }
        this.detailSettings.SetMaxHistoryCount(maxHistoryCount);
        int selectedPage = 20;
        switch (selectedPageChoice) {
            case 0:
                selectedPage = 100;
                break;

            case 1:
                selectedPage = 50;
                break;

            case 2:
                selectedPage = 20;
                break;

            case 3:
                selectedPage = 10;
                break;

            default:
                break;
        }
        int detailLevel = 20;
        switch (detailLevelChoice) {
            case 0:
                detailLevel = 100;
                break;

            case 1:
                detailLevel = 50;
                break;

            case 2:
                detailLevel = 20;
                break;

            case 3:
                detailLevel = 10;
                break;

            default:
                break;
        }
        this.processWatcher.SetSelectedPage(selectedPage);
        this.processWatcher.SetDetailLevel(detailLevel);
        this.maxDescriptionItems = 20;
        switch (descriptionItemsChoice) {
            case 0:
                this.maxDescriptionItems = 100;
                break;

            case 1:
                this.maxDescriptionItems = 50;
                break;

            case 2:
                this.maxDescriptionItems = 20;
                break;

            case 3:
                this.maxDescriptionItems = 10;
                break;

            default:
                break;
        }
        this.maxImageItems = 20;
        switch (imageItemsChoice) {
            case 0:
                this.maxImageItems = 100;
                break;

            case 1:
                this.maxImageItems = 50;
                break;

            case 2:
                this.maxImageItems = 20;
                break;

            case 3:
                this.maxImageItems = 10;
                break;

            default:
                break;
        }
        this.floatingTreeForm.SetAutoShow(autoShow);
        this.floatingPanel.SetAutoShow(autoShow);
        int treeIndex = 20;
        switch (treeIndexChoice) {
            case 0:
                treeIndex = 100;
                break;

            case 1:
                treeIndex = 50;
                break;

            case 2:
                treeIndex = 20;
                break;

            case 3:
                treeIndex = 10;
                break;

            default:
                break;
        }
        this.floatingPanel.SetTreeIndex(treeIndex);
        this.dockablePanel.SetSelectedId(treeIndex);
        this.floatingTreeForm.SetShowEnabled(showFloatingTree);
        this.floatingPanel.SetShowEnabled(showFloatingPanel);
        if (this.isShown) {
            this.floatingTreeForm.Visible = showFloatingTree;
            this.floatingPanel.Visible = showFloatingPanel;
        }
        this.followTargetWindows = followTargets;
        this.panelPosition = position;
        this.targetAppPaths.Clear();
        for (int j = 0; j < this.targetAppsTable.Rows.Count; j++) {
            string appPath = this.targetAppsTable.Rows[j][SettingsData.SettingValue].ToString();
            if (!this.targetAppPaths.Contains(appPath.ToUpper())) {
                this.targetAppPaths.Add(appPath.ToUpper());
            }
        }
    }
}
