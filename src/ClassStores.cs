using System.Windows.Forms;
using System.Drawing;

namespace Comp
{
	/// <summary>
	/// Класс для работы со складами.
	/// </summary>
	public class ClassStores
	{
		/// <summary>
		/// Свойства.
		/// </summary>
		private TreeNode _Node;
		private int _Count;

		/// <summary>
		/// Узел дерева.
		/// </summary>
		public TreeNode Node
		{
			get { return _Node; }
			set { _Node = value; }
		}

		/// <summary>
		/// Количество секций в дереве.
		/// </summary>
		public int Count
		{
			get { return _Count; }
			set { _Count = value; }
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		public ClassStores()
		{
			// Every instance starts with one root node named "s" holding a ClassStore with ID 0.
			CreateParent();
		}

		/// <summary>
		/// Конструктор: копирование.
		/// </summary>
		public ClassStores(ClassStores src)
		{
			CreateParent();
			// The copy shares Tag objects with the source, so editing a section through one tree
			// changes it in the other.
			foreach (TreeNode node in src.Node.Nodes)
			{
				CopyNode(node, _Node.Nodes);
			}
		}

		/// <summary>
		/// Создание родительского узла для дерева.
		/// </summary>
		private void CreateParent()
		{
			ClassStore root = new ClassStore();
			root.ID = 0;
			root.Name = "Склад";
			_Node = new TreeNode();
			_Node.Name = "s";
			Edit(_Node, root);
			// Count excludes the root; the copy constructor counts the copied nodes.
			_Count = 0;
		}

        /// <summary>
        /// Добавление узла в дерево.
        /// </summary>
        public TreeNode Add(TreeNode parentNode, ClassStore obj)
        {
            TreeNode node = new TreeNode();
            // The node name is "s" plus the ID, so lookups by key depend on the ID being set
            // before adding.
            node.Name = "s" + obj.ID.ToString();
            Edit(node, obj);
            parentNode.Nodes.Add(node);
            _Count++;
            return node;
        }

        /// <summary>
        /// Редактирование узла в дереве.
        /// </summary>
        public void Edit(TreeNode node, ClassStore obj)
        {
            node.Text = obj.Name;
            // The description is appended only when the global option is on and it is not empty.
            if (ClassConfig.glStoreEx && obj.Description != "") node.Text += " - [" + obj.Description + "]";
            node.Tag = obj;
            node.ImageKey = "s";
            node.SelectedImageKey = "s";
            node.BackColor = Color.Empty;
            if (obj.Full) node.BackColor = Color.LightPink;
            // Checked after Full, so a blocked full section shows gray.
            if (obj.Block) node.BackColor = Color.LightGray;
        }

		/// <summary>
		/// Копирование узла дерева.
		/// </summary>
		private void CopyNode(TreeNode node, TreeNodeCollection dest)
		{
			TreeNode eNode = new TreeNode();
			eNode.Name = node.Name;
			eNode.Text = node.Text;
			eNode.Tag = node.Tag;
			eNode.ImageKey = node.ImageKey;
			eNode.SelectedImageKey = node.SelectedImageKey;
			eNode.BackColor = node.BackColor;
			dest.Add(eNode);
			_Count++;
			foreach (TreeNode nodex in node.Nodes)
			{
				CopyNode(nodex, eNode.Nodes);
			}
		}
	}
}
