/*
 * A UserControl with no child controls: the constructor runs InitializeComponent, which only sets
 * font-based autoscaling and a StringTable name, and Dispose releases the designer container when
 * one exists.
 */
using System.ComponentModel;
using System.Windows.Forms;

public sealed class EmptyUserControl : UserControl
{
    private System.ComponentModel.IContainer components;

    public EmptyUserControl()
    {
        InitializeComponent();
    }

    /// <summary> 
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースを破棄する場合は true。false の場合は、
    /// アンマネージ リソースのみ破棄できます。</param>
    protected override void Dispose(bool disposing)
    {
        // The container is disposed only on an explicit Dispose (disposing true); base.Dispose
        // runs in both cases.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region コンポーネント デザイナで生成されたコード

    /// <summary> 
    /// デザイナのサポートに必要なメソッドです。
    /// このメソッドの内容をコード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // EmptyUserControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Name = StringTable.GetString(23816256);
        this.ResumeLayout(false);
    }

    #endregion
}
