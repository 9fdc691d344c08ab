/*
 * Finishes setting up the panel after the designer layout: it docks every child control to fill,
 * starts with no tab pages shown, makes the three text editors read-only and routes the child
 * controls' notifications into three panel-level events. Pages are added per node later by
 * ShowNodeContent or LoadChildList, which each clear contents and remove all tabs first. The child
 * list selects a tree node on double-click or Enter, and the search strip searches the note
 * editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class NodeViewerPanel : UserControl
{
    public NodeViewerPanel()
    {
        InitializeComponent();

        // All six pages are still attached here, so this loop reaches each one; after
        // RemoveAllTabs below it would reach none.
        for (int i = 0; i < tabControl.TabPages.Count; i++)
        {
            tabControl.TabPages[i].Padding = new Padding(0);
        }

        tabControl.Dock = DockStyle.Fill;
        noteEditor.Dock = DockStyle.Fill;
        artworkEditor.Dock = DockStyle.Fill;
        commentViewer.Dock = DockStyle.Fill;
        imagePanel.Dock = DockStyle.Fill;
        commentEditor.Dock = DockStyle.Fill;
        childListView.Dock = DockStyle.Fill;

        // Nothing shows until a node is displayed and its pages are added.
        RemoveAllTabs();

        noteEditor.BackColor = Color.White;
        artworkEditor.BackColor = Color.White;
        commentEditor.BackColor = Color.White;

        noteEditor.GetEditorBox().ReadOnly = true;
        artworkEditor.GetEditor().ReadOnly = true;
        commentEditor.GetEditorBox().ReadOnly = true;
        commentEditor.SetFilePath(AppConstants.HtmlFileFilter);

        tabControl.SelectedIndexChanged += new EventHandler(TabControl_SelectedIndexChanged);

        // Details view shows items only in columns, so this one headerless column is what holds
        // the names and what LoadChildList auto-sizes.
        childListView.View = View.Details;
        childListView.Columns.Add(string.Empty);
        childListView.HeaderStyle = ColumnHeaderStyle.None;
        childListView.LabelEdit = false;
        childListView.HideSelection = false;
        childListView.FullRowSelect = true;
        // SelectNodeFromList reads only SelectedItems[0], so single selection keeps that the item
        // the user picked.
        childListView.MultiSelect = false;
        childListView.MouseDoubleClick += new MouseEventHandler(ChildListView_MouseDoubleClick);
        childListView.KeyDown += new KeyEventHandler(ChildListView_KeyDown);

        // Start notifications from all five children raise contentChanged with this panel as
        // sender; the finish ones below raise navigated the same way.
        noteEditor.AddActionStarted(new EventHandler(Editor_ActionStarted));
        artworkEditor.AddActionStarted(new EventHandler(Editor_ActionStarted));
        commentViewer.AddSaveStartingHandler(new EventHandler(Editor_ActionStarted));
        commentEditor.AddActionStarted(new EventHandler(Editor_ActionStarted));
        imagePanel.AddSavingImageHandler(new EventHandler(Editor_ActionStarted));

        noteEditor.AddActionFinished(new EventHandler(Editor_ActionFinished));
        artworkEditor.AddActionFinished(new EventHandler(Editor_ActionFinished));
        commentViewer.AddSaveCompletedHandler(new EventHandler(Editor_ActionFinished));
        commentEditor.AddActionFinished(new EventHandler(Editor_ActionFinished));
        imagePanel.AddSavedImageHandler(new EventHandler(Editor_ActionFinished));

        commentTabPage.Enter += new EventHandler(CommentTabPage_Enter);
        commentTabPage.Leave += new EventHandler(CommentTabPage_Leave);

        noteEditor.AddReplaceRequested(new LoadEventHandler(NoteEditor_TextLoaded));
        artworkEditor.AddReplaceRequested(new LoadEventHandler(ArtworkEditor_TextLoaded));
        commentEditor.AddReplaceRequested(new LoadEventHandler(CommentEditor_TextLoaded));

        // With this true, image nodes get the note page after the image page.
        showRichTextPage = true;

        // Keys match the names given in InitializeComponent and replace the images loaded from
        // resources.
        findNextButton.Image = toolImageList.Images["findNext"];
        findPreviousButton.Image = toolImageList.Images["findPrevious"];
        searchLabel.Image = toolImageList.Images["search"];
        findNextButton.Click += new EventHandler(FindNextButton_Click);
        findPreviousButton.Click += new EventHandler(FindPreviousButton_Click);

        // These raise dirtyChanged with the child control, not the panel, as sender.
        noteEditor.AddPasteRequested(new EventHandler(Editor_PasteRequested));
        artworkEditor.AddPasteRequested(new EventHandler(Editor_PasteRequested));
        commentViewer.AddPasteRequestedHandler(new EventHandler(Editor_PasteRequested));
        commentEditor.AddPasteRequested(new EventHandler(Editor_PasteRequested));
        imagePanel.AddCopiedImageHandler(new EventHandler(Editor_PasteRequested));
    }

    private void CommentTabPage_Enter(object sender, EventArgs e)
    {
    }

    private void CommentTabPage_Leave(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Each add and remove pair changes a plain delegate field; a handler added twice is called
    /// twice and one removal drops one copy.
    /// </summary>
    internal void AddContentChanged(EventHandler value)
    {
        contentChanged += value;
    }

    internal void RemoveContentChanged(EventHandler value)
    {
        contentChanged -= value;
    }

    internal void AddNavigated(EventHandler value)
    {
        navigated += value;
    }

    internal void RemoveNavigated(EventHandler value)
    {
        navigated -= value;
    }

    internal void AddDirtyChanged(EventHandler value)
    {
        dirtyChanged += value;
    }

    internal void RemoveDirtyChanged(EventHandler value)
    {
        dirtyChanged -= value;
    }
}
