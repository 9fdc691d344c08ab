using System;

/// <summary>
/// The new label of an edited list item.
/// </summary>
internal sealed class LabelChangedEventArgs : EventArgs
{
    private string label;

    internal void SetLabel(string value)
    {
        this.label = value;
    }
}
