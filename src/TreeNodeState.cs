/*
 * Plain holder that pairs a TreeNode with a string key and a checked flag. It starts unchecked
 * with a null node and a null key, and the setters store values without checks.
 */
using System.Windows.Forms;

internal sealed class TreeNodeState {

  private bool isChecked = false;
  private TreeNode node = null;
  private string key = null;

  internal TreeNodeState() {
    this.isChecked = false;
    this.node = null;
    return;
  }

  public bool GetIsChecked() {
    return this.isChecked;
  }
  public void SetIsChecked(bool value) {
    this.isChecked = value;
    return;
  }

  internal TreeNode GetNode() {
    return this.node;
  }
  internal void SetNode(TreeNode value) {
    this.node = value;
    return;
  }

  internal string GetKey() {
    return this.key;
  }
  internal void SetKey(string value) {
    this.key = value;
    return;
  }
}
