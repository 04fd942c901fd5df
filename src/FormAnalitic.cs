using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Period reports on one selected object: the supply nomenclature of a provider
    /// (Nomenclatura), the parts written off to a repair object and its sub-objects (PartsToAuto,
    /// also exported to Excel) and the price dynamics of a part (Dynamic).
    /// </summary>
    public class FormAnalitic : Form
    {
        public enum enumKind { Nomenclatura, PartsToAuto, Dynamic }

        private enumKind Kind;
        private ClassDB DB;
        private ClassConfig Config;
        private ClassComponent objComp;

        private IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton toolView;
        private ToolStripButton toolPrint;
        private ToolStripButton toolExport;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private DateTimePicker dtBegin;
        private DateTimePicker dtEnd;
        private GroupBox groupBox2;
        private ComboBox cbProvider;
        private TreeView tree;
        private TextBox txtObject;
        private Button btnSelect;

        public FormAnalitic(enumKind kind, ClassDB db, ClassConfig config)
        {
            InitializeComponent();

            Kind = kind;
            DB = db;
            Config = config;
            Text = new string[] { "Номенклатура поставок", "Списание запчастей", "Динамика цен" }[(int)kind];
            groupBox2.Text = new string[] { "Поставщик", "Объект ремонта", "Запчасть" }[(int)kind];
            cbProvider.Visible = kind == enumKind.Nomenclatura;
            tree.Visible = toolExport.Visible = kind == enumKind.PartsToAuto;
            txtObject.Visible = btnSelect.Visible = kind == enumKind.Dynamic;
            if (kind == enumKind.Nomenclatura) cbProvider.DataSource = DB.Providers;
            if (kind == enumKind.PartsToAuto)
            {
                // A TreeNode lives in one TreeView only, so the shared tree is copied.
                ClassTree.CopyNode(DB.Vehicles.Node, tree.Nodes);
                tree.Nodes[0].Expand();
                Height += 150;
            }
            ClassKeyPressed.ControlForm(FormMain.Conf, this);
        }

        private void FormAnalitic_Load(object sender, EventArgs e)
        {
            Selection_Changed(null, null);
        }

        /// <summary>
        /// The reports need a provider, a repair object (the root has no Tag) or a part.
        /// </summary>
        private void Selection_Changed(object sender, EventArgs e)
        {
            bool b = (Kind == enumKind.Nomenclatura && cbProvider.SelectedItem != null)
                || (Kind == enumKind.PartsToAuto && tree.SelectedNode != null && tree.SelectedNode.Tag != null)
                || (Kind == enumKind.Dynamic && objComp != null);
            toolView.Enabled = b;
            toolPrint.Enabled = b;
            toolExport.Enabled = b;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            FormComponents f = new FormComponents(DB, Config);
            if (f.ShowDialog(this) != DialogResult.OK) return;
            if (f.SelectedComponent == null) return;
            objComp = f.SelectedComponent;
            txtObject.Text = objComp.Name;
            Selection_Changed(null, null);
        }

        /// <summary>
        /// Loads the records of the period for the kind and previews or prints them.
        /// </summary>
        private void Report(bool print)
        {
            List<ClassRec> Recs = new List<ClassRec>();
            string sPeriod = "Период с " + dtBegin.Value.ToString("dd.MM.yyyy") + " по " + dtEnd.Value.ToString("dd.MM.yyyy");
            bool Res = false;
            switch (Kind)
            {
                case enumKind.Nomenclatura:
                    ClassProvider objProvider = (ClassProvider)cbProvider.SelectedItem;
                    DB.RecsLoadByProvider(objProvider.ID, dtBegin.Value, dtEnd.Value, Recs);
                    ClassPrintNo No = new ClassPrintNo(Config);
                    Res = print ? No.Print(sPeriod, objProvider.Name, Recs) : No.Preview(sPeriod, objProvider.Name, Recs);
                    break;
                case enumKind.PartsToAuto:
                    ClassFilterRec Filter = LoadSpis(Recs);
                    ClassPrintSpP SpP = new ClassPrintSpP(Config);
                    Res = print ? SpP.Print(Filter, Recs) : SpP.Preview(Filter, Recs);
                    break;
                case enumKind.Dynamic:
                    ClassFilterRec f = new ClassFilterRec { CompID = objComp.ID, IsPeriod = true, DTBegin = dtBegin.Value, DTEnd = dtEnd.Value };
                    DB.RecsLoadByComponent(f, Recs);
                    ClassPrintDy Dy = new ClassPrintDy(Config);
                    Res = print ? Dy.Print(sPeriod, objComp.Name, Recs) : Dy.Preview(sPeriod, objComp.Name, Recs);
                    break;
            }
            if (!Res)
            {
                MessageBox.Show("Принтер не доступен", print ? "Печать" : "Просмотр", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Write-offs of the period to the selected repair object and its sub-objects.
        /// </summary>
        private ClassFilterRec LoadSpis(List<ClassRec> Recs)
        {
            ClassVehicle v = (ClassVehicle)tree.SelectedNode.Tag;
            DB.RecsLoadByVehicle(dtBegin.Value, dtEnd.Value, v.ID, Recs);
            return new ClassFilterRec { Criteria = v.Name, DTBegin = dtBegin.Value, DTEnd = dtEnd.Value, IsPeriod = true };
        }

        private void toolView_Click(object sender, EventArgs e)
        {
            Report(false);
        }

        private void toolPrint_Click(object sender, EventArgs e)
        {
            Report(true);
        }

        private void toolExport_Click(object sender, EventArgs e)
        {
            List<ClassRec> Recs = new List<ClassRec>();
            ClassFilterRec Filter = LoadSpis(Recs);

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = "xls";
            saveFileDialog.FileName = "Списание.xls";
            saveFileDialog.Filter = "XLS файлы (*.xls)|*.xls|Все файлы (*.*)|*.*";
            saveFileDialog.InitialDirectory = Application.StartupPath;
            saveFileDialog.Title = "Сохранить в файл";
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK) return;
            Application.DoEvents();

            if (new ClassExcel().ExportSpis(saveFileDialog.FileName, Filter, Recs))
                MessageBox.Show("Отчет сохранен в файле", "Экспорт", MessageBoxButtons.OK);
            else
                MessageBox.Show("Экспорт невозможен", "Экспорт", MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.dtBegin = new DateTimePicker();
            this.dtEnd = new DateTimePicker();
            this.groupBox2 = new GroupBox();
            this.cbProvider = new ComboBox();
            this.tree = new TreeView();
            this.txtObject = new TextBox();
            this.btnSelect = new Button();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolView, this.toolPrint, this.toolExport });
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(261, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // toolView
            // 
            this.toolView.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolView.Name = "toolView";
            this.toolView.Text = "Просмотр";
            this.toolView.ToolTipText = "Просмотр отчета";
            this.toolView.Click += new EventHandler(this.toolView_Click);
            // 
            // toolPrint
            // 
            this.toolPrint.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolPrint.Name = "toolPrint";
            this.toolPrint.Text = "Печать...";
            this.toolPrint.Click += new EventHandler(this.toolPrint_Click);
            // 
            // toolExport
            // 
            this.toolExport.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolExport.Name = "toolExport";
            this.toolExport.Text = "Экспорт...";
            this.toolExport.ToolTipText = "Экспорт в файл...";
            this.toolExport.Click += new EventHandler(this.toolExport_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.dtBegin);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.dtEnd);
            this.groupBox1.Location = new Point(12, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(237, 80);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Период";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(20, 23);
            this.label1.Name = "label1";
            this.label1.Text = "с";
            // 
            // dtBegin
            // 
            this.dtBegin.Format = DateTimePickerFormat.Short;
            this.dtBegin.Location = new Point(50, 19);
            this.dtBegin.Name = "dtBegin";
            this.dtBegin.Size = new Size(120, 20);
            this.dtBegin.TabIndex = 0;
            this.dtBegin.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(20, 51);
            this.label2.Name = "label2";
            this.label2.Text = "по";
            // 
            // dtEnd
            // 
            this.dtEnd.Format = DateTimePickerFormat.Short;
            this.dtEnd.Location = new Point(50, 47);
            this.dtEnd.Name = "dtEnd";
            this.dtEnd.Size = new Size(120, 20);
            this.dtEnd.TabIndex = 1;
            this.dtEnd.Value = DateTime.Today;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.cbProvider);
            this.groupBox2.Controls.Add(this.tree);
            this.groupBox2.Controls.Add(this.txtObject);
            this.groupBox2.Controls.Add(this.btnSelect);
            this.groupBox2.Location = new Point(12, 120);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(237, 52);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // cbProvider
            // 
            this.cbProvider.DisplayMember = "Name";
            this.cbProvider.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbProvider.Location = new Point(10, 20);
            this.cbProvider.Name = "cbProvider";
            this.cbProvider.Size = new Size(217, 21);
            this.cbProvider.TabIndex = 0;
            this.cbProvider.SelectedIndexChanged += new EventHandler(this.Selection_Changed);
            // 
            // tree
            // 
            this.tree.Dock = DockStyle.Fill;
            this.tree.HideSelection = false;
            this.tree.Name = "tree";
            this.tree.TabIndex = 0;
            this.tree.AfterSelect += new TreeViewEventHandler(this.Selection_Changed);
            // 
            // txtObject
            // 
            this.txtObject.Location = new Point(10, 20);
            this.txtObject.Name = "txtObject";
            this.txtObject.ReadOnly = true;
            this.txtObject.Size = new Size(185, 20);
            this.txtObject.TabIndex = 0;
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new Point(201, 20);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(26, 20);
            this.btnSelect.TabIndex = 1;
            this.btnSelect.Text = "...";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
            // 
            // FormAnalitic
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(261, 184);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAnalitic";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.FormAnalitic_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
