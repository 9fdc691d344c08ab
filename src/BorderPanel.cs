/*
 * Draws a one-pixel flat frame around a panel's contents by docking four thin child panels to its
 * edges and painting them one color. The constructor creates, sizes, docks, colors and adds the
 * strips, then fixes their z-order. After that, GetBorderColor and SetBorderColor read and repaint
 * the color.
 */
using System.Drawing;
using System.Windows.Forms;

//========================================//
//  平張りパネル
//========================================//

public sealed class BorderPanel : System.Windows.Forms.Panel {

	//--------------------------------------//
	// フィールド/プロパティ
	//--------------------------------------//
	#region メンバ

	private System.ComponentModel.IContainer _components;

	/// <summary>
	/// Edge strips, one pixel thick across their docked edge; their BackColor is the visible frame.
	/// </summary>
	private Panel _flatPanelTop;
	private Panel _flatPanelLeft;
	private Panel _flatPanelBottom;
	private Panel _flatPanelRight;

	// 枠線色
	private Color _frameColor = new Color();

	#endregion

	//--------------------------------------//
	// コンストラクタ/デストラクタ
	//--------------------------------------//
	#region コンストラクタ/デストラクタ

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public BorderPanel() {
		this.InitializeComponent();

		// 各パネルを生成
		this._flatPanelTop = new Panel();
		this._flatPanelLeft = new Panel();
		this._flatPanelBottom = new Panel();
		this._flatPanelRight = new Panel();

		// Only the thickness across each edge is set; docking stretches the other dimension to the
		// panel's size.
		this._flatPanelTop.Height = 1;
		this._flatPanelLeft.Width = 1;
		this._flatPanelBottom.Height = 1;
		this._flatPanelRight.Width = 1;

		// 各パネルのドッキング位置を設定
		this._flatPanelTop.Dock = DockStyle.Top;
		this._flatPanelLeft.Dock = DockStyle.Left;
		this._flatPanelBottom.Dock = DockStyle.Bottom;
		this._flatPanelRight.Dock = DockStyle.Right;

		// 色設定
		this.SetBorderColor(Color.LightSlateGray);

		// 各パネルを追加
		this.Controls.AddRange(new Control[] { this._flatPanelTop, this._flatPanelLeft, this._flatPanelBottom, this._flatPanelRight, });

		// 「背面へ移動」
		this._flatPanelBottom.SendToBack();
		this._flatPanelRight.SendToBack();
		this._flatPanelLeft.SendToBack();
		// Docking lays out children from the back of the z-order forward. After these calls the
		// top strip is docked first across the full width, then left and right below it, and
		// bottom last between them. Being at the back also lets content docked later sit inside
		// the frame.
		this._flatPanelTop.SendToBack();
	}

	/// <summary>
	/// デストラクタ
	/// </summary>
	/// <param name="disposing">リソースを破棄する場合は true。それ以外の場合は false。</param>
	protected override void Dispose(bool disposing) {
		if (disposing && (this._components != null)) {
			this._components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// コンポーネント： 指定された BorderPanel の初期化を設定します
	/// </summary>
	private void InitializeComponent() {
		this._components = new System.ComponentModel.Container();
	}
	#endregion

	//--------------------------------------//
	// パブリックメソッド
	//--------------------------------------//
	#region パブリックメソッド

	#region BorderColor

	/// <summary>
	/// 枠線色を取得します。
	/// </summary>
	public Color GetBorderColor() {
		return(this._frameColor);
	}

	/// <summary>
	/// 枠線色を設定します。
	/// </summary>
	public void SetBorderColor(Color value) {
		this._frameColor = value;
		this._flatPanelTop.BackColor = this._frameColor;
		this._flatPanelLeft.BackColor = this._frameColor;
		this._flatPanelBottom.BackColor = this._frameColor;
		this._flatPanelRight.BackColor = this._frameColor;
	}
	#endregion

	#endregion
}
