/*
 * Shows the rows of a bound DataTable as a one-column list, with toolbar buttons and a context
 * menu to add, rename, delete, reorder and sort them. SetDataTable and Load rebuild the list
 * through m__Reset, which tags each ListViewItem with its DataRow and renumbers the order column
 * 0..n-1 in display order. Moves run in the list view first, then copy each item's position back
 * into its row. Selection changes re-enable the commands and notify subscribers added through
 * AddSelectionChanged. Deletions pass the removed row's ID to subscribers added through
 * AddItemDeleted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Data;

    public sealed class DataItemListControl : UserControl
    {
        /// <summary>
        /// Owns the context menu and image list created in InitializeComponent, so Dispose releases
        /// them with the control.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ToolStrip TS;
        private ToolStripButton btnItemNew;
        private ToolStripButton btnItemDelete;
        private ToolStripSeparator tsSep1;
        private ToolStripButton btnItemMoveUp;
        private ToolStripButton btnItemMoveDown;
        private ToolStripSeparator tsSep2;
        private ToolStripDropDownButton btnSort;
        private ToolStripMenuItem mnuSrtOld;
        private ToolStripMenuItem mnuSrtNew;
        private ContextMenuStrip _CM;
        private ToolStripMenuItem mnuItemNew;
        private ToolStripMenuItem mnuItemDelete;
        private ToolStripSeparator mnuSep1;
        private ToolStripMenuItem mnuItemMoveUp;
        private ToolStripMenuItem mnuItemMoveDown;
        private ToolStripSeparator mnuSep2;
        private ToolStripMenuItem mnuSort;
        private ToolStripMenuItem mnuSortOld;
        private ToolStripMenuItem mnuSortNew;
        private ImageList IL;
        /// <summary>
        /// MultiSelect is false, so SelectedItems[0] is the whole selection wherever it is read.
        /// Each item's Tag holds its DataRow.
        /// </summary>
        private DataListView lvwItems;
        private ColumnHeader colDisplayName;
        private ToolStripButton btnItemRename;
        private ToolStripMenuItem mnuItemRename;
        private ToolStripSeparator mnuTsLineNew;
        private ToolStripSeparator mnuTsLineDel;
        private SectionHeader _Title;

        /// <summary>
        /// Deletion subscribers. AddItemDeleted and RemoveItemDeleted maintain the list, and
        /// DeleteSelectedItem invokes it with the removed row's ID.
        /// </summary>
        private SelectionHandler m__DT_Handle;
        /// <summary>
        /// Selection subscribers, invoked with a SelectionState by the event form of
        /// Handle_Item_Select.
        /// </summary>
        private ProgressEventHandler m__SelChg_Handle;
        /// <summary>
        /// The bound table. It stays null until SetDataTable is called, and while it is null
        /// m__Reset leaves the list empty.
        /// </summary>
        private DataTable m__DataTable;
        /// <summary>
        /// True only while MoveItemsUp or MoveItemsDown runs; GetIsBusy exposes it.
        /// </summary>
        private bool m__IgnoreItems;
        /// <summary>
        /// Cached header caption; GetHeaderText refreshes it from _Title before returning it.
        /// </summary>
        private string m__UI_Caption;
        /// <summary>
        /// Text given to items created by Handle_Item_Add, read and written through GetNewItemText
        /// and SetNewItemText.
        /// </summary>
        private string m__UI_Column_DispName;
        /// <summary>
        /// Visibility flags for the leading toolbar separator (mnuTsLineNew) and the right-aligned
        /// trailing one (mnuTsLineDel).
        /// </summary>
        private bool m__UI_TS_Vis_New;
        private bool m__UI_TS_Vis_Del;

        /// <summary>
        /// Column holding each row's shown name. List item text is read from it, and renames write
        /// to it.
        /// </summary>
        private static readonly string m__Col_Index_UI = StringTable.GetString(23806265);
        /// <summary>
        /// Column holding each row's list position. m__Reset and m__UpdateItemIndex rewrite it, and
        /// AddItem appends after its highest value.
        /// </summary>
        private static readonly string m__Col_ItemIndex = StringTable.GetString(23806252);
        /// <summary>
        /// Column holding the row ID. AppUtilities.GetNextId fills it, and its value is passed to
        /// delete and selection subscribers.
        /// </summary>
        private static readonly string m__Col_ItemID = StringTable.GetString(23806240);

        public DataItemListControl()
        {	
        	    // These styles apply only to this control's own painting, not to the child list or
        	    // toolbar.
        	    SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.ResizeRedraw, true);
                SetStyle(ControlStyles.DoubleBuffer, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // Every field wired below is created here, so this call must come before any handler
            // is attached.
            InitializeComponent();

            // Opening recomputes the enabled state, so the menu reflects the current selection
            // each time it shows.
            this._CM.Opening += new System.ComponentModel.CancelEventHandler(Handle_CM_Opening);

			lvwItems.Dock = DockStyle.Fill;
            lvwItems.SmallImageList = IL;
            // Overrides the Nonclickable header set in InitializeComponent; Handle_Item_Select
            // resizes columns only while the header is hidden.
            lvwItems.HeaderStyle = ColumnHeaderStyle.None;
            lvwItems.FullRowSelect = true;

            lvwItems.ContextMenuStrip = _CM;

            lvwItems.AllowDrop = true;

            // Activating an item opens the rename dialog, and a delete request from the list
            // deletes the selected item.
            lvwItems.AddItemActivated(new ErrorEventHandler(this.Handle_Item_Activated));
            lvwItems.AddItemDeleted(new ErrorHandler(this.Handle_Item_DeleteRequest));

            lvwItems.SelectedIndexChanged += new EventHandler(Handle_Item_Select);
            // Menu items and toolbar buttons share the same handlers, so each command behaves the
            // same from either place.
            this.mnuItemNew.Click += new EventHandler(Handle_Item_Add);
            this.mnuItemMoveUp.Click += new EventHandler(Handle_Item_MoveUp);
            this.mnuItemRename.Click += new EventHandler(Handle_Item_Rename);
            this.mnuItemDelete.Click += new EventHandler(Handle_Item_Delete);
            this.mnuItemMoveDown.Click += new EventHandler(Handle_Item_MoveDown);

            this.mnuSortOld.Click += new EventHandler(Handle_SortOld);
            this.mnuSortNew.Click += new EventHandler(Handle_SortNew);


            this.btnItemNew.Click += new EventHandler(this.Handle_Item_Add);
            this.btnItemMoveUp.Click += new EventHandler(this.Handle_Item_MoveUp);
            this.btnItemRename.Click += new EventHandler(this.Handle_Item_Rename);
            this.btnItemDelete.Click += new EventHandler(this.Handle_Item_Delete);
            this.btnItemMoveDown.Click += new EventHandler(this.Handle_Item_MoveDown);

            this.mnuSrtOld.Click += new EventHandler(this.Handle_SortOld);
            this.mnuSrtNew.Click += new EventHandler(this.Handle_SortNew);

            // Images and data binding wait for Load, which does nothing in the designer.
            this.Load += new EventHandler(Handle_Load);         

            m__IgnoreItems = false;
            
            // The caption and the new-item text start from the string table; SetHeaderText and
            // SetNewItemText replace them.
            m__UI_Caption = StringTable.GetString(23810046);
            _Title.SetTitle(this.m__UI_Caption);
            
            m__UI_Column_DispName = StringTable.GetString(23806418);

            // By default the leading separator is shown and the trailing one is hidden.
            SetShowToolSeparator(true);
            SetShowTrailingSeparator(false);

        }

        /// <summary>
        /// Disposes the components container, which holds the context menu and image list, then
        /// lets the base class dispose the control and its children.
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
        /// Builds the toolbar, context menu, image list, list view and title header, taking names,
        /// texts and resource keys from the string table. Layout is suspended while the children
        /// are configured and resumed once all are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataItemListControl));
            this.TS = new System.Windows.Forms.ToolStrip();
            this.mnuTsLineNew = new System.Windows.Forms.ToolStripSeparator();
            this.btnItemNew = new System.Windows.Forms.ToolStripButton();
            this.btnItemRename = new System.Windows.Forms.ToolStripButton();
            this.btnItemDelete = new System.Windows.Forms.ToolStripButton();
            this.tsSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnItemMoveUp = new System.Windows.Forms.ToolStripButton();
            this.btnItemMoveDown = new System.Windows.Forms.ToolStripButton();
            this.tsSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSort = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnuSrtOld = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSrtNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTsLineDel = new System.Windows.Forms.ToolStripSeparator();
            this._CM = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuItemNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemRename = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuItemMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuItemMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSort = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSortOld = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSortNew = new System.Windows.Forms.ToolStripMenuItem();
            this.IL = new System.Windows.Forms.ImageList(this.components);
            this.lvwItems = new DataListView();
            this.colDisplayName = new System.Windows.Forms.ColumnHeader();
            this._Title = new SectionHeader();
            this.TS.SuspendLayout();
            this._CM.SuspendLayout();
            this.SuspendLayout();

            this.TS.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.TS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mnuTsLineNew,
                this.btnItemNew,
                this.btnItemRename,
                this.btnItemDelete,
                this.tsSep1,
                this.btnItemMoveUp,
                this.btnItemMoveDown,
                this.tsSep2,
                this.btnSort,
                this.mnuTsLineDel});
            this.TS.Location = new System.Drawing.Point(0, 24);
            this.TS.Name = StringTable.GetString(23806234);
            this.TS.Size = new System.Drawing.Size(200, 25);
            this.TS.TabIndex = 0;
            this.TS.Text = StringTable.GetString(23806234);

            this.mnuTsLineNew.Name = StringTable.GetString(23806218);
            this.mnuTsLineNew.Size = new System.Drawing.Size(6, 25);

            this.btnItemNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnItemNew.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(23806319))));
            this.btnItemNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnItemNew.Name = StringTable.GetString(23806299);
            this.btnItemNew.Size = new System.Drawing.Size(23, 22);
            this.btnItemNew.Text = StringTable.GetString(23806281);

            this.btnItemRename.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnItemRename.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(23807676))));
            this.btnItemRename.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnItemRename.Name = StringTable.GetString(23807653);
            this.btnItemRename.Size = new System.Drawing.Size(23, 22);
            this.btnItemRename.Text = StringTable.GetString(23807632);

            this.btnItemDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnItemDelete.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(23806110))));
            this.btnItemDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnItemDelete.Name = StringTable.GetString(23806085);
            this.btnItemDelete.Size = new System.Drawing.Size(23, 22);
            this.btnItemDelete.Text = StringTable.GetString(23806198);

            this.tsSep1.Name = StringTable.GetString(23807627);
            this.tsSep1.Size = new System.Drawing.Size(6, 25);

            this.btnItemMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnItemMoveUp.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(23806155))));
            this.btnItemMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnItemMoveUp.Name = StringTable.GetString(23806006);
            this.btnItemMoveUp.Size = new System.Drawing.Size(23, 22);
            this.btnItemMoveUp.Text = StringTable.GetString(23805995);

            this.btnItemMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnItemMoveDown.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(23805978))));
            this.btnItemMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnItemMoveDown.Name = StringTable.GetString(23805959);
            this.btnItemMoveDown.Size = new System.Drawing.Size(23, 22);
            this.btnItemMoveDown.Text = StringTable.GetString(23806070);

            this.tsSep2.Name = StringTable.GetString(23807725);
            this.tsSep2.Size = new System.Drawing.Size(6, 25);

            this.btnSort.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mnuSrtOld,
                this.mnuSrtNew});
            this.btnSort.Image = ((System.Drawing.Image)(resources.GetObject(StringTable.GetString(23807703))));
            this.btnSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSort.Name = StringTable.GetString(23807548);
            this.btnSort.Size = new System.Drawing.Size(29, 22);
            this.btnSort.Text = StringTable.GetString(23807539);

            this.mnuSrtOld.Name = StringTable.GetString(23807522);
            this.mnuSrtOld.Size = new System.Drawing.Size(119, 22);
            this.mnuSrtOld.Text = StringTable.GetString(23807504);

            this.mnuSrtNew.Name = StringTable.GetString(23807491);
            this.mnuSrtNew.Size = new System.Drawing.Size(119, 22);
            this.mnuSrtNew.Text = StringTable.GetString(23807602);

            this.mnuTsLineDel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mnuTsLineDel.Name = StringTable.GetString(23807581);
            this.mnuTsLineDel.Size = new System.Drawing.Size(6, 25);

            this._CM.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mnuItemNew,
                this.mnuItemRename,
                this.mnuItemDelete,
                this.mnuSep1,
                this.mnuItemMoveUp,
                this.mnuItemMoveDown,
                this.mnuSep2,
                this.mnuSort});
            this._CM.Name = StringTable.GetString(23807555);
            this._CM.Size = new System.Drawing.Size(216, 170);

            this.mnuItemNew.Name = StringTable.GetString(23807910);
            this.mnuItemNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.mnuItemNew.Size = new System.Drawing.Size(215, 22);
            this.mnuItemNew.Text = StringTable.GetString(23807892);

            this.mnuItemRename.Name = StringTable.GetString(23807879);
            this.mnuItemRename.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.mnuItemRename.Size = new System.Drawing.Size(215, 22);
            this.mnuItemRename.Text = StringTable.GetString(23807986);

            this.mnuItemDelete.Name = StringTable.GetString(23809077);
            this.mnuItemDelete.ShortcutKeyDisplayString = StringTable.GetString(23809062);
            this.mnuItemDelete.Size = new System.Drawing.Size(215, 22);
            this.mnuItemDelete.Text = StringTable.GetString(23809048);

            this.mnuSep1.Name = StringTable.GetString(23807963);
            this.mnuSep1.Size = new System.Drawing.Size(212, 6);

            this.mnuItemMoveUp.Name = StringTable.GetString(23809133);
            this.mnuItemMoveUp.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Up)));
            this.mnuItemMoveUp.Size = new System.Drawing.Size(215, 22);
            this.mnuItemMoveUp.Text = StringTable.GetString(23809122);

            this.mnuItemMoveDown.Name = StringTable.GetString(23809097);
            this.mnuItemMoveDown.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Down)));
            this.mnuItemMoveDown.Size = new System.Drawing.Size(215, 22);
            this.mnuItemMoveDown.Text = StringTable.GetString(23807800);

            this.mnuSep2.Name = StringTable.GetString(23807783);
            this.mnuSep2.Size = new System.Drawing.Size(212, 6);

            this.mnuSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mnuSortOld,
                this.mnuSortNew});
            this.mnuSort.Name = StringTable.GetString(23807748);
            this.mnuSort.Size = new System.Drawing.Size(215, 22);
            this.mnuSort.Text = StringTable.GetString(23807867);

            this.mnuSortOld.Name = StringTable.GetString(23807842);
            this.mnuSortOld.Size = new System.Drawing.Size(119, 22);
            this.mnuSortOld.Text = StringTable.GetString(23807504);

            this.mnuSortNew.Name = StringTable.GetString(23807820);
            this.mnuSortNew.Size = new System.Drawing.Size(119, 22);
            this.mnuSortNew.Text = StringTable.GetString(23807602);

            this.IL.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.IL.ImageSize = new System.Drawing.Size(16, 16);
            this.IL.TransparentColor = System.Drawing.Color.Transparent;

            this.lvwItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.colDisplayName});
            this.lvwItems.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvwItems.HideSelection = false;
            this.lvwItems.LabelEdit = true;
            this.lvwItems.Location = new System.Drawing.Point(4, 48);
            this.lvwItems.MultiSelect = false;
            this.lvwItems.Name = StringTable.GetString(23807008);
            this.lvwItems.Size = new System.Drawing.Size(188, 120);
            this.lvwItems.TabIndex = 3;
            this.lvwItems.UseCompatibleStateImageBehavior = false;
            this.lvwItems.View = System.Windows.Forms.View.Details;

            this.colDisplayName.Text = StringTable.GetString(23806995);

            this._Title.BackColor = System.Drawing.Color.SlateGray;
            this._Title.Dock = System.Windows.Forms.DockStyle.Top;
            this._Title.ForeColor = System.Drawing.Color.White;
            this._Title.Location = new System.Drawing.Point(0, 0);
            this._Title.Name = StringTable.GetString(23807150);
            this._Title.SetShowBottomBar(true);
            this._Title.SetShowLeftBar(true);
            this._Title.SetShowRightBar(true);
            this._Title.Size = new System.Drawing.Size(200, 24);
            this._Title.TabIndex = 0;
            this._Title.TabStop = false;
            this._Title.SetTitle(StringTable.GetString(23810046));

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lvwItems);
            this.Controls.Add(this.TS);
            this.Controls.Add(this._Title);
            this.Name = StringTable.GetString(23806982);
            this.Size = new System.Drawing.Size(200, 200);
            this.TS.ResumeLayout(false);
            this.TS.PerformLayout();
            this._CM.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Adds a deletion subscriber without a lock. It combines the handler with the list it read
        /// and swaps the result in with CompareExchange. If another thread changed the field
        /// between the read and the swap, the returned value differs from the one read, and the
        /// loop retries on the fresh list.
        /// </summary>
        internal void AddItemDeleted(SelectionHandler _d)
        {
            SelectionHandler _dlgt = m__DT_Handle;
            SelectionHandler _dlgt2;

            do
            {
                _dlgt2 = _dlgt;
                SelectionHandler _src = (SelectionHandler)Delegate.Combine(_dlgt2, _d);
                _dlgt = System.Threading.Interlocked.CompareExchange<SelectionHandler>(ref this.m__DT_Handle, _src, _dlgt2);
            }
            while (_dlgt != _dlgt2);

        }

        /// <summary>
        /// Removes a deletion subscriber with the same retry loop. Removing a handler that is not
        /// in the list leaves the list unchanged, and removing the last one leaves the field null.
        /// </summary>
        internal void RemoveItemDeleted(SelectionHandler _d)
        {
            SelectionHandler _dlgt = m__DT_Handle;
            SelectionHandler _dlgt2;

            do
            {
                _dlgt2 = _dlgt;
                SelectionHandler _src = (SelectionHandler)Delegate.Remove(_dlgt2, _d);
                _dlgt = System.Threading.Interlocked.CompareExchange<SelectionHandler>(ref this.m__DT_Handle, _src, _dlgt2);
            }
            while (_dlgt != _dlgt2);

        }

        /// <summary>
        /// Adds a selection subscriber with the same compare-and-swap loop as AddItemDeleted.
        /// </summary>
        internal void AddSelectionChanged(ProgressEventHandler e)
        {
            ProgressEventHandler _dlgt = m__SelChg_Handle;
            ProgressEventHandler _dlgt2;

            do
            {
                _dlgt2 = _dlgt;
                ProgressEventHandler _src = (ProgressEventHandler)Delegate.Combine(_dlgt2, e);
                _dlgt = System.Threading.Interlocked.CompareExchange<ProgressEventHandler>(ref this.m__SelChg_Handle, _src, _dlgt2);
            }
            while (_dlgt != _dlgt2);

        }

        /// <summary>
        /// Removes a selection subscriber with the same loop as RemoveItemDeleted.
        /// </summary>
        internal void RemoveSelectionChanged(ProgressEventHandler e)
        {
            ProgressEventHandler _dlgt = m__SelChg_Handle;
            ProgressEventHandler _dlgt2;

            do
            {
                _dlgt2 = _dlgt;
                ProgressEventHandler _src = (ProgressEventHandler)Delegate.Remove(_dlgt2, e);
                _dlgt = System.Threading.Interlocked.CompareExchange<ProgressEventHandler>(ref this.m__SelChg_Handle, _src, _dlgt2);
            }
            while (_dlgt != _dlgt2);
        }
               
        /// <summary>
        /// Returns the bound table, or null when none has been set.
        /// </summary>
        internal DataTable GetDataTable()
        { if (this.m__DataTable == null) return null; 
            return this.m__DataTable; }

        /// <summary>
        /// Binding rebuilds the list in order-column order and refreshes command state at once;
        /// passing null empties the list.
        /// </summary>
        internal void SetDataTable(DataTable _d) { this.m__DataTable = _d;
            m__Bind_Prim();
            Handle_Item_Select();
        }

        /// <summary>
        /// These getters return the child controls themselves, so callers change the live controls
        /// directly.
        /// </summary>
        internal DataListView GetItemListView() { return this.lvwItems; }
        internal ToolStrip GetToolStrip() { return this.TS; }
        internal ImageList GetImageList() { return this.IL; }

        /// <summary>
        /// Only replaces the field. m__Set_IL, run at Load, is what applies IL to the list and to
        /// the command images.
        /// </summary>
        internal void SetImageList(ImageList _il)
        {
            this.IL = _il;
        }

        /// <summary>
        /// True while a move is reordering items; see m__IgnoreItems.
        /// </summary>
        internal bool GetIsBusy()
        {
            return m__IgnoreItems;
        }



        /// <summary>
        /// Reads the title back from _Title, so the cache matches whatever the header shows.
        /// </summary>
        public string GetHeaderText()
        {
            this.m__UI_Caption = _Title.GetTitle();
            return this.m__UI_Caption;
        } 
        
        /// <summary>
        /// Updates the cache and the header together.
        /// </summary>
        public void SetHeaderText(string _s)
        {
            this.m__UI_Caption = _s;
            _Title.SetTitle(this.m__UI_Caption);
        }

        internal string GetNewItemText() { return m__UI_Column_DispName; }
        internal void SetNewItemText(string _s) { this.m__UI_Column_DispName = _s; } 

        /// <summary>
        /// Each setter stores its flag and applies it to the matching separator's Visible at once.
        /// </summary>
        internal bool GetShowToolSeparator() { return this.m__UI_TS_Vis_New; } 
        internal void SetShowToolSeparator(bool _b) { this.m__UI_TS_Vis_New = _b; this.mnuTsLineNew.Visible = this.m__UI_TS_Vis_New; }

        internal bool GetShowTrailingSeparator() { return this.m__UI_TS_Vis_Del; } 
        internal void SetShowTrailingSeparator(bool _b) { this.m__UI_TS_Vis_Del = _b; this.mnuTsLineDel.Visible = this.m__UI_TS_Vis_Del; }

        /// <summary>
        /// Applies images, rebuilds the list from any bound table, then sets command state. In the
        /// designer it returns before doing any of this.
        /// </summary>
        private void Handle_Load(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            m__Set_IL();

            this.m__Bind_Prim();

            Handle_Item_Select();
        }

        /// <summary>
        /// Replaces the resource images set in InitializeComponent with images looked up by key in
        /// IL. The menu item and toolbar button for each command get the same key.
        /// </summary>
        private void m__Set_IL()
        {
            lvwItems.SmallImageList = IL;

            mnuItemMoveUp.Image = IL.Images["Add_Cur"];
            mnuItemDelete.Image = IL.Images["Del"];
            mnuItemMoveDown.Image = IL.Images["Browse"];
            mnuItemNew.Image = IL.Images["Add"];
            mnuItemRename.Image = IL.Images["Rename"];
            mnuSort.Image = IL.Images[StringTable.GetString(23807211)];
            mnuSortNew.Image = IL.Images["SortNew"];
            mnuSortOld.Image = IL.Images["SortOld"];

            btnItemNew.Image = IL.Images["Add"];
            btnItemMoveUp.Image = IL.Images["Add_Cur"];
            btnItemMoveDown.Image = IL.Images["Browse"];
            btnItemDelete.Image = IL.Images["Del"];
            btnItemRename.Image = IL.Images["Rename"];
            btnSort.Image = IL.Images[StringTable.GetString(23807211)];
            mnuSrtOld.Image = IL.Images["SortOld"];
            mnuSrtNew.Image = IL.Images["SortNew"];
        }

        /// <summary>
        /// Rebuilds in stored order, ascending by the order column.
        /// </summary>
        private void m__Bind_Prim()
        {
            m__Reset(m__Col_ItemIndex);
        }

        /// <summary>
        /// Clears the list, then, if a table is bound, adds one item per row sorted by _sortcol and
        /// rewrites the order column to 0..n-1 in that order. Example: order values 5, 2, 9 come
        /// back as 2, 5, 9 and are stored as 0, 1, 2. EndUpdate sits in finally, so the early
        /// return with no table still resumes drawing.
        /// </summary>
        private void m__Reset(string _sortcol)
        {
            try
            {
                this.lvwItems.BeginUpdate();

                ClearItems();

                if (this.m__DataTable == null)
                {
                    return;
                }

                new IconLibrary();

                int _ctr = 0;
                string _name;
                DataRow[] _foundrows;
                ListViewItem _item;
                // An empty filter selects every row; _sortcol is a DataTable sort expression, a
                // column name optionally followed by DESC.
                _foundrows = this.m__DataTable.Select(string.Empty, _sortcol);

                for (int _loop1 = 0; _loop1 < _foundrows.Length; _loop1++)
                {
                    DataRow _row = _foundrows[_loop1];

                    _name = _row[m__Col_Index_UI].ToString();
                    _item = this.lvwItems.Items.Add(_name);
                    // Every later rename, move and delete finds its data through the row stored in
                    // Tag.
                    _item.Tag = _row;

                    m__Bind_Item(_item);
                    
                    // The counter starts at 0 and rises once per item, so the stored position
                    // equals the item's index in the list.
                    _row[m__Col_ItemIndex] = _ctr;

                    _ctr += 1;
                }

                this.lvwItems.ResizeColumns();

            }
            finally
            {
                this.lvwItems.EndUpdate();
            }
        }

        /// <summary>
        /// Every item gets the first image in the small image list.
        /// </summary>
        private void m__Bind_Item(ListViewItem _item)
        {
                _item.ImageIndex = 0;        
        }

        /// <summary>
        /// Copies each item's current list position into its row's order column, so a move in the
        /// view becomes the stored order. Example: if the item at index 2 ends up at index 1, its
        /// row stores 1.
        /// </summary>
        private void m__UpdateItemIndex()
        {
            int _idx;
            System.Data.DataRow _row;

            foreach (ListViewItem _item in this.lvwItems.Items)
            {
                _idx = _item.Index;
                _row = (DataRow)_item.Tag;
                _row[m__Col_ItemIndex] = _idx;
            }
        }

        /// <summary>
        /// Empties only the list view; the rows stay in the bound table.
        /// </summary>
        internal void ClearItems()
        {
            this.lvwItems.Items.Clear();

            for (int _idx = 0; _idx < this.lvwItems.Items.Count; _idx ++)
            {
                this.lvwItems.SelectedItems[_idx].Selected = false;
                this.lvwItems.SelectedItems[_idx].Focused = false;
            }
        }

        /// <summary>
        /// Creates a row with a new ID, the given text and an order value one above the highest
        /// stored. It adds the row to the table and the list, then selects it. Example: stored
        /// values 0, 1, 2 give 3; an empty table, or a top value that does not parse, gives 1. A
        /// table must be bound before calling.
        /// </summary>
        internal ListViewItem AddItem(bool _isedit, string _val)
        {
            ListViewItem _item;
            try
            {
                this.lvwItems.BeginUpdate();

                string _newitemid;

                _newitemid = AppUtilities.GetNextId(this.m__DataTable, m__Col_ItemID);

                // Sorting descending puts the highest order value first.
                string _sortcol = m__Col_ItemIndex + " DESC";
                System.Data.DataRow[] _foundrows;
                _foundrows = this.m__DataTable.Select(string.Empty, _sortcol);

                int _itemidx = 0;
                if (_foundrows.Length > 0)
                {
                    string _strnext = _foundrows[0][m__Col_ItemIndex].ToString();
                    int.TryParse(_strnext, out _itemidx);                    
                }
                _itemidx++;

                System.Data.DataRow _row = this.m__DataTable.NewRow();

                _row[m__Col_ItemID] = _newitemid;
                _row[m__Col_Index_UI] = _val;
                _row[m__Col_ItemIndex] = _itemidx;

                // The row joins the table before the item is created, so the item's Tag points at
                // a row already in the table.
                this.m__DataTable.Rows.Add(_row);

                _item = this.lvwItems.AddItem(_isedit, new string[] { _val });
                _item.Tag = _row;

                m__Bind_Item(_item);

                this.lvwItems.ResizeColumns();

                // The new item is selected and focused, so later commands act on it.
                _item.Selected = true;
                _item.Focused = true;
            }
            finally
            {
                this.lvwItems.EndUpdate();
            }

            return _item;
        }

        /// <summary>
        /// Asks for a new name in EntryDialog, seeded with the current one, then writes it to both
        /// the item text and the row. Returns false when nothing is selected or the dialog is
        /// cancelled, and true after a rename.
        /// </summary>
        internal bool RenameSelectedItem()
        {
            try
            {
                if (this.lvwItems.SelectedItems.Count == 0)
                    return false;

                this.lvwItems.BeginUpdate();

                ListViewItem _item = lvwItems.SelectedItems[0];
                System.Data.DataRow _row = (System.Data.DataRow)_item.Tag;

                string _orgname = _row[m__Col_Index_UI].ToString();

                EntryDialog _frm = new EntryDialog();
                _frm.Text = StringTable.GetString(23807031);
                _frm.SetItemName(_orgname);

                if (System.Windows.Forms.DialogResult.Cancel == _frm.ShowDialog(this))
                    return false;

                string _newval = _frm.GetItemName();

                _item.Text = _newval;
                _row[m__Col_Index_UI] = _newval;

                lvwItems.ResizeColumns();

                return true;
            }
            finally
            {
                this.lvwItems.EndUpdate();
            }

        }

        /// <summary>
        /// Removes the selected item through the list view and notifies deletion subscribers with
        /// the row's ID, but only if the removal succeeds. With no selection it does nothing.
        /// </summary>
        internal void DeleteSelectedItem()
        {
            if (lvwItems.SelectedItems.Count == 0)
            {
                return;
            }

            ListViewItem _item = lvwItems.SelectedItems[0];
            System.Data.DataRow _row = (System.Data.DataRow)_item.Tag;
            // The ID is read before RemoveItem runs, so the notification does not depend on the
            // row's state afterwards.
            string _id = _row[m__Col_ItemID].ToString();

            if (!lvwItems.RemoveItem(_item, true))
            {
                return;
            }

            lvwItems.ResizeColumns();

            if (this.m__DT_Handle != null)
            {
                ItemActivatedArgs _d = new ItemActivatedArgs();
                _d.ChangeKey(_id);
                this.m__DT_Handle(this, _d);
            }
        }

        /// <summary>
        /// m__IgnoreItems stays true across both the move and the renumbering; finally clears it
        /// even if either step throws.
        /// </summary>
        internal void MoveItemsUp()
        {
            try
            {
                this.m__IgnoreItems = true;
                this.lvwItems.MoveSelectedUp();

                this.m__UpdateItemIndex();
            }
            finally
            {
                this.m__IgnoreItems = false;
            }
        }

        /// <summary>
        /// Mirrors MoveItemsUp for downward moves.
        /// </summary>
        internal void MoveItemsDown()
        {
            try
            {
                this.m__IgnoreItems = true;
                this.lvwItems.MoveSelectedDown();
                this.m__UpdateItemIndex();
            }
            finally
            {
                this.m__IgnoreItems = false;
            }
        }

        /// <summary>
        /// Re-sorts the list by the name column and makes that the stored order: ascending when
        /// _new is false, descending when it is true. Example: names b, a, c become a, b, c (stored
        /// as 0, 1, 2), or c, b, a.
        /// </summary>
        internal void ReloadItems(bool _new)
        {
            string _sortcol = m__Col_Index_UI;

            if (_new)
                _sortcol += " DESC";

            this.m__Reset(_sortcol);
            this.m__UpdateItemIndex();

            this.Handle_Item_Select();
        }

        /// <summary>
        /// Refreshes command state each time the menu opens. Like the handlers below, it shows a
        /// wait cursor, reports any exception through AppUtilities.ShowError instead of letting it
        /// leave the event, and restores the cursor in finally.
        /// </summary>
        private void Handle_CM_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                this.Handle_Item_Select();                
            }
            catch (Exception _ex)
            {
                AppUtilities.ShowError(this, _ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }            
        }

        /// <summary>
        /// Adds an item with the configured new-item text and puts it into label edit at once.
        /// </summary>
        private void Handle_Item_Add(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ListViewItem _item = AddItem(true, this.m__UI_Column_DispName);
                _item.BeginEdit();
            }
            catch (Exception _ex)
            {
                AppUtilities.ShowError(this, _ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            } 
        }

        /// <summary>
        /// Renames through the dialog; the returned flag is not used here.
        /// </summary>
        private void Handle_Item_Rename(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                RenameSelectedItem();
            }
            catch (Exception _ex)
            {
                AppUtilities.ShowError(this, _ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }             
        }

        /// <summary>
        /// Deletes the selected item; with no selection nothing happens.
        /// </summary>
        private void Handle_Item_Delete(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                DeleteSelectedItem();
            }
            catch (Exception _ex)
            {
                AppUtilities.ShowError(this, _ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            } 
        }

        private void Handle_Item_MoveUp(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                MoveItemsUp();
            }
            catch (Exception _ex)
            {
                AppUtilities.ShowError(this, _ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            } 

        }

        private void Handle_Item_MoveDown(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                MoveItemsDown();
            }
            catch (Exception _ex)
            {
                AppUtilities.ShowError(this, _ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            } 
            
        }

        /// <summary>
        /// Sorts items ascending by name.
        /// </summary>
        private void Handle_SortOld(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                this.ReloadItems(false);
            }
            catch (Exception _ex)
            {
                AppUtilities.ShowError(this, _ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            } 

        }

        /// <summary>
        /// Sorts items descending by name.
        /// </summary>
        private void Handle_SortNew(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                this.ReloadItems(true);
            }
            catch (Exception _ex)
            {
                AppUtilities.ShowError(this, _ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            } 
        }


        /// <summary>
        /// Activating an item opens the same rename dialog as the Rename command.
        /// </summary>
        private void Handle_Item_Activated(object sender, ItemEventArgs _args)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                this.RenameSelectedItem();
            }
            catch (Exception _ex)
            {
                AppUtilities.ShowError(this, _ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            } 
        }

        /// <summary>
        /// A delete request from the list takes the same path as the Delete command, so deletion
        /// subscribers are notified.
        /// </summary>
        private void Handle_Item_DeleteRequest(object sender, DeleteRequestArgs _args)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                this.DeleteSelectedItem();
            }
            catch (Exception _ex)
            {
                AppUtilities.ShowError(this, _ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            } 
            
        }

        /// <summary>
        /// Refreshes command state and resizes the column while the header is hidden. If anyone has
        /// subscribed, it then sends a SelectionState carrying the selection flag, the selected
        /// item and that row's ID as label. When nothing is selected, the label is empty.
        /// </summary>
        private void Handle_Item_Select(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                Handle_Item_Select();

                if (this.lvwItems.HeaderStyle == ColumnHeaderStyle.None)
                    this.lvwItems.ResizeColumns();


                bool _hassel = false;
                System.Windows.Forms.ListViewItem _selitem = null;
                if (lvwItems.SelectedItems.Count == 0)
                {
                    _hassel = false;
                }
                else
                {
                    _hassel = true;
                    _selitem = lvwItems.SelectedItems[0];
                }

                if (this.m__SelChg_Handle != null)
                {
                    SelectionState _d = new SelectionState();
                    _d.SetSelected(_hassel);
                    _d.SetSelectedItem(_selitem);

                    if (_selitem != null)
                    {
                        System.Data.DataRow _row = (System.Data.DataRow)(_selitem.Tag);
                        _d.SetLabel(_row[m__Col_ItemID].ToString());
                    }
                    else
                        _d.SetLabel(string.Empty);


                    this.m__SelChg_Handle(this, _d);
                }
                
            }
            catch (Exception _ex)
            {
                AppUtilities.ShowError(this, _ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }          
        }

        /// <summary>
        /// Enables Rename, Delete, Move Up and Move Down in both the menu and the toolbar only when
        /// an item is selected. New and the sort commands are not touched here, so their state does
        /// not follow the selection.
        /// </summary>
        private void Handle_Item_Select()
        {
            if (lvwItems.SelectedItems.Count == 0)
            {
                this.mnuItemRename.Enabled = false;
                this.mnuItemDelete.Enabled = false;
                this.mnuItemMoveUp.Enabled = false;
                this.mnuItemMoveDown.Enabled = false;

                this.btnItemMoveUp.Enabled = false;

                this.btnItemRename.Enabled = false;
                this.btnItemDelete.Enabled = false;
                
                this.btnItemMoveDown.Enabled = false;
            }
            else
            {
                this.mnuItemRename.Enabled = true;
                this.mnuItemDelete.Enabled = true;
                this.mnuItemMoveUp.Enabled = true;
                this.mnuItemMoveDown.Enabled = true;                

                  
                this.btnItemRename.Enabled = true;
                this.btnItemDelete.Enabled = true;
                this.btnItemMoveUp.Enabled = true;
                this.btnItemMoveDown.Enabled = true;                
            }
        }

        /// <summary>
        /// Empties the list view without touching the table, then disables the commands that need a
        /// selection.
        /// </summary>
        internal void ClearAll()
        {
            this.lvwItems.Items.Clear();
            Handle_Item_Select();
        }
    }  
