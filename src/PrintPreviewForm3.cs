/*
 * Shows a print-preview window that lays rich or plain text out on pages and lets the user zoom,
 * move between pages, change page setup and print. Callers configure it through the Set methods
 * (text or RTF, font, paper, margins, header format and positions) and then show it or call
 * PrintDirectly. On load it creates a PrintDocument if none was supplied and wires up BeginPrint
 * and EndPrint; it wires PrintPage only on a document it creates. In each such pass the print
 * position is reset, text is laid out page by page with PrintableRichTextBox.PrintRange, header
 * and extra texts are stamped on, and the final page count drives navigation. A button panel and a
 * ToolStrip share the same handlers, SetPreviewMode picks which one is visible, and callers may
 * add handlers that run after each printing phase.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

internal sealed partial class PrintPreviewForm3 : Form
{
	[DllImport("User32.dll", EntryPoint = "SendMessage")]
	private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int[] lParam);

	[DllImport("user32.dll", EntryPoint = "SetScrollInfo")]
	private static extern int SetScrollInfo(IntPtr hWnd, ScrollBarKind bar, ref ScrollInfo scrollInfo, bool redraw);

	[DllImport("user32.dll", EntryPoint = "GetScrollInfo")]
	private static extern int GetScrollInfo(IntPtr hWnd, ScrollBarKind bar, ref ScrollInfo scrollInfo);

	[DllImport("user32.dll", EntryPoint = "PostMessage")]
	private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

	/// <summary>
	/// Sets defaults: no header or footer, a 30-unit offset for every stamped text, a tab size of
	/// 4, and an empty hidden source box plus a rich-text printer that holds the content to print.
	/// Only the previewMode field is set here, so the two toolbars keep their designer visibility
	/// until SetPreviewMode is called.
	/// </summary>
	internal PrintPreviewForm3()
	{
		this.InitializeComponent();
		this.pageCount = 0;
		this.currentPage = 0;
		this.paperKind = PaperKind.A4;
		this.landscape = false;
		this.documentName = AppConstants.AppName;
		this.printingPage = 1;
		this.documentText = string.Empty;
		this.rtfContent = string.Empty;
		this.tabSize = 4;
		this.headerFooterAlign = HeaderFooterAlignment.None;
		this.headerFormat = string.Empty;
		this.headerMargin = 30f;
		this.topText = string.Empty;
		this.topY = 30f;
		this.topX = 30f;
		this.bottomText = string.Empty;
		this.bottomOffset = 30f;
		this.bottomX = 30f;
		this.previewMode = PreviewMode.ToolStrip;
		this.richTextPrinter = new PrintableRichTextBox();
		this.sourceTextBox = new RichTextBox();
		// Clicking the preview area commits whatever page number is typed in the ToolStrip page
		// box.
		this.PrintPreview.Click += new EventHandler(this.PrintPreview_Click);
		this.Load += new EventHandler(this.PrintPreviewForm3_Load);
		this.documentName = AppConstants.AppName;
	}

	/// <summary>
	/// Message posted to the preview control by OnMouseWheel so that the control scrolls its
	/// content to the new scroll-bar position.
	/// </summary>
	private static readonly uint WmVScroll = 277u;

	/// <summary>
	/// Sent in the low word of the scroll message's wParam, with the target position in the high
	/// word.
	/// </summary>
	private static readonly uint SbThumbPosition = 4u;

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds both toolbars: a row of docked button panels (Panel1) and a ToolStrip. SetupToolStrip
	/// later replaces most ToolStrip images and attaches their click handlers. The panel buttons
	/// get their handlers here.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new Container();
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(PrintPreviewForm3));
		this.SeparatorPanel = new Panel();
		this.PrintPreview = new PrintPreviewControl();
		this.Panel1 = new Panel();
		this.FinishButtonPanel = new Panel();
		this.FinishButton = new Button();
		this.PageSetupButtonPanel = new Panel();
		this.PageSetupButton = new Button();
		this.PageNoPanel = new Panel();
		this.PriorPageButton = new Button();
		this.NextPageButton = new Button();
		this.TextEndPage = new PageTextBox();
		this.ZoomButtonPanel = new Panel();
		this.ZoomUpButton = new Button();
		this.ZoomDownButton = new Button();
		this.ComboZoom = new ZoomComboBox();
		this.PrintButtonPanel = new Panel();
		this.PrintButton = new Button();
		this.ToolTip1 = new ToolTip(this.components);
		this.ToolStrip1 = new ToolStrip();
		this.ToolStripSeparator1 = new ToolStripSeparator();
		this.tsbPrint = new ToolStripButton();
		this.ToolStripSeparator3 = new ToolStripSeparator();
		this.tsbZoomUp = new ToolStripButton();
		this.tscbZoom = new ToolStripComboBox();
		this.tsbZoomDown = new ToolStripButton();
		this.ToolStripSeparator2 = new ToolStripSeparator();
		this.tsbFirstPage = new ToolStripButton();
		this.tsbPriorPage = new ToolStripButton();
		this.tstbCurrentPage = new ToolStripTextBox();
		this.tslZenPage = new ToolStripLabel();
		this.tsbNextPage = new ToolStripButton();
		this.tsbLastPage = new ToolStripButton();
		this.ToolStripSeparator4 = new ToolStripSeparator();
		this.tsbPageSetup = new ToolStripButton();
		this.ToolStripSeparator5 = new ToolStripSeparator();
		this.tsbFinish = new ToolStripButton();
		this.ImageList1 = new ImageList(this.components);
		this.Panel1.SuspendLayout();
		this.FinishButtonPanel.SuspendLayout();
		this.PageSetupButtonPanel.SuspendLayout();
		this.PageNoPanel.SuspendLayout();
		this.ZoomButtonPanel.SuspendLayout();
		this.PrintButtonPanel.SuspendLayout();
		this.ToolStrip1.SuspendLayout();
		base.SuspendLayout();
		this.SeparatorPanel.BackColor = Color.LightSlateGray;
		this.SeparatorPanel.Dock = DockStyle.Top;
		this.SeparatorPanel.Location = new Point(0, 28);
		this.SeparatorPanel.Name = "sp";
		this.SeparatorPanel.Size = new Size(792, 1);
		this.SeparatorPanel.TabIndex = 1;
		this.PrintPreview.Dock = DockStyle.Fill;
		this.PrintPreview.Location = new Point(0, 55);
		this.PrintPreview.Name = "PreviewControl";
		this.PrintPreview.Size = new Size(792, 511);
		this.PrintPreview.TabIndex = 2;
		this.PrintPreview.TabStop = false;
		this.Panel1.Controls.Add(this.FinishButtonPanel);
		this.Panel1.Controls.Add(this.PageSetupButtonPanel);
		this.Panel1.Controls.Add(this.PageNoPanel);
		this.Panel1.Controls.Add(this.ZoomButtonPanel);
		this.Panel1.Controls.Add(this.PrintButtonPanel);
		this.Panel1.Dock = DockStyle.Top;
		this.Panel1.Location = new Point(0, 0);
		this.Panel1.Name = "Panel1";
		this.Panel1.Size = new Size(792, 28);
		this.Panel1.TabIndex = 0;
		this.FinishButtonPanel.Controls.Add(this.FinishButton);
		this.FinishButtonPanel.Dock = DockStyle.Left;
		this.FinishButtonPanel.Location = new Point(584, 0);
		this.FinishButtonPanel.Name = "PrintButtonPanel";
		this.FinishButtonPanel.Size = new Size(76, 28);
		this.FinishButtonPanel.TabIndex = 4;
		this.FinishButton.ImageKey = "Print";
		this.FinishButton.Location = new Point(4, 4);
		this.FinishButton.Name = "FinishButton";
		this.FinishButton.Size = new Size(72, 20);
		this.FinishButton.TabIndex = 0;
		this.FinishButton.Text = "印刷";
		this.FinishButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.FinishButton.UseVisualStyleBackColor = true;
		this.FinishButton.Click += new EventHandler(this.Finish_Click);
		this.PageSetupButtonPanel.Controls.Add(this.PageSetupButton);
		this.PageSetupButtonPanel.Dock = DockStyle.Left;
		this.PageSetupButtonPanel.Location = new Point(508, 0);
		this.PageSetupButtonPanel.Name = "PageSetupButtonPanel";
		this.PageSetupButtonPanel.Size = new Size(76, 28);
		this.PageSetupButtonPanel.TabIndex = 3;
		this.PageSetupButton.ImageKey = "Print";
		this.PageSetupButton.Location = new Point(4, 4);
		this.PageSetupButton.Name = "PageSetupButton";
		this.PageSetupButton.Size = new Size(72, 20);
		this.PageSetupButton.TabIndex = 0;
		this.PageSetupButton.Text = "印刷";
		this.PageSetupButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.PageSetupButton.UseVisualStyleBackColor = true;
		this.PageSetupButton.Click += new EventHandler(this.PageSetup_Click);
		this.PageNoPanel.Controls.Add(this.PriorPageButton);
		this.PageNoPanel.Controls.Add(this.NextPageButton);
		this.PageNoPanel.Controls.Add(this.TextEndPage);
		this.PageNoPanel.Dock = DockStyle.Left;
		this.PageNoPanel.Location = new Point(252, 0);
		this.PageNoPanel.Name = "ZoomButtonPanel";
		this.PageNoPanel.Size = new Size(256, 28);
		this.PageNoPanel.TabIndex = 2;
		this.PriorPageButton.ImageKey = "ZoomDown";
		this.PriorPageButton.Location = new Point(4, 4);
		this.PriorPageButton.Name = "PriorPageButton";
		this.PriorPageButton.Size = new Size(88, 20);
		this.PriorPageButton.TabIndex = 0;
		this.PriorPageButton.Text = "ズーム縮小";
		this.PriorPageButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.PriorPageButton.UseVisualStyleBackColor = true;
		this.PriorPageButton.Click += new EventHandler(this.PriorPage_Click);
		this.NextPageButton.ImageKey = "ZoomUp";
		this.NextPageButton.Location = new Point(168, 4);
		this.NextPageButton.Name = "NextPageButton";
		this.NextPageButton.Size = new Size(88, 20);
		this.NextPageButton.TabIndex = 2;
		this.NextPageButton.Text = "ズーム拡大";
		this.NextPageButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.NextPageButton.UseVisualStyleBackColor = true;
		this.NextPageButton.Click += new EventHandler(this.NextPage_Click);
		this.TextEndPage.ImeMode = ImeMode.Disable;
		this.TextEndPage.Location = new Point(92, 4);
		this.TextEndPage.Name = "TextEndPage";
		this.TextEndPage.SetPageCount(0);
		this.TextEndPage.SetPageIndex(0);
		this.TextEndPage.Size = new Size(76, 19);
		this.TextEndPage.TabIndex = 1;
		this.TextEndPage.Text = "100%";
		this.TextEndPage.TextAlign = HorizontalAlignment.Center;
		this.TextEndPage.Validated += new EventHandler(this.TextEndPage_Validated);
		this.ZoomButtonPanel.Controls.Add(this.ZoomUpButton);
		this.ZoomButtonPanel.Controls.Add(this.ZoomDownButton);
		this.ZoomButtonPanel.Controls.Add(this.ComboZoom);
		this.ZoomButtonPanel.Dock = DockStyle.Left;
		this.ZoomButtonPanel.Location = new Point(76, 0);
		this.ZoomButtonPanel.Name = "PageNoPanel";
		this.ZoomButtonPanel.Size = new Size(176, 28);
		this.ZoomButtonPanel.TabIndex = 1;
		this.ZoomUpButton.ImageKey = "PageNext";
		this.ZoomUpButton.Location = new Point(116, 4);
		this.ZoomUpButton.Name = "ZoomUpButton";
		this.ZoomUpButton.Size = new Size(60, 20);
		this.ZoomUpButton.TabIndex = 2;
		this.ZoomUpButton.Text = "次頁";
		this.ZoomUpButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.ZoomUpButton.UseVisualStyleBackColor = true;
		this.ZoomUpButton.Click += new EventHandler(this.ZoomUp_Click);
		this.ZoomDownButton.ImageKey = "PagePrior";
		this.ZoomDownButton.Location = new Point(4, 4);
		this.ZoomDownButton.Name = "ZoomDownButton";
		this.ZoomDownButton.Size = new Size(60, 20);
		this.ZoomDownButton.TabIndex = 0;
		this.ZoomDownButton.Text = "前頁";
		this.ZoomDownButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.ZoomDownButton.UseVisualStyleBackColor = true;
		this.ZoomDownButton.Click += new EventHandler(this.ZoomDown_Click);
		this.ComboZoom.Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 128);
		this.ComboZoom.FormattingEnabled = true;
		this.ComboZoom.ImeMode = ImeMode.Disable;
		this.ComboZoom.Location = new Point(64, 4);
		this.ComboZoom.SetZoomPercent(100);
		this.ComboZoom.MaxLength = 4;
		this.ComboZoom.Name = "ComboZoom";
		this.ComboZoom.Size = new Size(52, 20);
		this.ComboZoom.TabIndex = 1;
		this.ComboZoom.Text = "100%";
		this.ComboZoom.SelectedIndexChanged += new EventHandler(this.ComboZoom_SelectedIndexChanged);
		this.ComboZoom.Validated += new EventHandler(this.ComboZoom_Validated);
		this.PrintButtonPanel.Controls.Add(this.PrintButton);
		this.PrintButtonPanel.Dock = DockStyle.Left;
		this.PrintButtonPanel.Location = new Point(0, 0);
		this.PrintButtonPanel.Name = "DialogPanel";
		this.PrintButtonPanel.Size = new Size(76, 28);
		this.PrintButtonPanel.TabIndex = 0;
		this.PrintButton.ImageKey = "Print";
		this.PrintButton.Location = new Point(4, 4);
		this.PrintButton.Name = "PrintButton";
		this.PrintButton.Size = new Size(72, 20);
		this.PrintButton.TabIndex = 0;
		this.PrintButton.Text = "印刷";
		this.PrintButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		this.PrintButton.UseVisualStyleBackColor = true;
		this.PrintButton.Click += new EventHandler(this.PrintButton_Click);
		this.ToolStrip1.GripStyle = ToolStripGripStyle.Hidden;
		ToolStripItemCollection ts = this.ToolStrip1.Items;
		ToolStripItem[] array = new ToolStripItem[17];
		array[0] = this.ToolStripSeparator1;
		array[1] = this.tsbPrint;
		array[2] = this.ToolStripSeparator3;
		array[3] = this.tsbZoomDown;
		array[4] = this.tscbZoom;
		array[5] = this.tsbZoomUp;
		array[6] = this.ToolStripSeparator2;
		array[7] = this.tsbFirstPage;
		array[8] = this.tsbPriorPage;
		array[9] = this.tstbCurrentPage;
		array[10] = this.tslZenPage;
		array[11] = this.tsbNextPage;
		array[12] = this.tsbLastPage;
		array[13] = this.ToolStripSeparator4;
		array[14] = this.tsbPageSetup;
		array[15] = this.ToolStripSeparator5;
		array[16] = this.tsbFinish;
		ts.AddRange(array);
		this.ToolStrip1.Location = new Point(0, 29);
		this.ToolStrip1.Name = "ToolStrip1";
		this.ToolStrip1.Size = new Size(792, 26);
		this.ToolStrip1.TabIndex = 1;
		this.ToolStrip1.Text = "ToolStrip1";
		this.ToolStripSeparator1.Name = "ToolStripSeparator1";
		this.ToolStripSeparator1.Size = new Size(6, 26);
		this.tsbPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
		this.tsbPrint.Image = (Image)componentResourceManager.GetObject("tsbPrint.Image");
		this.tsbPrint.ImageTransparentColor = Color.Magenta;
		this.tsbPrint.Name = "tsbPrint";
		this.tsbPrint.Size = new Size(23, 23);
		this.tsbPrint.Text = "印刷";
		this.ToolStripSeparator3.Name = "ToolStripSeparator3";
		this.ToolStripSeparator3.Size = new Size(6, 26);
		this.tsbZoomUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
		this.tsbZoomUp.Image = (Image)componentResourceManager.GetObject("tsbPageSetup.Image");
		this.tsbZoomUp.ImageTransparentColor = Color.Magenta;
		this.tsbZoomUp.Name = "tsbPageSetup";
		this.tsbZoomUp.Size = new Size(23, 23);
		this.tsbZoomUp.Text = "印刷設定";
		this.tscbZoom.Name = "ToolStripComboBox1";
		this.tscbZoom.Size = new Size(75, 26);
		this.tsbZoomDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
		this.tsbZoomDown.Image = (Image)componentResourceManager.GetObject("tsbZoomUp.Image");
		this.tsbZoomDown.ImageTransparentColor = Color.Magenta;
		this.tsbZoomDown.Name = "tsbZoomUp";
		this.tsbZoomDown.Size = new Size(23, 23);
		this.tsbZoomDown.Text = "ズーム拡大";
		this.ToolStripSeparator2.Name = "ToolStripSeparator2";
		this.ToolStripSeparator2.Size = new Size(6, 26);
		this.tsbFirstPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
		this.tsbFirstPage.Image = (Image)componentResourceManager.GetObject("tsbFirstPage.Image");
		this.tsbFirstPage.ImageTransparentColor = Color.Magenta;
		this.tsbFirstPage.Name = "tsbFirstPage";
		this.tsbFirstPage.Size = new Size(23, 23);
		this.tsbFirstPage.Text = "先頭ページ";
		this.tsbPriorPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
		this.tsbPriorPage.Image = (Image)componentResourceManager.GetObject("tsbPriorPage.Image");
		this.tsbPriorPage.ImageTransparentColor = Color.Magenta;
		this.tsbPriorPage.Name = "tsbPriorPage";
		this.tsbPriorPage.Size = new Size(23, 23);
		this.tsbPriorPage.Text = "前ページ";
		this.tstbCurrentPage.Name = "ToolStripTextBox1";
		this.tstbCurrentPage.Size = new Size(75, 26);
		this.tstbCurrentPage.Text = "1";
		this.tstbCurrentPage.TextBoxTextAlign = HorizontalAlignment.Right;
		this.tslZenPage.Name = "ToolStripLabel1";
		this.tslZenPage.Size = new Size(81, 23);
		this.tslZenPage.Text = "ページ / 1ページ";
		this.tsbNextPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
		this.tsbNextPage.Image = (Image)componentResourceManager.GetObject("tsbNextPage.Image");
		this.tsbNextPage.ImageTransparentColor = Color.Magenta;
		this.tsbNextPage.Name = "tsbNextPage";
		this.tsbNextPage.Size = new Size(23, 23);
		this.tsbNextPage.Text = "次ページ";
		this.tsbLastPage.DisplayStyle = ToolStripItemDisplayStyle.Image;
		this.tsbLastPage.Image = (Image)componentResourceManager.GetObject("tsbLastPage.Image");
		this.tsbLastPage.ImageTransparentColor = Color.Magenta;
		this.tsbLastPage.Name = "tsbLastPage";
		this.tsbLastPage.Size = new Size(23, 23);
		this.tsbLastPage.Text = "最後ページ";
		this.ToolStripSeparator4.Name = "ToolStripSeparator4";
		this.ToolStripSeparator4.Size = new Size(6, 26);
		this.tsbPageSetup.DisplayStyle = ToolStripItemDisplayStyle.Image;
		this.tsbPageSetup.Image = (Image)componentResourceManager.GetObject("tsbFinish.Image");
		this.tsbPageSetup.ImageTransparentColor = Color.Magenta;
		this.tsbPageSetup.Name = "tsbFinish";
		this.tsbPageSetup.Size = new Size(23, 23);
		this.tsbPageSetup.Text = "終了";
		this.ToolStripSeparator5.Name = "ToolStripSeparator5";
		this.ToolStripSeparator5.Size = new Size(6, 26);
		this.tsbFinish.DisplayStyle = ToolStripItemDisplayStyle.Image;
		this.tsbFinish.Image = (Image)componentResourceManager.GetObject("tsbAbout.Image");
		this.tsbFinish.ImageTransparentColor = Color.Magenta;
		this.tsbFinish.Name = "tsbAbout";
		this.tsbFinish.Size = new Size(23, 23);
		this.tsbFinish.Text = "バージョン情報";
		this.ImageList1.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("ImageList1.ImageStream");
		this.ImageList1.TransparentColor = Color.Transparent;
		this.ImageList1.Images.SetKeyName(0, "FullView");
		this.ImageList1.Images.SetKeyName(1, "OnePage");
		this.ImageList1.Images.SetKeyName(2, "FitWidth");
		this.ImageList1.Images.SetKeyName(3, "ZoomDown");
		this.ImageList1.Images.SetKeyName(4, "PageNext");
		this.ImageList1.Images.SetKeyName(5, "ZoomUp");
		this.ImageList1.Images.SetKeyName(6, "PagePrior");
		this.ImageList1.Images.SetKeyName(7, "PageCurrent");
		this.ImageList1.Images.SetKeyName(8, "Print");
		base.AutoScaleDimensions = new SizeF(6f, 12f);
		base.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(792, 566);
		base.Controls.Add(this.PrintPreview);
		base.Controls.Add(this.ToolStrip1);
		base.Controls.Add(this.SeparatorPanel);
		base.Controls.Add(this.Panel1);
		this.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
		this.Name = "Preview";
		this.Text = "印刷プレビュー";
		this.Panel1.ResumeLayout(false);
		this.FinishButtonPanel.ResumeLayout(false);
		this.PageSetupButtonPanel.ResumeLayout(false);
		this.PageNoPanel.ResumeLayout(false);
		this.PageNoPanel.PerformLayout();
		this.ZoomButtonPanel.ResumeLayout(false);
		this.PrintButtonPanel.ResumeLayout(false);
		this.ToolStrip1.ResumeLayout(false);
		this.ToolStrip1.PerformLayout();
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	private void PrintPreview_Click(object sender, EventArgs e)
	{
		this.tstbCurrentPage.Focus();
		this.ApplyCurrentPageText();
	}

	/// <summary>
	/// Page count and current page are both 1-based. They are the values the navigation handlers
	/// check before moving.
	/// </summary>
	internal int GetPageCount()
	{
		return this.pageCount;
	}

	/// <summary>
	/// Keeps the page-number box and the ToolStrip "/ N ページ" label in step with the stored count.
	/// </summary>
	internal void SetPageCount(int value)
	{
		this.pageCount = value;
		this.TextEndPage.SetPageCount(this.pageCount);
		this.tslZenPage.Text = "/ " + this.pageCount.ToString() + " ページ";
	}

	internal int GetCurrentPage()
	{
		return this.currentPage;
	}

	/// <summary>
	/// The preview control's StartPage is zero-based. For example, page 3 sets StartPage 2 while
	/// the page box and ToolStrip text show "3".
	/// </summary>
	internal void SetCurrentPage(int value)
	{
		this.currentPage = value;
		this.TextEndPage.SetPageIndex(this.currentPage);
		this.PrintPreview.StartPage = this.currentPage - 1;
		this.tstbCurrentPage.Text = this.currentPage.ToString();
	}

	internal PrintDocument GetDocument()
	{
		return this.document;
	}

	/// <summary>
	/// Also points the preview control at the document. A document supplied here does not get this
	/// form's PrintPage handler, because PrepareDocument wires that only on a document it creates.
	/// </summary>
	internal void SetDocument(PrintDocument value)
	{
		this.document = value;
		this.PrintPreview.Document = this.document;
	}

	internal PaperKind GetPaperKind()
	{
		return this.paperKind;
	}

	internal void SetPaperKind(PaperKind value)
	{
		this.paperKind = value;
	}

	internal bool IsLandscape()
	{
		return this.landscape;
	}

	internal void SetLandscape(bool value)
	{
		this.landscape = value;
	}

	internal string GetDocumentName()
	{
		return this.documentName;
	}

	internal void SetDocumentName(string value)
	{
		this.documentName = value;
	}

	internal ContentKind GetContentKind()
	{
		return this.contentKind;
	}

	internal void SetContentKind(ContentKind value)
	{
		this.contentKind = value;
	}

	internal string GetDocumentText()
	{
		return this.documentText;
	}

	/// <summary>
	/// Loads the plain text into the hidden source box and applies tab stops. It then copies the
	/// box's RTF into the printer box, so the printer receives the text as RTF taken after the tab
	/// stops were set.
	/// </summary>
	internal void SetDocumentText(string value)
	{
		this.documentText = value;
		this.sourceTextBox.Text = this.documentText;
		this.ApplyTabStops();
		this.richTextPrinter.Rtf = this.sourceTextBox.Rtf;
	}

	internal Font GetPrintFont()
	{
		return this.printFont;
	}

	/// <summary>
	/// The font is applied to both boxes, to the whole control and to the current selection, only
	/// when the content kind is Text. SetContentKind must therefore be called first for the font to
	/// reach the text. The font is also used for every stamped header and extra text.
	/// </summary>
	internal void SetPrintFont(Font value)
	{
		this.printFont = value;
		if (this.contentKind == ContentKind.Text)
		{
			this.sourceTextBox.Font = this.printFont;
			this.richTextPrinter.Font = this.printFont;
			this.sourceTextBox.SelectionFont = this.printFont;
			this.richTextPrinter.SelectionFont = this.printFont;
		}
	}

	internal Margins GetMargins()
	{
		return this.margins;
	}

	internal void SetMargins(Margins value)
	{
		this.margins = value;
	}

	internal string GetRtfContent()
	{
		return this.rtfContent;
	}

	/// <summary>
	/// A null value becomes empty. If the printer box rejects the string as RTF, the same string is
	/// loaded as plain text instead.
	/// </summary>
	internal void SetRtfContent(string value)
	{
		this.rtfContent = value;
		if (this.rtfContent == null)
		{
			this.rtfContent = string.Empty;
		}
		try
		{
			this.richTextPrinter.Rtf = this.rtfContent;
		}
		catch
		{
			this.richTextPrinter.Text = this.rtfContent;
		}
	}

	internal int GetTabSize()
	{
		return this.tabSize;
	}

	/// <summary>
	/// Stored only. It takes effect the next time SetDocumentText runs ApplyTabStops.
	/// </summary>
	internal void SetTabSize(int value)
	{
		this.tabSize = value;
	}

	internal HeaderFooterAlignment GetHeaderFooterAlign()
	{
		return this.headerFooterAlign;
	}

	internal void SetHeaderFooterAlign(HeaderFooterAlignment value)
	{
		this.headerFooterAlign = value;
	}

	internal string GetHeaderFormat()
	{
		return this.headerFormat;
	}

	internal void SetHeaderFormat(string value)
	{
		this.headerFormat = value;
	}

	internal float GetHeaderMargin()
	{
		return this.headerMargin;
	}

	internal void SetHeaderMargin(float value)
	{
		this.headerMargin = value;
	}

	internal string GetTopText()
	{
		return this.topText;
	}

	internal void SetTopText(string value)
	{
		this.topText = value;
	}

	internal float GetTopY()
	{
		return this.topY;
	}

	internal void SetTopY(float value)
	{
		this.topY = value;
	}

	internal float GetTopX()
	{
		return this.topX;
	}

	internal void SetTopX(float value)
	{
		this.topX = value;
	}

	internal string GetBottomText()
	{
		return this.bottomText;
	}

	internal void SetBottomText(string value)
	{
		this.bottomText = value;
	}

	internal float GetBottomOffset()
	{
		return this.bottomOffset;
	}

	internal void SetBottomOffset(float value)
	{
		this.bottomOffset = value;
	}

	internal float GetBottomX()
	{
		return this.bottomX;
	}

	internal void SetBottomX(float value)
	{
		this.bottomX = value;
	}

	internal PreviewMode GetPreviewMode()
	{
		return this.previewMode;
	}

	/// <summary>
	/// PreviewMode.Panel shows the button panel and hides the ToolStrip. Any other value does the
	/// reverse.
	/// </summary>
	internal void SetPreviewMode(PreviewMode value)
	{
		this.previewMode = value;
		if (this.previewMode == PreviewMode.Panel)
		{
			this.Panel1.Visible = true;
			this.ToolStrip1.Visible = false;
		}
		else
		{
			this.Panel1.Visible = false;
			this.ToolStrip1.Visible = true;
		}
	}

	/// <summary>
	/// KeyPreview lets the form's OnKeyDown and OnKeyUp see keys first, which is how the Ctrl state
	/// for Ctrl+wheel zoom is tracked. The ToolStrip is set up after PrepareDocument because it
	/// copies the zoom items that FillItems adds there.
	/// </summary>
	private void PrintPreviewForm3_Load(object sender, EventArgs e)
	{
		if (!this.DesignMode)
		{
			this.Visible = false;
			this.PrepareDocument();
			this.SetupToolStrip();
			base.KeyPreview = true;
		}
	}

	/// <summary>
	/// Turns every null string setting into empty so later Length and Equals calls cannot fail.
	/// </summary>
	private void PrepareDocument()
	{
		if (this.documentName == null)
		{
			this.documentName = string.Empty;
		}
		if (this.documentText == null)
		{
			this.documentText = string.Empty;
		}
		if (this.rtfContent == null)
		{
			this.rtfContent = string.Empty;
		}
		if (this.headerFormat == null)
		{
			this.headerFormat = string.Empty;
		}
		if (this.topText == null)
		{
			this.topText = string.Empty;
		}
		if (this.bottomText == null)
		{
			this.bottomText = string.Empty;
		}
		this.ComboZoom.FillItems();
		// When no document was supplied, one is built from the stored settings. The paper size is
		// taken from the first printer paper size whose kind matches; if none matches, the printer
		// default stays.
		if (this.document == null)
		{
			this.document = new PrintDocument();
			foreach (PaperSize item in this.document.PrinterSettings.PaperSizes)
			{
				if (item.Kind == this.paperKind)
				{
					this.document.DefaultPageSettings.PaperSize = item;
					break;
				}
			}
			this.document.DefaultPageSettings.Landscape = this.landscape;
			if (!this.documentName.Equals(string.Empty))
			{
				this.document.DocumentName = this.documentName;
			}
			this.document.PrintPage += new PrintPageEventHandler(this.Document_PrintPage);
			this.PrintPreview.Document = this.document;
			// Assigning the document makes the dialog's PageSettings the document's
			// DefaultPageSettings, so the stored margins land on the document. The dialog itself
			// is never shown.
			PageSetupDialog pageSetupDialog = new PageSetupDialog();
			pageSetupDialog.Document = this.document;
			pageSetupDialog.PageSettings.Margins = this.margins;
			this.PrintPreview.InvalidatePreview();
		}
		// The begin and end handlers are attached to any document, supplied or created.
		this.document.BeginPrint += new PrintEventHandler(this.Document_BeginPrint);
		this.document.EndPrint += new PrintEventHandler(this.Document_EndPrint);
		// One page is a placeholder until the first pass finishes and Document_EndPrint stores the
		// real count.
		this.SetPageCount(1);
		this.SetCurrentPage(1);
	}

	/// <summary>
	/// Adds a caller handler that Document_BeginPrint invokes. The compare-exchange loop retries if
	/// the field changed between the read and the swap, so a concurrent add or remove is not lost.
	/// </summary>
	internal void AddBeginPrinting(PrintEventHandler value)
	{
		PrintEventHandler printEventHandler = this.beginPrinting;
		PrintEventHandler printEventHandler2;
		do
		{
			printEventHandler2 = printEventHandler;
			PrintEventHandler value2 = (PrintEventHandler)Delegate.Combine(printEventHandler2, value);
			printEventHandler = Interlocked.CompareExchange<PrintEventHandler>(ref this.beginPrinting, value2, printEventHandler2);
		}
		while (printEventHandler != printEventHandler2);
	}

	/// <summary>
	/// Removing a handler that was never added leaves the list unchanged. Removing the last one
	/// sets the field to null, so Document_BeginPrint then skips the call.
	/// </summary>
	internal void RemoveBeginPrinting(PrintEventHandler value)
	{
		PrintEventHandler printEventHandler = this.beginPrinting;
		PrintEventHandler printEventHandler2;
		do
		{
			printEventHandler2 = printEventHandler;
			PrintEventHandler value2 = (PrintEventHandler)Delegate.Remove(printEventHandler2, value);
			printEventHandler = Interlocked.CompareExchange<PrintEventHandler>(ref this.beginPrinting, value2, printEventHandler2);
		}
		while (printEventHandler != printEventHandler2);
	}

	/// <summary>
	/// Handlers added here run at the end of each PrintPage call, after HasMorePages has been
	/// decided. They do not run on a call that stops early at ToPage.
	/// </summary>
	internal void AddPageRendering(PrintPageEventHandler value)
	{
		PrintPageEventHandler printPageEventHandler = this.pageRendering;
		PrintPageEventHandler printPageEventHandler2;
		do
		{
			printPageEventHandler2 = printPageEventHandler;
			PrintPageEventHandler value2 = (PrintPageEventHandler)Delegate.Combine(printPageEventHandler2, value);
			printPageEventHandler = Interlocked.CompareExchange<PrintPageEventHandler>(ref this.pageRendering, value2, printPageEventHandler2);
		}
		while (printPageEventHandler != printPageEventHandler2);
	}

	internal void RemovePageRendering(PrintPageEventHandler value)
	{
		PrintPageEventHandler printPageEventHandler = this.pageRendering;
		PrintPageEventHandler printPageEventHandler2;
		do
		{
			printPageEventHandler2 = printPageEventHandler;
			PrintPageEventHandler value2 = (PrintPageEventHandler)Delegate.Remove(printPageEventHandler2, value);
			printPageEventHandler = Interlocked.CompareExchange<PrintPageEventHandler>(ref this.pageRendering, value2, printPageEventHandler2);
		}
		while (printPageEventHandler != printPageEventHandler2);
	}

	/// <summary>
	/// Handlers added here run from Document_EndPrint after the page count has been updated.
	/// </summary>
	internal void AddEndPrinting(PrintEventHandler value)
	{
		PrintEventHandler printEventHandler = this.endPrinting;
		PrintEventHandler printEventHandler2;
		do
		{
			printEventHandler2 = printEventHandler;
			PrintEventHandler value2 = (PrintEventHandler)Delegate.Combine(printEventHandler2, value);
			printEventHandler = Interlocked.CompareExchange<PrintEventHandler>(ref this.endPrinting, value2, printEventHandler2);
		}
		while (printEventHandler != printEventHandler2);
	}

	internal void RemoveEndPrinting(PrintEventHandler value)
	{
		PrintEventHandler printEventHandler = this.endPrinting;
		PrintEventHandler printEventHandler2;
		do
		{
			printEventHandler2 = printEventHandler;
			PrintEventHandler value2 = (PrintEventHandler)Delegate.Remove(printEventHandler2, value);
			printEventHandler = Interlocked.CompareExchange<PrintEventHandler>(ref this.endPrinting, value2, printEventHandler2);
		}
		while (printEventHandler != printEventHandler2);
	}

	/// <summary>
	/// Starts every pass from character 0 with one page counted. printingPage is not reset here: it
	/// starts at 1 and is set back to 1 at the end of each pass.
	/// </summary>
	private void Document_BeginPrint(object sender, PrintEventArgs e)
	{
		this.printPosition = 0;
		this.printedPageCount = 1;
		if (this.beginPrinting != null)
		{
			this.beginPrinting(sender, e);
		}
	}

	/// <summary>
	/// Renders one page per call and sets HasMorePages. Any exception is swallowed; HasMorePages
	/// then keeps its value from before the throw, and the cursor is restored in finally.
	/// </summary>
	private void Document_PrintPage(object sender, PrintPageEventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			// Total-page pass: PrintRange is called from offset 0 until the returned offset
			// reaches the text length, and each call counts one page. The result becomes the {1}
			// value in the header. An empty text still counts one page.
			int pageTotal = 0;
			int i = 0;
			int textLength = this.richTextPrinter.Text.Length;
			do
			{
				pageTotal++;
				i = this.richTextPrinter.PrintRange(i, textLength, e);
			}
			while (i < textLength);
			// When a page range is chosen, this skips pages before FromPage by advancing
			// printPosition and printingPage. For example, with FromPage 3 on the first call, two
			// ranges are consumed and printingPage becomes 3.
			while (e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages && this.printingPage < e.PageSettings.PrinterSettings.FromPage && this.printPosition < textLength)
			{
				this.printPosition = this.richTextPrinter.PrintRange(this.printPosition, textLength, e);
				this.printingPage++;
			}
			// Paints the whole page white after the counting and skipping calls, which were given
			// the same event args, and before this page's real range is rendered.
			Color white = Color.White;
			Brush brush = new SolidBrush(white);
			try
			{
				e.Graphics.FillRectangle(brush, e.PageBounds);
			}
			finally
			{
				brush.Dispose();
			}
			int textLength2 = this.richTextPrinter.Text.Length;
			// Renders the text from printPosition and stores the offset where the next page must
			// start.
			this.printPosition = this.richTextPrinter.PrintRange(this.printPosition, textLength2, e);
			Rectangle pageBounds = e.PageBounds;
			int height = pageBounds.Height;
			int width = e.PageBounds.Width;
			// Stamps a header or footer whose text comes from headerFormat. All four margins use
			// headerMargin.
			if (this.headerFooterAlign != HeaderFooterAlignment.None)
			{
				int printingPage = this.printingPage;
				float leftMargin = this.headerMargin;
				float rightMargin = this.headerMargin;
				float bottomMargin = this.headerMargin;
				float topMargin = this.headerMargin;
				string pageToken = "Page {0} / {1}";
				string pageCountToken = "{PageCount}";
				// "Page {0} / {1}" becomes {0} and "{PageCount}" becomes {1} before formatting.
				// For example, "P{0} of {PageCount}" on page 2 of 5 gives "P2 of 5". A format that
				// string.Format rejects throws, and the catch below ends the page.
				string format = this.headerFormat.Replace(pageToken, "{0}").Replace(pageCountToken, "{1}");
				string headerText = string.Format(format, printingPage, pageTotal);
				Brush brush2 = new SolidBrush(Color.Black);
				SizeF sizeF = e.Graphics.MeasureString(headerText, this.printFont);
				float x = 0f;
				float y = 0f;
				// Top positions put the text headerMargin below the page edge. Bottom positions
				// put its lower edge headerMargin above the bottom. For example, with height 1169,
				// margin 30 and a text height of 16, y = 1123.
				switch (this.headerFooterAlign)
				{
				case HeaderFooterAlignment.TopLeft:
				case HeaderFooterAlignment.TopCenter:
				case HeaderFooterAlignment.TopRight:
					y = topMargin;
					break;
				case HeaderFooterAlignment.BottomLeft:
				case HeaderFooterAlignment.BottomCenter:
				case HeaderFooterAlignment.BottomRight:
					y = height - (bottomMargin + sizeF.Height);
					break;
				}
				// For example, with width 827, margin 30 and a text width of 100, left gives x =
				// 30, center gives 827/2 - 50 = 363.5, and right gives 827 - 130 = 697.
				switch (this.headerFooterAlign)
				{
				case HeaderFooterAlignment.TopLeft:
				case HeaderFooterAlignment.BottomLeft:
					x = leftMargin;
					break;
				case HeaderFooterAlignment.TopCenter:
				case HeaderFooterAlignment.BottomCenter:
					x = width / 2f - sizeF.Width / 2f;
					break;
				case HeaderFooterAlignment.TopRight:
				case HeaderFooterAlignment.BottomRight:
					x = width - (rightMargin + sizeF.Width);
					break;
				}
				e.Graphics.DrawString(headerText, this.printFont, brush2, x, y);
			}
			// The top text is drawn at fixed (topX, topY) on every page whenever it is non-empty.
			if (0 < this.topText.Length)
			{
				Brush brush3 = new SolidBrush(Color.Black);
				float x2 = this.topX;
				float y2 = this.topY;
				e.Graphics.DrawString(this.topText, this.printFont, brush3, x2, y2);
			}
			// The bottom text's lower edge sits bottomOffset above the page bottom. Its x is
			// bottomX, not centered.
			if (0 < this.bottomText.Length)
			{
				Brush brush4 = new SolidBrush(Color.Black);
				SizeF sizeF2 = e.Graphics.MeasureString(this.bottomText, this.printFont);
				float x3 = this.bottomX;
				float y3 = height - (this.bottomOffset + sizeF2.Height);
				e.Graphics.DrawString(this.bottomText, this.printFont, brush4, x3, y3);
			}
			// Text remains. If the page range ends at or before this page, printing stops and
			// printingPage resets to 1; otherwise another page follows.
			if (this.printPosition < textLength2)
			{
				if (e.PageSettings.PrinterSettings.PrintRange == PrintRange.SomePages && e.PageSettings.PrinterSettings.ToPage <= this.printingPage)
				{
					e.HasMorePages = false;
					this.printingPage = 1;
					return;
				}
				e.HasMorePages = true;
				this.printingPage++;
				this.printedPageCount++;
			}
			else
			{
				// All text has been rendered, so the pass ends and printingPage returns to 1 ready
				// for the next pass.
				e.HasMorePages = false;
				this.printingPage = 1;
			}
			if (this.pageRendering != null)
			{
				this.pageRendering(sender, e);
			}
		}
		catch
		{
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Runs at the end of a pass. It stores the counted pages as the new page count, calls the
	/// caller's end handlers, and then goes back to page 1 through the page-number box and
	/// refreshes the navigation buttons.
	/// </summary>
	private void Document_EndPrint(object sender, PrintEventArgs e)
	{
		this.SetPageCount(this.printedPageCount);
		if (this.endPrinting != null)
		{
			this.endPrinting(sender, e);
		}
		if (0 < this.pageCount)
		{
			this.TextEndPage.SetPageIndex(1);
			this.SetCurrentPage(this.TextEndPage.GetPageIndex());
		}
		this.UpdateNavigationButtons();
	}

	/// <summary>
	/// StandardPrintController prints without the progress dialog that the default controller
	/// shows. Nothing is printed if the print dialog is cancelled.
	/// </summary>
	private void PrintButton_Click(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			if (!this.ShowPrintDialog())
			{
				return;
			}
			this.document.PrintController = new StandardPrintController();
			this.document.Print();
		}
		catch
		{
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// In ToolStrip mode the ToolStrip combo text is first copied into ComboZoom, so both toolbars
	/// step from the same value. A negative percent leaves automatic zoom and goes to 100;
	/// otherwise the zoom grows by 25, for example 100 to 125. The ToolStrip combo then shows the
	/// preview's actual zoom as a whole percent.
	/// </summary>
	private void ZoomUp_Click(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			if (this.previewMode == PreviewMode.ToolStrip)
			{
				this.ComboZoom.SelectedIndex = this.ComboZoom.FindStringExact(this.tscbZoom.Text);
				this.ComboZoom.Text = this.tscbZoom.Text;
			}
			int percent = this.ComboZoom.GetZoomPercent();
			if (percent < 0)
			{
				this.PrintPreview.AutoZoom = false;
				percent = 100;
			}
			else
			{
				percent += 25;
			}
			this.ComboZoom.SetZoomPercent(percent);
			this.PrintPreview.Zoom = this.ComboZoom.GetZoomFactor();
			int shownPercent = Convert.ToInt32(this.PrintPreview.Zoom * 100.0);
			this.tscbZoom.Text = shownPercent.ToString("N0") + "%";
		}
		catch
		{
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// A negative zoom factor from ComboZoom turns on automatic zoom; any other value is applied as
	/// a fixed zoom.
	/// </summary>
	private void ComboZoom_SelectedIndexChanged(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			if (this.ComboZoom.GetZoomFactor() < 0.0)
			{
				this.PrintPreview.AutoZoom = true;
			}
			else
			{
				this.PrintPreview.AutoZoom = false;
				this.PrintPreview.Zoom = this.ComboZoom.GetZoomFactor();
			}
		}
		catch
		{
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Applies zoom typed into ComboZoom when it loses focus, with the same
	/// negative-means-automatic rule as a list selection.
	/// </summary>
	private void ComboZoom_Validated(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			if (this.ComboZoom.GetZoomFactor() < 0.0)
			{
				this.PrintPreview.AutoZoom = true;
			}
			else
			{
				this.PrintPreview.AutoZoom = false;
				this.PrintPreview.Zoom = this.ComboZoom.GetZoomFactor();
			}
		}
		catch
		{
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Mirrors ZoomUp_Click with a step of 25 downward, for example 100 to 75. A negative percent
	/// also goes to 100 here.
	/// </summary>
	private void ZoomDown_Click(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			if (this.previewMode == PreviewMode.ToolStrip)
			{
				this.ComboZoom.SelectedIndex = this.ComboZoom.FindStringExact(this.tscbZoom.Text);
				this.ComboZoom.Text = this.tscbZoom.Text;
			}
			int percent = this.ComboZoom.GetZoomPercent();
			if (percent < 0)
			{
				this.PrintPreview.AutoZoom = false;
				percent = 100;
			}
			else
			{
				percent -= 25;
			}
			this.ComboZoom.SetZoomPercent(percent);
			this.PrintPreview.Zoom = this.ComboZoom.GetZoomFactor();
			int shownPercent = Convert.ToInt32(this.PrintPreview.Zoom * 100.0);
			this.tscbZoom.Text = shownPercent.ToString("N0") + "%";
		}
		catch
		{
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Does nothing on page 1. Otherwise it moves back one page and refreshes which navigation
	/// buttons are enabled.
	/// </summary>
	private void PriorPage_Click(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			if (!(this.currentPage <= 1))
			{
				this.SetCurrentPage(this.GetCurrentPage() - 1);
				this.UpdateNavigationButtons();
			}
		}
		catch
		{
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Takes the page index the page-number box holds after validation and shows that page.
	/// </summary>
	private void TextEndPage_Validated(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			this.SetCurrentPage(this.TextEndPage.GetPageIndex());
			this.UpdateNavigationButtons();
		}
		catch
		{
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Does nothing when already on the last counted page.
	/// </summary>
	private void NextPage_Click(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			if (!(this.pageCount <= this.currentPage))
			{
				this.SetCurrentPage(this.GetCurrentPage() + 1);
				this.UpdateNavigationButtons();
			}
		}
		catch
		{
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// The preview is rebuilt only when the dialog is not cancelled, so the changed page settings
	/// reach the rendered pages.
	/// </summary>
	private void PageSetup_Click(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			if (this.ShowPageSetupDialog())
			{
				this.PrintPreview.InvalidatePreview();
			}
		}
		catch
		{
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	private void Finish_Click(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			this.Close();
		}
		catch
		{
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Offers a page range from 1 to the current page count, with the full range preselected. Any
	/// result other than Cancel counts as accepted.
	/// </summary>
	private bool ShowPrintDialog()
	{
		PrintDialog printDialog = new PrintDialog();
		printDialog.Document = this.document;
		printDialog.AllowSomePages = true;
		printDialog.PrinterSettings.MinimumPage = 1;
		printDialog.PrinterSettings.MaximumPage = this.pageCount;
		printDialog.PrinterSettings.FromPage = printDialog.PrinterSettings.MinimumPage;
		printDialog.PrinterSettings.ToPage = printDialog.PrinterSettings.MaximumPage;
		bool result;
		if (DialogResult.Cancel == printDialog.ShowDialog(this))
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// The dialog edits the document's own page settings. EnableMetric lets it show margins in
	/// metric units.
	/// </summary>
	private bool ShowPageSetupDialog()
	{
		PageSetupDialog pageSetupDialog = new PageSetupDialog();
		pageSetupDialog.Document = this.document;
		pageSetupDialog.EnableMetric = true;
		bool result;
		if (DialogResult.Cancel == pageSetupDialog.ShowDialog(this))
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Records whether Ctrl is held. Any key release clears the flag.
	/// </summary>
	protected override void OnKeyDown(KeyEventArgs e)
	{
		base.OnKeyDown(e);
		this.controlKeyDown = e.Control;
	}

	protected override void OnKeyUp(KeyEventArgs e)
	{
		base.OnKeyUp(e);
		this.controlKeyDown = false;
	}

	/// <summary>
	/// With Ctrl held, wheel direction zooms one step; a delta of 0 does nothing. Without Ctrl, the
	/// preview's vertical scroll position moves by the zoom as a whole percent, for example 150
	/// units at zoom 1.5.
	/// </summary>
	protected override void OnMouseWheel(MouseEventArgs e)
	{
		base.OnMouseWheel(e);
		if (this.controlKeyDown)
		{
			if (e.Delta < 0)
			{
				this.ZoomDown_Click(this, e);
			}
			if (0 < e.Delta)
			{
				this.ZoomUp_Click(this, e);
			}
		}
		else
		{
			IntPtr handle = this.PrintPreview.Handle;
			ScrollInfo scrollInfo = default(ScrollInfo);
			// Size must hold the struct's byte size before the scroll-info calls read or write it.
			// The mask limits them to the position field.
			scrollInfo.Size = Marshal.SizeOf(scrollInfo);
			scrollInfo.Mask = ScrollInfoMask.Position;
			int scrollStep = Convert.ToInt32(this.PrintPreview.Zoom * 100.0);
			PrintPreviewForm3.GetScrollInfo(handle, ScrollBarKind.Vertical, ref scrollInfo);
			if (e.Delta > 0)
			{
				scrollInfo.Position = scrollInfo.Position - scrollStep;
			}
			else
			{
				scrollInfo.Position = scrollInfo.Position + scrollStep;
			}
			// Setting the scroll info only moves the bar and redraws it. Posting the scroll
			// message with the new position in the high word is what makes the control scroll its
			// pages; for example, position 300 is sent as (300 << 16) plus SbThumbPosition.
			PrintPreviewForm3.SetScrollInfo(handle, ScrollBarKind.Vertical, ref scrollInfo, true);
			IntPtr wParam = new IntPtr((scrollInfo.Position << 16) + PrintPreviewForm3.SbThumbPosition);
			PrintPreviewForm3.PostMessage(handle, PrintPreviewForm3.WmVScroll, wParam, IntPtr.Zero);
		}
	}

	/// <summary>
	/// The tab stop value is the tab size times 4. For example, the default size of 4 gives 16. It
	/// is applied to the hidden source box only.
	/// </summary>
	private void ApplyTabStops()
	{
		int tabStop = this.tabSize * 4;
		this.SetTabStops(this.sourceTextBox, tabStop);
	}

	/// <summary>
	/// Acts only when the control's exact type is TextBox or RichTextBox; subclasses fail the type
	/// comparison and are skipped. It sends a single tab stop, so every tab uses the same width.
	/// </summary>
	private void SetTabStops(Control control, int value)
	{
		Type type = control.GetType();
		if (typeof(TextBox) == type || typeof(RichTextBox) == type)
		{
			IntPtr handle = control.Handle;
			int[] tabStops = new int[1];
			tabStops[0] = value;
			PrintPreviewForm3.SendMessage(handle, 203, 1, tabStops);
		}
	}

	/// <summary>
	/// Prints without showing the preview. It does the same preparation as loading, except for the
	/// ToolStrip setup, and then prints only if the print dialog is not cancelled.
	/// </summary>
	internal void PrintDirectly()
	{
		if (!this.DesignMode)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				this.Visible = false;
				this.PrepareDocument();
				base.KeyPreview = true;
				if (this.ShowPrintDialog())
				{
					this.document.Print();
				}
			}
			catch
			{
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
	}

	/// <summary>
	/// First and prior buttons are disabled on page 1 or lower, and next and last buttons at or
	/// past the page count. With a single page (or none), first and last are always disabled.
	/// </summary>
	private void UpdateNavigationButtons()
	{
		if (this.GetCurrentPage() <= 1)
		{
			this.PriorPageButton.Enabled = false;
			this.tsbPriorPage.Enabled = false;
			this.tsbFirstPage.Enabled = false;
		}
		else
		{
			this.PriorPageButton.Enabled = true;
			this.tsbPriorPage.Enabled = true;
			this.tsbFirstPage.Enabled = true;
		}
		if (this.pageCount <= this.GetCurrentPage())
		{
			this.NextPageButton.Enabled = false;
			this.tsbNextPage.Enabled = false;
			this.tsbLastPage.Enabled = false;
		}
		else
		{
			this.NextPageButton.Enabled = true;
			this.tsbNextPage.Enabled = true;
			this.tsbLastPage.Enabled = true;
		}
		if (this.pageCount <= 1)
		{
			this.tsbFirstPage.Enabled = false;
			this.tsbLastPage.Enabled = false;
		}
	}

	/// <summary>
	/// Swaps in images from ImageList1 and wires the ToolStrip items to the same handlers the panel
	/// buttons use. It copies ComboZoom's items as strings, so ComboZoom.FillItems must have run
	/// first.
	/// </summary>
	private void SetupToolStrip()
	{
		this.tsbPrint.Image = this.ImageList1.Images["FullView"];
		this.tsbZoomUp.Image = this.ImageList1.Images["OnePage"];
		this.tsbZoomDown.Image = this.ImageList1.Images["FitWidth"];
		this.tsbFirstPage.Image = this.ImageList1.Images["PagePrior"];
		this.tsbPriorPage.Image = this.ImageList1.Images["ZoomDown"];
		this.tsbNextPage.Image = this.ImageList1.Images["ZoomUp"];
		this.tsbLastPage.Image = this.ImageList1.Images["PageNext"];
		this.tsbPageSetup.Image = this.ImageList1.Images["PageCurrent"];
		this.tsbFinish.Image = this.ImageList1.Images["Print"];
		this.tsbPrint.Click += new EventHandler(this.PrintButton_Click);
		this.tsbZoomUp.Click += new EventHandler(this.ZoomUp_Click);
		this.tsbZoomDown.Click += new EventHandler(this.ZoomDown_Click);
		this.tsbFirstPage.Click += new EventHandler(this.FirstPage_Click);
		this.tsbPriorPage.Click += new EventHandler(this.PriorPage_Click);
		this.tsbNextPage.Click += new EventHandler(this.NextPage_Click);
		this.tsbLastPage.Click += new EventHandler(this.LastPage_Click);
		this.tsbPageSetup.Click += new EventHandler(this.PageSetup_Click);
		this.tsbFinish.Click += new EventHandler(this.Finish_Click);
		this.tscbZoom.Items.Clear();
		for (int i = 0; i < this.ComboZoom.Items.Count; i++)
		{
			this.tscbZoom.Items.Add(this.ComboZoom.Items[i].ToString());
		}
		// The ToolStrip combo starts on the automatic-zoom entry. Its input is limited to 3
		// characters and the page box to 9.
		this.tscbZoom.SelectedIndex = ZoomComboBox.AutoIndex;
		this.tscbZoom.MaxLength = 3;
		this.tstbCurrentPage.Text = "1";
		this.tstbCurrentPage.MaxLength = 9;
		this.tscbZoom.SelectedIndexChanged += new EventHandler(this.tscbZoom_SelectedIndexChanged);
		this.tscbZoom.Validating += new CancelEventHandler(this.tscbZoom_Validating);
		this.tscbZoom.KeyPress += new KeyPressEventHandler(this.tscbZoom_KeyPress);
		this.tstbCurrentPage.TextChanged += new EventHandler(this.tstbCurrentPage_TextChanged);
		this.tstbCurrentPage.KeyPress += new KeyPressEventHandler(this.tstbCurrentPage_KeyPress);
		this.tstbCurrentPage.Validating += new CancelEventHandler(this.tstbCurrentPage_Validating);
	}

	private void tscbZoom_SelectedIndexChanged(object sender, EventArgs e)
	{
		this.ApplyZoomText();
	}

	/// <summary>
	/// Leaving the combo first rewrites the text to a clamped "N%" form and then applies it.
	/// </summary>
	private void tscbZoom_Validating(object sender, CancelEventArgs e)
	{
		this.NormalizeZoomText();
		this.ApplyZoomText();
	}

	/// <summary>
	/// Blocks every key except digits and backspace. Enter is blocked as well, but it applies the
	/// typed zoom at once.
	/// </summary>
	private void tscbZoom_KeyPress(object sender, KeyPressEventArgs e)
	{
		if (e.KeyChar < '0' || e.KeyChar > '9')
		{
			if (e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}
		if (e.KeyChar == '\r')
		{
			e.Handled = true;
			this.NormalizeZoomText();
			this.ApplyZoomText();
		}
	}

	/// <summary>
	/// Leaves the automatic-zoom text alone. Otherwise it turns a full-width percent sign into '%',
	/// strips trailing '%', and writes back a value clamped to 25–400. For example, "500" becomes
	/// "400%", "10%" becomes "25%", and unparsable text becomes "100%".
	/// </summary>
	private void NormalizeZoomText()
	{
		string text = this.tscbZoom.Text;
		if (!(ZoomComboBox.AutoText == text))
		{
			text = text.Replace('％', '%');
			char[] trimChars = new char[]
			{
				'%'
			};
			text = text.TrimEnd(trimChars);
			int percent = 0;
			if (!int.TryParse(text, out percent))
			{
				percent = 100;
			}
			if (percent < 25)
			{
				percent = 25;
			}
			if (400 < percent)
			{
				percent = 400;
			}
			this.tscbZoom.Text = percent.ToString() + "%";
		}
	}

	/// <summary>
	/// Turns the combo text into a fixed zoom using the same 25–400 clamp, and rewrites the text in
	/// "N%" form. For example, "150%" gives zoom 1.5. Only normalized text has its full-width sign
	/// replaced, which is why the validating and Enter paths normalize first.
	/// </summary>
	private void ApplyZoomText()
	{
		string text = this.tscbZoom.Text;
		if (ZoomComboBox.AutoText == text)
		{
			this.PrintPreview.AutoZoom = true;
		}
		else
		{
			char[] trimChars = new char[]
			{
				'%'
			};
			text = text.TrimEnd(trimChars);
			int percent = 0;
			if (!int.TryParse(text, out percent))
			{
				percent = 100;
			}
			if (percent < 25)
			{
				percent = 25;
			}
			if (400 < percent)
			{
				percent = 400;
			}
			decimal zoomFactor = percent / 100m;
			this.PrintPreview.AutoZoom = false;
			this.PrintPreview.Zoom = (double)zoomFactor;
			this.tscbZoom.Text = percent.ToString() + "%";
		}
	}

	private void tstbCurrentPage_TextChanged(object sender, EventArgs e)
	{
		string text = this.tstbCurrentPage.Text;
		int page = 0;
		if (!int.TryParse(text, out page))
		{
			text = "1";
		}
	}

	/// <summary>
	/// Blocks every key except digits and backspace. Enter is blocked too, but it applies the typed
	/// page number at once.
	/// </summary>
	private void tstbCurrentPage_KeyPress(object sender, KeyPressEventArgs e)
	{
		if (e.KeyChar < '0' || e.KeyChar > '9')
		{
			if (e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}
		if (e.KeyChar == '\r')
		{
			e.Handled = true;
			this.ApplyCurrentPageText();
		}
	}

	private void tstbCurrentPage_Validating(object sender, CancelEventArgs e)
	{
		this.ApplyCurrentPageText();
	}

	/// <summary>
	/// Applies the typed page and returns false if the entry had to be corrected. Unparsable text
	/// reverts to the current page; the number is clamped to 1 and then to the page count. For
	/// example, with 5 pages, "9" shows page 5 and returns false. The box is rewritten only when
	/// its text differs.
	/// </summary>
	private bool ApplyCurrentPageText()
	{
		bool result = true;
		string text = this.tstbCurrentPage.Text;
		int page = 0;
		if (!int.TryParse(text, out page))
		{
			result = false;
			page = this.currentPage;
			this.tstbCurrentPage.Text = page.ToString();
		}
		if (page < 1)
		{
			result = false;
			page = 1;
		}
		if (this.pageCount < page)
		{
			result = false;
			page = this.pageCount;
		}
		if (this.currentPage != page)
		{
			this.SetCurrentPage(page);
		}
		if (page.ToString() != this.tstbCurrentPage.Text)
		{
			this.tstbCurrentPage.Text = page.ToString();
		}
		this.UpdateNavigationButtons();
		return result;
	}

	/// <summary>
	/// Unlike most handlers in this form, which discard exceptions, this one reports them through
	/// AppUtilities.ShowError.
	/// </summary>
	private void FirstPage_Click(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			if (this.currentPage != 1)
			{
				this.SetCurrentPage(1);
			}
			this.UpdateNavigationButtons();
		}
		catch (Exception ex)
		{
			AppUtilities.ShowError(this, ex);
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Jumps to the page count, which is the last page counted by the most recent pass.
	/// </summary>
	private void LastPage_Click(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			if (this.currentPage != this.pageCount)
			{
				this.SetCurrentPage(this.pageCount);
			}
			this.UpdateNavigationButtons();
		}
		catch (Exception ex)
		{
			AppUtilities.ShowError(this, ex);
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// Field order and types follow the Win32 SCROLLINFO layout that GetScrollInfo and
	/// SetScrollInfo read and write. Reordering the fields would break that interop.
	/// </summary>
	private struct ScrollInfo
	{
		public int Size;

		public ScrollInfoMask Mask;

		public int Min;

		public int Max;

		public uint Page;

		public int Position;

		public int TrackPosition;
	}

	private IContainer components;

	private Panel SeparatorPanel;

	/// <summary>
	/// Protected rather than private, so derived classes can reach the preview control.
	/// </summary>
	protected PrintPreviewControl PrintPreview;

	private Panel Panel1;

	private Button NextPageButton;

	private Button PriorPageButton;

	private Panel PageNoPanel;

	private Panel ZoomButtonPanel;

	private Button ZoomUpButton;

	private Button ZoomDownButton;

	private Panel PrintButtonPanel;

	private Button PrintButton;

	private Panel FinishButtonPanel;

	private Button FinishButton;

	private ToolTip ToolTip1;

	private ZoomComboBox ComboZoom;

	private PageTextBox TextEndPage;

	private Panel PageSetupButtonPanel;

	private Button PageSetupButton;

	private ToolStrip ToolStrip1;

	private ToolStripSeparator ToolStripSeparator1;

	private ToolStripButton tsbPrint;

	private ToolStripSeparator ToolStripSeparator3;

	private ToolStripButton tsbZoomUp;

	private ToolStripComboBox tscbZoom;

	private ToolStripButton tsbZoomDown;

	private ToolStripSeparator ToolStripSeparator2;

	private ToolStripButton tsbPriorPage;

	private ToolStripTextBox tstbCurrentPage;

	private ToolStripLabel tslZenPage;

	private ToolStripButton tsbNextPage;

	private ToolStripSeparator ToolStripSeparator4;

	private ToolStripButton tsbPageSetup;

	private ToolStripSeparator ToolStripSeparator5;

	private ToolStripButton tsbFinish;

	private ToolStripButton tsbFirstPage;

	private ToolStripButton tsbLastPage;

	private ImageList ImageList1;

	/// <summary>
	/// The 1-based number of the page being rendered in the current pass. It is used for the
	/// header's {0} value and the FromPage and ToPage checks.
	/// </summary>
	private int printingPage;

	/// <summary>
	/// Pages produced in the current pass, starting at 1. Document_EndPrint stores it as the page
	/// count.
	/// </summary>
	private int printedPageCount;

	/// <summary>
	/// Character offset in the printer box where the next page starts.
	/// </summary>
	private int printPosition;

	private PrintableRichTextBox richTextPrinter;

	/// <summary>
	/// Hidden box used to turn plain text into RTF with tab stops before it is copied into the
	/// printer box.
	/// </summary>
	private RichTextBox sourceTextBox;

	private int pageCount;

	private int currentPage;

	private PrintDocument document;

	private PaperKind paperKind;

	private bool landscape;

	private string documentName;

	private ContentKind contentKind;

	private string documentText;

	private Font printFont;

	private Margins margins;

	private string rtfContent;

	private int tabSize;

	private HeaderFooterAlignment headerFooterAlign;

	private string headerFormat;

	private float headerMargin;

	private string topText;

	private float topY;

	private float topX;

	private string bottomText;

	private float bottomOffset;

	private float bottomX;

	private PreviewMode previewMode;

	private PrintEventHandler beginPrinting;

	private PrintPageEventHandler pageRendering;

	private PrintEventHandler endPrinting;

	/// <summary>
	/// True while a key down reported Ctrl. OnMouseWheel uses it to choose between zooming and
	/// scrolling.
	/// </summary>
	private bool controlKeyDown;
}
