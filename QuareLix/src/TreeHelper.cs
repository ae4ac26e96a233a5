using System;
using System.Windows.Forms;
/*
#####################################################
# Assembly = QuareLix
# File = TreeHelper.cs
#####################################################
Element :class TreeHelper

Description :
-------------------
- Implements a tree search tool. Can be useful for forms

-------------------
Elements :
-------------------
- SelectBestTreeMatch(TreeView tree, string strParam):
	- Search for the node in the tree which text is closest to the provided one
	- Change selected node in the treeview 
-------------------
*/
namespace QuareLix
{
	/// <summary>
	/// Summary description for TreeHelper.
	/// </summary>
	public class TreeHelper
	{
		public TreeHelper()
		{

		}

		private class TreeMatch
		{
			public TreeNode node;
			public int iResult;
			public TreeMatch(){;}
		}

		/// <summary>
		/// Result is the lowest case-insensitive position of strParam in this node's text or any
		/// descendant's text, or -1 when none contains it; on a tie the node nearer the top wins.
		/// </summary>
		private static TreeMatch GetBestBranchMatch(TreeNode root, string strParam, int iLevel)
		{
			TreeMatch retValue = new TreeMatch();
			retValue.node = root;
			retValue.iResult = retValue.node.Text.ToLower().IndexOf(strParam.ToLower());
			TreeMatch childResult = new TreeMatch();
			foreach (TreeNode node in root.Nodes)
			{
				childResult = GetBestBranchMatch(node, strParam, iLevel + 1);
				// A child replaces the current best only when it matches earlier in its text, or
				// when it matches and the current best does not.
				if (childResult.iResult >= 0 && childResult.iResult < retValue.iResult 
					|| (retValue.iResult < 0 && childResult.iResult >= 0))
					retValue = childResult;
			}
			return retValue;
		}

		public static void SelectBestTreeMatch(TreeView tree, string strParam)
		{
			if (tree.Nodes.Count == 0)
				return;
			TreeMatch bestMatch = new TreeMatch();
			bestMatch.node = tree.Nodes[0];
			// The starting value 1000 lets any real match found at a lower position win; a match
			// only at position 1000 or later is not selected.
			bestMatch.iResult = 1000;
			TreeMatch globalMatch = new TreeMatch();
			foreach (TreeNode node in tree.Nodes)
			{
				globalMatch = GetBestBranchMatch(node, strParam, 0);
				if ( globalMatch.iResult >= 0 && globalMatch.iResult < bestMatch.iResult
					|| (bestMatch.iResult < 0 && globalMatch.iResult >= 0))
					bestMatch = globalMatch;
			}
			// When nothing matches, the selection is left unchanged.
			if (bestMatch.iResult >= 0)
				tree.SelectedNode = bestMatch.node;
		}
	}
}
