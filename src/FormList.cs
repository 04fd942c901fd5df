/*
 * Generic list editor set up by derived forms through the constructor, which passes the cached
 * list to show, three ClassDB delegates for add, edit and delete, and column name/header pairs.
 * Every database call goes through those delegates, and the form afterwards only moves or repaints
 * the grid. Edits come from grid cells, whose old value is caught at CellBeginEdit, or from the
 * PropertyGrid, which supplies its own old value; both paths meet in Save. Deletion passes three
 * gates in order: CantDelete, a confirmation, then the delete delegate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Body shared by the flat reference lists (units, currencies, manufacturers, providers,
    /// employees, defects): a toolbar, a grid bound to the list ClassDB caches and, for classes with
    /// property-grid attributes, a PropertyGrid for the current row. ClassDB's Add and Del keep the
    /// cached list, and so the grid, in step. Every change is saved at once and undone when the
    /// database refuses it.
    /// </summary>
    public class FormList<T> : Form where T : class, new()
    {
        protected ClassDB DB;
        private BindingList<T> List;
        /// <summary>
        /// A return of 0 is taken as failure by toolAdd_Click; any other value counts as success.
        /// </summary>
        private Func<T, int> AddObj;
        /// <summary>
        /// False means the database refused the change, and Save then rolls the property back.
        /// </summary>
        private Func<T, bool> EditObj;
        private Func<T, bool> DelObj;
        /// <summary>
        /// Cell value caught when a cell edit starts, compared and passed to Save when it ends.
        /// </summary>
        private object OldValue;
        /// <summary>
        /// Set only by toolSelect, which is shown when the list is opened from another form than
        /// FormMain.
        /// </summary>
        protected T Selected;
        private IContainer components;
        protected ToolStrip toolStrip1;
        private ToolStripButton toolAdd;
        private ToolStripButton toolDel;
        private ToolStripButton toolSelect;
        protected DataGridView grid;
        private PropertyGrid prop;

        /// <param name="columns">Pairs of property name and column header</param>
        protected FormList(ClassDB objDB, string caption, BindingList<T> list, Func<T, int> add, Func<T, bool> edit,
            Func<T, bool> del, bool withProps, params string[] columns)
        {
            InitializeComponent();
            DB = objDB;
            List = list;
            AddObj = add;
            EditObj = edit;
            DelObj = del;
            this.Text = caption;
            // Classes without property-grid attributes are edited in the grid's cells instead.
            prop.Visible = withProps;
            // With the PropertyGrid shown, cells are read-only, so every edit arrives through
            // prop_PropertyValueChanged.
            grid.ReadOnly = withProps;
            // The hidden PropertyGrid is 300 wide, so the window shrinks from 640 to 420.
            if (!withProps) this.ClientSize = new Size(420, 360);
            grid.AutoGenerateColumns = false;
            grid.RowHeadersVisible = false;
            grid.RowTemplate.Height = ClassConfig.glRowH;
            // Columns come in pairs, e.g. "Name","Наименование","FullName","Полное наименование"
            // gives two columns named after the properties.
            for (int i = 0; i < columns.Length; i += 2)
            {
                grid.Columns.Add(columns[i], columns[i + 1]);
                // Binding the column to its property is also what lets grid_CellEndEdit find the
                // PropertyDescriptor to roll back.
                grid.Columns[columns[i]].DataPropertyName = columns[i];
                grid.Columns[columns[i]].Width = 150;
            }
            grid.DataSource = list;
            ClassKeyPressed.ControlForm(FormMain.Conf, this);
        }

        /// <summary>
        /// Null when the grid has no rows.
        /// </summary>
        protected T Current => grid.CurrentRow == null ? null : (T)grid.CurrentRow.DataBoundItem;

        /// <summary>
        /// Why obj may not be deleted, or null.
        /// </summary>
        public virtual string CantDelete(T obj)
        {
            return null;
        }

        private void FormList_Load(object sender, EventArgs e)
        {
            // Picking is offered only when the owner form is not FormMain.
            toolSelect.Visible = Owner.Name != "FormMain";
            // Run once by hand to set the buttons and the PropertyGrid for the row that is current
            // on opening.
            grid_CurrentCellChanged(null, null);
        }

        private void grid_CurrentCellChanged(object sender, EventArgs e)
        {
            // Delete and Select both need a current row.
            toolDel.Enabled = toolSelect.Enabled = Current != null;
            prop.SelectedObject = Current;
        }

        private void toolAdd_Click(object sender, EventArgs e)
        {
            T obj = new T();
            if (AddObj(obj) == 0)
            {
                MessageBox.Show("Сбой при добавлении" + Environment.NewLine + "Возможно, в списке уже есть новая запись с теми же наименованием и обозначением",
                    "Добавить", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Relies on the add having put obj into List; its index there is its row index in the
            // bound grid.
            grid.CurrentCell = grid.Rows[List.IndexOf(obj)].Cells[0];
        }

        private void toolDel_Click(object sender, EventArgs e)
        {
            // A CantDelete reason is shown at once, without asking for confirmation.
            string err = CantDelete(Current);
            if (err == null)
            {
                if (MessageBox.Show("Удалить без возможности восстановления?" + Environment.NewLine + "Требуется подтверждение",
                    "Удалить", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                    return;
                // Del removes the row from the cached list only when the database deletes it.
                if (!DelObj(Current)) err = "Запись используется в других данных и не может быть удалена";
            }
            // Shows either CantDelete's reason or the refusal from DelObj.
            if (err != null) MessageBox.Show(err, "Удалить", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void toolSelect_Click(object sender, EventArgs e)
        {
            // Read back by derived forms, e.g. FormManufact.SelectedManufact.
            Selected = Current;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void grid_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            OldValue = grid.CurrentCell.Value;
        }

        private void grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // static Equals also handles null values; an edit that leaves "abc" as "abc" saves
            // nothing.
            if (!Equals(OldValue, grid.CurrentCell.Value))
                Save(Current, TypeDescriptor.GetProperties(typeof(T))[grid.Columns[e.ColumnIndex].DataPropertyName], OldValue);
        }

        private void prop_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The PropertyGrid reports the old value itself, so OldValue is not used here.
            Save(Current, e.ChangedItem.PropertyDescriptor, e.OldValue);
        }

        /// <summary>
        /// Saves obj after one of its properties changed; when the database refuses, the old value is
        /// put back so the cached list keeps matching the database.
        /// </summary>
        private void Save(T obj, PropertyDescriptor pd, object old)
        {
            if (!EditObj(obj))
            {
                // Writes the old value back through the same descriptor, and the PropertyGrid is
                // refreshed to show it.
                pd.SetValue(obj, old);
                prop.Refresh();
                MessageBox.Show("Сбой при сохранении", "Сохранить", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Repaints the row whether the value was saved or rolled back.
            grid.Refresh();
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
            grid = new DataGridView();
            prop = new PropertyGrid();
            toolStrip1.SuspendLayout();
            ((ISupportInitialize)grid).BeginInit();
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
            // grid
            // 
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.BackgroundColor = SystemColors.Window;
            grid.Dock = DockStyle.Fill;
            grid.MultiSelect = false;
            grid.Name = "grid";
            grid.TabIndex = 1;
            grid.CurrentCellChanged += new EventHandler(grid_CurrentCellChanged);
            grid.CellBeginEdit += new DataGridViewCellCancelEventHandler(grid_CellBeginEdit);
            grid.CellEndEdit += new DataGridViewCellEventHandler(grid_CellEndEdit);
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
            // FormList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(640, 400);
            this.Controls.Add(grid);
            this.Controls.Add(prop);
            this.Controls.Add(toolStrip1);
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(FormList_Load);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((ISupportInitialize)grid).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
