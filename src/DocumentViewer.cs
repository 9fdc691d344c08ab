/*
 * Provides three Windows Forms pieces: a viewer control that hosts a WebBrowser showing an HTML
 * string, a dialog for typing or picking an HTML file path, and a date picker with a fixed
 * Japanese date format. The viewer keeps the last HTML string it was given and draws an optional
 * one-pixel border in OnPaint from four stored colors. It offers copy, paste and save through a
 * context menu. Copy asks the browser's MSHTML document for its selection and runs the browser's
 * copy command, and paste copies first and then raises a paste-request event. Saving reads the
 * browser's current document stream, decodes it with the document's encoding and writes it to a
 * path chosen in a save dialog, raising start and completion events around the work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// [tool] ソースビューワー
/// </summary>
public sealed class DocumentViewer : TextUserControl
{
    /// <summary>
    /// Container that owns the context menu and image list, so Dispose can release them together.
    /// </summary>
    private IContainer components;
    private Panel panelLeft;
    private Panel panelTop;
    private Panel panelRight;
    private Panel panelBottom;
    private ContextMenuStrip contextMenuStrip1;
    private ToolStripMenuItem copyToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator1;
    private ImageList imageList1;
    private System.Windows.Forms.WebBrowser webBrowser;
    /// <summary>
    /// Source-save item; it runs Save_As.
    /// </summary>
    private ToolStripMenuItem saveToolStripMenuItem;
    /// <summary>
    /// Print-request item; the constructor removes it from the menu, and its click only raises the
    /// print-request event.
    /// </summary>
    private ToolStripMenuItem saveToolStripMenuItem1;
    private ToolStripMenuItem pasteToolStripMenuItem;

    /// <summary>
    /// Builds the child controls first, because every later step configures the panels, browser and
    /// menu that step creates.
    /// </summary>
    public DocumentViewer()
    {
        // ResizeRedraw repaints the whole control on every resize, so DrawBorder's right and
        // bottom lines follow the new size instead of leaving old lines behind.
        SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);

        Init_ComponentsVS();
        BackColor = System.Drawing.Color.White;
        this.Padding = new Padding(0);
        // The four panels are shrunk to one pixel and docked to the edges; SetBorderVisible below
        // hides them, so any visible border comes from DrawBorder.
        panelTop.Height = 1;
        panelLeft.Width = 1;
        panelRight.Width = 1;
        panelBottom.Height = 1;
        panelBottom.Dock = DockStyle.Bottom;
        panelRight.Dock = DockStyle.Right;
        panelTop.Dock = DockStyle.Top;
        panelLeft.Dock = DockStyle.Left;
        // Each setter stores the color for DrawBorder and copies it to the matching panel.
        SetTopColor(Color.SlateGray);
        SetLeftColor(Color.SlateGray);
        SetRightColor(Color.SlateGray);
        SetBottomColor(Color.SlateGray);
        // The flag already starts false, so this call changes no padding; it does hide the four
        // panels.
        SetBorderVisible(false);
        // Set directly rather than through TabLength, so no range check and no tab-stop message
        // happen during construction.
        m_tabLength = TABLEN_DEFAULT;
        webBrowser.Dock = DockStyle.Fill;
        webBrowser.ScriptErrorsSuppressed = true;
        // With the browser's own shortcuts off, Ctrl+C reaches the copy handler through
        // webBrowser_PreviewKeyDown instead.
        webBrowser.WebBrowserShortcutsEnabled = false;
        // Turning off the browser's built-in menu lets the ContextMenuStrip assigned below appear
        // in its place.
        webBrowser.IsWebBrowserContextMenuEnabled = false;
        this.BackColorChanged += RibbonProfessionalRendererColorTableBorderPanelCtrl_BackColorChanged;

        // Handlers are wired before images are set; the image step looks up keys registered in
        // Init_ComponentsVS, so both must follow it.
        do_InitializeGUI();
        do_UpdateGUI();
        this.ContextMenuStrip = contextMenuStrip1;
        webBrowser.ContextMenuStrip = contextMenuStrip1;
        // The print item is removed from the menu and also hidden and disabled, so the menu shows
        // copy, paste, the separator and the source-save item.
        contextMenuStrip1.Items.Remove(saveToolStripMenuItem1);
        saveToolStripMenuItem1.Visible = false;
        saveToolStripMenuItem1.Enabled = false;
        // Shows a resource page as starting content without touching m_documentHtml, which stays
        // null, so the first SetDocumentHtml with any non-null string replaces this page.
        webBrowser.DocumentText = Properties.Resources.element_void;
        webBrowser.PreviewKeyDown += webBrowser_PreviewKeyDown;
    }

    /// <summary>
    /// Disposes the container that owns the menu and image list, then lets the base class dispose
    /// the child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates every child control and sets its design-time position and size; the constructor then
    /// overrides much of this layout with docking.
    /// </summary>
    private void Init_ComponentsVS()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentViewer));
        panelLeft = new System.Windows.Forms.Panel();
        panelTop = new System.Windows.Forms.Panel();
        panelRight = new System.Windows.Forms.Panel();
        panelBottom = new System.Windows.Forms.Panel();
        // Passing components makes the container own the menu, so Dispose releases it.
        contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
        copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        saveToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
        saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        imageList1 = new System.Windows.Forms.ImageList(components);
        webBrowser = new System.Windows.Forms.WebBrowser();
        pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        // Layout is suspended while properties are set and resumed at the end, so the control lays
        // out once instead of after every change.
        contextMenuStrip1.SuspendLayout();
        this.SuspendLayout();
        // 
        // panelLeft
        // 
        panelLeft.Location = new System.Drawing.Point(3, 43);
        panelLeft.Name = "panelLeft";
        panelLeft.Size = new System.Drawing.Size(9, 63);
        panelLeft.TabIndex = 8;
        // 
        // panelTop
        // 
        panelTop.Location = new System.Drawing.Point(32, 3);
        panelTop.Name = "panelTop";
        panelTop.Size = new System.Drawing.Size(84, 12);
        panelTop.TabIndex = 7;
        // 
        // panelRight
        // 
        panelRight.Location = new System.Drawing.Point(139, 68);
        panelRight.Name = "panelRight";
        panelRight.Size = new System.Drawing.Size(9, 63);
        panelRight.TabIndex = 6;
        // 
        // panelBottom
        // 
        panelBottom.Location = new System.Drawing.Point(19, 135);
        panelBottom.Name = "panelBottom";
        panelBottom.Size = new System.Drawing.Size(84, 12);
        panelBottom.TabIndex = 5;
        // 
        // contextMenuStrip1
        // 
        contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            copyToolStripMenuItem,
            pasteToolStripMenuItem,
            toolStripSeparator1,
            saveToolStripMenuItem1,
            saveToolStripMenuItem});
        contextMenuStrip1.Name = "contextMenuStrip1";
        contextMenuStrip1.Size = new System.Drawing.Size(211, 120);
        // 
        // copyToolStripMenuItem
        // 
        copyToolStripMenuItem.Name = "copyToolStripMenuItem";
        copyToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl + C";
        copyToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
        copyToolStripMenuItem.Text = "コピー(&C)";
        // 
        // toolStripSeparator1
        // 
        toolStripSeparator1.Name = "toolStripSeparator1";
        toolStripSeparator1.Size = new System.Drawing.Size(207, 6);
        // 
        // saveToolStripMenuItem1
        // 
        saveToolStripMenuItem1.Name = "saveToolStripMenuItem1";
        saveToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
        saveToolStripMenuItem1.Size = new System.Drawing.Size(210, 22);
        saveToolStripMenuItem1.Text = "保存(&S)";
        // 
        // saveToolStripMenuItem
        // 
        saveToolStripMenuItem.Name = "saveToolStripMenuItem";
        saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
        saveToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
        saveToolStripMenuItem.Text = "ソースを保存(&E)";
        // 
        // imageList1
        // 
        imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
        imageList1.TransparentColor = System.Drawing.Color.Transparent;
        imageList1.Images.SetKeyName(0, "张1.uh.16x16_32.ico");
        imageList1.Images.SetKeyName(1, "サンプルかえる.un.16x16_32.ico");
        imageList1.Images.SetKeyName(2, "ﾐｸとﾊｸ.un.16x16_32.ico");
        imageList1.Images.SetKeyName(3, "ﾊｸかえるくん.un.16x16_32.ico");
        imageList1.Images.SetKeyName(4, "ﾊｸかえるﾐｸ.un.16x16_32.ico");
        imageList1.Images.SetKeyName(5, "ﾊｸと枸九3号.un.16x16_32.ico");
        imageList1.Images.SetKeyName(6, "ﾋﾞﾊｲﾝﾄﾞかえﾐｸ.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(7, "ﾋﾞﾊｲﾝﾄﾞﾊｸかえﾐｸ.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(8, "ﾋﾞﾊｲﾝﾄﾞｺﾞﾙｰｼﾞ.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(9, "ﾋﾞﾊｲﾝﾄﾞｺﾞﾙｶﾞ.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(10, "一茶83.un.16x16_32.ico");
        imageList1.Images.SetKeyName(11, "一茶仙人かえる.un.16x16_32.ico");
        imageList1.Images.SetKeyName(12, "仙人ﾊｸかえるﾐｸ.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(13, "仙人ﾐｸﾊｸかえる.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(14, "熊猫ﾐｸﾊｸかえる.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(15, "熊猫ﾐｸかえるﾊｸ.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(16, "出島3代目.un.16x16_32.ico");
        imageList1.Images.SetKeyName(17, "忍者193.un.16x16_32.ico");
        imageList1.Images.SetKeyName(18, "忍者203.un.16x16_32.ico");
        imageList1.Images.SetKeyName(19, "忍者207.un.16x16_32.ico");
        imageList1.Images.SetKeyName(20, "熊猫かえる仙人ﾐｸﾊｸ.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(21, "熊猫かえる仙人ﾊｸﾐｸ.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(22, "熊猫かえる1.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(23, "熊猫かえる2.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(24, "熊猫かえる3.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(25, "熊猫ﾐｸ1.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(26, "熊猫ﾐｸ2.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(27, "熊猫ﾐｸ3.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(28, "熊猫ﾐｸ4.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(29, "熊猫ﾊｸ1.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(30, "熊猫ﾊｸ2.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(31, "熊猫ﾊｸ31.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(32, "熊猫ﾊｸ4.ic.16x16_32.ico");
        imageList1.Images.SetKeyName(33, "SQL1.png");
        imageList1.Images.SetKeyName(34, "html.png");
        // 
        // webBrowser
        // 
        webBrowser.Location = new System.Drawing.Point(28, 24);
        webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
        webBrowser.Name = "webBrowser";
        webBrowser.Size = new System.Drawing.Size(96, 92);
        webBrowser.TabIndex = 9;
        // 
        // pasteToolStripMenuItem
        // 
        pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
        pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
        pasteToolStripMenuItem.Size = new System.Drawing.Size(210, 22);
        pasteToolStripMenuItem.Text = "貼り付け(&V)";
        // 
        // DocumentViewer
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        // The browser is added before the edge panels, so the panels dock first and the browser
        // fills the area they leave.
        this.Controls.Add(this.webBrowser);
        this.Controls.Add(this.panelLeft);
        this.Controls.Add(this.panelTop);
        this.Controls.Add(this.panelRight);
        this.Controls.Add(this.panelBottom);
        this.Name = "DocumentViewer";
        contextMenuStrip1.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    /// <summary>
    /// WebBrowser コントロール
    /// </summary>
    internal System.Windows.Forms.WebBrowser GetBrowser()
    {
        // Returns the hosted browser itself, so callers can read or drive it directly.
        return this.webBrowser;
    }

    public Color GetTopColor()
    {
        return m_borderTopColor;
    }

    /// <summary>
    /// Color.Empty is stored as black, so after any set GetTopColor never returns Color.Empty;
    /// SetTopColor(Color.Empty) draws a black top line.
    /// </summary>
    public void SetTopColor(Color value)
    {
        if (Color.Empty == value)
        {
            m_borderTopColor = Color.Black;
        }
        else
        {
            m_borderTopColor = value;
        }
        panelTop.BackColor = m_borderTopColor;
    }

    public Color GetLeftColor()
    {
        return m_borderLeftColor;
    }

    /// <summary>
    /// Same rule as SetTopColor for the left edge: Color.Empty becomes black and the panel mirrors
    /// the stored color.
    /// </summary>
    public void SetLeftColor(Color value)
    {
        if (Color.Empty == value)
        {
            m_borderLeftColor = Color.Black;
        }
        else
        {
            m_borderLeftColor = value;
        }
        panelLeft.BackColor = m_borderLeftColor;
    }

    public Color GetRightColor()
    {
        return m_borderRightColor;
    }

    /// <summary>
    /// Same rule for the right edge: Color.Empty becomes black before it is stored and copied to
    /// the panel.
    /// </summary>
    public void SetRightColor(Color value)
    {
        if (Color.Empty == value)
        {
            m_borderRightColor = Color.Black;
        }
        else
        {
            m_borderRightColor = value;
        }
        panelRight.BackColor = m_borderRightColor;
    }

    public Color GetBottomColor()
    {
        return m_borderBottomColor;
    }

    /// <summary>
    /// Same rule for the bottom edge: Color.Empty becomes black before it is stored and copied to
    /// the panel.
    /// </summary>
    public void SetBottomColor(Color value)
    {
        if (Color.Empty == value)
        {
            m_borderBottomColor = Color.Black;
        }
        else
        {
            m_borderBottomColor = value;
        }
        panelBottom.BackColor = m_borderBottomColor;
    }

    public bool IsBorderVisible()
    {
        return m_isCustomBorderVisible;
    }

    public void SetBorderVisible(bool value)
    {
        // Padding of 1 leaves a one-pixel ring around the docked browser where DrawBorder's lines
        // stay visible; padding 0 lets the browser cover the whole client area. The repaint runs
        // only when the flag changes.
        if (value != m_isCustomBorderVisible)
        {
            m_isCustomBorderVisible = value;
            if (m_isCustomBorderVisible)
            {
                this.Padding = new Padding(1);
            }
            else
            {
                this.Padding = new Padding(0);
            }
            this.Invalidate();
        }
        // Runs on every call, whatever value is passed, so the edge panels stay hidden and only
        // the painted lines show.
        this.panelBottom.Visible =
            this.panelRight.Visible =
            this.panelTop.Visible =
            this.panelLeft.Visible = false;
    }

    public int GetTabSpaces()
    {
        // Returns the stored length, which is 4 until TabLength is set.
        return m_tabLength;
    }

    /// <summary>
    /// Write-only property; read the current value through GetTabSpaces.
    /// </summary>
    [Category("Appearance")]
    [DefaultValue(TABLEN_DEFAULT)]
    [Description("タブ文字のスペース文字数を取得または設定します。")]
    [Localizable(true)]
    public int TabLength
    {
        set
        {
            // Accepts 2 through 16 inclusive; 1 or 17 throws ArgumentException with the resource
            // message and leaves the stored length as it was.
            if (value < TABLEN_MIN || TABLEN_MAX < value)
            {
                string err = string.Format(Properties.Resources.InvalidTabLength, value);
                throw new ArgumentException(err);
            }
            m_tabLength = value;
            // Multiplies by 4 because EM_SETTABSTOPS measures in dialog units, four per average
            // character width; a length of 4 sends 16.
            SetBrowserOption(m_tabLength * 4);
        }
    }

    /// <summary>
    /// 表示中の HTML ドキュメント
    /// </summary>
    internal string GetDocumentHtml()
    {
        // Returns the last string passed to SetDocumentHtml, not what the browser shows; it is
        // null while the constructor's resource page is displayed.
        return m_documentHtml;
    }

    /// <summary>
    /// 表示する HTML ドキュメント
    /// </summary>
    internal void SetDocumentHtml(string value)
    {
        // Assigns to the browser only when the string differs, so setting the same HTML twice does
        // not reload the page.
        if (m_documentHtml != value)
        {
            m_documentHtml = value;
            this.webBrowser.DocumentText = m_documentHtml;
        }
    }

    /// <summary>
    /// 保存開始イベントの登録
    /// </summary>
    internal void AddSaveStartingHandler(EventHandler value)
    {
        // Reads the current delegate, builds a combined one, and swaps it in only if the field
        // still holds what was read; if another thread changed it meanwhile, CompareExchange
        // returns the newer value and the loop retries from it.
        EventHandler handler = m_eventSaveStarting;
        EventHandler comparand;
        do
        {
            comparand = handler;
            EventHandler value2 = (EventHandler)System.Delegate.Combine(comparand, value);
            handler = System.Threading.Interlocked.CompareExchange(ref m_eventSaveStarting, value2, comparand);
        } while (handler != comparand);
    }

    /// <summary>
    /// 保存開始イベントの解除
    /// </summary>
    internal void RemoveSaveStartingHandler(EventHandler value)
    {
        // Same retry loop as adding; Delegate.Remove returns the list unchanged when value is not
        // in it and yields null once the last handler goes, which the raise sites test for.
        EventHandler handler = m_eventSaveStarting;
        EventHandler comparand;
        do
        {
            comparand = handler;
            EventHandler value2 = (EventHandler)System.Delegate.Remove(comparand, value);
            handler = System.Threading.Interlocked.CompareExchange(ref m_eventSaveStarting, value2, comparand);
        } while (handler != comparand);
    }

    /// <summary>
    /// 保存完了イベントの登録
    /// </summary>
    internal void AddSaveCompletedHandler(EventHandler value)
    {
        // Same compare-and-swap loop as AddSaveStartingHandler, applied to the save-completed
        // field.
        EventHandler handler = m_eventSaveCompleted;
        EventHandler comparand;
        do
        {
            comparand = handler;
            EventHandler value2 = (EventHandler)System.Delegate.Combine(comparand, value);
            handler = System.Threading.Interlocked.CompareExchange(ref m_eventSaveCompleted, value2, comparand);
        } while (handler != comparand);
    }

    /// <summary>
    /// 保存完了イベントの解除
    /// </summary>
    internal void RemoveSaveCompletedHandler(EventHandler value)
    {
        // Same removal loop as RemoveSaveStartingHandler, applied to the save-completed field.
        EventHandler handler = m_eventSaveCompleted;
        EventHandler comparand;
        do
        {
            comparand = handler;
            EventHandler value2 = (EventHandler)System.Delegate.Remove(comparand, value);
            handler = System.Threading.Interlocked.CompareExchange(ref m_eventSaveCompleted, value2, comparand);
        } while (handler != comparand);
    }

    /// <summary>
    /// 貼り付け要求イベントの登録
    /// </summary>
    internal void AddPasteRequestedHandler(EventHandler value)
    {
        // Same compare-and-swap loop, applied to the paste-request field that
        // pasteToolStripMenuItem_Click raises.
        EventHandler handler = m_eventPasteRequested;
        EventHandler comparand;
        do
        {
            comparand = handler;
            EventHandler value2 = (EventHandler)System.Delegate.Combine(comparand, value);
            handler = System.Threading.Interlocked.CompareExchange(ref m_eventPasteRequested, value2, comparand);
        } while (handler != comparand);
    }

    /// <summary>
    /// 貼り付け要求イベントの解除
    /// </summary>
    internal void RemovePasteRequestedHandler(EventHandler value)
    {
        // Same removal loop, applied to the paste-request field.
        EventHandler handler = m_eventPasteRequested;
        EventHandler comparand;
        do
        {
            comparand = handler;
            EventHandler value2 = (EventHandler)System.Delegate.Remove(comparand, value);
            handler = System.Threading.Interlocked.CompareExchange(ref m_eventPasteRequested, value2, comparand);
        } while (handler != comparand);
    }

    /// <summary>
    /// Paints only the background and the optional border; the docked browser draws its own content
    /// on top.
    /// </summary>
    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
    {
        DrawBorder(e);
    }

    private void RibbonProfessionalRendererColorTableBorderPanelCtrl_BackColorChanged(object sender, EventArgs e)
    {
    }

    private void webBrowser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
        // Because browser shortcuts are disabled, this is where Ctrl+C becomes a copy; any
        // exception here is discarded so a keypress never surfaces an error.
        try
        {
            if (e.Control && Keys.C == e.KeyCode)
            {
                copyToolStripMenuItem_Click(this, e);
            }
        }
        catch { }
    }

    private void DrawBorder(PaintEventArgs e)
    {
        Rectangle borderRect = this.ClientRectangle;

        // A control with zero width or height has nothing to draw.
        if (borderRect.Width <= 0 || borderRect.Height <= 0)
        {
            return;
        }

        Graphics g = e.Graphics;
        int x = borderRect.X;
        int y = borderRect.Y;
        int w = borderRect.Width;
        int h = borderRect.Height;
        // Lines sit on pixel coordinates, so the last column and row are Width-1 and Height-1; a
        // 100 by 50 client puts the right line at x 99 and the bottom line at y 49.
        int x2 = w - 1;
        int y2 = h - 1;

        // The whole client area is filled with BackColor first, so the padding ring shows the back
        // color when the border is off.
        using (System.Drawing.Brush backgroundBrush = new SolidBrush(this.BackColor))
        {
            g.FillRectangle(backgroundBrush, borderRect);
        }

        // Each edge gets its own pen so the four sides can differ in color; each pen is disposed
        // right after its line is drawn.
        if (m_isCustomBorderVisible)
        {
            using (System.Drawing.Pen p1 = new System.Drawing.Pen(m_borderLeftColor))
            {
                g.DrawLine(p1, x, y, x, y2);
            }
            using (System.Drawing.Pen p2 = new System.Drawing.Pen(m_borderTopColor))
            {
                g.DrawLine(p2, x, y, x2, y);
            }
            using (System.Drawing.Pen p3 = new System.Drawing.Pen(m_borderRightColor))
            {
                g.DrawLine(p3, x2, y, x2, y2);
            }
            using (System.Drawing.Pen p4 = new System.Drawing.Pen(m_borderBottomColor))
            {
                g.DrawLine(p4, x, y2, x2, y2);
            }
        }
    }

    /// <summary>
    /// スペースの入るタブ文字
    /// </summary>
    internal void SetBrowserOption(int len)
    {
        // 203 is the Win32 EM_SETTABSTOPS message; wParam 1 means the array holds one value that
        // is used as the spacing between every tab stop.
        const int EM_SETTABSTOPS = 203;
        // Reading Handle creates the browser's window if it does not exist yet.
        IntPtr h = webBrowser.Handle;
        SendMessage(h, EM_SETTABSTOPS, 1, new int[] { len });
    }

    /// <summary>
    /// 印刷要求イベントの登録
    /// </summary>
    internal void AddPrintRequestedHandler(EventHandler value)
    {
        EventHandler handler = m_eventPrintRequested;
        EventHandler comparand;
        do
        {
            comparand = handler;
            EventHandler value2 = (EventHandler)System.Delegate.Combine(comparand, value);
            handler = System.Threading.Interlocked.CompareExchange(ref m_eventPrintRequested, value2, comparand);
        } while (handler != comparand);
    }

    /// <summary>
    /// 印刷要求イベントの解除
    /// </summary>
    internal void RemovePrintRequestedHandler(EventHandler value)
    {
        EventHandler handler = m_eventPrintRequested;
        EventHandler comparand;
        do
        {
            comparand = handler;
            EventHandler value2 = (EventHandler)System.Delegate.Remove(comparand, value);
            handler = System.Threading.Interlocked.CompareExchange(ref m_eventPrintRequested, value2, comparand);
        } while (handler != comparand);
    }

    /// <summary>
    /// GUI初期化
    /// </summary>
    private void do_InitializeGUI()
    {
        contextMenuStrip1.Opening += contextMenuStrip1_Opening;
        copyToolStripMenuItem.Click += copyToolStripMenuItem_Click;
        saveToolStripMenuItem1.Click += saveToolStripMenuItem1_Click;
        // The source-save item runs Save_As; the print item only raises the print-request event.
        saveToolStripMenuItem.Click += Save_As;
        pasteToolStripMenuItem.Click += pasteToolStripMenuItem_Click;
    }

    /// <summary>
    /// GUI更新
    /// </summary>
    private void do_UpdateGUI()
    {
        // Images are fetched by key; a key missing from imageList1 returns null and the item then
        // shows no image.
        copyToolStripMenuItem.Image = imageList1.Images["张1.uh.16x16_32.ico"];
        saveToolStripMenuItem.Image = imageList1.Images["html.png"];
        saveToolStripMenuItem1.Image = imageList1.Images["ﾊｸと枸九3号.un.16x16_32.ico"];
    }

    /// <summary>
    /// イベント処理GUI
    /// </summary>
    private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
    }

    /// <summary>
    /// コピー
    /// </summary>
    private void copyToolStripMenuItem_Click(object sender, EventArgs e)
    {
        try
        {
            // The wait cursor is reset in finally, so it comes back even when copying throws and
            // the error dialog is shown.
            this.Cursor = Cursors.WaitCursor;
            Code_Copy(sender, e);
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
    /// 印刷要求を通知
    /// </summary>
    private void saveToolStripMenuItem1_Click(object sender, EventArgs e)
    {
        try
        {
            // Raised only when at least one handler is attached; with none, choosing the item does
            // nothing, and errors from handlers are shown rather than passed up.
            if (m_eventPrintRequested != null)
            {
                m_eventPrintRequested(this, e);
            }
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
    }

    /// <summary>
    /// 貼り付け
    /// </summary>
    private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            // The selection is copied to the clipboard first, and the paste request is raised only
            // when that copy ran, so handlers can read the clipboard. With a control selection
            // nothing is copied and no event is raised.
            bool copied = Code_Copy(sender, e);
            if (copied && m_eventPasteRequested != null)
            {
                m_eventPasteRequested(sender, e);
            }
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
    /// ソースを保存
    /// </summary>
    private void Save_As(object sender, EventArgs e)
    {
        try
        {
            // Raised before the wait cursor and before any reading, so handlers run ahead of the
            // file work.
            if (m_eventSaveStarting != null)
            {
                m_eventSaveStarting(this, e);
            }
            this.Cursor = Cursors.WaitCursor;

            // Reads the bytes of the document the browser holds, not m_documentHtml.
            byte[] byteData = new byte[webBrowser.DocumentStream.Length];
            webBrowser.DocumentStream.Read(byteData,
                                 0,
                                 ((int)webBrowser.DocumentStream.Length));

            string eTextEncoding = webBrowser.Document.Encoding;
            // Decodes with the document's own encoding name, and the write below uses the same
            // encoding, so the saved file keeps it.
            string eText = System.Text.Encoding.GetEncoding(eTextEncoding).GetString(byteData);

            // An empty document ends here without a dialog; finally still restores the cursor and
            // raises save-completed.
            if (eText.Length == 0)
            {
                return;
            }

            string eExt = AppConstants.HtmlFileFilter;

            string eFilePath = AppUtilities.ShowSaveDialog(eExt, this);
            // An empty path from the dialog is treated as cancel; the completed event still fires
            // from finally.
            if (eFilePath.Length == 0)
            {
                return;
            }
            File.WriteAllText(eFilePath, eText, System.Text.Encoding.GetEncoding(eTextEncoding));
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            // Runs on every exit: success, cancel, empty document or error. Handlers that reacted
            // to save-started therefore always receive save-completed.
            this.Cursor = Cursors.Default;
            if (m_eventSaveCompleted != null)
            {
                m_eventSaveCompleted(this, e);
            }
        }

    }

    /// <summary>
    /// Returns true when the copy command was issued and false when the selection is a control.
    /// </summary>
    private bool Code_Copy(object sender, EventArgs e)
    {
        // Casts the DOM to the MSHTML HTMLDocument interop type to reach its selection object.
        object objHTMLDocument2Disp = webBrowser.Document.DomDocument;
        var doc = ((mshtml.HTMLDocument)(objHTMLDocument2Disp));

        // MSHTML reports None, Text or Control here; upper-casing makes the compare
        // case-insensitive. Only a control selection skips the copy, so even an empty selection
        // issues it and returns true.
        string TextType = doc.selection.type;
        TextType = TextType.ToUpper();
        if (TextType != "CONTROL")
        {
            webBrowser.Document.ExecCommand("copy", false, null);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Win32 SendMessage with the int array marshalled as the lParam pointer; SetBrowserOption is
    /// its only caller.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("User32.dll")]
    private static extern IntPtr SendMessage(
        IntPtr hWnd, int msg, int wParam, int[] lParam);

    #region フィールド

    /// <summary>
    /// Default, minimum and maximum tab length in characters; the TabLength setter enforces the
    /// bounds.
    /// </summary>
    private const int TABLEN_DEFAULT = 4;
    private const int TABLEN_MIN = 2;
    private const int TABLEN_MAX = 16;

    #region 一時: ユーザー定義コントロールテンプレート用

    /// <summary>
    /// Edge colors read by DrawBorder; the setters store black in place of Color.Empty.
    /// </summary>
    private Color m_borderTopColor;
    private Color m_borderLeftColor;
    private Color m_borderRightColor;
    private Color m_borderBottomColor;
    /// <summary>
    /// Starts false, so no border is drawn until SetBorderVisible(true).
    /// </summary>
    private bool m_isCustomBorderVisible;
    private int m_tabLength;

    #endregion 一時: ユーザー定義コントロールテンプレート用

    /// <summary>
    /// Last HTML passed to SetDocumentHtml; null until the first call.
    /// </summary>
    private string m_documentHtml;
    /// <summary>
    /// Delegate fields behind the add and remove methods; each is null while no handler is
    /// attached.
    /// </summary>
    private EventHandler m_eventSaveStarting;
    private EventHandler m_eventSaveCompleted;
    private EventHandler m_eventPasteRequested;
    private EventHandler m_eventPrintRequested;

    #endregion フィールド
} // End of Class

/// <summary>
/// [tool] URL 入力ダイアログ
/// </summary>
public sealed class UrlInputDialog : OkCancelDialog
{
    private IContainer components;
    private System.Windows.Forms.TextBox txb_filename;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button btn_filename;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private DelayedToolTip toolTip1;

    public UrlInputDialog()
    {
        // Builds the controls first, then turns on URL autocomplete for the text box and wires the
        // file button and the load handler.
        Init_ComponentsVS();
        txb_filename.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        // AllUrl draws suggestions from both the history list and the recently used list.
        txb_filename.AutoCompleteSource = AutoCompleteSource.AllUrl;
        btn_filename.Click += new EventHandler(btn_filename_Click);
        this.Load += new EventHandler(dialog_FileOpenIndexPage_Load);
    }

    /// <summary>
    /// 入力された URL
    /// </summary>
    internal string GetUrl()
    {
        // Returns the text box contents exactly as typed or filled by the file button, with no
        // checks; it may be empty.
        return txb_filename.Text;
    }

    /// <summary>
    /// ロード
    /// </summary>
    private void dialog_FileOpenIndexPage_Load(
        object sender,
        EventArgs e)
    {
        // In the designer the tooltip text and icon load are skipped.
        if (this.DesignMode == true)
        {
            return;
        }

        try
        {
            toolTip1.SetToolTip(btn_filename, "ファイルを選ぶ");
            // A failure here is shown to the user but leaves the dialog usable, only without the
            // icon or tooltip.
            btn_filename.Image = ImageListHost.LoadBitmapFromName("folder_open_16x16");
        }
        catch (Exception xcp)
        {
            AppUtilities.ShowError(this, xcp);
        }
    }

    /// <summary>
    /// ファイルを選ぶ
    /// </summary>
    private void btn_filename_Click(
        object sender,
        EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                // An empty string means nothing was chosen; the text box is then left as it was,
                // and finally still resets the cursor.
                string fileName = AppUtilities.ShowOpenDialog(AppConstants.HtmlFileFilter, this);
                if (fileName.Length == 0)
                {
                    return;
                }
                txb_filename.Text = fileName;
            }
            catch { }
        }
        catch (Exception xcp)
        {
            AppUtilities.ShowError(this, xcp);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void Init_ComponentsVS()
    {
        txb_filename = new System.Windows.Forms.TextBox();
        label2 = new System.Windows.Forms.Label();
        btn_filename = new System.Windows.Forms.Button();
        label3 = new System.Windows.Forms.Label();
        label4 = new System.Windows.Forms.Label();
        toolTip1 = new DelayedToolTip();
        this.SuspendLayout();
        // 
        // cancelButton
        // 
        cancelButton.Location = new System.Drawing.Point(386, 124);
        cancelButton.TabIndex = 7;
        // 
        // okButton
        // 
        okButton.Location = new System.Drawing.Point(8, 124);
        okButton.TabIndex = 6;
        // 
        // buttonSeparator
        // 
        buttonSeparator.Location = new System.Drawing.Point(4, 116);
        buttonSeparator.Size = new System.Drawing.Size(466, 2);
        buttonSeparator.TabIndex = 5;
        // 
        // txb_filename
        // 
        txb_filename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        txb_filename.Location = new System.Drawing.Point(12, 84);
        txb_filename.Name = "txb_filename";
        txb_filename.Size = new System.Drawing.Size(424, 19);
        txb_filename.TabIndex = 3;
        // 
        // label2
        // 
        label2.Location = new System.Drawing.Point(12, 64);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(164, 20);
        label2.TabIndex = 2;
        label2.Text = "AddExcel.vbs";
        label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // btn_filename
        // 
        btn_filename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        btn_filename.Location = new System.Drawing.Point(436, 76);
        btn_filename.Name = "btn_filename";
        btn_filename.Size = new System.Drawing.Size(28, 28);
        btn_filename.TabIndex = 4;
        btn_filename.UseVisualStyleBackColor = true;
        // 
        // label3
        // 
        label3.Location = new System.Drawing.Point(8, 8);
        label3.Name = "label3";
        label3.Size = new System.Drawing.Size(460, 20);
        label3.TabIndex = 0;
        label3.Text = "HTMLファイル";
        label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // label4
        // 
        label4.Location = new System.Drawing.Point(8, 32);
        label4.Name = "label4";
        label4.Size = new System.Drawing.Size(460, 20);
        label4.TabIndex = 1;
        label4.Text = "indexにしてください！";
        label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // toolTip1
        // 
        toolTip1.AutoPopDelay = 5000;
        toolTip1.InitialDelay = 500;
        toolTip1.ReshowDelay = 100;
        // 
        // dialog_FileOpenIndexPage
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(474, 160);
        this.Controls.Add(txb_filename);
        this.Controls.Add(label4);
        this.Controls.Add(label2);
        this.Controls.Add(btn_filename);
        this.Controls.Add(label3);
        this.Name = "dialog_FileOpenIndexPage";
        this.Text = "タイトル";
        // Each SetChildIndex moves a control to the front, so the last one called, txb_filename,
        // ends frontmost and okButton ends furthest back of these eight.
        this.Controls.SetChildIndex(this.okButton, 0);
        this.Controls.SetChildIndex(this.cancelButton, 0);
        this.Controls.SetChildIndex(this.buttonSeparator, 0);
        this.Controls.SetChildIndex(label3, 0);
        this.Controls.SetChildIndex(btn_filename, 0);
        this.Controls.SetChildIndex(label2, 0);
        this.Controls.SetChildIndex(label4, 0);
        this.Controls.SetChildIndex(txb_filename, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
} // End of Class

/// <summary>
/// [tool] 日付&lt;xx付&gt;カレンダーコントロール
/// </summary>
public sealed class CustomDatePicker : DateTimePicker
{
    private IContainer components;

    public CustomDatePicker()
    {
        InitializeComponent();
        // Year, month and day with Japanese unit characters and the abbreviated weekday in
        // parentheses; the pattern takes effect only because Format is set to Custom next.
        CustomFormat = "yyyy年MM月dd日(ddd)";

        // Set the format.
        Format = DateTimePickerFormat.Custom;

        // IMEを無効にする
        this.ImeMode = System.Windows.Forms.ImeMode.Disable;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates only the container that Dispose releases; nothing is added to it here.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
    }
} // End of Class
