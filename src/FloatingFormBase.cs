using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Base of the palettes that slide out at the right edge of the screen.
/// </summary>
public class FloatingFormBase : BaseDialog
{
    internal static readonly int DefaultTop = 40;
    internal static readonly int DefaultHeight = 480;
    internal static readonly int CollapsedWidth = 16;
    internal static readonly int ExpandedWidth = 240;
    internal static readonly int DockOffsetX = 0;
    internal static readonly int DockOffsetY = 0;
    internal static readonly int DefaultDockMode = DefaultTop;
    internal static readonly int DefaultDockAlign = DefaultTop + DefaultHeight + 20;

    private bool expanded;
    private bool showEnabled;

    /// <summary>A borderless strip placed by its own Top and Left, as TreeSidePanel is: a border would hold it wider than its tab.</summary>
    public FloatingFormBase()
    {
        this.StartPosition = FormStartPosition.Manual;
        this.FormBorderStyle = FormBorderStyle.None;
        this.ShowInTaskbar = false;
        this.ShowIcon = false;
    }

    internal static Point GetDockLocation(int width, int height, int offsetX, int offsetY)
    {
        Rectangle area = Screen.PrimaryScreen.WorkingArea;
        return new Point(area.Right - width - offsetX, area.Top + offsetY);
    }

    internal static Point GetPinnedDockLocation(int width, int height, int offsetX, int offsetY)
    {
        Rectangle area = Screen.PrimaryScreen.WorkingArea;
        return new Point(area.Left + offsetX, area.Top + offsetY);
    }

    internal bool IsExpanded()
    {
        return this.expanded;
    }

    internal void SetExpanded(bool value)
    {
        this.expanded = value;
    }

    internal bool IsShowEnabled()
    {
        return this.showEnabled;
    }

    internal void SetShowEnabled(bool value)
    {
        this.showEnabled = value;
    }
}
