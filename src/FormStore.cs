using System;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Структура склада, editor and picker (FormStock's move, FormVedNal). A SelectedStore set before
    /// the window opens (a stub carrying the ID) selects that section; OK returns the section of the
    /// tree. Only a section without subsections and without stock is deleted, and the licence caps
    /// the number of sections.
    /// </summary>
    public class FormStore : FormTreeList
    {
        public ClassStore SelectedStore
        {
            get { return (ClassStore)Selected; }
            set { Selected = value; }
        }

        public FormStore(ClassDB objDB)
            : base(objDB, objDB.Stores.Node, "Структура склада")
        {
            this.Load += new EventHandler(FormStore_Load);
        }

        private void FormStore_Load(object sender, EventArgs e)
        {
            // Runs after the base class has attached the tree. Nodes are named "s" + ID.
            if (SelectedStore == null) return;
            TreeNode[] found = tree.Nodes.Find("s" + SelectedStore.ID, true);
            if (found.Length > 0) tree.SelectedNode = found[0];
        }

        public override string CantAdd()
        {
            if (DB.Stores.Count < ClassLic.MaxStores) return null;
            return "Лицензия " + ClassLic.LicName + " допускает не более " + ClassLic.MaxStores + " секций склада";
        }

        public override TreeNode Insert(TreeNode parent)
        {
            ClassStore obj = new ClassStore();
            obj.Parent = ((ClassStore)parent.Tag).ID;
            obj.ID = DB.StoreAdd(obj);
            if (obj.ID == 0) return null;
            return DB.Stores.Add(parent, obj);
        }

        protected override bool Update(TreeNode node)
        {
            if (!DB.StoreEdit((ClassStore)node.Tag)) return false;
            DB.Stores.Edit(node, (ClassStore)node.Tag);
            return true;
        }

        protected override bool Delete(TreeNode node)
        {
            if (!DB.StoreDel(((ClassStore)node.Tag).ID)) return false;
            DB.Stores.Count--;
            return true;
        }

        public override string CantDelete(TreeNode node)
        {
            return DB.StockCount(((ClassStore)node.Tag).ID) > 0 ? "В секции есть запчасти" : base.CantDelete(node);
        }
    }
}
