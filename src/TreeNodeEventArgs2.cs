/*
 * Event argument carrying one TreeNode, null until SetNode stores one.
 */
using System;
using System.Windows.Forms;

internal sealed class TreeNodeEventArgs2 : EventArgs
{
	private TreeNode m_node;

	internal TreeNodeEventArgs2() : base()
	{
		this.m_node = null;
		return;
	}

	internal TreeNode GetNode()
	{
		return this.m_node;
	}

	internal void SetNode(TreeNode value)
	{
		this.m_node = value;
	}
}
