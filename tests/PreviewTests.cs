using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

public class PreviewTests : IDisposable
{
    public void Dispose()
    {
        Modal.Reset();
    }

    // The table a host hands to the preview: row 0 is the header row.
    private static DataTable Table(int rows)
    {
        var table = new DataTable();
        table.Columns.Add("name");
        table.Columns.Add("value");
        table.Rows.Add("Name", "Value");
        for (int i = 1; i <= rows; i++)
        {
            table.Rows.Add("row " + i, (i * 7).ToString());
        }
        return table;
    }

    private static PrintPreviewForm2 OpenTablePreview(int rows, bool repeatHeaders)
    {
        Modal.Guard();
        var form = new PrintPreviewForm2();
        form.DataSource(Table(rows));
        form.PrintFont(new Font(FontFamily.GenericSansSerif, 10f));
        form.PageMargins(new Margins(50, 50, 50, 50));
        form.RepeatHeaders(repeatHeaders);
        form.ColumnStyles(new[] { ColumnStyle.Left, ColumnStyle.Right });
        form.CellBackColors(new Color[,] { { Color.Empty, Color.Empty }, { Color.Empty, Color.Red } });
        form.Show();
        Application.DoEvents();
        return form;
    }

    private static int PreviewPages(PrintDocument document)
    {
        var controller = new PreviewPrintController();
        document.PrintController = controller;
        document.Print();
        return controller.GetPreviewPageInfo().Length;
    }

    private static ToolStripItem Tool(Form form, int index)
    {
        return form.Controls.OfType<ToolStrip>().First().Items[index];
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TableIsPagedWithTheHeaderRowRepeatedWhenAsked(bool repeatHeaders)
    {
        using (PrintPreviewForm2 form = OpenTablePreview(200, repeatHeaders))
        {
            int pages = PreviewPages(form.Document());
            var grids = (CellGridCollection)typeof(PrintPreviewForm2).GetField("printGrids", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

            Assert.Equal(pages, form.PageCount());
            Assert.Equal(pages, grids.Count);
            Assert.True(pages > 2);
            var dataRows = grids.Cast<CellGrid>().SelectMany(g => Enumerable.Range(0, g.GetRows().Count).Select(r => g.GetCell(r, 0).GetText()))
                .Where(text => text != "Name").ToList();
            Assert.Equal(Enumerable.Range(1, 200).Select(i => "row " + i), dataRows);
            Assert.Equal(repeatHeaders ? pages : 1, grids.Cast<CellGrid>().Count(g => g.GetCell(0, 0).GetText() == "Name"));
            Assert.All(grids.Cast<CellGrid>(), g => Assert.Equal(ColumnStyle.Right, g.GetColumns().GetColumn(1).GetStyle()));
            Assert.Equal(Color.Red, grids.GetGrid(0).GetCell(1, 1).GetForeground());
        }
    }

    [Fact]
    public void LayoutOfALargeTableIsBuiltAtOnce()
    {
        var table = new DataTable();
        for (int c = 0; c < 10; c++)
        {
            table.Columns.Add("c" + c);
        }
        for (int r = 0; r < 1000; r++)
        {
            table.Rows.Add(Enumerable.Range(0, 10).Select(c => (object)(r * c)).ToArray());
        }
        using (var bitmap = new Bitmap(10, 10))
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            var renderer = new TableRenderer { Canvas = graphics, TextFont = SystemFonts.DefaultFont };
            Stopwatch watch = Stopwatch.StartNew();

            CellGrid grid = renderer.BuildLayoutWithPadding(table, 2f);

            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5), watch.Elapsed.ToString());
            Assert.Equal("8991", grid.GetCell(999, 9).GetText());
        }
    }

    [Fact]
    public void ToolbarZoomsByQuartersAndPagesThrough()
    {
        using (PrintPreviewForm2 form = OpenTablePreview(200, true))
        {
            PrintPreviewControl preview = form.Controls.OfType<PrintPreviewControl>().First();

            Tool(form, 5).PerformClick();
            Tool(form, 5).PerformClick();
            Assert.Equal(1.25, preview.Zoom);
            Tool(form, 3).PerformClick();
            Assert.Equal(1.0, preview.Zoom);
            Assert.Equal("100%", Tool(form, 4).Text);

            Tool(form, 11).PerformClick();
            Assert.Equal(2, form.CurrentPage());
            Assert.Equal(1, preview.StartPage);
            Tool(form, 12).PerformClick();
            Assert.Equal(form.PageCount(), form.CurrentPage());
            Assert.False(Tool(form, 11).Enabled);
        }
    }

    [Fact]
    public void PageAndZoomBoxesGiveBackTheirValueForFullWidthDigits()
    {
        using (PrintPreviewForm2 form = OpenTablePreview(200, true))
        {
            foreach (string name in new[] { "pageTextBox", "zoomComboBox" })
            {
                Control box = (Control)typeof(PrintPreviewForm2).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                string before = box.Text;
                typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
                box.Text = "\uFF12";
                typeof(Control).GetMethod("OnValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new System.ComponentModel.CancelEventArgs() });
                Assert.Equal(before, box.Text);
            }
        }
    }

    [Fact]
    public void PreviewClosesWithItsPageBoxNeverFocusedAndTheOtherWindowsStay()
    {
        using (var host = new Form())
        {
            host.Show();
            PrintPreviewForm2 form = OpenTablePreview(200, true);

            form.Close();

            Assert.True(form.IsDisposed);
            Assert.False(host.IsDisposed);
        }
    }

    [Fact]
    public void LandscapePageSetupRepaginates()
    {
        using (PrintPreviewForm2 form = OpenTablePreview(200, true))
        {
            int portrait = PreviewPages(form.Document());
            Modal.Answer<Form>(dialog =>
            {
                Modal.All(dialog).OfType<RadioButton>().First(r => r.Text.Contains("andscape")).Checked = true;
                Modal.Click(dialog, "OK");
            });

            Tool(form, 14).PerformClick();

            Assert.True(form.Document().DefaultPageSettings.Landscape);
            Assert.True(PreviewPages(form.Document()) > portrait);
        }
    }

    [Fact]
    public void PrintButtonSendsThePagesToThePrinter()
    {
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
        DateTime start = DateTime.Now.AddSeconds(-1);
        using (PrintPreviewForm2 form = OpenTablePreview(200, true))
        {
            Modal.Answer<Form>(dialog => Modal.Click(dialog, "OK"));

            Tool(form, 1).PerformClick();

            string pdf = null;
            for (int i = 0; i < 100 && pdf == null; i++)
            {
                System.Threading.Thread.Sleep(100);
                pdf = Directory.Exists(folder) ? new DirectoryInfo(folder).GetFiles("*.pdf").Where(f => f.LastWriteTime >= start)
                    .Select(f => File.ReadAllText(f.FullName)).FirstOrDefault(text => Regex.Matches(text, @"/Type\s*/Page[^s]").Count == form.PageCount()) : null;
            }
            Assert.NotNull(pdf);
        }
    }

    [Fact]
    public void ChartMenuOpensItsPrintPreview()
    {
        using (var host = new Form())
        {
            var chart = new EditableChart();
            host.Controls.Add(chart);
            host.Show();
            PrintPreviewForm preview = null;
            PrintDocument shown = null;
            Modal.Answer<Form>(dialog =>
            {
                preview = dialog as PrintPreviewForm;
                shown = dialog.Controls.OfType<PrintPreviewControl>().First().Document;
                Tool(dialog, 16).PerformClick();
            });

            chart.ContextMenuStrip.Items[0].PerformClick();

            Assert.NotNull(preview);
            Assert.Same(chart, preview.GetSourceChart());
            Assert.NotNull(shown);
            Assert.True(shown.DefaultPageSettings.Landscape);
        }
    }

    [Fact]
    public void ShowChartPreviewKeepsTheChart()
    {
        using (var preview = new PrintPreviewForm())
        {
            var chart = new EditableChart();
            bool zoomed = false;
            Modal.Answer<Form>(dialog =>
            {
                Tool(dialog, 5).PerformClick();
                zoomed = dialog.Controls.OfType<PrintPreviewControl>().First().Zoom == 1.0;
                dialog.Close();
            });

            preview.ShowChartPreview(chart);

            Assert.Same(chart, preview.GetSourceChart());
            Assert.True(zoomed);
        }
    }
}
