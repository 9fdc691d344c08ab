using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// <para>表示倍率を選択または入力するコンボボックスを提供します。</para>
/// </summary>
internal sealed class ZoomComboBox : ComboBox
{
	/// <summary>
	/// <para>コンポーネント オブジェクトが格納リストを持つ場合はそれを、持たない場合は
	/// <see langword="null"/>を取得または設定します。</para>
	/// </summary>
	private IContainer components;

	/// <summary>倍率の指定がない項目の文字列です。</summary>
	internal const string AutoText = "カスタム";

	/// <summary>倍率の指定がない項目のインデックスです。</summary>
	internal const int AutoIndex = 0;

	/// <summary>
	/// <para>コンストラクタ</para>
	/// </summary>
	public ZoomComboBox()
	{
		this.InitializeComponent();
		this.ImeMode = ImeMode.Disable;
		this.MaxLength = 5;
		this.Text = "400%";
	}


	/// <summary>
	/// <para>倍率を[%]を用いて整数で取得します</para>
	/// </summary>
	/// <returns>倍率。[カスタム]が選択されている場合は -1</returns>
	public int GetZoomPercent()
	{
		int ratio = this.GetZoomRatio();

		return ratio;
	}

	/// <summary>
	/// <para>倍率を[%]を用いて整数で設定します</para>
	/// </summary>
	/// <param name="value">倍率</param>
	public void SetZoomPercent( int value )
	{
		// ２５未満または４００を超える値はクリップします
		int percent = value;

		if ( percent < 25 ) {
			percent = 25;
		}

		if ( 400 < percent ) {
			percent = 400;
		}

		// テキストボックスにセットします
		// 値は、逆に文字列表現にしています
		this.Text = percent.ToString() + "%";
	}

	/// <summary>
	/// <para>倍率の指定</para>
	/// </summary>
	/// <remarks>倍率を[倍数]として返します</remarks>
	internal double GetZoomFactor()
	{
		// whk=-1 がコンボボックスで[カスタム]が選択された場合
		int whk = this.GetZoomRatio();
		double dWhk = Convert.ToDouble( whk ) / 100;

		return dWhk;
	}

	/// <summary>
	/// <para>コンボボックスの生成</para>
	/// </summary>
	internal void FillItems()
	{
		// デザインモードのときは何もしない
		if ( this.DesignMode ) {
			return;
		}

		// アイテムを削除します
		this.Items.Clear();

		// 表示内容を変更します
		this.Items.Add( AutoText );
		this.Items.Add( "25%" );
		this.Items.Add( "50%" );
		this.Items.Add( "75%" );
		this.Items.Add( "100%" );
		this.Items.Add( "200%" );
		this.Items.Add( "300%" );
		this.Items.Add( "350%" );
		this.Items.Add( "400%" );

		// インデックスを初期化します
		this.SelectedIndex = 0;
	}

	/// <summary>
	/// <para>選択されているコンボボックスの表示内容から倍率を整数で返します</para>
	/// </summary>
	private int GetZoomRatio()
	{
		if ( AutoIndex == this.SelectedIndex ) {
			return -1;
		}

		string whk = this.Text.Trim(); // 両脇のスペースを削除し
		whk = whk.TrimEnd( '%' ); // 末尾の「%」を削除し
		int ratio = Convert.ToInt32( whk ); // 整数に変換し

		return ratio;
	}

	/// <summary>
	/// <para>入力前の値を保存します</para>
	/// </summary>
	private void ZoomComboBox_Enter( object sender , EventArgs e )
	{
		this.Tag = this.Text;
	}

	/// <summary>
	/// <para>コンボボックスの入力値チェック</para>
	/// </summary>
	/// <remarks>
	/// <para>入力値が不正の場合は入力前の値に戻す</para>
	/// </remarks>
	private void ZoomComboBox_Validating( object sender , CancelEventArgs e )
	{
		// 入力から倍率を求める
		string zoomRatio = this.Text.Trim();

		// カスタムモードなら調べてなくて良い
		if ( AutoText == zoomRatio ) {
			return;
		}

		// 全角文字列が入っているかもしれないので半角文字列に置き換える
		zoomRatio = zoomRatio.Replace( '％', '%' );
		zoomRatio = zoomRatio.TrimEnd( '%' );
		zoomRatio = zoomRatio.TrimEnd();

		// 入力値のチェックを行います
		bool checkOk = true;

		foreach ( char c in zoomRatio.ToCharArray() ) {
			if ( c < '0' || '9' < c ) {
				checkOk = false;
				break;
			}
		}

		// 好ましくない文字列があったら元の値に戻す
		if ( !checkOk ) {
			this.Text = this.Tag.ToString();
			return;
		}

		// 元の値に戻します
		if ( zoomRatio.Equals( string.Empty ) ) {
			this.Text = this.Tag.ToString();
			return;
		}

		// ２５未満または４００を超える値はクリップします
		else {
			// 値は、文字列表現にする
			int whk = Convert.ToInt32( zoomRatio );

			if ( whk < 25 ) {
				whk = 25;
			}

			if ( 400 < whk ) {
				whk = 400;
			}

			// テキストボックスにセットします
			// 値は、逆に文字列表現にしています
			this.Text = whk.ToString() + "%";
		}
	}

	/// <summary>
	/// <para>使用されているリソースをすべて解放します。</para>
	/// </summary>
	/// <param name="disposing">
	/// <para>
	/// マネージ リソースが破棄される場合は true、破棄されない場合は
	/// false。
	/// </para>
	/// </param>
	protected override void Dispose( bool disposing )
	{
		if ( disposing && this.components != null ) {
			this.components.Dispose();
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// <para>デザイナ サポートに必要なメソッドです。</para>
	/// <para>このメソッドの内容をコード エディタで変更しないでください。</para>
	/// </summary>
	private void InitializeComponent()
	{
		this.SuspendLayout();
		this.Validating += new CancelEventHandler( this.ZoomComboBox_Validating );
		this.Enter += new EventHandler( this.ZoomComboBox_Enter );
		this.ResumeLayout( false );
	}
}
