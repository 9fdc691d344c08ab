/*
 * Shows the rows of a DataTable as top-level tree nodes under a titled header and a toolbar, and
 * lets the user add, edit, remove, reorder and sort them. Each node's Tag holds its DataRow. After
 * filling, moving and sorting, the row's order column is rewritten to match the node's position.
 * Toolbar buttons and context-menu items share the same click handlers, which show a wait cursor
 * around each action and pass any exception to AppUtilities.ShowError. SetDataTable or the Load
 * event builds the tree, and UpdateState then enables or disables the commands that need a
 * selection. Callers subscribe through the Add/Remove handler methods to receive the id of a node
 * removed from the tree and the state of each new selection.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Man.Windows.Tools;

public sealed class DataTreeEditor : UserControl
{
	#region Fields

	/// <summary>
	/// Raised by OpenSelectedNode with the removed row's id, only after the tree view agrees to
	/// delete the node.
	/// </summary>
	private SelectionEventHandler _activated;
	/// <summary>
	/// Raised from TreeView_AfterSelect with a TreeNodeState describing the new selection,
	/// including the case of no selection.
	/// </summary>
	private SortEventHandler _selectionChanged;

	/// <summary>
	/// Column names are looked up once, when the type is initialised, and then used as DataRow
	/// indexers throughout the class.
	/// </summary>
	private static readonly string ItemTextColumn = StringTable.GetString( 23806265 );
	private static readonly string OrderColumn = StringTable.GetString( 23806252 );
	private static readonly string IdColumn = StringTable.GetString( 23806240 );
	private static readonly string ImageIndexColumn = StringTable.GetString( 23796278 );
	#endregion

	#region Ctor

	public DataTreeEditor()
	{
		// These styles turn on double-buffered painting done by the control itself, and allow a
		// transparent back colour.
		this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );
		this.SetStyle( ControlStyles.UserPaint, true );
		this.SetStyle( ControlStyles.ResizeRedraw, true );
		this.SetStyle( ControlStyles.DoubleBuffer, true );
		this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
		// InitializeComponent creates every child control, so all event wiring below must come
		// after it or it would hit null fields.
		this.InitializeComponent();

		this._contextMenuStrip.Opening += new CancelEventHandler( this.ContextMenuStrip_Opening );

		this._treeView.Dock         = DockStyle.Fill;
		this._treeView.ImageList    = this._imageList;
		this._treeView.FullRowSelect = true;
		this._treeView.ContextMenuStrip = this._contextMenuStrip;
		this._treeView.AllowDrop    = true;
		// Which TreeView_NodeEvent overload gets bound here and on the next line is decided by the
		// argument type of each delegate.
		this._treeView.AddActivated( new ViewEventHandler( this.TreeView_NodeEvent ) );
		this._treeView.AddDeleteRequested( new RenameEventHandler( this.TreeView_NodeEvent ) );
		this._treeView.AfterSelect   += new TreeViewEventHandler( this.TreeView_AfterSelect );

		// Menu items and toolbar buttons are wired to the same handlers, so each command behaves
		// the same from either surface.
		this._addToolStripMenuItem.Click             += new System.EventHandler( this.AddButton_Click );
		this._editToolStripMenuItem.Click            += new System.EventHandler( this.EditButton_Click );
		this._deleteToolStripMenuItem.Click          += new System.EventHandler( this.DeleteButton_Click );
		this._upToolStripMenuItem.Click              += new System.EventHandler( this.UpButton_Click );
		this._downToolStripMenuItem.Click            += new System.EventHandler( this.DownButton_Click );
		this._sortAscendingToolStripMenuItem.Click   += new System.EventHandler( this.SortAscendingButton_Click );
		this._sortDescendingToolStripMenuItem.Click  += new System.EventHandler( this.SortDescendingButton_Click );

		this._addToolStripButton.Click               += new System.EventHandler( this.AddButton_Click );
		this._editToolStripButton.Click              += new System.EventHandler( this.EditButton_Click );
		this._deleteToolStripButton.Click            += new System.EventHandler( this.DeleteButton_Click );
		this._upToolStripButton.Click                += new System.EventHandler( this.UpButton_Click );
		this._downToolStripButton.Click              += new System.EventHandler( this.DownButton_Click );
		this._sortAscendingDropDownItem.Click        += new System.EventHandler( this.SortAscendingButton_Click );
		this._sortDescendingDropDownItem.Click       += new System.EventHandler( this.SortDescendingButton_Click );
		
		this.Load                  += new System.EventHandler( this.DataTreeEditor_Load );
		this._updating       =  false;
		this._headerText       =  StringTable.GetString( 23796450 );
		this._header.SetTitle( this._headerText );
		this._defaultNodeName  =  StringTable.GetString( 23796429 );
		// The left separator starts visible and the right one hidden; the setters keep the flags
		// and the separators in step.
		this.SetLeftSeparatorVisible( true );
		this.SetRightSeparatorVisible( false );
	}

	#endregion

	#region Methods

	internal void AddActivatedHandler( SelectionEventHandler handler )
	{
		// Lock-free subscribe: combine with the current value and publish it only if the field
		// hasn't changed meanwhile. If CompareExchange returns a different delegate, another
		// thread won, so the loop retries from that value.
		SelectionEventHandler current   =  this._activated;
		SelectionEventHandler original;
		do
		{
			original   =  current;
			SelectionEventHandler combined  =  ( SelectionEventHandler )System.Delegate.Combine( original, handler );
			current   =  Interlocked.CompareExchange<SelectionEventHandler>( ref this._activated, combined, original );
		}
		while ( ( object )current != ( object )original );
	}

	internal void RemoveActivatedHandler( SelectionEventHandler handler )
	{
		// Same compare-and-swap retry as AddActivatedHandler, but removing the handler. Removing a
		// handler that was never added leaves the list unchanged.
		SelectionEventHandler current   =  this._activated;
		SelectionEventHandler original;
		do
		{
			original   =  current;
			SelectionEventHandler combined  =  ( SelectionEventHandler )System.Delegate.Remove( original, handler );
			current   =  Interlocked.CompareExchange<SelectionEventHandler>( ref this._activated, combined, original );
		}
		while ( ( object )current != ( object )original );
	}

	internal void AddSelectionChangedHandler( SortEventHandler handler )
	{
		// Compare-and-swap subscribe for the selection event, retrying until no other thread has
		// changed the field in between.
		SortEventHandler current   =  this._selectionChanged;
		SortEventHandler original;
		do
		{
			original   =  current;
			SortEventHandler combined  =  ( SortEventHandler )System.Delegate.Combine( original, handler );
			current   =  Interlocked.CompareExchange<SortEventHandler>( ref this._selectionChanged, combined, original );
		}
		while ( ( object )current != ( object )original );
	}

	internal void RemoveSelectionChangedHandler( SortEventHandler handler )
	{
		// Compare-and-swap removal for the selection event; the loop ends once the swap lands on
		// the value it read.
		SortEventHandler current   =  this._selectionChanged;
		SortEventHandler original;
		do
		{
			original   =  current;
			SortEventHandler combined  =  ( SortEventHandler )System.Delegate.Remove( original, handler );
			current   =  Interlocked.CompareExchange<SortEventHandler>( ref this._selectionChanged, combined, original );
		}
		while ( ( object )current != ( object )original );
	}

	internal System.Data.DataTable GetDataTable()
	{
		return this._dataTable;
	}

	internal void SetDataTable( System.Data.DataTable dataTable )
	{
		// Rebuilding right away renumbers the order column of the given table's rows to 0..n-1, so
		// setting a table changes its data.
		this._dataTable   =  dataTable;
		this.FillTree();
		this.UpdateState();
	}

	internal Man.Windows.Tools.DataListTreeView GetTreeView()
	{
		return this._treeView;
	}

	internal System.Windows.Forms.ToolStrip GetToolStrip()
	{
		return this._toolStrip;
	}

	internal System.Windows.Forms.ImageList GetImageList()
	{
		return this._imageList;
	}

	internal void SetImageList( System.Windows.Forms.ImageList imageList )
	{
		// Only the field is replaced. The tree and the tool items pick up the new list when
		// InitializeImages runs, which happens in the Load handler.
		this._imageList   =  imageList;
	}

	internal bool IsUpdating()
	{
		// True only while MoveSelectedUp or MoveSelectedDown is moving a node and renumbering the
		// rows.
		return this._updating;
	}

	public string GetHeaderText()
	{
		// The title is read back from the header first, so the result reflects any change made to
		// the header directly.
		this._headerText   =  this._header.GetTitle();
		return this._headerText;
	}

	public void SetHeaderText( string text )
	{
		this._headerText   =  text;
		this._header.SetTitle( this._headerText );
	}

	internal string GetDefaultNodeName()
	{
		return this._defaultNodeName;
	}

	internal void SetDefaultNodeName( string name )
	{
		this._defaultNodeName  =  name;
	}

	internal bool GetLeftSeparatorVisible()
	{
		return this._leftSeparatorVisible;
	}

	internal void SetLeftSeparatorVisible( bool visible )
	{
		this._leftSeparatorVisible  =  visible;
		this._windowToolStripSeparator.Visible   =  this._leftSeparatorVisible;
	}

	internal bool GetRightSeparatorVisible()
	{
		return this._rightSeparatorVisible;
	}

	internal void SetRightSeparatorVisible( bool visible )
	{
		this._rightSeparatorVisible  =  visible;
		this._hiddenToolbarToolStripSeparator.Visible   =  this._rightSeparatorVisible;
	}

	private void DataTreeEditor_Load( object sender, System.EventArgs e )
	{
		// In the designer no data or image list is in use, so only construction runs.
		if( this.DesignMode )
		{
			return;
		}
		this.InitializeImages();
		this.FillTree();
		this.UpdateState();
	}

	/// <summary>
	/// Points the tree and every command at the current image list. Each menu item and its matching
	/// toolbar button use the same key, so the two always show the same picture.
	/// </summary>
	private void InitializeImages()
	{
		this._treeView.ImageList = this._imageList;
		this._addToolStripMenuItem.Image             =  this._imageList.Images[StringTable.GetString( 23807106 )];
		this._editToolStripMenuItem.Image            =  this._imageList.Images[StringTable.GetString( 23807220 )];
		this._deleteToolStripMenuItem.Image          =  this._imageList.Images[StringTable.GetString( 23806502 )];
		this._upToolStripMenuItem.Image              =  this._imageList.Images[StringTable.GetString( 23806491 )];
		this._downToolStripMenuItem.Image            =  this._imageList.Images[StringTable.GetString( 23806476 )];
		this._sortToolStripMenuItem.Image            =  this._imageList.Images[StringTable.GetString( 23807211 )];
		this._sortAscendingToolStripMenuItem.Image   =  this._imageList.Images[StringTable.GetString( 23807198 )];
		this._sortDescendingToolStripMenuItem.Image  =  this._imageList.Images[StringTable.GetString( 23807180 )];

		this._addToolStripButton.Image               =  this._imageList.Images[StringTable.GetString( 23807106 )];
		this._editToolStripButton.Image              =  this._imageList.Images[StringTable.GetString( 23807220 )];
		this._deleteToolStripButton.Image            =  this._imageList.Images[StringTable.GetString( 23806502 )];
		this._upToolStripButton.Image                =  this._imageList.Images[StringTable.GetString( 23806491 )];
		this._downToolStripButton.Image              =  this._imageList.Images[StringTable.GetString( 23806476 )];
		this._sortToolStripDropDownButton.Image      =  this._imageList.Images[StringTable.GetString( 23807211 )];
		this._sortAscendingDropDownItem.Image        =  this._imageList.Images[StringTable.GetString( 23807198 )];
		this._sortDescendingDropDownItem.Image       =  this._imageList.Images[StringTable.GetString( 23807180 )];
	}

	private void FillTree()
	{
		// The default fill sorts by the stored order column, which brings back the order left by
		// the last move or sort.
		this.FillTree( OrderColumn );
	}

	private void FillTree( string order )
	{
		try
		{
			// BeginUpdate/EndUpdate in try/finally keep the tree from repainting for each node,
			// and drawing is re-enabled even when the table is null or a row throws.
			this._treeView.BeginUpdate();
			this.ClearTree();
			if( this._dataTable == null )
			{
				return;
			}
			new IconLibrary();
			// An empty filter selects all rows, sorted by the given expression.
			System.Data.DataRow[] rows  =  this._dataTable.Select( string.Empty, order );
			int index   =  0;
			for( int i  =  0; i < rows.Length; i++ )
			{
				System.Data.DataRow dataRow   =  rows[i];
				string text   =  dataRow[ItemTextColumn].ToString();
				System.Windows.Forms.TreeNode treeNode   =  this._treeView.Nodes.Add( text );
				treeNode.Tag   =  dataRow;
				this.InitializeNode( treeNode );
				// Rows are renumbered in sorted order, so gaps close up: stored orders 5, 2, 9
				// become 1, 0, 2.
				dataRow[OrderColumn]   =  index;
				index++;
			}
		}
		finally
		{
			this._treeView.EndUpdate();
		}
	}

	private void InitializeNode( System.Windows.Forms.TreeNode node )
	{
		int imageIndex   =  0;
		// A missing or non-numeric value leaves imageIndex at 0; for example DBNull turns into an
		// empty string, which fails to parse.
		int.TryParse( ( ( System.Data.DataRow )node.Tag )[ImageIndexColumn].ToString(), out imageIndex );
		node.ImageIndex   =  imageIndex;
	}

	private void UpdateOrder()
	{
		// Copies each node's current position into its row, so the order column always mirrors
		// what the user sees.
		foreach( System.Windows.Forms.TreeNode treeNode in this._treeView.Nodes )
		{
			int index   =  treeNode.Index;
			System.Data.DataRow dataRow   =  ( System.Data.DataRow )treeNode.Tag;
			dataRow[OrderColumn]   =  index;
		}
	}

	/// <summary>
	/// Selection-dependent commands aren't refreshed here; callers run UpdateState when they need
	/// that.
	/// </summary>
	internal void ClearTree()
	{
		this._treeView.Nodes.Clear();
		this._treeView.SelectedNode  = null;
	}

	internal System.Windows.Forms.TreeNode AddNode( bool ensureVisible, string text )
	{
		try
		{
			this._treeView.BeginUpdate();
			// The new row's order is one more than the order value of the row that sorts first
			// under this expression; an empty table or a value that won't parse gives 1. If that
			// row holds 4, the new row gets 5.
			string id   =  AppUtilities.GetNextId( this._dataTable, IdColumn );
			string descending  =  StringTable.GetString( 23807171 );
			System.Data.DataRow[] rows   =  this._dataTable.Select( string.Empty, OrderColumn + descending );
			int order   =  0;
			string s;
			if( 0 < rows.Length )
			{
				s   =  rows[0][OrderColumn].ToString();
				int.TryParse( s, out order );
			}
			order++;
			System.Data.DataRow dataRow   =  this._dataTable.NewRow();
			dataRow[IdColumn]   =  id;
			dataRow[ItemTextColumn]   =  text;
			dataRow[OrderColumn]    =  order;
			dataRow[ImageIndexColumn]    =  0;
			// The row is added to the table before the node is created, so the node's Tag always
			// points at a row that belongs to the table.
			this._dataTable.Rows.Add( dataRow );
			System.Windows.Forms.TreeNode treeNode   =  this._treeView.Nodes.Add( text );
			treeNode.Tag   =  dataRow;
			this.InitializeNode( treeNode );
			// Selecting the new node fires AfterSelect, which refreshes the commands and notifies
			// selection subscribers.
			this._treeView.SelectedNode   =  treeNode;
			if( ensureVisible )
			{
				treeNode.EnsureVisible();
			}
			return treeNode;
		}
		finally
		{
			this._treeView.EndUpdate();
		}
	}

	/// <summary>
	/// Same as AddNode, but text and image come from a dialog. Cancel returns null and adds
	/// nothing. The new node isn't selected here.
	/// </summary>
	internal System.Windows.Forms.TreeNode AddNodeWithDialog( bool ensureVisible )
	{
		try
		{
			this._treeView.BeginUpdate();
			NewItemDialog dialog  =  new NewItemDialog();
			dialog.Text   =  StringTable.GetString( 23796262 );
			// Returning from inside try still runs EndUpdate in the finally block.
			if( System.Windows.Forms.DialogResult.Cancel == dialog.ShowDialog( this ) )
			{
				return null;
			}
			string text   =  dialog.GetInputText();
			int imageIndex   =  dialog.GetSelectedIndex();
			string id  =  AppUtilities.GetNextId( this._dataTable, IdColumn );
			string descending  =  StringTable.GetString( 23807171 );
			// Order is worked out the same way as in AddNode: one more than the first row under
			// this sort, or 1 if the table is empty.
			System.Data.DataRow[] rows   =  this._dataTable.Select( string.Empty, OrderColumn + descending );
			int order  =  0;
			string s;
			if( 0 < rows.Length )
			{
				s   =  rows[0][OrderColumn].ToString();
				int.TryParse( s, out order );
			}
			order++;
			System.Data.DataRow dataRow   =  this._dataTable.NewRow();
			dataRow[IdColumn]   =  id;
			dataRow[ItemTextColumn]   =  text;
			dataRow[OrderColumn]    =  order;
			dataRow[ImageIndexColumn]    =  imageIndex;
			this._dataTable.Rows.Add( dataRow );
			System.Windows.Forms.TreeNode treeNode   =  this._treeView.Nodes.Add( text );
			treeNode.ImageIndex   =  imageIndex;
			treeNode.Tag   =  dataRow;
			if( ensureVisible )
			{
				treeNode.EnsureVisible();
			}
			return treeNode;
		}
		finally
		{
			this._treeView.EndUpdate();
		}
	}

	/// <summary>
	/// Returns false when nothing is selected or the dialog is cancelled. Otherwise the node and
	/// its row get the same text and image index, keeping the two in step.
	/// </summary>
	internal bool EditSelectedNode()
	{
		bool result;
		try
		{
			if( this._treeView.SelectedNode == null )
			{
				result   =  false;
			}
			else
			{
				this._treeView.BeginUpdate();
				System.Windows.Forms.TreeNode selectedNode   =  this._treeView.SelectedNode;
				System.Data.DataRow dataRow   =  ( System.Data.DataRow )selectedNode.Tag;
				string text   =  dataRow[ItemTextColumn].ToString();
				int imageIndex   =  0;
				string s   =  dataRow[ImageIndexColumn].ToString();
				// A stored image index that won't parse opens the dialog with index 0 selected.
				int.TryParse( s, out imageIndex );
				using( NewItemDialog dialog = new NewItemDialog() )
				{
					dialog.Text   =  StringTable.GetString( 23796239 );
					dialog.SetInputText( text );
					dialog.SetSelectedIndex( imageIndex );
					if( System.Windows.Forms.DialogResult.Cancel == dialog.ShowDialog( this ) )
					{
						result   =  false;
						return result;
					}
					text   =  dialog.GetInputText();
					imageIndex   =  dialog.GetSelectedIndex();
				}
				selectedNode.Text   =  text;
				selectedNode.ImageIndex   =  imageIndex;
				dataRow[ItemTextColumn]   =  text;
				dataRow[ImageIndexColumn]   =  imageIndex;
				result        =  true;
			}
		}
		finally
		{
			this._treeView.EndUpdate();
		}
		return result;
	}

	/// <summary>
	/// The row's id is read before the node goes away. If DeleteNode returns false, nothing else
	/// happens and no one is notified.
	/// </summary>
	internal void OpenSelectedNode()
	{
		if( this._treeView.SelectedNode == null )
		{
			return;
		}
		System.Windows.Forms.TreeNode selectedNode   =  this._treeView.SelectedNode;
		System.Data.DataRow dataRow   =  ( System.Data.DataRow )selectedNode.Tag;
		string id   =  dataRow[IdColumn].ToString();
		if( !this._treeView.DeleteNode( selectedNode, true ) )
		{
			return;
		}
		if( this._activated != null )
		{
			// Subscribers get the id wrapped in a ValueHolder, not the row or the node.
			ValueHolder holder  =  new ValueHolder();
			holder.SetValue( id );
			this._activated.Invoke( this, holder );
		}
	}

	internal void MoveSelectedUp()
	{
		try
		{
			// The flag is set for the whole move, and finally clears it even if the move or the
			// renumbering throws.
			this._updating   =  true;
			this._treeView.MoveNodeUp();
			this.UpdateOrder();
		}
		finally
		{
			this._updating   =  false;
		}
	}

	internal void MoveSelectedDown()
	{
		try
		{
			this._updating   =  true;
			this._treeView.MoveNodeDown();
			this.UpdateOrder();
		}
		finally
		{
			this._updating   =  false;
		}
	}

	/// <summary>
	/// Sorts by item text. In descending mode the suffix from the string table is appended to the
	/// sort expression.
	/// </summary>
	internal void SortTree( bool descending )
	{
		string order   =  ItemTextColumn;
		if( descending )
		{
			order += StringTable.GetString( 23807171 );
		}
		// FillTree rebuilds the nodes and clears the selection; UpdateOrder then writes the new
		// positions, and UpdateState disables the commands that need a selection.
		this.FillTree( order );
		this.UpdateOrder();
		this.UpdateState();
	}

	/// <summary>
	/// Refreshes which commands are enabled just before the menu appears, so it matches the current
	/// selection.
	/// </summary>
	private void ContextMenuStrip_Opening( object sender, System.ComponentModel.CancelEventArgs e )
	{
		try
		{
			this.Cursor   =  System.Windows.Forms.Cursors.WaitCursor;
			this.UpdateState();
		}
		catch( System.Exception ex )
		{
			AppUtilities.ShowError( this, ex );
		}
		finally
		{
			this.Cursor   =  System.Windows.Forms.Cursors.Default;
		}
	}

	private void AddButton_Click( object sender, System.EventArgs e )
	{
		try
		{
			this.Cursor   =  System.Windows.Forms.Cursors.WaitCursor;
			System.Windows.Forms.TreeNode treeNode   =  this.AddNode( true, this._defaultNodeName );
			// The node already exists in both tree and table under the default name. BeginEdit
			// then opens in-place label editing, which is on because LabelEdit is true.
			treeNode.BeginEdit();
		}
		catch( System.Exception ex )
		{
			AppUtilities.ShowError( this, ex );
		}
		finally
		{
			this.Cursor   =  System.Windows.Forms.Cursors.Default;
		}
	}

	private void EditButton_Click( object sender, System.EventArgs e )
	{
		try
		{
			this.Cursor   =  System.Windows.Forms.Cursors.WaitCursor;
			this.EditSelectedNode();
		}
		catch( System.Exception ex )
		{
			AppUtilities.ShowError( this, ex );
		}
		finally
		{
			this.Cursor   =  System.Windows.Forms.Cursors.Default;
		}
	}

	private void DeleteButton_Click( object sender, System.EventArgs e )
	{
		try
		{
			this.Cursor   =  System.Windows.Forms.Cursors.WaitCursor;
			// The delete command goes through OpenSelectedNode, which asks the tree view to delete
			// the node and then raises the activated event.
			this.OpenSelectedNode();
		}
		catch( System.Exception ex )
		{
			AppUtilities.ShowError( this, ex );
		}
		finally
		{
			this.Cursor   =  System.Windows.Forms.Cursors.Default;
		}
	}

	private void UpButton_Click( object sender, System.EventArgs e )
	{
		try
		{
			this.Cursor   =  System.Windows.Forms.Cursors.WaitCursor;
			this.MoveSelectedUp();
		}
		catch( System.Exception ex )
		{
			AppUtilities.ShowError( this, ex );
		}
		finally
		{
			this.Cursor   =  System.Windows.Forms.Cursors.Default;
		}
	}

	private void DownButton_Click( object sender, System.EventArgs e )
	{
		try
		{
			this.Cursor   =  System.Windows.Forms.Cursors.WaitCursor;
			this.MoveSelectedDown();
		}
		catch( System.Exception ex )
		{
			AppUtilities.ShowError( this, ex );
		}
		finally
		{
			this.Cursor   =  System.Windows.Forms.Cursors.Default;
		}
	}

	private void SortAscendingButton_Click( object sender, System.EventArgs e )
	{
		try
		{
			this.Cursor   =  System.Windows.Forms.Cursors.WaitCursor;
			this.SortTree( false );
		}
		catch( System.Exception ex )
		{
			AppUtilities.ShowError( this, ex );
		}
		finally
		{
			this.Cursor   =  System.Windows.Forms.Cursors.Default;
		}
	}

	private void SortDescendingButton_Click( object sender, System.EventArgs e )
	{
		try
		{
			this.Cursor   =  System.Windows.Forms.Cursors.WaitCursor;
			this.SortTree( true );
		}
		catch( System.Exception ex )
		{
			AppUtilities.ShowError( this, ex );
		}
		finally
		{
			this.Cursor   =  System.Windows.Forms.Cursors.Default;
		}
	}

	/// <summary>
	/// Tree view notification handler that opens the edit dialog for the selected node.
	/// </summary>
	private void TreeView_NodeEvent( object sender, TreeNodeEventArgs3 e )
	{
		try
		{
			this.Cursor   =  System.Windows.Forms.Cursors.WaitCursor;
			this.EditSelectedNode();
		}
		catch( System.Exception ex )
		{
			AppUtilities.ShowError( this, ex );
		}
		finally
		{
			this.Cursor   =  System.Windows.Forms.Cursors.Default;
		}
	}

	/// <summary>
	/// Tree view notification handler that takes the same path as the delete command.
	/// </summary>
	private void TreeView_NodeEvent( object sender, TreeNodeEventArgs2 e )
	{
		try
		{
			this.Cursor   =  System.Windows.Forms.Cursors.WaitCursor;
			this.OpenSelectedNode();
		}
		catch( System.Exception ex )
		{
			AppUtilities.ShowError( this, ex );
		}
		finally
		{
			this.Cursor   =  System.Windows.Forms.Cursors.Default;
		}
	}

	private void TreeView_AfterSelect( object sender, System.Windows.Forms.TreeViewEventArgs e )
	{
		try
		{
			this.Cursor   =  System.Windows.Forms.Cursors.WaitCursor;
			// Commands are refreshed before subscribers are told, so they see the toolbar already
			// in its new state.
			this.UpdateState();
			bool hasSelection   =  false;
			System.Windows.Forms.TreeNode treeNode   =  null;
			if( this._treeView.SelectedNode == null )
			{
				hasSelection   =  false;
			}
			else
			{
				hasSelection   =  true;
				treeNode   =  this._treeView.SelectedNode;
			}
			if( this._selectionChanged != null )
			{
				TreeNodeState state  =  new TreeNodeState();
				// IsChecked carries whether a node is selected. The key is the row id, or empty
				// when there is no selection.
				state.SetIsChecked( hasSelection );
				state.SetNode( treeNode );
				if( treeNode != null )
				{
					System.Data.DataRow dataRow   =  ( System.Data.DataRow )treeNode.Tag;
					state.SetKey( dataRow[IdColumn].ToString() );
				}
				else
				{
					state.SetKey( string.Empty );
				}
				this._selectionChanged.Invoke( this, state );
			}
		}
		catch( System.Exception ex )
		{
			AppUtilities.ShowError( this, ex );
		}
		finally
		{
			this.Cursor   =  System.Windows.Forms.Cursors.Default;
		}
	}

	/// <summary>
	/// Add and the two sort commands are never disabled here. Edit, delete, up and down are enabled
	/// only while a node is selected.
	/// </summary>
	private void UpdateState()
	{
		if( this._treeView.SelectedNode == null )
		{
			this._editToolStripMenuItem.Enabled         =  false;
			this._deleteToolStripMenuItem.Enabled       =  false;
			this._upToolStripMenuItem.Enabled           =  false;
			this._downToolStripMenuItem.Enabled         =  false;
			this._editToolStripButton.Enabled           =  false;
			this._deleteToolStripButton.Enabled         =  false;
			this._upToolStripButton.Enabled             =  false;
			this._downToolStripButton.Enabled           =  false;
		}
		else
		{
			this._editToolStripMenuItem.Enabled         =  true;
			this._deleteToolStripMenuItem.Enabled       =  true;
			this._upToolStripMenuItem.Enabled           =  true;
			this._downToolStripMenuItem.Enabled         =  true;
			this._editToolStripButton.Enabled           =  true;
			this._deleteToolStripButton.Enabled         =  true;
			this._upToolStripButton.Enabled             =  true;
			this._downToolStripButton.Enabled           =  true;
		}
	}

	/// <summary>
	/// Unlike ClearTree, this also refreshes the commands. The rows in the table are left as they
	/// are.
	/// </summary>
	internal void ResetTree()
	{
		this._treeView.Nodes.Clear();
		this.UpdateState();
	}

	#endregion

	#region Implementation Members Desinger

	protected override void Dispose( bool disposing )
	{
		// The components container owns the context menu and the image list, both created with it
		// in InitializeComponent. Child controls are disposed by the base class.
		if( disposing && this.components != null )
		{
			this.components.Dispose();
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// Builds the header, toolbar, context menu, image list and tree, and sets their text and names
	/// from the string table. The tree is added to Controls first, so the header and toolbar, both
	/// docked at the top, are laid out before the tree fills the space left over.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager( typeof( DataTreeEditor ) );
		this._toolStrip = new System.Windows.Forms.ToolStrip();
		this._windowToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
		this._addToolStripButton = new System.Windows.Forms.ToolStripButton();
		this._editToolStripButton = new System.Windows.Forms.ToolStripButton();
		this._deleteToolStripButton = new System.Windows.Forms.ToolStripButton();
		this._toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
		this._upToolStripButton = new System.Windows.Forms.ToolStripButton();
		this._downToolStripButton = new System.Windows.Forms.ToolStripButton();
		this._toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
		this._sortToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
		this._sortAscendingDropDownItem = new System.Windows.Forms.ToolStripMenuItem();
		this._sortDescendingDropDownItem = new System.Windows.Forms.ToolStripMenuItem();
		this._hiddenToolbarToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
		this._contextMenuStrip = new System.Windows.Forms.ContextMenuStrip( this.components );
		this._addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
		this._upToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._downToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
		this._sortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._sortAscendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._sortDescendingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this._imageList = new System.Windows.Forms.ImageList( this.components );
		this._treeView = new Man.Windows.Tools.DataListTreeView();
		this._header = new SectionHeader();
		this._toolStrip.SuspendLayout();
		this._contextMenuStrip.SuspendLayout();
		this.SuspendLayout();
		this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
		System.Windows.Forms.ToolStripItemCollection toolStripItems   =  this._toolStrip.Items;
		System.Windows.Forms.ToolStripItem[] toolStripArray   =  new System.Windows.Forms.ToolStripItem[10];
		toolStripArray[0]   =  this._windowToolStripSeparator;
		toolStripArray[1]   =  this._addToolStripButton;
		toolStripArray[2]   =  this._editToolStripButton;
		toolStripArray[3]   =  this._deleteToolStripButton;
		toolStripArray[4]   =  this._toolStripSeparator6;
		toolStripArray[5]   =  this._upToolStripButton;
		toolStripArray[6]   =  this._downToolStripButton;
		toolStripArray[7]   =  this._toolStripSeparator8;
		toolStripArray[8]   =  this._sortToolStripDropDownButton;
		toolStripArray[9]   =  this._hiddenToolbarToolStripSeparator;
		toolStripItems.AddRange( toolStripArray );
		this._toolStrip.Location   =  new System.Drawing.Point( 0, 24 );
		this._toolStrip.Name   =  StringTable.GetString( 23806234 );
		this._toolStrip.Size   =  new System.Drawing.Size( 200, 25 );
		this._toolStrip.TabIndex   =  0;
		this._toolStrip.Text   =  StringTable.GetString( 23806234 );
		this._windowToolStripSeparator.Name   =  StringTable.GetString( 23806218 );
		this._windowToolStripSeparator.Size   =  new System.Drawing.Size( 6, 25 );
		this._addToolStripButton.DisplayStyle   =  System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this._addToolStripButton.Image   =  ( ( System.Drawing.Image )componentResourceManager.GetObject( StringTable.GetString( 23806319 ) ) );
		this._addToolStripButton.ImageTransparentColor   =  System.Drawing.Color.Magenta;
		this._addToolStripButton.Name   =  StringTable.GetString( 23806299 );
		this._addToolStripButton.Size   =  new System.Drawing.Size( 23, 22 );
		this._addToolStripButton.Text   =  StringTable.GetString( 23806281 );
		this._editToolStripButton.DisplayStyle   =  System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this._editToolStripButton.Image   =  ( ( System.Drawing.Image )componentResourceManager.GetObject( StringTable.GetString( 23807676 ) ) );
		this._editToolStripButton.ImageTransparentColor   =  System.Drawing.Color.Magenta;
		this._editToolStripButton.Name   =  StringTable.GetString( 23807653 );
		this._editToolStripButton.Size   =  new System.Drawing.Size( 23, 22 );
		this._editToolStripButton.Text   =  StringTable.GetString( 23807632 );
		this._deleteToolStripButton.DisplayStyle   =  System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this._deleteToolStripButton.Image   =  ( ( System.Drawing.Image )componentResourceManager.GetObject( StringTable.GetString( 23806110 ) ) );
		this._deleteToolStripButton.ImageTransparentColor   =  System.Drawing.Color.Magenta;
		this._deleteToolStripButton.Name   =  StringTable.GetString( 23806085 );
		this._deleteToolStripButton.Size   =  new System.Drawing.Size( 23, 22 );
		this._deleteToolStripButton.Text   =  StringTable.GetString( 23806198 );
		this._toolStripSeparator6.Name   =  StringTable.GetString( 23807627 );
		this._toolStripSeparator6.Size   =  new System.Drawing.Size( 6, 25 );
		this._upToolStripButton.DisplayStyle   =  System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this._upToolStripButton.Image   =  ( ( System.Drawing.Image )componentResourceManager.GetObject( StringTable.GetString( 23806155 ) ) );
		this._upToolStripButton.ImageTransparentColor   =  System.Drawing.Color.Magenta;
		this._upToolStripButton.Name   =  StringTable.GetString( 23806006 );
		this._upToolStripButton.Size   =  new System.Drawing.Size( 23, 22 );
		this._upToolStripButton.Text   =  StringTable.GetString( 23805995 );
		this._downToolStripButton.DisplayStyle   =  System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this._downToolStripButton.Image   =  ( ( System.Drawing.Image )componentResourceManager.GetObject( StringTable.GetString( 23805978 ) ) );
		this._downToolStripButton.ImageTransparentColor   =  System.Drawing.Color.Magenta;
		this._downToolStripButton.Name   =  StringTable.GetString( 23805959 );
		this._downToolStripButton.Size   =  new System.Drawing.Size( 23, 22 );
		this._downToolStripButton.Text   =  StringTable.GetString( 23806070 );
		this._toolStripSeparator8.Name   =  StringTable.GetString( 23807725 );
		this._toolStripSeparator8.Size   =  new System.Drawing.Size( 6, 25 );
		this._sortToolStripDropDownButton.DisplayStyle   =  System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		System.Windows.Forms.ToolStripItemCollection dropDownItems   =  this._sortToolStripDropDownButton.DropDownItems;
		System.Windows.Forms.ToolStripItem[] dropDownArray   =  new System.Windows.Forms.ToolStripItem[2];
		dropDownArray[0]   =  this._sortAscendingDropDownItem;
		dropDownArray[1]   =  this._sortDescendingDropDownItem;
		dropDownItems.AddRange( dropDownArray );
		this._sortToolStripDropDownButton.Image  =  ( ( System.Drawing.Image )componentResourceManager.GetObject( StringTable.GetString( 23807703 ) ) );
		this._sortToolStripDropDownButton.ImageTransparentColor   =  System.Drawing.Color.Magenta;
		this._sortToolStripDropDownButton.Name   =  StringTable.GetString( 23807548 );
		this._sortToolStripDropDownButton.Size   =  new System.Drawing.Size( 29, 22 );
		this._sortToolStripDropDownButton.Text   =  StringTable.GetString( 23807539 );
		this._sortAscendingDropDownItem.Name   =  StringTable.GetString( 23807522 );
		this._sortAscendingDropDownItem.Size   =  new System.Drawing.Size( 110, 22 );
		this._sortAscendingDropDownItem.Text   =  StringTable.GetString( 23807504 );
		this._sortDescendingDropDownItem.Name   =  StringTable.GetString( 23807491 );
		this._sortDescendingDropDownItem.Size   =  new System.Drawing.Size( 110, 22 );
		this._sortDescendingDropDownItem.Text   =  StringTable.GetString( 23807602 );
		this._hiddenToolbarToolStripSeparator.Alignment   =  System.Windows.Forms.ToolStripItemAlignment.Right;
		this._hiddenToolbarToolStripSeparator.Name   =  StringTable.GetString( 23807581 );
		this._hiddenToolbarToolStripSeparator.Size   =  new System.Drawing.Size( 6, 25 );
		System.Windows.Forms.ToolStripItemCollection contextMenuItems   =  this._contextMenuStrip.Items;
		System.Windows.Forms.ToolStripItem[] contextMenuArray   =  new System.Windows.Forms.ToolStripItem[8];
		contextMenuArray[0]   =  this._addToolStripMenuItem;
		contextMenuArray[1]   =  this._editToolStripMenuItem;
		contextMenuArray[2]   =  this._deleteToolStripMenuItem;
		contextMenuArray[3]   =  this._toolStripSeparator7;
		contextMenuArray[4]   =  this._upToolStripMenuItem;
		contextMenuArray[5]   =  this._downToolStripMenuItem;
		contextMenuArray[6]   =  this._toolStripSeparator9;
		contextMenuArray[7]   =  this._sortToolStripMenuItem;
		contextMenuItems.AddRange( contextMenuArray );
		this._contextMenuStrip.Name   =  StringTable.GetString( 23807555 );
		this._contextMenuStrip.Size   =  new System.Drawing.Size( 191, 148 );
		this._addToolStripMenuItem.Name   =  StringTable.GetString( 23807910 );
		this._addToolStripMenuItem.ShortcutKeys   =  System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control;
		this._addToolStripMenuItem.Size   =  new System.Drawing.Size( 190, 22 );
		this._addToolStripMenuItem.Text   =  StringTable.GetString( 23807892 );
		this._editToolStripMenuItem.Name   =  StringTable.GetString( 23807879 );
		this._editToolStripMenuItem.ShortcutKeys   =  System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control;
		this._editToolStripMenuItem.Size   =  new System.Drawing.Size( 190, 22 );
		this._editToolStripMenuItem.Text   =  StringTable.GetString( 23807986 );
		this._deleteToolStripMenuItem.Name   =  StringTable.GetString( 23809077 );
		this._deleteToolStripMenuItem.ShortcutKeyDisplayString   =  StringTable.GetString( 23809062 );
		this._deleteToolStripMenuItem.Size   =  new System.Drawing.Size( 190, 22 );
		this._deleteToolStripMenuItem.Text   =  StringTable.GetString( 23809048 );
		this._toolStripSeparator7.Name   =  StringTable.GetString( 23807963 );
		this._toolStripSeparator7.Size   =  new System.Drawing.Size( 187, 6 );
		this._upToolStripMenuItem.Name   =  StringTable.GetString( 23809133 );
		this._upToolStripMenuItem.ShortcutKeys   =  System.Windows.Forms.Keys.Up | System.Windows.Forms.Keys.Control;
		this._upToolStripMenuItem.Size   =  new System.Drawing.Size( 190, 22 );
		this._upToolStripMenuItem.Text   =  StringTable.GetString( 23809122 );
		this._downToolStripMenuItem.Name   =  StringTable.GetString( 23809097 );
		this._downToolStripMenuItem.ShortcutKeys   =  System.Windows.Forms.Keys.Down | System.Windows.Forms.Keys.Control;
		this._downToolStripMenuItem.Size   =  new System.Drawing.Size( 190, 22 );
		this._downToolStripMenuItem.Text   =  StringTable.GetString( 23807800 );
		this._toolStripSeparator9.Name   =  StringTable.GetString( 23807783 );
		this._toolStripSeparator9.Size   =  new System.Drawing.Size( 187, 6 );
		System.Windows.Forms.ToolStripItemCollection sortMenuItems   =  this._sortToolStripMenuItem.DropDownItems;
		System.Windows.Forms.ToolStripItem[] sortMenuArray   =  new System.Windows.Forms.ToolStripItem[2];
		sortMenuArray[0]   =  this._sortAscendingToolStripMenuItem;
		sortMenuArray[1]   =  this._sortDescendingToolStripMenuItem;
		sortMenuItems.AddRange( sortMenuArray );
		this._sortToolStripMenuItem.Name   =  StringTable.GetString( 23807748 );
		this._sortToolStripMenuItem.Size   =  new System.Drawing.Size( 190, 22 );
		this._sortToolStripMenuItem.Text   =  StringTable.GetString( 23807867 );
		this._sortAscendingToolStripMenuItem.Name   =  StringTable.GetString( 23807842 );
		this._sortAscendingToolStripMenuItem.Size   =  new System.Drawing.Size( 110, 22 );
		this._sortAscendingToolStripMenuItem.Text   =  StringTable.GetString( 23807504 );
		this._sortDescendingToolStripMenuItem.Name   =  StringTable.GetString( 23807820 );
		this._sortDescendingToolStripMenuItem.Size   =  new System.Drawing.Size( 110, 22 );
		this._sortDescendingToolStripMenuItem.Text   =  StringTable.GetString( 23807602 );
		this._imageList.ColorDepth   =  System.Windows.Forms.ColorDepth.Depth32Bit;
		this._imageList.ImageSize   =  new System.Drawing.Size( 16, 16 );
		this._imageList.TransparentColor   =  System.Drawing.Color.Transparent;
		this._treeView.FullRowSelect   =  true;
		this._treeView.HideSelection   =  false;
		this._treeView.ItemHeight   =  18;
		this._treeView.LabelEdit   =  true;
		this._treeView.Location   =  new System.Drawing.Point( 8, 56 );
		this._treeView.Name   =  StringTable.GetString( 23807167 );
		this._treeView.ShowLines   =  false;
		this._treeView.ShowRootLines   =  false;
		this._treeView.Size   =  new System.Drawing.Size( 144, 120 );
		this._treeView.TabIndex   =  1;
		this._header.BackColor   =  System.Drawing.Color.SlateGray;
		this._header.Dock   =  System.Windows.Forms.DockStyle.Top;
		this._header.ForeColor   =  System.Drawing.Color.White;
		this._header.Location   =  new System.Drawing.Point( 0, 0 );
		this._header.Name   =  StringTable.GetString( 23807150 );
		this._header.SetShowBottomBar( true );
		this._header.SetShowLeftBar( true );
		this._header.SetShowRightBar( true );
		this._header.Size   =  new System.Drawing.Size( 200, 24 );
		this._header.TabIndex   =  0;
		this._header.TabStop   =  false;
		this._header.SetTitle( StringTable.GetString( 23810046 ) );
		base.AutoScaleDimensions   =  new System.Drawing.SizeF( 6f, 12f );
		base.AutoScaleMode   =  System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add( this._treeView );
		base.Controls.Add( this._toolStrip );
		base.Controls.Add( this._header );
		base.Name   =  StringTable.GetString( 23807135 );
		base.Size   =  new System.Drawing.Size( 200, 200 );
		this._toolStrip.ResumeLayout( false );
		this._toolStrip.PerformLayout();
		this._contextMenuStrip.ResumeLayout( false );
		base.ResumeLayout( false );
		this.PerformLayout();
	}

	#endregion

	private SectionHeader _header;
	/// <summary>
	/// Set only during MoveSelectedUp/MoveSelectedDown and reported by IsUpdating.
	/// </summary>
	private bool _updating;
	/// <summary>
	/// May be null, in which case FillTree leaves the tree empty. AddNode and the edit paths expect
	/// it to be set.
	/// </summary>
	private System.Data.DataTable _dataTable;
	/// <summary>
	/// Cached title; GetHeaderText refreshes it from the header before returning it.
	/// </summary>
	private string _headerText;
	/// <summary>
	/// Text given to nodes created by the add command before the user renames them in place.
	/// </summary>
	private string _defaultNodeName;
	private bool _leftSeparatorVisible;
	private bool _rightSeparatorVisible;
	/// <summary>
	/// Container for components that need disposing but aren't child controls; released in Dispose.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.ToolStrip _toolStrip;
	private System.Windows.Forms.ToolStripButton _addToolStripButton;
	private System.Windows.Forms.ToolStripButton _deleteToolStripButton;
	private System.Windows.Forms.ToolStripSeparator _toolStripSeparator6;
	private System.Windows.Forms.ToolStripButton _upToolStripButton;
	private System.Windows.Forms.ToolStripButton _downToolStripButton;
	private System.Windows.Forms.ToolStripSeparator _toolStripSeparator8;
	private System.Windows.Forms.ToolStripDropDownButton _sortToolStripDropDownButton;
	private System.Windows.Forms.ToolStripMenuItem _sortAscendingDropDownItem;
	private System.Windows.Forms.ToolStripMenuItem _sortDescendingDropDownItem;
	private System.Windows.Forms.ContextMenuStrip _contextMenuStrip;
	private System.Windows.Forms.ToolStripMenuItem _addToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _deleteToolStripMenuItem;
	private System.Windows.Forms.ToolStripSeparator _toolStripSeparator7;
	private System.Windows.Forms.ToolStripMenuItem _upToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _downToolStripMenuItem;
	private System.Windows.Forms.ToolStripSeparator _toolStripSeparator9;
	private System.Windows.Forms.ToolStripMenuItem _sortToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _sortAscendingToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem _sortDescendingToolStripMenuItem;
	private System.Windows.Forms.ImageList _imageList;
	private System.Windows.Forms.ToolStripButton _editToolStripButton;
	private System.Windows.Forms.ToolStripMenuItem _editToolStripMenuItem;
	private System.Windows.Forms.ToolStripSeparator _windowToolStripSeparator;
	private System.Windows.Forms.ToolStripSeparator _hiddenToolbarToolStripSeparator;
	/// <summary>
	/// Each node's Tag holds the DataRow it shows. Every cast from Tag in this class depends on
	/// that.
	/// </summary>
	private DataListTreeView _treeView;
}
