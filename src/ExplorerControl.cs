/*
 * Hosts a two-pane tree editor: a left panel with a toolbar over a TreeEditorControl, a splitter,
 * and a NodeViewerPanel filling the rest. Toolbar buttons and context-menu entries share one set
 * of click handlers that call the tree's edit methods. Add and rename are wrapped in
 * operation-starting and operation-completed events, which also flip the operationRunning flag.
 * Tree selection callbacks pick a ToolbarState2 for UpdateToolbar and, for some selections, push
 * the node's record into the info panel. Owners read and write state through Get/Set pairs that
 * mostly forward to the child controls, and SetDataTable loads a node table into the tree inside
 * BeginUpdate/EndUpdate.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

/// <summary>
/// User control that owns the tree, its toolbar and context menu, and the detail panel, and
/// republishes their activity to an owning form through the operation and content events.
/// </summary>
public sealed class ExplorerControl : System.Windows.Forms.UserControl
{
    #region Member Variables

    /// <summary>
    /// Container for components created with it in InitializeComponent (the context menu and both
    /// image lists), so Dispose can release them in one call.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Splitter splitter;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem mnuAddItem;
    private System.Windows.Forms.ToolStripMenuItem mnuAddSubItem;
    private System.Windows.Forms.ToolStripMenuItem mnuEditItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem mnuDeleteItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private System.Windows.Forms.ToolStripMenuItem mnuMoveUp;
    private System.Windows.Forms.ToolStripMenuItem mnuMoveDown;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
    private System.Windows.Forms.ToolStripMenuItem mnuGoToSource;
    private System.Windows.Forms.ImageList images;
    private System.Windows.Forms.ImageList toolImages;

    /// <summary>
    /// Right-hand detail view; it is bound to the tree in the constructor, and its events are
    /// re-raised as this control's own events.
    /// </summary>
    private NodeViewerPanel infoPanel;

    #endregion

    private System.Windows.Forms.Panel panelLeft;
    private TreeEditorControl treeViewSources;

    private System.Windows.Forms.ToolStrip toolStrip;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripButton toolButtonAddGroup;
    private System.Windows.Forms.ToolStripButton toolButtonAddItem;
    private System.Windows.Forms.ToolStripButton toolButtonRename;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
    private System.Windows.Forms.ToolStripButton toolButtonDelete;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
    private System.Windows.Forms.ToolStripButton toolButtonMoveUp;
    private System.Windows.Forms.ToolStripButton toolButtonMoveDown;

    /// <summary>
    /// Tooltip on the tree's TreeView; its text is set in the constructor and set again on every
    /// mouse hover.
    /// </summary>
    private DelayedToolTip toolTip;

    private System.Windows.Forms.ToolStripSeparator mnuTransferSeparator;
    private System.Windows.Forms.ToolStripMenuItem mnuCopyText;
    private System.Windows.Forms.ToolStripMenuItem mnuCopyTextToClipboard;
    private System.Windows.Forms.ToolStripMenuItem mnuCopyTextAndSend;
    private System.Windows.Forms.ToolStripMenuItem mnuCopyImage;
    private System.Windows.Forms.ToolStripMenuItem mnuCopyImageToClipboard;
    private System.Windows.Forms.ToolStripMenuItem mnuCopyImageAndSend;

    /// <summary>
    /// Kept private and exposed only through the Add/Remove handler methods below; raised by
    /// OnOperationStarting with this control as sender.
    /// </summary>
    private event System.EventHandler operationStarting;
    private event System.EventHandler operationCompleted;
    /// <summary>
    /// Raised with the original sender, either by OnContentChanged or by the two "and Send" copy
    /// handlers after a successful copy.
    /// </summary>
    private event System.EventHandler contentChanged;

    private IconSource iconSource;
    private System.Data.DataTable dataTable;
    /// <summary>
    /// The cached fields from here to secondaryFont are refreshed from the child controls by each
    /// getter and pushed to them by each setter, so the child controls stay the source of truth.
    /// </summary>
    private string selectedPath;
    private bool nodeExpanded;
    private string selectedNodeText;
    private int leftPanelWidth;
    private System.Drawing.Font detailFont;
    private System.Drawing.Font secondaryFont;
    /// <summary>
    /// Set by SetOwnerForm, which also clears formIsOpen until the Load event sets it again.
    /// </summary>
    private System.Windows.Forms.Form parentForm = null;
    private bool ready;
    /// <summary>
    /// True from OnOperationStarting until OnOperationCompleted; owners may also set it directly.
    /// </summary>
    private bool operationRunning;
    private DetailSettings detailSettings;
    private TreeToolWindow treeToolWindow;
    private int maxTooltipLength;
    private int maxHistoryCount;
    private bool formIsOpen;

    #region Member Functions

    /// <summary>
    /// InitializeComponent must run first because every wiring step below dereferences the controls
    /// it creates.
    /// </summary>
    public ExplorerControl()
    {
        // ResizeRedraw makes the whole control repaint on every resize, not only the newly exposed
        // area.
        this.SetStyle(ControlStyles.ResizeRedraw, true);
        InitializeComponent();
        #region Init global vars

        // The tree fills panelLeft below the toolbar, and the info panel fills whatever the left
        // panel and splitter leave over.
        this.treeViewSources.Dock = DockStyle.Fill;
        this.infoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.treeViewSources.ContextMenuStrip = contextMenuStrip;

        this.treeViewSources.SetFolderLabel("New Group");
        this.treeViewSources.SetItemLabel("New Item");

        this.treeViewSources.SetImageList(images);
        // In-place label editing is switched off; renames go through RenameSelected on the rename
        // button, the Edit menu entry or item activation.
        this.treeViewSources.GetTree().LabelEdit = false;

        // ToolStrip
        this.toolButtonAddGroup.Click += new System.EventHandler(this.addGroup_Click);
        this.toolButtonAddItem.Click += new System.EventHandler(this.addItem_Click);
        this.toolButtonRename.Click += new System.EventHandler(this.rename_Click);
        this.toolButtonDelete.Click += new System.EventHandler(this.delete_Click);
        this.toolButtonMoveUp.Click += new System.EventHandler(this.moveUp_Click);
        this.toolButtonMoveDown.Click += new System.EventHandler(this.moveDown_Click);

        // Context Menu
        this.mnuAddItem.Click += new System.EventHandler(this.addGroup_Click);
        this.mnuAddSubItem.Click += new System.EventHandler(this.addItem_Click);
        this.mnuEditItem.Click += new System.EventHandler(this.rename_Click);
        this.mnuDeleteItem.Click += new System.EventHandler(this.delete_Click);
        this.mnuMoveUp.Click += new System.EventHandler(this.moveUp_Click);
        this.mnuMoveDown.Click += new System.EventHandler(this.moveDown_Click);
        this.mnuGoToSource.Click += new System.EventHandler(this.mnuGoToSource_Click);

        // copy
        this.mnuCopyTextToClipboard.Click += new System.EventHandler(this.copyTextToClipboard_Click);
        this.mnuCopyTextAndSend.Click += new System.EventHandler(this.copyTextAndSend_Click);
        this.mnuCopyImageToClipboard.Click += new System.EventHandler(this.copyImageToClipboard_Click);
        this.mnuCopyImageAndSend.Click += new System.EventHandler(this.copyImageAndSend_Click);

        this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
        // Selection events are routed by node type: root, item and group selections each feed
        // UpdateToolbar a different state, and the generic node selection fills the info panel's
        // child list.
        this.treeViewSources.AddRootSelectedHandler(new System.Windows.Forms.TreeViewEventHandler(this.treeViewSources_RootSelected));
        this.treeViewSources.AddItemSelectedHandler(new System.Windows.Forms.TreeViewEventHandler(this.treeViewSources_ItemSelected));
        this.treeViewSources.AddGroupSelectedHandler(new System.Windows.Forms.TreeViewEventHandler(this.treeViewSources_GroupSelected));
        this.treeViewSources.AddNodeSelectedHandler(new System.Windows.Forms.TreeViewEventHandler(this.treeViewSources_NodeSelected));
        this.treeViewSources.AddGroupLabelEditedHandler(new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewSources_GroupLabelEdited));
        this.treeViewSources.AddItemLabelEditedHandler(new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewSources_ItemLabelEdited));
        this.treeViewSources.AddItemActivatedHandler(new System.Windows.Forms.TreeViewEventHandler(this.treeViewSources_ItemActivated));

        // Init the Controls
        this.Load += new System.EventHandler(this.ExplorerControl_Load);
        // Replaces the designer's resource images with images looked up by key in toolImages;
        // SetToolbarImages has the key rules.
        this.SetToolbarImages();

        #endregion
        // "Go To Source" and its separator are taken out of the context menu and the item is
        // disabled, so it cannot be reached from the menu; UpdateToolbar also only ever disables
        // it.
        this.contextMenuStrip.Items.Remove(this.toolStripSeparator7);
        this.contextMenuStrip.Items.Remove(this.mnuGoToSource);
        this.mnuGoToSource.Enabled = false;
        this.ready = true;
        this.operationRunning = false;

        // The info panel is given the tree's image list and bound to the tree. The designer leaves
        // it with editing off; it is switched to editing mode here.
        this.infoPanel.SetIconImages(images);
        this.infoPanel.SetIsEditing(true);
        this.infoPanel.SetTreeBinding(treeViewSources);
        // The info panel's content-changed, navigated and dirty-changed events are routed to
        // OnOperationStarting, OnOperationCompleted and OnContentChanged respectively.
        this.infoPanel.AddContentChanged(new System.EventHandler(this.OnOperationStarting));
        this.infoPanel.AddNavigated(new System.EventHandler(this.OnOperationCompleted));
        this.infoPanel.AddDirtyChanged(new System.EventHandler(this.OnContentChanged));
        #region toolTip setup

        // Same text as ExplorerControl_MouseHover builds; change both together.
        string toolTip_Text_1st = string.Empty;
        toolTip_Text_1st += "1st Level is a folder. Like:  website";
        toolTip_Text_1st += " or a note folder like: view.";
        this.toolTip.SetToolTip(this.treeViewSources.GetTree(), toolTip_Text_1st);

        #endregion
        // Each hover over the tree resets the tooltip through ExplorerControl_MouseHover.
        treeViewSources.GetTree().MouseHover += new System.EventHandler(this.ExplorerControl_MouseHover);
    }

    #region Dispose

    /// <summary>
    /// Disposing the container releases the context menu and image lists; child controls in
    /// Controls are disposed by the base Control.Dispose.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose( disposing );
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Designer-built layout. The control is added to Controls after the splitter and the panel, so
    /// the panel docks left first, then the splitter, and the info panel fills the rest. The key
    /// names given to the image lists are what SetToolbarImages looks up, and a lookup of a missing
    /// key returns null.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExplorerControl));
        this.splitter = new System.Windows.Forms.Splitter();
        this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.mnuAddItem = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuAddSubItem = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuEditItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuGoToSource = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuTransferSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.mnuCopyText = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuCopyTextToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuCopyTextAndSend = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuCopyImage = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuCopyImageToClipboard = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuCopyImageAndSend = new System.Windows.Forms.ToolStripMenuItem();
        this.images = new System.Windows.Forms.ImageList(this.components);
        this.toolImages = new System.Windows.Forms.ImageList(this.components);
        this.panelLeft = new System.Windows.Forms.Panel();
        this.treeViewSources = new TreeEditorControl();
        this.toolStrip = new System.Windows.Forms.ToolStrip();
        this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        this.toolButtonAddGroup = new System.Windows.Forms.ToolStripButton();
        this.toolButtonAddItem = new System.Windows.Forms.ToolStripButton();
        this.toolButtonRename = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
        this.toolButtonDelete = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
        this.toolButtonMoveUp = new System.Windows.Forms.ToolStripButton();
        this.toolButtonMoveDown = new System.Windows.Forms.ToolStripButton();
        this.infoPanel = new NodeViewerPanel();
        this.toolTip = new DelayedToolTip();
        this.contextMenuStrip.SuspendLayout();
        this.panelLeft.SuspendLayout();
        this.toolStrip.SuspendLayout();
        this.SuspendLayout();

        #region splitter

        this.splitter.BackColor = System.Drawing.SystemColors.Control;
        this.splitter.Location = new System.Drawing.Point(176, 0);
        this.splitter.Name = "splitter";
        this.splitter.Size = new System.Drawing.Size(3, 371);
        this.splitter.TabIndex = 1;
        this.splitter.TabStop = false;

        #endregion

        #region contextMenuStrip

        this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.mnuAddItem,
        this.mnuAddSubItem,
        this.mnuEditItem,
        this.toolStripSeparator2,
        this.mnuDeleteItem,
        this.toolStripSeparator4,
        this.mnuMoveUp,
        this.mnuMoveDown,
        this.toolStripSeparator7,
        this.mnuGoToSource,
        this.mnuTransferSeparator,
        this.mnuCopyText,
        this.mnuCopyImage});

        this.contextMenuStrip.Name = "TreeContextMenuStrip";
        this.contextMenuStrip.Size = new System.Drawing.Size(192, 226);

        #region mnuAddItem

        this.mnuAddItem.Name = "mnuAddItem";
        this.mnuAddItem.Size = new System.Drawing.Size(191, 22);
        this.mnuAddItem.Text = "&Add";

        #endregion

        #region mnuAddSubItem

        this.mnuAddSubItem.Name = "mnuAddSubItem";
        this.mnuAddSubItem.Size = new System.Drawing.Size(191, 22);
        this.mnuAddSubItem.Text = "Add &Sub Item";

        #endregion

        #region mnuEditItem

        this.mnuEditItem.Name = "mnuEditItem";
        this.mnuEditItem.Size = new System.Drawing.Size(191, 22);
        this.mnuEditItem.Text = "&Edit";

        #endregion

        #region toolStripSeparator2

        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new System.Drawing.Size(188, 6);

        #endregion

        #region mnuDeleteItem

        this.mnuDeleteItem.Name = "mnuDeleteItem";
        this.mnuDeleteItem.ShortcutKeyDisplayString = "Del";
        this.mnuDeleteItem.Size = new System.Drawing.Size(191, 22);
        this.mnuDeleteItem.Text = "&Delete";

        #endregion

        #region toolStripSeparator4

        this.toolStripSeparator4.Name = "toolStripSeparator4";
        this.toolStripSeparator4.Size = new System.Drawing.Size(188, 6);

        #endregion

        #region mnuMoveUp

        this.mnuMoveUp.Name = "mnuMoveUp";
        this.mnuMoveUp.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Up;
        this.mnuMoveUp.Size = new System.Drawing.Size(191, 22);
        this.mnuMoveUp.Text = "Move &Up";

        #endregion

        #region mnuMoveDown

        this.mnuMoveDown.Name = "mnuMoveDown";
        this.mnuMoveDown.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Down;
        this.mnuMoveDown.Size = new System.Drawing.Size(191, 22);
        this.mnuMoveDown.Text = "Move &Down";

        #endregion

        #region toolStripSeparator7

        this.toolStripSeparator7.Name = "toolStripSeparator7";
        this.toolStripSeparator7.Size = new System.Drawing.Size(188, 6);

        #endregion

        #region mnuGoToSource

        this.mnuGoToSource.Name = "mnuGoToSource";
        this.mnuGoToSource.Size = new System.Drawing.Size(191, 22);
        this.mnuGoToSource.Text = "&Go To Source";

        #endregion

        #region mnuTransferSeparator

        this.mnuTransferSeparator.Name = "mnuTransferSeparator";
        this.mnuTransferSeparator.Size = new System.Drawing.Size(188, 6);

        #endregion

        #region mnuCopyText

        this.mnuCopyText.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.mnuCopyTextToClipboard,
        this.mnuCopyTextAndSend});
        this.mnuCopyText.Name = "mnuCopyText";
        this.mnuCopyText.Size = new System.Drawing.Size(191, 22);
        this.mnuCopyText.Text = "&Copy";

        #region mnuCopyTextToClipboard

        this.mnuCopyTextToClipboard.Name = "mnuCopyTextToClipboard";
        this.mnuCopyTextToClipboard.Size = new System.Drawing.Size(172, 22);
        this.mnuCopyTextToClipboard.Text = "To Clipboard";

        #endregion

        #region mnuCopyTextAndSend

        this.mnuCopyTextAndSend.Name = "mnuCopyTextAndSend";
        this.mnuCopyTextAndSend.Size = new System.Drawing.Size(172, 22);
        this.mnuCopyTextAndSend.Text = "To Clipboard and Send";

        #endregion

        #endregion

        #region mnuCopyImage

        this.mnuCopyImage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.mnuCopyImageToClipboard,
        this.mnuCopyImageAndSend});
        this.mnuCopyImage.Name = "mnuCopyImage";
        this.mnuCopyImage.Size = new System.Drawing.Size(191, 22);
        this.mnuCopyImage.Text = "Copy &Image";

        #region mnuCopyImageToClipboard

        this.mnuCopyImageToClipboard.Name = "mnuCopyImageToClipboard";
        this.mnuCopyImageToClipboard.Size = new System.Drawing.Size(172, 22);
        this.mnuCopyImageToClipboard.Text = "To Clipboard";

        #endregion

        #region mnuCopyImageAndSend

        this.mnuCopyImageAndSend.Name = "mnuCopyImageAndSend";
        this.mnuCopyImageAndSend.Size = new System.Drawing.Size(172, 22);
        this.mnuCopyImageAndSend.Text = "To Clipboard and Send";

        #endregion

        #endregion

        #endregion

        #region images

        this.images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("images.ImageStream")));
        this.images.TransparentColor = System.Drawing.Color.Transparent;
        this.images.Images.SetKeyName(0, "treeArrows");
        this.images.Images.SetKeyName(1, "treeFolderClosed");
        this.images.Images.SetKeyName(2, "treeDatedLinks");
        this.images.Images.SetKeyName(3, "treeTxt");
        this.images.Images.SetKeyName(4, "treeUrl");
        this.images.Images.SetKeyName(5, "treeWeb");
        this.images.Images.SetKeyName(6, "treeFile");
        this.images.Images.SetKeyName(7, "treeFolderOpen");
        this.images.Images.SetKeyName(8, "treeRoot");
        this.images.Images.SetKeyName(9, "treeImgTxt");
        #endregion

        #region toolImages

        this.toolImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolImages.ImageStream")));
        this.toolImages.TransparentColor = System.Drawing.Color.Transparent;
        this.toolImages.Images.SetKeyName(0, "AddGroup");
        this.toolImages.Images.SetKeyName(1, "AddItem");
        this.toolImages.Images.SetKeyName(2, "Delete");
        this.toolImages.Images.SetKeyName(3, "MoveUp");
        this.toolImages.Images.SetKeyName(4, "MoveDown");
        this.toolImages.Images.SetKeyName(5, "Rename");
        this.toolImages.Images.SetKeyName(6, "GoTo");
        this.toolImages.Images.SetKeyName(7, "treeUrl");
        this.toolImages.Images.SetKeyName(8, "treeImgTxt");
        this.toolImages.Images.SetKeyName(9, "Clipboard");
        #endregion

        #region panelLeft

        this.panelLeft.Controls.Add(this.treeViewSources);
        this.panelLeft.Controls.Add(this.toolStrip);
        this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
        this.panelLeft.Location = new System.Drawing.Point(0, 0);
        this.panelLeft.Name = "panelLeft";
        this.panelLeft.Size = new System.Drawing.Size(176, 371);
        this.panelLeft.TabIndex = 0;

        #region treeViewSources

        this.treeViewSources.SetNodesTable(null);
        this.treeViewSources.SetIsDirty(false);
        this.treeViewSources.SetRootSelected(false);
        this.treeViewSources.Location = new System.Drawing.Point(4, 40);
        this.treeViewSources.Name = "treeViewSources";
        this.treeViewSources.Size = new System.Drawing.Size(150, 150);
        this.treeViewSources.TabIndex = 1;

        #endregion

        #region toolStrip

        this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toolStripSeparator3,
        this.toolButtonAddGroup,
        this.toolButtonAddItem,
        this.toolButtonRename,
        this.toolStripSeparator5,
        this.toolButtonDelete,
        this.toolStripSeparator6,
        this.toolButtonMoveUp,
        this.toolButtonMoveDown});
        this.toolStrip.Location = new System.Drawing.Point(0, 0);
        this.toolStrip.Name = "toolStrip";
        this.toolStrip.Size = new System.Drawing.Size(176, 25);
        this.toolStrip.TabIndex = 0;
        this.toolStrip.Text = "toolStrip";

        #region toolStripSeparator3

        this.toolStripSeparator3.Name = "toolStripSeparator3";
        this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);

        #endregion

        #region toolButtonAddGroup

        this.toolButtonAddGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolButtonAddGroup.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonAddGroup.Image")));
        this.toolButtonAddGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolButtonAddGroup.Name = "toolButtonAddGroup";
        this.toolButtonAddGroup.Size = new System.Drawing.Size(23, 22);
        this.toolButtonAddGroup.Text = "Add";

        #endregion

        #region toolButtonAddItem

        this.toolButtonAddItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolButtonAddItem.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonAddItem.Image")));
        this.toolButtonAddItem.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolButtonAddItem.Name = "toolButtonAddItem";
        this.toolButtonAddItem.Size = new System.Drawing.Size(23, 22);
        this.toolButtonAddItem.Text = "Add Sub Item";

        #endregion

        #region toolButtonRename

        this.toolButtonRename.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolButtonRename.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonRename.Image")));
        this.toolButtonRename.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolButtonRename.Name = "toolButtonRename";
        this.toolButtonRename.Size = new System.Drawing.Size(23, 22);
        this.toolButtonRename.Text = "Edit";

        #endregion

        #region toolStripSeparator5

        this.toolStripSeparator5.Name = "toolStripSeparator5";
        this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);

        #endregion

        #region toolButtonDelete

        this.toolButtonDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolButtonDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonDelete.Image")));
        this.toolButtonDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolButtonDelete.Name = "toolButtonDelete";
        this.toolButtonDelete.Size = new System.Drawing.Size(23, 22);
        this.toolButtonDelete.Text = "Delete";

        #endregion

        #region toolStripSeparator6

        this.toolStripSeparator6.Name = "toolStripSeparator6";
        this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);

        #endregion

        #region toolButtonMoveUp

        this.toolButtonMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolButtonMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonMoveUp.Image")));
        this.toolButtonMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolButtonMoveUp.Name = "toolButtonMoveUp";
        this.toolButtonMoveUp.Size = new System.Drawing.Size(23, 22);
        this.toolButtonMoveUp.Text = "Move Up";

        #endregion

        #region toolButtonMoveDown

        this.toolButtonMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolButtonMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonMoveDown.Image")));
        this.toolButtonMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolButtonMoveDown.Name = "toolButtonMoveDown";
        this.toolButtonMoveDown.Size = new System.Drawing.Size(23, 22);
        this.toolButtonMoveDown.Text = "Move Down";

        #endregion

        #endregion

        #endregion
        #region infoPanel

        this.infoPanel.SetMaxHistoryCount(0);
        this.infoPanel.Location = new System.Drawing.Point(184, 4);
        this.infoPanel.Name = "infoPanel";
        this.infoPanel.SetIsEditing(false);
        this.infoPanel.Size = new System.Drawing.Size(200, 124);
        this.infoPanel.TabIndex = 2;
        this.infoPanel.SetTreeToolWindow(null);
        this.infoPanel.SetMaxTooltipLength(0);
        this.infoPanel.SetDetailSettings(null);
        #endregion

        #region toolTip
        this.toolTip.AutoPopDelay = 5000;
        this.toolTip.InitialDelay = 500;
        this.toolTip.ReshowDelay = 100;
        #endregion
        #region Backup_TreeView
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.infoPanel);
        this.Controls.Add(this.splitter);
        this.Controls.Add(this.panelLeft);
        this.Name = "Backup_TreeView";
        this.Size = new System.Drawing.Size(482, 371);
        this.contextMenuStrip.ResumeLayout(false);
        this.panelLeft.ResumeLayout(false);
        this.panelLeft.PerformLayout();
        this.toolStrip.ResumeLayout(false);
        this.toolStrip.PerformLayout();
        this.ResumeLayout(false);
        #endregion
    }

    /// <summary>
    /// Clears every tooltip registered on this DelayedToolTip, then sets the tree's tooltip again
    /// with the same text as in the constructor.
    /// </summary>
    private void ExplorerControl_MouseHover(object sender, System.EventArgs e)
    {
        string toolTipText = string.Empty;
        toolTipText += "1st Level is a folder. Like:  website";
        toolTipText += " or a note folder like: view.";

        // clear all
        this.toolTip.RemoveAll();
        this.toolTip.SetToolTip(this.treeViewSources.GetTree(), toolTipText);
    }
    #endregion

    #region Events

    /// <summary>
    /// Subscription methods for the three private events; removing a handler that was never added
    /// leaves the delegate unchanged.
    /// </summary>
    internal void AddOperationStartingHandler(System.EventHandler handler)
    {
        operationStarting += handler;
    }

    internal void RemoveOperationStartingHandler(System.EventHandler handler)
    {
        operationStarting -= handler;
    }

    internal void AddOperationCompletedHandler(System.EventHandler handler)
    {
        operationCompleted += handler;
    }

    internal void RemoveOperationCompletedHandler(System.EventHandler handler)
    {
        operationCompleted -= handler;
    }

    internal void AddContentChangedHandler(System.EventHandler handler)
    {
        contentChanged += handler;
    }

    internal void RemoveContentChangedHandler(System.EventHandler handler)
    {
        contentChanged -= handler;
    }

    internal IconSource GetIconSource()
    {
        return iconSource;
    }

    /// <summary>
    /// Stores the source and applies it at once, so the group image in the tree changes
    /// immediately.
    /// </summary>
    internal void SetIconSource(IconSource source)
    {
        iconSource = source;
        ApplyIconSource(iconSource);
    }

    #endregion

    /// <summary>
    /// Returns the tree's root node, not the current selection; GetNodeExpanded, SetNodeExpanded,
    /// the node-text pair and ResetSelection all act on that root.
    /// </summary>
    internal TreeNode GetSelectedNode()
    {
        return treeViewSources.GetRootNode();
    }

    /// <summary>
    /// Re-reads the table from the tree each time, so edits made through the tree are included in
    /// the returned table.
    /// </summary>
    internal System.Data.DataTable GetDataTable()
    {
        this.dataTable = this.treeViewSources.GetNodesTable();
        return dataTable;
    }

    /// <summary>
    /// The selection is reset to a collapsed root before the new table is loaded. EndUpdate runs in
    /// finally so the tree is not left frozen if loading throws.
    /// </summary>
    internal void SetDataTable(System.Data.DataTable dataTable)
    {
        this.dataTable = dataTable;
        try
        {
            ResetSelection();
            this.treeViewSources.GetTree().BeginUpdate();

            this.treeViewSources.SetNodesTable(this.dataTable);
            // Expands the tree from the root according to the new table; ExplorerControl_Load
            // repeats this for a table set before the control loaded.
            this.treeViewSources.ExpandFromTable(GetSelectedNode(), this.dataTable);
        }
        finally
        {
            this.treeViewSources.GetTree().EndUpdate();
        }
    }

    internal string GetSelectedPath()
    {
        selectedPath = this.treeViewSources.GetSelectedNodeName();
        return selectedPath;
    }

    /// <summary>
    /// Precondition: the key must match a node, because the node that CaptureSelectedNode returns
    /// is scrolled into view with no null check.
    /// </summary>
    internal void SetSelectedPath(string path)
    {
        selectedPath = path;
        this.treeViewSources.SelectByKey(selectedPath);
        TreeNode tn = this.treeViewSources.CaptureSelectedNode();
        tn.EnsureVisible();
    }

    internal bool GetNodeExpanded()
    {
        nodeExpanded = GetSelectedNode().IsExpanded;
        return nodeExpanded;
    }

    /// <summary>
    /// True expands the root node and false collapses it; the flag is cached either way.
    /// </summary>
    internal void SetNodeExpanded(bool expanded)
    {
        nodeExpanded = expanded;
        if( nodeExpanded )
        {
            GetSelectedNode().Expand();
            return;
        }
        GetSelectedNode().Collapse();
    }

    internal string GetSelectedNodeText()
    {
        selectedNodeText = GetSelectedNode().Text;
        return selectedNodeText;
    }

    internal void SetSelectedNodeText(string text)
    {
        selectedNodeText = text;
        GetSelectedNode().Text = selectedNodeText;
    }

    internal int GetLeftPanelWidth()
    {
        leftPanelWidth = panelLeft.Width;
        return leftPanelWidth;
    }

    internal void SetLeftPanelWidth(int width)
    {
        leftPanelWidth = width;
        panelLeft.Width = leftPanelWidth;
    }

    internal System.Drawing.Font GetDetailFont()
    {
        detailFont = infoPanel.GetRichTextBox().Font;
        return detailFont;
    }

    internal void SetDetailFont(System.Drawing.Font font)
    {
        detailFont = font;
        this.infoPanel.GetRichTextBox().Font = detailFont;
    }

    internal System.Drawing.Font GetSecondaryFont()
    {
        secondaryFont = this.infoPanel.GetSecondaryTextBox().Font;
        return secondaryFont;
    }

    internal void SetSecondaryFont(System.Drawing.Font font)
    {
        secondaryFont = font;
        this.infoPanel.GetSecondaryTextBox().Font = secondaryFont;
    }

    internal System.Windows.Forms.TreeView GetTreeView()
    {
        return this.treeViewSources.GetTree();
    }

    internal TreeEditorControl GetTreeControl()
    {
        return treeViewSources;
    }

    internal System.Windows.Forms.Form GetOwnerForm()
    {
        return parentForm;
    }

    /// <summary>
    /// A new owner marks the form as not yet open; ExplorerControl_Load sets formIsOpen to true.
    /// </summary>
    internal void SetOwnerForm(System.Windows.Forms.Form form)
    {
        parentForm = form;
        formIsOpen = false;
    }

    internal bool IsReady()
    {
        return ready;
    }

    internal void SetReady(bool value)
    {
        ready = value;
    }

    internal bool IsOperationRunning()
    {
        return operationRunning;
    }

    internal void SetOperationRunning(bool value)
    {
        operationRunning = value;
    }

    public DetailSettings GetDetailSettings()
    {
        return detailSettings;
    }

    /// <summary>
    /// This setter and the three after it store the value and forward it to the info panel right
    /// away.
    /// </summary>
    public void SetDetailSettings(DetailSettings settings)
    {
        detailSettings = settings;
        this.infoPanel.SetDetailSettings(detailSettings);
    }

    public TreeToolWindow GetTreeToolWindow()
    {
        return treeToolWindow;
    }

    public void SetTreeToolWindow(TreeToolWindow value)
    {
        treeToolWindow = value;
        this.infoPanel.SetTreeToolWindow(treeToolWindow);
    }

    public int GetMaxTooltipLength()
    {
        return maxTooltipLength;
    }

    public void SetMaxTooltipLength(int value)
    {
        maxTooltipLength = value;
        this.infoPanel.SetMaxTooltipLength(maxTooltipLength);
    }

    public int GetMaxHistoryCount()
    {
        return maxHistoryCount;
    }

    public void SetMaxHistoryCount(int value)
    {
        maxHistoryCount = value;
        this.infoPanel.SetMaxHistoryCount(maxHistoryCount);
    }

    #region Methods

    internal void FocusTree()
    {
        this.treeViewSources.Focus();
    }

    /// <summary>
    /// Collapses the root, selects it, and sets the toolbar to the Root state: add and rename
    /// enabled, delete and move disabled.
    /// </summary>
    internal void ResetSelection()
    {
        SetNodeExpanded(false);
        this.treeViewSources.GetTree().SelectedNode = GetSelectedNode();
        UpdateToolbar(ToolbarState2.Root);
    }

    /// <summary>
    /// Removes the tree nodes whose keys are given, through RemoveNodesByKeys.
    /// </summary>
    internal void SetVisibleColumns(string[] keys)
    {
        this.treeViewSources.RemoveNodesByKeys(keys);
    }

    /// <summary>
    /// Clears the detail view by calling the info panel's RefreshHtmlPreview.
    /// </summary>
    internal void ClearDetailView()
    {
        this.infoPanel.RefreshHtmlPreview();
    }

    /// <summary>
    /// Selects the node for key and remembers it as the restore target, then adds one item per
    /// record while tree redraw is suspended. An empty array adds nothing but still runs the
    /// reselect.
    /// </summary>
    internal void ImportNodes(string key, RecordData[] records)
    {
        this.treeViewSources.SelectByKey(key);
        TreeNode selectedNode = this.treeViewSources.CaptureSelectedNode();
        try
        {
            this.treeViewSources.GetTree().BeginUpdate();
            for (int i = 0; i < records.Length; i++)
            {
                RecordData record = records[i];
                NodeKind kind = record.GetKind();
                string description = record.GetDescription();
                string author = record.GetAuthor();
                string location = record.GetLocation();
                string url = record.GetUrl();
                string title = record.GetTitle();
                // Each record's title, description, author, location, url and kind go to
                // AddItemAndSelect in that order, with the final flag set to false.
                this.treeViewSources.AddItemAndSelect(title, description, author, location, url, kind, false);
            }
            // Setting the selection to null first means restoring the remembered node counts as a
            // change of selection, so selection handlers run again for it.
            this.treeViewSources.GetTree().SelectedNode = null;
            this.treeViewSources.GetTree().SelectedNode = selectedNode;
        }
        finally
        {
            this.treeViewSources.GetTree().EndUpdate();
        }
    }

    #endregion

    #region Events

    /// <summary>
    /// Sets the running flag before raising, so handlers already see operationRunning as true; this
    /// control is passed as sender, not the original one.
    /// </summary>
    private void OnOperationStarting(object sender, System.EventArgs e)
    {
        operationRunning = true;
        if (this.operationStarting != null)
        {
            operationStarting(this, e);
        }
    }

    /// <summary>
    /// Clears the running flag before raising, so completion handlers see it as false.
    /// </summary>
    private void OnOperationCompleted(object sender, System.EventArgs e)
    {
        operationRunning = false;

        if (this.operationCompleted != null)
        {
            operationCompleted(this, e);
        }
    }

    /// <summary>
    /// Unlike the two events above, the original sender is passed on unchanged.
    /// </summary>
    private void OnContentChanged(object sender, System.EventArgs e)
    {
        if (this.contentChanged != null)
        {
            contentChanged(sender, e);
        }
    }

    /// <summary>
    /// Start and completion are always paired: the completion event and the cursor reset are in
    /// finally, so they also run when AddNewGroup throws.
    /// </summary>
    private void addGroup_Click(object sender, System.EventArgs e)
    {
        try
        {
            OnOperationStarting(this, e);
            this.Cursor = Cursors.WaitCursor;
            treeViewSources.AddNewGroup();
        }
        catch (System.Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = Cursors.Default;
            OnOperationCompleted(this, e);
        }
    }

    private void addItem_Click(object sender, System.EventArgs e)
    {
        try
        {
            OnOperationStarting(this, e);
            this.Cursor = Cursors.WaitCursor;

            string name = string.Empty;
            string portal = string.Empty;
            using (InputDialog linkForm = new InputDialog())
            {
                // Cancel returns early, but the finally block still restores the cursor and raises
                // the completion event.
                if (System.Windows.Forms.DialogResult.Cancel == linkForm.ShowDialog(this))
                {
                    return;
                }
                name = linkForm.GetName();
                portal = linkForm.GetPortal();
            }

            // An empty name becomes "thePost", so the new node never has an empty label.
            if (name.Length ==0)
            {
                name = "thePost";
            }

            // The new node is of kind Text; the portal string from the dialog is its second value
            // and the other three values are empty.
            this.treeViewSources.AddItem(name, portal, string.Empty, string.Empty, string.Empty, NodeKind.Text);

        }
        catch (System.Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
            OnOperationCompleted(this, e);
        }
    }

    /// <summary>
    /// Also reached through item activation, so double-activating an item raises the same start and
    /// completion events as the Edit command.
    /// </summary>
    private void rename_Click(object sender, System.EventArgs e)
    {
        try
        {
            OnOperationStarting(this, e);
            this.Cursor = Cursors.WaitCursor;

            this.treeViewSources.RenameSelected();
        }
        catch (System.Exception eX)
        {
            AppUtilities.ShowError(this, eX);
        }
        finally
        {
            this.Cursor = Cursors.Default;
            OnOperationCompleted(this, e);
        }
    }

    /// <summary>
    /// Delete and the two move handlers only switch the cursor and report errors; they raise
    /// neither operation event.
    /// </summary>
    private void delete_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            this.treeViewSources.DeleteSelected();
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

    private void moveUp_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            this.treeViewSources.MoveSelectedUp();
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

    private void moveDown_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            this.treeViewSources.MoveSelectedDown();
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

    #endregion

    #region Popup Menu Events

    #region contextMenuStrip_Opening

    /// <summary>
    /// Every copy entry and the transfer separator are first hidden and disabled, so nothing from
    /// the previous node remains when the menu is shown for another one.
    /// </summary>
    private void contextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
        try
        {
            // Clear the menu
            this.mnuCopyText.Visible = false;
            this.mnuCopyTextToClipboard.Visible = false;
            this.mnuCopyTextAndSend.Visible = false;
            this.mnuCopyText.Enabled = false;
            this.mnuCopyTextToClipboard.Enabled = false;
            this.mnuCopyTextAndSend.Enabled = false;

            this.mnuCopyImage.Visible = false;
            this.mnuCopyImageToClipboard.Visible = false;
            this.mnuCopyImageAndSend.Visible = false;
            this.mnuCopyImage.Enabled = false;
            this.mnuCopyImageToClipboard.Enabled = false;
            this.mnuCopyImageAndSend.Enabled = false;

            this.mnuTransferSeparator.Visible = false;

            TreeNode selectedNode = treeViewSources.CaptureSelectedNode();
            // With no selection, or a selection that is not a group, the copy entries stay hidden.
            // The menu still opens with its other entries, because e.Cancel is never set.
            if( selectedNode == null )
            {
                return;
            }

            if( false == treeViewSources.IsSelectedNodeGroup() )
            {
                return;
            }

            string contentsS = string.Empty;
            string textS = string.Empty;
            string linkS = string.Empty;
            string otherS = string.Empty;
            string imageS = string.Empty;
            NodeKind kind = NodeKind.None;

            // Reads the node's Tag into its parts; only the text and image parts decide which copy
            // submenus are shown.
            RecordHelper.ReadRecord(selectedNode.Tag, out contentsS, out textS, out linkS, out otherS, out imageS, out kind);

            // Non-empty text shows the Copy submenu. Non-empty image data shows Copy Image. The
            // separator appears if either one is shown.
            if( textS != null && 0 < textS.Length )
            {
                this.mnuCopyText.Visible = true;
                this.mnuCopyTextToClipboard.Visible = true;
                this.mnuCopyTextAndSend.Visible = true;
                this.mnuCopyText.Enabled = true;
                this.mnuCopyTextToClipboard.Enabled = true;
                this.mnuCopyTextAndSend.Enabled = true;

                this.mnuTransferSeparator.Visible = true;
            }

            if( imageS != null && 0 < imageS.Length )
            {
                this.mnuCopyImage.Visible = true;
                this.mnuCopyImageToClipboard.Visible = true;
                this.mnuCopyImageAndSend.Visible = true;
                this.mnuCopyImage.Enabled = true;
                this.mnuCopyImageToClipboard.Enabled = true;
                this.mnuCopyImageAndSend.Enabled = true;
                this.mnuTransferSeparator.Visible = true;
            }
        }
        catch (System.Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
    }
    #endregion
    private void mnuGoToSource_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
        }
        catch (System.Exception eX)
        {
            AppUtilities.ShowError(this, eX);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    private void copyTextToClipboard_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            CopySelectedText();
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
    /// The content-changed event is raised only when text was actually copied; a false result from
    /// CopySelectedText raises nothing.
    /// </summary>
    private void copyTextAndSend_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            bool copied = CopySelectedText();
            if (copied && this.contentChanged != null)
            {
                contentChanged(sender, e);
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

    private void copyImageToClipboard_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            CopySelectedImage();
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
    /// Same as the text version: the event is raised only when an image was decoded and placed on
    /// the clipboard.
    /// </summary>
    private void copyImageAndSend_Click(object sender, System.EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            bool copied = CopySelectedImage();
            if (copied && this.contentChanged != null)
            {
                contentChanged(sender, e);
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

    #endregion

    #region TreeViewSources events
    /// <summary>
    /// A table set before the control loaded is expanded here, once the control exists on screen;
    /// then the form is marked open.
    /// </summary>
    private void ExplorerControl_Load(object sender, System.EventArgs e)
    {
        if (dataTable != null)
        {
            treeViewSources.ExpandFromTable(GetSelectedNode(), dataTable);
        }
        formIsOpen = true;
    }

    private void treeViewSources_RootSelected(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            UpdateToolbar(ToolbarState2.Root);
        }
        catch (System.Exception eX)
        {
            AppUtilities.ShowError(this, eX);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// An item selection maps to ToolbarState2.Group, which enables add, delete and move.
    /// </summary>
    private void treeViewSources_ItemSelected(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            UpdateToolbar(ToolbarState2.Group);
        }
        catch (System.Exception eX)
        {
            AppUtilities.ShowError(this, eX);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// A group selection maps to ToolbarState2.Item, which disables both add commands but keeps
    /// delete and move, then shows the node's record in the info panel.
    /// </summary>
    private void treeViewSources_GroupSelected(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;

            #region Init global vars
            // The label is read before the Tag is split, and both are passed together to
            // ShowNodeContent.
            string strTmpText = e.Node.Text;

            string contentsS = string.Empty;
            string textS = string.Empty;
            string linkS = string.Empty;
            string otherS = string.Empty;
            string imageS = string.Empty;
            NodeKind kind = NodeKind.None;

            RecordHelper.ReadRecord(e.Node.Tag, out contentsS, out textS, out linkS, out otherS, out imageS, out kind);
            #endregion

            UpdateToolbar(ToolbarState2.Item);

            // The info panel is disabled while it loads the node's content and enabled again
            // afterwards.
            this.infoPanel.Enabled = false;
            this.infoPanel.ShowNodeContent(kind, textS, linkS, otherS, imageS, e.Node, strTmpText);
            this.infoPanel.Enabled = true;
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

    private void treeViewSources_NodeSelected(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            this.infoPanel.Enabled = false;
            // Fills the info panel with the children of the node that raised the event.
            this.infoPanel.LoadChildList(e.Node);
            this.infoPanel.Enabled = true;
        }
        catch (System.Exception eX)
        {
            AppUtilities.ShowError(this, eX);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    private void treeViewSources_GroupLabelEdited(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
        }
        catch (System.Exception eX)
        {
            AppUtilities.ShowError(this, eX);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    private void treeViewSources_ItemLabelEdited(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
        }
        catch (System.Exception eX)
        {
            AppUtilities.ShowError(this, eX);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Activating an item runs the full rename path, passing on the tree's sender and event args.
    /// </summary>
    private void treeViewSources_ItemActivated(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
        rename_Click(sender, e);
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Toolbar buttons and the matching menu entries use the same image keys. The two "and Send"
    /// copy entries get no image, and both "To Clipboard" entries share the Clipboard image.
    /// </summary>
    private void SetToolbarImages()
    {
        this.toolButtonAddGroup.Image = this.toolImages.Images["AddGroup"];
        this.toolButtonAddItem.Image = this.toolImages.Images["AddItem"];
        this.toolButtonRename.Image = this.toolImages.Images["Rename"];
        this.toolButtonDelete.Image = this.toolImages.Images["Delete"];
        this.toolButtonMoveUp.Image = this.toolImages.Images["MoveUp"];
        this.toolButtonMoveDown.Image = this.toolImages.Images["MoveDown"];

        this.mnuAddItem.Image = this.toolImages.Images["AddGroup"];
        this.mnuAddSubItem.Image = this.toolImages.Images["AddItem"];
        this.mnuEditItem.Image = this.toolImages.Images["Rename"];
        this.mnuDeleteItem.Image = this.toolImages.Images["Delete"];
        this.mnuMoveUp.Image = this.toolImages.Images["MoveUp"];
        this.mnuMoveDown.Image = this.toolImages.Images["MoveDown"];
        this.mnuGoToSource.Image = this.toolImages.Images["GoTo"];
        this.mnuCopyText.Image = this.toolImages.Images["treeUrl"];
        this.mnuCopyImage.Image = this.toolImages.Images["treeImgTxt"];
        this.mnuCopyTextToClipboard.Image = this.toolImages.Images["Clipboard"];
        this.mnuCopyImageToClipboard.Image = this.toolImages.Images["Clipboard"];
    }

    /// <summary>
    /// Sets the source on ImageCache, then removes the old group image and adds a new one under the
    /// same key. Removing first means only one entry carries the key, so lookups find the new
    /// image; RefreshImageKeys then updates the nodes that use it.
    /// </summary>
    private void ApplyIconSource(IconSource source)
    {
        ImageCache.SetIconSource(source);
        this.treeViewSources.GetImageList().Images.RemoveByKey(TreeEditorControl.GroupImageKey);
        IconLibrary library = new IconLibrary();
        System.Drawing.Image image = library.GetStateImage(source);
        this.treeViewSources.GetImageList().Images.Add(TreeEditorControl.GroupImageKey, image);
        this.treeViewSources.RefreshImageKeys();
    }

    private void UpdateToolbar(ToolbarState2 state)
    {
        // With no selection, every command except rename is disabled, including the already hidden
        // Go To Source. Rename and Edit are disabled too and the method returns before the state
        // is checked.
        if (this.treeViewSources.CaptureSelectedNode() == null)
        {
            toolButtonAddGroup.Enabled = false;
            toolButtonAddItem.Enabled = false;
            toolButtonRename.Enabled = false;
            toolButtonDelete.Enabled = false;
            toolButtonMoveUp.Enabled = false;
            toolButtonMoveDown.Enabled = false;
            mnuAddItem.Enabled = false;
            mnuAddSubItem.Enabled = false;
            mnuEditItem.Enabled = false;
            mnuDeleteItem.Enabled = false;
            mnuMoveUp.Enabled = false;
            mnuMoveDown.Enabled = false;
            mnuGoToSource.Enabled = false;
            return;
        }

        // Rename and Edit are enabled whenever a node is selected, whatever the state.
        toolButtonRename.Enabled = true;
        mnuEditItem.Enabled = true;

        // Root: add only, no delete or move. Group: everything enabled. Item: delete and move
        // only. A state value with no case leaves the add, delete and move commands as they were.
        switch (state)
        {
            case ToolbarState2.Root:
                toolButtonAddGroup.Enabled = true;
                toolButtonAddItem.Enabled = true;
                toolButtonDelete.Enabled = false;
                toolButtonMoveUp.Enabled = false;
                toolButtonMoveDown.Enabled = false;
                mnuAddItem.Enabled = true;
                mnuAddSubItem.Enabled = true;
                mnuDeleteItem.Enabled = false;
                mnuMoveUp.Enabled = false;
                mnuMoveDown.Enabled = false;
                break;
            case ToolbarState2.Group:
                toolButtonAddGroup.Enabled = true;
                toolButtonAddItem.Enabled = true;
                toolButtonDelete.Enabled = true;
                toolButtonMoveUp.Enabled = true;
                toolButtonMoveDown.Enabled = true;
                mnuAddItem.Enabled = true;
                mnuAddSubItem.Enabled = true;
                mnuDeleteItem.Enabled = true;
                mnuMoveUp.Enabled = true;
                mnuMoveDown.Enabled = true;
                break;
            case ToolbarState2.Item:
                toolButtonAddGroup.Enabled = false;
                toolButtonAddItem.Enabled = false;
                toolButtonDelete.Enabled = true;
                toolButtonMoveUp.Enabled = true;
                toolButtonMoveDown.Enabled = true;
                mnuAddItem.Enabled = false;
                mnuAddSubItem.Enabled = false;
                mnuDeleteItem.Enabled = true;
                mnuMoveUp.Enabled = true;
                mnuMoveDown.Enabled = true;
                break;
        }
    }

    /// <summary>
    /// Returns false for no selection, a non-group node, or empty text, so callers raise
    /// content-changed only after a real copy; the length check also keeps an empty string away
    /// from Clipboard.SetText.
    /// </summary>
    private bool CopySelectedText()
    {
        TreeNode selectedNode = treeViewSources.CaptureSelectedNode();
        if (selectedNode == null)
        {
            return false;
        }

        if (false == treeViewSources.IsSelectedNodeGroup())
        {
            return false;
        }

        string contentsS = string.Empty;
        string textS = string.Empty;
        string linkS = string.Empty;
        string otherS = string.Empty;
        string imageS = string.Empty;
        NodeKind kind = NodeKind.None;

        RecordHelper.ReadRecord(selectedNode.Tag, out contentsS, out textS, out linkS, out otherS, out imageS, out kind);

        if (textS != null && 0 < textS.Length)
        {
            System.Windows.Forms.Clipboard.SetText(textS);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same checks as CopySelectedText, then decodes the node's image data from Base64 before
    /// placing it on the clipboard.
    /// </summary>
    private bool CopySelectedImage()
    {
        TreeNode selectedNode = treeViewSources.CaptureSelectedNode();
        if (selectedNode == null)
        {
            return false;
        }

        if (false == treeViewSources.IsSelectedNodeGroup())
        {
            return false;
        }

        string contentsS = string.Empty;
        string textS = string.Empty;
        string linkS = string.Empty;
        string otherS = string.Empty;
        string imageS = string.Empty;
        NodeKind kind = NodeKind.None;

        RecordHelper.ReadRecord(selectedNode.Tag, out contentsS, out textS, out linkS, out otherS, out imageS, out kind);

        if (imageS != null && 0 < imageS.Length)
        {
            System.Drawing.Image image = null;
            // A decoding failure is swallowed and leaves image null, so bad image data makes the
            // method return false instead of showing an error.
            try
            {
                image = AppUtilities.Base64ToImage(imageS);
            }
            catch
            {
            }

            if (image != null)
            {
                System.Windows.Forms.Clipboard.SetImage(image);
                return true;
            }
        }
        return false;
    }

    #endregion

    #endregion
}
