/*
 * Extends OkCancelDialog with a status strip holding a progress bar and a text label, and moves
 * the inherited OK, Cancel and separator controls. The constructor makes the form resizable and
 * hides the bar. Internal accessors hand the label and bar to callers, and SetStatusText updates
 * the stored text and the label together.
 */
using System.Windows.Forms;

using drawing = System.Drawing;

public class StatusForm : OkCancelDialog {

    #region "フィールド"

    /// <summary>
    /// TextLabelControl テキスト格納用変数
    /// </summary>
    private string statusText;

    /// <summary>
    /// container
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// StatusStrip ステータスバー
    /// </summary>
    protected StatusStrip statusStrip;

    /// <summary>
    /// ToolStripStatusLabel ステータスメッセージ
    /// </summary>
    protected ToolStripStatusLabel statusLabel;

    /// <summary>
    /// ToolStripProgressBar プログレスバー
    /// </summary>
    protected ToolStripProgressBar progressBar;

    #endregion

    #region "コンストラクタ"

    /// <summary>
    /// 基本機能なしのコンストラクタ
    /// </summary>
    public StatusForm() {

        // InitializeComponent must run first because it creates statusLabel and progressBar, which
        // the following lines use.
        InitializeComponent();

        //position
        FormBorderStyle = FormBorderStyle.Sizable;
        MaximizeBox = true;
        MinimizeBox = true;

        //
        //root
        //
        statusLabel.TextAlign = drawing.ContentAlignment.MiddleLeft;
        // The bar stays hidden until a caller shows it through GetProgressBar.
        progressBar.Visible = false;
    }

    #endregion

    #region "メソッド"

    /// <summary>
    /// 取得
    /// </summary>
    /// <returns>取得した値</returns>
    internal string GetStatusText() {
        return statusText;
    }

    /// <summary>
    /// 設定
    /// </summary>
    /// <param name="value">設定する値</param>
    internal void SetStatusText(string value) {
        // GetStatusText returns this stored copy, not the label's current text.
        statusText = value;
        statusLabel.Text = statusText;
    }

    /// <summary>
    /// 取得
    /// </summary>
    /// <returns>取得したToolStripStatusLabel</returns>
    internal ToolStripStatusLabel GetStatusLabel() {
        // Text written straight to the returned label bypasses statusText, so GetStatusText would
        // then return the older value.
        return statusLabel;
    }

    /// <summary>
    /// 取得
    /// </summary>
    /// <returns>取得したToolStripProgressBar</returns>
    internal ToolStripProgressBar GetProgressBar() {
        return progressBar;
    }

    /// <summary>
    /// Dispose
    /// </summary>
    /// <param name="disposing">trueを指定した場合はDispose</param>
    protected override void Dispose(bool disposing) {

        if (disposing && this.components != null) {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// InitializeComponent
    /// </summary>
    private void InitializeComponent() {

        this.statusStrip = new StatusStrip();
        this.statusLabel = new ToolStripStatusLabel();
        this.progressBar = new ToolStripProgressBar();

        this.statusStrip.SuspendLayout();
        this.SuspendLayout();

        //
        // btnCancel
        //
        this.cancelButton.Location = new drawing.Point(204, 208);

        //
        // btnOk
        //
        this.okButton.Location = new drawing.Point(8, 208);

        //
        // pnlDetail
        //
        this.buttonSeparator.Location = new drawing.Point(4, 200);

        //
        //ステータスバー
        //
        this.statusStrip.Items.AddRange(new ToolStripItem[] {
            this.progressBar, this.statusLabel
            });

        this.statusStrip.Location = new drawing.Point(0, 244);
        this.statusStrip.Name = StringTable.GetString(23805782);
        this.statusStrip.Size = new drawing.Size(292, 22);
        this.statusStrip.TabIndex = 3;
        this.statusStrip.Text = StringTable.GetString(23805782);

        //
        //テキスト
        //
        this.statusLabel.AutoSize = false;
        this.statusLabel.Name = StringTable.GetString(23805760);
        this.statusLabel.Size = new drawing.Size(175, 17);
        this.statusLabel.Spring = true;

        //
        //プログレスバー
        //
        this.progressBar.Name = StringTable.GetString(23805106);
        this.progressBar.Size = new drawing.Size(100, 16);

        //
        // root
        //
        this.AutoScaleDimensions = new drawing.SizeF(6.0f, 12.0f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new drawing.Size(292, 266);

        this.Controls.Add(this.statusStrip);

        this.Name = StringTable.GetString(23805082);
        this.Text = StringTable.GetString(23805082);

        this.Controls.SetChildIndex(this.statusStrip, 0);
        this.Controls.SetChildIndex(this.okButton, 0);
        this.Controls.SetChildIndex(this.cancelButton, 0);
        this.Controls.SetChildIndex(this.buttonSeparator, 0);

        this.statusStrip.ResumeLayout(false);
        this.statusStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
