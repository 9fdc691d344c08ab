/*
 * Paints a one-pixel dim gray frame around the control after the normal picture drawing, and
 * releases its component container on disposal.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

sealed internal class BorderedPictureBox : PictureBox
{
    private System.ComponentModel.IContainer components;

    public BorderedPictureBox()
    {
        InitializeComponent();
    }

    #region 境界線を引く
    protected override void OnPaint(PaintEventArgs ev)
    {
        // The base image is painted first so the frame drawn afterwards stays on top. The
        // rectangle is one pixel smaller than the control because DrawRectangle's outline reaches
        // x + width and y + height.
        base.OnPaint(ev);

        // 境界線を引く Pen
        Pen borderPen = Pens.DimGray;

        // 矩形
        Rectangle borderRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

        // border 引く
        ev.Graphics.DrawRectangle(borderPen, borderRect);

    }
    #endregion
    #region 「デザイナで生成されたコード」
    protected override void Dispose(bool disposing)
    {
        if (disposing && (null != components))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
    }
    #endregion
}
