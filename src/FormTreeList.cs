using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Body shared by the tree lists (part categories, warehouse sections, repair objects). The root
    /// node that ClassDB caches is attached to the tree on load and detached on close, so changes
    /// made here are the cache's. A PropertyGrid edits the selected node's object; every change is
    /// saved at once and undone when the database refuses it. Opened from another form than
    /// FormMain it is also a picker: OK comes only with a node's object chosen by toolSelect.
    /// </summary>
    public abstract class FormTreeList : Form
    {
        protected ClassDB DB;
        private TreeNode Root;
        protected object Selected;
        private IContainer components;
        protected ToolStrip toolStrip1;
        private ToolStripButton toolAdd;
        private ToolStripButton toolDel;
        private ToolStripButton toolSelect;
        protected TreeView tree;
        private PropertyGrid prop;

        protected FormTreeList(ClassDB objDB, TreeNode root, string caption)
        {
            InitializeComponent();
            DB = objDB;
            Root = root;
            this.Text = caption;
            ClassKeyPressed.ControlForm(FormMain.Conf, this);
        }

        /// <summary>
        /// Adds a new child of parent to the database and to the cached tree; null on failure.
        /// </summary>
        public abstract TreeNode Insert(TreeNode parent);

        /// <summary>
        /// Saves the node's object and, when saved, refreshes the node.
        /// </summary>
        protected abstract bool Update(TreeNode node);

        /// <summary>
        /// Deletes the node's object from the database and counts it out of the cache.
        /// </summary>
        protected abstract bool Delete(TreeNode node);

        /// <summary>
        /// Why no node may be added now (licence limit), or null.
        /// </summary>
        public virtual string CantAdd()
        {
            return null;
        }

        /// <summary>
        /// Why the node may not be deleted, or null. ClassDB deletes only the row itself.
        /// </summary>
        public virtual string CantDelete(TreeNode node)
        {
            return node.Nodes.Count > 0 ? "Сначала удалите вложенные элементы" : null;
        }

        /// <summary>
        /// Builds a child node the way GroupLoad and VehicleLoad do.
        /// </summary>
        protected static TreeNode AddNode(TreeNode parent, object obj, int id, string text)
        {
            TreeNode node = parent.Nodes.Add("z" + id, text, "z", "z");
            node.Tag = obj;
            return node;
        }

        private void FormTreeList_Load(object sender, EventArgs e)
        {
            toolSelect.Visible = Owner.Name != "FormMain";
            tree.Nodes.Add(Root);
            tree.SelectedNode = Root;
            Root.Expand();
        }

        private void FormTreeList_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The cached root can belong to one TreeView only, so it is detached for the next window.
            tree.Nodes.Clear();
        }

        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            bool isRoot = e.Node.Parent == null;
            toolDel.Enabled = !isRoot;
            toolSelect.Enabled = e.Node.Tag != null;
            // The root's object (the store root's "Склад") is not a row and is not edited.
            prop.SelectedObject = isRoot ? null : e.Node.Tag;
        }

        private void toolAdd_Click(object sender, EventArgs e)
        {
            string err = CantAdd();
            TreeNode node = err == null ? Insert(tree.SelectedNode) : null;
            if (node != null)
                tree.SelectedNode = node;
            else
                MessageBox.Show(err ?? "Сбой при добавлении", "Добавить", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void toolDel_Click(object sender, EventArgs e)
        {
            TreeNode node = tree.SelectedNode;
            string err = CantDelete(node);
            if (err == null)
            {
                if (MessageBox.Show("Удалить без возможности восстановления?" + Environment.NewLine + "Требуется подтверждение",
                    "Удалить", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
                if (Delete(node)) node.Remove(); else err = "Операция не завершена";
            }
            if (err != null) MessageBox.Show(err, "Удалить", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void toolSelect_Click(object sender, EventArgs e)
        {
            Selected = tree.SelectedNode.Tag;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void prop_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (Update(tree.SelectedNode)) return;
            // Put the old value back so the cached tree keeps matching the database.
            e.ChangedItem.PropertyDescriptor.SetValue(prop.SelectedObject, e.OldValue);
            prop.Refresh();
            MessageBox.Show("Сбой при сохранении", "Сохранить", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            toolStrip1 = new ToolStrip();
            toolAdd = new ToolStripButton();
            toolDel = new ToolStripButton();
            toolSelect = new ToolStripButton();
            tree = new TreeView();
            prop = new PropertyGrid();
            toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolAdd, toolDel, toolSelect });
            toolStrip1.Name = "toolStrip1";
            toolStrip1.TabIndex = 0;
            // 
            // toolAdd
            // 
            toolAdd.Name = "toolAdd";
            toolAdd.Text = "Добавить";
            toolAdd.ToolTipText = "Добавить вложенный элемент";
            toolAdd.Click += new EventHandler(toolAdd_Click);
            // 
            // toolDel
            // 
            toolDel.Name = "toolDel";
            toolDel.Text = "Удалить";
            toolDel.Click += new EventHandler(toolDel_Click);
            // 
            // toolSelect
            // 
            toolSelect.Alignment = ToolStripItemAlignment.Right;
            toolSelect.Name = "toolSelect";
            toolSelect.Text = "Выбрать";
            toolSelect.Click += new EventHandler(toolSelect_Click);
            // 
            // tree
            // 
            tree.Dock = DockStyle.Fill;
            tree.HideSelection = false;
            tree.Name = "tree";
            tree.TabIndex = 1;
            tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
            // 
            // prop
            // 
            prop.Dock = DockStyle.Right;
            prop.Name = "prop";
            prop.ToolbarVisible = false;
            prop.Width = 300;
            prop.TabIndex = 2;
            prop.PropertyValueChanged += new PropertyValueChangedEventHandler(prop_PropertyValueChanged);
            // 
            // FormTreeList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(640, 420);
            this.Controls.Add(tree);
            this.Controls.Add(prop);
            this.Controls.Add(toolStrip1);
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(FormTreeList_Load);
            this.FormClosed += new FormClosedEventHandler(FormTreeList_FormClosed);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
