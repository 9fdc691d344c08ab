using System;
using System.Windows.Forms;

/// <summary>
/// The list item to delete.
/// </summary>
internal sealed class DeleteRequestArgs : EventArgs
{
    private ListViewItem item;

    internal void SetItem(ListViewItem value)
    {
        this.item = value;
    }
}
