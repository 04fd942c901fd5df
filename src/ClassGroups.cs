using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Класс корневой рупы категорий на дереве
    /// </summary>
    public class ClassGroups
    {
        private TreeNode _Node;
        /// <summary>
        /// Узел дерева
        /// </summary>
        public TreeNode Node
        {
            get { return _Node; }
            set { _Node = value; }
        }

        private int _Count;
        /// <summary>
        /// Количество элементов
        /// </summary>
        public int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }
        /// <summary>
        /// Конструктор класса
        /// </summary>
        public ClassGroups()
        {
            // The root node uses "z" as its name and image key, so the tree's image list needs an
            // entry with key "z".
            _Node = new TreeNode();
            _Node.Name = "z";
            _Node.Text = "Категории запчастей";
            _Node.ImageKey = "z";
            _Node.SelectedImageKey = "z";
            // Count starts at zero and is only changed through the setter.
            _Count = 0;
        }
    }
}
