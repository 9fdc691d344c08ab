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
[Collection("Desktop")]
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
        Row(table, "Web", "00000001", TreeEditorControl.GroupImageKey, NodeKind.None, "", 0);
        Row(table, "Logo", "00000004", TreeEditorControl.TableImageKey, NodeKind.Image, "", 1);
        Row(table, "News", "00000002", TreeEditorControl.GroupImageKey, NodeKind.None, "", 0, 0);
        Row(table, "Daily", "00000003", TreeEditorControl.DocumentImageKey, NodeKind.Text, "Read the news daily", 0, 0, 0);
        explorer.SetDataTable(table);
    }

    public void Dispose()
    {
        Modal.Reset();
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
        return string.Join(AppConstants.IndexPathSeparator, path.Select(i => i.ToString(AppConstants.IdFormat)));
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

    private NodeViewerPanel Viewer
    {
        get { return (NodeViewerPanel)explorer.Controls.Find("infoPanel", true)[0]; }
    }

    private T Part<T>(string name) where T : Control
    {
        return (T)Viewer.Controls.Find(name, true)[0];
    }

    private string[] Tabs()
    {
        return Part<TabControl>("tabControl").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();
    }

    private void Tool(string name)
    {
        ((ToolStrip)explorer.Controls.Find("toolStrip", true)[0]).Items[name].PerformClick();
    }

    private void Select(string id)
    {
        tree.GetTree().SelectedNode = id.Length == 0 ? tree.GetRootNode() : Node(id);
    }

    private static string[] Texts(TreeNode node)
    {
        return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
    }

    private static void Ok(Form dialog)
    {
        ((Button)dialog.Controls.Find("okButton", true)[0]).PerformClick();
    }

    private static RecordData Record(TreeNode node)
    {
        return (RecordData)node.Tag;
    }

    [Fact]
    public void AddsAFolderThenAnItemWithItsAddressUnderIt()
    {
        Select("");
        Modal.Answer<EntryDialog>(d => { d.SetText("Mail"); Ok(d); });
        Tool("toolButtonAddGroup");
        TreeNode folder = tree.GetTree().SelectedNode;
        Modal.Answer<InputDialog>(d =>
        {
            d.Controls.Find("nameTextBox", true)[0].Text = "Search";
            d.Controls.Find("portalTextBox", true)[0].Text = "https://example.com/";
            Ok(d);
        });
        Tool("toolButtonAddItem");
        TreeNode item = tree.GetTree().SelectedNode;

        Assert.Equal(new[] { "Web", "Logo", "Mail" }, Texts(tree.GetRootNode()));
        Assert.Equal(new[] { "00000005", TreeEditorControl.GroupImageKey }, new[] { Record(folder).GetName(), folder.ImageKey });
        Assert.Same(folder, item.Parent);
        Assert.Equal(new[] { "Search", "00000006", "https://example.com/", TreeEditorControl.DocumentImageKey },
            new[] { item.Text, Record(item).GetName(), Record(item).GetDescription(), item.ImageKey });
        Assert.Equal(NodeKind.Text, Record(item).GetKind());
    }

    [Fact]
    public void RenamesTheSelectedNodeInTheDialog()
    {
        Select("00000002");
        string shown = null;
        Modal.Answer<EntryDialog>(d => { shown = d.GetText(); d.SetText("Headlines"); Ok(d); });
        Tool("toolButtonRename");

        Assert.Equal("News", shown);
        Assert.Equal("Headlines", Node("00000002").Text);
    }

    [Fact]
    public void DeletesANestedNodeOnlyWhenConfirmed()
    {
        Select("00000003");
        Modal.Confirm("Cancel");
        Tool("toolButtonDelete");
        Assert.NotNull(Node("00000003"));

        Modal.Confirm("OK");
        Tool("toolButtonDelete");
        Assert.Null(Node("00000003"));
        Assert.Empty(Node("00000002").Nodes);
    }

    [Fact]
    public void MovesANodeUpAndDownAmongItsSiblings()
    {
        Select("00000004");
        Tool("toolButtonMoveUp");
        Assert.Equal(new[] { "Logo", "Web" }, Texts(tree.GetRootNode()));
        Tool("toolButtonMoveUp");
        Assert.Equal(new[] { "Logo", "Web" }, Texts(tree.GetRootNode()));
        Tool("toolButtonMoveDown");
        Assert.Equal(new[] { "Web", "Logo" }, Texts(tree.GetRootNode()));
        Assert.Same(Node("00000004"), tree.GetTree().SelectedNode);
    }

    [Fact]
    public void SavesTheTableLevelByLevelAndLoadsItBack()
    {
        Select("00000004");
        Tool("toolButtonMoveUp");
        DataTable saved = explorer.GetDataTable();

        DataRow daily = saved.Select(S(23812849) + "00000003'")[0];
        Assert.Equal(new object[] { "Daily", 3, 0, "00000000-00000001-00000000-00000000", "00000000-00000001-00000000", "Read the news daily", "1" },
            new[] { 23806265, 23812666, 23806252, 23806240, 23812700, 23812675, 23813015 }.Select(id => daily[S(id)]).ToArray());
        Assert.Equal(4, saved.Rows.Count);

        using (ExplorerControl other = new ExplorerControl())
        {
            other.SetDataTable(saved.Copy());
            TreeNode root = other.GetTreeControl().GetRootNode();
            Assert.Equal(new[] { "Logo", "Web" }, Texts(root));
            TreeNode loaded = other.GetTreeControl().FindNodeByKey("00000003");
            Assert.Equal(new[] { "Daily", "News", "Web" }, new[] { loaded.Text, loaded.Parent.Text, loaded.Parent.Parent.Text });
            Assert.Equal(NodeKind.Text, Record(loaded).GetKind());
            Assert.True(loaded.Parent.IsExpanded);
        }
    }

    [Fact]
    public void ImportsRecordsUnderTheChosenFolder()
    {
        Select("00000004");
        RecordData note = new RecordData();
        note.SetTitle("Pasted");
        note.SetDescription("pasted text");
        note.SetKind(NodeKind.Text);
        RecordData picture = new RecordData();
        picture.SetTitle("");
        picture.SetUrl(AppUtilities.ImageToBase64(new Bitmap(3, 2)));
        picture.SetKind(NodeKind.Image);
        explorer.ImportNodes("00000002", new[] { note, picture });

        TreeNode folder = Node("00000002");
        Assert.Equal(3, folder.Nodes.Count);
        TreeNode first = folder.Nodes[1], second = folder.Nodes[2];
        Assert.Equal(new[] { "Pasted", "pasted text", TreeEditorControl.DocumentImageKey }, new[] { first.Text, Record(first).GetDescription(), first.ImageKey });
        Assert.Equal(new[] { "00000005", "00000006" }, new[] { Record(first).GetName(), Record(second).GetName() });
        Assert.Equal(TreeEditorControl.TableImageKey, second.ImageKey);
        Assert.Equal(S(23807294) + Resource1._291_00066, second.Text);
        Assert.Same(folder, tree.GetTree().SelectedNode);
    }

    private TreeNode AddRecord(string title, NodeKind kind, string description, string author, string location, string url)
    {
        Select("00000001");
        tree.AddItemAndSelect(title, description, author, location, url, kind, false);
        return Node("00000001").Nodes.Cast<TreeNode>().Last();
    }

    [Fact]
    public void ShowsEachRecordKindInItsTabsAndAFoldersChildren()
    {
        string rtf;
        using (RichTextBox box = new RichTextBox { Text = "drawn" }) rtf = box.Rtf;
        TreeNode artwork = AddRecord("Art", NodeKind.Rtf, "art note", rtf, "", "");
        TreeNode page = AddRecord("Page", NodeKind.Html, "", "", "<html><body>hi</body></html>", "");

        Select("00000003");
        Assert.Equal(new[] { "Note" }, Tabs());
        Assert.Equal("Read the news daily", Part<TextEditor>("noteEditor").GetEditorBox().Text);

        tree.GetTree().SelectedNode = artwork;
        Assert.Equal(new[] { "Artwork", "Note" }, Tabs());
        Assert.Equal("drawn", Part<RichTextEditor2>("artworkEditor").GetEditor().Text.TrimEnd('\n'));

        tree.GetTree().SelectedNode = page;
        Assert.Equal(new[] { "Comment", "Comment Source", "Note" }, Tabs());
        Assert.Equal("<html><body>hi</body></html>", Part<TextEditor>("commentEditor").GetEditorBox().Text);

        Record(Node("00000004")).SetUrl(AppUtilities.ImageToBase64(new Bitmap(5, 3)));
        Select("00000004");
        Assert.Equal(new[] { "Image", "Note" }, Tabs());
        PictureBox picture = (PictureBox)Part<PictureFramePanel>("imagePanel").Controls.Find("pictureBox", true)[0];
        Assert.Equal(new Size(5, 3), picture.Image.Size);
        Part<PictureFramePanel>("imagePanel").ContextMenuStrip.Items["menuItem_ChangeSize"].PerformClick();
        Assert.Equal(new[] { picture.Parent.ClientSize, picture.Parent.ClientSize }, new[] { picture.Size, picture.ClientSize });
        Part<PictureFramePanel>("imagePanel").ContextMenuStrip.Items["menuItem_ChangeSize"].PerformClick();
        Assert.Equal(new Size(5, 3), picture.Size);

        Select("00000001");
        Assert.Equal(new[] { "Web" }, Tabs());
        Assert.Equal(new[] { "News", "Art", "Page" }, Part<ListView>("childListView").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
    }

    [Fact]
    public void AnRtfRecordKeepsItsFormattingOnItsFirstDisplay()
    {
        string rtf;
        using (RichTextBox box = new RichTextBox { Text = "plain bold" })
        {
            box.Select(6, 4);
            box.SelectionFont = new Font(box.Font, FontStyle.Bold);
            rtf = box.Rtf;
        }
        tree.GetTree().SelectedNode = AddRecord("Art", NodeKind.Rtf, "", rtf, "", "");

        using (RichTextBox saved = new RichTextBox { Rtf = Part<RichTextEditor2>("artworkEditor").GetEditor().Rtf })
        {
            saved.Select(6, 4);
            Assert.True(saved.SelectionFont.Bold);
        }
    }

    [Fact]
    public void FindsNextAndPreviousInTheNoteIgnoringCaseAndWrapping()
    {
        Record(Node("00000003")).SetDescription("one Two three two");
        Select("00000003");
        ToolStrip bar = Part<ToolStrip>("searchToolStrip");
        RichTextBox note = Part<TextEditor>("noteEditor").GetEditorBox();
        bar.Items["searchTextBox"].Text = "two";

        bar.Items["findNextButton"].PerformClick();
        Assert.Equal(4, note.SelectionStart);
        bar.Items["findNextButton"].PerformClick();
        Assert.Equal(14, note.SelectionStart);
        bar.Items["findNextButton"].PerformClick();
        Assert.Equal(4, note.SelectionStart);
        bar.Items["findPreviousButton"].PerformClick();
        Assert.Equal(14, note.SelectionStart);
        bar.Items["findPreviousButton"].PerformClick();
        Assert.Equal(new[] { 4, 3 }, new[] { note.SelectionStart, note.SelectionLength });
    }

    [Fact]
    public void AnEditInTheNoteDialogIsWrittenBackIntoTheRecord()
    {
        Select("00000003");
        TextEditor note = Part<TextEditor>("noteEditor");
        int started = 0, completed = 0;
        explorer.AddOperationStartingHandler((o, e) => started++);
        explorer.AddOperationCompletedHandler((o, e) => completed++);
        string shown = null;
        Modal.Answer<MainForm2>(d => { shown = d.GetEditorText(); d.SetEditorText("Read it weekly"); Ok(d); });
        note.ContextMenuStrip.Items["saveMenuItem"].PerformClick();

        Assert.Equal("Read the news daily", shown);
        Assert.Equal("Read it weekly", Record(Node("00000003")).GetDescription());
        Assert.Equal("Read it weekly", note.GetEditorBox().Text);
        Assert.Equal(new[] { 1, 1 }, new[] { started, completed });
        Assert.Equal("Read it weekly", explorer.GetDataTable().Select(S(23812849) + "00000003'")[0][S(23812675)]);
    }

    // Types the path into the file dialog the next click opens and presses its button.
    internal static void AnswerFileDialog(string path, string button)
    {
        Modal.Answer(f => f.GetType().Name == "DialogForm", f =>
        {
            Modal.All(f).Where(c => c.GetType() == typeof(ComboBox)).Last().Text = path;
            Modal.Click(f, button);
        });
    }

    [Fact]
    public void SavesTheNoteTheHtmlSourceAndTheImageOverFormerFiles()
    {
        string dir = Path.Combine(Path.GetTempPath(), "links-save");
        Directory.CreateDirectory(dir);
        string text = Path.Combine(dir, "note.txt"), html = Path.Combine(dir, "page.html"), png = Path.Combine(dir, "logo.png");
        File.WriteAllText(text, "an older and longer note");
        File.WriteAllText(html, "older");
        File.Delete(png);
        int completed = 0;
        explorer.AddOperationCompletedHandler((o, e) => completed++);

        Record(Node("00000003")).SetDescription("日本語のメモ");
        Select("00000003");
        AnswerFileDialog(text, "Save");
        Modal.Confirm("OK");
        Part<TextEditor>("noteEditor").ContextMenuStrip.Items["saveAsMenuItem"].PerformClick();
        Assert.Equal("日本語のメモ", File.ReadAllText(text, System.Text.Encoding.GetEncoding(932)));

        tree.GetTree().SelectedNode = AddRecord("Page", NodeKind.Html, "", "", "<p>hi</p>", "");
        AnswerFileDialog(html, "Save");
        Modal.Confirm("OK");
        Part<TextEditor>("commentEditor").ContextMenuStrip.Items["saveAsMenuItem"].PerformClick();
        Assert.Equal("<p>hi</p>", File.ReadAllText(html, System.Text.Encoding.GetEncoding(932)));

        Record(Node("00000004")).SetUrl(AppUtilities.ImageToBase64(new Bitmap(5, 3)));
        Select("00000004");
        AnswerFileDialog(png, "Save");
        Part<PictureFramePanel>("imagePanel").ContextMenuStrip.Items["menuItem_SaveAs"].PerformClick();
        using (Image saved = Image.FromFile(png)) Assert.Equal(new Size(5, 3), saved.Size);
        Assert.Equal(3, completed);
    }

    [Fact]
    public void CopiesAnItemsTextOrImageToTheClipboardAndSendsOnRequest()
    {
        int sent = 0;
        explorer.AddContentChangedHandler((o, e) => sent++);
        ToolStripMenuItem copyText = (ToolStripMenuItem)tree.ContextMenuStrip.Items["mnuCopyText"];
        ToolStripMenuItem copyImage = (ToolStripMenuItem)tree.ContextMenuStrip.Items["mnuCopyImage"];

        Select("00000003");
        copyText.DropDownItems["mnuCopyTextAndSend"].PerformClick();
        Assert.Equal("Read the news daily", Clipboard.GetText());
        Assert.Equal(1, sent);

        Record(Node("00000004")).SetUrl(AppUtilities.ImageToBase64(new Bitmap(5, 3)));
        Select("00000004");
        Assert.False(Clipboard.ContainsImage());
        copyImage.DropDownItems["mnuCopyImageToClipboard"].PerformClick();
        Assert.True(Clipboard.ContainsImage());
        Assert.Equal(1, sent);
    }

    // The screen point in the middle of a node's text.
    private Point Middle(TreeNode node)
    {
        node.EnsureVisible();
        Application.DoEvents();
        Rectangle bounds = node.Bounds;
        return tree.GetTree().PointToScreen(new Point(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2));
    }

    [Fact]
    public void RightClickedNodeIsTheOneItsMenuCopies()
    {
        Node("00000002").Expand();
        Select("00000001");
        Point at = Middle(Node("00000003"));
        Desktop.Run("xdotool", "mousemove --sync " + at.X + " " + at.Y + " click 3");
        Desktop.Pump(() => tree.ContextMenuStrip.Visible);
        ToolStripMenuItem copyText = (ToolStripMenuItem)tree.ContextMenuStrip.Items["mnuCopyText"];
        bool offered = copyText.Enabled;
        copyText.DropDownItems["mnuCopyTextToClipboard"].PerformClick();
        tree.ContextMenuStrip.Close();

        Assert.True(offered);
        Assert.Equal("Read the news daily", Clipboard.GetText());
    }

    // Drags node over the tree's node target (null: the empty area below the nodes) and drops it there, as the TreeView's drag events do.
    private void Drop(TreeNode node, TreeNode target)
    {
        TreeView view = tree.GetTree();
        Point at = target == null ? view.PointToScreen(new Point(5, view.ClientSize.Height - 5)) : Middle(target);
        DragEventArgs e = new DragEventArgs(new DataObject(node), 0, at.X, at.Y, DragDropEffects.All, DragDropEffects.None);
        foreach (string name in new[] { "OnDragEnter", "OnDragOver", "OnDragDrop" })
        {
            typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { e });
        }
    }

    [Fact]
    public void DroppingANodeOnAFolderPutsItThereAndAContentEntryIsAddedAsANewItem()
    {
        Node("00000001").Expand();
        Node("00000002").Expand();
        Drop(Node("00000004"), Node("00000002"));
        Assert.Equal(new[] { "Daily", "Logo" }, Texts(Node("00000002")));
        Assert.Same(Node("00000002").Nodes[1], tree.GetTree().SelectedNode);

        Man.Windows.Tools.DataListTreeView list = new Man.Windows.Tools.DataListTreeView();
        RecordData copied = new RecordData();
        copied.SetDescription("copied text");
        copied.SetKind(NodeKind.Text);
        TreeNode entry = list.Nodes.Add("Clip");
        entry.Tag = copied;
        Drop(entry, Node("00000001"));
        TreeNode added = Node("00000001").Nodes[1];
        Assert.Equal(new[] { "Clip", "copied text", "00000005" }, new[] { added.Text, Record(added).GetDescription(), Record(added).GetName() });
        Assert.NotSame(copied, added.Tag);
    }

    [Fact]
    public void DroppingANodeOnTheEmptyAreaLeavesItWhereItWas()
    {
        Drop(Node("00000004"), null);
        Assert.Equal(new[] { "Web", "Logo" }, Texts(tree.GetRootNode()));
    }

    [Fact]
    public void RecordViewerShowsARecordRaisesItsEventsAndHidesOnClose()
    {
        RecordData record = new RecordData();
        record.SetTitle("Daily");
        record.SetDescription("Read the news daily");
        record.SetLocation("<b>news</b>");
        record.SetKind(NodeKind.Html);
        using (RecordViewerForm viewer = new RecordViewerForm())
        {
            int suspended = 0, resumed = 0, restored = 0;
            viewer.AddSuspendHandler((o, e) => suspended++);
            viewer.AddResumeHandler((o, e) => resumed++);
            viewer.AddRestoreFocusHandler((o, e) => restored++);
            viewer.ShowRecord(record);
            viewer.Show();
            TabControl tabs = (TabControl)viewer.Controls.Find("tabControl", true)[0];
            TextEditor note = (TextEditor)viewer.Controls.Find("noteEditor", true)[0];
            Assert.Equal(new[] { "Comment", "Comment Source", "Note" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray());
            Assert.Equal("<b>news</b>", ((TextEditor)viewer.Controls.Find("commentEditor", true)[0]).GetEditorBox().Text);

            Modal.Answer<MainForm2>(d => { d.SetEditorText("Read it weekly"); Ok(d); });
            note.ContextMenuStrip.Items["saveMenuItem"].PerformClick();
            Assert.Equal("Read it weekly", record.GetDescription());
            Assert.Equal(new[] { 1, 1, 0 }, new[] { suspended, resumed, restored });

            note.GetEditorBox().SelectAll();
            note.ContextMenuStrip.Items["pasteTextMenuItem"].PerformClick();
            Assert.Equal("Read it weekly", Clipboard.GetText());
            Assert.Equal(1, restored);

            viewer.Close();
            Assert.False(viewer.Visible);
            Assert.False(viewer.IsDisposed);
        }
    }

    private static ToolStripMenuItem MenuItem(MainForm2 dialog, int menuNameId, int itemNameId)
    {
        MenuStrip strip = Modal.All(dialog).OfType<MenuStrip>().Single();
        return (ToolStripMenuItem)((ToolStripMenuItem)strip.Items[S(menuNameId)]).DropDownItems[S(itemNameId)];
    }

    [Fact]
    public void NoteDialogOpensAndSavesAShiftJisTextFile()
    {
        string path = Path.Combine(Path.GetTempPath(), "links-note.txt");
        File.WriteAllText(path, "開いたメモ\r\n二行目", System.Text.Encoding.GetEncoding(932));
        using (MainForm2 dialog = new MainForm2())
        {
            dialog.Show();
            AnswerFileDialog(path, "Open");
            MenuItem(dialog, 23841274, 23841232).PerformClick();
            Assert.Equal("開いたメモ\r\n二行目", dialog.GetEditorText());

            dialog.SetEditorText("保存したメモ");
            AnswerFileDialog(path, "Save");
            Modal.Confirm("OK");
            MenuItem(dialog, 23841274, 23820242).PerformClick();
            Assert.Equal("保存したメモ", File.ReadAllText(path, System.Text.Encoding.GetEncoding(932)));
        }
    }

    [Fact]
    public void NoteDialogInsertsAPhraseFromTheTreeWindowAndAHistoryTextAtTheCaret()
    {
        using (TreeToolWindow window = new TreeToolWindow())
        using (DetailSettings settings = new DetailSettings())
        using (MainForm2 dialog = new MainForm2())
        {
            DataTable phrases = ColumnNames.CreateDataSet().Tables[AppConstants.PhraseTableName];
            phrases.Rows.Add("Greetings", 1, 0, "00000000-00000000", "00000000", "", 0, 0, "00000000", false, DataTreeControl.GroupImageKey);
            phrases.Rows.Add("Hello", 2, 0, "00000000-00000000-00000000", "00000001", "Hello, world", 1, 0, "00000000-00000000", false, DataTreeControl.TableImageKey);
            window.Data = phrases;
            TreeView history = settings.GetHistoryPanel().GetTreeView();
            history.ImageList = new ImageList();
            RecordData copied = new RecordData();
            copied.SetDescription("copied before");
            history.Nodes.Add("copied before").Tag = copied;
            dialog.SetTreeSource(window);
            dialog.SetMaxItems(10);
            dialog.SetTextLimit(20);
            dialog.Show();
            dialog.SetEditorText("[] ()");
            UndoTextBox editor = Modal.All(dialog).OfType<UndoTextBox>().Single();

            editor.Select(1, 0);
            ToolStripMenuItem list = MenuItem(dialog, 23841044, 23841136);
            list.ShowDropDown();
            ToolStripMenuItem folder = (ToolStripMenuItem)list.DropDownItems[0];
            folder.ShowDropDown();
            folder.DropDownItems[0].PerformClick();
            folder.HideDropDown();
            list.HideDropDown();
            Assert.Equal("[Hello, world] ()", dialog.GetEditorText());

            dialog.SetProjectState(settings);
            editor.Select(16, 0);
            ToolStripMenuItem chart = MenuItem(dialog, 23841044, 23841094);
            chart.ShowDropDown();
            chart.DropDownItems[0].PerformClick();
            chart.HideDropDown();
            Assert.Equal("[Hello, world] (copied before)", dialog.GetEditorText());
        }
    }

    // The paste wizard over the explorer's table and a clipboard history of two entries (a text and an image).
    private DataSelectionForm NewWizard()
    {
        DataTable history = new DataTable();
        foreach (int id in new[] { 23806240, 23806265, 23812684, 23813015, 23812675, 23813046, 23813032, 23813027 })
        {
            history.Columns.Add(S(id), typeof(string));
        }
        history.Rows.Add("00000000", "First clip", "", ((int)NodeKind.Text).ToString(), "first text", "", "", "");
        history.Rows.Add("00000001", "Second clip", "", ((int)NodeKind.Image).ToString(), "", "", "", AppUtilities.ImageToBase64(new Bitmap(2, 2)));
        DataSelectionForm wizard = new DataSelectionForm();
        wizard.SetPrimaryTable(explorer.GetDataTable());
        wizard.SetSecondaryTable(history);
        wizard.Show();
        return wizard;
    }

    private static TreeView ContentList(DataSelectionForm wizard)
    {
        return Modal.All(wizard).OfType<Man.Windows.Tools.DataListTreeView>().Single();
    }

    private static CategoryTreeControl FolderPicker(DataSelectionForm wizard)
    {
        return Modal.All(wizard).OfType<CategoryTreeControl>().Single();
    }

    [Fact]
    public void PasteWizardHandsTheCheckedEntriesAndTheChosenFolderToImportNodes()
    {
        using (DataSelectionForm wizard = NewWizard())
        {
            ContentList(wizard).Nodes[0].Checked = true;
            ContentList(wizard).Nodes[1].Checked = true;
            Modal.Click(wizard, "次へ(&N)>");
            Assert.Equal(2, wizard.GetCurrentStep());
            TreeNode root = FolderPicker(wizard).GetRootNode();
            Assert.Equal(new[] { "Web" }, Texts(root));
            Assert.Equal(new[] { "News" }, Texts(root.Nodes[0]));
            FolderPicker(wizard).GetTreeView().SelectedNode = root.Nodes[0].Nodes[0];
            Modal.Click(wizard, "適用(&A)");

            Assert.Equal(DialogResult.OK, wizard.DialogResult);
            Assert.Equal("00000002", wizard.GetSelectedKey());
            explorer.ImportNodes(wizard.GetSelectedKey(), wizard.GetCheckedItems());
        }
        TreeNode[] added = Node("00000002").Nodes.Cast<TreeNode>().Skip(1).ToArray();
        Assert.Equal(new[] { "First clip", "Second clip" }, added.Select(n => n.Text).ToArray());
        Assert.Equal("first text", Record(added[0]).GetDescription());
        Assert.Equal(new[] { TreeEditorControl.DocumentImageKey, TreeEditorControl.TableImageKey }, added.Select(n => n.ImageKey).ToArray());
        Assert.Equal(new Size(2, 2), AppUtilities.Base64ToImage(Record(added[1]).GetUrl()).Size);
    }

    [Fact]
    public void PasteWizardRefusesNextWithoutACheckedEntryAndFinishWithoutAFolder()
    {
        using (DataSelectionForm wizard = NewWizard())
        {
            Modal.Click(wizard, "次へ(&N)>");
            Assert.Equal(1, wizard.GetCurrentStep());

            ContentList(wizard).Nodes[1].Checked = true;
            Modal.Click(wizard, "次へ(&N)>");
            FolderPicker(wizard).GetTreeView().SelectedNode = null;
            Modal.Click(wizard, "適用(&A)");
            Assert.True(wizard.Visible);
            Assert.Null(wizard.GetSelectedKey());
        }
    }

    [Fact]
    public void KeepsTheRootTextTheSelectedPathAndTheRootsExpansion()
    {
        explorer.SetSelectedNodeText("Links");
        explorer.SetNodeExpanded(true);
        explorer.SetSelectedPath("00000003");

        Assert.Equal("Links", tree.GetRootNode().Text);
        Assert.Equal(new[] { "Links", "00000003" }, new[] { explorer.GetSelectedNodeText(), explorer.GetSelectedPath() });
        Assert.True(explorer.GetNodeExpanded());
        Assert.Equal(new[] { "Note" }, Tabs());
        explorer.SetNodeExpanded(false);
        Assert.False(tree.GetRootNode().IsExpanded);
    }
}
