/*
 * Shows the users in DB.Users as a tree under a single root folder node. Through FormUser the
 * operator can add and edit users, through DB.UserDel delete them, and through FormAuth change the
 * authorization mode. Each user node holds its ClassUser in Tag, and the root's Tag is null.
 * tree_AfterSelect uses that difference to enable Add only on the root and Edit or Delete only on
 * a user node, and it never enables Delete for the default user. The status count is read back
 * from DB.Users.Count after loading, adding and deleting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
    public class FormUsers : Form
    {
        private ClassDB DB;
        private IContainer components;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel statusInfo;
        private ToolStripStatusLabel statusCount;
        private ToolStrip toolStrip1;
        private ToolStripButton toolAdd;
        private ToolStripButton toolEdit;
        private ToolStripButton toolDel;
        private TreeView tree;
        private ImageList imageList1;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolSet;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="objDB">Контроллер таблиц запчастей и пользователя</param>
        public FormUsers(ClassDB objDB)
        {
            InitializeComponent();
            DB = objDB;
            ClassKeyPressed.ControlForm(FormMain.Conf, this);
        }

        private void FormUsers_Load(object sender, EventArgs e)
        {
            tree.ShowNodeToolTips = true;
            TreeNode Folder0 = new TreeNode();
            // The root node is named "f", and its null Tag is what marks it as the folder in
            // tree_AfterSelect.
            Folder0.Name = "f";
            Folder0.Text = "Пользователи";
            Folder0.Tag = null;
            Folder0.ImageKey = "folder_user";
            Folder0.SelectedImageKey = "folder_user";
            tree.Nodes.Add(Folder0);
            for (int i = 0; i < DB.Users.Count; i++)
            {
                TreeNode fNode = new TreeNode();
                // A node's key is "u" plus the user ID, so a user with ID 7 is keyed "u7".
                fNode.Name = "u" + DB.Users.Items[i].ID.ToString();
                fNode.Text = DB.Users.Items[i].Name;
                fNode.Tag = DB.Users.Items[i];
                // Only the default account (ID 1) gets the distinct icon and tooltip.
                if (DB.Users.Items[i].IsDefault)
                {
                    fNode.ImageKey = "user_go";
                    fNode.SelectedImageKey = "user_go";
                    fNode.ToolTipText = "Пользователь по умолчанию";
                }
                else
                {
                    fNode.ImageKey = "user";
                    fNode.SelectedImageKey = "user";
                }
                tree.Nodes[0].Nodes.Add(fNode);
            }
            // Selecting the root raises AfterSelect, which puts the toolbar in its root state: Add
            // on, Edit and Delete off.
            tree.SelectedNode = tree.Nodes[0];
            tree.Nodes[0].Expand();
            statusCount.Text = DB.Users.Count.ToString();
        }

        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode fNode = tree.SelectedNode;
            // Only the root has a null Tag; every other node holds a ClassUser.
            if (fNode.Tag == null)
            {
                toolAdd.Enabled = true;
                toolEdit.Enabled = false;
                toolDel.Enabled = false;
                return;
            }
            toolAdd.Enabled = false;
            toolEdit.Enabled = true;
            if (((ClassUser)fNode.Tag).IsDefault)
                toolDel.Enabled = false;
            else
                toolDel.Enabled = true;
        }

        private void toolAdd_Click(object sender, EventArgs e)
        {
            ClassUser fUser = new ClassUser();
            fUser.Name = "Новый пользователь";
            fUser.Grants = 255;
            using (FormUser fForm = new FormUser(DB, fUser))
            {
                // The node is built from fUser after the dialog returns, so its key uses whatever
                // ID FormUser left in the object. The count comes from DB.Users rather than being
                // incremented here.
                if (fForm.ShowDialog(this) == DialogResult.OK)
                {
                    TreeNode fNode = new TreeNode();
                    fNode.Name = "u" + fUser.ID.ToString();
                    fNode.Text = fUser.Name;
                    fNode.Tag = fUser;
                    fNode.ImageKey = "user";
                    fNode.SelectedImageKey = "user";
                    tree.Nodes[0].Nodes.Add(fNode);
                    statusCount.Text = DB.Users.Count.ToString();
                }
            }
        }

        private void toolEdit_Click(object sender, EventArgs e)
        {
            TreeNode curNode = tree.SelectedNode;
            ClassUser fUser = (ClassUser)curNode.Tag;
            using (FormUser fForm = new FormUser(DB, fUser))
            {
                if (fForm.ShowDialog(this) == DialogResult.OK)
                {
                    // Only the caption is refreshed; the node's icon, tooltip and key stay as they
                    // were.
                    curNode.Text = fUser.Name;
                }
            }
        }

        private void toolDel_Click(object sender, EventArgs e)
        {
            ClassUser fUser = (ClassUser)tree.SelectedNode.Tag;
            // Any answer other than No goes ahead, which with Yes/No buttons means only Yes. No is
            // the default button, so pressing Enter cancels.
            if (MessageBox.Show("Удалить без возможности восстановления?" + Environment.NewLine + "Требуется подтверждение",
                "Удалить", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.No)
            {
                // The node is removed only when UserDel reports success; otherwise the tree and
                // the count stay unchanged and a warning is shown.
                if (DB.UserDel(fUser))
                {
                    tree.SelectedNode.Remove();
                    statusCount.Text = DB.Users.Count.ToString();
                }
                else MessageBox.Show("Операция не завершена", "Удалить", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Установка режима авторизации
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolSet_Click(object sender, EventArgs e)
        {
            using (FormAuth fForm = new FormAuth(DB))
            {
                // The auth dialog is disposed before the notice is shown, and the notice appears
                // only when that dialog ends with OK.
                if (fForm.ShowDialog(this) != DialogResult.OK)
                    return;
            }
            MessageBox.Show("Режим авторизации вступит в силу при следующем запуске программы", "Режим авторизации", MessageBoxButtons.OK, MessageBoxIcon.Information);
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormUsers));
            statusStrip1 = new StatusStrip();
            statusInfo = new ToolStripStatusLabel();
            statusCount = new ToolStripStatusLabel();
            toolStrip1 = new ToolStrip();
            toolAdd = new ToolStripButton();
            toolEdit = new ToolStripButton();
            toolDel = new ToolStripButton();
            tree = new TreeView();
            imageList1 = new ImageList(components);
            toolStripSeparator1 = new ToolStripSeparator();
            toolSet = new ToolStripButton();
            statusStrip1.SuspendLayout();
            toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new ToolStripItem[] { statusInfo, statusCount });
            statusStrip1.Location = new Point(0, 240);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(284, 22);
            statusStrip1.TabIndex = 10;
            statusStrip1.Text = "statusStrip1";
            // 
            // statusInfo
            // 
            statusInfo.Name = "statusInfo";
            statusInfo.Size = new Size(130, 17);
            statusInfo.Text = "Число пользователей:";
            // 
            // statusCount
            // 
            statusCount.Name = "statusCount";
            statusCount.Size = new Size(13, 17);
            statusCount.Text = "0";
            // 
            // toolStrip1
            // 
            toolStrip1.ImageScalingSize = new Size(32, 32);
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolAdd, toolEdit, toolDel, toolStripSeparator1, toolSet });
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(284, 39);
            toolStrip1.TabIndex = 11;
            toolStrip1.Text = "toolStrip1";
            // 
            // toolAdd
            // 
            toolAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolAdd.Image = (Image)resources.GetObject("toolAdd.Image");
            toolAdd.ImageTransparentColor = Color.Magenta;
            toolAdd.Name = "toolAdd";
            toolAdd.Size = new Size(36, 36);
            toolAdd.Text = "Добавить...";
            toolAdd.Click += new EventHandler(toolAdd_Click);
            // 
            // toolEdit
            // 
            toolEdit.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolEdit.Image = (Image)resources.GetObject("toolEdit.Image");
            toolEdit.ImageTransparentColor = Color.Magenta;
            toolEdit.Name = "toolEdit";
            toolEdit.Size = new Size(36, 36);
            toolEdit.Text = "Изменить...";
            toolEdit.Click += new EventHandler(toolEdit_Click);
            // 
            // toolDel
            // 
            toolDel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolDel.Image = (Image)resources.GetObject("toolDel.Image");
            toolDel.ImageTransparentColor = Color.Magenta;
            toolDel.Name = "toolDel";
            toolDel.Size = new Size(36, 36);
            toolDel.Text = "Удалить";
            toolDel.Click += new EventHandler(toolDel_Click);
            // 
            // tree
            // 
            tree.Dock = DockStyle.Fill;
            tree.HideSelection = false;
            tree.ImageIndex = 0;
            tree.ImageList = imageList1;
            tree.ItemHeight = 18;
            tree.Location = new Point(0, 39);
            tree.Name = "tree";
            tree.SelectedImageIndex = 0;
            tree.Size = new Size(284, 201);
            tree.TabIndex = 12;
            tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
            // 
            // imageList1
            // 
            imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "folder_user");
            imageList1.Images.SetKeyName(1, "user_go");
            imageList1.Images.SetKeyName(2, "user");
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 39);
            // 
            // toolSet
            // 
            toolSet.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolSet.Image = (Image)resources.GetObject("toolSet.Image");
            toolSet.ImageTransparentColor = Color.Magenta;
            toolSet.Name = "toolSet";
            toolSet.Size = new Size(36, 36);
            toolSet.Text = "Параметры авторизации...";
            toolSet.Click += new EventHandler(toolSet_Click);
            // 
            // FormUsers
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 262);
            this.Controls.Add(tree);
            this.Controls.Add(toolStrip1);
            this.Controls.Add(statusStrip1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUsers";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Пользователи";
            this.Load += new EventHandler(FormUsers_Load);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
