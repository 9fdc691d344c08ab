using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The clipboard history as MainForm joins it: DetailSettings on an owner form records what is copied (X11 sends no
// clipboard message: the panel's poll hands the watcher one), keeps and bounds the list, and the palettes show it.
public class HistoryTests : IDisposable
{
    private readonly Form owner = new Form();
    private readonly DetailSettings settings = new DetailSettings();
    private readonly TreeView history;
    private int changes;

    public HistoryTests()
    {
        history = settings.GetHistoryPanel().GetTreeView();
        settings.SetOwnerForm(owner);
        settings.AddHistoryChangedHandler((s, e) => changes++);
        settings.SetPollInterval(100);
        settings.SetMaxHistoryCount(20);
        owner.Controls.Add(settings);
        owner.Show();
    }

    public void Dispose()
    {
        Modal.Reset();
        settings.SetMonitoringEnabled(false);
        owner.Dispose();
    }

    private static void Pump(Func<bool> until)
    {
        for (int i = 0; i < 100 && !until(); i++)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    // Lets the poll see the clipboard a few times.
    private static void Wait()
    {
        DateTime end = DateTime.Now.AddMilliseconds(500);
        Pump(() => end < DateTime.Now);
    }

    private string[] Texts()
    {
        return history.Nodes.Cast<TreeNode>().Select(n => ((RecordData)n.Tag).GetDescription()).ToArray();
    }

    private void Copy(string text)
    {
        Clipboard.SetText(text);
        Pump(() => history.Nodes.Count != 0 && ((RecordData)history.Nodes[0].Tag).GetDescription() == text);
    }

    [Fact]
    public void EachNewCopiedTextBecomesTheNewestEntry()
    {
        settings.SetMonitoringEnabled(true);
        Copy("first line\r\nsecond line");
        Copy("other");

        Assert.Equal(new[] { "other", "first line\r\nsecond line" }, Texts());
        Assert.Equal("first line", history.Nodes[1].Text);
        Assert.Equal(NodeKind.Text, ((RecordData)history.Nodes[0].Tag).GetKind());
        Assert.Equal(CategoryTreeControl.KindOneImageKey, history.Nodes[0].ImageKey);
        Assert.Equal(2, changes);
        // The same clipboard again is not new.
        Wait();
        Assert.Equal(2, history.Nodes.Count);
    }

    // The watcher's report of an image: Mono's X11 clipboard carries no image (its GetImage answers null), so the
    // report that the watcher would build on Windows is handed to the panel's handler as the watcher hands it.
    private void CopyImage(Bitmap image)
    {
        ClipboardData data = new ClipboardData();
        data.SetImage(image);
        data.SetKind(NodeKind.Image);
        typeof(DetailSettings).GetMethod("Watcher_ClipboardChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(settings, new object[] { this, data });
    }

    private static Bitmap Picture()
    {
        Bitmap image = new Bitmap(5, 3);
        image.SetPixel(2, 1, Color.Red);
        return image;
    }

    [Fact]
    public void ACopiedImageBecomesAnEntryWithItsPictureInBase64()
    {
        settings.SetMonitoringEnabled(true);
        CopyImage(Picture());

        RecordData record = (RecordData)history.Nodes[0].Tag;
        Assert.Equal("5 x 3", history.Nodes[0].Text);
        Assert.Equal(NodeKind.Image, record.GetKind());
        Assert.Equal(CategoryTreeControl.KindFourImageKey, history.Nodes[0].ImageKey);
        Assert.Equal("", record.GetDescription());
        using (Bitmap back = (Bitmap)AppUtilities.Base64ToImage(record.GetUrl()))
        {
            Assert.Equal(new Size(5, 3), back.Size);
            Assert.Equal(Color.Red.ToArgb(), back.GetPixel(2, 1).ToArgb());
        }
        // The same picture again is not new.
        CopyImage(Picture());
        Assert.Single(history.Nodes);
    }

    [Fact]
    public void OwnCopiesAndCopiesWhileStoppedAreNotRecorded()
    {
        Clipboard.SetText("before start");
        settings.SetMonitoringEnabled(true);
        Wait();
        settings.SetClipboardSuppressed(true);
        Clipboard.SetText("own copy");
        settings.SetClipboardSuppressed(false);
        Wait();
        settings.SetMonitoringEnabled(false);
        Clipboard.SetText("while stopped");
        Wait();
        settings.SetMonitoringEnabled(true);
        Wait();
        Assert.Empty(history.Nodes);

        Copy("after");
        Assert.Equal(new[] { "after" }, Texts());
    }

    // A copy by another X client, as Mono hands it over: for plain text it also answers RTF (the plain text) and HTML.
    private void OutsideCopy(string text)
    {
        using (Process xclip = Process.Start(new ProcessStartInfo("xclip", "-selection clipboard") { UseShellExecute = false, RedirectStandardInput = true }))
        {
            xclip.StandardInput.Write(text);
            xclip.StandardInput.Close();
            xclip.WaitForExit();
        }
        Pump(() => history.Nodes.Count != 0 && ((RecordData)history.Nodes[0].Tag).GetDescription() == text);
    }

    [Fact]
    public void AnotherProgramsMultiLineTextIsRecordedAsTextWithItsLineBreak()
    {
        settings.SetMonitoringEnabled(true);
        OutsideCopy("first line\nsecond line");

        RecordData record = (RecordData)history.Nodes[0].Tag;
        Assert.Equal("first line\nsecond line", record.GetDescription());
        Assert.Equal(NodeKind.Text, record.GetKind());
        Assert.Equal("", record.GetAuthor());
    }

    [Fact]
    public void AnotherProgramsCopyIsRecordedAfterTheProgramsOwnCopy()
    {
        settings.SetMonitoringEnabled(true);
        settings.SetClipboardSuppressed(true);
        Clipboard.SetText("own copy");
        settings.SetClipboardSuppressed(false);
        OutsideCopy("outside");

        Assert.Equal(new[] { "outside" }, Texts());
    }

    [Fact]
    public void TheMaximumCountDropsTheOldestEntries()
    {
        settings.SetMonitoringEnabled(true);
        Copy("one");
        Copy("two");
        Copy("three");
        settings.SetMaxHistoryCount(2);
        Assert.Equal(new[] { "three", "two" }, Texts());
        Assert.Equal(4, changes);

        Copy("four");
        Assert.Equal(new[] { "four", "three" }, Texts());
    }

    [Fact]
    public void HistorySavedAndLoadedKeepsItsEntries()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + AppConstants.HistoryFileExtension);
        settings.SetMonitoringEnabled(true);
        CopyImage(Picture());
        Copy("text\nmore");
        settings.SaveHistory(path);

        DetailSettings loaded = new DetailSettings();
        int loadedChanges = 0;
        loaded.AddHistoryChangedHandler((s, e) => loadedChanges++);
        loaded.SetMaxHistoryCount(20);
        loaded.LoadHistory(path);
        File.Delete(path);
        TreeNodeCollection nodes = loaded.GetHistoryPanel().GetTreeView().Nodes;
        Assert.Equal(new[] { "text", "5 x 3" }, nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal(history.Nodes.Cast<TreeNode>().Select(n => n.ImageKey), nodes.Cast<TreeNode>().Select(n => n.ImageKey));
        RecordData text = (RecordData)nodes[0].Tag, image = (RecordData)nodes[1].Tag;
        Assert.Equal("text\nmore", text.GetDescription());
        Assert.Equal(NodeKind.Text, text.GetKind());
        Assert.Equal(((RecordData)history.Nodes[1].Tag).GetUrl(), image.GetUrl());
        Assert.Equal(NodeKind.Image, image.GetKind());
        Assert.Equal(1, loadedChanges);

        // The table has the link library's record columns; a missing file leaves the history as it is.
        DataTable table = loaded.GetHistoryPanel().GetTable();
        Assert.Equal("text\nmore", table.Rows[0]["TABLEFILE"]);
        Assert.Equal(image.GetUrl(), table.Rows[1]["PARTCATEGORY"]);
        loaded.LoadHistory(path);
        Assert.Equal(2, nodes.Count);
    }

    [Fact]
    public void HistoryPaletteExpandsCopiesAnEntryAndStaysOpenWhenAutoShown()
    {
        settings.SetMonitoringEnabled(true);
        Copy("first line\r\nsecond line");
        Copy("other");
        settings.SetMonitoringEnabled(false);
        using (FloatingPanelForm panel = new FloatingPanelForm())
        {
            panel.SetTreeView(history);
            panel.SetTreeIndex(10);
            panel.SetAutoShow(true);
            panel.Show();
            Control toggle = panel.Controls.Find(StringTable.Get(23840852), true)[0];
            ListView list = ((EntryBrowserControl)panel.Controls.Find(StringTable.Get(23794330), true)[0]).ItemList();

            MiscUi.Raise(toggle, "OnClick", EventArgs.Empty);
            Assert.True(panel.IsExpanded());
            Assert.Equal(FloatingFormBase.ExpandedWidth, panel.Width);
            Assert.Equal(new[] { "other", "first line" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));

            list.Items[1].Selected = true;
            list.ContextMenuStrip.Items[0].PerformClick();
            Assert.Equal("first line\r\nsecond line", Clipboard.GetText());
            Assert.True(panel.IsExpanded());

            MiscUi.Raise(toggle, "OnClick", EventArgs.Empty);
            Assert.False(panel.IsExpanded());
            Assert.Equal(FloatingFormBase.CollapsedWidth, panel.Width);
        }
    }

    [Fact]
    public void SnippetPaletteExpandsCopiesAPhraseAndStaysOpenWhenAutoShown()
    {
        using (TreeToolWindow window = new TreeToolWindow())
        using (FloatingTreeForm palette = new FloatingTreeForm())
        {
            DataTable table = ColumnNames.CreateDataSet().Tables[AppConstants.PhraseTableName];
            table.Rows.Add("Hello", 1, 0, "00000000-00000000", "00000001", "Hello, world", 0, 0, "00000000", false, DataTreeControl.TableImageKey);
            table.Rows.Add("Bye", 1, 1, "00000000-00000001", "00000002", "Goodbye", 0, 0, "00000000", false, DataTreeControl.TableImageKey);
            window.Data = table;
            palette.SetTreeView(window.NodeTree);
            palette.SetAutoShow(true);
            palette.Show();
            Control toggle = palette.Controls.Find("toggleLabel", true)[0];
            ListView list = ((TreeListControl)palette.Controls.Find("treeList", true)[0]).GetItemList();

            MiscUi.Raise(toggle, "OnClick", EventArgs.Empty);
            Assert.True(palette.IsExpanded());
            Assert.Equal(FloatingFormBase.ExpandedWidth, palette.Width);
            Assert.Equal(new[] { "Hello", "Bye" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));

            list.Items[1].Selected = true;
            list.ContextMenuStrip.Items[StringTable.GetString(23820259)].PerformClick();
            Assert.Equal("Goodbye", Clipboard.GetText());
            Assert.True(palette.IsExpanded());

            MiscUi.Raise(toggle, "OnClick", EventArgs.Empty);
            Assert.False(palette.IsExpanded());
            Assert.Equal(FloatingFormBase.CollapsedWidth, palette.Width);
        }
    }

    [Fact]
    public void PasteCommandImportsCheckedEntriesIntoTheChosenLibraryFolder()
    {
        Modal.Guard();
        DataTable links = LinkTests.NewTable();
        links.Rows.Add("Web", 1, 0, "00000000-00000000", "00000001", 0, 0, "00000000", true, TreeEditorControl.GroupImageKey, "", "", "", "", "0");
        settings.SetTable(links);
        settings.SetMonitoringEnabled(true);
        CopyImage(Picture());
        Copy("pasted text");

        string[] offered = null;
        Modal.Answer<DataSelectionForm>(wizard =>
        {
            TreeView entries = Modal.All(wizard).OfType<Man.Windows.Tools.DataListTreeView>().Single();
            offered = entries.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
            entries.Nodes[0].Checked = entries.Nodes[1].Checked = true;
            Modal.Click(wizard, "次へ(&N)>");
            CategoryTreeControl folders = Modal.All(wizard).OfType<CategoryTreeControl>().Single();
            folders.GetTreeView().SelectedNode = folders.GetRootNode().Nodes[0];
            Modal.Click(wizard, "適用(&A)");
        });
        history.ContextMenuStrip.Items[0].PerformClick();

        Assert.Equal(new[] { "pasted text", "5 x 3" }, offered);
        TreeNode web = settings.GetLinkEditor().GetTreeControl().FindNodeByKey("00000001");
        Assert.Equal(new[] { "pasted text", "5 x 3" }, web.Nodes.Cast<TreeNode>().Select(n => n.Text));
        Assert.Equal("pasted text", ((RecordData)web.Nodes[0].Tag).GetDescription());
        Assert.Equal(((RecordData)history.Nodes[1].Tag).GetUrl(), ((RecordData)web.Nodes[1].Tag).GetUrl());
    }

    // What MainForm keeps in its layout and content files: the splitters, the tab, and the library's table, root text,
    // selected folder and expansion (as the tree window's trio).
    [Fact]
    public void LayoutAndLibraryStateComeBackAsMainFormRestoresThem()
    {
        DataTable links = LinkTests.NewTable();
        links.Rows.Add("Web", 1, 0, "00000000-00000000", "00000001", 0, 0, "00000000", false, TreeEditorControl.GroupImageKey, "", "", "", "", "0");
        settings.SetTable(links);
        settings.SetPrimaryCaption("My links");
        settings.SetSecondaryCaption("00000001");
        settings.SetStatusBarVisible(true);
        settings.SetPrimarySplitterDistance(150);
        settings.SetSecondarySplitterDistance(170);
        settings.SetSelectedTabIndex(1);
        settings.RefreshLayout();

        TreeView library = settings.GetLinkEditor().GetTreeView();
        Assert.Equal("My links", library.Nodes[0].Text);
        Assert.Equal("Web", library.SelectedNode.Text);
        Assert.True(library.Nodes[0].IsExpanded);
        Assert.Equal(new object[] { "My links", "00000001", true, 150, 170, 1 }, new object[] { settings.GetPrimaryCaption(),
            settings.GetSecondaryCaption(), settings.GetStatusBarVisible(), settings.GetPrimarySplitterDistance(),
            settings.GetSecondarySplitterDistance(), settings.GetSelectedTabIndex() });
        Assert.Equal("Web", settings.GetTable().Rows[0][StringTable.GetString(23806265)]);
    }
}
