using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The clipboard history: one top-level node per entry, newest first, tagged with its <see cref="RecordData"/>
/// (the text as its description, RTF as its author, HTML as its location, an image as base64 in its url); beside
/// the list the selected entry's text or image. Its table has the link library's columns.
/// </summary>
internal sealed class HistoryPanel : UserControl
{
    private IContainer components;
    private SplitContainer splitContainer;
    private TreeView treeView;
    private TextBox textBox;
    private PictureBox pictureBox;
    private ImageList imageList;
    private ContextMenuStrip contextMenu;
    private ToolStripMenuItem pasteMenuItem;
    private EventHandler pasteRequested;

    public HistoryPanel()
    {
        this.InitializeComponent();
        this.treeView.AfterSelect += new TreeViewEventHandler(this.TreeView_AfterSelect);
        this.pasteMenuItem.Click += new EventHandler(this.PasteMenuItem_Click);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    internal TreeView GetTreeView()
    {
        return this.treeView;
    }

    internal int GetSplitterDistance()
    {
        return this.splitContainer.SplitterDistance;
    }

    internal void SetSplitterDistance(int value)
    {
        if (this.splitContainer.Panel1MinSize <= value && value <= this.splitContainer.Width - this.splitContainer.Panel2MinSize)
        {
            this.splitContainer.SplitterDistance = value;
        }
    }

    internal void AddPasteRequestedHandler(EventHandler handler)
    {
        this.pasteRequested += handler;
    }

    /// <summary>The image key of an entry of the given kind: the link library's, so a pasted entry looks the same.</summary>
    internal static string GetImageKey(NodeKind kind)
    {
        switch (kind)
        {
            case NodeKind.Text:
                return CategoryTreeControl.KindOneImageKey;
            case NodeKind.Rtf:
                return CategoryTreeControl.KindTwoImageKey;
            case NodeKind.Html:
                return CategoryTreeControl.KindThreeImageKey;
            case NodeKind.Image:
                return CategoryTreeControl.KindFourImageKey;
            case NodeKind.Unknown:
                return CategoryTreeControl.KindFiveImageKey;
        }
        return CategoryTreeControl.ItemImageKey;
    }

    /// <summary>Adds an entry at the given place, under the given text.</summary>
    internal TreeNode AddEntry(int index, string text, RecordData record)
    {
        TreeNode node = new TreeNode(text);
        node.ImageKey = node.SelectedImageKey = GetImageKey(record.GetKind());
        node.Tag = record;
        this.treeView.Nodes.Insert(index, node);
        return node;
    }

    /// <summary>Whether the newest entry holds this text and image.</summary>
    internal bool IsLatest(string text, string url)
    {
        if (this.treeView.Nodes.Count == 0)
        {
            return false;
        }
        RecordData record = (RecordData)this.treeView.Nodes[0].Tag;
        return record.GetDescription() == text && record.GetUrl() == url;
    }

    /// <summary>Removes the oldest entries beyond the count; true if any went.</summary>
    internal bool Trim(int count)
    {
        bool removed = false;
        while (count < this.treeView.Nodes.Count)
        {
            this.treeView.Nodes[this.treeView.Nodes.Count - 1].Remove();
            removed = true;
        }
        return removed;
    }

    internal void SelectLatest()
    {
        if (0 < this.treeView.Nodes.Count)
        {
            this.treeView.SelectedNode = this.treeView.Nodes[0];
            this.treeView.SelectedNode.EnsureVisible();
        }
    }

    /// <summary>The entries as rows of the link library's columns, newest first.</summary>
    internal DataTable GetTable()
    {
        DataTable table = new DataTable(AppConstants.HistoryTableName);
        foreach (int id in new int[] { 23806240, 23806265, 23812684, 23813015, 23812675, 23813046, 23813032, 23813027 })
        {
            table.Columns.Add(StringTable.GetString(id), typeof(string));
        }
        foreach (TreeNode node in this.treeView.Nodes)
        {
            RecordData record = (RecordData)node.Tag;
            table.Rows.Add(node.Index.ToString(AppConstants.IdFormat), node.Text, node.ImageKey, ((int)record.GetKind()).ToString(),
                record.GetDescription(), record.GetAuthor(), record.GetLocation(), record.GetUrl());
        }
        return table;
    }

    /// <summary>Replaces the entries with the rows of a table that <see cref="GetTable"/> made.</summary>
    internal void SetTable(DataTable table)
    {
        this.treeView.BeginUpdate();
        try
        {
            this.treeView.Nodes.Clear();
            foreach (DataRow row in table.Rows)
            {
                RecordData record = new RecordData();
                record.SetKind(NodeKindParser.Parse(row[StringTable.GetString(23813015)].ToString()));
                record.SetDescription(row[StringTable.GetString(23812675)].ToString());
                record.SetAuthor(row[StringTable.GetString(23813046)].ToString());
                record.SetLocation(row[StringTable.GetString(23813032)].ToString());
                record.SetUrl(row[StringTable.GetString(23813027)].ToString());
                this.AddEntry(this.treeView.Nodes.Count, row[StringTable.GetString(23806265)].ToString(), record);
            }
        }
        finally
        {
            this.treeView.EndUpdate();
        }
    }

    private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
    {
        RecordData record = (RecordData)e.Node.Tag;
        Image old = this.pictureBox.Image;
        this.pictureBox.Image = AppUtilities.Base64ToImage(record.GetUrl());
        if (old != null)
        {
            old.Dispose();
        }
        this.textBox.Text = record.GetDescription();
        this.pictureBox.Visible = this.pictureBox.Image != null;
        this.textBox.Visible = !this.pictureBox.Visible;
    }

    private void PasteMenuItem_Click(object sender, EventArgs e)
    {
        if (this.pasteRequested != null)
        {
            this.pasteRequested(this, e);
        }
    }

    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(HistoryPanel));
        this.splitContainer = new SplitContainer();
        this.treeView = new TreeView();
        this.textBox = new TextBox();
        this.pictureBox = new PictureBox();
        this.imageList = new ImageList(this.components);
        this.contextMenu = new ContextMenuStrip(this.components);
        this.pasteMenuItem = new ToolStripMenuItem();
        this.splitContainer.Panel1.SuspendLayout();
        this.splitContainer.Panel2.SuspendLayout();
        this.splitContainer.SuspendLayout();
        this.contextMenu.SuspendLayout();
        this.SuspendLayout();
        this.splitContainer.Dock = DockStyle.Fill;
        this.splitContainer.Location = new Point(0, 0);
        this.splitContainer.Name = "splitContainer";
        this.splitContainer.Panel1.Controls.Add(this.treeView);
        this.splitContainer.Panel2.Controls.Add(this.pictureBox);
        this.splitContainer.Panel2.Controls.Add(this.textBox);
        this.splitContainer.Size = new Size(600, 400);
        this.splitContainer.SplitterDistance = 200;
        this.splitContainer.TabIndex = 0;
        this.treeView.ContextMenuStrip = this.contextMenu;
        this.treeView.Dock = DockStyle.Fill;
        this.treeView.HideSelection = false;
        this.treeView.ImageList = this.imageList;
        this.treeView.Name = "treeView";
        this.treeView.ShowLines = false;
        this.treeView.ShowRootLines = false;
        this.treeView.TabIndex = 0;
        this.textBox.Dock = DockStyle.Fill;
        this.textBox.Multiline = true;
        this.textBox.Name = "textBox";
        this.textBox.ReadOnly = true;
        this.textBox.ScrollBars = ScrollBars.Both;
        this.textBox.TabIndex = 1;
        this.textBox.WordWrap = false;
        this.pictureBox.Dock = DockStyle.Fill;
        this.pictureBox.Name = "pictureBox";
        this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
        this.pictureBox.TabIndex = 2;
        this.pictureBox.TabStop = false;
        this.pictureBox.Visible = false;
        this.imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
        this.imageList.TransparentColor = Color.Transparent;
        this.imageList.Images.SetKeyName(0, CategoryTreeControl.ItemImageKey);
        this.imageList.Images.SetKeyName(1, CategoryTreeControl.KindOneImageKey);
        this.imageList.Images.SetKeyName(2, CategoryTreeControl.KindTwoImageKey);
        this.imageList.Images.SetKeyName(3, CategoryTreeControl.KindThreeImageKey);
        this.imageList.Images.SetKeyName(4, CategoryTreeControl.KindFourImageKey);
        this.imageList.Images.SetKeyName(5, CategoryTreeControl.KindFiveImageKey);
        this.contextMenu.Items.AddRange(new ToolStripItem[] { this.pasteMenuItem });
        this.contextMenu.Name = "contextMenu";
        this.pasteMenuItem.Name = "pasteMenuItem";
        this.pasteMenuItem.Text = "Paste into the link library...";
        this.Controls.Add(this.splitContainer);
        this.Name = "HistoryPanel";
        this.Size = new Size(600, 400);
        this.splitContainer.Panel1.ResumeLayout(false);
        this.splitContainer.Panel2.ResumeLayout(false);
        this.splitContainer.Panel2.PerformLayout();
        this.splitContainer.ResumeLayout(false);
        this.contextMenu.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
