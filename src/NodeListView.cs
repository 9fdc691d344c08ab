/*
 * Flattens a TreeView into a single-column, headerless detail list and lets the user copy a
 * selected entry's value. RefreshItems walks the tree below its first root, indenting entries by
 * depth. It stops descending at nodes that carry the table image key and puts their TextPair
 * second value into the item's Tag. Selecting an item shows that Tag in an optional detail
 * TextBox. Double-click, Enter or the Copy menu put the Tag on the clipboard and raise the
 * item-chosen handlers, and dragging starts a copy drag of the same text. SetSourceTree must be
 * called before RefreshItems, or the list stays empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public sealed class NodeListView : UserControl
{
	private System.ComponentModel.IContainer m_resources;
	private ListView m_listView;
	private ContextMenuStrip m_menu;
	private ToolStripMenuItem m_menu_copy;
	private ToolStripSeparator m_menu_separator;
	private ToolStripMenuItem m_menu_refresh;
	private ImageList m_imageList;
	/// <summary>
	/// Delegate chain built by AddItemChosen and RemoveItemChosen and invoked by
	/// PassSelectedTreeContext with this control as sender.
	/// </summary>
	private EventHandler m_treeNodeSelectedHander;
	private TreeView m_tree;
	private TextBox m_textbox;

	public NodeListView()
	{
		// C#ではConstructorでのInitializeComponentは明示的に書く必要がある。
		this.InitializeComponent();

		this.m_listView.Dock = DockStyle.Fill;
		this.m_listView.View = View.Details;
		// One blank column holds the item text; it is the column AutoSizeColumns resizes.
		this.m_listView.Columns.Add(String.Empty);
		this.m_listView.HeaderStyle = ColumnHeaderStyle.None;
		this.m_listView.LabelEdit = false;
		this.m_listView.HideSelection = false;
		this.m_listView.MultiSelect = false;
		this.m_listView.FullRowSelect = true;
		this.m_listView.ContextMenuStrip = this.m_menu;

		this.m_listView.SelectedIndexChanged += new EventHandler(this.m_listView_SelectedIndexChanged);
		this.m_listView.MouseDoubleClick += new MouseEventHandler(this.m_listView_MouseDoubleClick);
		this.m_listView.KeyDown += new KeyEventHandler(this.m_listView_KeyDown);
		this.m_listView.ItemDrag += new ItemDragEventHandler(this.m_listView_ItemDrag);
		this.m_menu_copy.Click += new EventHandler(this.m_menu_copy_Click);
		this.m_menu_refresh.Click += new EventHandler(this.m_menu_refresh_Click);
		this.m_menu_copy.Image		= this.m_imageList.Images["FavoritesAdd"];
		this.m_menu_refresh.Image	= this.m_imageList.Images["AddressRefresh"];

		// There is no detail box until SetDetailBox is called, and SetText ignores text while this
		// is null.
		this.m_textbox = null;
		return;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing == true)
		{
			if (this.m_resources != null)
			{
				this.m_resources.Dispose();
			}
		}

		base.Dispose(disposing);

		return;
	}

	private void InitializeComponent()
	{
		this.m_resources = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NodeListView));
		this.m_listView = new ListView();
		this.m_menu = new ContextMenuStrip(this.m_resources);
		this.m_menu_copy = new ToolStripMenuItem();
		this.m_menu_separator = new ToolStripSeparator();
		this.m_menu_refresh = new ToolStripMenuItem();
		this.m_imageList = new ImageList(this.m_resources);
		this.m_menu.SuspendLayout();
		this.SuspendLayout();

		this.m_listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.m_listView.Location = new System.Drawing.Point(4, 4);
		this.m_listView.Name = "m_listView";
		this.m_listView.Size = new System.Drawing.Size(152, 240);
		this.m_listView.TabIndex = 1;
		this.m_listView.UseCompatibleStateImageBehavior = false;

		this.m_menu.Items.AddRange(new ToolStripItem[] { this.m_menu_copy, this.m_menu_separator, this.m_menu_refresh });
		this.m_menu.Name = "m_menu";
		this.m_menu.Size = new System.Drawing.Size(196, 54);

		this.m_menu_copy.Name = "m_menu_copy";
		this.m_menu_copy.ShortcutKeys = Keys.Control | Keys.C;
		this.m_menu_copy.Size = new System.Drawing.Size(195, 22);
		this.m_menu_copy.Text = "Copy";

		this.m_menu_separator.Name = "m_menu_separator";
		this.m_menu_separator.Size = new System.Drawing.Size(192, 6);

		this.m_menu_refresh.Name = "m_menu_refresh";
		this.m_menu_refresh.ShortcutKeys = Keys.F5;
		this.m_menu_refresh.Size = new System.Drawing.Size(195, 22);
		this.m_menu_refresh.Text = "Refresh";

		this.m_imageList.ImageStream = (ImageListStreamer)resources.GetObject("m_imageList.ImageStream");
		this.m_imageList.TransparentColor = System.Drawing.Color.Transparent;
		this.m_imageList.Images.SetKeyName(0, "FavoritesAdd");
		this.m_imageList.Images.SetKeyName(1, "AddressRefresh");

		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.m_listView);
		this.Name = "NodeListView";
		this.Size = new System.Drawing.Size(238, 366);
		this.m_menu.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	internal void AddItemChosen(EventHandler value)
	{
		// Lock-free update. Combine builds a new chain from the snapshot, and CompareExchange
		// stores it only if the field still equals that snapshot. Otherwise the loop retries with
		// the value it found, so concurrent adds are not lost.
		EventHandler local = this.m_treeNodeSelectedHander;
		EventHandler comparand;
		do
		{
			comparand = local;
			EventHandler toSet = (EventHandler)Delegate.Combine(comparand, value);
			local = System.Threading.Interlocked.CompareExchange(ref this.m_treeNodeSelectedHander, toSet, comparand);
		}
		while (local != comparand);

		return;
	}

	internal void RemoveItemChosen(EventHandler value)
	{
		// Same compare-and-swap loop using Delegate.Remove. Removing a handler that was never
		// added leaves the chain unchanged.
		EventHandler local = this.m_treeNodeSelectedHander;
		EventHandler comparand;
		do
		{
			comparand = local;
			EventHandler toSet = (EventHandler)Delegate.Remove(comparand, value);
			local = System.Threading.Interlocked.CompareExchange(ref this.m_treeNodeSelectedHander, toSet, comparand);
		}
		while (local != comparand);

		return;
	}

	internal TreeView GetSourceTree()
	{
		return this.m_tree;
	}

	internal void SetSourceTree(TreeView value)
	{
		this.m_tree = value;

		return;
	}

	internal TextBox GetDetailBox()
	{
		return this.m_textbox;
	}

	internal void SetDetailBox(TextBox value)
	{
		this.m_textbox = value;

		return;
	}

	internal ListView GetItemList()
	{
		return this.m_listView;
	}

	internal void RefreshItems()
	{
		try
		{
			// BeginUpdate comes before every early return, and the finally runs EndUpdate on each
			// path. The list therefore resumes drawing even when it was only cleared.
			this.m_listView.BeginUpdate();
			this.m_listView.Items.Clear();

			if (this.m_tree == null)
			{
				return;
			}

			if (this.m_tree.Nodes.Count == 0)
			{
				return;
			}

			// Sharing the tree's image list lets each item reuse its node's ImageKey.
			ImageList list = this.m_tree.ImageList;
			this.m_listView.SmallImageList = list;

			// Only the first root's descendants are listed. The root itself and any further roots
			// are left out.
			TreeNode root = this.m_tree.Nodes[0];
			this.SetListViewItems(root);
			this.AutoSizeColumns();

			// Selecting and focusing the first item gives Enter, Copy and dragging a current item
			// to act on.
			if (0 < this.m_listView.Items.Count)
			{
				this.m_listView.Items[0].Selected = true;
				this.m_listView.Items[0].Focused = true;
			}
		}

		finally
		{
			this.m_listView.EndUpdate();
		}

		return;
	}

	internal void AutoSizeColumns()
	{
		this.m_listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
		return;
	}

	private void SetListViewItems(TreeNode parent)
	{
		TreeNodeCollection children = parent.Nodes;

		for (int i = 0; i < children.Count; i++)
		{
			TreeNode node		= children[i];
			string text			= node.Text;
			// Level counts from the tree root, so the root's children (level 1) get indent 0 and a
			// grandchild (level 2) gets indent 1. The guard keeps a level-0 node from going to -1.
			int indent			= node.Level;
			if (0 < indent)
			{
				indent--;
			}
			string imageKey		= node.ImageKey;
			bool active			= false;

			// Nodes with the table image key are leaves in this list: their Tag is cast to
			// TextPair, and its second value becomes the item's Tag. Any other node gets a null
			// Tag, and its children are added right after it in depth-first order.
			if (DataTreeControl.TableImageKey == imageKey)
			{
				active = true;
			}

			ListViewItem item = this.m_listView.Items.Add(text);
			item.ImageKey		= imageKey;
			item.IndentCount	= indent;

			if (active == true)
			{
				TextPair context = (TextPair)node.Tag;
				item.Tag = context.GetSecond();
			}
			else
			{
				this.SetListViewItems(node);
			}
		}

		// Runs at the end of every recursion level, so the call at the top level decides the final
		// Copy state and detail text.
		this.AssignMemoItem();

		return;
	}

	private void AssignMemoItem()
	{
		// With no selection, or a group item whose Tag is null, Copy is disabled and the detail
		// box is cleared.
		if (this.m_listView.SelectedItems.Count == 0)
		{
			this.m_menu_copy.Enabled = false;
			this.SetText(String.Empty);
			return;
		}

		ListViewItem selected = this.m_listView.SelectedItems[0];

		if (selected.Tag == null)
		{
			this.m_menu_copy.Enabled = false;
			this.SetText(String.Empty);
			return;
		}

		this.m_menu_copy.Enabled = true;
		this.SetText(this.m_listView.SelectedItems[0].Tag.ToString());
		return;
	}

	private void SetText(string item)
	{
		if (this.m_textbox != null)
		{
			this.m_textbox.Text = item;
		}
		return;
	}

	private void m_listView_SelectedIndexChanged(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			this.AssignMemoItem();
		}

		catch (Exception exception)
		{
			AppUtilities.ShowError(this, exception);
		}

		finally
		{
			this.Cursor = Cursors.Default;
		}

		return;
	}

	private void m_listView_MouseDoubleClick(object sender, MouseEventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;

			// The wait cursor is set before this check, and the finally restores it for non-left
			// clicks too.
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			this.PassSelectedTreeContext();
		}

		catch (Exception exception)
		{
			AppUtilities.ShowError(this, exception);
		}

		finally
		{
			this.Cursor = Cursors.Default;
		}

		return;
	}

	private void m_listView_KeyDown(object sender, KeyEventArgs e)
	{
		try
		{
			if (e.KeyCode == Keys.Return)
			{
				this.PassSelectedTreeContext();
			}
		}

		catch (Exception exception)
		{
			AppUtilities.ShowError(this, exception);
		}

		return;
	}

	private void PassSelectedTreeContext()
	{
		// With nothing selected, nothing is copied and no handler is raised. Group items with a
		// null Tag still raise the handlers.
		if (this.m_listView.SelectedItems.Count == 0)
		{
			return;
		}

		ListViewItem selected = this.m_listView.SelectedItems[0];
		if(selected.Tag != null)
		{
			string text = selected.Tag.ToString();

			if (!String.IsNullOrEmpty(text))
			{
				// Clipboard.SetText refuses null or empty text, hence the check above.
				Clipboard.SetText(text);
			}
		}

		// The handlers are raised whether or not anything was copied.
		if (this.m_treeNodeSelectedHander != null)
		{
			this.m_treeNodeSelectedHander(this, new EventArgs());
		}

		return;
	}

	private void m_menu_copy_Click(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;
			this.PassSelectedTreeContext();
		}

		catch(Exception exception)
		{
			AppUtilities.ShowError(this, exception);
		}

		finally
		{
			this.Cursor = Cursors.Default;
		}

		return;
	}

	private void m_menu_refresh_Click(object sender, EventArgs e)
	{
		try
		{
			this.Cursor = Cursors.WaitCursor;

			this.RefreshItems();
		}

		catch (Exception exception)
		{
			AppUtilities.ShowError(this, exception);
		}

		finally
		{
			this.Cursor = Cursors.Default;
		}

		return;
	}

	/// <summary>
	/// リストビューのドラッグ操作
	/// </summary>
	private void m_listView_ItemDrag(object sender, ItemDragEventArgs e)
	{
		try
		{
			// SelectedItems[0] throws when nothing is selected. The empty catch below swallows
			// that and any other failure, so the drag simply doesn't start.
			ListViewItem selected = this.m_listView.SelectedItems[0];
			if (selected.Tag != null)
			{
				String text = selected.Tag.ToString();
				if (!String.IsNullOrEmpty(text))
				{
					this.m_listView.DoDragDrop(text, DragDropEffects.Copy);
				}
				else { return; }
			}
			else { return; }
		}
		catch
		{ }//例外が起きるのはボタンを押しっぱなしドラッグしない時なので、エラー表示する必要なし
		return;
	}

}
