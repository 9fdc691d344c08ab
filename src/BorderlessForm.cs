/*
 * A borderless dialog window that draws its own one-pixel frame and a gradient title bar, and
 * handles moving, resizing, minimize/maximize/close and closing-to-hide itself. The constructor
 * strips the native frame, docks the title bar inside a padded strip, and wires every mouse, paint
 * and button handler. Dragging the title bar moves the window using screen-space deltas held in
 * dragStart and dragging. Presses on the form's own surface are turned into numeric edge/corner
 * codes, which set the cursor on hover and are passed to NativeMethods on a left press. The public
 * Get/Set pairs store values in fields and forward most of them to the title bar or the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;

public class BorderlessForm : BaseDialog
{
    public BorderlessForm()
    {
        // Must run first, because every later line touches titleBar or the buttons that it
        // creates.
        InitializeComponent();
        FormBorderStyle = FormBorderStyle.None;
        // The padding leaves a strip around the docked title bar that stays form surface, so form
        // mouse events (and the resize codes) only fire there.
        Padding = new Padding(FramePadding);
        StartPosition = FormStartPosition.Manual;
        ShowInTaskbar = false;
        ShowIcon = false;
        // Keeps the window at least tall enough for the title bar plus the padding above and below
        // it.
        MinimumSize = new Size(100, titleBar.Height + FramePadding * 2);
        titleBar.SetIgnoredBackColor(Color.Transparent);
        titleBar.SetTextLeftPadding(3);
        titleBar.SetTextRightPadding(30);
        titleBar.Font = new Font(Font.Name, Font.Size, Font.Style | FontStyle.Bold);
        minimizeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        maximizeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        titleBar.MouseDown += new MouseEventHandler(TitleBarMouseDown);
        titleBar.MouseUp += new MouseEventHandler(TitleBarMouseUp);
        titleBar.MouseMove += new MouseEventHandler(TitleBarMouseMove);
        MouseDown += new MouseEventHandler(FormMouseDown);
        MouseMove += new MouseEventHandler(FormMouseMove);
        Resize += new EventHandler(FormResized);
        Paint += new PaintEventHandler(FormPaint);
        FormClosing += new FormClosingEventHandler(FormClosingHandler);
        Shown += new EventHandler(FormShown);
        titleBar.Paint += new PaintEventHandler(TitleBarPaint);
        minimizeButton.Click += new EventHandler(MinimizeButtonClick);
        maximizeButton.Click += new EventHandler(MaximizeButtonClick);
        closeButton.Click += new EventHandler(CloseButtonClick);
        // Docking happens after the padding is set, so the title bar sits inside the frame strip
        // rather than flush with the window edge.
        LayoutTitleBar();
        borderVisible = true;
        // Only the close button stays visible, yet DrawTitle still uses the hidden minimize
        // button's Left to reserve room for the buttons.
        minimizeButton.Visible = false;
        maximizeButton.Visible = false;
    }

    // Variables de nivel clase
    private static readonly int ResizeMargin = 5;
    /// <summary>
    /// Width of the padding strip, in pixels, between the window edge and the title bar.
    /// </summary>
    private static readonly int FramePadding = 4;
    private static readonly int BorderWidth = 1;
    /// <summary>
    /// Gap reserved on each side of the title text; it is also used as the text's top offset.
    /// </summary>
    private static readonly int TitleMargin = 4;

    private static readonly Color TitleTextColor = Color.FromArgb(96, 96, 96);
    /// <summary>
    /// Reassigned from ResizeMargin on every hit test, so only the static value decides the band
    /// width.
    /// </summary>
    private int resizeMargin = 5;

    // Manejadores de eventos
    private void FormPaint(object sender, PaintEventArgs e)
    {
        DrawBorder(e.Graphics);
    }

    private void TitleBarPaint(object sender, PaintEventArgs e)
    {
        DrawTitle(e.Graphics);
    }

    // Dibuja el borde alrededor
    private void DrawBorder(Graphics g)
    {
        try
        {
            // When hidden, the border is skipped, but the padding strip still shows BackColor.
            if (!borderVisible) { return; }

            Pen penLine = new Pen(borderColor);
            Size s = this.ClientSize;
            // Subtracting one keeps the right and bottom lines inside the client area; a 292x266
            // client gets lines at x=291 and y=265.
            int x1 = s.Width - 1;
            int y1 = s.Height - 1;
            g.DrawLine(penLine, 0, 0, x1, 0);
            g.DrawLine(penLine, 0, 0, 0, y1);
            g.DrawLine(penLine, x1, 0, x1, y1);
            g.DrawLine(penLine, 0, y1, x1, y1);
        }
        catch { }
    }

    // Dibuja barra de título
    private void DrawTitle(Graphics g)
    {
        Brush penLine = new SolidBrush(TitleTextColor);
        try
        {
            int imgMargin = 2;
            string titleString = titleText;
            int barMaximumWidth = titleBar.Width;
            int barHeight = titleBar.Height;
            // Everything from the minimize button's left edge to the bar's end counts as button
            // area. With the designer layout (bar 140, button at 52) this is 88, leaving
            // 140-(8+88)=44 px for the title.
            int buttonsWidth = titleBar.Width - minimizeButton.Left;
            int titleMaximumWidth = barMaximumWidth - (TitleMargin * 2 + buttonsWidth);
            int imgWidth;

            if (iconImage != null)
            {
                imgWidth = iconImage.Width;
                // An icon takes its width plus a 2 px gap from the title space; a 16 px icon
                // leaves 44-18=26 px.
                titleMaximumWidth = titleMaximumWidth - (imgWidth + imgMargin);
            }

            // The text is drawn three points larger than the form font, so it is measured with
            // that same font.
            Font fText = new Font(Font.Name, Font.Size + 3, FontStyle.Bold);
            SizeF sizeS = g.MeasureString(titleString, fText);
            float widthS = sizeS.Width;

            if (titleMaximumWidth < widthS)
            {
                int chrOf = titleString.Length;
                string haveS = string.Empty;

                // Builds the longest prefix whose width with "..." still fits. If even one
                // character plus "..." is too wide, the title becomes just "...".
                for (int iChr = 0; iChr < chrOf; iChr++)
                {
                    string chrNewS = titleText.Substring(iChr, 1);
                    string testS = haveS + chrNewS;
                    SizeF sizeT = g.MeasureString(testS + "...", fText);
                    float widthT = sizeT.Width;
                    if (widthT > titleMaximumWidth)
                    {
                        break;
                    }
                    haveS = haveS + chrNewS;
                }

                titleString = haveS + "...";
            }

            float xs = imgMargin, ys = TitleMargin;

            if (iconImage != null)
            {
                int wi = iconImage.Width;
                int hi = iconImage.Height;
                float xi = imgMargin;
                // Centers the icon vertically, one pixel higher; a 28 px bar with a 16 px icon
                // gives (28-16)/2-1 = 5.
                float yi = Convert.ToSingle((barHeight - hi) / (double)2 - 1);
                g.DrawImage(iconImage, xi, yi);
                xs = xs + Convert.ToSingle(wi + imgMargin);
            }

            g.DrawString(titleString, fText, penLine, xs, ys);
        }
        catch { }
        finally
        {
            // Runs even when drawing throws, because the empty catch swallows the error and the
            // brush is still disposed here.
            penLine.Dispose();
        }
    }

    private void LayoutTitleBar()
    {
        // WinForms docks controls from the back of the z-order first, so sending the bar to the
        // back lets it claim the full top edge before any other docked control.
        titleBar.SendToBack();
        titleBar.Dock = DockStyle.Top;
    }
    private void FormShown(object sender, EventArgs e)
    {
        Refresh();
        // Handles pending messages right away, so the custom border and title are painted as soon
        // as the form is first shown.
        System.Windows.Forms.Application.DoEvents();
    }

    private void FormResized(object sender, EventArgs e)
    {
        Graphics g = CreateGraphics();
        try
        {
            // The border lines depend on ClientSize, so the whole form is repainted instead of
            // only the newly exposed area.
            Refresh();
        }
        finally
        {
            g.Dispose();
        }
    }

    private void MinimizeButtonClick(object sender, EventArgs e)
    {
        WindowState = FormWindowState.Minimized;
    }

    private void MaximizeButtonClick(object sender, EventArgs e)
    {
        if (WindowState != FormWindowState.Maximized)
        {
            WindowState = FormWindowState.Maximized;
            return;
        }

        WindowState = FormWindowState.Normal;
    }

    private void CloseButtonClick(object sender, EventArgs e)
    {
        Close();
    }

    private void FormClosingHandler(object sender, FormClosingEventArgs e)
    {
        CloseReason closeReason = e.CloseReason;

        // Only a user-initiated close is turned into a hide, and only when CloseAction is
        // ShowIcon; closes for any other reason go through normally.
        if (closeReason == CloseReason.UserClosing && closeAction == CloseAction.ShowIcon)
        {
            e.Cancel = true;
            this.Hide();
        }
    }

    /// <summary>
    /// Set by a left press on the title bar and cleared by a left release; ContinueDrag moves the
    /// window only while it is true.
    /// </summary>
    private bool dragging = false;
    /// <summary>
    /// Last cursor position in screen coordinates. Client coordinates would shift as the window
    /// moves under the cursor.
    /// </summary>
    private Point dragStart;

    // Eventos manejados
    private void TitleBarMouseDown(object sender, MouseEventArgs e)
    {
        BeginDrag(e);
    }

    private void TitleBarMouseMove(object sender, MouseEventArgs e)
    {
        ContinueDrag(e);
    }

    private void TitleBarMouseUp(object sender, MouseEventArgs e)
    {
        EndDrag(e);
    }

    private void FormMouseDown(object sender, MouseEventArgs e)
    {
        BeginResize(e);
    }

    private void FormMouseMove(object sender, MouseEventArgs e)
    {
        UpdateResizeCursor(e);
    }

    // Variables de nivel clase
    private bool borderVisible;
    private Color borderColor;
    private Color accentColor;
    private string titleText;
    private ContextMenuStrip contextMenu;
    private CloseAction closeAction;
    private Image iconImage;
    private Color titleBarColor;
    private Color titleBarBorderColor;
    private GradientDirection titleBarStyle;
    private bool titleBarRounded;
    private Color titleBarGradientStart;
    private Color titleBarGradientEnd;
    private Color titleBarForeColor;

    // Métodos
    private void BeginDrag(MouseEventArgs e)
    {
        if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
        {
            dragStart = new Point(e.X, e.Y);
            // Converting to screen space makes the next delta independent of the window's own
            // position.
            dragStart = PointToScreen(dragStart);
            dragging = true;
        }
    }

    private void ContinueDrag(MouseEventArgs e)
    {
        if (dragging == false)
        {
            // Outside a drag, the title bar always shows the default cursor, overriding any resize
            // cursor left from the form surface.
            Cursor = Cursors.Default;
            return;
        }

        if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
        {
            Point current = new Point(e.X, e.Y);
            current = PointToScreen(current);
            if (dragStart != current)
            {
                // Moves the window by the cursor's screen delta, then rebases dragStart, so each
                // move event adds only the new motion.
                Location = new Point(Location.X + current.X - dragStart.X, Location.Y + current.Y - dragStart.Y);
                dragStart = current;
            }
        }
    }

    private void EndDrag(MouseEventArgs e)
    {
        if ((e.Button & MouseButtons.Left) == MouseButtons.Left) { dragging = false; }
    }

    private void BeginResize(MouseEventArgs e)
    {
        try
        {
            // Resizing starts only from a normal window, so a maximized or minimized form ignores
            // edge presses.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left
                && WindowState == FormWindowState.Normal)
            {
                int code = 0;
                code = GetResizeHitCode(Size.Width, Size.Height, e.X, e.Y);
                if (code != 0)
                {
                    // A zero code means the press was not near an edge, so nothing is forwarded.
                    // Otherwise mouse capture is released, then the handle, message 0xA1 and the
                    // code go to NativeMethods.SendWindowMessage.
                    NativeMethods.ReleaseMouseCapture();
                    NativeMethods.SendWindowMessage(Handle, 0xA1, code, 0);
                }
            }
        }
        catch { }
    }

    private void UpdateResizeCursor(MouseEventArgs e)
    {
        try
        {
            int code = 0;
            code = GetResizeHitCode(Size.Width, Size.Height, e.X, e.Y);
            // These cursors mirror GetResizeHitCode: 10/11 are left/right edges, 12/15 are
            // top/bottom, 13/17 are top-left/bottom-right, and 14/16 are top-right/bottom-left.
            switch (code)
            {
                case 10:
                case 11:
                    Cursor = Cursors.SizeWE;
                    break;
                case 12:
                case 15:
                    Cursor = Cursors.SizeNS;
                    break;
                case 13:
                case 17:
                    Cursor = Cursors.SizeNWSE;
                    break;
                case 14:
                case 16:
                    Cursor = Cursors.SizeNESW;
                    break;
                default:
                    Cursor = Cursors.Default;
                    break;
            }
        }
        catch { }
    }

    private int GetResizeHitCode(int width, int height, int x, int y)
    {
        // Rectángulo de selección para redimensionar
        resizeMargin = ResizeMargin;
        int res = 0;
        bool[] panel = new bool[4];
        // The comparisons are strict: with margin 5 on a width of 200, the left band is x 0–4 and
        // the right band is x 196–199.
        panel[0] = x < resizeMargin;
        panel[1] = y < resizeMargin;
        panel[2] = x > width - resizeMargin;
        panel[3] = y > height - resizeMargin;

        if (panel[0])
        {
            // An edge code is set only if the point is not in both opposite bands, which only
            // happens on a form smaller than twice the margin.
            if (!(panel[1] && panel[3])) { res = 10; }
        }

        if (panel[1])
        {
            if (!(panel[0] && panel[2])) { res = 12; }
        }

        if (panel[2])
        {
            if (!(panel[1] && panel[3])) { res = 11; }
        }

        if (panel[3])
        {
            if (!(panel[0] && panel[2])) { res = 15; }
        }

        // Corner checks run last, so they overwrite edge codes. At (2,2), 10 and then 12 are set
        // before 13 wins; at (2,50), only 10 is set.
        if (panel[0] && panel[1]) { res = 13; }
        if (panel[0] && panel[3]) { res = 16; }
        if (panel[2] && panel[1]) { res = 14; }
        if (panel[2] && panel[3]) { res = 17; }
        return res;
    }

    // Exposición de propiedades
    public bool GetBorderVisible()
    {
        return borderVisible;
    }
    public void SetBorderVisible(bool value)
    {
        borderVisible = value;
        Refresh();
    }

    public Color GetBorderColor()
    {
        return borderColor;
    }

    public void SetBorderColor(Color value)
    {
        borderColor = value;
        // The border color also becomes the form's background, so the padding strip around the
        // title bar is painted in it.
        BackColor = borderColor;
    }

    public Color GetAccentColor() { return accentColor; }
    public void SetAccentColor(Color value)
    {
        accentColor = value;
    }

    public string GetTitleText()
    {
        return titleText;
    }
    public void SetTitleText(string value)
    {
        titleText = value;
        Text = titleText;
        // The text goes to the form's Text as well as the title bar.
        titleBar.SetText(titleText);
    }

    public ContextMenuStrip GetContextMenu()
    {
        return contextMenu;
    }
    public void SetContextMenu(ContextMenuStrip value)
    {
        contextMenu = value;
        titleBar.ContextMenuStrip = contextMenu;
    }

    public CloseAction GetCloseAction()
    {
        return closeAction;
    }
    public void SetCloseAction(CloseAction value)
    {
        closeAction = value;
    }

    public Image GetIconImage()
    {
        return iconImage;
    }
    public void SetIconImage(Image value)
    {
        iconImage = value;
    }

    public Color GetTitleBarColor()
    {
        // Each title-bar getter re-reads the value from the title bar and refreshes its cached
        // field before returning it.
        titleBarColor = titleBar.GetStartColor();
        return titleBarColor;
    }
    public void SetTitleBarColor(Color value)
    {
        titleBarColor = value;
        titleBar.SetStartColor(titleBarColor);
    }

    public Color GetTitleBarBorderColor()
    {
        titleBarBorderColor = titleBar.GetEndColor();
        return titleBarBorderColor;
    }
    public void SetTitleBarBorderColor(Color value)
    {
        titleBarBorderColor = value;
        titleBar.SetEndColor(titleBarBorderColor);
    }

    public GradientDirection GetTitleBarStyle()
    {
        titleBarStyle = titleBar.GetDirection();
        return titleBarStyle;
    }
    public void SetTitleBarStyle(GradientDirection value)
    {
        titleBarStyle = value;
        titleBar.SetDirection(titleBarStyle);
    }

    public bool GetTitleBarRounded()
    {
        titleBarRounded = titleBar.GetGammaCorrection();
        return titleBarRounded;
    }
    public void SetTitleBarRounded(bool value)
    {
        // Forwards to the title bar only when the value differs from the cached field; that field
        // changes only through this setter or the getter.
        if (value != titleBarRounded)
        {
            titleBarRounded = value;
            titleBar.SetGammaCorrection(titleBarRounded);
        }
    }

    public Color GetTitleBarGradientStart()
    {
        titleBarGradientStart = titleBar.GetBorderShadowColor();
        return titleBarGradientStart;
    }
    public void SetTitleBarGradientStart(Color value)
    {
        titleBarGradientStart = value;
        titleBar.SetBorderShadowColor(titleBarGradientStart);
    }

    public Color GetTitleBarGradientEnd()
    {
        titleBarGradientEnd = titleBar.GetBorderHighlightColor();
        return titleBarGradientEnd;
    }
    public void SetTitleBarGradientEnd(Color value)
    {
        titleBarGradientEnd = value;
        titleBar.SetBorderHighlightColor(titleBarGradientEnd);
    }

    public Color GetTitleBarForeColor()
    {
        titleBarForeColor = titleBar.ForeColor;
        return titleBarForeColor;
    }
    public void SetTitleBarForeColor(Color value)
    {
        titleBarForeColor = value;
        titleBar.ForeColor = titleBarForeColor;
    }

    // Liberar recursos
    protected override void Dispose(bool disposing)
    {
        // Disposes the designer container, if one was created, before the base form releases its
        // own resources.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    // NOTA: El Diseñador de Windows Forms requiere esta declaración
    private System.ComponentModel.IContainer components;

    //NOTA: el Diseñador de Windows Forms requiere el siguiente procedimiento
    //Puede modificarse utilizando el Diseñador de Windows Forms.
    //No lo modifique con el editor de código.
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BorderlessForm));
        titleBar = new GradientPanel();
        minimizeButton = new GradationButton();
        closeButton = new GradationButton();
        maximizeButton = new GradationButton();
        titleBar.SuspendLayout();
        this.SuspendLayout();
        //
        //tb
        //
        titleBar.Controls.Add(minimizeButton);
        titleBar.Controls.Add(closeButton);
        titleBar.Controls.Add(maximizeButton);
        titleBar.Location = new System.Drawing.Point(12, 16);
        titleBar.Name = "tb";
        titleBar.Size = new System.Drawing.Size(140, 28);
        titleBar.TabIndex = 0;
        titleBar.SetText(null);
        titleBar.SetTextLeftPadding(0);
        titleBar.SetTextRightPadding(0);
        //
        //fSm
        //
        minimizeButton.SetImage((System.Drawing.Image)resources.GetObject("rs_Minimize"));
        minimizeButton.Location = new System.Drawing.Point(52, 4);
        minimizeButton.Name = "fSm";
        minimizeButton.Size = new System.Drawing.Size(28, 20);
        minimizeButton.TabIndex = 3;
        minimizeButton.TabStop = false;
        minimizeButton.UseVisualStyleBackColor = true;
        //
        //fCl
        //
        closeButton.SetDarkColor(System.Drawing.Color.Maroon);
        closeButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
        closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Red;
        closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Red;
        closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        closeButton.Font = new System.Drawing.Font("Segoe UI", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
        closeButton.ForeColor = System.Drawing.Color.White;
        closeButton.SetImage((System.Drawing.Image)resources.GetObject("rs_Close"));
        closeButton.Location = new System.Drawing.Point(110, 4);
        closeButton.Name = "fCl";
        closeButton.Size = new System.Drawing.Size(26, 20);
        closeButton.SetLightColor(System.Drawing.Color.Red);
        closeButton.TabIndex = 1;
        closeButton.TabStop = false;
        closeButton.Tag = "";
        closeButton.Text = "X";
        closeButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        closeButton.UseVisualStyleBackColor = true;
        //
        //fMi
        //
        maximizeButton.SetImage((System.Drawing.Image)resources.GetObject("rs_Maximize"));
        maximizeButton.Location = new System.Drawing.Point(80, 4);
        maximizeButton.Name = "fMi";
        maximizeButton.Size = new System.Drawing.Size(28, 20);
        maximizeButton.TabIndex = 2;
        maximizeButton.TabStop = false;
        maximizeButton.UseVisualStyleBackColor = true;
        //
        //brm
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(292, 266);
        Controls.Add(titleBar);
        HelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
        Name = "brm";
        HelpProvider.SetShowHelp(this, true);
        Text = "brm";
        titleBar.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    // Controles estándar
    private GradientPanel titleBar;
    /// <summary>
    /// These three buttons are children of titleBar; the constructor anchors them top-right so they
    /// follow the bar's right edge when the form is resized.
    /// </summary>
    private GradationButton minimizeButton;
    private GradationButton closeButton;
    private GradationButton maximizeButton;
}
