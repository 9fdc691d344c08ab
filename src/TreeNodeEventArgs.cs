/// <summary>
/// Event data carrying a tree node and an object; both stay null until code in the same assembly
/// assigns the internal fields.
/// </summary>
internal sealed class TreeNodeEventArgs : System.EventArgs {

	internal object tag;
	internal System.Windows.Forms.TreeNode node;

	public TreeNodeEventArgs() {
		tag = null;
		node = null;
	}

	public object GetTag() {
		return tag;
	}

	public System.Windows.Forms.TreeNode GetNode() {
		return node;
	}

}
