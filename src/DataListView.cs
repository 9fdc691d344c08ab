/*
 * Shows the rows of a bound DataTable as a single-select, label-editable details list and keeps
 * the table in step with changes made in the list. BindTable stores the table and checks that it
 * has the item and index columns. ShowAllRows or FilterAndSort then fill the list through the
 * table's DefaultView, storing each DataRow in its item's Tag so that later moves, renames,
 * removals and lookups can reach the row. Moving an item rewrites the index column of every row, a
 * label edit writes the item column, and removing an item removes its row. Double-click, Enter,
 * Delete and finished label edits are passed to subscribers through three delegate fields, whose
 * add and remove methods update them without locks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;

public sealed class DataListView : ListView {
    #region --------  Fields   --------
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Set by BindTable and read by every fill, move and removal, so BindTable must run before any
    /// of them.
    /// </summary>
    private DataTable _table;

    private ErrorEventHandler _OpenItem;
    private ErrorHandler _DeleteItem;
    private StatusEventHandler _SelectItemTextChanged;

    /// <summary>
    /// Names of the display and position columns, read from StringTable when the control is built;
    /// BindTable rejects a table that lacks either of them.
    /// </summary>
    private readonly string ITEM_COLUMN;
    private readonly string INDEX_COLUMN;
    #endregion

    #region --------  Constructor & Destructor  --------
    public DataListView() {
        ITEM_COLUMN = StringTable.GetString(23806265);
        INDEX_COLUMN = StringTable.GetString(23806252);

        this.InitializeComponent();

        this.LabelEdit = true;
        this.MultiSelect = false;
        this.View = System.Windows.Forms.View.Details;
        this.HideSelection = false;
        this.HeaderStyle = ColumnHeaderStyle.Nonclickable;

        this.MouseDoubleClick += new MouseEventHandler(this.ListViewItems_MouseDoubleClick);
        this.KeyDown += new KeyEventHandler(this.ListViewItems_KeyDown);
        this.KeyPress += new KeyPressEventHandler(this.ListViewItems_KeyPress);
        this.AfterLabelEdit += new LabelEditEventHandler(this.ListViewItems_AfterLabelEdit);
    }

    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
    #endregion

    #region --------  Component Designer generated code  --------
    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
    }
    #endregion

    #region --------  Methods  --------
    internal DataTable GetDataTable() {
        DataView dv = _table.DefaultView;
        dv.RowFilter = string.Empty;
        dv.Sort = string.Empty;

        return _table;
    }

    /// <summary>
    /// The table is stored before the column checks run, so it stays assigned even when a check
    /// throws.
    /// </summary>
    internal void BindTable(DataTable table) {
        _table = table;

        if (!_table.Columns.Contains(this.ITEM_COLUMN))
            throw new ApplicationException("DataTable格式不正确");

        if (!_table.Columns.Contains(this.INDEX_COLUMN))
            throw new ApplicationException("DataTable格式不正确");
    }

    /// <summary>
    /// Lock-free subscribe: if another thread replaced _OpenItem between the read and
    /// CompareExchange, the returned value differs from comparand and the combine is retried on the
    /// newer list. The other five add and remove methods follow the same pattern for their own
    /// fields.
    /// </summary>
    internal void AddItemActivated(ErrorEventHandler value) {
        ErrorEventHandler existing = _OpenItem;
        ErrorEventHandler comparand, newvalue;
        do {
            comparand = existing;
            newvalue = (ErrorEventHandler)Delegate.Combine(comparand, value);
            existing = Interlocked.CompareExchange(ref _OpenItem, newvalue, comparand);
        }
        while (existing != comparand);
    }

    /// <summary>
    /// Delegate.Remove returns the list unchanged when value is not subscribed, so removing a
    /// handler that was never added has no effect.
    /// </summary>
    internal void RemoveItemActivated(ErrorEventHandler value) {
        ErrorEventHandler existing = _OpenItem;
        ErrorEventHandler comparand, newvalue;
        do {
            comparand = existing;
            newvalue = (ErrorEventHandler)Delegate.Remove(comparand, value);
            existing = Interlocked.CompareExchange(ref _OpenItem, newvalue, comparand);
        }
        while (existing != comparand);
    }

    internal void AddItemDeleted(ErrorHandler value) {
        ErrorHandler existing = _DeleteItem;
        ErrorHandler comparand, newvalue;
        do {
            comparand = existing;
            newvalue = (ErrorHandler)Delegate.Combine(comparand, value);
            existing = Interlocked.CompareExchange(ref _DeleteItem, newvalue, comparand);
        }
        while (existing != comparand);
    }

    internal void RemoveItemDeleted(ErrorHandler value) {
        ErrorHandler existing = _DeleteItem;
        ErrorHandler comparand, newvalue;
        do {
            comparand = existing;
            newvalue = (ErrorHandler)Delegate.Remove(comparand, value);
            existing = Interlocked.CompareExchange(ref _DeleteItem, newvalue, comparand);
        }
        while (existing != comparand);
    }

    internal void AddLabelChanged(StatusEventHandler value) {
        StatusEventHandler existing = _SelectItemTextChanged;
        StatusEventHandler comparand, newvalue;
        do {
            comparand = existing;
            newvalue = (StatusEventHandler)Delegate.Combine(comparand, value);
            existing = Interlocked.CompareExchange(ref _SelectItemTextChanged, newvalue, comparand);
        }
        while (existing != comparand);
    }

    internal void RemoveLabelChanged(StatusEventHandler value) {
        StatusEventHandler existing = _SelectItemTextChanged;
        StatusEventHandler comparand, newvalue;
        do {
            comparand = existing;
            newvalue = (StatusEventHandler)Delegate.Remove(comparand, value);
            existing = Interlocked.CompareExchange(ref _SelectItemTextChanged, newvalue, comparand);
        }
        while (existing != comparand);
    }

    /// <summary>
    /// Clearing both filter and sort shows every row in table order, showing only the item column.
    /// </summary>
    internal bool ShowAllRows() {
        string filter = string.Empty;
        string sort = string.Empty;
        string[] column = { this.ITEM_COLUMN };
        return this.PopulateItems(filter, sort, column);
    }

    internal bool FilterAndSort(string filter, string sort) {
        string filter_ = filter;
        string sort_ = sort;
        string[] column = { this.ITEM_COLUMN };
        return this.PopulateItems(filter_, sort_, column);
    }

    /// <summary>
    /// Filter and sort are applied to the table's shared DefaultView and stay set after the list is
    /// filled; GetDataTable clears them again. column[0] becomes the item text and each later name
    /// adds a sub-item in the same order. Returns true whenever no exception is thrown.
    /// </summary>
    internal bool PopulateItems(string filter, string sort, string[] column) {
        try {
            this.SuspendLayout();
            this.BeginUpdate();
            // Cleared inside the update block so the old rows and the new ones are drawn in a
            // single repaint when EndUpdate runs in finally.
            this.Items.Clear();

            DataTable table = _table;
            DataView dv = table.DefaultView;
            dv.RowFilter = filter;
            dv.Sort = sort;

            for (int rowi = 0; rowi < dv.Count; rowi++) {
                DataRowView drv = dv[rowi];
                DataRow row = drv.Row;

                string firstColumn = column[0];
                string firstValue = row[firstColumn].ToString();
                ListViewItem item = this.Items.Add(firstValue);
                for (int coli = 1; coli < column.Length; coli++) {
                    string lvColumn = column[coli];
                    string lvValue = row[lvColumn].ToString();
                    item.SubItems.Add(lvValue);
                }
                // The row kept here is what SaveItemsIndex, SelectRow and the label-edit handler
                // later cast back to DataRow.
                item.Tag = row;
            }

            // Columns are sized to their header text, not to their contents.
            this.ResizeColumns();
        } finally {
            this.EndUpdate();
            this.ResumeLayout();
        }

        return true;
    }

    /// <summary>
    /// Returns false, leaving the list unchanged, when nothing is selected or the item is already
    /// first. For example, an item at index 3 is taken out and put back at index 2, and every row's
    /// index column is then rewritten. EndUpdate runs in finally even on the early returns.
    /// </summary>
    internal bool MoveSelectedUp() {
        try {
            this.BeginUpdate();

            if (0 == this.SelectedItems.Count) {
                return false;
            }

            ListViewItem item = this.SelectedItems[0];
            if (null == item) {
                return false;
            }

            int index = item.Index;
            if (0 == index) {
                return false;
            }

            this.Items.Remove(item);
            this.Items.Insert(index - 1, item);

            // Writes each item's new position into its row so the order survives the next refresh
            // from the table.
            this.SaveItemsIndex();
            this.SelectItem(item);

            return true;
        } finally {
            this.EndUpdate();
        }
    }

    internal bool MoveSelectedDown() {
        try {
            this.BeginUpdate();

            if (0 == this.SelectedItems.Count) {
                return false;
            }

            ListViewItem item = this.SelectedItems[0];
            if (null == item) {
                return false;
            }

            int index = item.Index;
            // The last item cannot move further down; otherwise it is moved as in MoveSelectedUp,
            // only to index + 1.
            if ((this.Items.Count - 1) == index) {
                return false;
            }

            this.Items.Remove(item);
            this.Items.Insert(index + 1, item);

            this.SaveItemsIndex();
            this.SelectItem(item);

            return true;
        } finally {
            this.EndUpdate();
        }
    }

    internal bool RemoveItems(ListViewItem[] items) {
        // Goes from the end of the array to the front, passing confirm false so no dialog is
        // shown; it stops at the first removal that returns false.
        for (int i = items.Length - 1; i >= 0; i--) {
            ListViewItem item = items[i];
            if (!this.RemoveItem(item, false)) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// With confirm set, the item text is wrapped by AppConstants.WrapInTags and shown in an
    /// OK/Cancel dialog, and Cancel returns false before anything changes. Otherwise the item and
    /// its row are removed and a neighbour is selected.
    /// </summary>
    internal bool RemoveItem(ListViewItem item, bool confirm) {
        if (confirm) {
            string value = item.Text;
            string question = AppConstants.WrapInTags(value);
            if (DialogResult.Cancel == AppUtilities.ConfirmOkCancel(this, question)) {
                return false;
            }
        }

        // The position is captured first because the item no longer has a place in the list after
        // it is removed.
        int index = item.Index;
        this.Items.Remove(item);
        // The exact type is compared, so a Tag whose type derives from DataRow is not removed from
        // its table; a row already detached from a table is skipped as well.
        if ((null != item.Tag) && (typeof(DataRow) == item.Tag.GetType())) {
            var row = (DataRow)item.Tag;
            if (null != row.Table) {
                DataTable table = row.Table;
                table.Rows.Remove(row);
            }
        }

        int count = this.Items.Count;
        if (0 < count) {
            // The item that followed the removed one now sits at the same index and is selected.
            // When the last item was removed, the new last one is selected instead: with 5 items,
            // removing index 4 leaves 4 and selects index 3.
            if (index < count) {
                SelectItem(this.Items[index]);
            } else {
                SelectItem(this.Items[index - 1]);
            }
        }

        return true;
    }

    internal ListViewItem AddItem(bool ensureVisible, string[] column) {
        return AddItemWithImage(ensureVisible, -1, column);
    }
    /// <summary>
    /// column[0] becomes the item text and the rest become sub-items. The default imageIndex of -1
    /// from AddItem means no image, and any exception from setting it is swallowed.
    /// </summary>
    internal ListViewItem AddItemWithImage(bool ensureVisible, int imageIndex, string[] column) {
        ListViewItem item = null;
        for (int i = 0; i < column.Length; i++) {
            string value = column[i];
            if (0 == i) {
                item = this.Items.Add(value);
            } else {
                item.SubItems.Add(value);
            }
        }

        try {
            item.ImageIndex = imageIndex;
        } catch {
        }

        if (ensureVisible) {
            item.EnsureVisible();
        }

        return item;
    }

    internal bool UpdateItem(ListViewItem item, string[] column) {
        return UpdateItemWithImage(item, -1, column);
    }
    /// <summary>
    /// Index i maps straight to SubItems[i] because sub-item 0 is the item text itself; the item
    /// needs at least column.Length sub-items already.
    /// </summary>
    internal bool UpdateItemWithImage(ListViewItem item, int imageIndex, string[] column) {
        for (int i = 0; i < column.Length; i++) {
            string value = column[i];
            if (0 == i) {
                item.Text = value;
            } else {
                item.SubItems[i].Text = value;
            }
        }

        try {
            item.ImageIndex = imageIndex;
        } catch {
        }

        return true;
    }

    /// <summary>
    /// 查找并选中指定表项
    /// </summary>
    internal bool SelectRow(string fieldName, string fieldValue) {
        for (int i = 0; i < this.Items.Count; i++) {
            ListViewItem item = this.Items[i];

            // Every item's Tag must hold a DataRow. The row's field is compared by its string
            // form, the first match is selected and focused, and the result is true whether or not
            // a match was found.
            var row = (DataRow)item.Tag;
            string value = row[fieldName].ToString();
            if (value == fieldValue) {
                item.Selected = true;
                item.Focused = true;
                break;
            }
        }

        return true;
    }

    /// <summary>
    /// Each input handler shows a wait cursor, reports any exception through AppUtilities.ShowError
    /// and restores the default cursor in finally.
    /// </summary>
    private void ListViewItems_MouseDoubleClick(object sender, MouseEventArgs e) {
        try {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            if (MouseButtons.Left == e.Button) {
                this.OpenSelectedItem();
            }
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void ListViewItems_KeyDown(object sender, KeyEventArgs e) {
        try {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            if (Keys.Return == e.KeyCode) {
                this.OpenSelectedItem();
            }

            // Delete only raises the delete request; whether anything is removed is up to the
            // subscribers.
            if (Keys.Delete == e.KeyCode) {
                this.DeleteSelectedItem();
            }

            if ((Keys.F2 == e.KeyCode) && (0 < this.SelectedItems.Count) && this.LabelEdit) {
                this.SelectedItems[0].BeginEdit(); //相当于鼠标单击了一次
            }
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void ListViewItems_KeyPress(object sender, KeyPressEventArgs e) {
        try {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            if (e.KeyChar == '\r') { //抑制"咚"的响声.               
                e.Handled = true;
            }
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void ListViewItems_AfterLabelEdit(object sender, LabelEditEventArgs e) {
        try {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            // A null Label means the edit ended without a new text, so nothing is written.
            if (null == e.Label) {
                return;
            }

            string value = e.Label;
            // An empty label is refused and the item keeps its old text.
            if (0 == e.Label.Length) {
                e.CancelEdit = true;
                return;
            }

            // For example, with a limit of 50, a 60-character label keeps its first 50 characters,
            // and that shorter value is what the row and subscribers receive.
            if (AppConstants.MaxLabelLength < value.Length) {
                value = value.Substring(0, AppConstants.MaxLabelLength);
            }

            int index = e.Item;
            ListViewItem item = this.Items[index];

            var row = (DataRow)item.Tag;
            row[ITEM_COLUMN] = value;

            if (null != _SelectItemTextChanged) {
                var retval = new LabelChangedEventArgs();
                retval.SetLabel(value);

                _SelectItemTextChanged(this, retval);
            }
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    /// <summary>
    /// Raises the open event with the first selected item only when there is a selection and at
    /// least one subscriber.
    /// </summary>
    private void OpenSelectedItem() {
        if (0 < this.SelectedItems.Count) {
            if (null != _OpenItem) {
                var retval = new ItemEventArgs();
                retval.SetItem(this.SelectedItems[0]);

                _OpenItem(this, retval);
            }
        }
    }

    private void DeleteSelectedItem() {
        if (0 < this.SelectedItems.Count) {
            if (null != _DeleteItem) {
                var retval = new DeleteRequestArgs();
                retval.SetItem(this.SelectedItems[0]);

                _DeleteItem(this, retval);
            }
        }
    }

    /// <summary>
    /// Stores each item's current list position in its row's index column; every item's Tag must
    /// hold a DataRow.
    /// </summary>
    private void SaveItemsIndex() {
        foreach (ListViewItem item in this.Items) {
            int index = item.Index;
            var row = (DataRow)item.Tag;
            row[INDEX_COLUMN] = index;
        }
    }

    /// <summary>
    /// Selects, focuses and scrolls to the item; since MultiSelect is off, this replaces the
    /// current selection.
    /// </summary>
    private void SelectItem(ListViewItem item) {
        item.Selected = true;
        item.Focused = true;
        this.EnsureVisible(item.Index);
    }

    internal void ResizeColumns() {
        this.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
    }
    #endregion
}
