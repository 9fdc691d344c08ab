using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class DialogTests
{
    /// <summary>Shows the dialog modally and lets the user act once it is up; returns how it closed.</summary>
    private static DialogResult Run(Form dialog, Action<Form> user)
    {
        dialog.Shown += (s, e) => user(dialog);
        return dialog.ShowDialog();
    }

    private static T Find<T>(Control root, Func<T, bool> pick) where T : Control
    {
        return MiscUi.All<T>(root).Single(pick);
    }

    [Fact]
    public void MessageDialogShowsItsMessageAndIconAndClosesWithOk()
    {
        MessageDialog dialog = new MessageDialog();
        dialog.SetMessage("Saved.");
        dialog.SetIcon(MessageBoxIcon.Exclamation);
        string shown = null;
        bool icon = false;
        DialogResult result = Run(dialog, d =>
        {
            shown = Find<Label>(d, l => l.Text.Length > 0).Text;
            icon = Find<Panel>(d, p => p.BackgroundImage != null) != null;
            ((Button)d.AcceptButton).PerformClick();
        });
        Assert.Equal(DialogResult.OK, result);
        Assert.Equal("Saved.", shown);
        Assert.True(icon);
    }

    [Fact]
    public void MessageDialog2ShowsTheProgramsTextAndTheIndexPageLink()
    {
        MessageDialog2 dialog = new MessageDialog2();
        string shown = null;
        string link = null;
        Run(dialog, d =>
        {
            shown = Find<Label>(d, l => !(l is LinkLabel)).Text;
            link = Find<LinkLabel>(d, l => true).Text;
            ((Button)d.AcceptButton).PerformClick();
        });
        Assert.Equal(AppConstants.BuildCombinedValue(), shown);
        Assert.Equal(AppConstants.AppName + @"links\web-page\index.text", link);
    }

    [Fact]
    public void ButtonChoiceAsksYesOrNo()
    {
        ButtonChoiceForm dialog = new ButtonChoiceForm();
        dialog.SetMessageText("Delete?");
        dialog.SetButtons(MessageBoxButtons.YesNo);
        string[] labels = null;
        DialogResult result = Run(dialog, d =>
        {
            labels = new[] { ((Button)d.AcceptButton).Text, ((Button)d.CancelButton).Text };
            ((Button)d.CancelButton).PerformClick();
        });
        Assert.Equal(DialogResult.Cancel, result);
        Assert.Equal(new[] { "Yes", "No" }, labels);
    }

    [Fact]
    public void CheckBoxMessagesReportTheDoNotShowAgainChoice()
    {
        CheckboxMessageForm ask = new CheckboxMessageForm();
        ask.SetMessageText("Go on?");
        ask.SetOptionChecked(true);
        DialogResult result = Run(ask, d =>
        {
            Find<CheckBox>(d, c => c.Checked).Checked = false;
            MiscUi.All<Button>(d).First(b => b.DialogResult == DialogResult.None).PerformClick();
        });
        Assert.Equal(DialogResult.OK, result);
        Assert.False(ask.IsOptionChecked());

        CheckedIconForm tell = new CheckedIconForm();
        tell.SetIcon(MessageBoxIcon.Warning);
        result = Run(tell, d =>
        {
            Find<CheckBox>(d, c => true).Checked = true;
            ((Button)d.AcceptButton).PerformClick();
        });
        Assert.Equal(DialogResult.OK, result);
        Assert.True(tell.IsCheckBoxChecked());
    }

    [Fact]
    public void PasswordPromptKeepsAWrongPasswordOutAndLetsTheRightOneIn()
    {
        PasswordPromptForm dialog = new PasswordPromptForm();
        dialog.SetPasswordRequired(true);
        dialog.SetExpectedPassword("secret");
        List<string> warnings = new List<string>();
        DialogResult result = Run(dialog, d =>
        {
            TextBox box = MiscUi.All<TextBox>(d).Single();
            Button ok = MiscUi.All<Button>(d).Single(b => b.Text == "OK");
            box.Text = "Secret";
            warnings = MiscUi.Answering(ok.PerformClick);
            Assert.True(d.Visible && d.DialogResult == DialogResult.None);
            box.Text = "secret";
            ok.PerformClick();
        });
        Assert.Equal(DialogResult.OK, result);
        Assert.All(warnings, w => Assert.Equal("NotMatch", w));
        Assert.Equal("secret", dialog.GetEnteredPassword());
    }

    [Fact]
    public void PasswordChangeNeedsTheCurrentPasswordAndTheSameNewOneTwice()
    {
        PasswordForm dialog = new PasswordForm();
        dialog.SetOriginal("old");
        List<string> warnings = new List<string>();
        DialogResult result = Run(dialog, d =>
        {
            TextBox[] boxes = MiscUi.All<LabeledTextBox>(d).OrderBy(b => b.Top).Select(b => b.GetValueBox()).ToArray();
            Button ok = MiscUi.All<Button>(d).Single(b => b.Text == "OK");
            boxes[0].Text = "wrong";
            boxes[1].Text = "new";
            boxes[2].Text = "new";
            warnings.AddRange(MiscUi.Answering(ok.PerformClick));
            Assert.True(d.Visible && d.DialogResult == DialogResult.None);
            boxes[0].Text = "old";
            boxes[2].Text = "neW";
            warnings.AddRange(MiscUi.Answering(ok.PerformClick));
            Assert.True(d.Visible && d.DialogResult == DialogResult.None);
            boxes[2].Text = "new";
            ok.PerformClick();
        });
        Assert.Equal(DialogResult.OK, result);
        Assert.All(warnings, w => Assert.Equal(StringTable.GetString(23813059), w));
        Assert.Equal("new", dialog.GetNewPassword());
    }

    [Fact]
    public void UrlDialogReturnsTheTypedAddress()
    {
        UrlInputDialog dialog = new UrlInputDialog();
        bool image = false;
        string page = Path.Combine(Path.GetTempPath(), "index.html"), picked = null;
        File.WriteAllText(page, "<p>hi</p>");
        DialogResult result = Run(dialog, d =>
        {
            LinkTests.AnswerFileDialog(page, "Open");
            MiscUi.All<Button>(d).Single(b => b.Image != null).PerformClick();
            picked = MiscUi.All<TextBox>(d).Single().Text;
            MiscUi.All<TextBox>(d).Single().Text = "https://example.org/index.html";
            image = MiscUi.All<Button>(d).Any(b => b.Image != null);
            MiscUi.All<Button>(d).Single(b => b.Text == "OK").PerformClick();
        });
        Assert.Equal(DialogResult.OK, result);
        Assert.Equal("https://example.org/index.html", dialog.GetUrl());
        Assert.Equal(page, picked);
        Assert.True(image);
    }

    [Fact]
    public void LicenceDialogRefusesEveryCodeForNoLicenceIsHeld()
    {
        foreach (string[] parts in new[] { new[] { "Name", "Company", "KEY-1234" }, new[] { "", "", "" } })
        {
            CodeEntryDialog dialog = new CodeEntryDialog();
            dialog.SetSource(new LicenseManager());
            List<string> errors = null;
            DialogResult result = Run(dialog, d =>
            {
                TextBox[] boxes = MiscUi.All<TextBox>(d).OrderBy(b => b.Left).ToArray();
                for (int i = 0; i < 3; i++)
                {
                    boxes[i].Text = parts[i];
                }
                Assert.Equal(string.Join("|", parts), MiscUi.All<SegmentedCodeInput>(d).Single().GetCombinedCode());
                errors = MiscUi.Answering(((Button)d.AcceptButton).PerformClick);
                Assert.True(d.Visible);
                ((Button)d.CancelButton).PerformClick();
            });
            Assert.Equal(DialogResult.Cancel, result);
            Assert.All(errors, e => Assert.Equal(StringTable.GetString(23797385), e));
            Assert.Equal(string.Empty, dialog.GetCode() + dialog.GetRegion() + dialog.GetSerial());
        }
    }

    [Fact]
    public void ConfigFormHandsItsSettingsToItsPageAndOnlyHidesWhenTheUserClosesIt()
    {
        ConfigForm form = new ConfigForm();
        Font font = new Font(FontFamily.GenericSansSerif, 11f);
        form.SetFont(font);
        form.SetPageIndex(2);
        form.SetIsLocked(true);
        ContentView page = MiscUi.All<ContentView>(form).Single();
        Assert.Equal(font, page.GetFont());
        Assert.Equal(2, form.GetPageIndex());
        Assert.False(page.Enabled);

        form.Show();
        MiscUi.Raise(MiscUi.All<GradationButton>(form).Single(b => b.Text == "X"), "OnClick", EventArgs.Empty);
        Assert.False(form.Visible);
        Assert.False(form.IsDisposed);
        form.Dispose();
    }
}
