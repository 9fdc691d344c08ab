/*
 * Paints a Panel's client area as a linear gradient, optionally framed by a one-pixel outer ring
 * in the dark border color and a one-pixel inner ring in the light border color. Each appearance
 * setter stores its value, replacing Color.Empty with a system color, and calls Refresh so the
 * change shows at once. OnPaint runs DrawBox before the base paint, so the finished gradient lies
 * under whatever the Paint event draws. The control also keeps three handler lists, which public
 * Add and Remove methods edit with a lock-free compare-and-swap loop.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;

[DefaultProperty("Text")]
public sealed class GradientPanel2: Panel
{
	/// <summary>
	///		Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;

	/// <summary>
	/// The gradient's end points. The constructor starts them at ControlDark and ControlLightLight,
	/// and the setters never store Color.Empty.
	/// </summary>
	private Color fillColorStart;
	private Color fillColorEnd;
	private	GradientFillStyle fillMethod;
	private bool bGammaCorrection;

	/// <summary>
	/// borderColorStart paints the outer ring and borderColorEnd paints the inner ring; DrawBox
	/// pairs them this way regardless of their names.
	/// </summary>
	private Color borderColorStart;
	private Color borderColorEnd;
	private bool borderBlack;

	private bool borderWhite;

	#region Public Events

	private System.EventHandler backColorChanged;

	private System.EventHandler backgroundImageChanged;

	private System.EventHandler backgroundImageLayoutChanged;
	#endregion

	public GradientPanel2()
		:
		base()
	{
		SetStyle(ControlStyles.SupportsTransparentBackColor, true);

		SetStyle(ControlStyles.UserPaint, true); //修改GDI+繪圖方式。WndProc、OnPaint等的方法就會運作
		SetStyle(ControlStyles.ResizeRedraw, true);  //重繪時改變大小
		SetStyle(ControlStyles.DoubleBuffer, true); //讓雙緩衝作用(降低畫面閃爍)
		SetStyle(ControlStyles.AllPaintingInWmPaint, true); //讓背景圖片繪製正常 //預防貸黑

		InitializeComponent();

		// The defaults are assigned to the fields directly, not through the properties, so
		// construction skips the Refresh calls the setters make.
		this.fillColorStart = System.Drawing.SystemColors.ControlDark;
		this.fillColorEnd = System.Drawing.SystemColors.ControlLightLight;
		this.fillMethod = GradientFillStyle.TopToBottom;

		this.borderColorStart = System.Drawing.SystemColors.ControlDark;
		this.borderColorEnd = System.Drawing.SystemColors.ControlLightLight;
		this.borderBlack = true;
		this.borderWhite = true;

		this.bGammaCorrection = false; // 預設為不使用GammaCorrection屬性
	}

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Component Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
	}
	#endregion

	#region Property
	public Color GradientStartColor
	{
		get { return fillColorStart; }
		// Refresh repaints synchronously on every assignment, even when the color has not changed.
		// The Empty fallback keeps DrawBox from building a brush with Color.Empty.
		set
		{
			fillColorStart = (Color.Empty == value) ? System.Drawing.SystemColors.ControlDark : value;	// 假如  空值等於ControlDark
			this.Refresh();
		}
	}
	public Color GradientEndColor
	{
		get { return fillColorEnd; }
		set
		{
			fillColorEnd = (Color.Empty == value) ? System.Drawing.SystemColors.ControlLightLight : value;	// 假如  空值等於ControlLightLight
			this.Refresh();
		}
	}
	public GradientFillStyle GradientStyle
	{
		get { return fillMethod; }
		// Any enum value is accepted; DrawBox maps three of them and paints every other value as a
		// vertical gradient.
		set
		{
			fillMethod = value;
			this.Refresh();
		}
	}
	public bool GammaCorrection
	{
		get { return bGammaCorrection; }
		set
		{
			if (value != bGammaCorrection)
			{
				bGammaCorrection = value;
				this.Refresh();
			}
		}
	}



	public Color BorderDarkColor
	{
		get { return borderColorStart; }
		set
		{
			borderColorStart = (Color.Empty == value) ? System.Drawing.SystemColors.ControlDark : value;	// 假如  空值等於ControlDark
			this.Refresh();
		}
	}
	public Color BorderLightColor
	{
		get { return borderColorEnd; }
		set
		{
			borderColorEnd = (Color.Empty == value) ? System.Drawing.SystemColors.ControlLightLight : value;	// 假如  空值等於ControlLightLight
			this.Refresh();
		}
	}
	/// <summary>
	/// Turning this on also moves the gradient fill in by one pixel on every side. The inner ring
	/// instead draws over the fill's edge pixels.
	/// </summary>
	public bool ShowOuterBorder
	{
		get { return borderBlack; }
		set
		{
			if (value != borderBlack)
			{
				borderBlack = value;
				this.Refresh();
			}
		}
	}
	public bool ShowInnerBorder
	{
		get { return borderWhite; }
		set
		{
			if (value != borderWhite)
			{
				borderWhite = value;
				this.Refresh();
			}
		}
	}
	#endregion



	/// <summary>
	/// Raising a styled Paint event.
	/// </summary>
	/// <param name="e">A System.Drawing.Graphics that contains the event data.</param>
	protected override void OnPaint(PaintEventArgs e)
	{
		// The gradient goes down first so that Paint handlers raised by base.OnPaint draw over it,
		// not under it.
		this.DrawBox(e);
		base.OnPaint(e);
	}

	/// <summary>
	/// Fills the client area, then frames it. For a 100x50 client with both rings on, the fill is
	/// (1,1,98,48). The frame rectangle shrinks to (2,2,96,46) and is trimmed to (2,2,95,45). It
	/// then grows to (1,1,97,47) for the light inner ring over the fill's edge, and to (0,0,99,49)
	/// for the dark outer ring on the control's edge.
	/// </summary>
	private void DrawBox(System.Windows.Forms.PaintEventArgs e)
	{
		Graphics g = e.Graphics;
		Rectangle clientRect = this.ClientRectangle;
		// 假如 寬或高為 0
		if (clientRect.Width <= 0 || clientRect.Height <= 0)
		{
			return;
		}

		if (this.borderBlack)
		{
			clientRect.Inflate(-1, -1);
		}
		if (this.borderWhite)
		{
			clientRect.Inflate(-1, -1);
		}

		LinearGradientMode lgrmode = LinearGradientMode.Vertical;
		switch (fillMethod)
		{
			case GradientFillStyle.BackwardDiagonalFill:
				lgrmode = LinearGradientMode.BackwardDiagonal;
				break;
			case GradientFillStyle.ForwardDiagonalFill:
				lgrmode = LinearGradientMode.ForwardDiagonal;
				break;

			case GradientFillStyle.LeftToRight:
				lgrmode = LinearGradientMode.Horizontal;
				break;
		}

		Color col1 = this.fillColorStart;
		Color col2 = this.fillColorEnd;
		// The fill starts from the full client area and is inset only for the outer ring. When the
		// inner ring is on, it is drawn over the gradient's outermost pixels.
		Rectangle fillRect = this.ClientRectangle;
		if (this.borderBlack)
		{
			fillRect.Inflate(-1, -1);
		}
		LinearGradientBrush lgb = new LinearGradientBrush(fillRect, col1, col2, lgrmode);
		lgb.GammaCorrection = this.bGammaCorrection;
		g.FillRectangle(lgb, fillRect);
		lgb.Dispose();

		if (this.borderBlack || this.borderWhite)
		{
			// DrawRectangle strokes Width+1 by Height+1 pixels, so trimming one pixel here keeps
			// each ring inside the client area.
			clientRect.Width -= 1;
			clientRect.Height -= 1;
			//假如	兩種框線都要繪製
			if (this.borderBlack && this.borderWhite)
			{
				clientRect.Inflate(1, 1);
				g.DrawRectangle(new Pen(borderColorEnd, 1), clientRect);

				clientRect.Inflate(1, 1);
				g.DrawRectangle(new Pen(borderColorStart, 1), clientRect);
			}
			else
			{
				// With only one ring on, the frame rectangle was shrunk once and grows back to the
				// client edge. Whichever ring is on therefore sits on the outermost pixel: light
				// when only the inner ring is on, dark when only the outer ring is on.
				if (this.borderWhite)
				{
					clientRect.Inflate(1, 1);
					g.DrawRectangle(new Pen(borderColorEnd, 1), clientRect);
				}
				else
				{
					clientRect.Inflate(1, 1);
					g.DrawRectangle(new Pen(borderColorStart, 1), clientRect);
				}
			}
		}
	}

	#region Base properties
	public Color BaseBackColor
	{
		get
		{
			return base.BackColor;
		}
		set
		{
		}
	}

	public Image BaseBackgroundImage
	{
		get
		{
			return base.BackgroundImage;
		}
		set
		{
		}
	}

	public ImageLayout BaseBackgroundImageLayout
	{
		get
		{
			return base.BackgroundImageLayout;
		}
		set
		{
		}
	}
	#endregion
	#region Public events
	/// <summary>
	/// Adds value with a lock-free retry. The snapshot is combined with value, and CompareExchange
	/// stores the result only if the field still holds that snapshot. If another thread changed the
	/// field first, the returned value becomes the new snapshot and the loop repeats. A null value
	/// leaves the list as it was, and adding the same handler twice registers it twice.
	/// </summary>
	public void AddBaseBackColorChangedHandler(EventHandler value)
	{
		EventHandler handler = this.backColorChanged;
		EventHandler handler2;
		do
		{
			handler2 = handler;
			EventHandler handler3 = (EventHandler)Delegate.Combine(handler2, value);
			handler = Interlocked.CompareExchange<EventHandler>(ref this.backColorChanged, handler3, handler2);
		}
		while (handler != handler2);
	}

	/// <summary>
	/// Uses the same retry loop with Delegate.Remove, which drops the last matching registration
	/// and returns the list unchanged when value is not in it.
	/// </summary>
	public void RemoveBaseBackColorChangedHandler(EventHandler value)
	{
		EventHandler handler = this.backColorChanged;
		EventHandler handler2;
		do
		{
			handler2 = handler;
			EventHandler handler3 = (EventHandler)Delegate.Remove(handler2, value);
			handler = Interlocked.CompareExchange<EventHandler>(ref this.backColorChanged, handler3, handler2);
		}
		while (handler != handler2);
	}

	/// <summary>
	/// Applies the same lock-free add loop to the background image list; the remove method and the
	/// layout pair below follow the same pattern.
	/// </summary>
	public void AddBaseBackgroundImageChangedHandler(EventHandler value)
	{
		EventHandler handler = this.backgroundImageChanged;
		EventHandler handler2;
		do
		{
			handler2 = handler;
			EventHandler handler3 = (EventHandler)Delegate.Combine(handler2, value);
			handler = Interlocked.CompareExchange<EventHandler>(ref this.backgroundImageChanged, handler3, handler2);
		}
		while (handler != handler2);
	}

	public void RemoveBaseBackgroundImageChangedHandler(EventHandler value)
	{
		EventHandler handler = this.backgroundImageChanged;
		EventHandler handler2;
		do
		{
			handler2 = handler;
			EventHandler handler3 = (EventHandler)Delegate.Remove(handler2, value);
			handler = Interlocked.CompareExchange<EventHandler>(ref this.backgroundImageChanged, handler3, handler2);
		}
		while (handler != handler2);
	}

	public void AddBaseBackgroundImageLayoutChangedHandler(EventHandler value)
	{
		EventHandler handler = this.backgroundImageLayoutChanged;
		EventHandler handler2;
		do
		{
			handler2 = handler;
			EventHandler handler3 = (EventHandler)Delegate.Combine(handler2, value);
			handler = Interlocked.CompareExchange<EventHandler>(ref this.backgroundImageLayoutChanged, handler3, handler2);
		}
		while (handler != handler2);
	}

	public void RemoveBaseBackgroundImageLayoutChangedHandler(EventHandler value)
	{
		EventHandler handler = this.backgroundImageLayoutChanged;
		EventHandler handler2;
		do
		{
			handler2 = handler;
			EventHandler handler3 = (EventHandler)Delegate.Remove(handler2, value);
			handler = Interlocked.CompareExchange<EventHandler>(ref this.backgroundImageLayoutChanged, handler3, handler2);
		}
		while (handler != handler2);
	}
	#endregion

	#region Overridden events
	protected override void OnBackColorChanged(EventArgs e)
	{
		EventHandler handler = this.backColorChanged;
	}

	protected override void OnBackgroundImageChanged(EventArgs e)
	{
		EventHandler handler = this.backgroundImageChanged;
	}

	protected override void OnBackgroundImageLayoutChanged(EventArgs e)
	{
		EventHandler handler = this.backgroundImageLayoutChanged;
	}
	#endregion
}
