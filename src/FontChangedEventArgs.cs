using System;
using System.Drawing;

/// <summary>
/// The font picked.
/// </summary>
public sealed class FontChangedEventArgs : EventArgs
{
    private readonly Font font;

    public FontChangedEventArgs(Font font)
    {
        this.font = font;
    }

    public Font Font
    {
        get { return this.font; }
    }
}
