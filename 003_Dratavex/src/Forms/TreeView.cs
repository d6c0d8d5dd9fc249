using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Dratavex.Forms
{
	public static class TreeView
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TreeNode SwapChildNodes(TreeNode parentNode, TreeNode node1, TreeNode node2)
		{
			node1.Remove();
			node2.Remove();

			var newNode2 = parentNode.Nodes.Insert(node2.Index, node1.Text, node1.Text);
			newNode2.Tag = node1.Tag;

			var newNode1 = parentNode.Nodes.Insert(node1.Index, node2.Text, node2.Text);
			newNode1.Tag = node2.Tag;

			return newNode2;
		}
	}
}
