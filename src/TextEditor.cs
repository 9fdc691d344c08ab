/*
 * A bordered rich-text editing control with a context menu for copying, selecting, saving and
 * handing text off through events. The constructor docks an inner RichTextBox, wires key, link and
 * menu handlers, and hides the one-pixel edge panels so the border is painted by OnPaint instead.
 * Tab width is kept as a character count and pushed into the native box with SendMessage whenever
 * it changes or the box's handle is created. Save actions bracket their work with the beforeSave
 * and afterSave delegates. The read-only flag of the inner box decides which menu items are shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

public sealed class TextEditor : TextUserControl
{
    /// <summary>
    /// Edge colors. Each setter maps Color.Empty to Black, so these never hold Empty after
    /// construction. DrawBorder paints them only while borderVisible is true.
    /// </summary>
    private Color topBorderColor;
    private Color leftBorderColor;
    private Color rightBorderColor;
    private Color bottomBorderColor;
    /// <summary>
    /// False by default. Toggling it switches Padding between 1 and 2 pixels and decides whether
    /// DrawBorder draws the four edge lines.
    /// </summary>
    private bool borderVisible;
    /// <summary>
    /// Tab width in characters, limited to 2..16 by the TabLength setter. SetTabStops receives four
    /// times this value.
    /// </summary>
    private int tabLength;
    /// <summary>
    /// Cached copy of richTextBox.ReadOnly. GetReadOnly re-reads the box, and SetReadOnly compares
    /// against this cache before writing.
    /// </summary>
    private bool readOnly;
    /// <summary>
    /// Starts as AppConstants.TextFileFilter and is read only as the initial path handed to the
    /// save-as dialog.
    /// </summary>
    private string filePath;
    private bool showSaveItems;
    /// <summary>
    /// These four values are stored here only to be passed into the MainForm2 dialog built by
    /// saveMenuItem_Click.
    /// </summary>
    private DetailSettings detailSettings;
    private TreeToolWindow treeToolWindow;
    private int maxTooltipLength;
    private int maxHistoryCount;
    /// <summary>
    /// Delegate fields behind the Add/Remove pairs below. Each is null while it has no handler, and
    /// every raise site checks for null first.
    /// </summary>
    private EventHandler beforeSave;
    private EventHandler afterSave;
    private LoadEventHandler textSubmitted;
    private EventHandler copied;
    private EventHandler printRequested;

    public TextEditor()
    {
        // ResizeRedraw makes any resize repaint the whole client area, so the border lines at the
        // right and bottom edges follow the new size.
        SetStyle(ControlStyles.ResizeRedraw, true);
        InitializeComponent();
        BackColor = Color.White;
        richTextBox.BackColor = Color.White;
        // Padding 1 here matches SetBorderVisible(false). Because borderVisible already starts
        // false, that call below does not change Padding itself.
        Padding = new Padding(1);
        // Each edge panel is one pixel thick and docked to its side. The colors go through the
        // setters so the panels pick them up.
        topBorderPanel.Height = 1;
        leftBorderPanel.Width = 1;
        rightBorderPanel.Width = 1;
        bottomBorderPanel.Height = 1;
        bottomBorderPanel.Dock = DockStyle.Bottom;
        rightBorderPanel.Dock = DockStyle.Right;
        topBorderPanel.Dock = DockStyle.Top;
        leftBorderPanel.Dock = DockStyle.Left;
        SetTopBorderColor(Color.SlateGray);
        SetLeftBorderColor(Color.SlateGray);
        SetRightBorderColor(Color.SlateGray);
        SetBottomBorderColor(Color.SlateGray);
        // Besides the padding logic, SetBorderVisible hides all four edge panels, so from here on
        // the border comes only from DrawBorder.
        SetBorderVisible(false);
        tabLength = 4;
        // Seeds the read-only cache from the designer-set value so SetReadOnly's change check
        // starts from the box's real state.
        readOnly = richTextBox.ReadOnly;
        richTextBox.Dock = DockStyle.Fill;
        richTextBox.AcceptsTab = true;
        richTextBox.BorderStyle = BorderStyle.None;
        richTextBox.HideSelection = false;
        richTextBox.Multiline = true;
        richTextBox.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
        richTextBox.EnableAutoDragDrop = true;
        richTextBox.DetectUrls = true;
        // With the box's built-in shortcuts off, Ctrl+A and Ctrl+C are handled instead in
        // richTextBox_PreviewKeyDown.
        richTextBox.ShortcutsEnabled = false;
        BackColorChanged += new EventHandler(TextEditor_BackColorChanged);
        // The tab-stop setting lives in the native window, so it is reapplied each time the box's
        // handle is created.
        richTextBox.HandleCreated += new EventHandler(richTextBox_HandleCreated);
        richTextBox.LinkClicked += new LinkClickedEventHandler(richTextBox_LinkClicked);
        richTextBox.KeyDown += new KeyEventHandler(richTextBox_KeyDown);
        richTextBox.KeyPress += new KeyPressEventHandler(richTextBox_KeyPress);
        richTextBox.KeyUp += new KeyEventHandler(richTextBox_KeyUp);
        richTextBox.PreviewKeyDown += new PreviewKeyDownEventHandler(richTextBox_PreviewKeyDown);
        // The same context menu is assigned to both this control and the inner box, so a
        // right-click on either opens it.
        AttachMenuHandlers();
        SetMenuImages();
        ContextMenuStrip = contextMenu;
        // Subscribed after the initial setup, so the menu layout is first adjusted when ReadOnly
        // next changes, not at construction.
        richTextBox.ReadOnlyChanged += new EventHandler(richTextBox_ReadOnlyChanged);
        richTextBox.Font = new Font("MS Gothic", 10f);
        richTextBox.ContextMenuStrip = contextMenu;
        // The print item is removed from the menu, hidden and disabled. Its Click handler stays
        // attached.
        contextMenu.Items.Remove(printMenuItem);
        printMenuItem.Visible = false;
        printMenuItem.Enabled = false;
        // saveAsMenuItem_Click passes this value to ShowSaveDialog as the initial path.
        filePath = AppConstants.TextFileFilter;
        showSaveItems = true;
    }

    /// <summary>
    /// Gives other classes in the assembly direct access to the inner box, bypassing the cached
    /// readOnly flag.
    /// </summary>
    internal RichTextBox GetEditorBox() { return richTextBox; }

    public Color GetTopBorderColor() { return topBorderColor; }
    public void SetTopBorderColor(Color color)
    {
        // Color.Empty is replaced by Black so the panel and the drawn line always get a real
        // color. Other colors pass through unchanged.
        if (Color.Empty == color)
            topBorderColor = Color.Black;
        else
            topBorderColor = color;
        topBorderPanel.BackColor = topBorderColor;
    }
    public Color LeftBorderColor() { return leftBorderColor; }
    public void SetLeftBorderColor(Color color)
    {
        if (Color.Empty == color)
            leftBorderColor = Color.Black;
        else
            leftBorderColor = color;
        leftBorderPanel.BackColor = leftBorderColor;
    }
    public Color RightBorderColor() { return rightBorderColor; }
    public void SetRightBorderColor(Color color)
    {
        if (Color.Empty == color)
            rightBorderColor = Color.Black;
        else
            rightBorderColor = color;
        rightBorderPanel.BackColor = rightBorderColor;
    }
    public Color BottomBorderColor() { return bottomBorderColor; }
    public void SetBottomBorderColor(Color color)
    {
        if (Color.Empty == color)
            bottomBorderColor = Color.Black;
        else
            bottomBorderColor = color;
        bottomBorderPanel.BackColor = bottomBorderColor;
    }
    public bool GetBorderVisible() { return borderVisible; }
    public void SetBorderVisible(bool visible)
    {
        // Padding changes only when the flag actually flips. Invalidate then repaints so
        // DrawBorder adds or drops the lines. The two-pixel padding keeps the docked box off the
        // border line.
        if (visible != borderVisible)
        {
            borderVisible = visible;
            if (borderVisible)
                Padding = new Padding(2);
            else
                Padding = new Padding(1);
            Invalidate();
        }
        // Runs on every call whatever the value, so the edge panels stay hidden and never cover
        // the painted border.
        bottomBorderPanel.Visible = false;
        rightBorderPanel.Visible = false;
        topBorderPanel.Visible = false;
        leftBorderPanel.Visible = false;
    }
    public int GetTabLength() { return tabLength; }
    /// <summary>
    /// Exposes only a setter; read the value through GetTabLength.
    /// </summary>
    [DefaultValue(4)]
    [Category("Appearance")]
    [Description("タブ文字のスペース文字数を取得または設定します。")]
    [Localizable(true)]
    public int TabLength
    {
        set
        {
            // Values outside 2..16 throw ArgumentException with the value in the message, and the
            // stored width stays unchanged.
            if (value < 2 || 16 < value)
            {
                string message = string.Format("タブ文字幅には2～16を設定できます。:{0}", value);
                throw new ArgumentException(message);
            }
            tabLength = value;
            // Example: a width of 4 sends 16 to SetTabStops, and 8 sends 32.
            SetTabStops(tabLength * 4);
        }
    }
    public bool GetReadOnly()
    {
        // Refreshes the cache from the box, since code holding GetEditorBox can change ReadOnly
        // directly.
        readOnly = richTextBox.ReadOnly;
        return readOnly;
    }
    public void SetReadOnly(bool value)
    {
        // The comparison uses the cached flag. Writing the box raises ReadOnlyChanged, which shows
        // or hides the editing menu items. An equal value skips both the write and that event.
        if (value != readOnly)
        {
            readOnly = value;
            richTextBox.ReadOnly = readOnly;
        }
    }
    public string GetFilePath() { return filePath; }
    public void SetFilePath(string path) { filePath = path; }
    public bool GetShowSaveItems() { return showSaveItems; }
    /// <summary>
    /// Shows or hides the overwrite item together with its separator. The save-as item is not
    /// affected.
    /// </summary>
    public void SetShowSaveItems(bool value)
    {
        showSaveItems = value;
        saveMenuItem.Visible = showSaveItems;
        saveSeparator.Visible = showSaveItems;
    }
    public DetailSettings GetDetailSettings() { return detailSettings; }
    public void SetDetailSettings(DetailSettings value) { detailSettings = value; }
    public TreeToolWindow GetTreeToolWindow() { return treeToolWindow; }
    public void SetTreeToolWindow(TreeToolWindow value) { treeToolWindow = value; }
    public int GetMaxTooltipLength() { return maxTooltipLength; }
    public void SetMaxTooltipLength(int value) { maxTooltipLength = value; }
    public int GetMaxHistoryCount() { return maxHistoryCount; }
    public void SetMaxHistoryCount(int value) { maxHistoryCount = value; }
    /// <summary>
    /// Adds a handler to beforeSave without a lock. The combined list is swapped in only if the
    /// field still holds the list it was built from; otherwise the loop rebuilds from the newer
    /// value.
    /// </summary>
    internal void AddActionStarted(EventHandler handler)
    {
        EventHandler current = beforeSave;
        EventHandler original;
        do
        {
            original = current;
            EventHandler combined = (EventHandler)Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref beforeSave, combined, original);
        } while (current != original);
    }
    /// <summary>
    /// Same retry loop as AddActionStarted but with Delegate.Remove. Removing a handler that is not
    /// in the list leaves beforeSave unchanged.
    /// </summary>
    internal void RemoveBeforeSaveHandler(EventHandler handler)
    {
        EventHandler current = beforeSave;
        EventHandler original;
        do
        {
            original = current;
            EventHandler removed = (EventHandler)Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref beforeSave, removed, original);
        } while (current != original);
    }
    /// <summary>
    /// Adds to afterSave, which both save handlers raise from their finally blocks.
    /// </summary>
    internal void AddActionFinished(EventHandler handler)
    {
        EventHandler current = afterSave;
        EventHandler original;
        do
        {
            original = current;
            EventHandler combined = (EventHandler)Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref afterSave, combined, original);
        } while (current != original);
    }
    /// <summary>
    /// Removes from afterSave using the same compare-and-swap retry.
    /// </summary>
    internal void RemoveAfterSaveHandler(EventHandler handler)
    {
        EventHandler current = afterSave;
        EventHandler original;
        do
        {
            original = current;
            EventHandler removed = (EventHandler)Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref afterSave, removed, original);
        } while (current != original);
    }
    /// <summary>
    /// Adds to textSubmitted, which saveMenuItem_Click raises with the dialog's edited text.
    /// </summary>
    internal void AddReplaceRequested(LoadEventHandler handler)
    {
        LoadEventHandler current = textSubmitted;
        LoadEventHandler original;
        do
        {
            original = current;
            LoadEventHandler combined = (LoadEventHandler)Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref textSubmitted, combined, original);
        } while (current != original);
    }
    /// <summary>
    /// Removes from textSubmitted using the same retry loop.
    /// </summary>
    internal void RemoveTextSubmittedHandler(LoadEventHandler handler)
    {
        LoadEventHandler current = textSubmitted;
        LoadEventHandler original;
        do
        {
            original = current;
            LoadEventHandler removed = (LoadEventHandler)Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref textSubmitted, removed, original);
        } while (current != original);
    }
    /// <summary>
    /// Adds to copied, which pasteTextMenuItem_Click raises only after a non-empty selection
    /// reached the clipboard.
    /// </summary>
    internal void AddPasteRequested(EventHandler handler)
    {
        EventHandler current = copied;
        EventHandler original;
        do
        {
            original = current;
            EventHandler combined = (EventHandler)Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref copied, combined, original);
        } while (current != original);
    }
    /// <summary>
    /// Removes from copied using the same retry loop.
    /// </summary>
    internal void RemoveCopiedHandler(EventHandler handler)
    {
        EventHandler current = copied;
        EventHandler original;
        do
        {
            original = current;
            EventHandler removed = (EventHandler)Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref copied, removed, original);
        } while (current != original);
    }
    /// <summary>
    /// All painting goes through DrawBorder, which fills the background and then adds the border
    /// lines.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) { DrawBorder(e); }

    /// <summary>
    /// Passes this control's BackColor down to the inner box. If the box rejects the color, this
    /// control takes back the box's color, which raises this handler once more with a value the box
    /// already holds.
    /// </summary>
    private void TextEditor_BackColorChanged(object sender, EventArgs e)
    {
        try
        {
            richTextBox.BackColor = BackColor;
        }
        catch
        {
            BackColor = richTextBox.BackColor;
        }
    }
    /// <summary>
    /// Skipped in the designer. At run time it sends tabLength * 4, which is 16 for the default
    /// width.
    /// </summary>
    private void richTextBox_HandleCreated(object sender, EventArgs e)
    {
        if (DesignMode)
            return;
        SetTabStops(tabLength * 4);
    }
    private void richTextBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
        // Only Ctrl combinations are acted on; other keys reach the box untouched.
        if (e.Control)
        {
            if (Keys.A == e.KeyCode)
                richTextBox.SelectAll();
            // Ctrl+C goes through the cut item's handler, which copies the selection to the
            // clipboard with the wait cursor and error dialog.
            if (Keys.C == e.KeyCode)
                cutMenuItem_Click(sender, e);
        }
    }
    /// <summary>
    /// The key handlers below are attached in the constructor but have empty bodies.
    /// </summary>
    private void richTextBox_KeyDown(object sender, KeyEventArgs e)
    {
    }
    private void richTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
    }
    private void richTextBox_KeyUp(object sender, KeyEventArgs e)
    {
    }
    /// <summary>
    /// Exceptions are swallowed and OpenLink's result is ignored, so a link that does not open
    /// produces no message.
    /// </summary>
    private void richTextBox_LinkClicked(object sender, LinkClickedEventArgs e)
    {
        try
        {
            string link = e.LinkText;
            OpenLink(link);
        }
        catch { }
    }
    /// <summary>
    /// Fills the whole client area with BackColor first, then draws the four one-pixel lines only
    /// when borderVisible is set. A zero-size area returns before any drawing.
    /// </summary>
    private void DrawBorder(PaintEventArgs e)
    {
        Rectangle bounds = this.ClientRectangle;
        if (bounds.Width <= 0 || bounds.Height <= 0)
            return;
        Graphics graphics = e.Graphics;
        int left = bounds.X;
        int top = bounds.Y;
        int width = bounds.Width;
        int height = bounds.Height;
        // Example: for a 100 by 20 client area, right is 99 and bottom is 19, so the right and
        // bottom lines sit on the last pixel inside the area.
        int right = width - 1;
        int bottom = height - 1;
        using (Brush backBrush = new SolidBrush(BackColor))
            graphics.FillRectangle(backBrush, bounds);
        if (borderVisible)
        {
            using (Pen leftPen = new Pen(leftBorderColor))
                graphics.DrawLine(leftPen, left, top, left, bottom);
            using (Pen topPen = new Pen(topBorderColor))
                graphics.DrawLine(topPen, left, top, right, top);
            using (Pen rightPen = new Pen(rightBorderColor))
                graphics.DrawLine(rightPen, right, top, right, bottom);
            using (Pen bottomPen = new Pen(bottomBorderColor))
                graphics.DrawLine(bottomPen, left, bottom, right, bottom);
        }
    }
    /// <summary>
    /// Returns true only when the text parses as an absolute URI with an http, https, ftp or mailto
    /// scheme and Process.Start does not throw. Anything else returns false without starting a
    /// process.
    /// </summary>
    private bool OpenLink(string link)
    {
        Uri uri;
        if (!Uri.TryCreate(link, UriKind.Absolute, out uri))
            return false;
        if (uri.Scheme != Uri.UriSchemeHttp
            && uri.Scheme != Uri.UriSchemeHttps
            && uri.Scheme != Uri.UriSchemeFtp
            && uri.Scheme != Uri.UriSchemeMailto)
            return false;
        try
        {
            // AbsoluteUri is passed instead of the raw link text, so the started string is the
            // parsed form of the URI.
            System.Diagnostics.Process.Start(uri.AbsoluteUri);
        }
        catch
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Returns false when Process.Start throws for any reason, and true otherwise.
    /// </summary>
    private bool StartProcess(string fileName, string arguments)
    {
        try
        {
            System.Diagnostics.Process.Start(fileName, arguments);
        }
        catch
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// Win32 SendMessage declared with an int array as lParam, so the tab-stop array is passed
    /// directly.
    /// </summary>
    [DllImport("User32.dll", EntryPoint = "SendMessage")]
    private extern static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int[] lParam);
    /// <summary>
    /// Sends message 203 to the box's window with a count of 1 and a one-element array holding
    /// tabStop. Reading Handle creates the window if it does not exist yet.
    /// </summary>
    internal void SetTabStops(int tabStop)
    {
        IntPtr handle = richTextBox.Handle;
        int message = 203;
        int count = 1;
        int[] tabStops = new int[1];
        tabStops[0] = tabStop;
        SendMessage(handle, message, count, tabStops);
    }
    /// <summary>
    /// Adds to printRequested, which printMenuItem_Click raises with this control as sender.
    /// </summary>
    internal void AddPrintRequestedHandler(EventHandler handler)
    {
        EventHandler current = printRequested;
        EventHandler original;
        do
        {
            original = current;
            EventHandler combined = (EventHandler)Delegate.Combine(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref printRequested, combined, original);
        } while (current != original);
    }
    /// <summary>
    /// Removes from printRequested using the same retry loop.
    /// </summary>
    internal void RemovePrintRequestedHandler(EventHandler handler)
    {
        EventHandler current = printRequested;
        EventHandler original;
        do
        {
            original = current;
            EventHandler removed = (EventHandler)Delegate.Remove(original, handler);
            current = System.Threading.Interlocked.CompareExchange(ref printRequested, removed, original);
        } while (current != original);
    }

    /// <summary>
    /// Only these six items and the Opening event get handlers here.
    /// </summary>
    private void AttachMenuHandlers()
    {
        contextMenu.Opening += new CancelEventHandler(contextMenu_Opening);
        cutMenuItem.Click += new EventHandler(cutMenuItem_Click);
        pasteMenuItem.Click += new EventHandler(pasteMenuItem_Click);
        printMenuItem.Click += new EventHandler(printMenuItem_Click);
        saveAsMenuItem.Click += new EventHandler(saveAsMenuItem_Click);
        saveMenuItem.Click += new EventHandler(saveMenuItem_Click);
        pasteTextMenuItem.Click += new EventHandler(pasteTextMenuItem_Click);
    }
    /// <summary>
    /// Images are fetched by the key names set in InitializeComponent, so a key renamed there must
    /// be renamed here too.
    /// </summary>
    private void SetMenuImages()
    {
        undoMenuItem.Image = imageList.Images["Undo.bmp"];
        redoMenuItem.Image = imageList.Images["Redo.bmp"];
        newMenuItem.Image = imageList.Images["New.bmp"];
        cutMenuItem.Image = imageList.Images["Style.bmp"];
        copyMenuItem.Image = imageList.Images["Replace.bmp"];
        styleMenuItem.Image = imageList.Images["Text.bmp"];
        fontMenuItem.Image = imageList.Images["Font.bmp"];
        directionMenuItem.Image = imageList.Images["Paragraph.bmp"];
        leftMenuItem.Image = imageList.Images["Center.bmp"];
        centerMenuItem.Image = imageList.Images["Right.bmp"];
        rightMenuItem.Image = imageList.Images["Left.bmp"];
        findMenuItem.Image = imageList.Images["Finding.bmp"];
        findReplaceMenuItem.Image = imageList.Images["Find.bmp"];
        findNextMenuItem.Image = imageList.Images["Strikeout.bmp"];
        zoomMenuItem.Image = imageList.Images["Underline.bmp"];
        printMenuItem.Image = imageList.Images["Print.bmp"];
        boldMenuItem.Image = imageList.Images["Bold.bmp"];
        italicMenuItem.Image = imageList.Images["Cabinet.bmp"];
        underlineMenuItem.Image = imageList.Images["Refresh.bmp"];
        standardFontMenuItem.Image = imageList.Images["Computer.bmp"];
        gothicFontMenuItem.Image = imageList.Images["FileCreate.bmp"];
        minchoFontMenuItem.Image = imageList.Images["CDROM.bmp"];
        osakaFontMenuItem.Image = imageList.Images["FolderClosed.bmp"];
        osakaMonoFontMenuItem.Image = imageList.Images["Zoom.bmp"];
        courierFontMenuItem.Image = imageList.Images["Drive.bmp"];
        georgiaFontMenuItem.Image = imageList.Images["File.bmp"];
        timesFontMenuItem.Image = imageList.Images["FindNext.bmp"];
        verdanaFontMenuItem.Image = imageList.Images["Italic.bmp"];
        saveAsMenuItem.Image = imageList.Images["OpenFile.bmp"];
        saveMenuItem.Image = imageList.Images["SaveFile.bmp"];
    }


    /// <summary>
    /// Attached to Opening but empty, so the menu opens unchanged.
    /// </summary>
    private void contextMenu_Opening(object sender, CancelEventArgs e)
    {

    }
    /// <summary>
    /// Copies the selection. The wait cursor is reset in finally even when CopySelection throws and
    /// ShowError reports it.
    /// </summary>
    private void cutMenuItem_Click(object sender, EventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;
            CopySelection();
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }
    /// <summary>
    /// Raises copied only when CopySelection put a non-empty selection on the clipboard, passing
    /// along the menu's sender and args.
    /// </summary>
    private void pasteTextMenuItem_Click(object sender, EventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;
            bool hasCopied = CopySelection();
            if (hasCopied)
                if (null != copied)
                    copied(sender, e);
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }
    /// <summary>
    /// Selects the whole text of the box.
    /// </summary>
    private void pasteMenuItem_Click(object sender, EventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;
            richTextBox.SelectAll();
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }
    /// <summary>
    /// Sets no wait cursor. An exception from a handler is shown through ShowError.
    /// </summary>
    private void printMenuItem_Click(object sender, EventArgs e)
    {
        try
        {
            if (null != printRequested)
                printRequested(this, e);
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
    }
    /// <summary>
    /// beforeSave fires before the wait cursor and the dialog. afterSave fires in finally, so it
    /// runs even after a cancelled dialog, a failed write or an exception from beforeSave.
    /// </summary>
    private void saveAsMenuItem_Click(object sender, EventArgs e)
    {
        try
        {
            if (null != beforeSave)
                beforeSave(this, e);
            Cursor = Cursors.WaitCursor;
            // The text is captured before the dialog opens.
            String text = richTextBox.Text;
            string initialPath = filePath;
            string savePath = AppUtilities.ShowSaveDialog(initialPath, this);
            // An empty path from the dialog ends here; finally still restores the cursor and
            // raises afterSave.
            if (savePath.Length == 0)
                return;
            // Written with code page 932 rather than the default encoding, replacing any existing
            // file at the path.
            File.WriteAllText(savePath, text, Encoding.GetEncoding(932));
        }
        catch(Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            Cursor = Cursors.Default;
            if (null != afterSave)
                afterSave(this, e);
        }
    }
    /// <summary>
    /// Opens a MainForm2 dialog loaded with the stored settings and the current text and font. On
    /// OK its edited text is sent out through textSubmitted; the box itself is left unchanged here.
    /// </summary>
    private void saveMenuItem_Click(object sender, EventArgs e)
    {
        try
        {
            if (null != beforeSave)
                beforeSave(this, e);
            String text = richTextBox.Text;
            using (MainForm2 form = new MainForm2())
            {
                form.SetProjectState(detailSettings);
                form.SetTreeSource(treeToolWindow);
                form.SetTextLimit(maxTooltipLength);
                form.SetMaxItems(maxHistoryCount);
                // The dialog's caption comes from GetText.
                form.Text = GetText();
                form.SetEditorText(text);
                form.SetEditorFont(richTextBox.Font);
                // Cancel returns before textSubmitted; afterSave still runs in finally.
                if (DialogResult.Cancel == form.ShowDialog(this))
                    return;
                // The edited text is read before the using block disposes the dialog.
                text = form.GetEditorText();
            }
            // With no subscribers, the edited text is dropped.
            if (null != textSubmitted)
            {
                StringEventArgs args = new StringEventArgs();
                args.SetText(text);
                textSubmitted(this, args);
            }
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            Cursor = Cursors.Default;
            if (null != afterSave)
                afterSave(this, e);
        }
    }
    /// <summary>
    /// Calling GetReadOnly also refreshes the cached flag. Edit, style, font, direction, zoom and
    /// find items are hidden and disabled together; separators only change visibility. Cut, both
    /// paste items, save-as and overwrite are left as they are.
    /// </summary>
    private void richTextBox_ReadOnlyChanged(object sender, EventArgs e)
    {
        bool editable = !GetReadOnly();
        undoMenuItem.Visible = editable;
        redoMenuItem.Visible = editable;
        editSeparator.Visible = editable;
        newMenuItem.Visible = editable;
        copyMenuItem.Visible = editable;
        styleSeparator.Visible = editable;
        styleMenuItem.Visible = editable;
        fontMenuItem.Visible = editable;
        directionMenuItem.Visible = editable;
        leftMenuItem.Visible = editable;
        centerMenuItem.Visible = editable;
        rightMenuItem.Visible = editable;
        zoomMenuItem.Visible = editable;
        findMenuItem.Visible = editable;
        findSeparator.Visible = editable;
        findReplaceMenuItem.Visible = editable;
        findNextMenuItem.Visible = editable;
        closeMenuItem.Visible = editable;
        closeSeparator.Visible = editable;
        undoMenuItem.Enabled = editable;
        redoMenuItem.Enabled = editable;
        newMenuItem.Enabled = editable;
        copyMenuItem.Enabled = editable;
        styleMenuItem.Enabled = editable;
        fontMenuItem.Enabled = editable;
        directionMenuItem.Enabled = editable;
        leftMenuItem.Enabled = editable;
        centerMenuItem.Enabled = editable;
        rightMenuItem.Enabled = editable;
        zoomMenuItem.Enabled = editable;
        findMenuItem.Enabled = editable;
        findReplaceMenuItem.Enabled = editable;
        findNextMenuItem.Enabled = editable;
        closeMenuItem.Enabled = editable;
    }
    /// <summary>
    /// Returns false without touching the clipboard when nothing is selected, because the length
    /// check comes first.
    /// </summary>
    private bool CopySelection()
    {
        string selected = richTextBox.SelectedText;
        if (0 < selected.Length)
        {
            Clipboard.SetText(richTextBox.SelectedText);
            return true;
        }
        return false;
    }

    /// <summary>
    /// components owns the context menu and image list created with it in InitializeComponent, so
    /// disposing it releases both.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-created children. The constructor replaces their designer sizes and positions with
    /// docking.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel leftBorderPanel;
    private System.Windows.Forms.Panel topBorderPanel;
    private System.Windows.Forms.Panel rightBorderPanel;
    private System.Windows.Forms.Panel bottomBorderPanel;
    private System.Windows.Forms.ContextMenuStrip contextMenu;
    private System.Windows.Forms.ToolStripMenuItem undoMenuItem;
    private System.Windows.Forms.ToolStripMenuItem redoMenuItem;
    private System.Windows.Forms.ToolStripSeparator editSeparator;
    private System.Windows.Forms.ToolStripMenuItem newMenuItem;
    private System.Windows.Forms.ToolStripMenuItem cutMenuItem;
    private System.Windows.Forms.ToolStripMenuItem copyMenuItem;
    private System.Windows.Forms.ToolStripMenuItem pasteMenuItem;
    private System.Windows.Forms.ToolStripSeparator styleSeparator;
    private System.Windows.Forms.ToolStripMenuItem styleMenuItem;
    private System.Windows.Forms.ToolStripMenuItem fontMenuItem;
    private System.Windows.Forms.ToolStripMenuItem directionMenuItem;
    private System.Windows.Forms.ToolStripMenuItem leftMenuItem;
    private System.Windows.Forms.ToolStripMenuItem centerMenuItem;
    private System.Windows.Forms.ToolStripMenuItem rightMenuItem;
    private System.Windows.Forms.ToolStripMenuItem zoomMenuItem;
    private System.Windows.Forms.ToolStripSeparator findSeparator;
    private System.Windows.Forms.ToolStripMenuItem findMenuItem;
    private System.Windows.Forms.ToolStripMenuItem findReplaceMenuItem;
    private System.Windows.Forms.ToolStripMenuItem findNextMenuItem;
    private System.Windows.Forms.ToolStripSeparator closeSeparator;
    private System.Windows.Forms.ToolStripMenuItem closeMenuItem;
    private System.Windows.Forms.ToolStripSeparator printSeparator;
    private System.Windows.Forms.ToolStripMenuItem printMenuItem;
    private System.Windows.Forms.ImageList imageList;
    private System.Windows.Forms.ToolStripMenuItem boldMenuItem;
    private System.Windows.Forms.ToolStripMenuItem italicMenuItem;
    private System.Windows.Forms.ToolStripMenuItem underlineMenuItem;
    private System.Windows.Forms.ToolStripMenuItem strikeoutMenuItem;
    private System.Windows.Forms.ToolStripMenuItem standardFontMenuItem;
    private System.Windows.Forms.ToolStripMenuItem gothicFontMenuItem;
    private System.Windows.Forms.ToolStripMenuItem minchoFontMenuItem;
    private System.Windows.Forms.ToolStripMenuItem osakaFontMenuItem;
    private System.Windows.Forms.ToolStripMenuItem osakaMonoFontMenuItem;
    private System.Windows.Forms.ToolStripMenuItem courierFontMenuItem;
    private System.Windows.Forms.ToolStripMenuItem georgiaFontMenuItem;
    private System.Windows.Forms.ToolStripMenuItem verdanaFontMenuItem;
    private System.Windows.Forms.ToolStripMenuItem timesFontMenuItem;
    private System.Windows.Forms.ToolStripMenuItem otherFontMenuItem;
    private System.Windows.Forms.RichTextBox richTextBox;
    private System.Windows.Forms.ToolStripMenuItem saveAsMenuItem;
    private System.Windows.Forms.ToolStripSeparator saveSeparator;
    private System.Windows.Forms.ToolStripMenuItem saveMenuItem;
    private System.Windows.Forms.ToolStripMenuItem pasteTextMenuItem;

    /// <summary>
    /// Creates the panels, the context menu with its submenus, captions and shortcut keys, the
    /// image list loaded from resources with its key names, and the inner box, then adds the box
    /// and the four panels to Controls; the constructor applies docking, fonts and handlers
    /// afterwards.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextEditor));
        this.leftBorderPanel = new System.Windows.Forms.Panel();
        this.topBorderPanel = new System.Windows.Forms.Panel();
        this.rightBorderPanel = new System.Windows.Forms.Panel();
        this.bottomBorderPanel = new System.Windows.Forms.Panel();
        this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.undoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.redoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.editSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.newMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.styleSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.styleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.boldMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.italicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.underlineMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.strikeoutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.fontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.standardFontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.gothicFontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.minchoFontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.osakaFontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.osakaMonoFontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.courierFontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.georgiaFontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.timesFontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.verdanaFontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.otherFontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.directionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.leftMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.centerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.rightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.zoomMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.findSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.findMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.findReplaceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.findNextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.closeSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.closeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.printSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.saveSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.imageList = new System.Windows.Forms.ImageList(this.components);
        this.richTextBox = new System.Windows.Forms.RichTextBox();
        this.pasteTextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.contextMenu.SuspendLayout();
        this.SuspendLayout();
        // 
        // leftBorderPanel
        // 
        this.leftBorderPanel.Location = new System.Drawing.Point(3, 43);
        this.leftBorderPanel.Name = "leftBorderPanel";
        this.leftBorderPanel.Size = new System.Drawing.Size(9, 63);
        this.leftBorderPanel.TabIndex = 8;
        // 
        // topBorderPanel
        // 
        this.topBorderPanel.Location = new System.Drawing.Point(32, 3);
        this.topBorderPanel.Name = "topBorderPanel";
        this.topBorderPanel.Size = new System.Drawing.Size(84, 12);
        this.topBorderPanel.TabIndex = 7;
        // 
        // rightBorderPanel
        // 
        this.rightBorderPanel.Location = new System.Drawing.Point(139, 68);
        this.rightBorderPanel.Name = "rightBorderPanel";
        this.rightBorderPanel.Size = new System.Drawing.Size(9, 63);
        this.rightBorderPanel.TabIndex = 6;
        // 
        // bottomBorderPanel
        // 
        this.bottomBorderPanel.Location = new System.Drawing.Point(19, 135);
        this.bottomBorderPanel.Name = "bottomBorderPanel";
        this.bottomBorderPanel.Size = new System.Drawing.Size(84, 12);
        this.bottomBorderPanel.TabIndex = 5;
        // 
        // contextMenu
        // 
        this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.undoMenuItem,
        this.redoMenuItem,
        this.editSeparator,
        this.newMenuItem,
        this.cutMenuItem,
        this.pasteTextMenuItem,
        this.copyMenuItem,
        this.pasteMenuItem,
        this.styleSeparator,
        this.styleMenuItem,
        this.fontMenuItem,
        this.directionMenuItem,
        this.zoomMenuItem,
        this.findSeparator,
        this.findMenuItem,
        this.printSeparator,
        this.printMenuItem,
        this.saveAsMenuItem,
        this.saveSeparator,
        this.saveMenuItem});
        this.contextMenu.Name = "contextMenu";
        this.contextMenu.Size = new System.Drawing.Size(211, 386);
        // 
        // undoMenuItem
        // 
        this.undoMenuItem.Name = "undoMenuItem";
        this.undoMenuItem.ShortcutKeyDisplayString = "command + z";
        this.undoMenuItem.Size = new System.Drawing.Size(210, 22);
        this.undoMenuItem.Text = "元に戻す(&U)";
        // 
        // redoMenuItem
        // 
        this.redoMenuItem.Name = "redoMenuItem";
        this.redoMenuItem.ShortcutKeyDisplayString = "command + Shift + z";
        this.redoMenuItem.Size = new System.Drawing.Size(210, 22);
        this.redoMenuItem.Text = "やり直す(&R)";
        // 
        // editSeparator
        // 
        this.editSeparator.Name = "editSeparator";
        this.editSeparator.Size = new System.Drawing.Size(207, 6);
        // 
        // newMenuItem
        // 
        this.newMenuItem.Name = "newMenuItem";
        this.newMenuItem.ShortcutKeyDisplayString = "command + n";
        this.newMenuItem.Size = new System.Drawing.Size(210, 22);
        this.newMenuItem.Text = "新規作成(&N)";
        // 
        // cutMenuItem
        // 
        this.cutMenuItem.Name = "cutMenuItem";
        this.cutMenuItem.ShortcutKeyDisplayString = "command + x";
        this.cutMenuItem.Size = new System.Drawing.Size(210, 22);
        this.cutMenuItem.Text = "切り取り(&T)";
        // 
        // copyMenuItem
        // 
        this.copyMenuItem.Name = "copyMenuItem";
        this.copyMenuItem.ShortcutKeyDisplayString = "command + c";
        this.copyMenuItem.Size = new System.Drawing.Size(210, 22);
        this.copyMenuItem.Text = "コピー(&C)";
        // 
        // pasteMenuItem
        // 
        this.pasteMenuItem.Name = "pasteMenuItem";
        this.pasteMenuItem.ShortcutKeyDisplayString = "command + v";
        this.pasteMenuItem.Size = new System.Drawing.Size(210, 22);
        this.pasteMenuItem.Text = "貼り付け(&P)";
        // 
        // styleSeparator
        // 
        this.styleSeparator.Name = "styleSeparator";
        this.styleSeparator.Size = new System.Drawing.Size(207, 6);
        // 
        // styleMenuItem
        // 
        this.styleMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.boldMenuItem,
        this.italicMenuItem,
        this.underlineMenuItem,
        this.strikeoutMenuItem});
        this.styleMenuItem.Name = "styleMenuItem";
        this.styleMenuItem.Size = new System.Drawing.Size(210, 22);
        this.styleMenuItem.Text = "スタイル(&Y)";
        // 
        // boldMenuItem
        // 
        this.boldMenuItem.Name = "boldMenuItem";
        this.boldMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
        this.boldMenuItem.Size = new System.Drawing.Size(158, 22);
        this.boldMenuItem.Text = "太字(&B)";
        // 
        // italicMenuItem
        // 
        this.italicMenuItem.Name = "italicMenuItem";
        this.italicMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
        this.italicMenuItem.Size = new System.Drawing.Size(158, 22);
        this.italicMenuItem.Text = "斜体(&I)";
        // 
        // underlineMenuItem
        // 
        this.underlineMenuItem.Name = "underlineMenuItem";
        this.underlineMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
        this.underlineMenuItem.Size = new System.Drawing.Size(158, 22);
        this.underlineMenuItem.Text = "下線(&U)";
        // 
        // strikeoutMenuItem
        // 
        this.strikeoutMenuItem.Name = "strikeoutMenuItem";
        this.strikeoutMenuItem.Size = new System.Drawing.Size(158, 22);
        this.strikeoutMenuItem.Text = "取り消し線(&S)";
        // 
        // fontMenuItem
        // 
        this.fontMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.standardFontMenuItem,
        this.gothicFontMenuItem,
        this.minchoFontMenuItem,
        this.osakaFontMenuItem,
        this.osakaMonoFontMenuItem,
        this.courierFontMenuItem,
        this.georgiaFontMenuItem,
        this.timesFontMenuItem,
        this.verdanaFontMenuItem,
        this.otherFontMenuItem});
        this.fontMenuItem.Name = "fontMenuItem";
        this.fontMenuItem.Size = new System.Drawing.Size(210, 22);
        this.fontMenuItem.Text = "フォント名(&N)";
        // 
        // standardFontMenuItem
        // 
        this.standardFontMenuItem.Name = "standardFontMenuItem";
        this.standardFontMenuItem.Size = new System.Drawing.Size(122, 22);
        this.standardFontMenuItem.Text = "標準";
        // 
        // gothicFontMenuItem
        // 
        this.gothicFontMenuItem.Name = "gothicFontMenuItem";
        this.gothicFontMenuItem.Size = new System.Drawing.Size(122, 22);
        this.gothicFontMenuItem.Text = "MSゴシック";
        // 
        // minchoFontMenuItem
        // 
        this.minchoFontMenuItem.Name = "minchoFontMenuItem";
        this.minchoFontMenuItem.Size = new System.Drawing.Size(122, 22);
        this.minchoFontMenuItem.Text = "MS明朝";
        // 
        // osakaFontMenuItem
        // 
        this.osakaFontMenuItem.Name = "osakaFontMenuItem";
        this.osakaFontMenuItem.Size = new System.Drawing.Size(122, 22);
        this.osakaFontMenuItem.Text = "Osaka";
        // 
        // osakaMonoFontMenuItem
        // 
        this.osakaMonoFontMenuItem.Name = "osakaMonoFontMenuItem";
        this.osakaMonoFontMenuItem.Size = new System.Drawing.Size(122, 22);
        this.osakaMonoFontMenuItem.Text = "Osaka固定幅";
        // 
        // courierFontMenuItem
        // 
        this.courierFontMenuItem.Name = "courierFontMenuItem";
        this.courierFontMenuItem.Size = new System.Drawing.Size(122, 22);
        this.courierFontMenuItem.Text = "Courier New";
        // 
        // georgiaFontMenuItem
        // 
        this.georgiaFontMenuItem.Name = "georgiaFontMenuItem";
        this.georgiaFontMenuItem.Size = new System.Drawing.Size(122, 22);
        this.georgiaFontMenuItem.Text = "Georgia";
        // 
        // timesFontMenuItem
        // 
        this.timesFontMenuItem.Name = "timesFontMenuItem";
        this.timesFontMenuItem.Size = new System.Drawing.Size(122, 22);
        this.timesFontMenuItem.Text = "Times New Roman";
        // 
        // verdanaFontMenuItem
        // 
        this.verdanaFontMenuItem.Name = "verdanaFontMenuItem";
        this.verdanaFontMenuItem.Size = new System.Drawing.Size(122, 22);
        this.verdanaFontMenuItem.Text = "Verdana";
        // 
        // otherFontMenuItem
        // 
        this.otherFontMenuItem.Name = "otherFontMenuItem";
        this.otherFontMenuItem.Size = new System.Drawing.Size(122, 22);
        this.otherFontMenuItem.Text = "その他(&O)";
        // 
        // directionMenuItem
        // 
        this.directionMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.leftMenuItem,
        this.centerMenuItem,
        this.rightMenuItem});
        this.directionMenuItem.Name = "directionMenuItem";
        this.directionMenuItem.Size = new System.Drawing.Size(210, 22);
        this.directionMenuItem.Text = "文字列の方向(&D)";
        // 
        // leftMenuItem
        // 
        this.leftMenuItem.Name = "leftMenuItem";
        this.leftMenuItem.Size = new System.Drawing.Size(131, 22);
        this.leftMenuItem.Text = "左横書き(&L)";
        // 
        // centerMenuItem
        // 
        this.centerMenuItem.Name = "centerMenuItem";
        this.centerMenuItem.Size = new System.Drawing.Size(131, 22);
        this.centerMenuItem.Text = "中央(&C)";
        // 
        // rightMenuItem
        // 
        this.rightMenuItem.Name = "rightMenuItem";
        this.rightMenuItem.Size = new System.Drawing.Size(131, 22);
        this.rightMenuItem.Text = "右横書き(&R)";
        // 
        // zoomMenuItem
        // 
        this.zoomMenuItem.Name = "zoomMenuItem";
        this.zoomMenuItem.Size = new System.Drawing.Size(210, 22);
        this.zoomMenuItem.Text = "文字列の拡大/縮小(&Z)";
        // 
        // findSeparator
        // 
        this.findSeparator.Name = "findSeparator";
        this.findSeparator.Size = new System.Drawing.Size(207, 6);
        // 
        // findMenuItem
        // 
        this.findMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.findReplaceMenuItem,
        this.findNextMenuItem,
        this.closeSeparator,
        this.closeMenuItem});
        this.findMenuItem.Name = "findMenuItem";
        this.findMenuItem.Size = new System.Drawing.Size(210, 22);
        this.findMenuItem.Text = "検索と置換(&F)";
        // 
        // findReplaceMenuItem
        // 
        this.findReplaceMenuItem.Name = "findReplaceMenuItem";
        this.findReplaceMenuItem.Size = new System.Drawing.Size(222, 22);
        this.findReplaceMenuItem.Text = "検索と置換(&F)...";
        // 
        // findNextMenuItem
        // 
        this.findNextMenuItem.Name = "findNextMenuItem";
        this.findNextMenuItem.Size = new System.Drawing.Size(222, 22);
        this.findNextMenuItem.Text = "次を検索";
        // 
        // closeSeparator
        // 
        this.closeSeparator.Name = "closeSeparator";
        this.closeSeparator.Size = new System.Drawing.Size(219, 6);
        // 
        // closeMenuItem
        // 
        this.closeMenuItem.Name = "closeMenuItem";
        this.closeMenuItem.Size = new System.Drawing.Size(222, 22);
        this.closeMenuItem.Text = "閉じる(&C)";
        // 
        // printSeparator
        // 
        this.printSeparator.Name = "printSeparator";
        this.printSeparator.Size = new System.Drawing.Size(207, 6);
        // 
        // printMenuItem
        // 
        this.printMenuItem.Name = "printMenuItem";
        this.printMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
        this.printMenuItem.Size = new System.Drawing.Size(210, 22);
        this.printMenuItem.Text = "印刷(&P)";
        // 
        // saveAsMenuItem
        // 
        this.saveAsMenuItem.Name = "saveAsMenuItem";
        this.saveAsMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
        this.saveAsMenuItem.Size = new System.Drawing.Size(210, 22);
        this.saveAsMenuItem.Text = "名前を付けて保存(&S)...";
        // 
        // saveSeparator
        // 
        this.saveSeparator.Name = "saveSeparator";
        this.saveSeparator.Size = new System.Drawing.Size(207, 6);
        // 
        // saveMenuItem
        // 
        this.saveMenuItem.Name = "saveMenuItem";
        this.saveMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
        this.saveMenuItem.Size = new System.Drawing.Size(210, 22);
        this.saveMenuItem.Text = "上書き保存(&E)";
        // 
        // imageList
        // 
        this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ept.ImageStream")));
        this.imageList.TransparentColor = System.Drawing.Color.Transparent;
        this.imageList.Images.SetKeyName(0, "Style.bmp");
        this.imageList.Images.SetKeyName(1, "New.bmp");
        this.imageList.Images.SetKeyName(2, "Replace.bmp");
        this.imageList.Images.SetKeyName(3, "Redo.bmp");
        this.imageList.Images.SetKeyName(4, "Undo.bmp");
        this.imageList.Images.SetKeyName(5, "Print.bmp");
        this.imageList.Images.SetKeyName(6, "UnIndent.bmp");
        this.imageList.Images.SetKeyName(7, "Paragraph.bmp");
        this.imageList.Images.SetKeyName(8, "Indent.bmp");
        this.imageList.Images.SetKeyName(9, "FillColor.bmp");
        this.imageList.Images.SetKeyName(10, "TextColor.bmp");
        this.imageList.Images.SetKeyName(11, "LineColor.bmp");
        this.imageList.Images.SetKeyName(12, "Center.bmp");
        this.imageList.Images.SetKeyName(13, "Right.bmp");
        this.imageList.Images.SetKeyName(14, "Left.bmp");
        this.imageList.Images.SetKeyName(15, "Text.bmp");
        this.imageList.Images.SetKeyName(16, "Font.bmp");
        this.imageList.Images.SetKeyName(17, "Finding.bmp");
        this.imageList.Images.SetKeyName(18, "Find.bmp");
        this.imageList.Images.SetKeyName(19, "Strikeout.bmp");
        this.imageList.Images.SetKeyName(20, "Underline.bmp");
        this.imageList.Images.SetKeyName(21, "Bold.bmp");
        this.imageList.Images.SetKeyName(22, "Italic.bmp");
        this.imageList.Images.SetKeyName(23, "Zoom.bmp");
        this.imageList.Images.SetKeyName(24, "FindNext.bmp");
        this.imageList.Images.SetKeyName(25, "FolderClosed.bmp");
        this.imageList.Images.SetKeyName(26, "Folder.bmp");
        this.imageList.Images.SetKeyName(27, "FileCreate.bmp");
        this.imageList.Images.SetKeyName(28, "File.bmp");
        this.imageList.Images.SetKeyName(29, "Drive.bmp");
        this.imageList.Images.SetKeyName(30, "Computer.bmp");
        this.imageList.Images.SetKeyName(31, "CDROM.bmp");
        this.imageList.Images.SetKeyName(32, "Cabinet.bmp");
        this.imageList.Images.SetKeyName(33, "Refresh.bmp");
        this.imageList.Images.SetKeyName(34, "OpenFile.bmp");
        this.imageList.Images.SetKeyName(35, "SaveFile.bmp");
        this.imageList.Images.SetKeyName(36, "Computer.ico");
        this.imageList.Images.SetKeyName(37, "Cabinet.ico");
        // 
        // richTextBox
        // 
        this.richTextBox.Location = new System.Drawing.Point(24, 32);
        this.richTextBox.Name = "richTextBox";
        this.richTextBox.Size = new System.Drawing.Size(100, 19);
        this.richTextBox.TabIndex = 9;
        this.richTextBox.Text = "";
        // 
        // pasteTextMenuItem
        // 
        this.pasteTextMenuItem.Name = "pasteTextMenuItem";
        this.pasteTextMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
        this.pasteTextMenuItem.Size = new System.Drawing.Size(210, 22);
        this.pasteTextMenuItem.Text = "貼り付け";
        // 
        // RichTextBoxEx
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.Controls.Add(this.richTextBox);
        this.Controls.Add(this.leftBorderPanel);
        this.Controls.Add(this.topBorderPanel);
        this.Controls.Add(this.rightBorderPanel);
        this.Controls.Add(this.bottomBorderPanel);
        this.Name = "RichTextBoxEx";
        this.contextMenu.ResumeLayout(false);
        this.ResumeLayout(false);

    }
}
