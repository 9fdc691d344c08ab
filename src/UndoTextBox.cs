/*
 * A multiline TextBox that keeps its own undo and redo history as text-and-selection snapshots,
 * used by Ctrl+Z, Ctrl+Y and the context menu instead of the native undo. Each TextChanged appends
 * a snapshot unless m_undo_redoFlag marks the change as made by Undo or Redo. SetMenuUndoRedo
 * recomputes the menu from Enabled, ReadOnly and two optional groups, and SetCommand keeps an
 * attached FormattingToolbar's first two buttons in step with the history.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

internal sealed class UndoTextBox : TextBox
{
	/// <summary>
	/// SetTabStops sends EM_SETTABSTOPS through this import, passing the stop widths as an int
	/// array.
	/// </summary>
	[DllImport("User32.dll")]
	private static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, int wParam, int[] lParam);
	public UndoTextBox()
	{
		InitializeComponent();
		this.AcceptsTab = true;
        this.AcceptsReturn = true;
		this.Multiline = true;
		this.Height = 32;
		// Four matches the DefaultValue of TabLength; the matching tab stop is only sent once
		// OnCreateControl runs.
		m_spaceChars = 4;
		this.ContextMenuStrip = this.m_memu;
		m_undo_redoFlag = false;
		CanUndo_b = false;
		m_redo = false;
		// Both optional groups start hidden; SetMenuUndoRedo then removes them from the menu the
		// first time it opens.
		SetSearchEnabled(false);
		SetPrintEnabled(false);
		// History starts as one empty snapshot. m_undoCnt is the position of the current snapshot
		// and m_lastIndex the newest one, so undo needs m_undoCnt above 0 and redo needs it below
		// m_lastIndex.
		m_ary = new UndoSnapshot[] { new UndoSnapshot(0, 0, string.Empty) };
		m_lastIndex = 0;
		m_undoCnt = 0;
		this.TextChanged += Control_TextChanged;
		更改撤销.Click += HandleUndoClick;
		更改重做.Click += HandleRedoClick;
		剪切文本.Click += HandleCutClick;
		复制文本.Click += HandleCopyClick;
		粘贴文本.Click += HandlePasteClick;
		全选文本.Click += HandleSelectAllClick;
		替换文本.Click += HandleReplaceClick;
		转到行.Click += HandleFindClick;
		任选日志.Click += HandlePrintClick;
		m_memu.Opening += m_memu_Opening;
		更改撤销.Image = imageList1.Images["Undo_Change.png"];
		更改重做.Image = imageList1.Images["Redo_Change.png"];
		剪切文本.Image = imageList1.Images["cut_2.png"];
		复制文本.Image = imageList1.Images["copy_3.png"];
		粘贴文本.Image = imageList1.Images["paste_3.png"];
		转到行.Image = imageList1.Images["Goto.png"];
		任选日志.Image = imageList1.Images["清空.png"];
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	internal void AddPrintRequested(EventHandler handler)
	{
		m_selectInlineLogEventHandler += handler;
	}

	internal void RemovePrintRequested(EventHandler handler)
	{
		m_selectInlineLogEventHandler -= handler;
	}

	public int GetTabLength()
	{
		return this.m_spaceChars;
	}

	[DefaultValue(4)]
	[Category("Appearance"), Description("タブ文字のスペース文字数を取得または設定します。"), Localizable(true)]
	public int TabLength
	{
		set
		{
			// Only 2 through 16 are accepted; 1 or 17 throws and leaves the old length in place.
			// EM_SETTABSTOPS counts in dialog units, four per average character width, so a length
			// of 4 becomes a stop of 16.
			if (value < 2 || 16 < value)
			{
				string message = string.Concat("Tab length ", value, " is out of range.");
				throw new ArgumentException(message);
			}
			this.m_spaceChars = value;
			this.SetTabStops(m_spaceChars * 4);
		}
	}

	public void ShowFind()
	{
		FindAndReplace(false);
	}

	public void ShowReplace()
	{
		FindAndReplace(true);
	}

	public bool GetSearchEnabled()
	{ return this.m_bgotoMenuVisible; }

	public void SetSearchEnabled(bool value)
	{
		m_bgotoMenuVisible = value;
		if (!m_bgotoMenuVisible)
		{
			this.tsplInlineFindSeparator.Visible = false;
			this.转到行.Visible = false;
			this.替换文本.Visible = false;
			this.替换文本.Enabled = false;
			this.转到行.Enabled = false;
			return;
		}

		// SetMenuUndoRedo may have removed the group from the menu; the separator alone decides
		// whether all three items are appended again at the end.
		if (!m_memu.Items.Contains(tsplInlineFindSeparator))
			m_memu.Items.AddRange(new ToolStripItem[] { tsplInlineFindSeparator, 转到行, 替换文本 });
		this.tsplInlineFindSeparator.Visible = true;
		this.转到行.Visible = true;
		this.替换文本.Visible = true;
		this.替换文本.Enabled = true;
		this.转到行.Enabled = true;
	}

	public bool GetPrintEnabled()
	{
		return this.m_bSelectInlineLogMenueVisible;
	}

	public void SetPrintEnabled(bool value)
	{
		m_bSelectInlineLogMenueVisible = value;
		if (!m_bSelectInlineLogMenueVisible)
		{
			this.tslSpSepatator.Visible = false;
			this.任选日志.Visible = false;
			this.任选日志.Enabled = false;
			return;
		}

		// Reinsertion goes right after 全选文本, putting the separator and 任选日志 back where the
		// designer placed them.
		if (!m_memu.Items.Contains(tslSpSepatator))
		{
			int idx = m_memu.Items.IndexOf(全选文本) + 1;
			m_memu.Items.Insert(idx, tslSpSepatator);
			m_memu.Items.Insert(idx + 1, 任选日志);
		}
		this.tslSpSepatator.Visible = true;
		this.任选日志.Visible = true;
		this.任选日志.Enabled = true;
	}

	protected override void OnCreateControl()
	{
		// In design mode base.OnCreateControl is skipped as well as the tab stops.
		if (this.DesignMode)
			return;

		this.SetTabStops(m_spaceChars * 4);
		base.OnCreateControl();
	}

	// 查找/替换
	void FindAndReplace(bool bUsingReplaceMenu)
	{
		TabIndentDialog findDialog = new TabIndentDialog();
		findDialog.SetTarget(this);
		findDialog.SetReplaceMode(bUsingReplaceMenu);
		findDialog.ShowDialog(this);
	}

	// 设置TextBox Tab单词间距
	internal void SetTabStops(int width)
	{
		// Reading Handle creates the window if it does not exist yet. A wParam of 1 with a
		// one-element array sets a stop every width units rather than a single stop.
		IntPtr handle = this.Handle;
		int EM_SETTABSTOPS = 0xCB;
		int WPARAM = 1;
		SendMessage( handle, EM_SETTABSTOPS, WPARAM, new int[] {width});
	}

	void Control_TextChanged(object sender, EventArgs e)
	{
		UndoRedo();
	}

	protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
	{
		// Ctrl+Z and Ctrl+Y are always reported as handled, even when the box is read-only or
		// disabled, so the native TextBox undo never runs; other modifiers such as Shift are not
		// checked.
		if ((keyData & Keys.Control) == Keys.Control && (keyData & Keys.KeyCode) == Keys.Z)
		{
			if (!this.ReadOnly && this.Enabled)
				Undo();
			return true;
		}
		else if ((keyData & Keys.Control) == Keys.Control && (keyData & Keys.KeyCode) == Keys.Y)
		{
			if (!this.ReadOnly && this.Enabled)
				Redo();
			return true;
		}

		return base.ProcessCmdKey(ref msg, keyData);
	}

	/// <summary>
	/// This hides TextBox.CanUndo and answers from the snapshot history; code holding the box as a
	/// TextBox still reads the native property.
	/// </summary>
	public new bool CanUndo()
	{
		this.CanUndo_b = false;
		if (0 < m_undoCnt)
			CanUndo_b = true;

		return CanUndo_b;
	}

	public bool CanRedo()
	{
		this.m_redo = false;
		if (m_undoCnt < m_lastIndex)
			m_redo = true;

		return m_redo;
	}

	public string GetStartUndoRedoText()
	{
		return m_startText;
	}

	[Category("Appearance"), Description("アンドゥ リドゥ を開始するテキストの値を取得または設定します。"), Localizable(true)]
	[DefaultValue("")]
	public string StartUndoRedoText
	{
		set
		{
			m_startText = value;
			// Resets the history to one snapshot of this text with an empty selection, without
			// changing Text itself.
			m_ary = new UndoSnapshot[] { new UndoSnapshot(0, 0, m_startText) };
			m_undoCnt = 0;
			m_lastIndex = 0;
			SetCommand();
        }
	}

	public new void Undo()
	{
		if (!CanUndo())
			return;

		// The flag must be set before Text changes, so the TextChanged handler clears it instead
		// of recording the restored text as a new edit.
		m_undo_redoFlag = true;
		m_undoCnt--;

		int i = m_undoCnt;
		this.Text = m_ary[i].Text;
		this.SelectionStart = m_ary[i].SelectionStart;
		this.SelectionLength = m_ary[i].SelectionLength;
		this.ScrollToCaret();
	}

	public void Redo()
	{
		if (!CanRedo())
			return;

		m_undo_redoFlag = true;
		m_undoCnt++;

		int i = m_undoCnt;
		this.Text = m_ary[i].Text;
		this.SelectionStart = m_ary[i].SelectionStart;
		this.SelectionLength = m_ary[i].SelectionLength;
		this.ScrollToCaret();
	}

	void UndoRedo()
	{
		if (m_undo_redoFlag)
		{
			m_undo_redoFlag = false;
			SetCommand();
			return;
		}

		// Entries after the current position are dropped before the new snapshot is appended. With
		// A, B, C and one undo (m_undoCnt 1), typing D leaves A, B, D with m_undoCnt and
		// m_lastIndex both 2, so C can no longer be redone.
		ArrayList ary = new ArrayList();
		for (int i = 0; i <= m_undoCnt; i++)
			ary.Add(m_ary[i]);

		m_undoCnt++;
		UndoSnapshot newUndoRedo = new UndoSnapshot();
		newUndoRedo.SelectionLength = this.SelectionLength;
		newUndoRedo.SelectionStart = this.SelectionStart;
		newUndoRedo.Text = this.Text;
		ary.Add(newUndoRedo);
		// The whole array is copied on every edit and has no size limit.
		m_ary = (UndoSnapshot[])ary.ToArray(typeof(UndoSnapshot));
		m_lastIndex = m_undoCnt;
		SetCommand();
	}

#region 菜单
	internal void HandleUndoClick(object sender, EventArgs e)
	{
		// Exceptions are swallowed; the finally block restores the cursor and updates the toolbar
		// buttons.
		try {
			this.Cursor = Cursors.WaitCursor;
			Undo();
		} catch {}
		finally {
			this.Cursor = Cursors.Default;
			SetCommand();
		}
	}

	internal void HandleRedoClick(object s, EventArgs e)
	{
		try {
			this.Cursor = Cursors.WaitCursor;
			Redo();
		} catch {}
		finally {
			this.Cursor = Cursors.Default;
			SetCommand();
		}
	}

	internal void HandleCutClick(object sender, EventArgs e)
	{
		try {
			this.Cursor = Cursors.WaitCursor;
			Cut();
		} catch {}
		finally { this.Cursor = Cursors.Default; }
	}

	internal void HandleCopyClick(object sender, EventArgs e)
	{
		try {
			this.Cursor = Cursors.WaitCursor;
			Copy();
		} catch {}
		finally { this.Cursor = Cursors.Default; }
	}

	internal void HandlePasteClick(object sender, EventArgs e)
	{
		try {
			this.Cursor = Cursors.WaitCursor;
			this.Paste();
		} catch {}
		finally { this.Cursor = Cursors.Default; }
	}

	internal void HandleSelectAllClick(object sender, EventArgs e)
	{
		try {
			this.Cursor = Cursors.WaitCursor;
			SelectAll();
		} catch {}
		finally { this.Cursor = Cursors.Default; }
	}

	internal void HandleReplaceClick(object sender, EventArgs e)
	{
		try {
			this.Cursor = Cursors.WaitCursor;
			ShowReplace();
		} catch {}
		finally { this.Cursor = Cursors.Default; }
	}

	internal void HandleFindClick(object sender, EventArgs e)
	{
		try {
			this.Cursor = Cursors.WaitCursor;
			ShowFind();
		} catch {}
		finally { this.Cursor = Cursors.Default; }
	}

	/// <summary>
	/// Raises the handlers added through AddPrintRequested with this box as sender; it neither
	/// changes the cursor nor updates menu state.
	/// </summary>
	internal void HandlePrintClick(object sender, EventArgs e)
	{
		try {
			if(this.m_selectInlineLogEventHandler != null)
				m_selectInlineLogEventHandler( this , e );
		} catch {}
	}

    void m_memu_Opening(object sender, CancelEventArgs e)
	{
		try {
			this.Cursor = Cursors.WaitCursor;
			SetMenuUndoRedo();
		} catch {}
		finally { this.Cursor = Cursors.Default; }
	}

	/// <summary>
	/// This is subscribed in InitializeComponent, so toggling ReadOnly recomputes the menu even
	/// while it is closed.
	/// </summary>
	void Control_ReadOnlyChanged(object sender, EventArgs e)
	{
		try {
			SetMenuUndoRedo();
		} catch {}
	}
#endregion
	// 设置编辑菜单的状态
	void SetMenuUndoRedo()
	{
		// NOTE: 控件不可用， 整个菜单不可用
		if (!this.Enabled) {
			// A disabled box turns off the whole menu and leaves each item's own Visible and
			// Enabled values untouched.
			m_memu.Enabled = false;
		}
		else {
			m_memu.Enabled = true;
			// NOTE: 控件只读时， 更改类菜单不可用
			if (this.ReadOnly) {
				更改撤销.Visible = false;
				更改重做.Visible = false;
				tsplChangeSepa.Visible = false;
				剪切文本.Visible = false;
				粘贴文本.Visible = false;
				替换文本.Visible = false;
				更改撤销.Enabled = false;
				更改重做.Enabled = false;
				剪切文本.Enabled = false;
				粘贴文本.Enabled = false;
				替换文本.Enabled = false;
			}
			else {
				更改撤销.Visible = true;
				更改重做.Visible = true;
				tsplChangeSepa.Visible = true;
				剪切文本.Visible = true;
				粘贴文本.Visible = true;
				替换文本.Visible = true;
				// Only here do the undo and redo items follow the history; their Enabled changes
				// are forwarded to an attached toolbar.
				更改撤销.Enabled = CanUndo();
				更改重做.Enabled = CanRedo();
				剪切文本.Enabled = true;
				粘贴文本.Enabled = true;
				替换文本.Enabled = true;
			}
		}

		// This block runs after the ReadOnly branch, so it overrides that branch's 替换文本 settings,
		// and it removes the group from Items rather than only hiding it; SetSearchEnabled(true)
		// appends it again.
		if (!m_bgotoMenuVisible) {
			tsplInlineFindSeparator.Visible = false;
			转到行.Visible = false;
			替换文本.Visible = false;
			转到行.Enabled = false;
			替换文本.Enabled = false;

			if (m_memu.Items.Contains(tsplInlineFindSeparator))
				m_memu.Items.Remove(tsplInlineFindSeparator);
			if (m_memu.Items.Contains(转到行))
				m_memu.Items.Remove(转到行);
			if (m_memu.Items.Contains(替换文本))
				m_memu.Items.Remove(替换文本);
			if (m_memu.Items.Contains(转到行))
				m_memu.Items.Remove(转到行);
			if (m_memu.Items.Contains(替换文本))
				m_memu.Items.Remove(替换文本);
		}

		if (!m_bSelectInlineLogMenueVisible) {
			tslSpSepatator.Visible = false;
			任选日志.Visible = false;
			任选日志.Enabled = false;

			if (m_memu.Items.Contains(tslSpSepatator))
				m_memu.Items.Remove(tslSpSepatator);
			if (m_memu.Items.Contains(任选日志))
				m_memu.Items.Remove(任选日志);
			if (m_memu.Items.Contains(任选日志))
				m_memu.Items.Remove(任选日志);
		}
	}

	internal void AttachExternalMenu(FormattingToolbar toolbar)
	{
		// The toolbar buttons share the menu's click handlers, and the undo and redo items'
		// EnabledChanged events are forwarded to the first two buttons.
		m_TCommand = toolbar;

		toolbar.SetState(ToolbarState.TextEdit);
		toolbar.firstButton.Click += HandleUndoClick;
		toolbar.secondButton.Click += HandleRedoClick;
		toolbar.thirdButton.Click += HandleCutClick;
		toolbar.fourthButton.Click += HandleCopyClick;
		toolbar.fifthButton.Click += HandlePasteClick;
		toolbar.lastButton.Click += HandlePrintClick;

		if(m_TCommand != null)
		{
			更改撤销.EnabledChanged += ItemEnabledChanged;
			更改重做.EnabledChanged += Item_1_EnabledChanged;
		}

		SetCommand();
	}

	void ItemEnabledChanged(object sender, EventArgs e)
	{
		m_TCommand.firstButton.Enabled = 更改撤销.Enabled;
	}

	void Item_1_EnabledChanged(object sender, EventArgs e)
	{
		m_TCommand.secondButton.Enabled = 更改重做.Enabled;
	}

	void SetCommand()
	{
		if(m_TCommand != null)
		{
			m_TCommand.firstButton.Enabled = CanUndo();
			m_TCommand.secondButton.Enabled = CanRedo();
		}
	}

	FormattingToolbar m_TCommand;
	EventHandler m_selectInlineLogEventHandler;

	int m_spaceChars;
	bool m_bSelectInlineLogMenueVisible;
	bool m_bgotoMenuVisible;
	int m_undoCnt;
	int m_lastIndex;
	bool m_undo_redoFlag;
	bool m_redo;
	bool CanUndo_b;
	string m_startText;
	UndoSnapshot[] m_ary;

	/// <summary>
	/// One history entry: the full text plus the selection to restore with it. The three-argument
	/// constructor takes the length before the start.
	/// </summary>
	private sealed class UndoSnapshot {
		internal int SelectionLength;
		internal int SelectionStart;
		internal string Text;

		internal UndoSnapshot() { SelectionLength = 0; SelectionStart = 0; Text = string.Empty; }
		internal UndoSnapshot(int len, int start, string text)
		{ this.SelectionLength = len; this.SelectionStart = start; this.Text = text; }
	}
	#region Designer
	IContainer	components;
	ContextMenuStrip	m_memu;
	ImageList		imageList1;
	ToolStripMenuItem 更改撤销;
	ToolStripMenuItem 更改重做;
	ToolStripMenuItem 剪切文本;
	ToolStripMenuItem 复制文本;
	ToolStripMenuItem 粘贴文本;
	ToolStripMenuItem 全选文本;

	ToolStripSeparator tslSpSepatator;
	ToolStripMenuItem 任选日志;

	ToolStripSeparator tsplInlineFindSeparator;
	ToolStripMenuItem 转到行;
	ToolStripMenuItem 替换文本;
	ToolStripSeparator tsplChangeSepa;
	
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UndoTextBox));
		this.剪切文本 = new ToolStripMenuItem();
		this.复制文本 = new ToolStripMenuItem();
		this.tsplChangeSepa = new ToolStripSeparator();
		this.粘贴文本 = new ToolStripMenuItem();
		this.全选文本 = new ToolStripMenuItem();
		this.m_memu = new ContextMenuStrip(this.components);
		this.imageList1 = new ImageList(this.components);
		this.tsplInlineFindSeparator = new ToolStripSeparator();
		this.转到行 = new ToolStripMenuItem();
		this.更改撤销 = new ToolStripMenuItem();
		this.更改重做 = new ToolStripMenuItem();
		this.替换文本 = new ToolStripMenuItem();
		this.tslSpSepatator = new ToolStripSeparator();
		this.任选日志 = new ToolStripMenuItem();
		this.m_memu.SuspendLayout();
		this.SuspendLayout();
		// 
		// 更改撤销
		// 
		this.更改撤销.Name = "更改撤销";
		this.更改撤销.ShortcutKeys = Keys.Z | Keys.Control;
		this.更改撤销.Size = new System.Drawing.Size(32, 19);
		this.更改撤销.Text = "撤销(&U)";
		// 
		// 更改重做
		// 
		this.更改重做.Name = "更改重做";
		this.更改重做.ShortcutKeys = Keys.Y | Keys.Control;
		this.更改重做.Size = new System.Drawing.Size(32, 19);
		this.更改重做.Text = "重做(&R)";
		// 
		// tslSpSepatator
		// 
		this.tslSpSepatator.Name = "tslSpSepatator";
		this.tslSpSepatator.Size = new System.Drawing.Size(6, 6);
		// 
		// 剪切文本
		// 
		this.剪切文本.Name = "剪切文本";
		this.剪切文本.ShortcutKeys = Keys.X | Keys.Control;
		this.剪切文本.Size = new System.Drawing.Size(32, 19);
		this.剪切文本.Text = "剪切(&X)";
		// 
		// 复制文本
		// 
		this.复制文本.Name = "复制文本";
		this.复制文本.ShortcutKeys = Keys.C | Keys.Control;
		this.复制文本.Size = new System.Drawing.Size(32, 19);
		this.复制文本.Text = "复制(&C)";
		// 
		// 粘贴文本
		// 
		this.粘贴文本.Name = "粘贴文本";
		this.粘贴文本.ShortcutKeys = Keys.V | Keys.Control;
		this.粘贴文本.Size = new System.Drawing.Size(32, 19);
		this.粘贴文本.Text = "粘贴(&V)";
		// 
		// 全选文本
		// 
		this.全选文本.Name = "全选文本";
		this.全选文本.ShortcutKeys = Keys.A | Keys.Control;
		this.全选文本.Size = new System.Drawing.Size(32, 19);
		this.全选文本.Text = "全选(&A)";
		// 
		// separatorIP
		// 
		this.tsplChangeSepa.Name = "separatorIP";
		this.tsplChangeSepa.Size = new System.Drawing.Size(6, 6);
		// 
		// 替换文本
		// 
		this.替换文本.Name = "替换文本";
		this.替换文本.ShortcutKeys = Keys.H | Keys.Control;
		this.替换文本.Size = new System.Drawing.Size(32, 19);
		this.替换文本.Text = "替换文本(&P)";
		// 
		// 任选日志
		// 
		this.任选日志.Name = "任选日志";
		this.任选日志.ShortcutKeys = Keys.P | Keys.Control;
		this.任选日志.Size = new System.Drawing.Size(32, 19);
		this.任选日志.Text = "任选日志(&F)";
		// 
		// tsplInlineFindSeparator
		// 
		this.tsplInlineFindSeparator.Name = "tsplInlineFindSeparator";
		this.tsplInlineFindSeparator.Size = new System.Drawing.Size(6, 6);
		// 
		// 转到行
		// 
		this.转到行.Name = "转到行";
		this.转到行.ShortcutKeys = Keys.F | Keys.Control;
		this.转到行.Size = new System.Drawing.Size(32, 19);
		this.转到行.Text = "定位任选日志(&H)";
		// 
		// m_memu
		// 
		this.m_memu.Items.AddRange(new ToolStripItem[] {
        this.更改撤销,
        this.更改重做,
        this.tsplChangeSepa,
        this.剪切文本,
        this.复制文本,
        this.粘贴文本,
        this.全选文本,
        this.tslSpSepatator,
        this.任选日志,
        this.tsplInlineFindSeparator,
        this.转到行,
        this.替换文本});
		this.m_memu.Name = "m_memu";
		// 
		// imageList1
		// 
		this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
		this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
		this.imageList1.Images.SetKeyName(0, "Undo_Change.png");
		this.imageList1.Images.SetKeyName(1, "Redo_Change.png");
		this.imageList1.Images.SetKeyName(2, "cut_2.png");
		this.imageList1.Images.SetKeyName(3, "copy_3.png");
		this.imageList1.Images.SetKeyName(4, "paste_3.png");
		this.imageList1.Images.SetKeyName(5, "清空.png");
		this.imageList1.Images.SetKeyName(6, "Goto.png");
		
		this.ReadOnlyChanged += Control_ReadOnlyChanged;
		this.m_memu.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	#endregion
}
