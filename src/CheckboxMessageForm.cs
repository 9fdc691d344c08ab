/*
 * Shows a top-most question dialog with a message and a checkbox that the caller can preset and
 * read back after the dialog closes. Unlike forms that apply their values in Load, these setters
 * write straight to the controls, so they take effect at any time.
 */
using Microsoft.VisualBasic;
using System.ComponentModel;
using System.Windows.Forms;

// ReSharper disable LocalizableElement

/// <summary>
/// MessageBox Form
/// </summary>
public sealed class CheckboxMessageForm : OkCancelDialog
{
	private string m_message;
	private bool m_showing;
	private IContainer components;
	private Panel m_panel;
	private Label m_label;
	private CheckBox m_hide;

	public CheckboxMessageForm() : base()
	{
		this.InitializeComponent();

		this.m_panel.BackgroundImageLayout	= ImageLayout.Center;
		this.m_panel.BackgroundImage		= System.Drawing.SystemIcons.Question.ToBitmap();

		this.m_message						= string.Empty;
		this.m_showing						= false;

		this.Text							= AppConstants.AppName;
		this.TopMost						= true;
	}

	public string GetMessageText()
	{
		return this.m_message;
	}

	public void SetMessageText(string message)
	{
		this.m_message						= message;
		this.m_label.Text					= this.m_message;
	}

	public bool IsOptionChecked()
	{
		// Reads the live checkbox rather than the cached field, so the result is what the user
		// ticked. The field is refreshed as a side effect.
		this.m_showing						= this.m_hide.Checked;
		return this.m_showing;
	}

	public void SetOptionChecked(bool showing)
	{
		this.m_showing						= showing;
		this.m_hide.Checked					= this.m_showing;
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
		this.m_panel = new Panel();
		this.m_label = new Label();
		this.m_hide = new CheckBox();
		this.SuspendLayout();

		this.cancelButton.Location = new System.Drawing.Point(356, 182);
		this.okButton.Location = new System.Drawing.Point(8, 182);
		this.buttonSeparator.Location = new System.Drawing.Point(4, 174);
		this.buttonSeparator.Size = new System.Drawing.Size(436, 2);

		this.m_panel.Location = new System.Drawing.Point(12, 12);
		this.m_panel.Name = "m_questionPanel";
		this.m_panel.Size = new System.Drawing.Size(32, 32);
		this.m_panel.TabIndex = 3;

		this.m_label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.m_label.Location = new System.Drawing.Point(56, 16);
		this.m_label.Name = "m_messageLabel";
		this.m_label.Size = new System.Drawing.Size(374, 116);
		this.m_label.TabIndex = 4;
		this.m_label.Text = "Message";

		this.m_hide.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.m_hide.Location = new System.Drawing.Point(56, 140);
		this.m_hide.Name = "m_hide";
		this.m_hide.Size = new System.Drawing.Size(374, 24);
		this.m_hide.TabIndex = 5;
		this.m_hide.Text = "Do not show this message again";
		this.m_hide.UseVisualStyleBackColor = true;

		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(444, 218);
		this.Controls.Add(this.m_hide);
		this.Controls.Add(this.m_panel);
		this.Controls.Add(this.m_label);
		this.Name = "CheckboxMessageForm";
		this.Text = "CheckboxMessageForm";
		this.Controls.SetChildIndex(this.m_label, 0);
		this.Controls.SetChildIndex(this.m_panel, 0);
		this.Controls.SetChildIndex(this.m_hide, 0);
		this.Controls.SetChildIndex(this.okButton, 0);
		this.Controls.SetChildIndex(this.cancelButton, 0);
		this.Controls.SetChildIndex(this.buttonSeparator, 0);
		this.ResumeLayout(false);
	}
}
