/*
 * Shows the child nodes of a given tree node as checkable rows beside a folder tree built from a
 * copy of a DataTable, and records which rows were checked and which folder was picked. The caller
 * must set SourceNode, SourceData and Title before the form loads, because HandleLoad reads all
 * three. CanConfirm, called by the base dialog, validates the choices and fills the results.
 * SelectedKey and SelectedNodes stay null until it returns true.
 */
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System;

public sealed class NodePickerDialog : OkCancelDialog
{
	string title;
	TreeNode sourceNode;
	private DataTable sourceData;
	string selectedKey;
	private TreeNode[] selectedNodes;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.GroupBox itemsGroupBox;
	private System.Windows.Forms.GroupBox targetGroupBox;
	private CheckableListView itemsListView;
	private System.Windows.Forms.ColumnHeader nameColumn;
	private System.Windows.Forms.ColumnHeader contentColumn;

	private FolderTreeView folderTree;
	public NodePickerDialog()
	{
		InitializeComponent();
		Text = StringTable.GetString(23803298);
		ShowInTaskbar = false;
		ShowIcon = false;
		FormBorderStyle = FormBorderStyle.FixedToolWindow;
		StartPosition = FormStartPosition.CenterParent;
		itemsListView.CheckBoxes = true;
		itemsListView.LabelEdit = false;
		folderTree.SetHideFiles(true);
		// The lists are filled on Load, not in the constructor, so the values the caller sets
		// after construction are used.
		this.Load += HandleLoad;
	}
	public string Title
	{
		get { return title; }
		set { title = value; }
	}
	internal TreeNode SourceNode
	{
		get { return sourceNode; }
		set { sourceNode = value; }
	}
	public DataTable SourceData
	{
		get { return sourceData; }
		set { sourceData = value; }
	}
	public string SelectedKey
	{
		get { return selectedKey; }
	}
	internal TreeNode[] SelectedNodes
	{
		get { return selectedNodes; }
	}
	private void HandleLoad(object sender, System.EventArgs e)
	{
		// In the designer no source node is set, so filling would fail.
		if (DesignMode) {
			return;
		}
		try {
			FillItemList();
			FillFolderTree();
		} catch (Exception ex) {
			AppUtilities.ShowError(this, ex);
		}
	}
	private void FillItemList()
	{
		try {
			itemsListView.BeginUpdate();
			// The rows share the source tree's image list so each row's ImageKey resolves to the
			// same icon as its node.
			itemsListView.SmallImageList = sourceNode.TreeView.ImageList;
			itemsListView.Items.Clear();
			for (int index = 0; index <= sourceNode.Nodes.Count - 1; index++) {
				TreeNode node = sourceNode.Nodes[index];
				string name = node.Text;
				// Each child's Tag must be a TextPair, or the cast throws and HandleLoad reports
				// it.
				TextPair pair = (TextPair)node.Tag;
				string content = pair.GetSecond();
				content = content.Replace(StringTable.GetString(23812856), StringTable.GetString(23820103));
				// CR and LF both end up as spaces, so "a\r\nb" becomes "a\n\nb" and then "a  b".
				content = content.Replace('\r', '\n');
				content = content.Replace('\n', ' ');
				int length = content.Length;
				// Text longer than 50 characters is cut to its first 50 and a suffix is added;
				// text of exactly 50 is kept as is.
				if (50 < length) {
					content = content.Substring(0, 50) + StringTable.GetString(23808696);
				}
				string imageKey = node.ImageKey;
				CheckableListView listView = itemsListView;
				bool isChecked = false;
				ListViewItem item = listView.AddItem(isChecked, new string[] { name,
				content });
				item.ImageKey = imageKey;
				// Keeping the node in Tag lets CanConfirm map checked rows back to their nodes.
				item.Tag = node;
			}
			itemsListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
		} finally {
			itemsListView.EndUpdate();
		}
	}
	private void FillFolderTree()
	{
		folderTree.SetImageList(sourceNode.TreeView.ImageList);
		// The tree gets a copy, so edits in the dialog do not reach the caller's table.
		folderTree.SetTable(sourceData.Copy());
		folderTree.GetRootNode().Expand();
		if (!folderTree.GetRootNode().IsVisible) {
			folderTree.GetRootNode().EnsureVisible();
		}
		folderTree.GetRootNode().Text = title;
	}
	/// <summary>
	/// Returning false shows a warning and keeps the dialog open; at least one row must be checked
	/// and a folder selected, checked in that order.
	/// </summary>
	protected override bool CanConfirm()
	{
		ListView.CheckedListViewItemCollection checkedItems = itemsListView.CheckedItems;
		if (checkedItems.Count == 0) {
			AppUtilities.ShowWarning(this, StringTable.GetString(23841770));
			return false;
		}
		TreeNode target = folderTree.GetLastSelectedNode();
		if (target is null) {
			AppUtilities.ShowWarning(this, StringTable.GetString(23794577));
			return false;
		}
		ArrayList nodes = new ArrayList();
		int index;
		ListViewItem item;
		TreeNode node;
		for (index = 0; index <= checkedItems.Count - 1; index++) {
			item = checkedItems[index];
			node = (TreeNode)item.Tag;
			nodes.Add(node);
		}
		// The target's Tag must be a TextPair; its first part becomes SelectedKey.
		TextPair pair = (TextPair)target.Tag;
		selectedKey = pair.GetFirst();
		// The nodes keep the order of the CheckedItems collection.
		selectedNodes = (TreeNode[])nodes.ToArray(typeof(TreeNode));
		return true;
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing && components is object) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	private void InitializeComponent()
	{
		itemsGroupBox = new System.Windows.Forms.GroupBox();
		targetGroupBox = new System.Windows.Forms.GroupBox();
		folderTree = new FolderTreeView();
		itemsListView = new CheckableListView();
		nameColumn = new System.Windows.Forms.ColumnHeader();
		contentColumn = new System.Windows.Forms.ColumnHeader();
		itemsGroupBox.SuspendLayout();
		targetGroupBox.SuspendLayout();
		SuspendLayout();
		cancelButton.Location = new System.Drawing.Point(400, 370);
		cancelButton.TabIndex = 4;
		okButton.Location = new System.Drawing.Point(8, 370);
		okButton.TabIndex = 3;
		buttonSeparator.Location = new System.Drawing.Point(4, 362);
		buttonSeparator.Size = new System.Drawing.Size(480, 2);
		buttonSeparator.TabIndex = 2;
		itemsGroupBox.Controls.Add(this.itemsListView);
		itemsGroupBox.Location = new System.Drawing.Point(8, 8);
		itemsGroupBox.Name = StringTable.GetString(23819816);
		itemsGroupBox.Size = new System.Drawing.Size(232, 344);
		itemsGroupBox.TabIndex = 0;
		itemsGroupBox.TabStop = false;
		itemsGroupBox.Text = StringTable.GetString(23841731);
		targetGroupBox.Controls.Add(this.folderTree);
		targetGroupBox.Location = new System.Drawing.Point(248, 8);
		targetGroupBox.Name = StringTable.GetString(23791056);
		targetGroupBox.Size = new System.Drawing.Size(232, 344);
		targetGroupBox.TabIndex = 1;
		targetGroupBox.TabStop = false;
		targetGroupBox.Text = StringTable.GetString(23794577);
		folderTree.SetTable(null);
		folderTree.SetModified(false);
		folderTree.SelectRoot(false);
		folderTree.Location = new System.Drawing.Point(8, 16);
		folderTree.Name = StringTable.GetString(23807167);
		folderTree.Size = new System.Drawing.Size(212, 320);
		folderTree.TabIndex = 0;
		this.itemsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.nameColumn, this.contentColumn });
		this.itemsListView.FullRowSelect = true;
		this.itemsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
		this.itemsListView.HideSelection = false;
		this.itemsListView.Location = new System.Drawing.Point(8, 16);
		this.itemsListView.SetMinimumColumnWidth(70);
		this.itemsListView.MultiSelect = false;
		this.itemsListView.Name = StringTable.GetString(23810326);
		this.itemsListView.Size = new System.Drawing.Size(212, 320);
		this.itemsListView.TabIndex = 0;
		this.itemsListView.UseCompatibleStateImageBehavior = false;
		this.itemsListView.View = System.Windows.Forms.View.Details;
		this.nameColumn.Text = StringTable.GetString(23806995);
		this.contentColumn.Text = StringTable.GetString(23790722);
		this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 12.0f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(488, 406);
		this.Controls.Add(targetGroupBox);
		this.Controls.Add(itemsGroupBox);
		HelpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
		this.Name = StringTable.GetString(23841562);
		HelpProvider.SetShowHelp(this, true);
		this.Text = StringTable.GetString(23841562);
		this.Controls.SetChildIndex(itemsGroupBox, 0);
		this.Controls.SetChildIndex(okButton, 0);
		this.Controls.SetChildIndex(cancelButton, 0);
		this.Controls.SetChildIndex(buttonSeparator, 0);
		this.Controls.SetChildIndex(targetGroupBox, 0);
		itemsGroupBox.ResumeLayout(false);
		targetGroupBox.ResumeLayout(false);
		ResumeLayout(false);
	}
}
