using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Shows the image nodes of a tree view (a RecordData tag whose url holds a base64 image) as a list.
/// </summary>
internal sealed class DetailsPanel : UserControl {
	#region Fields, Constructor
	IContainer components;
	ListView _view;
	ContextMenuStrip _menu;
	ToolStripMenuItem _copyMenu;
	ToolStripMenuItem _pasteMenu;
	ToolStripSeparator _separator;
	ToolStripMenuItem _refreshMenu;
	ImageList _images;
	EventHandler _itemChosenAction;
	TreeView _tree;
	int _detailLevel;

	public DetailsPanel() {
		InitializeComponent();
		_view.Columns.Add( string.Empty );
		_view.SelectedIndexChanged += new EventHandler( _view_SelectedIndexChanged );
		_view.MouseDoubleClick += new MouseEventHandler( _view_MouseDoubleClick );
		_view.KeyDown += new KeyEventHandler( _view_KeyDown );
		_copyMenu.Click += delegate { CopySelectedImage( false ); };
		_pasteMenu.Click += delegate { CopySelectedImage( true ); };
		_refreshMenu.Click += delegate { RefreshDetails(); };
	}
	#endregion

	#region Component Designer
	protected override void Dispose( bool disposing ) {
		if ( disposing && components != null ) {
			components.Dispose();
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		this._view = new System.Windows.Forms.ListView();
		this._menu = new System.Windows.Forms.ContextMenuStrip( this.components );
		this._copyMenu = new System.Windows.Forms.ToolStripMenuItem();
		this._pasteMenu = new System.Windows.Forms.ToolStripMenuItem();
		this._separator = new System.Windows.Forms.ToolStripSeparator();
		this._refreshMenu = new System.Windows.Forms.ToolStripMenuItem();
		this._images = new System.Windows.Forms.ImageList( this.components );
		this._menu.SuspendLayout();
		this.SuspendLayout();
		this._view.ContextMenuStrip = this._menu;
		this._view.Dock = System.Windows.Forms.DockStyle.Fill;
		this._view.FullRowSelect = true;
		this._view.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
		this._view.HideSelection = false;
		this._view.MultiSelect = false;
		this._view.Name = "_view";
		this._view.SmallImageList = this._images;
		this._view.TabIndex = 1;
		this._view.UseCompatibleStateImageBehavior = false;
		this._view.View = System.Windows.Forms.View.Details;
		this._menu.Items.AddRange( new System.Windows.Forms.ToolStripItem[] { this._copyMenu, this._pasteMenu, this._separator, this._refreshMenu } );
		this._menu.Name = "_menu";
		this._copyMenu.Name = "_copyMenu";
		this._copyMenu.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
		this._copyMenu.Text = "Copy(&C)";
		this._pasteMenu.Name = "_pasteMenu";
		this._pasteMenu.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V;
		this._pasteMenu.Text = "Paste(&V)";
		this._separator.Name = "_separator";
		this._refreshMenu.Name = "_refreshMenu";
		this._refreshMenu.ShortcutKeys = System.Windows.Forms.Keys.F5;
		this._refreshMenu.Text = "Search &Forward";
		this._images.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
		this._images.ImageSize = new System.Drawing.Size( 16, 16 );
		this.Controls.Add( this._view );
		this.Name = "DetailsPanel";
		this.Size = new System.Drawing.Size( 238, 366 );
		this._menu.ResumeLayout( false );
		this.ResumeLayout( false );
	}
	#endregion

	#region Property Accessor, Events
	internal void AddItemChosenHandler( EventHandler value ) {
		_itemChosenAction += value;
	}

	/// <summary>Sets the tree view whose image nodes are listed.</summary>
	internal void SetWindowTree( TreeView value ) {
		_tree = value;
	}

	/// <summary>Sets the maximum number of listed images and refreshes the list.</summary>
	internal void SetDetailLevel( int value ) {
		_detailLevel = value;
		RefreshDetails();
	}

	internal ListView GetItemList() {
		return _view;
	}
	#endregion

	#region Methods
	/// <summary>Rebuilds the list from the top-level nodes of the tree view that carry an image.</summary>
	internal void RefreshDetails() {
		try {
			_view.BeginUpdate();
			_view.Items.Clear();
			_images.Images.Clear();
			if ( _tree == null ) {
				return;
			}
			int count = 0;
			foreach ( TreeNode node in _tree.Nodes ) {
				RecordData record = node.Tag as RecordData;
				if ( record == null || string.IsNullOrEmpty( record.GetUrl() ) ) {
					continue;
				}
				Image image = AppUtilities.Base64ToImage( record.GetUrl() );
				if ( image == null ) {
					continue;
				}
				count++;
				if ( _detailLevel < count ) {
					break;
				}
				_images.Images.Add( image );
				ListViewItem item = _view.Items.Add( node.Text, _images.Images.Count - 1 );
				item.Tag = image;
			}
			_view.AutoResizeColumns( ColumnHeaderAutoResizeStyle.HeaderSize );
			if ( 0 < _view.Items.Count ) {
				_view.Items[0].Selected = true;
				_view.Items[0].Focused = true;
			}
		}
		finally {
			_view.EndUpdate();
			_copyMenu.Enabled = _pasteMenu.Enabled = _view.SelectedItems.Count != 0;
		}
	}

	// Puts the selected image on the clipboard; with doAction, tells the listeners an item was chosen.
	void CopySelectedImage( bool doAction ) {
		if ( _view.SelectedItems.Count == 0 ) return;
		Image image = _view.SelectedItems[0].Tag as Image;
		if ( image == null ) return;
		Clipboard.SetImage( image );
		if ( doAction && _itemChosenAction != null ) {
			_itemChosenAction( this, new EventArgs() );
		}
	}
	#endregion

	#region Event Handlers
	void _view_SelectedIndexChanged( object sender, EventArgs e ) {
		_copyMenu.Enabled = _pasteMenu.Enabled = _view.SelectedItems.Count != 0;
	}

	void _view_MouseDoubleClick( object sender, MouseEventArgs e ) {
		try {
			if ( e.Button == MouseButtons.Left ) CopySelectedImage( true );
		}
		catch ( Exception ex ) {
			AppUtilities.ShowError( this, ex );
		}
	}

	void _view_KeyDown( object sender, KeyEventArgs e ) {
		try {
			if ( e.KeyCode == Keys.Enter ) CopySelectedImage( true );
		}
		catch ( Exception ex ) {
			AppUtilities.ShowError( this, ex );
		}
	}
	#endregion
}
