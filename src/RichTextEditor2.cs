/*
 * A Windows Forms user control that wraps a RichTextBox and adds a context menu for undo,
 * clipboard, font style, colour, alignment, bullets, date insertion, save-as, copy-then-paste and
 * a find/replace request. The constructor builds the child controls in InitializeComponent, then
 * sets the look, hooks editor events, wires the menu handlers and sets the menu icons, in that
 * order. OnPaint fills the background and, when showBorders is set, draws four one-pixel lines in
 * the stored colours. Outside code subscribes through the Add/Remove methods to delegates that the
 * menu handlers raise; save-as and replace raise actionStarted first and always raise
 * actionFinished last. When the editor's ReadOnly flag changes, the editing items are hidden and
 * disabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

public sealed class RichTextEditor2 : TextUserControl {
		// 変数
	 private System.ComponentModel.IContainer components;

		// 枠線用パネル
	 private Panel leftPanel;

	 private Panel topPanel;
	 private Panel rightPanel;
	 private Panel bottomPanel;
	 private RichTextBox editor;

		// プロパティ用変数
	 private System.Drawing.Color topBorderColor;
	 private System.Drawing.Color leftBorderColor;
	 private System.Drawing.Color rightBorderColor;
	 private System.Drawing.Color bottomBorderColor;
	 /// <summary>
	 /// Chooses the padding (2 when true, 1 when false) and whether DrawBackgroundAndBorders draws
	 /// the four lines.
	 /// </summary>
	 private bool showBorders;
	 /// <summary>
	 /// Width of a tab in spaces, 2 to 16; SetTabStops receives it multiplied by 4.
	 /// </summary>
	 private int tabLength;
	 /// <summary>
	 /// Cached copy of editor.ReadOnly, refreshed by RefreshReadOnly and compared in SetReadOnly.
	 /// </summary>
	 private bool readOnly;
	 private bool findVisible;
	 /// <summary>
	 /// Seeds the find text of the replace dialog; SetFilePath stores it unchecked, so it may be
	 /// null.
	 /// </summary>
	 private string filePath;

		// メニュー
	 private ContextMenuStrip contextMenu;
	 private ToolStripMenuItem undoMenuItem;
	 private ToolStripMenuItem redoMenuItem;
	 private ToolStripSeparator separator1;
	 private ToolStripMenuItem cutMenuItem;
	 private ToolStripMenuItem copyMenuItem;
	 private ToolStripMenuItem pasteMenuItem;
	 private ToolStripMenuItem selectAllMenuItem;
	 private ToolStripSeparator separator2;
	 private ToolStripMenuItem fontStyleMenuItem;
	 private ToolStripMenuItem colorMenuItem;
	 private ToolStripMenuItem alignMenuItem;
	 private ToolStripMenuItem alignLeftMenuItem;
	 private ToolStripMenuItem alignCenterMenuItem;
	 private ToolStripMenuItem alignRightMenuItem;
	 private ToolStripMenuItem bulletMenuItem;
	 private ToolStripSeparator separator3;
	 private ToolStripMenuItem dateTimeMenuItem;
	 private ToolStripMenuItem shortDateMenuItem;
	 private ToolStripMenuItem longTimeMenuItem;
	 private ToolStripSeparator dateTimeSeparator;
	 private ToolStripMenuItem customDateMenuItem;
	 private ToolStripSeparator separator4;
	 private ToolStripMenuItem printMenuItem;
	 private ImageList menuImageList;
	 private ToolStripMenuItem boldMenuItem;
	 private ToolStripMenuItem italicMenuItem;
	 private ToolStripMenuItem underlineMenuItem;
	 private ToolStripMenuItem strikeoutMenuItem;
	 private ToolStripMenuItem colorMenuItem1;
	 private ToolStripMenuItem colorMenuItem2;
	 private ToolStripMenuItem colorMenuItem3;
	 private ToolStripMenuItem colorMenuItem4;
	 private ToolStripMenuItem colorMenuItem5;
	 private ToolStripMenuItem colorMenuItem6;
	 private ToolStripMenuItem colorMenuItem7;
	 private ToolStripMenuItem colorMenuItem9;
	 private ToolStripMenuItem colorMenuItem8;
	 /// <summary>
	 /// Unlike items 1 to 9, this item opens a ColorDialog instead of applying a fixed colour.
	 /// </summary>
	 private ToolStripMenuItem colorMenuItem10;
	 private ToolStripMenuItem saveAsMenuItem;
	 private ToolStripSeparator replaceSeparator;
	 private ToolStripMenuItem replaceMenuItem;
	 /// <summary>
	 /// Copies the selection, then raises pasteRequested; it is the item that carries the Ctrl+V
	 /// shortcut keys, while pasteMenuItem only shows a shortcut string.
	 /// </summary>
	 private ToolStripMenuItem copyPasteMenuItem;

		// Win32 リッチ エディットコントロール API
	[System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint="SendMessage")] private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, int[] lParam);

	 public RichTextEditor2() {
		// 画面のちらつきを低減させる
		this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);

		// Must come first, since every line below uses the panels, editor and menu items that it
		// creates.
		InitializeComponent();

		//
		// 各パーツの初期化
		//
		// 外観を表す値
		//
		BackColor = System.Drawing.Color.White;
		editor.BackColor = System.Drawing.Color.White;
		// SetShowBorders(false) below leaves Padding alone because showBorders already starts
		// false, so this line is what sets the one-pixel inset.
		Padding = new System.Windows.Forms.Padding(1);

		topPanel.Height = 1;
		leftPanel.Width = 1;

		rightPanel.Width = 1;
		bottomPanel.Height = 1;

		bottomPanel.Dock = DockStyle.Bottom;
		rightPanel.Dock = DockStyle.Right;
		topPanel.Dock = DockStyle.Top;
		leftPanel.Dock = DockStyle.Left;

		//
		SetTopBorderColor(System.Drawing.Color.SlateGray);
		// Each setter also copies the colour to its panel's BackColor.
		SetLeftBorderColor(System.Drawing.Color.SlateGray);
		SetRightBorderColor(System.Drawing.Color.SlateGray);
		SetBottomBorderColor(System.Drawing.Color.SlateGray);
		//
		SetShowBorders(false);

		//
		tabLength = 4;

		//
		readOnly = editor.ReadOnly;

		//
		editor.Dock = DockStyle.Fill;
		// AcceptsTab makes Tab insert a tab character instead of moving focus; HideSelection false
		// keeps the selection shown when focus leaves.
		editor.AcceptsTab = true;
		editor.BorderStyle = System.Windows.Forms.BorderStyle.None;
		editor.HideSelection = false;
		editor.LanguageOption = System.Windows.Forms.RichTextBoxLanguageOptions.UIFonts;
		editor.EnableAutoDragDrop = true;
		// URL detection is what makes LinkClicked fire for links typed into the text.
		editor.DetectUrls = true;

		//
		// イベント
		//
		this.BackColorChanged += new System.EventHandler(this.HandleBackColorChanged);
		// Tab stops are sent as a window message, so they are applied again whenever the editor's
		// handle is created.
		editor.HandleCreated += new System.EventHandler(this.EditorHandleCreated);
		editor.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.EditorLinkClicked);

		//
		// メニューの作成
		//
		AttachMenuHandlers();
		// アイコンとメニューアイテムの対応
		SetMenuImages();

		//
		ContextMenuStrip = contextMenu;

		// 変更されたときは、MenuItem.Enabled を適切に更新する
		editor.ReadOnlyChanged += new System.EventHandler(this.EditorReadOnlyChanged);

		// 
		editor.Font = new Font(StringTable.GetString(23798664), 10);
		// The selection font is set as well, so text typed at the start uses the same font as the
		// control.
		editor.SelectionFont = new Font(StringTable.GetString(23798664), 10);
		// The editor fills the control and would otherwise show its own menu, so it gets the same
		// menu.
		editor.ContextMenuStrip = contextMenu;

		//
		contextMenu.Items.Remove(printMenuItem);
		// With the item removed from the menu, hidden and disabled, the print handler has no menu
		// path to run.
		printMenuItem.Visible = false;
		printMenuItem.Enabled = false;
		// Used only for the Ctrl+Shift+Alt+R RTF viewer.
		editor.KeyDown += new KeyEventHandler(EditorKeyDown);

		//
		findVisible = true;
	 }

		//Form は、コンポーネント一覧に後処理を実行するために dispose をオーバーライドします。
	 protected override void Dispose(bool disposing) {
			// Only managed disposal frees the container that owns contextMenu and menuImageList.
			if (disposing) {
		 if (!(components == null)) {
			components.Dispose();
		 }
		}
		base.Dispose(disposing);
	 }

		//メモ: 以下のプロシージャは Windows フォーム デザイナで必要です。
		//Windows フォーム デザイナを使用して変更してください。
		//コード エディタを使用しないでください。
	 private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RichTextEditor2));
		this.leftPanel = new System.Windows.Forms.Panel();
		this.topPanel = new System.Windows.Forms.Panel();
		this.rightPanel = new System.Windows.Forms.Panel();
		this.bottomPanel = new System.Windows.Forms.Panel();
		this.editor = new System.Windows.Forms.RichTextBox();
		this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
		this.undoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.redoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.separator1 = new System.Windows.Forms.ToolStripSeparator();
		this.cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.selectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.separator2 = new System.Windows.Forms.ToolStripSeparator();
		this.fontStyleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.boldMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.italicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.underlineMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.strikeoutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.colorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.colorMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
		this.colorMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
		this.colorMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
		this.colorMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
		this.colorMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
		this.colorMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
		this.colorMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
		this.colorMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
		this.colorMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
		this.colorMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
		this.alignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.alignLeftMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.alignCenterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.alignRightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.bulletMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.separator3 = new System.Windows.Forms.ToolStripSeparator();
		this.dateTimeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.shortDateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.longTimeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.dateTimeSeparator = new System.Windows.Forms.ToolStripSeparator();
		this.customDateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.separator4 = new System.Windows.Forms.ToolStripSeparator();
		this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.replaceSeparator = new System.Windows.Forms.ToolStripSeparator();
		this.replaceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.menuImageList = new System.Windows.Forms.ImageList(this.components);
		this.copyPasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.contextMenu.SuspendLayout();
		this.SuspendLayout();
		//
		//leftPanel
		//
		this.leftPanel.Location = new System.Drawing.Point(3, 43);
		this.leftPanel.Name = StringTable.GetString(23808597);
		this.leftPanel.Size = new System.Drawing.Size(9, 63);
		this.leftPanel.TabIndex = 8;
		//
		//topPanel
		//
		this.topPanel.Location = new System.Drawing.Point(32, 3);
		this.topPanel.Name = StringTable.GetString(23808614);
		this.topPanel.Size = new System.Drawing.Size(84, 12);
		this.topPanel.TabIndex = 7;
		//
		//rightPanel
		//
		this.rightPanel.Location = new System.Drawing.Point(139, 68);
		this.rightPanel.Name = StringTable.GetString(23808629);
		this.rightPanel.Size = new System.Drawing.Size(9, 63);
		this.rightPanel.TabIndex = 6;
		//
		//bottomPanel
		//
		this.bottomPanel.Location = new System.Drawing.Point(19, 135);
		this.bottomPanel.Name = StringTable.GetString(23808523);
		this.bottomPanel.Size = new System.Drawing.Size(84, 12);
		this.bottomPanel.TabIndex = 5;
		//
		//editor
		//
		this.editor.Location = new System.Drawing.Point(24, 24);
		this.editor.Name = StringTable.GetString(23798773);
		this.editor.Size = new System.Drawing.Size(88, 84);
		this.editor.TabIndex = 9;
		this.editor.Text = string.Empty;
		//
		//contextMenu
		//
		this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.undoMenuItem, this.redoMenuItem, this.separator1, this.cutMenuItem, this.copyMenuItem, this.copyPasteMenuItem, this.pasteMenuItem, this.selectAllMenuItem, this.separator2, this.fontStyleMenuItem, this.colorMenuItem, this.alignMenuItem, this.bulletMenuItem, this.separator3, this.dateTimeMenuItem, this.separator4, this.printMenuItem, this.saveAsMenuItem, this.replaceSeparator, this.replaceMenuItem});
		this.contextMenu.Name = StringTable.GetString(23817970);
		this.contextMenu.Size = new System.Drawing.Size(211, 386);
		//
		//undoMenuItem
		//
		this.undoMenuItem.Name = StringTable.GetString(23798746);
		this.undoMenuItem.ShortcutKeyDisplayString = StringTable.GetString(23798729);
		this.undoMenuItem.Size = new System.Drawing.Size(210, 22);
		this.undoMenuItem.Text = StringTable.GetString(23798590);
		//
		//redoMenuItem
		//
		this.redoMenuItem.Name = StringTable.GetString(23798565);
		this.redoMenuItem.ShortcutKeyDisplayString = StringTable.GetString(23798548);
		this.redoMenuItem.Size = new System.Drawing.Size(210, 22);
		this.redoMenuItem.Text = StringTable.GetString(23798537);
		//
		//separator1
		//
		this.separator1.Name = StringTable.GetString(23798640);
		this.separator1.Size = new System.Drawing.Size(207, 6);
		//
		//cutMenuItem
		//
		this.cutMenuItem.Name = StringTable.GetString(23798609);
		this.cutMenuItem.ShortcutKeyDisplayString = StringTable.GetString(23798599);
		this.cutMenuItem.Size = new System.Drawing.Size(210, 22);
		this.cutMenuItem.Text = StringTable.GetString(23797940);
		//
		//copyMenuItem
		//
		this.copyMenuItem.Name = StringTable.GetString(23820259);
		this.copyMenuItem.ShortcutKeyDisplayString = StringTable.GetString(23791895);
		this.copyMenuItem.Size = new System.Drawing.Size(210, 22);
		this.copyMenuItem.Text = StringTable.GetString(23809404);
		//
		//pasteMenuItem
		//
		this.pasteMenuItem.Name = StringTable.GetString(23797923);
		this.pasteMenuItem.ShortcutKeyDisplayString = StringTable.GetString(23797907);
		this.pasteMenuItem.Size = new System.Drawing.Size(210, 22);
		this.pasteMenuItem.Text = StringTable.GetString(23797888);
		//
		//selectAllMenuItem
		//
		this.selectAllMenuItem.Name = StringTable.GetString(23797999);
		this.selectAllMenuItem.ShortcutKeyDisplayString = StringTable.GetString(23797979);
		this.selectAllMenuItem.Size = new System.Drawing.Size(210, 22);
		this.selectAllMenuItem.Text = StringTable.GetString(23796786);
		//
		//separator2
		//
		this.separator2.Name = StringTable.GetString(23797960);
		this.separator2.Size = new System.Drawing.Size(207, 6);
		//
		//fontStyleMenuItem
		//
		this.fontStyleMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.boldMenuItem, this.italicMenuItem, this.underlineMenuItem, this.strikeoutMenuItem});
		this.fontStyleMenuItem.Name = StringTable.GetString(23797805);
		this.fontStyleMenuItem.Size = new System.Drawing.Size(210, 22);
		this.fontStyleMenuItem.Text = StringTable.GetString(23797788);
		//
		//boldMenuItem
		//
		this.boldMenuItem.Name = StringTable.GetString(23797771);
		this.boldMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B;
		this.boldMenuItem.Size = new System.Drawing.Size(158, 22);
		this.boldMenuItem.Text = StringTable.GetString(23797882);
		//
		//italicMenuItem
		//
		this.italicMenuItem.Name = StringTable.GetString(23797861);
		this.italicMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I;
		this.italicMenuItem.Size = new System.Drawing.Size(158, 22);
		this.italicMenuItem.Text = StringTable.GetString(23797846);
		//
		//underlineMenuItem
		//
		this.underlineMenuItem.Name = StringTable.GetString(23797825);
		this.underlineMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U;
		this.underlineMenuItem.Size = new System.Drawing.Size(158, 22);
		this.underlineMenuItem.Text = StringTable.GetString(23798189);
		//
		//strikeoutMenuItem
		//
		this.strikeoutMenuItem.Name = StringTable.GetString(23798168);
		this.strikeoutMenuItem.Size = new System.Drawing.Size(158, 22);
		this.strikeoutMenuItem.Text = StringTable.GetString(23798149);
		//
		//colorMenuItem
		//
		this.colorMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.colorMenuItem1, this.colorMenuItem2, this.colorMenuItem3, this.colorMenuItem4, this.colorMenuItem5, this.colorMenuItem6, this.colorMenuItem7, this.colorMenuItem8, this.colorMenuItem9, this.colorMenuItem10});
		this.colorMenuItem.Name = StringTable.GetString(23798240);
		this.colorMenuItem.Size = new System.Drawing.Size(210, 22);
		this.colorMenuItem.Text = StringTable.GetString(23798220);
		//
		//colorMenuItem1
		//
		this.colorMenuItem1.Name = StringTable.GetString(23819025);
		this.colorMenuItem1.Size = new System.Drawing.Size(122, 22);
		this.colorMenuItem1.Text = StringTable.GetString(23819015);
		//
		//colorMenuItem2
		//
		this.colorMenuItem2.Name = StringTable.GetString(23819120);
		this.colorMenuItem2.Size = new System.Drawing.Size(122, 22);
		this.colorMenuItem2.Text = StringTable.GetString(23819105);
		//
		//colorMenuItem3
		//
		this.colorMenuItem3.Name = StringTable.GetString(23819090);
		this.colorMenuItem3.Size = new System.Drawing.Size(122, 22);
		this.colorMenuItem3.Text = StringTable.GetString(23819075);
		//
		//colorMenuItem4
		//
		this.colorMenuItem4.Name = StringTable.GetString(23818412);
		this.colorMenuItem4.Size = new System.Drawing.Size(122, 22);
		this.colorMenuItem4.Text = StringTable.GetString(23818396);
		//
		//colorMenuItem5
		//
		this.colorMenuItem5.Name = StringTable.GetString(23818381);
		this.colorMenuItem5.Size = new System.Drawing.Size(122, 22);
		this.colorMenuItem5.Text = StringTable.GetString(23818492);
		//
		//colorMenuItem6
		//
		this.colorMenuItem6.Name = StringTable.GetString(23818477);
		this.colorMenuItem6.Size = new System.Drawing.Size(122, 22);
		this.colorMenuItem6.Text = StringTable.GetString(23818462);
		//
		//colorMenuItem7
		//
		this.colorMenuItem7.Name = StringTable.GetString(23818447);
		this.colorMenuItem7.Size = new System.Drawing.Size(122, 22);
		this.colorMenuItem7.Text = StringTable.GetString(23818302);
		//
		//colorMenuItem8
		//
		this.colorMenuItem8.Name = StringTable.GetString(23818287);
		this.colorMenuItem8.Size = new System.Drawing.Size(122, 22);
		this.colorMenuItem8.Text = StringTable.GetString(23818270);
		//
		//colorMenuItem9
		//
		this.colorMenuItem9.Name = StringTable.GetString(23818255);
		this.colorMenuItem9.Size = new System.Drawing.Size(122, 22);
		this.colorMenuItem9.Text = StringTable.GetString(23818367);
		//
		//colorMenuItem10
		//
		this.colorMenuItem10.Name = StringTable.GetString(23798071);
		this.colorMenuItem10.Size = new System.Drawing.Size(122, 22);
		this.colorMenuItem10.Text = StringTable.GetString(23798045);
		//
		//alignMenuItem
		//
		this.alignMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.alignLeftMenuItem, this.alignCenterMenuItem, this.alignRightMenuItem});
		this.alignMenuItem.Name = StringTable.GetString(23798016);
		this.alignMenuItem.Size = new System.Drawing.Size(210, 22);
		this.alignMenuItem.Text = StringTable.GetString(23798124);
		//
		//alignLeftMenuItem
		//
		this.alignLeftMenuItem.Name = StringTable.GetString(23818309);
		this.alignLeftMenuItem.Size = new System.Drawing.Size(131, 22);
		this.alignLeftMenuItem.Text = StringTable.GetString(23818676);
		//
		//alignCenterMenuItem
		//
		this.alignCenterMenuItem.Name = StringTable.GetString(23818657);
		this.alignCenterMenuItem.Size = new System.Drawing.Size(131, 22);
		this.alignCenterMenuItem.Text = StringTable.GetString(23818642);
		//
		//alignRightMenuItem
		//
		this.alignRightMenuItem.Name = StringTable.GetString(23818745);
		this.alignRightMenuItem.Size = new System.Drawing.Size(131, 22);
		this.alignRightMenuItem.Text = StringTable.GetString(23818729);
		//
		//bulletMenuItem
		//
		this.bulletMenuItem.Name = StringTable.GetString(23798101);
		this.bulletMenuItem.Size = new System.Drawing.Size(210, 22);
		this.bulletMenuItem.Text = StringTable.GetString(23798086);
		//
		//separator3
		//
		this.separator3.Name = StringTable.GetString(23799469);
		this.separator3.Size = new System.Drawing.Size(207, 6);
		//
		//dateTimeMenuItem
		//
		this.dateTimeMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.shortDateMenuItem, this.longTimeMenuItem, this.dateTimeSeparator, this.customDateMenuItem});
		this.dateTimeMenuItem.Name = StringTable.GetString(23799443);
		this.dateTimeMenuItem.Size = new System.Drawing.Size(210, 22);
		this.dateTimeMenuItem.Text = StringTable.GetString(23799550);
		//
		//shortDateMenuItem
		//
		this.shortDateMenuItem.Name = StringTable.GetString(23799527);
		this.shortDateMenuItem.Size = new System.Drawing.Size(222, 22);
		this.shortDateMenuItem.Text = StringTable.GetString(23799505);
		//
		//longTimeMenuItem
		//
		this.longTimeMenuItem.Name = StringTable.GetString(23799344);
		this.longTimeMenuItem.Size = new System.Drawing.Size(222, 22);
		this.longTimeMenuItem.Text = StringTable.GetString(23799330);
		//
		//dateTimeSeparator
		//
		this.dateTimeSeparator.Name = StringTable.GetString(23799297);
		this.dateTimeSeparator.Size = new System.Drawing.Size(219, 6);
		//
		//customDateMenuItem
		//
		this.customDateMenuItem.Name = StringTable.GetString(23799394);
		this.customDateMenuItem.Size = new System.Drawing.Size(222, 22);
		this.customDateMenuItem.Text = StringTable.GetString(23799371);
		//
		//separator4
		//
		this.separator4.Name = StringTable.GetString(23812411);
		this.separator4.Size = new System.Drawing.Size(207, 6);
		//
		//printMenuItem
		//
		this.printMenuItem.Name = StringTable.GetString(23791876);
		this.printMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
		this.printMenuItem.Size = new System.Drawing.Size(210, 22);
		this.printMenuItem.Text = StringTable.GetString(23819468);
		//
		//saveAsMenuItem
		//
		this.saveAsMenuItem.Name = StringTable.GetString(23809408);
		this.saveAsMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
		this.saveAsMenuItem.Size = new System.Drawing.Size(210, 22);
		this.saveAsMenuItem.Text = StringTable.GetString(23820225);
		//
		//replaceSeparator
		//
		this.replaceSeparator.Name = StringTable.GetString(23799587);
		this.replaceSeparator.Size = new System.Drawing.Size(207, 6);
		//
		//replaceMenuItem
		//
		this.replaceMenuItem.Name = StringTable.GetString(23799678);
		this.replaceMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E;
		this.replaceMenuItem.Size = new System.Drawing.Size(210, 22);
		this.replaceMenuItem.Text = StringTable.GetString(23799661);
		//
		//menuImageList
		//
		this.menuImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringTable.GetString(23809775))));
		this.menuImageList.TransparentColor = System.Drawing.Color.Transparent;
		this.menuImageList.Images.SetKeyName(0, StringTable.GetString(23806565));
		this.menuImageList.Images.SetKeyName(1, StringTable.GetString(23821734));
		this.menuImageList.Images.SetKeyName(2, StringTable.GetString(23821699));
		this.menuImageList.Images.SetKeyName(3, StringTable.GetString(23821439));
		this.menuImageList.Images.SetKeyName(4, StringTable.GetString(23821426));
		this.menuImageList.Images.SetKeyName(5, StringTable.GetString(23821324));
		this.menuImageList.Images.SetKeyName(6, StringTable.GetString(23812212));
		this.menuImageList.Images.SetKeyName(7, StringTable.GetString(23821413));
		this.menuImageList.Images.SetKeyName(8, StringTable.GetString(23812200));
		this.menuImageList.Images.SetKeyName(9, StringTable.GetString(23812189));
		this.menuImageList.Images.SetKeyName(10, StringTable.GetString(23791987));
		this.menuImageList.Images.SetKeyName(11, StringTable.GetString(23791962));
		this.menuImageList.Images.SetKeyName(12, StringTable.GetString(23821386));
		this.menuImageList.Images.SetKeyName(13, StringTable.GetString(23821397));
		this.menuImageList.Images.SetKeyName(14, StringTable.GetString(23821757));
		this.menuImageList.Images.SetKeyName(15, StringTable.GetString(23821720));
		this.menuImageList.Images.SetKeyName(16, StringTable.GetString(23791945));
		this.menuImageList.Images.SetKeyName(17, StringTable.GetString(23793337));
		this.menuImageList.Images.SetKeyName(18, StringTable.GetString(23793320));
		this.menuImageList.Images.SetKeyName(19, StringTable.GetString(23793315));
		this.menuImageList.Images.SetKeyName(20, StringTable.GetString(23821745));
		this.menuImageList.Images.SetKeyName(21, StringTable.GetString(23821815));
		this.menuImageList.Images.SetKeyName(22, StringTable.GetString(23821802));
		this.menuImageList.Images.SetKeyName(23, StringTable.GetString(23821786));
		this.menuImageList.Images.SetKeyName(24, StringTable.GetString(23821769));
		this.menuImageList.Images.SetKeyName(25, StringTable.GetString(23821624));
		this.menuImageList.Images.SetKeyName(26, StringTable.GetString(23821608));
		this.menuImageList.Images.SetKeyName(27, StringTable.GetString(23821588));
		this.menuImageList.Images.SetKeyName(28, StringTable.GetString(23821573));
		this.menuImageList.Images.SetKeyName(29, StringTable.GetString(23821684));
		this.menuImageList.Images.SetKeyName(30, StringTable.GetString(23821669));
		this.menuImageList.Images.SetKeyName(31, StringTable.GetString(23821659));
		this.menuImageList.Images.SetKeyName(32, StringTable.GetString(23821636));
		this.menuImageList.Images.SetKeyName(33, StringTable.GetString(23818937));
		this.menuImageList.Images.SetKeyName(34, StringTable.GetString(23818606));
		this.menuImageList.Images.SetKeyName(35, StringTable.GetString(23799638));
		//
		//copyPasteMenuItem
		//
		this.copyPasteMenuItem.Name = StringTable.GetString(23793285);
		this.copyPasteMenuItem.ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control;
		this.copyPasteMenuItem.Size = new System.Drawing.Size(210, 22);
		this.copyPasteMenuItem.Text = StringTable.GetString(23809361);
		//
		//RichTextEditor2
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 12.0F);
		this.Controls.Add(this.editor);
		this.Controls.Add(this.leftPanel);
		this.Controls.Add(this.topPanel);
		this.Controls.Add(this.rightPanel);
		this.Controls.Add(this.bottomPanel);
		this.Name = StringTable.GetString(23799625);
		this.contextMenu.ResumeLayout(false);
		this.ResumeLayout(false);

	}

		// このオブジェクトで発生するキーイベント
	 private void EditorKeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
		// CTRL + SHIFT + ALT + R キーで、
		if (e.Control == true & e.Shift == true & e.Alt == true & Keys.R == e.KeyCode) {
			// RTF を表示
			using (ReadOnlyViewerForm f = new ReadOnlyViewerForm()) {
			 // Shows the raw RTF markup, not the formatted text, in a modal dialog; using disposes
			 // the form after it closes.
			 f.SetContent(editor.Rtf);
			 f.ShowDialog(this);
			}
		}
	 }

		// エディタ本体を取得する。
		internal RichTextBox GetEditor() {
		// Callers who change ReadOnly directly on this box still trigger EditorReadOnlyChanged, so
		// the menu stays in step.
		return editor;
	 }

		// splitterの色を取得・設定する。

		// 上
		public Color GetTopBorderColor() {
		return topBorderColor;
	 }

		//| プロパティ 公開=Yes| Description="上の分割線の色を取得または設定します。" |
		public void SetTopBorderColor(Color color) {
		// Color.Empty is mapped to Black, so the panel and the paint pen always get a real colour;
		// the other three setters follow the same rule.
		if (Color.Empty == color) {
		 topBorderColor = Color.Black;
		} else {
		 topBorderColor = color;
		}
		topPanel.BackColor = topBorderColor;
	 }

		// 左
		public Color GetLeftBorderColor() {
		return leftBorderColor;
	 }

		//| プロパティ 公開=Yes| Description="左の分割線の色を取得または設定します。" |
		public void SetLeftBorderColor(Color color) {
		if (Color.Empty == color) {
		 leftBorderColor = Color.Black;
		} else {
		 leftBorderColor = color;
		}
		leftPanel.BackColor = leftBorderColor;
	 }

		// 右
		public Color GetRightBorderColor() {
		return rightBorderColor;
	 }

		//| プロパティ 公開=Yes| Description="右の分割線の色を取得または設定します。" |
		public void SetRightBorderColor(Color color) {
		if (Color.Empty == color) {
		 rightBorderColor = Color.Black;
		} else {
		 rightBorderColor = color;
		}
		rightPanel.BackColor = rightBorderColor;
	 }

		// 下
		public Color GetBottomBorderColor() {
		return bottomBorderColor;
	 }

		//| プロパティ 公開=Yes| Description="下の分割線の色を取得または設定します。" |
		public void SetBottomBorderColor(Color color) {
		if (Color.Empty == color) {
		 bottomBorderColor = Color.Black;
		} else {
		 bottomBorderColor = color;
		}
		bottomPanel.BackColor = bottomBorderColor;
	 }

		// splitterの表示・非表示を取得・設定する。

		//| プロパティ 公開=Yes| Description="分割線を表示するかどうかを取得または設定します。" |
		public bool GetShowBorders() {
		return showBorders;
	 }

		//| プロパティ 公開=Yes| Description="分割線を表示するかどうかを取得または設定します。" |
		public void SetShowBorders(bool show) {
		// Padding is changed and a repaint requested only when the value actually changes; for
		// example, true gives a two-pixel inset, leaving a gap around the editor for the drawn
		// lines.
		if (show != showBorders) {
		 showBorders = show;
		 if (showBorders) {
			Padding = new System.Windows.Forms.Padding(2);
		 } else {
			Padding = new System.Windows.Forms.Padding(1);
		 }
		 Invalidate();
		}
		// The panels are hidden on every call, so visible borders come only from
		// DrawBackgroundAndBorders.
		bottomPanel.Visible = false;
		rightPanel.Visible = false;
		topPanel.Visible = false;
		leftPanel.Visible = false;
	 }

		// TAB文字を展開した際の幅 (スペース文字数) を取得する。
		public int GetTabLength() {
		return tabLength;
	 }

		// TAB文字を展開した際の幅 (スペース文字数) を設定する。
		//| プロパティ 公開=Yes| Description="タブ文字のスペース文字数を取得または設定します。" |
		[Localizable(true), Description("タブ文字のスペース文字数を取得または設定します。"), Category("Appearance"), DefaultValue(4)] public int TabLength {
			set {
				// Values outside 2 to 16 throw before anything changes, so tabLength keeps its old
				// value.
				if (value < 2 || 16 < value) {
					string msg = string.Format(StringTable.GetString(23793378), value);
					throw new ArgumentException(msg);
				}
				tabLength = value;
				// EM_SETTABSTOPS measures in dialog units, a quarter of an average character width
				// each, so the spaces are multiplied by 4; 4 spaces gives 16.
				SetTabStops(tabLength * 4);
			}
		}

		// テキスト編集モードを取得する。
		// True
		// 参照モード
		// False
		// 編集モード
		public bool RefreshReadOnly() {
		// Re-reads the editor, so the cache is correct even after ReadOnly was changed through
		// GetEditor.
		readOnly = editor.ReadOnly;
		return readOnly;
	 }

		//| プロパティ 公開=Yes| Description="編集モードを取得または設定します。" |
		public void SetReadOnly(bool readOnlyMode) {
		if (readOnlyMode != readOnly) {
		 readOnly = readOnlyMode;
		 // Setting the editor raises ReadOnlyChanged, which updates the menu items.
		 editor.ReadOnly = readOnly;
		}
	 }

		// リストメニューの使用・不使用
		public bool GetFindVisible() {
		return findVisible;
	 }

		//| プロパティ 公開=Yes| Description="リストメニューを使用するかどうかを取得または設定します。" |
		public void SetFindVisible(bool visible) {
		findVisible = visible;
		// The separator follows the item so no stray line is left when it is hidden.
		replaceMenuItem.Visible = findVisible;
		replaceSeparator.Visible = findVisible;
	 }

		// リストビューとの連動用
		internal string GetFilePath() {
		return filePath;
	 }

		//| プロパティ 公開=Yes| Description="リストビューとの連動用のパスを取得または設定します。" |
		internal void SetFilePath(string path) {
		filePath = path;
	 }

		//
		//==================================================================
		// イベント
		//==================================================================
		//

		// 操作を開始する際に発生します。
		private System.EventHandler actionStarted;

		// 操作が終了した際に発生します。
		private System.EventHandler actionFinished;

		// 置き換えを要求する際に発生します。
		private LoadEventHandler replaceRequested;

		// 貼り付けを要求する際に発生します。
		private System.EventHandler pasteRequested;

		// 閉じることを要求する際に発生します。
		private System.EventHandler printRequested;

		//
		//==================================================================
		// イベントハンドラの操作
		//==================================================================
		//

		internal void AddActionStarted(System.EventHandler handler) {
			// Delegate combining: adding the same handler twice makes it run twice, and each
			// remove takes off one occurrence; the other Add/Remove pairs behave the same.
			actionStarted += handler;
		}

		internal void RemoveActionStarted(System.EventHandler handler) {
			actionStarted -= handler;
		}

		internal void AddActionFinished(System.EventHandler handler) {
			actionFinished += handler;
		}

		internal void RemoveActionFinished(System.EventHandler handler) {
			actionFinished -= handler;
		}

		internal void AddReplaceRequested(LoadEventHandler handler) {
			replaceRequested += handler;
		}

		internal void RemoveReplaceRequested(LoadEventHandler handler) {
			replaceRequested -= handler;
		}

		internal void AddPasteRequested(System.EventHandler handler) {
			pasteRequested += handler;
		}

		internal void RemovePasteRequested(System.EventHandler handler) {
			pasteRequested -= handler;
		}

		// コントロールを自動的に描画するとき
		protected override void OnPaint(PaintEventArgs e) {
			// Paints the background and border itself rather than calling the base paint.
			DrawBackgroundAndBorders(e);
		 }

		// 背景色の変更
		private void HandleBackColorChanged(object sender, EventArgs e) {
		try {
			// If the editor rejects the colour, the control takes the editor's colour back; that
			// assignment raises this event again, and the editor then accepts its own colour, so
			// the loop stops.
			editor.BackColor = this.BackColor;
		} catch {
			this.BackColor = editor.BackColor;
		}
	 }

		//
		// ハンドルの作成
		// テキストの枠幅を変更します。
		private void EditorHandleCreated(object sender, System.EventArgs e) {
			// Skipped in the designer, where no tab stops are needed.
			if (DesignMode) {
		 return;
		}
		// 作成時のタブ文字のサイズを設定
		SetTabStops(tabLength * 4);
	 }

		//
		// RTF テキストコントロールのリンククリック
		// マウスが LinkText 属性のテキストの上でクリックされると呼び出されます
		private void EditorLinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e) {
			try {
				//
				// クリックされたリンクのリンクテキストを取得し、
				// ブラウザで開きます。
				string sel_href;
				sel_href = e.LinkText;

				// Any failure is swallowed and OpenWithBrowser's false result is ignored, so a bad
				// link click does nothing.
				OpenWithBrowser(sel_href);
			//
			} catch {
			}
		}

		// 背景と枠の描画
		private void DrawBackgroundAndBorders(PaintEventArgs e) {
			Rectangle rect;
			rect = ClientRectangle;
			// A zero-size client area, for example while minimised, has nothing to draw.
			if (rect.Width <= 0 || rect.Height <= 0) {
				return;
			}

			const int border_width = 1;

			Graphics grapx;
			grapx = e.Graphics;

			int x0 = rect.X;
			int y0 = rect.Y;
			int wd = rect.Width;
			int ht = rect.Height;
			// The far edges are one pixel in from the size; a width of 100 gives x1 = 99, the last
			// visible column.
			int x1 = wd - border_width;
			int y1 = ht - border_width;

			using (Brush bru_bkgr = new SolidBrush(BackColor)) {
					grapx.FillRectangle(bru_bkgr, rect);
			}

			// Lines are drawn left, top, right, bottom, so shared corner pixels take the later
			// colour: top-left gets top, top-right gets right, both bottom corners get bottom.
			if (showBorders == true) {
				using (Pen pen_sdw = new Pen(leftBorderColor)) {
					grapx.DrawLine(pen_sdw, x0, y0, x0, y1);
				}

				using (Pen pen_hil = new Pen(topBorderColor)) {
					grapx.DrawLine(pen_hil, x0, y0, x1, y0);
				}

				using (Pen pen_rig = new Pen(rightBorderColor)) {
					grapx.DrawLine(pen_rig, x1, y0, x1, y1);
				}

				using (Pen pen_btm = new Pen(bottomBorderColor)) {
					grapx.DrawLine(pen_btm, x0, y1, x1, y1);
				}
			}

		}

		// ウェブ ブラウザを使用してファイルを開きます。
		private bool OpenWithBrowser(string href) {
			Uri uri;
			// Only absolute URIs are opened; relative or malformed text returns false.
			if (!Uri.TryCreate(href, UriKind.Absolute, out uri)) {
				return false;
			}
			// Only http, https, ftp and mailto schemes are handed on; for example a file URI
			// returns false.
			if (uri.Scheme != Uri.UriSchemeHttp
				&& uri.Scheme != Uri.UriSchemeHttps
				&& uri.Scheme != Uri.UriSchemeFtp
				&& uri.Scheme != Uri.UriSchemeMailto) {
				return false;
			}
			try {
				// The URI string goes to Process.Start; any exception becomes a false result.
				System.Diagnostics.Process.Start(uri.AbsoluteUri);
			} catch {
				return false;
			}
			return true;
		}

		//
		//
		// タブ文字を展開した際の幅 (ピクセル単位) を設定する。
		// 引数
		// int tab_width : タブ文字を展開した際の幅 (ピクセル単位)
		//
		internal void SetTabStops(int tab_width) {
			// Reading Handle creates the window if it does not yet exist, so the message always
			// has a target.
			var _hwnd = editor.Handle;
			const int EM_SETTABSTOPS = 203;
			const int lst_prm_siz = 1;
			// A single value sets tab stops at every multiple of that width.
			int[] lst_prm = new int[] { tab_width };

			SendMessage(_hwnd, EM_SETTABSTOPS, lst_prm_siz, lst_prm);
		}

		internal void AddPrintRequested(System.EventHandler handler) {
			printRequested += handler;
		}

		internal void RemovePrintRequested(System.EventHandler handler) {
			printRequested -= handler;
		}

		// イベントハンドラの作成
		private void AttachMenuHandlers() {
			// 動的なコンテキスト メニュー
			contextMenu.Opening += new CancelEventHandler(this.ContextMenuOpening);
			copyMenuItem.Click += new System.EventHandler(this.CopySelectionMenuItemClick);
			selectAllMenuItem.Click += new System.EventHandler(this.SelectAllMenuItemClick);
			printMenuItem.Click += new System.EventHandler(this.PrintMenuItemClick);
			saveAsMenuItem.Click += new System.EventHandler(this.SaveAsMenuItemClick);
			replaceMenuItem.Click += new System.EventHandler(this.ReplaceMenuItemClick);
			copyPasteMenuItem.Click += new System.EventHandler(this.CopyPasteMenuItemClick);
			// 編集、書式、色、配置、箇条書き、日付の挿入
			undoMenuItem.Click += delegate { editor.Undo(); };
			redoMenuItem.Click += delegate { editor.Redo(); };
			cutMenuItem.Click += delegate { editor.Cut(); };
			pasteMenuItem.Click += delegate { editor.Paste(); };
			boldMenuItem.Click += delegate { ToggleFontStyle(FontStyle.Bold); };
			italicMenuItem.Click += delegate { ToggleFontStyle(FontStyle.Italic); };
			underlineMenuItem.Click += delegate { ToggleFontStyle(FontStyle.Underline); };
			strikeoutMenuItem.Click += delegate { ToggleFontStyle(FontStyle.Strikeout); };
			colorMenuItem1.Click += delegate { editor.SelectionColor = Color.Red; };
			colorMenuItem2.Click += delegate { editor.SelectionColor = Color.Orange; };
			colorMenuItem3.Click += delegate { editor.SelectionColor = Color.Yellow; };
			colorMenuItem4.Click += delegate { editor.SelectionColor = Color.Green; };
			colorMenuItem5.Click += delegate { editor.SelectionColor = Color.Blue; };
			colorMenuItem6.Click += delegate { editor.SelectionColor = Color.Purple; };
			colorMenuItem7.Click += delegate { editor.SelectionColor = Color.Pink; };
			colorMenuItem8.Click += delegate { editor.SelectionColor = Color.Gray; };
			colorMenuItem9.Click += delegate { editor.SelectionColor = Color.Black; };
			// The dialog starts at the selection's colour; only OK applies the pick.
			colorMenuItem10.Click += delegate {
				using (ColorDialog dialog = new ColorDialog()) {
					dialog.Color = editor.SelectionColor;
					if (DialogResult.OK == dialog.ShowDialog(this)) {
						editor.SelectionColor = dialog.Color;
					}
				}
			};
			alignLeftMenuItem.Click += delegate { editor.SelectionAlignment = HorizontalAlignment.Left; };
			alignCenterMenuItem.Click += delegate { editor.SelectionAlignment = HorizontalAlignment.Center; };
			alignRightMenuItem.Click += delegate { editor.SelectionAlignment = HorizontalAlignment.Right; };
			// Flips bullets for the selected paragraphs based on the current state.
			bulletMenuItem.Click += delegate { editor.SelectionBullet = !editor.SelectionBullet; };
			// SelectedText replaces the selection, or inserts at the caret when nothing is
			// selected.
			shortDateMenuItem.Click += delegate { editor.SelectedText = DateTime.Now.ToString(AppConstants.ShortDateFormat); };
			longTimeMenuItem.Click += delegate { editor.SelectedText = DateTime.Now.ToString(AppConstants.LongTimeFormat); };
			customDateMenuItem.Click += delegate {
				using (DateFormatDialog dialog = new DateFormatDialog()) {
					if (DialogResult.OK == dialog.ShowDialog(this)) {
						editor.SelectedText = dialog.GetPreviewText();
					}
				}
			};
		}

		// 選択範囲の文字スタイル (太字など) を切り替える
		private void ToggleFontStyle(FontStyle style) {
			// SelectionFont is null when the selection mixes fonts, so editor.Font is used and the
			// whole selection takes its family and size.
			Font font = editor.SelectionFont ?? editor.Font;
			// XOR flips only the chosen flag; Bold|Italic ^ Bold gives Italic, and Italic ^ Bold
			// gives Bold|Italic.
			editor.SelectionFont = new Font(font, font.Style ^ style);
		}

		// メニューのアイコンイメージを設定
		private void SetMenuImages() {
			// Images are looked up by key; a key missing from the list yields a null image.
			// Strikeout and colour item 10 get no icon here.
			undoMenuItem.Image = menuImageList.Images[StringTable.GetString(23821426)];
			redoMenuItem.Image = menuImageList.Images[StringTable.GetString(23821439)];
			cutMenuItem.Image = menuImageList.Images[StringTable.GetString(23821734)];
			copyMenuItem.Image = menuImageList.Images[StringTable.GetString(23806565)];
			pasteMenuItem.Image = menuImageList.Images[StringTable.GetString(23821699)];
			fontStyleMenuItem.Image = menuImageList.Images[StringTable.GetString(23821720)];
			colorMenuItem.Image = menuImageList.Images[StringTable.GetString(23791945)];
			alignMenuItem.Image = menuImageList.Images[StringTable.GetString(23821413)];
			alignLeftMenuItem.Image = menuImageList.Images[StringTable.GetString(23821386)];
			alignCenterMenuItem.Image = menuImageList.Images[StringTable.GetString(23821397)];
			alignRightMenuItem.Image = menuImageList.Images[StringTable.GetString(23821757)];
			dateTimeMenuItem.Image = menuImageList.Images[StringTable.GetString(23793337)];
			shortDateMenuItem.Image = menuImageList.Images[StringTable.GetString(23793320)];
			longTimeMenuItem.Image = menuImageList.Images[StringTable.GetString(23793315)];
			bulletMenuItem.Image = menuImageList.Images[StringTable.GetString(23821745)];
			printMenuItem.Image = menuImageList.Images[StringTable.GetString(23821324)];
			boldMenuItem.Image = menuImageList.Images[StringTable.GetString(23821815)];
			italicMenuItem.Image = menuImageList.Images[StringTable.GetString(23821636)];
			underlineMenuItem.Image = menuImageList.Images[StringTable.GetString(23818937)];
			colorMenuItem1.Image = menuImageList.Images[StringTable.GetString(23821669)];
			colorMenuItem2.Image = menuImageList.Images[StringTable.GetString(23821588)];
			colorMenuItem3.Image = menuImageList.Images[StringTable.GetString(23821659)];
			colorMenuItem4.Image = menuImageList.Images[StringTable.GetString(23821624)];
			colorMenuItem5.Image = menuImageList.Images[StringTable.GetString(23821786)];
			colorMenuItem6.Image = menuImageList.Images[StringTable.GetString(23821684)];
			colorMenuItem7.Image = menuImageList.Images[StringTable.GetString(23821573)];
			colorMenuItem8.Image = menuImageList.Images[StringTable.GetString(23821769)];
			colorMenuItem9.Image = menuImageList.Images[StringTable.GetString(23821802)];
			saveAsMenuItem.Image = menuImageList.Images[StringTable.GetString(23818606)];
			replaceMenuItem.Image = menuImageList.Images[StringTable.GetString(23799638)];
		}

		// 動的なコンテキスト メニュー
		private void ContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e) {
		}

		// コピー
		private void CopySelectionMenuItemClick(object sender, System.EventArgs e) {
			// The inner catch reports the error; the outer finally restores the cursor even if
			// reporting throws.
			try {
				try {
					this.Cursor = Cursors.WaitCursor;
					CopySelection();
				} catch (Exception ex) {
					AppUtilities.ShowError(this, ex);
				}
			} finally {
				this.Cursor = Cursors.Default;
			}
		}

		// コピーして貼り付けを要求
		private void CopyPasteMenuItemClick(object sender, System.EventArgs e) {
			try {
				try {
					this.Cursor = Cursors.WaitCursor;
					//
					bool act_ok = false;
					// False when nothing is selected, and then no paste request is raised.
					act_ok = CopySelection();
					//
					if (act_ok == true && pasteRequested != null) {
						// Passes on the menu item's sender and arguments unchanged.
						pasteRequested(sender, e);
					}
				} catch (Exception ex) {
					AppUtilities.ShowError(this, ex);
				}
			} finally {
				this.Cursor = Cursors.Default;
			}
		}

		// すべて選択
		private void SelectAllMenuItemClick(object sender, System.EventArgs e) {
			try {
				try {
					this.Cursor = Cursors.WaitCursor;
					editor.SelectAll();
				} catch (Exception ex) {
					AppUtilities.ShowError(this, ex);
				}
			} finally {
				this.Cursor = Cursors.Default;
			}
		}

		// 閉じる要求を通知 [Ctrl+P]
		private void PrintMenuItemClick(object sender, System.EventArgs e) {
			try {
				if (printRequested != null) {
					// Raised with this control as sender.
					printRequested(this, e);
				}
			} catch (Exception ex) {
				AppUtilities.ShowError(this, ex);
			}
		}

		// 名前を付けて保存 [SaveAs...Ctrl+S]
		private void SaveAsMenuItemClick(object sender, System.EventArgs e) {
			try {
				try {
					//
					if (actionStarted != null) {
						// Raised before the dialog, so listeners know an action has begun.
						actionStarted(this, e);
					}
					this.Cursor = Cursors.WaitCursor;
					//
					string filter;
					filter = AppConstants.RtfFileFilter;
					string ans;
					ans = AppUtilities.ShowSaveDialog(filter, this);
					// An empty answer means the dialog was cancelled; the return still runs the
					// finally block, so actionFinished fires. SaveFile with only a path writes
					// RTF.
					if (ans.Length == 0) {
						return;
					}
					//
					editor.SaveFile(ans);
				} catch (Exception ex) {
					AppUtilities.ShowError(this, ex);
				}
			} finally {
				this.Cursor = Cursors.Default;
				// タブページのテキストを更新
				if (actionFinished != null) {
					actionFinished(this, e);
				}
			}
		}

		// 置き換えの要求 [Ctrl+E]
		private void ReplaceMenuItemClick(object sender, System.EventArgs e) {
			try {
				try {
					// 先に開始イベントを呼び出す
					if (actionStarted != null) {
						actionStarted(this, e);
					}
					//
					string new_title = filePath;
					using (FindReplaceDialog f = new FindReplaceDialog()) {
						//
						f.Text = GetText();
						// The stored file path seeds the find text.
						f.SetFindText(new_title);

						// Only Cancel aborts; any other result is accepted. The finally block
						// still raises actionFinished.
						if (DialogResult.Cancel == f.ShowDialog(this)) {
							return;
						}
						new_title = f.GetFindText();
					}
					//
					if (replaceRequested != null) {
						// The entered text travels to listeners in a StringEventArgs.
						StringEventArgs dat = new StringEventArgs();
						dat.SetText(new_title);
						replaceRequested(this, dat);
					}

				} catch (Exception ex) {
					AppUtilities.ShowError(this, ex);
				}
			} finally {
				this.Cursor = Cursors.Default;
				// タブページのテキストを更新
				if (actionFinished != null) {
					actionFinished(this, e);
				}
			}
		}

		// 読み取り専用の切り替えに合わせてメニューを更新
		private void EditorReadOnlyChanged(object sender, EventArgs e) {
		// The item states follow the refreshed cache: read-only hides and disables the editing
		// items, while copy, select all, save, replace and copy-paste are left as they are.
		bool editable = Convert.ToBoolean(!RefreshReadOnly());
		//
		undoMenuItem.Visible = editable;
		redoMenuItem.Visible = editable;
		separator1.Visible = editable;
		cutMenuItem.Visible = editable;
		pasteMenuItem.Visible = editable;

		//
		separator2.Visible = editable;
		fontStyleMenuItem.Visible = editable;
		colorMenuItem.Visible = editable;
		alignMenuItem.Visible = editable;
		alignLeftMenuItem.Visible = editable;
		alignCenterMenuItem.Visible = editable;
		alignRightMenuItem.Visible = editable;
		bulletMenuItem.Visible = editable;
		dateTimeMenuItem.Visible = editable;
		separator3.Visible = editable;
		shortDateMenuItem.Visible = editable;
		longTimeMenuItem.Visible = editable;
		customDateMenuItem.Visible = editable;
		// The separator is only hidden; separators have no Enabled state to set here.
		dateTimeSeparator.Visible = editable;

		//
		undoMenuItem.Enabled = editable;
		redoMenuItem.Enabled = editable;
		cutMenuItem.Enabled = editable;
		pasteMenuItem.Enabled = editable;

		//
		fontStyleMenuItem.Enabled = editable;
		colorMenuItem.Enabled = editable;
		alignMenuItem.Enabled = editable;
		alignLeftMenuItem.Enabled = editable;
		alignCenterMenuItem.Enabled = editable;
		alignRightMenuItem.Enabled = editable;
		bulletMenuItem.Enabled = editable;
		dateTimeMenuItem.Enabled = editable;
		shortDateMenuItem.Enabled = editable;
		longTimeMenuItem.Enabled = editable;
		customDateMenuItem.Enabled = editable;
	 }

		// OLE データオブジェクトのクリップボードへのコピー
		private bool CopySelection() {

			bool result = false;

			// A zero-length selection copies nothing and returns false, so callers can tell
			// whether the clipboard was updated.
			if (0 < editor.SelectionLength) {
				editor.Copy();
		 result = true;
			}
			return result;
		}
	}
