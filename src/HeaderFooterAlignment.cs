/// <summary>
/// Where the page number is printed.
/// </summary>
public enum HeaderFooterAlignment
{
    None = 0, Left = 0,
    TopLeft, TopCenter, TopRight,
    BottomLeft, BottomCenter, BottomRight
}
