/// <summary>
/// Tooltip text of a palette cell: the colour's name or its RGB values.
/// </summary>
internal enum TipFormat
{
    Name = 0,
    Rgb
}
