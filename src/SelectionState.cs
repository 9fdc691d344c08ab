using System.Windows.Forms;

/// <summary>
/// The selection of a list editor: whether an item is selected, the item and its key.
/// </summary>
internal sealed class SelectionState
{
    private bool selected;
    private ListViewItem selectedItem;
    private string label;

    internal void SetSelected(bool value)
    {
        this.selected = value;
    }

    internal void SetSelectedItem(ListViewItem value)
    {
        this.selectedItem = value;
    }

    internal string GetLabel()
    {
        return this.label;
    }

    internal void SetLabel(string value)
    {
        this.label = value;
    }
}
