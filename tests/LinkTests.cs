using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The link library as the program joins it: ExplorerControl with TreeEditorControl (left) and NodeViewerPanel (right),
// RecordViewerForm, MainForm2 (the note-edit dialog) and DataSelectionForm (the paste wizard).
public class LinkTests : IDisposable
{
    private readonly Form form = new Form();
    private readonly ExplorerControl explorer = new ExplorerControl();
    private readonly TreeEditorControl tree;

    public LinkTests()
    {
        Modal.Guard();
        explorer.Dock = DockStyle.Fill;
        form.Controls.Add(explorer);
        form.Show();
        tree = explorer.GetTreeControl();
        // Web (1) holds News (2), which holds Daily (3, a note); Logo (4, an image) sits beside Web.
        DataTable table = NewTable();
        Row(table, "Web", "00000001", TreeEditorControl.ItemImageKey, NodeKind.None, "", 0);
        Row(table, "Logo", "00000004", TreeEditorControl.TableImageKey, NodeKind.Image, "", 1);
        Row(table, "News", "00000002", TreeEditorControl.ItemImageKey, NodeKind.None, "", 0, 0);
        Row(table, "Daily", "00000003", TreeEditorControl.DocumentImageKey, NodeKind.Text, "Read the news daily", 0, 0, 0);
        explorer.SetDataTable(table);
    }

    public void Dispose()
    {
        form.Dispose();
    }

    private static string S(int id)
    {
        return StringTable.GetString(id);
    }

    // The record table: one row per node, its place (level, index, path key, parent's) and its record's fields.
    internal static DataTable NewTable()
    {
        DataTable table = new DataTable();
        foreach (int id in new[] { 23806265, 23812666, 23806252, 23806240, 23807439, 23812608, 23812722, 23812700, 23812820, 23812684, 23812675, 23813046, 23813032, 23813027, 23813015 })
        {
            Type type = id == 23812666 || id == 23806252 || id == 23812608 || id == 23812722 ? typeof(int) : id == 23812820 ? typeof(bool) : typeof(string);
            table.Columns.Add(S(id), type);
        }
        return table;
    }

    private static string PathKey(int[] path)
    {
        return string.Join(AppConstants.AppConstant58, path.Select(i => i.ToString(AppConstants.AppConstant56)));
    }

    private static void Row(DataTable table, string title, string id, string image, NodeKind kind, string description, params int[] path)
    {
        int[] full = new[] { 0 }.Concat(path).ToArray();
        int[] parent = full.Take(full.Length - 1).ToArray();
        table.Rows.Add(title, path.Length, path.Last(), PathKey(full), id, path.Length - 1, parent.Last(), PathKey(parent), true, image,
            description, "", "", "", ((int)kind).ToString());
    }

    private TreeNode Node(string id)
    {
        return tree.FindNodeByKey(id);
    }

    [Fact]
    public void LoadsEveryLevel()
    {
        Assert.Equal("Daily", Node("00000003").Text);
        Assert.Equal("News", Node("00000003").Parent.Text);
    }
}
