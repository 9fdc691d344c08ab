/*
 * A text-editor form built on StatusForm wraps a PrintableEditor, sends every File and Edit menu
 * command through one click handler to the editor's UndoTextBox, and reads and writes whole text
 * files in code page 932. Two insert submenus are rebuilt each time they open: one from the node
 * tree of treeSource, whose deeper levels load lazily, and one from the history panel tree of
 * projectState, capped by maxItems. Clicking an inserted item replaces the editor selection with
 * the item's full stored text while projectState's clipboard suppression is switched on. textLimit
 * bounds tooltip length in both submenus, and both need treeSource or projectState set before they
 * open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public sealed class MainForm2 : StatusForm
{
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// InitializeComponent must run first because every control used below is created there.
    /// </summary>
    public MainForm2()
    {
        InitializeComponent();
        // Docking fills pnlMain and overrides the designer's fixed Location and Size.
        printableEditor.Dock = DockStyle.Fill;
        printableEditor.GetEditor().SetSearchEnabled(true);
        // Each key is the same StringTable id passed to SetKeyName for imlMenus in
        // InitializeComponent, so the lookup finds the image by name; changing one id without the
        // other leaves that item without an image.
        mnuFileOpen.Image = imlMenus.Images[StringTable.GetString(23793026)];
        mnuFileSave.Image = imlMenus.Images[StringTable.GetString(23818606)];
        mnuFilePrint.Image = imlMenus.Images[StringTable.GetString(23821324)];
        mnuEditUndo.Image = imlMenus.Images[StringTable.GetString(23821426)];
        mnuEditRedo.Image = imlMenus.Images[StringTable.GetString(23821439)];
        mnuEditCut.Image = imlMenus.Images[StringTable.GetString(23821734)];
        mnuEditCopy.Image = imlMenus.Images[StringTable.GetString(23806565)];
        mnuEditPaste.Image = imlMenus.Images[StringTable.GetString(23821699)];
        mnuEditFind.Image = imlMenus.Images[StringTable.GetString(23811004)];

        // Undo and Redo are enabled afresh on each opening, from the editor's current state.
        mnuEdit.DropDownOpening += mnuEdit_Opening;
        // All eleven File and Edit items share one handler, which tells them apart by sender.
        mnuFileOpen.Click += mnuFile_Click;
        mnuFileSave.Click += mnuFile_Click;
        mnuFilePrint.Click += mnuFile_Click;
        mnuEditUndo.Click += mnuFile_Click;
        mnuEditRedo.Click += mnuFile_Click;
        mnuEditCut.Click += mnuFile_Click;
        mnuEditCopy.Click += mnuFile_Click;
        mnuEditPaste.Click += mnuFile_Click;
        mnuEditSelectAll.Click += mnuFile_Click;
        mnuEditFind.Click += mnuFile_Click;
        mnuEditReplace.Click += mnuFile_Click;

        // Cached so the menu handlers and the insert clicks all reach the same UndoTextBox.
        editorBox = printableEditor.GetEditor();
        mnuListMenu.DropDownOpening += mnuListMenu_DropDownOpening;
        mnuChartMenu.DropDownOpening += mnuChartMenu_DropDownOpening;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>Required method for Designer support - do not modify
    /// the contents of this method with the code editor.</summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm2));
        this.printableEditor = new PrintableEditor();
        this.mnuMain = new MenuStrip();
        this.mnuFile = new ToolStripMenuItem();
        this.mnuFileOpen = new ToolStripMenuItem();
        this.mnuFileSave = new ToolStripMenuItem();
        this.mnuFileStrip1 = new ToolStripSeparator();
        this.mnuFilePrint = new ToolStripMenuItem();
        this.mnuEdit = new ToolStripMenuItem();
        this.mnuEditUndo = new ToolStripMenuItem();
        this.mnuEditRedo = new ToolStripMenuItem();
        this.mnuEditStrip1 = new ToolStripSeparator();
        this.mnuEditCut = new ToolStripMenuItem();
        this.mnuEditCopy = new ToolStripMenuItem();
        this.mnuEditPaste = new ToolStripMenuItem();
        this.mnuEditSelectAll = new ToolStripMenuItem();
        this.mnuEditStrip2 = new ToolStripSeparator();
        this.mnuEditFind = new ToolStripMenuItem();
        this.mnuEditReplace = new ToolStripMenuItem();
        this.mnuList = new ToolStripMenuItem();
        this.mnuListMenu = new ToolStripMenuItem();
        this.mnuChartMenu = new ToolStripMenuItem();
        this.pnlMain = new Panel();
        this.imlMenus = new ImageList(this.components);
        this.mnuMain.SuspendLayout();
        this.pnlMain.SuspendLayout();
        this.SuspendLayout();
        // 
        // cancelButton
        // 
        cancelButton.Location = new System.Drawing.Point(346, 354);
        // 
        // okButton
        // 
        okButton.Location = new System.Drawing.Point(8, 354);
        // 
        // buttonSeparator
        // 
        buttonSeparator.Location = new System.Drawing.Point(4, 384);
        buttonSeparator.Size = new System.Drawing.Size(426, 2);
        buttonSeparator.TabIndex = 4;
        buttonSeparator.Visible = false;
        // 
        // printableEditor
        // 
        printableEditor.Location = new System.Drawing.Point(8, 28);
        printableEditor.Name = StringTable.GetString(23798351);
        printableEditor.Size = new System.Drawing.Size(376, 272);
        printableEditor.TabIndex = 1;
        // 
        // mnuMain
        // 
        this.mnuMain.Items.AddRange(new ToolStripItem[] {
            this.mnuFile,
            this.mnuEdit,
            this.mnuList});
        this.mnuMain.Location = new System.Drawing.Point(0, 0);
        this.mnuMain.Name = StringTable.GetString(23841161);
        this.mnuMain.Size = new System.Drawing.Size(434, 24);
        this.mnuMain.TabIndex = 0;
        this.mnuMain.Text = StringTable.GetString(23841161);
        // 
        // mnuFile
        // 
        this.mnuFile.DropDownItems.AddRange(new ToolStripItem[] {
            this.mnuFileOpen,
            this.mnuFileSave,
            this.mnuFileStrip1,
            this.mnuFilePrint});
        this.mnuFile.Name = StringTable.GetString(23841274);
        this.mnuFile.Size = new System.Drawing.Size(66, 20);
        this.mnuFile.Text = StringTable.GetString(23841257);
        // 
        // mnuFileOpen
        // 
        this.mnuFileOpen.Name = StringTable.GetString(23841232);
        this.mnuFileOpen.ShortcutKeys = Keys.O | Keys.Control;
        this.mnuFileOpen.Size = new System.Drawing.Size(196, 22);
        this.mnuFileOpen.Text = StringTable.GetString(23791799);
        // 
        // mnuFileSave
        // 
        this.mnuFileSave.Name = StringTable.GetString(23820242);
        this.mnuFileSave.ShortcutKeys = Keys.S | Keys.Control;
        this.mnuFileSave.Size = new System.Drawing.Size(196, 22);
        this.mnuFileSave.Text = StringTable.GetString(23809523);
        // 
        // mnuFileStrip1
        // 
        this.mnuFileStrip1.Name = StringTable.GetString(23807627);
        this.mnuFileStrip1.Size = new System.Drawing.Size(193, 6);
        // 
        // mnuFilePrint
        // 
        this.mnuFilePrint.Name = StringTable.GetString(23791876);
        this.mnuFilePrint.ShortcutKeys = Keys.P | Keys.Control;
        this.mnuFilePrint.Size = new System.Drawing.Size(196, 22);
        this.mnuFilePrint.Text = StringTable.GetString(23819468);
        // 
        // mnuEdit
        // 
        this.mnuEdit.DropDownItems.AddRange(new ToolStripItem[] {
            this.mnuEditUndo,
            this.mnuEditRedo,
            this.mnuEditStrip1,
            this.mnuEditCut,
            this.mnuEditCopy,
            this.mnuEditPaste,
            this.mnuEditSelectAll,
            this.mnuEditStrip2,
            this.mnuEditFind,
            this.mnuEditReplace});
        this.mnuEdit.Name = StringTable.GetString(23799678);
        this.mnuEdit.Size = new System.Drawing.Size(56, 20);
        this.mnuEdit.Text = StringTable.GetString(23841223);
        // 
        // mnuEditUndo
        // 
        this.mnuEditUndo.Name = StringTable.GetString(23798746);
        this.mnuEditUndo.ShortcutKeyDisplayString = StringTable.GetString(23798729);
        this.mnuEditUndo.Size = new System.Drawing.Size(177, 22);
        this.mnuEditUndo.Text = StringTable.GetString(23798590);
        // 
        // mnuEditRedo
        // 
        this.mnuEditRedo.Name = StringTable.GetString(23798565);
        this.mnuEditRedo.ShortcutKeyDisplayString = StringTable.GetString(23798548);
        this.mnuEditRedo.Size = new System.Drawing.Size(177, 22);
        this.mnuEditRedo.Text = StringTable.GetString(23798988);
        // 
        // mnuEditStrip1
        // 
        this.mnuEditStrip1.Name = StringTable.GetString(23798640);
        this.mnuEditStrip1.Size = new System.Drawing.Size(174, 6);
        // 
        // mnuEditCut
        // 
        this.mnuEditCut.Name = StringTable.GetString(23798609);
        this.mnuEditCut.ShortcutKeyDisplayString = StringTable.GetString(23798599);
        this.mnuEditCut.Size = new System.Drawing.Size(177, 22);
        this.mnuEditCut.Text = StringTable.GetString(23797940);
        // 
        // mnuEditCopy
        // 
        this.mnuEditCopy.Name = StringTable.GetString(23820259);
        this.mnuEditCopy.ShortcutKeyDisplayString = StringTable.GetString(23791895);
        this.mnuEditCopy.Size = new System.Drawing.Size(177, 22);
        this.mnuEditCopy.Text = StringTable.GetString(23809404);
        // 
        // mnuEditPaste
        // 
        this.mnuEditPaste.Name = StringTable.GetString(23797923);
        this.mnuEditPaste.ShortcutKeyDisplayString = StringTable.GetString(23797907);
        this.mnuEditPaste.Size = new System.Drawing.Size(177, 22);
        this.mnuEditPaste.Text = StringTable.GetString(23797888);
        // 
        // mnuEditSelectAll
        // 
        this.mnuEditSelectAll.Name = StringTable.GetString(23797999);
        this.mnuEditSelectAll.ShortcutKeyDisplayString = StringTable.GetString(23797979);
        this.mnuEditSelectAll.Size = new System.Drawing.Size(177, 22);
        this.mnuEditSelectAll.Text = StringTable.GetString(23796786);
        // 
        // mnuEditStrip2
        // 
        this.mnuEditStrip2.Name = StringTable.GetString(23807725);
        this.mnuEditStrip2.Size = new System.Drawing.Size(174, 6);
        // 
        // mnuEditFind
        // 
        this.mnuEditFind.Name = StringTable.GetString(23798818);
        this.mnuEditFind.ShortcutKeyDisplayString = StringTable.GetString(23841074);
        this.mnuEditFind.Size = new System.Drawing.Size(177, 22);
        this.mnuEditFind.Text = StringTable.GetString(23798801);
        // 
        // mnuEditReplace
        // 
        this.mnuEditReplace.Name = StringTable.GetString(23798906);
        this.mnuEditReplace.ShortcutKeyDisplayString = StringTable.GetString(23841063);
        this.mnuEditReplace.Size = new System.Drawing.Size(177, 22);
        this.mnuEditReplace.Text = StringTable.GetString(23798884);
        // 
        // mnuList
        // 
        this.mnuList.DropDownItems.AddRange(new ToolStripItem[] {
            this.mnuListMenu,
            this.mnuChartMenu});
        this.mnuList.Name = StringTable.GetString(23841044);
        this.mnuList.Size = new System.Drawing.Size(61, 20);
        this.mnuList.Text = StringTable.GetString(23841035);
        // 
        // mnuListMenu
        // 
        this.mnuListMenu.Name = StringTable.GetString(23841136);
        this.mnuListMenu.Size = new System.Drawing.Size(180, 22);
        this.mnuListMenu.Text = StringTable.GetString(23841123);
        // 
        // mnuChartMenu
        // 
        this.mnuChartMenu.Name = StringTable.GetString(23841094);
        this.mnuChartMenu.Size = new System.Drawing.Size(180, 22);
        this.mnuChartMenu.Text = StringTable.GetString(23842476);
        // 
        // pnlMain
        // 
        this.pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.pnlMain.Controls.Add(this.printableEditor);
        this.pnlMain.Controls.Add(this.mnuMain);
        this.pnlMain.Location = new System.Drawing.Point(0, 0);
        this.pnlMain.Name = StringTable.GetString(23842445);
        this.pnlMain.Size = new System.Drawing.Size(434, 348);
        this.pnlMain.TabIndex = 0;
        // 
        // imlMenus
        // 
        this.imlMenus.ImageStream = (ImageListStreamer)resources.GetObject(StringTable.GetString(23806694));
        this.imlMenus.TransparentColor = System.Drawing.Color.Transparent;
        this.imlMenus.Images.SetKeyName(0, StringTable.GetString(23793026));
        this.imlMenus.Images.SetKeyName(1, StringTable.GetString(23818606));
        this.imlMenus.Images.SetKeyName(2, StringTable.GetString(23821324));
        this.imlMenus.Images.SetKeyName(3, StringTable.GetString(23821426));
        this.imlMenus.Images.SetKeyName(4, StringTable.GetString(23821439));
        this.imlMenus.Images.SetKeyName(5, StringTable.GetString(23821734));
        this.imlMenus.Images.SetKeyName(6, StringTable.GetString(23806565));
        this.imlMenus.Images.SetKeyName(7, StringTable.GetString(23821699));
        this.imlMenus.Images.SetKeyName(8, StringTable.GetString(23811004));
        // 
        // MainForm2
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(434, 412);
        this.Controls.Add(this.pnlMain);
        HelpProvider.SetHelpNavigator(this, HelpNavigator.TableOfContents);
        this.MainMenuStrip = this.mnuMain;
        this.Name = StringTable.GetString(23842557);
        HelpProvider.SetShowHelp(this, true);
        this.Text = StringTable.GetString(23842557);
        this.Controls.SetChildIndex(this.pnlMain, 0);
        this.Controls.SetChildIndex(okButton, 0);
        this.Controls.SetChildIndex(cancelButton, 0);
        this.Controls.SetChildIndex(buttonSeparator, 0);
        this.mnuMain.ResumeLayout(false);
        this.mnuMain.PerformLayout();
        this.pnlMain.ResumeLayout(false);
        this.pnlMain.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private PrintableEditor printableEditor;
    private MenuStrip mnuMain;
    private Panel pnlMain;
    private ToolStripMenuItem mnuFile;
    private ToolStripMenuItem mnuFileOpen;
    private ToolStripMenuItem mnuFileSave;
    private ToolStripSeparator mnuFileStrip1;
    private ToolStripMenuItem mnuFilePrint;
    private ToolStripMenuItem mnuEdit;
    private ToolStripMenuItem mnuEditUndo;
    private ToolStripMenuItem mnuEditRedo;
    private ToolStripSeparator mnuEditStrip1;
    private ToolStripMenuItem mnuEditCut;
    private ToolStripMenuItem mnuEditCopy;
    private ToolStripMenuItem mnuEditPaste;
    private ToolStripMenuItem mnuEditSelectAll;
    private ImageList imlMenus;
    private ToolStripSeparator mnuEditStrip2;
    private ToolStripMenuItem mnuEditFind;
    private ToolStripMenuItem mnuEditReplace;
    private ToolStripMenuItem mnuList;
    private ToolStripMenuItem mnuListMenu;
    private ToolStripMenuItem mnuChartMenu;

    /// <summary>
    /// Last text read or written; GetEditorText refreshes it from the editor on each call.
    /// </summary>
    private string editorText;
    /// <summary>
    /// Only SetEditorFont updates this, so a font changed on the editor some other way is not
    /// reflected here.
    /// </summary>
    private Font editorFont;
    private DetailSettings projectState;
    private TreeToolWindow treeSource;
    /// <summary>
    /// Longest tooltip left untruncated in both insert submenus; at its default of 0 every
    /// non-empty text is truncated.
    /// </summary>
    private int textLimit;
    /// <summary>
    /// Most chart items FillChartMenu adds; at its default of 0 the chart submenu stays empty apart
    /// from its placeholder.
    /// </summary>
    private int maxItems;

    private UndoTextBox editorBox;


    /// <summary>
    /// Reads the live editor text rather than the cached field, so edits made in the editor are
    /// included.
    /// </summary>
    internal string GetEditorText()
    {
        editorText = printableEditor.EditorText;
        return editorText;
    }
    internal void SetEditorText(string value)
    {
        editorText = value;
        printableEditor.EditorText = editorText;
    }

    internal Font GetEditorFont()
    {
        return editorFont;
    }

    internal void SetEditorFont(Font value)
    {
        editorFont = value;
        printableEditor.GetEditor().Font = editorFont;
    }

    public DetailSettings GetProjectState()
    {
        return projectState;
    }

    public void SetProjectState(DetailSettings value)
    {
        projectState = value;
    }

    public TreeToolWindow GetTreeSource()
    {
        return treeSource;
    }

    public void SetTreeSource(TreeToolWindow value)
    {
        treeSource = value;
    }

    public int GetTextLimit()
    {
        return textLimit;
    }

    public void SetTextLimit(int value)
    {
        textLimit = value;
    }

    public int GetMaxItems()
    {
        return maxItems;
    }

    public void SetMaxItems(int value)
    {
        maxItems = value;
    }

    /// <summary>
    /// Seeds each submenu with one placeholder item so it has a drop-down to open; the opening
    /// handlers replace it with the real list.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        mnuListMenu.DropDownItems.Add(StringTable.GetString(23842538));
        mnuChartMenu.DropDownItems.Add(StringTable.GetString(23842538));
    }

    private void mnuEdit_Opening(object sender, EventArgs e)
    {
        mnuEditUndo.Enabled = printableEditor.GetEditor().CanUndo();
        mnuEditRedo.Enabled = printableEditor.GetEditor().CanRedo();
    }

    /// <summary>
    /// Independent if statements; a click has one sender, so at most one branch runs, and Print
    /// goes to the UndoTextBox rather than to printableEditor.
    /// </summary>
    private void mnuFile_Click(object sender, EventArgs e)
    {
        if (sender == mnuFileOpen)
        {
            OpenFile();
        }
        if (sender == mnuFileSave)
        {
            SaveFile();
        }
        if (sender == mnuFilePrint)
        {
            editorBox.HandlePrintClick(sender, e);
        }
        if (sender == mnuEditUndo)
        {
            editorBox.HandleUndoClick(sender, e);
        }
        if (sender == mnuEditRedo)
        {
            editorBox.HandleRedoClick(sender, e);
        }
        if (sender == mnuEditCut)
        {
            editorBox.HandleCutClick(sender, e);
        }
        if (sender == mnuEditCopy)
        {
            editorBox.HandleCopyClick(sender, e);
        }
        if (sender == mnuEditPaste)
        {
            editorBox.HandlePasteClick(sender, e);
        }
        if (sender == mnuEditSelectAll)
        {
            editorBox.HandleSelectAllClick(sender, e);
        }
        if (sender == mnuEditFind)
        {
            editorBox.HandleFindClick(sender, e);
        }
        if (sender == mnuEditReplace)
        {
            editorBox.HandleReplaceClick(sender, e);
        }
    }

    /// <summary>
    /// An empty path from the dialog means it was cancelled; a path that no longer exists is also
    /// ignored without a message.
    /// </summary>
    private void OpenFile()
    {
        string s1 = AppUtilities.ShowOpenDialog(AppConstants.TextFileFilter, this);
        if (s1.Length == 0)
        {
            return;
        }
        if (!System.IO.File.Exists(s1))
        {
            return;
        }
        // The whole file goes through SetEditorText, so the cached editorText and the editor
        // change together.
        string s2 = System.IO.File.ReadAllText(s1, System.Text.Encoding.GetEncoding(932));
        SetEditorText(s2);
    }

    /// <summary>
    /// There is no existence check: File.WriteAllText creates the file or overwrites an existing
    /// one.
    /// </summary>
    private void SaveFile()
    {
        string s1 = AppUtilities.ShowSaveDialog(AppConstants.TextFileFilter, this);
        if (s1.Length == 0)
        {
            return;
        }
        string s2 = GetEditorText();
        // The same code page as OpenFile, so a saved file reads back with the same characters.
        System.IO.File.WriteAllText(s1, s2, System.Text.Encoding.GetEncoding(932));
    }

    /// <summary>
    /// Rebuilt on every opening from the current tree; if nothing is added the placeholder returns
    /// so the submenu stays openable, errors such as an unset treeSource are shown through
    /// ShowError, and the cursor is restored in finally either way.
    /// </summary>
    private void mnuListMenu_DropDownOpening(object sender, EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            mnuListMenu.DropDownItems.Clear();
            BuildListMenu();
            if (mnuListMenu.DropDownItems.Count == 0)
            {
                mnuListMenu.DropDownItems.Add(StringTable.GetString(23842538));
            }
        }
        catch (Exception y)
        {
            AppUtilities.ShowError(this, y);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Same flow as the list submenu, built from projectState's history panel instead.
    /// </summary>
    private void mnuChartMenu_DropDownOpening(object sender, EventArgs e)
    {
        try
        {
            this.Cursor = Cursors.WaitCursor;
            mnuChartMenu.DropDownItems.Clear();
            BuildChartMenu();
            if (mnuChartMenu.DropDownItems.Count == 0)
            {
                mnuChartMenu.DropDownItems.Add(StringTable.GetString(23842538));
            }
        }
        catch (Exception y)
        {
            AppUtilities.ShowError(this, y);
        }
        finally
        {
            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Only the children of the first root node are listed; other roots are ignored, and an empty
    /// tree leaves the menu empty.
    /// </summary>
    private void BuildListMenu()
    {
        TreeView t = treeSource.NodeTree;
        ImageList i = t.ImageList;
        if (0 < t.Nodes.Count)
        {
            FillListMenu(mnuListMenu, t.Nodes[0].Nodes, i);
        }
    }

    /// <summary>
    /// Clears the target first, which also removes the dummy child when this is called again for a
    /// submenu. Nodes without a Tag are skipped together with their subtrees; a Tag that is not a
    /// TextPair throws InvalidCastException.
    /// </summary>
    private void FillListMenu(ToolStripMenuItem menu, TreeNodeCollection nodes, ImageList imageList)
    {
        menu.DropDownItems.Clear();
        int n1 = nodes.Count;
        for (int i = 0; i < n1; ++i)
        {
            TreeNode t = nodes[i];
            string s = t.Text;
            TextPair h = null;
            if (!(t.Tag == null))
            {
                h = (TextPair)(t.Tag);
                string s1 = h.GetSecond();
                string s2 = t.ImageKey;
                bool b = false;
                // A node whose ImageKey equals TableImageKey becomes a leaf that inserts its
                // TextPair's second value; any other tagged node becomes a branch.
                if (DataTreeControl.TableImageKey == s2)
                {
                    b = true;
                }
                ToolStripMenuItem m = new ToolStripMenuItem(AppUtilities.ReplaceSpecialChars(s));
                m.Image = imageList.Images[s2];
                menu.DropDownItems.Add(m);
                if (b)
                {
                    string s3 = s1;
                    // For example, with textLimit 20 a 25-character text goes through Truncate
                    // with 20 and gets the StringTable suffix, while a 20-character text is shown
                    // as is.
                    if (textLimit < s3.Length)
                    {
                        s3 = AppUtilities.Truncate(s3, textLimit) + StringTable.GetString(23808696);
                    }
                    m.ToolTipText = s3;
                    // The Tag keeps the full untruncated text, which ListItem_Click inserts.
                    m.Tag = s1;
                    m.Click += ListItem_Click;
                }
                else
                {
                    // A branch keeps its TreeNode in Tag so ListSubMenu_DropDownOpening can reach
                    // its children later.
                    m.Tag = t;
                    TreeNodeCollection n = t.Nodes;
                    int n2 = n.Count;
                    if (0 < n2)
                    {
                        m.DropDownOpening += ListSubMenu_DropDownOpening;
                        // The empty dummy child gives the item a drop-down, so its opening event
                        // fires; a branch with no children gets neither and does nothing when
                        // clicked.
                        ToolStripItem t1 = m.DropDownItems.Add(string.Empty);
                        t1.Tag = StringTable.GetString(23842521);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads one level on first opening and then unsubscribes, so later openings keep the built
    /// items until the top-level submenu is rebuilt; Tags that are not exactly TreeNode are
    /// ignored.
    /// </summary>
    private void ListSubMenu_DropDownOpening(object sender, EventArgs e)
    {
        ToolStripMenuItem m = (ToolStripMenuItem)sender;
        if (m.Tag == null)
        {
            return;
        }
        if (m.Tag.GetType() != typeof(TreeNode))
        {
            return;
        }
        TreeNode n = (TreeNode)m.Tag;
        TreeNodeCollection n1 = n.Nodes;
        TreeView t = n.TreeView;
        ImageList i = t.ImageList;
        FillListMenu(m, n1, i);
        m.DropDownOpening -= ListSubMenu_DropDownOpening;
    }

    /// <summary>
    /// Suppression is switched on around the insertion and always switched off in finally; any
    /// failure is swallowed, and a null projectState just skips the flag.
    /// </summary>
    private void ListItem_Click(object sender, EventArgs e)
    {
        try
        {
            projectState?.SetClipboardSuppressed(true);
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (!(item.Tag == null))
            {
                string s = item.Tag.ToString();
                if (!string.IsNullOrEmpty(s))
                {
                    editorBox.SelectedText = s;
                }
            }
        }
        catch
        {
        }
        finally
        {
            projectState?.SetClipboardSuppressed(false);
        }
    }

    /// <summary>
    /// Lists only the top-level nodes of the history tree, without going into child nodes.
    /// </summary>
    private void BuildChartMenu()
    {
        TreeView t = projectState.GetHistoryPanel().GetTreeView();
        ImageList i = t.ImageList;
        if (0 < t.Nodes.Count)
        {
            FillChartMenu(mnuChartMenu, t.Nodes, i);
        }
    }

    /// <summary>
    /// Does not clear the menu; the opening handler does. Only nodes with a non-empty description
    /// are counted: with maxItems 3, the fourth such node raises n1 to 4, which exceeds 3, so the
    /// method returns with three items.
    /// </summary>
    private void FillChartMenu(ToolStripMenuItem menu, TreeNodeCollection nodes, ImageList imageList)
    {
        int n1 = 0;
        int n2 = nodes.Count;
        for (int i = 0; i < n2; ++i)
        {
            TreeNode t = nodes[i];
            string s = t.Text;
            RecordData b = null;
            if (!(t.Tag == null))
            {
                b = (RecordData)(t.Tag);
                string s1 = b.GetDescription();
                if (!string.IsNullOrEmpty(s1))
                {
                    n1 = 1 + n1;
                    if (maxItems < n1)
                    {
                        return;
                    }
                    string s2 = t.ImageKey;
                    ToolStripMenuItem m = new ToolStripMenuItem(AppUtilities.ReplaceSpecialChars(s));
                    m.Image = imageList.Images[s2];
                    menu.DropDownItems.Add(m);
                    string s3 = s1;
                    if (textLimit < s3.Length)
                    {
                        s3 = AppUtilities.Truncate(s3, textLimit) + StringTable.GetString(23808696);
                    }
                    m.ToolTipText = s3;
                    m.Tag = s1;
                    m.Click += ChartItem_Click;
                }
            }
        }
    }

    /// <summary>
    /// Same flow as ListItem_Click for chart items, but projectState is called without a null
    /// check, so this path expects it to be set.
    /// </summary>
    private void ChartItem_Click(object sender, EventArgs e)
    {
        try
        {
            projectState.SetClipboardSuppressed(true);
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (!(item.Tag == null))
            {
                string s = item.Tag.ToString();
                if (!string.IsNullOrEmpty(s))
                {
                    editorBox.SelectedText = s;
                }
            }
        }
        catch
        {
        }
        finally
        {
            projectState.SetClipboardSuppressed(false);
        }
    }
}
