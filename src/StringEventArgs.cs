/*
 * EventArgs carrying one string, stored by SetText and read by GetText.
 */
using System;

internal sealed class StringEventArgs : EventArgs
{
    private string text;
    internal StringEventArgs()
    {
    }
    internal string GetText()
    {
        return text;
    }
    internal void SetText(string value)
    {
        text = value;
    }
}
