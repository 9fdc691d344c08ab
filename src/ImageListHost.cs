using System.ComponentModel;
using System.Drawing;

/// <summary>
/// The small button images the program loads by name (ImageListHost.resx).
/// </summary>
internal static class ImageListHost
{
    private static readonly ComponentResourceManager resources = new ComponentResourceManager(typeof(ImageListHost));

    internal static Image LoadBitmapFromName(string name)
    {
        return (Image)resources.GetObject(name);
    }
}
