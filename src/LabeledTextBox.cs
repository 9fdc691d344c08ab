/*
 * A user control that stacks a title label over a single-line text box, both docked to the top,
 * and keeps its own height equal to the sum of their heights. A resize of the label, the box or
 * the control itself calls AdjustHeight, so any height set from outside is at once replaced by
 * that sum. Text, the title and the title height pass straight through to the child controls. The
 * backing fields only mirror the last value read or written, and the getters always re-read the
 * controls.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// 数値テキストボックスリソース コントロールです。
/// </summary>
public sealed class LabeledTextBox : UserControl
{
    private System.ComponentModel.IContainer components;

    protected Label TitleLabel;

    protected TextBox ValueBox;

    private string textValue;

    private string titleValue;

    private int titleHeight;

    /// <summary>
    /// <see cref="LabeledTextBox"/> クラスのインスタンスを初期化します。
    /// </summary>
    public LabeledTextBox()
    {
        this.InitializeComponent();
        // Needed once after construction because the designed control is 52 pixels tall, while the
        // label (24) plus the text box (19 as designed) gives 43, so the control shrinks to fit.
        this.AdjustHeight();

        // Caps how many characters the user can type into the box.
        this.ValueBox.MaxLength = AppConstants.MaxLabelLength;

        this.textValue = string.Empty;
        this.titleValue = string.Empty;

        this.titleHeight = this.TitleLabel.Height;
    }

    #region 破棄処理

    /// <summary>
    /// この <see cref="LabeledTextBox"/> クラスで使用されているリソースを破棄します。
    /// </summary>
    /// <param name="disposing"> マネージ リソースが破棄される場合 true、破棄されない場合は false です。 </param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }
    #endregion

    #region 実装

    #region Windows フォーム デザイナによって生成されたコード

    private void InitializeComponent()
    {
        this.TitleLabel = new Label();
        this.ValueBox = new TextBox();
        this.SuspendLayout();
        //
        // label1
        //
        this.TitleLabel.Dock = DockStyle.Top;
        this.TitleLabel.Location = new Point(0, 0);
        this.TitleLabel.Name = "csh";
        this.TitleLabel.Size = new Size(150, 24);
        this.TitleLabel.TabIndex = 0;
        this.TitleLabel.Text = "数値項目";
        this.TitleLabel.TextAlign = ContentAlignment.MiddleLeft;
        this.TitleLabel.Resize += new EventHandler(this.HandleResize);
        //
        // textBox1
        //
        this.ValueBox.Dock = DockStyle.Top;
        this.ValueBox.Location = new Point(0, 24);
        this.ValueBox.Name = "csi";
        this.ValueBox.Size = new Size(150, 19);
        this.ValueBox.TabIndex = 1;
        this.ValueBox.Resize += new EventHandler(this.HandleResize);
        //
        // LabeledTextBox
        //
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.ValueBox);
        this.Controls.Add(this.TitleLabel);
        this.Name = "gz";
        this.Size = new Size(150, 52);
        this.Resize += new EventHandler(this.HandleResize);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion
    #region プロパティ オーバーライド

    public override string Text
    {
        get
        {
            // Reads the box every time, so text the user has typed is returned; the field only
            // mirrors it.
            this.textValue = this.ValueBox.Text;
            return this.textValue;
        }
        set
        {
            this.textValue = value;
            this.ValueBox.Text = this.textValue;
        }
    }

    #endregion

    /// <summary>
    /// 項目見出しを取得します。
    /// </summary>
    /// <returns> 項目見出し。 </returns>
    public string GetTitle()
    {
        this.titleValue = this.TitleLabel.Text;
        return this.titleValue;
    }

    /// <summary>
    /// 項目見出しを設定します。
    /// </summary>
    /// <param name="value"> 項目見出し。 </param>
    public void SetTitle(string value)
    {
        this.titleValue = value;
        this.TitleLabel.Text = this.titleValue;
    }

    /// <summary>
    /// 見出し欄の高さを取得します。
    /// </summary>
    /// <returns> 見出し欄の高さ。 </returns>
    public int GetTitleHeight()
    {
        this.titleHeight = this.TitleLabel.Height;
        return this.titleHeight;
    }

    /// <summary>
    /// 見出し欄の高さを設定します。
    /// </summary>
    /// <param name="value"> 見出し欄の高さ。 </param>
    public void SetTitleHeight(int value)
    {
        this.titleHeight = value;
        // The label's Resize event then calls AdjustHeight, so with a 19-pixel box a value of 30
        // makes the control 49 tall.
        this.TitleLabel.Height = this.titleHeight;
    }

    /// <summary>
    /// 項目見出しを取得します。
    /// </summary>
    /// <returns> 項目見出し。 </returns>
    public Label GetTitleLabel()
    {
        // Hands out the child control itself, so callers can change its text or height directly,
        // which is why GetTitle and GetTitleHeight read the label rather than the fields.
        return this.TitleLabel;
    }

    /// <summary>
    /// 数値項目を取得します。
    /// </summary>
    /// <returns> 数値項目。 </returns>
    public TextBox GetValueBox()
    {
        return this.ValueBox;
    }

    private void HandleResize(object sender, EventArgs e)
    {
        this.AdjustHeight();
    }

    private void AdjustHeight()
    {
        int height = this.TitleLabel.Height + this.ValueBox.Height;
        // Setting Height raises this control's own Resize, which calls back here; the heights are
        // then equal, so the check ends the cycle.
        if (this.Height != height)
        {
            this.Height = height;
        }
    }
    #endregion
}
