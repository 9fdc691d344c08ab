using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Printing needs a printer: the CUPS PDF printer (README) writes each job to ~/PDF.
public class PrintTests : IDisposable
{
    public void Dispose()
    {
        Modal.Reset();
    }

    // Answers the preview once it has counted its pages (closing it after act).
    internal static void OnPreview(Action<PrintPreviewForm3> act)
    {
        Modal.Guard();
        Modal.Answer(f => f is PrintPreviewForm3 && ((PrintPreviewForm3)f).GetPageCount() > 1, f =>
        {
            act((PrintPreviewForm3)f);
            f.Close();
        });
    }

    static string Lines(int count)
    {
        return string.Join("\r\n", Enumerable.Range(1, count).Select(i => "line " + i));
    }

    // Opens the preview through open, prints it with its print button (pages from..to through the print dialog,
    // all pages if from is 0) and returns the preview's page count and the PDF's text, one string per page.
    static string[] PrintThroughPreview(string marker, int from, int to, Action open, out int pageCount)
    {
        string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
        string[] before = Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
        int count = 0;
        OnPreview(f =>
        {
            count = f.GetPageCount();
            Modal.Answer(d => d.Text == "Print" && d.AcceptButton != null, d =>
            {
                if (0 < from)
                {
                    Control range = d.Controls.OfType<GroupBox>().Single(g => g.Text == "Print range");
                    range.Controls.OfType<RadioButton>().Single(r => r.Text == "Pa&ges").Checked = true;
                    TextBox[] boxes = range.Controls.OfType<TextBox>().OrderBy(b => b.Left).ToArray();
                    boxes[0].Text = from.ToString();
                    boxes[1].Text = to.ToString();
                }
                d.AcceptButton.PerformClick();
            });
            ((ToolStrip)f.Controls.Find("ToolStrip1", true)[0]).Items[1].PerformClick();
        });
        open();
        pageCount = count;
        for (int i = 0; i < 150; i++)
        {
            Thread.Sleep(200);
            foreach (string file in Directory.Exists(dir) ? Directory.GetFiles(dir).Except(before) : new string[0])
            {
                Process p = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + file + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (text.Contains(marker)) return text.TrimEnd('\f', '\n').Split('\f');
            }
        }
        throw new TimeoutException("no PDF with " + marker + " in " + dir);
    }

    static string Rtf(string text)
    {
        using (RichTextBox box = new RichTextBox())
        {
            box.Text = text;
            return box.Rtf;
        }
    }

    [Fact]
    public void PlainTextEditorPreviewsItsPagesAndPrintsThem()
    {
        PrintableEditor editor = new PrintableEditor();
        editor.FilePath = "memo-" + DateTime.Now.Ticks;
        editor.EditorText = Lines(150);
        FormattingToolbar toolbar = editor.Controls.OfType<FormattingToolbar>().Single();
        string pageBox = null;
        string format = null;
        OnPreview(f =>
        {
            pageBox = f.Controls.Find("TextEndPage", true)[0].Text;
            format = f.GetHeaderFormat();
        });
        toolbar.lastButton.PerformClick();

        int count;
        string[] pages = PrintThroughPreview(editor.FilePath, 0, 0, () => toolbar.lastButton.PerformClick(), out count);

        Assert.Equal("1/ 3", pageBox);
        Assert.Equal(3, count);
        Assert.Equal(StringTable.GetString(23799685), format);
        Assert.All(pages, page => Assert.Contains(editor.FilePath, page));
    }

    [Fact]
    public void RichTextPanelPreviewsItsRtfWithThePageNumberFormat()
    {
        RichTextPrintPanel panel = new RichTextPrintPanel();
        panel.SetDocumentTitle("title");
        panel.SetRtf(Rtf(Lines(150)));
        string[] seen = null;
        int count = 0;
        OnPreview(f =>
        {
            seen = new[] { f.GetHeaderFormat(), f.GetRtfContent(), f.GetTopText() };
            count = f.GetPageCount();
        });
        panel.Controls.OfType<FormattingToolbar>().Single().lastButton.PerformClick();

        Assert.Equal(new[] { StringTable.GetString(23799685), panel.GetRtf(), "title" }, seen);
        Assert.True(2 <= count);
    }

    [Fact]
    public void RtfPrintedByPrintTextWithStyleFillsItsPages()
    {
        int count = 0;
        OnPreview(f => count = f.GetPageCount());
        AppUtilities.PrintTextWithStyle(null, "", Rtf(Lines(150)), "");

        Assert.True(2 <= count);
    }

    static PrintSettings NumberedAtTop(string marker, int lines)
    {
        PrintSettings settings = new PrintSettings();
        settings.PrintMode(ContentKind.Rtf);
        settings.RtfContent(Rtf(Lines(lines)));
        settings.TopText(marker);
        settings.HeaderFormat(StringTable.GetString(23799685));
        settings.HeaderFooterAlign(HeaderFooterAlignment.TopCenter);
        return settings;
    }

    [Fact]
    public void PrintedPagesCarryTheirNumbers()
    {
        string marker = "numbers-" + DateTime.Now.Ticks;
        PrintSettings settings = NumberedAtTop(marker, 150);

        int count;
        string[] pages = PrintThroughPreview(marker, 0, 0, settings.ShowPreview, out count);

        Assert.True(2 <= pages.Length);
        for (int i = 0; i < pages.Length; i++)
        {
            Assert.Contains("Page " + (i + 1) + " / " + pages.Length, pages[i]);
        }
    }

    [Fact]
    public void PageRangeStartsAtItsFirstPage()
    {
        string marker = "range-" + DateTime.Now.Ticks;
        PrintSettings settings = NumberedAtTop(marker, 300);

        int count;
        string[] pages = PrintThroughPreview(marker, 2, 3, settings.ShowPreview, out count);

        Assert.Equal(2, pages.Length);
        Assert.Matches(@"Page 2 / \d", pages[0]);
        Assert.Matches(@"Page 3 / \d", pages[1]);
    }

    [Fact]
    public void PreviewZoomsAndTurnsPages()
    {
        double zoom = 0;
        string zoomText = null;
        int[] visited = null;
        bool nextEnabledAtEnd = true;
        OnPreview(f =>
        {
            ToolStrip bar = (ToolStrip)f.Controls.Find("ToolStrip1", true)[0];
            PrintPreviewControl view = (PrintPreviewControl)f.Controls.Find("PreviewControl", true)[0];
            bar.Items[4].Text = "125%";
            bar.Items[5].PerformClick();
            zoom = view.Zoom;
            zoomText = bar.Items[4].Text;
            bar.Items[11].PerformClick();
            int second = f.GetCurrentPage();
            bar.Items[12].PerformClick();
            int last = f.GetCurrentPage();
            nextEnabledAtEnd = bar.Items[11].Enabled;
            bar.Items[8].PerformClick();
            int prior = f.GetCurrentPage();
            bar.Items[7].PerformClick();
            visited = new[] { second, last, prior, f.GetCurrentPage(), view.StartPage };
        });
        AppUtilities.PrintText(null, "", Lines(150), "");

        Assert.Equal(1.5, zoom, 3);
        Assert.Equal("150%", zoomText);
        Assert.Equal(new[] { 2, 3, 2, 1, 0 }, visited);
        Assert.False(nextEnabledAtEnd);
    }
}
