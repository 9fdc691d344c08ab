/*
 * Shows a print preview of a PrintDocument and prints it, with two control sets: a button panel
 * and a tool strip, of which ViewMode makes exactly one visible. On Load, InitializeDefaults
 * builds a document if none was supplied and attaches OnBeginPrint and OnEndPrint. For a document
 * it created, it also attaches OnPrintPage. When a data source is set, OnPrintPage splits the
 * table into page-sized grids on the first page of each print run, renders one grid per page, and
 * resets its run state after the last page; on the plain path it only forwards to registered page
 * handlers. The page buttons, page boxes and validation handlers all go through CurrentPage and
 * UpdateButtons, which keep currentPage, the preview's StartPage, both page boxes and the buttons'
 * enabled state in step. Zoom comes from the buttons, either combo box or Ctrl+wheel; a plain
 * wheel scrolls the preview through Win32 scroll calls.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;

/// <summary>
/// 印刷プレビュー ダイアログ
/// </summary>
internal sealed partial class PrintPreviewForm2 : Form
{
    #region フィールド定義

    /// <summary>
    /// Container that owns the image list; Dispose releases it, while the controls are released
    /// through the form's control tree by base.Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PrintPreviewControl printPreviewControl;
    private System.Windows.Forms.ToolStrip toolStrip;
    private System.Windows.Forms.ToolStripSeparator toolSeparator1;
    private System.Windows.Forms.ToolStripButton toolPrintButton;
    private System.Windows.Forms.ToolStripSeparator toolSeparator2;
    private System.Windows.Forms.ToolStripButton toolZoomInButton;
    private System.Windows.Forms.ToolStripComboBox toolZoomComboBox;
    private System.Windows.Forms.ToolStripButton toolZoomOutButton;
    private System.Windows.Forms.ToolStripSeparator toolSeparator3;
    private System.Windows.Forms.ToolStripButton toolFirstPageButton;
    private System.Windows.Forms.ToolStripButton toolPreviousPageButton;
    private System.Windows.Forms.ToolStripTextBox toolPageTextBox;
    private System.Windows.Forms.ToolStripLabel toolPageCountLabel;
    private System.Windows.Forms.ToolStripButton toolNextPageButton;
    private System.Windows.Forms.ToolStripButton toolLastPageButton;
    private System.Windows.Forms.ToolStripSeparator toolSeparator4;
    private System.Windows.Forms.ToolStripButton toolPageSetupButton;
    private System.Windows.Forms.ToolStripSeparator toolSeparator5;
    private System.Windows.Forms.ToolStripButton toolCloseButton;
    private System.Windows.Forms.ImageList imageList;
    private System.Windows.Forms.Panel buttonPanel;
    private System.Windows.Forms.Panel closePanel;
    private System.Windows.Forms.Button closeButton;
    private System.Windows.Forms.Panel pageSetupPanel;
    private System.Windows.Forms.Button pageSetupButton;
    private System.Windows.Forms.Panel pagePanel;
    private System.Windows.Forms.Button previousPageButton;
    private System.Windows.Forms.Button nextPageButton;
    private PageTextBox pageTextBox;
    private System.Windows.Forms.Panel zoomPanel;
    private System.Windows.Forms.Button zoomInButton;
    private System.Windows.Forms.Button zoomOutButton;
    private ZoomComboBox zoomComboBox;
    private System.Windows.Forms.Panel printPanel;
    private System.Windows.Forms.Button printButton;
    private System.Windows.Forms.Panel linePanel;

    /// <summary>
    /// One-based number of the next page to print in the current run, used to honour a SomePages
    /// range; reset to 1 when a run ends.
    /// </summary>
    private int printPageNumber;
    private PrintableRichTextBox printableRichTextBox;
    private RichTextBox richTextBox;
    /// <summary>
    /// Per-page grids built by OnPrintPage on the first page of a run; each one becomes one printed
    /// or previewed page.
    /// </summary>
    private CellGridCollection printGrids;
    /// <summary>
    /// Zero-based index into printGrids of the grid the next PrintPage call renders.
    /// </summary>
    private int printGridIndex;
    /// <summary>
    /// Set by InitializeDefaults when a data source is present; selects the grid path in
    /// OnPrintPage and makes OnEndPrint take the page count from printGrids.
    /// </summary>
    private bool isGridPrint;
    /// <summary>
    /// Guards the page splitting so it runs once per print run; set in a finally block and cleared
    /// again when the last page is emitted.
    /// </summary>
    private bool gridsPrepared;
    /// <summary>
    /// Total pages shown by the navigation controls; OnEndPrint replaces the provisional 1 set by
    /// InitializeDefaults with the real count.
    /// </summary>
    private int pageCount;
    /// <summary>
    /// One-based page shown first in the preview; CurrentPage maps it to the control's zero-based
    /// StartPage.
    /// </summary>
    private int currentPage;
    private PrintDocument printDocument;
    private PaperKind paperKind;
    private bool landscape;
    private string documentName;
    private Font printFont;
    private Margins pageMargins;
    private HeaderFooterAlignment style;
    private string caption;
    private float leftOffset;
    private string description;
    private float topOffset;
    private float rightOffset;
    private string tag;
    private float bottomOffset;
    private float spacing;
    private PreviewMode viewMode;
    private object dataSource;
    private string dataMember;
    private float contentSpacing;
    private string headerText;
    private Font headerFont;
    private bool repeatHeaders;
    private Color borderColor;
    private Color fillColor;
    private bool showBorders;
    private ColumnStyle[] columnStyles;
    private Color[,] cellForeColors;
    private Color[,] cellBackColors;
    /// <summary>
    /// Delegate chains filled by the Add/Remove handler methods and invoked from OnBeginPrint,
    /// OnPrintPage and OnEndPrint.
    /// </summary>
    private PrintEventHandler beginPrintHandler;
    private PrintPageEventHandler printPageHandler;
    private PrintEventHandler endPrintHandler;
    /// <summary>
    /// True while the last key event carried Ctrl; OnMouseWheel reads it to choose zoom over
    /// scroll.
    /// </summary>
    private bool controlKeyDown;

    #endregion

    #region 構造体定義

    /// <summary>
    /// スクロール情報
    /// </summary>
    private struct ScrollInfo
    {
        /// <summary>
        /// Byte size of this struct; OnMouseWheel sets it with Marshal.SizeOf before GetScrollInfo,
        /// because the Win32 call reads it.
        /// </summary>
        public int Size;
        /// <summary>
        /// Tells GetScrollInfo and SetScrollInfo which members to read or write; OnMouseWheel asks
        /// only for the position.
        /// </summary>
        public ScrollInfoMask Mask;
        public int Min;
        public int Max;
        public uint Page;
        /// <summary>
        /// Scroll position read, shifted by the wheel step, and written back in OnMouseWheel.
        /// </summary>
        public int Position;
        public int TrackPosition;
    }

    #endregion

    #region SendMessage / SetScrollInfo / GetScrollInfo / PostMessage メンバ定義

    /// <summary>
    /// Sends a message with an int array as lParam; only SetTabStops uses it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("User32.dll")]
    private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int[] lParam);

    /// <summary>
    /// Vertical-scroll message that OnMouseWheel posts to the preview control after moving its
    /// scroll bar.
    /// </summary>
    private static readonly uint WM_VSCROLL = 0x115;	//277;

    /// <summary>
    /// Scroll code placed in the low word of the WM_VSCROLL wParam, with the new position in the
    /// high word.
    /// </summary>
    private static readonly uint SB_THUMBPOSITION = 4;

    /// <summary>
    /// Writes scroll-bar state on a window handle; the last argument asks for a redraw.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    static extern int SetScrollInfo(IntPtr hWnd, ScrollBarKind bar, ref ScrollInfo scrollInfo, bool redraw);

    /// <summary>
    /// Reads scroll-bar state into the struct; the struct's Size and Mask must be set first.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    static extern int GetScrollInfo(IntPtr hWnd, ScrollBarKind bar, ref ScrollInfo scrollInfo);

    /// <summary>
    /// Queues a message without waiting for it to be handled, so the preview scrolls after
    /// OnMouseWheel returns.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

    #endregion

    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public PrintPreviewForm2(){

        // // ＷＩＮＤＯＷＳフォーム デザイナ サポートメソッド呼出し
        this.InitializeComponent();

        // Defaultプロパティ初期化
        pageCount = 0;    // 総ページ数
        // The page counters start at 0 here and become 1 in InitializeDefaults, which runs on
        // Load.
        currentPage = 0;    // 現在のページ
        // A4 portrait is the default; both values are used only if InitializeDefaults has to
        // create the document itself.
        paperKind = PaperKind.A4; // 用紙設定
        landscape = false; // 用紙向き，用紙横向指定有無
        documentName = AppConstants.AppName;
        // One-based, so a run with no page range starts at the first grid.
        printPageNumber = 1;
        printGrids = new CellGridCollection();
        printGridIndex = 0;
        isGridPrint = false;
        gridsPrepared = false;
        style = default(HeaderFooterAlignment);
        caption = string.Empty;
        // The offset and spacing defaults are stored only; no shown method reads them.
        leftOffset = 30F;
        description = string.Empty;
        topOffset = 30F;
        rightOffset = 30F;
        tag = string.Empty;
        bottomOffset = 30F;
        spacing = 30F;
        headerText = string.Empty;

        // Must follow InitializeComponent, because it toggles the visibility of the panel and tool
        // strip that method creates; Form1 shows the tool strip.
        this.ViewMode(PreviewMode.Form1);
        printableRichTextBox = new PrintableRichTextBox();
        richTextBox = new RichTextBox();

        // ボタンにイベント ハンドラを追加します。
        this.closeButton.Click += new System.EventHandler(this.Close_Click);
        // The panel buttons are wired here, while the tool strip items are wired later by
        // InitializeToolStrip during Load.
        this.pageSetupButton.Click += new System.EventHandler(this.PageSetup_Click);
        this.previousPageButton.Click += new System.EventHandler(this.PreviousPage_Click);
        this.nextPageButton.Click += new System.EventHandler(this.NextPage_Click);
        this.zoomInButton.Click += new System.EventHandler(this.ZoomIn_Click);
        this.zoomOutButton.Click += new System.EventHandler(this.ZoomOut_Click);
        this.printButton.Click += new System.EventHandler(this.Print_Click);
        // Validated fires after focus leaves the page box, so the preview moves only when the
        // entered page is committed.
        this.pageTextBox.Validated += new System.EventHandler(this.Page_Validated);
        // Both the panel combo's selection and its validation route to the same zoom logic.
        this.zoomComboBox.SelectedIndexChanged += new System.EventHandler(this.Zoom_SelectedIndexChanged);
        this.zoomComboBox.Validated += new System.EventHandler(this.Zoom_Validated);

        // FormにEventを設定
        this.printPreviewControl.Click += new EventHandler(this.PreviewControl_Click);

        // イベント定義
        this.Load += new System.EventHandler(this.Form_Load);

        documentName = AppConstants.AppName;
    }

    #endregion

    #region Dispose メソッド定義

    /// <summary>
    /// 使用されているリソースに後処理を実行します。
    /// </summary>
    /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
    protected override void Dispose(bool disposing)
    {
        // Only managed resources held by components are released, and only when called from
        // Dispose rather than a finalizer.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        // The base call disposes the child controls and the form's window.
        base.Dispose(disposing);
    }

    #endregion

    #region コンポーネント デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintPreviewForm2));
        
        this.printPreviewControl = new System.Windows.Forms.PrintPreviewControl();
        this.toolStrip = new System.Windows.Forms.ToolStrip();
        this.toolSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.toolPrintButton = new System.Windows.Forms.ToolStripButton();
        this.toolSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.toolZoomInButton = new System.Windows.Forms.ToolStripButton();
        this.toolZoomComboBox = new System.Windows.Forms.ToolStripComboBox();
        this.toolZoomOutButton = new System.Windows.Forms.ToolStripButton();
        this.toolSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        this.toolFirstPageButton = new System.Windows.Forms.ToolStripButton();
        this.toolPreviousPageButton = new System.Windows.Forms.ToolStripButton();
        this.toolPageTextBox = new System.Windows.Forms.ToolStripTextBox();
        this.toolPageCountLabel = new System.Windows.Forms.ToolStripLabel();
        this.toolNextPageButton = new System.Windows.Forms.ToolStripButton();
        this.toolLastPageButton = new System.Windows.Forms.ToolStripButton();
        this.toolSeparator4 = new System.Windows.Forms.ToolStripSeparator();
        this.toolPageSetupButton = new System.Windows.Forms.ToolStripButton();
        this.toolSeparator5 = new System.Windows.Forms.ToolStripSeparator();
        this.toolCloseButton = new System.Windows.Forms.ToolStripButton();
        this.imageList = new System.Windows.Forms.ImageList(this.components);

        this.buttonPanel = new System.Windows.Forms.Panel();
        this.closePanel = new System.Windows.Forms.Panel();
        this.closeButton = new System.Windows.Forms.Button();
        this.pageSetupPanel = new System.Windows.Forms.Panel();
        this.pageSetupButton = new System.Windows.Forms.Button();
        this.pagePanel = new System.Windows.Forms.Panel();
        this.previousPageButton = new System.Windows.Forms.Button();
        this.nextPageButton = new System.Windows.Forms.Button();
        this.pageTextBox = new PageTextBox();
        this.zoomPanel = new System.Windows.Forms.Panel();
        this.zoomInButton = new System.Windows.Forms.Button();
        this.zoomOutButton = new System.Windows.Forms.Button();
        this.zoomComboBox = new ZoomComboBox();
        this.printPanel = new System.Windows.Forms.Panel();
        this.printButton = new System.Windows.Forms.Button();
        this.linePanel = new System.Windows.Forms.Panel();
        this.toolStrip.SuspendLayout();
        this.buttonPanel.SuspendLayout();
        this.closePanel.SuspendLayout();
        this.pageSetupPanel.SuspendLayout();
        this.pagePanel.SuspendLayout();
        this.zoomPanel.SuspendLayout();
        this.printPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // printPreviewControl
        // 
        this.printPreviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.printPreviewControl.Location = new System.Drawing.Point(0, 55);
        this.printPreviewControl.Name = "drm";
        this.printPreviewControl.Size = new System.Drawing.Size(792, 511);
        this.printPreviewControl.TabIndex = 2;
        this.printPreviewControl.TabStop = false;
        // 
        // toolStrip
        // 
        this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toolSeparator1,
        this.toolPrintButton,
        this.toolSeparator2,
        this.toolZoomOutButton,
        this.toolZoomComboBox,
        this.toolZoomInButton,
        this.toolSeparator3,
        this.toolFirstPageButton,
        this.toolPreviousPageButton,
        this.toolPageTextBox,
        this.toolPageCountLabel,
        this.toolNextPageButton,
        this.toolLastPageButton,
        this.toolSeparator4,
        this.toolPageSetupButton,
        this.toolSeparator5,
        this.toolCloseButton});
        this.toolStrip.Location = new System.Drawing.Point(0, 29);
        this.toolStrip.Name = "drn";
        this.toolStrip.Size = new System.Drawing.Size(792, 26);
        this.toolStrip.TabIndex = 1;
        this.toolStrip.Text = "toolStrip1";
        // 
        // toolSeparator1
        // 
        this.toolSeparator1.Name = "dro";
        this.toolSeparator1.Size = new System.Drawing.Size(6, 26);
        // 
        // toolPrintButton
        // 
        this.toolPrintButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolPrintButton.Image = ((System.Drawing.Image)(resources.GetObject("drp.Image")));
        this.toolPrintButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolPrintButton.Name = "drp";
        this.toolPrintButton.Size = new System.Drawing.Size(23, 23);
        this.toolPrintButton.Text = "印刷(&P)";
        // 
        // toolSeparator2
        // 
        this.toolSeparator2.Name = "drq";
        this.toolSeparator2.Size = new System.Drawing.Size(6, 26);
        // 
        // toolZoomInButton
        // 
        this.toolZoomInButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolZoomInButton.Image = ((System.Drawing.Image)(resources.GetObject("drr.Image")));
        this.toolZoomInButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolZoomInButton.Name = "drr";
        this.toolZoomInButton.Size = new System.Drawing.Size(23, 23);
        this.toolZoomInButton.Text = "ページ設定(&G)";
        // 
        // toolZoomComboBox
        // 
        this.toolZoomComboBox.Name = "drs";
        this.toolZoomComboBox.Size = new System.Drawing.Size(75, 26);
        // 
        // toolZoomOutButton
        // 
        this.toolZoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolZoomOutButton.Image = ((System.Drawing.Image)(resources.GetObject("drt.Image")));
        this.toolZoomOutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolZoomOutButton.Name = "drt";
        this.toolZoomOutButton.Size = new System.Drawing.Size(23, 23);
        this.toolZoomOutButton.Text = "縮小(&[)";
        // 
        // toolSeparator3
        // 
        this.toolSeparator3.Name = "dru";
        this.toolSeparator3.Size = new System.Drawing.Size(6, 26);
        // 
        // toolFirstPageButton
        // 
        this.toolFirstPageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolFirstPageButton.Image = ((System.Drawing.Image)(resources.GetObject("drv.Image")));
        this.toolFirstPageButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolFirstPageButton.Name = "drv";
        this.toolFirstPageButton.Size = new System.Drawing.Size(23, 23);
        this.toolFirstPageButton.Text = "最初のページへ移動";
        // 
        // toolPreviousPageButton
        // 
        this.toolPreviousPageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolPreviousPageButton.Image = ((System.Drawing.Image)(resources.GetObject("drw.Image")));
        this.toolPreviousPageButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolPreviousPageButton.Name = "drw";
        this.toolPreviousPageButton.Size = new System.Drawing.Size(23, 23);
        this.toolPreviousPageButton.Text = "前のページへ移動";
        // 
        // toolPageTextBox
        // 
        this.toolPageTextBox.Name = "drx";
        this.toolPageTextBox.Size = new System.Drawing.Size(75, 26);
        this.toolPageTextBox.Text = "0";
        this.toolPageTextBox.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // toolPageCountLabel
        // 
        this.toolPageCountLabel.Name = "dry";
        this.toolPageCountLabel.Size = new System.Drawing.Size(81, 23);
        this.toolPageCountLabel.Text = "0ページ / 0ページ";
        // 
        // toolNextPageButton
        // 
        this.toolNextPageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolNextPageButton.Image = ((System.Drawing.Image)(resources.GetObject("drz.Image")));
        this.toolNextPageButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolNextPageButton.Name = "drz";
        this.toolNextPageButton.Size = new System.Drawing.Size(23, 23);
        this.toolNextPageButton.Text = "次のページへ移動";
        // 
        // toolLastPageButton
        // 
        this.toolLastPageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolLastPageButton.Image = ((System.Drawing.Image)(resources.GetObject("dsa.Image")));
        this.toolLastPageButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolLastPageButton.Name = "dsa";
        this.toolLastPageButton.Size = new System.Drawing.Size(23, 23);
        this.toolLastPageButton.Text = "最後のページへ移動";
        // 
        // toolSeparator4
        // 
        this.toolSeparator4.Name = "dsb";
        this.toolSeparator4.Size = new System.Drawing.Size(6, 26);
        // 
        // toolPageSetupButton
        // 
        this.toolPageSetupButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolPageSetupButton.Image = ((System.Drawing.Image)(resources.GetObject("dsc.Image")));
        this.toolPageSetupButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolPageSetupButton.Name = "dsc";
        this.toolPageSetupButton.Size = new System.Drawing.Size(23, 23);
        this.toolPageSetupButton.Text = "拡大(&])";
        // 
        // toolSeparator5
        // 
        this.toolSeparator5.Name = "dsd";
        this.toolSeparator5.Size = new System.Drawing.Size(6, 26);
        // 
        // toolCloseButton
        // 
        this.toolCloseButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolCloseButton.Image = ((System.Drawing.Image)(resources.GetObject("dse.Image")));
        this.toolCloseButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolCloseButton.Name = "dse";
        this.toolCloseButton.Size = new System.Drawing.Size(23, 23);
        this.toolCloseButton.Text = "ページ全体を表示";
        // 
        // imageList
        // 
        this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("dsf.ImageStream")));
        this.imageList.TransparentColor = System.Drawing.Color.Transparent;
        this.imageList.Images.SetKeyName(0, "Print.bmp");
        this.imageList.Images.SetKeyName(1, "PageSetting.bmp");
        this.imageList.Images.SetKeyName(2, "Home.bmp");
        this.imageList.Images.SetKeyName(3, "PrevPage.bmp");
        this.imageList.Images.SetKeyName(4, "CloseBig.bmp");
        this.imageList.Images.SetKeyName(5, "OK.bmp");
        this.imageList.Images.SetKeyName(6, "NextPage.bmp");
        this.imageList.Images.SetKeyName(7, "LastPage.bmp");
        this.imageList.Images.SetKeyName(8, "Close.bmp");
        //
        // buttonPanel
        //
        this.buttonPanel.Controls.Add(this.closePanel);
        this.buttonPanel.Controls.Add(this.pageSetupPanel);
        this.buttonPanel.Controls.Add(this.pagePanel);
        this.buttonPanel.Controls.Add(this.zoomPanel);
        this.buttonPanel.Controls.Add(this.printPanel);
        this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.buttonPanel.Location = new System.Drawing.Point(0, 0);
        this.buttonPanel.Name = "dsg";
        this.buttonPanel.Size = new System.Drawing.Size(792, 28);
        this.buttonPanel.TabIndex = 0;
        // 
        // closePanel
        // 
        this.closePanel.Controls.Add(this.closeButton);
        this.closePanel.Dock = System.Windows.Forms.DockStyle.Left;
        this.closePanel.Location = new System.Drawing.Point(584, 0);
        this.closePanel.Name = "dsh";
        this.closePanel.Size = new System.Drawing.Size(76, 28);
        this.closePanel.TabIndex = 4;
        // 
        // closeButton
        // 
        this.closeButton.ImageKey = "Close.bmp";
        this.closeButton.Location = new System.Drawing.Point(4, 4);
        this.closeButton.Name = "dsi";
        this.closeButton.Size = new System.Drawing.Size(72, 20);
        this.closeButton.TabIndex = 0;
        this.closeButton.Text = "閉じる";
        this.closeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.closeButton.UseVisualStyleBackColor = true;
        // 
        // pageSetupPanel
        // 
        this.pageSetupPanel.Controls.Add(this.pageSetupButton);
        this.pageSetupPanel.Dock = System.Windows.Forms.DockStyle.Left;
        this.pageSetupPanel.Location = new System.Drawing.Point(508, 0);
        this.pageSetupPanel.Name = "dsj";
        this.pageSetupPanel.Size = new System.Drawing.Size(76, 28);
        this.pageSetupPanel.TabIndex = 3;
        // 
        // pageSetupButton
        // 
        this.pageSetupButton.ImageKey = "Close.bmp";
        this.pageSetupButton.Location = new System.Drawing.Point(4, 4);
        this.pageSetupButton.Name = "dsk";
        this.pageSetupButton.Size = new System.Drawing.Size(72, 20);
        this.pageSetupButton.TabIndex = 0;
        this.pageSetupButton.Text = "閉じる(&X)";
        this.pageSetupButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.pageSetupButton.UseVisualStyleBackColor = true;
        // 
        // pagePanel
        // 
        this.pagePanel.Controls.Add(this.previousPageButton);
        this.pagePanel.Controls.Add(this.nextPageButton);
        this.pagePanel.Controls.Add(this.pageTextBox);
        this.pagePanel.Dock = System.Windows.Forms.DockStyle.Left;
        this.pagePanel.Location = new System.Drawing.Point(252, 0);
        this.pagePanel.Name = "dsl";
        this.pagePanel.Size = new System.Drawing.Size(256, 28);
        this.pagePanel.TabIndex = 2;
        // 
        // previousPageButton
        // 
        this.previousPageButton.ImageKey = "PrevPage.bmp";
        this.previousPageButton.Location = new System.Drawing.Point(4, 4);
        this.previousPageButton.Name = "dsm";
        this.previousPageButton.Size = new System.Drawing.Size(88, 20);
        this.previousPageButton.TabIndex = 0;
        this.previousPageButton.Text = "前のページ(&B)";
        this.previousPageButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.previousPageButton.UseVisualStyleBackColor = true;
        // 
        // nextPageButton
        // 
        this.nextPageButton.ImageKey = "OK.bmp";
        this.nextPageButton.Location = new System.Drawing.Point(168, 4);
        this.nextPageButton.Name = "dsn";
        this.nextPageButton.Size = new System.Drawing.Size(88, 20);
        this.nextPageButton.TabIndex = 2;
        this.nextPageButton.Text = "次のページ(&N)";
        this.nextPageButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.nextPageButton.UseVisualStyleBackColor = true;
        // 
        // pageTextBox
        // 
        this.pageTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
        this.pageTextBox.Location = new System.Drawing.Point(92, 4);
        this.pageTextBox.Name = "dso";
        this.pageTextBox.SetPageCount(0);
        this.pageTextBox.SetPageIndex(0);
        this.pageTextBox.Size = new System.Drawing.Size(76, 19);
        this.pageTextBox.TabIndex = 1;
        this.pageTextBox.Text = "0";
        this.pageTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        // 
        // zoomPanel
        // 
        this.zoomPanel.Controls.Add(this.zoomInButton);
        this.zoomPanel.Controls.Add(this.zoomOutButton);
        this.zoomPanel.Controls.Add(this.zoomComboBox);
        this.zoomPanel.Dock = System.Windows.Forms.DockStyle.Left;
        this.zoomPanel.Location = new System.Drawing.Point(76, 0);
        this.zoomPanel.Name = "dsp";
        this.zoomPanel.Size = new System.Drawing.Size(176, 28);
        this.zoomPanel.TabIndex = 1;
        // 
        // zoomInButton
        // 
        this.zoomInButton.ImageKey = "CloseBig.bmp";
        this.zoomInButton.Location = new System.Drawing.Point(116, 4);
        this.zoomInButton.Name = "dsq";
        this.zoomInButton.Size = new System.Drawing.Size(60, 20);
        this.zoomInButton.TabIndex = 2;
        this.zoomInButton.Text = "拡大(&/)";
        this.zoomInButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.zoomInButton.UseVisualStyleBackColor = true;
        // 
        // zoomOutButton
        // 
        this.zoomOutButton.ImageKey = "OK.bmp";
        this.zoomOutButton.Location = new System.Drawing.Point(4, 4);
        this.zoomOutButton.Name = "dsr";
        this.zoomOutButton.Size = new System.Drawing.Size(60, 20);
        this.zoomOutButton.TabIndex = 0;
        this.zoomOutButton.Text = "縮小(&<)";
        this.zoomOutButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.zoomOutButton.UseVisualStyleBackColor = true;
        // 
        // zoomComboBox
        // 
        this.zoomComboBox.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        this.zoomComboBox.FormattingEnabled = true;
        this.zoomComboBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
        this.zoomComboBox.Location = new System.Drawing.Point(64, 4);
        this.zoomComboBox.SetZoomPercent(100);
        this.zoomComboBox.MaxLength = 4;
        this.zoomComboBox.Name = "dss";
        this.zoomComboBox.Size = new System.Drawing.Size(52, 20);
        this.zoomComboBox.TabIndex = 1;
        this.zoomComboBox.Text = "100%";
        // 
        // printPanel
        // 
        this.printPanel.Controls.Add(this.printButton);
        this.printPanel.Dock = System.Windows.Forms.DockStyle.Left;
        this.printPanel.Location = new System.Drawing.Point(0, 0);
        this.printPanel.Name = "dst";
        this.printPanel.Size = new System.Drawing.Size(76, 28);
        this.printPanel.TabIndex = 0;
        // 
        // printButton
        // 
        this.printButton.ImageKey = "Print.bmp";
        this.printButton.Location = new System.Drawing.Point(4, 4);
        this.printButton.Name = "dsu";
        this.printButton.Size = new System.Drawing.Size(72, 20);
        this.printButton.TabIndex = 0;
        this.printButton.Text = "印刷(&P)";
        this.printButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.printButton.UseVisualStyleBackColor = true;
        // 
        // linePanel
        //
        this.linePanel.BackColor = System.Drawing.Color.LightSlateGray;
        this.linePanel.Dock = System.Windows.Forms.DockStyle.Top;
        this.linePanel.Location = new System.Drawing.Point(0, 28);
        this.linePanel.Name = "dsv";
        this.linePanel.Size = new System.Drawing.Size(792, 1);
        this.linePanel.TabIndex = 6;
        // 
        // PrintPreviewForm2
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(792, 566);
        this.Controls.Add(this.printPreviewControl);
        this.Controls.Add(this.toolStrip);
        this.Controls.Add(this.linePanel);
        this.Controls.Add(this.buttonPanel);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "Form1";
        this.Text = "印刷プレビュー";
        this.toolStrip.ResumeLayout(false);
        this.toolStrip.PerformLayout();
        this.buttonPanel.ResumeLayout(false);
        this.closePanel.ResumeLayout(false);
        this.pageSetupPanel.ResumeLayout(false);
        this.pagePanel.ResumeLayout(false);
        this.pagePanel.PerformLayout();
        this.zoomPanel.ResumeLayout(false);
        this.printPanel.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

    #region フォーム/イベントメソッド

    /// <summary>
    /// プレビュー クリック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PreviewControl_Click(object sender, EventArgs e)
    {
        // Moving focus first makes the text box the active control before its value is checked and
        // applied by ValidateToolPage.
        toolPageTextBox.Focus();
        this.ValidateToolPage();
    }

    /// <summary>
    /// 総ページ数
    /// </summary>
    internal int PageCount()
    {
        // Getter and setter are overloads of one name, the pattern used for every option on this
        // form.
        return pageCount;
    }
    internal void PageCount(int value)
    {
        pageCount = value;
        // The page box learns the new maximum so its own index stays within range.
        pageTextBox.SetPageCount(pageCount);
        // The tool strip label shows the total, for example "/ 3ページ" for a count of 3.
        toolPageCountLabel.Text = "/ " + pageCount.ToString() + "ページ";
    }

    /// <summary>
    /// 現在のページ
    /// </summary>
    internal int CurrentPage()
    {
        return currentPage;
    }
    internal void CurrentPage(int value)
    {
        // No range check is made here; callers clamp the value first, as ValidateToolPage and the
        // page buttons do.
        currentPage = value;
        pageTextBox.SetPageIndex(currentPage);
        // The preview's StartPage is zero-based, so page 3 becomes StartPage 2.
        printPreviewControl.StartPage = currentPage - 1;
        // Writing the text fires ToolPage_TextChanged, which leaves the value unchanged.
        toolPageTextBox.Text = currentPage.ToString();
    }

    /// <summary>
    /// PrintDocumentの設定
    /// </summary>
    internal PrintDocument Document()
    {
        return printDocument;
    }
    internal void Document(PrintDocument value)
    {
        printDocument = value;
        // The preview control is rebound at once, so the document a caller passes in replaces the
        // one shown.
        printPreviewControl.Document = printDocument;
    }

    /// <summary>
    /// 用紙設定
    /// </summary>
    internal PaperKind PaperSize()
    {
        return paperKind;
    }
    internal void PaperSize(PaperKind value)
    {
        // Read only when InitializeDefaults creates a new document; it selects the first printer
        // paper size of this kind.
        paperKind = value;
    }

    /// <summary>
    /// 用紙向き，用紙横向指定有無
    /// </summary>
    internal bool Landscape()
    {
        return landscape;
    }
    internal void Landscape(bool value)
    {            
        // Copied into the created document's default page settings; a document supplied by the
        // caller is not changed.
        landscape = value;
    }

    /// <summary>
    /// 文書名
    /// </summary>
    internal string DocumentName()
    {
        return documentName;
    }
    internal void DocumentName(string value)
    {
        // Applied as the document name only when it is non-empty and the document is created here.
        documentName = value;
    }

    /// <summary>
    ///印刷フォント
    /// </summary>
    internal Font PrintFont()
    {
        return printFont;
    }
    internal void PrintFont(Font value)
    {
        // Passed to each TableRenderer as its text font, both for building the grid and for
        // drawing it.
        printFont = value;
    }

    /// <summary>
    /// 印刷範囲の余白
    /// </summary>
    internal Margins PageMargins()
    {
        return pageMargins;
    }
    internal void PageMargins(Margins value)
    {
        // Applied to the created document's page settings through a PageSetupDialog that is never
        // shown.
        pageMargins = value;
    }

    /// <summary>
    /// ヘッダーのフラグ
    /// </summary>
    internal HeaderFooterAlignment Style()
    {
        return style;
    }
    internal void Style(HeaderFooterAlignment value)
    {
        style = value;
    }

    /// <summary>
    /// ヘッダーの横方向テキスト
    /// </summary>
    internal string Caption()
    {
        return caption;
    }
    internal void Caption(string value)
    {
        caption = value;
    }

    /// <summary>
    /// ヘッダーの横方向テキストのマージン
    /// </summary>
    internal float LeftOffset()
    {
        return leftOffset;
    }
    internal void LeftOffset(float value)
    {
        leftOffset = value;
    }

    /// <summary>
    /// ヘッダーの縦向テキスト
    /// </summary>
    internal string Description()
    {
        return description;
    }
    internal void Description(string value)
    {
        description = value;
    }

    /// <summary>
    /// ヘッダーの縦向テキストの上部マージン
    /// </summary>
    internal float TopOffset()
    {
        return topOffset;
    }
    internal void TopOffset(float value)
    {
        topOffset = value;
    }

    /// <summary>
    /// ヘッダーの縦向テキストの下部マージン
    /// </summary>
    internal float RightOffset()
    {
        return rightOffset;
    }
    internal void RightOffset(float value)
    {
        rightOffset = value;
    }

    /// <summary>
    /// 図形付箋のタイトル
    /// </summary>
    internal new string Tag()
    {
        // Declaring methods named Tag with new hides the inherited Control.Tag property inside
        // this class.
        return tag;
    }
    internal new void Tag(string value)
    {
        tag = value;
    }

    /// <summary>
    /// 図形付箋の文字サイズ
    /// </summary>
    internal float BottomOffset()
    {
        return bottomOffset;
    }
    internal void BottomOffset(float value)
    {
        bottomOffset = value;
    }

    /// <summary>
    /// 図形付箋の余白
    /// </summary>
    internal float Spacing()
    {
        return spacing;
    }
    internal void Spacing(float value)
    {
        spacing = value;
    }

    /// <summary>
    /// ダイアログの表示タイプ
    /// </summary>
    /// <returns></returns>
    internal PreviewMode ViewMode()
    {
        return viewMode;
    }
    internal void ViewMode(PreviewMode value)
    {
        // Exactly one of the two control sets is visible after this call.
        viewMode = value;

        if (viewMode == PreviewMode.Form2)
        {
            // Form2 shows the button panel and hides the tool strip.
            this.buttonPanel.Visible = true;
            this.toolStrip.Visible = false;
        }
        else
        {
            // Any other mode shows the tool strip and hides the button panel.
            this.buttonPanel.Visible = false;
            this.toolStrip.Visible = true;
        }
    }

    /// <summary>
    ///チェック対象ChkData
    /// </summary>
    public object DataSource()
    {
        // A non-null value switches printing to the grid path; it is either a CellGrid or an
        // object that AppUtilities.GetDataTableFromObject turns into a table using DataMember.
        return dataSource;
    }

    public void DataSource(object value)
    {
        dataSource = value;
    }

    /// <summary>
    /// チェック対象テーブル名
    /// </summary>
    public string DataMember()
    {
        return dataMember;
    }
    public void DataMember(string value)
    {
        // Passed with the data source to GetDataTableFromObject when the source is not a CellGrid.
        dataMember = value;
    }

    /// <summary>
    /// 表の余白
    /// </summary>
    public float ContentSpacing()
    {
        return contentSpacing;
    }
    public void ContentSpacing(float value)
    {
        // Padding passed to BuildLayoutWithPadding when a table is converted into a grid.
        contentSpacing = value;
    }

    /// <summary>
    /// ヘッダーテキスト
    /// </summary>
    public string HeaderText()
    {
        return headerText;
    }
    public void HeaderText(string value)
    {
        // Drawn above the table on every page when non-empty; its measured height also reduces the
        // height available for rows.
        headerText = value;
    }

    /// <summary>
    /// ヘッダーフォント
    /// </summary>
    internal Font HeaderFont()
    {
        return headerFont;
    }
    internal void HeaderFont(Font value)
    {
        // On the grid path OnPrintPage measures headerText with this font even when the text is
        // empty, so set it before printing a data source.
        headerFont = value;
    }

    /// <summary>
    /// グラフィカボードの有無フラグ
    /// </summary>
    public bool RepeatHeaders()
    {
        return repeatHeaders;
    }
    public void RepeatHeaders(bool value)
    {
        // When true, every page after the first begins with a repeat of row 0 of the source grid.
        repeatHeaders = value;
    }

    /// <summary>
    /// チェックボードの罫線色
    /// </summary>
    public Color BorderColor()
    {
        return borderColor;
    }
    public void BorderColor(Color value)
    {
        // Passed to the renderer's HeaderColor property in RenderPage.
        borderColor = value;
    }

    /// <summary>
    /// チェックボードの背景色
    /// </summary>
    public Color FillColor()
    {
        return fillColor;
    }
    public void FillColor(Color value)
    {
        // Passed to the renderer's GridLineColor property in RenderPage.
        fillColor = value;
    }

    /// <summary>
    /// 選択中の罫線を外側のみにするフラグ
    /// </summary>
    public bool ShowBorders()
    {
        return showBorders;
    }
    public void ShowBorders(bool value)
    {
        // Passed to the renderer's DrawSharedBorders property in RenderPage.
        showBorders = value;
    }

    /// <summary>
    /// 列アレイ
    /// </summary>
    internal ColumnStyle[] ColumnStyles()
    {
        return columnStyles;
    }
    internal void ColumnStyles(ColumnStyle[] value)
    {
        // Applied by index to the grid's columns; entries beyond the grid's column count are
        // ignored.
        columnStyles = value;
    }

    /// <summary>
    /// 背景色アレイ
    /// </summary>
    internal Color[,] CellForeColors()
    {
        return cellForeColors;
    }
    internal void CellForeColors(Color[,] value)
    {
        // OnPrintPage applies entry [a, b] with SetBackground on GetCell(a, b); cells that throw
        // are skipped.
        cellForeColors = value;
    }

    /// <summary>
    /// 前景色アレイ
    /// </summary>
    internal Color[,] CellBackColors()
    {
        return cellBackColors;
    }
    internal void CellBackColors(Color[,] value)
    {
        // OnPrintPage applies entry [a, b] with SetForeground on GetCell(a, b); cells that throw
        // are skipped.
        cellBackColors = value;
    }

    /// <summary>
    /// ロード
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Form_Load(object sender, EventArgs e)
    {
        // In the designer there is no document or printing setup to build, so Load does nothing.
        if (this.DesignMode) { return; }

        try
        {
            // The form stays hidden while the defaults and tool strip are built.
            this.Visible = false;

            // Defaultの設定
            this.InitializeDefaults();

            // Wires the tool strip events; it runs only from Load, so PrintWithDialog without
            // showing the form leaves them unwired.
            this.InitializeToolStrip();

            // With KeyPreview the form's OnKeyDown and OnKeyUp see keys before the focused child,
            // which keeps controlKeyDown accurate for wheel zoom.
            KeyPreview = true;

            printPreviewControl.TabStop = false;

        }
        catch (Exception ex)
        {
            // A failure during setup is reported to the user instead of ending Load.
            AppUtilities.ShowError(this, ex);
        }
    }
    #endregion

    #region Display関連メソッド

    /// <summary>
    /// Defaultの設定
    /// </summary>
    /// <remarks></remarks>
    private void InitializeDefaults()
    {

        // 文書名
        if (documentName == null)
        {
            // Null strings become empty so the Equals checks below and in RenderPage cannot throw.
            documentName = string.Empty;
        }

        // ヘッダーの横方向テキスト
        if (caption == null)
        {
            caption = string.Empty;
        }

        // ヘッダーの縦向テキスト
        if (description == null)
        {
            description = string.Empty;
        }

        // 図形付箋のタイトル
        if (tag == null)
        {
            tag = string.Empty;
        }

        // ズームコンボボックスの項目設定
        zoomComboBox.FillItems();

        // PrintDocument
        if (printDocument == null)
        {
            // A document is created only when the caller supplied none; a supplied document keeps
            // its own paper and orientation.
            printDocument = new PrintDocument();

            // 用紙設定
            foreach (PaperSize paperSize in printDocument.PrinterSettings.PaperSizes)
            {
                // Picks the first installed paper size whose kind matches; if none matches, the
                // printer default stays.
                if (paperSize.Kind == paperKind)
                {
                    printDocument.DefaultPageSettings.PaperSize = paperSize;
                    // Stops at the first match so a later size of the same kind cannot override
                    // it.
                    break;
                }
            }
            // 用紙向き，用紙横向指定有無
            printDocument.DefaultPageSettings.Landscape = landscape;


            // 文書名
            if (!documentName.Equals(string.Empty))
            {
                // An empty name leaves the PrintDocument's own default name in place.
                printDocument.DocumentName = documentName;
            }

            // Only a document created here is wired to OnPrintPage; one passed in through Document
            // keeps whatever PrintPage handlers it already has.
            printDocument.PrintPage += new PrintPageEventHandler(this.OnPrintPage);

            // 印刷プレビュー表示
            printPreviewControl.Document = printDocument;

            {
                // The dialog is never shown; assigning the document ties its PageSettings to the
                // document, so setting margins here changes the document.
                PageSetupDialog pageSetupDialog = new PageSetupDialog();

                pageSetupDialog.Document = printDocument;

                // 印刷範囲の余白
                pageSetupDialog.PageSettings.Margins = pageMargins;

                // Regenerates the preview so the new margins take effect.
                printPreviewControl.InvalidatePreview();
            }
        }

        // Attached on each call, for created and supplied documents alike, so the forwarded
        // handlers and page-count updates run for any document.
        printDocument.BeginPrint += new PrintEventHandler(this.OnBeginPrint);
        printDocument.EndPrint += new PrintEventHandler(this.OnEndPrint);

        // Displayを初期化
        this.PageCount(1);
        // Provisional one-page state; the preview's own print run raises EndPrint, and OnEndPrint
        // then sets the real count for grid printing.
        CurrentPage(1);


        //引数からチェック対象フォームが渡されている場合のみ
        //印刷対象ページ順を変更する
        if (dataSource != null)
        {
            // Only a non-null data source selects grid printing; a source set after this call has
            // no effect until InitializeDefaults runs again.
            isGridPrint = true;
        }

    }

    #endregion

    #region プロパティメソッド

    /// <summary>
    /// 開始印刷処理 (イベント)
    /// </summary>
    internal void AddBeginPrintHandler(PrintEventHandler value)
    {
        // Lock-free add: reads the chain, builds a combined delegate, and stores it only if the
        // field still holds the value read, retrying otherwise.
        PrintEventHandler current = this.beginPrintHandler;
        PrintEventHandler original;
        do
        {
            original = current;
            PrintEventHandler combined = (PrintEventHandler)System.Delegate.Combine(original, value);
            // CompareExchange returns the value it found; if another thread changed the field in
            // between, the loop repeats with that value.
            current = System.Threading.Interlocked.CompareExchange(ref this.beginPrintHandler, combined, original);
        }
        while ((object)current != (object)original);
    }
    /// <summary>
    /// Same retry scheme as the add method; removing a delegate that is not in the chain leaves it
    /// unchanged, and removing the last one leaves null.
    /// </summary>
    internal void RemoveBeginPrintHandler(PrintEventHandler value)
    {
        PrintEventHandler current = this.beginPrintHandler;
        PrintEventHandler original;
        do
        {
            original = current;
            PrintEventHandler combined = (PrintEventHandler)System.Delegate.Remove(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.beginPrintHandler, combined, original);
        }
        while ((object)current != (object)original);
    }

    /// <summary>
    /// 各ページに対する印刷処理 (イベント)
    /// </summary>
    internal void AddPrintPageHandler(PrintPageEventHandler value)
    {
        // Same lock-free add as the begin-print chain, for handlers called on each page.
        PrintPageEventHandler current = this.printPageHandler;
        PrintPageEventHandler original;
        do
        {
            original = current;
            PrintPageEventHandler combined = (PrintPageEventHandler)System.Delegate.Combine(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.printPageHandler, combined, original);
        }
        while ((object)current != (object)original);
    }
    /// <summary>
    /// Removes a page handler with the same compare-and-retry loop.
    /// </summary>
    internal void RemovePrintPageHandler(PrintPageEventHandler value)
    {
        PrintPageEventHandler current = this.printPageHandler;
        PrintPageEventHandler original;
        do
        {
            original = current;
            PrintPageEventHandler combined = (PrintPageEventHandler)System.Delegate.Remove(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.printPageHandler, combined, original);
        }
        while ((object)current != (object)original);
    }

    /// <summary>
    /// 終了印刷処理 (イベント)
    /// </summary>
    internal void AddEndPrintHandler(PrintEventHandler value)
    {
        // Same lock-free add for handlers run when a print run ends.
        PrintEventHandler current = this.endPrintHandler;
        PrintEventHandler original;
        do
        {
            original = current;
            PrintEventHandler combined = (PrintEventHandler)System.Delegate.Combine(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.endPrintHandler, combined, original);
        }
        while ((object)current != (object)original);
    }
    /// <summary>
    /// Removes an end-print handler with the same compare-and-retry loop.
    /// </summary>
    internal void RemoveEndPrintHandler(PrintEventHandler value)
    {
        PrintEventHandler current = this.endPrintHandler;
        PrintEventHandler original;
        do
        {
            original = current;
            PrintEventHandler combined = (PrintEventHandler)System.Delegate.Remove(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.endPrintHandler, combined, original);
        }
        while ((object)current != (object)original);
    }

    protected void OnBeginPrint(object sender, PrintEventArgs e)
    {
        // The null check is needed because the chain is null until a handler is added.
        if ((this.beginPrintHandler != null))
        {
            this.beginPrintHandler(sender, e);
        }
    }

    /// <summary>
    /// 印刷処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void OnPrintPage(object sender, PrintPageEventArgs e)
    {
        // Runs once per page for both preview generation and real printing; a run always starts
        // with gridsPrepared false.
        try
        {
            // カーソル変更
            this.Cursor = Cursors.WaitCursor;

            System.Drawing.Graphics graphics;

            graphics = e.Graphics;


            // チェックボードを印刷ページ単位に分割する
            if (!gridsPrepared)
            {
                try
                {
                    // Without a data source this block only sets gridsPrepared, and the method
                    // goes straight to the page handlers.
                    if (isGridPrint)
                    {
                        CellGrid toDatas = null;

                        System.Type dataType = dataSource.GetType();

                        // An exact type test, so a subclass of CellGrid is converted through
                        // GetDataTableFromObject instead of being used directly.
                        if (dataType == typeof(CellGrid))
                        {
                            toDatas = (CellGrid)DataSource();
                        }
                        else
                        {
                            System.Data.DataTable dtGet = AppUtilities.GetDataTableFromObject(dataSource, dataMember);

                            // With no table, nothing is printed; the finally still marks the grids
                            // prepared, and HasMorePages keeps its default false, ending the run.
                            if (dtGet == null)
                            {
                                return;
                            }

                            TableRenderer renderer = new TableRenderer();

                            // The renderer measures text with the page's Graphics and the print
                            // font to size the rows and columns it lays out.
                            renderer.Canvas = graphics;
                            renderer.TextFont = printFont;
                            
                            // チェックボードの場合
                            toDatas = renderer.BuildLayoutWithPadding(dtGet, contentSpacing);
                        }

                        // 列の設定を反映する
                        if ((toDatas != null) && (columnStyles != null))
                        {
                            for (int i = 0; i < columnStyles.Length; i++)
                            {
                                // Stops at the smaller of the style count and the column count;
                                // for example, 5 styles on a 3-column grid apply only 3.
                                if (toDatas.GetColumns().Count <= i)
                                {
                                    break;
                                }

                                ColumnStyle columnStyle = columnStyles[i];

                                // An exception from a single column is ignored so the remaining
                                // styles are still applied.
                                try
                                {
                                    toDatas.GetColumns().GetColumn(i).SetStyle(columnStyle);
                                }
                                catch
                                {

                                }
                            }
                        }


                        // 背景色アレイ
                        if ((toDatas != null) && (cellForeColors != null))
                        {
                            // Rows are dimension 0 and columns dimension 1; the colour array may
                            // be smaller or larger than the grid, and out-of-range cells are
                            // skipped by the catch.
                            int ptCtRow = cellForeColors.GetLength(0);
                            int ptRow = cellForeColors.GetLength(1);
                            for (int ptCt = 0; ptCt < ptCtRow; ptCt++)
                            {
                                for (int pt = 0; pt < ptRow; pt++)
                                {
                                    try
                                    {
                                        GridCell toData = toDatas.GetCell(ptCt, pt);
                                        toData.SetBackground(cellForeColors[ptCt, pt]);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }


                        // 前景色アレイ
                        if ((toDatas != null) && (cellBackColors != null))
                        {
                            // Same traversal as the block above, applying each entry with
                            // SetForeground.
                            int fgCtRow = cellBackColors.GetLength(0);
                            int fgRow = cellBackColors.GetLength(1);
                            for (int fgCt = 0; fgCt < fgCtRow; fgCt++)
                            {
                                for (int fg = 0; fg < fgRow; fg++)
                                {
                                    try
                                    {
                                        GridCell toData = toDatas.GetCell(fgCt, fg);
                                        toData.SetForeground(cellBackColors[fgCt, fg]);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }


                        //------------------------------------
                        // 現在の印刷領域サイズを算出
                        //------------------------------------
                        int useHeight, useWidth;
                        int marginTop, marginBottom, marginLeft, marginRight;
                        int printablePartHeight, printablePartWidth;

                        float colHeight, rowWidth;
                        // The total height of the grid, compared below with the height left on the
                        // page.
                        colHeight = toDatas.ComputeRowWeight();
                        rowWidth = toDatas.ComputeColumnWeight();


                        // 使用可能サイズ
                        useHeight = printDocument.DefaultPageSettings.Bounds.Height;
                        useWidth = printDocument.DefaultPageSettings.Bounds.Width;

                        // 余白最大サイズ
                        marginTop = printDocument.DefaultPageSettings.Margins.Top;
                        marginBottom = printDocument.DefaultPageSettings.Margins.Bottom;
                        marginLeft = printDocument.DefaultPageSettings.Margins.Left;
                        marginRight = printDocument.DefaultPageSettings.Margins.Right;

                        // 余白を減算
                        printablePartHeight = useHeight - (marginTop + marginBottom);
                        // For example, bounds of 827 by 1169 with 100 on each side leave 627 by
                        // 969.
                        printablePartWidth = useWidth - (marginLeft + marginRight);

                        // 使用座標
                        int useY = 0;

                        // ヘッダーテキストの高さを加算
                        float headerTextHeight = graphics.MeasureString(headerText, headerFont).Height;
                        {
                            // Header height is always reserved here, even for an empty header; for
                            // example, 17.3 rounds up to 18, and with the 8 gap added, 969 becomes
                            // 943.
                            useY += Convert.ToInt32(Math.Ceiling(headerTextHeight));

                            // ヘッダーテキストの(テキストと表の隙間) とりあえずこの値を使用
                            useY += 8;
                        }
                        // ヘッダー分のサイズを減算
                        printablePartHeight -= useY;


                        //------------------------------------
                        // ページを分割
                        //------------------------------------
                        bool separateFlag = false;
                        // 印刷ボックス高さ＝チェックボードの高さ　＜＞領域サイズを比較
                        if (printablePartHeight < colHeight)
                        {
                            separateFlag = true;
                        }

                        if (separateFlag)
                        {
                            // The first page grid is created before the loop, so every row has a
                            // target.
                            CellGridCollection listPrnBox = new CellGridCollection();
                            CellGrid toNewPrnBox = listPrnBox.AddGrid(new CellGrid());

                            float sumHeight = 0;
                            int cntPage = 0;
                            // Rows are added to the current page until the running height passes
                            // the limit; the row that overflows starts the next page.
                            foreach (ViewSettings brjRow in toDatas.GetRows())
                            {
                                var rowHeight = brjRow.GetHeight();
                                sumHeight += rowHeight;

                                // Example with a limit of 100 and rows of 40: rows 1 and 2 total
                                // 80, row 3 makes 120, so row 3 opens page 2 with a running height
                                // of 40.
                                if (printablePartHeight < sumHeight)
                                {
                                    // 領域を超えたら印刷チェックボードを追加して次へ
                                    toNewPrnBox = listPrnBox.AddGrid(new CellGrid());
                                    sumHeight = 0;
                                    // The overflowing row's height is counted on the new page,
                                    // since it is added there below.
                                    sumHeight += rowHeight;

                                    // グラフィカボードを追加
                                    if ((repeatHeaders))
                                    {
                                        // Row 0 of the source is added as the first row of each
                                        // new page, and its height is counted, so in the example
                                        // above page 2 starts at 80.
                                        ViewSettings brjRowWk = toDatas.GetRows().GetRow(0);
                                        toNewPrnBox.GetRows().AddRow(brjRowWk);

                                        cntPage ++;

                                        // グラフィカボードの高さを加算
                                        sumHeight += brjRowWk.GetHeight();
                                    }
                                }

                                // 印刷チェックボードにデータタイプを追加
                                toNewPrnBox.GetRows().AddRow(brjRow);
                            }
                            // Every page grid receives the source's spacing and all of its column
                            // definitions, so the cells written below exist in each page.
                            foreach (CellGrid toPrnBox in listPrnBox)
                            {
                                // 間隔を設定
                                toPrnBox.SetSpacing(toDatas.GetSpacing());
                                // 列定義を追加
                                foreach(TimingOption itemDefine in toDatas.GetColumns())
                                {
                                    toPrnBox.GetColumns().AddColumn(itemDefine);
                                }
                            }

                            // ページ分のデータ件数を作成し取得
                            int listCountForAll = 0;
                            foreach (CellGrid toPrnBox in listPrnBox)
                            {
                                listCountForAll += toPrnBox.GetRows().Count;
                            }

                            // 1ページ目の座標
                            int colCount = toDatas.GetColumns().Count;
                            int pageIndex = 0;
                            int rowCount = 0;
                            int nextRow = 0;
                            bool isGrphBrd = false;
                            // Walks the page rows in order; rowCount is the row inside the current
                            // page, and rowAdj is the matching source row.
                            for (int i = 0; i < listCountForAll; i++)
                            {
                                // 2ページ目以降調整
                                int rowAdj = i - nextRow;

                                // グラフィカボードが有効なら
                                if (repeatHeaders)
                                {
                                    // 最初の行はグラフィカボードなので使用しない
                                    // ( ただし、2ページ目から)
                                    if ((isGrphBrd) && (rowCount == 0))
                                    {
                                        // 座標0は、グラフィックボードなので飛ばして次へ
                                        rowAdj = 0;
                                        // Example with three source rows, two per page and
                                        // repeated headers: i=2 opens page 2 and copies source row
                                        // 0, then nextRow becomes 1, so i=3 maps to source row 2.
                                        nextRow++;
                                    }
                                }

                                for (int j = 0; j < colCount; j++)
                                {
                                    // 列のインデックスはそのままでOK
                                    int colAdj = j;

                                    // チェック範囲外ならば次へ
                                    if ((rowCount < listPrnBox.GetGrid(pageIndex).GetRows().Count) && (j < listPrnBox.GetGrid(pageIndex).GetColumns().Count))
                                    {
                                        // 本当は印刷チェックボードをまるまる追加できれば良いが
                                        //値のみの割り当てに留めている
                                        object strAdd = toDatas.GetCell(rowAdj, colAdj).GetValue();
                                        // Only the value and the two colours are copied into the
                                        // page grid's cell, not the cell object itself.
                                        listPrnBox.GetGrid(pageIndex).GetCell(rowCount, colAdj).SetValue(strAdd);

                                        // Datatypeの背景色を割り当て
                                        Color fgcolor = toDatas.GetCell(rowAdj, colAdj).GetBackground();
                                        listPrnBox.GetGrid(pageIndex).GetCell(rowCount, colAdj).SetBackground(fgcolor);

                                        // Datatypeの前景色を割り当て
                                        Color bgcolor = toDatas.GetCell(rowAdj, colAdj).GetForeground();
                                        listPrnBox.GetGrid(pageIndex).GetCell(rowCount, colAdj).SetForeground(bgcolor);
                                    }
                                }

                                // 行カウントアップ
                                rowCount++;

                                // 印刷チェックボードの行数を超えたら
                                if (listPrnBox.GetGrid(pageIndex).GetRows().Count <= rowCount)
                                {
                                    // OPチェックボードの行カウントリセット
                                    pageIndex++;
                                    rowCount = 0;

                                    // グラフィカボードFlg設定
                                    isGrphBrd = true;
                                }
                            }

                            // Replaces the previous run's grids with the pages built here.
                            printGrids = listPrnBox;
                        }
                        else
                        {
                            // For an unsplit table, the single page is the source grid itself.
                            printGrids.Clear();
                            printGrids.AddGrid(toDatas);
                        }
                    }


                }
                finally
                {
                    // Set in finally so that an exception during splitting does not make every
                    // later page retry the split in the same run.
                    gridsPrepared = true;
                }
            }

            {
                CellGrid data;

                if (isGridPrint)
                {
                    // No grids means no page is drawn, and the run ends because HasMorePages stays
                    // false.
                    if (printGrids.Count == 0)
                    {
                        return;
                    }

                    // 最初のページの場合に、印刷代替情報入力されていた場合
                    if(e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages && printPageNumber == 1)
                    {
                        printPageNumber = e.PageSettings.PrinterSettings.FromPage;

                        printGridIndex = printPageNumber - 1;
                    }

                    // Picks the grid for this page from the index kept across calls.
                    data = printGrids.GetGrid(printGridIndex);

                    var widht = data.ComputeRowWeight();
                    var height = data.ComputeColumnWeight();

                    // Draws the header text and this page's grid at the page's margin origin.
                    this.RenderPage(e, printGrids.GetGrid(printGridIndex));

                    printGridIndex++;
                    // After the last grid, the run ends and all per-run state is reset so the next
                    // preview or print starts again from page 1 with a fresh split.
                    if (printGridIndex == printGrids.Count)
                    {
                        e.HasMorePages = false;

                        gridsPrepared = false;
                        printGridIndex = 0;
                        printPageNumber = 1;

                        // The return skips the external page handlers on this final page.
                        return;
                    }
                    // 2ページ以降の場合に、印刷代替情報入力されていた場合
                    if (e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages
                        && e.PageSettings.PrinterSettings.ToPage <= printPageNumber)
                    {
                        e.HasMorePages = false;

                        gridsPrepared = false;
                        printGridIndex = 0;
                        printPageNumber = 1;

                        return;
                    }
                    // Asks the print system for another page, which calls this method again with
                    // the next index.
                    e.HasMorePages = true;

                    // Keeps the one-based page number in step with printGridIndex for the ToPage
                    // check on the next call.
                    printPageNumber ++;
                }

                // Reached on the plain path and on grid pages that are not the last of the run;
                // the early returns above skip it.
                if ((this.printPageHandler != null))
                {
                    this.printPageHandler(sender, e);
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are reported to the user, and the finally restores the cursor whatever
            // happened.
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            // カーソル戻し
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// 終了印刷処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void OnEndPrint(object sender, PrintEventArgs e)
    {
        // The preview's own run ends here too, so the navigation total follows the number of grids
        // just built.
        if (isGridPrint)
        {
            this.PageCount(printGrids.Count);
        }

        // Caller handlers run after the grid page count is set, so they see the real total.
        if (this.endPrintHandler != null)
        {
            this.endPrintHandler(sender, e);
        }

        // After any run with pages, the preview returns to the first page; the value goes through
        // the page box, so its GetPageIndex decides the final page.
        if (0 < pageCount)
        {
            pageTextBox.SetPageIndex(1);

            CurrentPage(pageTextBox.GetPageIndex());
        }

        // Re-enables or disables the navigation buttons for the new page and total.
        this.UpdateButtons();
    }

    #endregion

    #region ボタン操作

    /// <summary>
    /// 印刷
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Print_Click(object sender, EventArgs e)
    {
        try
        {
            // カーソル変更
            this.Cursor = Cursors.WaitCursor;

            // 印刷設定画面を表示
            if (!this.ShowPrintDialog())
            {
                return;
            }

            // 印刷
            printDocument.PrintController = new StandardPrintController(); // Mono's preview leaves its own controller on the document
            // Prints with the range chosen in the dialog; OnPrintPage reads it from the page's
            // PrinterSettings. An exception ends the click with no message; only the cursor is
            // restored.
            printDocument.Print();
        }
        catch
        {

        }
        finally
        {
            // カーソル戻し
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// 拡大
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ZoomIn_Click(object sender, EventArgs e)
    {
        try
        {
            // カーソル変更
            this.Cursor = Cursors.WaitCursor;

            // 表示タイプ＝FORM1の場合(上部コンボボックスの同期化)
            if (viewMode == PreviewMode.Form1)
            {
                // In Form1 mode the tool strip combo is the visible one, so its index is copied
                // into the panel combo, which holds the zoom value used below.
                zoomComboBox.SelectedIndex = toolZoomComboBox.SelectedIndex;
            }

            int val = zoomComboBox.GetZoomPercent();
            // A negative percent stands for automatic zoom; leaving it turns AutoZoom off and
            // starts again from 100%.
            if (val < 0)
            {
                printPreviewControl.AutoZoom = false;
                val = 100;
            }
            else
            {
                // Each step adds 25 points, for example 100% to 125%.
                val += 25;
            }

            // ズーム値設定
            zoomComboBox.SetZoomPercent(val);

            // 印刷プレビュー
            printPreviewControl.Zoom = zoomComboBox.GetZoomFactor();

            // 上部コンボボックスのズーム値設定
            int iZoom = Convert.ToInt32(printPreviewControl.Zoom * 100);
            // Shows the zoom the preview actually applied, for example a factor of 1.25 shown as
            // "125%".
            toolZoomComboBox.Text = iZoom.ToString("0") + "%";
        }
        catch
        {

        }
        finally
        {
            // カーソル戻し
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// ズーム値変更処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Zoom_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // カーソル変更
            this.Cursor = Cursors.WaitCursor;

            // 印刷プレビュー
            if (zoomComboBox.GetZoomFactor() < 0f)
            {
                printPreviewControl.AutoZoom = true;
            }
            else
            {
                // AutoZoom is turned off before setting Zoom so the preview keeps the chosen
                // factor.
                printPreviewControl.AutoZoom = false;
                printPreviewControl.Zoom = zoomComboBox.GetZoomFactor();
            }
        }
        catch
        {

        }
        finally
        {
            // カーソル戻し
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// ズーム値変更処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Zoom_Validated(object sender, EventArgs e)
    {
        try
        {
            // カーソル変更
            this.Cursor = Cursors.WaitCursor;

            // 印刷プレビュー
            if (zoomComboBox.GetZoomFactor() < 0f)
            {
                printPreviewControl.AutoZoom = true;
            }
            else
            {
                printPreviewControl.AutoZoom = false;
                printPreviewControl.Zoom = zoomComboBox.GetZoomFactor();
            }
        }
        catch
        {

        }
        finally
        {
            // カーソル戻し
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// 縮小
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ZoomOut_Click(object sender, EventArgs e)
    {
        try
        {
            // カーソル変更
            this.Cursor = Cursors.WaitCursor;

            // 表示タイプ＝FORM1の場合(上部コンボボックスの同期化)
            if (viewMode == PreviewMode.Form1)
            {
                // Syncs the hidden panel combo from the visible tool strip combo before stepping,
                // as in ZoomIn_Click.
                zoomComboBox.SelectedIndex = toolZoomComboBox.SelectedIndex;
            }

            int val = zoomComboBox.GetZoomPercent();
            // From automatic zoom, the first step out also lands on 100% rather than subtracting.
            if (val < 0)
            {
                printPreviewControl.AutoZoom = false;
                val = 100;
            }
            else
            {
                // Each step removes 25 points, for example 100% to 75%.
                val -= 25;
            }

            // ズーム値設定
            zoomComboBox.SetZoomPercent(val);

            // 印刷プレビュー
            printPreviewControl.Zoom = zoomComboBox.GetZoomFactor();

            // 上部コンボボックスのズーム値設定
            int iZoom = Convert.ToInt32(printPreviewControl.Zoom * 100);
            // Keeps the tool strip combo's text equal to the zoom now in effect.
            toolZoomComboBox.Text = iZoom.ToString("0") + "%";
        }
        catch
        {

        }
        finally
        {
            // カーソル戻し
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// 前のページ
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PreviousPage_Click(object sender, EventArgs e)
    {
        try
        {
            // カーソル変更
            this.Cursor = Cursors.WaitCursor;

            // Already on page 1, so there is nothing to go back to.
            if (currentPage <= 1)
            {
                return;
            }

            // 現在のページデクリメント
            CurrentPage(CurrentPage() - 1);

            this.UpdateButtons();
        }
        catch
        {

        }
        finally
        {
            // カーソル戻し
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// 現在のページ
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page_Validated(object sender, EventArgs e)
    {
        try
        {
            // カーソル変更
            this.Cursor = Cursors.WaitCursor;

            // The page box's GetPageIndex supplies the page, so its own limits, set through
            // SetPageCount, apply.
            CurrentPage(pageTextBox.GetPageIndex());

            this.UpdateButtons();
        }
        catch
        {

        }
        finally
        {
            // カーソル戻し
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// 次のページ
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void NextPage_Click(object sender, EventArgs e)
    {
        try
        {
            // カーソル変更
            this.Cursor = Cursors.WaitCursor;

            // Already on the last page, so the click does nothing.
            if (pageCount <= currentPage)
            {
                return;
            }

            // 現在のページインクリメント
            CurrentPage(CurrentPage() + 1);

            this.UpdateButtons();
        }
        catch
        {

        }
        finally
        {
            // カーソル戻し
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// ページ設定
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PageSetup_Click(object sender, EventArgs e)
    {
        try
        {
            // カーソル変更
            this.Cursor = Cursors.WaitCursor;

            // ページ設定画面を表示
            if (!this.ShowPageSetupDialog())
            {
                return;
            }

            // The preview is regenerated only when the page setup dialog was accepted.
            printPreviewControl.InvalidatePreview();
        }
        catch
        {

        }
        finally
        {
            // カーソル戻し
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// 閉じる
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Close_Click(object sender, EventArgs e)
    {
        try
        {
            // カーソル変更
            this.Cursor = Cursors.WaitCursor;

            // Closes the form; the cursor reset in finally then applies to a closing form.
            this.Close();
        }
        catch
        {

        }
        finally
        {
            // カーソル戻し
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// 印刷設定
    /// </summary>
    /// <remarks></remarks>
    private bool ShowPrintDialog()
    {
        PrintDialog dialog = new PrintDialog();

        dialog.Document = printDocument;
        // Allows a page range; OnPrintPage honours FromPage and ToPage when the range is
        // SomePages.
        dialog.AllowSomePages = true;

        //-----------------------------------------
        // 印刷範囲
        //-----------------------------------------
        // 最小ページ
        dialog.PrinterSettings.MinimumPage = 1;
        // 最大ページ
        dialog.PrinterSettings.MaximumPage = pageCount;
        // から
        dialog.PrinterSettings.FromPage = dialog.PrinterSettings.MinimumPage;
        // まで
        dialog.PrinterSettings.ToPage = dialog.PrinterSettings.MaximumPage;

        // Only Cancel counts as declined; any other result is treated as accepted.
        if( DialogResult.Cancel == dialog.ShowDialog( this ) )
        {
            return( false );
        }

        return( true );
    }

    /// <summary>
    /// ページ設定
    /// </summary>
    /// <remarks></remarks>
    private bool ShowPageSetupDialog()
    {
        PageSetupDialog dialog = new PageSetupDialog();

        dialog.Document = printDocument;
        // Lets the dialog show and convert margins in metric units.
        dialog.EnableMetric = true;

        if (DialogResult.Cancel == dialog.ShowDialog(this))
        {
            return (false);
        }

        return (true);
    }

    #endregion

    #region マウスホイール

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);

        // Records whether Ctrl was part of this key event; KeyPreview ensures the form sees it
        // first.
        controlKeyDown = e.Control;
    }

    protected override void OnKeyUp(KeyEventArgs e)
    {
        base.OnKeyUp(e);

        // Any key release clears the flag, so Ctrl+wheel zoom stops once any key goes up.
        controlKeyDown = false;
    }

    protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
    {
        base.OnMouseWheel(e);

        // With Ctrl held, one wheel event triggers one 25-point zoom step whatever the size of
        // Delta.
        if (controlKeyDown)
        {
            // 縮小
            if (e.Delta < 0)
            {
                // A negative Delta (wheel toward the user) zooms out.
                ZoomOut_Click(this, e);
            }

            // 拡大
            if (0 < e.Delta)
            {
                // A positive Delta (wheel away from the user) zooms in.
                ZoomIn_Click(this, e);
            }
        }
        else
        {
            IntPtr val;

            ScrollInfo ptr = default(ScrollInfo);
            // The Win32 call reads this size to know which version of the struct it was given.
            ptr.Size = System.Runtime.InteropServices.Marshal.SizeOf(ptr);
            ptr.Mask = ScrollInfoMask.Pos;
            // The scroll step per wheel event equals the zoom percent; for example, at 125% each
            // notch moves 125 units.
            int iUnit = Convert.ToInt32(printPreviewControl.Zoom * 100);

            val = this.printPreviewControl.Handle;

            // Reads the preview control's current vertical position into ptr.
            GetScrollInfo(val, ScrollBarKind.Vertical, ref ptr);

            // Wheel away from the user scrolls up by lowering the position; wheel toward the user
            // scrolls down.
            if (e.Delta > 0)
                ptr.Position = ptr.Position - iUnit;
            else
                ptr.Position = ptr.Position + iUnit;

            // Moves the scroll bar only; the preview redraws its pages when it handles the message
            // posted below.
            SetScrollInfo(val, ScrollBarKind.Vertical, ref ptr, true);

            //WM_VSCROLL message; sends 4 = SB_THUMBPOSITION
            IntPtr wParam = new IntPtr((ptr.Position << 16) + SB_THUMBPOSITION);

            // For example, a position of 300 gives a wParam of (300 << 16) + 4, which tells the
            // control to move its view to that position.
            PostMessage(val, WM_VSCROLL, wParam, IntPtr.Zero);
        }
    }

    /// <summary>
    /// Only exact TextBox or RichTextBox types are handled; subclasses and other controls are left
    /// alone.
    /// </summary>
    private void SetTabStops(Control control, int value)
    {
        Type controlType = control.GetType();

        if (typeof(TextBox) == controlType || typeof(RichTextBox) == controlType)
        {
            // Reading Handle creates the control's window if it does not exist yet.
            IntPtr tmp = control.Handle;
            int Msg = 203;
            int Count = 1;
            int[] valArray = new int[1];
            valArray[0] = value;

            // Sends message 203 with a count of 1 and a single-element array holding value.
            SendMessage(tmp, Msg, Count, valArray);
        }
    }

    #endregion

    #region メソッド

    /// <summary>
    /// Prints directly without showing the preview: it builds the defaults, asks for the printer
    /// and range, and prints.
    /// </summary>
    internal void PrintWithDialog()
    {
        // 画面描画中はスルー
        if (this.DesignMode) { return; }

        try
        {
            // カーソル変更
            this.Cursor = Cursors.WaitCursor;

            // The form stays hidden, since only the dialog and the print job are needed.
            this.Visible = false;

            // Defaultの設定
            this.InitializeDefaults();

            // InitializeToolStrip is not called here, so the tool strip's events stay unwired
            // unless the form is later loaded.
            KeyPreview = true;

            // 印刷設定画面を表示
            if (!this.ShowPrintDialog())
            {
                // A cancelled dialog ends the call with nothing printed.
                return;
            }

            // 印刷
            printDocument.Print();
        }
        catch
        {

        }
        finally
        {
            // カーソル戻し
            this.Cursor = Cursors.Default;
        }
    }
    #endregion


    #region その他

    /// <summary>
    /// ボタンの使用の可/不可の処理
    /// </summary>
    /// <remarks></remarks>
    private void UpdateButtons()
    {
        //--------------------------------------------
        // ページの最小値・最大値で、押せるボタンの切替え
        //--------------------------------------------
        if (CurrentPage() <= 1)
        {
            // On the first page, both back controls and the first-page button are disabled.
            previousPageButton.Enabled = false;
            toolPreviousPageButton.Enabled = false;
            toolFirstPageButton.Enabled = false;
        }
        else
        {
            // On any page after the first, the back controls and the first-page button are
            // enabled.
            previousPageButton.Enabled = true;
            toolPreviousPageButton.Enabled = true;
            toolFirstPageButton.Enabled = true;
        }

        // On or past the last page, forward movement is disabled.
        if (pageCount <= CurrentPage())
        {
            nextPageButton.Enabled = false;
            toolNextPageButton.Enabled = false;
            toolLastPageButton.Enabled = false;
        }
        else
        {
            // With pages still ahead, the forward controls and the last-page button are enabled.
            nextPageButton.Enabled = true;
            toolNextPageButton.Enabled = true;
            toolLastPageButton.Enabled = true;
        }

        //--------------------------------------------
        // ページが1の場合は"最初のページへ移動""最後のページへ移動"を押せなくする
        //--------------------------------------------
        if (pageCount <= 1)
        {
            // With one page or none, the jump buttons stay disabled even if the checks above
            // enabled them.
            toolFirstPageButton.Enabled = false;
            toolLastPageButton.Enabled = false;
        }
    }

    /// <summary>
    /// ボタンイメージの設定
    /// </summary>
    /// <remarks></remarks>
    private void InitializeToolStrip()
    {
        // ボタンイメージの設定
        this.toolPrintButton.Image = imageList.Images["Print.bmp"];
        // Images are reassigned by image-list key, replacing the ones loaded from resources in
        // InitializeComponent.
        this.toolZoomInButton.Image = imageList.Images["PageSetting.bmp"];
        this.toolZoomOutButton.Image = imageList.Images["Home.bmp"];
        this.toolFirstPageButton.Image = imageList.Images["NextPage.bmp"];
        this.toolPreviousPageButton.Image = imageList.Images["PrevPage.bmp"];
        this.toolNextPageButton.Image = imageList.Images["OK.bmp"];
        this.toolLastPageButton.Image = imageList.Images["CloseBig.bmp"];
        this.toolPageSetupButton.Image = imageList.Images["LastPage.bmp"];
        this.toolCloseButton.Image = imageList.Images["Close.bmp"];

        // 印刷イベント追加
        this.toolPrintButton.Click += new System.EventHandler(this.Print_Click);

        // 拡大イベント追加
        this.toolZoomInButton.Click += new System.EventHandler(this.ZoomIn_Click);

        // 縮小イベント追加
        this.toolZoomOutButton.Click += new System.EventHandler(this.ZoomOut_Click);

        // 最初のページへイベント追加
        this.toolFirstPageButton.Click += new System.EventHandler(this.FirstPage_Click);

        // 前のページイベント追加
        this.toolPreviousPageButton.Click += new System.EventHandler(this.PreviousPage_Click);

        // 次のページへ移動イベント追加
        this.toolNextPageButton.Click += new System.EventHandler(this.NextPage_Click);

        // 最後のページへ移動イベント追加
        this.toolLastPageButton.Click += new System.EventHandler(this.LastPage_Click);

        // ページ設定イベント追加
        this.toolPageSetupButton.Click += new System.EventHandler(this.PageSetup_Click);

        // 閉じるイベント追加
        this.toolCloseButton.Click += new System.EventHandler(this.Close_Click);

        //これの引数はSystem.Object
        this.toolZoomComboBox.Items.Clear();

        // Copies each panel combo item's text, so both combos offer the same entries; FillItems
        // must already have run, which InitializeDefaults does before this in Load.
        for (int i = 0; i <= (int)zoomComboBox.Items.Count - 1; i++)
        {
        	this.toolZoomComboBox.Items.Add(zoomComboBox.Items[i].ToString());
        }

        // Starts on the automatic entry, matching the preview control's default of fitting the
        // page.
        this.toolZoomComboBox.SelectedIndex = ZoomComboBox.AutoIndex;

        // Three characters allow typed values up to "400".
        this.toolZoomComboBox.MaxLength = 3;
        this.toolPageTextBox.Text = "0";
        this.toolPageTextBox.MaxLength = 9;

        // ズーム値変更
        this.toolZoomComboBox.SelectedIndexChanged += new System.EventHandler(this.ToolZoom_SelectedIndexChanged);
        this.toolZoomComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.ToolZoom_Validating);
        this.toolZoomComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ToolZoom_KeyPress);

        // 現在のページ
        this.toolPageTextBox.TextChanged += new System.EventHandler(this.ToolPage_TextChanged);
        this.toolPageTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ToolPage_KeyPress);
        this.toolPageTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.ToolPage_Validating);
    }

    /// <summary>
    /// コンボボックス(上部）イベント処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ToolZoom_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // Applies the chosen entry's text directly, without the normalizing step the Validating
        // path does.
        this.ApplyToolZoom();
    }

    /// <summary>
    /// コンボボックス(上部）コントロールフォーカスを失った時に値をチェック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ToolZoom_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // Normalizes the typed text first so ApplyToolZoom parses a clean value.
        this.NormalizeToolZoomText();
        this.ApplyToolZoom();
    }

    /// <summary>
    /// コンボボックス(上部）←キーを押下した時の値のチェック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ToolZoom_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
        // Only digits and backspace (8) reach the box; every other key is swallowed.
        if (e.KeyChar < '0' || e.KeyChar > '9')
        {
            if (e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        // Enter applies the typed zoom at once instead of waiting for focus to leave.
        if (e.KeyChar == '\r')
        {
            e.Handled = true;
            this.NormalizeToolZoomText();
            this.ApplyToolZoom();
        }
    }

    /// <summary>
    /// ズーム値のチェック
    /// </summary>
    /// <remarks></remarks>
    private void NormalizeToolZoomText()
    {
        string val = toolZoomComboBox.Text;

        // The automatic entry is left as is; ApplyToolZoom recognises it by this exact text.
        if (ZoomComboBox.AutoText == val)
        {
            return;
        }

        // 「％」「%」抹消
        val = val.Replace('％', '%');
        val = val.TrimEnd('%');

        // Check for Other
        int iVal = 0;
        // Unparsable text, such as "abc", falls back to 100.
        if (!int.TryParse(val, out iVal))
        {
            // エラー値が返ってきたら初期値セット
            iVal = 100;
        }

        // Clamps to the 25 to 400 range; for example, "1000%" becomes "400%" and "10" becomes
        // "25%".
        if (iVal < 25) { iVal = 25; }
        if (400 < iVal) { iVal = 400; }

        // 編集アピアランス
        toolZoomComboBox.Text = iVal.ToString() + "%";
    }

    /// <summary>
    /// ズーム値変更処理
    /// </summary>
    /// <remarks></remarks>
    private void ApplyToolZoom()
    {
        string val = toolZoomComboBox.Text;

        // The automatic entry switches the preview to fit-to-window and skips the numeric path.
        if (ZoomComboBox.AutoText == val)
        {
            printPreviewControl.AutoZoom = true;
            return;
        }

        // 「%」抹消
        val = val.TrimEnd('%');

        // Check for Other
        int iVal = 0;
        // Text that still fails to parse falls back to 100%.
        if (!int.TryParse(val, out iVal))
        {
            // エラー値が返ってきたら初期値セット
            iVal = 100;
        }

        // The same 25 to 400 clamp as NormalizeToolZoomText, so a selected entry outside that
        // range is pulled in too.
        if (iVal < 25) { iVal = 25; }
        if (400 < iVal) { iVal = 400; }

        // Decimal division keeps the factor exact; for example, 150 becomes 1.5 before the cast to
        // double.
        decimal zoom = iVal / 100M ;

        // AutoZoom must be off, or the control would keep resizing the pages to fit.
        printPreviewControl.AutoZoom = false;
        printPreviewControl.Zoom = ((double)(zoom));

        // 編集アピアランス
        toolZoomComboBox.Text = iVal.ToString() + "%";
    }

    /// <summary>
    /// テキストボックス(上部）イベント処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ToolPage_TextChanged(object sender, System.EventArgs e)
    {
        
        // Parses the new text into locals only; no control or field is changed.
        string val = toolPageTextBox.Text;

        int intVal = 0;

        if (!int.TryParse(val, out intVal))
        {
            val = "0";
        }
    }

    /// <summary>
    /// テキストボックス(上部）←キーを押下した時の値のチェック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ToolPage_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
        // The same digit-and-backspace filter as the zoom combo.
        if (e.KeyChar < '0' || e.KeyChar > '9')
        {
            if (e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }

        // Enter commits the typed page at once.
        if (e.KeyChar == '\r')
        {
            e.Handled = true;
            this.ValidateToolPage();
        }
    }

    /// <summary>
    /// テキストボックス(上部）フォームフォーカスを失った時に値のチェック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ToolPage_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // Runs the same check when focus leaves the page box; the event is never cancelled.
        this.ValidateToolPage();
    }

    /// <summary>
    /// テキストボックス(上部）フォームフォーカスを失った時,またはEnter押下時の値のチェック
    /// </summary>
    /// <returns></returns>
    /// <remarks></remarks>
    private bool ValidateToolPage()
    {
        // Stays true only when the text was a valid page within range; callers here ignore the
        // result.
        bool isValid = true;

        string val = toolPageTextBox.Text;

        int intVal = 0;
        

        // Unparsable text returns to the current page and the box is restored to it.
        if (!int.TryParse(val, out intVal))
        {
            isValid = false;
            intVal = currentPage;

            toolPageTextBox.Text = intVal.ToString();
        }

        // Values below 1 go to the first page.
        if (intVal < 1)
        {
            isValid = false;
            intVal = 1;
        }

        // Values above the total go to the last page; for example, "9" with 5 pages becomes page 5
        // and the result is false.
        if (pageCount < intVal)
        {
            isValid = false;
            intVal = pageCount;
        }

        // The preview is moved only when the page really changes.
        if (currentPage != intVal)
        {
            CurrentPage(intVal);
        }


        // Rewrites the box when the clamped value differs from the text, for example "09" or an
        // out-of-range number.
        if (intVal.ToString() != toolPageTextBox.Text)
        {
            toolPageTextBox.Text = intVal.ToString();
        }

        // Refreshes the navigation buttons even when the page did not change.
        this.UpdateButtons();

        return isValid;
    }

    /// <summary>
    /// 最初のページへ移動
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FirstPage_Click(object sender, EventArgs e)
    {
        try
        {
            // カーソル変更
            this.Cursor = Cursors.WaitCursor;

            // Jumps to page 1; unlike the previous and next handlers, errors here are reported to
            // the user.
            if (currentPage != 1)
            {
                CurrentPage(1);
            }

            this.UpdateButtons();
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            // カーソル戻し
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// 最後のページへ移動
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void LastPage_Click(object sender, EventArgs e)
    {
        try
        {
            // カーソル変更
            this.Cursor = Cursors.WaitCursor;

            // Jumps to the last page using the current total.
            if (currentPage != pageCount)
            {
                CurrentPage(pageCount);
            }

            this.UpdateButtons();
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            // カーソル戻し
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// 印刷処理 (テキスト)
    /// </summary>
    /// <param name="e"></param>
    /// <remarks></remarks>
    private void RenderPage(PrintPageEventArgs e, DataTable table)
    {
        // The table overload with zero padding.
        this.RenderPage(e, table, 0f);
    }

    /// <summary>
    /// 印刷処理 (チェックボード)
    /// </summary>
    /// <param name="e"></param>
    /// <param name="table"></param>
    /// <param name="padding"></param>
    /// <remarks></remarks>
    private void RenderPage(PrintPageEventArgs e, DataTable table, float padding)
    {
        // Each call uses a fresh renderer bound to this page's Graphics and the print font.
        System.Drawing.Graphics graphics = e.Graphics;

        TableRenderer brdObj = new TableRenderer();

        brdObj.Canvas = graphics;
        brdObj.TextFont = printFont;


        int y;
        int x;

        // Drawing starts at the top-left of the page's margin bounds.
        y = e.MarginBounds.Top;
        x = e.MarginBounds.Left;

        //----------------------------------
        // ヘッダー文字
        //----------------------------------
        if (!headerText.Equals(string.Empty))
        {
            // The header is drawn in black at the margin origin, and the table starts below it.
            graphics.DrawString(headerText, headerFont, Brushes.Black, x, y);

            float tmpY = graphics.MeasureString(headerText, headerFont).Height;
            // The ceiling of the header height plus the 8 gap must match what OnPrintPage
            // subtracts when it splits pages, or rows could run past the bottom margin.
            y += Convert.ToInt32(Math.Ceiling(tmpY));

            // 罫線とテキストの隙間を確保
            y += 8;
        }


        //----------------------------------
        // チェックボードを描画
        //----------------------------------

        brdObj.OriginTop = (float)y;
        // The table's origin is placed after the header offset.
        brdObj.OriginLeft = (float)x;

        // Maps the form's colour and border options onto the renderer's properties.
        brdObj.HeaderColor = borderColor;
        brdObj.GridLineColor = fillColor;
        brdObj.DrawSharedBorders = showBorders;

        // Draws the table with the given padding.
        brdObj.RenderTableWithPadding(table, padding);
    }

    /// <summary>
    /// 印刷処理
    /// </summary>
    /// <param name="e"></param>
    /// <param name="grid"></param>
    /// <remarks></remarks>
    private void RenderPage(PrintPageEventArgs e, CellGrid grid)
    {

        // Grid overload used by OnPrintPage for each page; the layout steps match the table
        // overload.
        int y;
        int x;


        System.Drawing.Graphics graphics = e.Graphics;
        TableRenderer brdObj = new TableRenderer();
        brdObj.Canvas = graphics;
        brdObj.TextFont = printFont;

        y = e.MarginBounds.Top;
        // Starts at the margin origin, as in the table overload.
        x = e.MarginBounds.Left;

        //----------------------------------
        // ヘッダー文字
        //----------------------------------
        if (!headerText.Equals(string.Empty))
        {
            // The header repeats on every page, using the same offset reserved during the split.
            graphics.DrawString(headerText, headerFont, Brushes.Black, x, y);

            float tmpY = graphics.MeasureString(headerText, headerFont).Height;
            y += Convert.ToInt32(Math.Ceiling(tmpY));

            // 罫線とテキストの隙間を確保
            y += 8;
        }


        //----------------------------------
        // チェックボードを描画
        //----------------------------------

        brdObj.OriginTop = (float)y;
        // The grid is drawn after the header offset, at the left margin.
        brdObj.OriginLeft = (float)x;

        brdObj.HeaderColor = borderColor;
        brdObj.GridLineColor = fillColor;
        brdObj.DrawSharedBorders = showBorders;
        // Renders the page grid prepared by OnPrintPage.
        brdObj.RenderLayout(grid);
    }
    #endregion
}
