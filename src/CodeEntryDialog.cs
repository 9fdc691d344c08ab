/*
 * A dialog that reads a code from a segmented input and accepts it only when it matches the
 * license details held by the attached LicenseManager. The verify button, which is also the form's
 * accept button, runs the check. On a match the three parts are stored and the dialog closes with
 * OK; otherwise an error message is shown and the dialog stays open. SetSource must be called
 * before verifying, because the check reads from source.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class CodeEntryDialog : OkCancelDialog
{
    private LicenseManager source;
    private string code;
    private string region;
    private string serial;
    private IContainer components;
    private SegmentedCodeInput codeInput;
    private Button verifyButton;

    public CodeEntryDialog()
    {
        InitializeComponent();
        TopMost = true;
        code = string.Empty;
        region = string.Empty;
        serial = string.Empty;
        base.Load += new EventHandler(HandleLoad);
        // Enter runs the verification instead of the inherited OK button, which
        // InitializeComponent hides.
        base.AcceptButton = verifyButton;
    }

    private void HandleLoad(object sender, EventArgs e)
    {
        if (DesignMode)
        {
            return;
        }
        codeInput.Focus();
    }

    internal LicenseManager GetSource() => source;

    internal void SetSource(LicenseManager value) => source = value;

    internal string GetCode() => code;

    internal string GetRegion() => region;

    internal string GetSerial() => serial;

    private void VerifyButton_Click(object sender, EventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;
            if (!ValidateCode())
            {
                AppUtilities.ShowError(this, StringTable.GetString(23797385));
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }

    private bool ValidateCode()
    {
        // The combined code is split on '|' into three parts, compared in order with the license
        // name, organization and key; fewer than three parts throws IndexOutOfRangeException,
        // which VerifyButton_Click catches and shows as an error.
        string[] array = codeInput.GetCombinedCode().Split('|');
        string text = array[0];
        string text2 = array[1];
        string text3 = array[2];
        if (source.GetLicenseName() == text && source.GetLicenseOrganization() == text2 && source.GetLicenseKey() == text3)
        {
            // The output fields are assigned only on a full match, so they stay empty until a
            // successful check.
            code = text;
            region = text2;
            serial = text3;
            return true;
        }
        return false;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        codeInput = new SegmentedCodeInput();
        verifyButton = new Button();
        base.SuspendLayout();
        cancelButton.Location = new Point(246, 78);
        cancelButton.TabIndex = 3;
        okButton.Location = new Point(96, 78);
        okButton.TabIndex = 4;
        okButton.Visible = false;
        buttonSeparator.Location = new Point(4, 70);
        buttonSeparator.Size = new Size(326, 2);
        buttonSeparator.TabIndex = 1;
        codeInput.Location = new Point(12, 8);
        codeInput.Name = StringTable.GetString(23797488);
        codeInput.Size = new Size(312, 56);
        codeInput.TabIndex = 0;
        verifyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        verifyButton.Location = new Point(8, 78);
        verifyButton.Name = StringTable.GetString(23797470);
        verifyButton.Size = new Size(80, 28);
        verifyButton.TabIndex = 2;
        verifyButton.Text = StringTable.GetString(23797453);
        verifyButton.UseVisualStyleBackColor = true;
        verifyButton.Click += new EventHandler(VerifyButton_Click);
        base.AutoScaleDimensions = new SizeF(6f, 12f);
        base.AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(334, 114);
        base.Controls.Add(verifyButton);
        base.Controls.Add(codeInput);
        base.Name = StringTable.GetString(23797304);
        Text = StringTable.GetString(23797291);
        Controls.SetChildIndex(codeInput, 0);
        Controls.SetChildIndex(verifyButton, 0);
        Controls.SetChildIndex(okButton, 0);
        Controls.SetChildIndex(cancelButton, 0);
        Controls.SetChildIndex(buttonSeparator, 0);
        base.ResumeLayout(false);
    }
}
