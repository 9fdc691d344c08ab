using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Base of the OK/Cancel dialogs: OK closes only when <see cref="CanConfirm"/> agrees.
/// </summary>
public class OkCancelDialog : BaseDialog
{
    protected Button okButton;
    protected Button cancelButton;
    protected SeparatorLine buttonSeparator;

    public OkCancelDialog()
    {
        this.InitializeComponent();
    }

    protected virtual bool CanConfirm()
    {
        return true;
    }

    private void OkButton_Click(object sender, EventArgs e)
    {
        if (this.CanConfirm())
        {
            this.DialogResult = DialogResult.OK;
        }
        else
        {
            this.DialogResult = DialogResult.None;
        }
    }

    private void InitializeComponent()
    {
        this.okButton = new Button();
        this.cancelButton = new Button();
        this.buttonSeparator = new SeparatorLine();
        this.SuspendLayout();
        this.okButton.Location = new Point(8, 87);
        this.okButton.Name = "okButton";
        this.okButton.Size = new Size(80, 28);
        this.okButton.TabIndex = 0;
        this.okButton.Text = "OK";
        this.okButton.Click += new EventHandler(this.OkButton_Click);
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(204, 87);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new Size(80, 28);
        this.cancelButton.TabIndex = 1;
        this.cancelButton.Text = "Cancel";
        this.buttonSeparator.Location = new Point(4, 79);
        this.buttonSeparator.Name = "buttonSeparator";
        this.buttonSeparator.Size = new Size(284, 2);
        this.buttonSeparator.TabIndex = 2;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new Size(292, 123);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.buttonSeparator);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "OkCancelDialog";
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.ResumeLayout(false);
    }
}
