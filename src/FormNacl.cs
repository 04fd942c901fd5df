/*
 * Shows the documents of one kind, input or output, in the top grid and the lines of the current
 * document in the bottom grid. Load builds the columns, fills Docs through DB.DocsLoad and binds
 * it. Every change of the current document reloads Recs through DB.RecsLoad and rebinds the lower
 * grid. All toolbar actions work on Current and are enabled only while a document is current. The
 * static helpers take the grid or form as arguments and keep no state of this form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Журнал приходных или расходных накладных со строками выбранной накладной: удаление, просмотр,
    /// печать и экспорт в Excel. With canSelect it is also a picker: toolSelect returns the current
    /// document as SelectedDoc with OK.
    /// </summary>
    public class FormNacl : Form
    {
        ClassDB DB;
        ClassConfig Config;
        ClassDoc.enumKind Kind;
        /// <summary>
        /// Filled in place by DB.DocsLoad and bound once to gridDocs; later reloads refill the same
        /// object.
        /// </summary>
        BindingList<ClassDoc> Docs = new BindingList<ClassDoc>();
        /// <summary>
        /// A plain List gives the grid no change notice, so each reload is followed by rebinding
        /// gridRecs.
        /// </summary>
        List<ClassRec> Recs = new List<ClassRec>();
        private IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton toolSelect;
        private ToolStripButton toolDel;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolView;
        private ToolStripButton toolPrint;
        private ToolStripButton toolExport;
        private SplitContainer split;
        private DataGridView gridDocs;
        private DataGridView gridRecs;

        /// <summary>
        /// Выбранная накладная (режим выбора)
        /// </summary>
        public ClassDoc SelectedDoc { get; private set; }

        /// <summary>
        /// kind chooses the title, the third document column and the print and export classes;
        /// canSelect shows the pick button.
        /// </summary>
        public FormNacl(ClassDB db, ClassConfig config, ClassDoc.enumKind kind, bool canSelect)
        {
            InitializeComponent();
            DB = db;
            Config = config;
            Kind = kind;
            toolSelect.Visible = canSelect;
            Text = kind == ClassDoc.enumKind.Input ? "Приходные накладные" : "Расходные накладные";
            ClassKeyPressed.ControlForm(config, this);
        }

        private void FormNacl_Load(object sender, EventArgs e)
        {
            // Format "d" shows the date in the short date pattern.
            Col(gridDocs, "Data", "Дата", 80).DefaultCellStyle.Format = "d";
            Col(gridDocs, "DocN", "Номер", 80);
            if (Kind == ClassDoc.enumKind.Input) Col(gridDocs, "ProviderName", "Поставщик", 250);
            else Col(gridDocs, "VehicleName", "Объект ремонта", 250);
            Col(gridDocs, "Note", "Примечание", 300);
            RecColumns(gridRecs, true);
            // Docs is filled before binding, so the grid starts with all documents of this kind.
            DB.DocsLoad(Kind, Docs);
            gridDocs.DataSource = Docs;
            // Loads the lines and sets the buttons for the document that is current after binding.
            gridDocs_CurrentCellChanged(null, null);
        }

        /// <summary>
        /// Колонка таблицы, связанная со свойством prop
        /// </summary>
        internal static DataGridViewColumn Col(DataGridView grid, string prop, string text, int width)
        {
            // Only the columns added here appear, not one per property.
            grid.AutoGenerateColumns = false;
            grid.Columns.Add(prop, text);
            // The column is named after the property, so it can be looked up by that name.
            DataGridViewColumn c = grid.Columns[prop];
            c.DataPropertyName = prop;
            c.Width = width;
            return c;
        }

        /// <summary>
        /// Колонки строк накладной (с ценами) или акта (с неисправностью и мерами)
        /// </summary>
        internal static void RecColumns(DataGridView grid, bool prices)
        {
            // With prices the order is SN, CompName, PartNumber, Manufact, StoreName, sUnit, Num,
            // sPrice, sSumma (9 columns); without prices it is SN, CompName, PartNumber, sUnit,
            // Defect, ActionName, Num (7).
            Col(grid, "SN", "№ п/п", 40);
            Col(grid, "CompName", "Наименование запчасти", 220);
            Col(grid, "PartNumber", "Номер по каталогу", 100);
            if (prices)
            {
                Col(grid, "Manufact", "Производитель", 100);
                Col(grid, "StoreName", "Секция склада", 110);
            }
            Col(grid, "sUnit", "Ед. изм.", 50).DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            if (!prices)
            {
                // Clearing DataPropertyName leaves the Defect column unbound, so binding puts no
                // property value in its cells.
                Col(grid, "Defect", "Неисправность", 150).DataPropertyName = "";
                Col(grid, "ActionName", "Меры", 70);
            }
            Col(grid, "Num", "Кол-во", 50).DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            if (prices)
            {
                Col(grid, "sPrice", "Цена", 70).DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                Col(grid, "sSumma", "Сумма", 80).DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
        }

        /// <summary>
        /// Имя файла экспорта от пользователя или null
        /// </summary>
        internal static string AskFile(IWin32Window owner, string name)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.AddExtension = true;
            // With AddExtension, a name typed without extension, e.g. "Отчёт", becomes
            // "Отчёт.xls".
            dlg.DefaultExt = "xls";
            dlg.FileName = name;
            dlg.Filter = "XLS файлы (*.xls)|*.xls|Все файлы (*.*)|*.*";
            dlg.InitialDirectory = Application.StartupPath;
            dlg.Title = "Сохранить в файл";
            // Null on cancel; callers then return without exporting.
            if (dlg.ShowDialog(owner) != DialogResult.OK) return null;
            // Processes pending window messages, such as repainting the area the dialog covered,
            // before the caller starts its export.
            Application.DoEvents();
            return dlg.FileName;
        }

        /// <summary>
        /// A null done message keeps success silent, as delete, view and print do; a failure always
        /// shows fail with a warning icon.
        /// </summary>
        internal static void Result(bool ok, string caption, string done, string fail)
        {
            if (ok)
            {
                if (done != null) MessageBox.Show(done, caption, MessageBoxButtons.OK);
            }
            else MessageBox.Show(fail, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private ClassDoc Current
        {
            // The as cast yields null when there is no row.
            get { return gridDocs.CurrentRow == null ? null : gridDocs.CurrentRow.DataBoundItem as ClassDoc; }
        }

        private void gridDocs_CurrentCellChanged(object sender, EventArgs e)
        {
            ClassDoc doc = Current;
            // Recs is refilled for the current document, or emptied when there is none.
            if (doc != null) DB.RecsLoad(doc.ID, Recs); else Recs.Clear();
            // The grid ignores being given the same Recs object again; clearing the source first
            // makes it re-read the rows.
            gridRecs.DataSource = null;
            gridRecs.DataSource = Recs;
            // All five actions need a current document.
            toolSelect.Enabled = toolDel.Enabled = toolView.Enabled = toolPrint.Enabled = toolExport.Enabled = doc != null;
        }

        private void toolSelect_Click(object sender, EventArgs e)
        {
            SelectedDoc = Current;
            // Setting DialogResult closes the form when it is shown modally and returns OK to the
            // caller.
            DialogResult = DialogResult.OK;
        }

        private void toolDel_Click(object sender, EventArgs e)
        {
            // DocDel removes the lines and the document; the stock they moved stays as it is.
            if (MessageBox.Show("Удалить накладную № " + Current.DocN + "?\r\nОстатки на складе не изменятся.", "Удалить",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return;
            // Docs is reloaded even on failure, so the grid always matches the database.
            Result(DB.DocDel(Current.ID), "Удалить", null, "Сбой при удалении накладной");
            DB.DocsLoad(Kind, Docs);
            // After the reload a different row may be current, so its lines and the buttons are
            // refreshed.
            gridDocs_CurrentCellChanged(null, null);
        }

        private void toolView_Click(object sender, EventArgs e)
        {
            // ClassPrintNa serves input documents and ClassPrintNaR output ones; false is reported
            // as the printer being unavailable.
            bool ok = Kind == ClassDoc.enumKind.Input ? new ClassPrintNa(Config).Preview(Current, Recs) : new ClassPrintNaR(Config).Preview(Current, Recs);
            Result(ok, "Просмотр", null, "Принтер не доступен");
        }

        private void toolPrint_Click(object sender, EventArgs e)
        {
            bool ok = Kind == ClassDoc.enumKind.Input ? new ClassPrintNa(Config).Print(Current, Recs) : new ClassPrintNaR(Config).Print(Current, Recs);
            Result(ok, "Печать", null, "Принтер не доступен");
        }

        private void toolExport_Click(object sender, EventArgs e)
        {
            // Suggests "Накладная.xls"; a cancelled dialog ends the export.
            string file = AskFile(this, "Накладная.xls");
            if (file == null) return;
            ClassExcel Excel = new ClassExcel();
            // ExportNaP for input documents, ExportNaR otherwise.
            bool ok = Kind == ClassDoc.enumKind.Input ? Excel.ExportNaP(file, Current, Recs) : Excel.ExportNaR(file, Current, Recs);
            Result(ok, "Экспорт", "Накладная сохранена в файле", "Экспорт невозможен");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Панель инструментов и две таблицы (накладные сверху, строки снизу); общая для FormActs
        /// </summary>
        internal static void Build(Form form, ToolStrip toolStrip1, SplitContainer split, DataGridView gridDocs, DataGridView gridRecs)
        {
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.TabIndex = 0;
            // Only items already in the toolbar get text-only display, so callers must add their
            // buttons before calling Build.
            foreach (ToolStripItem item in toolStrip1.Items) item.DisplayStyle = ToolStripItemDisplayStyle.Text;
            foreach (DataGridView grid in new[] { gridDocs, gridRecs })
            {
                grid.AllowUserToAddRows = false;
                grid.AllowUserToDeleteRows = false;
                grid.AllowUserToResizeRows = false;
                grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                grid.Dock = DockStyle.Fill;
                grid.MultiSelect = false;
                grid.ReadOnly = true;
                grid.RowHeadersVisible = false;
                grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            }
            gridDocs.Name = "gridDocs";
            gridRecs.Name = "gridRecs";
            split.Dock = DockStyle.Fill;
            split.Name = "split";
            // Horizontal orientation stacks the panels, so Panel1, the documents, is on top.
            split.Orientation = Orientation.Horizontal;
            split.Panel1.Controls.Add(gridDocs);
            split.Panel2.Controls.Add(gridRecs);
            split.TabIndex = 1;
            form.AutoScaleDimensions = new SizeF(6F, 13F);
            form.AutoScaleMode = AutoScaleMode.Font;
            form.ClientSize = new Size(844, 500);
            // The split is sized within the 500-pixel client height before SplitterDistance, which
            // must fit in it, gives the documents the top 180 pixels.
            split.Size = new Size(844, 475);
            split.SplitterDistance = 180;
            // The fill-docked split is added before the toolbar, so the toolbar takes its top
            // strip first and the split fills the rest.
            form.Controls.Add(split);
            form.Controls.Add(toolStrip1);
            form.MinimizeBox = false;
            form.ShowIcon = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Creates the controls and adds the toolbar items, then hands the shared layout to Build;
        /// the current-cell handler is wired after Build.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
            this.toolSelect = new ToolStripButton();
            this.toolDel = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolView = new ToolStripButton();
            this.toolPrint = new ToolStripButton();
            this.toolExport = new ToolStripButton();
            this.split = new SplitContainer();
            this.gridDocs = new DataGridView();
            this.gridRecs = new DataGridView();
            this.toolStrip1.SuspendLayout();
            this.split.Panel1.SuspendLayout();
            this.split.Panel2.SuspendLayout();
            this.split.SuspendLayout();
            ((ISupportInitialize)(this.gridDocs)).BeginInit();
            ((ISupportInitialize)(this.gridRecs)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolSelect,
            this.toolDel,
            this.toolStripSeparator1,
            this.toolView,
            this.toolPrint,
            this.toolExport});
            this.toolSelect.Name = "toolSelect";
            this.toolSelect.Text = "Выбрать";
            this.toolSelect.Click += new EventHandler(this.toolSelect_Click);
            this.toolDel.Name = "toolDel";
            this.toolDel.Text = "Удалить";
            this.toolDel.Click += new EventHandler(this.toolDel_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolView.Name = "toolView";
            this.toolView.Text = "Просмотр";
            this.toolView.Click += new EventHandler(this.toolView_Click);
            this.toolPrint.Name = "toolPrint";
            this.toolPrint.Text = "Печать...";
            this.toolPrint.Click += new EventHandler(this.toolPrint_Click);
            this.toolExport.Name = "toolExport";
            this.toolExport.Text = "Экспорт в файл...";
            this.toolExport.Click += new EventHandler(this.toolExport_Click);
            Build(this, this.toolStrip1, this.split, this.gridDocs, this.gridRecs);
            this.gridDocs.CurrentCellChanged += new EventHandler(this.gridDocs_CurrentCellChanged);
            // 
            // FormNacl
            // 
            this.Name = "FormNacl";
            this.Load += new EventHandler(this.FormNacl_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.split.Panel1.ResumeLayout(false);
            this.split.Panel2.ResumeLayout(false);
            this.split.ResumeLayout(false);
            ((ISupportInitialize)(this.gridDocs)).EndInit();
            ((ISupportInitialize)(this.gridRecs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
