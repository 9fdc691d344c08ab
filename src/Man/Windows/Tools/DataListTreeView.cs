using System;
using System.Data;
using System.Windows.Forms;

namespace Man.Windows.Tools {
    /// <summary>
    /// The TreeView twin of DataListView: its nodes carry DataRows; double-click/Enter and Del become events,
    /// F2 edits a label, and label edits, removals and reordering are written to the rows.
    /// </summary>
    internal sealed class DataListTreeView : TreeView {
        private ViewEventHandler _Activated;
        private RenameEventHandler _DeleteRequested;

        private readonly string ITEM_COLUMN;
        private readonly string INDEX_COLUMN;

        public DataListTreeView() {
            ITEM_COLUMN = StringTable.GetString(23806265);
            INDEX_COLUMN = StringTable.GetString(23806252);

            this.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseDoubleClick);
            this.KeyDown += new KeyEventHandler(this.TreeView_KeyDown);
            this.AfterLabelEdit += new NodeLabelEditEventHandler(this.TreeView_AfterLabelEdit);
        }

        internal void AddActivated(ViewEventHandler value) {
            _Activated = (ViewEventHandler)Delegate.Combine(_Activated, value);
        }

        internal void AddDeleteRequested(RenameEventHandler value) {
            _DeleteRequested = (RenameEventHandler)Delegate.Combine(_DeleteRequested, value);
        }

        internal bool DeleteNode(TreeNode node, bool confirm) {
            if (confirm) {
                string question = AppConstants.WrapInTags(node.Text);
                if (DialogResult.Cancel == AppUtilities.ConfirmOkCancel(this, question)) {
                    return false;
                }
            }

            TreeNodeCollection nodes = this.GetSiblings(node);
            int index = node.Index;
            node.Remove();
            var row = node.Tag as DataRow;
            if ((null != row) && (null != row.Table)) {
                row.Table.Rows.Remove(row);
            }

            if (0 < nodes.Count) {
                this.SelectedNode = nodes[Math.Min(index, nodes.Count - 1)];
            }

            return true;
        }

        internal bool MoveNodeUp() {
            TreeNode node = this.SelectedNode;
            if ((null == node) || (0 == node.Index)) {
                return false;
            }

            return this.MoveNode(node, node.Index - 1);
        }

        internal bool MoveNodeDown() {
            TreeNode node = this.SelectedNode;
            if ((null == node) || (this.GetSiblings(node).Count - 1 == node.Index)) {
                return false;
            }

            return this.MoveNode(node, node.Index + 1);
        }

        private bool MoveNode(TreeNode node, int index) {
            try {
                this.BeginUpdate();

                TreeNodeCollection nodes = this.GetSiblings(node);
                node.Remove();
                nodes.Insert(index, node);

                foreach (TreeNode sibling in nodes) {
                    ((DataRow)sibling.Tag)[INDEX_COLUMN] = sibling.Index;
                }
                this.SelectedNode = node;

                return true;
            } finally {
                this.EndUpdate();
            }
        }

        private TreeNodeCollection GetSiblings(TreeNode node) {
            return (null == node.Parent) ? this.Nodes : node.Parent.Nodes;
        }

        private void TreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
            try {
                if (MouseButtons.Left == e.Button) {
                    this.SelectedNode = e.Node;
                    this.OpenSelectedNode();
                }
            } catch (Exception err) {
                AppUtilities.ShowError(this, err);
            }
        }

        private void TreeView_KeyDown(object sender, KeyEventArgs e) {
            try {
                if (Keys.Return == e.KeyCode) {
                    this.OpenSelectedNode();
                }

                if ((Keys.Delete == e.KeyCode) && (null != this.SelectedNode) && (null != _DeleteRequested)) {
                    var args = new TreeNodeEventArgs2();
                    args.SetNode(this.SelectedNode);
                    _DeleteRequested(this, args);
                }

                if ((Keys.F2 == e.KeyCode) && (null != this.SelectedNode) && this.LabelEdit) {
                    this.SelectedNode.BeginEdit();
                }
            } catch (Exception err) {
                AppUtilities.ShowError(this, err);
            }
        }

        private void TreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e) {
            try {
                if (null == e.Label) {
                    return;
                }

                string value = e.Label;
                if (0 == value.Length) {
                    e.CancelEdit = true;
                    return;
                }

                if (AppConstants.MaxLabelLength < value.Length) {
                    value = value.Substring(0, AppConstants.MaxLabelLength);
                }

                ((DataRow)e.Node.Tag)[ITEM_COLUMN] = value;
            } catch (Exception err) {
                AppUtilities.ShowError(this, err);
            }
        }

        private void OpenSelectedNode() {
            if ((null != this.SelectedNode) && (null != _Activated)) {
                var args = new TreeNodeEventArgs3();
                args.SetNode(this.SelectedNode);
                _Activated(this, args);
            }
        }
    }
}
