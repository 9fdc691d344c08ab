/*
 * Shows a fixed-size, topmost, centered dialog with one message, an icon and an OK button. Callers
 * set the text and icon through SetMessage and SetIcon before the form loads, because
 * MessageDialog_Load copies both into the controls only once.
 */
using System.Windows.Forms;

sealed class MessageDialog : BaseDialog { // Message box form 消息框窗体
    //--整体变量 开始--
    string message; // 消息文本 Message text
    MessageBoxIcon icon; // 消息样式 Message type
    //--整体变量 结束-- All global variables over

    #region 窗体设计器
    System.ComponentModel.IContainer components = null;
    Button buttonOk;
    Label labelMessage;
    Panel panelIcon;
    SeparatorLine separatorLine;

    public MessageDialog() {
        InitializeComponent();
        this.Text = AppConstants.AppName; // 应用程序名称 Application name
        TopMost = true;
        StartPosition = FormStartPosition.CenterScreen; // 窗口处于屏幕中央 Form in the center of the screen
        FormBorderStyle = FormBorderStyle.FixedDialog; // 边框样式 原始尺寸不可变 Border style unchanged, size can't be resized
        MaximizeBox = false; // 禁用最大化 Disable maximize box
        MinimizeBox = false; // 禁用最小化 Disable minimize box
        Load += MessageDialog_Load;
    }

    #region Custom members for MessageBox
    public string GetMessage() {
        return message;
    }
    /// <summary>
    /// Takes effect only if set before Load; changing it afterward does not update the label.
    /// </summary>
    public void SetMessage(string value) {
        message = value;
    }
    public MessageBoxIcon GetIcon() {
        return icon;
    }
    public void SetIcon(MessageBoxIcon value) {
        icon = value;
    }

    /// <summary>
    /// Runs at Load rather than in the constructor, so values set after construction but before
    /// showing are the ones used.
    /// </summary>
    void MessageDialog_Load(object sender, System.EventArgs e) {
        if (DesignMode) // 设计模式下不处理 Skip in designer
            return;
        labelMessage.Text = message;
        // Enter activates OK, and OK closes the dialog with DialogResult.OK.
        AcceptButton = buttonOk;
        buttonOk.DialogResult = DialogResult.OK;
        panelIcon.BackgroundImageLayout = ImageLayout.Center;
        switch (icon) {
        // Hand shares its value with MessageBoxIcon.Error, Exclamation with Warning and Asterisk
        // with Information, so those names land in these cases too; Question and None fall to the
        // default information icon.
        case MessageBoxIcon.Hand:
            panelIcon.BackgroundImage = System.Drawing.SystemIcons.Error.ToBitmap();
            break;
        case MessageBoxIcon.Exclamation:
            panelIcon.BackgroundImage = System.Drawing.SystemIcons.Exclamation.ToBitmap();
            break;
        case MessageBoxIcon.Asterisk:
            panelIcon.BackgroundImage = System.Drawing.SystemIcons.Information.ToBitmap();
            break;
        default:
            panelIcon.BackgroundImage = System.Drawing.SystemIcons.Information.ToBitmap();
            break;
        }
    }
    #endregion

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        this.buttonOk = new System.Windows.Forms.Button();
        this.labelMessage = new System.Windows.Forms.Label();
        this.panelIcon = new System.Windows.Forms.Panel();
        this.separatorLine = new SeparatorLine();

        this.SuspendLayout();
        // 
        // buttonOk
        // 
        this.buttonOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
        this.buttonOk.Location = new System.Drawing.Point(426, 111);
        this.buttonOk.Name = StringTable.Get(23821521);
        this.buttonOk.Size = new System.Drawing.Size(80, 28);
        this.buttonOk.TabIndex = 0;
        this.buttonOk.Text = StringTable.Get(23808152);
        this.buttonOk.UseVisualStyleBackColor = true;
        // 
        // labelMessage
        // 
        this.labelMessage.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
        | AnchorStyles.Left) 
        | AnchorStyles.Right)));
        this.labelMessage.Location = new System.Drawing.Point(56, 16);
        this.labelMessage.Name = StringTable.Get(23812896);
        this.labelMessage.Size = new System.Drawing.Size(446, 76);
        this.labelMessage.TabIndex = 1;
        // 
        // panelIcon
        // 
        this.panelIcon.Location = new System.Drawing.Point(12, 12);
        this.panelIcon.Name = StringTable.Get(23817029);
        this.panelIcon.Size = new System.Drawing.Size(32, 32);
        this.panelIcon.TabIndex = 2;
        // 
        // separatorLine
        // 
        this.separatorLine.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
        | AnchorStyles.Right)));
        this.separatorLine.Location = new System.Drawing.Point(8, 103);
        this.separatorLine.Name = StringTable.Get(23821365);
        this.separatorLine.Size = new System.Drawing.Size(498, 2);
        this.separatorLine.TabIndex = 3;
        this.separatorLine.TabStop = false;
        // 
        // MessageDialog
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(514, 148);
        this.Controls.Add(this.separatorLine);
        this.Controls.Add(this.panelIcon);
        this.Controls.Add(this.labelMessage);
        this.Controls.Add(this.buttonOk);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        this.Name = StringTable.Get(23797215);
        this.ResumeLayout(false);
    }
    #endregion 窗体设计器
}
