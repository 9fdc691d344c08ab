/*
 * Paints a panel itself as a linear gradient between a start and an end color, with an optional
 * one-pixel dark outer border, an optional light inner border and one line of text on top. Most
 * setters store a color, the direction or a flag and call Refresh so the next OnPaint uses it; an
 * empty color restores that setting's system default. OnPaint fills the gradient first, then draws
 * the borders over its edge, then the padded text. Setters for the inherited back color and
 * background image do nothing, and their change notifications are suppressed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

/// <summary>
/// Provides gradation background.
/// </summary>
[DefaultProperty( "Text" ), ToolboxBitmap( typeof( GradientPanel ), "GradationPanel.ico" )]
sealed class GradientPanel : Panel {
	#region Fields, Constructor
	/// <summary>
	/// End color of the gradient, used through GetEndColor and SetEndColor; defaults to
	/// ControlLightLight.
	/// </summary>
	private Color _borderColor;
	/// <summary>
	/// Start color of the gradient, used through GetStartColor and SetStartColor; defaults to
	/// ControlDark.
	/// </summary>
	private Color _backColor;
	private GradientDirection _type;
	private bool _gammaCorrection;
	/// <summary>
	/// Color of the dark outer border, used through the BorderShadowColor accessors.
	/// </summary>
	private Color _focusedBorderColor;
	/// <summary>
	/// Color of the light inner border, used through the BorderHighlightColor accessors.
	/// </summary>
	private Color _focusedBackColor;
	/// <summary>
	/// Shows the outer border; it also insets the gradient by one pixel.
	/// </summary>
	private bool _showFocusedBorder;
	private bool _showBorder;
	/// <summary>
	/// Text drawn over the gradient, with left and right paddings in pixels; setting these does not
	/// repaint, so changes appear at the next paint.
	/// </summary>
	private string _itemsString;
	private int _itemsStringMarginLeft;
	private int _itemsStringMarginRight;

	private EventHandler _backColorChangeAction;
	private EventHandler _backgroundImageChangeAction;
	private EventHandler _backgroundImageLayoutChangeAction;
	private IContainer components;

	/// <summary>
	/// UserPaint, AllPaintingInWmPaint and DoubleBuffer make OnPaint draw through an off-screen
	/// buffer to avoid flicker, and ResizeRedraw repaints the whole panel on each resize, which the
	/// stretched gradient needs.
	/// </summary>
	public GradientPanel() {
		this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );
		this.SetStyle( ControlStyles.UserPaint, true );
		this.SetStyle( ControlStyles.ResizeRedraw, true );
		this.SetStyle( ControlStyles.DoubleBuffer, true );
		this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
		InitializeComponent();
		_backColor = SystemColors.ControlDark;
		_borderColor = SystemColors.ControlLightLight;
		_type = GradientDirection.Vertical;
		_focusedBorderColor = SystemColors.ControlDark;
		_focusedBackColor = SystemColors.ControlLightLight;
		_showFocusedBorder = true;
		_showBorder = true;
		_gammaCorrection = false;
	}
	#endregion

	#region Property Accessor
	public Color GetStartColor() {
		return _backColor;
	}

	public void SetStartColor( Color value ) {
		// Color.Empty restores the default instead of being stored.
		if ( Color.Empty == value ) {
			_backColor = SystemColors.ControlDark;
		}
		else {
			_backColor = value;
		}
		Refresh();
	}

	public Color GetEndColor() {
		return _borderColor;
	}

	public void SetEndColor( Color value ) {
		if ( Color.Empty == value ) {
			_borderColor = SystemColors.ControlLightLight;
		}
		else {
			_borderColor = value;
		}
		Refresh();
	}

	/// <summary>
	/// Gets the gradation direction.
	/// </summary>
	public GradientDirection GetDirection() {
		return _type;
	}

	/// <summary>
	/// Sets the gradation direction.
	/// </summary>
	public void SetDirection( GradientDirection value ) {
		_type = value;
		Refresh();
	}

	public bool GetGammaCorrection() {
		return _gammaCorrection;
	}

	public void SetGammaCorrection( bool value ) {
		// Repaints only when the flag actually changes.
		if ( value != _gammaCorrection ) {
			_gammaCorrection = value;
			Refresh();
		}
	}

	public Color GetBorderShadowColor() {
		return _focusedBorderColor;
	}

	public void SetBorderShadowColor( Color value ) {
		if ( Color.Empty == value ) {
			_focusedBorderColor = SystemColors.ControlDark;
		}
		else {
			_focusedBorderColor = value;
		}
		this.Refresh();
	}

	public Color GetBorderHighlightColor() {
		return _focusedBackColor;
	}

	public void SetBorderHighlightColor( Color value ) {
		if ( Color.Empty == value ) {
			_focusedBackColor = SystemColors.ControlLightLight;
		}
		else {
			_focusedBackColor = value;
		}
		this.Refresh();
	}

	public bool GetHasOuterBorder() {
		return _showFocusedBorder;
	}

	public void SetHasOuterBorder( bool value ) {
		if ( value != _showFocusedBorder ) {
			_showFocusedBorder = value;
			Refresh();
		}
	}

	public bool GetHasInnerBorder() {
		return _showBorder;
	}

	public void SetHasInnerBorder( bool value ) {
		if ( value != _showBorder ) {
			_showBorder = value;
			Refresh();
		}
	}

	public string GetText() {
		return _itemsString;
	}

	public void SetText( string value ) {
		_itemsString = value;
	}

	public int GetTextLeftPadding() {
		return _itemsStringMarginLeft;
	}

	public void SetTextLeftPadding( int value ) {
		_itemsStringMarginLeft = value;
	}

	public int GetTextRightPadding() {
		return _itemsStringMarginRight;
	}

	public void SetTextRightPadding( int value ) {
		_itemsStringMarginRight = value;
	}
	#endregion

	#region Drawing
	protected override void OnPaint( PaintEventArgs e ) {
		DrawDefault( e );
	}

	private void DrawDefault( PaintEventArgs e ) {
		Graphics graphics = e.Graphics;
		Rectangle rect = this.ClientRectangle;
		// A zero-size client area draws nothing and avoids an invalid gradient rectangle.
		if ( rect.Width <= 0 || rect.Height <= 0 ) return;
		// rect ends up inset by one pixel for each enabled border, so by 0, 1 or 2.
		if ( _showFocusedBorder ) {
			rect.Inflate( -1, -1 );
		}

		if ( _showBorder ) {
			rect.Inflate( -1, -1 );
		}
		// gradation
		LinearGradientMode gradationMode = LinearGradientMode.Vertical;
		// Vertical is preset, so GradientDirection.Vertical and any unlisted value give a vertical
		// gradient.
		switch ( _type ) {
			case GradientDirection.BackwardDiagonal:
				gradationMode = LinearGradientMode.BackwardDiagonal;
				break;
			case GradientDirection.ForwardDiagonal:
				gradationMode = LinearGradientMode.ForwardDiagonal;
				break;
			case GradientDirection.Horizontal:
				gradationMode = LinearGradientMode.Horizontal;
				break;
		}
		Color gradationStart = _backColor;
		Color gradationEnd = _borderColor;
		// The gradient is inset only for the outer border, so it also covers the inner border's
		// ring, which the light border then overdraws.
		Rectangle paintRect = this.ClientRectangle;
		if ( _showFocusedBorder ) {
			paintRect.Inflate( -1, -1 );
		}
		if ( paintRect.Width > 0 && paintRect.Height > 0 ) {
			LinearGradientBrush brush = new LinearGradientBrush( paintRect, gradationStart, gradationEnd, gradationMode );
			brush.GammaCorrection = _gammaCorrection;
			graphics.FillRectangle( brush, paintRect );
			brush.Dispose();
		}

		if ( _showFocusedBorder || _showBorder ) {
			// DrawRectangle covers width + 1 by height + 1 pixels, hence the shrink. Example on a
			// 100 by 50 panel with both borders: rect is (2,2,96,46), becomes 95 by 45, the inner
			// border is drawn at (1,1,97,47) and the outer at (0,0,99,49), ending on the last
			// pixel row and column.
			rect.Width -= 1;
			rect.Height -= 1;
			if ( _showFocusedBorder && _showBorder ) {
				// inside border(light)
				rect.Inflate( 1, 1 );
				graphics.DrawRectangle( new Pen( _focusedBackColor, 1 ), rect );
				// outside border(dark)
				rect.Inflate( 1, 1 );
				graphics.DrawRectangle( new Pen( _focusedBorderColor, 1 ), rect );
			}
			else if ( _showBorder ) {
				// inside border (light)
				rect.Inflate( 1, 1 );
				graphics.DrawRectangle( new Pen( _focusedBackColor, 1 ), rect );
			}
			else
			{
				// outside border (dark)
				rect.Inflate( 1, 1 );
				graphics.DrawRectangle( new Pen( _focusedBorderColor, 1 ), rect );
			}
		}

		#region String drawing
		using (Brush foreColorBrush = new SolidBrush( this.ForeColor )) {
			// After the border step rect is back at the client origin, so borders do not push the
			// text inward; only the paddings do. With both borders on a 100 by 50 panel, paddings
			// of 4 and 6 give a text area of (4,0,89,49).
			Rectangle stringPaintRect = new Rectangle( rect.X + _itemsStringMarginLeft, rect.Y, rect.Width - ( _itemsStringMarginLeft + _itemsStringMarginRight ), rect.Height );
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Near;
			format.LineAlignment = StringAlignment.Center;
			// Text stays on one line, centred vertically, and is cut with an ellipsis when it does
			// not fit.
			format.FormatFlags = StringFormatFlags.NoWrap;
			format.Trimming = StringTrimming.EllipsisCharacter;
			graphics.DrawString( _itemsString, this.Font, foreColorBrush, stringPaintRect, format );
		}
		#endregion
	}

	#region Not supported
	public Color GetIgnoredBackColor() {
		return base.BackColor;
	}
	/// <summary>
	/// The value is discarded; the getter still returns the inherited setting.
	/// </summary>
	public void SetIgnoredBackColor( Color value ) {
	}
	public Image GetIgnoredBackgroundImage() {
		return base.BackgroundImage;
	}
	public void SetIgnoredBackgroundImage( Image value ) {
	}
	public ImageLayout GetIgnoredBackgroundImageLayout() {
		return base.BackgroundImageLayout;
	}
	public void SetIgnoredBackgroundImageLayout( ImageLayout value ) {
	}
	#endregion
	#endregion

	#region Events
	// add/remove event
	public void AddBackColorChangedHandler( EventHandler eh ) {
		_backColorChangeAction += eh;
	}

	public void RemoveBackColorChangedHandler( EventHandler eh ) {
		_backColorChangeAction -= eh;
	}
	public void AddBackgroundImageChangedHandler( EventHandler eh ) {
		_backgroundImageChangeAction += eh;
	}

	public void RemoveBackgroundImageChangedHandler( EventHandler eh ) {
		_backgroundImageChangeAction -= eh;
	}
	public void AddBackgroundImageLayoutChangedHandler( EventHandler eh ) {
		_backgroundImageLayoutChangeAction += eh;
	}

	public void RemoveBackgroundImageLayoutChangedHandler( EventHandler eh ) {
		_backgroundImageLayoutChangeAction -= eh;
	}
	#region Not supported
	// the changed events are not raised
	protected override void OnBackColorChanged( EventArgs e ) {
	}
	/// <summary>
	/// Not calling base here keeps BackgroundImageChanged from being raised.
	/// </summary>
	protected override void OnBackgroundImageChanged( EventArgs e ) {
	}
	protected override void OnBackgroundImageLayoutChanged( EventArgs e ) {
	}
	#endregion

	#endregion

	#region Component Designer
	/// <summary>
	/// Disposes the components container before the base control.
	/// </summary>
	protected override void Dispose( bool disposing ) {
		if ( disposing ) {
			if ( components != null ) {
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	/// <summary>
	/// Creates only the components container that Dispose releases.
	/// </summary>
	private void InitializeComponent() {
		components = new System.ComponentModel.Container();
	}
	#endregion
}
