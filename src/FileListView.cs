/*
 * Lists the top-level nodes of a bound TreeView that carry a RecordData tag with a non-empty
 * description, up to an item limit, in a one-column details ListView that shares the tree's image
 * list. Each item keeps its description string in Tag. Selecting an item shows that text in an
 * optional detail TextBox and enables the Copy menu item. Copy, Paste, double-click and Enter put
 * the description on the clipboard and raise the copied callback, and all but Copy also raise the
 * chosen callback. F5 rebuilds the list, and dragging an item drags its description as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Shows the described nodes of a tree view as a list.
/// </summary>
public sealed class FileListView : UserControl {
	#region Fields, Constructor
	IContainer components;
	ListView _view;
	ContextMenuStrip _menu;
	ToolStripMenuItem _copyMenu;
	ToolStripMenuItem _searchForwardMenu;
	ImageList _il;
	ToolStripMenuItem _pastMenu;
	/// <summary>
	/// Callbacks raised by PasteCopiedRegex: the first after every clipboard copy, the second only
	/// when the copy is asked to act as well.
	/// </summary>
	EventHandler _itemCopiedAction, _itemChosenAction;
	TreeView _tree;
	TextBox _targetTextBox;
	/// <summary>
	/// Holds the item limit read and written by GetItemLimit and SetItemLimit; it starts at 0, so
	/// RefreshList lists nothing until a positive limit is set.
	/// </summary>
	int _textOriginIndex;

	/// <summary>
	/// Constructs a new instance of FileListView.
	/// </summary>
	public FileListView()
	{
		InitializeComponent();
		_view.Dock = DockStyle.Fill;
		_view.MultiSelect = false;
		_view.View = View.Details;
		// The single header-less column makes each item show as a plain row; ResizeColumns sizes
		// it after each rebuild.
		_view.Columns.Add( string.Empty );
		_view.HeaderStyle = ColumnHeaderStyle.None;
		_view.LabelEdit = false;
		// Keeps the selected row highlighted while focus is elsewhere, such as in the detail box.
		_view.HideSelection = false;
		_view.FullRowSelect = true;
		_view.ContextMenuStrip = _menu;
		_view.SelectedIndexChanged += new EventHandler( _view_SelectedIndexChanged );
		_view.MouseDoubleClick += new MouseEventHandler( _view_MouseDoubleClick );
		_view.KeyDown += new KeyEventHandler( _view_KeyDown );
		_view.ItemDrag += new ItemDragEventHandler( _view_ItemDrag );
		_copyMenu.Click += new EventHandler( _copyButton_Click );
		_pastMenu.Click += new EventHandler( _pasteButton_Click );
		_searchForwardMenu.Click += new EventHandler( _refreshButton_Click );
		_copyMenu.Image = _il.Images["Copy"];
		_searchForwardMenu.Image = _il.Images["SearchForward"];

		// init
		_targetTextBox = null;
	}
	#endregion

	#region Component Designer
	protected override void Dispose( bool disposing )
	{
		if ( disposing ) {
			if ( components != null ) {
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( FileListView ) );
		this._view = new System.Windows.Forms.ListView();
		this._menu = new System.Windows.Forms.ContextMenuStrip( this.components );
		this._copyMenu = new System.Windows.Forms.ToolStripMenuItem();
		this._searchForwardMenu = new System.Windows.Forms.ToolStripMenuItem();
		this._il = new System.Windows.Forms.ImageList( this.components );
		this._pastMenu = new System.Windows.Forms.ToolStripMenuItem();
		this._toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
		this._menu.SuspendLayout();
		this.SuspendLayout();
		// 
		// _view
		// 
		this._view.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
					| System.Windows.Forms.AnchorStyles.Left )
					| System.Windows.Forms.AnchorStyles.Right ) ) );
		this._view.Location = new System.Drawing.Point( 4, 4 );
		this._view.Name = "_view";
		this._view.Size = new System.Drawing.Size( 152, 240 );
		this._view.TabIndex = 1;
		this._view.UseCompatibleStateImageBehavior = false;
		// 
		// _menu
		// 
		this._menu.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
        this._copyMenu,
        this._pastMenu,
        this._toolStripSeparator1,
        this._searchForwardMenu} );
		this._menu.Name = "_menu";
		this._menu.Size = new System.Drawing.Size( 211, 76 );
		// 
		// _copyMenu
		// 
		this._copyMenu.Name = "_copyMenu";
		this._copyMenu.ShortcutKeys = ( ( System.Windows.Forms.Keys ) ( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C ) ) );
		this._copyMenu.Size = new System.Drawing.Size( 210, 22 );
		this._copyMenu.Text = "Copy(&C)";
		// 
		// _searchForwardMenu
		// 
		this._searchForwardMenu.Name = "_searchForwardMenu";
		this._searchForwardMenu.ShortcutKeys = System.Windows.Forms.Keys.F5;
		this._searchForwardMenu.Size = new System.Drawing.Size( 210, 22 );
		this._searchForwardMenu.Text = "Search &Forward";
		// 
		// _il
		// 
		this._il.ImageStream = ( ( System.Windows.Forms.ImageListStreamer ) ( resources.GetObject( "_il.ImageStream" ) ) );
		this._il.TransparentColor = System.Drawing.Color.Transparent;
		this._il.Images.SetKeyName( 0, "Copy" );
		this._il.Images.SetKeyName( 1, "SearchForward" );
		// 
		// _pastMenu
		// 
		this._pastMenu.Name = "_pastMenu";
		this._pastMenu.ShortcutKeys = ( ( System.Windows.Forms.Keys ) ( ( System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V ) ) );
		this._pastMenu.Size = new System.Drawing.Size( 210, 22 );
		this._pastMenu.Text = "Paste(&V)";
		// 
		// _toolStripSeparator1
		// 
		this._toolStripSeparator1.Name = "_toolStripSeparator1";
		this._toolStripSeparator1.Size = new System.Drawing.Size( 207, 6 );
		// 
		// FileListView
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add( this._view );
		this.Name = "GrammarStructureTreeControl";
		this.Size = new System.Drawing.Size( 238, 366 );
		this._menu.ResumeLayout( false );
		this.ResumeLayout( false );
	}
	#endregion

	#region Property Accessor, Events

	internal void AddItemCopiedHandler( EventHandler value ) {
		_itemCopiedAction += value;
	}

	internal void RemoveItemCopiedHandler( EventHandler value ) {
		_itemCopiedAction -= value;
	}

	internal void AddItemChosenHandler( EventHandler value ) {
		_itemChosenAction += value;
	}

	internal void RemoveItemChosenHandler( EventHandler value ) {
		_itemChosenAction -= value;
	}

	/// <summary>
	/// Gets tree view whose nodes are listed.
	/// </summary>
	internal TreeView GetFolderTree() {
		return _tree;
	}

	/// <summary>
	/// Sets tree view whose nodes are listed.
	/// </summary>
	internal void SetFolderTree( TreeView value ) {
		_tree = value;
	}

	/// <summary>
	/// Gets TextBox control which shows the description of the selected item.
	/// </summary>
	internal TextBox GetDetailBox() {
		return _targetTextBox;
	}

	/// <summary>
	/// Sets TextBox control which shows the description of the selected item.
	/// </summary>
	internal void SetDetailBox( TextBox value ) {
		_targetTextBox = value;
	}

	/// <summary>
	/// Gets the maximum number of listed items.
	/// </summary>
	internal int GetItemLimit() {
		return _textOriginIndex;
	}

	/// <summary>
	/// Sets the maximum number of listed items and refreshes the list.
	/// </summary>
	internal void SetItemLimit( int value ) {
		// Setting the limit rebuilds at once, so the tree should be set first; otherwise the list
		// is only cleared.
		_textOriginIndex = value;
		RefreshList();
	}

	/// <summary>
	/// Gets ListView control which is used in this control.
	/// </summary>
	internal ListView GetItemList() {
		return _view;
	}
	#endregion

	#region Methods

	/// <summary>
	/// Rebuilds the list from the nodes of the tree view.
	/// </summary>
	internal void RefreshList() {
		// BeginUpdate stops redrawing while items are replaced; the finally block runs EndUpdate
		// on every path, including the early returns for a missing or empty tree, which leave the
		// list empty.
		try {
			_view.BeginUpdate();
			_view.Items.Clear();
			if ( _tree == null ) {
				return;
			}
			if ( _tree.Nodes.Count == 0 ) {
				return;
			}

			// share the images of the tree
			ImageList images = _tree.ImageList;
			_view.SmallImageList = images;
			CopyNodesToListView( _tree );
			ResizeColumns();

			// select the first item
			if ( 0 < _view.Items.Count ) {
				// Selecting the first item raises SelectedIndexChanged, whose handler fills the
				// detail box with that item's description.
				_view.Items[0].Selected = true;
				_view.Items[0].Focused = true;
			}
		}
		finally {
			_view.EndUpdate();
		}
	}

	internal void ResizeColumns() {
		_view.AutoResizeColumns( ColumnHeaderAutoResizeStyle.HeaderSize );
	}

	#region Tree Renderer
	/// <summary>
	/// Only the tree's root nodes are visited, not their children. The count rises before the limit
	/// test: with a limit of 3, the fourth described node makes the count 4, 3 &lt; 4 ends the
	/// loop, and 3 items remain; a limit of 0 or less adds none. Nodes with a null Tag or an empty
	/// description are skipped and not counted.
	/// </summary>
	void CopyNodesToListView( TreeView treeNodeCollection ) {
		TreeNodeCollection collection = treeNodeCollection.Nodes;

		// convert for each node
		int indexLimit = 0;
		for ( int i = 0; i < collection.Count; i++ ) {
			TreeNode node = collection[i];
			string itemName = node.Text;

			// get the item to be added
			RecordData gramItem = null;
			if ( node.Tag != null ) {
				// A Tag of any type other than RecordData throws InvalidCastException here, out of
				// RefreshList.
				gramItem = (RecordData)node.Tag;

				// add the item only if it has a description
				string pattern = gramItem.GetDescription();
				if ( !string.IsNullOrEmpty( pattern ) ) {
					// count the added item and stop at the limit
					indexLimit++;
					if ( _textOriginIndex < indexLimit ) {
						break;
					}

					// make the item and add it to the listview
					string keyOfItem = node.ImageKey;
					ListViewItem item = _view.Items.Add( itemName );
					item.ImageKey = keyOfItem;
					// The description string stored here feeds the detail box, the clipboard and
					// drag and drop.
					item.Tag = pattern;
				}
			}
		}

		// invoke an action to adjust the UI
		CopyDragAction();
	}

	/// <summary>
	/// Right after a rebuild nothing is selected yet, so this disables Copy and empties the detail
	/// box; the selection RefreshList makes next fills it again.
	/// </summary>
	void CopyDragAction() {
		if ( _view.SelectedItems.Count == 0 ) {
			_copyMenu.Enabled = false;
			SetTextBoxText( string.Empty );
			return;
		}

		_copyMenu.Enabled = true;
		SetTextBoxText( _view.SelectedItems[0].Tag.ToString() );
	}

	void SetTextBoxText( string value ) {
		// Without a detail box the text is dropped.
		if ( _targetTextBox != null ) {
			_targetTextBox.Text = value;
		}
	}
	#endregion
	#endregion

	#region Event Handlers
	void _view_SelectedIndexChanged( object sender, EventArgs e ) {
		try {
			CopyDragAction();
		}
		catch ( Exception ex ) {
			AppUtilities.ShowError( this, ex );
		}
		finally {
			this.Cursor = Cursors.Default;
		}
	}

	void _view_MouseDoubleClick( object sender, MouseEventArgs e ) {
		try {
			// Only a left-button double-click copies and chooses.
			if ( e.Button != MouseButtons.Left ) return;
			PasteCopiedRegex( true );
		}
		catch ( Exception ex ) {
			AppUtilities.ShowError( this, ex );
		}
	}

	void _view_KeyDown( object sender, KeyEventArgs e ) {
		try {
			if ( e.KeyCode == Keys.Enter ) {
				PasteCopiedRegex( true );
			}
		}
		catch ( Exception ex ) {
			AppUtilities.ShowError( this, ex );
		}
	}

	void _copyButton_Click( object sender, EventArgs e ) {
		try {
			// Copy and Ctrl+C put the text on the clipboard without raising the chosen callback.
			PasteCopiedRegex();
		}
		catch ( Exception ex ) {
			AppUtilities.ShowError( this, ex );
		}
	}

	void _pasteButton_Click( object sender, EventArgs e ) {
		try {
			PasteCopiedRegex( true );
		}
		catch ( Exception ex ) {
			AppUtilities.ShowError( this, ex );
		}
	}

	void PasteCopiedRegex() {
		PasteCopiedRegex( false );
	}

	/// <summary>
	/// Returns without copying or notifying when nothing is selected or the item's description is
	/// missing or empty. Clipboard.SetText runs first, so if it throws, neither callback is raised
	/// and the calling handler shows the error.
	/// </summary>
	void PasteCopiedRegex( bool doAction ) {
		if ( _view.SelectedItems.Count == 0 ) return;
		ListViewItem item = _view.SelectedItems[0];
		if ( item.Tag == null ) return;

		// if copied pattern is available, copy it to clipboard
		string pattern = item.Tag.ToString();
		if ( !string.IsNullOrEmpty( pattern ) ) {
			Clipboard.SetText( pattern );
		}
		else {
			return;
		}

		// notify the listeners
		if ( _itemCopiedAction != null ) {
			_itemCopiedAction( this, new EventArgs() );
		}
		if ( doAction ) {
			if ( _itemChosenAction != null ) {
				_itemChosenAction( this, new EventArgs() );
			}
		}
	}

	void _refreshButton_Click( object sender, EventArgs e ) {
		try {
			// The wait cursor shows during the rebuild and is reset in finally even if it fails.
			this.Cursor = Cursors.WaitCursor;
			RefreshList();
		}
		catch ( Exception ex ) {
			AppUtilities.ShowError( this, ex );
		}
		finally {
			this.Cursor = Cursors.Default;
		}
	}

	void _view_ItemDrag( object sender, ItemDragEventArgs e ) {
		try {
			// SelectedItems[0] throws when a drag starts with nothing selected; the empty catch
			// below drops that and any drag exception without showing an error.
			ListViewItem item = _view.SelectedItems[0];
			if ( item.Tag != null ) {
				string pattern = item.Tag.ToString();
				if ( !string.IsNullOrEmpty( pattern ) ) {
					_view.DoDragDrop( pattern, DragDropEffects.Copy );
				}
			}
		}
		catch {
		}
	}
	#endregion

	ToolStripSeparator _toolStripSeparator1;
}
