/*
 * Deep-copies a tree node into a destination collection by recursion: the copy gets the source's
 * name, text, tag reference, image keys and back colour, and then copies of its children.
 */
using System.Windows.Forms;

namespace Comp
{
    public static class ClassTree
    {
        public static void CopyNode(TreeNode node, TreeNodeCollection dest)
        {
            TreeNode eNode = new TreeNode();
            eNode.Name = node.Name;
            eNode.Text = node.Text;
            eNode.Tag = node.Tag;
            eNode.ImageKey = node.ImageKey;
            eNode.SelectedImageKey = node.SelectedImageKey;
            eNode.BackColor = node.BackColor;
            dest.Add(eNode);

            foreach (TreeNode nodex in node.Nodes)
                ClassTree.CopyNode(nodex, eNode.Nodes);
        }
    }
}
