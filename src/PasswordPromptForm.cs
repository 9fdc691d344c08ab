/*
 * Prompts for a password in a masked text box. When checking is switched on, the dialog refuses to
 * confirm until the entry matches an expected value. The caller sets the expected value and the
 * flag before showing the form, and reads the typed text afterwards through GetEnteredPassword.
 */
using System;
using System.Resources;
using Microsoft.VisualBasic.CompilerServices;
using System.ComponentModel;
using System.Windows.Forms;

public sealed class PasswordPromptForm : OkCancelDialog
{
	private bool m_check;
	private string m_value;
	private IContainer components;
	private LabeledTextBox m_password;
	private Panel m_panel;
	private ImageList m_icons;
	private Label m_label;

	public PasswordPromptForm() : base()
	{
		this.InitializeComponent();

		this.Text							= "PassCheck";
		this.m_panel.BackgroundImage		= this.m_icons.Images["Password32"];
		this.m_password.GetValueBox().PasswordChar
											= '*';
		return;
	}

	internal bool IsPasswordRequired()
	{
		return this.m_check;
	}

	internal void SetPasswordRequired(bool value)
	{
		this.m_check						= value;
	}

	internal string GetExpectedPassword()
	{
		return this.m_value;
	}

	internal void SetExpectedPassword(string value)
	{
		this.m_value						= value;
	}

	internal string GetEnteredPassword()
	{
		return this.m_password.Text;
	}

	protected override bool CanConfirm()
	{
		// With checking off, any input, including an empty one, is accepted.
		if (this.m_check == true)
		{
			string input = this.m_password.Text;

			// Ordinal and case-sensitive, so "abc" does not match "ABC". A null expected value
			// matches no typed text. A warning is shown before confirmation is refused.
			if (!String.Equals(this.m_value, input, StringComparison.Ordinal))
			{
				AppUtilities.ShowWarning("NotMatch");
				return false;
			}
		}

		return true;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}

		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(PasswordPromptForm));
		this.m_password = new LabeledTextBox();
		this.m_panel = new Panel();
		this.m_icons = new ImageList(this.components);
		this.m_label = new Label();
		this.SuspendLayout();

		this.cancelButton.Location = new System.Drawing.Point(200, 112);
		this.cancelButton.TabIndex = 5;
		this.okButton.Location = new System.Drawing.Point(8, 112);
		this.okButton.TabIndex = 4;
		this.buttonSeparator.Location = new System.Drawing.Point(4, 104);
		this.buttonSeparator.Size = new System.Drawing.Size(280, 2);
		this.buttonSeparator.TabIndex = 3;

		this.m_password.SetTitle("Password");
		this.m_password.Location = new System.Drawing.Point(48, 44);
		this.m_password.Name = "m_password";
		this.m_password.Size = new System.Drawing.Size(196, 43);
		this.m_password.TabIndex = 2;

		this.m_panel.BackgroundImageLayout = ImageLayout.Center;
		this.m_panel.Location = new System.Drawing.Point(12, 12);
		this.m_panel.Name = "m_iconPanel";
		this.m_panel.Size = new System.Drawing.Size(24, 24);
		this.m_panel.TabIndex = 0;

		this.m_icons.ImageStream = (ImageListStreamer)resources.GetObject("m_imageList.ImageStream");
		this.m_icons.TransparentColor = System.Drawing.Color.Transparent;
		this.m_icons.Images.SetKeyName(0, "Password32");

		this.m_label.Location = new System.Drawing.Point(44, 12);
		this.m_label.Name = "m_label";
		this.m_label.Size = new System.Drawing.Size(232, 24);
		this.m_label.TabIndex = 1;
		this.m_label.Text = "Enter the password.";
		this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(288, 148);
		this.Controls.Add(this.m_label);
		this.Controls.Add(this.m_panel);
		this.Controls.Add(this.m_password);
		this.Name = "PasswordPromptForm";
		this.Text = "PasswordPromptForm";
		this.Controls.SetChildIndex(this.okButton, 0);
		this.Controls.SetChildIndex(this.cancelButton, 0);
		this.Controls.SetChildIndex(this.buttonSeparator, 0);
		this.Controls.SetChildIndex(this.m_password, 0);
		this.Controls.SetChildIndex(this.m_panel, 0);
		this.Controls.SetChildIndex(this.m_label, 0);
		this.ResumeLayout(false);
	}
}
