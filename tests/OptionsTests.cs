using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static Desktop;

// Options as MainForm runs them: the owner hands its options row and target-application table to OptionsForm,
// which opens ActiveWindowForm; the docked palette and DetailsPanel as MainForm and the process watcher drive them.
[Collection("Desktop")]
public class OptionsTests
{
    private readonly DataSet settings = SettingsData.CreateDefaultSettings();
    private readonly BaseDialog owner = new BaseDialog();

    public OptionsTests()
    {
        owner.SetSettingsTable(settings.Tables[AppConstants.OptionsTableName]);
    }

    private static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    // A mouse click on a control that has no PerformClick (panel, label, tab).
    private static void Click(Control control)
    {
        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
    }

    private DataTable Apps(params string[] pathsAndNames)
    {
        DataTable table = settings.Tables[AppConstants.TargetAppsTableName];
        for (int i = 0; i < pathsAndNames.Length; i += 2)
        {
            table.Rows.Add(pathsAndNames[i], pathsAndNames[i + 1]);
        }
        return table;
    }

    // Opens the options as MainForm does, lets `edit` work on the shown dialog, and returns how it closed.
    private DialogResult RunOptions(OptionsForm options, DataTable apps, Action edit)
    {
        options.SetSettingsTable(owner.GetSettingsTable());
        options.SetTable(apps);
        options.Shown += delegate { edit(); };
        return options.ShowDialog();
    }

    [Fact]
    public void OkWritesTheEditedOptionsIntoTheOwnersTable()
    {
        using (OptionsForm options = new OptionsForm())
        {
            FontPicker display = Field<FontPicker>(options, "displayFontPicker");
            float sample = 0;
            DialogResult result = RunOptions(options, Apps(), delegate
            {
                Field<TextBox>(options, "fileTextBox").Text = "/tmp/contents.ivl";
                Field<CheckBox>(options, "groupByProcessCheckBox").Checked = true;
                Field<CheckBox>(options, "autoHideCheckBox").Checked = false;
                Field<ComboBox>(options, "itemSpacingComboBox").SelectedIndex = 3;
                Field<ComboBox>(options, "spacingYComboBox").SelectedIndex = 1;
                Click(Field<Panel>(options, "layoutPanel3"));
                display.SelectedFontSize = 12f;
                sample = Field<ColorPreview>(options, "displayFontPreview").Font.Size;
                Field<Button>(options, "okButton").PerformClick();
            });

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(12f, sample); // the sample follows the picked font at once
            Assert.Equal("/tmp/contents.ivl", owner.GetSetting(SettingsData.BaseDirectory, string.Empty));
            Assert.True(owner.GetSetting(SettingsData.GroupByProcess, false));
            Assert.False(owner.GetSetting(SettingsData.AutoHideEnabled, true));
            Assert.Equal("3", owner.GetSetting(SettingsData.ItemSpacing, string.Empty));
            Assert.Equal("1", owner.GetSetting(SettingsData.SpacingY, string.Empty));
            Assert.Equal(StringTable.Get(23810800), owner.GetSetting(SettingsData.ExcludedNames, string.Empty));
            Font font = (Font)new FontConverter().ConvertFromString(owner.GetSetting(SettingsData.DisplayFont, string.Empty));
            Assert.Equal(new object[] { display.SelectedFontName, 12f }, new object[] { font.Name, font.Size });
        }
    }

    [Fact]
    public void CancelLeavesTheOwnersTable()
    {
        object[] before = owner.GetSettingsTable().Rows[0].ItemArray;
        using (OptionsForm options = new OptionsForm())
        {
            DialogResult result = RunOptions(options, Apps(), delegate
            {
                Field<CheckBox>(options, "keepOnTopCheckBox").Checked = false;
                Field<RadioButton>(options, "layoutRadioButton4").Checked = true;
                Field<ComboBox>(options, "leftMarginComboBox").SelectedIndex = 3;
                Field<Button>(options, "cancelButton").PerformClick();
            });

            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal(before, owner.GetSettingsTable().Rows[0].ItemArray);
        }
    }

    // The palette position is stored as one of four codes; the stored code picks its radio and comes back unchanged.
    [Fact]
    public void EachPositionCodeSelectsItsRadioAndIsWrittenBack()
    {
        string[] codes = { StringTable.Get(23812488), StringTable.Get(23810808), StringTable.Get(23810800), StringTable.Get(23793996) };
        Assert.Equal(new[] { "1", "2", "3", "4" }, codes); // MainForm's PollTimer_Tick compares the same four
        for (int i = 0; i < 4; i++)
        {
            owner.SetSetting(SettingsData.ExcludedNames, codes[i]);
            using (OptionsForm options = new OptionsForm())
            {
                bool chosen = false;
                RunOptions(options, Apps(), delegate
                {
                    chosen = Field<RadioButton>(options, "layoutRadioButton" + (i + 1)).Checked;
                    Field<Button>(options, "okButton").PerformClick();
                });
                Assert.True(chosen);
                Assert.Equal(codes[i], owner.GetSetting(SettingsData.ExcludedNames, string.Empty));
            }
        }
    }

    // Browse: the history file is chosen in the save dialog, which offers the history files.
    [Fact]
    public void BrowseSetsTheHistoryFileChosenInTheDialog()
    {
        using (OptionsForm options = new OptionsForm())
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
        {
            string filter = null;
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != options && f.Visible);
                if (dialog == null)
                {
                    return;
                }
                timer.Stop();
                try
                {
                    // Mono's dialog: a type list (drop-down list) and a file name box; Save is its accept button.
                    ComboBox[] boxes = dialog.Controls.Cast<Control>().Where(c => c.GetType() == typeof(ComboBox)).Cast<ComboBox>().ToArray();
                    filter = boxes.Single(c => c.DropDownStyle == ComboBoxStyle.DropDownList).Text;
                    boxes.Single(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = "/tmp/saved.ivh";
                    ((Button)dialog.AcceptButton).PerformClick();
                }
                catch
                {
                    dialog.Close(); // fail rather than hang
                }
            };
            RunOptions(options, Apps(), delegate
            {
                timer.Start();
                Field<Button>(options, "browseStorageButton").PerformClick();
                Field<Button>(options, "okButton").PerformClick();
            });
            Assert.Equal("InventList history files (*.ivh)", filter);
            Assert.Equal("/tmp/saved.ivh", owner.GetSetting(SettingsData.StoragePath, string.Empty));
        }
    }

    [Fact]
    public void FileFiltersNameTheContentAndHistoryExtensions()
    {
        Assert.Equal("InventList content files (*.ivl)|*.ivl", AppConstants.ContentFileFilter);
        Assert.Equal("InventList history files (*.ivh)|*.ivh", AppConstants.HistoryFileFilter);
    }

    // Options > target applications: ActiveWindowForm edits a copy; OK there and OK in the options hand it to the owner.
    [Fact]
    public void TargetApplicationsRemovedInTheirDialogReachTheOwnerOnOk()
    {
        DataTable apps = Apps("gedit", "/usr/bin/gedit", "xterm", "/usr/bin/xterm");
        using (OptionsForm options = new OptionsForm())
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
        {
            timer.Tick += delegate
            {
                ActiveWindowForm dialog = Application.OpenForms.OfType<ActiveWindowForm>().FirstOrDefault();
                if (dialog == null || !dialog.Visible)
                {
                    return;
                }
                timer.Stop();
                CheckableListView list = Field<CheckableListView>(dialog, "applicationListView");
                list.Items[0].Selected = true;
                Field<Button>(dialog, "removeButton").PerformClick();
                Field<Button>(dialog, "okButton").PerformClick();
            };
            RunOptions(options, apps, delegate
            {
                timer.Start();
                Field<TabControl>(options, "tabControl").SelectedIndex = 1;
                Field<Button>(options, "activeWindowsButton").PerformClick();
                Field<Button>(options, "okButton").PerformClick();
            });

            Assert.Equal(new[] { "/usr/bin/xterm" }, options.GetTable().Rows.Cast<DataRow>().Select(r => r[SettingsData.SettingValue]));
            Assert.Equal(2, apps.Rows.Count);
        }
    }

    // Capture on: the foreground application of the desktop (another X client) is listed with its executable;
    // a captured item can be removed again, row and all.
    [Fact]
    public void CapturedApplicationIsAddedAndRemoved()
    {
        IntPtr window;
        using (Process clock = StartClock(600, out window))
        using (ActiveWindowForm dialog = new ActiveWindowForm())
        {
            try
            {
                dialog.SetTable(Apps("gedit", "/usr/bin/gedit"));
                dialog.Show();
                CheckableListView list = Field<CheckableListView>(dialog, "applicationListView");
                Field<CheckBox>(dialog, "captureCheckBox").Checked = true;
                Run("xdotool", "windowfocus --sync " + window);
                Pump(() => list.Items.Count == 2);
                Field<CheckBox>(dialog, "captureCheckBox").Checked = false;

                string path = clock.MainModule.FileName;
                Assert.Equal(new[] { "xclock", path }, new[] { list.Items[1].Text, list.Items[1].SubItems[1].Text });
                Assert.True(list.Items[1].Checked);
                Field<Button>(dialog, "uncheckAllButton").PerformClick();
                Assert.DoesNotContain(list.Items.Cast<ListViewItem>(), i => i.Checked);
                Field<Button>(dialog, "checkAllButton").PerformClick();
                Assert.All(list.Items.Cast<ListViewItem>(), i => Assert.True(i.Checked));

                list.Items[1].Selected = true;
                Field<Button>(dialog, "removeButton").PerformClick();
                Field<Button>(dialog, "okButton").PerformClick();

                Assert.Equal(new[] { "gedit" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal(new[] { "/usr/bin/gedit" }, dialog.GetTable().Rows.Cast<DataRow>().Select(r => r[SettingsData.SettingValue]));
            }
            finally
            {
                clock.Kill();
            }
        }
    }

    // The palette's trees as MainForm hands them over: the snippet tree (phrases under a root) and the history (records).
    private static TreeView Snippets()
    {
        TreeView tree = new TreeView();
        TreeNode root = tree.Nodes.Add("Phrases");
        root.Nodes.Add(Phrase("Hello", "Hello, world"));
        root.Nodes.Add("Greetings").Nodes.Add(Phrase("Bye", "Goodbye"));
        return tree;
    }

    private static TreeNode Phrase(string name, string text)
    {
        TextPair pair = new TextPair();
        pair.SetSecond(text);
        return new TreeNode(name) { ImageKey = DataTreeControl.TableImageKey, Tag = pair };
    }

    private static TreeView History(params TreeNode[] nodes)
    {
        TreeView tree = new TreeView();
        tree.Nodes.AddRange(nodes);
        return tree;
    }

    private static TreeNode Record(string name, string description, string url)
    {
        RecordData record = new RecordData();
        record.SetDescription(description);
        record.SetUrl(url);
        return new TreeNode(name) { Tag = record };
    }

    private static string Png(Color color)
    {
        using (Bitmap bitmap = new Bitmap(4, 4))
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
        {
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(color);
            }
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            return Convert.ToBase64String(stream.ToArray());
        }
    }

    private static string[] Texts(ListView list)
    {
        return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
    }

    private static DockablePanelForm Palette(TreeView snippets, TreeView history)
    {
        DockablePanelForm panel = new DockablePanelForm();
        panel.SetPrimaryTree(snippets);
        panel.SetSecondaryTree(history);
        panel.SetSelectedId(10);
        panel.ShowLeftView();
        panel.RefreshRightView();
        panel.Show();
        return panel;
    }

    [Fact]
    public void PaletteTabsSwapTheSnippetAndHistoryLists()
    {
        using (TreeView snippets = Snippets())
        using (TreeView history = History(Record("a", "alpha", ""), Record("picture", "", Png(Color.Red)), Record("b", "beta", "")))
        using (DockablePanelForm panel = Palette(snippets, history))
        {
            TreeListControl phrases = Field<TreeListControl>(panel, "treeViewHistory");
            FileListView records = Field<FileListView>(panel, "treeViewBookmark");
            GradientPanel page = Field<GradientPanel>(panel, "tabControlThree");
            Assert.Equal(new[] { "Hello", "Greetings", "Bye" }, Texts(phrases.GetItemList()));
            Assert.Equal(new[] { "a", "b" }, Texts(records.GetItemList()));
            Assert.True(phrases.Visible);
            Assert.False(records.Visible);

            ColorPreview tab = Field<ColorPreview>(panel, "tabBookmark");
            Click(tab);
            Assert.True(records.Visible);
            Assert.False(phrases.Visible);
            Assert.Equal(new[] { tab.GetBackgroundColor(), tab.GetActiveColor() }, new[] { page.GetStartColor(), page.GetEndColor() });

            tab = Field<ColorPreview>(panel, "tabHistory");
            Click(tab);
            Assert.True(phrases.Visible);
            Assert.False(records.Visible);
            Assert.Equal(new[] { tab.GetBackgroundColor(), tab.GetActiveColor() }, new[] { page.GetStartColor(), page.GetEndColor() });

            // The history list holds no more than the limit MainForm sets.
            panel.SetSelectedId(1);
            Assert.Equal(new[] { "a" }, Texts(records.GetItemList()));
        }
    }

    // Opening an entry from either list copies its text and gives the focus back to the target window.
    [Fact]
    public void OpeningAPaletteEntryCopiesItAndBringsTheTargetBack()
    {
        IntPtr window;
        using (Process clock = StartClock(600, out window))
        using (TreeView snippets = Snippets())
        using (TreeView history = History(Record("a", "alpha", ""), Record("b", "beta", "")))
        using (DockablePanelForm panel = Palette(snippets, history))
        {
            try
            {
                panel.SetTargetHandle(window);
                ListView phrases = Field<TreeListControl>(panel, "treeViewHistory").GetItemList();
                ListView records = Field<FileListView>(panel, "treeViewBookmark").GetItemList();

                NativeWindows.ActivateWindow(panel.Handle);
                Assert.Equal(panel.Handle, NativeWindows.GetActiveWindowHandle());
                phrases.Items[2].Selected = true;
                phrases.ContextMenuStrip.Items[1].PerformClick();
                Assert.Equal("Goodbye", Clipboard.GetText());
                Assert.Equal(window, NativeWindows.GetActiveWindowHandle());

                NativeWindows.ActivateWindow(panel.Handle);
                Click(Field<ColorPreview>(panel, "tabBookmark"));
                records.Items[1].Selected = true;
                records.ContextMenuStrip.Items[1].PerformClick();
                Assert.Equal("beta", Clipboard.GetText());
                Assert.Equal(window, NativeWindows.GetActiveWindowHandle());
            }
            finally
            {
                clock.Kill();
            }
        }
    }

    [Fact]
    public void PaletteWidthToggles()
    {
        using (TreeView snippets = Snippets())
        using (TreeView history = History())
        using (DockablePanelForm panel = Palette(snippets, history))
        {
            Label toggle = Field<Label>(panel, "labelHideShow");
            Click(toggle);
            Assert.Equal(new Size(340, 340), panel.Size);
            Click(toggle);
            Assert.Equal(new Size(170, 340), panel.Size);
        }
    }

    // The process watcher's image tab: the history records that hold an image, up to the limit; opening one copies
    // the image and tells the watcher.
    [Fact]
    public void DetailsPanelListsTheHistoryImagesAndCopiesOne()
    {
        using (Form form = new Form())
        using (DetailsPanel panel = new DetailsPanel())
        using (TreeView history = History(Record("text", "alpha", ""), Record("red", "", Png(Color.Red)),
            Record("broken", "", "not base64"), Record("blue", "", Png(Color.Blue)), Record("green", "", Png(Color.Lime))))
        {
            int chosen = 0;
            form.Controls.Add(panel);
            form.Show();
            panel.AddItemChosenHandler((s, e) => chosen++);
            panel.SetWindowTree(history);
            panel.SetDetailLevel(2);
            ListView list = panel.GetItemList();
            Assert.Equal(new[] { "red", "blue" }, Texts(list));

            // Mono's X11 clipboard takes an image but cannot give it back: only its presence is seen here.
            Clipboard.SetText("text");
            list.Items[1].Selected = true;
            list.ContextMenuStrip.Items[1].PerformClick();
            Assert.Equal(1, chosen);
            Assert.True(Clipboard.ContainsImage());
            Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)list.Items[1].Tag).GetPixel(1, 1).ToArgb());
        }
    }
}
