using System;
using System.Drawing;

/// <summary>
/// The colour picked.
/// </summary>
internal sealed class ColorEventArgs : EventArgs
{
    internal Color color;
}
