/*
 * Hosts a TreeView that edits a hierarchy of folders and pages, where a node's kind is recorded
 * only in its image key and its Tag holds a TextPair of key and content. SetTable rebuilds the
 * tree from a flat DataTable one level at a time. SaveTree rewrites that same table's rows from
 * the tree in pre-order, so GetTable and the add methods flush the tree before reading the table.
 * Dialog-driven add, edit, rename, delete and reorder methods change nodes directly, and TreeView
 * events are turned into this control's own delegate fields, raised only when handlers are
 * attached. Drag and drop clones the dragged subtree at the target and passes the outcome from the
 * drop handler to the drag starter through three shared fields.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

internal sealed class FolderTreeView : UserControl
{
    /// <summary>
    /// The delegate fields below back the Add/Remove method pairs in place of C# events; each raise
    /// site checks for null first, so nothing fires while no handler is attached.
    /// </summary>
    private TreeViewEventHandler nodeDeleted;
    private TreeViewEventHandler rootSelected;
    private TreeViewEventHandler subfolderSelected;
    private TreeViewEventHandler fileSelected;
    private TreeViewEventHandler folderSelected;
    private NodeLabelEditEventHandler fileRenamed;
    private NodeLabelEditEventHandler folderRenamed;
    private TreeViewEventHandler itemActivated;
    private EventHandler itemsImported;
    /// <summary>
    /// The flat table the tree is loaded from and saved to; it is held by reference, so SaveTree
    /// rewrites the rows of the caller's own DataTable.
    /// </summary>
    private DataTable table;
    /// <summary>
    /// Only the constructor and SetModified write this flag; the tree-editing methods here leave it
    /// unchanged.
    /// </summary>
    private bool modified;
    /// <summary>
    /// IsRootSelected overwrites this from the live selection, so it holds the result of the last
    /// query or SelectRoot call rather than following selection changes.
    /// </summary>
    private bool rootSelectedState;
    private TreeNode rootNode;
    private string defaultFolderName;
    private string defaultPageName;
    private TreeNode lastSelectedNode;
    private bool hideFiles;
    /// <summary>
    /// dragMode gates all drag handling, and dropPosition decides where a drop may land; both are
    /// read on every drag-over and drop.
    /// </summary>
    private DragMode dragMode;
    private DropPosition dropPosition;
    private ResultHandler itemMoved;
    /// <summary>
    /// Drop outcome: OnDragDrop writes these while DoDragDrop is still running inside StartDrag,
    /// and StartDrag reads them once DoDragDrop returns and then resets them.
    /// </summary>
    private bool dropCompleted;
    private TreeNode droppedNode;
    private object dropTarget;
    private IContainer components;
    private TreeView treeView;
    private ImageList imageList;

    /// <summary>
    /// Image keys double as node-kind markers: every page check compares a node's ImageKey with
    /// PageImageKey, and any other key counts as a folder or the root.
    /// </summary>
    internal static readonly string RootImageKey = StringTable.GetString(23809747);
    internal static readonly string FolderImageKey = StringTable.GetString(23809734);
    internal static readonly string PageImageKey = StringTable.GetString(23819543);

    public FolderTreeView()
    {
        // Double buffering with all painting done in WM_PAINT reduces flicker when ResizeRedraw
        // repaints the control.
        SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.ResizeRedraw, true);
        SetStyle(ControlStyles.DoubleBuffer, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        InitializeComponent();
        treeView.Dock = DockStyle.Fill;
        treeView.HideSelection = false;
        treeView.PathSeparator = AppConstants.TreePathSeparator;
        treeView.ImageList = imageList;
        treeView.LabelEdit = true;
        modified = false;
        defaultFolderName = StringTable.GetString(23810046);
        defaultPageName = StringTable.GetString(23807467);
        // The root is the tree's single starting node; SaveNodes writes rows only for its
        // descendants, and the root itself is never stored in the table.
        rootNode = treeView.Nodes.Add(StringTable.GetString(23807450));
        rootNode.ImageKey = RootImageKey;
        rootNode.SelectedImageKey = RootImageKey;
        // The root gets an empty TextPair so that key lookups through TextPairHelper have a pair
        // to read on its Tag.
        rootNode.Tag = new TextPair();
        dragMode = DragMode.Move;
        dropPosition = DropPosition.IntoNode;
        dropCompleted = false;
        droppedNode = null;
        dropTarget = null;
        // Selection, click, key, label-edit and drag events go to the private handlers below,
        // which turn them into this control's own delegates.
        treeView.AfterSelect += new TreeViewEventHandler(OnAfterSelect);
        treeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(OnNodeMouseDoubleClick);
        treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(OnNodeMouseClick);
        treeView.KeyDown += new KeyEventHandler(OnTreeKeyDown);
        treeView.BeforeLabelEdit += new NodeLabelEditEventHandler(OnBeforeLabelEdit);
        treeView.AfterLabelEdit += new NodeLabelEditEventHandler(OnAfterLabelEdit);
        treeView.ItemDrag += new ItemDragEventHandler(OnItemDrag);
        treeView.DragOver += new DragEventHandler(OnDragOver);
        treeView.DragDrop += new DragEventHandler(OnDragDrop);
    }

    /// <summary>
    /// Each Add/Remove pair combines or removes a handler on its delegate field; removing a handler
    /// that was never added leaves the field unchanged.
    /// </summary>
    internal void AddNodeDeleted(TreeViewEventHandler handler)
    {
        nodeDeleted += handler;
    }

    internal void RemoveNodeDeleted(TreeViewEventHandler handler)
    {
        nodeDeleted -= handler;
    }

    internal void AddRootSelected(TreeViewEventHandler handler)
    {
        rootSelected += handler;
    }

    internal void RemoveRootSelected(TreeViewEventHandler handler)
    {
        rootSelected -= handler;
    }

    internal void AddSubfolderSelected(TreeViewEventHandler handler)
    {
        subfolderSelected += handler;
    }

    internal void RemoveSubfolderSelected(TreeViewEventHandler handler)
    {
        subfolderSelected -= handler;
    }

    internal void AddFileSelected(TreeViewEventHandler handler)
    {
        fileSelected += handler;
    }

    internal void RemoveFileSelected(TreeViewEventHandler handler)
    {
        fileSelected -= handler;
    }

    internal void AddFolderSelected(TreeViewEventHandler handler)
    {
        folderSelected += handler;
    }

    internal void RemoveFolderSelected(TreeViewEventHandler handler)
    {
        folderSelected -= handler;
    }

    internal void AddFileRenamed(NodeLabelEditEventHandler handler)
    {
        fileRenamed += handler;
    }

    internal void RemoveFileRenamed(NodeLabelEditEventHandler handler)
    {
        fileRenamed -= handler;
    }

    internal void AddFolderRenamed(NodeLabelEditEventHandler handler)
    {
        folderRenamed += handler;
    }

    internal void RemoveFolderRenamed(NodeLabelEditEventHandler handler)
    {
        folderRenamed -= handler;
    }

    internal void AddItemActivated(TreeViewEventHandler handler)
    {
        itemActivated += handler;
    }

    internal void RemoveItemActivated(TreeViewEventHandler handler)
    {
        itemActivated -= handler;
    }

    internal void AddItemsImported(EventHandler handler)
    {
        itemsImported += handler;
    }

    internal void RemoveItemsImported(EventHandler handler)
    {
        itemsImported -= handler;
    }

    public TreeView GetTreeView()
    {
        return treeView;
    }

    public ImageList GetImageList()
    {
        return imageList;
    }

    /// <summary>
    /// Replaces both the field and the tree's list, then reassigns the top-level image keys through
    /// RefreshImages.
    /// </summary>
    public void SetImageList(ImageList list)
    {
        imageList = list;
        treeView.ImageList = imageList;
        RefreshImages();
    }

    /// <summary>
    /// Flushes the tree into the table first, so the returned rows match the current nodes; each
    /// call replaces every row of the held table.
    /// </summary>
    public DataTable GetTable()
    {
        SaveTree();
        return table;
    }

    /// <summary>
    /// Keeps the reference and rebuilds every node under the root from it; passing null leaves only
    /// the root.
    /// </summary>
    public void SetTable(DataTable value)
    {
        table = value;
        LoadTree();
    }

    public bool IsModified()
    {
        return modified;
    }

    public void SetModified(bool value)
    {
        modified = value;
    }

    /// <summary>
    /// Recomputed from the live selection on each call, overwriting whatever SelectRoot stored.
    /// </summary>
    public bool IsRootSelected()
    {
        rootSelectedState = false;
        if (rootNode == treeView.SelectedNode)
        {
            rootSelectedState = true;
        }
        return rootSelectedState;
    }

    /// <summary>
    /// Passing false only records the flag; it does not move the selection away from the root.
    /// </summary>
    public void SelectRoot(bool value)
    {
        rootSelectedState = value;
        if (rootNode != null && rootSelectedState)
        {
            treeView.SelectedNode = rootNode;
        }
    }

    public TreeNode GetRootNode()
    {
        return rootNode;
    }

    /// <summary>
    /// With nothing selected, this selects the root as a side effect, which raises AfterSelect and
    /// so folderSelected and rootSelected before the root's key is returned.
    /// </summary>
    internal string GetSelectedKey()
    {
        string key = null;
        if (treeView.SelectedNode == null)
        {
            treeView.SelectedNode = rootNode;
            key = TextPairHelper.GetFirstText(rootNode.Tag);
        }
        else
        {
            key = TextPairHelper.GetFirstText(treeView.SelectedNode.Tag);
        }
        return key;
    }

    internal bool IsPageSelected()
    {
        bool result = false;
        TreeNode node = treeView.SelectedNode;
        // A node is a page only when its image key equals PageImageKey; a null selection counts as
        // not a page.
        if (node != null && PageImageKey == node.ImageKey)
        {
            result = true;
        }
        return result;
    }

    internal string GetDefaultFolderName()
    {
        return defaultFolderName;
    }

    internal void SetDefaultFolderName(string value)
    {
        defaultFolderName = value;
    }

    internal string GetDefaultPageName()
    {
        return defaultPageName;
    }

    internal void SetDefaultPageName(string value)
    {
        defaultPageName = value;
    }

    /// <summary>
    /// Refreshes the cached node from the current selection on every call, so it never returns an
    /// earlier selection.
    /// </summary>
    public TreeNode GetLastSelectedNode()
    {
        lastSelectedNode = treeView.SelectedNode;
        return lastSelectedNode;
    }

    internal bool GetHideFiles()
    {
        return hideFiles;
    }

    /// <summary>
    /// Only LoadTree reads this flag, so a change takes effect at the next SetTable.
    /// </summary>
    internal void SetHideFiles(bool value)
    {
        hideFiles = value;
    }

    internal bool AddFolder()
    {
        string name = string.Empty;
        using (EntryDialog dialog = new EntryDialog())
        {
            dialog.Text = StringTable.GetString(23806281);
            // Cancelling returns false before the tree is touched.
            if (DialogResult.Cancel == dialog.ShowDialog(this))
            {
                return false;
            }
            name = dialog.GetName();
        }
        TreeNode parent = treeView.SelectedNode;
        TreeNode node = parent.Nodes.Add(name);
        // The new node is added before the flush so that the saved table already includes it; the
        // key then comes from AppUtilities.GetNextId run over that freshly saved table.
        SaveTree();
        string key = AppUtilities.GetNextId(table, StringTable.GetString(23807439));
        TextPair pair = new TextPair();
        pair.SetFirst(key);
        pair.SetSecond(string.Empty);
        node.Tag = pair;
        node.ImageKey = FolderImageKey;
        node.SelectedImageKey = FolderImageKey;
        // Selecting the new folder raises AfterSelect, so folderSelected and subfolderSelected
        // fire for it.
        treeView.SelectedNode = node;
        return true;
    }

    internal bool AddPage()
    {
        string title = string.Empty;
        string content = string.Empty;
        using (TextTransformDialog dialog = new TextTransformDialog())
        {
            dialog.Text = StringTable.GetString(23819530);
            if (DialogResult.Cancel == dialog.ShowDialog(this))
            {
                return false;
            }
            // The dialog's input text becomes the page content and its output text becomes the
            // title; the rest follows AddFolder, with PageImageKey marking the node as a page.
            content = dialog.GetInputText();
            title = dialog.GetOutputText();
        }
        TreeNode parent = treeView.SelectedNode;
        TreeNode node = parent.Nodes.Add(title);
        SaveTree();
        string key = AppUtilities.GetNextId(table, StringTable.GetString(23807439));
        TextPair pair = new TextPair();
        pair.SetFirst(key);
        pair.SetSecond(content);
        node.Tag = pair;
        node.ImageKey = PageImageKey;
        node.SelectedImageKey = PageImageKey;
        treeView.SelectedNode = node;
        return true;
    }

    internal bool EditPage()
    {
        TreeNode node = treeView.SelectedNode;
        if (node == null)
        {
            return false;
        }
        // Folders and the root cannot be edited here, only nodes carrying PageImageKey.
        if (PageImageKey != node.ImageKey)
        {
            return false;
        }
        TextPair pair = (TextPair)node.Tag;
        string title = node.Text;
        string content = pair.GetSecond();
        using (TextTransformDialog dialog = new TextTransformDialog())
        {
            // The dialog is seeded the same way AddPage reads it, with content as input and title
            // as output; the existing TextPair is updated in place, so the page key never changes.
            dialog.SetInputText(content);
            dialog.SetOutputText(title);
            dialog.Text = StringTable.GetString(23819637);
            if (DialogResult.Cancel == dialog.ShowDialog(this))
            {
                return false;
            }
            content = dialog.GetInputText();
            title = dialog.GetOutputText();
        }
        node.Text = title;
        pair.SetSecond(content);
        node.Tag = pair;
        return true;
    }

    /// <summary>
    /// Dialog rename, used by F2 only when LabelEdit is off; unlike an in-place label edit, it
    /// raises neither fileRenamed nor folderRenamed.
    /// </summary>
    internal bool RenameNode()
    {
        TreeNode node = treeView.SelectedNode;
        string text = node.Text;
        using (EntryDialog dialog = new EntryDialog())
        {
            dialog.Text = StringTable.GetString(23806803);
            dialog.SetText(text);
            if (DialogResult.Cancel == dialog.ShowDialog(this))
            {
                return false;
            }
            text = dialog.GetText();
        }
        node.Text = text;
        return true;
    }

    internal bool DeleteNode()
    {
        TreeNode node = treeView.SelectedNode;
        if (node == null)
        {
            return false;
        }
        // The root cannot be deleted, and a null selection is refused.
        if (rootNode == node)
        {
            return false;
        }
        string text = node.Text;
        string message = string.Empty;
        if (PageImageKey == node.ImageKey)
        {
            message = message + StringTable.GetString(23807264) + text + StringTable.GetString(23807256);
            message += StringTable.GetString(23807359);
        }
        else
        {
            message += StringTable.GetString(23807296);
            message += StringTable.GetString(23812761);
            message += StringTable.GetString(23812856);
            message = message + StringTable.GetString(23807264) + text + StringTable.GetString(23807256);
            message += StringTable.GetString(23807359);
        }
        if (DialogResult.Cancel == AppUtilities.ConfirmOkCancel(this, message))
        {
            return false;
        }
        // The node is removed first, and nodeDeleted then receives the detached node, whose Tag
        // still holds its key so handlers can look up related data.
        node.Remove();
        if (nodeDeleted != null)
        {
            nodeDeleted(this, new TreeViewEventArgs(node));
        }
        return true;
    }

    internal void RemoveNodesByKeys(string[] keys)
    {
        // Each key is resolved through FindNodeByKey, and keys with no matching node are skipped.
        for (int i = 0; i < keys.Length; i++)
        {
            TreeNode node = FindNodeByKey(keys[i]);
            if (node != null)
            {
                treeView.Nodes.Remove(node);
            }
        }
    }

    internal bool MoveNodeUp()
    {
        try
        {
            // Layout and painting are suspended inside the try, so the finally resumes them on
            // every path, including the early false returns.
            treeView.SuspendLayout();
            treeView.BeginUpdate();
            TreeNode node = treeView.SelectedNode;
            if (node == null)
            {
                return false;
            }
            if (rootNode == node)
            {
                return false;
            }
            TreeNode parent = node.Parent;
            if (parent == null)
            {
                return false;
            }
            // A single child or a node already at index 0 cannot move up; for siblings A, B, C
            // with B at index 1, B is removed and inserted at 0, giving B, A, C.
            int count = parent.Nodes.Count;
            if (1 == count)
            {
                return false;
            }
            int index = node.Index;
            if (index == 0)
            {
                return false;
            }
            int newIndex = index - 1;
            parent.Nodes.Remove(node);
            parent.Nodes.Insert(newIndex, node);
            // Removing the node can shift the selection, so it is reselected after reinsertion.
            treeView.SelectedNode = node;
            return true;
        }
        finally
        {
            treeView.EndUpdate();
            treeView.ResumeLayout();
        }
    }

    internal bool MoveNodeDown()
    {
        try
        {
            treeView.SuspendLayout();
            treeView.BeginUpdate();
            TreeNode node = treeView.SelectedNode;
            if (node == null)
            {
                return false;
            }
            if (rootNode == node)
            {
                return false;
            }
            TreeNode parent = node.Parent;
            if (parent == null)
            {
                return false;
            }
            int count = parent.Nodes.Count;
            if (1 == count)
            {
                return false;
            }
            int index = node.Index;
            // The last sibling cannot move down; for A, B, C with B at index 1, removing B leaves
            // A, C, and inserting at 2 gives A, C, B, because the list shrank before the insert.
            if (count - 1 == index)
            {
                return false;
            }
            int newIndex = index + 1;
            parent.Nodes.Remove(node);
            parent.Nodes.Insert(newIndex, node);
            treeView.SelectedNode = node;
            return true;
        }
        finally
        {
            treeView.EndUpdate();
            treeView.ResumeLayout();
        }
    }

    /// <summary>
    /// Removes every descendant but keeps the root, then reselects the root so selection listeners
    /// see a node that still exists.
    /// </summary>
    internal void ClearChildren()
    {
        rootNode.Nodes.Clear();
        treeView.SelectedNode = rootNode;
    }

    internal void RefreshImages()
    {
        // Walks the tree's top-level collection and reassigns each node's own image keys after the
        // image list changes.
        for (int i = 0; i < treeView.Nodes.Count; i++)
        {
            TreeNode node = treeView.Nodes[i];
            node.ImageKey = node.ImageKey;
            node.SelectedImageKey = node.SelectedImageKey;
            VisitNodes(node);
        }
    }

    internal void VisitNodes(TreeNode node)
    {
    }

    internal void SelectByKey(string key)
    {
        // An empty key selects the root; a key with no match leaves the selection as it was.
        if (key.Length == 0)
        {
            treeView.SelectedNode = rootNode;
            return;
        }
        TreeNode node = FindNodeByKey(key);
        if (node != null)
        {
            treeView.SelectedNode = node;
        }
    }

    /// <summary>
    /// Searches the root's descendants in the pre-order returned by GetAllNodes, so with duplicate
    /// keys the first node in display order wins; the root itself is never matched.
    /// </summary>
    internal TreeNode FindNodeByKey(string key)
    {
        ArrayList nodes = GetAllNodes(rootNode);
        for (int i = 0; i < nodes.Count; i++)
        {
            TreeNode node = (TreeNode)nodes[i];
            if (TextPairHelper.GetFirstText(node.Tag) == key)
            {
                return node;
            }
        }
        return null;
    }

    internal TreeNode FindChildByKey(string key, TreeNode parent)
    {
        // An empty key means the parent itself; otherwise any descendant of the parent can match,
        // at any depth, not only its direct children.
        if (key.Length == 0)
        {
            return parent;
        }
        ArrayList nodes = GetAllNodes(parent);
        for (int i = 0; i < nodes.Count; i++)
        {
            TreeNode node = (TreeNode)nodes[i];
            if (TextPairHelper.GetFirstText(node.Tag) == key)
            {
                return node;
            }
        }
        return null;
    }

    /// <summary>
    /// Restores expansion by key. Each node's key builds a filter on source, and the expanded
    /// column of the first matching row is parsed with bool.TryParse, so only "True" or "False"
    /// text, in any case, counts and anything else leaves the node collapsed.
    /// </summary>
    internal void ExpandNodesFromTable(TreeNode parent, DataTable source)
    {
        foreach (TreeNode node in parent.Nodes)
        {
            if (node.Tag != null)
            {
                string key = TextPairHelper.GetFirstText(node.Tag);
                // Any exception from building or running the filter or from reading the column is
                // swallowed; that node stays as it is, and recursion into its children still
                // continues.
                try
                {
                    string filter = StringTable.GetString(23812849) + key + StringTable.GetString(23812828);
                    DataRow[] rows = source.Select(filter);
                    if (0 < rows.Length)
                    {
                        string expandedText = rows[0][StringTable.GetString(23812820)].ToString();
                        bool expanded = false;
                        bool.TryParse(expandedText, out expanded);
                        if (expanded)
                        {
                            node.Expand();
                        }
                    }
                }
                catch
                {
                }
            }
            if (0 < node.Nodes.Count)
            {
                ExpandNodesFromTable(node, source);
            }
        }
    }

    internal bool ImportRows(DataTable source)
    {
        EventArgs args = new EventArgs();
        // Each source row becomes a page under the selected node, built from the row's title and
        // content columns.
        TreeNode parent = treeView.SelectedNode;
        for (int i = 0; i < source.Rows.Count; i++)
        {
            DataRow row = source.Rows[i];
            string title = row[StringTable.GetString(23806265)].ToString();
            string content = row[StringTable.GetString(23821147)].ToString();
            TreeNode node = parent.Nodes.Add(title);
            // Flushing once per row means each GetNextId call runs over a table that already
            // includes the pages imported before it.
            SaveTree();
            string key = AppUtilities.GetNextId(table, StringTable.GetString(23807439));
            TextPair pair = new TextPair();
            pair.SetFirst(key);
            pair.SetSecond(content);
            node.Tag = pair;
            node.ImageKey = PageImageKey;
            node.SelectedImageKey = PageImageKey;
            // itemsImported fires once per row, and every call receives the same args object.
            if (itemsImported != null)
            {
                itemsImported(this, args);
            }
        }
        // The parent is expanded once, after all rows are added.
        parent.Expand();
        return true;
    }

    internal string GetNodePath(TreeNode node)
    {
        // Builds the path outward from the node's own index, prefixing each ancestor's index
        // formatted with AppConstants.IdFormat and joined with AppConstants.IndexPathSeparator,
        // and stops once the root has been prefixed. For a page at index 2 in a folder at index 1
        // under the root at index 0, the result is f(0) sep f(1) sep f(2), where f is the IdFormat
        // formatting; the root alone yields just f(0).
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
            if (parent == rootNode)
            {
                break;
            }
            current = parent;
        }
        return path;
    }

    private void LoadTree()
    {
        rootNode.Nodes.Clear();
        if (table == null)
        {
            return;
        }
        // Works on a copy so that sorting and filtering its view leave the held table's
        // DefaultView untouched.
        DataTable source = table.Copy();
        DataView view = source.DefaultView;
        int maxLevel = 0;
        // The level column is the one SaveNodes fills with node.Level. The first row of this
        // sorted view supplies maxLevel, so the sort entry must put the deepest level first, or
        // deeper levels are never loaded; an empty table gives 0 and loads nothing.
        view.Sort = StringTable.GetString(23812809);
        if (0 < view.Count)
        {
            maxLevel = Convert.ToInt32(view[0][StringTable.GetString(23812666)]);
        }
        // loaded has the table's schema plus an object column that stores each created TreeNode,
        // which lets a child find its parent node by path.
        DataTable loaded = table.Clone();
        if (!loaded.Columns.Contains(StringTable.GetString(23812654)))
        {
            loaded.Columns.Add(StringTable.GetString(23812654), typeof(object));
        }
        // Levels are loaded from 1 upward, so every parent row is in loaded before its children
        // are processed; level-1 nodes go straight under the root, whose own Level is 0.
        for (int level = 1; level <= maxLevel; level++)
        {
            view.RowFilter = StringTable.GetString(23812641) + level;
            // The per-level sort entry fixes sibling order, since nodes are appended in view
            // order.
            view.Sort = StringTable.GetString(23812630);
            for (int i = 0; i < view.Count; i++)
            {
                DataRowView row = view[i];
                string text = row[StringTable.GetString(23806265)].ToString();
                Convert.ToInt32(row[StringTable.GetString(23812666)]);
                Convert.ToInt32(row[StringTable.GetString(23806252)]);
                row[StringTable.GetString(23806240)].ToString();
                Convert.ToInt32(row[StringTable.GetString(23812608)]);
                Convert.ToInt32(row[StringTable.GetString(23812722)]);
                string parentPath = row[StringTable.GetString(23812700)].ToString();
                string key = row[StringTable.GetString(23807439)].ToString();
                string imageKey = row[StringTable.GetString(23812684)].ToString();
                string content = row[StringTable.GetString(23819616)].ToString();
                // With hideFiles set, page rows are skipped, and any row whose parent was skipped
                // then finds no parent.
                if (hideFiles && imageKey == PageImageKey)
                {
                    continue;
                }
                TreeNode node = new TreeNode();
                node.Text = text;
                node.ImageKey = imageKey;
                node.SelectedImageKey = imageKey;
                TextPair pair = new TextPair();
                pair.SetFirst(key);
                pair.SetSecond(content);
                node.Tag = pair;
                if (level == 1)
                {
                    rootNode.Nodes.Add(node);
                }
                else
                {
                    DataView parentView = loaded.DefaultView;
                    // The filter matches this row's parent path against the paths stored for nodes
                    // already loaded; if nothing matches, the new node is never attached and is
                    // dropped.
                    parentView.RowFilter = StringTable.GetString(23812999) + parentPath + StringTable.GetString(23812828);
                    if (0 < parentView.Count)
                    {
                        TreeNode parentNode = (TreeNode)parentView[0][StringTable.GetString(23812654)];
                        parentNode.Nodes.Add(node);
                    }
                }
                // The expanded flag is parsed the same way as in ExpandNodesFromTable, so only
                // "True" text expands the node.
                string expandedText = row[StringTable.GetString(23812820)].ToString();
                bool expanded = false;
                bool.TryParse(expandedText, out expanded);
                if (expanded)
                {
                    node.Expand();
                }
                // Records the row together with its node, so that rows on later levels can resolve
                // this node as their parent.
                DataRow loadedRow = loaded.NewRow();
                loadedRow[StringTable.GetString(23806265)] = row[StringTable.GetString(23806265)];
                loadedRow[StringTable.GetString(23812666)] = row[StringTable.GetString(23812666)];
                loadedRow[StringTable.GetString(23806252)] = row[StringTable.GetString(23806252)];
                loadedRow[StringTable.GetString(23806240)] = row[StringTable.GetString(23806240)];
                loadedRow[StringTable.GetString(23807439)] = row[StringTable.GetString(23807439)];
                loadedRow[StringTable.GetString(23812608)] = row[StringTable.GetString(23812608)];
                loadedRow[StringTable.GetString(23812722)] = row[StringTable.GetString(23812722)];
                loadedRow[StringTable.GetString(23812700)] = row[StringTable.GetString(23812700)];
                loadedRow[StringTable.GetString(23812820)] = row[StringTable.GetString(23812820)];
                loadedRow[StringTable.GetString(23812684)] = row[StringTable.GetString(23812684)];
                loadedRow[StringTable.GetString(23812654)] = node;
                loaded.Rows.Add(loadedRow);
            }
        }
    }

    private void SaveTree()
    {
        // Returns silently when there is no table; otherwise it clears every row and rewrites the
        // whole tree, so each save replaces the table's contents rather than merging with them.
        if (table == null)
        {
            return;
        }
        table.Rows.Clear();
        SaveNodes(rootNode);
    }

    private void SaveNodes(TreeNode parent)
    {
        // Writes one row per node in pre-order, so a parent's row always comes before its
        // children's rows.
        foreach (TreeNode node in parent.Nodes)
        {
            DataRow row = table.NewRow();
            row[StringTable.GetString(23806265)] = node.Text;
            row[StringTable.GetString(23812666)] = node.Level;
            row[StringTable.GetString(23806252)] = node.Index;
            row[StringTable.GetString(23806240)] = GetNodePath(node);
            // A node without a Tag leaves the key and content columns at their defaults.
            if (node.Tag != null)
            {
                string key = string.Empty;
                string content = string.Empty;
                TextPairHelper.ExtractPair(node.Tag, out key, out content);
                row[StringTable.GetString(23807439)] = key;
                row[StringTable.GetString(23819616)] = content;
            }
            // The parent's level, index and path let LoadTree reattach the node; for top-level
            // nodes the parent is the root, at level 0.
            row[StringTable.GetString(23812608)] = parent.Level;
            row[StringTable.GetString(23812722)] = parent.Index;
            row[StringTable.GetString(23812700)] = GetNodePath(parent);
            row[StringTable.GetString(23812820)] = node.IsExpanded;
            row[StringTable.GetString(23812684)] = node.ImageKey;
            table.Rows.Add(row);
            if (0 < node.Nodes.Count)
            {
                SaveNodes(node);
            }
        }
    }

    private ArrayList GetAllNodes(TreeNode parent)
    {
        // Flattens the subtree in pre-order without the starting node; the recursion goes as deep
        // as the tree.
        ArrayList result = new ArrayList();
        foreach (TreeNode node in parent.Nodes)
        {
            result.Add(node);
            if (0 < node.Nodes.Count)
            {
                result.AddRange(GetAllNodes(node));
            }
        }
        return result;
    }

    private void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        // A right click selects the clicked node, so later commands such as those from a context
        // menu act on it; left clicks keep the TreeView's default selection.
        if (e.Button == MouseButtons.Right)
        {
            treeView.SelectedNode = e.Node;
        }
    }

    private void OnNodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        // Only left double clicks on pages activate an item; double-clicking a folder keeps the
        // TreeView's default expand and collapse.
        if (e.Button != MouseButtons.Left)
        {
            return;
        }
        if (e.Node.ImageKey != PageImageKey)
        {
            return;
        }
        if (treeView.SelectedNode != e.Node)
        {
            treeView.SelectedNode = e.Node;
        }
        RaiseItemActivated(treeView.SelectedNode);
    }

    private void OnTreeKeyDown(object sender, KeyEventArgs e)
    {
        try
        {
            // The wait cursor shows while a key is handled, and the finally restores it even after
            // an exception has been shown.
            Cursor = Cursors.WaitCursor;
            if (Keys.Delete == e.KeyCode)
            {
                DeleteNode();
            }
            // With LabelEdit on, as the constructor sets it, F2 starts in-place editing handled by
            // the label-edit events; otherwise the dialog rename runs.
            if (Keys.F2 == e.KeyCode && treeView.SelectedNode != null)
            {
                if (treeView.LabelEdit)
                {
                    treeView.SelectedNode.BeginEdit();
                }
                else
                {
                    RenameNode();
                }
            }
            if (Keys.Enter == e.KeyCode && treeView.SelectedNode != null)
            {
                RaiseItemActivated(treeView.SelectedNode);
            }
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }

    private void OnBeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
        // Disables the context menu while a label is being edited; OnAfterLabelEdit re-enables it
        // in its finally block.
        Cursor = Cursors.Default;
        if (ContextMenuStrip != null)
        {
            ContextMenuStrip.Enabled = false;
        }
    }

    private void OnAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;
            // A null label means the edit was cancelled or left unchanged; the return still passes
            // through the finally, so the menu is re-enabled.
            if (e.Label == null)
            {
                return;
            }
            string label = e.Label;
            // An over-long label is cut to AppConstants.MaxLabelLength, and the edit is cancelled
            // so the TreeView does not overwrite the truncated Text with the full label; with a
            // limit of 5, typing "Reports" leaves "Repor".
            if (AppConstants.MaxLabelLength < label.Length)
            {
                label = label.Substring(0, AppConstants.MaxLabelLength);
                e.CancelEdit = true;
            }
            e.Node.Text = label;
            // Pages raise fileRenamed; every other node, including the root, raises folderRenamed.
            if (PageImageKey == e.Node.ImageKey)
            {
                if (fileRenamed != null)
                {
                    fileRenamed(this, e);
                }
            }
            else if (folderRenamed != null)
            {
                folderRenamed(this, e);
            }
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            Cursor = Cursors.Default;
            if (ContextMenuStrip != null)
            {
                ContextMenuStrip.Enabled = true;
            }
        }
    }

    private void OnAfterSelect(object sender, TreeViewEventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;
            // Pages raise only fileSelected. Every other node raises folderSelected and then
            // either rootSelected or subfolderSelected, so folder listeners get two calls per
            // selection.
            if (PageImageKey == e.Node.ImageKey)
            {
                if (fileSelected != null)
                {
                    fileSelected(this, e);
                }
            }
            else
            {
                if (folderSelected != null)
                {
                    folderSelected(this, e);
                }
                if (e.Node == rootNode)
                {
                    if (rootSelected != null)
                    {
                        rootSelected(this, e);
                    }
                }
                else if (subfolderSelected != null)
                {
                    subfolderSelected(this, e);
                }
            }
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }

    private void RaiseItemActivated(TreeNode node)
    {
        if (itemActivated != null)
        {
            itemActivated(this, new TreeViewEventArgs(node));
        }
    }

    internal DragMode GetDragPolicy()
    {
        return dragMode;
    }

    internal void SetDragPolicy(DragMode value)
    {
        dragMode = value;
    }

    internal DropPosition GetDropPosition()
    {
        return dropPosition;
    }

    internal void SetDropPosition(DropPosition value)
    {
        dropPosition = value;
    }

    internal void AddItemMoved(ResultHandler handler)
    {
        itemMoved += handler;
    }

    internal void RemoveItemMoved(ResultHandler handler)
    {
        itemMoved -= handler;
    }

    private void OnItemDrag(object sender, ItemDragEventArgs e)
    {
        StartDrag(sender, e);
    }

    private void StartDrag(object sender, ItemDragEventArgs e)
    {
        try
        {
            // Disabled mode does nothing, but the finally still resets the drop fields.
            if (DragMode.Disabled == dragMode)
            {
                return;
            }
            TreeView tree = (TreeView)sender;
            // The dragged node is selected and focused, then DoDragDrop blocks until the drop
            // ends; during that call OnDragDrop records its result in the shared fields.
            tree.SelectedNode = (TreeNode)e.Item;
            tree.Focus();
            DragDropEffects effect = tree.DoDragDrop(e.Item, DragDropEffects.All);
            // The drop inserts a clone, so a Move removes the original node to complete the move,
            // while a Copy leaves the original in place.
            if (DragDropEffects.Move == effect)
            {
                ((TreeNode)e.Item).Remove();
            }
            if (DragDropEffects.Move == effect || DragDropEffects.Copy == effect)
            {
                // itemMoved is raised only when the drop handler reported a completed drop.
                if (dropCompleted)
                {
                    TreeNodeEventArgs args = new TreeNodeEventArgs();
                    args.tag = dropTarget;
                    args.node = droppedNode;
                    RaiseItemMoved(args);
                }
            }
        }
        finally
        {
            // Resetting here means the next drag starts clean, even after an early return or an
            // exception.
            dropCompleted = false;
            dropTarget = null;
            droppedNode = null;
        }
    }

    private void OnDragOver(object sender, DragEventArgs e)
    {
        try
        {
            UpdateDragEffect(sender, e);
        }
        catch
        {
            // Any exception while evaluating the hover refuses the drop.
            e.Effect = DragDropEffects.None;
        }
    }

    private void UpdateDragEffect(object sender, DragEventArgs e)
    {
        if (DragMode.Disabled == dragMode)
        {
            return;
        }
        // Only TreeNode data is accepted; anything else is refused.
        if (e.Data.GetDataPresent(typeof(TreeNode)))
        {
            if (DragMode.MoveOrCopy == dragMode)
            {
                // KeyState bit 8 is the Ctrl key, so in MoveOrCopy mode holding Ctrl copies when
                // the source allows it, otherwise the drag moves if allowed, else it is refused;
                // plain Move mode never copies.
                if ((e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
        else
        {
            e.Effect = DragDropEffects.None;
        }
        if (e.Effect == DragDropEffects.None)
        {
            return;
        }
        TreeView tree = (TreeView)sender;
        TreeNode dragged = (TreeNode)e.Data.GetData(typeof(TreeNode));
        TreeNode target = tree.GetNodeAt(tree.PointToClient(new Point(e.X, e.Y)));
        if (target != null)
        {
            // Auto-scroll: hovering the top visible node reveals the node above it, and hovering
            // any other node reveals the node below it, so the tree scrolls as the pointer nears
            // either edge.
            if (tree.TopNode == target)
            {
                TreeNode previous = target.PrevVisibleNode;
                if (previous != null && !previous.IsVisible)
                {
                    previous.EnsureVisible();
                }
            }
            else
            {
                TreeNode next = target.NextVisibleNode;
                if (next != null && !next.IsVisible)
                {
                    next.EnsureVisible();
                }
            }
        }
        // Pages can never receive a drop.
        if (target != null && PageImageKey == target.ImageKey)
        {
            e.Effect = DragDropEffects.None;
            return;
        }
        switch (dropPosition)
        {
            case DropPosition.Anywhere:
            case DropPosition.IntoNode:
                // In Anywhere mode, empty space keeps the effect, which allows a top-level drop;
                // in IntoNode mode a null target fails CanDropOn and is refused.
                if (DropPosition.Anywhere == dropPosition && target == null)
                {
                    return;
                }
                if (CanDropOn(dragged, target, e.Effect))
                {
                    // The hovered target is selected so the user sees where the node will land.
                    if (!target.IsSelected)
                    {
                        tree.SelectedNode = target;
                    }
                    return;
                }
                e.Effect = DragDropEffects.None;
                return;
            // TopLevelOnly accepts only empty space and refuses any hovered node.
            case DropPosition.TopLevelOnly:
                if (target != null)
                {
                    e.Effect = DragDropEffects.None;
                }
                return;
            default:
                return;
        }
    }

    private bool CanDropOn(TreeNode dragged, TreeNode target, DragDropEffects effect)
    {
        // A copy needs only a distinct target in the same tree. A move also rejects targets inside
        // the dragged subtree and the dragged node's current parent; moving folder A onto its
        // grandchild C fails IsAncestor(A, C), and moving A onto its own parent would leave it
        // where it is.
        if (target == null || target == dragged)
        {
            return false;
        }
        if (DragMode.MoveOrCopy == dragMode && DragDropEffects.Copy == effect)
        {
            return IsSameTree(dragged, target);
        }
        return !IsAncestor(dragged, target) && IsSameTree(dragged, target) && !IsParent(target, dragged);
    }

    private void SelectDropTarget(object sender, DragEventArgs e)
    {
        TreeNode target = treeView.GetNodeAt(treeView.PointToClient(new Point(e.X, e.Y)));
        if (target != null)
        {
            if ((e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.Move;
            }
        }
        else
        {
            e.Effect = DragDropEffects.None;
        }
        if (e.Effect != DragDropEffects.None)
        {
            treeView.SelectedNode = target;
        }
    }

    private void OnDragDrop(object sender, DragEventArgs e)
    {
        // ListViewItem drops are ignored here; other drops are handled, and the outcome is stored
        // for StartDrag to read.
        if (e.Data.GetDataPresent(typeof(ListViewItem)))
        {
            return;
        }
        bool completed = false;
        object target = null;
        TreeNode node = null;
        HandleDrop(sender, e, out completed, out target, out node);
        dropCompleted = completed;
        droppedNode = node;
        dropTarget = target;
    }

    private void HandleDrop(object sender, DragEventArgs e, out bool completed, out object target, out TreeNode node)
    {
        // The out values start empty, so every refused path reports an incomplete drop.
        completed = false;
        target = null;
        node = null;
        if (DragMode.Disabled == dragMode)
        {
            return;
        }
        if (!e.Data.GetDataPresent(typeof(TreeNode)))
        {
            e.Effect = DragDropEffects.None;
            return;
        }
        TreeView tree = (TreeView)sender;
        TreeNode dragged = (TreeNode)e.Data.GetData(typeof(TreeNode));
        TreeNode dropNode = tree.GetNodeAt(tree.PointToClient(new Point(e.X, e.Y)));
        if (dropNode != null && PageImageKey == dropNode.ImageKey)
        {
            return;
        }
        switch (dropPosition)
        {
            case DropPosition.Anywhere:
                // In Anywhere mode, empty space adds the clone to the tree's top-level collection
                // beside the root, and the tree itself is reported as the target.
                if (dropNode == null)
                {
                    TreeNode topCopy = (TreeNode)dragged.Clone();
                    tree.Nodes.Add(topCopy);
                    tree.SelectedNode = topCopy;
                    completed = true;
                    target = tree;
                    node = topCopy;
                    return;
                }
                if (CanDropOn(dragged, dropNode, e.Effect))
                {
                    // The clone carries the dragged node's whole subtree; the target is expanded
                    // and the clone selected so the result is visible.
                    TreeNode copy = (TreeNode)dragged.Clone();
                    dropNode.Nodes.Add(copy);
                    dropNode.Expand();
                    tree.SelectedNode = copy;
                    completed = true;
                    target = dropNode;
                    node = copy;
                    return;
                }
                break;
            case DropPosition.IntoNode:
                if (CanDropOn(dragged, dropNode, e.Effect))
                {
                    TreeNode copy = (TreeNode)dragged.Clone();
                    dropNode.Nodes.Add(copy);
                    dropNode.Expand();
                    tree.SelectedNode = copy;
                    completed = true;
                    target = dropNode;
                    node = copy;
                    return;
                }
                break;
            case DropPosition.TopLevelOnly:
                if (dropNode == null)
                {
                    TreeNode topCopy = (TreeNode)dragged.Clone();
                    tree.Nodes.Add(topCopy);
                    tree.SelectedNode = topCopy;
                    completed = true;
                    target = tree;
                    node = topCopy;
                    return;
                }
                break;
            default:
                return;
        }
        // Refused cases fall through to here, so DoDragDrop reports None and StartDrag neither
        // removes the original nor raises itemMoved.
        e.Effect = DragDropEffects.None;
    }

    private bool IsAncestor(TreeNode ancestor, TreeNode node)
    {
        // Walks up from the node one parent at a time; for A above B above C, IsAncestor(A, C)
        // first sees that C's parent B is not A, then finds that B's parent is A and returns true.
        // Reaching a node with no parent returns false.
        if (node.Parent == ancestor)
        {
            return true;
        }
        return node.Parent != null && IsAncestor(ancestor, node.Parent);
    }

    private bool IsParent(TreeNode parent, TreeNode node)
    {
        return node.Parent == parent;
    }

    private bool IsSameTree(TreeNode first, TreeNode second)
    {
        // Rejects nodes that belong to a different TreeView, such as those dragged in from another
        // control.
        return first.TreeView == second.TreeView;
    }

    private void RaiseItemMoved(TreeNodeEventArgs args)
    {
        if (itemMoved != null)
        {
            itemMoved(this, args);
        }
    }

    protected override void Dispose(bool disposing)
    {
        // components owns the image list created in InitializeComponent, so disposing it releases
        // that list.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the TreeView and a 32-bit, 16 by 16 image list; the constructor then overrides the
    /// tree's docking, selection display and label editing after this runs.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        treeView = new TreeView();
        imageList = new ImageList(components);
        SuspendLayout();
        treeView.AllowDrop = true;
        treeView.ImageIndex = 0;
        treeView.ImageList = imageList;
        treeView.Location = new Point(8, 8);
        treeView.Name = StringTable.GetString(23807167);
        treeView.SelectedImageIndex = 0;
        treeView.Size = new Size(121, 97);
        treeView.TabIndex = 0;
        imageList.ColorDepth = ColorDepth.Depth32Bit;
        imageList.ImageSize = new Size(16, 16);
        imageList.TransparentColor = Color.Transparent;
        AutoScaleDimensions = new SizeF(6f, 12f);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(treeView);
        Name = StringTable.GetString(23813115);
        ResumeLayout(false);
    }
}
