using System;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Объекты ремонта (the caption may be renamed by ClassU.ProductText). Only an object without
    /// nested objects is deleted, and the licence caps their number. Find selects the first object
    /// whose owner's phone contains the text asked for by FormVehicleFind.
    /// </summary>
    public class FormVehicles : FormTreeList
    {
        private ToolStripButton toolFind;

        public FormVehicles(ClassDB objDB, ClassConfig objConfig)
            : base(objDB, objDB.Vehicles.Node, "Объекты ремонта")
        {
            // FormMain renames the root of the ClassDB it had before start-up phase 3 replaced it.
            if (ClassU.Product) this.Text = DB.Vehicles.Node.Text = ClassU.ProductText;
            toolFind = new ToolStripButton("Найти...", null, new EventHandler(toolFind_Click), "toolFind");
            toolFind.ToolTipText = "Найти по номеру телефона владельца";
            toolStrip1.Items.Insert(2, toolFind);
        }

        public override string CantAdd()
        {
            if (DB.Vehicles.Count < ClassLic.MaxVehicles) return null;
            return "Лицензия " + ClassLic.LicName + " допускает не более " + ClassLic.MaxVehicles + " объектов ремонта";
        }

        public override TreeNode Insert(TreeNode parent)
        {
            ClassVehicle obj = new ClassVehicle();
            if (parent.Tag != null) obj.Parent = ((ClassVehicle)parent.Tag).ID;
            obj.ID = DB.VehicleAdd(obj);
            if (obj.ID == 0) return null;
            DB.Vehicles.Count++;
            return AddNode(parent, obj, obj.ID, obj.Name);
        }

        protected override bool Update(TreeNode node)
        {
            if (!DB.VehicleEdit((ClassVehicle)node.Tag)) return false;
            node.Text = ((ClassVehicle)node.Tag).Name;
            return true;
        }

        protected override bool Delete(TreeNode node)
        {
            if (!DB.VehicleDel(((ClassVehicle)node.Tag).ID)) return false;
            DB.Vehicles.Count--;
            return true;
        }

        /// <summary>
        /// The first node, depth first, whose owner's phone contains phone; null when none.
        /// </summary>
        public static TreeNode FindByPhone(TreeNodeCollection nodes, string phone)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag != null && ((ClassVehicle)node.Tag).Phone.Contains(phone)) return node;
                TreeNode found = FindByPhone(node.Nodes, phone);
                if (found != null) return found;
            }
            return null;
        }

        private void toolFind_Click(object sender, EventArgs e)
        {
            FormVehicleFind frm = new FormVehicleFind();
            if (frm.ShowDialog(this) != DialogResult.OK) return;
            TreeNode node = FindByPhone(tree.Nodes, frm.Phone);
            if (node != null)
                tree.SelectedNode = node;
            else
                MessageBox.Show("Объект ремонта не найден", "Найти", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
