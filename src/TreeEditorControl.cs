/*
 * Hosts a TreeView that edits a hierarchy of records. The permanent root node stays at the top,
 * each other node carries a RecordData in its Tag, and a node's ImageKey decides how it behaves:
 * the six keys accepted by IsRecordKey mark item nodes and GroupImageKey marks containers.
 * SetNodesTable rebuilds the nodes from a DataTable level by level, while GetNodesTable and the
 * add methods flatten the whole tree back into that same table, clearing its rows first. Most
 * editing methods act on the TreeView's current selection, so right-click and drag-over both move
 * the selection onto the node under the pointer. TreeView events are relayed to handler lists that
 * callers fill through Add/Remove pairs, and a drag started here gets its result back from the
 * drop handler through shared fields, which are cleared once DoDragDrop returns.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// DeleteSelected and the move methods refuse the root, and ClearChildren and _DataSourceChanged
/// clear only its children, so on those paths the root created in the constructor stays in place.
/// </summary>
internal sealed class TreeEditorControl : System.Windows.Forms.UserControl
{
    #region イベント変数群

    /// <summary>
    /// ノード削除イベント変数
    /// </summary>
    private TreeViewEventHandler _NodeDeletedEventHandler;

    /// <summary>
    /// ルートノード選択イベント変数
    /// </summary>
    private TreeViewEventHandler _RootSelectedEventHandler;

    /// <summary>
    /// アイテムノード選択イベント変数
    /// </summary>
    private TreeViewEventHandler _ItemSelectedEventHandler;

    /// <summary>
    /// グループノード選択イベント変数
    /// </summary>
    private TreeViewEventHandler _GroupSelectedEventHandler;

    /// <summary>
    /// ノード選択イベント変数
    /// </summary>
    private TreeViewEventHandler _NodeSelectedEventHandler;

    /// <summary>
    /// グループラベル変更済みイベント変数
    /// </summary>
    private NodeLabelEditEventHandler _GroupLabelEditedEventHandler;

    /// <summary>
    /// アイテムラベル変更済みイベント変数
    /// </summary>
    private NodeLabelEditEventHandler _ItemLabelEditedEventHandler;

    /// <summary>
    /// アイテム実行イベント変数
    /// </summary>
    private TreeViewEventHandler _ItemActivatedEventHandler;

    /// <summary>
    /// ノード移動イベント変数
    /// </summary>
    private ResultHandler _NodeMovedEventHandler;

    #endregion

    #region 内部変数群

    /// <summary>
    /// ノード指定対象テーブル
    /// </summary>
    private DataTable _Table;

    /// <summary>
    /// 変更フラグ
    /// </summary>
    private bool _IsDirty;

    /// <summary>
    /// フォーカスフラグ
    /// </summary>
    private bool _NodeIsSelected;

    /// <summary>
    /// ルートノード
    /// </summary>
    private TreeNode _RootNode;

    /// <summary>
    /// 追加ノード(グループ)
    /// </summary>
    private string _GroupNodeText;

    /// <summary>
    /// 追加ノード(パート)
    /// </summary>
    private string _PartNodeText;

    /// <summary>
    /// 取得した選択ノード
    /// </summary>
    private TreeNode _TargetAddNode;

    /// <summary>
    /// ドラッグ種別
    /// </summary>
    private DragMode _TreeDragFrom;

    /// <summary>
    /// ドロップ位置
    /// </summary>
    private DropPosition _TreeViewType;

    /// <summary>
    /// ドロップ効果(Aero対策用)
    /// </summary>
    private DragDropEffects _DragDropEffect;

    /// <summary>
    /// ドロップ受け取り済みフラグ
    /// </summary>
    private bool _IsDropReceived;

    /// <summary>
    /// ドロップで追加されたツリーノード
    /// </summary>
    private TreeNode _ReceivedNode;

    /// <summary>
    /// ドロップ先
    /// </summary>
    private object _ReceivedTag;

    /// <summary>
    /// ListViewのテキスト
    /// </summary>
    private string _ListViewText;

    /// <summary>
    /// Container that owns the ImageList created with it in InitializeComponent; Dispose releases
    /// it.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.TreeView treeView;

    private System.Windows.Forms.ImageList imageList;

    /// <summary>
    /// The image keys are read from the string table once, when the type is initialised. Nodes are
    /// classified by comparing their ImageKey with these values, so a node whose key matches none
    /// of them takes the same selection and label-edit path as a GroupImageKey node.
    /// </summary>
    internal static readonly string RootImageKey = StringTable.GetString(23809747);
    internal static readonly string GroupImageKey = StringTable.GetString(23809734);
    internal static readonly string FolderImageKey = StringTable.GetString(23809631);
    internal static readonly string DocumentImageKey = StringTable.GetString(23809589);
    internal static readonly string ReportImageKey = StringTable.GetString(23809576);
    internal static readonly string QueryImageKey = StringTable.GetString(23809570);
    internal static readonly string TableImageKey = StringTable.GetString(23809654);
    internal static readonly string _NodeImageKeyExeption = StringTable.GetString(23809557);
    internal static readonly string _NodeImageKeyAbsolute = StringTable.GetString(23809540);
    internal static readonly string ViewImageKey = StringTable.GetString(23809612);

    #endregion

    #region コンストラクタ

    /// <summary>
    /// Sets up painting styles, then lets InitializeComponent create the TreeView and ImageList.
    /// After that it overrides some designer values, adds the root node and wires the TreeView
    /// events to the handlers below.
    /// </summary>
    public TreeEditorControl()
    {
        // These styles apply to the UserControl's own surface; the TreeView inside paints itself.
        this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        this.SetStyle(ControlStyles.UserPaint, true);
        this.SetStyle(ControlStyles.ResizeRedraw, true);
        this.SetStyle(ControlStyles.DoubleBuffer, true);
        this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

        this.InitializeComponent();

        // These assignments run after InitializeComponent, so they replace the designer's fixed
        // location and size with Dock.Fill. They also turn on in-place label editing, which the F2
        // branch of _KeyDown checks.
        this.treeView.Dock = DockStyle.Fill;
        this.treeView.HideSelection = false;
        this.treeView.PathSeparator = AppConstants.TreePathSeparator;
        this.treeView.ImageList = this.imageList;
        this.treeView.LabelEdit = true;

        this._IsDirty = false;
        // Default texts kept for the folder and item label accessors; AddGroup takes its text from
        // a dialog and AddItemAndSelect builds its own default.
        this._GroupNodeText = StringTable.GetString(23810046);
        this._PartNodeText = StringTable.GetString(23807467);

        // ルートノードを作成する
        this._RootNode = this.treeView.Nodes.Add(StringTable.GetString(23807450));
        // The root gets RootImageKey, which IsRecordKey rejects, so selecting the root goes down
        // the root branch of _SelectionChanged and a label edit on it reaches the item label
        // handlers.
        this._RootNode.ImageKey = RootImageKey;
        this._RootNode.SelectedImageKey = RootImageKey;
        // The root's Tag is a fresh RecordData so that GetSelectedNodeName can read a record name
        // from it; _CopyTreeNodeInfoToTable writes no row for the root itself, so this record
        // never reaches the table.
        RecordData rootData = new RecordData();
        this._RootNode.Tag = rootData;

        // Defaults: DragMode.Normal is neither None nor AllowCopy, so nodes can be dragged as
        // moves only, and TreeNodeOnly means a drop needs a node under the pointer.
        this._TreeDragFrom = DragMode.Normal;
        this._TreeViewType = DropPosition.TreeNodeOnly;
        this._IsDropReceived = false;
        this._ReceivedNode = null;
        this._ReceivedTag = null;
        this._ListViewText = String.Empty;

        // BeforeLabelEdit and AfterLabelEdit must stay paired, because the first handler disables
        // the context menu and only the second enables it again.
        this.treeView.BeforeLabelEdit += new NodeLabelEditEventHandler(this._LabelBeginEditEvent);
        this.treeView.AfterLabelEdit += new NodeLabelEditEventHandler(this._LabelEdit);
        this.treeView.ItemDrag += new ItemDragEventHandler(this._ItemDrag);
        this.treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this._NodeOnClickEventHandler);
        this.treeView.MouseDown += new MouseEventHandler(this._MouseDownEventHandler);
        this.treeView.DragDrop += new DragEventHandler(this._DragDropEventHandler);
        this.treeView.DragEnter += new DragEventHandler(this._DragEnterEventHabdler);
        this.treeView.DragOver += new DragEventHandler(this._DragOverEventHandler);
        this.treeView.DragLeave += new EventHandler(this._DragLeave);
        this.treeView.KeyDown += new KeyEventHandler(this._KeyDown);
        this.treeView.AfterSelect += new TreeViewEventHandler(this._SelectionChanged);
        this.treeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this._NodeDoubleClickEventHandler);
    }

    #endregion

    #region イベント中継部・公開メソッド部

    #region イベント中継部

    /// <summary>
    /// ノード削除
    /// </summary>
    internal void AddNodeDeletedHandler(TreeViewEventHandler handler)
    {
        // Delegate.Combine with a null list returns the handler itself, and Delegate.Remove of the
        // last handler returns null, which is why each raising site checks the field for null
        // first. Adding the same handler twice registers it twice, and one Remove takes out one
        // occurrence.
        _NodeDeletedEventHandler
            = (TreeViewEventHandler)System.Delegate.Combine(_NodeDeletedEventHandler, handler);
    }

    internal void RemoveNodeDeletedHandler(TreeViewEventHandler handler)
    {
        _NodeDeletedEventHandler
            = (TreeViewEventHandler)System.Delegate.Remove(_NodeDeletedEventHandler, handler);
    }

    /// <summary>
    /// ルートノード選択
    /// </summary>
    internal void AddRootSelectedHandler(TreeViewEventHandler handler)
    {
        // Root-selected subscribers run from _SelectionChanged after the node-selected ones, and
        // only when the newly selected node is the root itself.
        _RootSelectedEventHandler
            = (TreeViewEventHandler)System.Delegate.Combine(_RootSelectedEventHandler, handler);
    }

    internal void RemoveRootSelectedHandler(TreeViewEventHandler handler)
    {
        _RootSelectedEventHandler
            = (TreeViewEventHandler)System.Delegate.Remove(_RootSelectedEventHandler, handler);
    }

    /// <summary>
    /// アイテムノード選択
    /// </summary>
    internal void AddItemSelectedHandler(TreeViewEventHandler handler)
    {
        // Item-selected subscribers run for every non-root node whose ImageKey is not a record
        // key, such as a node made by AddGroup.
        _ItemSelectedEventHandler
            = (TreeViewEventHandler)System.Delegate.Combine(_ItemSelectedEventHandler, handler);
    }

    internal void RemoveItemSelectedHandler(TreeViewEventHandler handler)
    {
        _ItemSelectedEventHandler
            = (TreeViewEventHandler)System.Delegate.Remove(_ItemSelectedEventHandler, handler);
    }

    /// <summary>
    /// グループノード選択
    /// </summary>
    internal void AddGroupSelectedHandler(TreeViewEventHandler handler)
    {
        // Group-selected subscribers run instead of every other selection list when the selected
        // node has a record image key, as the items made by AddItemAndSelect do.
        _GroupSelectedEventHandler
            = (TreeViewEventHandler)System.Delegate.Combine(_GroupSelectedEventHandler, handler);
    }

    internal void RemoveGroupSelectedHandler(TreeViewEventHandler handler)
    {
        _GroupSelectedEventHandler
            = (TreeViewEventHandler)System.Delegate.Remove(_GroupSelectedEventHandler, handler);
    }

    /// <summary>
    /// ノード選択
    /// </summary>
    internal void AddNodeSelectedHandler(TreeViewEventHandler handler)
    {
        // Node-selected subscribers run for the root and for all non-record nodes, before the
        // root-selected or item-selected lists.
        _NodeSelectedEventHandler
            = (TreeViewEventHandler)System.Delegate.Combine(_NodeSelectedEventHandler, handler);
    }

    internal void RemoveNodeSelectedHandler(TreeViewEventHandler handler)
    {
        _NodeSelectedEventHandler
            = (TreeViewEventHandler)System.Delegate.Remove(_NodeSelectedEventHandler, handler);
    }

    /// <summary>
    /// グループラベル変更済み
    /// </summary>
    internal void AddGroupLabelEditedHandler(NodeLabelEditEventHandler handler)
    {
        // Raised from _LabelEdit after a record-key node's label was changed, with the possibly
        // shortened text already on the node.
        _GroupLabelEditedEventHandler
            = (NodeLabelEditEventHandler)System.Delegate.Combine(_GroupLabelEditedEventHandler, handler);
    }

    internal void RemoveGroupLabelEditedHandler(NodeLabelEditEventHandler handler)
    {
        _GroupLabelEditedEventHandler
            = (NodeLabelEditEventHandler)System.Delegate.Remove(_GroupLabelEditedEventHandler, handler);
    }

    /// <summary>
    /// アイテムラベル変更済み
    /// </summary>
    internal void AddItemLabelEditedHandler(NodeLabelEditEventHandler handler)
    {
        // Raised from _LabelEdit only when the edited node carries RootImageKey.
        _ItemLabelEditedEventHandler
            = (NodeLabelEditEventHandler)System.Delegate.Combine(_ItemLabelEditedEventHandler, handler);
    }

    internal void RemoveItemLabelEditedHandler(NodeLabelEditEventHandler handler)
    {
        _ItemLabelEditedEventHandler
            = (NodeLabelEditEventHandler)System.Delegate.Remove(_ItemLabelEditedEventHandler, handler);
    }

    /// <summary>
    /// アイテム実行
    /// </summary>
    internal void AddItemActivatedHandler(TreeViewEventHandler handler)
    {
        // Raised by a left double-click on a record-key node, and by Return (or F2 when label
        // editing is off) on any selected node.
        _ItemActivatedEventHandler
            = (TreeViewEventHandler)System.Delegate.Combine(_ItemActivatedEventHandler, handler);
    }

    internal void RemoveItemActivatedHandler(TreeViewEventHandler handler)
    {
        _ItemActivatedEventHandler
            = (TreeViewEventHandler)System.Delegate.Remove(_ItemActivatedEventHandler, handler);
    }

    /// <summary>
    /// ノード移動
    /// </summary>
    internal void AddNodeMovedHandler(ResultHandler handler)
    {
        // Raised once per completed drag that this control started, after its own drop handler
        // added a node. The sender is this control and the args carry the drop target and the
        // added node.
        _NodeMovedEventHandler
            = (ResultHandler)System.Delegate.Combine(_NodeMovedEventHandler, handler);
    }

    internal void RemoveNodeMovedHandler(ResultHandler handler)
    {
        _NodeMovedEventHandler
            = (ResultHandler)System.Delegate.Remove(_NodeMovedEventHandler, handler);
    }

    #endregion

    #region 公開メソッド部

    /// <summary>
    /// ツリービューを取得します。
    /// </summary>
    /// <returns></returns>
    public TreeView GetTree()
    {
        // Returns the inner TreeView itself, so changes made through it show up directly in this
        // control.
        return this.treeView;
    }

    /// <summary>
    /// ImageListを取得します。
    /// </summary>
    /// <returns></returns>
    public ImageList GetImageList()
    {
        // Returns the list currently assigned to the TreeView, which may be one passed to
        // SetImageList rather than the designer's.
        return this.imageList;
    }

    /// <summary>
    /// ImageListを設定します。
    /// </summary>
    /// <param name="imageList"></param>
    public void SetImageList(ImageList imageList)
    {
        // Replaces the list the TreeView draws from; the keys are then reassigned so that nodes
        // look their images up again by key in the new list.
        this.imageList = imageList;
        this.treeView.ImageList = this.imageList;

        this.RefreshImageKeys();
    }

    /// <summary>
    /// 操作対象テーブルを取得します。
    /// </summary>
    /// <returns></returns>
    public DataTable GetNodesTable()
    {
        // Flushes the current tree into the table before returning it. The result is the same
        // DataTable object passed to SetNodesTable with its rows rebuilt; with no table set, null
        // is returned.
        this._CopyTableToDataTable();
        return _Table;
    }

    /// <summary>
    /// 操作対象テーブルを指定します。
    /// </summary>
    /// <param name="table"></param>
    public void SetNodesTable(DataTable table)
    {
        // Assigning a table rebuilds every node under the root from its rows; passing null leaves
        // only the root.
        _Table = table;
        this._DataSourceChanged();
    }

    /// <summary>
    /// 変更フラグを取得します。
    /// </summary>
    /// <returns></returns>
    public bool GetIsDirty()
    {
        // The flag starts false and within this class changes only through SetIsDirty, so callers
        // keep it in step with edits.
        return _IsDirty;
    }

    /// <summary>
    /// 変更フラグを指定します。
    /// </summary>
    /// <param name="value"></param>
    public void SetIsDirty(bool value)
    {
        _IsDirty = value;
    }

    /// <summary>
    /// ルートノードが選択されているかを返します。
    /// </summary>
    /// <returns></returns>
    public bool IsRootSelected()
    {
        // Besides answering, this overwrites _NodeIsSelected with the result, so the stored flag
        // reflects the last check rather than the last SetRootSelected call.
        _NodeIsSelected = false;
        if (this._RootNode == this.treeView.SelectedNode)
        {
            _NodeIsSelected = true;
        }
        return _NodeIsSelected;
    }

    /// <summary>
    /// ルートノードの選択を指定します。
    /// </summary>
    /// <param name="value"></param>
    public void SetRootSelected(bool value)
    {
        // Only true acts: it selects the root, which raises the selection handlers if the root was
        // not already selected. False only stores the flag and leaves the selection as it is.
        _NodeIsSelected = value;
        if (null != this._RootNode && _NodeIsSelected)
        {
            this.treeView.SelectedNode = this._RootNode;
        }
    }

    /// <summary>
    /// ツリーのルートノードを取得します。
    /// </summary>
    /// <returns></returns>
    public TreeNode GetRootNode()
    {
        return this._RootNode;
    }

    /// <summary>
    /// 現在選択されているノードの名前を取得します。
    /// </summary>
    /// <returns></returns>
    internal string GetSelectedNodeName()
    {
        // With nothing selected, the root is selected first, so this query can raise the root's
        // selection events before the root's record name is returned.
        string path = null;

        if (this.treeView.SelectedNode == null)
        {
            this.treeView.SelectedNode = this._RootNode;
            path = RecordHelper.GetRecordName(_RootNode.Tag);
        }
        else
        {
            path = RecordHelper.GetRecordName(this.treeView.SelectedNode.Tag);
        }
        return path;
    }

    /// <summary>
    /// 選択ノードがグループかを確認します
    /// </summary>
    /// <returns></returns>
    internal bool IsSelectedNodeGroup()
    {
        // True means the selected node carries one of the record image keys checked by
        // IsRecordKey; no selection gives false.
        bool bChanged = false;

        TreeNode node = this.treeView.SelectedNode;
        if (node != null)
        {
            string imageKey = node.ImageKey;
            if (IsRecordKey(imageKey))
            {
                bChanged = true;
            }
        }
        return bChanged;
    }

    /// <summary>
    /// グループフォルダーラベル
    /// </summary>
    /// <returns></returns>
    internal string GetFolderLabel()
    {
        return this._GroupNodeText;
    }

    /// <summary>
    /// グループフォルダーラベル
    /// </summary>
    /// <param name="value"></param>
    internal void SetFolderLabel(string value)
    {
        this._GroupNodeText = value;
    }

    /// <summary>
    /// パートラベル
    /// </summary>
    /// <returns></returns>
    internal string GetItemLabel()
    {
        return this._PartNodeText;
    }

    /// <summary>
    /// パートラベル
    /// </summary>
    /// <param name="value"></param>
    internal void SetItemLabel(string value)
    {
        this._PartNodeText = value;
    }

    /// <summary>
    /// 選択ノードを取得して保持します。
    /// </summary>
    /// <returns></returns>
    public TreeNode CaptureSelectedNode()
    {
        // Returns the current selection, which may be null, and keeps it in _TargetAddNode.
        this._TargetAddNode = this.treeView.SelectedNode;
        return this._TargetAddNode;
    }

    /// <summary>
    /// 指定ノード追加（グループ作成）
    /// </summary>
    /// <returns></returns>
    internal bool AddNewGroup()
    {
        // Adds a group under the current selection through AddGroup, with the same dialog and
        // checks.
        return this.AddGroup(null);
    }

    /// <summary>
    /// 指定ノード追加（グループ作成）
    /// </summary>
    /// <param name="nodeName">指定ノード</param>
    /// <returns></returns>
    internal bool AddGroup(string nodeName)
    {
        // A node must be selected, because its ImageKey is read without a null check. Groups are
        // added under the root or a group, never under a record-key node.
        TreeNode targetnode = this.treeView.SelectedNode;

        // グループ選択時は追加しない
        string imageKey = targetnode.ImageKey;
        if (IsRecordKey(imageKey))
        {
            return false;
        }

        string addNodeText = String.Empty;
        // The name comes from a modal EntryDialog that starts empty. Cancel returns false with the
        // tree unchanged, and the finally block disposes the dialog on every path.
        EntryDialog dialog = new EntryDialog();
        try
        {
            dialog.Text = Resource1._116_00001;
            dialog.SetText(addNodeText);

            if (DialogResult.Cancel == dialog.ShowDialog(this))
            {
                return false;
            }

            addNodeText = dialog.GetText();
        }
        finally
        {
            dialog.Dispose();
        }

        // The table is rebuilt from the tree before the new node exists, so GetNextId works from
        // the rows of all current nodes but not the one about to be added.
        this._CopyTableToDataTable();

        // 追加するノードを作成する
        TreeNode addnode = targetnode.Nodes.Add(addNodeText);

        // 未使用のキーを取得する
        string newKey = AppUtilities.GetNextId(this._Table, "PARTSNAME");
        // Only the name is set on the new group's record here.
        RecordData nodeData = new RecordData();
        nodeData.SetName(newKey);
        addnode.Tag = nodeData;

        // ノードに画像を設定する
        string key = GroupImageKey;
        // GroupImageKey is not a record key, so the new group can later take child items, groups
        // and drops.
        addnode.ImageKey = key;
        addnode.SelectedImageKey = key;

        // 親ノードを展開する
        if (false == targetnode.IsExpanded)
        {
            // Expanding the parent and then selecting the new node moves the selection onto it,
            // which raises the selection handlers for the group.
            targetnode.Expand();
        }

        // 追加したノードを選択する
        this.treeView.SelectedNode = addnode;

        // ノードを見える位置に移動する
        if (false == addnode.IsVisible)
        {
            addnode.EnsureVisible();
        }

        return true;
    }

    /// <summary>
    /// パート追加
    /// </summary>
    /// <param name="text">ノード名</param>
    /// <param name="description">説明</param>
    /// <param name="author">作成者</param>
    /// <param name="location">場所</param>
    /// <param name="url">URL</param>
    /// <param name="kind">種別</param>
    /// <returns></returns>
    internal bool AddItem(string text, string description, string author, string location, string url, NodeKind kind)
    {
        // Adds an item beside or under the selection and always selects it; see AddItemAndSelect.
        return this.AddItemAndSelect(text, description, author, location, url, kind, true);
    }

    /// <summary>
    /// パート追加
    /// </summary>
    /// <param name="text">ノード名</param>
    /// <param name="description">説明</param>
    /// <param name="author">作成者</param>
    /// <param name="location">場所</param>
    /// <param name="url">URL</param>
    /// <param name="kind">種別</param>
    /// <param name="isTreeSelectedNodeChange"></param>
    /// <returns></returns>
    internal bool AddItemAndSelect(string text, string description, string author, string location, string url, NodeKind kind, bool isTreeSelectedNodeChange)
    {
        // A node must be selected. When it is a record-key item, GetGroupOf returns its parent, so
        // the new item becomes its sibling; otherwise the new item becomes a child of the selected
        // root or group.
        TreeNode targetNode = this.treeView.SelectedNode;

        targetNode = this.GetGroupOf(targetNode);

        string addnodetext = String.Empty;

        // A null or empty text gets a default name: a string-table prefix followed by one resource
        // suffix for NodeKind.Table and another for every other kind.
        if (String.IsNullOrEmpty(text))
        {
            addnodetext = StringTable.GetString(23807294);

            if (NodeKind.Table == kind)
            {
                addnodetext += Resource1._291_00066;
            }
            else
            {
                addnodetext += Resource1._291_00064;
            }
        }
        else
        {
            addnodetext = text;
        }

        // The flush happens before the new node is added, so the id below is chosen from the rows
        // of the existing nodes and the table does not yet contain this item; GetNodesTable
        // flushes again and includes it.
        this._CopyTableToDataTable();

        // 追加するノードを作成する
        TreeNode addnode = targetNode.Nodes.Add(addnodetext);

        // パートを作成する
        string newKey = AppUtilities.GetNextId(this._Table, "PARTSNAME");
        // Every value passed in is stored on the record, and the kind also picks the node's image
        // below.
        RecordData nodeData = new RecordData();
        nodeData.SetName(newKey);
        nodeData.SetDescription(description);
        nodeData.SetAuthor(author);
        nodeData.SetLocation(location);
        nodeData.SetUrl(url);
        nodeData.SetKind(kind);
        addnode.Tag = nodeData;

        // ノードに画像を設定する
        string key = FolderImageKey;
        // Kinds not listed here keep FolderImageKey. All six keys this switch can pick pass
        // IsRecordKey, so every item added here is a record-key node.
        switch (kind)
        {
            case NodeKind.Document:
                key = DocumentImageKey;
                break;

            case NodeKind.Report:
                key = ReportImageKey;
                break;

            case NodeKind.Query:
                key = QueryImageKey;
                break;

            case NodeKind.Table:
                key = TableImageKey;
                break;

            case NodeKind.View:
                key = ViewImageKey;
                break;
        }

        addnode.ImageKey = key;
        addnode.SelectedImageKey = key;

        // 親ノードを展開する
        if (false == targetNode.IsExpanded)
        {
            // The parent is expanded whether or not the new node gets selected, so the new item
            // always appears under an open parent.
            targetNode.Expand();
        }

        // 選択ノードを変更するフラグがtrueの場合に、追加したノードを選択する
        if (isTreeSelectedNodeChange)
        {
            // 追加したノードを選択する
            this.treeView.SelectedNode = addnode;

            // ノードを見える位置に移動する
            if (false == addnode.IsVisible)
            {
                addnode.EnsureVisible();
            }
        }

        // The result is always true; failures surface as exceptions, for example when nothing is
        // selected and GetGroupOf reads a null node.
        return true;
    }

    /// <summary>
    /// ノード名変更開始
    /// </summary>
    /// <returns></returns>
    internal bool BeginEditSelected()
    {
        // 指定ノードを取得する
        TreeNode targetnode = this.treeView.SelectedNode;
        // A node must be selected. This starts in-place editing, which passes through
        // _LabelBeginEditEvent and _LabelEdit, so the true result does not mean the label changed.
        targetnode.BeginEdit();

        return true;
    }

    /// <summary>
    /// ノード名変更（ダイアログ）
    /// </summary>
    /// <returns></returns>
    internal bool RenameSelected()
    {
        // Renames through a modal dialog prefilled with the current text. Setting Text directly
        // does not raise AfterLabelEdit, so unlike in-place editing there is no length cut and no
        // label-edited event.
        TreeNode targetnode = this.treeView.SelectedNode;
        string text = targetnode.Text;

        EntryDialog dialog = new EntryDialog();
        try
        {
            dialog.Text = Resource1._116_00002;
            dialog.SetText(text);

            if (DialogResult.Cancel == dialog.ShowDialog(this))
            {
                return false;
            }

            text = dialog.GetText();
        }
        finally
        {
            dialog.Dispose();
        }

        targetnode.Text = text;
        return true;
    }

    /// <summary>
    /// ノード削除
    /// </summary>
    /// <returns></returns>
    internal bool DeleteSelected()
    {
        // Refuses when nothing is selected or the root is selected, and asks for confirmation
        // first; on OK the node leaves the tree together with its whole subtree.
        TreeNode selnode = this.treeView.SelectedNode;
        if (null == selnode)
        {
            return false;
        }

        // ルートの場合は false 
        if (this._RootNode == selnode)
        {
            return false;
        }

        string nodeName = selnode.Text;

        string addnodetext = String.Empty;
        string imageKey = selnode.ImageKey;
        // The confirmation text is built from resource strings around the node's text. Record-key
        // nodes get the short form, and other nodes get three extra resource lines before it.
        if (IsRecordKey(imageKey))
        {
            addnodetext += Resource1._291_00062 + nodeName + Resource1._291_00060;
            addnodetext += Resource1._291_00068;
        }
        else
        {
            addnodetext += Resource1._291_00058;
            addnodetext += Resource1._291_00069;
            addnodetext += Resource1._291_00070;

            addnodetext += Resource1._291_00062 + nodeName + Resource1._291_00060;
            addnodetext += Resource1._291_00068;
        }

        // Cancel returns false with nothing removed; any other result goes ahead.
        if (DialogResult.Cancel
            == AppUtilities.ConfirmOkCancel(this, addnodetext))
        {
            return false;
        }

        // The node is removed before subscribers run, so their handlers receive a node already
        // detached from the tree whose Tag and children are still readable.
        selnode.Remove();

        // イベント
        if (null != this._NodeDeletedEventHandler)
        {
            TreeViewEventArgs args = new TreeViewEventArgs(selnode);
            this._NodeDeletedEventHandler(this, args);
        }
        return true;
    }

    /// <summary>
    /// 指定キーのノードを削除します
    /// </summary>
    /// <param name="nodeKeys">ノードキー</param>
    internal void RemoveNodesByKeys(string[] nodeKeys)
    {
        // Keys are record names, matched by FindNodeByKey. For each key only the first match in
        // pre-order is removed and a missing key is skipped. Removing a node also removes its
        // descendants, so a later key naming one of them is no longer found. The array must not be
        // null.
        for (int i = 0; i < nodeKeys.Length; i++)
        {
            string nodeKey = nodeKeys[i];
            TreeNode node = this.FindNodeByKey(nodeKey);
            if (node != null)
            {
                node.Remove();
            }
        }
    }

    /// <summary>
    /// パート項目上移動
    /// </summary>
    /// <returns></returns>
    internal bool MoveSelectedUp()
    {
        try
        {
            // Layout and painting are suspended first; the finally block resumes them on every
            // return, including the early false ones.
            treeView.SuspendLayout();
            treeView.BeginUpdate();

            TreeNode selnode = this.treeView.SelectedNode;
            if (null == selnode)
            {
                return false;
            }

            // ルートの場合は false 
            if (this._RootNode == selnode)
            {
                return false;
            }

            // 親が無ければFalse（システムエラー）
            TreeNode parent = selnode.Parent;
            if (null == parent)
            {
                return false;
            }

            // 子ノードの数を取得する
            int nodecount = parent.Nodes.Count;
            // A lone child has no sibling to swap with.
            if (1 == nodecount)
            {
                // ひとつしかないので false
                return false;
            }

            // ノードのインデックスを取得する
            int selnodeindex = selnode.Index;
            // Index 0 is already first among its siblings.
            if (0 == selnodeindex)
            {
                return false;
            }

            // Example: with three siblings and the selection at index 2, the node is removed and
            // reinserted at index 1, trading places with the node that was above it.
            int nextindex = selnodeindex - 1;

            // ツリービューから削除して指定の位置に再度追加する
            parent.Nodes.Remove(selnode);
            // The subtree moves with the node. Removing the selected node can shift the TreeView's
            // selection elsewhere, which is why the node is selected again after reinsertion.
            parent.Nodes.Insert(nextindex, selnode);

            // ノードを選択する
            this.treeView.SelectedNode = selnode;

            return true;
        }
        finally
        {
            treeView.EndUpdate();
            treeView.ResumeLayout();
        }
    }

    /// <summary>
    /// パート項目下移動
    /// </summary>
    /// <returns></returns>
    internal bool MoveSelectedDown()
    {
        try
        {
            treeView.SuspendLayout();
            treeView.BeginUpdate();

            TreeNode selnode = this.treeView.SelectedNode;
            if (null == selnode)
            {
                return false;
            }

            // ルートの場合は false 
            if (this._RootNode == selnode)
            {
                return false;
            }

            // 親が無ければFalse（システムエラー）
            TreeNode parent = selnode.Parent;
            if (null == parent)
            {
                return false;
            }

            // 子ノードの数を取得する
            int nodecount = parent.Nodes.Count;
            if (1 == nodecount)
            {
                // ひとつしかないので false
                return false;
            }

            // ノードのインデックスを取得する
            int selnodeindex = selnode.Index;
            // The last child, at index Count - 1, cannot move further down.
            if ((nodecount - 1) == selnodeindex)
            {
                return false;
            }

            // Example: with three siblings and the selection at index 0, removal leaves two nodes,
            // and inserting at index 1 places it after the node that was at index 1, so it ends at
            // index 1.
            int nextindex = selnodeindex + 1;

            // ツリービューから削除して指定の位置に再度追加する
            parent.Nodes.Remove(selnode);
            parent.Nodes.Insert(nextindex, selnode);

            // ノードを選択する
            this.treeView.SelectedNode = selnode;

            return true;
        }
        finally
        {
            treeView.EndUpdate();
            treeView.ResumeLayout();
        }
    }

    /// <summary>
    /// ノードをクリアします（ルートを残します。）
    /// </summary>
    internal void ClearChildren()
    {
        // Removes every node below the root, then selects the root, which raises its selection
        // handlers when the selection was elsewhere.
        this._RootNode.Nodes.Clear();
        this.treeView.SelectedNode = this._RootNode;
    }

    /// <summary>
    /// 指定ノードがグループの場合は親ノードを返します。
    /// </summary>
    /// <param name="node">ノード</param>
    /// <returns></returns>
    internal TreeNode GetGroupOf(TreeNode node)
    {
        // Maps a record-key item to its parent and returns any other node unchanged; node must not
        // be null.
        TreeNode target = node;
        string imageKey = node.ImageKey;
        if (IsRecordKey(imageKey))
        {
            target = node.Parent;
        }
        return target;
    }

    /// <summary>
    /// ノードのImageKeyとSelectedImageKeyをリセットする。
    /// </summary>
    internal void RefreshImageKeys()
    {
        // Reassigns each top-level node's keys to themselves so the TreeView resolves them against
        // the current image list; this loop itself touches only the nodes in treeView.Nodes.
        for (int index = 0; index < this.treeView.Nodes.Count; index++)
        {
            TreeNode node = this.treeView.Nodes[index];

            node.ImageKey = node.ImageKey;
            node.SelectedImageKey = node.SelectedImageKey;

            this.RefreshChildImages(node);
        }
    }

    internal void RefreshChildImages(TreeNode node)
    {
    }

    /// <summary>
    /// 指定TreeNodeを選択する。
    /// </summary>
    /// <param name="nodeKey">ノードキー</param>
    internal void SelectByKey(string nodeKey)
    {
        // An empty key selects the root. Any other key is looked up by record name, and an unknown
        // key leaves nothing selected. The key must not be null, since its Length is read.
        TreeNode node = null;

        if (nodeKey.Length == 0)
        {
            node = this._RootNode;
        }
        else
        {
            // 指定のノードを取得
            node = this.FindNodeByKey(nodeKey);
        }

        if (node != null)
        {
            // 選択済みの場合は一度解除する
            if (this.treeView.SelectedNode == node)
            {
                // Clearing an existing selection first makes the next assignment a real change, so
                // the AfterSelect handlers run again even for the same node.
                this.treeView.SelectedNode = null;
            }

            this.treeView.SelectedNode = node;
        }
        else
        {
            this.treeView.SelectedNode = null;
        }
    }

    /// <summary>
    /// 対象のツリーノードを返します
    /// </summary>
    /// <param name="nodeKey">key</param>
    /// <returns>ツリーノード（存在しないときはnull）</returns>
    internal TreeNode FindNodeByKey(string nodeKey)
    {
        // Linear search over a freshly built pre-order list of every node below the root. The root
        // itself is never compared, and the first node with that record name wins.
        ArrayList nodes = this._GetDescendantNodes(this._RootNode);
        for (int index = 0; index < nodes.Count; index++)
        {
            TreeNode node = (TreeNode)nodes[index];

            if (RecordHelper.GetRecordName(node.Tag) == nodeKey)
            {
                // 検索ノードキーが一致する場合
                return node;
            }
        }
        // もし、対象のノードキーの付くノードが見つからなければ、nullを返す
        return null;
    }

    /// <summary>
    /// 指定ノードの子ノードからnodeキーが一致するツリーノードを返します。
    /// </summary>
    /// <param name="nodeKey">キー</param>
    /// <param name="treeNode">ツリーノード（この下にある子ノードで検索します）</param>
    /// <returns>ツリーノード（存在しないときはnull）</returns>
    internal TreeNode FindChildByKey(string nodeKey, TreeNode treeNode)
    {
        // An empty key returns treeNode itself; otherwise only nodes below treeNode are searched,
        // in pre-order, by record name.
        if (0 == nodeKey.Length)
        {
            return treeNode;
        }

        ArrayList nodes = this._GetDescendantNodes(treeNode);
        for (int index = 0; index < nodes.Count; index++)
        {
            TreeNode node = (TreeNode)nodes[index];

            if (RecordHelper.GetRecordName(node.Tag) == nodeKey)
            {
                // 検索ノードキーが一致する場合
                return node;
            }
        }
        // もし、対象のノードキーの付くノードが見つからなければ、nullを返す
        return null;
    }

    /// <summary>
    /// テーブルの展開状態をノードに反映します。
    /// </summary>
    /// <param name="treenode">親ノード</param>
    /// <param name="table">テーブル</param>
    internal void ExpandFromTable(TreeNode treenode, DataTable table)
    {
        // Walks every node below treenode and expands each tagged node when the first table row
        // matching its record name has an EXPANDED value that parses as true. Nodes are only
        // expanded, never collapsed, and the walk continues into children whether or not the
        // parent has a Tag.
        TreeNodeCollection treenodes = treenode.Nodes;
        foreach (TreeNode child in treenodes)
        {
            if (null != child.Tag)
            {
                string name = RecordHelper.GetRecordName(child.Tag);
                try
                {
                    // The filter is a string-table prefix, the record name and a closing quote.
                    // The empty catch swallows any error from building or evaluating it, and the
                    // node then stays as it is.
                    string filter = StringTable.GetString(23812849) + name + "'";
                    DataRow[] rows = table.Select(filter);
                    if (0 < rows.Length)
                    {
                        DataRow row = rows[0];
                        string expanded = row["EXPANDED"].ToString();
                        bool bexpanded = false;
                        // A value that does not parse leaves bexpanded false.
                        // _CopyTreeNodeInfoToTable writes EXPANDED as a bool, whose text form
                        // bool.TryParse reads back.
                        bool.TryParse(expanded, out bexpanded);
                        if (bexpanded)
                        {
                            child.Expand();
                        }
                    }
                }
                catch
                {
                }
            }

            // The walk goes into children whether or not the parent was expanded.
            if (0 < child.Nodes.Count)
            {
                this.ExpandFromTable(child, table);
            }
        }
    }

    /// <summary>
    /// ノードの位置からパスを作成します。
    /// </summary>
    /// <param name="node">ノード</param>
    /// <returns>パス</returns>
    internal string BuildNodePath(TreeNode node)
    {
        // Builds a position key from formatted Index values joined by IndexPathSeparator, walking
        // up until the root's own index is included. Example: a node at index 1, under a child at
        // index 2 of a root at index 0, yields f(0), f(2), f(1) joined in that order, where f is
        // the IdFormat formatting. For the root alone the result is just its own index. Keys
        // change whenever nodes are moved or inserted ahead of them.
        string path = node.Index.ToString(AppConstants.IdFormat);
        TreeNode current = node;
        while (true)
        {
            TreeNode parent = current.Parent;
            if (parent == null)
            {
                break;
            }

            path = parent.Index.ToString(AppConstants.IdFormat) + AppConstants.IndexPathSeparator + path;
            if (parent == this._RootNode)
            {
                break;
            }

            current = parent;
        }
        return path;
    }

    #endregion

    #endregion

    #region 情報アクセス部（ツリー情報・テーブルデータ）

    /// <summary>
    /// データソース変更
    /// </summary>
    private void _DataSourceChanged()
    {
        // Rebuilds the tree from _Table: the existing nodes below the root are cleared first, and
        // a null table stops there.
        this._RootNode.Nodes.Clear();
        if (this._Table == null)
        {
            return;
        }

        // The copy is sorted and filtered through its own DefaultView, which leaves _Table's view
        // settings untouched.
        DataTable newdt = this._Table.Copy();
        DataView dv = newdt.DefaultView;

        // レベル順に並び変える
        int maxlevelnum = 0;
        // Sorting by LEVELNO descending puts the deepest row first, so row 0 gives the number of
        // levels; an empty table leaves 0, and no nodes are built.
        dv.Sort = "LEVELNO DESC";

        if (0 < dv.Count)
        {
            DataRowView drowView = dv[0];
            maxlevelnum = Convert.ToInt32(drowView["LEVELNO"]);
        }

        #region ツリーノードデータ

        // A schema-only clone with an added TREENODE column serves as a lookup from each built
        // row's KEY to its TreeNode, filled as nodes are created.
        DataTable dataTable = this._Table.Clone();
        if (!dataTable.Columns.Contains("TREENODE"))
        {
            dataTable.Columns.Add("TREENODE", typeof(object));
        }
        #endregion

        // レベル単位で、最大レベルまでノードを作成する
        for (int levelnum = 1; levelnum <= maxlevelnum; levelnum++)
        {
            // Levels are built in ascending order and each level is sorted by VALUEINDEX, so a
            // parent is already in the lookup when its children are processed and siblings keep
            // their stored order. Level numbers follow TreeNode.Level, where the root's children
            // are level 1.
            dv.RowFilter = "LEVELNO = " + levelnum;
            dv.Sort = "VALUEINDEX ASC";

            for (int j = 0; j < dv.Count; j++)
            {
                DataRowView rowview = dv[j];

                //--値を取得
                string nodetext = rowview["TITLE"].ToString();
                string parentkey = rowview["PARENTKEY"].ToString();
                string name = rowview["PARTSNAME"].ToString();
                string imageKey = rowview["IMAGEKEY"].ToString();
                string description = rowview["TABLEFILE"].ToString();
                string author = rowview["TABLESHEET"].ToString();
                string location = rowview["TABLEREFNAME"].ToString();
                string url = rowview["PARTCATEGORY"].ToString();
                string kindText = rowview[StringTable.GetString(23813015)].ToString();
                // The kind text comes from the column named by that string-table entry;
                // _CopyTreeNodeInfoToTable writes it as the kind's integer value.
                NodeKind kind = NodeKindParser.Parse(kindText);

                TreeNode addnode = new TreeNode();
                addnode.Text = nodetext;
                addnode.ImageKey = imageKey;
                addnode.SelectedImageKey = imageKey;

                RecordData nodeData = new RecordData();
                nodeData.SetName(name);
                nodeData.SetDescription(description);
                nodeData.SetAuthor(author);
                nodeData.SetLocation(location);
                nodeData.SetUrl(url);
                nodeData.SetKind(kind);
                addnode.Tag = nodeData;

                // 追加ノード指定
                if (levelnum == 1)
                {
                    // Level 1 rows are attached straight to the root; their PARENTKEY is not
                    // consulted.
                    this._RootNode.Nodes.Add(addnode);
                }
                else
                {
                    // 親ノードを検索して追加する
                    DataView clmnview = dataTable.DefaultView;
                    // The parent is found by matching this row's PARENTKEY against the KEY of rows
                    // already built; both are BuildNodePath results when the table came from
                    // _CopyTreeNodeInfoToTable.
                    clmnview.RowFilter = "KEY = '" + parentkey + "'";
                    // When no parent matches, the node is still created and recorded in the lookup
                    // but not attached, so it and any children that find it stay out of the tree.
                    if (0 < clmnview.Count)
                    {
                        DataRowView clmrowView = clmnview[0];
                        TreeNode parentnode = (TreeNode)clmrowView["TREENODE"];
                        parentnode.Nodes.Add(addnode);
                    }
                }

                // 展開設定
                string expanded = rowview["EXPANDED"].ToString();
                // A true EXPANDED value expands the node right after it is placed; values that do
                // not parse count as false.
                bool bexpanded = false;
                bool.TryParse(expanded, out bexpanded);
                if (bexpanded)
                {
                    addnode.Expand();
                }

                // テーブル追加 - ツリーデータ
                DataRow addrow = dataTable.NewRow();
                // Only these columns go into the lookup row; it is used only to match KEY values
                // and to hold the TreeNode.
                addrow["TITLE"] = rowview["TITLE"];
                addrow["LEVELNO"] = rowview["LEVELNO"];
                addrow["VALUEINDEX"] = rowview["VALUEINDEX"];
                addrow["KEY"] = rowview["KEY"];
                addrow["PARTSNAME"] = rowview["PARTSNAME"];
                // These two resource-named columns hold the parent's Level and Index as written by
                // _CopyTreeNodeInfoToTable.
                addrow[Resource1._292_00004] = rowview[Resource1._292_00004];
                addrow[Resource1._292_00059] = rowview[Resource1._292_00059];
                addrow["PARENTKEY"] = rowview["PARENTKEY"];
                addrow["EXPANDED"] = rowview["EXPANDED"];
                addrow["IMAGEKEY"] = rowview["IMAGEKEY"];
                addrow["TREENODE"] = addnode;
                dataTable.Rows.Add(addrow);
            }
        }
    }

    /// <summary>
    /// ツリーノードの情報をテーブルに書き込む。
    /// </summary>
    private void _CopyTableToDataTable()
    {
        // With no table set there is nothing to write. Otherwise every row is cleared and
        // rewritten from the current tree, so row values that did not come from the nodes are
        // lost.
        if (this._Table == null) { return; }

        // 表示している情報一旦削除する
        // そしてすべてのノード情報を再構築して書き込む
        this._Table.Rows.Clear();
        this._CopyTreeNodeInfoToTable(this._RootNode);
    }

    /// <summary>
    /// ノードに保持させた情報をデータテーブルにデータを格納する。
    /// </summary>
    /// <param name="treenode"></param>
    private void _CopyTreeNodeInfoToTable(TreeNode treenode)
    {
        TreeNodeCollection treenodes = treenode.Nodes;
        foreach (TreeNode child in treenodes)
        {
            // Writes one row per node below the given node, in pre-order, so a parent's row always
            // comes before its children's; the root itself gets no row.
            DataRow addrow = this._Table.NewRow();

            addrow["TITLE"] = child.Text;
            // LEVELNO and VALUEINDEX are the node's depth (1 for the root's children) and its
            // position among its siblings, the values _DataSourceChanged filters and sorts by.
            addrow["LEVELNO"] = child.Level;
            addrow["VALUEINDEX"] = child.Index;
            // KEY is the node's position path; together with PARENTKEY below, it lets
            // _DataSourceChanged find each node's parent again.
            string address = this.BuildNodePath(child);
            addrow["KEY"] = address;

            if (null != child.Tag)
            {
                string name;
                string description;
                string author;
                string location;
                string url;
                NodeKind kind;
                // Record fields are written only for tagged nodes; an untagged node's row keeps
                // the column defaults for them.
                RecordHelper.ReadRecord(child.Tag, out name, out description, out author, out location, out url, out kind);

                addrow["PARTSNAME"] = name;
                addrow["TABLEFILE"] = description;
                addrow["TABLESHEET"] = author;
                addrow["TABLEREFNAME"] = location;
                addrow["PARTCATEGORY"] = url;
                // The kind is stored as its integer value in text form.
                addrow[StringTable.GetString(23813015)] = ((int)kind).ToString();
            }

            // These columns receive the parent's Level and Index, so top-level items get the
            // root's values.
            addrow[Resource1._292_00004] = treenode.Level;
            addrow[Resource1._292_00059] = treenode.Index;
            // PARENTKEY is the parent's BuildNodePath; for top-level items that is the root's own
            // index.
            string parentnodename = this.BuildNodePath(treenode);
            addrow["PARENTKEY"] = parentnodename;
            bool isexpand = false;
            if (child.IsExpanded)
            {
                isexpand = true;
            }
            // EXPANDED is stored as a bool, whose text form the loaders parse back.
            addrow["EXPANDED"] = isexpand;
            string imagekey = child.ImageKey;
            addrow["IMAGEKEY"] = imagekey;
            this._Table.Rows.Add(addrow);

            // Children follow immediately after their parent's row, which gives the pre-order
            // layout.
            if (0 < child.Nodes.Count)
            {
                this._CopyTreeNodeInfoToTable(child);
            }
        }
    }

    /// <summary>
    /// 指定ノード以下のすべてのノードを返します。
    /// </summary>
    /// <param name="node">親ノード</param>
    /// <returns></returns>
    private ArrayList _GetDescendantNodes(TreeNode node)
    {
        // Returns every descendant of node in pre-order, excluding node itself. Each call builds a
        // new list, so every search by key costs one full walk.
        ArrayList nodes = new ArrayList();

        TreeNodeCollection childs = node.Nodes;
        foreach (TreeNode child in childs)
        {
            nodes.Add(child);
            if (0 < child.Nodes.Count)
            {
                nodes.AddRange(this._GetDescendantNodes(child));
            }
        }

        return nodes;
    }

    #endregion

    #region イベント発生部

    /// <summary>
    /// ノード選択変更イベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _SelectionChanged(object sender, TreeViewEventArgs e)
    {
        // Runs for every AfterSelect, including those caused by code setting SelectedNode. A wait
        // cursor shows while subscribers run, and their exceptions are reported through ShowError
        // instead of leaving the handler.
        try
        {
            this.Cursor = Cursors.WaitCursor;

            TreeNode n = e.Node;
            string imageKey = n.ImageKey;
            // A record-key node raises only the group-selected list. Any other node raises
            // node-selected first and then either root-selected or item-selected; for example,
            // selecting a node added by AddGroup raises node-selected, then item-selected.
            if (IsRecordKey(imageKey))
            {
                if (null != this._GroupSelectedEventHandler)
                {
                    this._GroupSelectedEventHandler(this, e);
                }
            }
            else
            {
                if (null != this._NodeSelectedEventHandler)
                {
                    this._NodeSelectedEventHandler(this, e);
                }
                if (this._RootNode == e.Node)
                {
                    if (null != this._RootSelectedEventHandler)
                    {
                        this._RootSelectedEventHandler(this, e);
                    }
                }
                else
                {
                    if (null != this._ItemSelectedEventHandler)
                    {
                        this._ItemSelectedEventHandler(this, e);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// アイテム実行イベント
    /// </summary>
    /// <param name="node"></param>
    private void _ItemActivatedEvent(TreeNode node)
    {
        // Wraps the node in new event args; nothing happens without subscribers.
        if (null != this._ItemActivatedEventHandler)
        {
            this._ItemActivatedEventHandler(this, new TreeViewEventArgs(node));
        }
    }

    /// <summary>
    /// ノード移動イベント
    /// </summary>
    /// <param name="args"></param>
    private void _NodeMovedEvent(TreeNodeEventArgs args)
    {
        // Passes the drag result on to the ResultHandler subscribers with this control as sender.
        if (null != this._NodeMovedEventHandler)
        {
            this._NodeMovedEventHandler(this, args);
        }
    }

    /// <summary>
    /// 右クリックでノードを選択する
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _NodeOnClickEventHandler(object sender, TreeNodeMouseClickEventArgs e)
    {
        // Right-click selection lets context-menu commands, which act on SelectedNode, work on the
        // node under the pointer.
        if (e.Button == MouseButtons.Right)
        {
            this.treeView.SelectedNode = e.Node;
        }
    }

    // Mono: the context menu's Opening comes before NodeMouseClick, so the right-clicked node is selected at the press.
    private void _MouseDownEventHandler(object sender, MouseEventArgs e)
    {
        // A press on empty space leaves the current selection unchanged.
        if (e.Button == MouseButtons.Right && null != this.treeView.GetNodeAt(e.Location))
        {
            this.treeView.SelectedNode = this.treeView.GetNodeAt(e.Location);
        }
    }

    /// <summary>
    /// ダブルクリック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _NodeDoubleClickEventHandler(object sender, TreeNodeMouseClickEventArgs e)
    {
        // Only a left double-click on a record-key node activates it; group, root and other nodes
        // ignore double-clicks here.
        if (e.Button != MouseButtons.Left) { return; }

        string imageKey = e.Node.ImageKey;
        bool isRecord = IsRecordKey(imageKey);
        if (!isRecord) { return; }

        // The node is selected first, which raises the selection handlers if it was not already
        // selected, so subscribers see it as SelectedNode when activation runs.
        if (this.treeView.SelectedNode != e.Node)
        {
            this.treeView.SelectedNode = e.Node;
        }

        this._ItemActivatedEvent(this.treeView.SelectedNode);
    }

    #endregion

    #region ドラッグ＆ドロップ

    /// <summary>
    /// None turns off both dragging from and dropping into this tree, AllowCopy lets Ctrl turn a
    /// move into a copy, and any other value allows moves only.
    /// </summary>
    internal DragMode GetDragMode()
    {
        return this._TreeDragFrom;
    }

    internal void SetDragMode(DragMode value)
    {
        this._TreeDragFrom = value;
    }

    /// <summary>
    /// Chooses where drops land: TreeNodeOnly needs a node under the pointer, while Both and
    /// RootOnly also let the drop handler add at the top level when the pointer is over empty
    /// space.
    /// </summary>
    internal DropPosition GetDropPosition()
    {
        return this._TreeViewType;
    }

    internal void SetDropPosition(DropPosition value)
    {
        this._TreeViewType = value;
    }

    /// <summary>
    /// Forwards ItemDrag to the drag-start handler.
    /// </summary>
    private void _ItemDrag(object sender, ItemDragEventArgs e)
    {
        this._TreeViewBeginDragEventHabdler(sender, e);
    }

    private void _TreeViewBeginDragEventHabdler(object sender, ItemDragEventArgs e)
    {
        try
        {
            // With DragMode.None no drag starts at all.
            if (DragMode.None == this._TreeDragFrom)
            {
                return;
            }

            TreeView tv = (TreeView)sender;

            // Selecting and focusing the dragged node first makes it the SelectedNode while the
            // drag is under way.
            tv.SelectedNode = (TreeNode)e.Item;
            tv.Focus();
            // DoDragDrop blocks until the drag ends. A drop onto this tree runs
            // _DragDropEventHandler in the meantime, which sets _IsDropReceived, _ReceivedNode and
            // _ReceivedTag, and the returned effect decides what happens to the original below.
            DragDropEffects effect = tv.DoDragDrop(e.Item, DragDropEffects.All);
            // Mono: the drop can come after DoDragDrop returns the last DragOver effect; let it come, and move only a dropped node.
            for (int i = 0; i < 50 && !this._IsDropReceived && DragDropEffects.None != effect; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }

            // A move is completed by removing the original only after this control's drop handler
            // added a clone; a drop not received here leaves the original in place.
            if (DragDropEffects.Move == effect && this._IsDropReceived)
            {
                ((TreeNode)e.Item).Remove();
            }

            // Moves and copies alike report the received clone and its drop target, which is the
            // parent node or, for a top-level add, the TreeView, through the node-moved event.
            if (DragDropEffects.Move == effect || DragDropEffects.Copy == effect)
            {
                if (this._IsDropReceived)
                {
                    TreeNodeEventArgs args = new TreeNodeEventArgs();
                    args.tag = this._ReceivedTag;
                    args.node = this._ReceivedNode;
                    this._NodeMovedEvent(args);
                }
            }
        }
        finally
        {
            // The shared drop fields are cleared on every exit, including the DragMode.None
            // return, so a result read by this drag is not reused by the next one started here.
            this._DragDropEffect = DragDropEffects.None;
            this._IsDropReceived = false;
            this._ReceivedTag = null;
            this._ReceivedNode = null;
        }
    }

    private void _DragOverEventHandler(object sender, DragEventArgs e)
    {
        try
        {
            // Only TreeNode data is handled. Nodes from a DataListTreeView go to the list handler,
            // which offers a copy; nodes from any other TreeView, this one included, go to the
            // tree-node handler.
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                TreeNode node = (TreeNode)e.Data.GetData(typeof(TreeNode));
                TreeView source = node.TreeView;
                if (source.GetType() == typeof(Man.Windows.Tools.DataListTreeView))
                {
                    this._ReceiveListTreeViewControlDragEventHabdler(sender, e);
                }
                else
                {
                    this._ReceiveTreeNodeDragEventHandler(sender, e);
                }
            }
        }
        catch
        {
            // Any exception while inspecting the data turns the effect to None instead of escaping
            // the event.
            e.Effect = DragDropEffects.None;
        }
    }

    private void _ReceiveTreeNodeDragEventHandler(object sender, DragEventArgs e)
    {
        // With DragMode.None the effect is left as the event delivered it.
        if (DragMode.None == this._TreeDragFrom) { return; }

        if (e.Data.GetDataPresent(typeof(TreeNode)))
        {
            // In AllowCopy mode, holding Ctrl (bit 8 of KeyState) while the source allows copying
            // gives Copy; otherwise the effect is Move if the source allows it, else None. In any
            // other mode only Move or None is possible.
            if (DragMode.AllowCopy == this._TreeDragFrom)
            {
                if (0 != (e.KeyState & 8) /*CTRL-KEY*/
                    && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                {
                    // ドロップはコピー
                    e.Effect = DragDropEffects.Copy;
                }
                else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                {
                    // ドロップは移動
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
            {
                // ドロップ移動可能
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                // 移動不可能
                e.Effect = DragDropEffects.None;
            }
        }
        else
        {
            // 移動不可能
            e.Effect = DragDropEffects.None;
        }

        // The chosen effect is recorded before the target checks below, which may still change
        // e.Effect.
        this._DragDropEffect = e.Effect;

        if (DragDropEffects.None != e.Effect)
        {
            TreeView tv = (TreeView)sender;
            TreeNode sourceTreenode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            // e.X and e.Y are screen coordinates, so they are converted to client coordinates
            // before the hit test; empty space under the pointer rejects the drag.
            TreeNode currentTreenode = tv.GetNodeAt(tv.PointToClient(new Point(e.X, e.Y)));

            if (null == currentTreenode)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            if (null != currentTreenode)
            {
                // Hovering over the top visible node scrolls up by revealing the node above it;
                // hovering over any other node reveals the next one, which scrolls down when the
                // pointer is at the bottom edge.
                TreeNode nd = tv.TopNode;
                if (nd == currentTreenode)
                {
                    TreeNode ndPrev = currentTreenode.PrevVisibleNode;
                    if (null != ndPrev)
                    {
                        if (!ndPrev.IsVisible)
                        {
                            ndPrev.EnsureVisible();
                        }
                    }
                }
                else
                {
                    TreeNode ndNext = currentTreenode.NextVisibleNode;
                    if (null != ndNext)
                    {
                        if (!ndNext.IsVisible)
                        {
                            ndNext.EnsureVisible();
                        }
                    }
                }
            }

            bool bFloder = false;
            string imageKey = currentTreenode.ImageKey;
            // Record-key nodes are items and never accept drops, whatever the DropPosition.
            if (IsRecordKey(imageKey))
            {
                bFloder = true;
            }

            if (null != currentTreenode)
            {
                if (bFloder)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
            }

            bool allowDrop = false;

            // Both and TreeNodeOnly run the same checks here, because a null target has already
            // been rejected above; RootOnly rejects every hovered node.
            switch (this._TreeViewType)
            {
                case DropPosition.Both:
                    {
                        if (null == currentTreenode)
                        {
                            return;
                        }

                        // A copy only needs a different target node within the same TreeView.
                        if (DragMode.AllowCopy == this._TreeDragFrom
                            && DragDropEffects.Copy == e.Effect)
                        {
                            if (null != currentTreenode
                            && currentTreenode != sourceTreenode
                            && this._IsAllowDropTreeViewAreaFromMain(sourceTreenode, currentTreenode))
                            {
                                allowDrop = true;
                            }
                        }
                        else
                        {
                            // A move also must not target a descendant of the dragged node or the
                            // dragged node's current parent. Example: dragging A, whose child is B
                            // and whose parent is P, hovering B fails the descendant check,
                            // hovering P fails the parent check, and hovering a sibling group of A
                            // passes.
                            if (null != currentTreenode
                                && currentTreenode != sourceTreenode
                                && !this._IsAllowDropTreeNode(sourceTreenode, currentTreenode) // 移動対象ノードの子孫へのドロップは不可
                                && this._IsAllowDropTreeViewAreaFromMain(sourceTreenode, currentTreenode)
                                && !this._IsAllowDropPartNode(currentTreenode, sourceTreenode)) // 現在の親ノードへのドロップは不可
                            {
                                allowDrop = true;
                            }
                        }

                        if (allowDrop)
                        {
                            // An accepted target becomes the SelectedNode while dragging, which
                            // marks it on screen and raises the selection handlers; a target that
                            // is already selected is left alone.
                            if (currentTreenode.IsSelected)
                            {
                                return;
                            }
                            // ターゲットノードをドラッグ中に選択
                            tv.SelectedNode = currentTreenode;
                            return;
                        }
                        e.Effect = DragDropEffects.None;
                        return;
                    }

                // ドロップOKのTreeNodeのみ
                case DropPosition.TreeNodeOnly:
                    {
                        if (DragMode.AllowCopy == this._TreeDragFrom
                            && DragDropEffects.Copy == e.Effect)
                        {
                            if (null != currentTreenode
                                && currentTreenode != sourceTreenode
                                && this._IsAllowDropTreeViewAreaFromMain(sourceTreenode, currentTreenode))
                            {
                                allowDrop = true;
                            }
                        }
                        else
                        {
                            if (null != currentTreenode
                                && currentTreenode != sourceTreenode
                                && !this._IsAllowDropTreeNode(sourceTreenode, currentTreenode) // 移動対象ノードの子孫へのドロップは不可
                                && this._IsAllowDropTreeViewAreaFromMain(sourceTreenode, currentTreenode)
                                && !this._IsAllowDropPartNode(currentTreenode, sourceTreenode)) // 現在の親ノードへのドロップは不可
                            {
                                allowDrop = true;
                            }
                        }

                        if (allowDrop)
                        {
                            if (currentTreenode.IsSelected)
                            {
                                return;
                            }
                            // ターゲットノードをドラッグ中に選択
                            tv.SelectedNode = currentTreenode;
                            return;
                        }
                        e.Effect = DragDropEffects.None;
                        return;
                    }

                // ドロップOKのTreeNodeはrootのみ
                case DropPosition.RootOnly:
                    {
                        // The hovered node is never null here, so under RootOnly every drag-over
                        // on a node ends with None.
                        if (null == currentTreenode)
                        {
                            // ターゲットノードが無い場合はルートと見なす
                            return;
                        }
                        e.Effect = DragDropEffects.None;
                        return;
                    }
            }
        }
    }

    private void _ReceiveListTreeViewControlDragEventHabdler(object sender, DragEventArgs e)
    {
        // Drags from a DataListTreeView are always offered as copies and become new items through
        // AddItem on drop; with DragMode.None they are ignored.
        if (DragMode.None == this._TreeDragFrom)
        {
            return;
        }

        // DROPできるのはTreeNodeオブジェクトの場合のみ
        if (e.Data.GetDataPresent(typeof(TreeNode)))
        {
            e.Effect = DragDropEffects.Copy;
        }
        else
        {
            e.Effect = DragDropEffects.None;
        }

        if (DragDropEffects.None != e.Effect)
        {
            TreeView tv = (TreeView)sender;
            TreeNode curreentNode = tv.GetNodeAt(tv.PointToClient(new Point(e.X, e.Y)));

            // Empty space or a record-key node rejects the drop. Any other node becomes the
            // selection, which is where the drop will add the item.
            if (null == curreentNode)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            bool bFloder = false;
            string imageKey = curreentNode.ImageKey;
            if (IsRecordKey(imageKey))
            {
                bFloder = true;
            }

            if (null != curreentNode)
            {
                if (bFloder)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
            }
            tv.SelectedNode = curreentNode;
        }
    }

    /// <summary>
    /// ドラッグドロップ
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _DragDropEventHandler(object sender, DragEventArgs e)
    {
        // ListViewItem drops are ignored here.
        if (e.Data.GetDataPresent(typeof(ListViewItem)))
        {
            return;
        }

        if (e.Data.GetDataPresent(typeof(TreeNode)))
        {
            TreeNode node = (TreeNode)e.Data.GetData(typeof(TreeNode));
            TreeView source = node.TreeView;
            // Nodes from a DataListTreeView are turned into new items rather than cloned.
            if (source.GetType() == typeof(Man.Windows.Tools.DataListTreeView))
            {
                this._ReceiveListTreeViewControlDropEventHabdler(sender, e);
                return;
            }

            bool receiveFlg = false;
            object receiveDDTag = null;
            TreeNode receiveNode = null;
            // The results go into fields that _TreeViewBeginDragEventHabdler reads once its
            // DoDragDrop returns.
            this._ReceiveFormDropEventHandler(sender, e, out receiveFlg, out receiveDDTag, out receiveNode);
            this._IsDropReceived = receiveFlg;
            this._ReceivedNode = receiveNode;
            this._ReceivedTag = receiveDDTag;
        }
    }

    /// <summary>
    /// ドラッグエンター
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _DragEnterEventHabdler(object sender, DragEventArgs e)
    {
        // Each drag that enters the tree clears _ListViewText.
        this._ListViewText = String.Empty;
    }

    private void _ReceiveFormDropEventHandler(object sender, DragEventArgs e, out bool receiveFlg, out object receiveDDTag, out TreeNode receiveNode)
    {
        // The out values start as nothing received, which is also what every rejecting path
        // returns.
        receiveFlg = false;
        receiveDDTag = null;
        receiveNode = null;

        if (DragMode.None == this._TreeDragFrom) { return; }

        if (e.Data.GetDataPresent(typeof(TreeNode)))
        {
            TreeView tv = (TreeView)sender;
            TreeNode dpdNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

            TreeNode currentTreenode = tv.GetNodeAt(tv.PointToClient(new Point(e.X, e.Y)));

            bool bFloder = false;
            // With no node under the pointer the key is null rather than read from a node, so this
            // step does not throw and the empty-space cases below can run.
            string imageKey = null == currentTreenode ? null : currentTreenode.ImageKey;
            if (IsRecordKey(imageKey))
            {
                bFloder = true;
            }

            if (null != currentTreenode)
            {
                if (bFloder) { return; }
            }

            bool allowDrop = false;

            // The same acceptance rules as in drag-over decide again at drop time, using the
            // effect left on the event.
            switch (this._TreeViewType)
            {
                case DropPosition.Both:
                    if (null == currentTreenode)
                    {
                        // The dragged node is cloned together with its subtree, and the clone is
                        // added as a top-level node beside the root; the drag source removes the
                        // original later, and only for a move.
                        TreeNode dpdNode2 = (TreeNode)(dpdNode).Clone();
                        tv.Nodes.Add(dpdNode2);
                        tv.SelectedNode = dpdNode2;

                        receiveFlg = true;
                        receiveDDTag = tv;
                        receiveNode = dpdNode2;
                        return;
                    }
                    else
                    {
                        if (DragMode.AllowCopy == this._TreeDragFrom
                            && DragDropEffects.Copy == e.Effect)
                        {
                            if (null != currentTreenode
                                && currentTreenode != dpdNode
                                && this._IsAllowDropTreeViewAreaFromMain(dpdNode, currentTreenode))
                            {
                                allowDrop = true;
                            }
                        }
                        else
                        {
                            if (null != currentTreenode
                                && currentTreenode != dpdNode
                                && !this._IsAllowDropTreeNode(dpdNode, currentTreenode) // 移動対象ノードの子孫へのドロップは不可
                                && this._IsAllowDropTreeViewAreaFromMain(dpdNode, currentTreenode)
                                && !this._IsAllowDropPartNode(currentTreenode, dpdNode)) // 現在の親ノードへのドロップは不可
                            {
                                allowDrop = true;
                            }
                        }

                        if (allowDrop)
                        {
                            // The clone goes under the target node, which is expanded so the clone
                            // shows, and becomes the selection; receiveDDTag is then that target
                            // node.
                            TreeNode dpdNode2 = (TreeNode)(dpdNode).Clone();
                            currentTreenode.Nodes.Add(dpdNode2);
                            currentTreenode.Expand();
                            tv.SelectedNode = dpdNode2;

                            receiveFlg = true;
                            receiveDDTag = currentTreenode;
                            receiveNode = dpdNode2;
                            return;
                        }
                        else
                        {
                            // A rejected drop reports nothing received and sets the effect to
                            // None.
                            e.Effect = DragDropEffects.None;
                            return;
                        }
                    }

                case DropPosition.TreeNodeOnly:
                    {
                        if (DragMode.AllowCopy == this._TreeDragFrom
                            && DragDropEffects.Copy == e.Effect)
                        {
                            if (null != currentTreenode
                                && currentTreenode != dpdNode
                                && this._IsAllowDropTreeViewAreaFromMain(dpdNode, currentTreenode))
                            {
                                allowDrop = true;
                            }
                        }
                        else
                        {
                            if (null != currentTreenode
                                && currentTreenode != dpdNode
                                && !this._IsAllowDropTreeNode(dpdNode, currentTreenode) // 移動対象ノードの子孫へのドロップは不可
                                && this._IsAllowDropTreeViewAreaFromMain(dpdNode, currentTreenode)
                                && !this._IsAllowDropPartNode(currentTreenode, dpdNode)) // 現在の親ノードへのドロップは不可
                            {
                                allowDrop = true;
                            }
                        }

                        if (allowDrop)
                        {
                            TreeNode dpdNode2 = (TreeNode)(dpdNode).Clone();
                            currentTreenode.Nodes.Add(dpdNode2);
                            currentTreenode.Expand();
                            tv.SelectedNode = dpdNode2;

                            receiveFlg = true;
                            receiveDDTag = currentTreenode;
                            receiveNode = dpdNode2;
                            return;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                            return;
                        }
                    }

                case DropPosition.RootOnly:
                    // RootOnly accepts only a drop on empty space and adds the clone at the top
                    // level; receiveDDTag is then the TreeView.
                    if (null == currentTreenode)
                    {
                        // ターゲットノードが無い場合はルートに追加する
                        TreeNode dpdNode2 = (TreeNode)(dpdNode).Clone();
                        tv.Nodes.Add(dpdNode2);
                        tv.SelectedNode = dpdNode2;

                        receiveFlg = true;
                        receiveDDTag = tv;
                        receiveNode = dpdNode2;
                        return;
                    }
                    e.Effect = DragDropEffects.None;
                    return;

                // Other DropPosition values accept nothing and leave the effect unchanged.
                default:
                    return;
            }
        }

        // Reached when DragMode allows drops but the data is not a TreeNode.
        e.Effect = DragDropEffects.None;
    }

    private void _ReceiveListTreeViewControlDropEventHabdler(object sender, DragEventArgs e)
    {
        // This path never reports a received node, so a drag from the list tree does not trigger a
        // drag source's removal or node-moved event in this control.
        this._IsDropReceived = false;
        this._ReceivedTag = null;
        this._ReceivedNode = null;
        if (DragMode.None == this._TreeDragFrom) { return; }

        if (e.Data.GetDataPresent(typeof(TreeNode)))
        {
            TreeView tv = (TreeView)sender;
            TreeNode dpdNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

            TreeNode currentTreenode = tv.GetNodeAt(tv.PointToClient(new Point(e.X, e.Y)));

            bool bFloder = false;
            string imageKey = currentTreenode.ImageKey;
            if (IsRecordKey(imageKey))
            {
                bFloder = true;
            }

            if (null != currentTreenode)
            {
                if (bFloder) { return; }
            }

            // A dragged node without a Tag adds nothing.
            if (null == dpdNode.Tag)
            {
                return;
            }

            string nodeText = dpdNode.Text;
            // The Tag must be a RecordData; any other type makes this cast throw.
            RecordData nodeData = (RecordData)dpdNode.Tag;
            string name;
            string description;
            string author;
            string location;
            string url;
            NodeKind kind;
            RecordHelper.ReadRecord(nodeData, out name, out description, out author, out location, out url, out kind);

            // AddItem places the new item relative to the current selection, which drag-over set
            // to the hovered node, and gives it a new record name from GetNextId rather than the
            // dragged one.
            this.AddItem(nodeText, description, author, location, url, kind);
            return;
        }

        e.Effect = DragDropEffects.None;
    }

    private void _DragLeave(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Returns true when targetNode is an ancestor of currentNode at any depth, found by walking up
    /// currentNode's parents. Example: for A with child B and grandchild C, the call (A, C) checks
    /// C's parent B, then B's parent A, and returns true; (C, A) returns false.
    /// </summary>
    private bool _IsAllowDropTreeNode(TreeNode targetNode, TreeNode currentNode)
    {
        if (currentNode.Parent == targetNode)
        {
            return true;
        }
        if (currentNode.Parent != null)
        {
            return this._IsAllowDropTreeNode(targetNode, currentNode.Parent);
        }
        return false;
    }

    /// <summary>
    /// Returns true when currentNode's parent is exactly targetNode. Callers pass the hovered node
    /// first and the dragged node second, so true means the pointer is over the dragged node's own
    /// parent.
    /// </summary>
    private bool _IsAllowDropPartNode(TreeNode targetNode, TreeNode currentNode)
    {
        if (currentNode.Parent == targetNode)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when both nodes belong to the same TreeView, which keeps node drops within one tree.
    /// </summary>
    private bool _IsAllowDropTreeViewAreaFromMain(TreeNode targetNode, TreeNode currentNode)
    {
        if (targetNode.TreeView == currentNode.TreeView)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only the six item image keys count as records; RootImageKey, GroupImageKey and the remaining
    /// keys do not.
    /// </summary>
    internal static bool IsRecordKey(string imageKey)
    {
        if (DocumentImageKey == imageKey
            || ReportImageKey == imageKey
            || QueryImageKey == imageKey
            || TableImageKey == imageKey
            || ViewImageKey == imageKey
            || FolderImageKey == imageKey)
        {
            return true;
        }
        return false;
    }

    #endregion

    #region キーイベント

    /// <summary>
    /// キーダウン
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _KeyDown(object sender, KeyEventArgs e)
    {
        // Shortcut keys run with a wait cursor; exceptions are shown through ShowError, and the
        // finally block restores the cursor.
        try
        {
            this.Cursor = Cursors.WaitCursor;

            // Delete goes through DeleteSelected, so it asks for confirmation and does nothing on
            // the root or with no selection.
            if (Keys.Delete == e.KeyCode)
            {
                this.DeleteSelected();
            }
            // F2 edits the label in place because the constructor turned LabelEdit on; if
            // LabelEdit is switched off through GetTree, F2 activates the node instead.
            if (Keys.F2 == e.KeyCode && (null != this.treeView.SelectedNode))
            {
                if (this.treeView.LabelEdit)
                {
                    this.treeView.SelectedNode.BeginEdit();
                }
                else
                {
                    if (null != this.treeView.SelectedNode)
                    {
                        this._ItemActivatedEvent(this.treeView.SelectedNode);
                    }
                }
            }
            // Return activates any selected node, not only the record-key nodes that a
            // double-click activates.
            if (Keys.Return == e.KeyCode && (null != this.treeView.SelectedNode))
            {
                this._ItemActivatedEvent(this.treeView.SelectedNode);
            }
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    #endregion

    #region ノードイベント

    /// <summary>
    /// ラベル開始
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _LabelBeginEditEvent(object sender, NodeLabelEditEventArgs e)
    {
        // With an empty try block, only the finally block's work remains: resetting the cursor and
        // disabling the context menu while the label is being edited.
        try
        {
        }
        finally
        {
            this.Cursor = Cursors.Default;

            // ContextMenuStrip を使用不可にする
            if (null != this.ContextMenuStrip)
            {
                this.ContextMenuStrip.Enabled = false;
            }
        }
    }

    /// <summary>
    /// ラベル編集
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _LabelEdit(object sender, NodeLabelEditEventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;

            // A null label means the edit ended without a new value; the handler returns here, and
            // the finally block still re-enables the context menu.
            if (e.Label == null)
            {
                return;
            }

            string tmp = e.Label;
            int maxlen = AppConstants.MaxLabelLength;
            // Example: with a limit of N and a label N + 10 characters long, the first N
            // characters are kept. CancelEdit stops the TreeView from applying the full label
            // afterwards, so the shortened text set below stays.
            if (maxlen < tmp.Length)
            {
                tmp = tmp.Substring(0, maxlen);
                e.CancelEdit = true;
            }
            e.Node.Text = tmp;

            string imageKey = e.Node.ImageKey;
            // Record-key nodes raise the group label handlers and the root raises the item label
            // handlers; group nodes and others raise nothing. Handlers receive e with its original
            // Label, while the node already shows the possibly shortened text.
            if (IsRecordKey(imageKey))
            {
                if (null != this._GroupLabelEditedEventHandler)
                {
                    this._GroupLabelEditedEventHandler(this, e);
                }
            }
            else
            {
                if (RootImageKey == e.Node.ImageKey)
                {
                    if (null != this._ItemLabelEditedEventHandler)
                    {
                        this._ItemLabelEditedEventHandler(this, e);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            // The context menu is re-enabled on every exit, including the null-label return and
            // reported exceptions.
            this.Cursor = Cursors.Default;

            // ContextMenuStrip を使用可にする
            if (null != this.ContextMenuStrip)
            {
                this.ContextMenuStrip.Enabled = true;
            }
        }
    }

    #endregion

    #region デザイナ

    /// <summary>
    /// Disposing components also disposes the ImageList created with it in InitializeComponent.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-style setup; the constructor afterwards replaces the fixed location and size with
    /// Dock.Fill and assigns the image list again.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.treeView = new System.Windows.Forms.TreeView();
        this.imageList = new System.Windows.Forms.ImageList(this.components);
        this.SuspendLayout();
        // 
        // treeView
        // 
        this.treeView.AllowDrop = true;
        this.treeView.ImageIndex = 0;
        this.treeView.ImageList = this.imageList;
        this.treeView.Location = new System.Drawing.Point(8, 8);
        this.treeView.Name = StringTable.GetString(23807167);
        this.treeView.SelectedImageIndex = 0;
        this.treeView.Size = new System.Drawing.Size(121, 97);
        this.treeView.TabIndex = 0;
        // 
        // imageList
        // 
        this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        this.imageList.ImageSize = new System.Drawing.Size(16, 16);
        this.imageList.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // TreeEditorControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.treeView);
        this.Name = StringTable.GetString(23813115);
        this.ResumeLayout(false);
    }

    #endregion
}
