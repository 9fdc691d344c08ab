using System;

/// <summary>
/// <para>ドロップダウンリストボックスで使用するアイテムを提供します。</para>
/// </summary>
public sealed class ImageComboItem
{
	/// <summary>
	/// <para>このアイテムの文字列</para>
	/// </summary>
	private string text;

	/// <summary>
	/// <para>アイテムイメージのインデックス</para>
	/// </summary>
	private int imageIndex;

	/// <summary>
	/// <para>アイテムイメージのキー</para>
	/// </summary>
	private string imageKey;

	/// <summary>
	/// <para>コントロールにおけるオブジェクトのインデントの幅</para>
	/// </summary>
	private int imageIndent;

	/// <summary>
	/// <para>アイテムで与えられる値</para>
	/// </summary>
	private object objTag;

	/// <summary>
	/// <para>アイテムのツールチップ文字列</para>
	/// </summary>
	private string toolTip;

	/// <summary>
	/// <para>親コントロール</para>
	/// </summary>
	internal ImageComboBox owner;

	/// <summary>
	/// <para>イメージリスト</para>
	/// </summary>
	internal System.Windows.Forms.ImageList imageList;

	/// <summary>
	/// <para>アイテムで補完するイメージ</para>
	/// </summary>
	private System.Drawing.Image img;

	/// <summary>
	/// <para>デフォルトコンストラクタ</para>
	/// </summary>
	public ImageComboItem()
	{
		// An index of -1 and an empty key together mean the item shows no image.
		this.owner = null;
		this.text = string.Empty;
		this.imageIndex = -1;
		this.imageKey = string.Empty;
		this.imageIndent = 0;
		this.objTag = null;
		this.toolTip = string.Empty;
	}

	/// <summary>
	/// <para>このインスタンスにテキストを付加します</para>
	/// </summary>
	/// <param name="strText">付加する文字列</param>
	public ImageComboItem( string strText )
		: this( strText , -1 , 0 , null )
	{
	}

	/// <summary>
	/// <para>このインスタンスにテキストを付加します</para>
	/// </summary>
	/// <param name="strText">付加する文字列</param>
	/// <param name="imgIndex">付加するイメージ座標</param>
	public ImageComboItem( string strText , int imgIndex )
		: this( strText , imgIndex , 0 , null )
	{
	}

	/// <summary>
	/// <para>このインスタンスにテキストを付加します</para>
	/// </summary>
	/// <param name="strText">付加する文字列</param>
	/// <param name="imgKey">イメージリストのキー</param>
	public ImageComboItem( string strText , string imgKey )
		: this( strText , imgKey , 0 , null )
	{
	}

	/// <summary>
	/// <para>このインスタンスにテキストとオブジェクトを付加します</para>
	/// </summary>
	/// <param name="strText">付加する文字列</param>
	/// <param name="indentWidth">インデント幅</param>
	/// <param name="objObject">付加するオブジェクト</param>
	public ImageComboItem( string strText , int indentWidth , object objObject )
		: this( strText , -1 , indentWidth , objObject )
	{
	}

	/// <summary>
	/// <para>このインスタンスにテキストとオブジェクトを付加します</para>
	/// </summary>
	/// <param name="strText">付加する文字列</param>
	/// <param name="imgIndex">付加するイメージ座標</param>
	/// <param name="indentWidth">インデント幅</param>
	public ImageComboItem( string strText , int imgIndex , int indentWidth )
		: this( strText , imgIndex , indentWidth , null )
	{
	}

	/// <summary>
	/// <para>このインスタンスにテキストとオブジェクトを付加します</para>
	/// </summary>
	/// <param name="strText">付加する文字列</param>
	/// <param name="imgKey">イメージリストのキー</param>
	/// <param name="indentWidth">インデント幅</param>
	public ImageComboItem( string strText , string imgKey , int indentWidth )
		: this( strText , imgKey , indentWidth , null )
	{
	}

	/// <summary>
	/// <para>このインスタンスにテキストを付加します</para>
	/// </summary>
	/// <param name="strText">付加する文字列</param>
	/// <param name="imgIndex">付加するイメージ座標</param>
	/// <param name="indentWidth">インデント幅</param>
	/// <param name="objObject">付加するオブジェクト</param>
	public ImageComboItem( string strText , int imgIndex , int indentWidth , object objObject )
	{
		this.text = strText;
		this.imageIndex = imgIndex;
		// The index constructor clears the key, so an item built this way has only an index.
		this.imageKey = string.Empty;
		this.imageIndent = indentWidth;
		this.objTag = objObject;
		this.toolTip = string.Empty;
	}

	/// <summary>
	/// <para>このインスタンスにテキストを付加します</para>
	/// </summary>
	/// <param name="strText">付加する文字列</param>
	/// <param name="imgKey">イメージリストのキー</param>
	/// <param name="indentWidth">インデント幅</param>
	/// <param name="objObject">付加するオブジェクト</param>
	public ImageComboItem( string strText , string imgKey , int indentWidth , object objObject )
	{
		this.text = strText;
		// The key constructor sets the index to -1, so an item built this way has only a key.
		this.imageIndex = -1;
		this.imageKey = imgKey;
		this.imageIndent = indentWidth;
		this.objTag = objObject;
		this.toolTip = string.Empty;
	}

	/// <summary>
	/// <para>アイテムに表示する文字列を取得します。</para>
	/// </summary>
	public string GetText()
	{
		return this.text;
	}

	/// <summary>
	/// <para>アイテムに表示する文字列を設定します。</para>
	/// </summary>
	public void SetText( string value )
	{
		this.text = value;
	}

	/// <summary>
	/// <para>イメージリストでのイメージのインデックスを取得します。</para>
	/// </summary>
	/// <remarks>
	/// <para>イメージリストの範囲を超えている場合は最後のイメージの
	/// インデックスに合わせます。</para>
	/// </remarks>
	public int GetImageIndex()
	{
		// A set list clamps an index past its end to the last image, and the field keeps the new
		// value. With an empty list the index becomes -1.
		if ( this.imageList != null
			&& this.imageIndex != -1
			&& this.imageList.Images.Count <= this.imageIndex ) {
			this.imageIndex = this.imageList.Images.Count - 1;
		}

		return this.imageIndex;
	}

	/// <summary>
	/// <para>ImageComboBoxが使用する
	/// <see cref="System.Windows.Forms.ImageList"/> での
	/// <see cref="System.Drawing.Image"/> の座標を設定します。
	/// </para>
	/// </summary>
	/// <remarks>
	/// <para>インデックス値 <see langword="-1" /> は、
	/// <see cref="System.Drawing.Image"/>イメージが
	/// アイテムの描写に描かれないことを表します。
	/// </para>
	/// </remarks>
	/// <exception cref="ArgumentException"><para>[value]が、
	/// ImageIndex値の認められる範囲内にありません。
	/// </para>
	/// </exception>
	[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.Repaint )]
	[System.ComponentModel.TypeConverter( typeof( System.Windows.Forms.ImageIndexConverter ) )]
	[System.ComponentModel.DefaultValue( -1 )]
	[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
	[System.ComponentModel.Editor( "System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" ,
		typeof( System.Drawing.Design.UITypeEditor ) )]
	[System.ComponentModel.Localizable( true )]
	[System.ComponentModel.Category( "Behavior" )]
	[System.Windows.Forms.RelatedImageList( "ImageDropDownListBox.ImageList" )]
	[System.ComponentModel.Description( "アイテムに表示するイメージのインデックスを取得または設定します。" )]
	public int ImageIndex
	{
		set {
			// Valueが-1未満の場合に例外を投げる
			if ( value < -1 ) {
				throw new System.ArgumentException( @"'" + value.ToString() + " は、有効な インデックス値ではありません。" );
			}

			if ( this.imageIndex != value ) {
				this.imageIndex = value;
				// Setting an index clears the key, so only one image source is active at a time.
				this.imageKey = string.Empty;
			}
		}
	}

	/// <summary>
	/// <para>イメージリストでのイメージのキーを取得します。</para>
	/// </summary>
	/// <returns>ImageKey の値。一致する値がない場合は、<see cref="string"/> 型の
	/// <see langword="Empty"/> を返します。
	/// </returns>
	public string GetImageKey()
	{
		// イメージリストにキーが含まれているか？
		// イメージリストから削除されていたら空文字にする
		if ( this.imageList != null && this.imageKey != string.Empty ) {
			// A key missing from the list is cleared for good. Adding that image back later does
			// not restore it.
			if ( !this.imageList.Images.ContainsKey( this.imageKey ) ) {
				this.imageKey = string.Empty;
			}
		}

		return this.imageKey;
	}

	/// <summary>
	/// <para>イメージリストでのイメージのキーを設定します。</para>
	/// </summary>
	[System.ComponentModel.Description( "アイテムに表示するイメージのインデックスを取得または設定します。" )]
	[System.Windows.Forms.RelatedImageList( "ImageDropDownListBox.ImageList" )]
	[System.ComponentModel.TypeConverter( typeof( System.Windows.Forms.ImageKeyConverter ) )]
	[System.ComponentModel.Editor( "System.Windows.Forms.Design.ImageIndexEditor, System.Design, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" ,
		typeof( System.Drawing.Design.UITypeEditor ) )]
	[System.ComponentModel.Category( "Behavior" )]
	[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.Repaint )]
	[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
	[System.ComponentModel.DefaultValue( "" )]
	[System.ComponentModel.Localizable( true )]
	public string ImageKey
	{
		set {
			if ( this.imageKey != value ) {
				this.imageKey = value;
				// Setting a key resets the index to -1, mirroring the ImageIndex setter.
				this.imageIndex = -1;
			}
		}
	}

	/// <summary>
	/// <para>コントロールにおけるオブジェクトのインデントの幅を取得します。</para>
	/// </summary>
	public int GetIndentWidth()
	{
		return this.imageIndent;
	}

	/// <summary>
	/// <para>コントロールにおけるオブジェクトのインデントの幅を設定します。
	/// </para>
	/// </summary>
	/// <remarks>アイテムのインデントの幅</remarks>
	[System.ComponentModel.Localizable( true )]
	[System.ComponentModel.RefreshProperties( System.ComponentModel.RefreshProperties.Repaint )]
	[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Always )]
	[System.ComponentModel.Description( "コントロールにおけるオブジェクトのインデントの幅を取得または設定します。" )]
	[System.ComponentModel.Browsable( true )]
	[System.ComponentModel.DefaultValue( 0 )]
	[System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Visible )]
	[System.ComponentModel.Category( "Appearance" )]
	public int IndentWidth
	{
		set {
			// Zero is allowed and means no indent; negative widths are rejected.
			if ( value < 0 ) {
				throw new System.ArgumentException( @"'" + value.ToString() + " は、有効なアイテムのインデントの幅ではありません。" );
			}

			this.imageIndent = value;
		}
	}

	/// <summary>
	/// <para>アイテムが格納するオブジェクトを取得します。</para>
	/// </summary>
	public object GetTag()
	{
		return this.objTag;
	}

	/// <summary>
	/// <para>アイテムが格納するオブジェクトを設定します。</para>
	/// </summary>
	public void SetTag( object value )
	{
		this.objTag = value;
	}

	/// <summary>
	/// <para>ツールチップ文字列を取得します。</para>
	/// </summary>
	public string GetToolTip()
	{
		return this.toolTip;
	}

	/// <summary>
	/// <para>ツールチップ文字列を設定します。</para>
	/// </summary>
	public void SetToolTip( string value )
	{
		this.toolTip = value;
	}

	/// <summary>
	/// <para>このアイテムを所有するコントロールを取得します。</para>
	/// </summary>
	/// <remarks>アイテムの親コントロール</remarks>
	public ImageComboBox GetOwner()
	{
		return this.owner;
	}

	/// <summary>
	/// <para>アイテムが使用するイメージリストを取得します</para>
	/// </summary>
	public System.Windows.Forms.ImageList GetImageListValue()
	{
		// With an owner the list is refreshed from it on every call. Without one, the last stored
		// list is returned.
		if ( this.owner != null ) {
			this.imageList = this.owner.GetImageList();
		}

		return this.imageList;
	}

	/// <summary>
	/// <para>アイテムに表示する文字列を返します。</para>
	/// </summary>
	/// <returns>
	/// <para>このアイテムの文字列。</para>
	/// </returns>
	public override string ToString()
	{
		// ComboBox shows an item through ToString, so this decides the text in the list and edit
		// portion.
		return this.text;
	}

	#region インターナル プロシージャ

	/// <summary>
	/// <para>アイテムに表示する <see cref="System.Drawing.Image"/> を取得します。
	/// </para>
	/// </summary>
	/// <returns><para>アイテムに表示する <see cref="System.Drawing.Image"/>。
	/// 既定値は、<see langword="null"/> です。</para>
	/// </returns>
	/// <remarks>
	/// <para>
	/// イメージリストが設定されている場合は、インデックスまたはキーを使用して
	/// <see cref="System.Windows.Forms.ImageList"/> から取得します。
	/// </para>
	/// </remarks>
	internal System.Drawing.Image GetImage()
	{
		// Without a list, the image stored by SetImage is returned as is.
		if ( this.imageList != null ) {
			if ( 0 <= this.imageIndex && this.imageIndex < this.imageList.Images.Count ) {
				this.img = this.imageList.Images[ this.imageIndex ];
			}

			// The key is checked after the index, so a key that resolves wins over the index.
			if ( this.imageKey != null
				&& string.Empty != this.imageKey
				&& this.imageList.Images.ContainsKey( this.imageKey ) ) {

				this.img = this.imageList.Images[ this.GetImageKey() ];
			}
		}

		// If neither index nor key resolves, the image from an earlier call or SetImage is
		// returned.
		return this.img;
	}

	/// <summary>
	/// <para>アイテムに表示する <see cref="System.Drawing.Image"/> を設定します。
	/// </para>
	/// </summary>
	internal void SetImage( System.Drawing.Image value )
	{
		// The combo box stores the image it resolved while drawing through this method.
		this.img = value;
	}

	#endregion インターナル プロシージャ
}
