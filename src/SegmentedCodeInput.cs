/*
 * A row of three fixed-width text boxes, separated by tilde labels and placed under a title label,
 * whose entries GetCombinedCode reads back as one string.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 期間項目リソース コントロールです。
/// </summary>
public sealed class SegmentedCodeInput : UserControl
{
    private IContainer components;

    /// <summary>
    /// <see cref="SegmentedCodeInput"/> クラスのインスタンスを初期化します。
    /// </summary>
    public SegmentedCodeInput()
    {
        this.InitializeComponent();

        // 最初の入力欄にフォーカスを設定する
        if (!this.DesignMode)
        {
            this.firstBox.Focus();
        }
    }

    internal string GetCombinedCode()
    {
        // Joins the boxes left to right with '|' and keeps the separators for empty boxes, so "1",
        // "" and "3" give "1||3".
        return this.firstBox.Text + "|" + this.secondBox.Text + "|" + this.thirdBox.Text;
    }

    #region 破棄処理

    /// <summary>
    /// この <see cref="SegmentedCodeInput"/> クラスで使用されているリソースを破棄します。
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

    /// <summary>
    /// Tab indexes 0 to 5 follow the left-to-right layout: title, first box, tilde, second box,
    /// tilde, third box.
    /// </summary>
    private void InitializeComponent()
    {
        this.firstBox = new TextBox();
        this.firstSeparatorLabel = new Label();
        this.secondSeparatorLabel = new Label();
        this.secondBox = new TextBox();
        this.thirdBox = new TextBox();
        this.titleLabel = new Label();
        this.SuspendLayout();
        //
        // textBox1
        //
        this.firstBox.Location = new Point(4, 28);
        this.firstBox.Name = "csp";
        this.firstBox.Size = new Size(80, 19);
        this.firstBox.TabIndex = 1;
        //
        // label2
        //
        this.firstSeparatorLabel.Location = new Point(88, 28);
        this.firstSeparatorLabel.Name = "csq";
        this.firstSeparatorLabel.Size = new Size(24, 19);
        this.firstSeparatorLabel.TabIndex = 2;
        this.firstSeparatorLabel.Text = "~";
        this.firstSeparatorLabel.TextAlign = ContentAlignment.MiddleCenter;
        //
        // label3
        //
        this.secondSeparatorLabel.Location = new Point(200, 28);
        this.secondSeparatorLabel.Name = "csr";
        this.secondSeparatorLabel.Size = new Size(24, 19);
        this.secondSeparatorLabel.TabIndex = 4;
        this.secondSeparatorLabel.Text = "~";
        this.secondSeparatorLabel.TextAlign = ContentAlignment.MiddleCenter;
        //
        // textBox2
        //
        this.secondBox.Location = new Point(116, 28);
        this.secondBox.Name = "css";
        this.secondBox.Size = new Size(80, 19);
        this.secondBox.TabIndex = 3;
        //
        // textBox3
        //
        this.thirdBox.Location = new Point(228, 28);
        this.thirdBox.Name = "cst";
        this.thirdBox.Size = new Size(80, 19);
        this.thirdBox.TabIndex = 5;
        //
        // label1
        //
        this.titleLabel.Location = new Point(4, 4);
        this.titleLabel.Name = "csu";
        this.titleLabel.Size = new Size(300, 20);
        this.titleLabel.TabIndex = 0;
        this.titleLabel.Text = "期間項目";
        this.titleLabel.TextAlign = ContentAlignment.MiddleLeft;
        //
        // SegmentedCodeInput
        //
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.titleLabel);
        this.Controls.Add(this.thirdBox);
        this.Controls.Add(this.secondSeparatorLabel);
        this.Controls.Add(this.secondBox);
        this.Controls.Add(this.firstSeparatorLabel);
        this.Controls.Add(this.firstBox);
        this.Name = "ha";
        this.Size = new Size(312, 52);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion
    #endregion

    #region 実装

    private TextBox firstBox;

    private Label firstSeparatorLabel;

    private Label secondSeparatorLabel;

    private TextBox secondBox;

    private TextBox thirdBox;

    private Label titleLabel;
    #endregion
}
