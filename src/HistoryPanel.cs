using System.Windows.Forms;

/// <summary>
/// The clipboard history: one top-level node per entry, tagged with its <see cref="RecordData"/>.
/// </summary>
internal sealed class HistoryPanel : UserControl
{
    private TreeView treeView;

    public HistoryPanel()
    {
        this.InitializeComponent();
    }

    internal TreeView GetTreeView()
    {
        return this.treeView;
    }

    private void InitializeComponent()
    {
        this.treeView = new TreeView();
        this.SuspendLayout();
        this.treeView.Dock = DockStyle.Fill;
        this.treeView.HideSelection = false;
        this.treeView.Name = "treeView";
        this.treeView.ShowLines = false;
        this.treeView.ShowRootLines = false;
        this.treeView.TabIndex = 0;
        this.Controls.Add(this.treeView);
        this.Name = "HistoryPanel";
        this.ResumeLayout(false);
    }
}
