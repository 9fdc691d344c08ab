using System;

/// <summary>
/// The reading of a typed text.
/// </summary>
public sealed class TextEventArgs : EventArgs
{
    public string text;
}
