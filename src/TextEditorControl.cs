/*
 * A Windows Forms user control wraps a multiline text box with a right-click context menu and a
 * border painted along its outer edge. The constructor first builds the children in
 * InitializeComponent, then docks and configures them and wires the menu handlers. Tab stops are
 * sent to the text box window once its handle exists. The border colour and visibility setters
 * store values that DrawBorders paints on every repaint, and the control's padding insets the
 * docked text box so that edge stays visible. Saving, saved and print-requested notifications are
 * multicast delegates, changed with compare-exchange loops and raised from the save and print menu
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// テキストエディタ用のユーザコントロール。
/// @version 1.4.0 作成 20xx/xx/xx
/// @since 1.4.0
/// </summary>
public sealed class TextEditorControl : UserControl
{
    /// <summary>
    /// Border colours are cached here for DrawBorders to paint; the setters store Black in place of
    /// Color.Empty.
    /// </summary>
    private Color topBorderColor;

    private Color leftBorderColor;

    private Color rightBorderColor;

    private Color bottomBorderColor;

    /// <summary>
    /// Drives both the padding width and whether DrawBorders draws lines; it starts false.
    /// </summary>
    private bool bordersVisible;

    /// <summary>
    /// Tab width in characters; the TabLength setter limits it to 2 through 16, and it starts at 4.
    /// </summary>
    private int tabLength;

    /// <summary>
    /// Cached copy of textBox.ReadOnly, compared by SetReadOnly and refreshed by GetReadOnly.
    /// </summary>
    private bool isReadOnly;

    /// <summary>
    /// Default path handed to the save dialog; it starts as AppConstants.TextFileFilter until
    /// SetFilePath replaces it.
    /// </summary>
    private string filePath;

    /// <summary>
    /// Multicast lists raised by the save and print handlers; they are null while no handler is
    /// registered.
    /// </summary>
    private EventHandler savingHandler;

    private EventHandler savedHandler;

    private EventHandler printRequestedHandler;

    private IContainer components;

    /// <summary>
    /// Docked one-pixel strips that SetBordersVisible hides on every call; the visible edge comes
    /// from DrawBorders instead.
    /// </summary>
    private Panel leftLine;

    private Panel topLine;

    private Panel rightLine;

    private Panel bottomLine;

    private ContextMenuStrip contextMenu;

    private ToolStripMenuItem undoMenuItem;

    private ToolStripMenuItem redoMenuItem;

    private ToolStripSeparator undoSeparator;

    private ToolStripMenuItem copyMenuItem;

    private ToolStripMenuItem cutMenuItem;

    private ToolStripMenuItem pasteMenuItem;

    private ToolStripMenuItem selectAllMenuItem;

    private ToolStripSeparator editSeparator;

    private ToolStripMenuItem formatMenuItem;

    private ToolStripMenuItem encodingMenuItem;

    private ToolStripMenuItem wordWrapMenuItem;

    private ToolStripMenuItem wordWrapNoneMenuItem;

    private ToolStripMenuItem wordWrapWindowMenuItem;

    private ToolStripMenuItem wordWrapCountMenuItem;

    private ToolStripMenuItem optionMenuItem;

    private ToolStripSeparator optionSeparator;

    private ToolStripMenuItem windowMenuItem;

    private ToolStripMenuItem minimizeMenuItem;

    private ToolStripMenuItem maximizeMenuItem;

    private ToolStripSeparator windowSeparator;

    private ToolStripMenuItem overlappedMenuItem;

    private ToolStripSeparator printSeparator;

    private ToolStripMenuItem printMenuItem;

    private ImageList imageList;

    private ToolStripMenuItem boldMenuItem;

    private ToolStripMenuItem italicMenuItem;

    private ToolStripMenuItem underlineMenuItem;

    private ToolStripMenuItem tagSetMenuItem;

    private ToolStripMenuItem unicodeMenuItem;

    private ToolStripMenuItem utf8MenuItem;

    private ToolStripMenuItem utf16LeMenuItem;

    private ToolStripMenuItem utf16BeMenuItem;

    private ToolStripMenuItem shiftJisMenuItem;

    private ToolStripMenuItem jisMenuItem;

    private ToolStripMenuItem eucMenuItem;

    private ToolStripMenuItem asciiMenuItem;

    private ToolStripMenuItem iso2022JpMenuItem;

    private ToolStripMenuItem pluginTextFileMenuItem;

    private UndoTextBox textBox;

    private ToolStripMenuItem saveMenuItem;

    /// <summary>
    /// The int[] lParam is marshalled as a pointer to the array's first element.
    /// </summary>
    [DllImport("User32.dll", EntryPoint = "SendMessage")]
    private static extern nint SendMessage(nint hWnd, int message, int wParam, int[] lParam);

    /// <summary>
    /// テキストエディタ用のユーザコントロールのインスタンスを初期化します。
    /// </summary>
    public TextEditorControl()
    {
        // ResizeRedraw repaints the whole client area on resize, so lines drawn at width-1 and
        // height-1 move to the new edges and no old ones are left behind.
        this.SetStyle(ControlStyles.ResizeRedraw, true);
        // This must run first, because it creates the panels, menu and text box that every
        // following line uses.
        this.InitializeComponent();
        this.BackColor = Color.White;
        this.textBox.BackColor = Color.White;
        // One pixel of padding insets the Fill-docked text box, so the painted edge is not
        // covered; SetBordersVisible switches it between 1 and 2.
        this.Padding = new Padding(1);
        this.topLine.Height = 1;
        this.leftLine.Width = 1;
        this.rightLine.Width = 1;
        this.bottomLine.Height = 1;
        this.bottomLine.Dock = DockStyle.Bottom;
        this.rightLine.Dock = DockStyle.Right;
        this.topLine.Dock = DockStyle.Top;
        this.leftLine.Dock = DockStyle.Left;
        // Calling the setters rather than assigning the fields keeps each panel's BackColor in
        // step with its field.
        this.SetTopBorderColor(Color.SlateGray);
        this.SetLeftBorderColor(Color.SlateGray);
        this.SetRightBorderColor(Color.SlateGray);
        this.SetBottomBorderColor(Color.SlateGray);
        // bordersVisible is already false, so this skips the padding change and Invalidate but
        // still hides all four panels.
        this.SetBordersVisible(false);
        this.tabLength = 4;
        // Seeds the cache from the text box, so the first SetReadOnly compares against its real
        // state.
        this.isReadOnly = this.textBox.ReadOnly;
        this.textBox.Dock = DockStyle.Fill;
        this.textBox.AcceptsTab = true;
        this.textBox.BorderStyle = BorderStyle.None;
        this.textBox.HideSelection = false;
        this.textBox.Multiline = true;
        this.textBox.ScrollBars = ScrollBars.Both;
        // Turning ShortcutsEnabled off disables the text box's built-in shortcut keys and its own
        // default context menu.
        this.textBox.ShortcutsEnabled = false;
        this.BackColorChanged += this.Control_BackColorChanged;
        // Tab stops can only be sent to an existing window, so they are applied when the handle is
        // created, and again whenever it is re-created.
        this.textBox.HandleCreated += this.TextBox_HandleCreated;
        this.RegisterEventHandlers();
        this.SetMenuIcons();
        // Menu visibility follows later read-only changes only; the initial state is not applied
        // here.
        this.textBox.ReadOnlyChanged += this.TextBox_ReadOnlyChanged;
        this.textBox.Font = new Font("ＭＳ ゴシック", 10f);
        // Removing, hiding and disabling the print item keeps it out of the context menu, but
        // printSeparator stays in it.
        this.contextMenu.Items.Remove(this.printMenuItem);
        this.printMenuItem.Visible = false;
        this.printMenuItem.Enabled = false;
        // The save dialog starts from this value until SetFilePath is called.
        this.filePath = AppConstants.TextFileFilter;
    }

    /// <summary>
    /// テキストエディタ本体を取得します。
    /// </summary>
    /// <returns>テキストエディタ本体。</returns>
    internal UndoTextBox GetEditor()
    {
        // Returns the live text box, so callers can change it directly; for that reason
        // GetReadOnly re-reads ReadOnly instead of trusting the cache.
        return this.textBox;
    }

    /// <summary>
    /// 上側の枠線の色を取得します。
    /// </summary>
    /// <returns>上側の枠線の色。</returns>
    public Color GetTopBorderColor()
    {
        return this.topBorderColor;
    }

    /// <summary>
    /// 上側の枠線の色を設定します。
    /// </summary>
    /// <param name="color">色。</param>
    public void SetTopBorderColor(Color color)
    {
        // Color.Empty falls back to Black. Color equality also compares names, so
        // Color.FromArgb(0, 0, 0, 0) is not Empty and is stored as given.
        if (Color.Empty == color)
        {
            this.topBorderColor = Color.Black;
        }
        else
        {
            this.topBorderColor = color;
        }
        // The panel colour is kept in step even though the panel is hidden; DrawBorders paints
        // from the field.
        this.topLine.BackColor = this.topBorderColor;
    }

    /// <summary>
    /// 左側の枠線の色を取得します。
    /// </summary>
    /// <returns>左側の枠線の色。</returns>
    public Color GetLeftBorderColor()
    {
        return this.leftBorderColor;
    }

    /// <summary>
    /// 左側の枠線の色を設定します。
    /// </summary>
    /// <param name="color">色。</param>
    public void SetLeftBorderColor(Color color)
    {
        // Same Empty-to-Black rule as the top border.
        if (Color.Empty == color)
        {
            this.leftBorderColor = Color.Black;
        }
        else
        {
            this.leftBorderColor = color;
        }
        this.leftLine.BackColor = this.leftBorderColor;
    }

    /// <summary>
    /// 右側の枠線の色を取得します。
    /// </summary>
    /// <returns>右側の枠線の色。</returns>
    public Color GetRightBorderColor()
    {
        return this.rightBorderColor;
    }

    /// <summary>
    /// 右側の枠線の色を設定します。
    /// </summary>
    /// <param name="color">色。</param>
    public void SetRightBorderColor(Color color)
    {
        // Same Empty-to-Black rule as the top border.
        if (Color.Empty == color)
        {
            this.rightBorderColor = Color.Black;
        }
        else
        {
            this.rightBorderColor = color;
        }
        this.rightLine.BackColor = this.rightBorderColor;
    }

    /// <summary>
    /// 下側の枠線の色を取得します。
    /// </summary>
    /// <returns>下側の枠線の色。</returns>
    public Color GetBottomBorderColor()
    {
        return this.bottomBorderColor;
    }

    /// <summary>
    /// 下側の枠線の色を設定します。
    /// </summary>
    /// <param name="color">色。</param>
    public void SetBottomBorderColor(Color color)
    {
        // Same Empty-to-Black rule as the top border.
        if (Color.Empty == color)
        {
            this.bottomBorderColor = Color.Black;
        }
        else
        {
            this.bottomBorderColor = color;
        }
        this.bottomLine.BackColor = this.bottomBorderColor;
    }

    /// <summary>
    /// 枠線を描画するかどうかを示す値を取得します。
    /// </summary>
    /// <returns>枠線を描画するかどうか。</returns>
    public bool GetBordersVisible()
    {
        return this.bordersVisible;
    }

    /// <summary>
    /// 枠線を描画するかどうかを示す値を設定します。
    /// </summary>
    /// <param name="visible">枠線を描画するかどうか。</param>
    public void SetBordersVisible(bool visible)
    {
        // Padding and the repaint change only on a real change: true gives a padding of 2, false
        // gives 1.
        if (visible != this.bordersVisible)
        {
            this.bordersVisible = visible;
            if (this.bordersVisible)
            {
                this.Padding = new Padding(2);
            }
            else
            {
                this.Padding = new Padding(1);
            }
            this.Invalidate();
        }
        // These lines run on every call, whatever the value passed, so the panels never show.
        this.bottomLine.Visible = false;
        this.rightLine.Visible = false;
        this.topLine.Visible = false;
        this.leftLine.Visible = false;
    }

    /// <summary>
    /// タブ文字のスペース文字数を取得します。
    /// </summary>
    /// <returns>タブ文字のスペース文字数。</returns>
    public int GetTabLength()
    {
        return this.tabLength;
    }

    /// <summary>
    /// タブ文字のスペース文字数を設定します。
    /// </summary>
    [DefaultValue(4)]
    [Localizable(true)]
    [Category("Appearance")]
    [Description("タブ文字のスペース文字数を取得または設定します。")]
    public int TabLength
    {
        set
        {
            // Accepts 2 through 16. For example, 1 or 17 throws ArgumentException and leaves both
            // tabLength and the tab stops unchanged.
            if (value < 2 || 16 < value)
            {
                string message = string.Format("無効なパラメータが指定されました。(1.4.0) value={0}", value);
                throw new ArgumentException(message);
            }
            // The value is stored before SetTabStops, so if reading the handle creates it, the
            // HandleCreated path reapplies the new value and not the old one.
            this.tabLength = value;
            // The value sent is four times the character count; for example, 4 sends 16 and 8
            // sends 32.
            this.SetTabStops(this.tabLength * 4);
        }
    }

    /// <summary>
    /// テキストが読み取り専用なのか、編集を許可するのかを示す値を取得します。
    /// </summary>
    /// <returns>テキストが読み取り専用なのか。</returns>
    public bool GetReadOnly()
    {
        // Refreshes the cache from the text box, so ReadOnly changes made through GetEditor are
        // picked up.
        this.isReadOnly = this.textBox.ReadOnly;
        return this.isReadOnly;
    }

    /// <summary>
    /// テキストが読み取り専用なのか、編集を許可するのかを示す値を設定します。
    /// </summary>
    /// <param name="readOnly">テキストが読み取り専用なのか。</param>
    public void SetReadOnly(bool readOnly)
    {
        // Only a changed value is written; assigning textBox.ReadOnly raises ReadOnlyChanged,
        // which updates the menu items.
        if (readOnly != this.isReadOnly)
        {
            this.isReadOnly = readOnly;
            this.textBox.ReadOnly = this.isReadOnly;
        }
    }

    /// <summary>
    /// ファイルパスを取得します。
    /// </summary>
    /// <returns>ファイルパス。</returns>
    public string GetFilePath()
    {
        return this.filePath;
    }

    /// <summary>
    /// ファイルパスを設定します。
    /// </summary>
    /// <param name="path">ファイルパス。</param>
    public void SetFilePath(string path)
    {
        this.filePath = path;
    }

    /// <summary>
    /// 上書き保存しそうなときのハンドラーを追加します。
    /// </summary>
    /// <param name="handler">ハンドラー。</param>
    internal void AddSaving(EventHandler? handler)
    {
        // The add is lock-free: it combines the list it read and stores the result only if the
        // field still holds that list. Otherwise CompareExchange returns the newer list and the
        // loop retries from it. A null handler leaves the list as it was.
        EventHandler? current = this.savingHandler;
        while (true)
        {
            EventHandler? original = current;
            EventHandler? combined = (EventHandler?)Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.savingHandler, combined, original);
            if (current == original)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 上書き保存しそうなときのハンドラーを削除します。
    /// </summary>
    /// <param name="handler">ハンドラー。</param>
    internal void RemoveSaving(EventHandler? handler)
    {
        // Uses the same compare-exchange loop with Delegate.Remove. Removing a handler that is not
        // registered leaves the list unchanged; for a handler registered twice, only the last
        // occurrence is removed.
        EventHandler? current = this.savingHandler;
        while (true)
        {
            EventHandler? original = current;
            EventHandler? removed = (EventHandler?)Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.savingHandler, removed, original);
            if (current == original)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 上書き保存し終わったときのハンドラーを追加します。
    /// </summary>
    /// <param name="handler">ハンドラー。</param>
    internal void AddSaved(EventHandler? handler)
    {
        // Uses the same compare-exchange add loop as AddSaving, on savedHandler.
        EventHandler? current = this.savedHandler;
        while (true)
        {
            EventHandler? original = current;
            EventHandler? combined = (EventHandler?)Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.savedHandler, combined, original);
            if (current == original)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 上書き保存し終わったときのハンドラーを削除します。
    /// </summary>
    /// <param name="handler">ハンドラー。</param>
    internal void RemoveSaved(EventHandler? handler)
    {
        // Uses the same compare-exchange remove loop as RemoveSaving, on savedHandler.
        EventHandler? current = this.savedHandler;
        while (true)
        {
            EventHandler? original = current;
            EventHandler? removed = (EventHandler?)Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.savedHandler, removed, original);
            if (current == original)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Paintイベントを発生させます。
    /// </summary>
    /// <param name="e">イベントデータ。</param>
    protected override void OnPaint(PaintEventArgs e)
    {
        // All painting of this control's own surface is done by DrawBorders.
        this.DrawBorders(e);
    }

    /// <summary>
    /// BackColorが変更されたときに呼び出されます。
    /// </summary>
    /// <param name="sender">イベント送信元。</param>
    /// <param name="e">イベントデータ。</param>
    private void Control_BackColorChanged(object? sender, EventArgs e)
    {
        try
        {
            // Keeps the text box colour equal to the control's colour.
            this.textBox.BackColor = this.BackColor;
        }
        catch
        {
            // If the text box rejects the colour, for example a semi-transparent one, the control
            // takes the text box's colour back. That assignment raises BackColorChanged again, and
            // the second pass succeeds because both colours now match.
            this.BackColor = this.textBox.BackColor;
        }
    }

    /// <summary>
    /// ハンドルが作成されたときに呼び出されます。
    /// </summary>
    /// <param name="sender">イベント送信元。</param>
    /// <param name="e">イベントデータ。</param>
    private void TextBox_HandleCreated(object? sender, EventArgs e)
    {
        // Tab stops are not sent while hosted in the designer.
        if (this.DesignMode)
        {
            return;
        }
        // Same conversion as the TabLength setter: the default length of 4 sends 16.
        this.SetTabStops(this.tabLength * 4);
    }

    /// <summary>
    /// 描画のハンドラーです。
    /// </summary>
    /// <param name="e">描画イベントデータ。</param>
    private void DrawBorders(PaintEventArgs e)
    {
        Rectangle rect = this.ClientRectangle;
        // A zero or negative client size draws nothing.
        if (rect.Width <= 0 || rect.Height <= 0)
        {
            return;
        }
        Graphics graphics = e.Graphics;
        int left = rect.X;
        int top = rect.Y;
        int width = rect.Width;
        int height = rect.Height;
        // For example, a 100 by 50 client area gives right = 99 and bottom = 49, the last pixel
        // column and row inside it.
        int right = width - 1;
        int bottom = height - 1;
        Brush brush = new SolidBrush(this.BackColor);
        try
        {
            // The whole client area is filled with BackColor first, so lines from earlier paints
            // are erased and the padding ring shows the background when borders are off.
            graphics.FillRectangle(brush, rect);
        }
        finally
        {
            ((IDisposable)brush).Dispose();
        }
        // Each side gets its own pen, so the four colours can differ; every pen is disposed right
        // after its line is drawn.
        if (this.bordersVisible)
        {
            Pen leftPen = new Pen(this.leftBorderColor);
            try
            {
                graphics.DrawLine(leftPen, left, top, left, bottom);
            }
            finally
            {
                ((IDisposable)leftPen).Dispose();
            }
            Pen topPen = new Pen(this.topBorderColor);
            try
            {
                graphics.DrawLine(topPen, left, top, right, top);
            }
            finally
            {
                ((IDisposable)topPen).Dispose();
            }
            Pen rightPen = new Pen(this.rightBorderColor);
            try
            {
                graphics.DrawLine(rightPen, right, top, right, bottom);
            }
            finally
            {
                ((IDisposable)rightPen).Dispose();
            }
            Pen bottomPen = new Pen(this.bottomBorderColor);
            try
            {
                graphics.DrawLine(bottomPen, left, bottom, right, bottom);
            }
            finally
            {
                ((IDisposable)bottomPen).Dispose();
            }
        }
    }

    /// <summary>
    /// タブ位置を設定します。
    /// </summary>
    /// <param name="length">タブ位置。</param>
    internal void SetTabStops(int length)
    {
        // Reading Handle creates the window if it does not exist yet, which raises HandleCreated
        // and so calls this method once more from inside.
        nint handle = this.textBox.Handle;
        int message = 203;
        int count = 1;
        int[] tabStops = new int[1];
        tabStops[0] = length;
        // Sends a count of 1 with a one-element array holding the length; the return value is
        // ignored.
        SendMessage(handle, message, count, tabStops);
    }

    /// <summary>
    /// 印刷を要求したときのハンドラーを追加します。
    /// </summary>
    /// <param name="handler">ハンドラー。</param>
    internal void AddPrintRequested(EventHandler? handler)
    {
        EventHandler? current = this.printRequestedHandler;
        while (true)
        {
            EventHandler? original = current;
            EventHandler? combined = (EventHandler?)Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.printRequestedHandler, combined, original);
            if (current == original)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 印刷を要求したときのハンドラーを削除します。
    /// </summary>
    /// <param name="handler">ハンドラー。</param>
    internal void RemovePrintRequested(EventHandler? handler)
    {
        EventHandler? current = this.printRequestedHandler;
        while (true)
        {
            EventHandler? original = current;
            EventHandler? removed = (EventHandler?)Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref this.printRequestedHandler, removed, original);
            if (current == original)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 各イベントハンドラを指定します。
    /// </summary>
    private void RegisterEventHandlers()
    {
        // Of the menu items, only cut, select all, print and save get Click handlers here, and the
        // Opening handler does nothing.
        this.contextMenu.Opening += this.ContextMenu_Opening;
        this.cutMenuItem.Click += this.CutMenuItem_Click;
        this.selectAllMenuItem.Click += this.SelectAllMenuItem_Click;
        this.printMenuItem.Click += this.PrintMenuItem_Click;
        this.saveMenuItem.Click += this.SaveMenuItem_Click;
    }

    /// <summary>
    /// 各要素にアイコンを設定します。
    /// </summary>
    private void SetMenuIcons()
    {
        // Each key must match a name given with SetKeyName in InitializeComponent; an unknown key
        // returns null, and that item shows no image.
        this.undoMenuItem.Image = (Image?)this.imageList.Images["元に戻す"];
        this.redoMenuItem.Image = (Image?)this.imageList.Images["やり直し"];
        this.copyMenuItem.Image = (Image?)this.imageList.Images["コピー"];
        this.cutMenuItem.Image = (Image?)this.imageList.Images["切り取り"];
        this.pasteMenuItem.Image = (Image?)this.imageList.Images["貼り付け"];
        this.formatMenuItem.Image = (Image?)this.imageList.Images["書式"];
        this.encodingMenuItem.Image = (Image?)this.imageList.Images["文字コード"];
        this.wordWrapMenuItem.Image = (Image?)this.imageList.Images["折り返し"];
        this.wordWrapNoneMenuItem.Image = (Image?)this.imageList.Images["折り返し 折り返さない"];
        this.wordWrapWindowMenuItem.Image = (Image?)this.imageList.Images["折り返し この画面の幅で折り返す"];
        this.wordWrapCountMenuItem.Image = (Image?)this.imageList.Images["折り返し 既定の字数"];
        this.windowMenuItem.Image = (Image?)this.imageList.Images["ウィンドウ"];
        this.minimizeMenuItem.Image = (Image?)this.imageList.Images["ウィンドウ 最小化"];
        this.maximizeMenuItem.Image = (Image?)this.imageList.Images["ウィンドウ 最大化"];
        this.optionMenuItem.Image = (Image?)this.imageList.Images["オプション"];
        this.printMenuItem.Image = (Image?)this.imageList.Images["印刷"];
        this.boldMenuItem.Image = (Image?)this.imageList.Images["太字"];
        this.italicMenuItem.Image = (Image?)this.imageList.Images["斜体"];
        this.underlineMenuItem.Image = (Image?)this.imageList.Images["UNIXの下線"];
        this.unicodeMenuItem.Image = (Image?)this.imageList.Images["Unicode"];
        this.utf8MenuItem.Image = (Image?)this.imageList.Images["UTF-8N"];
        this.utf16LeMenuItem.Image = (Image?)this.imageList.Images["UTF-16LE"];
        this.utf16BeMenuItem.Image = (Image?)this.imageList.Images["UTF-16BE"];
        // The list has both "Shift_JIS" and "Shift JIS" keys; this item uses the one with a space.
        this.shiftJisMenuItem.Image = (Image?)this.imageList.Images["Shift JIS"];
        this.jisMenuItem.Image = (Image?)this.imageList.Images["JIS"];
        this.eucMenuItem.Image = (Image?)this.imageList.Images["EUCコード"];
        this.iso2022JpMenuItem.Image = (Image?)this.imageList.Images["ISO-2022-JP"];
        this.asciiMenuItem.Image = (Image?)this.imageList.Images["アスキー"];
        this.saveMenuItem.Image = (Image?)this.imageList.Images["保存"];
    }

    /// <summary>
    /// 開いているときのハンドラーです。
    /// </summary>
    /// <param name="sender">イベント送信元。</param>
    /// <param name="e">イベントデータ。</param>
    private void ContextMenu_Opening(object? sender, CancelEventArgs e)
    {
    }

    /// <summary>
    /// 切り取りをクリックしたときに、選択中のテキストをクリップボードにコピーします。
    /// </summary>
    /// <param name="sender">イベント送信元。</param>
    /// <param name="e">イベントデータ。</param>
    private void CutMenuItem_Click(object? sender, EventArgs e)
    {
        // The outer finally restores the cursor even if ShowError itself throws.
        try
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Clipboard.SetText throws for an empty string, so with nothing selected ShowError
                // reports an error.
                Clipboard.SetText(this.textBox.SelectedText);
            }
            catch (Exception ex)
            {
                AppUtilities.ShowError(this, ex);
            }
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// すべて選択をクリックしたとき
    /// </summary>
    /// <param name="sender">イベント送信元。</param>
    /// <param name="e">イベントデータ。</param>
    private void SelectAllMenuItem_Click(object? sender, EventArgs e)
    {
        try
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The outer finally restores the cursor even if ShowError itself throws.
                this.textBox.SelectAll();
            }
            catch (Exception ex)
            {
                AppUtilities.ShowError(this, ex);
            }
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// 印刷ボタンをクリックしたときに発生します。
    /// </summary>
    /// <param name="sender">イベント送信元。</param>
    /// <param name="e">イベントデータ。</param>
    private void PrintMenuItem_Click(object? sender, EventArgs e)
    {
        try
        {
            // With no handlers registered nothing happens; an exception from any handler is
            // reported through ShowError.
            if (this.printRequestedHandler != null)
            {
                this.printRequestedHandler(this, e);
            }
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
    }

    /// <summary>
    /// 保存をクリックすると発生します。
    /// </summary>
    /// <param name="sender">イベント送信元。</param>
    /// <param name="e">イベントデータ。</param>
    private void SaveMenuItem_Click(object? sender, EventArgs e)
    {
        try
        {
            try
            {
                // Saving handlers run before the dialog; an exception from one skips both the
                // dialog and the write.
                if (this.savingHandler != null)
                {
                    this.savingHandler(this, e);
                }
                this.Cursor = Cursors.WaitCursor;
                // The text is captured before the dialog opens, so edits made during the dialog
                // are not saved.
                string text = this.textBox.Text;
                string defaultPath = this.filePath;
                string path = AppUtilities.ShowSaveDialog(defaultPath, this);
                // An empty path is treated as a cancel; the early return still runs the finally
                // block, so saved handlers fire.
                if (path.Length == 0)
                {
                    return;
                }
                // Creates or overwrites the file at path, encoding the text with code page 932.
                File.WriteAllText(path, text, Encoding.GetEncoding(932));
            }
            catch (Exception ex)
            {
                AppUtilities.ShowError(this, ex);
            }
        }
        finally
        {
            // The saved handlers run on every path through the try: success, cancel or error.
            this.Cursor = Cursors.Default;
            if (this.savedHandler != null)
            {
                this.savedHandler(this, e);
            }
        }
    }

    /// <summary>
    /// テキストが読み取り専用なのか、編集を許可するのかを示す値が変更されたときに発生します。
    /// </summary>
    /// <param name="sender">イベント送信元。</param>
    /// <param name="e">イベントデータ。</param>
    private void TextBox_ReadOnlyChanged(object? sender, EventArgs e)
    {
        // The cut, select-all, save and print items are left as they are; every other editing and
        // window item follows the read-only state.
        bool editable = !this.GetReadOnly();
        this.undoMenuItem.Visible = editable;
        this.redoMenuItem.Visible = editable;
        this.undoSeparator.Visible = editable;
        this.copyMenuItem.Visible = editable;
        this.pasteMenuItem.Visible = editable;
        this.editSeparator.Visible = editable;
        this.formatMenuItem.Visible = editable;
        this.encodingMenuItem.Visible = editable;
        this.wordWrapMenuItem.Visible = editable;
        this.wordWrapNoneMenuItem.Visible = editable;
        this.wordWrapWindowMenuItem.Visible = editable;
        this.wordWrapCountMenuItem.Visible = editable;
        this.optionMenuItem.Visible = editable;
        this.windowMenuItem.Visible = editable;
        this.optionSeparator.Visible = editable;
        this.minimizeMenuItem.Visible = editable;
        this.maximizeMenuItem.Visible = editable;
        this.overlappedMenuItem.Visible = editable;
        this.windowSeparator.Visible = editable;
        this.undoMenuItem.Enabled = editable;
        this.redoMenuItem.Enabled = editable;
        this.copyMenuItem.Enabled = editable;
        this.pasteMenuItem.Enabled = editable;
        this.formatMenuItem.Enabled = editable;
        this.encodingMenuItem.Enabled = editable;
        this.wordWrapMenuItem.Enabled = editable;
        this.wordWrapNoneMenuItem.Enabled = editable;
        this.wordWrapWindowMenuItem.Enabled = editable;
        this.wordWrapCountMenuItem.Enabled = editable;
        this.optionMenuItem.Enabled = editable;
        this.windowMenuItem.Enabled = editable;
        this.minimizeMenuItem.Enabled = editable;
        this.maximizeMenuItem.Enabled = editable;
        this.overlappedMenuItem.Enabled = editable;
    }

    /// <summary>
    /// 書式ツールバーを関連付けます。
    /// </summary>
    /// <param name="toolbar">書式ツールバー。</param>
    internal void SetToolbar(FormattingToolbar toolbar)
    {
        // Passes the toolbar straight to the text box.
        this.textBox.AttachExternalMenu(toolbar);
    }

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">
    /// マネージ オブジェクトとアンマネージ オブジェクトの両方を破棄する場合は true。アンマネージ リソースだけを破棄する場合は false。
    /// </param>
    protected override void Dispose(bool disposing)
    {
        // components owns the context menu and the image list; the child controls are disposed by
        // base.Dispose.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// デザイナーのメソッドです。エディターで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(TextEditorControl));
        this.leftLine = new Panel();
        this.topLine = new Panel();
        this.rightLine = new Panel();
        this.bottomLine = new Panel();
        this.contextMenu = new ContextMenuStrip(this.components);
        this.undoMenuItem = new ToolStripMenuItem();
        this.redoMenuItem = new ToolStripMenuItem();
        this.undoSeparator = new ToolStripSeparator();
        this.copyMenuItem = new ToolStripMenuItem();
        this.cutMenuItem = new ToolStripMenuItem();
        this.pasteMenuItem = new ToolStripMenuItem();
        this.selectAllMenuItem = new ToolStripMenuItem();
        this.editSeparator = new ToolStripSeparator();
        this.formatMenuItem = new ToolStripMenuItem();
        this.boldMenuItem = new ToolStripMenuItem();
        this.italicMenuItem = new ToolStripMenuItem();
        this.underlineMenuItem = new ToolStripMenuItem();
        this.tagSetMenuItem = new ToolStripMenuItem();
        this.encodingMenuItem = new ToolStripMenuItem();
        this.unicodeMenuItem = new ToolStripMenuItem();
        this.utf8MenuItem = new ToolStripMenuItem();
        this.utf16LeMenuItem = new ToolStripMenuItem();
        this.utf16BeMenuItem = new ToolStripMenuItem();
        this.shiftJisMenuItem = new ToolStripMenuItem();
        this.jisMenuItem = new ToolStripMenuItem();
        this.eucMenuItem = new ToolStripMenuItem();
        this.iso2022JpMenuItem = new ToolStripMenuItem();
        this.asciiMenuItem = new ToolStripMenuItem();
        this.pluginTextFileMenuItem = new ToolStripMenuItem();
        this.wordWrapMenuItem = new ToolStripMenuItem();
        this.wordWrapNoneMenuItem = new ToolStripMenuItem();
        this.wordWrapWindowMenuItem = new ToolStripMenuItem();
        this.wordWrapCountMenuItem = new ToolStripMenuItem();
        this.optionMenuItem = new ToolStripMenuItem();
        this.optionSeparator = new ToolStripSeparator();
        this.windowMenuItem = new ToolStripMenuItem();
        this.minimizeMenuItem = new ToolStripMenuItem();
        this.maximizeMenuItem = new ToolStripMenuItem();
        this.windowSeparator = new ToolStripSeparator();
        this.overlappedMenuItem = new ToolStripMenuItem();
        this.printSeparator = new ToolStripSeparator();
        this.printMenuItem = new ToolStripMenuItem();
        this.saveMenuItem = new ToolStripMenuItem();
        this.imageList = new ImageList(this.components);
        this.textBox = new UndoTextBox();
        this.contextMenu.SuspendLayout();
        this.SuspendLayout();
        this.leftLine.Location = new Point(3, 43);
        this.leftLine.Name = "LeftLine";
        this.leftLine.Size = new Size(9, 63);
        this.leftLine.TabIndex = 8;
        this.topLine.Location = new Point(32, 3);
        this.topLine.Name = "TopLine";
        this.topLine.Size = new Size(84, 12);
        this.topLine.TabIndex = 7;
        this.rightLine.Location = new Point(139, 68);
        this.rightLine.Name = "RightLine";
        this.rightLine.Size = new Size(9, 63);
        this.rightLine.TabIndex = 6;
        this.bottomLine.Location = new Point(19, 135);
        this.bottomLine.Name = "BottomLine";
        this.bottomLine.Size = new Size(84, 12);
        this.bottomLine.TabIndex = 5;
        ToolStripItemCollection menuCollection = this.contextMenu.Items;
        ToolStripItem[] menuItems = new ToolStripItem[17];
        menuItems[0] = this.undoMenuItem;
        menuItems[1] = this.redoMenuItem;
        menuItems[2] = this.undoSeparator;
        menuItems[3] = this.copyMenuItem;
        menuItems[4] = this.cutMenuItem;
        menuItems[5] = this.pasteMenuItem;
        menuItems[6] = this.selectAllMenuItem;
        menuItems[7] = this.editSeparator;
        menuItems[8] = this.formatMenuItem;
        menuItems[9] = this.encodingMenuItem;
        menuItems[10] = this.wordWrapMenuItem;
        menuItems[11] = this.optionMenuItem;
        menuItems[12] = this.optionSeparator;
        menuItems[13] = this.windowMenuItem;
        menuItems[14] = this.printSeparator;
        menuItems[15] = this.printMenuItem;
        menuItems[16] = this.saveMenuItem;
        menuCollection.AddRange(menuItems);
        this.contextMenu.Name = "cmMenu";
        this.contextMenu.Size = new Size(197, 336);
        this.undoMenuItem.Name = "tsmUndo";
        this.undoMenuItem.ShortcutKeyDisplayString = "Ctrl+Z";
        this.undoMenuItem.Size = new Size(196, 22);
        this.undoMenuItem.Text = "元に戻す(&U)";
        this.redoMenuItem.Name = "tsmRedo";
        this.redoMenuItem.ShortcutKeyDisplayString = "Ctrl+Y";
        this.redoMenuItem.Size = new Size(196, 22);
        this.redoMenuItem.Text = "やり直し(&R)";
        this.undoSeparator.Name = "ToolStripSeparator14";
        this.undoSeparator.Size = new Size(193, 6);
        this.copyMenuItem.Name = "tsmCopy";
        this.copyMenuItem.ShortcutKeyDisplayString = "Ctrl+C";
        this.copyMenuItem.Size = new Size(196, 22);
        this.copyMenuItem.Text = "コピー(&C)";
        this.cutMenuItem.Name = "tsmCut";
        this.cutMenuItem.ShortcutKeyDisplayString = "Ctrl+X";
        this.cutMenuItem.Size = new Size(196, 22);
        this.cutMenuItem.Text = "切り取り(&T)";
        this.pasteMenuItem.Name = "tsmPaste";
        this.pasteMenuItem.ShortcutKeyDisplayString = "Ctrl+V";
        this.pasteMenuItem.Size = new Size(196, 22);
        this.pasteMenuItem.Text = "貼り付け(&P)";
        this.selectAllMenuItem.Name = "tsmSelectAll";
        this.selectAllMenuItem.ShortcutKeyDisplayString = "Ctrl+A";
        this.selectAllMenuItem.Size = new Size(196, 22);
        this.selectAllMenuItem.Text = "すべて選択(&A)";
        this.editSeparator.Name = "ToolStripSeparator10";
        this.editSeparator.Size = new Size(193, 6);
        ToolStripItemCollection formatCollection = this.formatMenuItem.DropDownItems;
        ToolStripItem[] formatItems = new ToolStripItem[4];
        formatItems[0] = this.boldMenuItem;
        formatItems[1] = this.italicMenuItem;
        formatItems[2] = this.underlineMenuItem;
        formatItems[3] = this.tagSetMenuItem;
        formatCollection.AddRange(formatItems);
        this.formatMenuItem.Name = "tsmFunction";
        this.formatMenuItem.Size = new Size(196, 22);
        this.formatMenuItem.Text = "書式";
        this.boldMenuItem.Name = "tsmBold";
        this.boldMenuItem.ShortcutKeys = Keys.B | Keys.Control;
        this.boldMenuItem.Size = new Size(158, 22);
        this.boldMenuItem.Text = "太字(&B)";
        this.italicMenuItem.Name = "tsmItalic";
        this.italicMenuItem.ShortcutKeys = Keys.I | Keys.Control;
        this.italicMenuItem.Size = new Size(158, 22);
        this.italicMenuItem.Text = "斜体(&I)";
        this.underlineMenuItem.Name = "tsmUnderline";
        this.underlineMenuItem.ShortcutKeys = Keys.U | Keys.Control;
        this.underlineMenuItem.Size = new Size(158, 22);
        this.underlineMenuItem.Text = "下線(&U)";
        this.tagSetMenuItem.Name = "tsmTagSet";
        this.tagSetMenuItem.Size = new Size(158, 22);
        this.tagSetMenuItem.Text = "タグ設定";
        ToolStripItemCollection encodingCollection = this.encodingMenuItem.DropDownItems;
        ToolStripItem[] encodingItems = new ToolStripItem[10];
        encodingItems[0] = this.unicodeMenuItem;
        encodingItems[1] = this.utf8MenuItem;
        encodingItems[2] = this.utf16LeMenuItem;
        encodingItems[3] = this.utf16BeMenuItem;
        encodingItems[4] = this.shiftJisMenuItem;
        encodingItems[5] = this.jisMenuItem;
        encodingItems[6] = this.eucMenuItem;
        encodingItems[7] = this.iso2022JpMenuItem;
        encodingItems[8] = this.asciiMenuItem;
        encodingItems[9] = this.pluginTextFileMenuItem;
        encodingCollection.AddRange(encodingItems);
        this.encodingMenuItem.Name = "tsmCode";
        this.encodingMenuItem.Size = new Size(196, 22);
        this.encodingMenuItem.Text = "文字コード";
        this.unicodeMenuItem.Name = ".NETの文字コード";
        this.unicodeMenuItem.Size = new Size(122, 22);
        this.unicodeMenuItem.Text = "Unicode";
        this.utf8MenuItem.Name = "UTF-8";
        this.utf8MenuItem.Size = new Size(122, 22);
        this.utf8MenuItem.Text = "UTF-8N";
        this.utf16LeMenuItem.Name = "UTF-16LE";
        this.utf16LeMenuItem.Size = new Size(122, 22);
        this.utf16LeMenuItem.Text = "UTF-16LE";
        this.utf16BeMenuItem.Name = "UTF-16BE";
        this.utf16BeMenuItem.Size = new Size(122, 22);
        this.utf16BeMenuItem.Text = "UTF-16BE";
        this.shiftJisMenuItem.Name = "Shift_JIS";
        this.shiftJisMenuItem.Size = new Size(122, 22);
        this.shiftJisMenuItem.Text = "Shift_JIS";
        this.jisMenuItem.Name = "JIS";
        this.jisMenuItem.Size = new Size(122, 22);
        this.jisMenuItem.Text = "JIS";
        this.eucMenuItem.Name = "EUCコード";
        this.eucMenuItem.Size = new Size(122, 22);
        this.eucMenuItem.Text = "EUCコード";
        this.iso2022JpMenuItem.Name = "ISO-2022-JP";
        this.iso2022JpMenuItem.Size = new Size(122, 22);
        this.iso2022JpMenuItem.Text = "ISO-2022-JP";
        this.asciiMenuItem.Name = "ASCII";
        this.asciiMenuItem.Size = new Size(122, 22);
        this.asciiMenuItem.Text = "ASCII";
        this.pluginTextFileMenuItem.Name = "tsmPluginTextFile";
        this.pluginTextFileMenuItem.Size = new Size(122, 22);
        this.pluginTextFileMenuItem.Text = "テキストファイル";
        ToolStripItemCollection wordWrapCollection = this.wordWrapMenuItem.DropDownItems;
        ToolStripItem[] wordWrapItems = new ToolStripItem[3];
        wordWrapItems[0] = this.wordWrapNoneMenuItem;
        wordWrapItems[1] = this.wordWrapWindowMenuItem;
        wordWrapItems[2] = this.wordWrapCountMenuItem;
        wordWrapCollection.AddRange(wordWrapItems);
        this.wordWrapMenuItem.Name = "tsmWordWrap";
        this.wordWrapMenuItem.Size = new Size(196, 22);
        this.wordWrapMenuItem.Text = "折り返し";
        this.wordWrapNoneMenuItem.Name = "tsmWordWrapNone";
        this.wordWrapNoneMenuItem.Size = new Size(131, 22);
        this.wordWrapNoneMenuItem.Text = "折り返さない";
        this.wordWrapWindowMenuItem.Name = "tsmWordWrapThisWindow";
        this.wordWrapWindowMenuItem.Size = new Size(131, 22);
        this.wordWrapWindowMenuItem.Text = "この画面で折り返す";
        this.wordWrapCountMenuItem.Name = "tsmWordWrapWordsAmount";
        this.wordWrapCountMenuItem.Size = new Size(131, 22);
        this.wordWrapCountMenuItem.Text = "既定の字数で折り返す";
        this.optionMenuItem.Name = "tsmOption";
        this.optionMenuItem.Size = new Size(196, 22);
        this.optionMenuItem.Text = "オプション";
        this.optionSeparator.Name = "ToolStripSeparator15";
        this.optionSeparator.Size = new Size(193, 6);
        ToolStripItemCollection windowCollection = this.windowMenuItem.DropDownItems;
        ToolStripItem[] windowItems = new ToolStripItem[4];
        windowItems[0] = this.minimizeMenuItem;
        windowItems[1] = this.maximizeMenuItem;
        windowItems[2] = this.windowSeparator;
        windowItems[3] = this.overlappedMenuItem;
        windowCollection.AddRange(windowItems);
        this.windowMenuItem.Name = "tsmWindow";
        this.windowMenuItem.Size = new Size(196, 22);
        this.windowMenuItem.Text = "ウィンドウ";
        this.minimizeMenuItem.Name = "tsmWindowMinimize";
        this.minimizeMenuItem.Size = new Size(222, 22);
        this.minimizeMenuItem.Text = "最小化(&H) (Esc)";
        this.maximizeMenuItem.Name = "tsmWindowMaximize";
        this.maximizeMenuItem.Size = new Size(222, 22);
        this.maximizeMenuItem.Text = "最大化(&M)";
        this.windowSeparator.Name = "ToolStripSeparator7";
        this.windowSeparator.Size = new Size(219, 6);
        this.overlappedMenuItem.Name = "tsmWindowOverlapped";
        this.overlappedMenuItem.Size = new Size(222, 22);
        this.overlappedMenuItem.Text = "タスクの下にテキストを重ねて表示(&T)";
        this.printSeparator.Name = "ToolStripSeparator13";
        this.printSeparator.Size = new Size(193, 6);
        this.printMenuItem.Name = "tsmPrint";
        this.printMenuItem.ShortcutKeys = Keys.P | Keys.Control;
        this.printMenuItem.Size = new Size(196, 22);
        this.printMenuItem.Text = "テキストの印刷(&P)";
        this.saveMenuItem.Name = "tsmSave";
        this.saveMenuItem.ShortcutKeys = Keys.S | Keys.Control;
        this.saveMenuItem.Size = new Size(196, 22);
        this.saveMenuItem.Text = "テキストを上書き保存(&S)";
        this.imageList.ImageStream = (ImageListStreamer?)resources.GetObject("dxe.ImageStream");
        this.imageList.TransparentColor = Color.Transparent;
        this.imageList.Images.SetKeyName(0, "切り取り");
        this.imageList.Images.SetKeyName(1, "コピー");
        this.imageList.Images.SetKeyName(2, "貼り付け");
        this.imageList.Images.SetKeyName(3, "やり直し");
        this.imageList.Images.SetKeyName(4, "元に戻す");
        this.imageList.Images.SetKeyName(5, "印刷");
        this.imageList.Images.SetKeyName(6, "アイコン");
        this.imageList.Images.SetKeyName(7, "折り返し");
        this.imageList.Images.SetKeyName(8, "タグ");
        this.imageList.Images.SetKeyName(9, "すべて選択");
        this.imageList.Images.SetKeyName(10, "Shift_JIS");
        this.imageList.Images.SetKeyName(11, "テキスト");
        this.imageList.Images.SetKeyName(12, "折り返し 折り返さない");
        this.imageList.Images.SetKeyName(13, "折り返し この画面の幅で折り返す");
        this.imageList.Images.SetKeyName(14, "折り返し 既定の字数");
        this.imageList.Images.SetKeyName(15, "書式");
        this.imageList.Images.SetKeyName(16, "文字コード");
        this.imageList.Images.SetKeyName(17, "ウィンドウ");
        this.imageList.Images.SetKeyName(18, "ウィンドウ 最小化");
        this.imageList.Images.SetKeyName(19, "ウィンドウ 最大化");
        this.imageList.Images.SetKeyName(20, "オプション");
        this.imageList.Images.SetKeyName(21, "太字");
        this.imageList.Images.SetKeyName(22, "アスキー");
        this.imageList.Images.SetKeyName(23, "Shift JIS");
        this.imageList.Images.SetKeyName(24, "ISO-2022-JP");
        this.imageList.Images.SetKeyName(25, "UTF-16BE");
        this.imageList.Images.SetKeyName(26, "テキストファイル");
        this.imageList.Images.SetKeyName(27, "UTF-8N");
        this.imageList.Images.SetKeyName(28, "EUCコード");
        this.imageList.Images.SetKeyName(29, "JIS");
        this.imageList.Images.SetKeyName(30, "Unicode");
        this.imageList.Images.SetKeyName(31, "UTF-16LE");
        this.imageList.Images.SetKeyName(32, "斜体");
        this.imageList.Images.SetKeyName(33, "UNIXの下線");
        this.imageList.Images.SetKeyName(34, "保存");
        this.textBox.Location = new Point(24, 32);
        this.textBox.Name = "txtBox";
        this.textBox.Size = new Size(100, 19);
        this.textBox.TabIndex = 9;
        this.Controls.Add(this.textBox);
        this.Controls.Add(this.leftLine);
        this.Controls.Add(this.topLine);
        this.Controls.Add(this.rightLine);
        this.Controls.Add(this.bottomLine);
        this.Name = "PluginTextForTNB";
        this.contextMenu.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
