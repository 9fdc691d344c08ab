using System.Data;
using System.Windows.Forms;

/// <summary>
/// A list view of check-box items: adds, removes, checks and unchecks them, and keeps its columns at least a minimum width.
/// </summary>
internal sealed class CheckableListView : ListView
{
    private int minimumColumnWidth;

    /// <summary>Sets the narrowest width a column may take.</summary>
    internal void SetMinimumColumnWidth(int width)
    {
        this.minimumColumnWidth = width;
    }

    /// <summary>Adds an item with the given column texts and check state.</summary>
    internal ListViewItem AddItem(bool isChecked, params string[] texts)
    {
        ListViewItem item = this.Items.Add(new ListViewItem(texts));
        item.Checked = isChecked;
        return item;
    }

    /// <summary>Removes an item; with <paramref name="deleteRow"/> also deletes the DataRow it carries.</summary>
    internal void RemoveItem(ListViewItem item, bool deleteRow)
    {
        this.Items.Remove(item);
        if (deleteRow && item.Tag is DataRow)
        {
            ((DataRow)item.Tag).Delete();
        }
    }

    /// <summary>Checks every item.</summary>
    internal void CheckAll()
    {
        foreach (ListViewItem item in this.Items)
        {
            item.Checked = true;
        }
    }

    /// <summary>Unchecks every item.</summary>
    internal void UncheckAll()
    {
        foreach (ListViewItem item in this.Items)
        {
            item.Checked = false;
        }
    }

    protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
    {
        base.OnColumnWidthChanged(e);
        if (this.Columns[e.ColumnIndex].Width < this.minimumColumnWidth)
        {
            this.Columns[e.ColumnIndex].Width = this.minimumColumnWidth;
        }
    }
}
