using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// 일(1~31) 콤보박스 컨트롤 클래스.
/// </summary>
internal sealed class PageCountComboBox : ComboBox {

  #region 생성자

  /// <summary>
  /// 기본 생성자.
  /// </summary>
  public PageCountComboBox() : base() {
    InitializeComponent();

    //< Drop-down 스타일을 선택해서 목록에 없는 요소는 입력되지 못하도록 한다.
    DropDownStyle = ComboBoxStyle.DropDownList;

    //< 공백 항목 포함 여부.
    _HostSpace = false;

    //< 표시 멤버 설정.
    DisplayMember = "Value";
    //< 값 멤버 설정.
    ValueMember = "Key";

    //< 최대 31개만 출력될 수 있도록 한다.
    MaxDropDownItems = 31;

    // DesignMode is still false inside the constructor because no site is assigned yet, so the
    // items are built here even in the designer.
    _Update(); //< 콤보박스 항목 업데이트.
  }

  #endregion

  #region Dispose Method

  /// <summary> 
  /// Clean up any resources being used.
  /// </summary>
  /// <param name="disposing"></param>
  protected override void Dispose(bool disposing) {
    if (disposing) {
      if (components != null) {
        components.Dispose();
      }
    }

    base.Dispose(disposing);
  }
  #endregion

  #region Component Designer generated code
  /// <summary> 
  /// Required method for Designer support - do not modify 
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();
  }
  #endregion

  #region 접근자

  /// <summary>
  /// 공백 항목 포함 여부.
  /// </summary>
  public bool ShowEmptyItem()
  {
    return _HostSpace;
  }

  /// <summary>
  /// 공백 항목 포함 여부 설정 후 항목 갱신.
  /// </summary>
  public void ShowEmptyItem(bool value)
  {
    _HostSpace = value;
    // Rebuilding replaces the data source, so the current selection is not kept.
    _Update();
  }

  #endregion

  #region 메서드

  /// <summary>
  /// 선택된 항목을 정수로 반환.
  /// </summary>
  /// <returns>선택된 항목의 값, 선택된 항목이 없으면 -1.</returns>
  public new int SelectedValue()
  {
    PageCountComboBox.ComboItem item = (PageCountComboBox.ComboItem) this.SelectedItem;

    // -1 is returned both when nothing is selected and when the blank item, whose value is -1, is
    // selected.
    if(null == item) return -1;

    _Value = item.Value;

    return _Value;
  }

  /// <summary>
  /// 선택된 항목 할당.
  /// </summary>
  /// <param name="value"></param>
  public new void SelectedValue(int value) {
    // The requested value is stored even when no item matches it.
    _Value = value;

    // When the value is not found, the first item is selected instead: the blank item if
    // ShowEmptyItem is on, otherwise "1일".
    bool hit = false;

    for(int i = 0; i < this.Items.Count; i++) {
      PageCountComboBox.ComboItem item = (PageCountComboBox.ComboItem) this.Items[i];
      
      if(item.Value == _Value) {
        SelectedIndex = i;
        hit = true;
        break;
      }
    }

    //< 만약 명시된 값을 찾을 수 없다면,
    if(false == hit) {
      //< 첫 번째 항목로 이동.
      if(0 < this.Items.Count) SelectedIndex = 0;
    }
  }

  /// <summary>   
  /// 콤보박스 항목 업데이트.
  /// </summary>
  private void _Update() {
    //< 디자인 모드에서는 항목을 구성하지 않는다.
    if(this.DesignMode) return;

    ArrayList arrayList = new ArrayList();

    if(_HostSpace)
      arrayList.Add(new ComboItem(string.Empty, -1));

    // There are always 31 day entries, regardless of month length.
    for(int i = 1; i <= 31; i++) {
      arrayList.Add(new ComboItem(i.ToString() + "일", i));
    }

    ComboItem[] values = (ComboItem[]) arrayList.ToArray(typeof(ComboItem));

    DataSource = values;
  }

  #endregion

  #region 항목 개체

  /// <summary>
  /// 항목 개체.
  /// </summary>
  internal sealed class ComboItem
  {
    /// <summary>
    /// 기본 생성자.
    /// </summary>
    internal ComboItem() {
      Text = string.Empty;
    }

    /// <summary>
    /// 생성자.
    /// </summary>
    /// <param name="text">콤보박스 텍스트.</param>
    /// <param name="value">콤보박스 값.</param>
    internal ComboItem(string text, int value) {
      Text = text;
      Value = value;
    }

    /// <summary>
    /// 텍스트로 표현.
    /// </summary>
    /// <returns></returns>
    public override string ToString() {
      return Text;
    }

    /// <summary>
    /// 콤보박스 텍스트.
    /// </summary>
    public string Text; 

    /// <summary>
    /// 콤보박스 값.
    /// </summary>
    public int Value;
  }

  #endregion

  #region 필드

  private System.ComponentModel.IContainer components;

  private bool _HostSpace; //< 공백 항목 포함 여부.
 
  private int _Value;
  #endregion
}
