using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

public class PreviewTests
{
    private readonly ITestOutputHelper output;
    public PreviewTests(ITestOutputHelper o) { output = o; }

    [Fact]
    public void ExperimentChart()
    {
        var host = new Form();
        var chart = new EditableChart();
        host.Controls.Add(chart);
        host.Show();
        var timer = new Timer { Interval = 500 };
        timer.Tick += (s, e) => {
            timer.Stop();
            foreach (Form f in Application.OpenForms) {
                output.WriteLine("open " + f.GetType() + " " + f.Text);
                if (f is PrintPreviewForm p) {
                    var ctl = (PrintPreviewControl)typeof(PrintPreviewForm).GetField("_previewControl", BindingFlags.NonPublic|BindingFlags.Instance).GetValue(p);
                    output.WriteLine("doc " + (ctl.Document != null) + " pages " + p.GetTotalPages());
                    System.Diagnostics.Process.Start("import", "-display :15 -window root /tmp/exp/f1.png").WaitForExit();
                    p.Close();
                    break;
                }
            }
        };
        timer.Start();
        chart.ContextMenuStrip.Items[0].PerformClick();
        output.WriteLine("closed");
        host.Close();
    }

    [Fact]
    public void ExperimentZoom()
    {
        var dt = new DataTable();
        dt.Columns.Add("a"); dt.Columns.Add("b");
        dt.Rows.Add("Name", "Value");
        using (var form = new PrintPreviewForm2())
        {
            form.DataSource(dt);
            form.PrintFont(new Font(FontFamily.GenericSansSerif, 10f));
            form.PageMargins(new Margins(50, 50, 50, 50));
            form.HeaderText("");
            form.Show();
            Application.DoEvents();
            var ts = (ToolStrip)typeof(PrintPreviewForm2).GetField("toolStrip", BindingFlags.NonPublic|BindingFlags.Instance).GetValue(form);
            var pc = (PrintPreviewControl)typeof(PrintPreviewForm2).GetField("printPreviewControl", BindingFlags.NonPublic|BindingFlags.Instance).GetValue(form);
            foreach (ToolStripItem it in ts.Items) output.WriteLine(it.Name + " " + it.GetType().Name + " " + it.ToolTipText);
            var zin = (ToolStripButton)typeof(PrintPreviewForm2).GetField("toolZoomInButton", BindingFlags.NonPublic|BindingFlags.Instance).GetValue(form);
            for (int i = 0; i < 4; i++) { zin.PerformClick(); output.WriteLine("zoom " + pc.Zoom + " auto " + pc.AutoZoom); }
        }
    }
}
