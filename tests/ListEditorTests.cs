using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

public class ListEditorTests
{
    private readonly ITestOutputHelper output;
    public ListEditorTests(ITestOutputHelper o) { output = o; }

    static DataTable Table(bool icons)
    {
        var t = new DataTable("items");
        t.Columns.Add(StringTable.bhj(23806240));
        t.Columns.Add(StringTable.bhj(23806265));
        t.Columns.Add(StringTable.bhj(23806252), typeof(int));
        if (icons) t.Columns.Add(StringTable.bhj(23796278), typeof(int));
        string[] names = { "Beta", "Alpha", "Gamma" };
        for (int i = 0; i < names.Length; i++)
        {
            DataRow r = t.NewRow(); r[0] = (i + 1).ToString("00000000"); r[1] = names[i]; r[2] = i; if (icons) r[3] = i; t.Rows.Add(r);
        }
        return t;
    }

    void OnModal(Action<Form> act)
    {
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) => {
            Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
            if (f == null) return;
            timer.Stop();
            output.WriteLine("modal " + f.GetType().Name + " " + f.Text);
            act(f);
        };
        timer.Start();
    }

    [Fact]
    public void ExperimentRecordList()
    {
        DataTable t = Table(true);
        var host = new Form();
        var c = new RecordListControl();
        host.Controls.Add(c);
        c.SetDataSource(t);
        host.Show();
        Application.DoEvents();
        ToolStrip ts = c.GetToolStrip();
        DataListView lv = c.GetItemListView();
        output.WriteLine(string.Join(",", lv.Items.Cast<ListViewItem>().Select(i => i.Text + i.ImageIndex)));
        OnModal(f => { ((NewItemDialog)f).SetInputText("Delta"); ((NewItemDialog)f).SetSelectedIndex(5); ((Button)f.Controls.Find("okButton", true)[0]).PerformClick(); });
        ts.Items[1].PerformClick();
        output.WriteLine(string.Join(",", lv.Items.Cast<ListViewItem>().Select(i => i.Text + i.ImageIndex + (i.Selected ? "*" : ""))));
        foreach (DataRow r in t.Rows) output.WriteLine(string.Join("|", r.ItemArray));
        string key = null;
        c.AddChangeHandler((s, e) => key = e.GetKey());
        lv.Items[0].Selected = true;
        OnModal(f => { output.WriteLine(string.Join(";", f.Controls.Cast<Control>().Select(x => x.GetType().Name + ":" + x.Text))); var b = f.Controls.OfType<Button>().First(x => x.Text == "OK"); b.PerformClick(); });
        try { c.DeleteSelectedItem(); } catch (Exception ex) { output.WriteLine(ex.ToString()); }
        output.WriteLine("deleted key " + key + " rows " + t.Rows.Count);
        lv.Items[0].Selected = true;
        ts.Items[6].PerformClick();
        output.WriteLine(string.Join(",", lv.Items.Cast<ListViewItem>().Select(i => i.Text + ((DataRow)i.Tag)[2])));
        ((ToolStripDropDownButton)ts.Items[8]).DropDownItems[1].PerformClick();
        output.WriteLine(string.Join(",", lv.Items.Cast<ListViewItem>().Select(i => i.Text + ((DataRow)i.Tag)[2] + "i" + i.ImageIndex)));
        host.Close();
    }

    [Fact]
    public void ExperimentTree()
    {
        DataTable t = Table(true);
        var host = new Form();
        var c = new DataTreeEditor();
        host.Controls.Add(c);
        c.SetDataTable(t);
        host.Show();
        Application.DoEvents();
        ToolStrip ts = c.GetToolStrip();
        var tv = c.GetTreeView();
        Func<string> dump = () => string.Join(",", tv.Nodes.Cast<TreeNode>().Select(n => n.Text + ((DataRow)n.Tag)[2] + "i" + n.ImageIndex + (n.IsSelected ? "*" : "")));
        output.WriteLine(dump());
        ts.Items[1].PerformClick();
        Application.DoEvents();
        output.WriteLine(dump() + " editing " + tv.SelectedNode.IsEditing + " " + string.Join(";", tv.Controls.Cast<Control>().Select(x => x.GetType().Name + ":" + x.Text)));
        var tb = tv.Controls.OfType<TextBox>().FirstOrDefault();
        if (tb != null) { tb.Text = "Epsilon"; tv.SelectedNode.EndEdit(false); }
        Application.DoEvents();
        output.WriteLine(dump());
        foreach (DataRow r in t.Rows) output.WriteLine(string.Join("|", r.ItemArray));
        OnModal(f => { output.WriteLine("idx " + ((NewItemDialog)f).GetSelectedIndex()); ((NewItemDialog)f).SetInputText("Zeta"); ((NewItemDialog)f).SetSelectedIndex(7); ((Button)f.Controls.Find("okButton", true)[0]).PerformClick(); });
        ts.Items[2].PerformClick();
        output.WriteLine(dump());
        string key = null;
        c.AddActivatedHandler((s, e) => key = (string)e.GetValue());
        tv.SelectedNode = tv.Nodes[0];
        OnModal(f => f.Controls.OfType<Button>().First(x => x.Text == "OK").PerformClick());
        ts.Items[3].PerformClick();
        output.WriteLine("deleted key " + key + " rows " + t.Rows.Count + " " + dump());
        tv.SelectedNode = tv.Nodes[0];
        ts.Items[6].PerformClick();
        output.WriteLine(dump());
        ((ToolStripDropDownButton)ts.Items[8]).DropDownItems[1].PerformClick();
        output.WriteLine(dump());
        host.Close();
    }
}
