using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Edits a phrase: its label (the output text, shown in the tree) and its content (the input text, what is pasted).
/// OK stays disabled while the label is empty.
/// </summary>
internal sealed class TextTransformDialog : OkCancelDialog
{
    private Label outputLabel;
    private TextBox outputTextBox;
    private Label inputLabel;
    private TextBox inputTextBox;

    public TextTransformDialog()
    {
        this.InitializeComponent();
        this.outputTextBox.MaxLength = AppConstants.MaxLabelLength;
        this.outputTextBox.TextChanged += new EventHandler(this.OutputTextBox_TextChanged);
        this.OutputTextBox_TextChanged(this, EventArgs.Empty);
    }

    internal string GetInputText()
    {
        return this.inputTextBox.Text;
    }

    internal void SetInputText(string value)
    {
        this.inputTextBox.Text = value;
    }

    internal string GetOutputText()
    {
        return this.outputTextBox.Text;
    }

    internal void SetOutputText(string value)
    {
        this.outputTextBox.Text = value;
    }

    protected override bool CanConfirm()
    {
        return this.outputTextBox.Text.Trim().Length != 0;
    }

    private void OutputTextBox_TextChanged(object sender, EventArgs e)
    {
        this.okButton.Enabled = this.CanConfirm();
    }

    private void InitializeComponent()
    {
        this.outputLabel = new Label();
        this.outputTextBox = new TextBox();
        this.inputLabel = new Label();
        this.inputTextBox = new TextBox();
        this.SuspendLayout();
        this.cancelButton.Location = new Point(304, 287);
        this.cancelButton.TabIndex = 5;
        this.okButton.Location = new Point(8, 287);
        this.okButton.TabIndex = 4;
        this.buttonSeparator.Location = new Point(4, 279);
        this.buttonSeparator.Size = new Size(384, 2);
        this.buttonSeparator.TabIndex = 6;
        this.outputLabel.AutoSize = true;
        this.outputLabel.Location = new Point(8, 12);
        this.outputLabel.Name = "outputLabel";
        this.outputLabel.TabIndex = 0;
        this.outputLabel.Text = "Label:";
        this.outputTextBox.Location = new Point(8, 30);
        this.outputTextBox.Name = "outputTextBox";
        this.outputTextBox.Size = new Size(376, 19);
        this.outputTextBox.TabIndex = 1;
        this.inputLabel.AutoSize = true;
        this.inputLabel.Location = new Point(8, 60);
        this.inputLabel.Name = "inputLabel";
        this.inputLabel.TabIndex = 2;
        this.inputLabel.Text = "Content:";
        this.inputTextBox.AcceptsReturn = true;
        this.inputTextBox.AcceptsTab = true;
        this.inputTextBox.Location = new Point(8, 78);
        this.inputTextBox.Multiline = true;
        this.inputTextBox.Name = "inputTextBox";
        this.inputTextBox.ScrollBars = ScrollBars.Both;
        this.inputTextBox.Size = new Size(376, 190);
        this.inputTextBox.TabIndex = 3;
        this.inputTextBox.WordWrap = false;
        this.AutoScaleDimensions = new SizeF(6f, 12f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(392, 323);
        this.Controls.Add(this.inputTextBox);
        this.Controls.Add(this.inputLabel);
        this.Controls.Add(this.outputTextBox);
        this.Controls.Add(this.outputLabel);
        this.Name = "TextTransformDialog";
        this.Controls.SetChildIndex(this.outputLabel, 0);
        this.Controls.SetChildIndex(this.outputTextBox, 0);
        this.Controls.SetChildIndex(this.inputLabel, 0);
        this.Controls.SetChildIndex(this.inputTextBox, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
