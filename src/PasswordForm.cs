/*
 * Asks for the current password and a new one entered twice. The caller supplies the expected
 * current password through SetOriginal. CanConfirm accepts only if the typed current password
 * equals it and the new password equals its confirmation, showing the same warning for either
 * mismatch. GetNewPassword then reads the new value.
 */
#pragma warning disable 612, 618
public sealed class PasswordForm : OkCancelDialog {

	private string originalPassword;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label messageLabel;
	private System.Windows.Forms.Panel iconPanel;
	private LabeledTextBox newPasswordBox;
	private LabeledTextBox confirmPasswordBox;
	private System.Windows.Forms.ImageList imageList;
	private LabeledTextBox currentPasswordBox;

	public PasswordForm() {
		InitializeComponent();
		this.Text = StringTable.GetString(23813090);
		iconPanel.BackgroundImage = imageList.Images[StringTable.GetString(23813065)];
		// Masks all three entries with asterisks and limits each to 20 characters.
		currentPasswordBox.GetValueBox().PasswordChar = '*';
		newPasswordBox.GetValueBox().PasswordChar = '*';
		confirmPasswordBox.GetValueBox().PasswordChar = '*';
		currentPasswordBox.GetValueBox().MaxLength = 20;
		newPasswordBox.GetValueBox().MaxLength = 20;
		confirmPasswordBox.GetValueBox().MaxLength = 20;
	}

	/// <summary>
	/// The comparisons are ordinal and case-sensitive. An empty new password passes when the
	/// confirmation is also empty, and nothing requires it to differ from the current one.
	/// </summary>
	protected override bool CanConfirm() {
		string current = currentPasswordBox.Text;
		if (originalPassword != current) {
			AppUtilities.ShowWarning(this, StringTable.GetString(23813059));
			return false;
		}
		string newPassword = newPasswordBox.Text;
		string confirmation = confirmPasswordBox.Text;
		if (newPassword != confirmation) {
			AppUtilities.ShowWarning(this, StringTable.GetString(23813059));
			return false;
		}
		return true;
	}

	internal string GetOriginal() {
		return originalPassword;
	}

	internal void SetOriginal(string value) {
		originalPassword = value;
	}

	internal string GetNewPassword() {
		return newPasswordBox.Text;
	}

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordForm));
		this.messageLabel = new System.Windows.Forms.Label();
		this.iconPanel = new System.Windows.Forms.Panel();
		this.newPasswordBox = new LabeledTextBox();
		this.confirmPasswordBox = new LabeledTextBox();
		this.imageList = new System.Windows.Forms.ImageList(components);
		this.currentPasswordBox = new LabeledTextBox();
		this.SuspendLayout();
		this.cancelButton.Location = new System.Drawing.Point(208, 204);
		this.cancelButton.TabIndex = 7;
		this.okButton.Location = new System.Drawing.Point(8, 204);
		this.okButton.TabIndex = 6;
		this.buttonSeparator.Location = new System.Drawing.Point(4, 196);
		this.buttonSeparator.Size = new System.Drawing.Size(288, 2);
		this.buttonSeparator.TabIndex = 5;
		this.messageLabel.Location = new System.Drawing.Point(44, 12);
		this.messageLabel.Name = StringTable.GetString(23812896);
		this.messageLabel.Size = new System.Drawing.Size(232, 24);
		this.messageLabel.TabIndex = 1;
		this.messageLabel.Text = StringTable.GetString(23812881);
		this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.iconPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
		this.iconPanel.Location = new System.Drawing.Point(12, 12);
		this.iconPanel.Name = StringTable.GetString(23807415);
		this.iconPanel.Size = new System.Drawing.Size(24, 24);
		this.iconPanel.TabIndex = 0;
		this.newPasswordBox.SetTitle(StringTable.GetString(23812974));
		this.newPasswordBox.Location = new System.Drawing.Point(48, 96);
		this.newPasswordBox.Name = StringTable.GetString(23812943);
		this.newPasswordBox.Size = new System.Drawing.Size(204, 43);
		this.newPasswordBox.TabIndex = 3;
		this.confirmPasswordBox.SetTitle(StringTable.GetString(23812281));
		this.confirmPasswordBox.Location = new System.Drawing.Point(48, 140);
		this.confirmPasswordBox.Name = StringTable.GetString(23812236);
		this.confirmPasswordBox.Size = new System.Drawing.Size(204, 43);
		this.confirmPasswordBox.TabIndex = 4;
		this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringTable.GetString(23809775))));
		this.imageList.TransparentColor = System.Drawing.Color.Transparent;
		this.imageList.Images.SetKeyName(0, StringTable.GetString(23813065));
		this.currentPasswordBox.SetTitle(StringTable.GetString(23812341));
		this.currentPasswordBox.Location = new System.Drawing.Point(48, 44);
		this.currentPasswordBox.Name = StringTable.GetString(23812312);
		this.currentPasswordBox.Size = new System.Drawing.Size(204, 43);
		this.currentPasswordBox.TabIndex = 2;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(296, 240);
		this.Controls.Add(this.currentPasswordBox);
		this.Controls.Add(this.confirmPasswordBox);
		this.Controls.Add(this.messageLabel);
		this.Controls.Add(this.iconPanel);
		this.Controls.Add(this.newPasswordBox);
		this.Name = StringTable.GetString(23812293);
		this.Text = StringTable.GetString(23812146);
		this.Controls.SetChildIndex(this.okButton, 0);
		this.Controls.SetChildIndex(this.cancelButton, 0);
		this.Controls.SetChildIndex(this.buttonSeparator, 0);
		this.Controls.SetChildIndex(this.newPasswordBox, 0);
		this.Controls.SetChildIndex(this.iconPanel, 0);
		this.Controls.SetChildIndex(this.messageLabel, 0);
		this.Controls.SetChildIndex(this.confirmPasswordBox, 0);
		this.Controls.SetChildIndex(this.currentPasswordBox, 0);
		this.ResumeLayout(false);

	}

}
#pragma warning restore 612, 618
