using System;
using System.Windows.Forms;
using System.ComponentModel;

/// <summary>
/// 数値入力コンポーネント
/// </summary>
public sealed class DecimalTextBox : TextBox
{
	/// <summary>コンポーネント</summary>
	private System.ComponentModel.IContainer components;

	/// <summary>値の最大値</summary>
	private decimal maximum;
	/// <summary>値の最小値</summary>
	private decimal minimum;
	/// <summary>値</summary>
	private decimal? value;
	/// <summary>小数点以下桁数</summary>
	private int decimalPlaces;
	/// <summary>桁区切り表示フラグ</summary>
	private bool groupDigits;
	/// <summary>符号表示フラグ</summary>
	private bool showSign;
	/// <summary>小数桁固定表示フラグ</summary>
	private bool fixedDecimals;

	/// <summary>値変更イベント</summary>
	private EventHandler valueChanged;

	/// <summary>初期化</summary>
	public DecimalTextBox()
	{
		// コンポーネント／コントロールの初期化
		this.InitializeComponent();

		// 日本語入力をしない。
		this.ImeMode = ImeMode.Disable;

		// 初期値
		this.TextAlign = HorizontalAlignment.Right;
		this.maximum = new decimal(99999);
		this.minimum = new decimal(0);
		this.decimalPlaces = 0;
		this.groupDigits = false;
		this.value = null;
		this.showSign = false;
		this.fixedDecimals = false;
	}

	#region コンポーネントの破棄
	
	/// <summary>
	/// 使用されているリソースに後処理を実行します。
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}
		
		base.Dispose(disposing);
	}
	#endregion

	#region イベント追加

	/// <summary>
	/// コンポーネント／コントロール初期化
	/// </summary>
	private void InitializeComponent()
	{
		this.SuspendLayout();

		// テキスト変更時
		this.TextChanged += new EventHandler(this.OnTextChangedHandler);
		// フォーカス取得時
		this.Enter += new EventHandler(this.OnEnterHandler);
		// 編集完了時
		this.Validating += new CancelEventHandler(this.OnValidatingHandler);

		this.ResumeLayout(false);
	}

    #endregion

    #region プロパティ
	
	/// <summary>値の最大値</summary>
	/// <returns>値の最大値</returns>
	public decimal GetMaximum()
	{
		return this.maximum;
	}

	/// <summary>値の最大値</summary>
	/// <param name="value">値</param>
	public void SetMaximum(decimal value)
	{
		this.maximum = value;
	}
	
	/// <summary>値の最小値</summary>
	/// <returns>値の最小値</returns>
	public decimal GetMinimum()
	{
		return this.minimum;
	}

	/// <summary>値の最小値</summary>
	/// <param name="value">値</param>
	public void SetMinimum(decimal value)
	{
		this.minimum = value;
	}

	/// <summary>値(NULL可)</summary>
	/// <returns>値(NULL可)</returns>
	public decimal? GetValue()
	{
        // 現在のテキストボックス表示文字列
        string text = this.Text;

		this.value = this.ParseValue(text);

		return this.value;
	}

	/// <summary>値(NULL可)</summary>
	/// <param name="value">値(NULL可)</param>
	public void SetValue(decimal? value)
	{
		string text = string.Empty;
		if (value != null)
		{
			text = value.ToString();
		}

		this.value = this.ParseValue(text);

		if (this.value == null)
		{
			this.Text = string.Empty;
			return;
		}

		// 新しい値
		decimal newValue = (decimal)this.value;

        // 入力書式
        string format = this.GetFormat();

		this.Text = newValue.ToString(format);
	}

	/// <summary>小数点以下桁数</summary>
	/// <returns>小数点以下桁数</returns>
	public int GetDecimalPlaces()
	{
		return this.decimalPlaces;
	}

	/// <summary>小数点以下桁数</summary>
	/// <param name="value">値</param>
	public void SetDecimalPlaces(int value)
	{
		this.decimalPlaces = value;
	}

	/// <summary>桁区切り表示フラグ</summary>
	/// <returns>桁区切り表示フラグ</returns>
	public bool GetGroupDigits()
	{
		return this.groupDigits;
	}

	/// <summary>桁区切り表示フラグ</summary>
	/// <param name="value">値</param>
	public void SetGroupDigits(bool value)
	{
		this.groupDigits = value;
	}

	/// <summary>符号表示フラグ</summary>
	/// <returns>符号表示フラグ</returns>
	public bool GetShowSign()
	{
		return this.showSign;
	}

	/// <summary>符号表示フラグ</summary>
	/// <param name="value">値</param>
	public void SetShowSign(bool value)
	{
		this.showSign = value;
	}

	/// <summary>小数桁固定表示フラグ</summary>
	/// <returns>小数桁固定表示フラグ</returns>
	public bool GetFixedDecimals()
	{
		return this.fixedDecimals;
	}

	/// <summary>小数桁固定表示フラグ</summary>
	/// <param name="value">値</param>
	public void SetFixedDecimals(bool value)
	{
		this.fixedDecimals = value;
	}

	#endregion

	#region メソッド

	/// <summary>数値編集結果を確認するメソッド</summary>
	/// <param name="text">数値</param>
	/// <returns>範囲内に収めた値</returns>
	private decimal? ParseValue(string text)
	{
		if (text.Trim().Equals(string.Empty))
		{
			// 値を無しでセットする
			return null;
		}

		decimal number;
		if (!decimal.TryParse(text, out number))
		{
			// 判定が不能の場合
			return null;
		}

		// 最大値チェック
		if (this.maximum < number)
		{
			number = this.maximum;
		}

		// 最小値チェック
		if (number < this.minimum)
		{
			number = this.minimum;
		}

		// 新しい値
		return number;
	}

	/// <summary>入力書式</summary>
	private string GetFormat()
	{
		string format = string.Empty;

		if (this.groupDigits)
		{
			format = StringTable.GetString(23793733);
		}
		else
		{
			format = StringTable.GetString(23794104);
		}

		// 整数部
		if (this.showSign)
		{
			format += StringTable.GetString(23812107);
		}
		else
		{
			format += StringTable.GetString(23794098);
		}

		// 小数の桁数判別
		if (0 < this.decimalPlaces)
		{
			format += StringTable.GetString(23794090);

			for (int i = 0; i < this.decimalPlaces; i++)
			{
				if (this.fixedDecimals)
				{
					format += StringTable.GetString(23812107);
				}
				else
				{
					format += StringTable.GetString(23794098);
				}
			}
			format = format.Replace(StringTable.GetString(23794082), StringTable.GetString(23794075));
		}

		return format;
	}

	#endregion		
	
	#region 値変更イベント

	/// <summary>値変更イベント</summary>
	public void AddValueChanged(EventHandler handler)
	{
		EventHandler expected;
		EventHandler current = this.valueChanged;
		do
		{
			expected = current;
			current = System.Threading.Interlocked.CompareExchange<EventHandler>(
				ref this.valueChanged, (EventHandler)Delegate.Combine(expected, handler), expected);
		} while (current != expected);
	}

	/// <summary>値変更イベント</summary>
	public void RemoveValueChanged(EventHandler handler)
	{
		EventHandler expected;
		EventHandler current = this.valueChanged;
		do
		{
			expected = current;
			current = System.Threading.Interlocked.CompareExchange<EventHandler>(
				ref this.valueChanged, (EventHandler)Delegate.Remove(expected, handler), expected);
		} while (current != expected);
	}
	#endregion

	#region イベント

	/// <summary>フォーカス取得時</summary>
	/// <param name="sender">イベントを生成したオブジェクト</param>
	/// <param name="e">イベント引数を格納するオブジェクト</param>
	private void OnEnterHandler(object sender, EventArgs e)
	{
		// 編集中：値を編集しやすい状態に変更
		decimal number = new decimal(0);
		if (decimal.TryParse(this.Text, out number))
		{
			this.Text = this.Text.Replace(StringTable.GetString(23793741), string.Empty);
		}

		// 最大最小用に桁数チェック
		string maxText = this.maximum.ToString();		// 最大値
		string minText = this.minimum.ToString();		// 最小値

		// 小数点以下カット
		string maxInteger = maxText.Split('.')[0];
		string minInteger = minText.Split('.')[0];

		// 数の大きい方をセットしておく
		int length = maxInteger.Length;
		if (length < minInteger.Length)
		{
			length = minInteger.Length;
		}
		if (0 < this.decimalPlaces)
		{
			// 小数点部分+1
			length += this.decimalPlaces + 1;
		}

		this.MaxLength = length;

		// フォーカスアップと同時にテキスト内容を選択状態にしておくことで、
		// 即座に異なった文字列を上書き入力できる。
		this.SelectAll();
	}

	/// <summary>テキスト変更時</summary>
	/// <param name="sender">イベントを生成したオブジェクト</param>
	/// <param name="e">イベント引数を格納するオブジェクト</param>
	private void OnTextChangedHandler(object sender, EventArgs e)
	{
		// 外部通達
		if (this.valueChanged != null)
		{
			this.valueChanged(this, new EventArgs());
		}
	}
	

	/// <summary>編集完了時</summary>
	/// <param name="sender">イベントを生成したオブジェクト</param>
	/// <param name="e">イベント引数を格納するクラスのインスタンス</param>
	private void OnValidatingHandler(object sender, CancelEventArgs e)
	{
		// 最大桁数を既定に戻す
		this.MaxLength = 32767;

		// 入力されたオブジェクトの値を取得
		string text = this.Text;

		// 前後の空白を除く
		text = text.Trim();

		decimal? parsed = this.ParseValue(text);

		if (parsed == null)
		{
			this.Text = string.Empty;
			return;
		}

		// 新しい値
		decimal newValue = (decimal)parsed;

        // 入力書式
        string format = this.GetFormat();

		this.Text = newValue.ToString(format);
	}
	#endregion
}
