/*
 * A user control stacking a caption label above a multi-line, vertically scrolling text box.
 * Caption and text are read from and written to the child controls directly. Setting Text also
 * passes the resulting text to the text box's StartUndoRedoText.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

//========================================//
//  文字列入力「欄」＆ラベル
//========================================//

public sealed class MemoEditor : System.Windows.Forms.UserControl {

	//--------------------------------------//
	// メンバ
	//--------------------------------------//
	#region メンバ

	private string _labelStr;
	private string _textBoxStr;

	private System.ComponentModel.IContainer _components;
	private UndoTextBox _textBoxMain;
	private Label _labelMain;
	#endregion

	//--------------------------------------//
	// コンストラクタ/デストラクタ
	//--------------------------------------//
	#region コンストラクタ/デストラクタ

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MemoEditor() {
		this.InitializeComponent();
		this._labelMain.Dock = DockStyle.Top;
		// The label was added after the text box and so sits behind it in z-order, which makes it
		// dock to the top first; the text box then fills the rest.
		this._textBoxMain.Dock = DockStyle.Fill;
		this._textBoxMain.ScrollBars = ScrollBars.Vertical;
		this._textBoxMain.Text = "0";
	}

	/// <summary>
	/// ラベル取得
	/// </summary>
	public string GetCaption() {
		// ラベル内容を反映する
		this._labelStr = this._labelMain.Text;
		return(this._labelStr);
	}

	/// <summary>
	/// ラベル設定
	/// </summary>
	public void SetCaption(string value) {
		this._labelStr = value;
		// ラベルに内容を設定する
		this._labelMain.Text = this._labelStr;
	}

	/// <summary>
	/// テキスト設定
	/// </summary>
	public override string Text {
		get {
			// テキストボックス内容を反映する
			this._textBoxStr = this._textBoxMain.Text;
			return(this._textBoxStr);
		}
		set {
			this._textBoxStr = value;
			// テキストボックスに内容を設定する
			this._textBoxMain.Text = this._textBoxStr;
			// Reads back through the getter, so this is whatever the text box holds after the
			// assignment above.
			this._textBoxMain.StartUndoRedoText = this.Text;
		}
	}

	/// <summary>
	/// デストラクタ
	/// </summary>
	protected override void Dispose(bool disposing) {
		if( disposing && (this._components != null) ) {
			this._components.Dispose();
		}
		base.Dispose( disposing );
	}

	#region コンポーネント
	/// <summary>
	/// コンポーネント： 指定された MemoEditor の初期化を設定します
	/// </summary>
	private void InitializeComponent() {
		this._textBoxMain = new UndoTextBox();
		this._labelMain = new Label();
		this.SuspendLayout();

		// 
		// _textBoxMain
		// 
		this._textBoxMain.AcceptsReturn = true;
		this._textBoxMain.AcceptsTab = true;
		this._textBoxMain.SetSearchEnabled(false);
		this._textBoxMain.Location = new System.Drawing.Point(4, 28);
		this._textBoxMain.Multiline = true;
		this._textBoxMain.Name = "_textBoxMain";
		this._textBoxMain.Size = new System.Drawing.Size(100, 32);
		this._textBoxMain.StartUndoRedoText = null;
		this._textBoxMain.TabIndex = 13;

		// 
		// _labelMain
		// 
		this._labelMain.Location = new System.Drawing.Point(4, 4);
		this._labelMain.Name = "_labelMain";
		this._labelMain.Size = new System.Drawing.Size(100, 24);
		this._labelMain.TabIndex = 12;
		this._labelMain.Text = "選択肢";
		this._labelMain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

		// 
		// MemoEditor
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this._textBoxMain);
		this.Controls.Add(this._labelMain);
		this.Name = "cb_plainTextBox040400";
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	#endregion
	#endregion
}
