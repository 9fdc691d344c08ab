/*
 * Keeps print and preview settings for text or RTF content in private fields reached through
 * getter and setter method pairs, with defaults set in _Init. Each call to ShowPreview,
 * ShowPreviewDialog or PrintDirectly builds a new PrintPreviewForm3 through _CreatePreviewForm and
 * copies the current fields into it, so a setting changed afterwards affects only the next call.
 * Only TabSize checks its input; every other setter stores the value as given.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

/// <summary>
/// <see cref="PrintPreviewForm3"/> 을 사용하여 인쇄 미리보기 및 인쇄를 하는 컴포넌트.
/// </summary>
internal sealed class PrintSettings : Component {

  #region 생성자

  /// <summary>
  /// 기본 생성자.
  /// </summary>
  internal PrintSettings() {
    // _Init fills every field except _OutputName, which stays null until OutputName(value) is
    // called.
    this._Init();
    this.InitializeComponent();
  }

  #endregion

  #region Component Designer generated code

  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent() {
    this.components = new System.ComponentModel.Container();
  }
  
  #endregion

  #region Dispose(s)

  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  /// <param name="disposing"></param>
  protected override void Dispose(bool disposing) {
    if(disposing) {
      if(components != null) {
        components.Dispose();
      }
    }

    base.Dispose(disposing);
  }

  #endregion

  #region 초기화

  private void _Init() {
    _DocumentText = String.Empty;
    _PageSize = new Size(800, 600);
    _Font = new Font("Tahoma", 9.0f);
    _RtfContent = String.Empty;
    _PrintMode = ContentKind.Text;
    _TabSize = 4;
    _HeaderFooterAlign = HeaderFooterAlignment.Left;

    _HeaderFormat = String.Empty;
    // Header height and the four margins copy AppConstants.PrintMargin (30.0f) at construction;
    // float is a value type, so later changes to that static do not reach this instance.
    _HeaderHeight = AppConstants.PrintMargin;
    _TopText = String.Empty;
    _TopMargin = AppConstants.PrintMargin;
    _BottomMargin = AppConstants.PrintMargin;
    _BottomText = String.Empty;
    _LeftMargin = AppConstants.PrintMargin;
    _RightMargin = AppConstants.PrintMargin;

    _PaperKind = System.Drawing.Printing.PaperKind.A4;
    _Landscape = false;
    // System.Drawing.Printing.Margins counts in hundredths of an inch, so 100 on each side is one
    // inch; these are sent to the form separately from the float margins above.
    _Margins = new Margins(100, 100, 100, 100);

    _Scaling = PreviewMode.Normal;
  }

  #endregion

  #region 접근자(Accessor)(s)

  internal string DocumentText() {
    return _DocumentText;
  }

  internal void DocumentText(string value) {
    _DocumentText = value;
  }

  internal Size PageSize() {
    return _PageSize;
  }

  internal void PageSize(Size value) {
    _PageSize = value;
  }

  internal Font Font() {
    return _Font;
  }

  internal void Font(Font value) {
    _Font = value;
  }

  internal string RtfContent() {
    return _RtfContent;
  }

  internal void RtfContent(string value) {
    _RtfContent = value;
  }

  internal ContentKind PrintMode() {
    return _PrintMode;
  }

  internal void PrintMode(ContentKind value) {
    _PrintMode = value;
  }

  internal int TabSize() {
    return _TabSize;
  }

  internal void TabSize(int value) {
    // Accepts 2 through 16 inclusive: 1 or 17 throws ArgumentException and leaves the stored tab
    // size unchanged, while the default of 4 set in _Init is in range.
    if(2 > value || value > 16)
      throw new ArgumentException(string.Format("NumberOfLinesInPage 프로퍼티에 잘못된 값({0})을 지정하지 마세요.", value));

    _TabSize = value;
  }

  internal HeaderFooterAlignment HeaderFooterAlign() {
    return _HeaderFooterAlign;
  }

  internal void HeaderFooterAlign(HeaderFooterAlignment value) {
    _HeaderFooterAlign = value;
  }

  internal string HeaderFormat() {
    return _HeaderFormat;
  }

  internal void HeaderFormat(string value) {
    _HeaderFormat = value;
  }

  internal float HeaderHeight() {
    return _HeaderHeight;
  }

  internal void HeaderHeight(float value) {
    _HeaderHeight = value;
  }

  internal string TopText() {
    return _TopText;
  }

  internal void TopText(string value) {
    _TopText = value;
  }

  internal float TopMargin() {
    return _TopMargin;
  }

  internal void TopMargin(float value) {
    _TopMargin = value;
  }

  internal float BottomMargin() {
    return _BottomMargin;
  }

  internal void BottomMargin(float value) {
    _BottomMargin = value;
  }

  internal string BottomText() {
    return _BottomText;
  }

  internal void BottomText(string value) {
    _BottomText = value;
  }

  internal float LeftMargin() {
    return _LeftMargin;
  }

  internal void LeftMargin(float value) {
    _LeftMargin = value;
  }

  internal float RightMargin() {
    return _RightMargin;
  }

  internal void RightMargin(float value) {
    _RightMargin = value;
  }

  internal PaperKind PaperKind() {
    return _PaperKind;
  }

  internal void PaperKind(PaperKind value) {
    _PaperKind = value;
  }

  internal bool Landscape() {
    return _Landscape;
  }

  internal void Landscape(bool value) {
    _Landscape = value;
  }

  internal Margins Margins() {
    return _Margins;
  }

  internal void Margins(Margins value) {
    _Margins = value;
  }

  internal PreviewMode Scaling() {
    return _Scaling;
  }

  internal void Scaling(PreviewMode value) {
    _Scaling = value;
  }

  internal string OutputName() {
    return _OutputName;
  }

  internal void OutputName(string value) {
    _OutputName = value;
  }

  #endregion

  #region 메서드(Method)(s)

  /// <summary>
  /// 소유자 없이 인쇄 미리보기 창을 띄운다.
  /// </summary>
  internal void ShowPreview() {
    // Passing null sends ShowPreviewDialog down its no-owner branch.
    ShowPreviewDialog((IWin32Window) null);
  }

  /// <summary>
  /// 인쇄 미리보기 창을 띄운다.
  /// </summary>
  /// <param name="owner">소유자 창. null이면 소유자 없이 띄운다.</param>
  internal void ShowPreviewDialog(IWin32Window owner) {
    // A new form is created on each call, and ShowDialog blocks until the user closes it.
    PrintPreviewForm3 form = _CreatePreviewForm();
    form.SetPreviewMode(_Scaling);
    form.StartPosition = FormStartPosition.CenterScreen;

    // With an owner the dialog is modal to that window, and the return keeps the ownerless
    // ShowDialog below from running a second time.
    if(owner != null) {
      form.ShowDialog(owner);
      return;
    }

    form.ShowDialog();
  }

  /// <summary>
  /// 설정된 내용으로 바로 인쇄한다.
  /// </summary>
  internal void PrintDirectly() {
    // Builds the same configured form but calls its PrintDirectly without showing it; the preview
    // scaling in _Scaling is applied only in ShowPreviewDialog.
    PrintPreviewForm3 form = _CreatePreviewForm();
    form.PrintDirectly();
  }

  /// <summary>
  /// 현재 설정을 적용한 미리보기 폼 생성.
  /// </summary>
  private PrintPreviewForm3 _CreatePreviewForm() {
    PrintPreviewForm3 form = new PrintPreviewForm3();
    form.SetContentKind(_PrintMode);

    // Only one content source reaches the form. In Rtf mode the RTF string is sent and
    // _DocumentText and _TabSize are ignored; otherwise the plain text and tab size are sent and
    // _RtfContent is ignored. The font is sent in both cases.
    if(_PrintMode == ContentKind.Rtf) {
      form.SetRtfContent(_RtfContent);
      form.SetPrintFont(_Font);
    } else {
      form.SetPrintFont(_Font);
      form.SetTabSize(_TabSize);
      form.SetDocumentText(_DocumentText);
    }

    form.SetPaperKind(_PaperKind);
    form.SetLandscape(_Landscape);
    form.SetMargins(_Margins);
    // _PageSize sizes the form window itself (800 by 600 by default), not the paper, which comes
    // from _PaperKind.
    form.Size = _PageSize;
    form.SetHeaderFooterAlign(_HeaderFooterAlign);
    form.SetHeaderFormat(_HeaderFormat);
    form.SetHeaderMargin(_HeaderHeight);
    form.SetTopText(_TopText);
    form.SetTopY(_TopMargin);
    form.SetTopX(_BottomMargin);
    form.SetBottomText(_BottomText);
    form.SetBottomOffset(_LeftMargin);
    form.SetBottomX(_RightMargin);
    return form;
  }

  #endregion

  #region 필드(Field)(s)

  #region 컴포넌트

  private System.ComponentModel.IContainer components;

  #endregion

  #region 기본 정보(Basic Information)(s)

  private string _DocumentText;

  private Size _PageSize;

  private Font _Font;

  private string _RtfContent;

  private ContentKind _PrintMode;

  /// <summary>
  /// Kept within 2..16 by the TabSize setter.
  /// </summary>
  private int _TabSize;

  private HeaderFooterAlignment _HeaderFooterAlign;

  #endregion

  #region 기타(Others)(s)

  private string _HeaderFormat;

  private float _HeaderHeight;

  private string _TopText;

  private float _TopMargin;

  private float _BottomMargin;

  private string _BottomText;

  private float _LeftMargin;

  private float _RightMargin;

  /// <summary>
  /// 용지 종류.
  /// </summary>
  private PaperKind _PaperKind;

  private bool _Landscape;

  /// <summary>
  /// 여백.
  /// </summary>
  private Margins _Margins;

  private PreviewMode _Scaling;

  private string _OutputName;

  #endregion

  #endregion
}
