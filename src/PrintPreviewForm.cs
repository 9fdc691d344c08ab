/*
 * Shows a print preview of a chart's PrintDocument, with two control sets: a button panel and a
 * tool strip, and SetToolbarState makes exactly one of them visible. Callers supply the chart and
 * settings through the Get/Set pairs; the Load handler then builds the document, fills the zoom
 * list and wires the tool strip, while PrintDirectly does the same setup and prints without
 * showing the preview. Page moves all go through SetCurrentPage followed by
 * UpdateNavigationButtons. Zoom moves from the zoom boxes into the preview control. The mouse
 * wheel zooms when Ctrl is held and otherwise scrolls through Win32 scroll calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;



public sealed partial class PrintPreviewForm : Form {
	/// <summary>
	/// Read by Load and PrintDirectly to get the PrintDocument, so it must be set, by
	/// SetSourceChart or ShowChartPreview, before either runs.
	/// </summary>
	private Chart _sourceChart;
	/// <summary>
	/// Receives content as RTF: from SetContentText after tab stops are applied, or straight from
	/// SetRtfSource.
	/// </summary>
	private PrintableRichTextBox _printRichTextBox;
	private RichTextBox _contentTextBox;
	/// <summary>
	/// Page numbers are one-based; the preview control's StartPage is zero-based and is derived
	/// from _currentPage in SetCurrentPage.
	/// </summary>
	private int _totalPages;
	private int _currentPage;
	private PrintDocument _printDocument;
	private PaperKind _paperKind;
	private bool _landscape;
	private string _documentTitle;
	private ContentKind _displayMode;
	private string _contentText;
	private Font _previewFont;
	private System.Drawing.Printing.Margins _pageMargins;
	private string _rtfSource;
	private int _textIndent;
	private HeaderFooterAlignment _printTarget;
	private string _headerText;
	private float _marginLeft;
	private string _footerText;
	private float _marginRight;
	private float _marginTop;
	private string _pageFormat;
	private float _marginBottom;
	private float _footerOffset;
	private PreviewMode _toolbarState;
	/// <summary>
	/// Set from the Control modifier on each key down and cleared on any key up; OnMouseWheel reads
	/// it to choose between zooming and scrolling.
	/// </summary>
	private bool _controlKeyDown;

	private IContainer components;
	private PrintPreviewControl _previewControl;
	private ToolStrip _toolStrip;
	private ToolStripSeparator _toolSeparator1;
	private ToolStripButton _toolPrintButton;
	private ToolStripSeparator _toolSeparator2;
	private ToolStripButton _toolZoomInButton;
	private ToolStripComboBox _toolZoomComboBox;
	private ToolStripButton _toolZoomOutButton;
	private ToolStripSeparator _toolSeparator3;
	private ToolStripButton _toolFirstPageButton;
	private ToolStripButton _toolPreviousPageButton;
	private ToolStripTextBox _toolPageTextBox;
	private ToolStripLabel _toolPageCountLabel;
	private ToolStripButton _toolNextPageButton;
	private ToolStripButton _toolLastPageButton;
	private ToolStripSeparator _toolSeparator4;
	private ToolStripButton _toolPageSetupButton;
	private ToolStripSeparator _toolSeparator5;
	private ToolStripButton _toolCloseButton;
	private ImageList _imageList;
	private Panel _buttonPanel;
	private Panel _closePanel;
	private Button _closeButton;
	private Panel _pageSetupPanel;
	private Button _pageSetupButton;
	private Panel _pagePanel;
	private Button _previousPageButton;
	private Button _nextPageButton;
	private PageTextBox _pageTextBox;
	private Panel _zoomPanel;
	private Button _zoomInButton;
	private Button _zoomOutButton;
	private ZoomComboBox _zoomComboBox;
	private Panel _printPanel;
	private Button _printButton;
	private Panel _linePanel;

	/// <summary>
	/// The tab-stop message sent through SendMessage; lParam points to an array of tab positions in
	/// dialog units.
	/// </summary>
	private const int EmSetTabStops = 203;

	[DllImport("User32.dll", EntryPoint = "SendMessage")]
	private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, int[] lParam);



	/// <summary>
	/// Layout must match the Win32 scroll-info record. Size has to hold the struct's byte size, and
	/// Mask selects which fields GetScrollInfo fills and SetScrollInfo reads.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	private struct ScrollInfo {
		public int Size;
		public ScrollInfoMask Mask;
		public int Minimum;
		public int Maximum;
		public uint PageSize;
		public int Position;
		public int TrackPosition;
	}

	/// <summary>
	/// Posted with the thumb-position code in the low word of wParam and the target position in the
	/// high word, so the control scrolls as if its thumb had been dragged.
	/// </summary>
	private static readonly uint WmVScroll = 277u;
	private static readonly uint SbThumbPosition = 4u;

	[DllImport("user32.dll", EntryPoint = "SetScrollInfo")]
	private static extern int SetScrollInfo(IntPtr m_hWnd, ScrollBarType fnBar, ref ScrollInfo
	lpcScrollInfo, bool fRedraw);


	[DllImport("user32.dll", EntryPoint = "GetScrollInfo")]
	private static extern int GetScrollInfo(IntPtr m_hWnd, ScrollBarType fnBar, ref ScrollInfo lpsi);

	[DllImport("user32.dll", EntryPoint = "PostMessage")]
	private static extern bool PostMessage(IntPtr hWnd, uint Msg,
	IntPtr wParam, IntPtr lParam);

	/// <summary>
	/// InitializeComponent has to run first, because SetToolbarState and the handler wiring use the
	/// controls it creates. Only the button-panel handlers are attached here; the tool-strip
	/// handlers are attached in SetupToolbar during Load.
	/// </summary>
	public PrintPreviewForm() {
		InitializeComponent();

		_totalPages = 0;
		_currentPage = 0;
		_paperKind = PaperKind.A4;
		_landscape = false;
		_documentTitle = AppConstants.AppName;
		_contentText = string.Empty;
		_rtfSource = string.Empty;
		_textIndent = 4;
		_printTarget = HeaderFooterAlignment.Left;
		_headerText = string.Empty;
		_marginLeft = 30;
		_footerText = string.Empty;
		_marginRight = 30;
		_marginTop = 30;
		_pageFormat = string.Empty;
		_marginBottom = 30;
		_footerOffset = 30;
		SetToolbarState(PreviewMode.ToolBar);

		_printRichTextBox = new PrintableRichTextBox();
		_contentTextBox = new RichTextBox();
		_closeButton.Click += new EventHandler(CloseButton_Click);
		_pageSetupButton.Click += new EventHandler(PageSetupButton_Click);
		_previousPageButton.Click += new EventHandler(PreviousPageButton_Click);
		_nextPageButton.Click += new EventHandler(NextPageButton_Click);
		_zoomInButton.Click += new EventHandler(ZoomInButton_Click);
		_zoomOutButton.Click += new EventHandler(ZoomOutButton_Click);
		_printButton.Click += new EventHandler(PrintButton_Click);
		_pageTextBox.Validated += new EventHandler(PageTextBox_Validated);
		_zoomComboBox.SelectedIndexChanged += new EventHandler(ZoomComboBox_SelectedIndexChanged);
		_zoomComboBox.Validated += new EventHandler(ZoomComboBox_Validated);
		_previewControl.Click += new EventHandler(PreviewControl_Click);
		Load += new EventHandler(PrintPreviewForm_Load);
		_documentTitle = AppConstants.AppName;
	}
	/// <summary>
	/// Moves focus to the tool-strip page box and commits whatever page number is typed there.
	/// </summary>
	private void PreviewControl_Click(object sender, EventArgs e) {
		_toolPageTextBox.Focus();

		ValidatePageText();
	}
	internal Chart GetSourceChart() {
		return _sourceChart;
	}
	internal void SetSourceChart(Chart value) {
		_sourceChart = value;
	}
	internal int GetTotalPages() {
		return _totalPages;
	}
	/// <summary>
	/// Also pushes the count into the panel page box and rebuilds the tool-strip label as a prefix,
	/// the count and a suffix.
	/// </summary>
	internal void SetTotalPages(int value) {
		_totalPages = value;
		_pageTextBox.SetPageCount(_totalPages);

		_toolPageCountLabel.Text = StringTable.Get(23812121) + _totalPages.ToString() + StringTable.Get(23812115);
	}
	internal int GetCurrentPage() {
		return _currentPage;
	}
	/// <summary>
	/// Keeps the page boxes and the preview in step; for example page 3 gives StartPage 2. The
	/// value is not range-checked here, so callers clamp it.
	/// </summary>
	internal void SetCurrentPage(int value) {
		_currentPage = value;
		_pageTextBox.SetPageIndex(_currentPage);
		_previewControl.StartPage = _currentPage - 1;
		_toolPageTextBox.Text = _currentPage.ToString();
	}
	internal PrintDocument GetPrintDocument() {
		return _printDocument;
	}
	internal void SetPrintDocument(PrintDocument value) {
		_printDocument = value;
		_previewControl.Document = _printDocument;
	}
	internal PaperKind GetPaperKind() {
		return _paperKind;
	}
	internal void SetPaperKind(PaperKind value) {
		_paperKind = value;
	}
	internal bool GetLandscape() {
		return _landscape;
	}
	internal void SetLandscape(bool value) {
		_landscape = value;
	}
	internal string GetDocumentTitle() {
		return _documentTitle;
	}
	internal void SetDocumentTitle(string value) {
		_documentTitle = value;
	}
	internal ContentKind GetDisplayMode() {
		return _displayMode;
	}
	internal void SetDisplayMode(ContentKind value) {
		_displayMode = value;
	}
	internal string GetContentText() {
		return _contentText;
	}
	/// <summary>
	/// Tab stops are applied to the plain-text box before its RTF is copied into the printable box.
	/// ApplyTabStops uses the control handle, so it is created here if it does not exist yet.
	/// </summary>
	internal void SetContentText(string value) {
		_contentText = value;

		_contentTextBox.Text = _contentText;
		ApplyTabStops();

		_printRichTextBox.Rtf = _contentTextBox.Rtf;
	}
	internal Font GetPreviewFont() {
		return _previewFont;
	}
	/// <summary>
	/// The font is applied to the boxes only in Text display mode; in other modes it is stored and
	/// nothing else changes. Setting SelectionFont as well as Font also restyles existing text, not
	/// just new text.
	/// </summary>
	internal void SetPreviewFont(Font value) {
		_previewFont = value;
		if(_displayMode == ContentKind.Text) {
			_contentTextBox.Font = _previewFont;
			_printRichTextBox.Font = _previewFont;
			_contentTextBox.SelectionFont = _previewFont;
			_printRichTextBox.SelectionFont = _previewFont;
		}
	}
	internal System.Drawing.Printing.Margins GetPageMargins() {
		return _pageMargins;
	}
	internal void SetPageMargins(System.Drawing.Printing.Margins value) {
		_pageMargins = value;
	}
	internal string GetRtfSource() {
		return _rtfSource;
	}
	/// <summary>
	/// Null becomes empty. If the string is rejected as RTF, the Rtf setter throws and the string
	/// is loaded as plain text instead.
	/// </summary>
	internal void SetRtfSource(string value) {
		_rtfSource = value;
		if(_rtfSource == null)
			_rtfSource = string.Empty;
		try {
			_printRichTextBox.Rtf = _rtfSource;
		} catch {
			_printRichTextBox.Text = _rtfSource;
		}
	}
	internal int GetTextIndent() {
		return _textIndent;
	}
	internal void SetTextIndent(int value) {
		_textIndent = value;
	}
	internal HeaderFooterAlignment GetPrintTarget() {
		return _printTarget;
	}
	internal void SetPrintTarget(HeaderFooterAlignment value) {
		_printTarget = value;
	}
	internal string GetHeaderText() {
		return _headerText;
	}
	internal void SetHeaderText(string value) {
		_headerText = value;
	}
	internal float GetMarginLeft() {
		return _marginLeft;
	}
	internal void SetMarginLeft(float value) {
		_marginLeft = value;
	}
	internal string GetFooterText() {
		return _footerText;
	}
	internal void SetFooterText(string value) {
		_footerText = value;
	}
	internal float GetMarginRight() {
		return _marginRight;
	}
	internal void SetMarginRight(float value) {
		_marginRight = value;
	}
	internal float GetMarginTop() {
		return _marginTop;
	}
	internal void SetMarginTop(float value) {
		_marginTop = value;
	}
	internal string GetPageFormat() {
		return _pageFormat;
	}
	internal void SetPageFormat(string value) {
		_pageFormat = value;
	}
	internal float GetMarginBottom() {
		return _marginBottom;
	}
	internal void SetMarginBottom(float value) {
		_marginBottom = value;
	}
	internal float GetFooterOffset() {
		return _footerOffset;
	}
	internal void SetFooterOffset(float value) {
		_footerOffset = value;
	}
	internal PreviewMode GetToolbarState() {
		return _toolbarState;
	}
	/// <summary>
	/// ButtonPanel shows the panel; any other value shows the tool strip.
	/// </summary>
	internal void SetToolbarState(PreviewMode value) {
		_toolbarState = value;
		if(_toolbarState == PreviewMode.ButtonPanel) {
			_buttonPanel.Visible = true;
			_toolStrip.Visible = false;
		} else {
			_buttonPanel.Visible = false;
			_toolStrip.Visible = true;
		}
	}
	/// <summary>
	/// Skipped in the designer. A null _sourceChart makes the chart dereference throw, and the
	/// error goes to ShowError. Landscape is forced on before InitializeDocument applies it to the
	/// document. KeyPreview lets the form see Ctrl presses while child controls have focus, which
	/// Ctrl+wheel zoom depends on.
	/// </summary>
	private void PrintPreviewForm_Load(object sender, EventArgs e) {
		if(DesignMode)
			return;
		try {
			PrintDocument document = _sourceChart.Printing?.PrintDocument ?? new PrintDocument(); // Mono's Chart has no Printing
			_landscape = true;

			Visible = false;

			InitializeDocument(document);

			SetupToolbar();

			KeyPreview = true;
			_previewControl.TabStop = false;
		} catch(Exception ex) {
			AppUtilities.ShowError(this, ex);
		}
	}
	/// <summary>
	/// Turns null strings into empty strings, then fills the zoom list; SetupToolbar copies that
	/// list later, so this must run before it. Hooks EndPrint so the navigation buttons refresh
	/// after each print run, including the runs the preview control makes to render pages. Resets
	/// the view to page 1 of 1.
	/// </summary>
	private void InitializeDocument(PrintDocument document) {
		if(_documentTitle == null)
			_documentTitle = string.Empty;
		if(_contentText == null)
			_contentText = string.Empty;
		if(_rtfSource == null)
			_rtfSource = string.Empty;
		if(_headerText == null)
			_headerText = string.Empty;
		if(_footerText == null)
			_footerText = string.Empty;
		if(_pageFormat == null)
			_pageFormat = string.Empty;

		_zoomComboBox.FillItems();
		_printDocument = document;
		_printDocument.DefaultPageSettings.Landscape = _landscape;
		_previewControl.Document = _printDocument;
		_printDocument.EndPrint += new PrintEventHandler(PrintDocument_EndPrint);
		SetTotalPages(1);
		SetCurrentPage(1);
	}
	private void PrintDocument_EndPrint(object sender, PrintEventArgs e) {
		UpdateNavigationButtons();
	}
	/// <summary>
	/// Returns early if the dialog is cancelled, and the outer finally still restores the cursor.
	/// Any exception from printing is swallowed by the inner catch.
	/// </summary>
	private void PrintButton_Click(object sender, EventArgs e) {
		try {
			try {
				Cursor = Cursors.WaitCursor;
				if(!ShowPrintDialog())
					return;
				_printDocument.PrintController = new StandardPrintController(); // Mono's preview leaves its own controller on the document
				_printDocument.Print();
			} catch {
			}
		} finally {
			Cursor = Cursors.Default;
		}
	}
	/// <summary>
	/// In tool-strip mode, the hidden panel combo first takes the tool strip's selection so the
	/// step starts from the visible value. A negative percent means auto zoom, which turns into a
	/// fixed 100%; otherwise the step is 25, so 100 becomes 125. The shown text is rebuilt from the
	/// zoom the control actually applied.
	/// </summary>
	private void ZoomInButton_Click(object sender, EventArgs e) {
		try {
			try {
				Cursor = Cursors.WaitCursor;
				if(_toolbarState == PreviewMode.ToolBar)
					_zoomComboBox.SelectedIndex = _toolZoomComboBox.SelectedIndex;

				int percent = _zoomComboBox.GetZoomPercent();
				if(percent < 0) {
					_previewControl.AutoZoom = false;
					percent = 100;
				} else {
					percent = percent + 25;
				}
				_zoomComboBox.SetZoomPercent(percent);
				_previewControl.Zoom = _zoomComboBox.GetZoomFactor();
				int zoom = Convert.ToInt32(_previewControl.Zoom * 100);
				_toolZoomComboBox.Text = zoom.ToString(StringTable.Get(23812107)) + StringTable.Get(23812099);
			} catch {
			}
		} finally {
			Cursor = Cursors.Default;
		}
	}
	/// <summary>
	/// A negative factor means the auto entry, so the preview fits the page itself; any other value
	/// switches auto off and applies the factor.
	/// </summary>
	private void ZoomComboBox_SelectedIndexChanged(object sender, EventArgs e) {
		try {
			try {
				Cursor = Cursors.WaitCursor;
				if(_zoomComboBox.GetZoomFactor() < 0)
					_previewControl.AutoZoom = true;
				else {
					_previewControl.AutoZoom = false;
					_previewControl.Zoom = _zoomComboBox.GetZoomFactor();
				}
			} catch {
			}
		} finally {
			Cursor = Cursors.Default;
		}
	}
	private void ZoomComboBox_Validated(object sender, EventArgs e) {
		try {
			try {
				Cursor = Cursors.WaitCursor;
				if(_zoomComboBox.GetZoomFactor() < 0)
					_previewControl.AutoZoom = true;
				else {
					_previewControl.AutoZoom = false;
					_previewControl.Zoom = _zoomComboBox.GetZoomFactor();
				}
			} catch {
			}
		} finally {
			Cursor = Cursors.Default;
		}
	}
	/// <summary>
	/// Mirrors ZoomInButton_Click with a step of minus 25, so 100 becomes 75; auto zoom again turns
	/// into a fixed 100%.
	/// </summary>
	private void ZoomOutButton_Click(object sender, EventArgs e) {
		try {
			try {
				Cursor = Cursors.WaitCursor;
				if(_toolbarState == PreviewMode.ToolBar)
					_zoomComboBox.SelectedIndex = _toolZoomComboBox.SelectedIndex;

				int percent = _zoomComboBox.GetZoomPercent();
				if(percent < 0) {
					_previewControl.AutoZoom = false;
					percent = 100;
				} else {
					percent = percent - 25;
				}
				_zoomComboBox.SetZoomPercent(percent);
				_previewControl.Zoom = _zoomComboBox.GetZoomFactor();
				int zoom = Convert.ToInt32(_previewControl.Zoom * 100);
				_toolZoomComboBox.Text = zoom.ToString(StringTable.Get(23812107)) + StringTable.Get(23812099);
			} catch {
			}
		} finally {
			Cursor = Cursors.Default;
		}
	}
	/// <summary>
	/// Ignored on the first page. For example, with current page 1 nothing changes and no buttons
	/// update.
	/// </summary>
	private void PreviousPageButton_Click(object sender, EventArgs e) {
		try {
			try {
				Cursor = Cursors.WaitCursor;
				if(_currentPage <= 1)
					return;
				SetCurrentPage(GetCurrentPage() - 1);
				UpdateNavigationButtons();
			} catch {
			}
		} finally {
			Cursor = Cursors.Default;
		}
	}
	/// <summary>
	/// Takes its page from the panel page box and does no range check of its own.
	/// </summary>
	private void PageTextBox_Validated(object sender, EventArgs e) {
		try {
			try {
				Cursor = Cursors.WaitCursor;
				SetCurrentPage(_pageTextBox.GetPageIndex());
				UpdateNavigationButtons();
			} catch {
			}
		} finally {
			Cursor = Cursors.Default;
		}
	}
	/// <summary>
	/// Ignored when already on or past the last page; for example, with 3 pages and current page 3,
	/// nothing happens.
	/// </summary>
	private void NextPageButton_Click(object sender, EventArgs e) {
		try {
			try {
				Cursor = Cursors.WaitCursor;
				if(_totalPages <= _currentPage)
					return;
				SetCurrentPage(GetCurrentPage() + 1);
				UpdateNavigationButtons();
			} catch {
			}
		} finally {
			Cursor = Cursors.Default;
		}
	}
	/// <summary>
	/// Only when the dialog is accepted does the preview re-render, picking up new paper or margins
	/// from the shared document.
	/// </summary>
	private void PageSetupButton_Click(object sender, EventArgs e) {
		try {
			try {
				Cursor = Cursors.WaitCursor;
				if(ShowPageSetupDialog() == false)
					return;
				_previewControl.InvalidatePreview();
			} catch {
			}
		} finally {
			Cursor = Cursors.Default;
		}
	}
	private void CloseButton_Click(object sender, EventArgs e) {
		try {
			try {
				Cursor = Cursors.WaitCursor;
				Close();
			} catch {
			}
		} finally {
			Cursor = Cursors.Default;
		}
	}
	/// <summary>
	/// The dialog starts with the full range 1.._totalPages selected. Only Cancel returns false;
	/// any other result counts as accepted.
	/// </summary>
	private bool ShowPrintDialog() {
		PrintDialog dialog = new PrintDialog();
		dialog.Document = _printDocument;
		dialog.AllowSomePages = true;
		dialog.PrinterSettings.MinimumPage = 1;
		dialog.PrinterSettings.MaximumPage = _totalPages;
		dialog.PrinterSettings.FromPage = dialog.PrinterSettings.MinimumPage;
		dialog.PrinterSettings.ToPage = dialog.PrinterSettings.MaximumPage;
		if(dialog.ShowDialog(this) == DialogResult.Cancel) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Edits the shared document's page settings in place, so the preview and later prints both use
	/// them. EnableMetric lets margins be shown in metric units.
	/// </summary>
	private bool ShowPageSetupDialog() {
		PageSetupDialog dialog = new PageSetupDialog();
		dialog.Document = _printDocument;
		dialog.EnableMetric = true;
		if(dialog.ShowDialog(this) == DialogResult.Cancel) {
			return false;
		}

		return true;
	}
	protected override void OnKeyDown(KeyEventArgs e) {
		base.OnKeyDown(e);
		_controlKeyDown = e.Control;
	}
	protected override void OnKeyUp(KeyEventArgs e) {
		base.OnKeyUp(e);
		_controlKeyDown = false;
	}
	/// <summary>
	/// With Ctrl held, a negative delta zooms out, a positive delta zooms in, and zero does
	/// nothing. Without Ctrl, the scroll position moves by the zoom percent. For example, at zoom
	/// 1.5 the step is 150, so a wheel-up from 400 gives 250. The new position is set on the scroll
	/// bar, and a thumb-position message then makes the control scroll its content to match.
	/// </summary>
	protected override void OnMouseWheel(MouseEventArgs e) {
		base.OnMouseWheel(e);


		if(_controlKeyDown == true) {
			if(e.Delta < 0) {
				ZoomOutButton_Click(this, e);
			}
			if(0 < e.Delta) {
				ZoomInButton_Click(this, e);
			}
		} else {
			IntPtr handle = _previewControl.Handle;
			ScrollInfo info = new ScrollInfo();
			info.Size = Marshal.SizeOf(info);
			info.Mask = ScrollInfoMask.Position;
			int zoom = Convert.ToInt32(_previewControl.Zoom * 100);
			GetScrollInfo(handle, ScrollBarType.Vertical, ref info);

			if(e.Delta > 0) {
				info.Position = info.Position - zoom;
			} else {
				info.Position = info.Position + zoom;
			}
			SetScrollInfo(handle, ScrollBarType.Vertical, ref info, true);

			// Position goes in the high word and the thumb code in the low word; for position 250
			// that is (250 << 16) + 4.
			IntPtr wParam = (IntPtr)((info.Position << 16) + SbThumbPosition);
			PostMessage(handle, WmVScroll, wParam, IntPtr.Zero);
		}
	}
	/// <summary>
	/// The indent is counted in characters and converted at 4 dialog units per character, so the
	/// default indent of 4 gives 16 units.
	/// </summary>
	private void ApplyTabStops() {
		int tabStop = _textIndent * 4;
		SetTabStops(_contentTextBox, tabStop);
	}
	/// <summary>
	/// The type check is exact, so only a plain TextBox or RichTextBox gets the message and
	/// subclasses are skipped. The int array is marshalled as a pointer to one tab position.
	/// </summary>
	private void SetTabStops(Control control, int tabStop) {
		Type type = control.GetType();
		if(typeof(TextBox) == type || typeof(RichTextBox) == type) {
			SendMessage(control.Handle, EmSetTabStops, 1, new int[] { tabStop });
		}
	}
	/// <summary>
	/// Same document setup as Load, without toolbar setup or showing the preview. Landscape follows
	/// the stored flag instead of being forced on. Errors are swallowed and the wait cursor is
	/// always reset.
	/// </summary>
	internal void PrintDirectly() {
		if(DesignMode)
			return;
		try {
			try {
				Cursor = Cursors.WaitCursor;
				Visible = false;
				PrintDocument document = _sourceChart.Printing?.PrintDocument ?? new PrintDocument(); // Mono's Chart has no Printing
				InitializeDocument(document);

				KeyPreview = true;

				if(ShowPrintDialog() == false)
					return;
				_printDocument.Print();
			} catch {
			}
		} finally {
			Cursor = Cursors.Default;
		}
	}
	/// <summary>
	/// Both control sets are updated together whichever one is visible. For example, with 3 pages
	/// on page 1, previous and first are off while next and last are on. The final block also keeps
	/// first and last off when there is at most one page.
	/// </summary>
	private void UpdateNavigationButtons() {
		if(GetCurrentPage() <= 1) {
			_previousPageButton.Enabled = false;
			_toolPreviousPageButton.Enabled = false;
			_toolFirstPageButton.Enabled = false;
		} else {
			_previousPageButton.Enabled = true;
			_toolPreviousPageButton.Enabled = true;
			_toolFirstPageButton.Enabled = true;
		}
		if(_totalPages <= GetCurrentPage()) {
			_nextPageButton.Enabled = false;
			_toolNextPageButton.Enabled = false;
			_toolLastPageButton.Enabled = false;
		} else {
			_nextPageButton.Enabled = true;
			_toolNextPageButton.Enabled = true;
			_toolLastPageButton.Enabled = true;
		}


		if(_totalPages <= 1) {
			_toolFirstPageButton.Enabled = false;
			_toolLastPageButton.Enabled = false;
		}
	}
	/// <summary>
	/// Images are looked up by the key names that InitializeComponent gave the image list.
	/// Tool-strip buttons share the panel buttons' handlers, and each call adds them again. The
	/// zoom items are copied as strings from the panel combo, which InitializeDocument has already
	/// filled, and the auto entry is preselected.
	/// </summary>
	private void SetupToolbar() {
		_toolPrintButton.Image = _imageList.Images[StringTable.Get(23812212)];
		_toolZoomInButton.Image = _imageList.Images[StringTable.Get(23812200)];
		_toolZoomOutButton.Image = _imageList.Images[StringTable.Get(23812189)];
		_toolFirstPageButton.Image = _imageList.Images[StringTable.Get(23812179)];
		_toolPreviousPageButton.Image = _imageList.Images[StringTable.Get(23812167)];
		_toolNextPageButton.Image = _imageList.Images[StringTable.Get(23812538)];
		_toolLastPageButton.Image = _imageList.Images[StringTable.Get(23812525)];
		_toolPageSetupButton.Image = _imageList.Images[StringTable.Get(23812512)];
		_toolCloseButton.Image = _imageList.Images[StringTable.Get(23812500)];

		_toolPrintButton.Click += new EventHandler(PrintButton_Click);
		_toolZoomInButton.Click += new EventHandler(ZoomInButton_Click);
		_toolZoomOutButton.Click += new EventHandler(ZoomOutButton_Click);
		_toolFirstPageButton.Click += new EventHandler(FirstPageButton_Click);
		_toolPreviousPageButton.Click += new EventHandler(PreviousPageButton_Click);
		_toolNextPageButton.Click += new EventHandler(NextPageButton_Click);
		_toolLastPageButton.Click += new EventHandler(LastPageButton_Click);
		_toolPageSetupButton.Click += new EventHandler(PageSetupButton_Click);
		_toolCloseButton.Click += new EventHandler(CloseButton_Click);

		_toolZoomComboBox.Items.Clear();

		for(int i = 0; i < _zoomComboBox.Items.Count; i++) {
			_toolZoomComboBox.Items.Add(_zoomComboBox.Items[i].ToString());
		}

		_toolZoomComboBox.SelectedIndex = ZoomComboBox.AutoIndex;

		_toolZoomComboBox.MaxLength = 3;

		_toolPageTextBox.Text = StringTable.Get(23812488);
		_toolPageTextBox.MaxLength = 9;

		_toolZoomComboBox.SelectedIndexChanged += new EventHandler(ToolZoomComboBox_SelectedIndexChanged);
		_toolZoomComboBox.Validating += new CancelEventHandler(ToolZoomComboBox_Validating);
		_toolZoomComboBox.KeyPress += new KeyPressEventHandler(ToolZoomComboBox_KeyPress);

		_toolPageTextBox.TextChanged += new EventHandler(ToolPageTextBox_TextChanged);
		_toolPageTextBox.KeyPress += new KeyPressEventHandler(ToolPageTextBox_KeyPress);
		_toolPageTextBox.Validating += new CancelEventHandler(ToolPageTextBox_Validating);
	}
	private void ToolZoomComboBox_SelectedIndexChanged(object sender, EventArgs e) {
		ApplyZoomText();
	}
	private void ToolZoomComboBox_Validating(object sender, CancelEventArgs e) {
		NormalizeZoomText();
		ApplyZoomText();
	}
	/// <summary>
	/// Only digits and backspace (8) reach the box, so a typed value is digits only and the percent
	/// sign is added back on commit. Enter is swallowed and applies the typed zoom at once.
	/// </summary>
	private void ToolZoomComboBox_KeyPress(object sender, KeyPressEventArgs e) {
		if((e.KeyChar < '0' || e.KeyChar > '9')) {
			if(e.KeyChar != 8) {
				e.Handled = true;
			}
		}
		if(e.KeyChar == '\r') {
			e.Handled = true;
			NormalizeZoomText();
			ApplyZoomText();
		}
	}
	/// <summary>
	/// The auto entry is left as it is. Otherwise a full-width percent sign is made ASCII and
	/// trimmed, unparsable text becomes 100, and the value is clamped to 25..400. For example,
	/// "500" becomes "400%" and "10" becomes "25%".
	/// </summary>
	private void NormalizeZoomText() {
		string text = _toolZoomComboBox.Text;
		if(ZoomComboBox.AutoText == text)
			return;

		text = text.Replace('％', '%');
		text = text.TrimEnd('%');
		int percent = 0;
		if(false == int.TryParse(text, out percent))
			percent = 100;
		if(percent < 25)
			percent = 25;
		if(400 < percent)
			percent = 400;
		_toolZoomComboBox.Text = percent.ToString() + StringTable.Get(23812099);
	}
	/// <summary>
	/// Uses the same clamp as NormalizeZoomText. The decimal division gives exact factors, so 150
	/// becomes 1.5 before conversion to double. The text is rewritten with the clamped value so the
	/// box shows what was applied.
	/// </summary>
	private void ApplyZoomText() {
		string text = _toolZoomComboBox.Text;
		if(ZoomComboBox.AutoText == text) {
			_previewControl.AutoZoom = true;
			return;
		}
		text = text.TrimEnd('%');
		int percent = 0;
		if(false == int.TryParse(text, out percent))
			percent = 100;
		if(percent < 25)
			percent = 25;
		if(400 < percent)
			percent = 400;
		decimal zoom = (decimal)percent/100;
		_previewControl.AutoZoom = false;
		_previewControl.Zoom = (double)zoom;
		_toolZoomComboBox.Text = percent.ToString() + StringTable.Get(23812099);
	}
	private void ToolPageTextBox_TextChanged(object sender, EventArgs e) {
		string text = _toolPageTextBox.Text;
		int page = 0;
		if(false == int.TryParse(text, out page)) {
			text = StringTable.Get(23812488);
		}
	}
	/// <summary>
	/// Same key filter as the zoom box; Enter commits the page number immediately.
	/// </summary>
	private void ToolPageTextBox_KeyPress(object sender, KeyPressEventArgs e) {
		if((e.KeyChar < '0' || e.KeyChar > '9')) {
			if(e.KeyChar != 8) {
				e.Handled = true;
			}
		}
		if(e.KeyChar == '\r') {
			e.Handled = true;
			ValidatePageText();
		}
	}
	private void ToolPageTextBox_Validating(object sender, CancelEventArgs e) {
		ValidatePageText();
	}
	/// <summary>
	/// Unparsable text falls back to the current page, then the value is clamped to 1.._totalPages.
	/// With 5 pages, "9" becomes 5 and "0" becomes 1. The box text is corrected to the page
	/// actually used. The result is true only when the text was already an in-range number.
	/// </summary>
	private bool ValidatePageText() {
		bool valid = true;

		string text = _toolPageTextBox.Text;
		int page = 0;
		if(false == int.TryParse(text, out page)) {
			valid = false;
			page = _currentPage;
			_toolPageTextBox.Text = page.ToString();
		}

		if(page < 1) {
			valid = false;
			page = 1;
		}
		if(_totalPages < page) {
			valid = false;
			page = _totalPages;
		}
		if(_currentPage != page) {
			SetCurrentPage(page);
		}

		if(page.ToString() != _toolPageTextBox.Text) {
			_toolPageTextBox.Text = page.ToString();
		}
		UpdateNavigationButtons();
		return valid;
	}
	/// <summary>
	/// Unlike the other handlers, errors here are reported through ShowError instead of being
	/// swallowed.
	/// </summary>
	private void FirstPageButton_Click(object sender, EventArgs e) {
		try {
			try {
				Cursor = Cursors.WaitCursor;
				if(_currentPage != 1) {
					SetCurrentPage(1);
				}
				UpdateNavigationButtons();
			} catch(Exception ex) {
				AppUtilities.ShowError(this, ex);
			}
		} finally {
			Cursor = Cursors.Default;
		}
	}
	private void LastPageButton_Click(object sender, EventArgs e) {
		try {
			try {
				Cursor = Cursors.WaitCursor;
				if(_currentPage != _totalPages) {
					SetCurrentPage(_totalPages);
				}
				UpdateNavigationButtons();
			} catch(Exception ex) {
				AppUtilities.ShowError(this, ex);
			}
		} finally {
			Cursor = Cursors.Default;
		}
	}
	/// <summary>
	/// Forces landscape on the chart's document and shows the form modally. Load then runs and
	/// reads the same chart again through _sourceChart, so the assignment above must come first.
	/// </summary>
	internal void ShowChartPreview(Chart chart) {
		_sourceChart = chart;

		PrintDocument document = chart.Printing?.PrintDocument ?? new PrintDocument(); // Mono's Chart has no Printing

		document.DefaultPageSettings.Landscape = true;

		_previewControl.Document = document;

		ShowDialog();
	}
	/// <summary>
	/// components owns the image list, so disposing it frees the list's images.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if(disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	/// <summary>
	/// Builds both control sets. Docked controls lay out in reverse order of addition, so the
	/// button panel takes the top edge first, then the separator line, then the tool strip, and the
	/// preview fills the remaining space. Layout is suspended while properties are set and resumed
	/// at the end.
	/// </summary>
	private void InitializeComponent() {
		components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(PrintPreviewForm));
		_previewControl = new PrintPreviewControl();
		_toolStrip = new ToolStrip();
		_toolSeparator1 = new ToolStripSeparator();
		_toolPrintButton = new ToolStripButton();
		_toolSeparator2 = new ToolStripSeparator();
		_toolZoomInButton = new ToolStripButton();
		_toolZoomComboBox = new ToolStripComboBox();
		_toolZoomOutButton = new ToolStripButton();
		_toolSeparator3 = new ToolStripSeparator();
		_toolFirstPageButton = new ToolStripButton();
		_toolPreviousPageButton = new ToolStripButton();
		_toolPageTextBox = new ToolStripTextBox();
		_toolPageCountLabel = new ToolStripLabel();
		_toolNextPageButton = new ToolStripButton();
		_toolLastPageButton = new ToolStripButton();
		_toolSeparator4 = new ToolStripSeparator();
		_toolPageSetupButton = new ToolStripButton();
		_toolSeparator5 = new ToolStripSeparator();
		_toolCloseButton = new ToolStripButton();
		_imageList = new ImageList(components);
		_buttonPanel = new Panel();
		_closePanel = new Panel();
		_closeButton = new Button();
		_pageSetupPanel = new Panel();
		_pageSetupButton = new Button();
		_pagePanel = new Panel();
		_previousPageButton = new Button();
		_nextPageButton = new Button();
		_pageTextBox = new PageTextBox();
		_zoomPanel = new Panel();
		_zoomInButton = new Button();
		_zoomOutButton = new Button();
		_zoomComboBox = new ZoomComboBox();
		_printPanel = new Panel();
		_printButton = new Button();
		_linePanel = new Panel();
		_toolStrip.SuspendLayout();
		_buttonPanel.SuspendLayout();
		_closePanel.SuspendLayout();
		_pageSetupPanel.SuspendLayout();
		_pagePanel.SuspendLayout();
		_zoomPanel.SuspendLayout();
		_printPanel.SuspendLayout();
		SuspendLayout();

		_previewControl.Dock = DockStyle.Fill;
		_previewControl.Location = new Point(0, 55);
		_previewControl.Name = StringTable.Get(23812480);
		_previewControl.Size = new Size(792, 511);
		_previewControl.TabIndex = 2;
		_previewControl.TabStop = false;

		_toolStrip.GripStyle = ToolStripGripStyle.Hidden;
		_toolStrip.Items.AddRange(new ToolStripItem[] {
			_toolSeparator1,
			_toolPrintButton,
			_toolSeparator2,
			_toolZoomOutButton,
			_toolZoomComboBox,
			_toolZoomInButton,
			_toolSeparator3,
			_toolFirstPageButton,
			_toolPreviousPageButton,
			_toolPageTextBox,
			_toolPageCountLabel,
			_toolNextPageButton,
			_toolLastPageButton,
			_toolSeparator4,
			_toolPageSetupButton,
			_toolSeparator5,
			_toolCloseButton});
		_toolStrip.Location = new Point(0, 29);
		_toolStrip.Name = StringTable.Get(23806234);
		_toolStrip.Size = new Size(792, 26);
		_toolStrip.TabIndex = 1;
		_toolStrip.Text = StringTable.Get(23806873);

		_toolSeparator1.Name = StringTable.Get(23807627);
		_toolSeparator1.Size = new Size(6, 26);

		_toolPrintButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		_toolPrintButton.Image = (Image)resources.GetObject(StringTable.Get(23812586));
		_toolPrintButton.ImageTransparentColor = Color.Magenta;
		_toolPrintButton.Name = StringTable.Get(23812560);
		_toolPrintButton.Size = new Size(23, 23);
		_toolPrintButton.Text = StringTable.Get(23812544);

		_toolSeparator2.Name = StringTable.Get(23812411);
		_toolSeparator2.Size = new Size(6, 26);

		_toolZoomInButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		_toolZoomInButton.Image = (Image)resources.GetObject(StringTable.Get(23812377));
		_toolZoomInButton.ImageTransparentColor = Color.Magenta;
		_toolZoomInButton.Name = StringTable.Get(23812352);
		_toolZoomInButton.Size = new Size(23, 23);
		_toolZoomInButton.Text = StringTable.Get(23812465);

		_toolZoomComboBox.Name = StringTable.Get(23812452);
		_toolZoomComboBox.Size = new Size(75, 26);

		_toolZoomOutButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		_toolZoomOutButton.Image = (Image)resources.GetObject(StringTable.Get(23812424));
		_toolZoomOutButton.ImageTransparentColor = Color.Magenta;
		_toolZoomOutButton.Name = StringTable.Get(23813808);
		_toolZoomOutButton.Size = new Size(23, 23);
		_toolZoomOutButton.Text = StringTable.Get(23813794);

		_toolSeparator3.Name = StringTable.Get(23813781);
		_toolSeparator3.Size = new Size(6, 26);

		_toolFirstPageButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		_toolFirstPageButton.Image = (Image)resources.GetObject(StringTable.Get(23813882));
		_toolFirstPageButton.ImageTransparentColor = Color.Magenta;
		_toolFirstPageButton.Name = StringTable.Get(23813856);
		_toolFirstPageButton.Size = new Size(23, 23);
		_toolFirstPageButton.Text = StringTable.Get(23813840);

		_toolPreviousPageButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		_toolPreviousPageButton.Image = (Image)resources.GetObject(StringTable.Get(23813827));
		_toolPreviousPageButton.ImageTransparentColor = Color.Magenta;
		_toolPreviousPageButton.Name = StringTable.Get(23813672);
		_toolPreviousPageButton.Size = new Size(23, 23);
		_toolPreviousPageButton.Text = StringTable.Get(23813663);

		_toolPageTextBox.Name = StringTable.Get(23813640);
		_toolPageTextBox.Size = new Size(75, 26);
		_toolPageTextBox.Text = StringTable.Get(23813737);
		_toolPageTextBox.TextBoxTextAlign = HorizontalAlignment.Right;

		_toolPageCountLabel.Name = StringTable.Get(23813721);
		_toolPageCountLabel.Size = new Size(81, 23);
		_toolPageCountLabel.Text = StringTable.Get(23814079);

		_toolNextPageButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		_toolNextPageButton.Image = (Image)resources.GetObject(StringTable.Get(23814054));
		_toolNextPageButton.ImageTransparentColor = Color.Magenta;
		_toolNextPageButton.Name = StringTable.Get(23814035);
		_toolNextPageButton.Size = new Size(23, 23);
		_toolNextPageButton.Text = StringTable.Get(23814018);

		_toolLastPageButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		_toolLastPageButton.Image = (Image)resources.GetObject(StringTable.Get(23814131));
		_toolLastPageButton.ImageTransparentColor = Color.Magenta;
		_toolLastPageButton.Name = StringTable.Get(23814104);
		_toolLastPageButton.Size = new Size(23, 23);
		_toolLastPageButton.Text = StringTable.Get(23814095);

		_toolSeparator4.Name = StringTable.Get(23813946);
		_toolSeparator4.Size = new Size(6, 26);

		_toolPageSetupButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		_toolPageSetupButton.Image = (Image)resources.GetObject(StringTable.Get(23813919));
		_toolPageSetupButton.ImageTransparentColor = Color.Magenta;
		_toolPageSetupButton.Name = StringTable.Get(23813893);
		_toolPageSetupButton.Size = new Size(23, 23);
		_toolPageSetupButton.Text = StringTable.Get(23814005);

		_toolSeparator5.Name = StringTable.Get(23813990);
		_toolSeparator5.Size = new Size(6, 26);

		_toolCloseButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		_toolCloseButton.Image = (Image)resources.GetObject(StringTable.Get(23813956));
		_toolCloseButton.ImageTransparentColor = Color.Magenta;
		_toolCloseButton.Name = StringTable.Get(23813298);
		_toolCloseButton.Size = new Size(23, 23);
		_toolCloseButton.Text = StringTable.Get(23813282);

		_imageList.ImageStream = (ImageListStreamer)resources.GetObject(StringTable.Get(23809775));
		_imageList.TransparentColor = Color.Transparent;
		_imageList.Images.SetKeyName(0, StringTable.Get(23812212));
		_imageList.Images.SetKeyName(1, StringTable.Get(23812200));
		_imageList.Images.SetKeyName(2, StringTable.Get(23812189));
		_imageList.Images.SetKeyName(3, StringTable.Get(23812167));
		_imageList.Images.SetKeyName(4, StringTable.Get(23812525));
		_imageList.Images.SetKeyName(5, StringTable.Get(23812538));
		_imageList.Images.SetKeyName(6, StringTable.Get(23812179));
		_imageList.Images.SetKeyName(7, StringTable.Get(23812512));
		_imageList.Images.SetKeyName(8, StringTable.Get(23812500));

		_buttonPanel.Controls.Add(_closePanel);
		_buttonPanel.Controls.Add(_pageSetupPanel);
		_buttonPanel.Controls.Add(_pagePanel);
		_buttonPanel.Controls.Add(_zoomPanel);
		_buttonPanel.Controls.Add(_printPanel);
		_buttonPanel.Dock = DockStyle.Top;
		_buttonPanel.Location = new Point(0, 0);
		_buttonPanel.Name = StringTable.Get(23813271);
		_buttonPanel.Size = new Size(792, 28);
		_buttonPanel.TabIndex = 0;

		_closePanel.Controls.Add(_closeButton);
		_closePanel.Dock = DockStyle.Left;
		_closePanel.Location = new Point(584, 0);
		_closePanel.Name = StringTable.Get(23813248);
		_closePanel.Size = new Size(76, 28);
		_closePanel.TabIndex = 4;

		_closeButton.ImageKey = StringTable.Get(23812500);
		_closeButton.Location = new Point(4, 4);
		_closeButton.Name = StringTable.Get(23813367);
		_closeButton.Size = new Size(72, 20);
		_closeButton.TabIndex = 0;
		_closeButton.Text = StringTable.Get(23813350);
		_closeButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		_closeButton.UseVisualStyleBackColor = true;

		_pageSetupPanel.Controls.Add(_pageSetupButton);
		_pageSetupPanel.Dock = DockStyle.Left;
		_pageSetupPanel.Location = new Point(508, 0);
		_pageSetupPanel.Name = StringTable.Get(23813331);
		_pageSetupPanel.Size = new Size(76, 28);
		_pageSetupPanel.TabIndex = 3;

		_pageSetupButton.ImageKey = StringTable.Get(23812500);
		_pageSetupButton.Location = new Point(4, 4);
		_pageSetupButton.Name = StringTable.Get(23813182);
		_pageSetupButton.Size = new Size(72, 20);
		_pageSetupButton.TabIndex = 0;
		_pageSetupButton.Text = StringTable.Get(23813161);
		_pageSetupButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		_pageSetupButton.UseVisualStyleBackColor = true;

		_pagePanel.Controls.Add(_previousPageButton);
		_pagePanel.Controls.Add(_nextPageButton);
		_pagePanel.Controls.Add(_pageTextBox);
		_pagePanel.Dock = DockStyle.Left;
		_pagePanel.Location = new Point(252, 0);
		_pagePanel.Name = StringTable.Get(23813138);
		_pagePanel.Size = new Size(256, 28);
		_pagePanel.TabIndex = 2;

		_previousPageButton.ImageKey = StringTable.Get(23812167);
		_previousPageButton.Location = new Point(4, 4);
		_previousPageButton.Name = StringTable.Get(23813120);
		_previousPageButton.Size = new Size(88, 20);
		_previousPageButton.TabIndex = 0;
		_previousPageButton.Text = StringTable.Get(23813228);
		_previousPageButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		_previousPageButton.UseVisualStyleBackColor = true;

		_nextPageButton.ImageKey = StringTable.Get(23812538);
		_nextPageButton.Location = new Point(168, 4);
		_nextPageButton.Name = StringTable.Get(23813211);
		_nextPageButton.Size = new Size(88, 20);
		_nextPageButton.TabIndex = 2;
		_nextPageButton.Text = StringTable.Get(23813189);
		_nextPageButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		_nextPageButton.UseVisualStyleBackColor = true;

		_pageTextBox.ImeMode = ImeMode.Disable;
		_pageTextBox.Location = new Point(92, 4);
		_pageTextBox.Name = StringTable.Get(23813548);
		_pageTextBox.SetPageCount(0);
		_pageTextBox.SetPageIndex(0);
		_pageTextBox.Size = new Size(76, 19);
		_pageTextBox.TabIndex = 1;
		_pageTextBox.Text = StringTable.Get(23813538);
		_pageTextBox.TextAlign = HorizontalAlignment.Center;

		_zoomPanel.Controls.Add(_zoomInButton);
		_zoomPanel.Controls.Add(_zoomOutButton);
		_zoomPanel.Controls.Add(_zoomComboBox);
		_zoomPanel.Dock = DockStyle.Left;
		_zoomPanel.Location = new Point(76, 0);
		_zoomPanel.Name = StringTable.Get(23813526);
		_zoomPanel.Size = new Size(176, 28);
		_zoomPanel.TabIndex = 1;

		_zoomInButton.ImageKey = StringTable.Get(23813508);
		_zoomInButton.Location = new Point(116, 4);
		_zoomInButton.Name = StringTable.Get(23813624);
		_zoomInButton.Size = new Size(60, 20);
		_zoomInButton.TabIndex = 2;
		_zoomInButton.Text = StringTable.Get(23813608);
		_zoomInButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		_zoomInButton.UseVisualStyleBackColor = true;

		_zoomOutButton.ImageKey = StringTable.Get(23813595);
		_zoomOutButton.Location = new Point(4, 4);
		_zoomOutButton.Name = StringTable.Get(23813583);
		_zoomOutButton.Size = new Size(60, 20);
		_zoomOutButton.TabIndex = 0;
		_zoomOutButton.Text = StringTable.Get(23813434);
		_zoomOutButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		_zoomOutButton.UseVisualStyleBackColor = true;

		_zoomComboBox.Font = new Font(StringTable.Get(23808642), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
		_zoomComboBox.FormattingEnabled = true;
		_zoomComboBox.ImeMode = ImeMode.Disable;
		_zoomComboBox.Location = new Point(64, 4);
		_zoomComboBox.SetZoomPercent(100);
		_zoomComboBox.MaxLength = 4;
		_zoomComboBox.Name = StringTable.Get(23813413);
		_zoomComboBox.Size = new Size(52, 20);
		_zoomComboBox.TabIndex = 1;
		_zoomComboBox.Text = StringTable.Get(23813403);

		_printPanel.Controls.Add(_printButton);
		_printPanel.Dock = DockStyle.Left;
		_printPanel.Location = new Point(0, 0);
		_printPanel.Name = StringTable.Get(23813390);
		_printPanel.Size = new Size(76, 28);
		_printPanel.TabIndex = 0;

		_printButton.ImageKey = StringTable.Get(23813501);
		_printButton.Location = new Point(4, 4);
		_printButton.Name = StringTable.Get(23813491);
		_printButton.Size = new Size(72, 20);
		_printButton.TabIndex = 0;
		_printButton.Text = StringTable.Get(23813474);
		_printButton.TextImageRelation = TextImageRelation.ImageBeforeText;
		_printButton.UseVisualStyleBackColor = true;

		_linePanel.BackColor = Color.LightSlateGray;
		_linePanel.Dock = DockStyle.Top;
		_linePanel.Location = new Point(0, 28);
		_linePanel.Name = StringTable.Get(23813451);
		_linePanel.Size = new Size(792, 1);
		_linePanel.TabIndex = 6;

		AutoScaleDimensions = new SizeF(6F, 12F);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(792, 566);
		Controls.Add(_previewControl);
		Controls.Add(_toolStrip);
		Controls.Add(_linePanel);
		Controls.Add(_buttonPanel);
		Icon = (Icon)resources.GetObject(StringTable.Get(23810746));
		Name = StringTable.Get(23810731);
		Text = StringTable.Get(23810707);
		_toolStrip.ResumeLayout(false);
		_toolStrip.PerformLayout();
		_buttonPanel.ResumeLayout(false);
		_closePanel.ResumeLayout(false);
		_pageSetupPanel.ResumeLayout(false);
		_pagePanel.ResumeLayout(false);
		_pagePanel.PerformLayout();
		_zoomPanel.ResumeLayout(false);
		_printPanel.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}
}
