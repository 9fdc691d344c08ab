/*
 * Lists a TreeView as indented rows in a single-column ListView and copies the text held in a
 * selected row's Tag to the clipboard. ReloadItems walks the source tree from its first root
 * through AddNodes, adding one row per node. Nodes whose image key equals
 * DataTreeControl.TableImageKey are not descended into, and only their rows get a Tag. On each
 * selection change, UpdateButtons enables copy and paste and mirrors the Tag text into an optional
 * path TextBox. Double-click, Enter and the paste menu raise the copied and opened callbacks after
 * copying; the copy menu raises only copied.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// ツリーの項目を一覧表示し、クリップボードへコピーするコントロールです。
/// </summary>
public sealed class TreeListControl : UserControl {

    #region "フィールド"

    /// <summary>
    /// container
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// 目次表示領域
    /// </summary>
    private System.Windows.Forms.ListView itemList;

    /// <summary>
    /// ポップアップメニュー
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip contextMenu;

    /// <summary>
    /// コピーメニュー
    /// </summary>
    private System.Windows.Forms.ToolStripMenuItem copyMenuItem;

    /// <summary>
    /// メニュー区切り
    /// </summary>
    private System.Windows.Forms.ToolStripSeparator menuSeparator;

    /// <summary>
    /// 最新の情報に更新メニュー
    /// </summary>
    private System.Windows.Forms.ToolStripMenuItem refreshMenuItem;

    /// <summary>
    /// イメージ
    /// </summary>
    private System.Windows.Forms.ImageList imageList;

    /// <summary>
    /// ペーストメニュー
    /// </summary>
    private System.Windows.Forms.ToolStripMenuItem pasteMenuItem;

    /// <summary>
    /// コピー時のイベント
    /// </summary>
    private System.EventHandler copied;

    /// <summary>
    /// 開く時のイベント
    /// </summary>
    private System.EventHandler opened;

    /// <summary>
    /// 元のツリー
    /// </summary>
    private System.Windows.Forms.TreeView sourceTree;

    /// <summary>
    /// 選択項目の表示先
    /// </summary>
    private System.Windows.Forms.TextBox pathBox;

    #endregion

    #region "コンストラクタ"

    /// <summary>
    /// 基本機能なしのコンストラクタ
    /// </summary>
    public TreeListControl() {

        // InitializeComponent must run first because it creates itemList, the menu items and the
        // image list configured below.
        InitializeComponent();

        //
        // itemList
        //
        itemList.Dock = DockStyle.Fill;
        itemList.View = View.Details;
        // One header-less column holds the row text, and ResizeColumns sizes it after each reload.
        itemList.Columns.Add(string.Empty);
        itemList.HeaderStyle = ColumnHeaderStyle.None;
        itemList.LabelEdit = false;
        itemList.HideSelection = false;
        itemList.MultiSelect = false;
        itemList.FullRowSelect = true;
        itemList.ContextMenuStrip = this.contextMenu;
        //イベント
        itemList.SelectedIndexChanged += new EventHandler(this.ItemList_SelectedIndexChanged);
        itemList.MouseDoubleClick += new MouseEventHandler(this.ItemList_MouseDoubleClick);
        itemList.KeyDown += new KeyEventHandler(this.ItemList_KeyDown);
        itemList.ItemDrag += new ItemDragEventHandler(this.ItemList_ItemDrag);

        //ボタン
        copyMenuItem.Click += new EventHandler(this.CopyMenuItem_Click);
        pasteMenuItem.Click += new EventHandler(this.PasteMenuItem_Click);
        refreshMenuItem.Click += new EventHandler(this.RefreshMenuItem_Click);
        // These keys are the same StringTable entries passed to SetKeyName in InitializeComponent,
        // so each menu item gets the image at that index.
        copyMenuItem.Image = this.imageList.Images[StringTable.GetString(23806565)];
        refreshMenuItem.Image = this.imageList.Images[StringTable.GetString(23800886)];

        //
        // root
        //
        this.pathBox = null;
    }

    #endregion

    #region "メソッド"

    /// <summary>
    /// 破棄処理を行う。
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing) {
        // components owns the context menu and image list created with it in InitializeComponent,
        // so disposing it releases both.
        if (disposing && this.components != null) {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// コンポーネントを初期化します。
    /// </summary>
    private void InitializeComponent() {

        this.components = new System.ComponentModel.Container();

        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeListControl));

        this.itemList = new System.Windows.Forms.ListView();
        this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.menuSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.refreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.imageList = new System.Windows.Forms.ImageList(this.components);
        this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.contextMenu.SuspendLayout();
        this.SuspendLayout();

        //
        //itemList
        //
        this.itemList.Anchor = (AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) |
            AnchorStyles.Left) | AnchorStyles.Right));
        this.itemList.Location = new System.Drawing.Point(4, 4);
        this.itemList.Name = StringTable.GetString(23810326);
        this.itemList.Size = new System.Drawing.Size(152, 240);
        this.itemList.TabIndex = 1;
        this.itemList.UseCompatibleStateImageBehavior = false;

        //
        //contextMenu
        //
        this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyMenuItem,
            this.pasteMenuItem,
            this.menuSeparator,
            this.refreshMenuItem});
        this.contextMenu.Name = StringTable.GetString(23817970);
        this.contextMenu.Size = new System.Drawing.Size(211, 98);

        //
        //copyMenuItem
        //
        this.copyMenuItem.Name = StringTable.GetString(23820259);
        this.copyMenuItem.ShortcutKeys = Keys.C | Keys.Control;
        this.copyMenuItem.Size = new System.Drawing.Size(195, 22);
        this.copyMenuItem.Text = StringTable.GetString(23809404);

        //
        //menuSeparator
        //
        this.menuSeparator.Name = StringTable.GetString(23807627);
        this.menuSeparator.Size = new System.Drawing.Size(192, 6);

        //
        //refreshMenuItem
        //
        this.refreshMenuItem.Name = StringTable.GetString(23800874);
        this.refreshMenuItem.ShortcutKeys = Keys.F5;
        this.refreshMenuItem.Size = new System.Drawing.Size(195, 22);
        this.refreshMenuItem.Text = StringTable.GetString(23800858);

        //
        //imageList
        //
        this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(
            StringTable.GetString(23809775))));

        this.imageList.TransparentColor = System.Drawing.Color.Transparent;
        this.imageList.Images.SetKeyName(0, StringTable.GetString(23806565));
        this.imageList.Images.SetKeyName(1, StringTable.GetString(23800886));

        //
        //pasteMenuItem
        //
        this.pasteMenuItem.Name = StringTable.GetString(23793285);
        this.pasteMenuItem.ShortcutKeys = Keys.Control | Keys.V;
        this.pasteMenuItem.Size = new System.Drawing.Size(210, 22);
        this.pasteMenuItem.Text = StringTable.GetString(23809361);

        //
        // root
        //
        this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 12.0f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.itemList);
        this.Name = StringTable.GetString(23800921);
        this.Size = new System.Drawing.Size(238, 366);

        this.contextMenu.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// イベント
    /// </summary>
    /// <param name="value">イベント</param>
    internal void AddCopied(System.EventHandler value) {
        System.EventHandler current = this.copied;
        System.EventHandler original;
        // Lock-free add: the combined delegate is stored only if the field still holds the value
        // that was read. If another thread changed the field meanwhile, CompareExchange returns
        // the newer value and the loop retries with it. Combine with a null original yields value
        // itself.
        do {
            original = current;
            System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.copied, combined, original);
        }
        while ((object)current != (object)original);
    }

    /// <summary>
    /// イベント
    /// </summary>
    /// <param name="value">イベント</param>
    internal void RemoveCopied(System.EventHandler value) {
        System.EventHandler current = this.copied;
        System.EventHandler original;
        // Same retry loop as AddCopied, but using Delegate.Remove; removing a handler that was
        // never added leaves the list unchanged.
        do {
            original = current;
            System.EventHandler removed = (System.EventHandler)System.Delegate.Remove(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.copied, removed, original);
        }
        while ((object)current != (object)original);
    }

    /// <summary>
    /// イベント
    /// </summary>
    /// <param name="value">イベント</param>
    internal void AddOpened(System.EventHandler value) {
        System.EventHandler current = this.opened;
        System.EventHandler original;
        // Same lock-free retry loop as AddCopied, applied to the opened callbacks.
        do {
            original = current;
            System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.opened, combined, original);
        }
        while ((object)current != (object)original);
    }

    /// <summary>
    /// イベント
    /// </summary>
    /// <param name="value">イベント</param>
    internal void RemoveOpened(System.EventHandler value) {
        System.EventHandler current = this.opened;
        System.EventHandler original;
        // Same lock-free retry loop as RemoveCopied, applied to the opened callbacks.
        do {
            original = current;
            System.EventHandler removed = (System.EventHandler)System.Delegate.Remove(original, value);
            current = System.Threading.Interlocked.CompareExchange(ref this.opened, removed, original);
        }
        while ((object)current != (object)original);
    }
    /// <summary>
    /// 取得
    /// </summary>
    /// <returns>取得した値</returns>
    internal TreeView GetSourceTree() {
        return sourceTree;
    }

    /// <summary>
    /// 設定
    /// </summary>
    /// <param name="value">設定する値</param>
    internal void SetSourceTree(TreeView value) {
        // The tree is only stored here; the list does not change until ReloadItems runs.
        this.sourceTree = value;
    }

    /// <summary>
    /// 取得
    /// </summary>
    /// <returns>取得した値</returns>
    internal TextBox GetPathBox() {
        return pathBox;
    }

    /// <summary>
    /// 設定
    /// </summary>
    /// <param name="value">設定する値</param>
    internal void SetPathBox(TextBox  value) {
        // The value may be null, in which case SetPathText skips writing and path display is
        // simply off.
        this.pathBox = value;
    }

    /// <summary>
    /// ListViewControl
    /// </summary>
    /// <returns>取得した値</returns>
    internal ListView GetItemList() {
        return itemList;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    internal void ReloadItems() {

        // The finally block ends the update batch on every path, including the early returns for a
        // missing or empty tree, which leave the list cleared.
        try {

            itemList.BeginUpdate();
            itemList.Items.Clear();

            if (sourceTree == null) {
                return;
            }

            //ルートが無い場合
            if (sourceTree.Nodes.Count == 0) {
                return;
            }

            //イメージ
            System.Windows.Forms.ImageList images = sourceTree.ImageList;
            // Rows share the tree's image list so the image keys copied in AddNodes resolve to the
            // same pictures.
            itemList.SmallImageList = images;

            //ツリーの最初はルート
            TreeNode root = sourceTree.Nodes[0];
            // Only descendants of the first root are listed; the root itself gets no row, and any
            // other root nodes are ignored.
            AddNodes(root);

            ResizeColumns();

            //先頭を選択状態に指定
            if (0 < itemList.Items.Count) {
                // Selecting the first row gives Enter and the copy menu a target right after a
                // reload.
                itemList.Items[0].Selected = true;
                itemList.Items[0].Focused = true;
            }
        } finally {
            itemList.EndUpdate();
        }
    }

    /// <summary>
    /// 幅
    /// </summary>
    internal void ResizeColumns() {
        itemList.AutoResizeColumns(System.Windows.Forms.ColumnHeaderAutoResizeStyle.HeaderSize);
    }

    /// <summary>
    /// 添える
    /// </summary>
    /// <param name="parent">行ノード</param>
    private void AddNodes(TreeNode parent) {

        TreeNodeCollection nodes = parent.Nodes;
        for (int index = 0; index < nodes.Count; index++) {

            TreeNode node = nodes[index];

            string text = node.Text;
            // Level is 0 at the root, which has no row, so subtracting one puts its children at
            // indent 0; for example, a node at Level 3 is indented 2.
            int indent = node.Level;
            if (0 < indent) {
                indent--;
            }
            string imageKey = node.ImageKey;
            bool isTable = false;

            // A node showing the table image is treated as a leaf carrying copyable text, and its
            // children are not listed.
            if (DataTreeControl.TableImageKey == imageKey) {
                isTable = true;
            }

            ListViewItem item = itemList.Items.Add(text);
            item.ImageKey = imageKey;
            item.IndentCount = indent;

            //タグ
            if (isTable) {
                // The node Tag must be a TextPair or the cast throws. Its second value becomes the
                // row Tag, whose ToString text is copied, dragged and shown in the path box.
                TextPair pair = (TextPair)node.Tag;
                item.Tag = pair.GetSecond();
            } else {
                // Any other node becomes a row without a Tag, followed by its descendants in tree
                // order.
                AddNodes(node);
            }
        }

        //ボタン状態
        UpdateButtons();
    }

    /// <summary>
    /// ボタン状態
    /// </summary>
    private void UpdateButtons() {

        //選択中なし
        if (itemList.SelectedItems.Count == 0) {
            // With no selection, or a selected row without a Tag, copy and paste are disabled and
            // the path box is cleared.
            copyMenuItem.Enabled = false;
            pasteMenuItem.Enabled = false;
            SetPathText(string.Empty);
            return;
        }

        //タグ
        ListViewItem item = itemList.SelectedItems[0];
        if (item.Tag == null) {
            copyMenuItem.Enabled = false;
            pasteMenuItem.Enabled = false;
            SetPathText(string.Empty);
            return;
        }

        copyMenuItem.Enabled = true;
        pasteMenuItem.Enabled = true;
        SetPathText(itemList.SelectedItems[0].Tag.ToString());
    }

    /// <summary>
    /// 設定
    /// </summary>
    /// <param name="value">設定する値</param>
    private void SetPathText(string value) {
        if (pathBox != null) {
            pathBox.Text = value;
        }
    }

    /// <summary>
    /// 選択項目が変更されたとき。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ItemList_SelectedIndexChanged(object sender, System.EventArgs e) {

        try {

            // The wait cursor is restored in finally even if UpdateButtons throws, and errors go
            // to AppUtilities.ShowError instead of leaving the event.
            this.Cursor = Cursors.WaitCursor;

            UpdateButtons();

        } catch (Exception ex) {
            AppUtilities.ShowError(this, ex);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// ダブルクリック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ItemList_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e) {

        try {

            // Only left double-clicks copy; other buttons are ignored.
            if (e.Button != MouseButtons.Left) {
                return;
            }

            // Passing true raises opened after copied.
            CopySelectedItem(true);

        } catch (Exception ex) {
            AppUtilities.ShowError(this, ex);
        } finally {
        }
    }

    /// <summary>
    /// キー押下
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ItemList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
        try {
            if (e.KeyCode == Keys.Return) {
                // Enter behaves like a left double-click: it copies and raises both callbacks.
                CopySelectedItem(true);
            }
        } catch (Exception ex) {
            AppUtilities.ShowError(this, ex);
        } finally {
        }
    }

    /// <summary>
    /// クリップボードにコピー
    /// </summary>
    private void CopySelectedItem() {
        // This form copies and raises copied but not opened; the copy menu uses it.
        CopySelectedItem(false);
    }

    /// <summary>
    /// クリップボードにコピー
    /// </summary>
    /// <param name="changeTab">タブ切替</param>
    private void CopySelectedItem(bool changeTab) {

        //選択中なし
        if (itemList.SelectedItems.Count == 0) {
            // No callback fires when nothing is selected, the row has no Tag, or its text is
            // empty; events follow only a Clipboard.SetText call.
            return;
        }

        //タグ
        ListViewItem item = itemList.SelectedItems[0];
        if (item.Tag != null) {

            //文字列
            string text = item.Tag.ToString();
            if (!string.IsNullOrEmpty(text)) {

                //クリップボードにコピー
                Clipboard.SetText(text);

            } else {
                return;
            }
        } else {
            return;
        }

        // copied always fires before opened, and each list calls its handlers in the order they
        // were added.
        if (copied != null) {
            copied(this, new EventArgs());
        }

        if (changeTab && opened != null) {
            opened(this, new EventArgs());
        }
    }

    /// <summary>
    /// コピーボタンクリック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CopyMenuItem_Click(object sender, EventArgs e) {
        try {
            CopySelectedItem();
        } catch (Exception ex) {
            AppUtilities.ShowError(this, ex);
        } finally {
        }
    }

    /// <summary>
    /// ペーストメニューボタンクリック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PasteMenuItem_Click(object sender, EventArgs e) {
        try {
            // The paste menu does the same as a double-click: copy, then raise copied and opened.
            CopySelectedItem(true);
        } catch (Exception ex) {
            AppUtilities.ShowError(this, ex);
        } finally {
        }
    }

    /// <summary>
    /// 最新の情報に更新
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void RefreshMenuItem_Click(object sender, EventArgs e) {

        try {

            this.Cursor = Cursors.WaitCursor;

            // Rebuilds from the current source tree, so tree changes since the last load appear
            // and the first row is selected again.
            ReloadItems();

        } catch (Exception ex) {
            AppUtilities.ShowError(this, ex);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// ドラッグ
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ItemList_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e) {

        try {

            //選択項目
            ListViewItem item = itemList.SelectedItems[0];

            //タグ
            if (item.Tag != null) {

                // The drag offers the same Tag text that copying would use, as a copy only; a row
                // without a Tag or with empty text starts no drag.
                string text = item.Tag.ToString();
                if (!string.IsNullOrEmpty(text)) {

                    //ドラッグドロップ
                    itemList.DoDragDrop(text, DragDropEffects.Copy);

                } else {
                    return;
                }
            } else {
                return;
            }
        } catch {

        } finally {
        }
    }

    #endregion

}
