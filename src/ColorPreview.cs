using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// A coloured sample box: OptionsForm's font sample (its text in the chosen font over guide lines) and
/// DockablePanelForm's tab (a caption over a gradient from the active colour to the background colour).
/// </summary>
internal sealed class ColorPreview : Control
{
    private string sampleText = string.Empty;
    private Color borderColor = Color.Silver;
    private Color fillColor = SystemColors.Window;
    private Color gridColor = Color.Silver;
    private Color outlineColor = Color.Silver;
    private Color surfaceColor = SystemColors.Window;
    private Color shadowColor = Color.Silver;
    private bool showOutline;
    private Color backgroundColor = Color.Empty;
    private Color activeColor = Color.Empty;
    private string caption;
    private ContentAlignment captionAlign = ContentAlignment.MiddleCenter;
    private Padding captionPadding = Padding.Empty;

    public ColorPreview()
    {
        this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
    }

    [DefaultValue("")]
    public string SampleText { get { return this.sampleText; } set { this.sampleText = value ?? string.Empty; this.Invalidate(); } }
    public Color BorderColor { get { return this.borderColor; } set { this.borderColor = value; this.Invalidate(); } }
    public Color FillColor { get { return this.fillColor; } set { this.fillColor = value; this.Invalidate(); } }
    public Color GridColor { get { return this.gridColor; } set { this.gridColor = value; this.Invalidate(); } }
    public Color OutlineColor { get { return this.outlineColor; } set { this.outlineColor = value; this.Invalidate(); } }
    public Color SurfaceColor { get { return this.surfaceColor; } set { this.surfaceColor = value; this.Invalidate(); } }
    public Color ShadowColor { get { return this.shadowColor; } set { this.shadowColor = value; this.Invalidate(); } }
    public bool ShowOutline { get { return this.showOutline; } set { this.showOutline = value; this.Invalidate(); } }

    internal Color GetBackgroundColor() { return this.backgroundColor; }
    internal void SetBackgroundColor(Color value) { this.backgroundColor = value; this.Invalidate(); }
    internal Color GetActiveColor() { return this.activeColor; }
    internal void SetActiveColor(Color value) { this.activeColor = value; this.Invalidate(); }
    internal void SetCaption(string value) { this.caption = value; this.Invalidate(); }
    internal void SetCaptionAlign(ContentAlignment value) { this.captionAlign = value; this.Invalidate(); }
    internal void SetCaptionPadding(Padding value) { this.captionPadding = value; this.Invalidate(); }

    protected override void OnFontChanged(System.EventArgs e)
    {
        base.OnFontChanged(e);
        this.Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        Graphics g = e.Graphics;
        Rectangle all = this.ClientRectangle;
        if (all.Width <= 1 || all.Height <= 1)
        {
            return;
        }
        if (this.caption != null)
        {
            // A tab: the active colour on top fading into the background colour of the page below it.
            using (LinearGradientBrush brush = new LinearGradientBrush(all, this.activeColor, this.backgroundColor, LinearGradientMode.Vertical))
            {
                g.FillRectangle(brush, all);
            }
            Rectangle text = new Rectangle(all.Left + this.captionPadding.Left, all.Top + this.captionPadding.Top,
                all.Width - this.captionPadding.Horizontal, all.Height - this.captionPadding.Vertical);
            TextRenderer.DrawText(g, this.caption, this.Font, text, this.ForeColor, AlignFlags(this.captionAlign));
            return;
        }
        // A font sample: the surface, a filled box with a shadow and an outline, the guide lines, the text.
        using (SolidBrush surface = new SolidBrush(this.surfaceColor))
        using (SolidBrush fill = new SolidBrush(this.fillColor))
        using (Pen shadow = new Pen(this.shadowColor))
        using (Pen outline = new Pen(this.outlineColor))
        using (Pen grid = new Pen(this.gridColor) { DashStyle = DashStyle.Dot })
        using (Pen border = new Pen(this.borderColor))
        {
            g.FillRectangle(surface, all);
            Rectangle box = Rectangle.Inflate(all, -4, -4);
            g.DrawLine(shadow, box.Left + 1, box.Bottom, box.Right, box.Bottom);
            g.DrawLine(shadow, box.Right, box.Top + 1, box.Right, box.Bottom);
            box.Width--;
            box.Height--;
            g.FillRectangle(fill, box);
            if (this.showOutline)
            {
                g.DrawRectangle(outline, box);
            }
            Size size = TextRenderer.MeasureText(g, this.sampleText, this.Font);
            int top = box.Top + (box.Height - size.Height) / 2;
            g.DrawLine(grid, box.Left + 1, top, box.Right - 1, top);
            g.DrawLine(grid, box.Left + 1, top + size.Height - 1, box.Right - 1, top + size.Height - 1);
            TextRenderer.DrawText(g, this.sampleText, this.Font, box, this.ForeColor, AlignFlags(ContentAlignment.MiddleCenter));
            g.DrawRectangle(border, 0, 0, all.Width - 1, all.Height - 1);
        }
    }

    private static TextFormatFlags AlignFlags(ContentAlignment align)
    {
        TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
        if ((align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
        {
            flags |= TextFormatFlags.HorizontalCenter;
        }
        else if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
        {
            flags |= TextFormatFlags.Right;
        }
        if ((align & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
        {
            flags |= TextFormatFlags.VerticalCenter;
        }
        else if ((align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
        {
            flags |= TextFormatFlags.Bottom;
        }
        return flags;
    }
}
