using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// 文字列を読み取り専用で表示するウィンドウ。
/// </summary>
internal sealed class ReadOnlyViewerForm : Form
{
    private TextBox contentTextBox;

    private Button closeButton;

    public ReadOnlyViewerForm()
    {
        this.InitializeComponent();
    }

    internal void SetContent(string value)
    {
        this.contentTextBox.Text = value;
        this.contentTextBox.Select(0, 0);
    }

    private void InitializeComponent()
    {
        this.contentTextBox = new TextBox();
        this.closeButton = new Button();
        this.SuspendLayout();
        this.contentTextBox.Dock = DockStyle.Fill;
        this.contentTextBox.Multiline = true;
        this.contentTextBox.Name = "contentTextBox";
        this.contentTextBox.ReadOnly = true;
        this.contentTextBox.ScrollBars = ScrollBars.Both;
        this.contentTextBox.TabIndex = 0;
        this.contentTextBox.WordWrap = false;
        this.closeButton.DialogResult = DialogResult.Cancel;
        this.closeButton.Dock = DockStyle.Bottom;
        this.closeButton.Name = "closeButton";
        this.closeButton.Size = new Size(80, 28);
        this.closeButton.TabIndex = 1;
        this.closeButton.Text = "閉じる";
        this.AutoScaleDimensions = new SizeF(6f, 12f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.closeButton;
        this.ClientSize = new Size(520, 400);
        this.Controls.Add(this.contentTextBox);
        this.Controls.Add(this.closeButton);
        this.MinimizeBox = false;
        this.Name = "ReadOnlyViewerForm";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "RTF";
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
