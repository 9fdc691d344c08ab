/*
 * Shows a top-most, screen-centred message dialog built on OkCancelDialog, with a text label, a
 * system icon and a pair of buttons captioned either Yes/No or OK/Cancel. Callers store the text,
 * icon and button style through the setters, and the Load handler copies those fields onto the
 * controls, so they must be set before the form is shown. InitializeComponent only places the icon
 * panel, the label and the inherited buttons.
 */
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// MessageBox Form
/// </summary>
internal sealed class ButtonChoiceForm : OkCancelDialog
{
	private string m_text;
	private MessageBoxButtons m_buttons;
	private MessageBoxIcon m_icon;
	private IContainer components;
	private Panel m_panel;
	private Label m_label;

	public ButtonChoiceForm() : base()
	{
		this.InitializeComponent();

		this.Text						= AppConstants.AppName;
		this.TopMost					= true;
		this.StartPosition				= FormStartPosition.CenterScreen;

		// The stored values are applied here rather than in the setters. Setters only write
		// fields, so anything set after Load is not shown. In the designer nothing is applied.
		this.Load						+= (s, e) =>
		{
			if (this.DesignMode == true)
			{
				return;
			}

			this.m_label.Text			= this.m_text;
			this.AcceptButton			= this.okButton;
			// Pressing Enter confirms with DialogResult.OK.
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
			MessageBoxButtons button	= this.GetButtons();

			// Only YesNo changes the captions. OKCancel and every other value, such as
			// YesNoCancel, get OK and Cancel.
			if (button == MessageBoxButtons.YesNo)
			{
				this.okButton.Text		= "Yes";
				this.cancelButton.Text	= "No";
			}
			else
			{
				this.okButton.Text		= "OK";
				this.cancelButton.Text	= "Cancel";
			}
		};

		return;
	}

	public string GetMessageText()
	{
		return this.m_text;
	}

	public void SetMessageText(string text)
	{
		this.m_text						= text;
	}

	public MessageBoxButtons GetButtons()
	{
		return this.m_buttons;
	}

	public void SetButtons(MessageBoxButtons buttons)
	{
		this.m_buttons					= buttons;
	}

	public MessageBoxIcon GetIcon()
	{
		return this.m_icon;
	}

	public void SetIcon(MessageBoxIcon icon)
	{
		this.m_icon						= icon;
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
		this.SuspendLayout();

		this.cancelButton.Location = new System.Drawing.Point(204, 87);
		this.okButton.Location = new System.Drawing.Point(8, 87);
		this.buttonSeparator.Location = new System.Drawing.Point(4, 79);

		this.m_panel.Location = new System.Drawing.Point(12, 12);
		this.m_panel.Name = "m_panel";
		this.m_panel.Size = new System.Drawing.Size(32, 32);
		this.m_panel.TabIndex = 4;

		this.m_label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.m_label.Location = new System.Drawing.Point(56, 12);
		this.m_label.Name = "m_label";
		this.m_label.Size = new System.Drawing.Size(224, 56);
		this.m_label.TabIndex = 3;

		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(292, 123);
		this.Controls.Add(this.m_panel);
		this.Controls.Add(this.m_label);
		this.Name = "MessageForm";
		this.Text = "MessageForm";
		this.Controls.SetChildIndex(this.okButton, 0);
		this.Controls.SetChildIndex(this.cancelButton, 0);
		this.Controls.SetChildIndex(this.buttonSeparator, 0);
		this.Controls.SetChildIndex(this.m_label, 0);
		this.Controls.SetChildIndex(this.m_panel, 0);
		this.ResumeLayout(false);
	}
}
