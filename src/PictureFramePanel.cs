/*
 * Shows one image inside a white, scrollable inner panel and paints an optional one-pixel border
 * around it, with a right-click menu for switching between zoom and actual size, copying to the
 * clipboard and saving to a file. The constructor builds the child controls through
 * InitializeComponent, then sizes and docks the four edge panels, applies the default colors,
 * wires the menu handlers and detaches the print item. SetImage stores the image in the image
 * field and in the PictureBox, and the menu handlers read it back from the PictureBox. The visible
 * border comes from DrawFrame in OnPaint, which uses the color fields and border_Enable, while the
 * edge panels stay hidden. Callers subscribe to saving, saved, copied and print-requested
 * notifications through Add/Remove methods that update the delegate fields with a compare-and-swap
 * loop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// イメージパネルコントロールクラス。
/// </summary>
public sealed class PictureFramePanel
    : TextUserControl
{
    /// <summary>
    /// EM_SETTABSTOPS メッセージ。
    /// </summary>
    private const int EM_SETTABSTOPS = 0xCB;
    /// <summary>
    /// 部品コンテナ。
    /// </summary>
    private IContainer
        components;
    /// <summary>
    /// 枠コントロール(上)。
    /// </summary>
    private Panel
        panel_Top;
    /// <summary>
    /// 枠コントロール(右)。
    /// </summary>
    private Panel
        panel_Right;
    /// <summary>
    /// 枠コントロール(左)。
    /// </summary>
    private Panel
        panel_Left;
    /// <summary>
    /// 枠コントロール(下)。
    /// </summary>
    private Panel
        panel_Bottom;
    /// <summary>
    /// コンテキストメニュー。
    /// </summary>
    private ContextMenuStrip
        contextMenuStrip;
    /// <summary>
    /// [拡大縮小]アイテム。
    /// </summary>
    private ToolStripMenuItem
        menuItem_ChangeSize;
    /// <summary>
    /// セパレータ1。
    /// </summary>
    private ToolStripSeparator
        separator1;
    /// <summary>
    /// イメージリスト。
    /// </summary>
    private ImageList
        imageList;
    /// <summary>
    /// パネルコントロール。
    /// </summary>
    private Panel
        panel;
    /// <summary>
    /// ピクチャボックスコントロール。
    /// </summary>
    private PictureBox
        pictureBox;
    /// <summary>
    /// [クリップボードへコピー]アイテム。
    /// </summary>
    private ToolStripMenuItem
        menuItem_CopyToClip;
    /// <summary>
    /// [印刷]アイテム。
    /// </summary>
    private ToolStripMenuItem
        menuItem_Print;
    /// <summary>
    /// [画像ファイルに名前をつけて保存]アイテム。
    /// </summary>
    private ToolStripMenuItem
        menuItem_SaveAs;
    /// <summary>
    /// 枠の色(上)。
    /// </summary>
    private Color
        color_Top;
    /// <summary>
    /// 枠の色(右)。
    /// </summary>
    private Color
        color_Right;
    /// <summary>
    /// 枠の色(左)。
    /// </summary>
    private Color
        color_Left;
    /// <summary>
    /// 枠の色(下)。
    /// </summary>
    private Color
        color_Bottom;
    /// <summary>
    /// 枠が有効か。
    /// </summary>
    private bool
        border_Enable;
    /// <summary>
    /// タブ文字のスペース文字数。
    /// </summary>
    private int
        tabLength;
    /// <summary>
    /// 内包するイメージ。
    /// </summary>
    private Image
        image;
    /// <summary>
    /// 画像保存開始イベント。
    /// </summary>
    private EventHandler
        Event_SavingImage;
    /// <summary>
    /// 画像保存終了イベント。
    /// </summary>
    private EventHandler
        Event_SavedImage;
    /// <summary>
    /// クリップボードへのコピー完了イベント。
    /// </summary>
    private EventHandler
        Event_CopiedImage;
    /// <summary>
    /// 印刷要求イベント。
    /// </summary>
    private EventHandler
        Event_PrintRequested;
    /// <summary>
    /// ウィンドウにメッセージを送る。
    /// </summary>
    /// <param name="hWnd">ウィンドウハンドル</param>
    /// <param name="nMsg">メッセージ</param>
    /// <param name="nArgs">配列の要素数</param>
    /// <param name="aArgs">引数の配列</param>
    /// <returns>メッセージの処理結果</returns>
    [DllImport("user32.dll")]
    private static extern IntPtr SendMessage(
        IntPtr hWnd, int nMsg, int nArgs, int[] aArgs);

    /// <summary>
    /// [PUBLIC]コンストラクタ。
    /// </summary>
    public PictureFramePanel()
    {
        // ResizeRedraw makes any size change repaint the whole client area, so the right and
        // bottom border lines drawn by DrawFrame move with the edge instead of leaving stale lines
        // behind.
        SetStyle(ControlStyles.ResizeRedraw, true /* ON */);
        /*
         * このメソッドは、Visual Studio で生成されたコードです。
         */
        InitializeComponent();

        // 背景色を白に設定
        this.BackColor = Color.White;
        // The inner panel and PictureBox get the same white as the control, so the area around a
        // small or absent image matches the background.
        this.panel.BackColor = Color.White;
        this.pictureBox.BackColor = Color.White;

        // デフォルトのパディングを除去
        this.Padding = new Padding(0);

        /*
         * 枠のサイズ
         */
        this.panel_Top.Height = 1;  // 水平線
        // Each edge panel is one pixel thick and docked to its side; SetBorderVisible, called
        // below, hides all four, so the border that is actually seen is painted by DrawFrame.
        this.panel_Right.Width = 1;   // 垂線
        this.panel_Left.Width = 1;   // 垂線
        this.panel_Bottom.Height = 1;   // 水平線
        this.panel_Bottom.Dock = DockStyle.Bottom; // 下
        this.panel_Right.Dock = DockStyle.Right; // 右
        this.panel_Top.Dock = DockStyle.Top;    // 上
        this.panel_Left.Dock = DockStyle.Left;    // 左

        /*
         * 枠の色
         */
        this.SetTopColor(Color.SlateGray);
        // Each setter replaces Color.Empty with black and copies the color onto its edge panel;
        // DrawFrame uses the same stored colors for the painted lines.
        this.SetLeftColor(Color.SlateGray);
        this.SetRightColor(Color.SlateGray);
        this.SetBottomColor(Color.SlateGray);
        // border_Enable starts false, so passing false skips the changed-value branch; the call
        // still hides the four edge panels, and padding stays at the zero set above.
        this.SetBorderVisible(false);
        // The field is assigned directly rather than through TabLength, so construction skips the
        // range check and sends no tab-stop message.
        this.tabLength = 4;


        /* 最初は画像なしの表示とする。 */
        this.panel.Dock = DockStyle.Fill;
        // Fill makes the inner panel take the area left inside the control's padding; AutoScroll
        // adds scrollbars when the PictureBox, sized to the image by SetImage, is larger than the
        // panel.
        this.panel.AutoScroll = true;
        // At zero size nothing is shown until SetImage gives the PictureBox the image's
        // dimensions.
        this.pictureBox.Size = new Size(0, 0);

        /*
         * イベント設定
         */
        this.BackColorChanged += new EventHandler(OnBackColorChanged);
        // Hooks the menu's Opening event and the four item Click handlers, then assigns menu icons
        // that are looked up by the key names set in InitializeComponent.
        EventAssignOpening();
        EventAssignClick();
        InitializeBitmapFiles();

        // コンテキストメニューの関連付け
        this.ContextMenuStrip = this.contextMenuStrip;
        // The same menu is attached to the control and to the inner panel, so right-clicks on the
        // panel, which covers most of the control, open it directly.
        this.panel.ContextMenuStrip = this.contextMenuStrip;

        // 印刷アイテムは非表示
        this.contextMenuStrip.Items.Remove(this.menuItem_Print);
        // The print item is taken out of the menu, hidden and disabled; its Click handler from
        // EventAssignClick stays attached.
        this.menuItem_Print.Visible = false;
        this.menuItem_Print.Enabled = false;
    }

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">リソースを破棄する場合は true、破棄しない場合は false</param>
    protected override void Dispose(bool disposing)
    {
        // The components container owns the context menu and image list created with it, and it is
        // released only on the disposing path; base.Dispose runs in both cases.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。
    /// このメソッドの内容をコード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PictureFramePanel));
        panel_Left = new System.Windows.Forms.Panel();
        panel_Top = new System.Windows.Forms.Panel();
        panel_Right = new System.Windows.Forms.Panel();
        panel_Bottom = new System.Windows.Forms.Panel();
        contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(components);
        menuItem_ChangeSize = new System.Windows.Forms.ToolStripMenuItem();
        separator1 = new System.Windows.Forms.ToolStripSeparator();
        menuItem_Print = new System.Windows.Forms.ToolStripMenuItem();
        menuItem_SaveAs = new System.Windows.Forms.ToolStripMenuItem();
        imageList = new System.Windows.Forms.ImageList(components);
        panel = new System.Windows.Forms.Panel();
        pictureBox = new System.Windows.Forms.PictureBox();
        menuItem_CopyToClip = new System.Windows.Forms.ToolStripMenuItem();
        contextMenuStrip.SuspendLayout();
        panel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)pictureBox).BeginInit();
        SuspendLayout();
        // 
        // panel_Left
        // 
        panel_Left.Location = new System.Drawing.Point(3, 43);
        panel_Left.Name = "panel_Left";
        panel_Left.Size = new System.Drawing.Size(9, 63);
        panel_Left.TabIndex = 8;
        // 
        // panel_Top
        // 
        panel_Top.Location = new System.Drawing.Point(32, 3);
        panel_Top.Name = "panel_Top";
        panel_Top.Size = new System.Drawing.Size(84, 12);
        panel_Top.TabIndex = 7;
        // 
        // panel_Right
        // 
        panel_Right.Location = new System.Drawing.Point(139, 68);
        panel_Right.Name = "panel_Right";
        panel_Right.Size = new System.Drawing.Size(9, 63);
        panel_Right.TabIndex = 6;
        // 
        // panel_Bottom
        // 
        panel_Bottom.Location = new System.Drawing.Point(19, 135);
        panel_Bottom.Name = "panel_Bottom";
        panel_Bottom.Size = new System.Drawing.Size(84, 12);
        panel_Bottom.TabIndex = 5;
        // 
        // contextMenuStrip
        // 
        contextMenuStrip.Items.AddRange(new ToolStripItem[] { menuItem_ChangeSize, menuItem_CopyToClip, separator1, menuItem_Print, menuItem_SaveAs });
        contextMenuStrip.Name = "contextMenuStrip";
        contextMenuStrip.Size = new System.Drawing.Size(211, 120);
        // 
        // menuItem_ChangeSize
        // 
        menuItem_ChangeSize.Name = "menuItem_ChangeSize";
        menuItem_ChangeSize.ShortcutKeyDisplayString = "Ctrl + S";
        menuItem_ChangeSize.Size = new System.Drawing.Size(210, 22);
        menuItem_ChangeSize.Text = "拡大/縮小(&S)";
        // 
        // separator1
        // 
        separator1.Name = "separator1";
        separator1.Size = new System.Drawing.Size(207, 6);
        // 
        // menuItem_Print
        // 
        menuItem_Print.Name = "menuItem_Print";
        menuItem_Print.ShortcutKeys = Keys.P | Keys.Control;
        menuItem_Print.Size = new System.Drawing.Size(210, 22);
        menuItem_Print.Text = "印刷(&P)";
        // 
        // menuItem_SaveAs
        // 
        menuItem_SaveAs.Name = "menuItem_SaveAs";
        menuItem_SaveAs.ShortcutKeys = Keys.S | Keys.Control;
        menuItem_SaveAs.Size = new System.Drawing.Size(210, 22);
        menuItem_SaveAs.Text = "名前を付けて保存(&A)";
        // 
        // imageList
        // 
        imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
        imageList.TransparentColor = System.Drawing.Color.Transparent;
        imageList.Images.SetKeyName(0, "");     // グループ
        imageList.Images.SetKeyName(1, "");	    // イメージA
        imageList.Images.SetKeyName(2, "");	    // イメージB
        imageList.Images.SetKeyName(3, "");	    // イメージC
        imageList.Images.SetKeyName(4, "");	    // イメージD
        imageList.Images.SetKeyName(5, "");	    // イメージE
        imageList.Images.SetKeyName(6, "png");  // PNG
        imageList.Images.SetKeyName(7, "");	    // イメージH
        imageList.Images.SetKeyName(8, "dib");  // DIB
        imageList.Images.SetKeyName(9, "bmp");  // BMP
        imageList.Images.SetKeyName(10, "exif");// EXIF
        imageList.Images.SetKeyName(11, "icon");// ICON
        imageList.Images.SetKeyName(12, "");	// イメージM
        imageList.Images.SetKeyName(13, "");    // イメージN
        imageList.Images.SetKeyName(14, "");    // イメージO
        imageList.Images.SetKeyName(15, "");    // イメージP
        imageList.Images.SetKeyName(16, "gif"); // GIF
        imageList.Images.SetKeyName(17, "jpeg");// JPEG
        imageList.Images.SetKeyName(18, "jpg"); // JPG
        imageList.Images.SetKeyName(19, "jif"); // JIF
        imageList.Images.SetKeyName(20, "");    // イメージU
        imageList.Images.SetKeyName(21, "");    // イメージV
        imageList.Images.SetKeyName(22, "");    // イメージW
        imageList.Images.SetKeyName(23, "");    // イメージX
        imageList.Images.SetKeyName(24, "");    // イメージY
        imageList.Images.SetKeyName(25, "");    // イメージJ
        imageList.Images.SetKeyName(26, "");    // イメージK
        imageList.Images.SetKeyName(27, "");    // イメージL
        imageList.Images.SetKeyName(28, "");    // イメージフォルダ
        imageList.Images.SetKeyName(29, "");    // イメージQ
        imageList.Images.SetKeyName(30, "");    // イメージR
        imageList.Images.SetKeyName(31, "");    // イメージS
        imageList.Images.SetKeyName(32, "");    // イメージT
        imageList.Images.SetKeyName(33, "");    // イメージZ
        imageList.Images.SetKeyName(34, "");    // イメージI
        // 
        // panel
        // 
        panel.Controls.Add(pictureBox);
        panel.Location = new System.Drawing.Point(24, 24);
        panel.Name = "panel";
        panel.Size = new System.Drawing.Size(108, 100);
        panel.TabIndex = 10;
        // 
        // pictureBox
        // 
        pictureBox.Location = new System.Drawing.Point(0, 0);
        pictureBox.Name = "pictureBox";
        pictureBox.Size = new System.Drawing.Size(24, 24);
        pictureBox.TabIndex = 0;
        pictureBox.TabStop = false;
        // 
        // menuItem_CopyToClip
        // 
        menuItem_CopyToClip.Name = "menuItem_CopyToClip";
        menuItem_CopyToClip.ShortcutKeys = Keys.V | Keys.Control;
        menuItem_CopyToClip.Size = new System.Drawing.Size(210, 22);
        menuItem_CopyToClip.Text = "クリップボードへコピー(&V)";
        // 
        // PictureFramePanel
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        Controls.Add(panel);
        Controls.Add(panel_Left);
        Controls.Add(panel_Top);
        Controls.Add(panel_Right);
        Controls.Add(panel_Bottom);
        Name = "ImagePanel";
        contextMenuStrip.ResumeLayout(false);
        panel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)pictureBox).EndInit();
        ResumeLayout(false);
    }

    /// <summary>
    /// ピクチャボックスコントロールを返す。
    /// </summary>
    /// <returns>ピクチャボックスコントロール</returns>
    internal PictureBox GetImageBox()
    {
        // Returns the live PictureBox, not a copy; the copy and save handlers read
        // pictureBox.Image, so changes made through this reference affect them.
        return pictureBox;
    }

    /// <summary>
    /// 枠色(上)を取得。
    /// </summary>
    /// <returns>[枠色(上)]</returns>
    public Color GetTopColor()
    {
        // After construction this is never Color.Empty, because SetTopColor maps Empty to black.
        return color_Top;
    }

    /// <summary>
    /// 枠色(上)を設定。
    /// </summary>
    /// <param name="value">[枠色(上)]</param>
    public void SetTopColor(Color @value)
    {
        // Color.Empty is mapped to black, so SetTopColor(Color.Empty) stores Color.Black and the
        // stored value is always drawable.
        if (Color.Empty == value)
        {
            color_Top = Color.Black;
        }
        else
        {
            color_Top = value;
        }

        // The hidden edge panel also takes the color; nothing here invalidates the control, so the
        // painted top line changes on the next repaint.
        this.panel_Top.BackColor = color_Top;
    }

    /// <summary>
    /// 枠色(左)を取得。
    /// </summary>
    /// <returns>[枠色(左)]</returns>
    public Color GetLeftColor()
    {
        return color_Left;
    }

    /// <summary>
    /// 枠色(左)を設定。
    /// </summary>
    /// <param name="value">[枠色(左)]</param>
    public void SetLeftColor(Color @value)
    {
        // Same Empty-to-black rule as SetTopColor.
        if (Color.Empty == value)
        {
            color_Left = Color.Black;
        }
        else
        {
            color_Left = value;
        }

        this.panel_Left.BackColor = color_Left;
    }

    /// <summary>
    /// 枠色(右)を取得。
    /// </summary>
    /// <returns>[枠色(右)]</returns>
    public Color GetRightColor()
    {
        return color_Right;
    }

    /// <summary>
    /// 枠色(右)を設定。
    /// </summary>
    /// <param name="value">[枠色(右)]</param>
    public void SetRightColor(Color @value)
    {
        // Same Empty-to-black rule as SetTopColor.
        if (Color.Empty == value)
        {
            color_Right = Color.Black;
        }
        else
        {
            color_Right = value;
        }

        this.panel_Right.BackColor = color_Right;
    }

    /// <summary>
    /// 枠色(下)を取得。
    /// </summary>
    /// <returns>[枠色(下)]</returns>
    public Color GetBottomColor()
    {
        return color_Bottom;
    }

    /// <summary>
    /// 枠色(下)を設定。
    /// </summary>
    /// <param name="value">[枠色(下)]</param>
    public void SetBottomColor(Color @value)
    {
        // Same Empty-to-black rule as SetTopColor.
        if (Color.Empty == value)
        {
            color_Bottom = Color.Black;
        }
        else
        {
            color_Bottom = value;
        }

        this.panel_Bottom.BackColor = color_Bottom;
    }

    /// <summary>
    /// 枠の有無を取得する。
    /// </summary>
    /// <returns>[枠の有無]</returns>
    public bool IsBorderVisible()
    {
        return border_Enable;
    }

    /// <summary>
    /// 枠の有無を設定する。
    /// </summary>
    /// <param name="value">[枠の有無]</param>
    public void SetBorderVisible(bool @value)
    {
        // Padding and repaint change only when the value differs, so repeated calls with the same
        // value do no layout work.
        if (value != border_Enable)
        {
            border_Enable = value;

            // One pixel of padding keeps the docked inner panel off the outermost pixel ring,
            // where DrawFrame draws the lines; with zero padding the panel covers the whole client
            // area.
            if (border_Enable)
                this.Padding = new Padding(1);
            else
                this.Padding = new Padding(0);

            // Forces a repaint so DrawFrame draws the lines or paints over them with the
            // background.
            this.Invalidate();
        }

        // 枠パネルは非表示(枠は描画で表示する)
        this.panel_Bottom.Visible = false;
        this.panel_Right.Visible = false;
        this.panel_Top.Visible = false;
        this.panel_Left.Visible = false;
    }

    /// <summary>
    /// タブ文字のスペース文字数を取得する。
    /// </summary>
    /// <returns>[タブ文字のスペース文字数]</returns>
    public int GetTabLength()
    {
        // Returns the stored count, 4 after construction.
        return tabLength;
    }

    /// <summary>
    /// タブ文字のスペース文字数を設定。
    /// </summary>
    [DefaultValue(4)]
    [Description("タブ文字のスペース文字数を取得または設定します。")]
    [Category("Appearance")]
    [Localizable(true)]
    public int TabLength
    {
        set
        {
            // Accepts 2 through 16 inclusive; 1 or 17 throws ArgumentException naming the value,
            // and the field keeps its old value. The property has only a setter, so GetTabLength
            // is the way to read it.
            if ((value < 2) || (16 < value))
            {
                string message = String.Format(
                    "【値 = {0:d}】が有効範囲外です。",
                    value);
                throw new ArgumentException(message);
            }

            // The value is stored before the message is sent, so the field is updated even if
            // sending fails.
            this.tabLength = value;

            // タブ文字幅＝タブ文字数×4
            this.SetHandleOption(this.tabLength * 4);
        }
    }

    /// <summary>
    /// イメージを取得する。
    /// </summary>
    /// <returns>イメージ</returns>
    internal Image GetImage()
    {
        // Returns what SetImage last stored, which may be null.
        return image;
    }

    /// <summary>
    /// イメージを設定する。
    /// </summary>
    /// <param name="image">イメージ</param>
    internal void SetImage(Image image)
    {
        // The field and the PictureBox hold the same Image instance; nothing here disposes a
        // previous image.
        this.image = image;
        this.pictureBox.Image = this.image;

        // In normal mode the PictureBox takes the image's pixel size so the panel's AutoScroll can
        // reach every part of it, and null collapses it to 0×0. While the PictureBox is docked to
        // Fill after the zoom toggle, docking governs its size instead.
        if (this.image == null)
            this.pictureBox.Size = new Size(0, 0);
        else
            this.pictureBox.Size = this.image.Size;
    }

    /// <summary>
    /// 画像保存開始イベントを追加。
    /// </summary>
    /// <param name="value">コンポーネント ハンドラ</param>
    internal void AddSavingImageHandler(EventHandler @value)
    {
        // Lock-free add: read the delegate, build a combined one, and store it only if the field
        // still holds what was read. If another thread changed it meanwhile, CompareExchange
        // returns that newer value and the loop retries with it. With no handlers the comparand is
        // null, and Combine returns the new handler itself.
        EventHandler current = this.Event_SavingImage;
        EventHandler comparand;
        do
        {
            comparand = current;
            EventHandler value2 = (EventHandler)Delegate.Combine(comparand, @value);
            current = Interlocked.CompareExchange(ref Event_SavingImage, value2, comparand);
        } while (current != comparand);
    }

    /// <summary>
    /// 画像保存開始イベントを消去。
    /// </summary>
    /// <param name="value">コンポーネント ハンドラ</param>
    internal void RemoveSavingImageHandler(EventHandler @value)
    {
        // Delegate.Remove takes out the last matching occurrence. A handler that was never added
        // leaves the list unchanged, and removing the only handler sets the field to null, which
        // the raise sites check.
        EventHandler current = this.Event_SavingImage;
        EventHandler comparand;
        do
        {
            comparand = current;
            EventHandler value2 = (EventHandler)Delegate.Remove(comparand, @value);
            current = Interlocked.CompareExchange(ref Event_SavingImage, value2, comparand);
        } while (current != comparand);
    }

    /// <summary>
    /// 画像保存終了イベントを追加。
    /// </summary>
    /// <param name="value">コンポーネント ハンドラ</param>
    internal void AddSavedImageHandler(EventHandler @value)
    {
        // Same compare-and-swap loop as AddSavingImageHandler, on Event_SavedImage.
        EventHandler current = this.Event_SavedImage;
        EventHandler comparand;
        do
        {
            comparand = current;
            EventHandler value2 = (EventHandler)Delegate.Combine(comparand, @value);
            current = Interlocked.CompareExchange(ref this.Event_SavedImage, value2, comparand);
        } while (current != comparand);
    }

    /// <summary>
    /// 画像保存終了イベントを消去。
    /// </summary>
    /// <param name="value">コンポーネント ハンドラ</param>
    internal void RemoveSavedImageHandler(EventHandler @value)
    {
        // Same compare-and-swap removal as RemoveSavingImageHandler.
        EventHandler current = this.Event_SavedImage;
        EventHandler comparand;
        do
        {
            comparand = current;
            EventHandler value2 = (EventHandler)Delegate.Remove(comparand, @value);
            current = Interlocked.CompareExchange(ref this.Event_SavedImage, value2, comparand);
        } while (current != comparand);
    }

    /// <summary>
    /// クリップボードへのコピー完了イベントを追加。
    /// </summary>
    /// <param name="value">コンポーネント ハンドラ</param>
    internal void AddCopiedImageHandler(EventHandler @value)
    {
        // Same compare-and-swap loop, on Event_CopiedImage.
        EventHandler current = this.Event_CopiedImage;
        EventHandler comparand;
        do
        {
            comparand = current;
            EventHandler value2 = (EventHandler)Delegate.Combine(comparand, @value);
            current = Interlocked.CompareExchange(ref this.Event_CopiedImage, value2, comparand);
        } while (current != comparand);
    }

    /// <summary>
    /// クリップボードへのコピー完了イベントを消去。
    /// </summary>
    /// <param name="value">コンポーネント ハンドラ</param>
    internal void RemoveCopiedImageHandler(EventHandler @value)
    {
        // Same compare-and-swap removal, on Event_CopiedImage.
        EventHandler current = this.Event_CopiedImage;
        EventHandler comparand;
        do
        {
            comparand = current;
            EventHandler value2 = (EventHandler)Delegate.Remove(comparand, @value);
            current = Interlocked.CompareExchange(ref this.Event_CopiedImage, value2, comparand);
        } while (current != comparand);
    }

    /// <summary>
    /// コントロールの外観を更新する。
    /// </summary>
    /// <param name="e">PaintEventArgs object</param>
    protected override void OnPaint(PaintEventArgs @e)
    {
        // パネルコントロール用描画
        DrawFrame(@e);
    }

    /// <summary>
    /// 背景色が変化したとき。
    /// </summary>
    /// <param name="sender">オブジェクト</param>
    /// <param name="e">付属情報</param>
    private void OnBackColorChanged(object @sender, EventArgs @e)
    {
    }

    /// <summary>
    /// 背景と外枠を描画する。
    /// </summary>
    /// <param name="e">PaintEventArgs object</param>
    private void DrawFrame(PaintEventArgs @e)
    {
        // Returns without drawing when either dimension is zero or less, so x2 and y2 below never
        // go negative.
        Rectangle rect = this.ClientRectangle;
        if ((rect.Width <= 0) || (rect.Height <= 0))
        {
            return;
        }

        Graphics g = e.Graphics;

        int x = rect.X;
        int y = rect.Y;
        int width = rect.Width;
        int height = rect.Height;
        // x2 and y2 are the last pixel column and row: in a 100×50 client area the lines run at x
        // 0 and 99 and at y 0 and 49.
        int x2 = width - 1;
        int y2 = height - 1;

        // A new brush is made on each paint and disposed in finally, so a throwing FillRectangle
        // still releases it.
        Brush backBrush = new SolidBrush(this.BackColor);
        try
        {
            // 背景塗り潰し
            g.FillRectangle(backBrush, rect);
        }
        finally
        {
            backBrush.Dispose();
        }

        // 外枠
        if (border_Enable)
        {
            // 左垂線
            Pen leftPen = new Pen(color_Left);
            // Each side has its own pen color; corner pixels lie on two lines, so the line drawn
            // later decides their color.
            try
            {
                g.DrawLine(leftPen, x, y, x, y2);
            }
            finally
            {
                leftPen.Dispose();
            }

            // 上水平線
            Pen topPen = new Pen(color_Top);
            try
            {
                g.DrawLine(topPen, x, y, x2, y);
            }
            finally
            {
                topPen.Dispose();
            }

            // 右垂線
            Pen rightPen = new Pen(color_Right);
            try
            {
                g.DrawLine(rightPen, x2, y, x2, y2);
            }
            finally
            {
                rightPen.Dispose();
            }

            // 下水平線
            Pen bottomPen = new Pen(color_Bottom);
            try
            {
                g.DrawLine(bottomPen, x, y2, x2, y2);
            }
            finally
            {
                bottomPen.Dispose();
            }
        }
    }

    /// <summary>
    /// タブ位置の設定
    /// </summary>
    /// <param name="len">タブ位置の値</param>
    internal void SetHandleOption(Int32 @len)
    {
        // A count of one with a single-element array sets one tab interval that applies to every
        // tab. The message goes to the inner panel's window, and reading Handle creates that
        // window if it does not exist yet. The return value is ignored.
        SendMessage(this.panel.Handle, EM_SETTABSTOPS, 1, new int[] { @len });
    }

    /// <summary>
    /// 印刷要求イベントを追加。
    /// </summary>
    /// <param name="value">EVENT HANDLER.</param>
    internal void AddPrintRequestedHandler(EventHandler @value)
    {
        // Same compare-and-swap loop, on Event_PrintRequested.
        EventHandler current = this.Event_PrintRequested;
        EventHandler comparand;
        do
        {
            comparand = current;
            EventHandler value2 = (EventHandler)Delegate.Combine(comparand, @value);
            current = Interlocked.CompareExchange(ref this.Event_PrintRequested, value2, comparand);
        } while (current != comparand);
    }

    /// <summary>
    /// 印刷要求イベントを消去。
    /// </summary>
    /// <param name="value">EVENT HANDLER.</param>
    internal void RemovePrintRequestedHandler(EventHandler @value)
    {
        // Same compare-and-swap removal, on Event_PrintRequested.
        EventHandler current = this.Event_PrintRequested;
        EventHandler comparand;
        do
        {
            comparand = current;
            EventHandler value2 = (EventHandler)Delegate.Remove(comparand, @value);
            current = Interlocked.CompareExchange(ref this.Event_PrintRequested, value2, comparand);
        } while (current != comparand);
    }

    /// <summary>
    /// イベント設定。
    /// [ContextMenuStrip]
    /// </summary>
    private void EventAssignOpening()
    {
        /*
         * コンテキストメニュー
         */
        this.contextMenuStrip.Opening
            += new System.ComponentModel.CancelEventHandler(
                this.EventOpenning);
    }

    /// <summary>
    /// イベント設定。
    /// [Click]
    /// </summary>
    private void EventAssignClick()
    {
        /*
         * コンテキストメニュー
         */
        this.menuItem_ChangeSize.Click
            += new System.EventHandler(EventChangeSizeClick);
        // Still attached even though the constructor later removes this item from the menu.
        this.menuItem_Print.Click
            += new System.EventHandler(EventPrintDocumentClick);
        this.menuItem_SaveAs.Click
            += new System.EventHandler(EventSaveAsClick);
        this.menuItem_CopyToClip
            .Click += new System.EventHandler(EventCopyToClipClick);
    }

    /// <summary>
    /// イベント設定。
    /// [Bitmap image file]
    /// </summary>
    private void InitializeBitmapFiles()
    {
        // ビットマップリソース取得
        this.menuItem_ChangeSize.Image
            = this.imageList.Images["icon"];
        // A key missing from the image list gives null, which leaves the item without an icon.
        this.menuItem_SaveAs.Image
            = this.imageList.Images["dib"];
        this.menuItem_Print.Image
            = this.imageList.Images["gif"];
    }

    /// <summary>
    /// ContextMenuStrip opened.
    /// </summary>
    /// <param name="sender">OBJECT</param>
    /// <param name="e">INFORMATION</param>
    private void EventOpenning(object @sender, CancelEventArgs @e)
    {
    }

    /// <summary>
    /// EVENT TO CHANGE RATE.
    /// </summary>
    /// <param name="sender">OBJECT</param>
    /// <param name="e">INFORMATION</param>
    private void EventChangeSizeClick(object @sender, EventArgs @e)
    {
        // The cursor is reset in finally, so an error shown by ShowError does not leave the wait
        // cursor on.
        try
        {
            this.Cursor = Cursors.WaitCursor;

            // 実寸表示とパネルに合わせた拡大/縮小表示を切り替える
            bool fit = this.pictureBox.Dock != DockStyle.Fill;
            this.pictureBox.SizeMode = fit ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.Normal;
            this.pictureBox.Dock = fit ? DockStyle.Fill : DockStyle.None;
            // Re-applying the image restores the PictureBox to the image's own size after
            // undocking, so the panel can scroll over the full image again.
            this.SetImage(this.image);
        }
        catch (Exception exception)
        {
            /* エラー表示 */
            AppUtilities.ShowError(this, exception);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// EVENT TO BE COPIED TO CLIP BOARD.
    /// </summary>
    /// <param name="sender">OBJECT</param>
    /// <param name="e">INFORMATION</param>
    private void EventCopyToClipClick(object @sender, EventArgs @e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;

            // クリップボードへコピー
            Boolean copied = this.CopyImageToClipboard();
            // CopiedImage is raised only when an image was actually placed on the clipboard, with
            // the menu item's sender and args passed through.
            if ((copied == true) && (Event_CopiedImage != null))
            {
                Event_CopiedImage(sender, e);
            }
        }
        catch (Exception exception)
        {
            /* エラー表示 */
            AppUtilities.ShowError(this, exception);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// EVENT TO BE PRINTED.
    /// </summary>
    /// <param name="sender">OBJECT</param>
    /// <param name="e">INFORMATION</param>
    private void EventPrintDocumentClick(object @sender, EventArgs @e)
    {
        try
        {
            // Raised with this control as sender, unlike the copy notice, which forwards the menu
            // item.
            if (Event_PrintRequested != null)
            {
                /* 印刷要求 */
                Event_PrintRequested(this, e);
            }
        }
        catch (Exception exception)
        {
            /* エラー表示 */
            AppUtilities.ShowError(this, exception);
        }
    }

    /// <summary>
    /// アイテム[Save As]のクリック時の処理。
    /// </summary>
    /// <param name="sender">オブジェクト</param>
    /// <param name="e">付属情報</param>
    private void EventSaveAsClick(object @sender, EventArgs @e)
    {
        try
        {
            // SavingImage fires before any check, and SavedImage fires in finally on every path,
            // including a cancelled dialog and errors, so each start notice is paired with an end
            // notice.
            if (Event_SavingImage != null)
            {
                /* 保存開始通知 */
                Event_SavingImage(this, e);
            }

            this.Cursor = Cursors.WaitCursor;

            Image image = pictureBox.Image;
            // With no image, reading bmp.RawFormat below throws; the catch block shows the error,
            // and SavedImage still fires.
            Bitmap bmp = (Bitmap)image;
            // The decoder whose FormatID matches the image's RawFormat GUID supplies a description
            // that picks the dialog filter; with no match, name stays empty and the default filter
            // is used.
            ImageCodecInfo[] info = ImageCodecInfo.GetImageDecoders();

            string name = string.Empty;
            foreach (ImageCodecInfo codec in info)
            {
                if (codec.FormatID == bmp.RawFormat.Guid)
                {
                    name = codec.FormatDescription;
                    break;
                }
            }

            string filter = AppConstants.ImageFileFilter;
            if (name.Length != 0)
            {
                // Any description not listed here keeps AppConstants.ImageFileFilter.
                switch (name)
                {
                    case "GIF":
                        filter = "GIF (*.gif)|*.gif";
                        break;
                    case "BMP":
                        filter = "BMP (*.bmp)|*.bmp";
                        break;
                    case "PNG":
                        filter = "PNG (*.png)|*.png";
                        break;
                    // Both descriptions map to the same .jpg filter.
                    case "JPG":
                    case "JPEG":
                        filter = "JPEG (*.jpg)|*.jpg";
                        break;
                    case "TIFF":
                        filter = "TIFF (*.tiff)|*.tiff";
                        break;
                }
            }

            // 保存先ファイル名の取得
            string fileName = AppUtilities.ShowSaveDialog(filter, this);
            // An empty file name ends the handler without saving; finally still restores the
            // cursor and raises SavedImage.
            if (fileName.Length == 0)
            {
                return;
            }

            // Save with only a path writes in the image's own format, so the extension typed in
            // the dialog does not change the encoding.
            image.Save(fileName);
        }
        catch (Exception exception)
        {
            /* エラー表示 */
            AppUtilities.ShowError(this, exception);
        }
        finally
        {
            // The end notice comes after the cursor reset, so handlers run with the normal cursor.
            this.Cursor = Cursors.Default;
            if (Event_SavedImage != null)
            {
                /* 保存終了通知 */
                Event_SavedImage(this, e);
            }
        }
    }

    /// <summary>
    /// ピクチャーボックスをクリップボードに転送 
    /// </summary>
    private bool CopyImageToClipboard()
    {
        // Reads the PictureBox's image rather than the image field, so it copies whatever the
        // PictureBox currently shows.
        Image image = pictureBox.Image;
        if (image != null)
        {
            // クリップボードへ転送する
            Clipboard.SetDataObject(image);
            return true;
        }
        // With no image, false makes the caller skip the CopiedImage notice.
        return false;
    }
}
