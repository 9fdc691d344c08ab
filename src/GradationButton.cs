/*
 * A WinForms button that paints its face as a vertical linear gradient between two colours and
 * swaps that face image as the mouse hovers over, presses and releases it. UpdateBitmap renders
 * four bitmaps at the control's size (normal, pressed, mouse-over, mouse-down) and shows the
 * normal one; it runs on construction, on resize and when the light colour, dark colour or gamma
 * flag changes. Each mouse override calls the base method first, then a private handler that
 * chooses which bitmap becomes Image, with isMouseDown carried from the press through moves to the
 * release. In Flat style the hover and down faces are rendered again at each event from
 * FlatAppearance colours, while other styles reuse the pressed bitmap. The Set methods for back
 * colour and image properties have empty bodies, and their Get methods read the base properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Points the designer toolbox at the icon resource named GradationButton.ico in this type's
/// assembly.
/// </summary>
[ToolboxBitmap(typeof(GradationButton), "GradationButton.ico")]
internal sealed class GradationButton : System.Windows.Forms.Button
{
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Light colour: top of the normal gradient and bottom of the pressed one. It is separate from
    /// the base BackColor and is never Color.Empty, because SetLightColor maps Empty to
    /// ControlLightLight.
    /// </summary>
    private Color backColor;
    /// <summary>
    /// Dark colour: bottom of the normal gradient and top of the pressed one; SetDarkColor maps
    /// Color.Empty to ControlDark.
    /// </summary>
    private Color foreColor;
    private bool gammaCorrection;
    /// <summary>
    /// Face images by the state passed to createButtonImage: 01 Normal, 02 Pressed, 03 MouseOver,
    /// 04 MouseDown. In Flat style 03 and 04 are replaced by fresh renders at mouse events.
    /// </summary>
    private Bitmap bitmap01;
    private Bitmap bitmap02;
    private Bitmap bitmap03;
    private Bitmap bitmap04;
    /// <summary>
    /// Set by a left-button press and cleared by a left-button release; mouseMove changes the image
    /// only while it is set.
    /// </summary>
    private bool isMouseDown;
    /// <summary>
    /// Hold handlers combined with += and removed with -= by the Add and Remove methods; a handler
    /// added twice stays until it has been removed twice.
    /// </summary>
    private EventHandler backColorChanged;
    private EventHandler backgroundImageChanged;
    private EventHandler backgroundImageLayoutChanged;

    public GradationButton()
    {
        SetStyle(ControlStyles.Selectable, false); //実行中、button frameでfocusが合わないようにする。

        InitializeComponent();
        TabStop = false;//tab移動で選択しないようにする

        // These defaults match what the setters use for Color.Empty, so passing Empty later
        // restores the initial look.
        backColor = System.Drawing.SystemColors.ControlLightLight;
        foreColor = System.Drawing.SystemColors.ControlDark;
        gammaCorrection = false;

        // Renders at the control's size at this point; OnResize renders again whenever the size
        // changes.
        UpdateBitmap();

        isMouseDown = false;
    }

    /// <summary>
    /// 使用されているリソースに後処理を実行します
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Only the managed components container is released, and only when disposing is true;
        // base.Dispose runs in both cases.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
    }

    #region プロパティ

    /// <summary>
    /// GradationButtonコントロールの背景色を取得
    /// </summary>
    public System.Drawing.Color GetLightColor()
    {
        return backColor;
    }

    /// <summary>
    /// 与えられた背景色で、コントロールの背景の色を設定します
    /// </summary>
    public void SetLightColor(Color color)
    {
        // Color.Empty selects the system ControlLightLight colour instead, so backColor never
        // holds Empty.
        if (System.Drawing.Color.Empty == color)
        {
            backColor = System.Drawing.SystemColors.ControlLightLight;
        }
        else
        {
            backColor = color;
        }

        // Each call renders all four images again, even when the colour is the same as before.
        UpdateBitmap();
    }

    /// <summary>
    /// GradationButtonコントロールの前景色を取得
    /// </summary>
    public System.Drawing.Color GetDarkColor()
    {
        return foreColor;
    }

    /// <summary>
    /// 与えられた前景色で、コントロールの背景の色を設定します
    /// </summary>
    public void SetDarkColor(Color color)
    {
        if (System.Drawing.Color.Empty == color)
        {
            foreColor = System.Drawing.SystemColors.ControlDark;
        }
        else
        {
            foreColor = color;
        }

        UpdateBitmap();
    }

    /// <summary>
    /// コントロールにガンマ補正が適用されているかどうかを示す値を取得
    /// </summary>
    public bool GetGammaCorrection()
    {
        return gammaCorrection;
    }

    /// <summary>
    /// コントロールにガンマ補正が適用されているかどうかを示す値を設定します
    /// </summary>
    public void SetGammaCorrection(bool gammaCorrecton)
    {
        // Unlike the colour setters, this renders again only when the flag actually changes.
        if (gammaCorrecton != this.gammaCorrection)
        {
            this.gammaCorrection = gammaCorrecton;
            UpdateBitmap();
        }
    }

    #endregion

    #region マウスイベントハンドラ

    /// <summary>
    /// マウスが押されたときのイベントハンドラ
    /// </summary>
    protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
    {
        // The base handler runs first, so MouseDown subscribers are notified before the face image
        // changes.
        base.OnMouseDown(e);
        mouseDown(e);
    }

    /// <summary>
    /// マウスが解放されたときのイベントハンドラ
    /// </summary>
    protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
    {
        base.OnMouseUp(e);
        mouseUp(e);
    }

    /// <summary>
    /// マウスカーソルが移動したときのイベントハンドラ
    /// </summary>
    protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
    {
        base.OnMouseMove(e);
        mouseMove(e);
    }

    /// <summary>
    /// マウスカーソルがコントロールの範囲内に入ったときのイベントハンドラ
    /// </summary>
    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        mouseEnter();
    }

    /// <summary>
    /// マウスカーソルがコントロールの上に止まったときのイベントハンドラ
    /// </summary>
    protected override void OnMouseHover(EventArgs e)
    {
        base.OnMouseHover(e);
        mouseHover();
    }

    /// <summary>
    /// マウスカーソルがコントロールの範囲外に出たときのイベントハンドラ
    /// </summary>
    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        mouseLeave();
    }

    #endregion

    #region 描画メソッド

    /// <summary>
    /// コントロールのサイズが変更されたときのイベントハンドラ
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
        // UpdateBitmap also resets Image to the normal face, even while the pointer is over or
        // pressing the button.
        base.OnResize(e);
        //sizeが変わると、描画しなおす
        UpdateBitmap();
    }

    /// <summary>
    /// 選択時などの外観を更新する
    /// </summary>
    private void UpdateBitmap()
    {
        //bitmapを更新する
        bitmap01 = new Bitmap(this.Width, this.Height);
        bitmap02 = new Bitmap(this.Width, this.Height);
        bitmap03 = new Bitmap(this.Width, this.Height);
        bitmap04 = new Bitmap(this.Width, this.Height);

        // Pressed swaps the two colours; MouseOver and MouseDown read FlatAppearance colours at
        // render time, so a later FlatAppearance change shows only after another render.
        createButtonImage(bitmap01, GradientState.Normal);
        createButtonImage(bitmap02, GradientState.Pressed);
        createButtonImage(bitmap03, GradientState.MouseOver);
        createButtonImage(bitmap04, GradientState.MouseDown);

        //fbuttonにはいるimageを通常に変更しておく
        this.Image = bitmap01;
    }
    #endregion

    #region マウス処理

    /// <summary>
    /// マウスが押された時の処理
    /// </summary>
    private void mouseDown(MouseEventArgs e)
    {
        // Masking with Left ignores other buttons, so a right or middle press leaves both the
        // image and isMouseDown unchanged.
        if (System.Windows.Forms.MouseButtons.Left == (e.Button & System.Windows.Forms.MouseButtons.Left))
        {
            //左クリック時
            isMouseDown = true;

            //imageを変更する
            if (FlatStyle.Flat == this.FlatStyle)
            {
                // In Flat style the mouse-down face is rendered afresh at each press, using the
                // current size and MouseDownBackColor; other styles show the pressed bitmap made
                // in UpdateBitmap.
                bitmap04 = null;
                bitmap04 = new Bitmap(this.Width, this.Height);
                createButtonImage(bitmap04, GradientState.MouseDown);
                this.Image = bitmap04;
            }
            else
            {
                this.Image = bitmap02;
            }
        }
    }

    /// <summary>
    /// マウスが離された時の処理
    /// </summary>
    private void mouseUp(MouseEventArgs e)
    {
        // Only a left-button release clears isMouseDown and restores an image.
        if (System.Windows.Forms.MouseButtons.Left == (e.Button & System.Windows.Forms.MouseButtons.Left))
        {
            //左クリック時
            isMouseDown = false;

            //imageを変更する
            if (FlatStyle.Flat == this.FlatStyle)
            {
                //fbuttonのwindowの外でも、mouseUp eventがおきるので、rangeやclientsizeのチェック
                int x = e.X;
                int y = e.Y;
                bool isOut = false;

                // The test is inclusive of Width and Height: on a 75-wide button x = 75 counts as
                // inside and x = 76 as outside.
                if ((x < 0) || (this.Width < x) || (y < 0) || (this.Height < y))
                {
                    isOut = true;
                }

                if (isOut)
                {
                    // Released outside the button, so the normal face returns.
                    this.Image = bitmap01;
                }
                else
                {
                    // Released inside, so the pointer is still over the button and a fresh
                    // mouse-over face is shown.
                    bitmap03 = null;
                    bitmap03 = new Bitmap(this.Width, this.Height);
                    createButtonImage(bitmap03, GradientState.MouseOver);
                    this.Image = bitmap03;
                }
            }
            else
            {
                // Non-flat styles return to the normal face wherever the release happens.
                this.Image = bitmap01;
            }
        }
    }

    /// <summary>
    /// マウスが移動しているとき
    /// </summary>
    private void mouseMove(MouseEventArgs e)
    {
        // Acts only while the left button is held after a press on this control. Because WinForms
        // captures the mouse during the press, e can lie outside the client area.
        if (isMouseDown)
        {
            int x = e.X;
            int y = e.Y;
            bool isOut = false;

            // Same inclusive bounds test as in mouseUp: dragging out shows the normal face, and
            // dragging back in shows the down face again.
            if ((x < 0) || (this.Width < x) || (y < 0) || (this.Height < y))
            {
                isOut = true;
            }

            if (isOut)
            {
                //fbutton not push down
                this.Image = bitmap01;
            }
            else
            {
                //fbutton push down
                if (FlatStyle.Flat == this.FlatStyle)
                {
                    // In Flat style this renders a new bitmap on every move event that stays
                    // inside the bounds.
                    bitmap04 = null;
                    bitmap04 = new Bitmap(this.Width, this.Height);
                    createButtonImage(bitmap04, GradientState.MouseDown);
                    this.Image = bitmap04;
                }
                else
                {
                    this.Image = bitmap02;
                }
            }
        }
    }

    /// <summary>
    /// マウスが現れたとき
    /// </summary>
    private void mouseEnter()
    {
        // Only Flat style reacts to the pointer entering; other styles keep the image already set.
        if (FlatStyle.Flat == this.FlatStyle)
        {
            //over color
            bitmap03 = null;
            bitmap03 = new Bitmap(this.Width, this.Height);
            createButtonImage(bitmap03, GradientState.MouseOver);
            this.Image = bitmap03;
        }
    }

    /// <summary>
    /// マウスがfbuttonの上で固定したとき
    /// </summary>
    private void mouseHover()
    {
    }

    /// <summary>
    /// マウスがfbuttonから離れたとき
    /// </summary>
    private void mouseLeave()
    {
        // In Flat style the normal face returns when the pointer leaves; other styles change
        // nothing here.
        if (FlatStyle.Flat == this.FlatStyle)
        {
            //元の色
            this.Image = bitmap01;
        }
    }

    #endregion

    #region Bitmap作成
    /// <summary>
    /// Gradation描画
    /// </summary>
    private void createButtonImage(Bitmap bitmap, GradientState state)
    {
        // Normal, and any state not matched below, paints the light colour at the top fading to
        // the dark colour at the bottom.
        Color refColorStart = backColor;
        Color refColorEnd = foreColor;

        switch (state)
        {
            // Pressed reverses the normal gradient, with dark at the top and light at the bottom.
            case GradientState.Pressed:
                refColorStart = foreColor;
                refColorEnd = backColor;
                break;
            case GradientState.MouseOver:
                // An Empty MouseOverBackColor means none was set, so hover fades from white at the
                // top to the system Control colour at the bottom.
                if (System.Drawing.Color.Empty == this.FlatAppearance.MouseOverBackColor)
                {
                    refColorStart = Color.White;
                    refColorEnd = System.Drawing.SystemColors.Control;
                }
                else
                {
                    refColorStart = Color.White;
                    refColorEnd = this.FlatAppearance.MouseOverBackColor;
                }
                break;
            case GradientState.MouseDown:
                // Mouse-down runs opposite to hover: the chosen colour or Control at the top,
                // fading to white at the bottom.
                if (System.Drawing.Color.Empty == this.FlatAppearance.MouseDownBackColor)
                {
                    refColorStart = System.Drawing.SystemColors.Control;
                    refColorEnd = Color.White;
                }
                else
                {
                    refColorStart = this.FlatAppearance.MouseDownBackColor;
                    refColorEnd = Color.White;
                }
                break;
        }

        // The Graphics and the brush are disposed here, while the bitmap stays with the caller.
        using (Graphics g = Graphics.FromImage(bitmap))
        {
            // For a new bitmap, VisibleClipBounds covers the whole image. On a 23-pixel-high
            // button, row 0 is refColorStart and the rows shade toward refColorEnd at row 22.
            using (System.Drawing.Drawing2D.LinearGradientBrush brush =
                new System.Drawing.Drawing2D.LinearGradientBrush(
                    g.VisibleClipBounds,
                    refColorStart,
                    refColorEnd,
                    System.Drawing.Drawing2D.LinearGradientMode.Vertical))
            {
                // Gamma correction changes how the mid-tones blend, not the two end colours.
                brush.GammaCorrection = gammaCorrection;
                g.FillRectangle(brush, g.VisibleClipBounds);
            }
        }
    }
    #endregion

    #region 無効化された外観設定

    /// <summary>
    /// 背景色
    /// </summary>
    public Color GetBackColor()
    {
        // Returns the base BackColor, not the gradient colours, which GetLightColor and
        // GetDarkColor give.
        return base.BackColor;
    }

    /// <summary>
    /// Empty body, so calling it leaves the base BackColor as it is.
    /// </summary>
    public void SetBackColor(Color color)
    {
    }

    /// <summary>
    /// 画像
    /// </summary>
    public Image GetImage()
    {
        // Returns whichever face bitmap the mouse handlers or UpdateBitmap set last.
        return this.Image;
    }

    /// <summary>
    /// Empty body, so Image stays under the control of UpdateBitmap and the mouse handlers.
    /// </summary>
    public void SetImage(Image image)
    {
    }

    /// <summary>
    /// 画像の配置
    /// </summary>
    public ContentAlignment GetImageAlign()
    {
        return this.ImageAlign;
    }

    public void SetImageAlign(ContentAlignment align)
    {
    }

    /// <summary>
    /// 画像のインデックス
    /// </summary>
    public int GetImageIndex()
    {
        return this.ImageIndex;
    }

    public void SetImageIndex(int index)
    {
    }

    /// <summary>
    /// 画像のキー
    /// </summary>
    public string GetImageKey()
    {
        return this.ImageKey;
    }

    public void SetImageKey(string key)
    {
    }

    /// <summary>
    /// 画像リスト
    /// </summary>
    public ImageList GetImageList()
    {
        return this.ImageList;
    }

    public void SetImageList(ImageList imageList)
    {
    }

    /// <summary>
    /// 背景画像
    /// </summary>
    public Image GetBackgroundImage()
    {
        return base.BackgroundImage;
    }

    public void SetBackgroundImage(Image image)
    {
    }

    /// <summary>
    /// 背景画像レイアウト
    /// </summary>
    public ImageLayout GetBackgroundImageLayout()
    {
        return base.BackgroundImageLayout;
    }

    public void SetBackgroundImageLayout(ImageLayout layout)
    {
    }

    #endregion

    #region add event handlers

    /// <summary>
    /// 背景色変更時のハンドラを追加
    /// </summary>
    public void AddBackColorChangedHandler(EventHandler handler)
    {
        backColorChanged += handler;
    }

    /// <summary>
    /// 背景色変更時のハンドラを削除
    /// </summary>
    public void RemoveBackColorChangedHandler(EventHandler handler)
    {
        backColorChanged -= handler;
    }

    /// <summary>
    /// 背景画像変更時のハンドラを追加
    /// </summary>
    public void AddBackgroundImageChangedHandler(EventHandler handler)
    {
        backgroundImageChanged += handler;
    }

    /// <summary>
    /// 背景画像変更時のハンドラを削除
    /// </summary>
    public void RemoveBackgroundImageChangedHandler(EventHandler handler)
    {
        backgroundImageChanged -= handler;
    }

    /// <summary>
    /// 背景画像拡大方法変更時のハンドラを追加
    /// </summary>
    public void AddBackgroundImageLayoutChangedHandler(EventHandler handler)
    {
        backgroundImageLayoutChanged += handler;
    }

    /// <summary>
    /// 背景画像拡大方法変更時のハンドラを削除
    /// </summary>
    public void RemoveBackgroundImageLayoutChangedHandler(EventHandler handler)
    {
        backgroundImageLayoutChanged -= handler;
    }

    #endregion

    #region 背景色

    /// <summary>
    /// イベントハンドラ
    /// </summary>
    protected override void OnBackColorChanged(EventArgs e)
    {
    }

    /// <summary>
    /// イベントハンドラ
    /// </summary>
    protected override void OnBackgroundImageChanged(EventArgs e)
    {
    }

    /// <summary>
    /// イベントハンドラ
    /// </summary>
    protected override void OnBackgroundImageLayoutChanged(EventArgs e)
    {
    }

    #endregion
}
