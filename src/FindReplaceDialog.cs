using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// リッチテキストを編集して印刷もできるダイアログ。<see cref="MainForm2"/> のリッチテキスト版。
/// </summary>
internal sealed class FindReplaceDialog : StatusForm
{
    private Panel pnlMain;

    private RichTextPrintPanel rtfPanel;

    private string findText;

    public FindReplaceDialog()
    {
        this.InitializeComponent();
        this.rtfPanel.Dock = DockStyle.Fill;
    }

    internal string GetFindText()
    {
        this.findText = this.rtfPanel.GetRtf();
        return this.findText;
    }

    internal void SetFindText(string value)
    {
        this.findText = value;
        this.rtfPanel.SetRtf(this.findText);
    }

    private void InitializeComponent()
    {
        this.pnlMain = new Panel();
        this.rtfPanel = new RichTextPrintPanel();
        this.pnlMain.SuspendLayout();
        this.SuspendLayout();
        this.cancelButton.Location = new Point(480, 354);
        this.okButton.Location = new Point(8, 354);
        this.buttonSeparator.Location = new Point(4, 384);
        this.buttonSeparator.Size = new Size(560, 2);
        this.buttonSeparator.TabIndex = 4;
        this.buttonSeparator.Visible = false;
        this.rtfPanel.Location = new Point(8, 8);
        this.rtfPanel.Name = "grd";
        this.rtfPanel.Size = new Size(376, 272);
        this.rtfPanel.TabIndex = 0;
        this.pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.pnlMain.Controls.Add(this.rtfPanel);
        this.pnlMain.Location = new Point(0, 0);
        this.pnlMain.Name = "pnlMain";
        this.pnlMain.Size = new Size(568, 348);
        this.pnlMain.TabIndex = 0;
        this.AutoScaleDimensions = new SizeF(6f, 12f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(568, 412); // Mono: narrower than the toolbar, its overflow leaves the font boxes over the buttons
        this.Controls.Add(this.pnlMain);
        this.Name = "FindReplaceDialog";
        this.Controls.SetChildIndex(this.pnlMain, 0);
        this.Controls.SetChildIndex(this.okButton, 0);
        this.Controls.SetChildIndex(this.cancelButton, 0);
        this.Controls.SetChildIndex(this.buttonSeparator, 0);
        this.pnlMain.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
