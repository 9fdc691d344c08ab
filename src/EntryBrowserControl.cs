using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 대쉬보드 뷰어 사용자 컨트롤.
/// </summary>
public sealed class EntryBrowserControl : UserControl {

  #region 생성자

  /// <summary>
  /// 기본 생성자.
  /// </summary>
  public EntryBrowserControl() {
    InitializeComponent();

    //< ListView 설정.
    _ListView.Dock = DockStyle.Fill;
    _ListView.View = View.Details;
    // Details view shows no rows without at least one column, so a single column is added and its
    // header is hidden.
    _ListView.Columns.Add(String.Empty);
    _ListView.HeaderStyle = ColumnHeaderStyle.None;
    _ListView.LabelEdit = false;
    _ListView.HideSelection = false;
    // Copy, drag and the detail text box all read only SelectedItems[0], so at most one item may
    // be selected.
    _ListView.MultiSelect = false; //< 무조건 단일 선택.
    _ListView.FullRowSelect = true;
    _ListView.ContextMenuStrip = _ContextMenuStrip;

    #region 이벤트

    //< 이벤트 구독.
    _ListView.SelectedIndexChanged += this._ListView_SelectedIndexChanged;
    _ListView.MouseDoubleClick += this._ListView_MouseDoubleClick;
    _ListView.KeyDown += this._ListView_KeyDown;
    _ListView.ItemDrag += this._ListView_ItemDrag;

    _ToolStripMenuItem_Copy.Click += this._ToolStripMenuItem_Copy_Click;
    _ToolStripMenuItem_Refresh.Click += this._ToolStripMenuItem_Refresh_Click;

    #endregion

    //< 메뉴 항목 이미지 설정.
    _ToolStripMenuItem_Copy.Image = _ImageList.Images["ViewDetailsHS"];
    _ToolStripMenuItem_Refresh.Image = _ImageList.Images["RefreshHS"];

    // The text box stays null until DetailBox(TextBox) is called, and _UpdateTextBox(string) skips
    // writing while it is null.
    _TextBox = null;
  }

  #endregion

  #region Dispose 메서드

  protected override void Dispose(bool disposing) {
    if(disposing && (this.components != null)) {
      this.components.Dispose();
    }
    base.Dispose(disposing);
  }

  #endregion

  #region Component Designer generated code

  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent() {

    this.components = new System.ComponentModel.Container();

    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NodeListView));

    this._ListView = new System.Windows.Forms.ListView();

    this._ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);

    this._ToolStripMenuItem_Copy = new System.Windows.Forms.ToolStripMenuItem();

    this._ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();

    this._ToolStripMenuItem_Refresh = new System.Windows.Forms.ToolStripMenuItem();

    this._ImageList = new System.Windows.Forms.ImageList(this.components);

    this._ContextMenuStrip.SuspendLayout();

    this.SuspendLayout();

    // 
    // _ListView
    // 
    this._ListView.Anchor =
      ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
      | System.Windows.Forms.AnchorStyles.Left)
      | System.Windows.Forms.AnchorStyles.Right));
    this._ListView.Location = new System.Drawing.Point(4, 4);
    this._ListView.Name = "_ListView";
    this._ListView.Size = new System.Drawing.Size(152, 240);
    this._ListView.TabIndex = 1;
    this._ListView.UseCompatibleStateImageBehavior = false;

    // 
    // _ContextMenuStrip
    // 
    this._ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
      this._ToolStripMenuItem_Copy,
      this._ToolStripSeparator1,
      this._ToolStripMenuItem_Refresh});

    this._ContextMenuStrip.Name = "_ContextMenuStrip";
    this._ContextMenuStrip.Size = new System.Drawing.Size(196, 54);

    // 
    // _ToolStripMenuItem_Copy
    // 
    this._ToolStripMenuItem_Copy.Name = "_ToolStripMenuItem_Copy";
    this._ToolStripMenuItem_Copy.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
    this._ToolStripMenuItem_Copy.Size = new System.Drawing.Size(195, 22);
    this._ToolStripMenuItem_Copy.Text = "복사";

    // 
    // _ToolStripSeparator1
    // 
    this._ToolStripSeparator1.Name = "_ToolStripSeparator1";
    this._ToolStripSeparator1.Size = new System.Drawing.Size(192, 6);

    // 
    // _ToolStripMenuItem_Refresh
    // 
    this._ToolStripMenuItem_Refresh.Name = "_ToolStripMenuItem_Refresh";
    this._ToolStripMenuItem_Refresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
    this._ToolStripMenuItem_Refresh.Size = new System.Drawing.Size(195, 22);
    this._ToolStripMenuItem_Refresh.Text = "새로 고침";

    // 
    // _ImageList
    // 
    this._ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_ImageList.ImageStream")));
    this._ImageList.TransparentColor = System.Drawing.Color.Transparent;
    this._ImageList.Images.SetKeyName(0, "ViewDetailsHS");
    this._ImageList.Images.SetKeyName(1, "RefreshHS");

    // 
    // EntryBrowserControl
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.Controls.Add(this._ListView);
    this.Name = "DashBoardView";
    this.Size = new System.Drawing.Size(238, 366);
    this._ContextMenuStrip.ResumeLayout(false);
    this.ResumeLayout(false);
  }

  #endregion

  #region 이벤트(s)

  /// <summary>
  /// ListView <see cref="System.Windows.Forms.ListView.SelectedIndexChanged"/> 이벤트 핸들러.
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="e"></param>
  private void _ListView_SelectedIndexChanged(object sender, EventArgs e) {
    try {
      this.Cursor = Cursors.WaitCursor;

      this._UpdateTextBox(); //< 텍스트 상자 업데이트.
    } catch(Exception ex) {
      AppUtilities.ShowError(this, ex);
    } finally {
      this.Cursor = Cursors.Default;
    }
  }

  /// <summary>
  /// ListView <see cref="System.Windows.Forms.ListView.MouseDoubleClick"/> 이벤트 핸들러.
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="e"></param>
  private void _ListView_MouseDoubleClick(object sender, MouseEventArgs e) {
    try {
      this.Cursor = Cursors.WaitCursor;

      // The wait cursor is set before this check, and finally restores it on this return too.
      if(MouseButtons.Left != e.Button) return;
      
      //< 현재 선택된 항목의 클립보드 복사.
      _ClipboardSelected();
    } catch(Exception ex) {
      AppUtilities.ShowError(this, ex);
    } finally {
      this.Cursor = Cursors.Default;
    }
  }

  /// <summary>
  /// ListView <see cref="System.Windows.Forms.ListView.KeyDown"/> 이벤트 핸들러.
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="e"></param>
  private void _ListView_KeyDown(object sender, KeyEventArgs e) {
    try {
      //< 엔터 눌렸으면,
      if(Keys.Return == e.KeyCode) {
        this._ClipboardSelected(); //< 선택된 항목 클립보드 복사.
      }
    } catch(Exception ex) {
      AppUtilities.ShowError(this, ex);
    }
  }

  /// <summary>
  /// 선택된 항목 클립보드로 복사.
  /// </summary>
  private void _ClipboardSelected() {
    // With nothing selected, the clipboard is left unchanged and no event is raised.
    if(_ListView.SelectedItems.Count == 0) return;

    ListViewItem item = _ListView.SelectedItems[0];

    //< 대쉬보드 항목에서 태그(고유 ID - 만약 있다면)를 추출.
    if(null != item.Tag) {
      string id = item.Tag.ToString();

      if(false == String.IsNullOrEmpty(id)) {
        Clipboard.SetText(id); //< 클립보드로 복사.
      }
    }

    //< 복사 요청 이벤트 호출.
    if(_CopyRequested != null) {
      // The event is raised whenever an item is selected, even if no id was put on the clipboard.
      _CopyRequested(this, new EventArgs());
    }
  }

  /// <summary>
  /// ListView <see cref="System.Windows.Forms.ListView.ItemDrag"/> 이벤트 핸들러.
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="e"></param>
  private void _ListView_ItemDrag(object sender, ItemDragEventArgs e) {
    try {
      // The drag payload is the id string with Copy effect. Any exception here is caught and
      // discarded without an error dialog.
      ListViewItem item = _ListView.SelectedItems[0];

      if(null != item.Tag) {
        string id = item.Tag.ToString();
        if(String.IsNullOrEmpty(id)) return;

        _ListView.DoDragDrop(id, DragDropEffects.Copy);
      } else {
        return;
      }
    } catch {
    }
  }

  /// <summary>
  /// ToolStripMenuItem "Copy" <see cref="System.Windows.Forms.ToolStripMenuItem.Click"/> 이벤트 핸들러.
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="e"></param>
  private void _ToolStripMenuItem_Copy_Click(object sender, EventArgs e) {
    try {
      this.Cursor = Cursors.WaitCursor;

      this._ClipboardSelected(); //< 선택된 항목 클립보드 복사.
    } catch(Exception ex) {
      AppUtilities.ShowError(this, ex);
    } finally {
      this.Cursor = Cursors.Default;
    }
  }

  /// <summary>
  /// ToolStripMenuItem "Refresh" <see cref="System.Windows.Forms.ToolStripMenuItem.Click"/> 이벤트 핸들러.
  /// </summary>
  /// <param name="sender"></param>
  /// <param name="e"></param>
  private void _ToolStripMenuItem_Refresh_Click(object sender, EventArgs e) {
    try {
      this.Cursor = Cursors.WaitCursor;

      //< 대쉬 보드 항목 새로 고침.
      this.RebuildList();
    } catch(Exception ex) {
      AppUtilities.ShowError(this, ex);
    } finally {
      this.Cursor = Cursors.Default;
    }
  }

  #endregion

  #region 메서드(Method)(s)

  /// <summary>
  /// 대쉬보드 항목 업데이트.
  /// </summary>
  internal void RebuildList() {
    try {
      _ListView.BeginUpdate();
      // The list is cleared before the null and empty checks, so an unset or empty tree leaves it
      // empty. EndUpdate in finally also runs on those early returns.
      _ListView.Items.Clear();

      if(null == _TreeView) return; //< Null이면 항목을 출력할 수 없으므로 리턴. 
      if(_TreeView.Nodes.Count == 0) return;

      ImageList imageList = _TreeView.ImageList;
      // The tree's image list is shared so that the ImageKey values copied from nodes resolve
      // here.
      _ListView.SmallImageList = imageList;

      _UpdateItems(_TreeView); //< 트리뷰로부터 어떤 항목들을 추려 대쉬보드에 출력할 건지 결정 후 출력.
      ResizeColumns(); //< ListView 컬럼 자동 크기 조정.

      //< 첫번째 항목을 선택 상태 및 포커싱으로 설정.
      if(0 < _ListView.Items.Count) {
        // Selecting the first item gives copy and the detail text box a target right after a
        // rebuild.
        _ListView.Items[0].Selected = true;
        _ListView.Items[0].Focused = true;
      }
    } finally {
      _ListView.EndUpdate();
    }
  }

  /// <summary>
  /// ListView 컬럼 자동 크기 조정.
  /// </summary>
  internal void ResizeColumns() {
    // With a single column, HeaderSize stretches that last column to fill the remaining width.
    _ListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
  }

  /// <summary>
  /// 트리뷰로부터 대쉬보드 항목을 구성(갱신).
  /// </summary>
  /// <param name="treeView">지정된 트리뷰.</param>
  private void _UpdateItems(TreeView treeView) {
    //< 어떤 항목들을 추려 대쉬보드에 출력할 건지 결정 후 출력.
    TreeNodeCollection nodes = treeView.Nodes;

    //< 최대 항목 개수까지만 출력되도록 한다.
    int count = 0;

    // Only top-level nodes are read, and only those whose description is non-empty count toward
    // the limit. With _Maximum 3, items are added while count is 0, 1 and 2, and the fourth
    // qualifying node breaks the loop. A _Maximum of 0 or less adds nothing.
    for(int i = 0; i < nodes.Count; i++) {
      TreeNode node = nodes[i];

      string text = node.Text; //< 대쉬보드 항목으로 출력할 텍스트.

      RecordData data = null;
      if(null != node.Tag) {
        // The cast throws when a node's Tag is not a RecordData.
        data = (RecordData) node.Tag;
        string id = data.GetDescription();

        //< 고유 ID가 설정 안되어 있으면 처리하지 않는다. 왜냐하면 대쉬보드 항목은 필수로 고유 ID를 가지고 있어야 하므로.
        if(false == String.IsNullOrEmpty(id)) {
          //< 최대 항목 개수에 다다르면,
          if(count++ >= _Maximum) break;

          string key = node.ImageKey; //< 이미지 키.

          ListViewItem item = _ListView.Items.Add(text);
          item.ImageKey = key;
          // The id string stored here is what copy, drag and the detail text box read back.
          item.Tag = id;
        }
      }
    }

    //< "텍스트 상자" 업데이트.
    _UpdateTextBox();
  }

  /// <summary>
  /// "텍스트 상자" 업데이트.
  /// </summary>
  private void _UpdateTextBox() {
    //< "복사" 항목 활성/비활성.
    if(0 == _ListView.SelectedItems.Count) {
      _ToolStripMenuItem_Copy.Enabled = false;
      _UpdateTextBox(String.Empty);
    } else {
      _ToolStripMenuItem_Copy.Enabled = true;
      // Tag is never null here, because every item gets a non-empty id in _UpdateItems.
      _UpdateTextBox(_ListView.SelectedItems[0].Tag.ToString());
    }
  }

  /// <summary>
  /// "텍스트 상자" 업데이트.
  /// </summary>
  /// <param name="s"></param>
  private void _UpdateTextBox(string s) {
    if(null != _TextBox) _TextBox.Text = s;
  }

  #endregion

  #region 메서드(Method) - 접근자

  #region AddCopyRequested

  internal void AddCopyRequested(EventHandler value) {
    // CompareExchange only stores the combined delegate if no other thread changed the field since
    // it was read; otherwise it retries with the newer value.
    EventHandler handler1 = this._CopyRequested, handler2;
    do {
      handler2 = handler1;
      handler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._CopyRequested,
        (EventHandler) Delegate.Combine(handler2, value), handler2);
    } while(handler1 != handler2);
  }

  #endregion

  #region RemoveCopyRequested

  internal void RemoveCopyRequested(EventHandler value) {
    // Removing a handler that is not registered leaves the list unchanged, and removing the last
    // one leaves the field null.
    EventHandler handler1 = this._CopyRequested, handler2;
    do {
      handler2 = handler1;
      handler1 = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._CopyRequested,
        (EventHandler) Delegate.Remove(handler2, value), handler2);
    } while(handler1 != handler2);
  }

  #endregion 

  #region 트리뷰

  /// <summary>
  /// 항목을 추려낼 대상 트리뷰.
  /// </summary>
  internal TreeView Tree() {
    return this._TreeView;
  }

  internal void Tree(TreeView value) {
    // Setting the tree does not rebuild the list; call RebuildList afterwards.
    this._TreeView = value;
  }

  #endregion

  #region 텍스트 상자

  internal TextBox DetailBox() {
    return this._TextBox;
  }

  internal void DetailBox(TextBox value) {
    // The new text box is filled only on the next selection change or rebuild.
    _TextBox = value;
  }

  #endregion

  #region 최대 항목 개수

  internal int MaxItems() {
    return _Maximum;
  }

  internal void MaxItems(int value) {
    _Maximum = value;
    // Changing the limit rebuilds the list at once.
    this.RebuildList();
  }

  #endregion 

  #region ListView

  internal ListView ItemList() {
    return _ListView;
  }

  #endregion

  #endregion

  #region 필드(Field)(s)

  #region 이벤트(s)

  /// <summary>
  /// 선택 항목 복사 시 호출되는 처리기.
  /// </summary>
  private EventHandler _CopyRequested;

  #endregion 

  #region 나머지(Others)

  private System.ComponentModel.IContainer components;

  private ListView _ListView;

  private ContextMenuStrip _ContextMenuStrip;

  private ToolStripMenuItem _ToolStripMenuItem_Copy;

  private ToolStripSeparator _ToolStripSeparator1;

  private ToolStripMenuItem _ToolStripMenuItem_Refresh;

  private ImageList _ImageList;

  private TreeView _TreeView;

  private TextBox _TextBox;

  private int _Maximum;

  #endregion

  #endregion
}
