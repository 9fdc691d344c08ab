/*
 * Shows the rows of a DataTable as a flat list of top-level tree nodes, each tagged with its
 * DataRow, and lets the user add, rename, delete, move and sort them. The table's order column is
 * rewritten to match the on-screen order. A caller hands over the table through SetDataTable, and
 * LoadNodes rebuilds the nodes from it. Toolbar buttons and context-menu items share click
 * handlers that call AddNode, RenameSelected, OpenSelected, ExpandAll, CollapseAll and Reload.
 * Results leave through two delegate fields: itemAction gets the id of a deleted row, and
 * selectionChanged gets the new selection.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using System.Data.Common;
using Man.Windows.Tools;

/// <summary>
/// Control built from a header, a tool strip and a tree view. Each tree node's Tag holds the
/// DataRow it shows, and the handlers cast Tag back to DataRow, so only nodes created here belong
/// in the tree.
/// </summary>
public sealed class CategoryTreePanel : System.Windows.Forms.UserControl
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolStrip toolStrip;
    private System.Windows.Forms.ToolStripButton btnNewItem;
    private System.Windows.Forms.ToolStripButton btnCut;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripButton btnPaste;
    private System.Windows.Forms.ToolStripButton btnCopy;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripDropDownButton btnView;
    private System.Windows.Forms.ToolStripMenuItem viewSortAscendingItem;
    private System.Windows.Forms.ToolStripMenuItem viewSortDescendingItem;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem mnuNew;
    private System.Windows.Forms.ToolStripMenuItem mnuProperties;
    private System.Windows.Forms.ToolStripSeparator mnuSeparator1;
    private System.Windows.Forms.ToolStripMenuItem mnuCopyToClipboard;
    private System.Windows.Forms.ToolStripMenuItem mnuRemove;
    private System.Windows.Forms.ToolStripSeparator mnuSeparator2;
    private System.Windows.Forms.ToolStripMenuItem mnuExpand;
    private System.Windows.Forms.ToolStripMenuItem mnuSortAscending;
    private System.Windows.Forms.ToolStripMenuItem mnuSortDescending;
    private System.Windows.Forms.ImageList imageList;
    private System.Windows.Forms.ToolStripButton btnNewCategory;
    private System.Windows.Forms.ToolStripMenuItem mnuRename;
    private System.Windows.Forms.ToolStripSeparator leadingSeparator;
    private System.Windows.Forms.ToolStripSeparator trailingSeparator;
    private SectionHeader header;
    private Man.Windows.Tools.DataListTreeView treeView;
    /// <summary>
    /// Subscribers run after OpenSelected has removed a node, and receive that row's id in a
    /// ValueHolder.
    /// </summary>
    private SelectionEventHandler itemAction;
    /// <summary>
    /// Subscribers run on every tree selection change, and receive a TreeNodeState with the flag,
    /// node and row id.
    /// </summary>
    private SortEventHandler selectionChanged;
    /// <summary>
    /// Source rows for the nodes; LoadNodes and the move and sort actions write back into its order
    /// column, so the caller's table is changed in place.
    /// </summary>
    private DataTable dataTable;
    /// <summary>
    /// True only while a move-up or move-down is running; the finally blocks reset it even when the
    /// move throws.
    /// </summary>
    private bool updating;
    private string caption;
    /// <summary>
    /// Label given to nodes created through New_Click before the user edits it.
    /// </summary>
    private string newItemName;
    private bool showLeadingSeparator;
    private bool showTrailingSeparator;

    /// <summary>
    /// Sets painting styles for flicker-free redraw, then wires events. Each toolbar button and its
    /// matching context-menu item share one handler, so both routes run the same action. Caption
    /// and default new-item name come from StringTable. The leading separator starts visible and
    /// the trailing one hidden.
    /// </summary>
    public CategoryTreePanel()
    {
        SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.ResizeRedraw, true);
        SetStyle(ControlStyles.DoubleBuffer, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);

        InitializeComponent();

        contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(contextMenuStrip_Opening);

        treeView.Dock = DockStyle.Fill;
        treeView.ImageList = imageList;
        treeView.FullRowSelect = true;
        treeView.ContextMenuStrip = contextMenuStrip;
        treeView.AllowDrop = true;

        // Activation of a node opens the rename dialog, and the tree's delete request goes through
        // OpenSelected, the same path as the delete buttons.
        treeView.AddActivated(new ViewEventHandler(treeView_Activated));
        treeView.AddDeleteRequested(new RenameEventHandler(treeView_DeleteRequested));

        treeView.AfterSelect += new TreeViewEventHandler(treeView_AfterSelect);

        mnuNew.Click += new System.EventHandler(New_Click);
        mnuRename.Click += new System.EventHandler(Rename_Click);
        mnuProperties.Click += new System.EventHandler(Remove_Click);
        mnuCopyToClipboard.Click += new System.EventHandler(MoveUp_Click);
        mnuRemove.Click += new System.EventHandler(MoveDown_Click);
        mnuSortAscending.Click += new System.EventHandler(SortAscending_Click);
        mnuSortDescending.Click += new System.EventHandler(SortDescending_Click);

        btnNewItem.Click += new System.EventHandler(New_Click);
        btnNewCategory.Click += new System.EventHandler(Rename_Click);
        btnCut.Click += new System.EventHandler(Remove_Click);
        btnPaste.Click += new System.EventHandler(MoveUp_Click);
        btnCopy.Click += new System.EventHandler(MoveDown_Click);
        viewSortAscendingItem.Click += new System.EventHandler(SortAscending_Click);
        viewSortDescendingItem.Click += new System.EventHandler(SortDescending_Click);

        // Images, nodes and button states are deferred to Load so a table or image list set after
        // construction is still picked up.
        this.Load += new System.EventHandler(OnControlLoad);

        updating = false;
        caption = StringTable.GetString(23810046);
        header.SetTitle(caption);
        newItemName = StringTable.GetString(23806418);
        SetShowLeadingSeparator(true);
        SetShowTrailingSeparator(false);
    }

    /// <summary>
    /// Column names are looked up once when the type is first used and shared by every instance;
    /// the table must contain columns with these names.
    /// </summary>
    private static readonly string NameColumn = StringTable.GetString(23806265);
    private static readonly string OrderColumn = StringTable.GetString(23806252);
    private static readonly string IdColumn = StringTable.GetString(23806240);

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. Controls are added tree first and header last, so under docking the header
    /// and tool strip take the top edge before the tree, set to fill in the constructor, takes what
    /// remains.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoryTreePanel));
        this.toolStrip = new System.Windows.Forms.ToolStrip();
        this.leadingSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.btnNewItem = new System.Windows.Forms.ToolStripButton();
        this.btnNewCategory = new System.Windows.Forms.ToolStripButton();
        this.btnCut = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.btnPaste = new System.Windows.Forms.ToolStripButton();
        this.btnCopy = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        this.btnView = new System.Windows.Forms.ToolStripDropDownButton();
        this.viewSortAscendingItem = new System.Windows.Forms.ToolStripMenuItem();
        this.viewSortDescendingItem = new System.Windows.Forms.ToolStripMenuItem();
        this.trailingSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.mnuNew = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuRename = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuProperties = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuCopyToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuRemove = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuExpand = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSortAscending = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuSortDescending = new System.Windows.Forms.ToolStripMenuItem();
        this.imageList = new System.Windows.Forms.ImageList(this.components);
        this.treeView = new Man.Windows.Tools.DataListTreeView();
        this.header = new SectionHeader();
        this.toolStrip.SuspendLayout();
        this.contextMenuStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // toolStrip
        // 
        this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.leadingSeparator,
        this.btnNewItem,
        this.btnNewCategory,
        this.btnCut,
        this.toolStripSeparator2,
        this.btnPaste,
        this.btnCopy,
        this.toolStripSeparator3,
        this.btnView,
        this.trailingSeparator});
        this.toolStrip.Location = new System.Drawing.Point(0, 24);
        this.toolStrip.Name = "toolStrip";
        this.toolStrip.Size = new System.Drawing.Size(200, 25);
        this.toolStrip.TabIndex = 0;
        this.toolStrip.Text = "toolStrip";
        //
        // leadingSeparator
        //
        this.leadingSeparator.Name = "toolStripSeparator1";
        this.leadingSeparator.Size = new System.Drawing.Size(6, 25);
        // 
        // btnNewItem
        //
        this.btnNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnNewItem.Image = ((System.Drawing.Image) (resources.GetObject("btnNewItem.Image")));
        this.btnNewItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnNewItem.Name = "btnNewItem";
        this.btnNewItem.Size = new System.Drawing.Size(23, 22);
        this.btnNewItem.Text = "Create New Item";
        // 
        // btnNewCategory
        // 
        this.btnNewCategory.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnNewCategory.Image = ((System.Drawing.Image)(resources.GetObject("btnNewCategory.Image")));
        this.btnNewCategory.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnNewCategory.Name = "btnNewCategory";
        this.btnNewCategory.Size = new System.Drawing.Size(23, 22);
        this.btnNewCategory.Text = "Rename";
        // 
        // btnCut
        // 
        this.btnCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnCut.Image = ((System.Drawing.Image) (resources.GetObject("btnCut.Image")));
        this.btnCut.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnCut.Name = "btnCut";
        this.btnCut.Size = new System.Drawing.Size(23, 22);
        this.btnCut.Text = "Delete";
        // 
        // toolStripSeparator2
        // 
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
        // 
        // btnPaste
        // 
        this.btnPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnPaste.Image = ((System.Drawing.Image) (resources.GetObject("btnPaste.Image")));
        this.btnPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnPaste.Name = "btnPaste";
        this.btnPaste.Size = new System.Drawing.Size(23, 22);
        this.btnPaste.Text = "Move Up";
        // 
        // btnCopy
        // 
        this.btnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnCopy.Image = ((System.Drawing.Image) (resources.GetObject("btnCopy.Image")));
        this.btnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnCopy.Name = "btnCopy";
        this.btnCopy.Size = new System.Drawing.Size(23, 22);
        this.btnCopy.Text = "Move Down";
        // 
        // toolStripSeparator3
        // 
        this.toolStripSeparator3.Name = "toolStripSeparator3";
        this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
        // 
        // btnView
        // 
        this.btnView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.btnView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.viewSortAscendingItem,
        this.viewSortDescendingItem});
        this.btnView.Image = ((System.Drawing.Image) (resources.GetObject("btnSomething.Image")));
        this.btnView.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnView.Name = "btnSomething";
        this.btnView.Size = new System.Drawing.Size(29, 22);
        this.btnView.Text = "View";
        // 
        // viewSortAscendingItem
        // 
        this.viewSortAscendingItem.Name = "view2ToolStripMenuItem";
        this.viewSortAscendingItem.Size = new System.Drawing.Size(110, 22);
        this.viewSortAscendingItem.Text = StringTable.GetString(23807504);
        // 
        // viewSortDescendingItem
        // 
        this.viewSortDescendingItem.Name = "newItemView1ToolStripMenuItem";
        this.viewSortDescendingItem.Size = new System.Drawing.Size(110, 22);
        this.viewSortDescendingItem.Text = StringTable.GetString(23807602);
        // 
        // trailingSeparator
        // 
        this.trailingSeparator.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.trailingSeparator.Name = "toolStripSeparator4";
        this.trailingSeparator.Size = new System.Drawing.Size(6, 25);
        // 
        // contextMenuStrip
        // 
        this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.mnuNew,
        this.mnuRename,
        this.mnuProperties,
        this.mnuSeparator1,
        this.mnuCopyToClipboard,
        this.mnuRemove,
        this.mnuSeparator2,
        this.mnuExpand});
        this.contextMenuStrip.Name = "contextMenuStrip";
        this.contextMenuStrip.Size = new System.Drawing.Size(191, 148);
        // 
        // mnuNew
        // 
        this.mnuNew.Name = "newToolStripMenuItem";
        this.mnuNew.ShortcutKeys = ((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
        this.mnuNew.Size = new System.Drawing.Size(190, 22);
        this.mnuNew.Text = "New";
        // 
        // mnuRename
        // 
        this.mnuRename.Name = "btnRename";
        this.mnuRename.ShortcutKeys = ((System.Windows.Forms.Keys) ((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
        this.mnuRename.Size = new System.Drawing.Size(190, 22);
        this.mnuRename.Text = "Rename";
        // 
        // mnuProperties
        // 
        this.mnuProperties.Name = "btnProperties";
        this.mnuProperties.ShortcutKeyDisplayString = "";
        this.mnuProperties.Size = new System.Drawing.Size(190, 22);
        this.mnuProperties.Text = "Delete";
        // 
        // mnuSeparator1
        // 
        this.mnuSeparator1.Name = "toolStripSeparator5";
        this.mnuSeparator1.Size = new System.Drawing.Size(187, 6);
        // 
        // mnuCopyToClipboard
        // 
        this.mnuCopyToClipboard.Name = "copyToClipboardToolStripMenuItem";
        this.mnuCopyToClipboard.ShortcutKeys = ((System.Windows.Forms.Keys) ((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) | System.Windows.Forms.Keys.Space) | System.Windows.Forms.Keys.Control)));
        this.mnuCopyToClipboard.Size = new System.Drawing.Size(190, 22);
        this.mnuCopyToClipboard.Text = "Move Up";
        // 
        // mnuRemove
        // 
        this.mnuRemove.Name = "btnRemove";
        this.mnuRemove.ShortcutKeys = ((System.Windows.Forms.Keys) ((((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space) | System.Windows.Forms.Keys.Space) | System.Windows.Forms.Keys.Control)));
        this.mnuRemove.Size = new System.Drawing.Size(190, 22);
        this.mnuRemove.Text = "Move Down";
        // 
        // mnuSeparator2
        // 
        this.mnuSeparator2.Name = "toolStripSeparator6";
        this.mnuSeparator2.Size = new System.Drawing.Size(187, 6);
        // 
        // mnuExpand
        // 
        this.mnuExpand.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.mnuSortAscending,
        this.mnuSortDescending});
        this.mnuExpand.Name = "expandToolStripMenuItem";
        this.mnuExpand.Size = new System.Drawing.Size(190, 22);
        this.mnuExpand.Text = "Sort";
        // 
        // mnuSortAscending
        // 
        this.mnuSortAscending.Name = "btnExpand";
        this.mnuSortAscending.Size = new System.Drawing.Size(110, 22);
        this.mnuSortAscending.Text = StringTable.GetString(23807504);
        // 
        // mnuSortDescending
        // 
        this.mnuSortDescending.Name = "collapseToolStripMenuItem";
        this.mnuSortDescending.Size = new System.Drawing.Size(110, 22);
        this.mnuSortDescending.Text = StringTable.GetString(23807602);
        // 
        // imageList
        // 
        this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.imageList.ImageSize = new System.Drawing.Size(16, 16);
        this.imageList.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // treeView
        // 
        this.treeView.FullRowSelect = true;
        this.treeView.HideSelection = false;
        this.treeView.ItemHeight = 18;
        this.treeView.LabelEdit = true;
        this.treeView.Location = new System.Drawing.Point(8, 56);
        this.treeView.Name = "treeView";
        this.treeView.ShowLines = false;
        this.treeView.ShowRootLines = false;
        this.treeView.Size = new System.Drawing.Size(144, 120);
        this.treeView.TabIndex = 1;
        // 
        // header
        // 
        this.header.BackColor = System.Drawing.Color.SlateGray;
        this.header.Dock = System.Windows.Forms.DockStyle.Top;
        this.header.ForeColor = System.Drawing.Color.White;
        this.header.Location = new System.Drawing.Point(0, 0);
        this.header.Name = "panel1";
        this.header.SetShowBottomBar(true);
        this.header.SetShowLeftBar(true);
        this.header.SetShowRightBar(true);
        this.header.Size = new System.Drawing.Size(200, 24);
        this.header.TabIndex = 0;
        this.header.TabStop = false;
        this.header.SetTitle(StringTable.GetString(23810046));
        // 
        // CategoryTreePanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.treeView);
        this.Controls.Add(this.toolStrip);
        this.Controls.Add(this.header);
        this.Name = "MyTreeViewControl";
        this.Size = new System.Drawing.Size(200, 200);
        this.toolStrip.ResumeLayout(false);
        this.toolStrip.PerformLayout();
        this.contextMenuStrip.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    internal void AddItemAction(SelectionEventHandler value)
    {
        // Lock-free subscribe: combines the handler with the current delegate and swaps it in only
        // if the field still holds the value read, retrying when another thread changed it in
        // between.
        SelectionEventHandler toSwap = this.itemAction; SelectionEventHandler swapped; do { swapped = toSwap; SelectionEventHandler newEvent = (SelectionEventHandler)System.Delegate.Combine(swapped, value); toSwap = System.Threading.Interlocked.CompareExchange(ref this.itemAction, newEvent, swapped); } while (toSwap != swapped);
    }

    internal void RemoveItemAction(SelectionEventHandler value)
    {
        // Same compare-and-swap loop as AddItemAction, but removes the handler; removing one that
        // was never added leaves the delegate unchanged.
        SelectionEventHandler toSwap = this.itemAction; SelectionEventHandler swapped; do { swapped = toSwap; SelectionEventHandler newEvent = (SelectionEventHandler)System.Delegate.Remove(swapped, value); toSwap = System.Threading.Interlocked.CompareExchange(ref this.itemAction, newEvent, swapped); } while (toSwap != swapped);
    }

    internal void AddSelectionChanged(SortEventHandler value)
    {
        SortEventHandler toSwap = this.selectionChanged; SortEventHandler swapped; do { swapped = toSwap; SortEventHandler newEvent = (SortEventHandler)System.Delegate.Combine(swapped, value); toSwap = System.Threading.Interlocked.CompareExchange(ref this.selectionChanged, newEvent, swapped); } while (toSwap != swapped);
    }

    internal void RemoveSelectionChanged(SortEventHandler value)
    {
        SortEventHandler toSwap = this.selectionChanged; SortEventHandler swapped; do { swapped = toSwap; SortEventHandler newEvent = (SortEventHandler)System.Delegate.Remove(swapped, value); toSwap = System.Threading.Interlocked.CompareExchange(ref this.selectionChanged, newEvent, swapped); } while (toSwap != swapped);
    }

    internal DataTable GetDataTable()
    {
        return dataTable;
    }

    /// <summary>
    /// Replacing the table rebuilds all nodes at once, which renumbers the order column of the new
    /// table and clears the selection.
    /// </summary>
    internal void SetDataTable(DataTable value)
    {
        dataTable = value;

        LoadNodes();
        UpdateButtonStates();
    }

    internal DataListTreeView GetTreeView()
    {
        return treeView;
    }

    internal ToolStrip GetToolStrip()
    {
        return toolStrip;
    }

    internal ImageList GetImageList()
    {
        return imageList;
    }

    /// <summary>
    /// Only stores the list; the tree and the item images take it up in ApplyImages during Load, so
    /// a list set after Load is not shown.
    /// </summary>
    internal void SetImageList(ImageList value)
    {
        imageList = value;
    }

    internal bool IsUpdating()
    {
        return updating;
    }

    /// <summary>
    /// Reads the title back from the header first, so a title set directly on the header is what
    /// gets returned.
    /// </summary>
    public string GetCaption()
    {
        caption = header.GetTitle();
        return caption;
    }

    public void SetCaption(string value)
    {
        caption = value;
        header.SetTitle(caption);
    }

    internal string GetNewItemName()
    {
        return newItemName;
    }

    internal void SetNewItemName(string value)
    {
        newItemName = value;
    }

    internal bool GetShowLeadingSeparator()
    {
        return showLeadingSeparator;
    }

    /// <summary>
    /// Stores the flag and shows or hides the separator at once; the constructor defaults it to
    /// visible.
    /// </summary>
    internal void SetShowLeadingSeparator(bool value)
    {
        showLeadingSeparator = value;
        leadingSeparator.Visible = showLeadingSeparator;
    }

    internal bool GetShowTrailingSeparator()
    {
        return showTrailingSeparator;
    }

    internal void SetShowTrailingSeparator(bool value)
    {
        showTrailingSeparator = value;
        trailingSeparator.Visible = showTrailingSeparator;
    }

    private void OnControlLoad(object sender, System.EventArgs e)
    {
        // In the designer no images, nodes or button states are applied.
        if (DesignMode)
        {
            return;
        }

        ApplyImages();
        LoadNodes();
        UpdateButtonStates();
    }

    /// <summary>
    /// Replaces the designer images with images looked up by key in imageList; a key the list lacks
    /// gives a null image. Each menu item and its toolbar twin get the same key.
    /// </summary>
    private void ApplyImages()
    {
        treeView.ImageList = imageList;
        mnuNew.Image = imageList.Images[StringTable.GetString(23807106)];
        mnuRename.Image = imageList.Images["btnRename"];
        mnuProperties.Image = imageList.Images["btnProperties"];
        mnuCopyToClipboard.Image = imageList.Images[StringTable.GetString(23806491)];
        mnuRemove.Image = imageList.Images["Remove"];
        mnuExpand.Image = imageList.Images[StringTable.GetString(23807211)];
        mnuSortAscending.Image = imageList.Images[StringTable.GetString(23807198)];
        mnuSortDescending.Image = imageList.Images["btnCollapse"];
        btnNewItem.Image = imageList.Images[StringTable.GetString(23807106)];
        btnNewCategory.Image = imageList.Images["btnRename"];
        btnCut.Image = imageList.Images["btnProperties"];
        btnPaste.Image = imageList.Images[StringTable.GetString(23806491)];
        btnCopy.Image = imageList.Images["Remove"];
        btnView.Image = imageList.Images[StringTable.GetString(23807211)];
        viewSortAscendingItem.Image = imageList.Images[StringTable.GetString(23807198)];
        viewSortDescendingItem.Image = imageList.Images["btnCollapse"];
    }

    private void LoadNodes()
    {
        LoadNodes(OrderColumn);
    }

    /// <summary>
    /// Rebuilds the tree from all rows, sorted by orderColumn, which may carry a " DESC" suffix.
    /// Each row's order column is then rewritten to its position, so gaps close: stored orders 3,
    /// 7, 9 become 0, 1, 2. With no table the tree is just cleared, and the finally still ends the
    /// update.
    /// </summary>
    private void LoadNodes(string orderColumn)
    {
        try
        {
            treeView.BeginUpdate();
            ClearNodes();

            if (dataTable == null)
            {
                return;
            }

            IconLibrary treeViewImages = new IconLibrary();

            // An empty filter selects every row; only the sort expression matters.
            DataRow[] rows = dataTable.Select(string.Empty, orderColumn);

            int i = 0;
            for (int index = 0; index < rows.Length; index++)
            {
                DataRow row = rows[index];
                string name = row[NameColumn].ToString();

                TreeNode node = treeView.Nodes.Add(name);
                node.Tag = row;
                SetNodeImage(node);

                row[OrderColumn] = i;
                i++;
            }
        }
        finally
        {
            treeView.EndUpdate();
        }
    }

    /// <summary>
    /// Every node uses the first image in the list.
    /// </summary>
    private void SetNodeImage(TreeNode node)
    {
        node.ImageIndex = 0;
    }

    /// <summary>
    /// Copies each top-level node's index into its row, so after a move the table's order matches
    /// the list: swapping the first two nodes sets their orders to 0 and 1 in the new sequence.
    /// </summary>
    private void UpdateOrder()
    {
        int order;
        DataRow dataRow;

        foreach (TreeNode node in treeView.Nodes)
        {
            order = node.Index;
            dataRow = (DataRow)node.Tag;
            dataRow[OrderColumn] = order;
        }
    }

    internal void ClearNodes()
    {
        treeView.Nodes.Clear();
        treeView.SelectedNode = null;
    }

    /// <summary>
    /// Appends a new row and node at the end and selects it, which raises AfterSelect and so
    /// refreshes the buttons. The new order is the highest stored order plus one: after LoadNodes
    /// over four rows the highest is 3, so the new row gets 4. With no rows, or an order that does
    /// not parse as an int, order stays 0 and becomes 1. Needs a table to have been set.
    /// </summary>
    internal TreeNode AddNode(bool ensureVisible, string name)
    {
        try
        {
            treeView.BeginUpdate();

            // Id generation is left to AppUtilities.GetNextId over the id column.
            string catIdString = AppUtilities.GetNextId(dataTable, IdColumn);
            string descending = " DESC";
            // Sorting descending puts the row with the highest order first, so only rows[0] needs
            // reading.
            DataRow[] rows = dataTable.Select(string.Empty, OrderColumn + descending);
            int order = 0;
            if (0 < rows.Length)
            {
                string orderText = rows[0][OrderColumn].ToString();
                int.TryParse(orderText, out order);
            }

            order += 1;

            DataRow row = dataTable.NewRow();
            row[IdColumn] = catIdString;
            row[NameColumn] = name;
            row[OrderColumn] = order;

            dataTable.Rows.Add(row);

            TreeNode node = treeView.Nodes.Add(name);
            node.Tag = row;
            SetNodeImage(node);

            treeView.SelectedNode = node;
            if (ensureVisible)
            {
                node.EnsureVisible();
            }

            return node;
        }
        finally
        {
            treeView.EndUpdate();
        }
    }

    /// <summary>
    /// Opens EntryDialog on the selected row's name. Returns false with no selection or on Cancel;
    /// otherwise writes the new name to both the node text and the row and returns true.
    /// </summary>
    internal bool RenameSelected()
    {
        try
        {
            if (treeView.SelectedNode == null)
            {
                return false;
            }

            treeView.BeginUpdate();

            TreeNode node = treeView.SelectedNode;
            DataRow row = (DataRow)node.Tag;
            string originalName = row[NameColumn].ToString();

            EntryDialog nameForm = new EntryDialog();
            nameForm.Text = StringTable.GetString(23807031);

            nameForm.SetName(originalName);

            if (DialogResult.Cancel == nameForm.ShowDialog(this))
            {
                return false;
            }

            string newName = nameForm.GetName();
            node.Text = newName;
            row[NameColumn] = newName;

            return true;
        }
        finally
        {
            treeView.EndUpdate();
        }
    }

    /// <summary>
    /// Removes the selected node through the tree's DeleteNode and, only if that reports success,
    /// raises itemAction with the row's id. Text, row and id are read first because the node is
    /// gone afterwards; with no selection nothing happens.
    /// </summary>
    internal void OpenSelected()
    {
        if (treeView.SelectedNode == null)
        {
            return;
        }

        TreeNode node = treeView.SelectedNode;
        string name = node.Text;

        DataRow row = (DataRow)node.Tag;
        string orderid = row[IdColumn].ToString();

        if (!treeView.DeleteNode(node, true))
        {
            return;
        }

        if (itemAction != null)
        {
            ValueHolder args = new ValueHolder();
            args.SetValue(orderid);

            itemAction.Invoke(this, args);
        }
    }

    /// <summary>
    /// Moves the selected node up via the tree, then renumbers the rows from the node positions;
    /// updating is held true for the duration.
    /// </summary>
    internal void ExpandAll()
    {
        try
        {
            updating = true;
            this.treeView.MoveNodeUp();
            UpdateOrder();
        }
        finally
        {
            updating = false;
        }
    }

    /// <summary>
    /// Moves the selected node down via the tree, then renumbers the rows, with updating held true
    /// as in ExpandAll.
    /// </summary>
    internal void CollapseAll()
    {
        try
        {
            updating = true;
            this.treeView.MoveNodeDown();
            UpdateOrder();
        }
        finally
        {
            updating = false;
        }
    }

    /// <summary>
    /// Re-sorts by name rather than by order and makes that sort permanent in the order column.
    /// Names "b", "a", "c" ascending end with a=0, b=1, c=2. Rebuilding clears the selection, so
    /// the selection-dependent items end up disabled.
    /// </summary>
    internal void Reload(bool desc)
    {
        string orderStr = NameColumn;

        if (desc)
        {
            orderStr += " DESC";
        }

        LoadNodes(orderStr);
        UpdateOrder();
        UpdateButtonStates();
    }

    /// <summary>
    /// Refreshes which items are enabled just before the menu shows, so they match the current
    /// selection.
    /// </summary>
    private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
    {
        try
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            UpdateButtonStates();
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    /// <summary>
    /// Adds a node with the default new-item name and starts in-place label editing on it, which
    /// the tree's LabelEdit setting allows.
    /// </summary>
    private void New_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            TreeNode node = AddNode(true, newItemName);
            node.BeginEdit();
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void Rename_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            RenameSelected();
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void Remove_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            OpenSelected();
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void MoveUp_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            ExpandAll();
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void MoveDown_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            CollapseAll();
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void SortAscending_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            Reload(false);
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void SortDescending_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            Reload(true);
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void treeView_Activated(object sender, TreeNodeEventArgs3 args)
    {
        try
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            RenameSelected();
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void treeView_DeleteRequested(object sender, TreeNodeEventArgs2 args)
    {
        try
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            OpenSelected();
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    private void treeView_AfterLabelEdit(object sender, LabelEditEventArgs args)
    {
    }

    /// <summary>
    /// Refreshes buttons, then raises selectionChanged only if someone subscribed. The flag is true
    /// when a node is selected. The key is the row id, or an empty string when nothing is selected
    /// and the node is null.
    /// </summary>
    private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
        try
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            UpdateButtonStates();

            bool selected = false;
            TreeNode node = null;

            if (treeView.SelectedNode == null)
            {
                selected = false;
            }
            else
            {
                selected = true;
                node = treeView.SelectedNode;
            }

            if (selectionChanged != null)
            {
                TreeNodeState args = new TreeNodeState();
                args.SetIsChecked(selected);
                args.SetNode(node);

                if (node != null)
                {
                    DataRow row = (DataRow)node.Tag;
                    args.SetKey(row[IdColumn].ToString());
                }
                else
                {
                    args.SetKey(string.Empty);
                }

                selectionChanged.Invoke(this, args);
            }
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    }

    /// <summary>
    /// Rename, delete, move up and move down act on the selected node, so they are enabled only
    /// when one exists. The new item and the sort items are left alone and stay available.
    /// </summary>
    private void UpdateButtonStates()
    {
        if (treeView.SelectedNode == null)
        {
            mnuRename.Enabled = false;
            mnuProperties.Enabled = false;
            mnuCopyToClipboard.Enabled = false;
            mnuRemove.Enabled = false;
            btnNewCategory.Enabled = false;
            btnCut.Enabled = false;
            btnPaste.Enabled = false;
            btnCopy.Enabled = false;
            return;
        }

        mnuRename.Enabled = true;
        mnuProperties.Enabled = true;
        mnuCopyToClipboard.Enabled = true;
        mnuRemove.Enabled = true;
        btnNewCategory.Enabled = true;
        btnCut.Enabled = true;
        btnPaste.Enabled = true;
        btnCopy.Enabled = true;
    }

    /// <summary>
    /// Clears nodes and then refreshes button states so the selection-dependent items match the
    /// empty tree.
    /// </summary>
    internal void ClearTree()
    {
        treeView.Nodes.Clear();
        UpdateButtonStates();
    }
}
#pragma warning restore 1591
