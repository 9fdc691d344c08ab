using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The panel at the centre of the main window: the link library and the clipboard history, on two tabs.
/// It records the clipboard through a <see cref="ClipboardWatcher"/> on its owner form; X11 sends that no
/// WM_DRAWCLIPBOARD, so the panel's poll timer hands the watcher one at the poll interval.
/// </summary>
public sealed class DetailSettings : UserControl
{
    private IContainer components;
    private TabControl tabControl;
    private TabPage libraryPage;
    private TabPage historyPage;
    private HistoryPanel historyPanel;
    private ExplorerControl linkEditor;
    private Timer pollTimer;
    private ClipboardWatcher watcher;
    private EventHandler historyChanged;
    private EventHandler restoreFocus;
    private bool monitoringEnabled;
    private bool clipboardSuppressed;
    private int maxHistoryCount = 20;
    private int secondarySplitterDistance = 200;
    private string lastClipboard;

    public DetailSettings()
    {
        this.InitializeComponent();
        this.pollTimer.Tick += delegate { this.PollClipboard(); };
        this.linkEditor.SetDetailSettings(this);
        this.linkEditor.AddOperationStartingHandler(delegate { this.SetClipboardSuppressed(true); });
        this.linkEditor.AddOperationCompletedHandler(delegate { this.SetClipboardSuppressed(false); });
        this.linkEditor.AddContentChangedHandler(delegate(object sender, EventArgs e) { if (this.restoreFocus != null) { this.restoreFocus(sender, e); } });
        this.historyPanel.AddPasteRequestedHandler(new EventHandler(this.HistoryPanel_PasteRequested));
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    internal HistoryPanel GetHistoryPanel()
    {
        return this.historyPanel;
    }

    internal ExplorerControl GetLinkEditor()
    {
        return this.linkEditor;
    }

    /// <summary>The link library's table (the content data set's LinkTableName).</summary>
    internal DataTable GetTable()
    {
        return this.linkEditor.GetDataTable();
    }

    internal void SetTable(DataTable value)
    {
        this.linkEditor.SetDataTable(value);
    }

    /// <summary>The link library's root text, as TreeToolWindow's SearchText is its tree's.</summary>
    internal string GetPrimaryCaption()
    {
        return this.linkEditor.GetSelectedNodeText();
    }

    internal void SetPrimaryCaption(string value)
    {
        this.linkEditor.SetSelectedNodeText(value);
    }

    /// <summary>The link library's selected path, as TreeToolWindow's Caption.</summary>
    internal string GetSecondaryCaption()
    {
        return this.linkEditor.GetSelectedPath();
    }

    internal void SetSecondaryCaption(string value)
    {
        this.linkEditor.SetSelectedPath(value);
    }

    /// <summary>Whether the link library's root is expanded, as TreeToolWindow's AutoExpand.</summary>
    internal bool GetStatusBarVisible()
    {
        return this.linkEditor.GetNodeExpanded();
    }

    internal void SetStatusBarVisible(bool value)
    {
        this.linkEditor.SetNodeExpanded(value);
    }

    internal void SetPrimaryFont(Font value)
    {
        this.linkEditor.SetDetailFont(value);
    }

    internal void SetSecondaryFont(Font value)
    {
        this.linkEditor.SetSecondaryFont(value);
    }

    /// <summary>The phrase tree the library's note editor inserts from.</summary>
    internal void SetTreeToolWindow(TreeToolWindow value)
    {
        this.linkEditor.SetTreeToolWindow(value);
    }

    /// <summary>The length beyond which the note editor's menus cut a text.</summary>
    internal void SetMaxTooltipLength(int value)
    {
        this.linkEditor.SetMaxTooltipLength(value);
    }

    /// <summary>The form whose window watches the clipboard.</summary>
    internal void SetOwnerForm(Form form)
    {
        this.linkEditor.SetOwnerForm(form);
        this.watcher = new ClipboardWatcher(form);
        this.watcher.AddClipboardChanged(new ValueHandler(this.Watcher_ClipboardChanged));
    }

    internal void AddHistoryChangedHandler(EventHandler handler)
    {
        this.historyChanged += handler;
    }

    internal void AddRestoreFocusHandler(EventHandler handler)
    {
        this.restoreFocus += handler;
    }

    /// <summary>Starts or stops recording; what the clipboard holds at that moment is not new.</summary>
    internal void SetMonitoringEnabled(bool value)
    {
        this.PollClipboard();
        this.monitoringEnabled = value;
        this.pollTimer.Enabled = value;
    }

    /// <summary>Keeps the program's own copies out: what it copied while suppressed is seen before recording resumes.</summary>
    internal void SetClipboardSuppressed(bool value)
    {
        if (!value)
        {
            this.PollClipboard();
        }
        this.clipboardSuppressed = value;
    }

    internal void SetPollInterval(int value)
    {
        this.pollTimer.Interval = value;
    }

    /// <summary>The most entries the history keeps, and the note editor's history menu lists.</summary>
    internal void SetMaxHistoryCount(int value)
    {
        this.maxHistoryCount = value;
        this.linkEditor.SetMaxHistoryCount(value);
        if (this.historyPanel.Trim(this.maxHistoryCount))
        {
            this.OnHistoryChanged();
        }
    }

    internal void LoadHistory(string path)
    {
        DataSet dataSet = AppUtilities.ReadDataSetFromFile(path);
        if (dataSet.Tables.Contains(AppConstants.HistoryTableName))
        {
            this.historyPanel.SetTable(dataSet.Tables[AppConstants.HistoryTableName]);
            this.historyPanel.Trim(this.maxHistoryCount);
            this.OnHistoryChanged();
        }
    }

    internal void SaveHistory(string path)
    {
        DataSet dataSet = new DataSet();
        dataSet.Tables.Add(this.historyPanel.GetTable());
        AppUtilities.WriteDataSetToFile(path, dataSet);
    }

    internal void InitializeViews()
    {
        this.historyPanel.GetTreeView().Nodes.Clear();
    }

    /// <summary>Applies the history's splitter again once the window is laid out (a split container clamps it to its size).</summary>
    internal void RefreshLayout()
    {
        this.SetSecondarySplitterDistance(this.secondarySplitterDistance);
    }

    internal void SelectLatest()
    {
        this.historyPanel.SelectLatest();
    }

    internal void SetReady(bool value)
    {
        this.linkEditor.SetReady(value);
    }

    internal int GetPrimarySplitterDistance()
    {
        return this.linkEditor.GetLeftPanelWidth();
    }

    internal void SetPrimarySplitterDistance(int value)
    {
        this.linkEditor.SetLeftPanelWidth(value);
    }

    internal int GetSecondarySplitterDistance()
    {
        return this.historyPanel.GetSplitterDistance();
    }

    internal void SetSecondarySplitterDistance(int value)
    {
        this.secondarySplitterDistance = value;
        this.historyPanel.SetSplitterDistance(value);
    }

    internal int GetSelectedTabIndex()
    {
        return this.tabControl.SelectedIndex;
    }

    internal void SetSelectedTabIndex(int value)
    {
        if (0 <= value && value < this.tabControl.TabCount)
        {
            this.tabControl.SelectedIndex = value;
        }
    }

    /// <summary>Pastes history entries into the link library: the wizard picks the entries, then the folder.</summary>
    private void HistoryPanel_PasteRequested(object sender, EventArgs e)
    {
        using (DataSelectionForm form = new DataSelectionForm())
        {
            form.SetPrimaryTable(this.linkEditor.GetDataTable());
            form.SetSecondaryTable(this.historyPanel.GetTable());
            if (DialogResult.OK == form.ShowDialog(this))
            {
                this.linkEditor.ImportNodes(form.GetSelectedKey(), form.GetCheckedItems());
            }
        }
    }

    private void PollClipboard()
    {
        if (this.watcher != null && this.watcher.Handle != IntPtr.Zero)
        {
            this.watcher.Poll();
        }
    }

    /// <summary>A clipboard change: a text or image not seen before becomes the newest entry while recording.</summary>
    private void Watcher_ClipboardChanged(object sender, ClipboardData data)
    {
        string text = data.GetText() ?? string.Empty;
        string url = data.GetImage() == null ? string.Empty : AppUtilities.ImageToBase64(data.GetImage());
        if (text + url == this.lastClipboard)
        {
            return;
        }
        this.lastClipboard = text + url;
        if (!this.monitoringEnabled || this.clipboardSuppressed || this.lastClipboard.Length == 0 || this.historyPanel.IsLatest(text, url))
        {
            return;
        }
        RecordData record = new RecordData();
        record.SetDescription(text);
        record.SetAuthor(data.GetRtf() ?? string.Empty);
        record.SetLocation(data.GetHtml() ?? string.Empty);
        record.SetUrl(url);
        record.SetKind(data.GetKind());
        string title = AppUtilities.GetFirstLine(text.Trim());
        if (title.Length == 0 && data.GetImage() != null)
        {
            title = string.Format("{0} x {1}", data.GetImage().Width, data.GetImage().Height);
        }
        this.historyPanel.AddEntry(0, title, record);
        this.historyPanel.Trim(this.maxHistoryCount);
        this.OnHistoryChanged();
    }

    private void OnHistoryChanged()
    {
        if (this.historyChanged != null)
        {
            this.historyChanged(this, EventArgs.Empty);
        }
    }

    private void InitializeComponent()
    {
        this.components = new Container();
        this.tabControl = new TabControl();
        this.libraryPage = new TabPage();
        this.historyPage = new TabPage();
        this.historyPanel = new HistoryPanel();
        this.linkEditor = new ExplorerControl();
        this.pollTimer = new Timer(this.components);
        this.tabControl.SuspendLayout();
        this.libraryPage.SuspendLayout();
        this.historyPage.SuspendLayout();
        this.SuspendLayout();
        this.tabControl.Controls.Add(this.libraryPage);
        this.tabControl.Controls.Add(this.historyPage);
        this.tabControl.Dock = DockStyle.Fill;
        this.tabControl.Location = new Point(0, 0);
        this.tabControl.Name = "tabControl";
        this.tabControl.SelectedIndex = 0;
        this.tabControl.Size = new Size(744, 456);
        this.tabControl.TabIndex = 0;
        this.libraryPage.Controls.Add(this.linkEditor);
        this.libraryPage.Location = new Point(4, 22);
        this.libraryPage.Name = "libraryPage";
        this.libraryPage.Size = new Size(736, 430);
        this.libraryPage.TabIndex = 0;
        this.libraryPage.Text = "Link library";
        this.libraryPage.UseVisualStyleBackColor = true;
        this.linkEditor.Dock = DockStyle.Fill;
        this.linkEditor.Location = new Point(0, 0);
        this.linkEditor.Name = "linkEditor";
        this.linkEditor.Size = new Size(736, 430);
        this.linkEditor.TabIndex = 0;
        this.historyPage.Controls.Add(this.historyPanel);
        this.historyPage.Location = new Point(4, 22);
        this.historyPage.Name = "historyPage";
        this.historyPage.Size = new Size(736, 430);
        this.historyPage.TabIndex = 1;
        this.historyPage.Text = "Clipboard history";
        this.historyPage.UseVisualStyleBackColor = true;
        this.historyPanel.Dock = DockStyle.Fill;
        this.historyPanel.Location = new Point(0, 0);
        this.historyPanel.Name = "historyPanel";
        this.historyPanel.Size = new Size(736, 430);
        this.historyPanel.TabIndex = 0;
        this.pollTimer.Interval = 200;
        this.Controls.Add(this.tabControl);
        this.Name = "DetailSettings";
        this.Size = new Size(744, 456);
        this.tabControl.ResumeLayout(false);
        this.libraryPage.ResumeLayout(false);
        this.historyPage.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
