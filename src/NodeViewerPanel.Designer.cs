using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

public sealed partial class NodeViewerPanel : UserControl
{
    private IContainer components;
    private TabControl tabControl;
    private TabPage noteTabPage;
    private TextEditor noteEditor;
    private TabPage artworkTabPage;
    private RichTextEditor2 artworkEditor;
    private TabPage commentTabPage;
    private DocumentViewer commentViewer;
    private TabPage imageTabPage;
    private PictureFramePanel imagePanel;
    private TabPage commentTextTabPage;
    private TextEditor commentEditor;
    private TabPage childListTabPage;
    private ListView childListView;
    private ToolStrip searchToolStrip;
    private ToolStripSeparator searchSeparator;
    private ToolStripTextBox searchTextBox;
    private ToolStripLabel searchLabel;
    private ToolStripButton findNextButton;
    private ToolStripButton findPreviousButton;
    private ImageList toolImageList;
    private ToolStripLabel spacerLabel;

    private EventHandler contentChanged;
    private EventHandler navigated;
    private EventHandler dirtyChanged;

    private ImageList iconImages;
    private TreeEditorControl treeBinding;
    private bool isEditing;
    private bool showRichTextPage;
    private DetailSettings detailSettings;
    private TreeToolWindow treeToolWindow;
    private int maxTooltipLength;
    private int maxHistoryCount;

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
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(NodeViewerPanel));
        tabControl = new TabControl();
        artworkTabPage = new TabPage();
        artworkEditor = new RichTextEditor2();
        commentTextTabPage = new TabPage();
        commentEditor = new TextEditor();
        commentTabPage = new TabPage();
        commentViewer = new DocumentViewer();
        noteTabPage = new TabPage();
        noteEditor = new TextEditor();
        searchToolStrip = new ToolStrip();
        searchSeparator = new ToolStripSeparator();
        spacerLabel = new ToolStripLabel();
        searchLabel = new ToolStripLabel();
        searchTextBox = new ToolStripTextBox();
        findNextButton = new ToolStripButton();
        findPreviousButton = new ToolStripButton();
        imageTabPage = new TabPage();
        imagePanel = new PictureFramePanel();
        childListTabPage = new TabPage();
        childListView = new ListView();
        toolImageList = new ImageList(components);
        tabControl.SuspendLayout();
        artworkTabPage.SuspendLayout();
        commentTextTabPage.SuspendLayout();
        commentTabPage.SuspendLayout();
        noteTabPage.SuspendLayout();
        searchToolStrip.SuspendLayout();
        imageTabPage.SuspendLayout();
        childListTabPage.SuspendLayout();
        this.SuspendLayout();
        // 
        // tabControl
        // 
        tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        tabControl.Controls.Add(artworkTabPage);
        tabControl.Controls.Add(commentTextTabPage);
        tabControl.Controls.Add(commentTabPage);
        tabControl.Controls.Add(noteTabPage);
        tabControl.Controls.Add(imageTabPage);
        tabControl.Controls.Add(childListTabPage);
        tabControl.ItemSize = new Size(48, 24);
        tabControl.Location = new Point(4, 8);
        tabControl.Name = "tabControl";
        tabControl.SelectedIndex = 0;
        tabControl.Size = new Size(484, 372);
        tabControl.TabIndex = 5;
        // 
        // artworkTabPage
        // 
        artworkTabPage.Controls.Add(artworkEditor);
        artworkTabPage.Location = new Point(4, 28);
        artworkTabPage.Name = "artworkTabPage";
        artworkTabPage.Size = new Size(476, 340);
        artworkTabPage.TabIndex = 1;
        artworkTabPage.Text = "Artwork";
        artworkTabPage.UseVisualStyleBackColor = true;
        // 
        // artworkEditor
        // 
        artworkEditor.BackColor = SystemColors.Window;
        artworkEditor.SetBottomBorderColor(Color.SlateGray);
        artworkEditor.SetLeftBorderColor(Color.SlateGray);
        artworkEditor.Location = new Point(4, 4);
        artworkEditor.Name = "artworkEditor";
        artworkEditor.Padding = new Padding(2);
        artworkEditor.SetReadOnly(false);
        artworkEditor.SetRightBorderColor(Color.SlateGray);
        artworkEditor.SetShowBorders(true);
        artworkEditor.SetFindVisible(true);
        artworkEditor.Size = new Size(300, 249);
        artworkEditor.TabIndex = 0;
        artworkEditor.SetTopBorderColor(Color.SlateGray);
        // 
        // commentTextTabPage
        // 
        commentTextTabPage.Controls.Add(commentEditor);
        commentTextTabPage.Location = new Point(4, 28);
        commentTextTabPage.Name = "commentTextTabPage";
        commentTextTabPage.Padding = new Padding(3);
        commentTextTabPage.Size = new Size(476, 340);
        commentTextTabPage.TabIndex = 4;
        commentTextTabPage.Text = "Comment Source";
        commentTextTabPage.UseVisualStyleBackColor = true;
        // 
        // commentEditor
        // 
        commentEditor.BackColor = SystemColors.Window;
        commentEditor.SetBottomBorderColor(Color.SlateGray);
        commentEditor.SetFilePath(string.Empty);
        commentEditor.SetLeftBorderColor(Color.SlateGray);
        commentEditor.Location = new Point(4, 4);
        commentEditor.Name = "commentEditor";
        commentEditor.Padding = new Padding(2);
        commentEditor.SetReadOnly(false);
        commentEditor.SetRightBorderColor(Color.SlateGray);
        commentEditor.SetBorderVisible(true);
        commentEditor.SetShowSaveItems(true);
        commentEditor.Size = new Size(376, 292);
        commentEditor.TabIndex = 2;
        commentEditor.SetTopBorderColor(Color.SlateGray);
        // 
        // commentTabPage
        // 
        commentTabPage.Controls.Add(commentViewer);
        commentTabPage.Location = new Point(4, 28);
        commentTabPage.Name = "commentTabPage";
        commentTabPage.Size = new Size(476, 340);
        commentTabPage.TabIndex = 2;
        commentTabPage.Text = "Comment";
        commentTabPage.UseVisualStyleBackColor = true;
        // 
        // commentViewer
        // 
        commentViewer.BackColor = SystemColors.Control;
        commentViewer.SetBottomColor(Color.SlateGray);
        commentViewer.SetLeftColor(Color.SlateGray);
        commentViewer.Location = new Point(4, 3);
        commentViewer.Name = "commentViewer";
        commentViewer.Padding = new Padding(1);
        commentViewer.SetRightColor(Color.SlateGray);
        commentViewer.SetBorderVisible(true);
        commentViewer.Size = new Size(372, 220);
        commentViewer.TabIndex = 2;
        commentViewer.SetTopColor(Color.SlateGray);
        // 
        // noteTabPage
        // 
        noteTabPage.Controls.Add(noteEditor);
        noteTabPage.Controls.Add(searchToolStrip);
        noteTabPage.Location = new Point(4, 28);
        noteTabPage.Name = "noteTabPage";
        noteTabPage.Size = new Size(476, 340);
        noteTabPage.TabIndex = 0;
        noteTabPage.Text = "Note";
        noteTabPage.UseVisualStyleBackColor = true;
        // 
        // noteEditor
        // 
        noteEditor.BackColor = SystemColors.Window;
        noteEditor.SetBottomBorderColor(Color.SlateGray);
        noteEditor.SetFilePath(string.Empty);
        noteEditor.SetLeftBorderColor(Color.SlateGray);
        noteEditor.Location = new Point(4, 40);
        noteEditor.Name = "noteEditor";
        noteEditor.Padding = new Padding(2);
        noteEditor.SetReadOnly(false);
        noteEditor.SetRightBorderColor(Color.SlateGray);
        noteEditor.SetBorderVisible(true);
        noteEditor.SetShowSaveItems(true);
        noteEditor.Size = new Size(376, 292);
        noteEditor.TabIndex = 1;
        noteEditor.SetTopBorderColor(Color.SlateGray);
        // 
        // searchToolStrip
        // 
        searchToolStrip.BackColor = Color.WhiteSmoke;
        searchToolStrip.GripStyle = ToolStripGripStyle.Hidden;
        searchToolStrip.Items.AddRange(new ToolStripItem[] {
            searchSeparator,
            spacerLabel,
            searchLabel,
            searchTextBox,
            findNextButton,
            findPreviousButton});
        searchToolStrip.Location = new Point(0, 0);
        searchToolStrip.Name = "searchToolStrip";
        searchToolStrip.RenderMode = ToolStripRenderMode.System;
        searchToolStrip.Size = new Size(476, 25);
        searchToolStrip.TabIndex = 0;
        searchToolStrip.Text = "searchToolStrip";
        // 
        // searchSeparator
        // 
        searchSeparator.Name = "searchSeparator";
        searchSeparator.Size = new Size(6, 25);
        // 
        // spacerLabel
        // 
        spacerLabel.Font = new Font("MS UI Gothic", 6F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
        spacerLabel.Name = "spacerLabel";
        spacerLabel.Size = new Size(7, 22);
        spacerLabel.Text = string.Empty;
        // 
        // searchLabel
        // 
        searchLabel.Name = "searchLabel";
        searchLabel.Size = new Size(9, 22);
        searchLabel.Text = string.Empty;
        searchLabel.ToolTipText = "Search";
        // 
        // searchTextBox
        // 
        searchTextBox.Name = "searchTextBox";
        searchTextBox.Size = new Size(100, 25);
        searchTextBox.ToolTipText = "Text to search for";
        // 
        // findNextButton
        // 
        findNextButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        findNextButton.Image = ((Image)(resources.GetObject("findNextButton.Image")));
        findNextButton.ImageTransparentColor = Color.Magenta;
        findNextButton.Name = "findNextButton";
        findNextButton.Size = new Size(23, 22);
        findNextButton.Text = "Find Next";
        // 
        // findPreviousButton
        // 
        findPreviousButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
        findPreviousButton.Image = ((Image)(resources.GetObject("findPreviousButton.Image")));
        findPreviousButton.ImageTransparentColor = Color.Magenta;
        findPreviousButton.Name = "findPreviousButton";
        findPreviousButton.Size = new Size(23, 22);
        findPreviousButton.Text = "Find Previous";
        // 
        // imageTabPage
        // 
        imageTabPage.Controls.Add(imagePanel);
        imageTabPage.Location = new Point(4, 28);
        imageTabPage.Name = "imageTabPage";
        imageTabPage.Size = new Size(476, 340);
        imageTabPage.TabIndex = 3;
        imageTabPage.Text = "Image";
        imageTabPage.UseVisualStyleBackColor = true;
        // 
        // imagePanel
        // 
        imagePanel.BackColor = Color.White;
        imagePanel.SetBottomColor(Color.SlateGray);
        imagePanel.SetLeftColor(Color.SlateGray);
        imagePanel.Location = new Point(4, 3);
        imagePanel.Name = "imagePanel";
        imagePanel.Padding = new Padding(1);
        imagePanel.SetRightColor(Color.SlateGray);
        imagePanel.SetBorderVisible(true);
        imagePanel.Size = new Size(372, 216);
        imagePanel.TabIndex = 3;
        imagePanel.SetTopColor(Color.SlateGray);
        // 
        // childListTabPage
        // 
        childListTabPage.Controls.Add(childListView);
        childListTabPage.Location = new Point(4, 28);
        childListTabPage.Name = "childListTabPage";
        childListTabPage.Padding = new Padding(3);
        childListTabPage.Size = new Size(476, 340);
        childListTabPage.TabIndex = 5;
        childListTabPage.Text = "List";
        childListTabPage.UseVisualStyleBackColor = true;
        // 
        // childListView
        // 
        childListView.Location = new Point(4, 4);
        childListView.Name = "childListView";
        childListView.Size = new Size(200, 180);
        childListView.TabIndex = 0;
        childListView.UseCompatibleStateImageBehavior = false;
        // 
        // toolImageList
        // 
        toolImageList.ImageStream = ((ImageListStreamer)(resources.GetObject("toolImageList.ImageStream")));
        toolImageList.TransparentColor = Color.Transparent;
        toolImageList.Images.SetKeyName(0, "search");
        toolImageList.Images.SetKeyName(1, "findPrevious");
        toolImageList.Images.SetKeyName(2, "findNext");
        // 
        // NodeViewerPanel
        // 
        this.AutoScaleDimensions = new SizeF(6F, 12F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(tabControl);
        this.Name = "NodeViewerPanel";
        this.Size = new Size(506, 409);
        tabControl.ResumeLayout(false);
        artworkTabPage.ResumeLayout(false);
        commentTextTabPage.ResumeLayout(false);
        commentTabPage.ResumeLayout(false);
        noteTabPage.ResumeLayout(false);
        noteTabPage.PerformLayout();
        searchToolStrip.ResumeLayout(false);
        searchToolStrip.PerformLayout();
        imageTabPage.ResumeLayout(false);
        childListTabPage.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    internal ImageList GetIconImages()
    {
        return iconImages;
    }

    internal void SetIconImages(ImageList value)
    {
        iconImages = value;
        tabControl.ImageList = iconImages;
        childListView.SmallImageList = iconImages;
    }

    internal TreeEditorControl GetTreeBinding()
    {
        return treeBinding;
    }

    internal void SetTreeBinding(TreeEditorControl value)
    {
        treeBinding = value;
    }

    internal System.Windows.Forms.RichTextBox GetRichTextBox()
    {
        return noteEditor.GetEditorBox();
    }

    internal System.Windows.Forms.RichTextBox GetSecondaryTextBox()
    {
        return commentEditor.GetEditorBox();
    }

    public bool GetIsEditing()
    {
        return isEditing;
    }

    public void SetIsEditing(bool value)
    {
        isEditing = value;
        noteEditor.SetShowSaveItems(isEditing);
        commentEditor.SetShowSaveItems(false);
        artworkEditor.SetFindVisible(false);
    }

    internal bool GetShowRichTextPage()
    {
        return showRichTextPage;
    }
    internal void SetShowRichTextPage(bool value)
    {
        showRichTextPage = value;
    }

    public DetailSettings GetDetailSettings()
    {
        return detailSettings;
    }
    public void SetDetailSettings(DetailSettings value)
    {
        detailSettings = value;
        noteEditor.SetDetailSettings(detailSettings);
    }

    public TreeToolWindow GetTreeToolWindow()
    {
        return treeToolWindow;
    }
    public void SetTreeToolWindow(TreeToolWindow value)
    {
        treeToolWindow = value;
        noteEditor.SetTreeToolWindow(treeToolWindow);
    }

    public int GetMaxTooltipLength()
    {
        return maxTooltipLength;
    }
    public void SetMaxTooltipLength(int value)
    {
        maxTooltipLength = value;
        noteEditor.SetMaxTooltipLength(maxTooltipLength);
    }

    public int GetMaxHistoryCount()
    {
        return maxHistoryCount;
    }
    public void SetMaxHistoryCount(int value)
    {
        maxHistoryCount = value;
        noteEditor.SetMaxHistoryCount(maxHistoryCount);
    }

    #region 表示

    internal void ShowNodeContent(NodeKind iMode, string UNoteHeaderText, string UArtWork, string UComment, string UArtWorkPath, TreeNode tn, string UImageKey)
    {
        ClearContents();
        RemoveAllTabs();

        Tag = tn;

        noteEditor.SetText(UImageKey);
        artworkEditor.SetText(UImageKey);
        commentViewer.SetText(UImageKey);
        imagePanel.SetText(UImageKey);

        TabPage selTab = noteTabPage;
        switch (iMode)
        {
            case NodeKind.Note:
                noteEditor.GetEditorBox().Text = UNoteHeaderText;
                tabControl.TabPages.Add(noteTabPage);
                selTab = noteTabPage;
                break;
            case NodeKind.Artwork:
                noteEditor.GetEditorBox().Text = UNoteHeaderText;
                tabControl.TabPages.Add(artworkTabPage); // Mono: Rtf set before its page is added loses its formatting
                artworkEditor.GetEditor().Rtf = UArtWork;
                artworkEditor.SetFilePath(UArtWork);
                tabControl.TabPages.Add(noteTabPage);
                selTab = artworkTabPage;
                break;
            case NodeKind.Comment:
                noteEditor.GetEditorBox().Text = UNoteHeaderText;
                commentEditor.GetEditorBox().Text = UComment;
                commentViewer.SetDocumentHtml(UComment);
                tabControl.TabPages.Add(commentTabPage);
                tabControl.TabPages.Add(commentTextTabPage);
                tabControl.TabPages.Add(noteTabPage);
                selTab = commentTabPage;
                break;
            case NodeKind.Image:
                Image UImage = AppUtilities.Base64ToImage(UArtWorkPath);
                imagePanel.SetImage(UImage);
                tabControl.TabPages.Add(imageTabPage);
                if ((showRichTextPage))
                {
                    tabControl.TabPages.Add(noteTabPage);
                }
                selTab = imageTabPage;
                break;
            case NodeKind.Mixed:
                bool bAW = false;
                bool bCO = false;
                bool bAR = false;
                bool bNO = false;

                if (!(string.IsNullOrEmpty(UArtWorkPath)))
                {
                    Image UAWImage = AppUtilities.Base64ToImage(UArtWorkPath);
                    imagePanel.SetImage(UAWImage);
                    tabControl.TabPages.Add(imageTabPage);
                    bAW = true;
                }
                if (!(string.IsNullOrEmpty(UComment)))
                {
                    noteEditor.GetEditorBox().Text = UNoteHeaderText;
                    commentEditor.GetEditorBox().Text = UComment;
                    commentViewer.SetDocumentHtml(UComment);
                    tabControl.TabPages.Add(commentTabPage);
                    tabControl.TabPages.Add(commentTextTabPage);
                    bCO = true;
                }
                if (!(string.IsNullOrEmpty(UArtWork)))
                {
                    noteEditor.GetEditorBox().Text = UNoteHeaderText;
                    tabControl.TabPages.Add(artworkTabPage);
                    artworkEditor.GetEditor().Rtf = UArtWork;
                    artworkEditor.SetFilePath(UArtWork);
                    bAR = true;
                }
                if (!(string.IsNullOrEmpty(UNoteHeaderText)))
                {
                    noteEditor.GetEditorBox().Text = UNoteHeaderText;
                    bNO = true;
                }
                tabControl.TabPages.Add(noteTabPage);

                if (bAW)
                {
                    selTab = imageTabPage;
                }
                else if (bCO)
                {
                    selTab = commentTabPage;
                }
                else if (bAR)
                {
                    selTab = artworkTabPage;
                }
                else if (bNO)
                {
                    selTab = noteTabPage;
                }
                break;
        }
        tabControl.SelectedTab = selTab;

        commentTabPage.ImageKey = "T03";
        commentTextTabPage.ImageKey = "T04";
        imageTabPage.ImageKey = "T07";
        noteTabPage.ImageKey = "T05";
        artworkTabPage.ImageKey = "T02";
    }

    internal void LoadChildList(TreeNode tn)
    {
        ClearContents();
        RemoveAllTabs();

        string title = tn.Text;
        string key = tn.ImageKey;
        TreeNodeCollection nodes = tn.Nodes;

        try
        {
            childListView.BeginUpdate();
            childListView.Items.Clear();
            for (int i = 0; i < nodes.Count; i++)
            {
                TreeNode subtn = nodes[i];

                string text = subtn.Text;
                string imagekey = subtn.ImageKey;

                ListViewItem lvi = childListView.Items.Add(text);
                lvi.Tag = subtn;
                lvi.ImageKey = imagekey;
            }
            childListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }
        finally
        {
            childListView.EndUpdate();
        }

        string tabText = title;
        if (50 < tabText.Length)
        {
            tabText = tabText.Substring(0, 50);
        }

        tabControl.TabPages.Add(childListTabPage);

        childListTabPage.Text = tabText;
        childListTabPage.ImageKey = key;

        tabControl.SelectedTab = childListTabPage;
    }


    private void ClearContents()
    {
        Tag = null;
        try
        {
            commentViewer.SetDocumentHtml(string.Empty);
        }
        catch
        {
            try
            {
                commentViewer.SetDocumentHtml(string.Empty);
            }
            catch
            {
            }
        }
        commentEditor.GetEditorBox().Text = string.Empty;
        noteEditor.GetEditorBox().Text = string.Empty;
        artworkEditor.GetEditor().Rtf = string.Empty;
        imagePanel.SetImage(null);
    }

    private void RemoveAllTabs()
    {
        if (tabControl.TabPages.Contains(noteTabPage))
        {
            tabControl.TabPages.Remove(noteTabPage);
        }
        if (tabControl.TabPages.Contains(artworkTabPage))
        {
            tabControl.TabPages.Remove(artworkTabPage);
        }
        if (tabControl.TabPages.Contains(commentTextTabPage))
        {
            tabControl.TabPages.Remove(commentTextTabPage);
        }
        if (tabControl.TabPages.Contains(commentTabPage))
        {
            tabControl.TabPages.Remove(commentTabPage);
        }
        if (tabControl.TabPages.Contains(imageTabPage))
        {
            tabControl.TabPages.Remove(imageTabPage);
        }
        if (tabControl.TabPages.Contains(childListTabPage))
        {
            tabControl.TabPages.Remove(childListTabPage);
        }
    }

    internal void ResetView()
    {
        ClearContents();
        RemoveAllTabs();
    }

    private void TabControl_SelectedIndexChanged(object sender, EventArgs e)
    {
        UpdateCommentPreview();
    }

    internal void RefreshHtmlPreview()
    {
        UpdateCommentPreview();
    }

    private void UpdateCommentPreview()
    {
        #region 'Comment

        if (tabControl.TabPages.Contains(commentTabPage))
        {
            commentViewer.SetDocumentHtml(string.Empty);
            if (tabControl.SelectedTab == commentTabPage)
            {
                commentViewer.SetDocumentHtml(commentEditor.GetEditorBox().Text);
            }
        }

        #endregion
    }

    #endregion

    #region childListView MouseDoubleClick and KeyDown

    private void ChildListView_MouseDoubleClick(object sender, MouseEventArgs e)
    {
        try
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            Cursor = Cursors.WaitCursor;
            SelectNodeFromList();
        }
        catch
        {
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }

    private void ChildListView_KeyDown(object sender, KeyEventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;
            if (Keys.Return == e.KeyCode)
            {
                SelectNodeFromList();
            }
        }
        catch
        {
        }
        finally
        {
            Cursor = Cursors.Default;
        }
    }


    private void SelectNodeFromList()
    {
        if (childListView.SelectedItems.Count == 0)
        {
            return;
        }

        ListViewItem lvi = childListView.SelectedItems[0];
        if (lvi.Tag == null)
        {
            return;
        }

        TreeNode tn = (TreeNode)lvi.Tag;
        treeBinding.GetTree().SelectedNode = tn;
        childListView.Focus();
    }

    private void Editor_ActionStarted(object sender, EventArgs e)
    {
        if (contentChanged != null) contentChanged(this, e);
    }

    #endregion

    #region 編集した際の動作

    private void Editor_ActionFinished(object sender, EventArgs e)
    {
        if (navigated != null) navigated(this, e);
    }

    private void NoteEditor_TextLoaded(object sender, StringEventArgs e)
    {
        try
        {
            if (Tag != null && Tag.GetType() == typeof(TreeNode))
            {
                TreeNode tn = (TreeNode)Tag;
                if (tn.Tag != null && tn.Tag.GetType() == typeof(RecordData))
                {
                    RecordData record = (RecordData)tn.Tag;
                    record.SetDescription(e.GetText());
                    tn.Tag = record;

                    noteEditor.GetEditorBox().Text = record.GetDescription();
                }
            }
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
    }

    private void ArtworkEditor_TextLoaded(object sender, StringEventArgs e)
    {
        try
        {
            if (Tag != null && Tag.GetType() == typeof(TreeNode))
            {
                TreeNode tn = (TreeNode)Tag;
                if (tn.Tag != null && tn.Tag.GetType() == typeof(RecordData))
                {
                    RecordData record = (RecordData)tn.Tag;
                    record.SetAuthor(e.GetText());
                    tn.Tag = record;

                    artworkEditor.GetEditor().Rtf = record.GetAuthor();
                    artworkEditor.SetFilePath(record.GetAuthor());
                }
            }
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
    }

    private void CommentEditor_TextLoaded(object sender, StringEventArgs e)
    {
        try
        {
            if (Tag != null && Tag.GetType() == typeof(TreeNode))
            {
                TreeNode tn = (TreeNode)Tag;
                if (tn.Tag != null && tn.Tag.GetType() == typeof(RecordData))
                {
                    RecordData record = (RecordData)tn.Tag;
                    record.SetLocation(e.GetText());
                    tn.Tag = record;

                    commentEditor.GetEditorBox().Text = record.GetLocation();
                }
            }
        }
        catch (Exception ex)
        {
            AppUtilities.ShowError(this, ex);
        }
    }

    #endregion

    #region 他機能

    private void FindNextButton_Click(object sender, EventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;

            string TargetText = searchTextBox.Text;
            if (TargetText.Length == 0)
            {
                return;
            }

            RichTextBox rtb = noteEditor.GetEditorBox();

            int intSP = rtb.SelectionStart;
            int intSL = rtb.SelectionLength;

            FindText(rtb, TargetText, intSP, intSL, true, false);
        }
        catch (Exception ex)
        {
            string a = ex.Message;
        }
        finally
        {
            Cursor = Cursors.Default;
        }

    }

    private void FindPreviousButton_Click(object sender, EventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;

            string TargetText = searchTextBox.Text;
            if (TargetText.Length == 0)
            {
                return;
            }

            RichTextBox rtb = noteEditor.GetEditorBox();

            int intSP = rtb.SelectionStart;
            int intSL = rtb.SelectionLength;

            FindText(rtb, TargetText, intSP, intSL, true, true);
        }
        catch (Exception ex)
        {
            string a = ex.Message;
        }
        finally
        {
            Cursor = Cursors.Default;
        }

    }

    internal bool FindText(RichTextBox TargetRTB, string TargetText, int SelectionStart, int SelectionLength, bool Wrap, bool Reverse)
    {
        if (TargetText.Equals(string.Empty))
        {
            return false;
        }

        StringComparison comparison = StringComparison.OrdinalIgnoreCase;

        string TargetRTBText = TargetRTB.Text;

        int startIndex = SelectionStart;
        if (!(Reverse))
        {
            startIndex = startIndex + SelectionLength;
        }
        else if (1 == TargetText.Length)
        {
            startIndex = startIndex - 1;
            if (startIndex < 0)
            {
                startIndex = TargetRTBText.Length;
            }
        }

        int foundIndex = -1;
        if (Reverse)
        {
            foundIndex = TargetRTBText.LastIndexOf(TargetText, startIndex, comparison);
            if (foundIndex < 0)
            {
                if ((Wrap))
                {
                    foundIndex = TargetRTBText.LastIndexOf(TargetText, TargetRTBText.Length, comparison);
                    if (foundIndex < 0)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            foundIndex = TargetRTBText.IndexOf(TargetText, startIndex, comparison);
            if (foundIndex < 0)
            {
                if ((Wrap))
                {
                    foundIndex = TargetRTBText.IndexOf(TargetText, 0, comparison);
                    if (foundIndex < 0)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        TargetRTB.SelectionStart = foundIndex;
        TargetRTB.SelectionLength = TargetText.Length;
        TargetRTB.ScrollToCaret();
        return true;
    }

    private void Editor_PasteRequested(object sender, EventArgs e)
    {
        if (dirtyChanged != null) dirtyChanged(sender, e);
    }

    #endregion
}
