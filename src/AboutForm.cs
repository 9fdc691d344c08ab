/*
 * Shows a top-most, screen-centred dialog that asks whether to print the instruction manual, then
 * opens InventList.pdf through Process.Start once the form closes. InitializeComponent places a
 * stretched background panel over the form, holding a product label, an icon panel and the
 * question. It hides the inherited cancel button and separator, so only OK remains. Confirming
 * runs CanConfirm, which closes the form; the FormClosed handler then starts the PDF and passes
 * any exception to AppUtilities.ShowError.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// [ＹＪＭＧＯウォッチ(R)2093D 取り扱い説明書印刷]ダイアログ ボックスです。
/// </summary>
public sealed class AboutForm : OkCancelDialog
{
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Panel backgroundPanel;

    private System.Windows.Forms.Label productLabel;

    private System.Windows.Forms.Panel iconPanel;

    private System.Windows.Forms.Label messageLabel;

    /// <summary>
    /// <see cref="AboutForm"/> クラスのインスタンスを初期化します。
    /// </summary>
    public AboutForm()
    {
        this.InitializeComponent();

        this.StartPosition = FormStartPosition.CenterScreen;
        this.TopMost = true;

        // Replaces the title set in InitializeComponent, because this line runs after it.
        this.Text = AppConstants.AppName;

        this.FormClosed += new FormClosedEventHandler(this.HandleFormClosed);
    }


    /// <summary>
    /// フォームを閉じます。
    /// </summary>
    protected override bool CanConfirm()
    {
        this.Close();
        return true;
    }

    // 閉じた後の処理
    private void HandleFormClosed(object s, FormClosedEventArgs e)
    {
        try
        {
            // Runs on every close, not only after OK, so closing from the title bar also opens the
            // file.
            Process.Start("InventList.pdf");
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
    }

    #region 破棄処理

    /// <summary>
    /// この <see cref="AboutForm"/> クラスで使用されているリソースを破棄します。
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
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
        this.backgroundPanel = new System.Windows.Forms.Panel();
        this.productLabel = new System.Windows.Forms.Label();
        this.iconPanel = new System.Windows.Forms.Panel();
        this.messageLabel = new System.Windows.Forms.Label();
        this.backgroundPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // cancelButton
        // 
        this.cancelButton.Location = new System.Drawing.Point(117, 109);
        this.cancelButton.Visible = false;
        // 
        // okButton
        // 
        this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okButton.Location = new System.Drawing.Point(249, 109);
        // 
        // buttonSeparator
        // 
        this.buttonSeparator.Location = new System.Drawing.Point(20, 135);
        this.buttonSeparator.Size = new System.Drawing.Size(197, 2);
        this.buttonSeparator.TabIndex = 3;
        this.buttonSeparator.Visible = false;
        // 
        // panel1
        // 
        this.backgroundPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.backgroundPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("csx.BackgroundImage")));
        this.backgroundPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.backgroundPanel.Controls.Add(this.productLabel);
        this.backgroundPanel.Controls.Add(this.iconPanel);
        this.backgroundPanel.Controls.Add(this.messageLabel);
        this.backgroundPanel.Location = new System.Drawing.Point(0, 0);
        this.backgroundPanel.Name = "csx";
        this.backgroundPanel.Size = new System.Drawing.Size(338, 101);
        this.backgroundPanel.TabIndex = 0;
        // 
        // label3
        // 
        this.productLabel.BackColor = System.Drawing.Color.Transparent;
        this.productLabel.Location = new System.Drawing.Point(12, 12);
        this.productLabel.Name = "csy";
        this.productLabel.Size = new System.Drawing.Size(216, 20);
        this.productLabel.TabIndex = 0;
        this.productLabel.Text = "サンプル商事  ｼﾞｪﾒｼｭﾀｰｳｫｯﾁ";
        this.productLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // label4
        // 
        this.iconPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.iconPanel.BackColor = System.Drawing.Color.Transparent;
        this.iconPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.iconPanel.Location = new System.Drawing.Point(252, 16);
        this.iconPanel.Name = "label4";
        this.iconPanel.Size = new System.Drawing.Size(16, 16);
        this.iconPanel.TabIndex = 2;
        // 
        // label1
        // 
        this.messageLabel.BackColor = System.Drawing.Color.Transparent;
        this.messageLabel.Location = new System.Drawing.Point(12, 36);
        this.messageLabel.Name = "label1";
        this.messageLabel.Size = new System.Drawing.Size(216, 20);
        this.messageLabel.TabIndex = 1;
        this.messageLabel.Text = "取り扱い説明書を印刷しますか？";
        this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // AboutForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(338, 145);
        this.Controls.Add(this.backgroundPanel);
        HelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
        this.Name = "hb";
        HelpProvider.SetShowHelp(this, true);
        this.Text = "ＹＪＭＧＯウォッチ(R)2093D 取り扱い説明書印刷";
        this.Controls.SetChildIndex(this.backgroundPanel, 0);
        this.Controls.SetChildIndex(this.okButton, 0);
        this.Controls.SetChildIndex(this.cancelButton, 0);
        this.Controls.SetChildIndex(this.buttonSeparator, 0);
        this.backgroundPanel.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion
    #endregion
}
