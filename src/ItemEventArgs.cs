using System;
using System.Windows.Forms;

/// <summary>
/// The list item activated.
/// </summary>
internal sealed class ItemEventArgs : EventArgs
{
    private ListViewItem item;

    internal void SetItem(ListViewItem value)
    {
        this.item = value;
    }
}
