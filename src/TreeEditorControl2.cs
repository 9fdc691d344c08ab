/*
 * A user control that puts a toolbar and a context menu around a DataTreeControl so a user can
 * edit a tree of groups and tables held in a DataTable. Toolbar buttons and their matching menu
 * items share one set of click handlers. Each handler asks the tree, a picker dialog or a file to
 * make the edit, and raises the changed callback once the edit has taken place. Selection events
 * from the tree pick one of three toolbar states, which enable or disable the commands. The host
 * subscribes to the starting, finished and changed callbacks, loads data with SetDataTable and
 * reads it back with GetDataTable. Export and file import copy nodes through a temporary
 * DataTreeControl that converts between nodes and DataSet tables.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

public sealed class TreeEditorControl2:UserControl
{
	IContainer components;
	Panel panel;
	DataTreeControl tree;
	ToolStrip toolStrip;
	ToolStripSeparator toolStripSeparator1;
	ToolStripButton addGroupButton;
	ToolStripButton addTableButton;
	ToolStripSeparator toolStripSeparator2;
	ToolStripButton deleteButton;
	ToolStripSeparator toolStripSeparator3;
	ToolStripButton moveUpButton;
	ToolStripButton moveDownButton;
	ImageList treeImageList;
	ContextMenuStrip contextMenu;
	ToolStripMenuItem addGroupMenuItem;
	ToolStripMenuItem addTableMenuItem;
	ToolStripSeparator menuSeparator1;
	ToolStripMenuItem deleteMenuItem;
	ToolStripSeparator menuSeparator2;
	ToolStripMenuItem moveUpMenuItem;
	ToolStripMenuItem moveDownMenuItem;
	ImageList buttonImageList;
	ToolStripButton renameButton;
	ToolStripMenuItem renameMenuItem;
	ToolStripSeparator menuSeparator3;
	ToolStripMenuItem extraMenuItem;
	ToolStripButton editTableButton;
	ToolStripMenuItem editTableMenuItem;
	ToolStripSeparator toolStripSeparator4;
	ToolStripButton importButton;
	ToolStripButton moveToButton;
	ToolStripButton importFileButton;
	ToolStripButton exportButton;
	PrintSettings printSettings;
	/// <summary>
	/// Multicast callbacks for the host. They are changed only by the compare-and-swap loops in the
	/// Add and Remove methods, and are null while nothing is subscribed.
	/// </summary>
	EventHandler starting = null;
	EventHandler finished = null;
	EventHandler changed = null;
	/// <summary>
	/// Cached values. Each getter below reads the live control again before returning, so a field
	/// holds the last value got or set, not a value kept in step with the control.
	/// </summary>
	DataTable dataTable;
	string selectedPath;
	bool rootExpanded;
	string rootText;
	int panelWidth;
	/// <summary>
	/// Supplied by the host through SetProgressBar. While it is null, OnRowsImported does nothing.
	/// </summary>
	ProgressBar progressBar;

	public TreeEditorControl2()
	{
		this.SetStyle(ControlStyles.ResizeRedraw,true);
		InitializeComponent();
		// Dock Fill is set after InitializeComponent and overrides the fixed location and size the
		// designer code gives the panel and the tree.
		panel.Dock=DockStyle.Fill;
		tree.Dock=DockStyle.Fill;
		tree.ContextMenuStrip=contextMenu;
		tree.SetDefaultFolderName(StringTable.GetString(23810046));
		tree.SetDefaultTableName(StringTable.GetString(23790722));
		tree.SetImageList(treeImageList);
		// In-place label editing is turned off, so renames start only from the rename command or
		// from activating an item.
		tree.GetTreeView().LabelEdit=false;
		tree.SetDragMode(DragMode.copy);
		// A button and its menu item point to the same handler, so both behave the same way. The
		// move-to, import, export and file-import buttons have no menu item.
		addGroupButton.Click+=new EventHandler(AddGroup_Click);
		addTableButton.Click+=new EventHandler(AddTable_Click);
		editTableButton.Click+=new EventHandler(EditTable_Click);
		renameButton.Click+=new EventHandler(Rename_Click);
		deleteButton.Click+=new EventHandler(Delete_Click);
		moveUpButton.Click+=new EventHandler(MoveUp_Click);
		moveDownButton.Click+=new EventHandler(MoveDown_Click);
		moveToButton.Click+=new EventHandler(MoveTo_Click);
		importButton.Click+=new EventHandler(Import_Click);
		exportButton.Click+=new EventHandler(Export_Click);
		importFileButton.Click+=new EventHandler(ImportFile_Click);
		addGroupMenuItem.Click+=new EventHandler(AddGroup_Click);
		addTableMenuItem.Click+=new EventHandler(AddTable_Click);
		editTableMenuItem.Click+=new EventHandler(EditTable_Click);
		renameMenuItem.Click+=new EventHandler(Rename_Click);
		deleteMenuItem.Click+=new EventHandler(Delete_Click);
		moveUpMenuItem.Click+=new EventHandler(MoveUp_Click);
		moveDownMenuItem.Click+=new EventHandler(MoveDown_Click);
		// The extra item is taken out of the menu and is also disabled and hidden, so it is never
		// shown.
		contextMenu.Items.Remove(extraMenuItem);
		// Mono registers a menu item's shortcut keys only when the item is inserted with them already set.
		contextMenu.Items.Insert(contextMenu.Items.IndexOf(moveUpMenuItem),moveUpMenuItem);
		contextMenu.Items.Insert(contextMenu.Items.IndexOf(moveDownMenuItem),moveDownMenuItem);
		extraMenuItem.Enabled=false;
		extraMenuItem.Visible=false;
		menuSeparator3.Visible=false;
		// Tree events are routed here. Selection events set the toolbar state, and label edits and
		// drops raise changed.
		tree.SubscribeRootSelected(new TreeViewEventHandler(OnRootSelected));
		tree.SubscribeChildSelected(new TreeViewEventHandler(OnChildSelected));
		tree.SubscribeTableSelected(new TreeViewEventHandler(OnTableSelected));
		tree.SubscribeGroupSelected(new TreeViewEventHandler(OnGroupSelected));
		tree.SubscribeTableLabelEdited(new NodeLabelEditEventHandler(OnTableLabelEdited));
		tree.SubscribeGroupLabelEdited(new NodeLabelEditEventHandler(OnGroupLabelEdited));
		tree.SubscribeItemActivated(new TreeViewEventHandler(OnItemActivated));
		tree.SubscribeItemDropped(new ResultHandler(OnItemDropped));
		Load+=new EventHandler(TreeEditorControl2_Load);
		// Replaces the button images loaded from resources in InitializeComponent with images
		// looked up by key in buttonImageList.
		ApplyButtonImages();
		printSettings=new PrintSettings();
		// Each rows-imported event from the tree advances the host's progress bar by one step.
		tree.SubscribeRowsImported(new EventHandler(OnRowsImported));
	}

	protected override void Dispose(bool disposing)
	{
		if(disposing&&components!=null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the child controls and lays them out while layout is suspended, so nothing is
	/// arranged until every property is set. Names, texts and resource keys come from StringTable
	/// by numeric id. The order of the arrays passed to AddRange sets the order of the toolbar
	/// buttons and menu items.
	/// </summary>
	void InitializeComponent()
	{
		components=new Container();
		ComponentResourceManager resources=new ComponentResourceManager(typeof(TreeEditorControl2));
		panel=new Panel();
		toolStrip=new ToolStrip();
		toolStripSeparator1=new ToolStripSeparator();
		addGroupButton=new ToolStripButton();
		addTableButton=new ToolStripButton();
		editTableButton=new ToolStripButton();
		renameButton=new ToolStripButton();
		toolStripSeparator2=new ToolStripSeparator();
		deleteButton=new ToolStripButton();
		toolStripSeparator3=new ToolStripSeparator();
		moveUpButton=new ToolStripButton();
		moveDownButton=new ToolStripButton();
		moveToButton=new ToolStripButton();
		toolStripSeparator4=new ToolStripSeparator();
		importButton=new ToolStripButton();
		exportButton=new ToolStripButton();
		importFileButton=new ToolStripButton();
		treeImageList=new ImageList(components);
		contextMenu=new ContextMenuStrip(components);
		addGroupMenuItem=new ToolStripMenuItem();
		addTableMenuItem=new ToolStripMenuItem();
		editTableMenuItem=new ToolStripMenuItem();
		renameMenuItem=new ToolStripMenuItem();
		menuSeparator1=new ToolStripSeparator();
		deleteMenuItem=new ToolStripMenuItem();
		menuSeparator2=new ToolStripSeparator();
		moveUpMenuItem=new ToolStripMenuItem();
		moveDownMenuItem=new ToolStripMenuItem();
		menuSeparator3=new ToolStripSeparator();
		extraMenuItem=new ToolStripMenuItem();
		buttonImageList=new ImageList(components);
		tree=new DataTreeControl();
		panel.SuspendLayout();
		toolStrip.SuspendLayout();
		contextMenu.SuspendLayout();
		this.SuspendLayout();
		panel.Controls.Add(tree);
		panel.Controls.Add(toolStrip);
		panel.Location=new System.Drawing.Point(0,0);
		panel.Name=StringTable.GetString(23806552);
		panel.Size=new System.Drawing.Size(356,192);
		panel.TabIndex=1;
		toolStrip.GripStyle=ToolStripGripStyle.Hidden;
		ToolStripItemCollection toolStripItems=toolStrip.Items;
		ToolStripItem[] toolItems=new ToolStripItem[] { toolStripSeparator1, addGroupButton, addTableButton, editTableButton, renameButton, toolStripSeparator2, deleteButton, toolStripSeparator3, moveUpButton, moveDownButton, moveToButton, toolStripSeparator4, importButton, exportButton, importFileButton };
		toolStripItems.AddRange(toolItems);
		toolStrip.Location=new System.Drawing.Point(0,0);
		toolStrip.Name=StringTable.GetString(23806897);
		toolStrip.Size=new System.Drawing.Size(356,25);
		toolStrip.TabIndex=1;
		toolStrip.Text=StringTable.GetString(23806873);
		toolStripSeparator1.Name=StringTable.GetString(23806858);
		toolStripSeparator1.Size=new System.Drawing.Size(6,25);
		addGroupButton.DisplayStyle=ToolStripItemDisplayStyle.Image;
		addGroupButton.Image=(Image)resources.GetObject(StringTable.GetString(23806956));
		addGroupButton.ImageTransparentColor=System.Drawing.Color.Magenta;
		addGroupButton.Name=StringTable.GetString(23806928);
		addGroupButton.Size=new System.Drawing.Size(23,22);
		addGroupButton.Text=StringTable.GetString(23806782);
		addTableButton.DisplayStyle=ToolStripItemDisplayStyle.Image;
		addTableButton.Image=(Image)resources.GetObject(StringTable.GetString(23806757));
		addTableButton.ImageTransparentColor=System.Drawing.Color.Magenta;
		addTableButton.Name=StringTable.GetString(23806733);
		addTableButton.Size=new System.Drawing.Size(23,22);
		addTableButton.Text=StringTable.GetString(23819530);
		editTableButton.DisplayStyle=ToolStripItemDisplayStyle.Image;
		editTableButton.Image=(Image)resources.GetObject(StringTable.GetString(23802890));
		editTableButton.ImageTransparentColor=System.Drawing.Color.Magenta;
		editTableButton.Name=StringTable.GetString(23802991);
		editTableButton.Size=new System.Drawing.Size(23,22);
		editTableButton.Text=StringTable.GetString(23819637);
		renameButton.DisplayStyle=ToolStripItemDisplayStyle.Image;
		renameButton.Image=(Image)resources.GetObject(StringTable.GetString(23806847));
		renameButton.ImageTransparentColor=System.Drawing.Color.Magenta;
		renameButton.Name=StringTable.GetString(23806816);
		renameButton.Size=new System.Drawing.Size(23,22);
		renameButton.Text=StringTable.GetString(23806803);
		toolStripSeparator2.Name=StringTable.GetString(23806140);
		toolStripSeparator2.Size=new System.Drawing.Size(6,25);
		deleteButton.DisplayStyle=ToolStripItemDisplayStyle.Image;
		deleteButton.Image=(Image)resources.GetObject(StringTable.GetString(23806110));
		deleteButton.ImageTransparentColor=System.Drawing.Color.Magenta;
		deleteButton.Name=StringTable.GetString(23806085);
		deleteButton.Size=new System.Drawing.Size(23,22);
		deleteButton.Text=StringTable.GetString(23806198);
		toolStripSeparator3.Name=StringTable.GetString(23806185);
		toolStripSeparator3.Size=new System.Drawing.Size(6,25);
		moveUpButton.DisplayStyle=ToolStripItemDisplayStyle.Image;
		moveUpButton.Image=(Image)resources.GetObject(StringTable.GetString(23806155));
		moveUpButton.ImageTransparentColor=System.Drawing.Color.Magenta;
		moveUpButton.Name=StringTable.GetString(23806006);
		moveUpButton.Size=new System.Drawing.Size(23,22);
		moveUpButton.Text=StringTable.GetString(23805995);
		moveDownButton.DisplayStyle=ToolStripItemDisplayStyle.Image;
		moveDownButton.Image=(Image)resources.GetObject(StringTable.GetString(23805978));
		moveDownButton.ImageTransparentColor=System.Drawing.Color.Magenta;
		moveDownButton.Name=StringTable.GetString(23805959);
		moveDownButton.Size=new System.Drawing.Size(23,22);
		moveDownButton.Text=StringTable.GetString(23806070);
		moveToButton.DisplayStyle=ToolStripItemDisplayStyle.Image;
		moveToButton.Image=(Image)resources.GetObject(StringTable.GetString(23802966));
		moveToButton.ImageTransparentColor=System.Drawing.Color.Magenta;
		moveToButton.Name=StringTable.GetString(23803323);
		moveToButton.Size=new System.Drawing.Size(23,22);
		moveToButton.Text=StringTable.GetString(23803298);
		toolStripSeparator4.Name=StringTable.GetString(23807627);
		toolStripSeparator4.Size=new System.Drawing.Size(6,25);
		importButton.DisplayStyle=ToolStripItemDisplayStyle.Image;
		importButton.Image=(Image)resources.GetObject(StringTable.GetString(23803273));
		importButton.ImageTransparentColor=System.Drawing.Color.Magenta;
		importButton.Name=StringTable.GetString(23803372);
		importButton.Size=new System.Drawing.Size(23,22);
		importButton.Text=StringTable.GetString(23791457);
		exportButton.DisplayStyle=ToolStripItemDisplayStyle.Image;
		exportButton.Image=(Image)resources.GetObject(StringTable.GetString(23803353));
		exportButton.ImageTransparentColor=System.Drawing.Color.Magenta;
		exportButton.Name=StringTable.GetString(23803330);
		exportButton.Size=new System.Drawing.Size(23,22);
		exportButton.Text=StringTable.GetString(23792027);
		importFileButton.DisplayStyle=ToolStripItemDisplayStyle.Image;
		importFileButton.Image=(Image)resources.GetObject(StringTable.GetString(23803181));
		importFileButton.ImageTransparentColor=System.Drawing.Color.Magenta;
		importFileButton.Name=StringTable.GetString(23803158);
		importFileButton.Size=new System.Drawing.Size(23,22);
		importFileButton.Text=StringTable.GetString(23820328);
		treeImageList.ImageStream=(ImageListStreamer)resources.GetObject(StringTable.GetString(23809775));
		treeImageList.TransparentColor=System.Drawing.Color.Transparent;
		treeImageList.Images.SetKeyName(0,StringTable.GetString(23809747));
		treeImageList.Images.SetKeyName(1,StringTable.GetString(23809734));
		treeImageList.Images.SetKeyName(2,StringTable.GetString(23819543));
		ToolStripItemCollection menuItems=contextMenu.Items;
		ToolStripItem[] menuItemArray=new ToolStripItem[] { addGroupMenuItem, addTableMenuItem, editTableMenuItem, renameMenuItem, menuSeparator1, deleteMenuItem, menuSeparator2, moveUpMenuItem, moveDownMenuItem, menuSeparator3, extraMenuItem };
		menuItems.AddRange(menuItemArray);
		contextMenu.Name=StringTable.GetString(23809810);
		contextMenu.Size=new System.Drawing.Size(192,198);
		addGroupMenuItem.Name=StringTable.GetString(23809905);
		addGroupMenuItem.Size=new System.Drawing.Size(191,22);
		addGroupMenuItem.Text=StringTable.GetString(23809887);
		addTableMenuItem.Name=StringTable.GetString(23809204);
		addTableMenuItem.Size=new System.Drawing.Size(191,22);
		addTableMenuItem.Text=StringTable.GetString(23803137);
		editTableMenuItem.Name=StringTable.GetString(23803234);
		editTableMenuItem.Size=new System.Drawing.Size(191,22);
		editTableMenuItem.Text=StringTable.GetString(23803209);
		renameMenuItem.Name=StringTable.GetString(23809153);
		renameMenuItem.Size=new System.Drawing.Size(191,22);
		renameMenuItem.Text=StringTable.GetString(23809260);
		menuSeparator1.Name=StringTable.GetString(23809235);
		menuSeparator1.Size=new System.Drawing.Size(188,6);
		deleteMenuItem.Name=StringTable.GetString(23809077);
		deleteMenuItem.ShortcutKeyDisplayString=StringTable.GetString(23809062);
		deleteMenuItem.Size=new System.Drawing.Size(191,22);
		deleteMenuItem.Text=StringTable.GetString(23809048);
		menuSeparator2.Name=StringTable.GetString(23809035);
		menuSeparator2.Size=new System.Drawing.Size(188,6);
		moveUpMenuItem.Name=StringTable.GetString(23809133);
		moveUpMenuItem.ShortcutKeys=Keys.Control|Keys.Up;
		moveUpMenuItem.Size=new System.Drawing.Size(191,22);
		moveUpMenuItem.Text=StringTable.GetString(23809122);
		moveDownMenuItem.Name=StringTable.GetString(23809097);
		moveDownMenuItem.ShortcutKeys=Keys.Control|Keys.Down;
		moveDownMenuItem.Size=new System.Drawing.Size(191,22);
		moveDownMenuItem.Text=StringTable.GetString(23809464);
		menuSeparator3.Name=StringTable.GetString(23809447);
		menuSeparator3.Size=new System.Drawing.Size(188,6);
		extraMenuItem.Name=StringTable.GetString(23809408);
		extraMenuItem.Size=new System.Drawing.Size(191,22);
		extraMenuItem.Text=StringTable.GetString(23809523);
		buttonImageList.ImageStream=(ImageListStreamer)resources.GetObject(StringTable.GetString(23806694));
		buttonImageList.TransparentColor=System.Drawing.Color.Transparent;
		buttonImageList.Images.SetKeyName(0,StringTable.GetString(23806662));
		buttonImageList.Images.SetKeyName(1,StringTable.GetString(23806502));
		buttonImageList.Images.SetKeyName(2,StringTable.GetString(23806476));
		buttonImageList.Images.SetKeyName(3,StringTable.GetString(23806491));
		buttonImageList.Images.SetKeyName(4,StringTable.GetString(23806512));
		buttonImageList.Images.SetKeyName(5,StringTable.GetString(23806471));
		buttonImageList.Images.SetKeyName(6,StringTable.GetString(23806582));
		buttonImageList.Images.SetKeyName(7,StringTable.GetString(23841450));
		buttonImageList.Images.SetKeyName(8,StringTable.GetString(23841429));
		buttonImageList.Images.SetKeyName(9,StringTable.GetString(23841414));
		buttonImageList.Images.SetKeyName(10,StringTable.GetString(23841521));
		buttonImageList.Images.SetKeyName(11,StringTable.GetString(23841506));
		buttonImageList.Images.SetKeyName(12,StringTable.GetString(23841491));
		buttonImageList.Images.SetKeyName(13,StringTable.GetString(23841474));
		tree.SetDataTable(null);
		tree.SetIsInitialized(false);
		tree.SetIsRootSelected(false);
		tree.Location=new System.Drawing.Point(8,32);
		tree.Name=StringTable.GetString(23806538);
		tree.Size=new System.Drawing.Size(104,100);
		tree.TabIndex=2;
		this.AutoScaleDimensions=new System.Drawing.SizeF(6f,12f);
		this.AutoScaleMode=AutoScaleMode.Font;
		this.Controls.Add(panel);
		this.Name=StringTable.GetString(23841329);
		this.Size=new System.Drawing.Size(392,214);
		panel.ResumeLayout(false);
		panel.PerformLayout();
		toolStrip.ResumeLayout(false);
		toolStrip.PerformLayout();
		contextMenu.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	/// <summary>
	/// Adds a handler without a lock. It combines the handler with the delegate it read and stores
	/// the result only if the field still holds that delegate. If another thread changed the field
	/// in between, CompareExchange returns the newer value, and the loop combines again with that
	/// value.
	/// </summary>
	internal void AddStarting(EventHandler handler)
	{
		EventHandler current=starting;
		EventHandler previous;
		do
		{
			previous=current;
			EventHandler combined=(EventHandler)Delegate.Combine(previous,handler);
			current=Interlocked.CompareExchange(ref starting,combined,previous);
		}
		while(current!=previous);
	}

	/// <summary>
	/// Removes a handler with the same retry loop. Delegate.Remove returns null once the last
	/// handler is gone, which makes OnStarting skip the call. Removing a handler that is not in the
	/// list leaves the list unchanged.
	/// </summary>
	internal void RemoveStarting(EventHandler handler)
	{
		EventHandler current=starting;
		EventHandler previous;
		do
		{
			previous=current;
			EventHandler remaining=(EventHandler)Delegate.Remove(previous,handler);
			current=Interlocked.CompareExchange(ref starting,remaining,previous);
		}
		while(current!=previous);
	}

	/// <summary>
	/// The same lock-free add as AddStarting, applied to the finished callback.
	/// </summary>
	internal void AddFinished(EventHandler handler)
	{
		EventHandler current=finished;
		EventHandler previous;
		do
		{
			previous=current;
			EventHandler combined=(EventHandler)Delegate.Combine(previous,handler);
			current=Interlocked.CompareExchange(ref finished,combined,previous);
		}
		while(current!=previous);
	}

	internal void RemoveFinished(EventHandler handler)
	{
		EventHandler current=finished;
		EventHandler previous;
		do
		{
			previous=current;
			EventHandler remaining=(EventHandler)Delegate.Remove(previous,handler);
			current=Interlocked.CompareExchange(ref finished,remaining,previous);
		}
		while(current!=previous);
	}

	/// <summary>
	/// The same lock-free add as AddStarting, applied to the changed callback.
	/// </summary>
	internal void AddChanged(EventHandler handler)
	{
		EventHandler current=changed;
		EventHandler previous;
		do
		{
			previous=current;
			EventHandler combined=(EventHandler)Delegate.Combine(previous,handler);
			current=Interlocked.CompareExchange(ref changed,combined,previous);
		}
		while(current!=previous);
	}

	internal void RemoveChanged(EventHandler handler)
	{
		EventHandler current=changed;
		EventHandler previous;
		do
		{
			previous=current;
			EventHandler remaining=(EventHandler)Delegate.Remove(previous,handler);
			current=Interlocked.CompareExchange(ref changed,remaining,previous);
		}
		while(current!=previous);
	}

    internal TreeNode GetRootNode() {
        return tree.GetRootNode();
    }

	/// <summary>
	/// Reads the table from the tree on every call, so edits made in the tree appear in the
	/// returned table.
	/// </summary>
	internal DataTable GetDataTable()
	{
		dataTable=tree.GetDataTable();
		return dataTable;
	}

	/// <summary>
	/// Resets the selection first, then loads the table while drawing is suspended. EndUpdate is in
	/// the finally block, so the tree view starts drawing again even if loading throws.
	/// </summary>
	internal void SetDataTable(DataTable table)
	{
		dataTable=table;
		try
		{
			ResetSelection();
			tree.GetTreeView().BeginUpdate();
			tree.SetDataTable(dataTable);
			tree.ApplyExpandedState(GetRootNode(),dataTable);
		}
		finally
		{
			tree.GetTreeView().EndUpdate();
		}
	}

	internal string GetSelectedPath()
	{
		selectedPath=tree.GetSelectedNodeKey();
		return selectedPath;
	}

	/// <summary>
	/// Selects the node whose key matches, then calls EnsureVisible on the tree's last selected
	/// node, which expands its ancestors and scrolls it into view.
	/// </summary>
	internal void SelectPath(string path)
	{
		selectedPath=path;
		tree.SelectNodeByKey(selectedPath);
		TreeNode node=tree.GetLastSelectedNode();
		node.EnsureVisible();
	}

	internal bool IsRootExpanded()
	{
		rootExpanded=GetRootNode().IsExpanded;
		return rootExpanded;
	}

	/// <summary>
	/// Expands or collapses only the root node itself.
	/// </summary>
	internal void SetRootExpanded(bool expanded)
	{
		rootExpanded=expanded;
		if(rootExpanded)
		{
			GetRootNode().Expand();
		}
		else
		{
			GetRootNode().Collapse();
		}
	}

	internal string GetRootText()
	{
		rootText=GetRootNode().Text;
		return rootText;
	}

	internal void SetRootText(string text)
	{
		rootText=text;
		GetRootNode().Text=rootText;
	}

	internal int GetPanelWidth()
	{
		panelWidth=panel.Width;
		return panelWidth;
	}

	internal void SetPanelWidth(int width)
	{
		panelWidth=width;
		panel.Width=panelWidth;
	}

	internal DataTreeControl GetTree()
	{
		return tree;
	}

    internal TreeView GetTreeView() {
        return tree.GetTreeView();
    }

	internal ProgressBar GetProgressBar()
	{
		return progressBar;
	}

	internal void SetProgressBar(ProgressBar bar)
	{
		progressBar=bar;
	}

	internal void FocusTree()
	{
		tree.Focus();
	}

	/// <summary>
	/// Collapses the root, selects it and puts the toolbar in the Root state. If the tree still
	/// reports no selected node, UpdateToolbarState disables every command instead.
	/// </summary>
	internal void ResetSelection()
	{
		SetRootExpanded(false);
		tree.GetTreeView().SelectedNode=GetRootNode();
		UpdateToolbarState(ToolbarState2.Root);
	}

    /// <summary>
    /// Passes the given keys straight to tree.RemoveNodesByKeys.
    /// </summary>
    internal void SetPaths(string[] paths) {
        tree.RemoveNodesByKeys(paths);
    }

	/// <summary>
	/// Applies the expanded state again once the control has loaded, for a table that was set
	/// before loading.
	/// </summary>
	void TreeEditorControl2_Load(object sender,EventArgs e)
	{
		if(dataTable!=null)
		{
			tree.ApplyExpandedState(GetRootNode(),dataTable);
		}
	}

	/// <summary>
	/// Pattern shared by the add, edit-table and rename handlers: starting is raised before the
	/// edit and finished is raised in finally, so the two always come as a pair, even after an
	/// error. Changed is raised only when the tree returns true.
	/// </summary>
	void AddGroup_Click(object sender,EventArgs e)
	{
		try
		{
			OnStarting();
			this.Cursor=Cursors.WaitCursor;
			if(tree.AddGroup())
			{
				OnChanged();
			}
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
			OnFinished();
		}
	}

	void AddTable_Click(object sender,EventArgs e)
	{
		try
		{
			OnStarting();
			this.Cursor=Cursors.WaitCursor;
			if(tree.AddTable())
			{
				OnChanged();
			}
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
			OnFinished();
		}
	}

	void EditTable_Click(object sender,EventArgs e)
	{
		try
		{
			OnStarting();
			this.Cursor=Cursors.WaitCursor;
			if(tree.EditTable())
			{
				OnChanged();
			}
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
			OnFinished();
		}
	}

	void Rename_Click(object sender,EventArgs e)
	{
		try
		{
			OnStarting();
			this.Cursor=Cursors.WaitCursor;
			// The early return still runs the finally block, so the cursor is restored and
			// finished is raised.
			bool renamed=tree.RenameSelected();
			if(!renamed)
			{
				return;
			}
			OnChanged();
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
			OnFinished();
		}
	}

	/// <summary>
	/// Delete and the two move handlers raise only changed, never starting or finished.
	/// </summary>
	void Delete_Click(object sender,EventArgs e)
	{
		try
		{
			this.Cursor=Cursors.WaitCursor;
			if(tree.DeleteSelected())
			{
				OnChanged();
			}
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
		}
	}

	void MoveUp_Click(object sender,EventArgs e)
	{
		try
		{
			this.Cursor=Cursors.WaitCursor;
			if(tree.MoveSelectedUp())
			{
				OnChanged();
			}
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
		}
	}

	void MoveDown_Click(object sender,EventArgs e)
	{
		try
		{
			this.Cursor=Cursors.WaitCursor;
			if(tree.MoveSelectedDown())
			{
				OnChanged();
			}
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
		}
	}

	/// <summary>
	/// Moves the nodes chosen in the picker dialog under a target node. Returning on Cancel still
	/// runs both finally blocks, so the picker is disposed and the cursor restored.
	/// </summary>
	void MoveTo_Click(object sender,EventArgs e)
	{
		try
		{
			this.Cursor=Cursors.WaitCursor;
			TreeNode sourceNode=tree.GetLastSelectedNode();
			DataTable table=tree.GetDataTable();
			NodePickerDialog picker=new NodePickerDialog();
			try
			{
				picker.Title=tree.GetRootNode().Text;
				picker.SourceNode=sourceNode;
				picker.SourceData=table;
				if(DialogResult.Cancel==picker.ShowDialog(this))
				{
					return;
				}
				string targetKey=picker.SelectedKey;
				TreeNode[] nodes=picker.SelectedNodes;
				TreeNode target=null;
				// An empty key from the picker means the root node is the target.
				if(targetKey.Length==0)
				{
					target=tree.GetRootNode();
				}
				else
				{
					target=tree.FindNodeByKey(targetKey);
				}
				if(target!=null)
				{
					for(int i=0;i<nodes.Length;i++)
					{
						TreeNode node=nodes[i];
						bool inside=false;
						// Walks from the target up through its parents. If the node being moved is
						// the target or one of its ancestors, it is skipped, because a node cannot
						// become a child of itself or of its own descendant. For example, if the
						// target is a grandchild of node A, the walk reaches A, so A stays where
						// it is.
						for(TreeNode parent=target;parent!=null;parent=parent.Parent){inside|=parent==node;}
						if(inside){continue;}
						sourceNode.Nodes.Remove(node);
						target.Nodes.Add(node);
					}
					// Changed is raised whenever a target was found, even if every chosen node was
					// skipped.
					OnChanged();
				}
			}
			finally
			{
				picker.Dispose();
			}
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
		}
	}

	/// <summary>
	/// The dialog gets this control through SetEditor. On Cancel, or when the dialog returns a null
	/// table, the method returns, and the finally blocks dispose the dialog and restore the cursor.
	/// </summary>
	void Import_Click(object sender,EventArgs e)
	{
		try
		{
			this.Cursor=Cursors.WaitCursor;
			ImportDialog dialog=new ImportDialog();
			try
			{
				dialog.SetEditor(this);
				if(DialogResult.Cancel==dialog.ShowDialog(this))
				{
					return;
				}
				DataTable imported=dialog.GetImportedTable();
				if(imported==null)
				{
					return;
				}
			}
			finally
			{
				dialog.Dispose();
			}
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
		}
	}

	/// <summary>
	/// Exports the selected node and its subtree to a file. This needs a selection, and an empty
	/// file name from the save dialog ends the export.
	/// </summary>
	void Export_Click(object sender,EventArgs e)
	{
		try
		{
			if(tree.GetLastSelectedNode()==null)
			{
				return;
			}
			this.Cursor=Cursors.WaitCursor;
			string fileName=AppUtilities.ShowSaveDialog(AppConstants.PhraseFileFilter,AppConstants.PhraseFileName,AppConstants.PhraseFileExtension,this);
			if(fileName.Length==0)
			{
				return;
			}
			TreeNode selected=tree.GetLastSelectedNode();
			TreeNodeCollection children=selected.Nodes;
			bool isRoot=false;
			if(tree.GetRootNode()==selected)
			{
				isRoot=true;
			}
			// A root node with no children would give an empty file, so a warning is shown
			// instead.
			if(isRoot&&children.Count==0)
			{
				AppUtilities.ShowWarning(this,StringTable.GetString(23841307));
				return;
			}
			DataSet schema=ColumnNames.CreateDataSet();
			// An empty table with the phrase table's schema is loaded into a temporary tree. The
			// tree then builds the export rows from the nodes added to it.
			DataTable exportTable=schema.Tables[AppConstants.PhraseTableName].Clone();
			DataTreeControl exportTree=new DataTreeControl();
			int i;
			try
			{
				exportTree.SetDataTable(exportTable);
				// When the root is selected, its children are exported but the root itself is not.
				// For example, a root with three groups gives three top-level nodes, while a
				// selected group G gives the single top-level node G. Clone copies each node
				// together with its subtree.
				if(isRoot)
				{
					for(i=0;i<children.Count;i++)
					{
						exportTree.GetRootNode().Nodes.Add((TreeNode)children[i].Clone());
					}
				}
				else
				{
					exportTree.GetRootNode().Nodes.Add((TreeNode)selected.Clone());
				}
				// The table is read back from the temporary tree before it is disposed.
				exportTable=exportTree.GetDataTable();
			}
			finally
			{
				exportTree.Dispose();
			}
			DataSet dataSet=new DataSet();
			dataSet.Tables.Add(exportTable);
			AppUtilities.WriteDataSetToFile(fileName,dataSet);
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
		}
	}

	/// <summary>
	/// Reads a file written by Export_Click and appends copies of its top-level nodes under the
	/// selected node, which is then expanded.
	/// </summary>
	void ImportFile_Click(object sender,EventArgs e)
	{
		try
		{
			if(tree.GetLastSelectedNode()==null)
			{
				return;
			}
			this.Cursor=Cursors.WaitCursor;
			string fileName=AppUtilities.ShowOpenDialog(AppConstants.PhraseFileFilter,this);
			if(fileName.Length==0)
			{
				return;
			}
			DataSet dataSet=new DataSet();
			// The inner catch turns any read or merge failure into a fixed message without the
			// exception details. Nodes appended before the failure stay in the tree, and changed
			// is not raised.
			try
			{
				dataSet=AppUtilities.ReadDataSetFromFile(fileName);
				DataTable importTable=dataSet.Tables[AppConstants.PhraseTableName];
				DataTreeControl importTree=new DataTreeControl();
				try
				{
					importTree.SetDataTable(importTable);
					TreeNodeCollection nodes=importTree.GetRootNode().Nodes;
					TreeNode target=tree.GetLastSelectedNode();
					for(int i=0;i<nodes.Count;i++)
					{
						target.Nodes.Add((TreeNode)nodes[i].Clone());
						// RenewKeys runs on the clone that was just appended, which is always the
						// last child of the target (index Count-1).
						tree.RenewKeys(target.Nodes[target.Nodes.Count-1]);
					}
					target.Expand();
				}
				finally
				{
					importTree.Dispose();
				}
				OnChanged();
			}
			catch
			{
				AppUtilities.ShowError(this,StringTable.GetString(23841398));
				return;
			}
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
		}
	}

	/// <summary>
	/// Root selection enables adding, moving to, importing and exporting, but not renaming,
	/// deleting or reordering.
	/// </summary>
	void OnRootSelected(object sender,TreeViewEventArgs e)
	{
		try
		{
			this.Cursor=Cursors.WaitCursor;
			UpdateToolbarState(ToolbarState2.Root);
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
		}
	}

	/// <summary>
	/// Any other non-table child node uses the Group state, which enables every command except
	/// editing a table.
	/// </summary>
	void OnChildSelected(object sender,TreeViewEventArgs e)
	{
		try
		{
			this.Cursor=Cursors.WaitCursor;
			UpdateToolbarState(ToolbarState2.Group);
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
		}
	}

	void OnTableSelected(object sender,TreeViewEventArgs e)
	{
		try
		{
			this.Cursor=Cursors.WaitCursor;
			TextPairHelper.GetSecondText(e.Node.Tag);
			UpdateToolbarState(ToolbarState2.Table);
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
		}
	}

	/// <summary>
	/// Only toggles the cursor and leaves the toolbar state as it was.
	/// </summary>
	void OnGroupSelected(object sender,TreeViewEventArgs e)
	{
		try
		{
			this.Cursor=Cursors.WaitCursor;
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
		}
	}

	/// <summary>
	/// A finished label edit on a table or on a group raises changed.
	/// </summary>
	void OnTableLabelEdited(object sender,NodeLabelEditEventArgs e)
	{
		try
		{
			this.Cursor=Cursors.WaitCursor;
			OnChanged();
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
		}
	}

	void OnGroupLabelEdited(object sender,NodeLabelEditEventArgs e)
	{
		try
		{
			this.Cursor=Cursors.WaitCursor;
			OnChanged();
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
		}
	}

	/// <summary>
	/// Activating an item opens the table editor when the node's ImageKey is the table image key,
	/// and starts a rename for any other node. Both paths go through the click handlers, so
	/// starting and finished are raised.
	/// </summary>
	void OnItemActivated(object sender,TreeViewEventArgs e)
	{
		try
		{
			this.Cursor=Cursors.WaitCursor;
			TreeNode node=e.Node;
			if(DataTreeControl.TableImageKey==node.ImageKey)
			{
				EditTable_Click(this,e);
			}
			else
			{
				Rename_Click(this,e);
			}
		}
		catch(Exception ex)
		{
			AppUtilities.ShowError(this,ex);
		}
		finally
		{
			this.Cursor=Cursors.Default;
		}
	}

	/// <summary>
	/// A drop raises changed unconditionally.
	/// </summary>
	void OnItemDropped(object sender,TreeNodeEventArgs e)
	{
		OnChanged();
	}

	/// <summary>
	/// Menu items use the same image keys as their matching buttons, so both show the same image.
	/// </summary>
	void ApplyButtonImages()
	{
		addGroupButton.Image=buttonImageList.Images[StringTable.GetString(23806662)];
		addTableButton.Image=buttonImageList.Images[StringTable.GetString(23806512)];
		editTableButton.Image=buttonImageList.Images[StringTable.GetString(23841450)];
		renameButton.Image=buttonImageList.Images[StringTable.GetString(23806471)];
		deleteButton.Image=buttonImageList.Images[StringTable.GetString(23806502)];
		moveUpButton.Image=buttonImageList.Images[StringTable.GetString(23806491)];
		moveDownButton.Image=buttonImageList.Images[StringTable.GetString(23806476)];
		moveToButton.Image=buttonImageList.Images[StringTable.GetString(23841414)];
		importButton.Image=buttonImageList.Images[StringTable.GetString(23841429)];
		importFileButton.Image=buttonImageList.Images[StringTable.GetString(23841474)];
		exportButton.Image=buttonImageList.Images[StringTable.GetString(23841491)];
		addGroupMenuItem.Image=buttonImageList.Images[StringTable.GetString(23806662)];
		addTableMenuItem.Image=buttonImageList.Images[StringTable.GetString(23806512)];
		editTableMenuItem.Image=buttonImageList.Images[StringTable.GetString(23841450)];
		renameMenuItem.Image=buttonImageList.Images[StringTable.GetString(23806471)];
		deleteMenuItem.Image=buttonImageList.Images[StringTable.GetString(23806502)];
		moveUpMenuItem.Image=buttonImageList.Images[StringTable.GetString(23806491)];
		moveDownMenuItem.Image=buttonImageList.Images[StringTable.GetString(23806476)];
		extraMenuItem.Image=buttonImageList.Images[StringTable.GetString(23806582)];
	}

	/// <summary>
	/// Enables or disables the commands for the given state. With no node selected, every item is
	/// disabled whatever the state. The move-to, import, export and file-import commands exist only
	/// as buttons, so only the buttons are set for them.
	/// </summary>
	void UpdateToolbarState(ToolbarState2 state)
	{
		if(tree.GetLastSelectedNode()==null)
		{
			addGroupButton.Enabled=false;
			addTableButton.Enabled=false;
			editTableButton.Enabled=false;
			renameButton.Enabled=false;
			deleteButton.Enabled=false;
			moveUpButton.Enabled=false;
			moveDownButton.Enabled=false;
			moveToButton.Enabled=false;
			importButton.Enabled=false;
			exportButton.Enabled=false;
			importFileButton.Enabled=false;
			addGroupMenuItem.Enabled=false;
			addTableMenuItem.Enabled=false;
			editTableMenuItem.Enabled=false;
			renameMenuItem.Enabled=false;
			deleteMenuItem.Enabled=false;
			moveUpMenuItem.Enabled=false;
			moveDownMenuItem.Enabled=false;
			return;
		}
		// A state not handled by a case leaves every item as it was.
		ToolbarState2 current=state;
		switch(current)
		{
		default:
			return;
		case ToolbarState2.Root:
			addGroupButton.Enabled=true;
			addTableButton.Enabled=true;
			editTableButton.Enabled=false;
			renameButton.Enabled=false;
			deleteButton.Enabled=false;
			moveUpButton.Enabled=false;
			moveDownButton.Enabled=false;
			moveToButton.Enabled=true;
			importButton.Enabled=true;
			exportButton.Enabled=true;
			importFileButton.Enabled=true;
			addGroupMenuItem.Enabled=true;
			addTableMenuItem.Enabled=true;
			editTableMenuItem.Enabled=false;
			renameMenuItem.Enabled=false;
			deleteMenuItem.Enabled=false;
			moveUpMenuItem.Enabled=false;
			moveDownMenuItem.Enabled=false;
			return;
		case ToolbarState2.Group:
			addGroupButton.Enabled=true;
			addTableButton.Enabled=true;
			editTableButton.Enabled=false;
			renameButton.Enabled=true;
			deleteButton.Enabled=true;
			moveUpButton.Enabled=true;
			moveDownButton.Enabled=true;
			moveToButton.Enabled=true;
			importButton.Enabled=true;
			exportButton.Enabled=true;
			importFileButton.Enabled=true;
			addGroupMenuItem.Enabled=true;
			addTableMenuItem.Enabled=true;
			editTableMenuItem.Enabled=false;
			renameMenuItem.Enabled=true;
			deleteMenuItem.Enabled=true;
			moveUpMenuItem.Enabled=true;
			moveDownMenuItem.Enabled=true;
			return;
		// A table is a leaf, so adding groups or tables, moving to and importing are disabled,
		// while export stays enabled for that single table.
		case ToolbarState2.Table:
			addGroupButton.Enabled=false;
			addTableButton.Enabled=false;
			editTableButton.Enabled=true;
			renameButton.Enabled=true;
			deleteButton.Enabled=true;
			moveUpButton.Enabled=true;
			moveDownButton.Enabled=true;
			moveToButton.Enabled=false;
			importButton.Enabled=false;
			exportButton.Enabled=true;
			importFileButton.Enabled=false;
			addGroupMenuItem.Enabled=false;
			addTableMenuItem.Enabled=false;
			editTableMenuItem.Enabled=true;
			renameMenuItem.Enabled=true;
			deleteMenuItem.Enabled=true;
			moveUpMenuItem.Enabled=true;
			moveDownMenuItem.Enabled=true;
			return;
		}
	}

	/// <summary>
	/// Passes the table to tree.ImportRows and raises changed only when that call returns true.
	/// </summary>
	internal void OnTableUpdated(DataTable table)
	{
		if(tree.ImportRows(table))
		{
			OnChanged();
		}
	}

	/// <summary>
	/// Advances the bar by one step per imported row and stops at Maximum, so Value is never set
	/// past its range. DoEvents processes pending window messages so the bar repaints during a long
	/// import.
	/// </summary>
	void OnRowsImported(object sender,EventArgs e)
	{
		if(progressBar==null)
		{
			return;
		}
		if(progressBar.Value<progressBar.Maximum)
		{
			progressBar.Value+=1;
		}
		Application.DoEvents();
	}

	/// <summary>
	/// Raised only by the add, edit-table and rename handlers, including when they are reached
	/// through OnItemActivated.
	/// </summary>
	void OnStarting()
	{
		if(starting!=null)
		{
			starting(this,new EventArgs());
		}
	}

	void OnFinished()
	{
		if(finished!=null)
		{
			finished(this,new EventArgs());
		}
	}

	/// <summary>
	/// Raised after any edit that changed the tree, so the host can mark its data as modified.
	/// </summary>
	void OnChanged()
	{
		if(changed!=null)
		{
			changed(this,new EventArgs());
		}
	}
}
