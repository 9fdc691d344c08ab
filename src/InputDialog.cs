using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Asks for a new link's name and its address.
/// </summary>
internal sealed class InputDialog : OkCancelDialog
{
    private Label nameLabel;
    private TextBox nameTextBox;
    private Label portalLabel;
    private TextBox portalTextBox;

    public InputDialog()
    {
        this.InitializeComponent();
        this.AcceptButton = this.okButton;
        this.nameTextBox.MaxLength = AppConstants.MaxLabelLength;
    }

    internal string GetName()
    {
        return this.nameTextBox.Text;
    }

    internal string GetPortal()
    {
        return this.portalTextBox.Text;
    }

    private void InitializeComponent()
    {
        this.nameLabel = new Label();
        this.nameTextBox = new TextBox();
        this.portalLabel = new Label();
        this.portalTextBox = new TextBox();
        this.SuspendLayout();
        this.cancelButton.Location = new Point(284, 131);
        this.cancelButton.TabIndex = 5;
        this.okButton.Location = new Point(196, 131);
        this.okButton.TabIndex = 4;
        this.buttonSeparator.Location = new Point(4, 123);
        this.buttonSeparator.Size = new Size(364, 2);
        this.buttonSeparator.TabIndex = 6;
        this.nameLabel.AutoSize = true;
        this.nameLabel.Location = new Point(8, 12);
        this.nameLabel.Name = "nameLabel";
        this.nameLabel.TabIndex = 0;
        this.nameLabel.Text = "Name:";
        this.nameTextBox.Location = new Point(8, 30);
        this.nameTextBox.Name = "nameTextBox";
        this.nameTextBox.Size = new Size(356, 19);
        this.nameTextBox.TabIndex = 1;
        this.portalLabel.AutoSize = true;
        this.portalLabel.Location = new Point(8, 62);
        this.portalLabel.Name = "portalLabel";
        this.portalLabel.TabIndex = 2;
        this.portalLabel.Text = "Address:";
        this.portalTextBox.Location = new Point(8, 80);
        this.portalTextBox.Name = "portalTextBox";
        this.portalTextBox.Size = new Size(356, 19);
        this.portalTextBox.TabIndex = 3;
        this.AutoScaleDimensions = new SizeF(6f, 12f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(372, 167);
        this.Controls.Add(this.portalTextBox);
        this.Controls.Add(this.portalLabel);
        this.Controls.Add(this.nameTextBox);
        this.Controls.Add(this.nameLabel);
        this.Name = "InputDialog";
        this.Text = "Add Item";
        this.Controls.SetChildIndex(this.nameLabel, 0);
        this.Controls.SetChildIndex(this.nameTextBox, 0);
        this.Controls.SetChildIndex(this.portalLabel, 0);
        this.Controls.SetChildIndex(this.portalTextBox, 0);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
