/*
 * Lists output documents in the upper grid and the lines of the current document in the lower one,
 * and previews, prints or exports the current document as an act. On load the documents are read,
 * each gets its repair object's parent name, and the grid is bound. Every change of the current
 * cell refills the single Recs list, and the three tool buttons use the current document with
 * whatever Recs holds. The buttons are disabled while no document is current.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Расходные накладные как акты о выявленных дефектах: объект ремонта с его родителем,
    /// сотрудник, строки с неисправностью и мерами; просмотр, печать и экспорт акта.
    /// </summary>
    public class FormActs : Form
    {
        ClassDB DB;
        ClassConfig Config;
        BindingList<ClassDoc> Docs = new BindingList<ClassDoc>();
        /// <summary>
        /// One list reused for every selected document; the lines grid is rebound after each
        /// refill.
        /// </summary>
        List<ClassRec> Recs = new List<ClassRec>();
        private IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton toolView;
        private ToolStripButton toolPrint;
        private ToolStripButton toolExport;
        private SplitContainer split;
        private DataGridView gridDocs;
        private DataGridView gridRecs;

        public FormActs(ClassDB db, ClassConfig config)
        {
            InitializeComponent();
            DB = db;
            Config = config;
            ClassKeyPressed.ControlForm(config, this);
        }

        private void FormActs_Load(object sender, EventArgs e)
        {
            FormNacl.Col(gridDocs, "Data", "Дата", 80).DefaultCellStyle.Format = "d";
            FormNacl.Col(gridDocs, "DocN", "Номер", 70);
            FormNacl.Col(gridDocs, "VehicleParentName", "Линия", 180);
            FormNacl.Col(gridDocs, "VehicleName", "Вид оборудования", 180);
            // The binding property is cleared, so the column is not bound to the document's Person
            // object; grid_CellFormatting supplies its text.
            FormNacl.Col(gridDocs, "Person", "Инициатор ремонта", 200).DataPropertyName = "";
            FormNacl.RecColumns(gridRecs, false);
            DB.DocsLoad(ClassDoc.enumKind.Output, Docs);
            // The act prints the name of the repair object's parent, as FormOutput fills it for the order.
            foreach (ClassDoc doc in Docs) doc.VehicleParentName = DB.VehicleLoadName(doc.Vehicle.Parent);
            gridDocs.DataSource = Docs;
            // Called once by hand so the lines grid and the button states match the first current
            // row, or show an empty list when there are no documents.
            gridDocs_CurrentCellChanged(null, null);
        }

        private ClassDoc Current
        {
            get { return gridDocs.CurrentRow == null ? null : gridDocs.CurrentRow.DataBoundItem as ClassDoc; }
        }

        private void gridDocs_CurrentCellChanged(object sender, EventArgs e)
        {
            ClassDoc doc = Current;
            if (doc != null) DB.RecsLoad(doc.ID, Recs); else Recs.Clear();
            // Setting the source to null first forces a rebind: the same List instance was
            // refilled, and a plain List raises no change events for the grid.
            gridRecs.DataSource = null;
            gridRecs.DataSource = Recs;
            toolView.Enabled = toolPrint.Enabled = toolExport.Enabled = doc != null;
        }

        /// <summary>
        /// Колонки без свойства: сотрудник документа и неисправность строки
        /// </summary>
        private void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            object obj = grid.Rows[e.RowIndex].DataBoundItem;
            // Both grids share this handler, and the column name decides the cast: a Person column
            // is expected only in the documents grid and a Defect column only in the lines grid.
            // The position and the FIO are joined by one space.
            if (grid.Columns[e.ColumnIndex].Name == "Person") e.Value = ((ClassDoc)obj).Person.Position + " " + ((ClassDoc)obj).Person.FIO;
            if (grid.Columns[e.ColumnIndex].Name == "Defect") e.Value = ((ClassRec)obj).Defect.Name;
        }

        private void toolView_Click(object sender, EventArgs e)
        {
            FormNacl.Result(new ClassPrintAct(Config).Preview(Current, Recs), "Просмотр", null, "Принтер не доступен");
        }

        private void toolPrint_Click(object sender, EventArgs e)
        {
            FormNacl.Result(new ClassPrintAct(Config).Print(Current, Recs), "Печать", null, "Принтер не доступен");
        }

        private void toolExport_Click(object sender, EventArgs e)
        {
            string file = FormNacl.AskFile(this, "Акт.xls");
            // A null file name ends the export with no message.
            if (file == null) return;
            FormNacl.Result(new ClassExcel().ExportAct(file, Current, Recs, Config.ActPartNum), "Экспорт", "Акт сохранен в файле", "Экспорт невозможен");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new ToolStrip();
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
            this.toolView,
            this.toolPrint,
            this.toolExport});
            this.toolView.Name = "toolView";
            this.toolView.Text = "Просмотр";
            this.toolView.Click += new EventHandler(this.toolView_Click);
            this.toolPrint.Name = "toolPrint";
            this.toolPrint.Text = "Печать...";
            this.toolPrint.Click += new EventHandler(this.toolPrint_Click);
            this.toolExport.Name = "toolExport";
            this.toolExport.Text = "Экспорт в файл...";
            this.toolExport.Click += new EventHandler(this.toolExport_Click);
            FormNacl.Build(this, this.toolStrip1, this.split, this.gridDocs, this.gridRecs);
            this.gridDocs.CurrentCellChanged += new EventHandler(this.gridDocs_CurrentCellChanged);
            this.gridDocs.CellFormatting += new DataGridViewCellFormattingEventHandler(this.grid_CellFormatting);
            this.gridRecs.CellFormatting += new DataGridViewCellFormattingEventHandler(this.grid_CellFormatting);
            // 
            // FormActs
            // 
            this.Name = "FormActs";
            this.Text = "Акты";
            this.Load += new EventHandler(this.FormActs_Load);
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
