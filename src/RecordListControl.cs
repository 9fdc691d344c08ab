/*
 * Shows the rows of a DataTable as a single-column list and offers toolbar and context-menu
 * commands to add, edit, delete, move and sort them. Each ListViewItem keeps its DataRow in Tag,
 * and edits are written to both the item and that row. After a reload, move or sort, the TAG_ORDER
 * column is rewritten from list positions so the stored order matches what is shown. Each toolbar
 * button and its matching menu item share one click handler, which shows a wait cursor and reports
 * exceptions through AppUtilities.ShowError. Data is loaded on Load and whenever SetDataSource is
 * called. A successful delete raises the registered SelectionHandler with the removed row's key.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

public sealed class RecordListControl : System.Windows.Forms.UserControl
{
    /// <summary>
    /// Subscribers notified after a successful delete; the field is changed only through the
    /// compare-exchange loops in AddChangeHandler and RemoveChangeHandler.
    /// </summary>
    private SelectionHandler mChangeHandler;

    /// <summary>
    /// Table the list mirrors; while it is null, a reload leaves the list empty.
    /// </summary>
    private DataTable mTable = null;

    /// <summary>
    /// True only while a move up or down and the renumbering after it are running; IsLoading
    /// reports it.
    /// </summary>
    private bool mIsReordering;
    /// <summary>
    /// Cached header title; GetHeaderText refreshes it from tvwCategory before returning it.
    /// </summary>
    private string mHeader;
    /// <summary>
    /// Backing value for the visibility of toolStripSeparator5.
    /// </summary>
    private bool mCategoryNewVisible0;
    /// <summary>
    /// Backing value for the visibility of toolStripSeparator6.
    /// </summary>
    private bool mCategoryMoveVisible0;
    /// <summary>
    /// Last key handed to SetGroupName.
    /// </summary>
    private string mListImageKey;

    private System.Windows.Forms.ImageList imglstCheckbox;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolStrip tsrTab;
    private System.Windows.Forms.ToolStripButton tbnNew;
    private System.Windows.Forms.ToolStripButton tbnDelete;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton tbnMoveUp;
    private System.Windows.Forms.ToolStripButton tbnMoveDown;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripDropDownButton tbnSort;
    private System.Windows.Forms.ToolStripMenuItem mnuListSortA_Z;
    private System.Windows.Forms.ToolStripMenuItem mnuListSortZ_A;
    private System.Windows.Forms.ContextMenuStrip contextMenuCategory;
    private System.Windows.Forms.ToolStripMenuItem mnuCategoryNew;
    private System.Windows.Forms.ToolStripMenuItem mnuCategoryDelete;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private System.Windows.Forms.ToolStripMenuItem mnuCategoryMoveUp;
    private System.Windows.Forms.ToolStripMenuItem mnuCategoryMoveDown;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripMenuItem mnuCategorySort;
    private System.Windows.Forms.ToolStripMenuItem mnuCategorySortA_Z;
    private System.Windows.Forms.ToolStripMenuItem mnuCategorySortZ_A;
    private System.Windows.Forms.ImageList imglstIcons;
    private DataListView listNote;
    private System.Windows.Forms.ColumnHeader hdrCategoryTitle;
    private ToolStripButton tbnEdit;
    private ToolStripMenuItem mnuCategoryRename;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripSeparator toolStripSeparator6;
    private SectionHeader tvwCategory;

    /// <summary>
    /// Turns on double-buffered user painting, then wires the commands once InitializeComponent has
    /// created the controls. Each toolbar button and its context-menu twin call the same handler.
    /// tbnEdit and item activation both open the edit dialog, and the list's delete request goes to
    /// DeleteSelectedItem.
    /// </summary>
    public RecordListControl()
    {

        SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.ResizeRedraw, true);
        SetStyle(ControlStyles.DoubleBuffer, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        InitializeComponent();
        contextMenuCategory.Opening  += new System.ComponentModel.CancelEventHandler(contextMenuCategory_Opening);
        listNote.Dock                = DockStyle.Fill;
        listNote.HeaderStyle         = ColumnHeaderStyle.None;
        listNote.FullRowSelect       = true;
        listNote.ContextMenuStrip    = contextMenuCategory;
        listNote.AllowDrop           = true;
        listNote.AddItemActivated(new ErrorEventHandler(listNote_ItemActivated));
        listNote.AddItemDeleted(new ErrorHandler(listNote_ItemDeleted));
        listNote.SelectedIndexChanged += new System.EventHandler(listNote_SelectedIndexChanged);
        mnuCategoryNew.Click         += new System.EventHandler(ItemNewClicked);
        mnuCategoryRename.Click      += new System.EventHandler(mnuCategoryRename_Click);
        mnuCategoryDelete.Click      += new System.EventHandler(mnuCategoryDelete_Click);
        mnuCategoryMoveUp.Click      += new System.EventHandler(mnuCategoryMoveUp_Click);
        mnuCategoryMoveDown.Click    += new System.EventHandler(mnuCategoryMoveDown_Click);
        mnuCategorySortA_Z.Click     += new System.EventHandler(ListSortA_ZClicked);
        mnuCategorySortZ_A.Click     += new System.EventHandler(ListSortZ_AClicked);
        tbnNew.Click                 += new System.EventHandler(ItemNewClicked);
        tbnEdit.Click                += new System.EventHandler(mnuCategoryRename_Click);
        tbnDelete.Click              += new System.EventHandler(mnuCategoryDelete_Click);
        tbnMoveUp.Click              += new System.EventHandler(mnuCategoryMoveUp_Click);
        tbnMoveDown.Click            += new System.EventHandler(mnuCategoryMoveDown_Click);
        mnuListSortA_Z.Click         += new System.EventHandler(ListSortA_ZClicked);
        mnuListSortZ_A.Click         += new System.EventHandler(ListSortZ_AClicked);

        // Data and icon loading happen on Load, not in the constructor.
        Load += new System.EventHandler(control_Load);

        mIsReordering = false;
        // Default header title; the same string id is applied in InitializeComponent.
        mHeader = StringTable.GetString(23796450);
        tvwCategory.SetTitle(mHeader);

        SetShowFirstSeparator(true);
        SetShowSecondSeparator(false);
    }

    /// <summary>
    /// Column names are looked up once per type. TAG_ORDER is also the default sort expression, and
    /// TAG_ORDER or TAG_TITLE joined with SORT_DESC forms the other sort expressions passed to
    /// DataTable.Select.
    /// </summary>
    private static readonly string TAG_TITLE     = StringTable.GetString(23806265);
    private static readonly string TAG_ORDER     = StringTable.GetString(23806252);
    private static readonly string TAG_KEY       = StringTable.GetString(23806240);
    private static readonly string TAG_IMAGEKEY  = StringTable.GetString(23796278);
    private static readonly string SORT_DESC     = StringTable.GetString(23807171);

    /// <summary>
    /// Lock-free add: it reads the current delegate, builds a combined one and publishes it with
    /// CompareExchange only if no other thread replaced the field in between. When the returned
    /// value differs from the one read, the loop retries with that newer value.
    /// </summary>
    internal void AddChangeHandler(SelectionHandler e)
    {
        SelectionHandler handler = mChangeHandler;
        SelectionHandler comparand;
        do
        {
            comparand = handler;
            SelectionHandler tmp = (SelectionHandler)System.Delegate.Combine(comparand, e);
            handler = System.Threading.Interlocked.CompareExchange(ref mChangeHandler, tmp, comparand);
        } while (!ReferenceEquals(handler, comparand));
    }
    /// <summary>
    /// Same retry loop as AddChangeHandler but with Delegate.Remove; removing a handler that is not
    /// present leaves the invocation list unchanged.
    /// </summary>
    internal void RemoveChangeHandler(SelectionHandler e)
    {
        SelectionHandler handler = mChangeHandler;
        SelectionHandler comparand;
        do
        {
            comparand = handler;
            SelectionHandler tmp = (SelectionHandler)System.Delegate.Remove(comparand, e);
            handler = System.Threading.Interlocked.CompareExchange(ref mChangeHandler, tmp, comparand);
        } while (!ReferenceEquals(handler, comparand));
    }

    internal System.Data.DataTable GetDataSource()
    {
        return mTable;
    }
    /// <summary>
    /// Replaces the table and rebuilds the list at once. The reload writes new TAG_ORDER values
    /// into the given table's rows and leaves nothing selected, so the item commands come back
    /// disabled.
    /// </summary>
    internal void SetDataSource(System.Data.DataTable value)
    {
        mTable = value;
        ReloadCategory();
        UpdateItemButtons();
    }
    internal DataListView GetItemListView()
    {
        return listNote;
    }
    internal System.Windows.Forms.ToolStrip GetToolStrip()
    {
        return tsrTab;
    }
    internal System.Windows.Forms.ImageList GetSmallImageList()
    {
        return imglstIcons;
    }
    /// <summary>
    /// Only swaps the field; menu and toolbar images are read from it just once, in SetMenuImages
    /// during Load.
    /// </summary>
    internal void SetIconImages(System.Windows.Forms.ImageList value)
    {
        imglstIcons = value;
    }
    /// <summary>
    /// Returns mIsReordering, so it is true only inside MoveSelectedUp or MoveSelectedDown.
    /// </summary>
    internal bool IsLoading()
    {
        return mIsReordering;
    }

    /// <summary>
    /// Reads the title back from tvwCategory so the cached mHeader follows changes made on the
    /// header control directly.
    /// </summary>
    public string GetHeaderText()
    {
        mHeader = tvwCategory.GetTitle();
        return mHeader;
    }
    public void SetHeaderText(string value)
    {
        mHeader = value;
        tvwCategory.SetTitle(mHeader);
    }

    internal bool GetShowFirstSeparator()
    {
        return mCategoryNewVisible0;
    }
    /// <summary>
    /// toolStripSeparator5 is the first toolbar item; the constructor makes it visible by default.
    /// </summary>
    internal void SetShowFirstSeparator(bool value)
    {
        mCategoryNewVisible0 = value;
        toolStripSeparator5.Visible = mCategoryNewVisible0;
    }

    internal bool GetShowSecondSeparator()
    {
        return mCategoryMoveVisible0;
    }
    /// <summary>
    /// toolStripSeparator6 is the right-aligned last toolbar item; the constructor hides it by
    /// default.
    /// </summary>
    internal void SetShowSecondSeparator(bool value)
    {
        mCategoryMoveVisible0 = value;
        toolStripSeparator6.Visible = mCategoryMoveVisible0;
    }

    internal string GetGroupName()
    {
        return mListImageKey;
    }
    /// <summary>
    /// Stores the key and asks the list to select the row whose TAG_KEY column equals it.
    /// </summary>
    internal void SetGroupName(string value)
    {
        mListImageKey = value;
        listNote.SelectRow(TAG_KEY, mListImageKey);
    }

    private void control_Load(object sender, System.EventArgs e)
    {
        // Returns early in the designer so no data or icon loading runs there.
        if (this.DesignMode == true) return;

        // Order matters: SetMenuImages first points SmallImageList at imglstIcons, and the last
        // step here replaces it with the IconLibrary list, so item ImageIndex values refer to that
        // list's icons.
        SetMenuImages();
        ReloadCategory();
        UpdateItemButtons();
        IconLibrary _formImageLoad = new IconLibrary();
        imglstCheckbox = _formImageLoad.ListIcons;
        listNote.SmallImageList = imglstCheckbox;
    }

    /// <summary>
    /// The same keyed images go to each context-menu item and its toolbar twin; ImageList returns
    /// null for a key it lacks, which leaves that item without an image.
    /// </summary>
    private void SetMenuImages()
    {
        listNote.SmallImageList = imglstIcons;

        mnuCategoryNew.Image                 = imglstIcons.Images[StringTable.GetString(23807106)];
        mnuCategoryRename.Image              = imglstIcons.Images[StringTable.GetString(23807220)];
        mnuCategoryDelete.Image              = imglstIcons.Images[StringTable.GetString(23806502)];
        mnuCategoryMoveUp.Image              = imglstIcons.Images[StringTable.GetString(23806491)];
        mnuCategoryMoveDown.Image            = imglstIcons.Images[StringTable.GetString(23806476)];
        mnuCategorySort.Image                = imglstIcons.Images[StringTable.GetString(23807211)];
        mnuCategorySortA_Z.Image             = imglstIcons.Images[StringTable.GetString(23807198)];
        mnuCategorySortZ_A.Image             = imglstIcons.Images[StringTable.GetString(23807180)];

        tbnNew.Image                         = imglstIcons.Images[StringTable.GetString(23807106)];
        tbnEdit.Image                        = imglstIcons.Images[StringTable.GetString(23807220)];
        tbnDelete.Image                      = imglstIcons.Images[StringTable.GetString(23806502)];
        tbnMoveUp.Image                      = imglstIcons.Images[StringTable.GetString(23806491)];
        tbnMoveDown.Image                    = imglstIcons.Images[StringTable.GetString(23806476)];
        tbnSort.Image                        = imglstIcons.Images[StringTable.GetString(23807211)];
        mnuListSortA_Z.Image                 = imglstIcons.Images[StringTable.GetString(23807198)];
        mnuListSortZ_A.Image                 = imglstIcons.Images[StringTable.GetString(23807180)];
    }

    /// <summary>
    /// The default reload keeps the stored TAG_ORDER sequence.
    /// </summary>
    private void ReloadCategory()
    {
        ReloadCategory(TAG_ORDER);
    }
    /// <summary>
    /// Rebuilds the list from all rows sorted by the given expression and renumbers TAG_ORDER from
    /// 0 in display order; for example, stored orders 3, 7 and 9 become 0, 1 and 2. The early
    /// return for a null table still runs EndUpdate in finally.
    /// </summary>
    private void ReloadCategory(string value)
    {
        try
        {
            listNote.BeginUpdate();
            ClearItems();

            if (mTable == null) return;
            IconLibrary _formImageLoad = new IconLibrary();

            DataRow[] rows = mTable.Select(string.Empty, value);

            int i = 0;
            for (int row = 0; row < rows.Length; row++)
            {
                DataRow r = rows[row];
                string n = r[TAG_TITLE].ToString();
                int k = 0;
                string img = r[TAG_IMAGEKEY].ToString();
                // A missing or non-numeric TAG_IMAGEKEY makes TryParse fail, which leaves k at 0,
                // so the item shows the first image.
                int.TryParse(img, out k);

                System.Windows.Forms.ListViewItem item = listNote.Items.Add(n);
                // Tag holds the DataRow so later edits, moves and deletes can reach the underlying
                // row.
                item.Tag = r;
                ListImageLoad(item, k);
                r[TAG_ORDER] = i;
                i++;
            }
            listNote.ResizeColumns();
        }
        finally
        {
            listNote.EndUpdate();
        }
    }
    /// <summary>
    /// Items added without a chosen icon use image index 0.
    /// </summary>
    private void ListImageLoad(System.Windows.Forms.ListViewItem item)
    {
        ListImageLoad(item, 0);
    }
    private void ListImageLoad(System.Windows.Forms.ListViewItem item, int value)
    {
        item.ImageIndex = value;
    }

    /// <summary>
    /// Writes each item's current list index into its row's TAG_ORDER so the stored order follows
    /// the on-screen order; the cast needs every item's Tag to be a DataRow.
    /// </summary>
    private void ListReorder()
    {
        foreach (System.Windows.Forms.ListViewItem item in listNote.Items)
        {
            int i = item.Index;
            DataRow row = (DataRow)item.Tag;
            row[TAG_ORDER] = i;
        }
    }
    /// <summary>
    /// Removes every item but does not refresh the commands; SetDataSource, SortItems and ClearAll
    /// call UpdateItemButtons themselves.
    /// </summary>
    internal void ClearItems()
    {
        // 분류 명단 초기화
        listNote.Items.Clear();

        for (int i = 0; i < listNote.Items.Count; i++)
        {
            listNote.SelectedItems[i].Selected = false;
            listNote.SelectedItems[i].Focused = false;
        }
    }
    /// <summary>
    /// Adds a row with the next key from AppUtilities.GetNextId, the given title and the next order
    /// value, then adds a matching item with image 0 and selects it. mTable must already be set.
    /// </summary>
    internal System.Windows.Forms.ListViewItem AddNewItem(string value)
    {
        try
        {
            listNote.BeginUpdate();

            string key = AppUtilities.GetNextId(mTable, TAG_KEY);
            string order = TAG_ORDER + SORT_DESC;
            DataRow[] rows = mTable.Select(string.Empty, order);

            int i = 0;
            // With no rows, i stays 0 and the new order becomes 1; if the first sorted row holds
            // order 4, the new row gets 5. A non-numeric order also falls back to 0.
            if (0 < rows.Length)
            {
                string n = rows[0][TAG_ORDER].ToString();
                int.TryParse(n, out i);
            }
            i++;

            DataRow row = mTable.NewRow();
            row[TAG_KEY] = key;
            row[TAG_TITLE] = value;
            row[TAG_ORDER] = i;
            mTable.Rows.Add(row);

            System.Windows.Forms.ListViewItem item = listNote.Items.Add(value);
            item.Tag = row;
            ListImageLoad(item);

            listNote.ResizeColumns();

            item.Selected = true;
            item.Focused = true;

            return item;
        }
        finally
        {
            listNote.EndUpdate();
        }
    }

    /// <summary>
    /// Works like AddNewItem, but the title and image index come from NewItemDialog, and the image
    /// index is stored in TAG_IMAGEKEY and on the item. Cancel returns null before anything is
    /// added, and EndUpdate still runs in finally.
    /// </summary>
    internal System.Windows.Forms.ListViewItem AddItemWithDialog()
    {
        try
        {
            listNote.BeginUpdate();

            NewItemDialog adder = new NewItemDialog();
            adder.Text = StringTable.GetString(23796262);

            if (System.Windows.Forms.DialogResult.Cancel == adder.ShowDialog(this))
            {
                return null;
            }
            string text = adder.GetInputText();
            int i = adder.GetSelectedIndex();

            string key = AppUtilities.GetNextId(mTable, TAG_KEY);
            string order = TAG_ORDER + SORT_DESC;
            DataRow[] rows = mTable.Select(string.Empty, order);

            // Same rule as AddNewItem: the new order is the first sorted row's order plus one, or
            // 1 for an empty table.
            int j = 0;
            if (0 < rows.Length)
            {
                string n = rows[0][TAG_ORDER].ToString();
                int.TryParse(n, out j);
            }
            j++;

            DataRow row = mTable.NewRow();
            row[TAG_KEY] = key;
            row[TAG_TITLE] = text;
            row[TAG_ORDER] = j;
            row[TAG_IMAGEKEY] = i;
            mTable.Rows.Add(row);

            System.Windows.Forms.ListViewItem item = listNote.AddItem(true, new string[] { text });
            item.ImageIndex = i;
            item.Tag = row;
            listNote.ResizeColumns();

            item.Selected = true;
            item.Focused = true;

            return item;
        }
        finally
        {
            listNote.EndUpdate();
        }
    }

    /// <summary>
    /// Opens NewItemDialog prefilled with the selected row's title and image index, and on OK
    /// writes both back to the item and its DataRow. Returns false when nothing is selected or the
    /// dialog is cancelled. Only the first selected item is used, since the list allows a single
    /// selection.
    /// </summary>
    internal bool EditSelectedItem()
    {
        try
        {
            if (listNote.SelectedItems.Count == 0)
            {
                return false;
            }
            listNote.BeginUpdate();

            System.Windows.Forms.ListViewItem item = listNote.SelectedItems[0];
            DataRow row = (DataRow)item.Tag;
            string key = row[TAG_TITLE].ToString();
            int value = 0;
            string v = row[TAG_IMAGEKEY].ToString();
            // A non-numeric stored image key starts the dialog at index 0.
            int.TryParse(v, out value);

            NewItemDialog adder = new NewItemDialog();
            adder.Text = StringTable.GetString(23796239);
            adder.SetInputText(key);
            adder.SetSelectedIndex(value);

            if (System.Windows.Forms.DialogResult.Cancel == adder.ShowDialog(this))
            {
                return false;
            }
            key = adder.GetInputText();
            value = adder.GetSelectedIndex();

            item.Text = key;
            item.ImageIndex = value;

            row[TAG_TITLE] = key;
            row[TAG_IMAGEKEY] = value;
            listNote.ResizeColumns();

            return true;
        }
        finally
        {
            listNote.EndUpdate();
        }
    }

    /// <summary>
    /// Captures the key before removal so it can be reported afterwards. If RemoveItem returns
    /// false, nothing else happens; otherwise the columns are resized and subscribers get an
    /// ItemActivatedArgs carrying that key.
    /// </summary>
    internal void DeleteSelectedItem()
    {
        if (listNote.SelectedItems.Count == 0)
        {
            return;
        }
        System.Windows.Forms.ListViewItem item = listNote.SelectedItems[0];

        DataRow row = (DataRow)item.Tag;
        string key = row[TAG_KEY].ToString();

        if (!listNote.RemoveItem(item, true))
        {
            return;
        }
        listNote.ResizeColumns();

        if (mChangeHandler != null)
        {
            ItemActivatedArgs eventArg = new ItemActivatedArgs();
            eventArg.ChangeKey(key);
            mChangeHandler.Invoke(this, eventArg);
        }
    }

    /// <summary>
    /// mIsReordering stays true across the list move and the renumbering so IsLoading reports it,
    /// and finally resets it even when either step throws. After the move, ListReorder stores each
    /// item's new position in TAG_ORDER.
    /// </summary>
    internal void MoveSelectedUp()
    {
        try
        {
            mIsReordering = true;

            listNote.MoveSelectedUp();

            ListReorder();
        }
        finally
        {
            mIsReordering = false;
        }
    }

    /// <summary>
    /// Mirror of MoveSelectedUp for the downward move, with the same flag handling and renumbering.
    /// </summary>
    internal void MoveSelectedDown()
    {
        try
        {
            mIsReordering = true;

            listNote.MoveSelectedDown();

            ListReorder();
        }
        finally
        {
            mIsReordering = false;
        }
    }

    /// <summary>
    /// Reloads ordered by TAG_TITLE, adding SORT_DESC when isDesc is true, so the title order
    /// becomes the new stored TAG_ORDER. The reload leaves nothing selected, hence the button
    /// refresh.
    /// </summary>
    internal void SortItems(bool isDesc)
    {
        string order = TAG_TITLE;
        if (isDesc)
            order = order + SORT_DESC;

        ReloadCategory(order);
        ListReorder();
        UpdateItemButtons();
    }

    /// <summary>
    /// Refreshes command enablement just before the context menu appears so it matches the current
    /// selection.
    /// </summary>
    private void contextMenuCategory_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;

            UpdateItemButtons();
        }
        catch (System.Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Shared by tbnNew and mnuCategoryNew. Like the other command handlers, it shows a wait
    /// cursor, reports any exception through AppUtilities.ShowError instead of letting it escape
    /// the event, and restores the default cursor in finally.
    /// </summary>
    private void ItemNewClicked(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            AddItemWithDialog();
        }
        catch (System.Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Bound to tbnEdit and mnuCategoryRename; it opens the edit dialog for both title and icon.
    /// </summary>
    private void mnuCategoryRename_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            EditSelectedItem();
        }
        catch (System.Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Bound to tbnDelete and mnuCategoryDelete.
    /// </summary>
    private void mnuCategoryDelete_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            DeleteSelectedItem();
        }
        catch (System.Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Bound to tbnMoveUp and mnuCategoryMoveUp.
    /// </summary>
    private void mnuCategoryMoveUp_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            MoveSelectedUp();
        }
        catch (System.Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Bound to tbnMoveDown and mnuCategoryMoveDown.
    /// </summary>
    private void mnuCategoryMoveDown_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            MoveSelectedDown();
        }
        catch (System.Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Bound to both A_Z items, in the toolbar drop-down and in the context submenu; sorts titles
    /// ascending.
    /// </summary>
    private void ListSortA_ZClicked(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            SortItems(false);
        }
        catch (System.Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Bound to both Z_A items; sorts titles with SORT_DESC appended.
    /// </summary>
    private void ListSortZ_AClicked(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            SortItems(true);
        }
        catch (System.Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Activating an item, registered through AddItemActivated, opens the same edit dialog as the
    /// edit command.
    /// </summary>
    private void listNote_ItemActivated(object sender, ItemEventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            EditSelectedItem();
        }
        catch (System.Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// The list's delete request goes through DeleteSelectedItem, which acts on the current
    /// selection and not on the event arguments.
    /// </summary>
    private void listNote_ItemDeleted(object sender, DeleteRequestArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            DeleteSelectedItem();
        }
        catch (System.Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    private void listNote_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            if (e.Label == null)
            {
                return;
            }
            string text = e.Label;
            DataRow dr = (DataRow)listNote.Items[e.Item].Tag;
            dr[TAG_TITLE] = text;
            Application.DoEvents();
            listNote.ResizeColumns();
        }
        catch (System.Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Keeps command enablement in step with the selection; columns are resized only while the
    /// header is hidden, as the constructor sets it.
    /// </summary>
    private void listNote_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            UpdateItemButtons();

            if (listNote.HeaderStyle == ColumnHeaderStyle.None)
            {
                listNote.ResizeColumns();
            }
        }
        catch (System.Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Rename, delete and both move commands are enabled exactly when an item is selected; New and
    /// Sort are not changed here.
    /// </summary>
    private void UpdateItemButtons()
    {
        if (listNote.SelectedItems.Count == 0)
        {
            mnuCategoryRename.Enabled = false;
            mnuCategoryDelete.Enabled = false;
            mnuCategoryMoveUp.Enabled = false;
            mnuCategoryMoveDown.Enabled = false;
            tbnEdit.Enabled = false;
            tbnDelete.Enabled = false;
            tbnMoveUp.Enabled = false;
            tbnMoveDown.Enabled = false;
        }
        else
        {
            mnuCategoryRename.Enabled = true;
            mnuCategoryDelete.Enabled = true;
            mnuCategoryMoveUp.Enabled = true;
            mnuCategoryMoveDown.Enabled = true;
            tbnEdit.Enabled = true;
            tbnDelete.Enabled = true;
            tbnMoveUp.Enabled = true;
            tbnMoveDown.Enabled = true;
        }

    }

    /// <summary>
    /// Empties the list only; the rows in mTable are left untouched.
    /// </summary>
    internal void ClearAll()
    {
        listNote.Items.Clear();
        UpdateItemButtons();
    }

    /// <summary>
    /// Disposes the designer container, which holds contextMenuCategory and imglstIcons.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the toolbar, context menu, list and header. Controls are added list first and header
    /// last, so docking places tvwCategory at the top, tsrTab beneath it, and listNote, set to fill
    /// in the constructor, takes the remaining space.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordListControl));
        this.tsrTab = new System.Windows.Forms.ToolStrip();
		this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
		this.tbnNew = new System.Windows.Forms.ToolStripButton();
		this.tbnEdit = new System.Windows.Forms.ToolStripButton();
		this.tbnDelete = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		this.tbnMoveUp = new System.Windows.Forms.ToolStripButton();
		this.tbnMoveDown = new System.Windows.Forms.ToolStripButton();
		this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
		this.tbnSort = new System.Windows.Forms.ToolStripDropDownButton();
		this.mnuListSortA_Z = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuListSortZ_A = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
		this.contextMenuCategory = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.mnuCategoryNew = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCategoryRename = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCategoryDelete = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuCategoryMoveUp = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCategoryMoveDown = new System.Windows.Forms.ToolStripMenuItem();
		this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
		this.mnuCategorySort = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCategorySortA_Z = new System.Windows.Forms.ToolStripMenuItem();
		this.mnuCategorySortZ_A = new System.Windows.Forms.ToolStripMenuItem();
		this.imglstIcons = new System.Windows.Forms.ImageList(this.components);
		this.listNote = new DataListView();
		this.hdrCategoryTitle = new System.Windows.Forms.ColumnHeader();
		this.tvwCategory = new SectionHeader();
		this.tsrTab.SuspendLayout();
		this.contextMenuCategory.SuspendLayout();
		this.SuspendLayout();
        // 
        // tsrTab
        // 
		this.tsrTab.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		this.tsrTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripSeparator5,
			this.tbnNew,
			this.tbnEdit,
			this.tbnDelete,
			this.toolStripSeparator1,
			this.tbnMoveUp,
			this.tbnMoveDown,
			this.toolStripSeparator2,
			this.tbnSort,
			this.toolStripSeparator6});
		this.tsrTab.Location = new System.Drawing.Point(0, 24);
		this.tsrTab.Name = "tsrTab";
		this.tsrTab.Size = new System.Drawing.Size(200, 25);
		this.tsrTab.TabIndex = 0;
		this.tsrTab.Text = "tsrTab";
        // 
        // toolStripSeparator5
        // 
		this.toolStripSeparator5.Name = "toolStripSeparator5";
		this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
        // 
        // tbnNew
        // 
		this.tbnNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbnNew.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(23806319))));
		this.tbnNew.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbnNew.Name = "tbnNew";
		this.tbnNew.Size = new System.Drawing.Size(23, 22);
		this.tbnNew.Text = "새 분류";
        // 
        // tbnEdit
        // 
		this.tbnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbnEdit.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(23807676))));
		this.tbnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbnEdit.Name = "tbnEdit";
		this.tbnEdit.Size = new System.Drawing.Size(23, 22);
		this.tbnEdit.Text = "항목 편집";
        // 
        // tbnDelete
        // 
		this.tbnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbnDelete.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(23806110))));
		this.tbnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbnDelete.Name = "tbnDelete";
		this.tbnDelete.Size = new System.Drawing.Size(23, 22);
		this.tbnDelete.Text = "항목 삭제";
        // 
        // toolStripSeparator1
        // 
		this.toolStripSeparator1.Name = "toolStripSeparator1";
		this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
        // 
        // tbnMoveUp
        // 
		this.tbnMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbnMoveUp.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(23806155))));
		this.tbnMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbnMoveUp.Name = "tbnMoveUp";
		this.tbnMoveUp.Size = new System.Drawing.Size(23, 22);
		this.tbnMoveUp.Text = "위로 이동";
        // 
        // tbnMoveDown
        // 
		this.tbnMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbnMoveDown.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(23805978))));
		this.tbnMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbnMoveDown.Name = "tbnMoveDown";
		this.tbnMoveDown.Size = new System.Drawing.Size(23, 22);
		this.tbnMoveDown.Text = "아래로 이동";
        // 
        // toolStripSeparator2
        // 
		this.toolStripSeparator2.Name = "toolStripSeparator2";
		this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
        // 
        // tbnSort
        // 
		this.tbnSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.tbnSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuListSortA_Z,
			this.mnuListSortZ_A});
		this.tbnSort.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(23807703))));
		this.tbnSort.ImageTransparentColor = System.Drawing.Color.Magenta;
		this.tbnSort.Name = "tbnSort";
		this.tbnSort.Size = new System.Drawing.Size(29, 22);
		this.tbnSort.Text = "분류 정렬";
        // 
        // mnuListSortA_Z
        // 
		this.mnuListSortA_Z.Name = "mnuListSortA_Z";
		this.mnuListSortA_Z.Size = new System.Drawing.Size(119, 22);
		this.mnuListSortA_Z.Text = "가나다순 정렬";
        // 
        // mnuListSortZ_A
        // 
		this.mnuListSortZ_A.Name = "mnuListSortZ_A";
		this.mnuListSortZ_A.Size = new System.Drawing.Size(119, 22);
		this.mnuListSortZ_A.Text = "가나다 역순 정렬";
        // 
        // toolStripSeparator6
        // 
		this.toolStripSeparator6.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
		this.toolStripSeparator6.Name = "toolStripSeparator6";
		this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
        // 
        // contextMenuCategory
        // 
		this.contextMenuCategory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuCategoryNew,
			this.mnuCategoryRename,
			this.mnuCategoryDelete,
			this.toolStripSeparator4,
			this.mnuCategoryMoveUp,
			this.mnuCategoryMoveDown,
			this.toolStripSeparator3,
			this.mnuCategorySort});
		this.contextMenuCategory.Name = "contextMenuCategory";
		this.contextMenuCategory.Size = new System.Drawing.Size(216, 170);
        // 
        // mnuCategoryNew
        // 
		this.mnuCategoryNew.Name = "mnuCategoryNew";
		this.mnuCategoryNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
		this.mnuCategoryNew.Size = new System.Drawing.Size(215, 22);
		this.mnuCategoryNew.Text = "항목 추가";
        // 
        // mnuCategoryRename
        // 
		this.mnuCategoryRename.Name = "mnuCategoryRename";
		this.mnuCategoryRename.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
		this.mnuCategoryRename.Size = new System.Drawing.Size(215, 22);
		this.mnuCategoryRename.Text = "이름 바꾸기";
        // 
        // mnuCategoryDelete
        // 
		this.mnuCategoryDelete.Name = "mnuCategoryDelete";
		this.mnuCategoryDelete.ShortcutKeyDisplayString = "Del";
		this.mnuCategoryDelete.Size = new System.Drawing.Size(215, 22);
		this.mnuCategoryDelete.Text = "항목 삭제";
        // 
        // toolStripSeparator4
        // 
		this.toolStripSeparator4.Name = "toolStripSeparator4";
		this.toolStripSeparator4.Size = new System.Drawing.Size(212, 6);
        // 
        // mnuCategoryMoveUp
        // 
		this.mnuCategoryMoveUp.Name = "mnuCategoryMoveUp";
		this.mnuCategoryMoveUp.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Up)));
		this.mnuCategoryMoveUp.Size = new System.Drawing.Size(215, 22);
		this.mnuCategoryMoveUp.Text = "위로 이동";
        // 
        // mnuCategoryMoveDown
        // 
		this.mnuCategoryMoveDown.Name = "mnuCategoryMoveDown";
		this.mnuCategoryMoveDown.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Down)));
		this.mnuCategoryMoveDown.Size = new System.Drawing.Size(215, 22);
		this.mnuCategoryMoveDown.Text = "아래로 이동";
        // 
        // toolStripSeparator3
        // 
		this.toolStripSeparator3.Name = "toolStripSeparator3";
		this.toolStripSeparator3.Size = new System.Drawing.Size(212, 6);
        // 
        // mnuCategorySort
        // 
		this.mnuCategorySort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuCategorySortA_Z,
			this.mnuCategorySortZ_A});
		this.mnuCategorySort.Name = "mnuCategorySort";
		this.mnuCategorySort.Size = new System.Drawing.Size(215, 22);
		this.mnuCategorySort.Text = "정렬";
        // 
        // mnuCategorySortA_Z
        // 
		this.mnuCategorySortA_Z.Name = "mnuCategorySortA_Z";
		this.mnuCategorySortA_Z.Size = new System.Drawing.Size(119, 22);
		this.mnuCategorySortA_Z.Text = "가나다순 정렬";
        // 
        // mnuCategorySortZ_A
        // 
		this.mnuCategorySortZ_A.Name = "mnuCategorySortZ_A";
		this.mnuCategorySortZ_A.Size = new System.Drawing.Size(119, 22);
		this.mnuCategorySortZ_A.Text = "가나다 역순 정렬";
        // 
        // imglstIcons
        // 
		this.imglstIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
		this.imglstIcons.ImageSize = new System.Drawing.Size(16, 16);
		this.imglstIcons.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // listNote
        // 
        this.listNote.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.hdrCategoryTitle});
        this.listNote.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.listNote.HideSelection = false;
		this.listNote.LabelEdit = true;
        this.listNote.Location = new System.Drawing.Point(4, 52);
        this.listNote.MultiSelect = false;
        this.listNote.Name = "listNote";
        this.listNote.Size = new System.Drawing.Size(188, 120);
        this.listNote.TabIndex = 3;
        this.listNote.UseCompatibleStateImageBehavior = false;
        this.listNote.View = System.Windows.Forms.View.Details;
        // 
        // hdrCategoryTitle
        // 
        this.hdrCategoryTitle.Text = StringTable.GetString(23806995);
        // 
        // tvwCategory
        // 
        this.tvwCategory.BackColor = System.Drawing.Color.SlateGray;
        this.tvwCategory.Dock = System.Windows.Forms.DockStyle.Top;
        this.tvwCategory.ForeColor = System.Drawing.Color.White;
        this.tvwCategory.Location = new System.Drawing.Point(0, 0);
        this.tvwCategory.Name = "tvwCategory";
        this.tvwCategory.SetShowBottomBar(true);
        this.tvwCategory.SetShowLeftBar(true);
        this.tvwCategory.SetShowRightBar(true);
        this.tvwCategory.Size = new System.Drawing.Size(200, 24);
        this.tvwCategory.TabIndex = 0;
        this.tvwCategory.TabStop = false;
        this.tvwCategory.SetTitle(StringTable.GetString(23796450));
        // 
        // RecordListControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.listNote);
        this.Controls.Add(this.tsrTab);
        this.Controls.Add(this.tvwCategory);
        this.Name = "RecordListControl";
        this.Size = new System.Drawing.Size(200, 200);
        this.tsrTab.ResumeLayout(false);
        this.tsrTab.PerformLayout();
        this.contextMenuCategory.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
}
