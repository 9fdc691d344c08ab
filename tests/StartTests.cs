using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static Desktop;

// The program as StartupHelper starts it: MainForm, hidden, hands its menu, status strip and panel to ActionWindow,
// reads the settings and content files at the start and writes them at the close. Every file is in a temporary
// folder: the settings file through XDG_CONFIG_HOME (Mono's ApplicationData), content and history through the
// settings' paths.
[Collection("Desktop")]
public class StartTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "InventListStart" + Guid.NewGuid().ToString("N"));
    private readonly string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
    private readonly Form[] before = Application.OpenForms.Cast<Form>().ToArray();
    private readonly List<MainForm> started = new List<MainForm>();

    public StartTests()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        Modal.Guard();
    }

    public void Dispose()
    {
        Stop();
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
    }

    private string SettingsFile
    {
        get { return Path.Combine(folder, "InventList", "Settings", "InventList.config"); }
    }

    private string ContentFile
    {
        get { return Path.Combine(folder, "Contents.ivl"); }
    }

    private string HistoryFile
    {
        get { return Path.Combine(folder, "History.ivh"); }
    }

    private void Stop()
    {
        foreach (MainForm main in started)
        {
            Field<System.Windows.Forms.Timer>(main, "pollTimer").Stop();
            main.Dispose();
        }
        foreach (Form form in Application.OpenForms.Cast<Form>().Except(before).ToArray())
        {
            form.Dispose();
        }
    }

    private static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    // A settings file whose content and history files are in the temporary folder.
    private void WriteSettings(Action<DataRow> options = null)
    {
        DataSet settings = SettingsData.CreateDefaultSettings();
        DataRow row = settings.Tables[AppConstants.OptionsTableName].Rows[0];
        row[SettingsData.BaseDirectory] = ContentFile;
        row[SettingsData.StoragePath] = HistoryFile;
        settings.Tables[AppConstants.TargetAppsTableName].Rows.Add("xclock", "/usr/bin/xclock", 0m);
        if (options != null)
        {
            options(row);
        }
        AppUtilities.WriteDataSetToFile(SettingsFile, settings);
    }

    // A content file: the phrase tree holds Greetings > Hello ("Hello, world"); the link library holds the note Daily.
    private void WriteContent()
    {
        DataSet content = ColumnNames.CreateDefaultData();
        DataTable tree = content.Tables[AppConstants.PhraseTableName];
        tree.Rows.Add("Greetings", 1, 0, "00000000-00000000", "00000000", "", 0, 0, "00000000", true, DataTreeControl.GroupImageKey);
        tree.Rows.Add("Hello", 2, 0, "00000000-00000000-00000000", "00000001", "Hello, world", 1, 0, "00000000-00000000", false, DataTreeControl.TableImageKey);
        DataTable links = content.Tables[AppConstants.LinkTableName];
        links.Rows.Add("Daily", 1, 0, "00000000-00000000", "00000003", 0, 0, "00000000", false, TreeEditorControl.DocumentImageKey, "Read the news", "", "", "", ((int)NodeKind.Text).ToString());
        content.Tables[AppConstants.CaptionTableName].Rows[0][StringTable.GetString(23839215)] = "Phrases";
        AppUtilities.WriteDataSetToFile(ContentFile, content);
    }

    // Starts MainForm as StartupHelper does, after the windows of an earlier start are gone as its process would be.
    private MainForm Start()
    {
        Stop();
        MainForm main = new MainForm();
        started.Add(main);
        bool shown = false;
        main.Shown += delegate { shown = true; };
        main.Show();
        Pump(() => shown);
        return main;
    }

    private static ActionWindow Window()
    {
        return Application.OpenForms.OfType<ActionWindow>().Last();
    }

    private static T Open<T>() where T : Form
    {
        return Application.OpenForms.OfType<T>().LastOrDefault(f => !f.IsDisposed);
    }

    // The main menu as ActionWindow holds it: File, Tools, Window, Help.
    private static ToolStripMenuItem Menu(int menu, int item)
    {
        MenuStrip strip = Window().Controls.OfType<MenuStrip>().Single();
        return (ToolStripMenuItem)((ToolStripMenuItem)strip.Items[menu]).DropDownItems[item];
    }

    private static ToolStripItemCollection Tray(MainForm main)
    {
        return Field<ContextMenuStrip>(main, "trayContextMenu").Items;
    }

    private static DetailSettings Panel()
    {
        return Window().Controls.OfType<BorderPanel>().Single().Controls.OfType<DetailSettings>().Single();
    }

    [Fact]
    public void FirstStartWritesTheDefaultSettingsShowsTheMainWindowAndCloseWritesTheFiles()
    {
        MainForm main = Start();

        Assert.True(SettingsData.IsSettingsValid(AppUtilities.ReadDataSetFromFile(SettingsFile)));
        ActionWindow window = Window();
        Assert.True(window.Visible);
        Assert.False(main.ShowInTaskbar || Screen.PrimaryScreen.Bounds.IntersectsWith(main.Bounds));
        Assert.Equal(AppConstants.AppName, window.Text);
        AppStatusStrip status = window.Controls.OfType<AppStatusStrip>().Single();
        Assert.Equal("[" + DateTime.Now.ToString("yyyy/MM/dd(ddd)") + "]", status.DateLabel.Text);
        Assert.Equal(Control.IsKeyLocked(Keys.CapsLock) ? "CAPS" : "", status.CapsLockLabel.Text);
        Assert.Single(window.Controls.OfType<BorderPanel>());
        // The default layout keeps every window on the screen.
        Rectangle screen = Screen.PrimaryScreen.WorkingArea;
        Menu(1, 0).PerformClick();
        foreach (Form form in new Form[] { Open<TreeToolWindow>(), Open<ProcessWatcherForm>(), Field<RecordViewerForm>(main, "recordViewer") })
        {
            Assert.True(screen.Contains(form.Bounds), form.Name + " " + form.Bounds);
        }

        // The default content and history files are beside the user's documents; this test keeps them here.
        Assert.Equal(Path.Combine(AppUtilities.GetDocumentsFilePath(), "Contents.ivl"), main.GetSetting(SettingsData.BaseDirectory, ""));
        main.SetSetting(SettingsData.BaseDirectory, ContentFile);
        main.SetSetting(SettingsData.StoragePath, HistoryFile);
        Menu(0, 5).PerformClick();

        Assert.True(main.IsDisposed);
        Assert.True(ColumnNames.IsDataValid(AppUtilities.ReadDataSetFromFile(ContentFile)));
        Assert.True(File.Exists(HistoryFile));
    }

    [Fact]
    public void ClosingTheMainWindowClosesTheProgramOrOnlyHidesItAsTheStartupOptionSays()
    {
        WriteSettings(row => row[SettingsData.ShowOnStartup] = false);
        MainForm main = Start();
        ActionWindow window = Window();

        Assert.False(window.DoesBoot());
        window.Close();
        Assert.False(window.Visible || main.IsDisposed);
        Tray(main)[0].PerformClick();
        Assert.True(window.Visible);

        window.SetShowOnStartup(true);
        window.Close();
        Assert.True(main.IsDisposed);
        Assert.True(File.Exists(ContentFile));
    }

    [Fact]
    public void LayoutAndOptionsWrittenAtCloseAreReadBackAtTheNextStart()
    {
        WriteSettings();
        MainForm main = Start();
        Window().Bounds = new Rectangle(100, 80, 700, 500);
        Menu(1, 0).PerformClick();
        Open<TreeToolWindow>().Bounds = new Rectangle(300, 200, 400, 350);
        Open<ProcessWatcherForm>().Close();
        main.SetSetting(SettingsData.ItemSpacing, "0");
        Menu(0, 5).PerformClick();

        main = Start();

        Assert.Equal(new Rectangle(100, 80, 700, 500), Window().Bounds);
        Assert.Null(Open<TreeToolWindow>());
        Menu(1, 0).PerformClick();
        Assert.Equal(new Rectangle(300, 200, 400, 350), Open<TreeToolWindow>().Bounds);
        Assert.False(Open<ProcessWatcherForm>() != null && Open<ProcessWatcherForm>().Visible);
        Assert.Equal(1000, Field<System.Windows.Forms.Timer>(main, "pollTimer").Interval);
    }

    [Fact]
    public void AnInvalidSettingsFileIsMergedWithTheDefaults()
    {
        DataSet settings = SettingsData.CreateDefaultSettings();
        DataTable options = settings.Tables[AppConstants.OptionsTableName];
        options.Columns.Remove(SettingsData.SpacingY);
        options.Rows[0][SettingsData.BaseDirectory] = ContentFile;
        options.Rows[0][SettingsData.StoragePath] = HistoryFile;
        options.Rows[0][SettingsData.KeepOnTop] = DBNull.Value;
        settings.Tables[AppConstants.LayoutTableName].Rows[0]["topNormal"] = 120;
        AppUtilities.WriteDataSetToFile(SettingsFile, settings);

        MainForm main = Start();

        Assert.Equal(120, Window().Left);
        Assert.True(Window().Controls.OfType<MenuStrip>().Single().Visible);
        Assert.False(Menu(0, 0).Enabled);
        main.Close();
        Assert.True(SettingsData.IsSettingsValid(AppUtilities.ReadDataSetFromFile(SettingsFile)));
    }

    // File > Exit run while the poll tick updates the status strip (Mono's DoEvents there took the close's WM_QUIT).
    [Fact]
    public void ExitDuringThePollTickEndsTheMessageLoop()
    {
        WriteSettings();
        MainForm main = new MainForm();
        started.Add(main);
        bool asked = false, stuck = false;
        main.Shown += delegate
        {
            Window().Controls.OfType<AppStatusStrip>().Single().TimeLabel.TextChanged += delegate
            {
                if (!asked) main.BeginInvoke(new MethodInvoker(Menu(0, 5).PerformClick));
                asked = true;
            };
        };
        System.Windows.Forms.Timer guard = new System.Windows.Forms.Timer { Interval = 15000 };
        ApplicationContext context = new ApplicationContext(main);
        guard.Tick += delegate
        {
            // A stuck loop waits for a WM_QUIT: another main form's close posts one (the poll tick stopped first).
            stuck = true;
            Field<System.Windows.Forms.Timer>(main, "pollTimer").Stop();
            context.MainForm = new Form();
            context.MainForm.Show();
            context.MainForm.Close();
        };
        guard.Start();

        Application.Run(context);
        guard.Dispose();

        Assert.True(asked && main.IsDisposed && !stuck);
    }

    [Fact]
    public void AnUnreadableSettingsFileIsReplacedByAValidOneAtTheClose()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
        File.WriteAllText(SettingsFile, "not a settings file");

        MainForm main = Start();
        main.SetSetting(SettingsData.BaseDirectory, ContentFile);
        main.SetSetting(SettingsData.StoragePath, HistoryFile);
        main.Close();

        Assert.True(main.IsDisposed);
        Assert.True(SettingsData.IsSettingsValid(AppUtilities.ReadDataSetFromFile(SettingsFile)));
    }

    [Fact]
    public void ContentAndHistoryWrittenAtCloseAreReadBackAtTheNextStart()
    {
        WriteSettings();
        WriteContent();
        MainForm main = Start();
        Menu(1, 0).PerformClick();
        TreeToolWindow tree = Open<TreeToolWindow>();
        Assert.Equal("Phrases", tree.SearchText);
        Assert.Equal("Hello", tree.NodeTree.Nodes[0].Nodes[0].Nodes[0].Text);
        tree.SearchText = "Snippets";
        RecordData copied = new RecordData();
        copied.SetDescription("copied text");
        Panel().GetHistoryPanel().AddEntry(0, "copied", copied);
        main.Close();

        main = Start();

        Menu(1, 0).PerformClick();
        tree = Open<TreeToolWindow>();
        Assert.Equal("Snippets", tree.SearchText);
        Assert.Equal("Hello", tree.NodeTree.Nodes[0].Nodes[0].Nodes[0].Text);
        Assert.Equal("Daily", Panel().GetLinkEditor().GetTreeView().Nodes[0].Nodes[0].Text);
        Assert.Equal("copied", Panel().GetHistoryPanel().GetTreeView().Nodes[0].Text);
    }

    [Fact]
    public void TheContentFileIsCopiedToTheBackupFolderAtStartWhenTheOptionIsOn()
    {
        string backups = Path.Combine(folder, "backup");
        WriteSettings(row =>
        {
            row[SettingsData.UseDarkTheme] = true;
            row[SettingsData.Filter] = backups;
        });
        WriteContent();
        DateTime now = DateTime.Now;

        Start();

        string backup = Directory.GetFiles(backups).Single();
        Assert.Matches(@"^InventList \d{14}\.ivl$", Path.GetFileName(backup));
        Assert.InRange(DateTime.ParseExact(Path.GetFileName(backup).Substring(11, 14), "yyyyMMddHHmmss", null), now.AddSeconds(-1), now.AddSeconds(30));
        Assert.Equal(File.ReadAllBytes(ContentFile), File.ReadAllBytes(backup));
    }

    [Fact]
    public void MenuItemsReachTheirWindowsAndActions()
    {
        WriteSettings();
        MainForm main = Start();
        AppStatusStrip status = Window().Controls.OfType<AppStatusStrip>().Single();

        Menu(0, 1).PerformClick();
        Assert.True(Menu(0, 0).Enabled && !Menu(0, 1).Enabled && status.GetMessageLabel().Text.Length == 0);
        Menu(0, 0).PerformClick();
        Assert.True(!Menu(0, 0).Enabled && Menu(0, 1).Enabled && status.GetMessageLabel().Text.Length > 0);

        Menu(1, 0).PerformClick();
        Assert.True(Open<TreeToolWindow>().Visible);
        bool options = false;
        Modal.Answer<OptionsForm>(f => { options = true; Modal.Click(f, "Cancel"); });
        Menu(1, 2).PerformClick();
        Assert.True(options);

        Rectangle screen = Screen.PrimaryScreen.WorkingArea;
        int w = screen.Width, h = screen.Height;
        Rectangle[] halves = { new Rectangle(0, 0, w / 2, h), new Rectangle(w / 2, 0, w / 2, h), new Rectangle(0, 0, w, h / 2), new Rectangle(0, h / 2, w, h / 2), new Rectangle(0, 0, w, h) };
        for (int i = 0; i < halves.Length; i++)
        {
            Menu(2, i).PerformClick();
            Assert.Equal(halves[i], Window().Bounds);
        }
        Open<ProcessWatcherForm>().Close();
        Menu(2, 6).PerformClick();
        Assert.True(Open<ProcessWatcherForm>().Visible);

        // Help hands the help page beside the program (here the test host) to the desktop's opener, here one that notes it.
        string opened = Path.Combine(folder, "opened"), path = Environment.GetEnvironmentVariable("PATH");
        File.WriteAllText(Path.Combine(folder, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
        Run("chmod", "+x " + Path.Combine(folder, "xdg-open"));
        Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
        Menu(3, 0).PerformClick();
        Environment.SetEnvironmentVariable("PATH", path);
        Pump(() => File.Exists(opened));
        Assert.Equal(Path.Combine(Application.StartupPath, "InventList.html"), File.ReadAllText(opened).Trim());
        Assert.Contains("<h1>InventList</h1>", File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "InventList.html")));
        bool about = false;
        Modal.Answer<AboutForm>(f => { about = true; Modal.Click(f, "OK"); });
        Menu(3, 2).PerformClick();
        Assert.True(about);
    }

    [Fact]
    public void TrayMenuItemsReachTheirWindowsAndCopyTheirItems()
    {
        WriteSettings();
        WriteContent();
        MainForm main = Start();
        RecordData text = new RecordData();
        text.SetDescription("copied text");
        Panel().GetHistoryPanel().AddEntry(0, "a text", text);
        RecordData image = new RecordData();
        image.SetUrl(AppUtilities.ImageToBase64(new Bitmap(8, 6)));
        Panel().GetHistoryPanel().AddEntry(0, "an image", image);
        ToolStripItemCollection tray = Tray(main);
        Field<ContextMenuStrip>(main, "trayContextMenu").Show(0, 0);

        Func<int, ToolStripItemCollection> open = i =>
        {
            ((ToolStripMenuItem)tray[i]).ShowDropDown();
            return ((ToolStripMenuItem)tray[i]).DropDownItems;
        };
        ToolStripItemCollection phrases = open(9);
        ((ToolStripMenuItem)phrases[0]).ShowDropDown();
        ((ToolStripMenuItem)phrases[0]).DropDownItems[0].PerformClick();
        Assert.Equal("Hello, world", Clipboard.GetText());
        open(11)[0].PerformClick();
        Assert.Equal("copied text", Clipboard.GetText());
        // Mono's X11 clipboard carries no image: the item shows the picture it copies.
        Assert.Equal(new Size(8, 6), open(12)[0].Image.Size);
        open(12)[0].PerformClick();
        open(6)[0].PerformClick();
        Assert.Equal("Daily", Open<RecordViewerForm>().Text);
        Field<ContextMenuStrip>(main, "trayContextMenu").Close();

        Window().Hide();
        tray[0].PerformClick();
        Assert.True(Window().Visible);
        tray[4].PerformClick();
        Assert.False(tray[4].Enabled || !tray[3].Enabled);
        tray[3].PerformClick();
        Open<ProcessWatcherForm>().Close();
        tray[1].PerformClick();
        Assert.True(Open<ProcessWatcherForm>().Visible);
        tray[8].PerformClick();
        Assert.True(Open<TreeToolWindow>().Visible);
        tray[17].PerformClick();
        Assert.True(main.IsDisposed);
    }

    // The docked palette follows a target application (xclock, at 600,30, its frame 122x102): outside its right edge
    // at the top (1) or bottom (2), inside its bottom-left (3) or bottom-right (4) corner; it
    // hides when an application not in the list comes to the front, and stays when the program's own window does.
    [Fact]
    public void ThePaletteDocksBesideTheTargetApplicationAtEachPositionCode()
    {
        WriteSettings(row => row[SettingsData.GroupByProcess] = true);
        using (Process clock = Process.Start(new ProcessStartInfo("xclock", "-geometry 120x100+600+30") { UseShellExecute = false }))
        using (Process logo = Process.Start(new ProcessStartInfo("xlogo", "-name startlogo -geometry 100x100+40+400") { UseShellExecute = false }))
        {
            try
            {
                string clockWindow = Run("xdotool", "search --sync --pid " + clock.Id).Split('\n')[0];
                string logoWindow = Run("xdotool", "search --sync --classname startlogo").Split('\n')[0];
                MainForm main = Start();
                DockablePanelForm palette = Field<DockablePanelForm>(main, "dockablePanel");
                int pw = palette.Width, ph = palette.Height;
                var places = new Dictionary<string, Point>
                {
                    ["1"] = new Point(722 + 2, 30 + 2),
                    ["2"] = new Point(722 + 2, 132 - (ph + 2)),
                    ["3"] = new Point(600 + 32, 132 - (ph + 32)),
                    ["4"] = new Point(722 - (pw + 32), 132 - (ph + 32)),
                };
                foreach (var place in places)
                {
                    main.SetSetting(SettingsData.ExcludedNames, place.Key);
                    Modal.Answer<OptionsForm>(f => Modal.Click(f, "OK"));
                    Menu(1, 2).PerformClick();
                    Run("xdotool", "windowfocus --sync " + clockWindow);
                    Pump(() => palette.Visible && palette.Location == place.Value);
                    Assert.Equal(place.Value, palette.Location);
                }
                NativeWindows.ActivateWindow(Window().Handle);
                Pump(() => false);
                Assert.True(palette.Visible);
                Run("xdotool", "windowfocus --sync " + logoWindow);
                Pump(() => !palette.Visible);
                Assert.False(palette.Visible);
            }
            finally
            {
                clock.Kill();
                logo.Kill();
            }
        }
    }
}
