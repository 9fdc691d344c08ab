using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

public class EditorTests : IDisposable
{
    public void Dispose()
    {
        Modal.Reset();
    }

    static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true).Single();
    }

    static ToolStripMenuItem MenuItem(ToolStripItemCollection items, Func<ToolStripMenuItem, bool> match)
    {
        foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
        {
            ToolStripMenuItem found = match(item) ? item : MenuItem(item.DropDownItems, match);
            if (found != null) return found;
        }
        return null;
    }

    static bool IsBold(RichTextBox box, int start, int length)
    {
        box.Select(start, length);
        return box.SelectionFont.Bold;
    }

    [Fact]
    public void PlainEditorUndoesAndRedoesFromItsToolbar()
    {
        PrintableEditor editor = new PrintableEditor();
        FormattingToolbar toolbar = editor.Controls.OfType<FormattingToolbar>().Single();
        editor.EditorText = "one\ntwo\rthree";
        UndoTextBox box = editor.GetEditor();
        bool undoAtStart = toolbar.firstButton.Enabled;

        box.Text = "changed";
        toolbar.firstButton.PerformClick();
        string undone = editor.EditorText;
        bool redoAfterUndo = toolbar.secondButton.Enabled;
        toolbar.secondButton.PerformClick();

        Assert.False(undoAtStart);
        Assert.Equal("one\r\ntwo\r\nthree", undone);
        Assert.True(redoAfterUndo);
        Assert.Equal("changed", editor.EditorText);
        Assert.False(toolbar.secondButton.Enabled);
    }

    [Fact]
    public void ReplaceAllThroughTheFindDialogIsOneUndoStep()
    {
        UndoTextBox box = new PrintableEditor().GetEditor();
        box.SetSearchEnabled(true);
        box.StartUndoRedoText = box.Text = "Cat cat CAT dog";
        string status = null;
        Modal.Guard();
        Modal.Answer<TabIndentDialog>(d =>
        {
            Find<TextBox>(d, "findTextBox").Text = "cat";
            Find<TextBox>(d, "replaceTextBox").Text = "fox";
            Find<Button>(d, "replaceAllButton").PerformClick();
            status = Find<Label>(d, "statusLabel").Text;
            d.Close();
        });
        box.HandleReplaceClick(box, EventArgs.Empty);
        string replaced = box.Text;
        box.Undo();

        Assert.Equal("fox fox fox dog", replaced);
        Assert.StartsWith("3", status);
        Assert.Equal("Cat cat CAT dog", box.Text);
    }

    [Fact]
    public void FindNextWrapsAndReplaceTakesOnlyTheMatchFound()
    {
        UndoTextBox box = new UndoTextBox();
        box.Text = "one Two two";
        using (TabIndentDialog dialog = new TabIndentDialog())
        {
            dialog.SetTarget(box);
            dialog.SetReplaceMode(true);
            dialog.Show();
            Find<TextBox>(dialog, "findTextBox").Text = "two";
            Find<CheckBox>(dialog, "matchCaseCheckBox").Checked = true;
            box.Select(box.TextLength, 0);
            Find<Button>(dialog, "findNextButton").PerformClick();
            int wrapped = box.SelectionStart;
            Find<TextBox>(dialog, "replaceTextBox").Text = "2";
            Find<Button>(dialog, "replaceButton").PerformClick();
            Find<TextBox>(dialog, "findTextBox").Text = "three";
            Find<Button>(dialog, "findNextButton").PerformClick();

            Assert.Equal(8, wrapped);
            Assert.Equal("one Two 2", box.Text);
            Assert.Contains("three", Find<Label>(dialog, "statusLabel").Text);
        }
    }

    [Fact]
    public void RichToolbarAndMenuToggleBoldItalicUnderlineAndStrikeout()
    {
        RichTextPrintPanel panel = new RichTextPrintPanel();
        FormattingToolbar toolbar = panel.Controls.OfType<FormattingToolbar>().Single();
        RichTextEditor rich = panel.Controls.OfType<RichTextEditor>().Single();
        RichTextBox box = rich.GetEditor();
        box.Text = "hello world";
        ToolStripMenuItem strikeout = MenuItem(rich.ContextMenuStrip.Items, i => i.Text == "取消線(&S)");

        box.Select(0, 5);
        toolbar.sixthButton.PerformClick();
        toolbar.seventhButton.PerformClick();
        toolbar.eighthButton.PerformClick();
        strikeout.PerformClick();
        box.Select(0, 5);
        Font on = box.SelectionFont;
        toolbar.sixthButton.PerformClick();
        strikeout.PerformClick();
        box.Select(0, 5);
        Font off = box.SelectionFont;

        Assert.Equal(FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout, on.Style);
        Assert.Equal(FontStyle.Italic | FontStyle.Underline, off.Style);
        Assert.False(IsBold(box, 6, 5));
    }

    [Fact]
    public void CustomDateInsertsTheDateInTheChosenPattern()
    {
        RichTextEditor rich = new RichTextEditor();
        RichTextBox box = rich.GetEditor();
        DateTime date = new DateTime(2024, 3, 5, 7, 8, 9);
        string pattern = null;
        Modal.Guard();
        Modal.Answer<DateFormatDialog>(d =>
        {
            ComboBox formats = d.Controls.OfType<ComboBox>().Single();
            formats.SelectedIndex = 17;
            pattern = formats.Text;
            d.SetDate(date);
            Find<Button>(d, "okButton").PerformClick();
        });
        MenuItem(rich.ContextMenuStrip.Items, i => i.Text == "連続指定で日付時刻作成(&C)").PerformClick();

        Assert.Equal(date.ToString(pattern), box.Text);
        Assert.Equal(date.Date, DateTime.Parse(box.Text));
    }

    [Fact]
    public void DateDialogOffersThirtySixDistinctDateTimePatterns()
    {
        using (DateFormatDialog dialog = new DateFormatDialog())
        {
            dialog.Show();
            string[] patterns = dialog.Controls.OfType<ComboBox>().Single().Items.Cast<string>().ToArray();

            Assert.Equal(36, patterns.Distinct().Count());
            Assert.All(patterns, p => Assert.Matches(@"^(?:[yMdHhmstg:/\-\s()T年月日時分秒]|'T')+$", p));
            Assert.Contains(AppConstants.DateTimeFormat, patterns);
            Assert.Equal(DateTime.Today, DateTime.Parse(DateTime.Today.ToString(AppConstants.ShortDateFormat)));
            Assert.Equal(new DateTime(1, 1, 1, 13, 14, 15).TimeOfDay, DateTime.Parse(new DateTime(1, 1, 1, 13, 14, 15).ToString(AppConstants.LongTimeFormat)).TimeOfDay);
        }
    }

    [Fact]
    public void ViewerEditsItsRtfInTheDialogAndHandsItBack()
    {
        RichTextEditor2 viewer = new RichTextEditor2();
        viewer.SetText("note title");
        using (RichTextBox source = new RichTextBox())
        {
            source.Text = "hello world";
            viewer.SetFilePath(source.Rtf);
        }
        string handedBack = null;
        viewer.AddReplaceRequested((s, e) => handedBack = e.GetText());
        string caption = null;
        Modal.Guard();
        Modal.Answer<FindReplaceDialog>(d =>
        {
            caption = d.Text;
            RichTextPrintPanel panel = d.Controls.Find("grd", true).OfType<RichTextPrintPanel>().Single();
            panel.Controls.OfType<RichTextEditor>().Single().GetEditor().Select(0, 5);
            panel.Controls.OfType<FormattingToolbar>().Single().sixthButton.PerformClick();
            Find<Button>(d, "okButton").PerformClick();
        });
        MenuItem(viewer.ContextMenuStrip.Items, i => i.ShortcutKeys == (Keys.Control | Keys.E)).PerformClick();

        Assert.Equal("note title", caption);
        using (RichTextBox result = new RichTextBox())
        {
            result.Rtf = handedBack;
            Assert.Equal("hello world", result.Text.TrimEnd('\n'));
            Assert.True(IsBold(result, 0, 5));
            Assert.False(IsBold(result, 6, 5));
        }
    }

    [Fact]
    public void ViewersMenuFormatsColoursAlignsCutsAndPastesTheSelection()
    {
        RichTextEditor2 viewer = new RichTextEditor2();
        RichTextBox box = viewer.GetEditor();
        box.Text = "hello world";
        Func<int, ToolStripMenuItem> item = id => MenuItem(viewer.ContextMenuStrip.Items, i => i.Text == StringTable.GetString(id));

        box.Select(0, 5);
        MenuItem(viewer.ContextMenuStrip.Items, i => i.ShortcutKeys == (Keys.Control | Keys.B)).PerformClick();
        item(23819015).PerformClick();
        item(23818642).PerformClick();
        box.Select(0, 5);
        Assert.Equal(Color.Red.ToArgb(), box.SelectionColor.ToArgb());
        Assert.Equal(HorizontalAlignment.Center, box.SelectionAlignment);
        Assert.True(IsBold(box, 0, 5));
        Assert.False(IsBold(box, 6, 5));

        box.Select(6, 5);
        item(23797940).PerformClick();
        box.Select(0, 0);
        item(23797888).PerformClick();
        Assert.Equal("worldhello ", box.Text.TrimEnd('\n'));
    }

    [Fact]
    public void CancellingTheEditDialogHandsNothingBack()
    {
        RichTextEditor2 viewer = new RichTextEditor2();
        viewer.SetFilePath(@"{\rtf1 hello}");
        bool handedBack = false;
        viewer.AddReplaceRequested((s, e) => handedBack = true);
        Modal.Guard();
        Modal.Answer<FindReplaceDialog>(d => Find<Button>(d, "cancelButton").PerformClick());
        MenuItem(viewer.ContextMenuStrip.Items, i => i.ShortcutKeys == (Keys.Control | Keys.E)).PerformClick();

        Assert.False(handedBack);
    }
}
