/*
 * A topmost tool window with three tabbed item lists and a four-button toolbar that shows the
 * foreground window's process name in a caption. A half-second timer, started on Load, polls the
 * foreground window and records it unless focus is on this form or its host. Each tick also
 * enables the open button from the action window's state. Activating an item in any list brings
 * the recorded window to the front, with the timer paused meanwhile. Toolbar clicks raise four
 * events whose subscriber lists are changed without locks. A user close only hides the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;

public sealed class ProcessWatcherForm : FormBase
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Timer m_uiTimer;
    private System.Windows.Forms.TabControl m_tabControl;
    private System.Windows.Forms.TabPage m_treeViewPage;
    private System.Windows.Forms.TabPage m_httpViewPage;
    private TreeListControl m_treeViewForm;
    private FileListView m_logViewForm;
    private System.Windows.Forms.ToolStrip m_toolStrip;
    private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator;
    private System.Windows.Forms.ToolStripButton m_modeNewToolStripButton;
    private System.Windows.Forms.ImageList m_imageList;
    private DelayedToolTip m_ToolTip;
    private System.Windows.Forms.TabPage m_testPage;
    private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton m_receiveToolStripButton;
    private System.Windows.Forms.ToolStripButton m_saveToolStripButton;
    private DetailsPanel m_blueBlobsForm;
    private System.Windows.Forms.ToolStripSeparator m_ToolStripSeparator2;
    private System.Windows.Forms.ToolStripButton m_openToolStripButton;

    /// <summary>
    /// Subscriber lists for the toolbar buttons, raised by the A1, A2, B1 and B2 click handlers in
    /// that order. They are changed only through the Add and Remove methods below.
    /// </summary>
    private EventHandler m_OnRefresh;
    private EventHandler m_OnWindowChanged;
    private EventHandler m_OnPin;
    private EventHandler m_OnExit;

    private TreeView m_processTree;
    private TreeView m_windowTree;
    private MainForm m_profile;
    private ActionWindow m_actionWindow;
    private DockablePanelForm m_hostWindow;
    private int m_selectedPage;
    private int m_detailLevel;
    /// <summary>
    /// The last foreground window recorded by the timer that was neither this form nor the host.
    /// OnItemActivated brings it forward, and IntPtr.Zero makes that handler do nothing.
    /// </summary>
    private IntPtr m_currentWindow;
    /// <summary>
    /// The host window's handle, taken in SetHostWindow, so focus moving to the host does not
    /// replace the recorded window.
    /// </summary>
    private IntPtr m_myWindow;

    // ========================================
    public ProcessWatcherForm()
    {
        // This must run first, because every control used below is created inside
        // InitializeComponent.
        this.InitializeComponent();

        this.Text = AppConstants.AppName;
        this.ShowInTaskbar = false;
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.Manual;
        this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
        this.TopMost = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;

        // A 500 ms interval, held stopped here so no tick runs before OnLoad starts the timer.
        this.m_uiTimer.Interval = 500;
        this.m_uiTimer.Stop();
        this.m_uiTimer.Tick += new EventHandler(this.OnTimerStep);

        this.m_tabControl.Dock = DockStyle.Fill;
        this.m_treeViewForm.Dock = DockStyle.Fill;
        this.m_logViewForm.Dock = DockStyle.Fill;
        this.m_blueBlobsForm.Dock = DockStyle.Fill;

        this.Load += new EventHandler(this.OnLoad);
        this.FormClosing += new FormClosingEventHandler(this.OnClosing);

        #region 単純な前面表示だけでなく、表の切り替えもできるようにしてみる。
        // These keys must match the names given with SetKeyName in InitializeComponent. An unknown
        // key gives a tab with no icon, and the Images indexer returns null for it.
        this.m_tabControl.ImageList = this.m_imageList;
        this.m_treeViewPage.ImageKey = "my baseball bat.ico";
        this.m_httpViewPage.ImageKey = "mybat.ico";
        this.m_testPage.ImageKey = "mychip.ico";

        // These replace the button images loaded from the form's resources with entries from the
        // image list.
        this.m_modeNewToolStripButton.Image = this.m_imageList.Images["hair drying.ico"];
        this.m_receiveToolStripButton.Image = this.m_imageList.Images["my prayer.ico"];
        this.m_openToolStripButton.Image = this.m_imageList.Images["my gameball.ico"];
        this.m_saveToolStripButton.Image = this.m_imageList.Images["my zubon.ico"];
        // The help text joins two resource strings and is attached to each view's inner item list
        // rather than to the view itself.
        string helpString = string.Empty;
        helpString += csscript.Properties.Resources.HELP_View_A1;
        helpString += csscript.Properties.Resources.HELP_View_A2;
        this.m_ToolTip.SetToolTip(this.m_treeViewForm.GetItemList(), helpString);
        this.m_ToolTip.SetToolTip(this.m_logViewForm.GetItemList(), helpString);
        this.m_ToolTip.SetToolTip(this.m_blueBlobsForm.GetItemList(), helpString);

        // All three views send item activation to the same handler, so choosing an item on any tab
        // brings the recorded window forward.
        this.m_treeViewForm.AddOpened(new EventHandler(this.OnItemActivated));
        this.m_logViewForm.AddItemChosenHandler(new EventHandler(this.OnItemActivated));
        this.m_blueBlobsForm.AddItemChosenHandler(new EventHandler(this.OnItemActivated));
        #endregion

        this.m_modeNewToolStripButton.Click += new EventHandler(this.OnToolClickA1);
        this.m_openToolStripButton.Click += new EventHandler(this.OnToolClickA2);
        this.m_receiveToolStripButton.Click += new EventHandler(this.OnToolClickB1);
        this.m_saveToolStripButton.Click += new EventHandler(this.OnToolClickB2);
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && (null != components))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region 「デザイナで生成されたコード」
    /// <summary>
    /// デザイナ サポートに必要なメソッドです。
    /// このメソッドの内容をコード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessWatcherForm));
        this.m_uiTimer = new System.Windows.Forms.Timer(this.components);
        this.m_tabControl = new System.Windows.Forms.TabControl();
        this.m_treeViewPage = new System.Windows.Forms.TabPage();
        this.m_treeViewForm = new TreeListControl();
        this.m_httpViewPage = new System.Windows.Forms.TabPage();
        this.m_logViewForm = new FileListView();
        this.m_testPage = new System.Windows.Forms.TabPage();
        this.m_blueBlobsForm = new DetailsPanel();
        this.m_toolStrip = new System.Windows.Forms.ToolStrip();
        this.m_toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.m_modeNewToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_openToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.m_receiveToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_ToolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.m_saveToolStripButton = new System.Windows.Forms.ToolStripButton();
        this.m_imageList = new System.Windows.Forms.ImageList(this.components);
        this.m_ToolTip = new DelayedToolTip();
        this.m_tabControl.SuspendLayout();
        this.m_treeViewPage.SuspendLayout();
        this.m_httpViewPage.SuspendLayout();
        this.m_testPage.SuspendLayout();
        this.m_toolStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // m_tabControl
        // 
        this.m_tabControl.Controls.Add(this.m_treeViewPage);
        this.m_tabControl.Controls.Add(this.m_httpViewPage);
        this.m_tabControl.Controls.Add(this.m_testPage);
        this.m_tabControl.ItemSize = new System.Drawing.Size(59, 24);
        this.m_tabControl.Location = new System.Drawing.Point(4, 28);
        this.m_tabControl.Name = "m_tabControl";
        this.m_tabControl.SelectedIndex = 0;
        this.m_tabControl.Size = new System.Drawing.Size(272, 208);
        this.m_tabControl.TabIndex = 6;
        // 
        // m_treeViewPage
        // 
        this.m_treeViewPage.Controls.Add(this.m_treeViewForm);
        this.m_treeViewPage.Location = new System.Drawing.Point(4, 28);
        this.m_treeViewPage.Name = "m_treeViewPage";
        this.m_treeViewPage.Size = new System.Drawing.Size(264, 176);
        this.m_treeViewPage.TabIndex = 0;
        this.m_treeViewPage.Text = "tree";
        this.m_treeViewPage.UseVisualStyleBackColor = true;
        // 
        // m_treeViewForm
        // 
        this.m_treeViewForm.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.m_treeViewForm.Location = new System.Drawing.Point(4, 4);
        this.m_treeViewForm.Name = "m_treeViewForm";
        this.m_treeViewForm.Size = new System.Drawing.Size(252, 160);
        this.m_treeViewForm.TabIndex = 6;
        // 
        // m_httpViewPage
        // 
        this.m_httpViewPage.Controls.Add(this.m_logViewForm);
        this.m_httpViewPage.Location = new System.Drawing.Point(4, 28);
        this.m_httpViewPage.Name = "m_httpViewPage";
        this.m_httpViewPage.Size = new System.Drawing.Size(264, 176);
        this.m_httpViewPage.TabIndex = 1;
        this.m_httpViewPage.Text = "log";
        this.m_httpViewPage.UseVisualStyleBackColor = true;
        // 
        // m_logViewForm
        // 
        this.m_logViewForm.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.m_logViewForm.Location = new System.Drawing.Point(4, 4);
        this.m_logViewForm.Name = "m_logViewForm";
        this.m_logViewForm.Size = new System.Drawing.Size(252, 164);
        this.m_logViewForm.TabIndex = 7;
        // 
        // m_testPage
        // 
        this.m_testPage.Controls.Add(this.m_blueBlobsForm);
        this.m_testPage.Location = new System.Drawing.Point(4, 28);
        this.m_testPage.Name = "m_testPage";
        this.m_testPage.Size = new System.Drawing.Size(264, 176);
        this.m_testPage.TabIndex = 2;
        this.m_testPage.Text = "test";
        this.m_testPage.UseVisualStyleBackColor = true;
        // 
        // m_blueBlobsForm
        // 
        this.m_blueBlobsForm.Location = new System.Drawing.Point(4, 4);
        this.m_blueBlobsForm.Name = "m_blueBlobsForm";
        this.m_blueBlobsForm.Size = new System.Drawing.Size(168, 108);
        this.m_blueBlobsForm.TabIndex = 0;
        // 
        // m_toolStrip
        // 
        this.m_toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.m_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.m_toolStripSeparator,
        this.m_modeNewToolStripButton,
        this.m_openToolStripButton,
        this.m_toolStripSeparator1,
        this.m_receiveToolStripButton,
        this.m_ToolStripSeparator2,
        this.m_saveToolStripButton});
        this.m_toolStrip.Location = new System.Drawing.Point(0, 0);
        this.m_toolStrip.Name = "m_toolStrip";
        this.m_toolStrip.Size = new System.Drawing.Size(292, 25);
        this.m_toolStrip.TabIndex = 7;
        this.m_toolStrip.Text = "toolStrip1";
        // 
        // m_toolStripSeparator
        // 
        this.m_toolStripSeparator.Name = "m_toolStripSeparator";
        this.m_toolStripSeparator.Size = new System.Drawing.Size(6, 25);
        // 
        // m_modeNewToolStripButton
        // 
        this.m_modeNewToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_modeNewToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_modeNewToolStripButton.Image")));
        this.m_modeNewToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_modeNewToolStripButton.Name = "m_modeNewToolStripButton";
        this.m_modeNewToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_modeNewToolStripButton.Text = "toolStripButton3";
        // 
        // m_openToolStripButton
        // 
        this.m_openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_openToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_openToolStripButton.Image")));
        this.m_openToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_openToolStripButton.Name = "m_openToolStripButton";
        this.m_openToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_openToolStripButton.Text = "toolStripButton2";
        // 
        // m_toolStripSeparator1
        // 
        this.m_toolStripSeparator1.Name = "m_toolStripSeparator1";
        this.m_toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
        // 
        // m_receiveToolStripButton
        // 
        this.m_receiveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_receiveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_receiveToolStripButton.Image")));
        this.m_receiveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_receiveToolStripButton.Name = "m_receiveToolStripButton";
        this.m_receiveToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_receiveToolStripButton.Text = "toolStripButton1";
        // 
        // m_ToolStripSeparator2
        // 
        this.m_ToolStripSeparator2.Name = "m_ToolStripSeparator2";
        this.m_ToolStripSeparator2.Size = new System.Drawing.Size(6, 25);
        // 
        // m_saveToolStripButton
        // 
        this.m_saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.m_saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("m_saveToolStripButton.Image")));
        this.m_saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.m_saveToolStripButton.Name = "m_saveToolStripButton";
        this.m_saveToolStripButton.Size = new System.Drawing.Size(23, 22);
        this.m_saveToolStripButton.Text = "toolStripButton4";
        // 
        // m_imageList
        // 
        this.m_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageList.ImageStream")));
        this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
        this.m_imageList.Images.SetKeyName(0, "my baseball bat.ico");
        this.m_imageList.Images.SetKeyName(1, "mybat.ico");
        this.m_imageList.Images.SetKeyName(2, "mychip.ico");
        this.m_imageList.Images.SetKeyName(3, "hair drying.ico");
        this.m_imageList.Images.SetKeyName(4, "my prayer.ico");
        this.m_imageList.Images.SetKeyName(5, "my zubon.ico");
        this.m_imageList.Images.SetKeyName(6, "my gameball.ico");
        // 
        // m_ToolTip
        // 
        this.m_ToolTip.AutoPopDelay = 5000;
        this.m_ToolTip.InitialDelay = 500;
        this.m_ToolTip.ReshowDelay = 100;
        // 
        // Viewer1Form
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(292, 266);
        this.Controls.Add(this.m_tabControl);
        this.Controls.Add(this.m_toolStrip);
        HelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
        this.Name = "Viewer1Form";
        HelpProvider.SetShowHelp(this, true);
        this.Text = "Viewer1Form";
        this.Controls.SetChildIndex(this.m_toolStrip, 0);
        this.Controls.SetChildIndex(this.m_tabControl, 0);
        this.m_tabControl.ResumeLayout(false);
        this.m_treeViewPage.ResumeLayout(false);
        this.m_httpViewPage.ResumeLayout(false);
        this.m_testPage.ResumeLayout(false);
        this.m_toolStrip.ResumeLayout(false);
        this.m_toolStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    #endregion

    /// <summary>
    /// Adds a subscriber without a lock. The handler is combined onto a snapshot, and
    /// CompareExchange publishes the result only if the field still holds that snapshot. Otherwise
    /// the newer value it returns becomes the snapshot and the loop tries again, so concurrent adds
    /// are not lost. The other three Add/Remove pairs use the same loop.
    /// </summary>
    internal void AddRefreshHandler(EventHandler handler)
    {
        EventHandler handlers = this.m_OnRefresh;
        EventHandler hZ;
        do
        {
            hZ = handlers;
            EventHandler onRefresh = (EventHandler)EventHandler.Combine(hZ, handler);
            handlers = Interlocked.CompareExchange<EventHandler>(ref this.m_OnRefresh, onRefresh, hZ);
        } while (handlers != hZ);
    }
    /// <summary>
    /// Delegate.Remove drops the last matching occurrence of the handler. Removing a handler that
    /// was never added leaves the list as it is, and the loop ends after one pass.
    /// </summary>
    internal void RemoveRefreshHandler(EventHandler handler)
    {
        EventHandler handlers = this.m_OnRefresh;
        EventHandler hZ;
        do
        {
            hZ = handlers;
            EventHandler onRefresh = (EventHandler)EventHandler.Remove(hZ, handler);
            handlers = Interlocked.CompareExchange<EventHandler>(ref this.m_OnRefresh, onRefresh, hZ);
        } while (handlers != hZ);
    }

    internal void AddWindowChangedHandler(EventHandler handler)
    {
        EventHandler handlers = this.m_OnWindowChanged;
        EventHandler hZ;
        do
        {
            hZ = handlers;
            EventHandler onWindowChanged = (EventHandler)EventHandler.Combine(hZ, handler);
            handlers = Interlocked.CompareExchange<EventHandler>(ref this.m_OnWindowChanged, onWindowChanged, hZ);
        } while (handlers != hZ);
    }
    internal void RemoveWindowChangedHandler(EventHandler handler)
    {
        EventHandler handlers = this.m_OnWindowChanged;
        EventHandler hZ;
        do
        {
            hZ = handlers;
            EventHandler onWindowChanged = (EventHandler)EventHandler.Remove(hZ, handler);
            handlers = Interlocked.CompareExchange<EventHandler>(ref this.m_OnWindowChanged, onWindowChanged, hZ);
        } while (handlers != hZ);
    }

    internal void AddPinHandler(EventHandler handler)
    {
        EventHandler handlers = this.m_OnPin;
        EventHandler hZ;
        do
        {
            hZ = handlers;
            EventHandler onPin = (EventHandler)EventHandler.Combine(hZ, handler);
            handlers = Interlocked.CompareExchange<EventHandler>(ref this.m_OnPin, onPin, hZ);
        } while (handlers != hZ);
    }
    internal void RemovePinHandler(EventHandler handler)
    {
        EventHandler handlers = this.m_OnPin;
        EventHandler hZ;
        do
        {
            hZ = handlers;
            EventHandler onPin = (EventHandler)EventHandler.Remove(hZ, handler);
            handlers = Interlocked.CompareExchange<EventHandler>(ref this.m_OnPin, onPin, hZ);
        } while (handlers != hZ);
    }

    internal void AddExitHandler(EventHandler handler)
    {
        EventHandler handlers = this.m_OnExit;
        EventHandler hZ;
        do
        {
            hZ = handlers;
            EventHandler onExit = (EventHandler)EventHandler.Combine(hZ, handler);
            handlers = Interlocked.CompareExchange<EventHandler>(ref this.m_OnExit, onExit, hZ);
        } while (handlers != hZ);
    }
    internal void RemoveExitHandler(EventHandler handler)
    {
        EventHandler handlers = this.m_OnExit;
        EventHandler hZ;
        do
        {
            hZ = handlers;
            EventHandler onExit = (EventHandler)EventHandler.Remove(hZ, handler);
            handlers = Interlocked.CompareExchange<EventHandler>(ref this.m_OnExit, onExit, hZ);
        } while (handlers != hZ);
    }

    internal TreeView GetProcessTree()
    {
        return this.m_processTree;
    }
    /// <summary>
    /// The tree is also handed to the tree tab's view, which reads its items from it.
    /// </summary>
    internal void SetProcessTree(TreeView value)
    {
        this.m_processTree = value;
        this.m_treeViewForm.SetSourceTree(this.m_processTree);
    }
    internal TreeView GetWindowTree()
    {
        return this.m_windowTree;
    }
    /// <summary>
    /// One window tree feeds both the log tab and the test tab.
    /// </summary>
    internal void SetWindowTree(TreeView value)
    {
        this.m_windowTree = value;
        this.m_logViewForm.SetFolderTree(this.m_windowTree);
        this.m_blueBlobsForm.SetWindowTree(this.m_windowTree);
    }
    internal MainForm GetProfile()
    {
        return this.m_profile;
    }
    internal void SetProfile(MainForm value)
    {
        this.m_profile = value;
    }
    internal ActionWindow GetActionWindow()
    {
        return this.m_actionWindow;
    }
    internal void SetActionWindow(ActionWindow value)
    {
        this.m_actionWindow = value;
    }
    internal DockablePanelForm GetHostWindow()
    {
        return this.m_hostWindow;
    }
    /// <summary>
    /// Handle is read at once. Reading it creates the host's native window if that window does not
    /// exist yet, and a null host throws here.
    /// </summary>
    internal void SetHostWindow(DockablePanelForm value)
    {
        this.m_hostWindow = value;
        this.m_myWindow = this.m_hostWindow.Handle;
    }
    internal int GetSelectedPage()
    {
        return this.m_selectedPage;
    }
    /// <summary>
    /// The stored page number is passed on to the log view as its item limit.
    /// </summary>
    internal void SetSelectedPage(int value)
    {
        this.m_selectedPage = value;
        this.m_logViewForm.SetItemLimit(this.m_selectedPage);
    }
    internal int GetDetailLevel()
    {
        return this.m_detailLevel;
    }
    /// <summary>
    /// The detail level is passed on to the test tab's panel.
    /// </summary>
    internal void SetDetailLevel(int value)
    {
        this.m_detailLevel = value;
        this.m_blueBlobsForm.SetDetailLevel(this.m_detailLevel);
    }

    internal void ClearProcessTree()
    {
        this.m_treeViewForm.ReloadItems();
    }
    internal void RefreshViews()
    {
        this.m_logViewForm.RefreshList();
        this.m_blueBlobsForm.RefreshDetails();
    }

    internal void StartRefreshTimer()
    {
        this.m_uiTimer.Start();
    }
    /// <summary>
    /// The timer starts only at run time, not when the form is hosted in the designer.
    /// </summary>
    private void OnLoad(object sender, EventArgs e)
    {
        if (this.DesignMode)
        {
            return;
        }
        this.StartRefreshTimer();
    }
    /// <summary>
    /// Only a user close is cancelled and turned into Hide, so the form and its state stay
    /// available. Closes for other reasons, such as application exit, go ahead.
    /// </summary>
    private void OnClosing(object sender, FormClosingEventArgs e)
    {
        if (CloseReason.UserClosing == e.CloseReason)
        {
            e.Cancel = true;
            this.Hide();
        }
    }
    private void OnTimerStep(object sender, EventArgs e)
    {
        #region デザイナから入った場合は、呼ばない。
        if (this.DesignMode)
        {
            return;
        }
        #endregion
        try
        {
            #region 開始ボタンを抑制する。
            // With no action window the button is left unchanged. Otherwise it is disabled while
            // DoesBoot is true, and enabled only while the action window is visible.
            if (!(null == this.m_actionWindow))
            {
                if (this.m_actionWindow.DoesBoot())
                {
                    this.m_openToolStripButton.Enabled = false;
                }
                else
                {
                    bool visible = this.m_actionWindow.Visible;
                    this.m_openToolStripButton.Enabled = visible;
                }
            }
            #endregion
            #region カレントウィンドウ名称を更新する。
            // When focus is on this form or its host, the tick returns early. The recorded window
            // and the caption then still describe the previously focused application, which item
            // activation needs to bring back.
            IntPtr hWnd = NativeWindows.GetForegroundWindow();
            if (IntPtr.Zero == hWnd)
            {
                this.GetCaptionControl().Text = string.Empty;
            }
            if (hWnd == this.Handle)
            {
                return;
            }
            if (hWnd == this.m_myWindow)
            {
                return;
            }
            this.m_currentWindow = hWnd;
            Process proc = NativeWindows.GetProcessOfWindow(this.m_currentWindow);
            string processName = proc.ProcessName;
            string fileName = string.Empty;
            // MainModule can throw for processes this one may not inspect. The failure is dropped,
            // and the file name stays empty.
            try
            {
                fileName = proc.MainModule.FileName;
            }
            catch (Exception)
            {
            }
            // The Process object is released once its name has been read. Only the name goes into
            // the caption, after the resource prefix.
            proc.Dispose();

            string titleText = csscript.Properties.Resources.TitlePrefix;
            titleText += processName;
            this.GetCaptionControl().Text = titleText;
            #endregion
        }
        catch (Exception ex)
        {
            // Any failure during a tick is caught and dropped, so the timer keeps firing on later
            // intervals.
            string messageText = ex.Message;
        }
    }
    /// <summary>
    /// The timer is stopped while the recorded window is brought forward. It is restarted in
    /// finally on every path, including the early return and exceptions, and restarting begins a
    /// fresh 500 ms interval.
    /// </summary>
    private void OnItemActivated(object sender, EventArgs e)
    {
        try
        {
            this.m_uiTimer.Stop();
            #region カレントウィンドウを手前に引き出す
            if (IntPtr.Zero == this.m_currentWindow)
            {
                return;
            }
            NativeWindows.SetForegroundWindow(this.m_currentWindow);
            #endregion
        }
        catch (Exception ex)
        {
            string messageText = ex.Message;
        }
        finally
        {
            this.m_uiTimer.Start();
        }
    }
    /// <summary>
    /// Each click handler raises its event with this form as the sender and the click's own
    /// EventArgs. The null test skips raising the event when there are no subscribers.
    /// </summary>
    private void OnToolClickA1(object sender, EventArgs e)
    {
        if (this.m_OnRefresh != null)
        {
            this.m_OnRefresh(this, e);
        }
    }
    private void OnToolClickA2(object sender, EventArgs e)
    {
        if (this.m_OnWindowChanged != null)
        {
            this.m_OnWindowChanged(this, e);
        }
    }
    private void OnToolClickB1(object sender, EventArgs e)
    {
        if (this.m_OnPin != null)
        {
            this.m_OnPin(this, e);
        }
    }
    private void OnToolClickB2(object sender, EventArgs e)
    {
        if (this.m_OnExit != null)
        {
            this.m_OnExit(this, e);
        }
    }
}
