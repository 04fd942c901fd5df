/*
 * A modal picker over a copy of the caller's category tree, shown fully expanded. Picking any node
 * enables toolSelect, which stores that node's ID and closes with OK. The caller reads SelectedID
 * only after an OK result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Chooses a category from a copy of the caller's tree (a TreeNode lives in one TreeView only).
    /// SelectedID is 0 for the root, which has no ClassGroup.
    /// </summary>
    public class FormTree : Form
    {
        private int _SelectedID;
        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton toolSelect;
        private TreeView treeCopy;

        public int SelectedID => _SelectedID;

        public FormTree(TreeView tree, string caption)
        {
            InitializeComponent();
            this.Text = caption;
            treeCopy.ImageList = tree.ImageList;
            foreach (TreeNode node in tree.Nodes)
                ClassTree.CopyNode(node, treeCopy.Nodes);
            treeCopy.ExpandAll();
            ClassKeyPressed.ControlForm(FormMain.Conf, this);
        }

        private void treeCopy_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Nothing disables the button again, and toolSelect_Click relies on SelectedNode being
            // set once the button is enabled.
            toolSelect.Enabled = true;
        }

        private void toolSelect_Click(object sender, EventArgs e)
        {
            TreeNode node = treeCopy.SelectedNode;
            // A node without a tag gives 0. A tagged node must carry a ClassGroup, or the cast
            // throws.
            _SelectedID = node.Tag == null ? 0 : ((ClassGroup)node.Tag).ID;
            this.DialogResult = DialogResult.OK;
            this.Close();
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
            toolSelect = new ToolStripButton();
            treeCopy = new TreeView();
            toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolSelect });
            toolStrip1.Name = "toolStrip1";
            toolStrip1.TabIndex = 0;
            // 
            // toolSelect
            // 
            toolSelect.Enabled = false;
            toolSelect.Name = "toolSelect";
            toolSelect.Text = "Выбрать";
            toolSelect.Click += new EventHandler(toolSelect_Click);
            // 
            // treeCopy
            // 
            treeCopy.Dock = DockStyle.Fill;
            treeCopy.HideSelection = false;
            treeCopy.Name = "treeCopy";
            treeCopy.TabIndex = 1;
            treeCopy.AfterSelect += new TreeViewEventHandler(treeCopy_AfterSelect);
            // 
            // FormTree
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(320, 400);
            this.Controls.Add(treeCopy);
            this.Controls.Add(toolStrip1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTree";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
