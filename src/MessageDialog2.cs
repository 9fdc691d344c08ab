/*
 * A fixed-size, always-on-top message dialog that shows a text, an icon chosen from a
 * MessageBoxIcon value, and a link label that opens a path built from AppConstants.AppName.
 * Callers set the message and icon through the setters before the form loads, because TDialog_Load
 * copies them into the controls only once and later changes are not shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

sealed class MessageDialog2 : BaseDialog
{
    string m_strMessage;
    MessageBoxIcon m_icon;

    IContainer components;
    Button btnOK;
    Label lbMessage;
    Panel picIcon;
    SeparatorLine hLine1;
    LinkLabel m_indexLabel;

    public MessageDialog2()
    {
        InitializeComponent();
        this.Text = AppConstants.AppName;
        this.TopMost = true;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Size = new Size(360, 200);
        // This overwrites the designer text, so the label shows the same path that op later passes
        // to AppUtilities.TryOpenFile.
        m_indexLabel.Text = AppConstants.AppName + @"links\web-page\index.text";
        this.Load += TDialog_Load;
    }

    public string GetMessage()
    {
        return m_strMessage;
    }

    public void SetMessage(string value)
    {
        m_strMessage = value;
    }

    public MessageBoxIcon GetIcon()
    {
        return m_icon;
    }

    public void SetIcon(MessageBoxIcon value)
    {
        m_icon = value;
    }

    void TDialog_Load(object sender, EventArgs e)
    {
        if (this.DesignMode)
            return;

        // A null message falls back to AppConstants.BuildCombinedValue(), and the result is
        // stored, so GetMessage returns it afterwards.
        if (m_strMessage == null)
            m_strMessage = AppConstants.BuildCombinedValue();
        lbMessage.Text = m_strMessage;
        this.AcceptButton = btnOK;
        btnOK.DialogResult = DialogResult.OK;
        picIcon.BackgroundImageLayout = ImageLayout.Center;
        // Hand maps to the error icon and Exclamation to the warning icon; Asterisk and every
        // other value, including None and Question, get the information icon.
        switch (m_icon)
        {
            case MessageBoxIcon.Hand:
                picIcon.BackgroundImage = SystemIcons.Error.ToBitmap();
                break;
            case MessageBoxIcon.Exclamation:
                picIcon.BackgroundImage = SystemIcons.Exclamation.ToBitmap();
                break;
            case MessageBoxIcon.Asterisk:
                picIcon.BackgroundImage = SystemIcons.Information.ToBitmap();
                break;
            default:
                picIcon.BackgroundImage = SystemIcons.Information.ToBitmap();
                break;
        }
    }

    void StartAnotherProcess(object sender, LinkLabelLinkClickedEventArgs e)
    {
        op();
    }

    void op()
    {
        AppUtilities.TryOpenFile(m_indexLabel.Text);
    }

    #region Designer

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    void InitializeComponent()
    {
        this.btnOK = new Button();
        this.lbMessage = new Label();
        this.picIcon = new Panel();
        this.hLine1 = new SeparatorLine();
        this.m_indexLabel = new LinkLabel();
        this.SuspendLayout();
        // 
        // btnOK
        // 
        this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnOK.Location = new Point(426, 111);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new Size(80, 28);
        this.btnOK.TabIndex = 0;
        this.btnOK.Text = "OK";
        this.btnOK.UseVisualStyleBackColor = true;
        // 
        // lbMessage
        // 
        this.lbMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.lbMessage.Location = new Point(56, 16);
        this.lbMessage.Name = "lbMessage";
        this.lbMessage.Size = new Size(446, 76);
        this.lbMessage.TabIndex = 2;
        // 
        // picIcon
        // 
        this.picIcon.Location = new Point(12, 12);
        this.picIcon.Name = "picIcon";
        this.picIcon.Size = new Size(32, 32);
        this.picIcon.TabIndex = 1;
        // 
        // hLine1
        // 
        this.hLine1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.hLine1.Location = new Point(8, 103);
        this.hLine1.Name = "hLine1";
        this.hLine1.Size = new Size(498, 2);
        this.hLine1.TabIndex = 3;
        this.hLine1.TabStop = false;
        // 
        // m_indexLabel
        // 
        this.m_indexLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.m_indexLabel.Location = new Point(12, 111);
        this.m_indexLabel.Name = "m_indexLabel";
        this.m_indexLabel.Size = new Size(408, 28);
        this.m_indexLabel.TabIndex = 4;
        this.m_indexLabel.TabStop = true;
        this.m_indexLabel.Text = "ZalreRex のインデックスページを開く";
        this.m_indexLabel.TextAlign = ContentAlignment.MiddleLeft;
        this.m_indexLabel.LinkClicked += StartAnotherProcess;
        // 
        // TDialog
        // 
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(514, 148);
        this.Controls.Add(this.m_indexLabel);
        this.Controls.Add(this.hLine1);
        this.Controls.Add(this.picIcon);
        this.Controls.Add(this.lbMessage);
        this.Controls.Add(this.btnOK);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.Name = "TDialog";
        this.ResumeLayout(false);
    }
    #endregion
}
