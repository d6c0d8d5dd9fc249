/*
 * Swaps two siblings by removing both and inserting new nodes that carry only each other's text,
 * key and tag.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Dratavex.Forms
{
	public static class TreeView
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TreeNode SwapChildNodes(TreeNode parentNode, TreeNode node1, TreeNode node2)
		{
			int index1 = node1.Index;
			node1.Remove();
			// Read after node1 is removed, so this index already reflects that shift.
			int index2 = node2.Index;
			node2.Remove();

			var newNode2 = parentNode.Nodes.Insert(index2, node1.Text, node1.Text);
			newNode2.Tag = node1.Tag;

			var newNode1 = parentNode.Nodes.Insert(index1, node2.Text, node2.Text);
			newNode1.Tag = node2.Tag;

			return newNode2;
		}
	}
}
