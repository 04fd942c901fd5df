/*
 * Shows the stock of parts held in warehouse sections as a grid. The list is narrowed by a section
 * tree, a category tree and a parameters tab, all of which write into one shared filter object.
 * Each section or category selection updates _Filter, clears the shared Stocks list, refills it
 * through DB.StocksLoadByFilter and recomputes the status-bar totals; Apply does the same from the
 * checkboxes. Selecting a grid row records it as the part to move and enables the toolbar. A move
 * asks for the quantity and the target section, checks capacity, calls DB.StockMove and reloads
 * with the same filter. When the owner is not the form named FormMain, the user can also pick a
 * row, and the form closes and exposes it through SelectedObj.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.ComponentModel;
using System.Drawing;

namespace Comp
{
    public partial class FormStock : Form
    {
        private ClassDB DB;             // ссылка на БД
        private ClassConfig Config;     // ссылка на конфигурацию
        /// <summary>
        /// The one list that every reload clears and refills in place, so the grid's DataSource and
        /// RefreshStatistic always read the same object.
        /// </summary>
        private ClassList<ClassComponentEx> Stocks;     // список 

        /// <summary>
        /// Set by grid_CurrentCellChanged from the current row; the move handlers and MoveComp read
        /// it without checking it again.
        /// </summary>
        private ClassComponentEx moveObj;       // перемещаемая запчасть
        /// <summary>
        /// Written by toolMoveAll_Click or toolMoveAny_Click just before MoveComp runs; MoveComp
        /// uses it both for the capacity check and for DB.StockMove.
        /// </summary>
        private int moveNum;                    // количество перемещаемых запчастей

        /// <summary>
        /// Stays null unless toolSelect_Click runs, so a caller reading SelectedObj after the form
        /// closes in any other way gets null.
        /// </summary>
        private ClassComponentEx _SelectedObj;  // выбранная запчасть

        /// <summary>
        /// True only when the owning form's Name is not "FormMain"; it gates whether the select
        /// button can ever become enabled.
        /// </summary>
        private bool FlagCanSelect;

        /// <summary>
        /// Shared by the trees, the parameters tab and the manufacturer controls. Each of them
        /// changes only its own fields, so criteria from earlier selections stay in force until
        /// they are changed.
        /// </summary>
        private ClassFilter _Filter;            // текущие критерии поиска

        private ToolStrip toolStrip1;
        private ToolStripButton toolSelect;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel statusInfo;
        private ToolStripStatusLabel statusCount;
        private SplitContainer splitContainer1;
        private DataGridView grid;
        private ToolStripStatusLabel statusInfo2;
        private ToolStripStatusLabel statusCount2;
        private ToolStripDropDownButton toolMove;
        private ToolStripMenuItem toolMoveAll;
        private ToolStripMenuItem toolMoveAny;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem contextPlus;
        private ToolStripMenuItem contextMinus;
        private ToolStripButton toolFind;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripStatusLabel statusInfo3;
        private ToolStripStatusLabel statusCount3;
        private ToolStripButton toolPhoto;
        private TabControl tabControl2;
        private TabPage tabPage2;
        private TreeView treeS;
        private TabPage tabPage3;
        private TreeView treeG;
        private TabPage tabParam;
        private ToolStripSeparator toolStripSeparator3;
        private CheckBox cbGroupSub;
        private GroupBox groupBox1;
        private CheckBox cbStoreSub;
        private TextBox txtGroup;
        private TextBox txtStore;
        private CheckBox cbGroup;
        private TextBox txtNumber;
        private CheckBox cbNumber;
        internal Button btnFilter;
        private TextBox txtName;
        private CheckBox cbName;
        private CheckBox cbStore;
        private ImageList imageList1;
        private GroupBox groupBox2;
        private TextBox txtManufact;
        private CheckBox cbManufact;
        private Button btnManufact;

        // ============================================================
        /// <summary>
        ///     Открытый конструктор формы
        /// </summary>
        /// <param name="objDB"></param>
        /// <param name="objConfig"></param>
        public FormStock(ClassDB objDB, ClassConfig objConfig)
        {
            //
            // Требуется для поддержки конструктора Windows Forms
            //
            InitializeComponent();
            DB = objDB;
            Config = objConfig;
            ClassKeyPressed.ControlForm(Config, this);

            Stocks = new ClassList<ClassComponentEx>();
            _Filter = new ClassFilter();
            // Starts in step with cbGroupSub, which the designer creates checked; tabParam_Enter
            // copies this value back into that checkbox.
            _Filter.GroupSubset = true;


            ClassUI.AdjustForm(this);
        }

        // ============================================================
        /// <summary>
        ///     Свойство - Выбранная запчасть
        /// </summary>
        public ClassComponentEx SelectedObj
        { get { return _SelectedObj; } }

        // ============================================================
        /// <summary>
        ///     Событие - При загрузке формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormStock_Load(object sender, EventArgs e)
        {
            Application.DoEvents();

            // Only a form named FormMain opens this as a plain browser; any other owner gets the
            // select action for picking a part.
            if (Owner.Name != "FormMain")
            {
                FlagCanSelect = true;
            }

            btnManufact.Enabled = false;

            // With auto-generation off, only the columns added below are shown, and each is bound
            // through its DataPropertyName to a property of ClassComponentEx.
            grid.AutoGenerateColumns = false;
            grid.RowHeadersVisible = false;
            grid.RowTemplate.Height = ClassConfig.glRowH;

            // описание столбцов
            grid.Columns.Add("Name", "Наименование запчасти");
            grid.Columns.Add("VendorCode", "Артикул");
            grid.Columns.Add("PartNumber", "Номер по каталогу");

            DataGridViewImageColumn imgColumn = new DataGridViewImageColumn();
            imgColumn.Name = "Image";
            imgColumn.HeaderText = "Фото";

            //чтоб не было артефактов, вовлекать картинку нужно так:
            imgColumn.CellTemplate.Style.NullValue = null;
            grid.Columns.Add(imgColumn);

            grid.Columns.Add("Manufact", "Производитель");
            grid.Columns.Add("Num", "Кол-во");
            grid.Columns.Add("Unit", "Ед. изм.");
            grid.Columns.Add("Price", "Цена закупки");
            grid.Columns.Add("Store", "Секция склада");

            // ширина
            grid.Columns["Name"].Width = 200;
            grid.Columns["VendorCode"].Width = 110;
            grid.Columns["PartNumber"].Width = 100;
            grid.Columns["Image"].Width = ClassConfig.glRowW;
            grid.Columns["Manufact"].Width = 100;
            grid.Columns["Num"].Width = 50;
            grid.Columns["Unit"].Width = 40;
            grid.Columns["Price"].Width = 60;
            grid.Columns["Store"].Width = 120;

            // привязываем свойства полям
            grid.Columns["Name"].DataPropertyName = "Name";
            grid.Columns["VendorCode"].DataPropertyName = "VendorCode";
            grid.Columns["PartNumber"].DataPropertyName = "PartNumber";
            grid.Columns["Image"].DataPropertyName = "miniPhoto";
            grid.Columns["Manufact"].DataPropertyName = "ManufactName";
            grid.Columns["Num"].DataPropertyName = "Num";
            grid.Columns["Unit"].DataPropertyName = "sUnit";
            grid.Columns["Price"].DataPropertyName = "sPrice";
            grid.Columns["Store"].DataPropertyName = "StoreName";

            // оформление
            grid.Columns["Num"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grid.Columns["Unit"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grid.Columns["Price"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            // The section tree shows the root node of a ClassStores built from DB.Stores, and the
            // category tree gets node copies from DB.Groups. Selecting each root raises
            // AfterSelect, which runs the first load of the grid.
            ClassStores storesCopy = new ClassStores(DB.Stores);
            treeS.Nodes.Add(storesCopy.Node);
            treeS.SelectedNode = treeS.Nodes[0];
            treeS.Nodes[0].Expand();

            ClassTree.CopyNode(DB.Groups.Node, treeG.Nodes);
            treeG.SelectedNode = treeG.Nodes[0];
            treeG.Nodes[0].Expand();
        }

        // ============================================================
        /// <summary>
        ///     Событие - при закрытии формы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormStock_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removes the tree nodes built in FormStock_Load when the form closes.
            treeS.Nodes.Clear();
            treeG.Nodes.Clear();
        }

        // ============================================================
        /// <summary>
        ///     Расширить все
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextPlus_Click(object sender, EventArgs e)
        {
            treeS.ExpandAll();
            treeG.ExpandAll();
        }

        // ============================================================
        /// <summary>
        ///     Сплющить все
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMinus_Click(object sender, EventArgs e)
        {
            treeS.CollapseAll();
            // Collapsing everything hides the top level as well, so each root is expanded again.
            // This relies on FormStock_Load having added at least one root to each tree.
            treeS.Nodes[0].Expand();
            treeG.CollapseAll();
            treeG.Nodes[0].Expand();
        }

        // ============================================================
        /// <summary>
        ///     Выбрана секция склада
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeS_AfterSelect(object sender,
            TreeViewEventArgs e)
        {
            TreeNode node = treeS.SelectedNode;
            // A node with a null Tag stands for all sections; any other node is expected to carry
            // a ClassStore in its Tag.
            if (node.Tag == null)
            {
                _Filter.StoreID = 0;                // все секции
            }
            else
            {
                _Filter.StoreID = ((ClassStore)node.Tag).ID;
            }
            txtStore.Text = node.Text;          // указать выбранную секцию
            // Clicking a section turns the section filter back on, even if it was unchecked on
            // the parameters tab. The root (StoreID 0) turns it off, so it lists every section.
            _Filter.IsStore = _Filter.StoreID != 0;             // фильтровать по секциям склада

            // Clear and reload keep the same Stocks object. Group, name, number and manufacturer
            // criteria set earlier still apply to this load.
            Stocks.Clear();
            DB.StocksLoadByFilter(_Filter, Stocks);

            grid.DataSource = Stocks;
            grid.Refresh();

            RefreshStatistic();
        }

        // ============================================================
        /// <summary>
        ///     Выбрана категория
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeG_AfterSelect(object sender,
            TreeViewEventArgs e)
        {
            TreeNode node = treeG.SelectedNode;
            // As in the section tree, a null Tag stands for every category, and other nodes carry
            // a ClassGroup.
            if (node.Tag == null)
            {
                _Filter.GroupID = 0;                // все группы
            }
            else
            {
                _Filter.GroupID = ((ClassGroup)node.Tag).ID;
            }
            txtGroup.Text = node.Text;          // указать выбранную категорию
            // Unlike the section tree, the category filter is set on even for the root, with
            // GroupID 0.
            _Filter.IsGroup = true;             // фильтровать по категориям

            Stocks.Clear();
            DB.StocksLoadByFilter(_Filter, Stocks);

            grid.DataSource = Stocks;
            grid.Refresh();

            RefreshStatistic();
        }

        // ============================================================
        /// <summary>
        ///     Выделение изменилось (кликнули по другой строке)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grid_CurrentCellChanged(object sender,
            EventArgs e)
        {
            // All three actions are disabled first, so they stay off whenever there is no bound
            // list or no current row.
            toolMove.Enabled = false;
            toolPhoto.Enabled = false;
            toolSelect.Enabled = false;

            if (grid.DataSource == null)
                return;

            if (grid.CurrentRow == null)
                return;

            toolMove.Enabled = true;
            toolPhoto.Enabled = true;

            if (FlagCanSelect)
            {
                toolSelect.Enabled = true;
            }

            // The current row's bound object becomes the part that the move actions act on.
            moveObj = (ClassComponentEx)grid.CurrentRow.DataBoundItem;
        }

        // ============================================================
        /// <summary>
        ///     Событие - Кнопка Найти запчасть
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolFind_Click(object sender, EventArgs e)
        {
            // выбрать запчасть
            FormComponents frm = new FormComponents(DB, Config);
            // The dialog only identifies a catalogue part; its stock is then looked up with a
            // separate filter, so the form's own _Filter is left unchanged.
            frm.ShowDialog(this);
            if (frm.SelectedComponent == null)
                return;

            ClassComponent sel = frm.SelectedComponent;

            // найти запчасти на складе
            BindingList<ClassComponentEx> list =
                new BindingList<ClassComponentEx>();

            ClassFilter tmpFilter = new ClassFilter();
            tmpFilter.IsComp = true;
            tmpFilter.CompID = sel.ID;
            // A false return is reported as a failed search, which is a different case from an
            // empty result.
            if (!DB.StocksLoadByFilter(tmpFilter, list))
            {
                MessageBox.Show("Сбой при поиске",
                    "Поиск", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            if (list.Count == 0)
            {
                MessageBox.Show("Запчасть отсутствует на складе",
                    "Поиск", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            // на складе есть запчасти
            int id;
            // The name is taken from the first result and used later to find the row in the grid,
            // since every result belongs to the same part.
            string name = list[0].Name;

            if (list.Count == 1)
            {
                // запчасть только одна

                // поиск в дереве нужной ветки
                id = list[0].Store.ID;
                // The section holding the single stock record is looked up in the section tree by
                // its ID.
                TreeNode node = Find(treeS.Nodes, id);
                if (node == null)
                    return;

                // переход на ветку
                treeS.SelectedNode = node;
                SelectRow(name);
                return;
            }

            // запчастей несколько
            FormWhere frmWhere = new FormWhere(list);
            if (frmWhere.ShowDialog(this) != DialogResult.OK)
                return;

            // поиск в дереве нужной ветки
            id = frmWhere.StoreID;
            TreeNode node2 = Find(treeS.Nodes, id);
            if (node2 == null)
                return;

            // переход на ветку
            treeS.SelectedNode = node2;
            SelectRow(name);
        }

        // ============================================================
        /// <summary>
        ///     Событие - Кнопка переместить все запчасти
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolMoveAll_Click(object sender, EventArgs e)
        {
            // Moves the whole quantity of the selected stock record.
            moveNum = moveObj.Num;          // все

            MoveComp();
        }

        // ============================================================
        /// <summary>
        ///     Событие - Кнопка переместить любое количество запчастей
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolMoveAny_Click(object sender, EventArgs e)
        {
            // FormCount receives the record and supplies the quantity to move; cancelling leaves
            // moveNum unchanged and does not move anything.
            FormCount frm = new FormCount(DB, moveObj);
            if (frm.ShowDialog(this) != DialogResult.OK)
                return;
            moveNum = frm.Num;              // указанное количество

            MoveComp();
        }

        // ============================================================
        /// <summary>
        ///     Переместить запчасть в выбранную секцию
        /// </summary>
        private void MoveComp()
        {
            FormStore frm = new FormStore(DB);
            // When the part has a priority section, that section is proposed in the dialog as the
            // default target. The ClassStore built here carries only an ID.
            if (moveObj.PrioritySection != 0)
            {
                ClassStore objStore = new ClassStore();
                objStore.ID = moveObj.PrioritySection;
                frm.SelectedStore = objStore;
            }
            if (frm.ShowDialog(this) != DialogResult.OK)
                return;

            int id = frm.SelectedStore.ID;

            // поверка выбранной секции склада
            if (id == moveObj.Store.ID)
            {
                MessageBox.Show(
                   "Выбранная секция склада совпадает с текущей",
                   "Перемещение",
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Information);
                return;
            }
            // проверка на объем выбранной секции
            if (frm.SelectedStore.Volume != 0 &&
                 DB.StockCount(id) + moveNum > frm.SelectedStore.Volume)
            {
                MessageBox.Show(
                   "Вместимости выбранной секции " +
                   "недостаточно для размещения запчастей",
                   "Перемещение",
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Information);
                return;
            }
            // перемещение
            if (!DB.StockMove(id, moveObj, moveNum))
            {
                MessageBox.Show("Сбой при перемещении",
                   "Переместить", MessageBoxButtons.OK,
                   MessageBoxIcon.Warning);
                return;
            }

            // обновим список записей с учетом изменений
            Stocks.Clear();
            DB.StocksLoadByFilter(_Filter, Stocks);

            grid.DataSource = Stocks;
            grid.Refresh();

            RefreshStatistic();
        }

        // ============================================================
        /// <summary>
        ///     Просмотр фото запчасти
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolPhoto_Click(object sender, EventArgs e)
        {
            // The toolbar enables this button only when there is a current row, so the cast reads
            // the part shown in the selected row.
            ClassComponentEx obj =
                (ClassComponentEx)grid.CurrentRow.DataBoundItem;
            FormPhoto frm = new FormPhoto(obj.Name, obj.Photo,
                false);
            frm.ShowDialog(this);
        }

        // ============================================================
        /// <summary>
        ///     Событие - Кнопка "Выбрать запчасть"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolSelect_Click(object sender, EventArgs e)
        {
            // Stores the current row for the SelectedObj property and closes the form; the owner
            // reads the property after the dialog returns.
            _SelectedObj =
                (ClassComponentEx)grid.CurrentRow.DataBoundItem;
            Close();
        }

        // ============================================================
        /// <summary>
        ///     Подсчет статистики по отображаемым запчастям
        /// </summary>
        private void RefreshStatistic()
        {
            // количество наименований
            statusCount.Text = Stocks.Count.ToString();

            // количество и сумма
            int sumCount = 0;
            float sumPrice = 0;
            for (int i = 0; i < Stocks.Count; i++)
            {
                sumCount += Stocks[i].Num;
                // Example: rows (Num 2, Price 10.5) and (Num 3, Price 4) give a unit count of 5
                // and a sum of 21 + 12 = 33.00.
                sumPrice += Stocks[i].Num * Stocks[i].Price;
            }

            statusCount2.Text = sumCount.ToString();
            statusCount3.Text = sumPrice.ToString("0.00");
        }

        // ============================================================
        /// <summary>
        ///     Поиск узла 
        /// </summary>
        /// <param name="id"></param>
        private TreeNode Find(TreeNodeCollection nodes, int id)
        {
            // проход по дочерним узлам на поиск ID
            foreach (TreeNode node in nodes)
            {
                // A node with a ClassStore tag matches on its ID, and the untagged root matches
                // only id 0. This cast assumes a node from the section tree.
                if (node.Tag != null)
                {
                    if (((ClassStore)node.Tag).ID == id)
                    {
                        return node;
                    }
                }
                else
                {
                    if (id == 0)
                        return node;
                }

                // Depth-first search: each node's subtree is searched before its next sibling, and
                // the first match found is returned.
                TreeNode found = Find(node.Nodes, id);
                if (found != null)
                    return found;
            }

            return null;
        }

        // ============================================================
        /// <summary>
        ///     Выделить в таблице запчасть с заданным именем
        /// </summary>
        /// <param name="compName"></param>
        private void SelectRow(string compName)
        {
            // Rows are matched by displayed name, and the first row with that name becomes the
            // current row, so select, move and photo act on it.
            for (int i = 0; i < grid.RowCount; i++)
            {
                // The comparison is exact and case-sensitive against the bound Name value.
                if (grid.Rows[i].Cells["Name"].Value.ToString() ==
                    compName)
                {
                    grid.CurrentCell = grid.Rows[i].Cells["Name"];
                    break;
                }
            }
        }

        // ============================================================
        /// <summary>
        ///     Событие - Применить
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFilter_Click(object sender,
            EventArgs e)
        {
            // Copies every checkbox into the filter. Section and category IDs keep the values from
            // the last tree selection, and Manufact is already set by the manufacturer controls.
            _Filter.IsStore = cbStore.Checked;
            _Filter.StoreSubset = cbStoreSub.Checked;
            _Filter.IsGroup = cbGroup.Checked;
            _Filter.GroupSubset = cbGroupSub.Checked;
            //=================
            _Filter.IsNameOrVendorCode = cbName.Checked;
            _Filter.CompName = txtName.Text;
            _Filter.IsNumber = cbNumber.Checked;
            _Filter.PartNumber = txtNumber.Text;

            // Unlike the tree handlers, the grid's DataSource is not assigned again here.
            Stocks.Clear();
            DB.StocksLoadByFilter(_Filter, Stocks);

            RefreshStatistic();
        }

        // ============================================================
        /// <summary>
        ///     Событие - При переходе на вкладку Параметры
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabParam_Enter(object sender, EventArgs e)
        {
            // Shows the flags as the tree handlers last left them; a tree click may have switched
            // IsStore or IsGroup since Apply was last pressed. The name and number checkboxes are
            // not copied back.
            cbStore.Checked = _Filter.IsStore;
            cbStoreSub.Checked = _Filter.StoreSubset;
            cbGroup.Checked = _Filter.IsGroup;
            cbGroupSub.Checked = _Filter.GroupSubset;
        }

        // ============================================================
        /// <summary>
        ///		Событие - При установке/снятии флажка фильтрации по производителю
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbManufact_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the box only enables the chooser; the filter gets a manufacturer only when
            // btnManufact_Click completes with OK.
            if (cbManufact.Checked)
            {
                btnManufact.Enabled = true;
            }
            else
            {
                // Unchecking restores the placeholder text and clears the manufacturer from the
                // filter at once, before Apply is pressed.
                txtManufact.Text = "<Все производители>";
                btnManufact.Enabled = false;

                _Filter.Manufact = null;
            }
        }

        // ============================================================
        /// <summary>
        ///		Событие - При нажатии кнопки выбора производителя
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnManufact_Click(object sender, EventArgs e)
        {
            FormManufact frm = new FormManufact(DB);

            // Cancelling clears any manufacturer chosen earlier as well, so the filter goes back
            // to all manufacturers.
            if (frm.ShowDialog(this) != DialogResult.OK)
            {
                txtManufact.Text = "<Все производители>";
                _Filter.Manufact = null;
                return;
            }

            //запомнили то что выбрали, меняем _Filter
            txtManufact.Text = frm.SelectedManufact.Name;
            // The chosen manufacturer object is kept in the filter and is used by the next load
            // from any tree selection, from Apply or after a move.
            _Filter.Manufact = frm.SelectedManufact;

        }
    }
}
