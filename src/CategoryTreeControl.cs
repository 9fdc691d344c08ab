/*
 * A user control shows a TreeView with one fixed root node holding folders and items, and keeps a
 * DataTable as the flat stored form of that tree. SetNodeTable rebuilds the tree from the table's
 * rows one level at a time. GetNodeTable and the add operations rewrite the table from the tree
 * before they return it or pick a new id. Each node's Tag holds a RecordData, and its ImageKey
 * decides whether it is an item (leaf) or a container; the edit, selection, delete and drag-drop
 * handlers all branch on that key. During a drag, DragDrop fills the drop-state fields, and
 * StartNodeDrag reads and resets them once DoDragDrop returns.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// フォルダとアイテムをツリーで表示・編集するコントロール
/// </summary>
internal sealed class CategoryTreeControl : System.Windows.Forms.UserControl
{

	#region 定数
	/// <summary>
	/// Image keys stored on nodes. ImageKeyIsItem treats the five kind keys and ItemImageKey as
	/// items. RootImageKey, FolderImageKey and the other keys count as containers. All are read
	/// once from StringTable when the type initializes.
	/// </summary>
	internal static readonly string RootImageKey			= StringTable.GetString( 23809747 );
	internal static readonly string FolderImageKey		= StringTable.GetString( 23809734 );
	internal static readonly string ItemImageKey			= StringTable.GetString( 23809631 );
	internal static readonly string KindOneImageKey		= StringTable.GetString( 23809589 );
	internal static readonly string KindTwoImageKey		= StringTable.GetString( 23809576 );
	internal static readonly string KindThreeImageKey		= StringTable.GetString( 23809570 );
	internal static readonly string KindFourImageKey		= StringTable.GetString( 23809654 );
	internal static readonly string AlternateImageKey		= StringTable.GetString( 23809557 );
	internal static readonly string PlaceholderImageKey	= StringTable.GetString( 23809540 );
	internal static readonly string KindFiveImageKey		= StringTable.GetString( 23809612 );
	#endregion

	#region 列名
	/// <summary>
	/// Column names of the bound DataTable. RefreshDataTableToTreeView and WriteNodeRows read and
	/// write every column through these, so a table passed to SetNodeTable must contain them.
	/// ColumnNode is added only to the working clone built during a rebuild, where it holds the
	/// TreeNode made for each row.
	/// </summary>
	private static readonly string ColumnText				= StringTable.GetString( 23806265 );
	private static readonly string ColumnLevel			= StringTable.GetString( 23812666 );
	private static readonly string ColumnIndex			= StringTable.GetString( 23806252 );
	private static readonly string ColumnPathKey			= StringTable.GetString( 23806240 );
	private static readonly string ColumnName				= StringTable.GetString( 23807439 );
	private static readonly string ColumnParentLevel		= StringTable.GetString( 23812608 );
	private static readonly string ColumnParentIndex		= StringTable.GetString( 23812722 );
	private static readonly string ColumnParentPathKey	= StringTable.GetString( 23812700 );
	private static readonly string ColumnExpanded			= StringTable.GetString( 23812820 );
	private static readonly string ColumnImageKey			= StringTable.GetString( 23812684 );
	private static readonly string ColumnDescription		= StringTable.GetString( 23812675 );
	private static readonly string ColumnAuthor			= StringTable.GetString( 23813046 );
	private static readonly string ColumnLocation			= StringTable.GetString( 23813032 );
	private static readonly string ColumnUrl				= StringTable.GetString( 23813027 );
	private static readonly string ColumnKind				= StringTable.GetString( 23813015 );
	private static readonly string ColumnNode				= StringTable.GetString( 23812654 );
	#endregion

	#region イベント関連
	/// <summary>
	/// ノード削除時に発生させるハンドラ
	/// </summary>
	private TreeViewEventHandler _NodeRemoved;

	/// <summary>
	/// ルート選択時に発生させるハンドラ
	/// </summary>
	private TreeViewEventHandler _RootSelected;

	/// <summary>
	/// フォルダ選択時に発生させるハンドラ
	/// </summary>
	private TreeViewEventHandler _NodeSelected;

	/// <summary>
	/// アイテム選択時に発生させるハンドラ
	/// </summary>
	private TreeViewEventHandler _SpecialNodeSelected;

	/// <summary>
	/// アイテム以外の選択時に発生させるハンドラ
	/// </summary>
	private TreeViewEventHandler _AnyNodeSelected;

	/// <summary>
	/// 編集完了時(アイテム)に発生させるハンドラ
	/// </summary>
	private NodeLabelEditEventHandler _SpecialLabelEdited;

	/// <summary>
	/// 編集完了時(RootItem)に発生させるハンドラ
	/// </summary>
	private NodeLabelEditEventHandler _RootLabelEdited;

	/// <summary>
	/// アイテム実行時に発生させるハンドラ
	/// </summary>
	private TreeViewEventHandler _NodeActivated;

	/// <summary>
	/// ドラッグアンドドロップ完了時に発生させるハンドラ
	/// </summary>
	private ResultHandler _NodeChanged;
	#endregion

	#region データ系
	/// <summary>
	/// 使用するデータテーブル
	/// </summary>
	private DataTable DataTable						= null;
	/// <summary>
	/// 変更されたかどうか
	/// </summary>
	private bool		_IsModified						= false;
	#endregion
	#region 状態保持
	#region フラグ関係
	/// <summary>
	/// ルートノードを選択中かどうか
	/// </summary>
	private bool _IsRootKeyMg = false;

	/// <summary>
	/// TreeViewのRoot項目
	/// （コンストラクタで追加するようになっているので必ず存在する
	/// </summary>
	private  System.Windows.Forms.TreeNode _RootTreeNode = null;

	/// <summary>
	/// アイテムを表示しないかどうか
	/// </summary>
	private bool _IsFilterItem = false;
	#endregion
	#region 表示文字列
	/// <summary>
	/// 新規アイテムの文字列
	/// </summary>
	private string ConstRootText = null;

	/// <summary>
	/// 新規フォルダの文字列
	/// </summary>
	private string ConstErrorText = null;
	#endregion
	#region ドラッグアンドドロップで使用する場所

	/// <summary>
	/// ドラッグ
	/// </summary>
	private System.Windows.Forms.DragDropEffects _DragEffects = DragDropEffects.None;

	/// <summary>
	/// ドラッグアンドドロップの方法
	/// </summary>
	private DragMode _CurrentDragDropMode;

	/// <summary>
	/// ドロップ可能な位置
	/// </summary>
	private DropPosition _CurrentDropPosition;

	/// <summary>
	/// ドロップを受けたかどうか
	/// </summary>
	private bool _AcceptDrop = false;

	/// <summary>
	/// ドロップした際にデータを入れる
	/// </summary>
	private object _DropTreeOrDayDrid = null;

	/// <summary>
	/// ドロップで生成したTreeNode
	/// </summary>
	private System.Windows.Forms.TreeNode _DragTreeNode = null;

	/// <summary>
	/// DG確認用のプロパティ値
	/// </summary>
	private string _DGValue = string.Empty;
	#endregion
	#endregion

	#region 妙な描画を減らすための一時的なTreeNodeが格納されている

	/// <summary>
	/// 選択中のNodeアイテム
	/// </summary>
	private System.Windows.Forms.TreeNode NowSelectTreeNode = null;

	#endregion

	#region コントロール
	/// <summary>
	/// Designer-created parts. InitializeComponent assigns them, and the constructor adjusts
	/// treeView after that call.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.TreeView treeView;
	private System.Windows.Forms.ImageList imageList;
	#endregion

	#region コンストラクタ
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CategoryTreeControl()
	{
		// Double buffering and painting everything in WM_PAINT reduce flicker. ResizeRedraw
		// repaints the whole control whenever its size changes.
		this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );
		this.SetStyle( ControlStyles.UserPaint, true );
		this.SetStyle( ControlStyles.ResizeRedraw, true );
		this.SetStyle( ControlStyles.DoubleBuffer, true );
		this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );

		// InitializeComponent creates treeView and imageList, so the settings below must come
		// after it.
		this.InitializeComponent();

		// HideSelection false keeps the selected node highlighted when focus leaves the tree.
		// LabelEdit true makes F2 in treeView_KeyDown start an in-place edit instead of raising
		// NodeActivated.
		this.treeView.Dock = DockStyle.Fill;
		this.treeView.HideSelection = false;
		// The separator is set on the TreeView itself. BuildPathKey joins its keys with
		// AppConstants.IndexPathSeparator instead.
		this.treeView.PathSeparator = AppConstants.TreePathSeparator;
		this.treeView.ImageList = this.imageList;
		this.treeView.LabelEdit = true;

		this._IsModified = false;
		this.ConstRootText = StringTable.GetString( 23810046 );
		this.ConstErrorText = StringTable.GetString( 23807467 );

		//ルート項目の追加
		this._RootTreeNode = this.treeView.Nodes.Add( StringTable.GetString( 23807450 ) );
		// The root node exists from here on. ClearChildren, FindNodeByTag,
		// RefreshDataTableToTreeView and BuildPathKey rely on it. It gets a fresh RecordData so
		// GetSelectedTag can read a record from it.
		this._RootTreeNode.ImageKey = RootImageKey;
		this._RootTreeNode.SelectedImageKey = RootImageKey;
		RecordData rootRecord = new RecordData();
		this._RootTreeNode.Tag = rootRecord;

		// Defaults: a drag may only move, and a drop must land on a node.
		this._CurrentDragDropMode = DragMode.MoveOnly;
		this._CurrentDropPosition = DropPosition.OnNode;
		this._AcceptDrop = false;
		this._DragTreeNode = null;
		this._DropTreeOrDayDrid = null;
		this._DGValue = string.Empty;

		// Selection changes are dispatched by treeView_AfterSelect. The other tree events are
		// wired in InitializeComponent.
		this.treeView.AfterSelect += new TreeViewEventHandler( this.treeView_AfterSelect );
		this.treeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler( this.treeView_NodeMouseDoubleClick );
	}
	#endregion

	#region イベントの登録
	/// <summary>
	/// Each Add/Remove pair combines a delegate into, or removes it from, the matching private
	/// field. A null field means no subscriber, and every raiser checks for null before calling.
	/// </summary>
	internal void AddNodeRemoved( TreeViewEventHandler p_cValue )
	{
		this._NodeRemoved += p_cValue;
	}

	internal void RemoveNodeRemoved( TreeViewEventHandler p_cValue )
	{
		this._NodeRemoved -= p_cValue;
	}

	internal void AddRootSelected( TreeViewEventHandler p_cValue )
	{
		this._RootSelected += p_cValue;
	}

	internal void RemoveRootSelected( TreeViewEventHandler p_cValue )
	{
		this._RootSelected -= p_cValue;
	}

	internal void AddNodeSelected( TreeViewEventHandler p_cValue )
	{
		this._NodeSelected += p_cValue;
	}

	internal void RemoveNodeSelected( TreeViewEventHandler p_cValue )
	{
		this._NodeSelected -= p_cValue;
	}

	internal void AddSpecialNodeSelected( TreeViewEventHandler p_cValue )
	{
		this._SpecialNodeSelected += p_cValue;
	}

	internal void RemoveSpecialNodeSelected( TreeViewEventHandler p_cValue )
	{
		this._SpecialNodeSelected -= p_cValue;
	}

	internal void AddAnyNodeSelected( TreeViewEventHandler p_cValue )
	{
		this._AnyNodeSelected += p_cValue;
	}

	internal void RemoveAnyNodeSelected( TreeViewEventHandler p_cValue )
	{
		this._AnyNodeSelected -= p_cValue;
	}

	internal void AddSpecialLabelEdited( NodeLabelEditEventHandler p_cValue )
	{
		this._SpecialLabelEdited += p_cValue;
	}

	internal void RemoveSpecialLabelEdited( NodeLabelEditEventHandler p_cValue )
	{
		this._SpecialLabelEdited -= p_cValue;
	}

	internal void AddRootLabelEdited( NodeLabelEditEventHandler p_cValue )
	{
		this._RootLabelEdited += p_cValue;
	}

	internal void RemoveRootLabelEdited( NodeLabelEditEventHandler p_cValue )
	{
		this._RootLabelEdited -= p_cValue;
	}

	internal void AddNodeActivated( TreeViewEventHandler p_cValue )
	{
		this._NodeActivated += p_cValue;
	}

	internal void RemoveNodeActivated( TreeViewEventHandler p_cValue )
	{
		this._NodeActivated -= p_cValue;
	}

	internal void AddNodeChanged( ResultHandler p_cValue )
	{
		this._NodeChanged += p_cValue;
	}

	internal void RemoveNodeChanged( ResultHandler p_cValue )
	{
		this._NodeChanged -= p_cValue;
	}
	#endregion

	#region プロパティ

	/// <summary>
	/// TreeViewを取得する。
	/// </summary>
	/// <returns></returns>
	public System.Windows.Forms.TreeView GetTreeView()
	{
		// Callers get the live TreeView, so changes they make to it reach the table only at the
		// next GetNodeTable.
		return this.treeView;
	}

	/// <summary>
	/// ImageListのやりとり
	/// </summary>
	/// <returns></returns>
	public System.Windows.Forms.ImageList GetImageList()
	{
		return this.imageList;
	}
	/// <summary>
	/// ImageListのやりとり
	/// </summary>
	/// <param name="p_cValue"></param>
	/// <returns></returns>
	public void SetImageList( System.Windows.Forms.ImageList p_cValue )
	{
		// Swaps in the new list, then has RefreshImageKeys reassign every node's keys so each
		// node's image is taken from the new list.
		this.imageList = p_cValue;
		this.treeView.ImageList = this.imageList;

		//ImageKeyの更新
		this.RefreshImageKeys();
	}

	/// <summary>
	/// TreeViewの内容をDataTableに反映して取得する
	/// </summary>
	/// <returns></returns>
	public DataTable GetNodeTable()
	{
		//TreeView→DataTableを行う
		this.RefleshTreeViewToDataTable();	

		// Returns the same DataTable instance passed to SetNodeTable, with its rows rewritten from
		// the tree. It is null if no table was ever set.
		return this.DataTable;
	}

	/// <summary>
	/// Dataをクリアし、TreeViewを作成する
	/// </summary>
	/// <param name="p_cDataTable"></param>
	public void SetNodeTable( DataTable p_cDataTable )
	{
		// Only the reference is kept, so a later GetNodeTable clears and refills the caller's own
		// table.
		this.DataTable = p_cDataTable;
		this.RefreshDataTableToTreeView();	
	}

	/// <summary>
	/// 変更されたかどうか
	/// </summary>
	/// <returns></returns>
	public bool IsModified()
	{
		// The flag changes only through SetModified and the constructor. Edits made in this
		// control do not set it.
		return this._IsModified;
	}

	/// <summary>
	/// 変更されたかどうか
	/// </summary>
	/// <param name="p_cValue"></param>
	public void SetModified( bool p_cValue )
	{
		this._IsModified = p_cValue;
	}

	/// <summary>
	/// 親を選択中かどうか
	/// </summary>
	/// <returns></returns>
	public bool IsRootSelected()
	{
		// Recomputed from the current selection on every call. Any value stored by SetRootSelected
		// is overwritten here.
		this._IsRootKeyMg = false;
		if (this._RootTreeNode == this.treeView.SelectedNode) 
		{
			this._IsRootKeyMg = true;
		}
		return this._IsRootKeyMg;
	}

	/// <summary>
	/// 親を選択中かどうか
	/// </summary>
	/// <returns></returns>
	public void SetRootSelected(bool p_cValue)
	{
		// Only true acts, by selecting the root. False is stored but leaves the selection as it
		// is.
		this._IsRootKeyMg = p_cValue;
		if ((this._RootTreeNode != null ) && ( this._IsRootKeyMg) )
		{
			this.treeView.SelectedNode = this._RootTreeNode;
		}
	}

	/// <summary>
	/// 親TreeNodeを取得する
	/// </summary>
	/// <returns></returns>
	public TreeNode GetRootNode()
	{
		return this._RootTreeNode;
	}

	/// <summary>
	/// 選択中のNodeのキーを取得する
	/// </summary>
	/// <returns></returns>
	internal string GetSelectedTag()
	{
		// With nothing selected, the root is selected first, which raises AfterSelect and so
		// RootSelected. The root's record name is then returned.
		string strResult = null;
		if( this.treeView.SelectedNode==null )
		{
			this.treeView.SelectedNode = this._RootTreeNode;
			strResult = RecordHelper.GetRecordName( this._RootTreeNode.Tag );
		}
		else
		{
			strResult = RecordHelper.GetRecordName( this.treeView.SelectedNode.Tag );
		}
		return strResult;
	}

	/// <summary>
	/// アイテムを選択中かどうか
	/// </summary>
	internal bool IsSpecialSelected()
	{
		// The item test uses the node's image key, not its Tag. A node whose key is one of the
		// item keys counts as an item whatever its record holds.
		bool bResult = false;
		//選択中
		TreeNode SelectNode = this.treeView.SelectedNode;
		if ( SelectNode != null)
		{
			string strImageKey = SelectNode.ImageKey;
			//条件チェック
			if ( this.ImageKeyIsItem( strImageKey )  )
			{
				bResult = true;
			}
		}

		return bResult;
	}
	
	internal string GetNewItemText()
	{
		// These accessor pairs read and write the two text fields set in the constructor. Nothing
		// else in this control reads those fields.
		return this.ConstRootText;
	}

	internal void SetNewItemText( string p_cValue)
	{
		this.ConstRootText = p_cValue;
	}

	internal string GetNewFolderText()
	{
		return this.ConstErrorText;
	}

	internal void SetNewFolderText( string p_cValue)
	{
		this.ConstErrorText = p_cValue;
	}

	/// <summary>
	/// 現在選択中のアイテムを返却する（TreeNode）
	/// </summary>
	/// <returns>現在選択中のアイテム</returns>
	public TreeNode GetLastSelectedNode()
	{
		// Caches the current selection in NowSelectTreeNode. The result is null when nothing is
		// selected.
		this.NowSelectTreeNode = this.treeView.SelectedNode;
		return this.NowSelectTreeNode;
	}

	/// <summary>
	/// アイテムを表示しないかどうか
	/// </summary>
	internal bool IsFilterSpecial()
	{
		return this._IsFilterItem;
	}

	/// <summary>
	/// アイテムを表示しないかどうか
	/// </summary>
	internal void SetFilterSpecial( bool p_cValue )
	{
		// The filter is applied only when SetNodeTable rebuilds the tree, so changing it leaves
		// the nodes already shown untouched.
		this._IsFilterItem = p_cValue;
	}

	/// <summary>
	/// ドラッグアンドドロップの方法
	/// </summary>
	internal DragMode GetDragMode()
	{
		// DragMode.None stops drags from starting and turns off all drop handling. MoveOrCopy lets
		// the Ctrl key choose copy in DragOverNode.
		return this._CurrentDragDropMode;
	}

	/// <summary>
	/// ドラッグアンドドロップの方法
	/// </summary>
	internal void SetDragMode( DragMode p_cValue )
	{
		this._CurrentDragDropMode = p_cValue;
	}

	/// <summary>
	/// ドロップ可能な位置
	/// </summary>
	internal DropPosition GetDropPlacement()
	{
		// Decides where DragOverNode and DropNode accept a drop: on a node, on a node or empty
		// space, or on empty space only.
		return this._CurrentDropPosition;
	}

	/// <summary>
	/// ドロップ可能な位置
	/// </summary>
	internal void SetDropPlacement( DropPosition p_cValue )
	{
		this._CurrentDropPosition = p_cValue;
	}
	#endregion

	#region 編集操作
	/// <summary>
	/// フォルダを追加する
	/// </summary>
	internal bool AddFolder()
	{
		// Asks in a dialog for the folder's text, then adds the folder under the selected node.
		return this.AddFolderNamed( null );
	}

	/// <summary>
	/// フォルダを追加する
	/// </summary>
	internal bool AddFolderNamed( string p_strName )
	{
		// A folder goes only under a selected container. With no selection, or with an item
		// selected, nothing is added and false is returned, as it is on Cancel.
		TreeNode parentNode = this.treeView.SelectedNode;
		if ( parentNode == null )
		{
			return false;
		}
		string strImageKey = parentNode.ImageKey;
		if ( this.ImageKeyIsItem( strImageKey ) )
		{
			return false;
		}

		string strText = string.Empty;
		using ( EntryDialog dialog = new EntryDialog() )
		{
			dialog.Text = StringTable.GetString( 23806782 );
			dialog.SetText( strText );
			if ( DialogResult.Cancel == dialog.ShowDialog( this ) )
			{
				return false;
			}
			strText = dialog.GetText();
		}

		//TreeView→DataTableを行う
		this.RefleshTreeViewToDataTable();

		TreeNode newNode = parentNode.Nodes.Add( strText );
		// The table is rewritten from the tree first so GetNextId sees every name now in the tree.
		// The new node already sits in the tree, but it has no Tag until just below, so the ids it
		// adds are never counted.
		string strName = AppUtilities.GetNextId( this.DataTable, ColumnName );
		RecordData record = new RecordData();
		record.SetName( strName );
		newNode.Tag = record;
		string strFolderKey = FolderImageKey;
		newNode.ImageKey = strFolderKey;
		newNode.SelectedImageKey = strFolderKey;

		// Expands the parent and selects the new node so it is shown. Selecting it raises the
		// AfterSelect dispatch.
		if ( !parentNode.IsExpanded )
		{
			parentNode.Expand();
		}
		this.treeView.SelectedNode = newNode;
		if ( !newNode.IsVisible )
		{
			newNode.EnsureVisible();
		}
		return true;
	}

	/// <summary>
	/// アイテムを追加する
	/// </summary>
	internal bool AddItem( string p_strText, string p_strDescription, string p_strAuthor, string p_strLocation, string p_strUrl, NodeKind p_eKind )
	{
		TreeNode parentNode = this.treeView.SelectedNode;
		// When an item is selected, the new item goes into that item's parent. GetContainerNode
		// reads the node's ImageKey, so a selection is needed here.
		parentNode = this.GetContainerNode( parentNode );

		string strText = string.Empty;
		// With no text given, a default label is built from two StringTable strings. The second
		// string depends on whether the kind is KindFour.
		if ( string.IsNullOrEmpty( p_strText ) )
		{
			strText = StringTable.GetString( 23807294 );
			if ( NodeKind.KindFour == p_eKind )
			{
				strText += StringTable.GetString( 23806626 );
			}
			else
			{
				strText += StringTable.GetString( 23807283 );
			}
		}
		else
		{
			strText = p_strText;
		}

		//TreeView→DataTableを行う
		this.RefleshTreeViewToDataTable();

		TreeNode newNode = parentNode.Nodes.Add( strText );
		string strName = AppUtilities.GetNextId( this.DataTable, ColumnName );
		RecordData record = new RecordData();
		record.SetName( strName );
		record.SetDescription( p_strDescription );
		record.SetAuthor( p_strAuthor );
		record.SetLocation( p_strLocation );
		record.SetUrl( p_strUrl );
		record.SetKind( p_eKind );
		newNode.Tag = record;

		// Kinds not listed keep ItemImageKey. ImageKeyIsItem still counts that key as an item.
		string strImageKey = ItemImageKey;
		switch ( p_eKind )
		{
			case NodeKind.KindOne:
				strImageKey = KindOneImageKey;
				break;
			case NodeKind.KindTwo:
				strImageKey = KindTwoImageKey;
				break;
			case NodeKind.KindThree:
				strImageKey = KindThreeImageKey;
				break;
			case NodeKind.KindFour:
				strImageKey = KindFourImageKey;
				break;
			case NodeKind.KindFive:
				strImageKey = KindFiveImageKey;
				break;
		}
		newNode.ImageKey = strImageKey;
		newNode.SelectedImageKey = strImageKey;

		if ( !parentNode.IsExpanded )
		{
			parentNode.Expand();
		}
		this.treeView.SelectedNode = newNode;
		if ( !newNode.IsVisible )
		{
			newNode.EnsureVisible();
		}
		return true;
	}

	/// <summary>
	/// 選択中のノードの名前の編集を開始する
	/// </summary>
	internal bool BeginRenameSelected()
	{
		// Starts an in-place edit. The typed label is applied, and the edit handlers raised, in
		// treeView_AfterLabelEdit.
		TreeNode SelectNode = this.treeView.SelectedNode;
		SelectNode.BeginEdit();
		return true;
	}

	/// <summary>
	/// 選択中のノードの名前をダイアログで変更する
	/// </summary>
	internal bool RenameSelected()
	{
		TreeNode SelectNode = this.treeView.SelectedNode;
		string strText = SelectNode.Text;
		using ( EntryDialog dialog = new EntryDialog() )
		{
			dialog.Text = StringTable.GetString( 23806803 );
			dialog.SetText( strText );
			if ( DialogResult.Cancel == dialog.ShowDialog( this ) )
			{
				return false;
			}
			strText = dialog.GetText();
		}
		// Setting Text directly skips the AfterLabelEdit path. Neither label-edited handler fires,
		// and no length limit is applied.
		SelectNode.Text = strText;
		return true;
	}

	/// <summary>
	/// 選択中のノードを削除する
	/// </summary>
	internal bool DeleteSelected()
	{
		TreeNode SelectNode = this.treeView.SelectedNode;
		if ( SelectNode == null )
		{
			return false;
		}
		// The root can never be deleted, and false is returned for it.
		if ( this._RootTreeNode == SelectNode )
		{
			return false;
		}

		string strText = SelectNode.Text;
		string strMessage = string.Empty;
		string strImageKey = SelectNode.ImageKey;
		// Builds the confirmation text. Items get the name wrapped between two strings. Folders
		// get three more leading strings before the same name part.
		if ( this.ImageKeyIsItem( strImageKey ) )
		{
			strMessage = strMessage + StringTable.GetString( 23807264 ) + strText + StringTable.GetString( 23807256 );
			strMessage += StringTable.GetString( 23807359 );
		}
		else
		{
			strMessage += StringTable.GetString( 23807296 );
			strMessage += StringTable.GetString( 23812761 );
			strMessage += StringTable.GetString( 23812856 );
			strMessage = strMessage + StringTable.GetString( 23807264 ) + strText + StringTable.GetString( 23807256 );
			strMessage += StringTable.GetString( 23807359 );
		}

		if ( DialogResult.Cancel == AppUtilities.ConfirmOkCancel( this, strMessage ) )
		{
			return false;
		}

		// The node is detached before NodeRemoved fires, so handlers receive a node no longer in
		// the tree. The DataTable stays unchanged until the next sync.
		SelectNode.Remove();

		if ( this._NodeRemoved != null )
		{
			TreeViewEventArgs args = new TreeViewEventArgs( SelectNode );
			this._NodeRemoved( this, args );
		}
		return true;
	}

	/// <summary>
	/// 指定したキーのノードを削除する
	/// </summary>
	internal void RemoveNodesByTags( string[] p_strTags )
	{
		// Each tag is searched for under the root, and a tag with no match is skipped. The root
		// itself is never removed, because GetAllNodes leaves out its starting node.
		for ( int i = 0; i < p_strTags.Length; i++ )
		{
			string strTag = p_strTags[i];
			TreeNode node = this.FindNodeByTag( strTag );
			if ( node != null )
			{
				node.Remove();
			}
		}
	}

	/// <summary>
	/// 選択中のノードを上に移動する
	/// </summary>
	internal bool MoveSelectedUp()
	{
		try
		{
			// Painting is suspended, and EndUpdate/ResumeLayout sit in finally, so every early
			// return still restores drawing.
			this.treeView.SuspendLayout();
			this.treeView.BeginUpdate();

			TreeNode SelectNode = this.treeView.SelectedNode;
			if ( SelectNode == null )
			{
				return false;
			}
			if ( this._RootTreeNode == SelectNode )
			{
				return false;
			}
			TreeNode parentNode = SelectNode.Parent;
			if ( parentNode == null )
			{
				return false;
			}
			// A node with no siblings, or one already first, stays put, and false is returned.
			int iCount = parentNode.Nodes.Count;
			if ( 1 == iCount )
			{
				return false;
			}
			int iIndex = SelectNode.Index;
			if ( iIndex == 0 )
			{
				return false;
			}
			// Remove then Insert. For example, index 2 in [A,B,C] becomes [A,B] after removal,
			// then insertion at 1 gives [A,C,B]. Removing the node can move the selection, so it
			// is set back afterwards.
			int iNewIndex = iIndex - 1;
			parentNode.Nodes.Remove( SelectNode );
			parentNode.Nodes.Insert( iNewIndex, SelectNode );
			this.treeView.SelectedNode = SelectNode;
			return true;
		}
		finally
		{
			this.treeView.EndUpdate();
			this.treeView.ResumeLayout();
		}
	}

	/// <summary>
	/// 選択中のノードを下に移動する
	/// </summary>
	internal bool MoveSelectedDown()
	{
		try
		{
			this.treeView.SuspendLayout();
			this.treeView.BeginUpdate();

			TreeNode SelectNode = this.treeView.SelectedNode;
			if ( SelectNode == null )
			{
				return false;
			}
			if ( this._RootTreeNode == SelectNode )
			{
				return false;
			}
			TreeNode parentNode = SelectNode.Parent;
			if ( parentNode == null )
			{
				return false;
			}
			int iCount = parentNode.Nodes.Count;
			if ( 1 == iCount )
			{
				return false;
			}
			int iIndex = SelectNode.Index;
			// The last child cannot move down. With a count of 3, index 2 returns false.
			if ( iCount - 1 == iIndex )
			{
				return false;
			}
			// After removal the list is one shorter, so index+1 lands after the former next
			// sibling. For example, index 0 in [A,B,C] gives [B,C], then insertion at 1 gives
			// [B,A,C].
			int iNewIndex = iIndex + 1;
			parentNode.Nodes.Remove( SelectNode );
			parentNode.Nodes.Insert( iNewIndex, SelectNode );
			this.treeView.SelectedNode = SelectNode;
			return true;
		}
		finally
		{
			this.treeView.EndUpdate();
			this.treeView.ResumeLayout();
		}
	}

	/// <summary>
	/// ルート以下を全てクリアする
	/// </summary>
	internal void ClearChildren()
	{
		// Removes every folder and item but keeps the root, then selects the root.
		this._RootTreeNode.Nodes.Clear();
		this.treeView.SelectedNode = this._RootTreeNode;
	}

	/// <summary>
	/// アイテムの場合は親のフォルダを返却する
	/// </summary>
	internal TreeNode GetContainerNode( TreeNode p_cNode )
	{
		// An item maps to its parent, and a container is returned unchanged. The result is null
		// for an item with no parent.
		TreeNode result = p_cNode;
		string strImageKey = p_cNode.ImageKey;
		if ( this.ImageKeyIsItem( strImageKey ) )
		{
			result = p_cNode.Parent;
		}
		return result;
	}
	#endregion

	#region ImageKey
	/// <summary>
	/// ImageKeyの更新
	/// </summary>
	internal void RefreshImageKeys()
	{
		// Each key is assigned back to itself so the node applies it again against the image list
		// set in SetImageList. The loop covers top-level nodes, and RefreshChildImages covers
		// their subtrees.
		for ( int i = 0; i < this.treeView.Nodes.Count; i++ )
		{
			TreeNode node = this.treeView.Nodes[i];
			node.ImageKey = node.ImageKey;
			node.SelectedImageKey = node.SelectedImageKey;
			this.RefreshChildImages( node );
		}
	}

	/// <summary>
	/// 子ノードのImageKeyの更新
	/// </summary>
	internal void RefreshChildImages( TreeNode p_cNode )
	{
		// GetAllNodes returns every descendant, so one pass handles the whole subtree and not just
		// direct children.
		if ( 0 < p_cNode.Nodes.Count )
		{
			ArrayList nodes = this.GetAllNodes( p_cNode );
			for ( int i = 0; i < nodes.Count; i++ )
			{
				TreeNode node = (TreeNode)nodes[i];
				node.ImageKey = node.ImageKey;
				node.SelectedImageKey = node.SelectedImageKey;
			}
		}
	}

	/// <summary>
	/// ImageKeyチェック
	/// </summary>
	/// <returns></returns>
	private bool ImageKeyIsItem( string p_strValue )
	{
		// The string == operator compares contents, so any node whose key equals one of these six
		// keys counts as an item.
		bool bResult = false;
		if 
			(
			KindOneImageKey == p_strValue ||
			KindTwoImageKey == p_strValue ||
			KindThreeImageKey == p_strValue ||
			KindFourImageKey == p_strValue ||
			KindFiveImageKey == p_strValue ||
			ItemImageKey == p_strValue
			)
		{
			bResult = true;
		}
		return bResult;
	}
	#endregion

	#region 検索
	/// <summary>
	/// 指定したキーのノードを選択する
	/// </summary>
	internal void SelectNodeByTag( string p_strTag )
	{
		// An empty tag selects the root. A tag with no match clears the selection.
		TreeNode node = null;
		if ( p_strTag.Length == 0 )
		{
			node = this._RootTreeNode;
		}
		else
		{
			node = this.FindNodeByTag( p_strTag );
		}

		if ( node != null )
		{
			// Clearing the selection first makes the following assignment raise AfterSelect again
			// when the node is already selected, so the selection handlers rerun.
			if ( this.treeView.SelectedNode == node )
			{
				this.treeView.SelectedNode = null;
			}
			this.treeView.SelectedNode = node;
			return;
		}
		this.treeView.SelectedNode = null;
	}

	/// <summary>
	/// 指定したキーのノードを検索する
	/// </summary>
	internal TreeNode FindNodeByTag( string p_strTag )
	{
		// Searches every node below the root depth-first, parents before children, and returns the
		// first name match. With duplicate names the earliest in that order wins. The root itself
		// is never compared.
		ArrayList nodes = this.GetAllNodes( this._RootTreeNode );
		for ( int i = 0; i < nodes.Count; i++ )
		{
			TreeNode node = (TreeNode)nodes[i];
			if ( RecordHelper.GetRecordName( node.Tag ) == p_strTag )
			{
				return node;
			}
		}
		return null;
	}

	/// <summary>
	/// 指定したノード以下から指定したキーのノードを検索する
	/// </summary>
	internal TreeNode FindNodeByTagIn( string p_strTag, TreeNode p_cParent )
	{
		// An empty tag returns the starting node itself. Otherwise only its descendants are
		// compared, never the node itself.
		if ( p_strTag.Length == 0 )
		{
			return p_cParent;
		}
		ArrayList nodes = this.GetAllNodes( p_cParent );
		for ( int i = 0; i < nodes.Count; i++ )
		{
			TreeNode node = (TreeNode)nodes[i];
			if ( RecordHelper.GetRecordName( node.Tag ) == p_strTag )
			{
				return node;
			}
		}
		return null;
	}

	/// <summary>
	/// DataTableの展開状態をTreeViewに反映する
	/// </summary>
	internal void ExpandFromTable( TreeNode p_cParent, DataTable p_cTable )
	{
		// For each node with a Tag, looks up its row by a filter built around the record name,
		// expands the node if the row's expanded value parses as true, and then recurses. Nodes
		// are only ever expanded here, never collapsed.
		foreach ( TreeNode node in p_cParent.Nodes )
		{
			if ( node.Tag != null )
			{
				string strTag = RecordHelper.GetRecordName( node.Tag );
				try
				{
					// Any error from building or running the filter is swallowed, which leaves
					// that node as it was.
					string strFilter = StringTable.GetString( 23812849 ) + strTag + StringTable.GetString( 23812828 );
					DataRow[] rows = p_cTable.Select( strFilter );
					if ( 0 < rows.Length )
					{
						DataRow row = rows[0];
						string strExpanded = row[ColumnExpanded].ToString();
						bool bExpanded = false;
						// bool.TryParse accepts "True" or "False" in any case. Anything else
						// leaves false, so the node stays as it is.
						bool.TryParse( strExpanded, out bExpanded );
						if ( bExpanded )
						{
							node.Expand();
						}
					}
				}
				catch
				{
				}
			}
			if ( 0 < node.Nodes.Count )
			{
				this.ExpandFromTable( node, p_cTable );
			}
		}
	}

	/// <summary>
	/// ノードの位置からフルパスキーを作成する
	/// </summary>
	internal string BuildPathKey( TreeNode p_cNode )
	{
		// Walks up from the node, putting each parent's index in front, and stops once the root's
		// index is added. For example, a node at index 2 under a folder at index 1 under the root
		// at index 0 gives "0", separator, "1", separator, "2", each index formatted with
		// IdFormat. For the root, the key is its own index alone.
		string strKey = p_cNode.Index.ToString( AppConstants.IdFormat );
		TreeNode current = p_cNode;
		while ( true )
		{
			TreeNode parentNode = current.Parent;
			if ( parentNode == null )
			{
				break;
			}
			string strParentIndex = parentNode.Index.ToString( AppConstants.IdFormat );
			strKey = strParentIndex + AppConstants.IndexPathSeparator + strKey;
			if ( parentNode == this._RootTreeNode )
			{
				break;
			}
			current = parentNode;
		}
		return strKey;
	}
	#endregion

	#region DataTableとTreeViewの変換
	/// <summary>
	/// DataTable→TreeViewを行う
	/// </summary>
	private void RefreshDataTableToTreeView()
	{
		// Existing children are always cleared. With no table, only the empty root remains.
		this._RootTreeNode.Nodes.Clear();
		if ( this.DataTable == null )
		{
			return;
		}

		// Works on a copy, so the filters and sorts set below never touch the caller's table or
		// its DefaultView.
		DataTable copyTable = this.DataTable.Copy();
		DataView view = copyTable.DefaultView;
		int iMaxLevel = 0;
		// After this sort, the first row's level is taken as the deepest level. An empty table
		// leaves iMaxLevel at 0, and no nodes are built.
		view.Sort = StringTable.GetString( 23812809 );
		if ( 0 < view.Count )
		{
			DataRowView firstRow = view[0];
			iMaxLevel = Convert.ToInt32( firstRow[ColumnLevel] );
		}

		//作成済みのノードを保持するテーブル
		DataTable createdTable = this.DataTable.Clone();
		if ( !createdTable.Columns.Contains( ColumnNode ) )
		{
			createdTable.Columns.Add( ColumnNode, typeof( object ) );
		}

		// Levels are built in ascending order so a parent node already exists before its children
		// look it up. Within a level, rows are filtered and sorted by strings from StringTable.
		for ( int iLevel = 1; iLevel <= iMaxLevel; iLevel++ )
		{
			view.RowFilter = StringTable.GetString( 23812641 ) + iLevel;
			view.Sort = StringTable.GetString( 23812630 );
			for ( int i = 0; i < view.Count; i++ )
			{
				DataRowView row = view[i];
				string strText = row[ColumnText].ToString();
				string strParentKey = row[ColumnParentPathKey].ToString();
				string strName = row[ColumnName].ToString();
				string strImageKey = row[ColumnImageKey].ToString();
				string strDescription = row[ColumnDescription].ToString();
				string strAuthor = row[ColumnAuthor].ToString();
				string strLocation = row[ColumnLocation].ToString();
				string strUrl = row[ColumnUrl].ToString();
				string strKind = row[ColumnKind].ToString();

				// With the filter on, item rows are skipped. Any row whose parent row was skipped
				// then finds no parent below and is left out as well.
				if ( !this._IsFilterItem || !this.ImageKeyIsItem( strImageKey ) )
				{
					NodeKind kind = NodeKindParser.Parse( strKind );
					TreeNode node = new TreeNode();
					node.Text = strText;
					node.ImageKey = strImageKey;
					node.SelectedImageKey = strImageKey;
					RecordData record = new RecordData();
					record.SetName( strName );
					record.SetDescription( strDescription );
					record.SetAuthor( strAuthor );
					record.SetLocation( strLocation );
					record.SetUrl( strUrl );
					record.SetKind( kind );
					node.Tag = record;

					// Level 1 rows attach straight to the root. WriteNodeRows stores
					// TreeNode.Level, which is 1 for the root's children because the root is at
					// level 0.
					if ( iLevel == 1 )
					{
						this._RootTreeNode.Nodes.Add( node );
					}
					else
					{
						DataView parentView = createdTable.DefaultView;
						// Finds the parent among the nodes built so far by matching its path key
						// to this row's parent path key. If nothing matches, the node is not
						// attached, though it is still recorded below.
						parentView.RowFilter = StringTable.GetString( 23812999 ) + strParentKey + StringTable.GetString( 23812828 );
						if ( 0 < parentView.Count )
						{
							DataRowView parentRow = parentView[0];
							TreeNode parentNode = (TreeNode)parentRow[ColumnNode];
							parentNode.Nodes.Add( node );
						}
					}

					string strExpanded = row[ColumnExpanded].ToString();
					bool bExpanded = false;
					bool.TryParse( strExpanded, out bExpanded );
					if ( bExpanded )
					{
						node.Expand();
					}

					// Copies only the position, key and text columns plus the node itself. These
					// are all the parent lookup needs.
					DataRow newRow = createdTable.NewRow();
					newRow[ColumnText] = row[ColumnText];
					newRow[ColumnLevel] = row[ColumnLevel];
					newRow[ColumnIndex] = row[ColumnIndex];
					newRow[ColumnPathKey] = row[ColumnPathKey];
					newRow[ColumnName] = row[ColumnName];
					newRow[ColumnParentLevel] = row[ColumnParentLevel];
					newRow[ColumnParentIndex] = row[ColumnParentIndex];
					newRow[ColumnParentPathKey] = row[ColumnParentPathKey];
					newRow[ColumnExpanded] = row[ColumnExpanded];
					newRow[ColumnImageKey] = row[ColumnImageKey];
					newRow[ColumnNode] = node;
					createdTable.Rows.Add( newRow );
				}
			}
		}
	}

	/// <summary>
	/// TreeView→DataTableを行う
	/// </summary>
	private void RefleshTreeViewToDataTable()
	{
		// With no table set, nothing happens. Otherwise all rows are cleared and rewritten from
		// the root's children. The root itself gets no row.
		if ( this.DataTable == null )
		{
			return;
		}
		this.DataTable.Rows.Clear();
		this.WriteNodeRows( this._RootTreeNode );
	}

	/// <summary>
	/// 子ノードをDataTableに書き込む
	/// </summary>
	private void WriteNodeRows( TreeNode p_cParent )
	{
		foreach ( TreeNode node in p_cParent.Nodes )
		{
			// Rows are written depth-first, parents before children, so a parent's row always
			// comes before its children's rows.
			DataRow row = this.DataTable.NewRow();
			row[ColumnText] = node.Text;
			row[ColumnLevel] = node.Level;
			row[ColumnIndex] = node.Index;
			// Path keys come from BuildPathKey. For the root's children, the parent key is the
			// root's index alone, which is what RefreshDataTableToTreeView looks up later.
			string strPathKey = this.BuildPathKey( node );
			row[ColumnPathKey] = strPathKey;

			// A node without a Tag leaves the record columns at the table's defaults.
			if ( node.Tag != null )
			{
				string strName, strDescription, strAuthor, strLocation, strUrl;
				NodeKind kind;
				RecordHelper.ReadRecord( node.Tag, out strName, out strDescription, out strAuthor, out strLocation, out strUrl, out kind );
				row[ColumnName] = strName;
				row[ColumnDescription] = strDescription;
				row[ColumnAuthor] = strAuthor;
				row[ColumnLocation] = strLocation;
				row[ColumnUrl] = strUrl;
				// The kind is stored as integer text. On reload, NodeKindParser turns it back into
				// a NodeKind.
				row[ColumnKind] = ( (int)kind ).ToString();
			}

			row[ColumnParentLevel] = p_cParent.Level;
			row[ColumnParentIndex] = p_cParent.Index;
			string strParentPathKey = this.BuildPathKey( p_cParent );
			row[ColumnParentPathKey] = strParentPathKey;

			bool bExpanded = false;
			if ( node.IsExpanded )
			{
				bExpanded = true;
			}
			// Stored as a bool. Reloading reads it back through ToString and bool.TryParse.
			row[ColumnExpanded] = bExpanded;
			string strImageKey = node.ImageKey;
			row[ColumnImageKey] = strImageKey;
			this.DataTable.Rows.Add( row );

			if ( 0 < node.Nodes.Count )
			{
				this.WriteNodeRows( node );
			}
		}
	}

	/// <summary>
	/// 指定したノード以下の全てのノードを取得する
	/// </summary>
	private ArrayList GetAllNodes( TreeNode p_cParent )
	{
		// Returns a new list of all descendants, parents before children, not including p_cParent.
		// Each level copies its child lists upward into one list.
		ArrayList result = new ArrayList();
		foreach ( TreeNode node in p_cParent.Nodes )
		{
			result.Add( node );
			if ( 0 < node.Nodes.Count )
			{
				ArrayList children = this.GetAllNodes( node );
				for ( int i = 0; i < children.Count; i++ )
				{
					result.Add( children[i] );
				}
			}
		}
		return result;
	}
	#endregion

	#region TreeViewのイベント
	private void treeView_NodeMouseClick( object sender, TreeNodeMouseClickEventArgs e )
	{
		//右クリックでも選択する
		if ( e.Button == MouseButtons.Right )
		{
			this.treeView.SelectedNode = e.Node;
		}
	}

	private void treeView_NodeMouseDoubleClick( object sender, TreeNodeMouseClickEventArgs e )
	{
	}

	private void treeView_KeyDown( object sender, KeyEventArgs e )
	{
		try
		{
			// Shows the wait cursor while a key is handled. Errors are shown through ShowError,
			// and the cursor is restored in finally.
			this.Cursor = Cursors.WaitCursor;
			if ( Keys.Delete == e.KeyCode )
			{
				this.DeleteSelected();
			}
			// F2 edits the label when LabelEdit is on. The constructor turns it on, so F2
			// activates the node only if a caller turns LabelEdit off through GetTreeView.
			if ( Keys.F2 == e.KeyCode && this.treeView.SelectedNode != null )
			{
				if ( this.treeView.LabelEdit )
				{
					this.treeView.SelectedNode.BeginEdit();
				}
				else
				{
					this.RaiseNodeActivated( this.treeView.SelectedNode );
				}
			}
			if ( Keys.Return == e.KeyCode && this.treeView.SelectedNode != null )
			{
				this.RaiseNodeActivated( this.treeView.SelectedNode );
			}
		}
		catch ( Exception ex )
		{
			AppUtilities.ShowError( this, ex );
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	private void treeView_BeforeLabelEdit( object sender, NodeLabelEditEventArgs e )
	{
		// The context menu is turned off while editing. treeView_AfterLabelEdit turns it back on
		// in its finally block.
		this.Cursor = Cursors.Default;
		//編集中はコンテキストメニューを使用しない
		if ( this.ContextMenuStrip != null )
		{
			this.ContextMenuStrip.Enabled = false;
		}
	}

	private void treeView_AfterLabelEdit( object sender, NodeLabelEditEventArgs e )
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			// A null label means the edit ended with no change. Returning here still runs finally,
			// which re-enables the menu.
			if ( e.Label == null )
			{
				return;
			}
			string strLabel = e.Label;
			// An over-long label is cut to MaxLabelLength, and the edit is cancelled so the tree
			// keeps the text set here, not the typed text. For example, with a limit of 10, 15
			// typed characters leave the first 10.
			if ( AppConstants.MaxLabelLength < strLabel.Length )
			{
				strLabel = strLabel.Substring( 0, AppConstants.MaxLabelLength );
				e.CancelEdit = true;
			}
			e.Node.Text = strLabel;

			string strImageKey = e.Node.ImageKey;
			// Items raise SpecialLabelEdited, and the root's key raises RootLabelEdited. Folders
			// and other containers raise nothing.
			if ( this.ImageKeyIsItem( strImageKey ) )
			{
				if ( this._SpecialLabelEdited != null )
				{
					this._SpecialLabelEdited( this, e );
				}
			}
			else if ( RootImageKey == e.Node.ImageKey && this._RootLabelEdited != null )
			{
				this._RootLabelEdited( this, e );
			}
		}
		catch ( Exception ex )
		{
			AppUtilities.ShowError( this, ex );
		}
		finally
		{
			this.Cursor = Cursors.Default;
			if ( this.ContextMenuStrip != null )
			{
				this.ContextMenuStrip.Enabled = true;
			}
		}
	}

	private void treeView_AfterSelect( object sender, TreeViewEventArgs e )
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			TreeNode node = e.Node;
			string strImageKey = node.ImageKey;
			// Items raise only SpecialNodeSelected. Every other node raises AnyNodeSelected,
			// followed by RootSelected for the root or NodeSelected for any other container.
			if ( this.ImageKeyIsItem( strImageKey ) )
			{
				if ( this._SpecialNodeSelected != null )
				{
					this._SpecialNodeSelected( this, e );
				}
			}
			else
			{
				if ( this._AnyNodeSelected != null )
				{
					this._AnyNodeSelected( this, e );
				}
				if ( e.Node == this._RootTreeNode )
				{
					if ( this._RootSelected != null )
					{
						this._RootSelected( this, e );
					}
				}
				else if ( this._NodeSelected != null )
				{
					this._NodeSelected( this, e );
				}
			}
		}
		catch ( Exception ex )
		{
			AppUtilities.ShowError( this, ex );
		}
		finally
		{
			this.Cursor = Cursors.Default;
		}
	}

	/// <summary>
	/// アイテム実行のイベントを発生させる
	/// </summary>
	private void RaiseNodeActivated( TreeNode p_cNode )
	{
		// Shared by Return and by F2 when label editing is off. It does nothing without
		// subscribers.
		if ( this._NodeActivated != null )
		{
			this._NodeActivated( this, new TreeViewEventArgs( p_cNode ) );
		}
	}
	#endregion

	#region ドラッグアンドドロップ
	private void treeView_ItemDrag( object sender, ItemDragEventArgs e )
	{
		this.StartNodeDrag( sender, e );
	}

	/// <summary>
	/// ドラッグを開始する
	/// </summary>
	private void StartNodeDrag( object sender, ItemDragEventArgs e )
	{
		try
		{
			// With DragMode.None no drag starts. Otherwise the dragged node is selected and
			// focused, and DoDragDrop blocks until the drop ends. During that time
			// treeView_DragDrop fills the drop-state fields.
			if ( DragMode.None == this._CurrentDragDropMode )
			{
				return;
			}
			TreeView tree = (TreeView)sender;
			tree.SelectedNode = (TreeNode)e.Item;
			tree.Focus();

			DragDropEffects result = tree.DoDragDrop( e.Item, DragDropEffects.All );
			// A drop inserts a clone, so a move is finished by removing the original node once the
			// result is Move.
			if ( DragDropEffects.Move == result )
			{
				((TreeNode)e.Item).Remove();
			}
			if ( DragDropEffects.Move == result || DragDropEffects.Copy == result )
			{
				// NodeChanged fires only when this control's DragDrop accepted the drop. Its tag
				// is the drop target, a node or the tree, and its node is the inserted clone.
				if ( this._AcceptDrop )
				{
					TreeNodeEventArgs args = new TreeNodeEventArgs();
					args.tag = this._DropTreeOrDayDrid;
					args.node = this._DragTreeNode;
					this.OnNodeChanged( args );
				}
			}
		}
		finally
		{
			// Reset in finally so the next drag starts clean even after an exception.
			this._DragEffects = DragDropEffects.None;
			this._AcceptDrop = false;
			this._DropTreeOrDayDrid = null;
			this._DragTreeNode = null;
		}
	}

	private void treeView_DragOver( object sender, DragEventArgs e )
	{
		try
		{
			// Nodes dragged from the list tree type go to DragOverFromList, and all others to
			// DragOverNode. Any exception, for example a node with no TreeView, sets the effect to
			// None.
			if ( e.Data.GetDataPresent( typeof( TreeNode ) ) )
			{
				TreeNode dragNode = (TreeNode)e.Data.GetData( typeof( TreeNode ) );
				TreeView sourceTree = dragNode.TreeView;
				if ( sourceTree.GetType() == typeof( Man.Windows.Tools.DataListTreeView ) )
				{
					this.DragOverFromList( sender, e );
				}
				else
				{
					this.DragOverNode( sender, e );
				}
			}
		}
		catch
		{
			e.Effect = DragDropEffects.None;
		}
	}

	/// <summary>
	/// TreeNodeのドラッグ中の処理
	/// </summary>
	private void DragOverNode( object sender, DragEventArgs e )
	{
		if ( DragMode.None == this._CurrentDragDropMode )
		{
			return;
		}

		if ( e.Data.GetDataPresent( typeof( TreeNode ) ) )
		{
			if ( DragMode.MoveOrCopy == this._CurrentDragDropMode )
			{
				//Ctrlキーが押されている場合はコピー
				if ( ( e.KeyState & 8 ) == 8 && ( e.AllowedEffect & DragDropEffects.Copy ) == DragDropEffects.Copy )
				{
					e.Effect = DragDropEffects.Copy;
				}
				else if ( ( e.AllowedEffect & DragDropEffects.Move ) == DragDropEffects.Move )
				{
					e.Effect = DragDropEffects.Move;
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}
			else if ( ( e.AllowedEffect & DragDropEffects.Move ) == DragDropEffects.Move )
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
		this._DragEffects = e.Effect;

		if ( e.Effect == DragDropEffects.None )
		{
			return;
		}

		TreeView tree = (TreeView)sender;
		TreeNode dragNode = (TreeNode)e.Data.GetData( typeof( TreeNode ) );
		TreeNode targetNode = tree.GetNodeAt( tree.PointToClient( new Point( e.X, e.Y ) ) );
		if ( targetNode == null )
		{
			e.Effect = DragDropEffects.None;
			return;
		}

		//ドラッグ中のスクロール
		TreeNode topNode = tree.TopNode;
		// Scrolls during the drag. Hovering the top visible node brings the previous node into
		// view; any other node brings the next one into view.
		if ( topNode == targetNode )
		{
			TreeNode prevNode = targetNode.PrevVisibleNode;
			if ( prevNode != null && !prevNode.IsVisible )
			{
				prevNode.EnsureVisible();
			}
		}
		else
		{
			TreeNode nextNode = targetNode.NextVisibleNode;
			if ( nextNode != null && !nextNode.IsVisible )
			{
				nextNode.EnsureVisible();
			}
		}

		//アイテムにはドロップできない
		string strImageKey = targetNode.ImageKey;
		// Items never accept drops, whatever the mode.
		if ( this.ImageKeyIsItem( strImageKey ) )
		{
			e.Effect = DragDropEffects.None;
			return;
		}

		bool bAccept = false;
		switch ( this._CurrentDropPosition )
		{
			case DropPosition.Anywhere:
			case DropPosition.OnNode:
				// A copy only needs a different target in the same tree. A move also rejects the
				// dragged node's own descendants and its current parent. For example, with B a
				// child of A, dragging A onto B is rejected because A is B's ancestor.
				if ( DragMode.MoveOrCopy == this._CurrentDragDropMode && DragDropEffects.Copy == e.Effect )
				{
					if ( targetNode != dragNode && this.IsSameTree( dragNode, targetNode ) )
					{
						bAccept = true;
					}
				}
				else if ( targetNode != dragNode && !this.IsAncestorOf( dragNode, targetNode ) && this.IsSameTree( dragNode, targetNode ) && !this.IsParentOf( targetNode, dragNode ) )
				{
					bAccept = true;
				}

				if ( bAccept )
				{
					if ( !targetNode.IsSelected )
					{
						tree.SelectedNode = targetNode;
					}
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
				break;
			// RootOnly rejects every hover over a node. DropNode accepts only drops on empty space
			// in that mode.
			case DropPosition.RootOnly:
				e.Effect = DragDropEffects.None;
				break;
		}
	}

	/// <summary>
	/// リストのツリーからのドラッグ中の処理
	/// </summary>
	private void DragOverFromList( object sender, DragEventArgs e )
	{
		if ( DragMode.None == this._CurrentDragDropMode )
		{
			return;
		}

		if ( e.Data.GetDataPresent( typeof( TreeNode ) ) )
		{
			// Drags from the list tree always copy. Hovering a container selects it, and that
			// selected node becomes the parent when DropFromList calls AddItem.
			e.Effect = DragDropEffects.Copy;
		}
		else
		{
			e.Effect = DragDropEffects.None;
		}

		if ( e.Effect != DragDropEffects.None )
		{
			TreeView tree = (TreeView)sender;
			TreeNode targetNode = tree.GetNodeAt( tree.PointToClient( new Point( e.X, e.Y ) ) );
			if ( targetNode == null )
			{
				e.Effect = DragDropEffects.None;
				return;
			}

			//アイテムにはドロップできない
			string strImageKey = targetNode.ImageKey;
			if ( this.ImageKeyIsItem( strImageKey ) )
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			tree.SelectedNode = targetNode;
		}
	}

	private void treeView_DragDrop( object sender, DragEventArgs e )
	{
		// ListViewItem drops are ignored here.
		if ( e.Data.GetDataPresent( typeof( ListViewItem ) ) )
		{
			return;
		}

		if ( e.Data.GetDataPresent( typeof( TreeNode ) ) )
		{
			TreeNode dragNode = (TreeNode)e.Data.GetData( typeof( TreeNode ) );
			TreeView sourceTree = dragNode.TreeView;
			// Nodes from the list tree are added through DropFromList. Other nodes go through
			// DropNode, whose results are kept in fields for StartNodeDrag to read after
			// DoDragDrop returns.
			if ( sourceTree.GetType() == typeof( Man.Windows.Tools.DataListTreeView ) )
			{
				this.DropFromList( sender, e );
				return;
			}

			bool bAccept;
			object dropTarget;
			TreeNode newNode;
			this.DropNode( sender, e, out bAccept, out dropTarget, out newNode );
			this._AcceptDrop = bAccept;
			this._DragTreeNode = newNode;
			this._DropTreeOrDayDrid = dropTarget;
		}
	}

	/// <summary>
	/// TreeNodeのドロップ処理
	/// </summary>
	private void DropNode( object sender, DragEventArgs e, out bool p_bAccept, out object p_cDropTarget, out TreeNode p_cNewNode )
	{
		// Outputs default to "not accepted", so every early return reports no drop.
		p_bAccept = false;
		p_cDropTarget = null;
		p_cNewNode = null;

		if ( DragMode.None == this._CurrentDragDropMode )
		{
			return;
		}

		if ( e.Data.GetDataPresent( typeof( TreeNode ) ) )
		{
			TreeView tree = (TreeView)sender;
			TreeNode dragNode = (TreeNode)e.Data.GetData( typeof( TreeNode ) );
			TreeNode targetNode = tree.GetNodeAt( tree.PointToClient( new Point( e.X, e.Y ) ) );

			bool bIsItem = false;
			string strImageKey = targetNode.ImageKey;
			if ( this.ImageKeyIsItem( strImageKey ) )
			{
				bIsItem = true;
			}
			if ( targetNode != null && bIsItem )
			{
				return;
			}

			bool bAccept = false;
			switch ( this._CurrentDropPosition )
			{
				case DropPosition.Anywhere:
				case DropPosition.OnNode:
					// With Anywhere, a drop on empty space adds the clone as a top-level node of
					// the tree, beside the root.
					if ( targetNode == null && DropPosition.Anywhere == this._CurrentDropPosition )
					{
						TreeNode rootClone = (TreeNode)dragNode.Clone();
						tree.Nodes.Add( rootClone );
						tree.SelectedNode = rootClone;
						p_bAccept = true;
						p_cDropTarget = tree;
						p_cNewNode = rootClone;
						return;
					}

					// Applies the same rules as DragOverNode. When accepted, the clone is appended
					// under the target, the target is expanded and the clone is selected. The
					// original is removed later by StartNodeDrag if the result is Move.
					if ( DragMode.MoveOrCopy == this._CurrentDragDropMode && DragDropEffects.Copy == e.Effect )
					{
						if ( targetNode != null && targetNode != dragNode && this.IsSameTree( dragNode, targetNode ) )
						{
							bAccept = true;
						}
					}
					else if ( targetNode != null && targetNode != dragNode && !this.IsAncestorOf( dragNode, targetNode ) && this.IsSameTree( dragNode, targetNode ) && !this.IsParentOf( targetNode, dragNode ) )
					{
						bAccept = true;
					}

					if ( bAccept )
					{
						TreeNode cloneNode = (TreeNode)dragNode.Clone();
						targetNode.Nodes.Add( cloneNode );
						targetNode.Expand();
						tree.SelectedNode = cloneNode;
						p_bAccept = true;
						p_cDropTarget = targetNode;
						p_cNewNode = cloneNode;
						return;
					}
					e.Effect = DragDropEffects.None;
					return;
				case DropPosition.RootOnly:
					// RootOnly accepts only a drop on empty space, and adds the clone at the top
					// level.
					if ( targetNode == null )
					{
						TreeNode rootClone = (TreeNode)dragNode.Clone();
						tree.Nodes.Add( rootClone );
						tree.SelectedNode = rootClone;
						p_bAccept = true;
						p_cDropTarget = tree;
						p_cNewNode = rootClone;
						return;
					}
					e.Effect = DragDropEffects.None;
					return;
				default:
					return;
			}
		}
		e.Effect = DragDropEffects.None;
	}

	/// <summary>
	/// リストのツリーからのドロップ処理
	/// </summary>
	private void DropFromList( object sender, DragEventArgs e )
	{
		// Drop state is cleared here, so StartNodeDrag never raises NodeChanged for list drops.
		this._AcceptDrop = false;
		this._DropTreeOrDayDrid = null;
		this._DragTreeNode = null;

		if ( DragMode.None == this._CurrentDragDropMode )
		{
			return;
		}

		if ( e.Data.GetDataPresent( typeof( TreeNode ) ) )
		{
			TreeView tree = (TreeView)sender;
			TreeNode dragNode = (TreeNode)e.Data.GetData( typeof( TreeNode ) );
			TreeNode targetNode = tree.GetNodeAt( tree.PointToClient( new Point( e.X, e.Y ) ) );

			bool bIsItem = false;
			string strImageKey = targetNode.ImageKey;
			if ( this.ImageKeyIsItem( strImageKey ) )
			{
				bIsItem = true;
			}
			if ( targetNode != null && bIsItem )
			{
				return;
			}

			if ( dragNode.Tag == null )
			{
				return;
			}

			string strText = dragNode.Text;
			// The Tag is cast to RecordData, so a Tag of another type throws here.
			RecordData record = (RecordData)dragNode.Tag;
			string strName, strDescription, strAuthor, strLocation, strUrl;
			NodeKind kind;
			RecordHelper.ReadRecord( record, out strName, out strDescription, out strAuthor, out strLocation, out strUrl, out kind );
			// AddItem places the copy under the node selected during DragOverFromList, with the
			// dragged node's text and record fields. The new item gets a fresh name from GetNextId
			// rather than the source's name.
			this.AddItem( strText, strDescription, strAuthor, strLocation, strUrl, kind );
			return;
		}
		e.Effect = DragDropEffects.None;
	}

	private void treeView_DragLeave( object sender, EventArgs e )
	{
	}

	private void treeView_DragEnter( object sender, DragEventArgs e )
	{
		this._DGValue = string.Empty;
	}

	/// <summary>
	/// p_cAncestorがp_cNodeの先祖かどうか
	/// </summary>
	private bool IsAncestorOf( TreeNode p_cAncestor, TreeNode p_cNode )
	{
		// Walks up the parent chain. It returns true when p_cAncestor is the parent or any higher
		// ancestor of p_cNode, and false on reaching the top.
		if ( p_cNode.Parent == p_cAncestor )
		{
			return true;
		}
		return p_cNode.Parent != null && this.IsAncestorOf( p_cAncestor, p_cNode.Parent );
	}

	/// <summary>
	/// p_cParentがp_cNodeの親かどうか
	/// </summary>
	private bool IsParentOf( TreeNode p_cParent, TreeNode p_cNode )
	{
		// Checks the direct parent only, unlike IsAncestorOf.
		if ( p_cNode.Parent == p_cParent )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 同じTreeViewのノードかどうか
	/// </summary>
	private bool IsSameTree( TreeNode p_cNode1, TreeNode p_cNode2 )
	{
		// Two nodes count as the same tree when their TreeView references are equal.
		if ( p_cNode1.TreeView == p_cNode2.TreeView )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// ドロップ完了のイベントを発生させる
	/// </summary>
	private void OnNodeChanged( TreeNodeEventArgs p_cArgs )
	{
		// Does nothing without subscribers.
		if ( this._NodeChanged != null )
		{
			this._NodeChanged( this, p_cArgs );
		}
	}
	#endregion

	#region コンポーネント デザイナで生成されたコード
	/// <summary>
	/// Disposing components releases the image list created with it. Child controls such as
	/// treeView are disposed by the base class.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if ( disposing && this.components != null )
		{
			this.components.Dispose();
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// Creates the tree and image list, sets their layout, and wires every tree event handler
	/// except AfterSelect and NodeMouseDoubleClick.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.treeView = new System.Windows.Forms.TreeView();
		this.imageList = new System.Windows.Forms.ImageList( this.components );
		this.SuspendLayout();
		// 
		// treeView
		// 
		this.treeView.AllowDrop = true;
		this.treeView.ImageIndex = 0;
		this.treeView.ImageList = this.imageList;
		this.treeView.Location = new System.Drawing.Point( 8, 8 );
		this.treeView.Name = StringTable.GetString( 23807167 );
		this.treeView.SelectedImageIndex = 0;
		this.treeView.Size = new System.Drawing.Size( 121, 97 );
		this.treeView.TabIndex = 0;
		this.treeView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler( this.treeView_BeforeLabelEdit );
		this.treeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler( this.treeView_AfterLabelEdit );
		this.treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler( this.treeView_ItemDrag );
		this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler( this.treeView_NodeMouseClick );
		this.treeView.DragDrop += new System.Windows.Forms.DragEventHandler( this.treeView_DragDrop );
		this.treeView.DragEnter += new System.Windows.Forms.DragEventHandler( this.treeView_DragEnter );
		this.treeView.DragOver += new System.Windows.Forms.DragEventHandler( this.treeView_DragOver );
		this.treeView.DragLeave += new System.EventHandler( this.treeView_DragLeave );
		this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler( this.treeView_KeyDown );
		// 
		// imageList
		// 
		this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
		this.imageList.ImageSize = new System.Drawing.Size( 16, 16 );
		this.imageList.TransparentColor = System.Drawing.Color.Transparent;
		// 
		// CategoryTreeControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add( this.treeView );
		this.Name = StringTable.GetString( 23813115 );
		this.ResumeLayout( false );
	}
	#endregion
}
