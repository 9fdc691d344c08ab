/// <summary>
/// Vertical alignment of a table row; Standard is the top.
/// </summary>
internal enum DisplayMode
{
    Standard = 0,
    Top,
    Middle,
    Bottom
}
