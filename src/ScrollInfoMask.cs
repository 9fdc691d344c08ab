/// <summary>
/// SCROLLINFO.fMask flags.
/// </summary>
internal enum ScrollInfoMask : uint
{
    Range = 1,
    Page = 2,
    Position = 4, Pos = 4,
    TrackPosition = 16
}
