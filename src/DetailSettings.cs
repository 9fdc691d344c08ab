using System.Windows.Forms;

/// <summary>
/// The panel at the centre of the main window: the link library and the clipboard history.
/// </summary>
public sealed class DetailSettings : UserControl
{
    private HistoryPanel historyPanel;
    private bool clipboardSuppressed;

    public DetailSettings()
    {
        this.InitializeComponent();
    }

    internal HistoryPanel GetHistoryPanel()
    {
        return this.historyPanel;
    }

    internal void SetClipboardSuppressed(bool value)
    {
        this.clipboardSuppressed = value;
    }

    private void InitializeComponent()
    {
        this.historyPanel = new HistoryPanel();
        this.SuspendLayout();
        this.historyPanel.Dock = DockStyle.Fill;
        this.historyPanel.Name = "historyPanel";
        this.historyPanel.TabIndex = 0;
        this.Controls.Add(this.historyPanel);
        this.Name = "DetailSettings";
        this.ResumeLayout(false);
    }
}
