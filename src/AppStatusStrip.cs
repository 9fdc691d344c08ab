using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.VisualBasic.Devices;

/// <summary>
/// <para>デフォルトのステータスバーの拡張です。</para>
/// </summary>
public sealed class AppStatusStrip : StatusStrip
{
	/// <summary>
	/// <para>コンポーネント オブジェクトが格納リストを持つ場合はそれを、持たない場合は
	/// <see langword="null"/>を取得または設定します。</para>
	/// </summary>
	private System.ComponentModel.IContainer components;

	/// <summary>
	/// <para>[時間]ステータスを表示する領域です。</para>
	/// </summary>
	public ToolStripStatusLabel TimeLabel;

	/// <summary>
	/// <para>[日付]ステータスを表示する領域です。</para>
	/// </summary>
	public ToolStripStatusLabel DateLabel;

	/// <summary>
	/// <para>[NumLock]ステータスを表示する領域です。</para>
	/// </summary>
	public ToolStripStatusLabel NumLockLabel;

	/// <summary>
	/// <para>[CapsLock]ステータスを表示する領域です。</para>
	/// </summary>
	public ToolStripStatusLabel CapsLockLabel;

	/// <summary>
	/// <para>[進捗状況]ステータスのプログレスバーを表示する領域です。</para>
	/// </summary>
	public ToolStripProgressBar ProgressBar;

	/// <summary>
	/// <para>[メッセージ]ステータスを表示する領域です。</para>
	/// </summary>
	public ToolStripStatusLabel MessageLabel;

	/// <summary>
	/// <para>[アイコン]ステータスを表示する領域です。</para>
	/// </summary>
	public ToolStripStatusLabel IconLabel;

	/// <summary>
	/// <para>コンストラクタ</para>
	/// </summary>
	public AppStatusStrip()
	{
		this.InitializeComponent();
		this.Items.AddRange( new System.Windows.Forms.ToolStripItem[]{
			this.IconLabel,
			this.MessageLabel,
			this.ProgressBar,
			this.CapsLockLabel,
			this.NumLockLabel,
			this.DateLabel,
			this.TimeLabel
		} );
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
		this.TimeLabel = new ToolStripStatusLabel();
		this.DateLabel = new ToolStripStatusLabel();
		this.NumLockLabel = new ToolStripStatusLabel();
		this.CapsLockLabel = new ToolStripStatusLabel();
		this.ProgressBar = new ToolStripProgressBar();
		this.MessageLabel = new ToolStripStatusLabel();
		this.IconLabel = new ToolStripStatusLabel();
		this.SuspendLayout();
		// 
		// TimeLabel
		// 
		this.TimeLabel.Name = "CapsLock";
		this.TimeLabel.Size = new Size( 38 , 18 );
		this.TimeLabel.Text = "CAPS";
		// 
		// DateLabel
		// 
		this.DateLabel.Name = "IME Mode";
		this.DateLabel.Size = new Size( 36 , 18 );
		this.DateLabel.Text = "IME";
		this.DateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// NumLockLabel
		// 
		this.NumLockLabel.Name = "NumLock";
		this.NumLockLabel.Size = new Size( 36 , 18 );
		this.NumLockLabel.Text = "KANA";
		// 
		// CapsLockLabel
		// 
		this.CapsLockLabel.Name = "Date";
		this.CapsLockLabel.Size = new Size( 36 , 18 );
		this.CapsLockLabel.Text = "Laberu";
		// 
		// ProgressBar
		// 
		this.ProgressBar.Name = "Performance ProgressBar";
		this.ProgressBar.Size = new Size( 140 , 17 );
		// 
		// MessageLabel
		// 
		this.MessageLabel.AutoSize = false;
		this.MessageLabel.Name = "Time";
		this.MessageLabel.Size = new System.Drawing.Size( 480 , 18 );
		this.MessageLabel.Spring = true;
		this.MessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// IconLabel
		// 
		this.IconLabel.AutoSize = false;
		this.IconLabel.Name = "Time";
		this.IconLabel.Size = new System.Drawing.Size( 18 , 18 );
		this.IconLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.IconLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
		this.ResumeLayout( false );
	}

	/// <summary>
	/// <para>[アイコン]ステータスを表示する領域を取得します。
	/// </para>
	/// </summary>
	/// <returns>
	/// <para>[アイコン]ステータスを表示する領域です。</para>
	/// </returns>
	public ToolStripStatusLabel GetIconLabel()
	{
		return this.IconLabel;
	}

	/// <summary>
	/// <para>[メッセージ]ステータスを表示する領域を取得します。</para>
	/// </summary>
	/// <returns>
	/// <para>[メッセージ]ステータスを表示する領域です。</para>
	/// </returns>
	public ToolStripStatusLabel GetMessageLabel()
	{
		return this.MessageLabel;
	}

	/// <summary>
	/// <para>[進捗状況]ステータスを表示する領域を取得します。</para>
	/// </summary>
	/// <returns>
	/// <para>[進捗状況]ステータスを表示する領域です。</para>
	/// </returns>
	public ToolStripProgressBar GetProgressBar()
	{
		return this.ProgressBar;
	}

	/// <summary>
	/// <para>日時とキーボードの状態を表示に反映します</para>
	/// </summary>
	internal void UpdateStatus()
	{
		System.DateTime dt = DateTime.Now;

		// 曜日名を付加する
		string dateNow = "[" + dt.ToString( "yyyy/MM/dd(ddd)" ) + "]";
		string timeNow = "[" + dt.ToString( "hh:mm:ss tt" ) + "]";

		// NumLock/CapsLockのチェックを行う
		string capsLk = string.Empty;
		string numLK = string.Empty;
		Keyboard keyb = new Keyboard();
		if ( keyb.CapsLock ) {
			capsLk = "CAPS";
		}
		if ( keyb.NumLock ) {
			numLK = "KANA";
		}

		//ここでキーボードの標示状態を入力
		this.CapsLockLabel.Text = capsLk;
		this.NumLockLabel.Text = numLK;
		this.DateLabel.Text = dateNow;
		this.TimeLabel.Text = timeNow;

		this.Refresh();
		this.Update(); // Mono: paints without Application.DoEvents(), whose loop took the WM_QUIT of a close it ran (File > Exit during the poll tick) and Application.Run never returned
	}
}
