using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// <para>イメージを持ったドロップダウンリストボックスを提供します。</para>
/// </summary>
public sealed class ImageComboBox : ComboBox
{
	/// <summary>
	/// <para>コンポーネント オブジェクトが格納リストを持つ場合はそれを、持たない場合は
	/// <see langword="null"/>を取得または設定します。</para>
	/// </summary>
	private IContainer components;

	/// <summary>
	/// <para>イメージリストを示します。</para>
	/// </summary>
	private ImageList imageDropDownListBoxImageList;

	/// <summary>
	/// <para>描画状態にかかわらず常にインデントを適用するかどうかを示します。</para>
	/// </summary>
	private bool ignoreImageHeight;

	/// <summary>
	/// <para>イメージを描画し、その幅だけ文字列を横にずらすかどうかを示します。</para>
	/// </summary>
	private bool extendedDrawString;

	/// <summary>
	/// <para>コンストラクタ</para>
	/// </summary>
	public ImageComboBox()
	{
		this.InitializeComponent();
		// DropDownList with OwnerDrawFixed makes every row and the edit portion go through
		// DrawItem, and every item is cast to ImageComboItem there.
		this.DropDownStyle = ComboBoxStyle.DropDownList;
		this.DrawMode = DrawMode.OwnerDrawFixed;
		this.ignoreImageHeight = false;
		this.extendedDrawString = true;
		this.DrawItem +=
			new DrawItemEventHandler( this.ImageDropDownListBox_DrawItem );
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
		// Disposing components also disposes the ImageList that InitializeComponent registered
		// with it.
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
		this.components = new System.ComponentModel.Container();
		this.imageDropDownListBoxImageList = new ImageList( this.components );
		this.SuspendLayout();
		// 
		// imageDropDownListBoxImageList
		// 
		this.imageDropDownListBoxImageList.ColorDepth = ColorDepth.Depth8Bit;
		this.imageDropDownListBoxImageList.ImageSize = new Size( 16 , 16 );
		this.imageDropDownListBoxImageList.TransparentColor = Color.Transparent;
		this.ResumeLayout( false );
	}

	/// <summary>
	/// <para>このドロップ ダウン リスト ボックス ブックで使用する
	/// イメージの <see cref="ImageList"/> を取得します。
	/// </para>
	/// </summary>
	/// <returns>
	/// <para>このドロップ ダウン リスト ボックスとともに使用される
	/// <see cref="ImageList"/> が格納された ImageList オブジェクト。
	/// </para>
	/// </returns>
	/// <remarks>Gets the <see cref="ImageList"/> of the images to use
	/// in this drop down list box.</remarks>
	public ImageList GetImageList()
	{
		return this.imageDropDownListBoxImageList;
	}

	/// <summary>
	/// <para>このドロップ ダウン リストで使用するイメージの
	/// <see cref="ImageList"/> を設定します。
	/// </para>
	/// </summary>
	public void SetImageList( ImageList value )
	{
		// The replaced list stays owned by components and is still disposed with this control.
		this.imageDropDownListBoxImageList = value;
	}

	/// <summary>
	/// <para>このコントロールの描画要求を処理します</para>
	/// </summary>
	private void ImageDropDownListBox_DrawItem( object sender , DrawItemEventArgs e )
	{
		try {
			this.ImageDropDownListBoxHandleDrawItem( sender , e );
		} catch ( Exception ex ) {
			throw ex;
		}
	}

	/// <summary>
	/// <para>このドロップ ダウン リスト上でアイテムが描画を要求されたとき、
	/// アイテムの状態、場所などを含むイベント データとともに発生します。
	/// </para>
	/// </summary>
	/// <param name="sender">このドロップ ダウン リスト。</param>
	/// <param name="e">このドロップ ダウン リストのプロパティを含む
	/// <see cref="DrawItemEventArgs">
	/// System.Windows.Forms.DrawItemEventArgs
	/// </see>。
	/// </param>
	private void ImageDropDownListBoxHandleDrawItem( object sender , DrawItemEventArgs e )
	{
		// An empty list or an index of -1 has no row to draw, so nothing is drawn, not even the
		// background.
		if ( this.Items.Count == 0 ) {
			return;
		}
		if ( e.Index < 0 ) {
			return;
		}

		// マウスカーソルがある行の色を変更する
		e.DrawBackground();

		// 文字色取得
		Brush itemBrush = new SolidBrush( e.ForeColor );

		int imageWidth = 0;
		int imageHeight = 0;
		ImageComboItem lst = null;

		// 文字列をアイテムインデント文字列分だけオフセットを開けます。
		// イメージを座標に描画します。
		int strOffset = 2;
		int imgIndex = -1;
		string imgKey = string.Empty;
		string strValue = string.Empty;
		bool imageListSetted = true;

		// ロード中はアイテム数が０になる場合があるので、
		// そのときの描画は行わない
		if ( this.Items.Count <= e.Index ) {
			imageListSetted = false;
		} else {
			// Every entry in Items must be an ImageComboItem, or this cast throws.
			lst = ( ImageComboItem )this.Items[ e.Index ];
			strValue = lst.GetText();
			imgIndex = lst.GetImageIndex();
			imgKey = lst.GetImageKey();

			// イメージを取得
			if ( 0 <= imgIndex && imgIndex < this.imageDropDownListBoxImageList.Images.Count ) {
				lst.SetImage( this.imageDropDownListBoxImageList.Images[ imgIndex ] );
			} else if ( imgKey != null && 0 < imgKey.Length
				&& this.imageDropDownListBoxImageList.Images.ContainsKey( imgKey ) ) {
				lst.SetImage( this.imageDropDownListBoxImageList.Images[ imgKey ] );
			}

			// アイテムの座標をアイテムのインデント文字分だけオフセットを開ける
			if ( this.ignoreImageHeight ) {
				strOffset += lst.GetIndentWidth();
			} else if ( ( DrawItemState.ComboBoxEdit | DrawItemState.Focus | DrawItemState.Selected )
					!= e.State && DrawItemState.ComboBoxEdit != e.State ) {
				strOffset += lst.GetIndentWidth();
			}

			// 座標に描画するイメージを作る
			if ( lst.GetImage() == null ) {
				imageListSetted = false;
			} else {
				imageHeight = lst.GetImage().Height;
				imageWidth = lst.GetImage().Width;
			}
		}

		// モードが異なるので処理を区別する
		Image image;
		float offset;
		if ( this.extendedDrawString ) {
			if ( imageListSetted ) {
				// イメージを引いてくる
				image = null;
				// The image is taken by index only when the key is empty, and by key only when the
				// index is -1; with both or neither set, nothing is drawn here.
				if ( -1 != imgIndex && string.Empty == imgKey ) {
					image = this.imageDropDownListBoxImageList.Images[ imgIndex ];
				}
				if ( -1 == imgIndex && string.Empty != imgKey ) {
					image = this.imageDropDownListBoxImageList.Images[ imgKey ];
				}
				// イメージを引いてけた時のみ描画する
				if ( image != null ) {
					// Integer division truncates before the float conversion: ItemHeight 21 and
					// image height 16 give an offset of 2.
					offset = ( this.ItemHeight - imageHeight ) / 2;
					e.Graphics.DrawImage( image , e.Bounds.X + strOffset , e.Bounds.Y + offset );
				}
			}
		} else {
			// Text is not shifted by the image width when extendedDrawString is false.
			imageWidth = 0;
		}

		// 文字列を描画する。
		float strYOffset = ( this.ItemHeight - this.Font.Height ) / 2;
		// For example, strOffset 2, indent 10 and a 16-pixel image put the text at Bounds.X + 28.
		e.Graphics.DrawString( strValue , this.Font , itemBrush , e.Bounds.X + strOffset + imageWidth , e.Bounds.Y + strYOffset );

		// 後始末
		itemBrush.Dispose();
		e.DrawFocusRectangle();
	}
}
