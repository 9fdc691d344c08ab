/*
 * Event arguments that carry one TreeNode; it is null until SetNode assigns it.
 */
using System;
using System.Windows.Forms;

internal sealed class TreeNodeEventArgs3 :
  EventArgs {

  private TreeNode node;

  internal TreeNodeEventArgs3() {
    this.node = null;
    return;
  }

  internal TreeNode GetNode() {
    return node;
  }
  internal void SetNode(TreeNode value) {
    node = value;
    return;
  }
}
