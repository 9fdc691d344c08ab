/// <summary>
/// Vertical alignment of a table row; Standard is the top.
/// </summary>
internal enum GridVerticalAlign
{
    Standard = 0,
    Top,
    Middle,
    Bottom
}
