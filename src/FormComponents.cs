/*
 * Runs the parts catalogue window, where the user browses parts by category, adds, edits, moves,
 * deletes, searches, filters by manufacturer and exports them, and can hand one part back to the
 * calling form. Selecting a tree node sets GroupID and calls RefreshTable, which refills
 * _Components from DB and rebinds it to the grid. The grid's current-row changes then switch the
 * row buttons on or off. _Components is the single list shown in the grid and exported; several
 * handlers replace it with a new list object, so each one rebinds grid.DataSource after loading.
 * Load reads Owner.Name, so the window must be shown with an owner.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Comp
{
    public class FormComponents : Form
    {
        /// <summary>
        /// Data gateway behind every load, save, delete and count on this form; Config is passed on
        /// to the child edit window.
        /// </summary>
        ClassDB DB;
        ClassConfig Config;
        
        /// <summary>
        /// List currently bound to the grid; search and the subcategory refresh swap in a new
        /// instance, so code that holds on to it must reread the field.
        /// </summary>
        ClassList<ClassComponent> _Components;
        /// <summary>
        /// ID of the category in the tree; 0 when the selected node has no ClassGroup tag.
        /// </summary>
        int GroupID;
        /// <summary>
        /// Set only by toolSelect_Click just before the form closes with DialogResult.OK.
        /// </summary>
        ClassComponent _SelectedComponent;
        public ClassComponent SelectedComponent => _SelectedComponent;
        /// <summary>
        /// True when the owner is not the main form; toolSelect is never enabled while this is
        /// false.
        /// </summary>
        private bool FlagCanSelect;
        /// <summary>
        /// Manufacturer filter kept between toolFilter clicks; Manufact null means all
        /// manufacturers.
        /// </summary>
        private ClassFilter _Filter;

        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton toolSave;
        private ToolStripButton toolMove;
        private ToolStripButton toolDel;
        private ImageList imageList1;
        private ToolStripButton toolSelect;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel statusInfo2;
        private ToolStripStatusLabel statusCount2;
        private SplitContainer splitContainer1;
        private TreeView tree;
        private DataGridView grid;
        private ToolStripDropDownButton toolAdd;
        private ToolStripMenuItem toolAddNew;
        private ToolStripMenuItem toolAddOld;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem contextPlus;
        private ToolStripMenuItem contextMinus;
        private ToolStripStatusLabel statusInfo;
        private ToolStripStatusLabel statusCount;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripTextBox toolName;
        private ToolStripButton toolFind;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolFolder;
        private ToolStripButton toolFilter;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripLabel toolManufact;
        private ToolStripButton toolExport;
        private ToolStripSeparator toolStripSeparator4;
        private CheckBox cbGroupSub;
        private ToolTip toolTip1;

        /// <summary>
        /// InitializeComponent runs first so the controls exist before the form is handed to
        /// ClassKeyPressed.ControlForm and ClassUI.AdjustForm.
        /// </summary>
        public FormComponents(ClassDB objDB, ClassConfig objConfig)
        {
            InitializeComponent();
            DB = objDB;
            Config = objConfig;
            ClassKeyPressed.ControlForm(Config, this);
            _Components = new ClassList<ClassComponent>();
            GroupID = 0;
            _Filter = new ClassFilter();

            ClassUI.AdjustForm(this);
        }

        private void FormComponents_Load(object sender, EventArgs e)
        {
            toolName.ToolTipText = ("Введите наименование или артикул для поиска запчасти");
            // Any owner other than the form named FormMain turns on selection mode.
            if (Owner.Name != "FormMain") // Запущен из формы складов
            {
                FlagCanSelect = true;
            }
            toolFolder.Enabled = false;

            // Only the nine columns below are shown; each DataPropertyName must match a
            // ClassComponent property or that column stays empty.
            grid.AutoGenerateColumns = false;
            grid.RowHeadersVisible = false;
            grid.RowTemplate.Height = ClassConfig.glRowH;

            grid.Columns.Add("Name", "Наименование");
            grid.Columns.Add("Unit", "Ед. изм.");
            grid.Columns.Add("PartNumber", "Номер по каталогу");
            grid.Columns.Add("Manufact", "Производитель");
            grid.Columns.Add("VendorCode", "Артикул");
            DataGridViewImageColumn imgColumn = new DataGridViewImageColumn();
            imgColumn.Name = "Image";
            imgColumn.HeaderText = "Фото";
            // A null NullValue leaves rows without a photo blank instead of showing the default
            // missing-image icon.
            imgColumn.CellTemplate.Style.NullValue = null;
            grid.Columns.Add(imgColumn);
            grid.Columns.Add("Store", "Секция");
            grid.Columns.Add("MinQty", "Миним. запас");
            grid.Columns.Add("Description", "Описание");
            
            grid.Columns["Name"].Width = 160;
            grid.Columns["Unit"].Width = 40;
            grid.Columns["PartNumber"].Width = 110;
            grid.Columns["Manufact"].Width = 100;
            grid.Columns["VendorCode"].Width = 110;
            grid.Columns["Image"].Width = ClassConfig.glRowW;
            grid.Columns["Store"].Width = 90;
            grid.Columns["MinQty"].Width = 50;
            grid.Columns["Description"].Width = 180;

            grid.Columns["Name"].DataPropertyName = "Name";
            grid.Columns["Unit"].DataPropertyName = "sUnit";
            grid.Columns["PartNumber"].DataPropertyName = "PartNumber";
            grid.Columns["Manufact"].DataPropertyName = "ManufactName";
            grid.Columns["VendorCode"].DataPropertyName = "VendorCode";
            grid.Columns["Image"].DataPropertyName = "miniPhoto";
            grid.Columns["Store"].DataPropertyName = "StoreName";
            grid.Columns["MinQty"].DataPropertyName = "MinQty";
            grid.Columns["Description"].DataPropertyName = "Description";

            grid.Columns["Unit"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grid.Columns["MinQty"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            // Setting SelectedNode raises AfterSelect, which performs the first grid load for the
            // root category.
            tree.Nodes.Add(DB.Groups.Node);
            tree.SelectedNode = tree.Nodes[0];
            tree.Nodes[0].Expand();

            toolTip1.SetToolTip(cbGroupSub, "Отображать запчасти всех подкатегорий");
            // statusCount holds the whole catalogue's total, while statusCount2 holds the size of
            // the list in the grid.
            statusCount.Text = DB.ComponentsCount().ToString();
        }

        private void FormComponents_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A TreeNode can belong to only one TreeView, so the shared DB.Groups.Node root is
            // detached here for reuse by the next window.
            tree.Nodes.Clear();
        }

        private void contextPlus_Click(object sender, EventArgs e)
        {
            tree.ExpandAll();
        }

        private void contextMinus_Click(object sender, EventArgs e)
        {
            tree.CollapseAll();
            // The root is expanded again so the first level of categories stays visible.
            tree.Nodes[0].Expand();
        }

        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = tree.SelectedNode;
            if (node.Tag == null)
                GroupID = 0;
            else
                GroupID = ((ClassGroup)node.Tag).ID;

            // Row buttons start disabled; grid_CurrentCellChanged turns them back on once the
            // reloaded grid has a current row.
            toolSave.Enabled = false;
            toolMove.Enabled = false;
            toolDel.Enabled = false;
            toolSelect.Enabled = false;
            toolAddOld.Enabled = false;

            // Adding is disabled on nodes whose Name is one character long; on any other node
            // toolAddNew_Click casts the node's Tag to ClassGroup.
            if (node.Name.Length == 1)
                toolAdd.Enabled = false;
            else
                toolAdd.Enabled = true;

            RefreshTable();
        }

        private void grid_CurrentCellChanged(object sender, EventArgs e)
        {
            // Row actions go off when no row is current, e.g. once the last part of the list is
            // deleted or moved away.
            toolAddOld.Enabled = false;
            toolSave.Enabled = false;
            toolMove.Enabled = false;
            toolDel.Enabled = false;
            toolSelect.Enabled = false;
            // DataSource is null until the first load, so no row actions are possible before then.
            if (grid.DataSource == null) return;
            if (grid.CurrentRow == null) return;
            toolAddOld.Enabled = true;
            toolSave.Enabled = true;
            toolMove.Enabled = true;
            toolDel.Enabled = true;
            // Selecting a part is offered only in selection mode.
            if (FlagCanSelect) toolSelect.Enabled = true;
        }

        // Добавить
        private void toolAddNew_Click(object sender, EventArgs e)
        {
            ClassComponent obj = new ClassComponent();
            // The new part is placed in the category selected in the tree.
            obj.Group = ((ClassGroup)tree.SelectedNode.Tag).ID;
            Add(obj);
        }

        private void toolAddOld_Click(object sender, EventArgs e)
        {
            // The copy starts from the current row's part, and its ID is reset to 0 so it does not
            // carry the source part's ID.
            ClassComponent obj = new ClassComponent((ClassComponent)grid.CurrentRow.DataBoundItem);
            obj.ID = 0;
            Add(obj);
        }

        /// <summary>
        /// Opens the edit window modally; on Cancel nothing changes. On OK, only the selected
        /// category is reloaded, even when cbGroupSub is checked, and both counters are refreshed.
        /// </summary>
        private void Add(ClassComponent obj)
        {
            using (FormComponent frm = new FormComponent(DB, Config, obj, tree.SelectedNode.Text))
            {
                if (frm.ShowDialog(this) != DialogResult.OK) return;
            }
            // The reload uses GroupID, not the new part's Group, so a part saved into another
            // category does not appear in the grid.
            ClassFilter objFilter = new ClassFilter();
            objFilter.IsGroup = true;
            objFilter.GroupID = GroupID;

            _Components.Clear();
            DB.ComponentsLoad(objFilter, _Components);
            grid.DataSource = _Components;
            grid.Refresh();
            statusCount.Text = DB.ComponentsCount().ToString();
            statusCount2.Text = _Components.Count.ToString();
        }
        
        // Сохранить
        private void toolSave_Click(object sender, EventArgs e)
        {
            // The bound object itself goes to the edit window; after OK the grid is only
            // repainted, not reloaded.
            ClassComponent obj = (ClassComponent)grid.CurrentRow.DataBoundItem;
            using (FormComponent frm = new FormComponent(DB, Config, obj, tree.SelectedNode.Text))
            {
                if (frm.ShowDialog(this) != DialogResult.OK) return;
            }
            grid.Invalidate();
        }

        private void toolMove_Click(object sender, EventArgs e)
        {
            // Выбираем новую категорию
            int newID;
            // FormTree is given this form's tree to choose from; a SelectedID of 0 is treated as
            // no choice.
            using (FormTree frm = new FormTree(tree, "Выбор новой категории"))
            {
                frm.ShowDialog(this);
                if (frm.DialogResult != DialogResult.OK) return;
                newID = frm.SelectedID;
            }
            if (newID == 0) return;
            ClassComponent obj = (ClassComponent)grid.CurrentRow.DataBoundItem;
            // The group is changed on the bound object and saved; the list is then reloaded for
            // the current category, so the moved part drops out of the grid.
            obj.Group = newID;
            if (!DB.ComponentEdit(obj))
            {
                MessageBox.Show("Сбой при сохранении", "Сохранить", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ClassFilter objFilter = new ClassFilter();
            objFilter.IsGroup = true;
            objFilter.GroupID = GroupID;

            _Components.Clear();
            DB.ComponentsLoad(objFilter, _Components);
            grid.DataSource = _Components;
            grid.Refresh();
            statusCount2.Text = _Components.Count.ToString();
        }

        // Удалить
        private void toolDel_Click(object sender, EventArgs e)
        {
            // Checks run in a fixed order: stock on hand blocks deletion outright, document
            // records need an extra confirmation, and a final confirmation follows. Then document
            // records are deleted before the part itself.
            ClassComponent obj = (ClassComponent)grid.CurrentRow.DataBoundItem;
            // Проверяем наличие запчастей на складах
            BindingList<ClassComponentEx> objStocks = new BindingList<ClassComponentEx>();
            ClassFilter objFilter = new ClassFilter();
            objFilter.IsComp = true;
            objFilter.CompID = obj.ID;
            DB.StocksLoadByFilter(objFilter, objStocks);
            // Any stock row for this part ID refuses the delete.
            if (objStocks.Count > 0)
            {
                MessageBox.Show("Удалить запчасть имеющуюся в наличии на складе невозможно", "Удалить", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Проверяем наличие движений в документах
            List<ClassRec> lstRec = new List<ClassRec>();
            ClassFilterRec objFilterRec = new ClassFilterRec();
            objFilterRec.CompID = obj.ID;
            DB.RecsLoadByComponent(objFilterRec, lstRec);
            if (lstRec.Count > 0)
            {
                if (MessageBox.Show("Документы содержат записи об удаляемой запчасти\r\nПосле удаления запчасти записи будут недоступны\r\nРазрешить удаление записей?",
                    "Удалить", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return;
            }
            if (MessageBox.Show("Удалить запчасть без возможности восстановления?", "Удалить", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
            {
                return;
            }
            ClassFilterRec objFR = new ClassFilterRec();
            objFR.CompID = obj.ID;
            // Records are removed first; if this fails, the part is kept and the method stops.
            if (!DB.RecsDel(objFR))
            {
                MessageBox.Show("Сбой при удалении запчасти из документов", "Удалить", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!DB.ComponentDel(obj.ID))
            {
                MessageBox.Show("Сбой при удалении запчасти из справочника", "Удалить", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The part is removed from the bound list without a reload; if the list empties,
            // grid_CurrentCellChanged disables the row buttons.
            _Components.Remove(obj);
            statusCount.Text = DB.ComponentsCount().ToString();
            statusCount2.Text = _Components.Count.ToString();
        }

        // Найти
        private void toolFind_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only input is refused, but the untrimmed text is what gets sent
            // as CompName.
            if (toolName.Text.Trim() == "")
            {
                MessageBox.Show("Введите строку поиска", "Поиск", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            ClassFilter objFilter = new ClassFilter();
            objFilter.IsNameOrVendorCode = true;
            objFilter.CompName = toolName.Text;
            ClassList<ClassComponent> lst = new ClassList<ClassComponent>();
            // The search is not limited to any category; a failed or empty result leaves the
            // current list and grid untouched.
            if (!DB.ComponentsLoad(objFilter, lst))
            {
                MessageBox.Show("Сбой при поиске", "Поиск", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (lst.Count == 0) {
                MessageBox.Show("Нет запчастей соответствующих критерию поиска", "Поиск", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Found parts replace the grid list, and toolFolder is enabled so the user can jump to
            // a found part's category.
            _Components = lst;
            grid.DataSource = _Components;
            grid.Refresh();
            toolFolder.Enabled = true;
        }

        private void toolFolder_Click(object sender, EventArgs e)
        {
            // Selecting the found node raises AfterSelect, which reloads the grid with that
            // category's parts and ends the search view.
            int newID = ((ClassComponent)grid.CurrentRow.DataBoundItem).Group;
            TreeNode node = Find(tree.Nodes, newID);
            if (node == null) return;
            tree.SelectedNode = node;
            toolFolder.Enabled = false;
        }

        private void toolFilter_Click(object sender, EventArgs e)
        {
            using (FormManufact frm = new FormManufact(DB))
            {
                // Cancel resets the label and filter to all manufacturers but returns without
                // reloading the grid.
                if (frm.ShowDialog(this) != DialogResult.OK) {
                    toolManufact.Text = "<Все производители>";
                    _Filter.Manufact = null;
                    return;
                }
                toolManufact.Text = "<" + frm.SelectedManufact.Name + ">";
                _Filter.Manufact = frm.SelectedManufact;
            }
            // _Filter carries no group settings from this form, only Manufact.
            _Components.Clear();
            DB.ComponentsLoad(_Filter, _Components);
            grid.DataSource = _Components;
            grid.Refresh();
            statusCount2.Text = _Components.Count.ToString();
        }
        
        // Выбор
        private void toolSelect_Click(object sender, EventArgs e)
        {
            // The caller reads SelectedComponent after ShowDialog returns OK.
            _SelectedComponent = (ClassComponent)grid.CurrentRow.DataBoundItem;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Depth-first, pre-order search of the tree. A node without a Tag matches id 0, and a
        /// tagged node matches its ClassGroup.ID. For example, Find(tree.Nodes, 0) returns the
        /// first untagged node reached, checking each node before its children. It returns null
        /// when no node matches.
        /// </summary>
        TreeNode Find(TreeNodeCollection nodes, int id)
        {
            foreach(TreeNode node in nodes)
            {
                if (node.Tag != null)
                {
                    if (((ClassGroup)node.Tag).ID == id)
                        return node;
                }
                else
                    if (id == 0) return node;
                TreeNode found = Find(node.Nodes, id);
                if (found != null) return found;
            }
            return null;
        }

        private void toolExport_Click(object sender, EventArgs e)
        {
            // Exports whatever _Components holds at that moment, which may be a category, a search
            // result or a manufacturer filter.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.AddExtension = true;
            dlg.DefaultExt = "xls";
            dlg.FileName = "Справочник.xls";
            dlg.Filter = "XLS файлы (*.xls)|*.xls|Все файлы (*.*)|*.*";
            dlg.FilterIndex = 1;
            dlg.InitialDirectory = Application.StartupPath;
            dlg.Title = "Сохранить в файл";
            if (dlg.ShowDialog(this) == DialogResult.Cancel)
                return;
            if (dlg.FileName == null)
                return;
            // Lets pending window messages run, so the area under the closed dialog repaints
            // before the export starts.
            Application.DoEvents();
            ClassExcel excel = new ClassExcel();
            if (excel.ExportComps(dlg.FileName, _Components.ToList()))
                MessageBox.Show("Документ сохранен в файле", "Экспорт", MessageBoxButtons.OK);
            else
                MessageBox.Show("Экспорт невозможен", "Экспорт", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Always loads the selected category first. With cbGroupSub checked, it appends parts from
        /// child categories via ComponentsLoadByParent and sorts the combined list by Name. For
        /// example, group parts "B","A" plus a child's "C" show as A, B, C. The sorted list is a
        /// new ClassList that replaces the field.
        /// </summary>
        void RefreshTable()
        {
            ClassFilter objFilter = new ClassFilter();
            objFilter.IsGroup = true;
            objFilter.GroupID = GroupID;

            _Components.Clear();
            DB.ComponentsLoad(objFilter, _Components);
            if (cbGroupSub.Checked)
            {
                DB.ComponentsLoadByParent(GroupID, _Components);
                List<ClassComponent> list = _Components.OrderBy(x => x.Name).ToList();
                _Components = new ClassList<ClassComponent>(list);
            }
            grid.DataSource = _Components;
            grid.Refresh();
            statusCount2.Text = _Components.Count.ToString();
        }

        private void cbGroupSub_CheckedChanged(object sender, EventArgs e)
        {
            RefreshTable();
        }

        /// <summary>
        /// The components container owns imageList1, contextMenu and toolTip1, so disposing it
        /// releases them with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, status bar, split tree and grid layout, and wires every event
        /// handler used above; Load and FormClosed are hooked here as well.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormComponents));
            this.toolStrip1 = new ToolStrip();
            this.toolExport = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolAdd = new ToolStripDropDownButton();
            this.toolAddNew = new ToolStripMenuItem();
            this.toolAddOld = new ToolStripMenuItem();
            this.toolSave = new ToolStripButton();
            this.toolMove = new ToolStripButton();
            this.toolDel = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolName = new ToolStripTextBox();
            this.toolFind = new ToolStripButton();
            this.toolFolder = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.toolManufact = new ToolStripLabel();
            this.toolFilter = new ToolStripButton();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolSelect = new ToolStripButton();
            this.imageList1 = new ImageList(this.components);
            this.statusStrip1 = new StatusStrip();
            this.statusInfo = new ToolStripStatusLabel();
            this.statusCount = new ToolStripStatusLabel();
            this.statusInfo2 = new ToolStripStatusLabel();
            this.statusCount2 = new ToolStripStatusLabel();
            this.splitContainer1 = new SplitContainer();
            this.cbGroupSub = new CheckBox();
            this.tree = new TreeView();
            this.contextMenu = new ContextMenuStrip(this.components);
            this.contextPlus = new ToolStripMenuItem();
            this.contextMinus = new ToolStripMenuItem();
            this.grid = new DataGridView();
            this.toolTip1 = new ToolTip(this.components);
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenu.SuspendLayout();
            ((ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new Size(32, 32);
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolExport,
            this.toolStripSeparator1,
            this.toolAdd,
            this.toolSave,
            this.toolMove,
            this.toolDel,
            this.toolStripSeparator2,
            this.toolName,
            this.toolFind,
            this.toolFolder,
            this.toolStripSeparator3,
            this.toolManufact,
            this.toolFilter,
            this.toolStripSeparator4,
            this.toolSelect});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(878, 39);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolExport
            // 
            this.toolExport.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolExport.Image = ((Image)(resources.GetObject("toolExport.Image")));
            this.toolExport.ImageTransparentColor = Color.Magenta;
            this.toolExport.Name = "toolExport";
            this.toolExport.Size = new Size(36, 36);
            this.toolExport.Text = "Экспорт в файл...";
            this.toolExport.Click += new EventHandler(this.toolExport_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 39);
            // 
            // toolAdd
            // 
            this.toolAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolAdd.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolAddNew,
            this.toolAddOld});
            this.toolAdd.Image = ((Image)(resources.GetObject("toolAdd.Image")));
            this.toolAdd.ImageTransparentColor = Color.Magenta;
            this.toolAdd.Name = "toolAdd";
            this.toolAdd.Size = new Size(45, 36);
            this.toolAdd.Text = "Создать запчасть";
            // 
            // toolAddNew
            // 
            this.toolAddNew.Name = "toolAddNew";
            this.toolAddNew.Size = new Size(301, 22);
            this.toolAddNew.Text = "Создать новую запчасть...";
            this.toolAddNew.Click += new EventHandler(this.toolAddNew_Click);
            // 
            // toolAddOld
            // 
            this.toolAddOld.Name = "toolAddOld";
            this.toolAddOld.Size = new Size(301, 22);
            this.toolAddOld.Text = "Создать запчасть на основе выбранной...";
            this.toolAddOld.Click += new EventHandler(this.toolAddOld_Click);
            // 
            // toolSave
            // 
            this.toolSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolSave.Image = ((Image)(resources.GetObject("toolSave.Image")));
            this.toolSave.ImageTransparentColor = Color.Magenta;
            this.toolSave.Name = "toolSave";
            this.toolSave.Size = new Size(36, 36);
            this.toolSave.Text = "Сохранить изменения";
            this.toolSave.Click += new EventHandler(this.toolSave_Click);
            // 
            // toolMove
            // 
            this.toolMove.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolMove.Image = ((Image)(resources.GetObject("toolMove.Image")));
            this.toolMove.ImageTransparentColor = Color.Magenta;
            this.toolMove.Name = "toolMove";
            this.toolMove.Size = new Size(36, 36);
            this.toolMove.Text = "Переместить запчасть...";
            this.toolMove.Click += new EventHandler(this.toolMove_Click);
            // 
            // toolDel
            // 
            this.toolDel.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolDel.Image = ((Image)(resources.GetObject("toolDel.Image")));
            this.toolDel.ImageTransparentColor = Color.Magenta;
            this.toolDel.Name = "toolDel";
            this.toolDel.Size = new Size(36, 36);
            this.toolDel.Text = "Удалить запчасть";
            this.toolDel.Click += new EventHandler(this.toolDel_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(6, 39);
            // 
            // toolName
            // 
            this.toolName.AutoSize = false;
            this.toolName.Name = "toolName";
            this.toolName.Size = new Size(120, 23);
            // Mono lays the box out at its text box's preferred width, which is 0 there.
            this.toolName.TextBox.MinimumSize = new Size(120, 0);
            // 
            // toolFind
            // 
            this.toolFind.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolFind.Image = ((Image)(resources.GetObject("toolFind.Image")));
            this.toolFind.ImageTransparentColor = Color.Magenta;
            this.toolFind.Name = "toolFind";
            this.toolFind.Size = new Size(36, 36);
            this.toolFind.Text = "Поиск";
            this.toolFind.Click += new EventHandler(this.toolFind_Click);
            // 
            // toolFolder
            // 
            this.toolFolder.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolFolder.Image = ((Image)(resources.GetObject("toolFolder.Image")));
            this.toolFolder.ImageTransparentColor = Color.Magenta;
            this.toolFolder.Name = "toolFolder";
            this.toolFolder.Size = new Size(36, 36);
            this.toolFolder.Text = "Открыть категорию";
            this.toolFolder.Click += new EventHandler(this.toolFolder_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(6, 39);
            // 
            // toolManufact
            // 
            this.toolManufact.Name = "toolManufact";
            this.toolManufact.Size = new Size(129, 36);
            this.toolManufact.Text = "<Все производители>";
            // 
            // toolFilter
            // 
            this.toolFilter.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolFilter.Image = ((Image)(resources.GetObject("toolFilter.Image")));
            this.toolFilter.ImageTransparentColor = Color.Magenta;
            this.toolFilter.Name = "toolFilter";
            this.toolFilter.Size = new Size(36, 36);
            this.toolFilter.Text = "Фильтр выборки...";
            this.toolFilter.Click += new EventHandler(this.toolFilter_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(6, 39);
            // 
            // toolSelect
            // 
            this.toolSelect.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolSelect.Image = ((Image)(resources.GetObject("toolSelect.Image")));
            this.toolSelect.ImageTransparentColor = Color.Magenta;
            this.toolSelect.Name = "toolSelect";
            this.toolSelect.Size = new Size(36, 36);
            this.toolSelect.Text = "Выбрать запчасть";
            this.toolSelect.Click += new EventHandler(this.toolSelect_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "b");
            this.imageList1.Images.SetKeyName(1, "m");
            this.imageList1.Images.SetKeyName(2, "p");
            this.imageList1.Images.SetKeyName(3, "s");
            this.imageList1.Images.SetKeyName(4, "z");
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.statusInfo,
            this.statusCount,
            this.statusInfo2,
            this.statusCount2});
            this.statusStrip1.Location = new Point(0, 389);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(878, 24);
            this.statusStrip1.TabIndex = 10;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusInfo
            // 
            this.statusInfo.Name = "statusInfo";
            this.statusInfo.Size = new Size(151, 19);
            this.statusInfo.Text = "Запчастей в справочнике:";
            // 
            // statusCount
            // 
            this.statusCount.Name = "statusCount";
            this.statusCount.Size = new Size(13, 19);
            this.statusCount.Text = "0";
            // 
            // statusInfo2
            // 
            this.statusInfo2.BorderSides = ToolStripStatusLabelBorderSides.Left;
            this.statusInfo2.Name = "statusInfo2";
            this.statusInfo2.Size = new Size(241, 19);
            this.statusInfo2.Text = "Число запчастей в выбранной категории:";
            // 
            // statusCount2
            // 
            this.statusCount2.Name = "statusCount2";
            this.statusCount2.Size = new Size(13, 19);
            this.statusCount2.Text = "0";
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = BorderStyle.Fixed3D;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 39);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.cbGroupSub);
            this.splitContainer1.Panel1.Controls.Add(this.tree);
            this.splitContainer1.Panel2.Controls.Add(this.grid);
            this.splitContainer1.Size = new Size(878, 350);
            this.splitContainer1.SplitterDistance = 320;
            this.splitContainer1.SplitterWidth = 2;
            this.splitContainer1.TabIndex = 11;
            // 
            // cbGroupSub
            // 
            this.cbGroupSub.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.cbGroupSub.BackColor = Color.White;
            this.cbGroupSub.Image = ((Image)(resources.GetObject("cbGroupSub.Image")));
            this.cbGroupSub.ImageAlign = ContentAlignment.MiddleLeft;
            this.cbGroupSub.Location = new Point(259, 3);
            this.cbGroupSub.Name = "cbGroupSub";
            this.cbGroupSub.Size = new Size(36, 26);
            this.cbGroupSub.TabIndex = 9;
            this.cbGroupSub.UseVisualStyleBackColor = false;
            this.cbGroupSub.CheckedChanged += new EventHandler(this.cbGroupSub_CheckedChanged);
            // 
            // tree
            // 
            this.tree.ContextMenuStrip = this.contextMenu;
            this.tree.Dock = DockStyle.Fill;
            this.tree.HideSelection = false;
            this.tree.ImageIndex = 0;
            this.tree.ImageList = this.imageList1;
            this.tree.ItemHeight = 18;
            this.tree.Location = new Point(0, 0);
            this.tree.Name = "tree";
            this.tree.SelectedImageIndex = 0;
            this.tree.Size = new Size(316, 346);
            this.tree.TabIndex = 2;
            this.tree.AfterSelect += new TreeViewEventHandler(this.tree_AfterSelect);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new ToolStripItem[] {
            this.contextPlus,
            this.contextMinus});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.ShowImageMargin = false;
            this.contextMenu.Size = new Size(132, 48);
            // 
            // contextPlus
            // 
            this.contextPlus.Name = "contextPlus";
            this.contextPlus.Size = new Size(131, 22);
            this.contextPlus.Text = "Развернуть все";
            this.contextPlus.Click += new EventHandler(this.contextPlus_Click);
            // 
            // contextMinus
            // 
            this.contextMinus.Name = "contextMinus";
            this.contextMinus.Size = new Size(131, 22);
            this.contextMinus.Text = "Свернуть все";
            this.contextMinus.Click += new EventHandler(this.contextMinus_Click);
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.BorderStyle = BorderStyle.Fixed3D;
            this.grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Dock = DockStyle.Fill;
            this.grid.Location = new Point(0, 0);
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grid.Size = new Size(552, 346);
            this.grid.TabIndex = 1;
            this.grid.CurrentCellChanged += new EventHandler(this.grid_CurrentCellChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.ToolTipTitle = "Подсказка";
            // 
            // FormComponents
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(878, 413);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormComponents";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Справочник запчастей";
            this.Load += new EventHandler(this.FormComponents_Load);
            this.FormClosed += new FormClosedEventHandler(this.FormComponents_FormClosed);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.contextMenu.ResumeLayout(false);
            ((ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
