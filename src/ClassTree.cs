using System.Windows.Forms;
using Comp;

namespace Comp
{
    public static class ClassTree
    {
        /// <summary>
        /// Copies a node and all its children recursively into dest; Tag is shared by reference,
        /// not cloned.
        /// </summary>
        public static void CopyNode(TreeNode node, TreeNodeCollection dest)
        {
            TreeNode dest1 = new TreeNode();
            dest1.Name = node.Name;
            dest1.Text = node.Text;
            dest1.Tag = node.Tag;
            dest1.ImageKey = node.ImageKey;
            dest1.SelectedImageKey = node.SelectedImageKey;
            dest1.BackColor = node.BackColor;
            // The copy is added before its children so they are attached under a node already in
            // the target tree.
            dest.Add(dest1);

            foreach (TreeNode n in node.Nodes)
                ClassTree.CopyNode(n, dest1.Nodes);
        }
    }
}
