/// <summary>
/// Horizontal alignment of a table column.
/// </summary>
internal enum ColumnStyle
{
    Left = 0,
    Center,
    Right
}
