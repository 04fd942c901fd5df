using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Класс для работы с объектом ремонта.
	/// </summary>
	public class ClassVehicles
	{
		/// <summary>
		/// Свойства.
		/// </summary>
		private TreeNode _Node;
		private int _Count;

		/// <summary>
		/// Узел дерева для добавления дочерних объектов ремонта.
		/// </summary>
		public TreeNode Node
		{
			get { return _Node; }
			set { _Node = value; }
		}
		
		/// <summary>
		/// Количество объектов ремонта в дереве.
		/// </summary>
		public int Count
		{
			get { return _Count; }
			set { _Count = value; }
		}
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public ClassVehicles()
		{
			// The root node has the name and image key "z"; child nodes are added beneath it by
			// other code.
			_Node = new TreeNode();
			_Node.Name = "z";
			_Node.Text = "Объекты ремонта";
			_Node.ImageKey = "z";
			_Node.SelectedImageKey = "z";
			// Count is not updated by this class; callers keep it in step with the tree.
			_Count = 0;
		}
	}
}
