using System;
using System.Windows.Forms;

/// <summary>
/// The window the tray's Links menu opens a record in: a NodeViewerPanel showing one record, whose save/copy start,
/// end and "copied" events it hands on as suspend, resume and restore-focus. Closing it only hides it.
/// </summary>
internal sealed class RecordViewerForm : FormBase
{
    private System.ComponentModel.IContainer components;
    private NodeViewerPanel viewerPanel;
    private ImageList iconImages;

    public RecordViewerForm()
    {
        this.InitializeComponent();
        this.viewerPanel.Dock = DockStyle.Fill;
        this.viewerPanel.SetIconImages(this.iconImages);
        this.FormClosing += new FormClosingEventHandler(this.RecordViewerForm_FormClosing);
    }

    internal void AddSuspendHandler(EventHandler handler)
    {
        this.viewerPanel.AddContentChanged(handler);
    }

    internal void AddResumeHandler(EventHandler handler)
    {
        this.viewerPanel.AddNavigated(handler);
    }

    internal void AddRestoreFocusHandler(EventHandler handler)
    {
        this.viewerPanel.AddDirtyChanged(handler);
    }

    /// <summary>Shows the record; edits made in the viewer are written back into it.</summary>
    internal void ShowRecord(RecordData record)
    {
        string name, description, author, location, url;
        NodeKind kind;
        RecordHelper.ReadRecord(record, out name, out description, out author, out location, out url, out kind);
        TreeNode node = new TreeNode(record.GetTitle());
        node.Tag = record;
        this.viewerPanel.ShowNodeContent(kind, description, author, location, url, node, record.GetTitle());
    }

    private void RecordViewerForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (e.CloseReason == CloseReason.UserClosing)
        {
            e.Cancel = true;
            this.Hide();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.viewerPanel = new NodeViewerPanel();
        this.iconImages = new ImageList(this.components);
        this.SuspendLayout();
        this.viewerPanel.Location = new System.Drawing.Point(0, 0);
        this.viewerPanel.Name = "viewerPanel";
        this.viewerPanel.Size = new System.Drawing.Size(484, 421);
        this.viewerPanel.TabIndex = 0;
        this.iconImages.ColorDepth = ColorDepth.Depth32Bit;
        this.iconImages.ImageSize = new System.Drawing.Size(16, 16);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(484, 421);
        this.Controls.Add(this.viewerPanel);
        this.Name = "RecordViewerForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.Manual;
        this.ResumeLayout(false);
    }
}
