/*
 * Shows a page position as the current value, a StringTable text and the page count, and lets the
 * user edit only the current value. On focus, Enter saves the full display text in Tag and keeps
 * only the text before '/'. On Validating, the typed digits are clamped to 1..pageCount and the
 * display is rebuilt; empty or non-digit input restores the saved text instead. SetPageCount does
 * not re-clamp the index, so set the count before the index.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// 整数値入力用のテキストボックス。
/// </summary>
internal sealed class PageTextBox : TextBox {

    #region "フィールド"

    /// <summary>
    /// container
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// 値(現在ページ)
    /// </summary>
    private int pageIndex;

    /// <summary>
    /// 値(最大)
    /// </summary>
    private int pageCount;

    #endregion

    #region "コンストラクタ"

    /// <summary>
    /// 直接オブジェクトを作成する場合に使用します。
    /// </summary>
    public PageTextBox() {

        InitializeComponent();

        //position
        this.TextAlign = HorizontalAlignment.Center;
        // With IME off, keystrokes arrive as plain characters, which Validating then checks one by
        // one.
        this.ImeMode = ImeMode.Disable;

        //ページ情報
        this.pageIndex = 1;
        // With a count of 0, the display starts as 1, the StringTable text and 0 until
        // SetPageCount is called.
        this.pageCount = 0;

        UpdateText();
    }

    #endregion

    #region "メソッド"

    /// <summary>
    /// 破棄処理を行う。
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing) {
        if (disposing && this.components != null) {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// コンポーネントを初期化します。
    /// </summary>
    private void InitializeComponent() {
        this.SuspendLayout();

        //イベント
        this.Validating += new System.ComponentModel.CancelEventHandler(this.PageTextBox_Validating);
        this.Enter += new EventHandler(this.PageTextBox_Enter);

        this.ResumeLayout(false);
    }

    /// <summary>
    /// 取得
    /// </summary>
    /// <returns>取得した値</returns>
    public int GetPageIndex() {
        return pageIndex;
    }

    /// <summary>
    /// 設定
    /// </summary>
    /// <param name="value">設定する値</param>
    public void SetPageIndex(int value) {

        // The lower bound is applied first and the upper bound second. With pageCount 10, 0
        // becomes 1 and 15 becomes 10; with pageCount 0, any value ends as 0.
        int index = value;
        if (index < 1) {
            index = 1;
        }

        if (this.pageCount < index) {
            index = this.pageCount;
        }

        pageIndex = index;

        UpdateText();
    }

    /// <summary>
    /// 取得
    /// </summary>
    /// <returns>取得した値</returns>
    public int GetPageCount() {
        return pageCount;
    }

    /// <summary>
    /// 設定
    /// </summary>
    /// <param name="value">設定する値</param>
    public void SetPageCount(int value) {
        // pageIndex is kept as it is, so a smaller count can leave the index above it until the
        // next SetPageIndex or edit.
        this.pageCount = value;
        UpdateText();
    }

    /// <summary>
    /// コントロールを描画する。
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaint(PaintEventArgs e) {
        base.OnPaint(e);
    }

    /// <summary>
    /// コントロールにフォーカスがあたった時、フォーカスに関する全ての
    /// イベントが発生した後に発生する。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PageTextBox_Enter(object sender, EventArgs e) {

        //表示文字列を記憶
        this.Tag = this.Text;
        // Split keeps the text before the first '/': "3/10" becomes "3", and text without '/'
        // stays whole.
        this.Text = this.Text.Split('/')[0].Trim();
        // Typing is limited to the number of digits in the count; for example, a count of 120
        // allows 3 characters.
        this.MaxLength = this.pageCount.ToString().Length;
    }

    /// <summary>
    /// コントロールの検証後、フォーカスが失われたときに発生する。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void PageTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
        // Restores the 32767 default that Enter narrowed.
        this.MaxLength = 32767;
        string input = this.Text.Trim();

        bool isNumber = true;
        // After Trim, any character outside '0'..'9', such as a sign or an inner space, marks the
        // input invalid.
        foreach (char character in input.ToCharArray()) {
            if (character < '0' || character > '9') {
                isNumber = false;
                break;
            }
        }

        if (!isNumber) {
            // Falls back to the text saved on Enter, or keeps the current text if Tag was never
            // set. The event is not cancelled, so focus still leaves.
            this.Text = (this.Tag ?? this.Text).ToString();
            return;
        }
        // An empty string passes the digit loop, so it is rejected separately here.
        if (input.Equals(string.Empty)) {
            this.Text = (this.Tag ?? this.Text).ToString();
            return;
        }

        // With pageCount 10, "0" stores 1 and "25" stores 10.
        int index = System.Convert.ToInt32(input);
        if (index < 1) {
            index = 1;
        }

        if (this.pageCount < index) {
            index = this.pageCount;
        }

        this.pageIndex = index;

        UpdateText();
    }

    /// <summary>
    /// 表示文字列を作成して設定します。
    /// </summary>
    private void UpdateText() {

        // The display is rebuilt from the stored index and count; Enter later keeps only the part
        // before the first '/'.
        this.Text = this.pageIndex.ToString() + StringTable.GetString(23812121) + this.pageCount.ToString();
    }

    #endregion

}
