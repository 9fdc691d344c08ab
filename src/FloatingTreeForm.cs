using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The snippet palette at the screen edge, the same shape as <see cref="FloatingPanelForm"/>: collapsed it is a tab,
/// expanded it lists the tree window's snippets with the selected one's text; copying one puts it on the clipboard.
/// </summary>
internal sealed class FloatingTreeForm : FloatingFormBase
{
    private IContainer components;
    private GradientPanel2 gradientPanel;
    private Label toggleLabel;
    private Label grip;
    private Label titleLabel;
    private TreeListControl treeList;
    private TextBox detailTextBox;
    private DelayedToolTip toolTip;
    private ImageList imageList;
    private TreeView treeView;
    private bool autoShow;
    private bool dragging;
    private Point dragStart;

    public FloatingTreeForm()
    {
        this.InitializeComponent();
        this.Top = FloatingFormBase.DefaultTop;
        this.Height = FloatingFormBase.DefaultHeight;
        this.Width = FloatingFormBase.CollapsedWidth;
        this.Left = FloatingFormBase.GetDockLocation(this.Width, this.Height, FloatingFormBase.DockOffsetX, FloatingFormBase.DockOffsetY).X;
        this.toggleLabel.Image = this.imageList.Images[StringTable.Get(23821386)];
        this.toolTip.SetToolTip(this.toggleLabel, StringTable.Get(23842426));
        this.toolTip.SetToolTip(this.grip, StringTable.Get(23841632));
        this.treeList.SetPathBox(this.detailTextBox);
        this.treeList.Enabled = false;
        this.detailTextBox.Enabled = false;
        this.treeList.AddCopied(new EventHandler(this.OnCopied));
        this.toggleLabel.Click += new EventHandler(this.OnToggleClick);
        this.grip.MouseDown += new MouseEventHandler(this.OnGripMouseDown);
        this.grip.MouseMove += new MouseEventHandler(this.OnGripMouseMove);
        this.grip.MouseUp += new MouseEventHandler(this.OnGripMouseUp);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    internal void SetTreeView(TreeView value)
    {
        this.treeView = value;
        this.treeList.SetSourceTree(this.treeView);
    }

    internal void SetAutoShow(bool value)
    {
        this.autoShow = value;
    }

    internal void ResetList()
    {
        this.treeList.ReloadItems();
    }

    private void OnToggleClick(object sender, EventArgs e)
    {
        this.TopMost = true;
        if (this.IsExpanded())
        {
            this.toggleLabel.Image = this.imageList.Images[StringTable.Get(23821386)];
            this.Width = FloatingFormBase.CollapsedWidth;
        }
        else
        {
            this.toggleLabel.Image = this.imageList.Images[StringTable.Get(23821757)];
            this.Width = FloatingFormBase.ExpandedWidth;
            this.ResetList();
            this.treeList.ResizeColumns();
        }
        this.Left = FloatingFormBase.GetDockLocation(this.Width, this.Height, FloatingFormBase.DockOffsetX, FloatingFormBase.DockOffsetY).X;
        this.SetExpanded(!this.IsExpanded());
        this.treeList.Enabled = this.IsExpanded();
        this.detailTextBox.Enabled = this.IsExpanded();
        if (this.treeList.Enabled)
        {
            this.treeList.Focus();
        }
        this.Refresh();
    }

    private void OnCopied(object sender, EventArgs e)
    {
        if (this.autoShow)
        {
            this.SetExpanded(false);
            this.OnToggleClick(sender, e);
        }
    }

    private void OnGripMouseDown(object sender, MouseEventArgs e)
    {
        if (MouseButtons.Left == e.Button)
        {
            this.dragStart = this.PointToScreen(new Point(e.X, e.Y));
            this.dragging = true;
        }
    }

    private void OnGripMouseMove(object sender, MouseEventArgs e)
    {
        if (MouseButtons.Left == e.Button && this.dragging)
        {
            Point current = this.PointToScreen(new Point(e.X, e.Y));
            this.Top = this.Location.Y + current.Y - this.dragStart.Y;
            this.dragStart = current;
        }
    }

    private void OnGripMouseUp(object sender, MouseEventArgs e)
    {
        if (MouseButtons.Left == e.Button)
        {
            this.dragging = false;
        }
    }

    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams createParams = base.CreateParams;
            createParams.ExStyle |= 128;
            return createParams;
        }
    }

    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(FloatingTreeForm));
        this.gradientPanel = new GradientPanel2();
        this.toggleLabel = new Label();
        this.grip = new Label();
        this.titleLabel = new Label();
        this.treeList = new TreeListControl();
        this.detailTextBox = new TextBox();
        this.toolTip = new DelayedToolTip();
        this.imageList = new ImageList(this.components);
        this.gradientPanel.SuspendLayout();
        this.SuspendLayout();
        this.gradientPanel.Controls.Add(this.detailTextBox);
        this.gradientPanel.Controls.Add(this.treeList);
        this.gradientPanel.Controls.Add(this.titleLabel);
        this.gradientPanel.Controls.Add(this.grip);
        this.gradientPanel.Controls.Add(this.toggleLabel);
        this.gradientPanel.Dock = DockStyle.Fill;
        this.gradientPanel.GradientEndColor = Color.FromArgb(234, 246, 255);
        this.gradientPanel.GradientStartColor = Color.FromArgb(173, 221, 255);
        this.gradientPanel.Location = new Point(0, 0);
        this.gradientPanel.Name = "gradientPanel";
        this.gradientPanel.ShowInnerBorder = false;
        this.gradientPanel.ShowOuterBorder = false;
        this.gradientPanel.Size = new Size(240, 320);
        this.gradientPanel.TabIndex = 0;
        this.toggleLabel.BackColor = Color.Transparent;
        this.toggleLabel.Location = new Point(0, 60);
        this.toggleLabel.Name = "toggleLabel";
        this.toggleLabel.Size = new Size(16, 56);
        this.toggleLabel.TabIndex = 0;
        this.grip.BackColor = Color.Transparent;
        this.grip.Cursor = Cursors.HSplit;
        this.grip.Location = new Point(0, 52);
        this.grip.Name = "grip";
        this.grip.Size = new Size(16, 8);
        this.grip.TabIndex = 1;
        this.titleLabel.BackColor = Color.Transparent;
        this.titleLabel.Location = new Point(24, 6);
        this.titleLabel.Name = "titleLabel";
        this.titleLabel.Size = new Size(120, 16);
        this.titleLabel.TabIndex = 2;
        this.titleLabel.Text = "Phrases";
        this.treeList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.treeList.Location = new Point(24, 28);
        this.treeList.Name = "treeList";
        this.treeList.Size = new Size(209, 200);
        this.treeList.TabIndex = 3;
        this.detailTextBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.detailTextBox.Location = new Point(24, 236);
        this.detailTextBox.Multiline = true;
        this.detailTextBox.Name = "detailTextBox";
        this.detailTextBox.ReadOnly = true;
        this.detailTextBox.ScrollBars = ScrollBars.Both;
        this.detailTextBox.Size = new Size(209, 76);
        this.detailTextBox.TabIndex = 4;
        this.detailTextBox.WordWrap = false;
        this.imageList.ImageStream = (ImageListStreamer)resources.GetObject(StringTable.Get(23809775));
        this.imageList.TransparentColor = Color.Transparent;
        this.imageList.Images.SetKeyName(0, StringTable.Get(23821386));
        this.imageList.Images.SetKeyName(1, StringTable.Get(23821757));
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(240, 320);
        this.Controls.Add(this.gradientPanel);
        this.Name = "FloatingTreeForm";
        this.gradientPanel.ResumeLayout(false);
        this.gradientPanel.PerformLayout();
        this.ResumeLayout(false);
    }
}
