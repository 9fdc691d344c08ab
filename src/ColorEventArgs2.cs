using System;

public sealed class ColorEventArgs2 : EventArgs
{
}
