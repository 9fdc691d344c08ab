/*
 * A drop-down-only combo box listing the months as rows 1月 to 12月 with values 1 to 12, optionally
 * preceded by an empty row valued -1. SetList rebuilds the rows and binds them as the DataSource.
 * It runs from the constructor and again whenever SetIncludeEmpty changes the flag.
 * GetSelectedValue and SetSelectedValue translate between the selected row and its month number.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

//========================================//
//  コンボボックス「月」
//========================================//

internal sealed class CountComboBox : ComboBox {

	//--------------------------------------//
	// フィールド/プロパティ
	//--------------------------------------//
	#region メンバ

	private System.ComponentModel.IContainer _components;
	/// <summary>
	/// When true, SetList puts an empty row with value -1 before the months.
	/// </summary>
	private bool _hasNoSelect;
	/// <summary>
	/// Holds the last value set or read; neither method depends on its earlier contents.
	/// </summary>
	private int _selectIndex;

	/// <summary>
	/// リストアイテム
	/// </summary>
	public sealed class ComboItem {
		public string Text;
		public int Value;
		internal ComboItem() {
			this.Text = string.Empty;
		}
		internal ComboItem(string monthStr, int monthIn) {
			this.Text = monthStr;
			this.Value = monthIn;
		}
		public override string ToString() {
			return Text;
		}
	}
	#endregion

	//--------------------------------------//
	// コンストラクタ/デストラクタ
	//--------------------------------------//
	#region コンストラクタ

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CountComboBox() {
		this.InitializeComponent();
		this.DropDownStyle = ComboBoxStyle.DropDownList;
		this._hasNoSelect = false;
		this.DisplayMember = "month";
		this.ValueMember = "monthVal";
		this.MaxDropDownItems = 12;

		this.SetList();
	}

	/// <summary>
	/// デストラクタ
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing && (this._components != null)) {
			this._components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// コンポーネント： 指定された CountComboBox の初期化を設定します
	/// </summary>
	private void InitializeComponent() {
		this._components = new System.ComponentModel.Container();
	}
	#endregion

	//--------------------------------------//
	// パブリックメソッド
	//--------------------------------------//
	#region パブリックメソッド

	#region IncludeEmpty

	/// <summary>
	/// 空行があるかどうかを取得します。
	/// </summary>
	public bool GetIncludeEmpty() {
		return(this._hasNoSelect);
	}

	/// <summary>
	/// 空行があるかどうかを設定します。
	/// </summary>
	public void SetIncludeEmpty(bool value) {
		this._hasNoSelect = value;
		this.SetList();
	}
	#endregion

	#region SelectedValue

	/// <summary>
	/// 選択値を取得します。
	/// </summary>
	public int GetSelectedValue() {
		ComboItem _item = (ComboItem)this.SelectedItem;
		if (_item == null) {
			// Returns -1 when nothing is selected, the same value the empty row carries, so the
			// result does not tell the two apart.
			return -1;
		}
		this._selectIndex = _item.Value;
		return(this._selectIndex);
	}

	/// <summary>
	/// 選択値を設定します。
	/// </summary>
	public void SetSelectedValue(int value) {
		this._selectIndex = value;
		bool _isSelect = false;
		for (int _i = 0; _i < this.Items.Count; _i++) {
			ComboItem _item = (ComboItem)this.Items[_i];
			if (_item.Value == this._selectIndex) {
				this.SelectedIndex = _i;
				_isSelect = true;
				break;
			}
		}
		// With no match the first row is selected: the empty row if included, otherwise 1月. For
		// example, SetSelectedValue(13) without the empty row selects 1月, and GetSelectedValue
		// then returns 1.
		if (false == _isSelect) {
			if (0 < this.Items.Count) {
				this.SelectedIndex = 0;
			}
		}
	}
	#endregion

	#endregion

	//--------------------------------------//
	// プライベートメソッド
	//--------------------------------------//
	#region プライベートメソッド

	#region SetList

	/// <summary>
	/// リスト内容を設定します
	/// </summary>
	private void SetList() {
		// デザインモードならば抜ける
		if (this.DesignMode) {
			return;
		}

		// Built fresh on each call and bound as a ComboItem array, so the previous binding is
		// replaced and this code does not reapply the earlier selection.
		ArrayList _items = new System.Collections.ArrayList();
		if (this._hasNoSelect) {
			_items.Add(new ComboItem(string.Empty, -1));
		}

		for (int _i = 1; _i <= 12; _i++) {
			// リストに値を追加する
			_items.Add(new ComboItem(_i.ToString() + "月", _i));
		}
		ComboItem[] _items2 = (ComboItem[])_items.ToArray(typeof(ComboItem));
		this.DataSource = _items2;
	}
	#endregion

	#endregion
}
