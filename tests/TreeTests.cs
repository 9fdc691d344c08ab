using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The phrase tree as TreeToolWindow joins TreeEditorControl2 and DataTreeControl. Modal dialogs are answered from a timer.
public class TreeTests : IDisposable
{
    private readonly TreeToolWindow window = new TreeToolWindow();
    private readonly TreeEditorControl2 editor;
    private readonly DataTreeControl tree;
    private int committed;

    public TreeTests()
    {
        editor = (TreeEditorControl2)window.Controls[0];
        tree = editor.GetTree();
        window.AddCommittedHandler((s, e) => committed++);
        // Greetings (id 0) holds Hello (1) and Bye (2); Empty (3) is an empty folder.
        DataTable table = ColumnNames.CreateDataSet().Tables[AppConstants.PhraseTableName];
        Row(table, "Greetings", "00000000", "", DataTreeControl.GroupImageKey, 0);
        Row(table, "Hello", "00000001", "Hello, world", DataTreeControl.TableImageKey, 0, 0);
        Row(table, "Bye", "00000002", "Goodbye", DataTreeControl.TableImageKey, 0, 1);
        Row(table, "Empty", "00000003", "", DataTreeControl.GroupImageKey, 1);
        window.Data = table;
        window.Caption = string.Empty;
        window.Show();
    }

    public void Dispose()
    {
        Modal.Reset();
        window.Dispose();
    }

    private static string PathKey(int[] path)
    {
        return string.Join(AppConstants.IndexPathSeparator, path.Select(i => i.ToString(AppConstants.IdFormat)));
    }

    // A row for the node at path (indexes below the root), as DataTreeControl saves it.
    private static void Row(DataTable table, string title, string id, string content, string image, params int[] path)
    {
        int[] full = new[] { 0 }.Concat(path).ToArray();
        int[] parent = full.Take(full.Length - 1).ToArray();
        table.Rows.Add(title, path.Length, path.Last(), PathKey(full), id, content, path.Length - 1, parent.Last(), PathKey(parent), false, image);
    }

    private TreeNode Node(string id)
    {
        return tree.FindNodeByKey(id);
    }

    private static string Id(TreeNode node)
    {
        return TextPairHelper.GetFirstText(node.Tag);
    }

    private static string[] Texts(TreeNode node)
    {
        return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
    }

    private void Click(int buttonNameId)
    {
        editor.Controls[0].Controls.OfType<ToolStrip>().Single().Items[StringTable.GetString(buttonNameId)].PerformClick();
    }

    private static Control Find(Control parent, string name)
    {
        return parent.Controls.Find(name, true)[0];
    }

    private static void Press(Control form, string buttonText)
    {
        Control[] all = form.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).ToArray();
        all.OfType<Button>().First(b => b.Text == buttonText).PerformClick();
    }

    // Runs answer on the first visible form that matches, once it is open.
    private static void Answer(Func<Form, bool> match, Action<Form> answer)
    {
        Timer timer = Modal.Track(new Timer { Interval = 100 });
        timer.Tick += (s, e) =>
        {
            Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
            if (form != null)
            {
                timer.Dispose();
                answer(form);
            }
        };
        timer.Start();
    }

    private static void Answer<T>(Action<T> answer) where T : Form
    {
        Answer(f => f is T, f => answer((T)f));
    }

    private static void AnswerMessageBox(string button)
    {
        Answer(f => f.GetType().Name == "MessageBoxForm", f => Press(f, button));
    }

    private static void AnswerFileDialog(string path, string button)
    {
        Answer(f => f.GetType().Name == "DialogForm", f =>
        {
            Func<Control, Control[]> all = null;
            all = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x))).ToArray();
            all(f).Where(c => c.GetType() == typeof(ComboBox)).Last().Text = path;
            Press(f, button);
        });
    }

    private static void Ok(Form dialog)
    {
        ((Button)Find(dialog, "okButton")).PerformClick();
    }

    [Fact]
    public void AddsAFolderAndAPhraseUnderTheSelectionWithTheNextIds()
    {
        editor.SelectPath(string.Empty);
        Answer<EntryDialog>(d => { d.SetText("Fruit"); Ok(d); });
        Click(23806928);
        TreeNode folder = tree.GetLastSelectedNode();
        Answer<TextTransformDialog>(d => { d.SetOutputText("Apple"); d.SetInputText("An apple a day"); Ok(d); });
        Click(23806733);
        TreeNode phrase = tree.GetLastSelectedNode();

        Assert.Equal(new[] { "Greetings", "Empty", "Fruit" }, Texts(tree.GetRootNode()));
        Assert.Equal(new[] { "00000004", DataTreeControl.GroupImageKey }, new[] { Id(folder), folder.ImageKey });
        Assert.Same(folder, phrase.Parent);
        Assert.Equal(new[] { "Apple", "00000005", "An apple a day", DataTreeControl.TableImageKey },
            new[] { phrase.Text, Id(phrase), TextPairHelper.GetSecondText(phrase.Tag), phrase.ImageKey });
        Assert.Equal(2, committed);
    }

    [Fact]
    public void EnterOnAPhraseEditsItsLabelAndContent()
    {
        editor.SelectPath("00000001");
        string[] shown = null;
        Answer<TextTransformDialog>(d =>
        {
            shown = new[] { d.GetOutputText(), d.GetInputText() };
            d.SetOutputText("Hi");
            d.SetInputText("Hi there");
            Ok(d);
        });
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(window.NodeTree, new object[] { new KeyEventArgs(Keys.Enter) });

        Assert.Equal(new[] { "Hello", "Hello, world" }, shown);
        DataRow row = window.Data.Select(StringTable.GetString(23812849) + "00000001'")[0];
        Assert.Equal(new object[] { "Hi", "Hi there" }, new[] { row[StringTable.GetString(23806265)], row[StringTable.GetString(23819616)] });
        Assert.Equal(1, committed);
    }

    [Fact]
    public void RenamesTheSelectedFolderBetweenSelectedAndRefreshed()
    {
        editor.SelectPath("00000000");
        int selected = 0, refreshed = 0;
        window.AddSelectedHandler((s, e) => selected++);
        window.AddRefreshedHandler((s, e) => refreshed++);
        string shown = null;
        Answer<EntryDialog>(d => { shown = d.GetText(); d.SetText("Salutations"); Ok(d); });
        Click(23806816);

        Assert.Equal("Greetings", shown);
        Assert.Equal("Salutations", Node("00000000").Text);
        Assert.Equal(new[] { 1, 1 }, new[] { selected, refreshed });
        Assert.NotEqual(0, committed);
    }

    [Fact]
    public void InPlaceRenameOfAFolderIsCommittedAndF2OnTheRootKeepsTheMenu()
    {
        editor.SelectPath(string.Empty);
        tree.GetRootNode().BeginEdit();
        Assert.True(tree.ContextMenuStrip.Enabled);

        typeof(TreeView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(window.NodeTree, new object[] { new NodeLabelEditEventArgs(Node("00000000"), "Salutations") });
        Assert.Equal("Salutations", Node("00000000").Text);
        Assert.NotEqual(0, committed);
    }

    [Fact]
    public void DeletesOnlyWhenConfirmed()
    {
        editor.SelectPath("00000001");
        AnswerMessageBox("Cancel");
        Click(23806085);
        Assert.NotNull(Node("00000001"));

        editor.SelectPath("00000000");
        AnswerMessageBox("OK");
        Click(23806085);

        Assert.Equal(new[] { "Empty" }, Texts(tree.GetRootNode()));
        Assert.Single(window.Data.Rows);
        Assert.Equal(1, committed);
    }

    [Fact]
    public void CtrlDownAndMoveUpReorderAPhraseAmongItsSiblings()
    {
        editor.SelectPath("00000001");
        Message keyDown = Message.Create(window.NodeTree.Handle, 0x100, (IntPtr)Keys.Down, IntPtr.Zero);
        object[] args = { keyDown, Keys.Control | Keys.Down };
        bool handled = (bool)typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.NodeTree, args);
        Assert.True(handled);
        Assert.Equal(new[] { "Bye", "Hello" }, Texts(Node("00000000")));

        Click(23806006);

        Assert.Equal(new[] { "Hello", "Bye" }, Texts(Node("00000000")));
        Assert.Same(Node("00000001"), window.NodeTree.SelectedNode);
        Assert.Equal(2, committed);
    }

    [Fact]
    public void MoveToMovesTheCheckedChildrenIntoTheChosenFolderButNeverAFolderIntoItself()
    {
        editor.SelectPath("00000000");
        Answer<NodePickerDialog>(d =>
        {
            d.Controls.Find(StringTable.GetString(23810326), true).OfType<CheckableListView>().Single().Items[0].Checked = true;
            d.Controls.Find(StringTable.GetString(23807167), true).OfType<FolderTreeView>().Single().SelectByKey("00000003");
            Ok(d);
        });
        Click(23803323);
        Assert.Equal(new[] { "Hello" }, Texts(Node("00000003")));
        Assert.Equal(new[] { "Bye" }, Texts(Node("00000000")));

        editor.SelectPath(string.Empty);
        Answer<NodePickerDialog>(d =>
        {
            foreach (ListViewItem item in d.Controls.Find(StringTable.GetString(23810326), true).OfType<CheckableListView>().Single().Items)
            {
                item.Checked = true;
            }
            d.Controls.Find(StringTable.GetString(23807167), true).OfType<FolderTreeView>().Single().SelectByKey("00000003");
            Ok(d);
        });
        Click(23803323);

        Assert.Equal(new[] { "Empty" }, Texts(tree.GetRootNode()));
        Assert.Equal(new[] { "Hello", "Greetings" }, Texts(Node("00000003")));
        Assert.Equal(2, committed);
    }

    [Fact]
    public void ImportsTheChosenCsvColumnsAsPhrasesOfTheSelectedFolder()
    {
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
        File.WriteAllText(path, "Tea,\"Green, hot\"\nCoffee,Black\n");
        editor.SelectPath("00000003");
        int columns = 0;
        Answer<ImportDialog>(d =>
        {
            Find(d, "fileTextBox").Text = path;
            columns = ((ComboBox)Find(d, "titleComboBox")).Items.Count;
            Ok(d);
        });
        Click(23803372);
        File.Delete(path);

        Assert.Equal(2, columns);
        TreeNode[] phrases = Node("00000003").Nodes.Cast<TreeNode>().ToArray();
        Assert.Equal(new[] { "Tea", "00000004", "Green, hot", "Coffee", "00000005", "Black" },
            phrases.SelectMany(n => new[] { n.Text, Id(n), TextPairHelper.GetSecondText(n.Tag) }));
        Assert.All(phrases, n => Assert.Equal(DataTreeControl.TableImageKey, n.ImageKey));
        Assert.Equal(1, committed);
    }

    [Fact]
    public void ExportsTheSelectedFolderToAFileThatImportsAsACopyWithNewIds()
    {
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "phrases" + AppConstants.PhraseFileExtension);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        editor.SelectPath("00000000");
        AnswerFileDialog(path, "Save");
        Click(23803330);
        Assert.True(File.Exists(path));

        editor.SelectPath("00000003");
        AnswerFileDialog(path, "Open");
        Click(23803158);
        Directory.Delete(Path.GetDirectoryName(path), true);

        TreeNode copy = Node("00000003").Nodes[0];
        Assert.Equal(new[] { "Greetings", "Hello", "Bye" }, new[] { copy.Text }.Concat(Texts(copy)));
        Assert.Equal("Hello, world", TextPairHelper.GetSecondText(copy.Nodes[0].Tag));
        Assert.Equal(new[] { "00000004", "00000005", "00000006" }, new[] { copy, copy.Nodes[0], copy.Nodes[1] }.Select(Id));
        Assert.Equal(1, committed);
    }

    [Fact]
    public void CtrlDropCopiesAPhraseIntoAFolderWithAnIdOfItsOwn()
    {
        window.AutoExpand = true;
        TreeNode hello = Node("00000001");
        Rectangle target = Node("00000003").Bounds;
        Point at = window.NodeTree.PointToScreen(new Point(target.X + 2, target.Y + target.Height / 2));
        DragEventArgs drop = new DragEventArgs(new DataObject(hello), 8, at.X, at.Y, DragDropEffects.All, DragDropEffects.Copy);
        typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.NodeTree, new object[] { drop });

        TreeNode copy = Node("00000003").Nodes[0];
        Assert.Equal(new[] { "Hello", "00000004" }, new[] { copy.Text, Id(copy) });
        Assert.NotSame(hello.Tag, copy.Tag);
        Assert.Same(hello, Node("00000001"));
    }

    [Fact]
    public void ToolbarFollowsTheSelection()
    {
        ToolStripItemCollection items = editor.Controls[0].Controls.OfType<ToolStrip>().Single().Items;
        int[] buttons = { 23806928, 23806733, 23802991, 23806816, 23806085, 23803323, 23803372 };
        Func<bool[]> state = () => buttons.Select(id => items[StringTable.GetString(id)].Enabled).ToArray();

        editor.SelectPath(string.Empty);
        Assert.Equal(new[] { true, true, false, false, false, true, true }, state());
        editor.SelectPath("00000000");
        Assert.Equal(new[] { true, true, false, true, true, true, true }, state());
        editor.SelectPath("00000001");
        Assert.Equal(new[] { false, false, true, true, true, false, false }, state());
    }

    [Fact]
    public void WindowShowsTheRootTextSelectsByCaptionAndHidesOnClose()
    {
        window.SearchText = "Phrases";
        window.Caption = "00000002";
        window.AutoExpand = true;

        Assert.Equal("Phrases", window.NodeTree.Nodes[0].Text);
        Assert.Equal("Bye", window.NodeTree.SelectedNode.Text);
        Assert.Equal("00000002", window.Caption);
        Assert.True(window.AutoExpand);
        window.Close();
        Assert.False(window.Visible);
        Assert.False(window.IsDisposed);
    }

    [Fact]
    public void TableLoadsLevelByLevelWhateverTheRowOrderAndSavesTheSameRows()
    {
        DataTable saved = window.Data.Copy();
        DataTable shuffled = saved.Clone();
        foreach (int i in new[] { 2, 3, 1, 0 })
        {
            shuffled.ImportRow(saved.Rows[i]);
        }
        window.Data = shuffled;

        Assert.Equal(new[] { "Greetings", "Empty" }, Texts(tree.GetRootNode()));
        Assert.Equal(new[] { "Hello", "Bye" }, Texts(Node("00000000")));
        Assert.Equal("Goodbye", TextPairHelper.GetSecondText(Node("00000002").Tag));
        DataTable again = window.Data;
        Assert.Equal(saved.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)),
            again.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
    }

    [Fact]
    public void NextIdIsOneMoreThanTheHighestZeroPaddedId()
    {
        DataTable table = window.Data;
        table.Rows[0][StringTable.GetString(23807439)] = "00000010";

        Assert.Equal("00000011", AppUtilities.GetNextId(table, StringTable.GetString(23807439)));
        Assert.Equal("00000000", AppUtilities.GetNextId(table.Clone(), StringTable.GetString(23807439)));
    }

    [Fact]
    public void DialogsRefuseAnEmptyName()
    {
        using (EntryDialog entry = new EntryDialog())
        using (TextTransformDialog phrase = new TextTransformDialog())
        {
            entry.SetText(" ");
            phrase.SetInputText("content only");
            Assert.False(Find(entry, "okButton").Enabled);
            Assert.False(Find(phrase, "okButton").Enabled);
            entry.SetText("Name");
            phrase.SetOutputText("Label");
            Assert.True(Find(entry, "okButton").Enabled);
            Assert.True(Find(phrase, "okButton").Enabled);
        }
    }

    [Fact]
    public void TreeListControlListsThePhrasesAndCopiesOne()
    {
        using (TreeListControl list = new TreeListControl())
        {
            int copied = 0;
            window.Controls.Add(list);
            list.AddCopied((s, e) => copied++);
            list.SetSourceTree(window.NodeTree);
            list.ReloadItems();
            ListView items = list.GetItemList();
            Assert.Equal(new[] { "Greetings", "Hello", "Bye", "Empty" }, items.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal(new[] { 0, 1, 1, 0 }, items.Items.Cast<ListViewItem>().Select(i => i.IndentCount));

            items.Items[2].Selected = true;
            items.ContextMenuStrip.Items[0].PerformClick();

            Assert.Equal("Goodbye", Clipboard.GetText());
            Assert.Equal(1, copied);
        }
    }

    [Fact]
    public void NodeListViewListsThePhrasesAndCopiesOne()
    {
        using (NodeListView list = new NodeListView())
        {
            int chosen = 0;
            window.Controls.Add(list);
            list.AddItemChosen((s, e) => chosen++);
            list.SetSourceTree(window.NodeTree);
            list.RefreshItems();
            ListView items = list.GetItemList();
            Assert.Equal(new[] { "Greetings", "Hello", "Bye", "Empty" }, items.Items.Cast<ListViewItem>().Select(i => i.Text));

            items.Items[1].Selected = true;
            items.ContextMenuStrip.Items[0].PerformClick();

            Assert.Equal("Hello, world", Clipboard.GetText());
            Assert.Equal(1, chosen);
        }
    }
}
