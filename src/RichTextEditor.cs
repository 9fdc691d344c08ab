/*
 * Wraps a RichTextBox in a UserControl and adds painted borders, tab-stop control, a right-click
 * formatting menu and optional wiring to a FormattingToolbar. Font family, size and style changes
 * copy the editor's RTF into a temporary RichTextBox, restyle the selected range there one
 * character at a time, then paste the result back as SelectedRtf, so each character keeps its
 * other attributes. Menu items and, after BindToolbar, toolbar buttons share the same click
 * handlers; most set a wait cursor and pass exceptions to AppUtilities.ShowError. The hidden
 * workBox receives RTF copies so the first selected character's font and color can be read without
 * moving the editor's selection. Undo and redo enablement is refreshed on text and key events and
 * mirrored to the toolbar.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

//!	@brief  	リッチテキストボックスコントロールクラスです。
//
//!	@since	v0.5.0
//
public sealed class RichTextEditor
    : UserControl
{

    #region フィールド

    /// <summary>
    /// Container that owns the context menu and the image list, so Dispose releases both through
    /// this one object.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel leftBorderPanel;
    private System.Windows.Forms.Panel topBorderPanel;
    private System.Windows.Forms.Panel rightBorderPanel;
    private System.Windows.Forms.Panel bottomBorderPanel;
    /// <summary>
    /// The visible RichTextBox holding the user's text; every formatting command, menu action and
    /// tab-stop message targets it.
    /// </summary>
    private System.Windows.Forms.RichTextBox editor;
    /// <summary>
    /// A hidden RichTextBox that receives RTF copies, so the first selected character's font or
    /// color can be read from it without disturbing the editor's own selection.
    /// </summary>
    private System.Windows.Forms.RichTextBox workBox;
    /// <summary>
    /// Assigned to both this control and the editor, so a right-click on either opens the same
    /// menu.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip contextMenu;
    private System.Windows.Forms.ToolStripMenuItem undoMenuItem;
    private System.Windows.Forms.ToolStripMenuItem redoMenuItem;
    private System.Windows.Forms.ToolStripSeparator separator1;
    private System.Windows.Forms.ToolStripMenuItem cutMenuItem;
    private System.Windows.Forms.ToolStripMenuItem copyMenuItem;
    private System.Windows.Forms.ToolStripMenuItem pasteMenuItem;
    private System.Windows.Forms.ToolStripMenuItem selectAllMenuItem;
    private System.Windows.Forms.ToolStripSeparator separator2;
    private System.Windows.Forms.ToolStripMenuItem fontStyleMenuItem;
    private System.Windows.Forms.ToolStripMenuItem colorMenuItem;
    private System.Windows.Forms.ToolStripMenuItem alignMenuItem;
    private System.Windows.Forms.ToolStripMenuItem alignLeftMenuItem;
    private System.Windows.Forms.ToolStripMenuItem alignCenterMenuItem;
    private System.Windows.Forms.ToolStripMenuItem alignRightMenuItem;
    private System.Windows.Forms.ToolStripMenuItem bulletMenuItem;
    private System.Windows.Forms.ToolStripSeparator separator3;
    private System.Windows.Forms.ToolStripMenuItem dateTimeMenuItem;
    private System.Windows.Forms.ToolStripMenuItem shortDateMenuItem;
    private System.Windows.Forms.ToolStripMenuItem longTimeMenuItem;
    private System.Windows.Forms.ToolStripSeparator separator4;
    private System.Windows.Forms.ToolStripMenuItem customDateMenuItem;
    private System.Windows.Forms.ToolStripSeparator separator5;
    private System.Windows.Forms.ToolStripMenuItem propertyMenuItem;
    /// <summary>
    /// Holds the menu icons; InitializeComponent gives them string keys by index, and SetMenuImages
    /// looks them up by those keys.
    /// </summary>
    private System.Windows.Forms.ImageList imageList;
    private System.Windows.Forms.ToolStripMenuItem boldMenuItem;
    private System.Windows.Forms.ToolStripMenuItem italicMenuItem;
    private System.Windows.Forms.ToolStripMenuItem underlineMenuItem;
    /// <summary>
    /// Its click is wired in WireContextMenu to ToggleStrikeout.
    /// </summary>
    private System.Windows.Forms.ToolStripMenuItem fontMenuItem;
    private System.Windows.Forms.ToolStripMenuItem redMenuItem;
    private System.Windows.Forms.ToolStripMenuItem orangeMenuItem;
    private System.Windows.Forms.ToolStripMenuItem yellowMenuItem;
    private System.Windows.Forms.ToolStripMenuItem greenMenuItem;
    private System.Windows.Forms.ToolStripMenuItem blueMenuItem;
    private System.Windows.Forms.ToolStripMenuItem purpleMenuItem;
    private System.Windows.Forms.ToolStripMenuItem pinkMenuItem;
    private System.Windows.Forms.ToolStripMenuItem blackMenuItem;
    private System.Windows.Forms.ToolStripMenuItem grayMenuItem;
    private System.Windows.Forms.ToolStripMenuItem customColorMenuItem;

    /// <summary>
    /// The four border colors are read by DrawControl whenever borderFilled is true; their setters
    /// turn Color.Empty into Black, so after the constructor none of them is Empty.
    /// </summary>
    private Color topBorderColor;
    private Color leftBorderColor;
    private Color rightBorderColor;
    private Color bottomBorderColor;
    /// <summary>
    /// When true, DrawControl paints one-pixel edge lines and Padding is 2; when false, no lines
    /// are drawn and Padding is 1.
    /// </summary>
    private bool borderFilled;
    /// <summary>
    /// Tab width in average characters, 4 from the constructor and 2 to 16 through TabLength;
    /// SetTabStops receives it multiplied by 4.
    /// </summary>
    private int tablength;
    /// <summary>
    /// Cached copy of editor.ReadOnly; GetReadOnly refreshes it from the editor, and SetReadOnly
    /// compares against it before writing.
    /// </summary>
    private bool isReadOnly;

    //!	@brief	プロパティ要求イベントの本体です。
    //-------------------------------------------------------------------
    private EventHandler printRequested;

    /// <summary>
    /// Stays null until BindToolbar runs; the handlers that touch it check for null first or are
    /// only attached by BindToolbar.
    /// </summary>
    private FormattingToolbar toolbar;
    /// <summary>
    /// True only while UpdateToolbarFont pushes the selection's font into the toolbar, so the combo
    /// box handlers can ignore the selection changes that this causes.
    /// </summary>
    private bool updatingToolbar;

    /// <summary>
    /// With int[] as lParam, the array is marshaled as a pointer to its first element, which is the
    /// form EM_SETTABSTOPS expects for its list of stops.
    /// </summary>
    [DllImport("User32.dll", EntryPoint = "SendMessage")]
    private static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int[] lParam);

    #endregion


    #region コンストラクタ・デストラクタ

    //!	@brief	constructor
    //-------------------------------------------------------------------
    public RichTextEditor()
    {
        // With ResizeRedraw, every resize repaints the whole client area; the right and bottom
        // border lines move with the size and would otherwise leave stale pixels.
        this.SetStyle(ControlStyles.ResizeRedraw, true);

        // This must run first, because every following statement uses controls that
        // InitializeComponent creates.
        this.InitializeComponent();

        // This runs before Control_BackColorChanged is attached, so it only copies the editor's
        // default color to the host and does not write it back.
        this.BackColor = this.editor.BackColor;

        //  :初期化
        this.Padding = new Padding(1);
        // Each border panel is set to one pixel thick; the Dock settings below replace the
        // designer's locations and sizes.
        this.topBorderPanel.Height = 1;
        this.leftBorderPanel.Width = 1;
        this.rightBorderPanel.Width = 1;
        this.bottomBorderPanel.Height = 1;
        // Docking here replaces the designer layout; the Fill-docked editor below takes the space
        // that the edge panels and the Padding leave.
        this.bottomBorderPanel.Dock = DockStyle.Bottom;
        this.rightBorderPanel.Dock = DockStyle.Right;
        this.topBorderPanel.Dock = DockStyle.Top;
        this.leftBorderPanel.Dock = DockStyle.Left;

        // Seeds the four color fields that DrawControl reads, and the panel colors.
        this.SetTopBorderColor(Color.SlateGray);
        this.SetLeftBorderColor(Color.SlateGray);
        this.SetRightBorderColor(Color.SlateGray);
        this.SetBottomBorderColor(Color.SlateGray);
        // borderFilled is already false, so only the four panels are hidden and Padding stays at
        // the 1 set above; the border is painted by DrawControl, not by the panels.
        this.SetBordered(false);
        // Default tab width of 4 characters, which SetTabStops later receives as 16 dialog units.
        this.tablength = 4;
        // Initializes the cache from the editor's current state so SetReadOnly's comparison starts
        // out correct.
        this.isReadOnly = this.editor.ReadOnly;
        // workBox is docked like the editor but stays invisible, so it never covers the editor.
        this.workBox.Dock = DockStyle.Fill;
        this.editor.Dock = DockStyle.Fill;
        // Lets the Tab key insert a tab character rather than move focus, which is what makes the
        // custom tab stops visible.
        this.editor.AcceptsTab = true;
        this.editor.BorderStyle = BorderStyle.None;
        this.editor.HideSelection = false;//  :フォーカスが無くても選択表示する
        this.editor.LanguageOption = RichTextBoxLanguageOptions.UIFonts;
        this.editor.EnableAutoDragDrop = true;
        // Recognized links are raised through LinkClicked, which hands them to OpenLink.
        this.editor.DetectUrls = true;
        this.workBox.BorderStyle = BorderStyle.None;
        this.workBox.Visible = false;

        this.BackColorChanged += new EventHandler(this.Control_BackColorChanged);
        // EM_SETTABSTOPS only affects a live window, so the tab stops are sent again each time the
        // editor's handle is created.
        this.editor.HandleCreated += new EventHandler(this.Editor_HandleCreated);
        this.editor.LinkClicked += new LinkClickedEventHandler(this.Editor_LinkClicked);
        // Attaches the click handlers for every menu item; SetMenuImages then fills in icons by
        // key from imageList.
        this.WireContextMenu();
        this.SetMenuImages();
        this.ContextMenuStrip = this.contextMenu;

        this.FontChanged += new EventHandler(this.Control_FontChanged);
        // A change to the editor's ReadOnly state rebuilds which menu items are visible and
        // enabled.
        this.editor.ReadOnlyChanged += new EventHandler(this.Editor_ReadOnlyChanged);
        // After every editor font change, the tab stops are sent again so the configured width is
        // reapplied.
        this.editor.FontChanged += new EventHandler(this.Editor_FontChanged);

        System.Drawing.Font initialFont = this.editor.Font;
        // The editor font comes from a StringTable entry at 10pt; Editor_FontChanged is already
        // attached, so a change here runs SetTabStops, and its Handle access creates the editor's
        // window if it does not exist yet.
        this.editor.Font = new System.Drawing.Font(StringTable.GetString(23798664), 10F);
        // SelectionFont sets the font used at the caret, so text typed into the empty editor
        // starts in the same face and size.
        this.editor.SelectionFont = new System.Drawing.Font(StringTable.GetString(23798664), 10F);
        this.editor.ContextMenuStrip = this.contextMenu;
        // TextChanged catches the state after an edit; KeyDown fires before the keystroke is
        // applied, so both are hooked to keep the undo and redo buttons current.
        this.editor.TextChanged += new EventHandler(this.Editor_TextChanged);
        this.editor.KeyDown += new KeyEventHandler(this.Editor_KeyDown);
        this.editor.KeyPress += new KeyPressEventHandler(this.Editor_KeyPress);
    }


    //!	@brief	Releases unmanaged resources and performs other cleanup operations before the control is reclaimed by garbage collection.
    //-------------------------------------------------------------------
    protected override void Dispose(bool disposing)
    {
        // components holds only the context menu and the image list; the panels and editors are
        // child controls and are released by base.Dispose.
        if (disposing && (this.components != null)) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion


    #region コンポーネントデザイナで生成されたコード

    //!	@brief	Required method for Designer support - do not modify the contents of this method with the code editor.
    //-------------------------------------------------------------------
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RichTextEditor));
        this.leftBorderPanel = new System.Windows.Forms.Panel();
        this.topBorderPanel = new System.Windows.Forms.Panel();
        this.rightBorderPanel = new System.Windows.Forms.Panel();
        this.bottomBorderPanel = new System.Windows.Forms.Panel();
        this.editor = new System.Windows.Forms.RichTextBox();
        this.workBox = new System.Windows.Forms.RichTextBox();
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
        this.fontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.colorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.redMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.orangeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.yellowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.greenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.blueMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.purpleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.pinkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.grayMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.blackMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.customColorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.alignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.alignLeftMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.alignCenterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.alignRightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.bulletMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.separator3 = new System.Windows.Forms.ToolStripSeparator();
        this.dateTimeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.shortDateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.longTimeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.separator4 = new System.Windows.Forms.ToolStripSeparator();
        this.customDateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.separator5 = new System.Windows.Forms.ToolStripSeparator();
        this.propertyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.imageList = new System.Windows.Forms.ImageList(this.components);
        this.contextMenu.SuspendLayout();
        this.SuspendLayout();
        // 
        // leftBorderPanel
        // 
        this.leftBorderPanel.Location = new System.Drawing.Point(3, 43);
        this.leftBorderPanel.Name = "ate";
        this.leftBorderPanel.Size = new System.Drawing.Size(9, 63);
        this.leftBorderPanel.TabIndex = 8;
        // 
        // topBorderPanel
        // 
        this.topBorderPanel.Location = new System.Drawing.Point(32, 3);
        this.topBorderPanel.Name = "atf";
        this.topBorderPanel.Size = new System.Drawing.Size(84, 12);
        this.topBorderPanel.TabIndex = 7;
        // 
        // rightBorderPanel
        // 
        this.rightBorderPanel.Location = new System.Drawing.Point(139, 68);
        this.rightBorderPanel.Name = "atg";
        this.rightBorderPanel.Size = new System.Drawing.Size(9, 63);
        this.rightBorderPanel.TabIndex = 6;
        // 
        // bottomBorderPanel
        // 
        this.bottomBorderPanel.Location = new System.Drawing.Point(19, 135);
        this.bottomBorderPanel.Name = "ath";
        this.bottomBorderPanel.Size = new System.Drawing.Size(84, 12);
        this.bottomBorderPanel.TabIndex = 5;
        // 
        // editor
        // 
        this.editor.Location = new System.Drawing.Point(24, 24);
        this.editor.Name = "ati";
        this.editor.Size = new System.Drawing.Size(88, 84);
        this.editor.TabIndex = 9;
        this.editor.Text = "";
        // 
        // workBox
        // 
        this.workBox.Location = new System.Drawing.Point(40, 40);
        this.workBox.Name = "atj";
        this.workBox.Size = new System.Drawing.Size(88, 84);
        this.workBox.TabIndex = 10;
        this.workBox.Text = "";
        // 
        // contextMenu
        // 
        this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.undoMenuItem,
        this.redoMenuItem,
        this.separator1,
        this.cutMenuItem,
        this.copyMenuItem,
        this.pasteMenuItem,
        this.selectAllMenuItem,
        this.separator2,
        this.fontStyleMenuItem,
        this.colorMenuItem,
        this.alignMenuItem,
        this.bulletMenuItem,
        this.separator3,
        this.dateTimeMenuItem,
        this.separator5,
        this.propertyMenuItem});
        this.contextMenu.Name = "atk";
        this.contextMenu.Size = new System.Drawing.Size(236, 314);
        // 
        // undoMenuItem
        // 
        this.undoMenuItem.Name = "atl";
        this.undoMenuItem.ShortcutKeyDisplayString = "Ctrl+Z";
        this.undoMenuItem.Size = new System.Drawing.Size(235, 22);
        this.undoMenuItem.Text = "元に戻す(&U)";
        // 
        // redoMenuItem
        // 
        this.redoMenuItem.Name = "atm";
        this.redoMenuItem.ShortcutKeyDisplayString = "Ctrl+Z";
        this.redoMenuItem.Size = new System.Drawing.Size(235, 22);
        this.redoMenuItem.Text = "やり直し(&R)";
        // 
        // separator1
        // 
        this.separator1.Name = "atn";
        this.separator1.Size = new System.Drawing.Size(232, 6);
        // 
        // cutMenuItem
        // 
        this.cutMenuItem.Name = "ato";
        this.cutMenuItem.ShortcutKeyDisplayString = "Ctrl+X";
        this.cutMenuItem.Size = new System.Drawing.Size(235, 22);
        this.cutMenuItem.Text = "切り取り(&T)";
        // 
        // copyMenuItem
        // 
        this.copyMenuItem.Name = "atp";
        this.copyMenuItem.ShortcutKeyDisplayString = "Ctrl+C";
        this.copyMenuItem.Size = new System.Drawing.Size(235, 22);
        this.copyMenuItem.Text = "コピー(&C)";
        // 
        // pasteMenuItem
        // 
        this.pasteMenuItem.Name = "atq";
        this.pasteMenuItem.ShortcutKeyDisplayString = "Ctrl+V";
        this.pasteMenuItem.Size = new System.Drawing.Size(235, 22);
        this.pasteMenuItem.Text = "貼り付け(&P)";
        // 
        // selectAllMenuItem
        // 
        this.selectAllMenuItem.Name = "atr";
        this.selectAllMenuItem.ShortcutKeyDisplayString = "Ctrl+A";
        this.selectAllMenuItem.Size = new System.Drawing.Size(235, 22);
        this.selectAllMenuItem.Text = "すべて選択(&A)";
        // 
        // separator2
        // 
        this.separator2.Name = "ats";
        this.separator2.Size = new System.Drawing.Size(232, 6);
        // 
        // fontStyleMenuItem
        // 
        this.fontStyleMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.boldMenuItem,
        this.italicMenuItem,
        this.underlineMenuItem,
        this.fontMenuItem});
        this.fontStyleMenuItem.Name = "att";
        this.fontStyleMenuItem.Size = new System.Drawing.Size(235, 22);
        this.fontStyleMenuItem.Text = "文字修飾(&F)";
        // 
        // boldMenuItem
        // 
        this.boldMenuItem.Name = "auj";
        this.boldMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
        this.boldMenuItem.Size = new System.Drawing.Size(189, 22);
        this.boldMenuItem.Text = "ボールド(&B)";
        // 
        // italicMenuItem
        // 
        this.italicMenuItem.Name = "auk";
        this.italicMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
        this.italicMenuItem.Size = new System.Drawing.Size(189, 22);
        this.italicMenuItem.Text = "イタリック(&I)";
        // 
        // underlineMenuItem
        // 
        this.underlineMenuItem.Name = "aul";
        this.underlineMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
        this.underlineMenuItem.Size = new System.Drawing.Size(189, 22);
        this.underlineMenuItem.Text = "アンダーライン(&U)";
        // 
        // fontMenuItem
        // 
        this.fontMenuItem.Name = "aum";
        this.fontMenuItem.Size = new System.Drawing.Size(189, 22);
        this.fontMenuItem.Text = "取消線(&S)";
        // 
        // colorMenuItem
        // 
        this.colorMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.redMenuItem,
        this.orangeMenuItem,
        this.yellowMenuItem,
        this.greenMenuItem,
        this.blueMenuItem,
        this.purpleMenuItem,
        this.pinkMenuItem,
        this.grayMenuItem,
        this.blackMenuItem,
        this.customColorMenuItem});
        this.colorMenuItem.Name = "atu";
        this.colorMenuItem.Size = new System.Drawing.Size(235, 22);
        this.colorMenuItem.Text = "色指定(&C)";
        // 
        // redMenuItem
        // 
        this.redMenuItem.Name = "aun";
        this.redMenuItem.Size = new System.Drawing.Size(152, 22);
        this.redMenuItem.Text = "赤色(&R)";
        // 
        // orangeMenuItem
        // 
        this.orangeMenuItem.Name = "auo";
        this.orangeMenuItem.Size = new System.Drawing.Size(152, 22);
        this.orangeMenuItem.Text = "橙色(&O)";
        // 
        // yellowMenuItem
        // 
        this.yellowMenuItem.Name = "aup";
        this.yellowMenuItem.Size = new System.Drawing.Size(152, 22);
        this.yellowMenuItem.Text = "黄色(&Y)";
        // 
        // greenMenuItem
        // 
        this.greenMenuItem.Name = "auq";
        this.greenMenuItem.Size = new System.Drawing.Size(152, 22);
        this.greenMenuItem.Text = "緑色(&G)";
        // 
        // blueMenuItem
        // 
        this.blueMenuItem.Name = "aur";
        this.blueMenuItem.Size = new System.Drawing.Size(152, 22);
        this.blueMenuItem.Text = "青色(&B)";
        // 
        // purpleMenuItem
        // 
        this.purpleMenuItem.Name = "aus";
        this.purpleMenuItem.Size = new System.Drawing.Size(152, 22);
        this.purpleMenuItem.Text = "紫色(&P)";
        // 
        // pinkMenuItem
        // 
        this.pinkMenuItem.Name = "aut";
        this.pinkMenuItem.Size = new System.Drawing.Size(152, 22);
        this.pinkMenuItem.Text = "桃色(&M)";
        // 
        // grayMenuItem
        // 
        this.grayMenuItem.Name = "auv";
        this.grayMenuItem.Size = new System.Drawing.Size(152, 22);
        this.grayMenuItem.Text = "灰色(&G)";
        // 
        // blackMenuItem
        // 
        this.blackMenuItem.Name = "auu";
        this.blackMenuItem.Size = new System.Drawing.Size(152, 22);
        this.blackMenuItem.Text = "黒色(&B)";
        // 
        // customColorMenuItem
        // 
        this.customColorMenuItem.Name = "auw";
        this.customColorMenuItem.Size = new System.Drawing.Size(152, 22);
        this.customColorMenuItem.Text = "色指定...(&S)";
        // 
        // alignMenuItem
        // 
        this.alignMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.alignLeftMenuItem,
        this.alignCenterMenuItem,
        this.alignRightMenuItem});
        this.alignMenuItem.Name = "atv";
        this.alignMenuItem.Size = new System.Drawing.Size(235, 22);
        this.alignMenuItem.Text = "文字整列(&A)";
        // 
        // alignLeftMenuItem
        // 
        this.alignLeftMenuItem.Name = "atw";
        this.alignLeftMenuItem.Size = new System.Drawing.Size(142, 22);
        this.alignLeftMenuItem.Text = "左詰(&L)";
        // 
        // alignCenterMenuItem
        // 
        this.alignCenterMenuItem.Name = "atx";
        this.alignCenterMenuItem.Size = new System.Drawing.Size(142, 22);
        this.alignCenterMenuItem.Text = "中央(&C)";
        // 
        // alignRightMenuItem
        // 
        this.alignRightMenuItem.Name = "aty";
        this.alignRightMenuItem.Size = new System.Drawing.Size(142, 22);
        this.alignRightMenuItem.Text = "右詰(&R)";
        // 
        // bulletMenuItem
        // 
        this.bulletMenuItem.Name = "atz";
        this.bulletMenuItem.Size = new System.Drawing.Size(235, 22);
        this.bulletMenuItem.Text = "箇条書き(&U)";
        // 
        // separator3
        // 
        this.separator3.Name = "aua";
        this.separator3.Size = new System.Drawing.Size(232, 6);
        // 
        // dateTimeMenuItem
        // 
        this.dateTimeMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.shortDateMenuItem,
        this.longTimeMenuItem,
        this.separator4,
        this.customDateMenuItem});
        this.dateTimeMenuItem.Name = "aub";
        this.dateTimeMenuItem.Size = new System.Drawing.Size(235, 22);
        this.dateTimeMenuItem.Text = "日付・時刻(&D)";
        // 
        // shortDateMenuItem
        // 
        this.shortDateMenuItem.Name = "auc";
        this.shortDateMenuItem.Size = new System.Drawing.Size(250, 22);
        this.shortDateMenuItem.Text = "短い日付形式の日付作成(&D)";
        // 
        // longTimeMenuItem
        // 
        this.longTimeMenuItem.Name = "aud";
        this.longTimeMenuItem.Size = new System.Drawing.Size(250, 22);
        this.longTimeMenuItem.Text = "長い時刻形式の時刻作成(&T)";
        // 
        // separator4
        // 
        this.separator4.Name = "aue";
        this.separator4.Size = new System.Drawing.Size(247, 6);
        // 
        // customDateMenuItem
        // 
        this.customDateMenuItem.Name = "auf";
        this.customDateMenuItem.Size = new System.Drawing.Size(250, 22);
        this.customDateMenuItem.Text = "連続指定で日付時刻作成(&C)";
        // 
        // separator5
        // 
        this.separator5.Name = "aug";
        this.separator5.Size = new System.Drawing.Size(232, 6);
        // 
        // propertyMenuItem
        // 
        this.propertyMenuItem.Name = "auh";
        this.propertyMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
        this.propertyMenuItem.Size = new System.Drawing.Size(235, 22);
        this.propertyMenuItem.Text = "プロパティ(&P)...";
        // 
        // imageList
        // 
        this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("aui.ImageStream")));
        this.imageList.TransparentColor = System.Drawing.Color.Transparent;
        this.imageList.Images.SetKeyName(0, "cut.ico");
        this.imageList.Images.SetKeyName(1, "undo.ico");
        this.imageList.Images.SetKeyName(2, "redo.ico");
        this.imageList.Images.SetKeyName(3, "center.ico");
        this.imageList.Images.SetKeyName(4, "bullets.ico");
        this.imageList.Images.SetKeyName(5, "left.ico");
        this.imageList.Images.SetKeyName(6, "date.ico");
        this.imageList.Images.SetKeyName(7, "copy.ico");
        this.imageList.Images.SetKeyName(8, "time.ico");
        this.imageList.Images.SetKeyName(9, "increasedate.ico");
        this.imageList.Images.SetKeyName(10, "property.ico");
        this.imageList.Images.SetKeyName(11, "rightindent.ico");
        this.imageList.Images.SetKeyName(12, "font.ico");
        this.imageList.Images.SetKeyName(13, "color.ico");
        this.imageList.Images.SetKeyName(14, "underline.ico");
        this.imageList.Images.SetKeyName(15, "strikethrough.ico");
        this.imageList.Images.SetKeyName(16, "paste.ico");
        this.imageList.Images.SetKeyName(17, "redred.ico");
        this.imageList.Images.SetKeyName(18, "blueblue.ico");
        this.imageList.Images.SetKeyName(19, "yellowyellow.ico");
        this.imageList.Images.SetKeyName(20, "italic.ico");
        this.imageList.Images.SetKeyName(21, "indian.ico");
        this.imageList.Images.SetKeyName(22, "orange.ico");
        this.imageList.Images.SetKeyName(23, "green.ico");
        this.imageList.Images.SetKeyName(24, "blue.ico");
        this.imageList.Images.SetKeyName(25, "gray.ico");
        this.imageList.Images.SetKeyName(26, "fuchsia.ico");
        this.imageList.Images.SetKeyName(27, "black.ico");
        this.imageList.Images.SetKeyName(28, "purple.ico");
        this.imageList.Images.SetKeyName(29, "bold.ico");
        this.imageList.Images.SetKeyName(30, "yellow.ico");
        this.imageList.Images.SetKeyName(31, "red.ico");
        this.imageList.Images.SetKeyName(32, "redgreen.ico");
        this.imageList.Images.SetKeyName(33, "selection.ico");
        // 
        // RichTextEditor
        // 
        this.Controls.Add(this.editor);
        this.Controls.Add(this.workBox);
        this.Controls.Add(this.leftBorderPanel);
        this.Controls.Add(this.topBorderPanel);
        this.Controls.Add(this.rightBorderPanel);
        this.Controls.Add(this.bottomBorderPanel);
        this.Name = "ucRichTextBox";
        this.contextMenu.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    #endregion




    #region プロパティ


    //!	@brief	内包するリッチテキストボックスを取得します。
    //-------------------------------------------------------------------
    internal RichTextBox GetEditor()
    {
        // Returns the live inner box, so any change the caller makes applies directly to this
        // control's content and events.
        return this.editor;
    }


    //!	@brief	上ボーダーの色を取得します。
    //-------------------------------------------------------------------
    public Color GetTopBorderColor()
    {
        return this.topBorderColor;
    }


    //!	@brief	上ボーダーの色を設定します。
    //-------------------------------------------------------------------
    public void SetTopBorderColor(Color value)
    {
        // Color.Empty is replaced by Black, so DrawControl always has a drawable pen color; for
        // example, SetTopBorderColor(Color.Empty) stores Black.
        if (Color.Empty == value) {
            this.topBorderColor = Color.Black;
        } else {
            this.topBorderColor = value;
        }
        //  :ボーダーの色
        this.topBorderPanel.BackColor = this.topBorderColor;
    }


    //!	@brief	左ボーダーの色を取得します。
    //-------------------------------------------------------------------
    public Color GetLeftBorderColor()
    {
        return this.leftBorderColor;
    }


    //!	@brief	左ボーダーの色を設定します。
    //-------------------------------------------------------------------
    public void SetLeftBorderColor(Color value)
    {
        // Same Empty-to-Black rule as the top border; the stored field is what DrawControl uses
        // for the left line.
        if (Color.Empty == value) {
            this.leftBorderColor = Color.Black;
        } else {
            this.leftBorderColor = value;
        }
        //  :ボーダーの色
        this.leftBorderPanel.BackColor = this.leftBorderColor;
    }


    //!	@brief	右ボーダーの色を取得します。
    //-------------------------------------------------------------------
    public Color GetRightBorderColor()
    {
        return this.rightBorderColor;
    }


    //!	@brief	右ボーダーの色を設定します。
    //-------------------------------------------------------------------
    public void SetRightBorderColor(Color value)
    {
        // Same Empty-to-Black rule; the right line is drawn at x = width - 1 with this color.
        if (Color.Empty == value) {
            this.rightBorderColor = Color.Black;
        } else {
            this.rightBorderColor = value;
        }
        //  :ボーダーの色
        this.rightBorderPanel.BackColor = this.rightBorderColor;
    }


    //!	@brief	下ボーダーの色を取得します。
    //-------------------------------------------------------------------
    public Color GetBottomBorderColor()
    {
        return this.bottomBorderColor;
    }


    //!	@brief	下ボーダーの色を設定します。
    //-------------------------------------------------------------------
    public void SetBottomBorderColor(Color value)
    {
        // Same Empty-to-Black rule; the bottom line is drawn at y = height - 1 with this color.
        if (Color.Empty == value) {
            this.bottomBorderColor = Color.Black;
        } else {
            this.bottomBorderColor = value;
        }
        //  :ボーダーの色
        this.bottomBorderPanel.BackColor = this.bottomBorderColor;
    }


    //!	@brief	ボーダーの描画を取得します。
    //-------------------------------------------------------------------
    public bool IsBordered()
    {
        return this.borderFilled;
    }


    //!	@brief	ボーダーの描画を設定します。
    //-------------------------------------------------------------------
    public void SetBordered(bool value)
    {
        // Padding and repaint change only on a real toggle; for example, true gives Padding 2, so
        // the Fill-docked editor starts one pixel inside the one-pixel painted line.
        if (value != this.borderFilled) {
            this.borderFilled = value;
            if (this.borderFilled) {
                this.Padding = new Padding(2);
            } else {
                this.Padding = new Padding(1);
            }
            // Invalidate makes the next paint add or remove the edge lines at once, rather than
            // waiting for a resize.
            this.Invalidate();
        }

        // The panels are hidden whatever the value, so the border seen on screen always comes from
        // DrawControl.
        this.bottomBorderPanel.Visible = false;
        this.rightBorderPanel.Visible = false;
        this.topBorderPanel.Visible = false;
        this.leftBorderPanel.Visible = false;
    }


    //!	@brief	タブ文字の長さ（スペース数）を取得します。
    //-------------------------------------------------------------------
    public int GetTabLength()
    {
        return this.tablength;
    }


    //!	@brief	タブ文字の長さ（スペース数）を設定します。
    //-------------------------------------------------------------------
    [DefaultValue(4)]
    [Category("Appearance")]
    [Localizable(true)]
    [Description("タブ文字のスペース文字数を取得または設定します。")]
    public int TabLength
    {
        set
        {
            // Only 2 through 16 are accepted; for example, 1 or 17 throws ArgumentException with
            // the value in its message, while 8 is stored and sent as 32 dialog units.
            if (value < 2 || 16 < value) {
                string message = string.Format("タブ文字の長さ：{0}", value);
                throw new ArgumentException(message);
            }
            this.tablength = value;
            // SetTabStops reads editor.Handle, which creates the editor's window if it has none
            // yet.
            this.SetTabStops(this.tablength * 4);
        }
    }


    //!	@brief	読み取り専用かどうかを取得します。
    //-------------------------------------------------------------------
    public bool GetReadOnly()
    {
        // Refreshes the cache from the editor first, because editor.ReadOnly can also be changed
        // directly through GetEditor.
        this.isReadOnly = this.editor.ReadOnly;
        return this.isReadOnly;
    }


    //!	@brief	読み取り専用かどうかを設定します。
    //-------------------------------------------------------------------
    public void SetReadOnly(bool value)
    {
        // The editor is written only when the value differs from the cache, and
        // Editor_ReadOnlyChanged then adjusts the menu.
        if (value != this.isReadOnly) {
            this.isReadOnly = value;
            this.editor.ReadOnly = this.isReadOnly;
        }
    }


    #endregion


    #region メソッド


    //!	@brief	リッチテキストのフォントを設定します。
    //-------------------------------------------------------------------
    internal void ApplyFontFamily(string str)
    {
        // Each internal wrapper passes the editor as the target and workBox as the work box to its
        // private overload.
        this.ApplyFontFamily(this.editor, this.workBox, str);
    }


    //!	@brief	リッチテキストのフォントサイズを設定します。
    //-------------------------------------------------------------------
    internal void ApplyFontSize(float flt)
    {
        this.ApplyFontSize(this.editor, this.workBox, flt);
    }


    //!	@brief	リッチテキストボックスに太字属性を設定します。
    //-------------------------------------------------------------------
    internal void ToggleBold()
    {
        this.ToggleBold(this.editor, this.workBox);
    }


    //!	@brief	リッチテキストボックスに斜字属性を設定します。
    //-------------------------------------------------------------------
    internal void ToggleItalic()
    {
        this.ToggleItalic(this.editor, this.workBox);
    }


    //!	@brief	リッチテキストボックスに下線属性を設定します。
    //-------------------------------------------------------------------
    internal void ToggleUnderline()
    {
        this.ToggleUnderline(this.editor, this.workBox);
    }


    //!	@brief	リッチテキストボックスに取消線属性を設定します。
    //-------------------------------------------------------------------
    internal void ToggleStrikeout()
    {
        this.ToggleStrikeout(this.editor, this.workBox);
    }


    //!	@brief	リッチテキストボックスのフォントを取得します。
    //-------------------------------------------------------------------
    internal Font GetSelectionFont()
    {
        // Returns the font of the first selected character, or null when the selection is empty.
        Font font = this.GetFirstCharFont(this.editor, this.workBox);
        return font;
    }


    //!	@brief	選択文字列のフォントカラーを取得します。
    //-------------------------------------------------------------------
    internal Color GetSelectionColor()
    {
        // Returns the color of the first selected character, or Color.Empty when the selection is
        // empty.
        Color color = this.GetFirstCharColor(this.editor, this.workBox);
        return color;
    }


    //!	@brief	リッチテキストボックスを内包するユーザーコントロールを描画します。
    //!	@param	pea					Pe
    //-------------------------------------------------------------------
    protected override void OnPaint(PaintEventArgs pea)
    {
        // Painting is done entirely by DrawControl; base.OnPaint is not called, so handlers
        // attached to this control's Paint event are not raised.
        this.DrawControl(pea);
    }


    //!	@brief	コントロールの背景色が変更されたときに発生します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Control_BackColorChanged(object sdr, EventArgs eea)
    {

        //  :ユーザーコントロールの背景色と内包するリッチテキストボックスの背景色は同一にしておく
        try {
            // Keeps the editor's background equal to the host's, so the Padding strip and the
            // editor look like one surface.
            this.editor.BackColor = this.BackColor;
        } catch {
            // If the editor throws on the new color, the host reverts to the editor's color; that
            // assignment raises this handler again, which then sets the editor to its own color
            // and ends.
            this.BackColor = this.editor.BackColor;
        }
    }


    //!	@brief	ハンドルが作成された時に発生する事象を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Editor_HandleCreated(object sdr, EventArgs eea)
    {
        // While hosted in a designer, the tab-stop message is skipped.
        if (this.DesignMode) {
            return;
        }

        // Resends the stored width, for example 4 characters as 16 dialog units, to the newly
        // created window.
        this.SetTabStops(this.tablength * 4);
    }


    //!	@brief	リンク先を既定のアプリケーションで開きます。
    //!	@param	sdr					The source of the event.
    //!	@param	ella					A LinkClickedEventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Editor_LinkClicked(object sdr, LinkClickedEventArgs ella)
    {
        // OpenLink's result is ignored and any exception is swallowed, so clicking a link that
        // cannot be opened does nothing visible.
        try {
            string link = ella.LinkText;
            this.OpenLink(link);
        } catch {
        }
    }


    //!	@brief	コントロールのフォントが変更されたときを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Control_FontChanged(object sdr, EventArgs eea)
    {
        //  :ユーザーコントロールのフォントと内包するリッチテキストボックスのフォントは同一にしておく
        this.editor.Font = this.Font;
    }


    //!	@brief	内包するリッチテキストボックスのフォントが変更されたときを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Editor_FontChanged(object sdr, EventArgs eea)
    {
        // Reapplies the stored tab width after a font change on the inner box.
        this.SetTabStops(this.tablength * 4);
    }


    //!	@brief	テキストが変更されましたときを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Editor_TextChanged(object sdr, EventArgs eea)
    {
        // Text changes can create or clear undo steps, so the toolbar buttons are refreshed here.
        this.UpdateUndoRedoButtons();
    }


    //!	@brief	キーが押されたときを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	kea					A KeyEventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Editor_KeyDown(object sdr, KeyEventArgs kea)
    {
        // Runs before the key's edit is applied; the later TextChanged covers the state after the
        // edit.
        this.UpdateUndoRedoButtons();
    }


    //!	@brief	キーが押されたときを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	kea					A KeyPressEventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Editor_KeyPress(object sdr, KeyPressEventArgs kea)
    {
        // Also refreshes on character input, which covers keys that KeyDown handles before the
        // text changes.
        this.UpdateUndoRedoButtons();
    }


    //!	@brief	コントロールを描画します。
    //!	@param	pea					Pe
    //-------------------------------------------------------------------
    private void DrawControl(PaintEventArgs pea)
    {
        // An empty or minimized client area has nothing to paint, and right or bottom would become
        // negative.
        Rectangle rect = this.ClientRectangle;
        if (rect.Width <= 0 || rect.Height <= 0) {
            return;
        }

        Graphics graphics = pea.Graphics;

        //  :背景画面
        int left = rect.X;
        int top = rect.Y;
        int width = rect.Width;
        int height = rect.Height;
        // The edges are inclusive pixel positions; for a 100x40 client area, the right line is at
        // x = 99 and the bottom line at y = 39.
        int right = width - 1;
        int bottom = height - 1;

        //  :背景の描画
        Brush bsh = new SolidBrush(this.BackColor);
        // The brush is disposed in finally, so a failed fill does not leak a GDI object.
        try {
            graphics.FillRectangle(bsh, rect);
        } finally {
            bsh.Dispose();
        }

        // Each edge gets its own pen so the four border colors can differ; every pen is disposed
        // right after its single line.
        if (this.borderFilled) {
            //  :左ボーダー
            Pen pen_b4 = new Pen(this.leftBorderColor);
            try {
                // The left and right lines run from top to bottom, and the top and bottom lines
                // from left to right, so the corners are shared.
                graphics.DrawLine(pen_b4, left, top, left, bottom);
            } finally {
                pen_b4.Dispose();
            }
            //  :上ボーダー
            Pen pen_b1 = new Pen(this.topBorderColor);
            try {
                graphics.DrawLine(pen_b1, left, top, right, top);
            } finally {
                pen_b1.Dispose();
            }
            //  :右ボーダー
            Pen pen_b2 = new Pen(this.rightBorderColor);
            try {
                graphics.DrawLine(pen_b2, right, top, right, bottom);
            } finally {
                pen_b2.Dispose();
            }
            //  :下ボーダー
            Pen pen_b3 = new Pen(this.bottomBorderColor);
            try {
                graphics.DrawLine(pen_b3, left, bottom, right, bottom);
            } finally {
                pen_b3.Dispose();
            }
        }

    }



    //!	@brief	リッチテキストのフォントを設定します。
    //!	@param	xrtb				RichTextBox
    //!	@param	frtb				RichTextBox
    //!	@param	str					設定するフォント名
    //-------------------------------------------------------------------
    private void ApplyFontFamily(RichTextBox xrtb, RichTextBox frtb, string str)
    {
        Font xfont = xrtb.SelectionFont;
        string xrtf = xrtb.SelectedRtf;
        int ls1 = xrtb.SelectionStart;
        int lenght = xrtb.SelectionLength;
        // With no selected characters there is nothing to restyle, so the editor is left
        // unchanged.
        if (0 == lenght) {
            //  :フォント属性付き文字列がない場合は帰る
            return;
        }

        frtb.Rtf = xrtb.Rtf;

        // The temporary box holds the same RTF as the editor, so its character indices match the
        // editor's SelectionStart and SelectionLength.
        RichTextBox rt = new RichTextBox();
        rt.Rtf = this.editor.Rtf;
        // Each character is restyled on its own so it keeps its own size and style; for example,
        // start 3 and length 2 restyle indices 3 and 4.
        for (int ii = ls1; ii < ls1 + lenght; ii++) {
            rt.SelectionStart = ii;
            rt.SelectionLength = 1;
            Font font = rt.SelectionFont;

            string nexfontcode = str;
            try {
                // The new font keeps the character's size and style and changes only the family;
                // if the Font constructor throws, that character keeps its old font.
                font = this.CreateFont(font, nexfontcode);
                rt.SelectionFont = font;
            } catch {
            }
        }
        // Selecting the same range in the temporary box makes SelectedRtf export only the restyled
        // run.
        rt.SelectionStart = ls1;
        rt.SelectionLength = lenght;

        // Replacing the editor's selection with the restyled RTF swaps the whole run in one step,
        // instead of setting fonts in the editor character by character.
        xrtb.SelectedRtf = rt.SelectedRtf;

        // Setting SelectedRtf leaves the caret after the inserted text, so the original range is
        // selected again.
        this.RestoreSelection(xrtb, frtb, ls1, lenght);
    }


    //!	@brief	リッチテキストのフォントサイズを設定します。
    //!	@param	xrtb				RichTextBox
    //!	@param	frtb				RichTextBox
    //!	@param	flt					リッチテキストのフォントサイズ
    //-------------------------------------------------------------------
    private void ApplyFontSize(RichTextBox xrtb, RichTextBox frtb, float flt)
    {
        Font xfont = xrtb.SelectionFont;
        string xrtf = xrtb.SelectedRtf;
        int ls1 = xrtb.SelectionStart;
        int lenght = xrtb.SelectionLength;
        // An empty selection returns at once, so the size box changes nothing when only the caret
        // is placed.
        if (0 == lenght) {
            //  :フォント属性付き文字列がない場合は帰る
            return;
        }

        frtb.Rtf = xrtb.Rtf;

        RichTextBox rt = new RichTextBox();
        rt.Rtf = this.editor.Rtf;
        // Same per-character pass as ApplyFontFamily; the indices match because the temporary box
        // holds the editor's RTF.
        for (int ii = ls1; ii < ls1 + lenght; ii++) {
            rt.SelectionStart = ii;
            rt.SelectionLength = 1;
            Font font = rt.SelectionFont;

            float nexsize = flt;
            try {
                // Keeps the family and style and replaces only the size; for example, a 10pt bold
                // character with 12 becomes 12pt bold.
                font = this.CreateFont(font, nexsize);
                rt.SelectionFont = font;
            } catch {
            }
        }
        rt.SelectionStart = ls1;
        rt.SelectionLength = lenght;

        // The restyled run replaces the editor's selection in one SelectedRtf assignment.
        xrtb.SelectedRtf = rt.SelectedRtf;

        this.RestoreSelection(xrtb, frtb, ls1, lenght);
    }


    //!	@brief	リッチテキストボックスに太字属性を設定します。
    //!	@param	xrtb				RichTextBox
    //!	@param	frtb				RichTextBox
    //-------------------------------------------------------------------
    private void ToggleBold(RichTextBox xrtb, RichTextBox frtb)
    {
        Font xfont = xrtb.SelectionFont;
        string xrtf = xrtb.SelectedRtf;
        int ls1 = xrtb.SelectionStart;
        int lenght = xrtb.SelectionLength;
        // With nothing selected, there is no first character to decide the new state, so nothing
        // happens.
        if (0 == lenght) {
            //  :フォント属性付き文字列がない場合は帰る
            return;
        }

        frtb.Rtf = xrtb.Rtf;

        bool leftfontBold = false;
        RichTextBox rt = new RichTextBox();
        rt.Rtf = this.editor.Rtf;
        for (int ii = ls1; ii < ls1 + lenght; ii++) {
            rt.SelectionStart = ii;
            rt.SelectionLength = 1;
            Font font = rt.SelectionFont;
            if (ii == ls1) {
                // The first character decides the new state for the whole range: if it is not
                // bold, every selected character becomes bold; if it is bold, every one loses
                // bold, whatever the others had.
                leftfontBold = !font.Bold;
            }
            // Italic, underline and strikeout are taken from each character's own font, so only
            // the bold flag changes.
            FontStyle nexstyle = this.BuildFontStyle(leftfontBold, font.Italic, font.Underline, font.Strikeout);
            try {
                font = this.CreateFont(font, nexstyle);
                rt.SelectionFont = font;
            } catch {
            }
        }
        rt.SelectionStart = ls1;
        rt.SelectionLength = lenght;

        // The restyled run replaces the editor's selection, and RestoreSelection then selects it
        // again.
        xrtb.SelectedRtf = rt.SelectedRtf;

        this.RestoreSelection(xrtb, frtb, ls1, lenght);
    }


    //!	@brief	リッチテキストボックスに斜字属性を設定します。
    //!	@param	xrtb				RichTextBox
    //!	@param	frtb				RichTextBox
    //-------------------------------------------------------------------
    private void ToggleItalic(RichTextBox xrtb, RichTextBox frtb)
    {
        Font xfont = xrtb.SelectionFont;
        string xrtf = xrtb.SelectedRtf;
        int ls1 = xrtb.SelectionStart;
        int lenght = xrtb.SelectionLength;
        // Same early return as the other toggles when the selection is empty.
        if (0 == lenght) {
            //  :フォント属性付き文字列がない場合は帰る
            return;
        }

        frtb.Rtf = xrtb.Rtf;

        bool leftfontItalic = false;
        RichTextBox rt = new RichTextBox();
        rt.Rtf = this.editor.Rtf;
        for (int ii = ls1; ii < ls1 + lenght; ii++) {
            rt.SelectionStart = ii;
            rt.SelectionLength = 1;
            Font font = rt.SelectionFont;
            if (ii == ls1) {
                // The first character's italic flag, inverted, is applied to every selected
                // character; for example, a run whose first character is italic becomes wholly
                // upright.
                leftfontItalic = !font.Italic;
            }
            // Bold, underline and strikeout come from each character, so mixed runs keep those
            // attributes.
            FontStyle nexstyle = this.BuildFontStyle(font.Bold, leftfontItalic, font.Underline, font.Strikeout);
            try {
                font = this.CreateFont(font, nexstyle);
                rt.SelectionFont = font;
            } catch {
            }
        }
        rt.SelectionStart = ls1;
        rt.SelectionLength = lenght;

        xrtb.SelectedRtf = rt.SelectedRtf;

        this.RestoreSelection(xrtb, frtb, ls1, lenght);
    }


    //!	@brief	リッチテキストボックスに下線属性を設定します。
    //!	@param	xrtb				RichTextBox
    //!	@param	frtb				RichTextBox
    //-------------------------------------------------------------------
    private void ToggleUnderline(RichTextBox xrtb, RichTextBox frtb)
    {
        Font xfont = xrtb.SelectionFont;
        string xrtf = xrtb.SelectedRtf;
        int ls1 = xrtb.SelectionStart;
        int lenght = xrtb.SelectionLength;
        // Same early return when no characters are selected.
        if (0 == lenght) {
            //  :フォント属性付き文字列がない場合は帰る
            return;
        }

        frtb.Rtf = xrtb.Rtf;

        bool leftfontUnderline = false;
        RichTextBox rt = new RichTextBox();
        rt.Rtf = this.editor.Rtf;
        for (int ii = ls1; ii < ls1 + lenght; ii++) {
            rt.SelectionStart = ii;
            rt.SelectionLength = 1;
            Font font = rt.SelectionFont;
            if (ii == ls1) {
                // The inverted underline state of the first character becomes the target for the
                // whole run.
                leftfontUnderline = !font.Underline;
            }
            // Only the underline flag is replaced; the other three style flags are kept per
            // character.
            FontStyle nexstyle = this.BuildFontStyle(font.Bold, font.Italic, leftfontUnderline, font.Strikeout);
            try {
                font = this.CreateFont(font, nexstyle);
                rt.SelectionFont = font;
            } catch {
            }
        }
        rt.SelectionStart = ls1;
        rt.SelectionLength = lenght;

        xrtb.SelectedRtf = rt.SelectedRtf;

        this.RestoreSelection(xrtb, frtb, ls1, lenght);
    }


    //!	@brief	リッチテキストボックスに取消線属性を設定します。
    //!	@param	xrtb				取消線属性を設定するRichTextBox
    //!	@param	frtb				フォント属性付き文字列の表示用のRichTextBox
    //-------------------------------------------------------------------
    private void ToggleStrikeout(RichTextBox xrtb, RichTextBox frtb)
    {
        Font xfont = xrtb.SelectionFont;
        string xrtf = xrtb.SelectedRtf;
        int ls1 = xrtb.SelectionStart;
        int lenght = xrtb.SelectionLength;
        // Same early return when no characters are selected.
        if (0 == lenght) {
            //  :フォント属性付き文字列がない場合は帰る
            return;
        }

        frtb.Rtf = xrtb.Rtf;

        bool leftfontStrikeout = false;
        RichTextBox rt = new RichTextBox();
        rt.Rtf = this.editor.Rtf;
        for (int ii = ls1; ii < ls1 + lenght; ii++) {
            rt.SelectionStart = ii;
            rt.SelectionLength = 1;
            Font font = rt.SelectionFont;
            if (ii == ls1) {
                // The inverted strikeout state of the first character becomes the target for the
                // whole run.
                leftfontStrikeout = !font.Strikeout;
            }
            // Only the strikeout flag is replaced; bold, italic and underline stay per character.
            FontStyle nexstyle = this.BuildFontStyle(font.Bold, font.Italic, font.Underline, leftfontStrikeout);
            try {
                font = this.CreateFont(font, nexstyle);
                rt.SelectionFont = font;
            } catch {
            }
        }
        rt.SelectionStart = ls1;
        rt.SelectionLength = lenght;

        xrtb.SelectedRtf = rt.SelectedRtf;

        this.RestoreSelection(xrtb, frtb, ls1, lenght);
    }


    //!	@brief	リッチテキストのフォントを変更します。
    //!	@param	afont				フォント
    //!	@param	rt					スタイル
    //!	@return	変更後のフォント
    //-------------------------------------------------------------------
    private Font CreateFont(Font afont, FontStyle rt)
    {
        // Keeps the family and size of afont and applies the given style; the Font constructor can
        // throw if the family lacks that style, which the callers swallow.
        Font font = new Font(afont.Name, afont.Size, rt);
        return font;
    }


    //!	@brief	リッチテキストのフォントを変更します。
    //!	@param	afont				フォント
    //!	@param	rt					フォントタイプ
    //!	@return	変更後のフォント
    //-------------------------------------------------------------------
    private Font CreateFont(Font afont, string rt)
    {
        // Keeps size and style and uses the given family name.
        Font font = new Font(rt, afont.Size, afont.Style);
        return font;
    }


    //!	@brief	リッチテキストのフォントを変更します。
    //!	@param	afont				フォント
    //!	@param	rt					フォントサイズ
    //!	@return	変更後のフォント
    //-------------------------------------------------------------------
    private Font CreateFont(Font afont, float rt)
    {
        // Keeps family and style and uses the given size in points.
        Font font = new Font(afont.Name, rt, afont.Style);
        return font;
    }


    //!	@brief	リッチテキストボックスにフォント属性を設定します。
    //!	@param	bold				ボールド
    //!	@param	italic				イタリック
    //!	@param	unde				下線
    //!	@param	strikeout			打ち消し線
    //!	@return	フォント属性
    //-------------------------------------------------------------------
    private FontStyle BuildFontStyle(bool bold, bool italic, bool unde, bool strikeout)
    {
        // Starts from Regular and ORs in each requested flag; for example, (true, false, true,
        // false) gives Bold | Underline.
        FontStyle fontstyle = FontStyle.Regular;
        if (bold) {
            fontstyle |= FontStyle.Bold;
        }
        if (italic) {
            fontstyle |= FontStyle.Italic;
        }
        if (unde) {
            fontstyle |= FontStyle.Underline;
        }
        if (strikeout) {
            fontstyle |= FontStyle.Strikeout;
        }
        return fontstyle;
    }


    //!	@brief	選択範囲を復元します。
    //!	@param	xrtb				選択範囲を復元するRichTextBox
    //!	@param	frtb				作業用のRichTextBox
    //!	@param	start				選択の開始位置
    //!	@param	length				選択の長さ
    //-------------------------------------------------------------------
    private void RestoreSelection(RichTextBox xrtb, RichTextBox frtb, int start, int length)
    {
        // Selects the range [start, start + length) again; for example, start 5 and length 3
        // reselects characters 5 to 7.
        xrtb.SelectionStart = start;
        xrtb.SelectionLength = length;
    }


    //!	@brief	フォント属性を取得します。
    //!	@param	xrtb				RichTextBox
    //!	@param	frtb				RichTextBox
    //!	@return	フォント属性
    //-------------------------------------------------------------------
    private Font GetFirstCharFont(RichTextBox xrtb, RichTextBox frtb)
    {
        Font font = null;

        // Only the selected RTF is copied, so index 0 in the work box is the first selected
        // character.
        string selectedRtf = xrtb.SelectedRtf;
        frtb.Rtf = selectedRtf;
        // Length is read from workBox, the box that every caller passes as frtb.
        int ls2 = this.workBox.TextLength;
        // The loop exits after index 0, so the result is the first character's font; with an empty
        // selection the loop does not run and null is returned.
        for (int ii = 0; ii < ls2; ii++) {
            frtb.SelectionStart = ii;
            frtb.SelectionLength = 1;
            font = frtb.SelectionFont;

            if (ii == 0) {
                break;
            }
        }

        return font;
    }


    //!	@brief	選択文字列のフォントカラーを取得します。
    //!	@param	xrtb				RichTextBox
    //!	@param	frtb				RichTextBox
    //!	@return	選択文字列のフォントカラー
    //-------------------------------------------------------------------
    private Color GetFirstCharColor(RichTextBox xrtb, RichTextBox frtb)
    {
        // Stays Color.Empty when the selection has no text; callers test IsEmpty to fall back to
        // the editor's SelectionColor.
        Color clor = Color.Empty;

        string selectedRtf = xrtb.SelectedRtf;
        frtb.Rtf = selectedRtf;
        int ls2 = this.workBox.TextLength;
        // As in GetFirstCharFont, only index 0 is read before the break, so the first selected
        // character's color is returned.
        for (int ii = 0; ii < ls2; ii++) {
            frtb.SelectionStart = ii;
            frtb.SelectionLength = 1;
            clor = frtb.SelectionColor;

            if (ii == 0) {
                break;
            }
        }

        return clor;
    }


    //!	@brief	リンク先を既定のアプリケーションで開きます。
    //!	@param	srcpath				リンク先
    //!	@return	true	正常に起動しました
    //!			false	失敗しました
    //-------------------------------------------------------------------
    private bool OpenLink(string srcpath)
    {
        Uri uri;
        // The link text is first parsed as an absolute URI.
        if (!Uri.TryCreate(srcpath, UriKind.Absolute, out uri)) {
            //  :スキームの無いリンク（www. 等）は http として扱う
            if (!Uri.TryCreate("http://" + srcpath, UriKind.Absolute, out uri)) {
                // If both the raw text and the http-prefixed text fail to parse, the link is not
                // opened.
                return false;
            }
        }
        // Only http, https, ftp and mailto pass; for example, a local path parses as a file URI
        // and is rejected here.
        if (!this.IsWebLinkScheme(uri.Scheme)) {
            return false;
        }

        try {
            // AbsoluteUri is passed to Process.Start, and any failure there is caught and reported
            // as false.
            System.Diagnostics.Process.Start(uri.AbsoluteUri);
        } catch {
            return false;
        }
        return true;
    }


    //!	@brief	既定のアプリケーションで開くリンクのスキームかどうかを判定します。
    //!	@param	scheme				スキーム
    //!	@return	true	開くスキームです
    //-------------------------------------------------------------------
    private bool IsWebLinkScheme(string scheme)
    {
        // Compares the scheme to four URI schemes without regard to case.
        return string.Equals(scheme, Uri.UriSchemeHttp, StringComparison.OrdinalIgnoreCase)
            || string.Equals(scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase)
            || string.Equals(scheme, Uri.UriSchemeFtp, StringComparison.OrdinalIgnoreCase)
            || string.Equals(scheme, Uri.UriSchemeMailto, StringComparison.OrdinalIgnoreCase);
    }


    //!	@brief	リッチテキストボックスのタブストップを設定します。
    //!	@param	length				タブの長さ
    //-------------------------------------------------------------------
    internal void SetTabStops(int length)
    {
        // EM_SETTABSTOPS takes distances in dialog template units, where 4 horizontal units equal
        // one average character width, which is why callers pass tab length times 4.
        const int EM_SETTABSTOPS = 0x00CB;
        IntPtr hwnd = this.editor.Handle;
        int msg = EM_SETTABSTOPS;
        // With a count of 1, the single value sets a stop at every multiple of that distance; for
        // example, 16 places stops every 16 units.
        int wParam = 1;
        int[] lParam = new int[] { length };
        // editor.Handle is read here, so the editor's window is created if it does not exist yet.
        SendMessage(hwnd, msg, wParam, lParam);
    }


    //!	@brief	プロパティ要求のイベントハンドラを追加します。
    //!	@param	handler					イベントハンドラ
    //-------------------------------------------------------------------
    internal void AddPrintRequestedHandler(EventHandler handler)
    {
        //  :スレッドセーフにする
        EventHandler local_event = this.printRequested;
        // Delegates cannot be changed in place, so a new combined delegate is built from the
        // snapshot each pass.
        EventHandler handler_event;
        do {
            handler_event = local_event;
            EventHandler new_event = (EventHandler)Delegate.Combine(handler_event, handler);
            // CompareExchange stores the new delegate only if the field still equals the snapshot,
            // and returns the value it found; if another thread changed the field in between, the
            // loop retries with that value.
            local_event = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.printRequested, new_event, handler_event);
        } while (local_event != handler_event);
    }


    //!	@brief	プロパティ要求のイベントハンドラを削除します。
    //!	@param	handler					イベントハンドラ
    //-------------------------------------------------------------------
    internal void RemovePrintRequestedHandler(EventHandler handler)
    {
        //  :スレッドセーフにする
        EventHandler local_event = this.printRequested;
        // Same retry loop as adding; Delegate.Remove yields null after the last handler is
        // removed, and Property_Click treats null as having no subscribers.
        EventHandler handler_event;
        do {
            handler_event = local_event;
            EventHandler new_event = (EventHandler)Delegate.Remove(handler_event, handler);
            // The swap succeeds only when the field has not changed since the snapshot, so a
            // concurrent add or remove is never overwritten.
            local_event = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.printRequested, new_event, handler_event);
        } while (local_event != handler_event);
    }


    #region 右クリックメニューの特殊処理

    //!	@brief	メニュー項目のイベントを登録します。
    //-------------------------------------------------------------------
    private void WireContextMenu()
    {
        //  :右クリックメニュー
        this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenu_Opening);
        // Undo and redo share their handlers with the toolbar's first two buttons once BindToolbar
        // runs.
        this.undoMenuItem.Click += new EventHandler(this.Undo_Click);
        this.redoMenuItem.Click += new EventHandler(this.Redo_Click);
        this.cutMenuItem.Click += new EventHandler(this.Cut_Click);
        this.copyMenuItem.Click += new EventHandler(this.Copy_Click);
        this.pasteMenuItem.Click += new EventHandler(this.Paste_Click);
        this.selectAllMenuItem.Click += new EventHandler(this.SelectAll_Click);
        // The strikeout item calls ToggleStrikeout directly, without the wait cursor and the
        // try/catch that the other click handlers use.
        this.fontMenuItem.Click += delegate { this.ToggleStrikeout(); };
        // Opens a color dialog for the selection; the nine fixed colors below each set one color
        // directly.
        this.customColorMenuItem.Click += new EventHandler(this.CustomColor_Click);
        this.alignLeftMenuItem.Click += new EventHandler(this.AlignLeft_Click);
        this.alignCenterMenuItem.Click += new EventHandler(this.AlignCenter_Click);
        this.alignRightMenuItem.Click += new EventHandler(this.AlignRight_Click);
        this.bulletMenuItem.Click += new EventHandler(this.Bullet_Click);
        this.shortDateMenuItem.Click += new EventHandler(this.ShortDate_Click);
        this.longTimeMenuItem.Click += new EventHandler(this.LongTime_Click);
        this.customDateMenuItem.Click += new EventHandler(this.CustomDate_Click);
        this.propertyMenuItem.Click += new EventHandler(this.Property_Click);
        // Bold, italic and underline go through handlers that wrap the matching toggle in a wait
        // cursor and ShowError.
        this.boldMenuItem.Click += new EventHandler(this.Bold_Click);
        this.italicMenuItem.Click += new EventHandler(this.Italic_Click);
        this.underlineMenuItem.Click += new EventHandler(this.Underline_Click);
        this.redMenuItem.Click += new EventHandler(this.Red_Click);
        this.orangeMenuItem.Click += new EventHandler(this.Orange_Click);
        this.yellowMenuItem.Click += new EventHandler(this.Yellow_Click);
        this.greenMenuItem.Click += new EventHandler(this.Green_Click);
        this.blueMenuItem.Click += new EventHandler(this.Blue_Click);
        this.purpleMenuItem.Click += new EventHandler(this.Purple_Click);
        this.pinkMenuItem.Click += new EventHandler(this.Pink_Click);
        this.grayMenuItem.Click += new EventHandler(this.Gray_Click);
        this.blackMenuItem.Click += new EventHandler(this.Black_Click);
    }


    //!	@brief	メニュー項目に画像を設定します。
    //-------------------------------------------------------------------
    private void SetMenuImages()
    {
        // Icons are looked up by key; ImageList returns null for a key it does not hold, which
        // leaves that item without an image.
        this.undoMenuItem.Image = this.imageList.Images["bullets.ico"];
        this.redoMenuItem.Image = this.imageList.Images["center.ico"];
        this.cutMenuItem.Image = this.imageList.Images["undo.ico"];
        this.copyMenuItem.Image = this.imageList.Images["cut.ico"];
        this.pasteMenuItem.Image = this.imageList.Images["redo.ico"];
        this.fontStyleMenuItem.Image = this.imageList.Images["strikethrough.ico"];
        this.colorMenuItem.Image = this.imageList.Images["paste.ico"];
        this.alignMenuItem.Image = this.imageList.Images["copy.ico"];
        this.alignLeftMenuItem.Image = this.imageList.Images["font.ico"];
        this.alignCenterMenuItem.Image = this.imageList.Images["color.ico"];
        this.alignRightMenuItem.Image = this.imageList.Images["underline.ico"];
        this.dateTimeMenuItem.Image = this.imageList.Images["redred.ico"];
        this.shortDateMenuItem.Image = this.imageList.Images["blueblue.ico"];
        this.longTimeMenuItem.Image = this.imageList.Images["yellowyellow.ico"];
        this.bulletMenuItem.Image = this.imageList.Images["italic.ico"];
        this.propertyMenuItem.Image = this.imageList.Images["left.ico"];
        this.boldMenuItem.Image = this.imageList.Images["indian.ico"];
        this.italicMenuItem.Image = this.imageList.Images["redgreen.ico"];
        this.underlineMenuItem.Image = this.imageList.Images["selection.ico"];
        this.redMenuItem.Image = this.imageList.Images["yellow.ico"];
        this.orangeMenuItem.Image = this.imageList.Images["black.ico"];
        this.yellowMenuItem.Image = this.imageList.Images["red.ico"];
        this.greenMenuItem.Image = this.imageList.Images["gray.ico"];
        this.blueMenuItem.Image = this.imageList.Images["green.ico"];
        this.purpleMenuItem.Image = this.imageList.Images["bold.ico"];
        this.pinkMenuItem.Image = this.imageList.Images["purple.ico"];
        this.grayMenuItem.Image = this.imageList.Images["blue.ico"];
        this.blackMenuItem.Image = this.imageList.Images["orange.ico"];
    }


    //!	@brief	右クリックメニュー表示時を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	cea					A CancelEventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void ContextMenu_Opening(object sdr, System.ComponentModel.CancelEventArgs cea)
    {
        try {
            // Enablement is read from the editor each time the menu opens; once a toolbar is
            // bound, the EnabledChanged handlers copy it to the toolbar buttons.
            this.undoMenuItem.Enabled = this.editor.CanUndo;
            this.redoMenuItem.Enabled = this.editor.CanRedo;
        } catch (Exception err) {
            // A failure while preparing the menu is reported, and the menu still opens.
            AppUtilities.ShowError(this, err);
        }
    }


    //!	@brief	元に戻すを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Undo_Click(object sdr, EventArgs eea)
    {
        try {
            // The wait cursor is reset in finally, even when Undo throws.
            this.Cursor = Cursors.WaitCursor;
            // Undo runs only when the editor reports a step, so an empty history is a no-op.
            if (this.editor.CanUndo) {
                this.editor.Undo();
            }
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            // The finally block refreshes the toolbar buttons, because an undo can create a redo
            // step and use up the last undo step.
            this.Cursor = Cursors.Default;
            //  :戻す/やり直す切替
            this.UpdateUndoRedoButtons();
        }
    }


    //!	@brief	やり直すを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Redo_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Redo runs only when the editor has a step to redo.
            if (this.editor.CanRedo) {
                this.editor.Redo();
            }
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            // Undo and redo availability change after a redo, so the buttons are refreshed here.
            this.Cursor = Cursors.Default;
            //  :戻す/やり直す切替
            this.UpdateUndoRedoButtons();
        }
    }


    //!	@brief	切り取りを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Cut_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Cut with an empty selection changes nothing; a clipboard failure goes to ShowError.
            this.editor.Cut();
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	コピーを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Copy_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Copy works in read-only mode too, and this item stays visible when editing is
            // disabled.
            this.editor.Copy();
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	貼り付けを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Paste_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Paste inserts clipboard content at the caret, replacing any selection.
            this.editor.Paste();
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	すべて選択を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void SelectAll_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Select All stays available in read-only mode because Editor_ReadOnlyChanged does not
            // touch this item.
            this.editor.SelectAll();
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	ボールドを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Bold_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Uses the first-character rule of ToggleBold; an empty selection returns without
            // change.
            this.ToggleBold();
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	イタリックを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Italic_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Same first-character rule, applied to italic.
            this.ToggleItalic();
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	アンダーラインを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Underline_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Same first-character rule, applied to underline.
            this.ToggleUnderline();
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	フォントを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Font_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            FontDialog dlg = new FontDialog();
            try {
                Font font = this.GetFirstCharFont(this.editor, this.workBox);
                if (font == null) {
                    font = this.editor.SelectionFont;
                }
                dlg.Font = font;

                //  :ヘルプボタンは表示しない
                dlg.ShowHelp = false;

                if (DialogResult.Cancel == dlg.ShowDialog()) {
                    return;
                }

                font = dlg.Font;
                this.editor.SelectionFont = font;
            } finally {
                dlg.Dispose();
            }
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	赤色を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Red_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // SelectionColor colors the selected text or, with an empty selection, the text typed
            // next at the caret.
            this.editor.SelectionColor = Color.Red;
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	橙色を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Orange_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Applies Color.Orange in the same way.
            this.editor.SelectionColor = Color.Orange;
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	黄色を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Yellow_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Applies Color.Yellow in the same way.
            this.editor.SelectionColor = Color.Yellow;
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	緑色を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Green_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Applies Color.Green in the same way.
            this.editor.SelectionColor = Color.Green;
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	青色を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Blue_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Applies Color.Blue in the same way.
            this.editor.SelectionColor = Color.Blue;
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	紫色を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Purple_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Applies Color.Purple in the same way.
            this.editor.SelectionColor = Color.Purple;
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	桃色を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Pink_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // This item applies Color.Fuchsia.
            this.editor.SelectionColor = Color.Fuchsia;
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	灰色を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Gray_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Applies Color.Gray in the same way.
            this.editor.SelectionColor = Color.Gray;
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	黒色を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Black_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Applies Color.Black in the same way.
            this.editor.SelectionColor = Color.Black;
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	色指定を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void CustomColor_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            ColorDialog dlg = new ColorDialog();
            try {
                // The dialog opens on the first selected character's color; with an empty
                // selection that is Color.Empty, so the editor's SelectionColor is used instead.
                Color clr_fore = this.GetFirstCharColor(this.editor, this.workBox);
                if (clr_fore.IsEmpty) {
                    clr_fore = this.editor.SelectionColor;
                }
                dlg.Color = clr_fore;

                //  :ヘルプボタンは表示しない
                dlg.ShowHelp = false;

                // Cancel returns through both finally blocks, so the dialog is disposed and the
                // cursor is reset.
                if (DialogResult.Cancel == dlg.ShowDialog()) {
                    return;
                }

                clr_fore = dlg.Color;
                // The chosen color is applied to the whole selection, or to the caret when nothing
                // is selected.
                this.editor.SelectionColor = clr_fore;
            } finally {
                dlg.Dispose();
            }
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	左詰めを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void AlignLeft_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // SelectionAlignment applies to every paragraph that the selection touches, not only
            // to the selected characters.
            this.editor.SelectionAlignment = HorizontalAlignment.Left;
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	中央を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void AlignCenter_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Centers every paragraph that the selection touches.
            this.editor.SelectionAlignment = HorizontalAlignment.Center;
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	右詰めを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void AlignRight_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Right-aligns every paragraph that the selection touches.
            this.editor.SelectionAlignment = HorizontalAlignment.Right;
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	箇条書きを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Bullet_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // The bullet is toggled from the current state of the selection; the result is applied
            // to every paragraph in it.
            bool frag = this.editor.SelectionBullet;
            this.editor.SelectionBullet = !frag;
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	短い日付形式の日付作成を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void ShortDate_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // The text is formatted from the current local time with AppConstants.ShortDateFormat.
            string str_date = DateTime.Now.ToString(AppConstants.ShortDateFormat);
            // Assigning SelectedText replaces the selection, or inserts at the caret when nothing
            // is selected.
            this.editor.SelectedText = str_date;
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	長い時刻形式の時刻作成を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void LongTime_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // Same as ShortDate_Click but uses AppConstants.LongTimeFormat.
            string str_date = DateTime.Now.ToString(AppConstants.LongTimeFormat);
            this.editor.SelectedText = str_date;
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	連続指定で日付時刻作成を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void CustomDate_Click(object sdr, EventArgs eea)
    {
        try {
            this.Cursor = Cursors.WaitCursor;
            // The dialog is shown modally with this control as its owner.
            DateFormatDialog dlg = new DateFormatDialog();
            try {
                if (DialogResult.Cancel == dlg.ShowDialog(this)) {
                    return;
                }

                // GetPreviewText supplies the text, which replaces the selection as in the
                // fixed-format items.
                string str_date = dlg.GetPreviewText();
                this.editor.SelectedText = str_date;
            } finally {
                dlg.Dispose();
            }
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        } finally {
            this.Cursor = Cursors.Default;
        }
    }


    //!	@brief	プロパティを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Property_Click(object sdr, EventArgs eea)
    {
        try {
            // Subscribers are invoked directly from the field with this control as the sender;
            // with none attached, the click does nothing.
            if (this.printRequested != null) {
                this.printRequested(this, eea);
            }
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        }
    }


    //!	@brief	読み取り専用プロパティ変更を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Editor_ReadOnlyChanged(object sdr, EventArgs eea)
    {
        bool b = !this.GetReadOnly();//  :true 読み込み専用ではない?

        this.undoMenuItem.Visible = b;//  :元に戻すの表示状態
        this.redoMenuItem.Visible = b;//  :やり直すの表示状態
        // Copy, Select All, the last separator and the property item are not touched, so they stay
        // usable when the editor is read-only.
        this.separator1.Visible = b;
        this.cutMenuItem.Visible = b;//  :切り取り
        this.pasteMenuItem.Visible = b;//  :貼り付け
        this.separator2.Visible = b;
        this.fontStyleMenuItem.Visible = b;//  :文字修飾
        this.colorMenuItem.Visible = b;
        this.alignMenuItem.Visible = b;
        this.alignLeftMenuItem.Visible = b;
        this.alignCenterMenuItem.Visible = b;
        this.alignRightMenuItem.Visible = b;
        this.bulletMenuItem.Visible = b;
        this.dateTimeMenuItem.Visible = b;
        this.separator3.Visible = b;
        this.shortDateMenuItem.Visible = b;
        this.longTimeMenuItem.Visible = b;
        this.customDateMenuItem.Visible = b;
        this.separator4.Visible = b;

        // Enabled is set along with Visible; the undo and redo changes raise EnabledChanged, which
        // also updates the bound toolbar buttons.
        this.undoMenuItem.Enabled = b;//  :元に戻すの表示状態
        this.redoMenuItem.Enabled = b;//  :やり直すの表示状態
        this.cutMenuItem.Enabled = b;//  :切り取り
        this.pasteMenuItem.Enabled = b;//  :貼り付け
        this.fontStyleMenuItem.Enabled = b;//  :文字修飾
        this.colorMenuItem.Enabled = b;
        this.alignMenuItem.Enabled = b;
        this.alignLeftMenuItem.Enabled = b;
        this.alignCenterMenuItem.Enabled = b;
        this.alignRightMenuItem.Enabled = b;
        this.bulletMenuItem.Enabled = b;
        this.dateTimeMenuItem.Enabled = b;
        this.shortDateMenuItem.Enabled = b;
        this.longTimeMenuItem.Enabled = b;
        this.customDateMenuItem.Enabled = b;
    }


    #endregion


    #region コントロール

    //!	@brief    ツールバーと関連付けます。
    //!	@param	bar					関連付けるツールバー
    //-------------------------------------------------------------------
    internal void BindToolbar(FormattingToolbar bar)
    {
        // The toolbar must be set before any handler below runs, because they all read
        // this.toolbar.
        this.toolbar = bar;
        // Calling this more than once attaches every handler again, so each click would run its
        // action twice.
        this.toolbar.AttachEditor(this);

        // SelectionChanged is hooked only here, so without a toolbar the editor's selection is
        // never reflected anywhere.
        this.editor.SelectionChanged += new EventHandler(this.Editor_SelectionChanged);
        // The combo box handlers apply the chosen family or size to the current selection, and
        // ignore changes made while updatingToolbar is true.
        this.toolbar.fontNameBox.SelectedIndexChanged += new EventHandler(this.FontNameBox_SelectedIndexChanged);
        this.toolbar.fontSizeBox.SelectedIndexChanged += new EventHandler(this.FontSizeBox_SelectedIndexChanged);

        //  :初期化
        bar.SetState(ToolbarState.Normal);

        //  :ツールバーボタン
        bar.firstButton.Click += new EventHandler(this.Undo_Click);
        // Toolbar buttons reuse the context-menu handlers, so both paths share the same wait
        // cursor and error reporting.
        bar.secondButton.Click += new EventHandler(this.Redo_Click);
        bar.thirdButton.Click += new EventHandler(this.Cut_Click);
        bar.fourthButton.Click += new EventHandler(this.Copy_Click);
        bar.fifthButton.Click += new EventHandler(this.Paste_Click);

        // Alignment list items map to left, center and right in that order.
        bar.listItem1.Click += new EventHandler(this.AlignLeft_Click);
        bar.listItem2.Click += new EventHandler(this.AlignCenter_Click);
        bar.listItem3.Click += new EventHandler(this.AlignRight_Click);
        bar.ninthButton.Click += new EventHandler(this.Bullet_Click);

        // The last button raises the same printRequested subscribers as the context menu's
        // property item.
        bar.lastButton.Click += new EventHandler(this.Property_Click);//  :プロパティ…

        //  :文字修飾等
        bar.sixthButton.Click += new EventHandler(this.Bold_Click);//  :ボールド
        bar.seventhButton.Click += new EventHandler(this.Italic_Click);//  :イタリック
        bar.eighthButton.Click += new EventHandler(this.Underline_Click);//  :アンダーライン

        // The nine style items map to the same color handlers as the context menu.
        bar.styleItem1.Click += new EventHandler(this.Red_Click);//  :赤色
        bar.styleItem2.Click += new EventHandler(this.Orange_Click);//  :橙色
        bar.styleItem3.Click += new EventHandler(this.Yellow_Click);//  :黄色
        bar.styleItem4.Click += new EventHandler(this.Green_Click);//  :緑色
        bar.styleItem5.Click += new EventHandler(this.Blue_Click);//  :青色
        bar.styleItem6.Click += new EventHandler(this.Purple_Click);//  :紫色
        bar.styleItem7.Click += new EventHandler(this.Pink_Click);//  :桃色
        bar.styleItem8.Click += new EventHandler(this.Gray_Click);//  :灰色
        bar.styleItem9.Click += new EventHandler(this.Black_Click);//  :黒色

        if (this.toolbar != null) {
            // Menu enablement changes are mirrored to the toolbar's undo and redo buttons.
            this.undoMenuItem.EnabledChanged += new EventHandler(this.UndoMenuItem_EnabledChanged);
            this.redoMenuItem.EnabledChanged += new EventHandler(this.RedoMenuItem_EnabledChanged);
        }

        //  :元に戻す/やり直しボタンの状態を更新する
        this.UpdateUndoRedoButtons();
    }


    //!	@brief	選択状態が変化した際を処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void Editor_SelectionChanged(object sdr, EventArgs eea)
    {
        // A hidden editor does not update the toolbar.
        if (false == this.editor.Visible) {
            return;
        }

        try {
            // Errors while reading the selection font are reported instead of being thrown out of
            // the selection event.
            if (this.toolbar != null) {
                this.UpdateToolbarFont();
            }
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        }
    }


    //!	@brief	フォント名の選択が変わったときを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void FontNameBox_SelectedIndexChanged(object sdr, EventArgs eea)
    {
        // Skips changes that UpdateToolbarFont causes, so showing the selection's font does not
        // write it back onto the selection.
        if (this.updatingToolbar) {
            return;
        }

        try {
            ToolStripComboBox nameBox = this.toolbar.fontNameBox;
            // With no item selected, SelectedItem is null and ToString throws; the catch reports
            // it through ShowError.
            string fnt = nameBox.SelectedItem.ToString();
            // An empty selection makes ApplyFontFamily return without change, so picking a family
            // with only a caret does nothing.
            this.ApplyFontFamily(fnt);
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        }
    }


    //!	@brief	フォントサイズの選択が変わったときを処理します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void FontSizeBox_SelectedIndexChanged(object sdr, EventArgs eea)
    {
        // Same guard as the name box against changes caused by UpdateToolbarFont.
        if (this.updatingToolbar) {
            return;
        }

        try {
            ToolStripComboBox sizeBox = this.toolbar.fontSizeBox;
            string fsz = sizeBox.SelectedItem.ToString();
            // TryParse overwrites this initial value in both outcomes; a text that is not a
            // number, such as a blank entry, applies nothing.
            float line = 9.0F;
            // For example, the item text "10.5" parses to 10.5 points and is applied to each
            // selected character.
            if (float.TryParse(fsz, out line)) {
                this.ApplyFontSize(line);
            }
        } catch (Exception err) {
            AppUtilities.ShowError(this, err);
        }
    }


    //!	@brief	元に戻すの有効状態をツールバーに反映します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void UndoMenuItem_EnabledChanged(object sdr, EventArgs eea)
    {
        // Only attached by BindToolbar, so toolbar is non-null here.
        this.toolbar.firstButton.Enabled = this.undoMenuItem.Enabled;
    }


    //!	@brief	やり直しの有効状態をツールバーに反映します。
    //!	@param	sdr					The source of the event.
    //!	@param	eea					A EventArgs that contains the event data.
    //-------------------------------------------------------------------
    private void RedoMenuItem_EnabledChanged(object sdr, EventArgs eea)
    {
        // Mirrors redo enablement from the menu item to the toolbar's second button.
        this.toolbar.secondButton.Enabled = this.redoMenuItem.Enabled;
    }


    //!	@brief	ツールバーに選択文字列のフォントを反映します。
    //-------------------------------------------------------------------
    private void UpdateToolbarFont()
    {
        try {
            // The flag is set before ApplyFont and cleared in finally, so the combo box handlers
            // stay suppressed even if ApplyFont throws.
            this.updatingToolbar = true;

            //  :メインメニューバーのセレクションフォント
            Font font = this.GetFirstCharFont(this.editor, this.workBox);
            // An empty selection gives null from GetFirstCharFont, so the editor's SelectionFont
            // is used, and then the editor's base Font when that is also null.
            if (font == null) {
                font = this.editor.SelectionFont ?? this.editor.Font;
            }

            //  :メインメニューバーのセレクションフォントコンボボックスをセットする
            this.toolbar.ApplyFont(font);
        } finally {
            // Clearing the flag lets the user's later combo box choices take effect again.
            this.updatingToolbar = false;
        }
    }


    //!	@brief	ツールバーの元に戻す/やり直しボタンの状態を更新します。
    //-------------------------------------------------------------------
    private void UpdateUndoRedoButtons()
    {
        // Without a bound toolbar there are no buttons to update; the menu reads CanUndo and
        // CanRedo itself when it opens.
        if (this.toolbar != null) {
            this.toolbar.firstButton.Enabled = this.editor.CanUndo;
            this.toolbar.secondButton.Enabled = this.editor.CanRedo;
        }
    }

    #endregion


    #endregion
}
