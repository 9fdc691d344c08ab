/// <summary>
/// Keeps the icon source the link library shows its folders with.
/// </summary>
internal static class ImageCache
{
    private static IconSource iconSource;

    internal static void SetIconSource(IconSource value)
    {
        iconSource = value;
    }
}
