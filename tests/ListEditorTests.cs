using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class ListEditorTests : IDisposable
{
    private Form host;

    private static readonly string Id = StringTable.GetString(23806240);
    private static readonly string Name = StringTable.GetString(23806265);
    private static readonly string Order = StringTable.GetString(23806252);
    private static readonly string Icon = StringTable.GetString(23796278);

    // The named, ordered table an editor binds: id, name, order and (for the icon editors) an icon index.
    private static DataTable Table()
    {
        var table = new DataTable("items");
        table.Columns.Add(Id);
        table.Columns.Add(Name);
        table.Columns.Add(Order, typeof(int));
        table.Columns.Add(Icon, typeof(int));
        string[] names = { "Beta", "Alpha", "Gamma" };
        for (int i = 0; i < names.Length; i++)
        {
            table.Rows.Add((i + 1).ToString("00000000"), names[i], i, i);
        }
        return table;
    }

    // The rows in their stored order as "name icon".
    private static string Rows(DataTable table)
    {
        return string.Join(",", table.Select(string.Empty, Order).Select(r => r[Name] + " " + r[Icon]));
    }

    private static string Names(DataTable table)
    {
        return string.Join(",", table.Select(string.Empty, Order).Select(r => r[Name]));
    }

    public void Dispose()
    {
        Modal.Reset();
        host?.Dispose();
    }

    private T Show<T>(T editor) where T : Control
    {
        Modal.Guard();
        host = new Form();
        host.Controls.Add(editor);
        host.Show();
        Application.DoEvents();
        return editor;
    }

    private static void AnswerNewItem(string name, int icon, Action<NewItemDialog> check = null)
    {
        Modal.Answer<NewItemDialog>(dialog =>
        {
            check?.Invoke(dialog);
            dialog.SetInputText(name);
            dialog.SetSelectedIndex(icon);
            Modal.Click(dialog, "OK");
        });
    }

    [Fact]
    public void RecordListAddsEditsDeletesMovesAndSortsRows()
    {
        DataTable table = Table();
        var list = new RecordListControl();
        list.SetDataSource(table);
        Show(list);
        ToolStrip tools = list.GetToolStrip();
        DataListView view = list.GetItemListView();
        string removed = null;
        list.AddChangeHandler((sender, e) => removed = e.GetKey());

        AnswerNewItem("Delta", 5);
        tools.Items[1].PerformClick();
        Assert.Equal("Beta 0,Alpha 1,Gamma 2,Delta 5", Rows(table));
        Assert.Equal("00000004", table.Rows[3][Id]);
        Assert.Equal(5, view.SelectedItems[0].ImageIndex);

        int shown = -1;
        AnswerNewItem("Epsilon", 6, dialog => shown = dialog.GetSelectedIndex());
        tools.Items[2].PerformClick();
        Assert.Equal(5, shown);
        Assert.Equal("Beta 0,Alpha 1,Gamma 2,Epsilon 6", Rows(table));

        view.Items[0].Selected = true;
        Modal.Confirm("Cancel");
        tools.Items[3].PerformClick();
        Assert.Equal(4, table.Rows.Count);
        Modal.Confirm("OK");
        tools.Items[3].PerformClick();
        Assert.Equal("00000001", removed);
        Assert.Equal("Alpha 1,Gamma 2,Epsilon 6", Rows(table));

        view.Items[0].Selected = true;
        tools.Items[6].PerformClick();
        Assert.Equal("Gamma 2,Alpha 1,Epsilon 6", Rows(table));
        tools.Items[5].PerformClick();
        Assert.Equal("Alpha 1,Gamma 2,Epsilon 6", Rows(table));

        ((ToolStripDropDownButton)tools.Items[8]).DropDownItems[1].PerformClick();
        Assert.Equal("Gamma 2,Epsilon 6,Alpha 1", Rows(table));
        Assert.Equal(new[] { "Gamma", "Epsilon", "Alpha" }, view.Items.Cast<ListViewItem>().Select(i => i.Text));
    }

    [Fact]
    public void DataTreeEditorAddsEditsDeletesMovesAndSortsNodes()
    {
        DataTable table = Table();
        var editor = new DataTreeEditor();
        editor.SetDataTable(table);
        Show(editor);
        ToolStrip tools = editor.GetToolStrip();
        TreeView tree = editor.GetTreeView();
        string removed = null;
        editor.AddActivatedHandler((sender, e) => removed = e.GetValue());

        tools.Items[1].PerformClick();
        Assert.True(tree.SelectedNode.IsEditing);
        tree.Controls.OfType<TextBox>().First().Text = "Delta";
        tree.SelectedNode.EndEdit(false);
        Assert.Equal("Beta 0,Alpha 1,Gamma 2,Delta 0", Rows(table));

        tree.SelectedNode = tree.Nodes[2];
        int shown = -1;
        AnswerNewItem("Epsilon", 6, dialog => shown = dialog.GetSelectedIndex());
        tools.Items[2].PerformClick();
        Assert.Equal(2, shown);
        Assert.Equal("Beta 0,Alpha 1,Epsilon 6,Delta 0", Rows(table));

        tree.SelectedNode = tree.Nodes[0];
        Modal.Confirm("OK");
        tools.Items[3].PerformClick();
        Assert.Equal("00000001", removed);
        Assert.Equal("Alpha 1,Epsilon 6,Delta 0", Rows(table));

        tree.SelectedNode = tree.Nodes[2];
        tools.Items[5].PerformClick();
        Assert.Equal("Alpha 1,Delta 0,Epsilon 6", Rows(table));
        tools.Items[6].PerformClick();
        Assert.Equal("Alpha 1,Epsilon 6,Delta 0", Rows(table));

        ((ToolStripDropDownButton)tools.Items[8]).DropDownItems[1].PerformClick();
        Assert.Equal("Epsilon 6,Delta 0,Alpha 1", Rows(table));
        Assert.Equal(new[] { 6, 0, 1 }, tree.Nodes.Cast<TreeNode>().Select(n => n.ImageIndex));
    }

    private static void AnswerName(string name)
    {
        Modal.Answer<EntryDialog>(dialog =>
        {
            dialog.SetName(name);
            Modal.Click(dialog, "OK");
        });
    }

    [Fact]
    public void DataItemListAddsRenamesDeletesMovesAndSortsRows()
    {
        DataTable table = Table();
        var list = new DataItemListControl();
        list.SetDataTable(table);
        Show(list);
        ToolStrip tools = list.GetToolStrip();
        DataListView view = list.GetItemListView();
        string removed = null, selected = null;
        list.AddItemDeleted((sender, e) => removed = e.GetKey());
        list.AddSelectionChanged((sender, e) => selected = e.GetLabel());

        tools.Items[1].PerformClick();
        Assert.Equal("00000004", selected);
        typeof(ListView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(view, new object[] { new LabelEditEventArgs(3, "Delta") });
        Assert.Equal("Beta,Alpha,Gamma,Delta", Names(table));

        AnswerName("Epsilon");
        tools.Items[2].PerformClick();
        Assert.Equal("Beta,Alpha,Gamma,Epsilon", Names(table));
        Assert.Equal("Epsilon", view.Items[3].Text);

        view.Items[0].Selected = true;
        Modal.Confirm("OK");
        tools.Items[3].PerformClick();
        Assert.Equal("00000001", removed);
        Assert.Equal("Alpha,Gamma,Epsilon", Names(table));

        view.Items[0].Selected = true;
        tools.Items[6].PerformClick();
        Assert.Equal("Gamma,Alpha,Epsilon", Names(table));
        tools.Items[5].PerformClick();
        Assert.Equal("Alpha,Gamma,Epsilon", Names(table));

        ((ToolStripDropDownButton)tools.Items[8]).DropDownItems[1].PerformClick();
        Assert.Equal("Gamma,Epsilon,Alpha", Names(table));
    }

    [Fact]
    public void CategoryTreeAddsRenamesDeletesMovesAndSortsNodes()
    {
        DataTable table = Table();
        var panel = new CategoryTreePanel();
        panel.SetDataTable(table);
        Show(panel);
        ToolStrip tools = panel.GetToolStrip();
        TreeView tree = panel.GetTreeView();
        string removed = null;
        panel.AddItemAction((sender, e) => removed = e.GetValue());
        Assert.Equal(new[] { "Rename", "Delete", "Move Up", "Move Down" }, new[] { 2, 3, 5, 6 }.Select(i => tools.Items[i].Text));
        Assert.Equal(new[] { "New", "Rename", "Delete", "", "Move Up", "Move Down", "", "Sort" }, tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));

        tools.Items[1].PerformClick();
        tree.Controls.OfType<TextBox>().First().Text = "Delta";
        tree.SelectedNode.EndEdit(false);
        Assert.Equal("Beta,Alpha,Gamma,Delta", Names(table));

        AnswerName("Epsilon");
        tools.Items[2].PerformClick();
        Assert.Equal("Beta,Alpha,Gamma,Epsilon", Names(table));
        Assert.Equal("Epsilon", tree.SelectedNode.Text);

        tree.SelectedNode = tree.Nodes[0];
        Modal.Confirm("Cancel");
        tools.Items[3].PerformClick();
        Assert.Equal(4, table.Rows.Count);
        Modal.Confirm("OK");
        tools.Items[3].PerformClick();
        Assert.Equal("00000001", removed);
        Assert.Equal("Alpha,Gamma,Epsilon", Names(table));

        tree.SelectedNode = tree.Nodes[0];
        tools.Items[6].PerformClick();
        Assert.Equal("Gamma,Alpha,Epsilon", Names(table));
        tools.Items[5].PerformClick();
        Assert.Equal("Alpha,Gamma,Epsilon", Names(table));

        ((ToolStripDropDownButton)tools.Items[8]).DropDownItems[1].PerformClick();
        Assert.Equal("Gamma,Epsilon,Alpha", Names(table));
        Assert.Equal(new[] { "Gamma", "Epsilon", "Alpha" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
    }
}
