/*
 * A WinForms user control that shows a tree of group and table nodes under one fixed root and
 * keeps it in step with a flat DataTable holding one row per node. LoadTree builds the tree from
 * that table level by level. SyncDataTable rewrites the table from the tree, and every id lookup
 * runs it first and then asks AppUtilities.GetNextId for a new value. A node's kind is read only
 * from its ImageKey, and its Tag holds a TextPair whose first text is the node key and whose
 * second text is a further value. Dialog-driven add, edit, rename, delete and move, in-place label
 * edits, and drag and drop all change the tree, and the results reach other code through handler
 * lists filled by the Subscribe and Unsubscribe methods.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The control owns mainTreeView and imageList, which InitializeComponent creates before the
/// constructor wires the tree's events to the private handlers below.
/// </summary>
internal sealed class DataTreeControl : UserControl
{
    /// <summary>
    /// The three image keys double as node kinds: code compares a node's ImageKey with them to tell
    /// the root, a group and a table apart. A node carrying any other key is handled as a non-table
    /// node.
    /// </summary>
    internal static readonly string RootImageKey = StringTable.GetString(23809747);

    internal static readonly string GroupImageKey = StringTable.GetString(23809734);

    internal static readonly string TableImageKey = StringTable.GetString(23819543);

    /// <summary>
    /// Handler lists are kept as private delegate fields and filled only through the Subscribe and
    /// Unsubscribe pairs. Each one is checked for null before it is invoked, so raising one with no
    /// subscribers does nothing.
    /// </summary>
    private TreeViewEventHandler nodeRemoved;

    private TreeViewEventHandler rootSelected;

    private TreeViewEventHandler childSelected;

    private TreeViewEventHandler tableSelected;

    private TreeViewEventHandler groupSelected;

    private NodeLabelEditEventHandler tableLabelEdited;

    private NodeLabelEditEventHandler groupLabelEdited;

    private TreeViewEventHandler itemActivated;

    private EventHandler rowsImported;

    /// <summary>
    /// This is the flat form of the tree, one row per node below the root. SyncDataTable clears and
    /// refills this same instance, so a caller that passed it to SetDataTable sees its rows
    /// replaced.
    /// </summary>
    private DataTable dataTable;

    /// <summary>
    /// Only stored and returned through its accessors; nothing in this control reads it.
    /// </summary>
    private bool isInitialized;

    /// <summary>
    /// GetIsRootSelected recomputes this from the current selection, so a value written through
    /// SetIsRootSelected does not last past the next read.
    /// </summary>
    private bool isRootSelected;

    /// <summary>
    /// The single top node, created in the constructor. Delete and move refuse it, and
    /// ClearChildren empties it but never removes it.
    /// </summary>
    private TreeNode rootNode;

    private string defaultFolderName;

    private string defaultTableName;

    /// <summary>
    /// Refreshed from SelectedNode on every GetLastSelectedNode call rather than tracked through
    /// selection events.
    /// </summary>
    private TreeNode lastSelectedNode;

    /// <summary>
    /// Defaults to none, which UpdateDragEffect and DropNode handle like move, because only copy
    /// and replica have branches of their own.
    /// </summary>
    private DragMode dragMode;

    /// <summary>
    /// Chooses where a drop may land: downAllowed needs a target node, allAllowed also accepts
    /// empty space, and none accepts only empty space.
    /// </summary>
    private DropPosition dropPosition;

    /// <summary>
    /// Raised once for each finished drag that added a node, after DoDragDrop has returned in
    /// StartNodeDrag.
    /// </summary>
    private ResultHandler itemDropped;

    #region Drag-And-Drop

    /// <summary>
    /// The last effect computed during DragOver; it is reset to None when each drag ends.
    /// </summary>
    private DragDropEffects dragEffect;

    /// <summary>
    /// TreeView_DragDrop writes dropDisplayed, droppedNode and dropTarget, and StartNodeDrag reads
    /// them after DoDragDrop returns and clears them in its finally block, so they carry one drop
    /// at a time.
    /// </summary>
    private bool dropDisplayed;

    private TreeNode droppedNode;

    private object dropTarget;

    private string dragSourceName;

    #endregion

    /// <summary>
    /// Sets the paint styles, fills the control with the tree, creates the root with a fresh
    /// TextPair tag, sets the drag defaults and wires the tree events. The root exists before any
    /// table is loaded, so LoadTree always has a node to attach level-one rows to.
    /// </summary>
    public DataTreeControl()
    {
        this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        this.SetStyle(ControlStyles.UserPaint, true);
        this.SetStyle(ControlStyles.ResizeRedraw, true);
        this.SetStyle(ControlStyles.DoubleBuffer, true);
        this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

        //This call is required by the Windows.Forms Designer.
        InitializeComponent();
        //Add any initialization after the InitializeComponent() call

        mainTreeView.Dock = DockStyle.Fill;

        // Keeps the selected node highlighted when focus moves elsewhere, because menus, dialogs
        // and key handlers all act on SelectedNode.
        mainTreeView.HideSelection = false;
        // PathSeparator only affects TreeNode paths built by the control; the key paths stored in
        // the table use AppConstants.IndexPathSeparator instead.
        mainTreeView.PathSeparator = AppConstants.TreePathSeparator;

        mainTreeView.ImageList = imageList;
        // With in-place editing on, F2 starts BeginEdit, and the BeforeLabelEdit and
        // AfterLabelEdit handlers guard and publish the change. RenameSelected is the F2 path when
        // this is off.
        mainTreeView.LabelEdit = true;

        isInitialized = false;

        defaultFolderName = StringTable.GetString(23810046);
        defaultTableName = StringTable.GetString(23807467);
        // The root's Tag is a TextPair with no values set; GetSelectedNodeKey reads its first text
        // when nothing is selected.
        rootNode = mainTreeView.Nodes.Add(StringTable.GetString(23807450));
        rootNode.ImageKey = RootImageKey;
        rootNode.SelectedImageKey = RootImageKey;
        var nodeData = new TextPair();
        rootNode.Tag = nodeData;

        // Default drag setup: the none drag mode behaves like move, and a drop must land on a
        // node.
        dragMode = DragMode.none;
        dropPosition = DropPosition.downAllowed;

        #region Drag-And-Drop

        dropDisplayed = false;
        droppedNode = null;
        dropTarget = null;

        dragSourceName = string.Empty;

        #endregion

        // DragEnter, DragOver and DragDrop reach these handlers only because InitializeComponent
        // sets AllowDrop on the tree.
        mainTreeView.BeforeLabelEdit += TreeView_BeforeLabelEdit;
        mainTreeView.AfterLabelEdit += TreeView_AfterLabelEdit;

        mainTreeView.ItemDrag += TreeView_ItemDrag;
        mainTreeView.NodeMouseClick += TreeView_NodeMouseClick;
        mainTreeView.DragDrop += TreeView_DragDrop;
        mainTreeView.DragEnter += TreeView_DragEnter;
        mainTreeView.DragOver += TreeView_DragOver;
        mainTreeView.DragLeave += TreeView_DragLeave;
        mainTreeView.KeyDown += TreeView_KeyDown;
        mainTreeView.AfterSelect += TreeView_AfterSelect;
        mainTreeView.NodeMouseDoubleClick += TreeView_NodeMouseDoubleClick;
    }

    /// <summary>
    /// Each Subscribe and Unsubscribe pair adds or removes one handler by delegate combine and
    /// remove; removing a handler that was never added leaves the list unchanged.
    /// </summary>
    internal void SubscribeNodeRemoved(TreeViewEventHandler handler)
    {
        nodeRemoved += handler;
    }

    internal void UnsubscribeNodeRemoved(TreeViewEventHandler handler)
    {
        nodeRemoved -= handler;
    }

    internal void SubscribeRootSelected(TreeViewEventHandler handler)
    {
        rootSelected += handler;
    }

    internal void UnsubscribeRootSelected(TreeViewEventHandler handler)
    {
        rootSelected -= handler;
    }

    internal void SubscribeChildSelected(TreeViewEventHandler handler)
    {
        childSelected += handler;
    }

    internal void UnsubscribeChildSelected(TreeViewEventHandler handler)
    {
        childSelected -= handler;
    }

    internal void SubscribeTableSelected(TreeViewEventHandler handler)
    {
        tableSelected += handler;
    }

    internal void UnsubscribeTableSelected(TreeViewEventHandler handler)
    {
        tableSelected -= handler;
    }

    internal void SubscribeGroupSelected(TreeViewEventHandler handler)
    {
        groupSelected += handler;
    }

    internal void UnsubscribeGroupSelected(TreeViewEventHandler handler)
    {
        groupSelected -= handler;
    }

    internal void SubscribeTableLabelEdited(NodeLabelEditEventHandler handler)
    {
        tableLabelEdited += handler;
    }

    internal void UnsubscribeTableLabelEdited(NodeLabelEditEventHandler handler)
    {
        tableLabelEdited -= handler;
    }

    internal void SubscribeGroupLabelEdited(NodeLabelEditEventHandler handler)
    {
        groupLabelEdited += handler;
    }

    internal void UnsubscribeGroupLabelEdited(NodeLabelEditEventHandler handler)
    {
        groupLabelEdited -= handler;
    }

    internal void SubscribeItemActivated(TreeViewEventHandler handler)
    {
        itemActivated += handler;
    }

    internal void UnsubscribeItemActivated(TreeViewEventHandler handler)
    {
        itemActivated -= handler;
    }

    internal void SubscribeRowsImported(EventHandler handler)
    {
        rowsImported += handler;
    }

    internal void UnsubscribeRowsImported(EventHandler handler)
    {
        rowsImported -= handler;
    }

    /// <summary>
    /// Returns the inner TreeView itself, so callers can change nodes without going through this
    /// control's methods.
    /// </summary>
    public TreeView GetTreeView()
    {
        return mainTreeView;
    }

    public ImageList GetImageList()
    {
        return imageList;
    }

    /// <summary>
    /// Swaps the image list the tree draws from. Node kinds stay tied to ImageKey strings, so icons
    /// appear only for keys the new list contains, and the keys are then reassigned across the
    /// tree.
    /// </summary>
    public void SetImageList(ImageList list)
    {
        imageList = list;
        mainTreeView.ImageList = imageList;
        RefreshRootImageKeys();
    }

    /// <summary>
    /// Rewrites the held table from the current tree before returning it, so the table reflects
    /// edits made since the last load. Returns null when no table was set.
    /// </summary>
    public DataTable GetDataTable()
    {
        SyncDataTable();
        return dataTable;
    }

    /// <summary>
    /// Replaces the held table and rebuilds everything below the root from it; passing null just
    /// empties the root.
    /// </summary>
    public void SetDataTable(DataTable table)
    {
        dataTable = table;
        LoadTree();
    }

    public bool GetIsInitialized()
    {
        return isInitialized;
    }

    public void SetIsInitialized(bool initialized)
    {
        isInitialized = initialized;
    }

    /// <summary>
    /// Compares the selected node with rootNode by reference on each call.
    /// </summary>
    public bool GetIsRootSelected()
    {
        isRootSelected = false;
        if (rootNode == mainTreeView.SelectedNode)
        {
            isRootSelected = true;
        }

        return isRootSelected;
    }

    /// <summary>
    /// Passing true selects the root, which runs AfterSelect and raises groupSelected and
    /// rootSelected. Passing false only stores the flag and leaves the selection alone.
    /// </summary>
    public void SetIsRootSelected(bool selected)
    {
        isRootSelected = selected;
        if (isRootSelected is true)
        {
            if (rootNode != null)
            {
                mainTreeView.SelectedNode = rootNode;
            }
        }
    }

    public TreeNode GetRootNode()
    {
        return rootNode;
    }

    /// <summary>
    /// With nothing selected, this first selects the root, which raises the selection events, and
    /// then returns the root's key. Otherwise it returns the first text of the selected node's Tag.
    /// </summary>
    internal string GetSelectedNodeKey()
    {
        string nodeKey;

        if (mainTreeView.SelectedNode == null)
        {
            mainTreeView.SelectedNode = rootNode;
            var nodeData = rootNode.Tag;
            nodeKey = TextPairHelper.GetFirstText(nodeData);
        }
        else
        {
            var nodeData = mainTreeView.SelectedNode.Tag;
            nodeKey = TextPairHelper.GetFirstText(nodeData);
        }

        return nodeKey;
    }

    /// <summary>
    /// Whether the node is a table comes only from the selected node's ImageKey; the result is
    /// false when nothing is selected.
    /// </summary>
    internal bool IsTableSelected()
    {
        var result = false;
        var selectedNode = mainTreeView.SelectedNode;
        if (selectedNode != null)
        {
            string imgKey = selectedNode.ImageKey;
            if (TableImageKey == imgKey)
            {
                result = true;
            }
        }

        return result;
    }

    internal string GetDefaultFolderName()
    {
        return defaultFolderName;
    }

    internal void SetDefaultFolderName(string name)
    {
        defaultFolderName = name;
    }

    internal string GetDefaultTableName()
    {
        return defaultTableName;
    }

    internal void SetDefaultTableName(string name)
    {
        defaultTableName = name;
    }

    /// <summary>
    /// Reads SelectedNode now and caches it in lastSelectedNode; returns null when nothing is
    /// selected.
    /// </summary>
    public TreeNode GetLastSelectedNode()
    {
        lastSelectedNode = mainTreeView.SelectedNode;
        return lastSelectedNode;
    }

    /// <summary>
    /// Asks for a name, adds a group node as the last child of the selected node and selects it.
    /// Returns false on Cancel. A selected node is required, because Nodes.Add is called on it
    /// without a null check.
    /// </summary>
    internal bool AddGroup()
    {
        var text = string.Empty;
        EntryDialog dialog = new EntryDialog();
        try
        {
            dialog.Text = StringTable.GetString(23806281);
            // Cancel returns before any change to the tree, and the finally block still disposes
            // the dialog.
            if (DialogResult.Cancel == dialog.ShowDialog(this))
            {
                return false;
            }

            text = dialog.GetText();
        }
        finally
        {
            ((IDisposable)dialog).Dispose();
        }

        var selectedNode = mainTreeView.SelectedNode;
        // The node enters the tree before its Tag is set, so the sync below writes its row without
        // key columns and GetNextId sees only the keys that already exist.
        var treeNode = selectedNode.Nodes.Add(text);

        // The table is rebuilt from the tree here so that the next id takes into account every
        // node now present, including ones added since the last sync.
        SyncDataTable();
        var categoryId = AppUtilities.GetNextId(dataTable, StringTable.GetString(23807439));
        var nodeData_2 = new TextPair();
        nodeData_2.SetFirst(categoryId);
        nodeData_2.SetSecond(string.Empty);
        // Groups keep an empty second text; table nodes are the ones that carry a value there.
        treeNode.Tag = nodeData_2;

        var imgKey = GroupImageKey;
        treeNode.ImageKey = imgKey;
        treeNode.SelectedImageKey = imgKey;

        mainTreeView.SelectedNode = treeNode;
        return true;
    }

    /// <summary>
    /// Works like AddGroup, but its dialog returns two texts. The output text becomes the node
    /// label and the input text becomes the Tag's second value, and the node gets the table image
    /// key. It also needs a selected node.
    /// </summary>
    internal bool AddTable()
    {
        var s = string.Empty;
        var inputText = string.Empty;
        TextTransformDialog dialog = new TextTransformDialog();
        try
        {
            dialog.Text = StringTable.GetString(23819530);
            if (DialogResult.Cancel == dialog.ShowDialog(this))
            {
                return false;
            }

            inputText = dialog.GetInputText();
            s = dialog.GetOutputText();
        }
        finally
        {
            ((IDisposable)dialog).Dispose();
        }

        var selectedNode = mainTreeView.SelectedNode;
        var treeNode = selectedNode.Nodes.Add(s);

        SyncDataTable();
        var categoryId = AppUtilities.GetNextId(dataTable, StringTable.GetString(23807439));
        var nodeData_2 = new TextPair();
        nodeData_2.SetFirst(categoryId);
        nodeData_2.SetSecond(inputText);
        treeNode.Tag = nodeData_2;

        var imgKey = TableImageKey;
        treeNode.ImageKey = imgKey;
        treeNode.SelectedImageKey = imgKey;

        mainTreeView.SelectedNode = treeNode;
        return true;
    }

    /// <summary>
    /// Only acts on a selected table node. It loads the Tag's second text and the label into the
    /// dialog and, on OK, writes both back while keeping the key in the first text. Returns false
    /// when no table is selected or on Cancel.
    /// </summary>
    internal bool EditTable()
    {
        var selectedNode = mainTreeView.SelectedNode;
        if (selectedNode == null)
        {
            return false;
        }

        var imageKey = selectedNode.ImageKey;
        if (TableImageKey != imageKey)
        {
            return false;
        }

        // The cast relies on table nodes carrying a TextPair, which AddTable, ImportRows and
        // LoadTree set.
        var nodeData = (TextPair)selectedNode.Tag;
        var label = selectedNode.Text;
        var shipClassId = nodeData.GetSecond();
        TextTransformDialog dialog = new TextTransformDialog();
        try
        {
            dialog.SetInputText(shipClassId);
            dialog.SetOutputText(label);

            dialog.Text = StringTable.GetString(23819637);
            if (DialogResult.Cancel == dialog.ShowDialog(this))
            {
                return false;
            }

            shipClassId = dialog.GetInputText();
            label = dialog.GetOutputText();
        }
        finally
        {
            ((IDisposable)dialog).Dispose();
        }

        selectedNode.Text = label;
        nodeData.SetSecond(shipClassId);
        selectedNode.Tag = nodeData;

        return true;
    }

    /// <summary>
    /// Dialog version of rename, used for F2 when in-place editing is off. It requires a selected
    /// node. After OK it sets the text and raises tableLabelEdited, whatever the node kind.
    /// </summary>
    internal bool RenameSelected()
    {
        var selectedNode = mainTreeView.SelectedNode;
        var text = selectedNode.Text;
        EntryDialog dialog = new EntryDialog();
        try
        {
            dialog.Text = StringTable.GetString(23806803);
            dialog.SetText(text);
            if (DialogResult.Cancel == dialog.ShowDialog(this))
            {
                return false;
            }

            text = dialog.GetText();
        }
        finally
        {
            ((IDisposable)dialog).Dispose();
        }

        selectedNode.Text = text;
        if (tableLabelEdited != null)
        {
            tableLabelEdited(this, new NodeLabelEditEventArgs(selectedNode));
        }

        return true;
    }

    /// <summary>
    /// Asks for confirmation, then removes the selected node together with its whole subtree and
    /// raises nodeRemoved with the detached node. Returns false when nothing or the root is
    /// selected, or when the user cancels.
    /// </summary>
    internal bool DeleteSelected()
    {
        var selectedNode = mainTreeView.SelectedNode;
        if (selectedNode == null)
        {
            return false;
        }

        if (rootNode == selectedNode)
        {
            return false;
        }

        var text = selectedNode.Text;
        var text2 = string.Empty;
        // Table nodes and other nodes get different confirmation texts; both place the node's
        // label between the same two strings.
        if (TableImageKey == selectedNode.ImageKey)
        {
            text2 = text2 + StringTable.GetString(23807264) + text + StringTable.GetString(23807256);
            text2 += StringTable.GetString(23807359);
        }
        else
        {
            text2 += StringTable.GetString(23807296);
            text2 += StringTable.GetString(23812761);
            text2 += StringTable.GetString(23812856);
            text2 = text2 + StringTable.GetString(23807264) + text + StringTable.GetString(23807256);
            text2 += StringTable.GetString(23807359);
        }

        if (DialogResult.Cancel == AppUtilities.ConfirmOkCancel(this, text2))
        {
            return false;
        }

        var nodeKey = TextPairHelper.GetFirstText(selectedNode.Tag);
        var treeNodes = GetFollowingSiblings(selectedNode);
        ArrayList arrayList = new ArrayList();
        for (int i = 0; i < treeNodes.Length; i++)
        {
            arrayList.Add(TextPairHelper.GetFirstText(treeNodes[i].Tag));
        }

        var array = (string[])arrayList.ToArray(typeof(string));
        // After Remove the node has no parent or tree, but its Text and Tag stay readable for
        // nodeRemoved handlers.
        selectedNode.Remove();

        if (nodeRemoved != null)
        {
            TreeViewEventArgs e = new TreeViewEventArgs(selectedNode);
            nodeRemoved(this, e);
        }

        return true;
    }

    /// <summary>
    /// Removes each node whose key matches, searching below the root. Keys that match nothing are
    /// skipped, and the root itself is never matched.
    /// </summary>
    internal void RemoveNodesByKeys(string[] keys)
    {
        for (int i = 0; i < keys.Length; i++)
        {
            var nodeKey = keys[i];
            var treeNode = FindNodeByKey(nodeKey);
            if (treeNode != null)
            {
                mainTreeView.Nodes.Remove(treeNode);
            }
        }
    }

    /// <summary>
    /// Swaps the selected node with its previous sibling by removing it and reinserting it at index
    /// - 1, then selects it again. Example: siblings A, B, C with C selected end as A, C, B.
    /// Returns false for the root, top-level nodes, only children and first children.
    /// </summary>
    internal bool MoveSelectedUp()
    {
        try
        {
            // Layout and drawing are paused during the remove and insert; the finally block
            // resumes them on every return, including the early false ones.
            mainTreeView.SuspendLayout();
            mainTreeView.BeginUpdate();
            var selectedNode = mainTreeView.SelectedNode;
            if (selectedNode == null)
            {
                return false;
            }
            if (rootNode == selectedNode)
            {
                return false;
            }
            var parent = selectedNode.Parent;
            if (parent == null)
            {
                return false;
            }

            var count = parent.Nodes.Count;
            if (1 == count)
            {
                return false;
            }

            var index = selectedNode.Index;
            if (0 == index)
            {
                return false;
            }

            var item = index - 1;
            var treeNode = parent.Nodes[item];

            parent.Nodes.Remove(selectedNode);
            parent.Nodes.Insert(item, selectedNode);

            // The moved node is selected again, since taking it out of its collection can change
            // the tree's selection.
            mainTreeView.SelectedNode = selectedNode;
            return true;
        }
        finally
        {
            mainTreeView.EndUpdate();
            mainTreeView.ResumeLayout();
        }
    }

    /// <summary>
    /// Mirror of MoveSelectedUp toward the end of the list. With A, B, C and A selected, A is
    /// removed and inserted at index 1, giving B, A, C. Returns false for the last child.
    /// </summary>
    internal bool MoveSelectedDown()
    {
        try
        {
            mainTreeView.SuspendLayout();
            mainTreeView.BeginUpdate();
            var selectedNode = mainTreeView.SelectedNode;
            if (selectedNode == null)
            {
                return false;
            }

            if (rootNode == selectedNode)
            {
                return false;
            }

            var parent = selectedNode.Parent;
            if (parent == null)
            {
                return false;
            }

            var count = parent.Nodes.Count;
            if (1 == count)
            {
                return false;
            }

            var index = selectedNode.Index;
            if (count - 1 == index)
            {
                return false;
            }

            var item = index + 1;
            var treeNode = parent.Nodes[item];

            parent.Nodes.Remove(selectedNode);
            parent.Nodes.Insert(item, selectedNode);

            mainTreeView.SelectedNode = selectedNode;
            return true;
        }
        finally
        {
            mainTreeView.EndUpdate();
            mainTreeView.ResumeLayout();
        }
    }

    /// <summary>
    /// Empties the root and selects it, which raises the root selection events. The held table is
    /// unchanged until the next sync.
    /// </summary>
    internal void ClearChildren()
    {
        rootNode.Nodes.Clear();
        mainTreeView.SelectedNode = rootNode;
    }

    /// <summary>
    /// Reassigns each top-level node's image keys to themselves and then visits that node's
    /// descendants; SetImageList calls this after swapping the list.
    /// </summary>
    internal void RefreshRootImageKeys()
    {
        for (int i = 0; i < mainTreeView.Nodes.Count; i++)
        {
            var treeNode = mainTreeView.Nodes[i];
            treeNode.ImageKey = treeNode.ImageKey;
            treeNode.SelectedImageKey = treeNode.SelectedImageKey;

            RefreshChildImages(treeNode);
        }
    }

    internal void RefreshChildImages(TreeNode as_TreeNode)
    {
        if (0 < as_TreeNode.Nodes.Count)
        {
            ArrayList arrayList = GetDescendants(as_TreeNode);
            for (int i = 0; i < arrayList.Count; i++)
            {
                var treeNode = (TreeNode)arrayList[i];
            }
        }
    }

    /// <summary>
    /// An empty key selects the root; a key that matches nothing leaves the selection as it is.
    /// </summary>
    internal void SelectNodeByKey(string nodeKey)
    {
        if (nodeKey.Length == 0)
        {
            mainTreeView.SelectedNode = rootNode;
            return;
        }

        var treeNode = FindNodeByKey(nodeKey);
        if (treeNode != null)
        {
            mainTreeView.SelectedNode = treeNode;
        }
    }

    /// <summary>
    /// Depth-first search in pre-order below the root. With duplicate keys, the first node in that
    /// order wins; the result is null when nothing matches.
    /// </summary>
    internal TreeNode FindNodeByKey(string key)
    {
        ArrayList arrayList = GetDescendants(rootNode);
        for (int i = 0; i < arrayList.Count; i++)
        {
            var treeNode = (TreeNode)arrayList[i];
            if (TextPairHelper.GetFirstText(treeNode.Tag) == key)
            {
                return treeNode;
            }
        }

        return null;
    }

    /// <summary>
    /// The same search limited to the given node's descendants, except that an empty key returns
    /// the given node itself.
    /// </summary>
    internal TreeNode FindDescendantByKey(string as_NodeKey, TreeNode as_TreeNode)
    {
        if (as_NodeKey.Length == 0)
        {
            return as_TreeNode;
        }

        ArrayList arrayList = GetDescendants(as_TreeNode);
        for (int i = 0; i < arrayList.Count; i++)
        {
            var treeNode = (TreeNode)arrayList[i];

            if (TextPairHelper.GetFirstText(treeNode.Tag) == as_NodeKey)
            {
                return treeNode;
            }
        }

        return null;
    }

    /// <summary>
    /// Walks the given node's children recursively and expands each node whose matching row in the
    /// table holds a true expanded flag. Nodes without a Tag are not looked up, but their children
    /// still are.
    /// </summary>
    internal void ApplyExpandedState(TreeNode as_TreeNode, DataTable as_DataTable)
    {
        var nodes = as_TreeNode.Nodes;
        foreach (TreeNode treeNode in nodes)
        {
            if (treeNode.Tag != null)
            {
                var nodeKey = TextPairHelper.GetFirstText(treeNode.Tag);

                // Any failure in the select, the column lookup or the parse is swallowed, so one
                // bad row only skips that node.
                try
                {
                    // The filter expression is built by placing the node key between two fixed
                    // strings, and the first matching row decides.
                    var text = StringTable.GetString(23812849) + nodeKey + StringTable.GetString(23812828);
                    var array = as_DataTable.Select(text);
                    if (0 < array.Length)
                    {
                        var dataRow = array[0];
                        var obj = dataRow[StringTable.GetString(23812820)].ToString();
                        var result = false;
                        // TryParse leaves result false for text that is not a boolean, so such
                        // rows stay collapsed.
                        bool.TryParse(obj, out result);
                        if (result is true)
                        {
                            treeNode.Expand();
                        }
                    }
                }
                catch
                {
                    //Nothing
                }
            }

            if (0 < treeNode.Nodes.Count)
            {
                ApplyExpandedState(treeNode, as_DataTable);
            }
        }
    }

    /// <summary>
    /// Adds one table node under the selected node for each row of the given table, taking two
    /// columns for the label and the second value, then expands the selected node. An empty table
    /// adds nothing but still expands and returns true; a null selection throws.
    /// </summary>
    internal bool ImportRows(DataTable as_Dt)
    {
        EventArgs e = new EventArgs();
        var selectedNode = mainTreeView.SelectedNode;
        for (int i = 0; i < as_Dt.Rows.Count; i++)
        {
            var drItem = as_Dt.Rows[i];
            var text = drItem[StringTable.GetString(23806265)].ToString();
            var text2 = drItem[StringTable.GetString(23821147)].ToString();
            var treeNode = selectedNode.Nodes.Add(text);

            // Syncing inside the loop puts the node tagged on the previous pass into the table, so
            // each GetNextId call sees it and the new ids differ from one another.
            SyncDataTable();
            var categoryId = AppUtilities.GetNextId(dataTable, StringTable.GetString(23807439));
            var nodeData_2 = new TextPair();
            nodeData_2.SetFirst(categoryId);
            nodeData_2.SetSecond(text2);
            treeNode.Tag = nodeData_2;

            var imgKey = TableImageKey;
            treeNode.ImageKey = imgKey;
            treeNode.SelectedImageKey = imgKey;

            // rowsImported fires once per row, not once per import.
            if (rowsImported != null)
            {
                rowsImported(this, e);
            }
        }

        // The parent is expanded once, after all rows are added, so the new nodes are visible.
        selectedNode.Expand();

        return true;
    }

    /// <summary>
    /// Appends the given node's descendants in pre-order to a caller's table, one row per node,
    /// with the same columns AddNodeRows writes. Rows already in the caller's table are kept.
    /// </summary>
    internal void ExportNodes(TreeNode as_TreeNode, ref DataTable as_DataTable)
    {
        var nodes = as_TreeNode.Nodes;
        foreach (TreeNode treeNode in nodes)
        {
            var dataRow = as_DataTable.NewRow();
            dataRow[StringTable.GetString(23806265)] = treeNode.Text;
            // Level and Index place the node; the path from BuildNodePath is the key LoadTree uses
            // to find the node when its children are attached.
            dataRow[StringTable.GetString(23812666)] = treeNode.Level;
            dataRow[StringTable.GetString(23806252)] = treeNode.Index;

            var pathIndex = BuildNodePath(treeNode);
            dataRow[StringTable.GetString(23806240)] = pathIndex;

            if (treeNode.Tag != null)
            {
                var deskCategory = string.Empty;
                var shipClass = string.Empty;
                TextPairHelper.ExtractPair(treeNode.Tag, out deskCategory, out shipClass);
                dataRow[StringTable.GetString(23807439)] = deskCategory;
                dataRow[StringTable.GetString(23819616)] = shipClass;
            }

            // The parent's level, index and path are stored beside the child's own values so
            // LoadTree can attach the child to the right parent.
            dataRow[StringTable.GetString(23812608)] = as_TreeNode.Level;
            dataRow[StringTable.GetString(23812722)] = as_TreeNode.Index;

            var text = BuildNodePath(as_TreeNode);
            dataRow[StringTable.GetString(23812700)] = text;

            var flag = false;
            if (treeNode.IsExpanded)
            {
                flag = true;
            }

            dataRow[StringTable.GetString(23812820)] = flag;

            var imageIndex = treeNode.ImageKey;
            dataRow[StringTable.GetString(23812684)] = imageIndex;

            as_DataTable.Rows.Add(dataRow);
            if (0 < treeNode.Nodes.Count)
            {
                ExportNodes(treeNode, ref as_DataTable);
            }
        }
    }

    // Gives a copied node and its descendants ids of their own (a TreeNode clone shares its Tag).
    internal void RenewKeys(TreeNode treeNode)
    {
        // DropNode adds the clone to the tree before calling this, so each sync writes the ids
        // assigned so far and every GetNextId call returns a new one.
        SyncDataTable();
        var nodeData = new TextPair();
        nodeData.SetFirst(AppUtilities.GetNextId(dataTable, StringTable.GetString(23807439)));
        // The second text is carried over, so a copy keeps its value but gets a new key.
        nodeData.SetSecond(TextPairHelper.GetSecondText(treeNode.Tag));
        treeNode.Tag = nodeData;
        foreach (TreeNode child in treeNode.Nodes)
        {
            RenewKeys(child);
        }
    }

    /// <summary>
    /// Builds an index path from the node up to and including the root. Each Index is formatted
    /// with AppConstants.IdFormat and the parts are joined with IndexPathSeparator. Example: a node
    /// at index 2 under a group at index 1 under the root at index 0 gives f(0) + sep + f(1) + sep
    /// + f(2), where f is that format; the root alone gives f(0).
    /// </summary>
    internal string BuildNodePath(TreeNode treeNode)
    {
        var index = treeNode.Index;
        var text = index.ToString(AppConstants.IdFormat);
        var text2 = text;
        var treeNode2 = treeNode;
        TreeNode parent;
        while (true)
        {
            parent = treeNode2.Parent;
            // A node at the top level of the tree ends the walk; its path starts with its own
            // index.
            if (parent == null)
            {
                break;
            }

            var index2 = parent.Index;
            var text3 = index2.ToString(AppConstants.IdFormat);
            text2 = text3 + AppConstants.IndexPathSeparator + text2;
            if (rootNode == parent)
            {
                break;
            }

            treeNode2 = parent;
        }

        return text2;
    }

    /// <summary>
    /// Clears every row, then rewrites the tree below the root in pre-order; nothing happens when
    /// no table is held. Nodes added at the top level beside the root are not written.
    /// </summary>
    private void SyncDataTable()
    {
        if (dataTable == null)
        {
            return;
        }

        dataTable.Rows.Clear();
        AddNodeRows(rootNode);
    }

    /// <summary>
    /// Rebuilds the root's children from the held table. Rows are read from a copy, and the level
    /// of the first row in its sorted view is taken as the deepest level. Levels are then processed
    /// from 1 upward, so every parent, which sits one level up, exists before its children are
    /// attached.
    /// </summary>
    private void LoadTree()
    {
        rootNode.Nodes.Clear();
        if (dataTable == null)
        {
            return;
        }

        // Working on a copy lets the view's sort and filters change freely without touching the
        // default view of the held table.
        var copiedTable = dataTable.Copy();
        var defaultView = copiedTable.DefaultView;

        var maxLevel = 0;
        // An empty table leaves maxLevel at 0, so the loop below loads nothing.
        defaultView.Sort = StringTable.GetString(23812809);
        if (0 < defaultView.Count)
        {
            var dataRowView = defaultView[0];
            maxLevel = Convert.ToInt32(dataRowView[StringTable.GetString(23812666)]);
        }

        // The clone has the same columns but no rows. It gains an object column that holds each
        // created TreeNode, so children can find their parent node by its stored path.
        var clone = dataTable.Clone();
        if (!clone.Columns.Contains(StringTable.GetString(23812654)))
        {
            clone.Columns.Add(StringTable.GetString(23812654), typeof(object));
        }

        // Level 1 rows are the root's children, because TreeNode.Level counts the root as 0 when
        // AddNodeRows writes the rows.
        for (int j = 1; j <= maxLevel; j++)
        {
            // The view is limited to rows of level j and given the second sort; nodes are added in
            // that order, so this sort decides sibling order.
            defaultView.RowFilter = StringTable.GetString(23812641) + j;
            defaultView.Sort = StringTable.GetString(23812630);
            for (int i = 0; i < defaultView.Count; i++)
            {
                var dataRowView = defaultView[i];

                var label = dataRowView[StringTable.GetString(23806265)].ToString();
                var index = Convert.ToInt32(dataRowView[StringTable.GetString(23812666)]);
                var index2 = Convert.ToInt32(dataRowView[StringTable.GetString(23806252)]);
                var pathIndex = dataRowView[StringTable.GetString(23806240)].ToString();
                var parentIndex = Convert.ToInt32(dataRowView[StringTable.GetString(23812608)]);
                var indexOfSibling = Convert.ToInt32(dataRowView[StringTable.GetString(23812722)]);
                var parentPathIndex = dataRowView[StringTable.GetString(23812700)].ToString();
                var categoryId = dataRowView[StringTable.GetString(23807439)].ToString();

                var iconIndex = dataRowView[StringTable.GetString(23812684)].ToString();
                var shipClassId = dataRowView[StringTable.GetString(23819616)].ToString();

                TreeNode treeNode = new TreeNode();
                treeNode.Text = label;
                treeNode.ImageKey = iconIndex;
                treeNode.SelectedImageKey = iconIndex;

                var nodeData = new TextPair();
                nodeData.SetFirst(categoryId);
                nodeData.SetSecond(shipClassId);
                treeNode.Tag = nodeData;

                if (j == 1)
                {
                    rootNode.Nodes.Add(treeNode);
                }
                else
                {
                    var dataView = clone.DefaultView;
                    // The parent is found among the nodes created one level up by matching its
                    // stored path. If no row matches, the node is not attached anywhere.
                    dataView.RowFilter = StringTable.GetString(23812999) + parentPathIndex + StringTable.GetString(23812828);
                    if (0 < dataView.Count)
                    {
                        var dataRowView_Parent = dataView[0];
                        var treeNode_Parent = (TreeNode)dataRowView_Parent[StringTable.GetString(23812654)];
                        treeNode_Parent.Nodes.Add(treeNode);
                    }
                }

                // The expanded flag is restored for each node right after it is attached; text
                // that is not a boolean leaves the node collapsed.
                var obj = dataRowView[StringTable.GetString(23812820)].ToString();
                var result = false;
                bool.TryParse(obj, out result);
                if (result is true)
                {
                    treeNode.Expand();
                }

                // This row and its TreeNode are recorded in the clone so the next level can find
                // the node as a parent.
                var dataRow = clone.NewRow();
                dataRow[StringTable.GetString(23806265)] = dataRowView[StringTable.GetString(23806265)];
                dataRow[StringTable.GetString(23812666)] = dataRowView[StringTable.GetString(23812666)];
                dataRow[StringTable.GetString(23806252)] = dataRowView[StringTable.GetString(23806252)];
                dataRow[StringTable.GetString(23806240)] = dataRowView[StringTable.GetString(23806240)];
                dataRow[StringTable.GetString(23807439)] = dataRowView[StringTable.GetString(23807439)];
                dataRow[StringTable.GetString(23812608)] = dataRowView[StringTable.GetString(23812608)];
                dataRow[StringTable.GetString(23812722)] = dataRowView[StringTable.GetString(23812722)];
                dataRow[StringTable.GetString(23812700)] = dataRowView[StringTable.GetString(23812700)];
                dataRow[StringTable.GetString(23812820)] = dataRowView[StringTable.GetString(23812820)];
                dataRow[StringTable.GetString(23812684)] = dataRowView[StringTable.GetString(23812684)];
                dataRow[StringTable.GetString(23812654)] = treeNode;

                clone.Rows.Add(dataRow);
            }
        }
    }

    /// <summary>
    /// Writes one row per child of the given node and recurses in pre-order. Each row holds the
    /// child's level, index and path, its key and second text when it has a Tag, the parent's
    /// level, index and path, the expanded flag and the image key.
    /// </summary>
    private void AddNodeRows(TreeNode treeNode)
    {
        var nodes = treeNode.Nodes;
        foreach (TreeNode treeNode2 in nodes)
        {
            var dataRow = dataTable.NewRow();
            dataRow[StringTable.GetString(23806265)] = treeNode2.Text;
            dataRow[StringTable.GetString(23812666)] = treeNode2.Level;
            dataRow[StringTable.GetString(23806252)] = treeNode2.Index;

            var pathIndex = BuildNodePath(treeNode2);
            dataRow[StringTable.GetString(23806240)] = pathIndex;

            // Nodes without a Tag, such as one just added whose Tag is not set yet, get no key
            // columns.
            if (treeNode2.Tag != null)
            {
                var deskCategory = string.Empty;
                var shipClass = string.Empty;
                TextPairHelper.ExtractPair(treeNode2.Tag, out deskCategory, out shipClass);
                dataRow[StringTable.GetString(23807439)] = deskCategory;
                dataRow[StringTable.GetString(23819616)] = shipClass;
            }

            dataRow[StringTable.GetString(23812608)] = treeNode.Level;
            dataRow[StringTable.GetString(23812722)] = treeNode.Index;

            var text = BuildNodePath(treeNode);
            dataRow[StringTable.GetString(23812700)] = text;

            var flag = false;
            if (treeNode2.IsExpanded)
            {
                flag = true;
            }
            dataRow[StringTable.GetString(23812820)] = flag;

            var imageIndex = treeNode2.ImageKey;
            dataRow[StringTable.GetString(23812684)] = imageIndex;

            dataTable.Rows.Add(dataRow);
            if (0 < treeNode2.Nodes.Count)
            {
                // Recursive call.
                AddNodeRows(treeNode2);
            }
        }
    }

    /// <summary>
    /// Returns every node below the given one in pre-order, each parent before its children,
    /// without the node itself; a leaf gives an empty list.
    /// </summary>
    private ArrayList GetDescendants(TreeNode treeNode)
    {
        var arrayList = new ArrayList();
        var nodes = treeNode.Nodes;
        foreach (TreeNode value in nodes)
        {
            arrayList.Add(value);
            if (0 < value.Nodes.Count)
            {
                var arrayList2 = GetDescendants(value);
                for (int i = 0; i < arrayList2.Count; i++)
                {
                    arrayList.Add(arrayList2[i]);
                }
            }
        }

        return arrayList;
    }

    /// <summary>
    /// Returns the siblings that follow the node, in order. The node must have a parent, because
    /// Parent is used without a null check.
    /// </summary>
    private TreeNode[] GetFollowingSiblings(TreeNode treeNode)
    {
        var parent = treeNode.Parent;
        ArrayList arrayList = new ArrayList();
        var index = treeNode.Index;
        var num = 0;
        while (true)
        {
            var count = parent.Nodes.Count;
            if (num >= count)
            {
                break;
            }
            // Indices up to and including the node's own are skipped; for a node at index 1 among
            // four siblings, those at 2 and 3 are returned.
            if (num > index)
            {
                arrayList.Add(parent.Nodes[num]);
            }

            num++;
        }

        var array = (TreeNode[])arrayList.ToArray(typeof(TreeNode));
        return array;
    }

    /// <summary>
    /// A right click selects the clicked node first, so a context menu acts on that node and the
    /// selection events fire.
    /// </summary>
    private void TreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs as_TreeNodeMouseClickEventArgs)
    {
        if (MouseButtons.Right == as_TreeNodeMouseClickEventArgs.Button)
        {
            mainTreeView.SelectedNode = as_TreeNodeMouseClickEventArgs.Node;
        }
    }

    /// <summary>
    /// Only a left double click on a table node activates it. The node is selected first if needed,
    /// so the selection events run before itemActivated.
    /// </summary>
    private void TreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs as_TreeNodeMouseClickEventArgs)
    {
        if (MouseButtons.Left != as_TreeNodeMouseClickEventArgs.Button)
        {
            return;
        }
        if (TableImageKey != as_TreeNodeMouseClickEventArgs.Node.ImageKey)
        {
            return;
        }

        if (mainTreeView.SelectedNode != as_TreeNodeMouseClickEventArgs.Node)
        {
            mainTreeView.SelectedNode = as_TreeNodeMouseClickEventArgs.Node;
        }

        //TreeNodeを指定して、イベントを発生。  
        OnItemActivated(mainTreeView.SelectedNode);

    }

    /// <summary>
    /// Handles Delete, F2 and Enter on the tree. Each runs under a wait cursor, and any exception
    /// is shown to the user instead of leaving the event.
    /// </summary>
    private void TreeView_KeyDown(object sender, KeyEventArgs as_KeyEventArgs)
    {
        try
        {
            Cursor = Cursors.WaitCursor;

            // Nodeの削除
            if (Keys.Delete == as_KeyEventArgs.KeyCode)
            {
                // DeleteSelected asks for its own confirmation, so a Delete press changes nothing
                // without the user's OK.
                DeleteSelected();
            }

            // Nodeのリネーム
            if (Keys.F2 == as_KeyEventArgs.KeyCode)
            {
                // Rootは不可。
                if (mainTreeView.SelectedNode != null)
                {
                    // F2 on the root does nothing; GetLastSelectedNode also refreshes the cached
                    // selection here.
                    if (GetRootNode() != GetLastSelectedNode())
                    {
                        if (mainTreeView.LabelEdit)
                        {
                            // TreeViewのLabelEditプロパティがtrueの場合、「BeginEdit」メソッドは、TreeNodeのテキストの編集を開始する
                            mainTreeView.SelectedNode.BeginEdit();
                        }
                        else
                        {
                            // TreeViewのLabelEditプロパティがfalseの場合、「指定したTreeNodeのテキストを編集」
                            RenameSelected();
                        }
                    }
                }
            }

            // Nodeを選択
            if (Keys.Enter == as_KeyEventArgs.KeyCode && mainTreeView.SelectedNode != null)
            {
                // Enter activates any selected node, tables and groups alike, while a double click
                // activates only tables.
                OnItemActivated(mainTreeView.SelectedNode);
            }
        }
        catch (Exception e)
        {
            AppUtilities.ShowError(this, e);
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Cancels in-place editing of the root. When the edit goes ahead, the context menu is
    /// disabled, and AfterLabelEdit enables it again when the edit ends.
    /// </summary>
    private void TreeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
        try
        {
            // The check uses the current selection rather than e.Node; F2 edits always start on
            // the selected node.
            if (GetLastSelectedNode() != null)
            {
                if (GetRootNode() == GetLastSelectedNode())
                {
                    e.CancelEdit = true;
                }
            }
        }
        catch (Exception exception)
        {
            AppUtilities.ShowError(this, exception);
        }
        finally
        {
            Cursor = Cursors.Default;
            if (ContextMenuStrip != null && !e.CancelEdit)
            {
                ContextMenuStrip.Enabled = false;
            }
        }
    }

    /// <summary>
    /// Applies an in-place edit, cutting labels longer than AppConstants.MaxLabelLength, and raises
    /// tableLabelEdited or groupLabelEdited according to the node kind. A null label means the edit
    /// was cancelled, and nothing changes.
    /// </summary>
    private void TreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;
            if (e.Label == null)
            {
                return;
            }

            var nodeLabel = e.Label;
            var labelLength = e.Label.Length;
            // Over-long text is cut, and CancelEdit keeps the control from writing the full text
            // over the cut one. A label one character over the limit loses its last character.
            if (AppConstants.MaxLabelLength < nodeLabel.Length)
            {
                nodeLabel = nodeLabel.Substring(0, AppConstants.MaxLabelLength);
                e.CancelEdit = true;
            }

            // Text is set here in both cases, so handlers see the final label on e.Node.
            e.Node.Text = nodeLabel;

            // Nodeがファイルの場合
            if (TableImageKey == e.Node.ImageKey)
            {
                // Handlers get the original event args, whose Label can still hold the uncut text;
                // e.Node.Text holds the applied one.
                if (tableLabelEdited != null)
                {
                    tableLabelEdited(this, e);
                }
            }
            // Nodeがフォルダの場合
            else if (GroupImageKey == e.Node.ImageKey)
            {
                if (groupLabelEdited != null)
                {
                    groupLabelEdited(this, e);
                }
            }
        }
        catch (Exception exception)
        {
            AppUtilities.ShowError(this, exception);
        }
        finally
        {
            Cursor = Cursors.Default;
            // The menu is enabled again in every case, including the null-label return, to match
            // the disable in BeforeLabelEdit.
            if (ContextMenuStrip != null)
            {
                ContextMenuStrip.Enabled = true;
            }
        }
    }

    /// <summary>
    /// Table nodes raise only tableSelected. Every other node raises groupSelected, then
    /// rootSelected for the root or childSelected for the rest.
    /// </summary>
    private void TreeView_AfterSelect(object sender, TreeViewEventArgs as_TreeViewEventArgs)
    {
        try
        {
            Cursor = Cursors.WaitCursor;

            // Nodeが[ファイル]の場合、「tableSelected」イベント処理
            if (TableImageKey == as_TreeViewEventArgs.Node.ImageKey)
            {
                if (tableSelected != null)
                {
                    tableSelected(this, as_TreeViewEventArgs);
                }
            }
            // Nodeが[フォルダ]の場合
            else
            {
                if (groupSelected != null)
                {
                    groupSelected(this, as_TreeViewEventArgs);
                }

                // 選択したNodeがRootの場合、「rootSelected」イベント処理
                if (as_TreeViewEventArgs.Node == rootNode)
                {
                    if (rootSelected != null)
                    {
                        rootSelected(this, as_TreeViewEventArgs);
                    }
                }
                else
                {
                    if (childSelected != null)
                    {
                        childSelected(this, as_TreeViewEventArgs);
                    }
                }
            }
        }
        catch (Exception exception)
        {
            AppUtilities.ShowError(this, exception);
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Raises itemActivated with fresh args for the node; double click and Enter call this.
    /// </summary>
    private void OnItemActivated(TreeNode treeNode)
    {
        if (itemActivated != null)
        {
            itemActivated(this, new TreeViewEventArgs(treeNode));
        }
    }

    internal DragMode GetDragMode()
    {
        return dragMode;
    }

    internal void SetDragMode(DragMode mode)
    {
        dragMode = mode;
    }

    internal DropPosition GetDropPosition()
    {
        return dropPosition;
    }

    internal void SetDropPosition(DropPosition position)
    {
        dropPosition = position;
    }

    internal void SubscribeItemDropped(ResultHandler handler)
    {
        itemDropped += handler;
    }

    internal void UnsubscribeItemDropped(ResultHandler handler)
    {
        itemDropped -= handler;
    }

    #region Drag-And-Drop

    private void TreeView_ItemDrag(object sender, ItemDragEventArgs as_ItemDragEventArgs)
    {
        StartNodeDrag(sender, as_ItemDragEventArgs);
    }

    /// <summary>
    /// Runs a whole drag. It selects and focuses the dragged node, blocks in DoDragDrop while
    /// DragOver and DragDrop run, then removes the source after a finished move and raises
    /// itemDropped. Replica mode starts no drag.
    /// </summary>
    private void StartNodeDrag(object sender, ItemDragEventArgs as_ItemDragEventArgs)
    {
        try
        {
            // Replica mode returns before DoDragDrop, so nothing is dragged from this tree.
            if (DragMode.replica == dragMode)
            {
                return;
            }

            var treeView = (TreeView)sender;
            treeView.SelectedNode = (TreeNode)as_ItemDragEventArgs.Item;
            treeView.Focus();

            //このNodeをドラッグする
            var dragdropEffects = treeView.DoDragDrop(as_ItemDragEventArgs.Item, DragDropEffects.All);
            // Mono: the drop can come after DoDragDrop returns the last DragOver effect; let it come, and move only a dropped node.
            for (int i = 0; i < 50 && droppedNode == null && DragDropEffects.None != dragdropEffects; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }

            //If necessary, delete the node.
            if (DragDropEffects.Move == dragdropEffects && droppedNode != null)
            {
                ((TreeNode)as_ItemDragEventArgs.Item).Remove();
            }

            // itemDropped fires only when the drop handler added a node; dropTarget is the
            // TreeView or the node that received it.
            if (DragDropEffects.Move == dragdropEffects || DragDropEffects.Copy == dragdropEffects)
            {
                if (dropDisplayed)
                {
                    TreeNodeEventArgs e = new TreeNodeEventArgs();
                    e.tag = dropTarget;
                    e.node = droppedNode;
                    OnItemDropped(e);
                }
            }
        }
        finally
        {
            // Clearing the shared drop state here keeps a drag that ends without a drop from
            // seeing the values of an earlier drop.
            dragEffect = DragDropEffects.None;
            dropDisplayed = false;
            dropTarget = null;
            droppedNode = null;
        }
    }

    /// <summary>
    /// Any exception while computing the effect becomes a refused drop instead of leaving the drag
    /// loop.
    /// </summary>
    private void TreeView_DragOver(object sender, DragEventArgs as_DragEventArgs)
    {
        try
        {
            UpdateDragEffect(sender, as_DragEventArgs);
        }
        catch
        {
            as_DragEventArgs.Effect = DragDropEffects.None;
        }
    }

    /// <summary>
    /// Sets e.Effect for the current hover point and selects the hovered node when it is a valid
    /// target, so the highlight shows where the drop will go. Only TreeNode data can be dropped,
    /// and replica mode returns without setting an effect.
    /// </summary>
    private void UpdateDragEffect(object sender, DragEventArgs e)
    {
        //「編集モード」が「Readonly」
        if (DragMode.replica == dragMode)
        {
            return;
        }

        if (e.Data.GetDataPresent(typeof(TreeNode)))
        {
            //「編集モード」が「Copy」
            if (DragMode.copy == dragMode)
            {
                // KeyState bit 8 is the Ctrl key. Ctrl held with Copy allowed gives Copy;
                // otherwise the effect is Move when that is allowed.
                if ((e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
            //「編集モード」が「Move」
            else
            {
                if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }
        else
        {
            e.Effect = DragDropEffects.None;
        }
        // Saved before the target checks below, so it holds the mode-based effect even when a
        // target is then refused.
        dragEffect = e.Effect;

        // Dropを許可する場合
        if (DragDropEffects.None != e.Effect)
        {
            //今ドラッグしている情報を取得する
            var treeView = (TreeView)sender;
            // The dragged node is read back from the data object so it can be compared with the
            // hovered node.
            var treeNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

            //ドラッグされているデータが、TreeView上のどのNodeの上にあるのかを取得
            var nodeAt = treeView.GetNodeAt(treeView.PointToClient(new Point(e.X, e.Y)));

            //ドラッグしている位置に対して、TreeView内のうえ下にスクロールする。
            if (nodeAt != null)
            {
                //TreeView内のうえにスクロールする
                var topNodeView_First = treeView.TopNode;
                // Hovering over the top visible node brings the previous node into view, scrolling
                // up. Any other node brings the next visible node into view, which scrolls down
                // near the bottom edge.
                if (topNodeView_First == nodeAt)
                {
                    var prevNode = nodeAt.PrevVisibleNode;
                    if (prevNode != null)
                    {
                        if (!prevNode.IsVisible)
                        {
                            prevNode.EnsureVisible();
                        }
                    }
                }
                //TreeView内の下にスクロールする
                else
                {
                    var nextNode = nodeAt.NextVisibleNode;
                    if (nextNode != null)
                    {
                        if (!nextNode.IsVisible)
                        {
                            nextNode.EnsureVisible();
                        }
                    }
                }
            }

            //移動先Nodeがファイルノードの場合、Dropを許可しない
            if (nodeAt != null)
            {
                // Table nodes are leaves: nothing may be dropped onto them in any position mode.
                if (TableImageKey == nodeAt.ImageKey)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
            }

            bool hasPossible = false;

            switch (dropPosition)
            {
                // An unknown position mode leaves the effect as computed above.
                default:
                    return;

                case DropPosition.allAllowed:
                    if (nodeAt != null)
                    {
                        //Copy
                        if (DragMode.copy == dragMode &&
                            DragDropEffects.Copy == e.Effect)
                        {
                            // A copy only needs a different node in the same tree, so copying a
                            // node into its own subtree passes, because the clone is a separate
                            // subtree.
                            if (nodeAt != null &&
                                nodeAt != treeNode &&
                                IsSameTreeView(treeNode, nodeAt))
                            {
                                //for copy, only the same tree is checked
                                hasPossible = true;
                            }
                        }
                        //Move
                        else
                        {
                            // A move is refused onto the node itself, into its own subtree, into
                            // another tree, or onto the node that is already its parent.
                            if (nodeAt != null &&
                                nodeAt != treeNode &&
                                !IsDescendant(treeNode, nodeAt) &&
                                IsSameTreeView(treeNode, nodeAt) &&
                                !IsDirectParent(nodeAt, treeNode))
                            {
                                //カーソル下のNodeを、次Nodeにする
                                hasPossible = true;
                            }
                        }


                        if (hasPossible)
                        {
                            if (!nodeAt.IsSelected)
                            {
                                treeView.SelectedNode = nodeAt;
                            }
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                    else
                    {
                        //nop
                    }
                    // With no node under the cursor the effect stays as it is, so a drop on empty
                    // space goes ahead.
                    break;

                // This mode needs a node under the cursor; a null nodeAt fails both checks and
                // refuses the drop.
                case DropPosition.downAllowed:
                    //Copy
                    if (DragMode.copy == dragMode &&
                        DragDropEffects.Copy == e.Effect)
                    {
                        if (nodeAt != null &&
                            nodeAt != treeNode &&
                            IsSameTreeView(treeNode, nodeAt))
                        {
                            //for copy, only the same tree is checked
                            hasPossible = true;
                        }
                    }
                    //Move
                    else
                    {
                        if (nodeAt != null &&
                            nodeAt != treeNode &&
                            !IsDescendant(treeNode, nodeAt) &&
                            IsSameTreeView(treeNode, nodeAt) &&
                            !IsDirectParent(nodeAt, treeNode))
                        {
                            hasPossible = true;
                        }
                    }

                    if (hasPossible)
                    {
                        //カーソル下のNodeを、次Nodeにする
                        if (!nodeAt.IsSelected)
                        {
                            treeView.SelectedNode = nodeAt;
                        }
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                    break;

                // Only empty space is a valid drop point in this mode, and the hovered node is
                // never selected.
                case DropPosition.none:
                    if (nodeAt == null)
                    {
                        // nop
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// ListViewItem data is ignored here. For tree nodes, the results of DropNode are stored for
    /// StartNodeDrag, which is still waiting inside DoDragDrop.
    /// </summary>
    private void TreeView_DragDrop(object sender, DragEventArgs e)
    {
        // [ListViewのファイル]をD&Dした場合。
        if (e.Data.GetDataPresent(typeof(ListViewItem)))
        {
            return;
        }

        var flag = false;
        object obj = null;
        TreeNode treeNode = null;
        DropNode(sender, e, out flag, out obj, out treeNode);
        dropDisplayed = flag;
        droppedNode = treeNode;
        dropTarget = obj;
    }

    /// <summary>
    /// Performs the drop with the same rules as UpdateDragEffect, but adds a clone of the dragged
    /// node. The clone goes to the top level of the TreeView for empty space, or becomes the last
    /// child of the target, which is then expanded. StartNodeDrag removes the source later, and
    /// only for a move.
    /// </summary>
    private void DropNode(object sender, DragEventArgs e, out bool as_Displayed, out object as_TreeView, out TreeNode as_TreeNode)
    {
        as_Displayed = false;
        as_TreeView = null;
        as_TreeNode = null;

        if (DragMode.replica == dragMode)
        {
            return;
        }

        if (e.Data.GetDataPresent(typeof(TreeNode)))
        {
            var treeView = (TreeView)sender;
            var treeNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

            var nodeAt = treeView.GetNodeAt(treeView.PointToClient(new Point(e.X, e.Y)));
            if (nodeAt != null)
            {
                if (TableImageKey == nodeAt.ImageKey)
                {
                    return;
                }
            }

            bool hasPossible = false;

            switch (dropPosition)
            {
                default:
                    return;

                case DropPosition.allAllowed:
                    if (nodeAt == null)
                    {
                        // Dropping on empty space adds the clone beside the root, outside the rows
                        // that SyncDataTable writes.
                        var addtreenode_Clone = (TreeNode)treeNode.Clone();
                        treeView.Nodes.Add(addtreenode_Clone);

                        treeView.SelectedNode = addtreenode_Clone;
                        as_Displayed = true;
                        as_TreeView = treeView;
                        as_TreeNode = addtreenode_Clone;
                    }
                    else
                    {
                        //Copy
                        if (DragMode.copy == dragMode &&
                            DragDropEffects.Copy == e.Effect)
                        {
                            if (nodeAt != null &&
                                nodeAt != treeNode &&
                                IsSameTreeView(treeNode, nodeAt))
                            {
                                //for copy, only the same tree is checked
                                hasPossible = true;
                            }
                        }
                        //Move
                        else
                        {
                            if (nodeAt != null &&
                                nodeAt != treeNode &&
                                !IsDescendant(treeNode, nodeAt) &&
                                IsSameTreeView(treeNode, nodeAt) &&
                                !IsDirectParent(nodeAt, treeNode))
                            {
                                hasPossible = true;
                            }
                        }

                        if (hasPossible)
                        {
                            var addtreenode_Clone = (TreeNode)treeNode.Clone();
                            nodeAt.Nodes.Add(addtreenode_Clone);
                            // Only copies need new keys. A moved clone keeps the original's keys,
                            // because the original is removed once DoDragDrop returns.
                            if (DragDropEffects.Copy == e.Effect) RenewKeys(addtreenode_Clone);
                            nodeAt.Expand();

                            treeView.SelectedNode = addtreenode_Clone;

                            as_Displayed = true;
                            as_TreeView = nodeAt;
                            as_TreeNode = addtreenode_Clone;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                    break;

                case DropPosition.downAllowed:
                    //Copy
                    if (DragMode.copy == dragMode &&
                        DragDropEffects.Copy == e.Effect)
                    {
                        if (nodeAt != null &&
                            nodeAt != treeNode &&
                            IsSameTreeView(treeNode, nodeAt))
                        {
                            //for copy, only the same tree is checked
                            hasPossible = true;
                        }
                    }
                    //Move
                    else
                    {
                        if (nodeAt != null &&
                            nodeAt != treeNode &&
                            !IsDescendant(treeNode, nodeAt) &&
                            IsSameTreeView(treeNode, nodeAt) &&
                            !IsDirectParent(nodeAt, treeNode))
                        {
                            hasPossible = true;
                        }
                    }

                    if (hasPossible)
                    {
                        var addtreenode_Clone = (TreeNode)treeNode.Clone();
                        nodeAt.Nodes.Add(addtreenode_Clone);
                        if (DragDropEffects.Copy == e.Effect) RenewKeys(addtreenode_Clone);
                        nodeAt.Expand();

                        treeView.SelectedNode = addtreenode_Clone;

                        as_Displayed = true;
                        as_TreeView = nodeAt;
                        as_TreeNode = addtreenode_Clone;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                    break;

                case DropPosition.none:
                    if (nodeAt == null)
                    {
                        var addtreenode_Clone = (TreeNode)treeNode.Clone();
                        treeView.Nodes.Add(addtreenode_Clone);

                        treeView.SelectedNode = addtreenode_Clone;

                        as_Displayed = true;
                        as_TreeView = treeView;
                        as_TreeNode = addtreenode_Clone;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                    break;
            }
        }
        else
        {
            // Data that is not a TreeNode is refused.
            e.Effect = DragDropEffects.None;
        }
    }

    private void TreeView_DragLeave(object sender, EventArgs e)
    {
    }

    private void TreeView_DragEnter(object sender, DragEventArgs e)
    {
        // 「TreeView配下」の「Listのファイル」は、D&Dはできない仕様。
        dragSourceName = string.Empty;
        var data = e.Data.GetData(typeof(ListViewItem));
        if (data != null)
        {
            //ListViewのベースItemを取得する
            var listViewItem = (ListViewItem)data;
            var sourceListView = listViewItem.ListView;
        }
    }

    //相手のTreeNodeが自分の子Nodeか判定する
    //dropp対象が、drag先の下位Nodeになってないか。
    private bool IsDescendant(TreeNode treeNode_Source, TreeNode treeNode_Target)
    {
        // Walks up from the target's parent and returns true when the source is any ancestor of
        // the target. Example: with R above A above B, IsDescendant(A, B) is true and
        // IsDescendant(B, A) is false.
        var parent = treeNode_Target.Parent;
        if (parent == treeNode_Source)
        {
            return true;
        }

        return parent != null && IsDescendant(treeNode_Source, parent);
    }

    //drag先が、dropp元の「直近の」子供か判定するために、これを使う
    private bool IsDirectParent(TreeNode treeNode_Source, TreeNode treeNode_Target)
    {
        // True only when the source is the target's immediate parent. The drag code passes the
        // hovered node first, which refuses a move onto the dragged node's current parent.
        var parent = treeNode_Target.Parent;
        return parent == treeNode_Source;
    }

    private bool IsSameTreeView(TreeNode treeNode_Source, TreeNode treeNode_Target)
    {
        // Compares by reference the TreeView each node belongs to.
        return treeNode_Source.TreeView == treeNode_Target.TreeView;
    }

    /// <summary>
    /// Raises itemDropped with the receiving target and the new node; StartNodeDrag calls this
    /// after the drag ends.
    /// </summary>
    private void OnItemDropped(TreeNodeEventArgs as_CommandExecEventArgs)
    {
        if (itemDropped != null)
        {
            itemDropped(this, as_CommandExecEventArgs);
        }
    }

    #endregion


    /// <summary>
    /// Disposes the designer container, which owns the image list created in InitializeComponent;
    /// the base control then disposes its child controls, including the tree.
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
    /// Created in InitializeComponent and docked to fill the control by the constructor.
    /// </summary>
    private System.Windows.Forms.TreeView mainTreeView;

    /// <summary>
    /// SetImageList can replace this; the list created in InitializeComponent belongs to the
    /// components container.
    /// </summary>
    private ImageList imageList;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        mainTreeView = new System.Windows.Forms.TreeView();
        imageList = new System.Windows.Forms.ImageList(components);

        this.SuspendLayout();
        mainTreeView.AllowDrop = true;
        mainTreeView.ImageIndex = 0;
        mainTreeView.ImageList = imageList;
        mainTreeView.Location = new System.Drawing.Point(8, 8);
        mainTreeView.Name = StringTable.GetString(23807167);
        mainTreeView.SelectedImageIndex = 0;
        mainTreeView.Size = new System.Drawing.Size(121, 97);
        mainTreeView.TabIndex = 0;
        imageList.ColorDepth = ColorDepth.Depth32Bit;
        imageList.ImageSize = new Size(16, 16);
        imageList.TransparentColor = System.Drawing.Color.Transparent;

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        
        this.Controls.Add(mainTreeView);
        this.Name = StringTable.GetString(23813115);

        this.ResumeLayout(false);
    }
}
