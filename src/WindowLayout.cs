/// <summary>
/// Where Window menu puts the main window.
/// </summary>
internal enum WindowLayout
{
    LeftHalf,
    RightHalf,
    TopHalf,
    BottomHalf,
    Full
}
