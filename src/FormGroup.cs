using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Категории запчастей, editor and picker (FormVedNal). Only an empty category (no subcategories,
    /// no parts) is deleted. GroupAdd does not touch the tree, so the node is built here as GroupLoad
    /// builds it.
    /// </summary>
    public class FormGroup : FormTreeList
    {
        public ClassGroup SelectedGroup => (ClassGroup)Selected;

        public FormGroup(ClassDB objDB)
            : base(objDB, objDB.Groups.Node, "Категории запчастей")
        {
        }

        public override TreeNode Insert(TreeNode parent)
        {
            ClassGroup obj = new ClassGroup();
            if (parent.Tag != null) obj.Parent = ((ClassGroup)parent.Tag).ID;
            obj.ID = DB.GroupAdd(obj);
            if (obj.ID == 0) return null;
            DB.Groups.Count++;
            return AddNode(parent, obj, obj.ID, obj.Name);
        }

        protected override bool Update(TreeNode node)
        {
            if (!DB.GroupEdit((ClassGroup)node.Tag)) return false;
            node.Text = ((ClassGroup)node.Tag).Name;
            return true;
        }

        protected override bool Delete(TreeNode node)
        {
            if (!DB.GroupDel(((ClassGroup)node.Tag).ID)) return false;
            DB.Groups.Count--;
            return true;
        }

        public override string CantDelete(TreeNode node)
        {
            ClassFilter filter = new ClassFilter();
            filter.IsGroup = true;
            filter.GroupID = ((ClassGroup)node.Tag).ID;
            ClassList<ClassComponent> list = new ClassList<ClassComponent>();
            DB.ComponentsLoad(filter, list);
            return list.Count > 0 ? "В категории есть запчасти" : base.CantDelete(node);
        }
    }
}
