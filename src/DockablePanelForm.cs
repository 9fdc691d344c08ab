/*
 * A borderless window with no taskbar entry that holds two lists in the same spot, a history tree
 * list and a bookmark list, under two colored tabs. Clicking a tab shows its list and recolors the
 * gradient body to match. Owners pass in the source trees, a target window handle and a selected
 * id through the Set methods, and activating an item in either list switches to that handle. A
 * toggle label flips the window between two sizes. A border hit test turns mouse positions near
 * the edges into resize codes and cursors.
 */
using System.Drawing;
using System.Windows.Forms;

public sealed class DockablePanelForm : Form {
    private TreeView primaryTree;
    private TreeView secondaryTree;
    /// <summary>
    /// Zero means no target; OpenTarget does nothing until SetTargetHandle stores a nonzero handle.
    /// </summary>
    private System.IntPtr hwndThumbnail;
    private int nMessageType;
    /// <summary>
    /// Starts false, so the first ToggleRollUp click applies whole_small_size (340 by 340) and the
    /// second applies whole_Big_size (170 by 340).
    /// </summary>
    private bool whole_Big;
    private System.ComponentModel.IContainer components;
    private GradientPanel2 panelWhole;
    private Label labelAppName;
    private Label labelBookmark;
    private Label labelHistory;
    private TreeListControl treeViewHistory;
    private Label labelHideShow;
    private ColorPreview tabBookmark;
    private ColorPreview tabHistory;
    private GradientPanel tabControlThree;
    private FileListView treeViewBookmark;
    private DelayedToolTip toolTipControl;
    private ImageList imageListToolbar;
    /// <summary>
    /// HitTestBorder resets this to whole_Padding on every call, so the initial 5 matters only
    /// before the first hit test.
    /// </summary>
    private int dynamicPadding = 5;

    public DockablePanelForm() {
        // The InitializeComponent() call is required for Windows Forms designer support.
        InitializeComponent();
        // Other code
        hwndThumbnail = System.IntPtr.Zero;
        labelAppName.Text = AppConstants.AppName; // 应用程序名称 Application name
        labelAppName.Font = new Font(StringTable.Get(23808642), 9f, FontStyle.Bold); // 加粗
        labelAppName.ForeColor = Color.Olive; // 橄榄色

        StartPosition = FormStartPosition.Manual;
        FormBorderStyle = FormBorderStyle.None;
        BackColor = Color.CadetBlue;
        ShowInTaskbar = false;
        ShowIcon = false;

        panelWhole.Dock = DockStyle.Fill;

        labelHideShow.Cursor = Cursors.Hand;
        // The key must match a name given with SetKeyName in InitializeComponent; ToggleRollUp
        // swaps between this key and 23821386.
        labelHideShow.Image = imageListToolbar.Images[StringTable.Get(23821757)];
        labelHideShow.Click += ToggleRollUp;

        // The bookmark list takes the history list's exact bounds, so both fill the same area and
        // the tab handlers only need to toggle visibility between them.
        treeViewBookmark.Visible = false;
        treeViewBookmark.Location = treeViewHistory.Location;
        treeViewBookmark.Size = treeViewHistory.Size;

        tabHistory.Click += ShowHistoryTree; // 显示历史树
        tabBookmark.Click += ShowBookmarkTree; // 显示书签树

        // Both lists send item activation to OpenTarget, so either list switches to the same
        // stored window handle.
        treeViewHistory.AddOpened(OpenTarget);
        treeViewBookmark.AddItemChosenHandler(OpenTarget);

        // All four controls share one tooltip text; ResetToolTips clears and reapplies this same
        // set.
        toolTipControl.SetToolTip(treeViewHistory.GetItemList(), StringTable.Get(23797195));
        toolTipControl.SetToolTip(treeViewBookmark.GetItemList(), StringTable.Get(23797195));
        toolTipControl.SetToolTip(labelHistory, StringTable.Get(23797195));
        toolTipControl.SetToolTip(labelBookmark, StringTable.Get(23797195));
    }

    /// <summary>
    /// whole_Big_size is 170 wide and whole_small_size is 340 wide; ToggleRollUp picks between them
    /// by the whole_Big flag, not by name.
    /// </summary>
    private static System.Drawing.Size whole_Big_size = new Size(170, 340);
    private static System.Drawing.Size whole_small_size = new Size(340, 340);
    /// <summary>
    /// Width in pixels of the edge band that HitTestBorder treats as a resize border.
    /// </summary>
    private static readonly int whole_Padding = 5; // 窗口拉伸的边缘控制宽度 Border extend pixles to be capture
    // 用于绘制边角标题栏的颜色
    private static readonly Color ClrL = Color.FromArgb(96, 96, 96); // Left 左侧高光
    private static readonly Color ClrR = Color.FromArgb(128, 128, 128); // Right 右侧阴影
    private static readonly Color ClrB = Color.FromArgb(0, 0, 0); // Border 边框

    // 重置工具提示
    private void ResetToolTips(object sender, System.EventArgs e) {
        toolTipControl.RemoveAll();
        toolTipControl.SetToolTip(treeViewHistory.GetItemList(), StringTable.Get(23797195));
        toolTipControl.SetToolTip(treeViewBookmark.GetItemList(), StringTable.Get(23797195));
        toolTipControl.SetToolTip(labelHistory, StringTable.Get(23797195));
        toolTipControl.SetToolTip(labelBookmark, StringTable.Get(23797195));
    }

    // 获得历史文件树视图
    internal TreeView GetPrimaryTree() {
        return primaryTree;
    }
    // 设置历史文件树视图
    internal void SetPrimaryTree(TreeView tree) {
        primaryTree = tree;
        // Stores the tree and hands it to the history list, so the getter and the list refer to
        // the same tree.
        treeViewHistory.SetSourceTree(primaryTree);
    }
    // 获得书签树
    internal TreeView GetSecondaryTree() {
        return secondaryTree;
    }
    // 设置书签树
    internal void SetSecondaryTree(TreeView tree) {
        secondaryTree = tree;
        treeViewBookmark.SetFolderTree(secondaryTree);
    }
    // 获得目标窗口句柄
    internal System.IntPtr GetTargetHandle() {
        return hwndThumbnail;
    }
    // 设置目标窗口句柄
    internal void SetTargetHandle(System.IntPtr handle) {
        hwndThumbnail = handle;
    }
    // 获得选中编号
    internal int GetSelectedId() {
        return nMessageType;
    }
    // 设置选中编号
    internal void SetSelectedId(int id) {
        nMessageType = id;
        // The id also becomes the bookmark list's item limit, so the getter and the list limit
        // stay equal.
        treeViewBookmark.SetItemLimit(nMessageType);
    }
    // 加载数据
    internal void ShowLeftView() {
        treeViewHistory.ReloadItems();
    }
    // 加载书签
    internal void RefreshRightView() {
        treeViewBookmark.RefreshList();
    }

    // 显示历史树 Show history Tree
    private void ShowHistoryTree(object sender, System.EventArgs e) {
        treeViewBookmark.Visible = false;
        treeViewHistory.Visible = true;
        treeViewHistory.Focus();
        // The body gradient takes the tab's own two colors so the open tab and the panel below it
        // look like one surface; InitializeComponent starts with the history tab's colors.
        tabControlThree.SetStartColor(tabHistory.GetBackgroundColor()); // 背景色
        tabControlThree.SetEndColor(tabHistory.GetActiveColor()); // 活动背景色
    }
    // 显示书签树 Show Bookmark Tree
    private void ShowBookmarkTree(object sender, System.EventArgs e) {
        treeViewHistory.Visible = false;
        treeViewBookmark.Visible = true;
        treeViewBookmark.Focus();
        tabControlThree.SetStartColor(tabBookmark.GetBackgroundColor());
        tabControlThree.SetEndColor(tabBookmark.GetActiveColor());
    }
    // 收缩窗口外观 Rolling up window appearance
    private void ToggleRollUp(object sender, System.EventArgs e) {
        // True means the window was last set to 340 by 340, so this branch returns to 170 by 340
        // with image key 23821757.
        if (whole_Big) { // 收缩态
            labelHideShow.Image = imageListToolbar.Images[StringTable.Get(23821757)];
            Size = whole_Big_size;
        }
        else { // 展开态
            labelHideShow.Image = imageListToolbar.Images[StringTable.Get(23821386)];
            Size = whole_small_size;
        }

        // The flag flips after resizing, then the history list's columns are refit to the new
        // width and the form is repainted.
        whole_Big = !whole_Big;
        treeViewHistory.ResizeColumns();
        this.Refresh();
    }

    private void OpenTarget(object sender, System.EventArgs e) {
        try {
            // With no handle there is nothing to switch to; any exception from the switch is
            // caught and ignored, so it does not escape the click handler.
            if (System.IntPtr.Zero == hwndThumbnail) {
                return;
            }
            NativeWindows.SwitchToWindow(hwndThumbnail);
        }
        catch (System.Exception) {
        }
    }

    // 窗口拉动提示
    private void treeViewHistory_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
        try {
            // Only a left press on a window in the Normal state, neither minimized nor maximized,
            // starts a resize.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left
                && this.WindowState == System.Windows.Forms.FormWindowState.Normal) {
                int result = 0;
                result = HitTestBorder(Size.Width, Size.Height, e.X, e.Y);
                if (result != 0) {
                    // Capture is released before the hit-test code is sent to the form's own
                    // handle with message 0xa1; a zero result, meaning the press was inside the
                    // border bands, sends nothing.
                    NativeMethods2.TryReleaseCapture();
                    NativeMethods2.SendWindowMessage(this.Handle, 0xa1, result, 0);
                }
            }
        }
        catch { }
    }

    // 窗口边角提示
    private void treeViewHistory_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
        try {
            int result = 0;
            result = HitTestBorder(Size.Width, Size.Height, e.X, e.Y);
            // Codes come from HitTestBorder: 10 and 11 are left and right, 12 and 15 top and
            // bottom, 13 and 17 top-left and bottom-right, 14 and 16 bottom-left and top-right; 0
            // restores the default cursor.
            switch (result) {
            case 10:
            case 11:
                this.Cursor = System.Windows.Forms.Cursors.SizeWE;
                break;
            case 12:
            case 15:
                this.Cursor = System.Windows.Forms.Cursors.SizeNS;
                break;
            case 13:
            case 17:
                this.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
                break;
            case 14:
            case 16:
                this.Cursor = System.Windows.Forms.Cursors.SizeNESW;
                break;
            default:
                this.Cursor = System.Windows.Forms.Cursors.Default;
                break;
            }
        }
        catch { }
    }

    // 边框 边角判断
    private int HitTestBorder(int width, int height, int x, int y) {
        // Each edge flag tests a band of whole_Padding pixels; with width 170, x from 0 to 4
        // counts as left and x from 166 up counts as right.
        dynamicPadding = whole_Padding; // 动态拉伸边缘
        int result = 0;
        bool[] edges = new bool[4];
        edges[0] = x < dynamicPadding; // 左
        edges[1] = y < dynamicPadding; // 上
        edges[2] = x > width - dynamicPadding; // 右
        edges[3] = y > height - dynamicPadding; // 底
        // 左边缘
        if (edges[0]) {
            // The inner test fails only when the point is in both the top and bottom bands, which
            // can happen only when the height is under 10.
            if (!edges[1] || !edges[3]) result = (10); // 左
        }
        // 顶部
        if (edges[1]) {
            if (!edges[0] || !edges[2]) result = (12); // 上
        }
        // 右边缘
        if (edges[2]) {
            if (!edges[1] || !edges[3]) result = (11); // 右
        }
        // 底部
        if (edges[3]) {
            if (!edges[0] || !edges[2]) result = (15); // 底
        }
        // 四角
        if (edges[0] && edges[1]) {
            result = (13);
        }
        if (edges[0] && edges[3]) {
            result = (16);
        }
        if (edges[2] && edges[1]) {
            result = (14);
        }
        if (edges[2] && edges[3]) {
            result = (17);
        }
        return result;
    }

    // 清理所有正在使用的资源。
    protected override void Dispose(bool disposing) {
        // imageListToolbar was created inside components, so disposing the container disposes it
        // too.
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Layout is suspended while controls are configured and added, then resumed; the image key
    /// names set at indices 1 and 2 are the keys the constructor and ToggleRollUp look up.
    /// </summary>
    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DockablePanelForm));
        this.imageListToolbar = new System.Windows.Forms.ImageList(this.components);
        this.panelWhole = new GradientPanel2();
        this.tabBookmark = new ColorPreview();
        this.tabHistory = new ColorPreview();
        this.labelHideShow = new System.Windows.Forms.Label();
        this.labelAppName = new System.Windows.Forms.Label();
        this.tabControlThree = new GradientPanel();
        this.treeViewBookmark = new FileListView();
        this.treeViewHistory = new TreeListControl();
        this.labelHistory = new System.Windows.Forms.Label();
        this.labelBookmark = new System.Windows.Forms.Label();
        this.toolTipControl = new DelayedToolTip();
        this.panelWhole.SuspendLayout();
        this.tabControlThree.SuspendLayout();
        this.SuspendLayout();
        // 
        // imageListToolbar
        // 
        this.imageListToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringTable.Get(23809775))));
        this.imageListToolbar.TransparentColor = System.Drawing.Color.Transparent;
        this.imageListToolbar.Images.SetKeyName(0, StringTable.Get(23806476));
        this.imageListToolbar.Images.SetKeyName(1, StringTable.Get(23821386));
        this.imageListToolbar.Images.SetKeyName(2, StringTable.Get(23821757));
        this.imageListToolbar.Images.SetKeyName(3, StringTable.Get(23806491));
        // 
        // panelWhole
        // 
        this.panelWhole.Controls.Add(this.tabBookmark);
        this.panelWhole.Controls.Add(this.tabHistory);
        this.panelWhole.Controls.Add(this.labelHideShow);
        this.panelWhole.Controls.Add(this.labelAppName);
        this.panelWhole.Controls.Add(this.tabControlThree);
        this.panelWhole.GradientEndColor = System.Drawing.Color.FromArgb(255, 247, 213);
        this.panelWhole.Location = new System.Drawing.Point(0, 4);
        this.panelWhole.Name = StringTable.Get(23797002);
        this.panelWhole.BorderDarkColor = System.Drawing.Color.Olive;
        this.panelWhole.Size = new System.Drawing.Size(168, 316);
        this.panelWhole.GradientStartColor = System.Drawing.Color.FromArgb(255, 227, 91);
        this.panelWhole.TabIndex = 0;
        // 
        // tabBookmark
        // 
        this.tabBookmark.SetBackgroundColor(System.Drawing.Color.FromArgb(173, 255, 221));
        this.tabBookmark.Location = new System.Drawing.Point(80, 32);
        this.tabBookmark.Name = StringTable.Get(23797111);
        this.tabBookmark.Size = new System.Drawing.Size(72, 20);
        this.tabBookmark.SetActiveColor(System.Drawing.Color.FromArgb(234, 255, 246));
        this.tabBookmark.TabIndex = 19;
        this.tabBookmark.SetCaption(StringTable.Get(23820057));
        this.tabBookmark.SetCaptionAlign(System.Drawing.ContentAlignment.BottomCenter);
        this.tabBookmark.SetCaptionPadding(new System.Windows.Forms.Padding(0, 0, 0, 2));
        // 
        // tabHistory
        // 
        this.tabHistory.SetBackgroundColor(System.Drawing.Color.FromArgb(173, 221, 255));
        this.tabHistory.Location = new System.Drawing.Point(8, 32);
        this.tabHistory.Name = StringTable.Get(23797084);
        this.tabHistory.Size = new System.Drawing.Size(72, 20);
        this.tabHistory.SetActiveColor(System.Drawing.Color.FromArgb(234, 246, 255));
        this.tabHistory.TabIndex = 18;
        this.tabHistory.SetCaption(StringTable.Get(23790722));
        this.tabHistory.SetCaptionAlign(System.Drawing.ContentAlignment.BottomCenter);
        this.tabHistory.SetCaptionPadding(new System.Windows.Forms.Padding(0, 0, 0, 2));
        // 
        // labelHideShow
        // 
        this.labelHideShow.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
        this.labelHideShow.BackColor = System.Drawing.Color.Transparent;
        this.labelHideShow.Location = new System.Drawing.Point(148, 8);
        this.labelHideShow.Name = StringTable.Get(23797070);
        this.labelHideShow.Size = new System.Drawing.Size(16, 16);
        this.labelHideShow.TabIndex = 5;
        this.labelHideShow.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // labelAppName
        // 
        this.labelAppName.BackColor = System.Drawing.Color.Transparent;
        this.labelAppName.Location = new System.Drawing.Point(8, 8);
        this.labelAppName.Name = StringTable.Get(23808227);
        this.labelAppName.Size = new System.Drawing.Size(136, 16);
        this.labelAppName.TabIndex = 1;
        this.labelAppName.Text = StringTable.Get(23794367);
        this.labelAppName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // tabControlThree
        // 
        this.tabControlThree.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
        | AnchorStyles.Left)
        | AnchorStyles.Right)));
        this.tabControlThree.Controls.Add(this.treeViewBookmark);
        this.tabControlThree.Controls.Add(this.treeViewHistory);
        this.tabControlThree.Controls.Add(this.labelHistory);
        this.tabControlThree.Controls.Add(this.labelBookmark);
        this.tabControlThree.SetEndColor(System.Drawing.Color.FromArgb(234, 246, 255));
        this.tabControlThree.Location = new System.Drawing.Point(8, 52);
        this.tabControlThree.Name = StringTable.Get(23794340);
        this.tabControlThree.SetHasInnerBorder(false);
        this.tabControlThree.SetHasOuterBorder(false);
        this.tabControlThree.Size = new System.Drawing.Size(152, 256);
        this.tabControlThree.SetStartColor(System.Drawing.Color.FromArgb(173, 221, 255));
        this.tabControlThree.TabIndex = 20;
        this.tabControlThree.SetText(null);
        this.tabControlThree.SetTextLeftPadding(0);
        this.tabControlThree.SetTextRightPadding(0);
        // 
        // treeViewBookmark
        // 
        this.treeViewBookmark.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
        | AnchorStyles.Left)
        | AnchorStyles.Right)));
        this.treeViewBookmark.Location = new System.Drawing.Point(44, 88);
        this.treeViewBookmark.Name = StringTable.Get(23794330);
        this.treeViewBookmark.Size = new System.Drawing.Size(104, 94);
        this.treeViewBookmark.TabIndex = 5;
        // 
        // treeViewHistory
        // 
        this.treeViewHistory.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
        | AnchorStyles.Left)
        | AnchorStyles.Right)));
        this.treeViewHistory.Location = new System.Drawing.Point(8, 8);
        this.treeViewHistory.Name = StringTable.Get(23794428);
        this.treeViewHistory.Size = new System.Drawing.Size(136, 208);
        this.treeViewHistory.TabIndex = 4;
        // 
        // labelHistory
        // 
        this.labelHistory.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
        | AnchorStyles.Right)));
        this.labelHistory.BackColor = System.Drawing.Color.Transparent;
        this.labelHistory.ForeColor = System.Drawing.Color.Black;
        this.labelHistory.Location = new System.Drawing.Point(8, 220);
        this.labelHistory.Name = StringTable.Get(23808268);
        this.labelHistory.Size = new System.Drawing.Size(136, 16);
        this.labelHistory.TabIndex = 2;
        this.labelHistory.Text = StringTable.Get(23794411);
        this.labelHistory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // labelBookmark
        // 
        this.labelBookmark.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
        | AnchorStyles.Right)));
        this.labelBookmark.BackColor = System.Drawing.Color.Transparent;
        this.labelBookmark.ForeColor = System.Drawing.Color.Black;
        this.labelBookmark.Location = new System.Drawing.Point(8, 236);
        this.labelBookmark.Name = StringTable.Get(23817855);
        this.labelBookmark.Size = new System.Drawing.Size(136, 16);
        this.labelBookmark.TabIndex = 3;
        this.labelBookmark.Text = StringTable.Get(23794368);
        this.labelBookmark.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // toolTipControl
        // 
        this.toolTipControl.AutoPopDelay = 5000;
        this.toolTipControl.InitialDelay = 500;
        this.toolTipControl.ReshowDelay = 100;
        // 
        // DockablePanelForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(170, 330);
        this.Controls.Add(this.panelWhole);
        FormBorderStyle = FormBorderStyle.None;
        this.Name = StringTable.Get(23794215);
        this.Text = StringTable.Get(23794192);
        this.panelWhole.ResumeLayout(false);
        this.tabControlThree.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
