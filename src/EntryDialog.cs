using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Asks for one line of text (a folder's name, a new name); OK stays disabled while the text is empty.
/// </summary>
internal sealed class EntryDialog : OkCancelDialog
{
    private Label textLabel;
    private TextBox textBox;

    public EntryDialog()
    {
        this.InitializeComponent();
        this.AcceptButton = this.okButton;
        this.textBox.MaxLength = AppConstants.MaxLabelLength;
        this.textBox.TextChanged += new EventHandler(this.TextBox_TextChanged);
        this.TextBox_TextChanged(this, EventArgs.Empty);
    }

    internal string GetText()
    {
        return this.textBox.Text;
    }

    internal void SetText(string value)
    {
        this.textBox.Text = value;
        this.textBox.SelectAll();
    }

    internal string GetName()
    {
        return this.GetText();
    }

    internal void SetName(string value)
    {
        this.SetText(value);
    }

    internal string GetItemName()
    {
        return this.GetText();
    }

    internal void SetItemName(string value)
    {
        this.SetText(value);
    }

    protected override bool CanConfirm()
    {
        return this.textBox.Text.Trim().Length != 0;
    }

    private void TextBox_TextChanged(object sender, EventArgs e)
    {
        this.okButton.Enabled = this.CanConfirm();
    }

    private void InitializeComponent()
    {
        this.textLabel = new Label();
        this.textBox = new TextBox();
        this.SuspendLayout();
        this.cancelButton.Location = new Point(204, 87);
        this.cancelButton.TabIndex = 3;
        this.okButton.Location = new Point(8, 87);
        this.okButton.TabIndex = 2;
        this.buttonSeparator.Location = new Point(4, 79);
        this.buttonSeparator.Size = new Size(284, 2);
        this.buttonSeparator.TabIndex = 4;
        this.textLabel.AutoSize = true;
        this.textLabel.Location = new Point(8, 16);
        this.textLabel.Name = "textLabel";
        this.textLabel.TabIndex = 0;
        this.textLabel.Text = "Name:";
        this.textBox.Location = new Point(8, 36);
        this.textBox.Name = "textBox";
        this.textBox.Size = new Size(276, 19);
        this.textBox.TabIndex = 1;
        this.AutoScaleDimensions = new SizeF(6f, 12f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(292, 123);
        this.Controls.Add(this.textBox);
        this.Controls.Add(this.textLabel);
        this.Name = "EntryDialog";
        this.Controls.SetChildIndex(this.textLabel, 0);
        this.Controls.SetChildIndex(this.textBox, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
