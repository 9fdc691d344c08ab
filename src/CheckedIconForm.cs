/*
 * Shows a top-most, centred dialog with a message, a system icon, fixed Yes/No buttons and a
 * checkbox. The setters store the text and icon, and the Load handler applies them, so both must
 * be set before the form is shown. IsCheckBoxChecked reads the checkbox state straight from the
 * control.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

// ReSharper disable LocalizableElement

internal sealed class CheckedIconForm : OkCancelDialog
{
	private string m_text;
	private MessageBoxIcon m_icon;
	private bool m_showing;
	private IContainer components;
	private Panel m_panel;
	private Label m_label;
	private CheckBox m_hide;

	public CheckedIconForm() : base()
	{
		this.InitializeComponent();

		this.Text						= AppConstants.AppName;
		this.TopMost					= true;
		this.StartPosition				= FormStartPosition.CenterScreen;

		// In the designer the handler returns early, leaving the layout defaults in place.
		this.Load						+= (s, e) =>
		{
			if (this.DesignMode == true)
			{
				return;
			}

			this.m_label.Text			= this.m_text;
			this.AcceptButton			= this.okButton;
			this.okButton.DialogResult	= DialogResult.OK;
			this.m_panel.BackgroundImageLayout
										= ImageLayout.Center;

			// Error and Warning map to their own images. Information and every other value, such
			// as Question or None, show the Information image.
			switch (this.m_icon)
			{
			case MessageBoxIcon.Error:
			{
				this.m_panel.BackgroundImage
										= System.Drawing.SystemIcons.Error.ToBitmap();
				break;
			}

			case MessageBoxIcon.Warning:
			{
				this.m_panel.BackgroundImage
										= System.Drawing.SystemIcons.Exclamation.ToBitmap();
				break;
			}

			case MessageBoxIcon.Information:
			{
				this.m_panel.BackgroundImage
										= System.Drawing.SystemIcons.Information.ToBitmap();
				break;
			}

			default:
			{
				this.m_panel.BackgroundImage
										= System.Drawing.SystemIcons.Information.ToBitmap();
				break;
			}
			}
		};

		return;
	}

	public string GetMessageText()
	{
		return this.m_text;
	}

	public void SetMessageText(string value)
	{
		this.m_text						= value;
	}

	public MessageBoxIcon GetIcon()
	{
		return this.m_icon;
	}

	public void SetIcon(MessageBoxIcon value)
	{
		this.m_icon						= value;
	}

	internal bool IsCheckBoxChecked()
	{
		// Reads the control rather than the field, so it reports the user's choice. The field only
		// caches that result.
		this.m_showing					= this.m_hide.Checked;
		return this.m_showing;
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

		this.cancelButton.Location = new System.Drawing.Point(204, 87);
		this.cancelButton.Text = "No";
		this.okButton.Location = new System.Drawing.Point(8, 87);
		this.okButton.Text = "Yes";
		this.buttonSeparator.Location = new System.Drawing.Point(4, 79);

		this.m_panel.Location = new System.Drawing.Point(12, 12);
		this.m_panel.Name = "m_panel";
		this.m_panel.Size = new System.Drawing.Size(32, 32);
		this.m_panel.TabIndex = 4;

		this.m_label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.m_label.Location = new System.Drawing.Point(56, 20);
		this.m_label.Name = "m_label";
		this.m_label.Size = new System.Drawing.Size(224, 20);
		this.m_label.TabIndex = 3;

		this.m_hide.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.m_hide.Location = new System.Drawing.Point(56, 51);
		this.m_hide.Name = "m_hide";
		this.m_hide.Size = new System.Drawing.Size(224, 20);
		this.m_hide.TabIndex = 5;
		this.m_hide.Text = "Do not show again";
		this.m_hide.UseVisualStyleBackColor = true;

		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(292, 123);
		this.Controls.Add(this.m_hide);
		this.Controls.Add(this.m_panel);
		this.Controls.Add(this.m_label);
		this.Name = "MessageForm";
		this.Text = "MessageForm";
		this.Controls.SetChildIndex(this.okButton, 0);
		this.Controls.SetChildIndex(this.cancelButton, 0);
		this.Controls.SetChildIndex(this.buttonSeparator, 0);
		this.Controls.SetChildIndex(this.m_label, 0);
		this.Controls.SetChildIndex(this.m_panel, 0);
		this.Controls.SetChildIndex(this.m_hide, 0);
		this.ResumeLayout(false);
	}
}
