/// <summary>
/// The scroll bar of a window (SB_HORZ, SB_VERT).
/// </summary>
internal enum ScrollBarKind
{
    Horizontal = 0,
    Vertical = 1
}
