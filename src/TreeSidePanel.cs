/*
 * A borderless tool window, kept off the taskbar, that shows a NodeListView of a source TreeView
 * inside a gradient panel and lets the user switch its width. SetTreeView passes the tree to the
 * list view, and RefreshTree asks the list view to reload. StartPosition is Manual, so the form
 * appears wherever the caller sets Location.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

public sealed class TreeSidePanel : Form
{
    private TreeView sourceTree;
    private bool isExpanded;
    private System.ComponentModel.IContainer components;

    public TreeSidePanel()
    {
        InitializeComponent();
        StartPosition = FormStartPosition.Manual;
        FormBorderStyle = FormBorderStyle.None;
        this.BackColor = System.Drawing.Color.CadetBlue;
        this.ShowInTaskbar = false;
        this.ShowIcon = false;
        pnlTool.Dock = DockStyle.Fill;
        lblToggle.Cursor = Cursors.Hand;
        lblToggle.Click += lblToggle_Click;
    }
    private readonly static System.Drawing.Size narrowSize = new System.Drawing.Size(170, 340);
    private readonly static System.Drawing.Size wideSize = new System.Drawing.Size(340, 340);
    internal TreeView GetTreeView()
    {
        return sourceTree;
    }
    /// <summary>
    /// The tree is stored here and also handed to nodeListView, which displays it.
    /// </summary>
    internal void SetTreeView(TreeView value)
    {
        sourceTree = value;
        nodeListView.SetSourceTree(sourceTree);
    }
    internal void RefreshTree()
    {
        nodeListView.RefreshItems();
    }
    /// <summary>
    /// isExpanded is read before it is flipped: an expanded panel shrinks to narrowSize, otherwise
    /// it grows to wideSize. Columns are resized afterwards because the list view, anchored on all
    /// sides, has just changed width.
    /// </summary>
    private void lblToggle_Click(object sender, EventArgs e)
    {
        if (isExpanded)
        {
            lblToggle.Text = StringTable.GetString(23841193);
            this.Size = narrowSize;
        }
        else
        {
            lblToggle.Text = StringTable.GetString(23810561);
            this.Size = wideSize;
        }
        isExpanded = !isExpanded;
        nodeListView.AutoSizeColumns();
        this.Refresh();
    }


    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.pnlTool = new GradientPanel2();
        this.lblToggle = new System.Windows.Forms.Label();
        this.nodeListView = new NodeListView();
        this.lblContractorType = new System.Windows.Forms.Label();
        this.lblMinuteMenus = new System.Windows.Forms.Label();
        this.lblCaption = new System.Windows.Forms.Label();
        this.pnlTool.SuspendLayout();
        this.SuspendLayout();
        // 
        // pnlTool
        // 
        this.pnlTool.Controls.Add(this.lblToggle);
        this.pnlTool.Controls.Add(this.nodeListView);
        this.pnlTool.Controls.Add(this.lblContractorType);
        this.pnlTool.Controls.Add(this.lblMinuteMenus);
        this.pnlTool.Controls.Add(this.lblCaption);
        this.pnlTool.GradientEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
        this.pnlTool.Location = new System.Drawing.Point(0, 4);
        this.pnlTool.Name = StringTable.GetString(23797002);
        this.pnlTool.BorderDarkColor = System.Drawing.Color.Blue;
        this.pnlTool.Size = new System.Drawing.Size(168, 316);
        this.pnlTool.GradientStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
        this.pnlTool.TabIndex = 0;
        // 
        // lblToggle
        // 
        this.lblToggle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))));
        this.lblToggle.BackColor = System.Drawing.Color.Transparent;
        this.lblToggle.Location = new System.Drawing.Point(148, 8);
        this.lblToggle.Name = StringTable.GetString(23797070);
        this.lblToggle.Size = new System.Drawing.Size(16, 16);
        this.lblToggle.TabIndex = 5;
        this.lblToggle.Text = StringTable.GetString(23841193);
        this.lblToggle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // nodeListView
        // 
        this.nodeListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.nodeListView.Location = new System.Drawing.Point(8, 28);
        this.nodeListView.Name = StringTable.GetString(23794428);
        this.nodeListView.Size = new System.Drawing.Size(152, 244);
        this.nodeListView.TabIndex = 4;
        // 
        // lblContractorType
        // 
        this.lblContractorType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.lblContractorType.BackColor = System.Drawing.Color.Transparent;
        this.lblContractorType.ForeColor = System.Drawing.Color.White;
        this.lblContractorType.Location = new System.Drawing.Point(8, 292);
        this.lblContractorType.Name = StringTable.GetString(23817855);
        this.lblContractorType.Size = new System.Drawing.Size(152, 16);
        this.lblContractorType.TabIndex = 3;
        this.lblContractorType.Text = StringTable.GetString(23840831);
        this.lblContractorType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // lblMinuteMenus
        // 
        this.lblMinuteMenus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.lblMinuteMenus.BackColor = System.Drawing.Color.Transparent;
        this.lblMinuteMenus.ForeColor = System.Drawing.Color.White;
        this.lblMinuteMenus.Location = new System.Drawing.Point(8, 276);
        this.lblMinuteMenus.Name = StringTable.GetString(23808268);
        this.lblMinuteMenus.Size = new System.Drawing.Size(152, 16);
        this.lblMinuteMenus.TabIndex = 2;
        this.lblMinuteMenus.Text = StringTable.GetString(23840784);
        this.lblMinuteMenus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // lblCaption
        // 
        this.lblCaption.BackColor = System.Drawing.Color.Transparent;
        this.lblCaption.Location = new System.Drawing.Point(8, 8);
        this.lblCaption.Name = StringTable.GetString(23816351);
        this.lblCaption.Size = new System.Drawing.Size(104, 16);
        this.lblCaption.TabIndex = 1;
        this.lblCaption.Text = StringTable.GetString(23840879);
        this.lblCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // TreeSidePanel
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(170, 330);
        this.Controls.Add(this.pnlTool);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = StringTable.GetString(23841185);
        this.Text = StringTable.GetString(23794192);
        this.pnlTool.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    private GradientPanel2 pnlTool;
    private System.Windows.Forms.Label lblToggle;
    private NodeListView nodeListView;
    private System.Windows.Forms.Label lblContractorType;
    private System.Windows.Forms.Label lblMinuteMenus;
    private System.Windows.Forms.Label lblCaption;
}
