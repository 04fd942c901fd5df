using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Parts usage: the write-offs of a period summed per part and repair object, for one part
    /// or all parts; previewed, printed or exported to Excel.
    /// </summary>
    public class FormPrim : Form
    {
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
        private RadioButton rbAll;
        private RadioButton rbComp;
        private TextBox txtObject;
        private Button btnSelect;

        public FormPrim(ClassDB db, ClassConfig config)
        {
            InitializeComponent();

            DB = db;
            Config = config;
            ClassKeyPressed.ControlForm(FormMain.Conf, this);
        }

        /// <summary>
        /// All parts need no pick; one part needs a part chosen in the picker.
        /// </summary>
        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            btnSelect.Enabled = rbComp.Checked;
            toolView.Enabled = toolPrint.Enabled = toolExport.Enabled = rbAll.Checked || objComp != null;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            FormComponents f = new FormComponents(DB, Config);
            if (f.ShowDialog(this) != DialogResult.OK) return;
            if (f.SelectedComponent == null) return;
            objComp = f.SelectedComponent;
            txtObject.Text = objComp.Name;
            rb_CheckedChanged(null, null);
        }

        /// <summary>
        /// Sums of the period per part and repair object; ID 0 loads all parts.
        /// </summary>
        private List<ClassRecPrim> Report()
        {
            List<ClassRecPrim> Recs = new List<ClassRecPrim>();
            DB.RecsLoadByCompVeh(dtBegin.Value, dtEnd.Value, rbComp.Checked ? objComp.ID : 0, Recs);
            // The full name of a repair object (FullNameVehicle) is "parent / name".
            foreach (ClassRecPrim r in Recs) r.Vehicle.ParentName = DB.VehicleLoadName(r.Vehicle.Parent);
            return Recs;
        }

        private void toolView_Click(object sender, EventArgs e)
        {
            if (!new ClassPrintPr(Config).Preview(Report()))
                MessageBox.Show("Принтер не доступен", "Просмотр", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void toolPrint_Click(object sender, EventArgs e)
        {
            if (!new ClassPrintPr(Config).Print(Report()))
                MessageBox.Show("Принтер не доступен", "Печать", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void toolExport_Click(object sender, EventArgs e)
        {
            List<ClassRecPrim> Recs = Report();

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.DefaultExt = "xls";
            saveFileDialog.FileName = "Применение.xls";
            saveFileDialog.Filter = "XLS файлы (*.xls)|*.xls|Все файлы (*.*)|*.*";
            saveFileDialog.InitialDirectory = Application.StartupPath;
            saveFileDialog.Title = "Сохранить в файл";
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK) return;
            Application.DoEvents();

            if (new ClassExcel().ExportPrim(saveFileDialog.FileName, Recs))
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
            this.rbAll = new RadioButton();
            this.rbComp = new RadioButton();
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
            this.groupBox2.Controls.Add(this.rbAll);
            this.groupBox2.Controls.Add(this.rbComp);
            this.groupBox2.Controls.Add(this.txtObject);
            this.groupBox2.Controls.Add(this.btnSelect);
            this.groupBox2.Location = new Point(12, 120);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(237, 96);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Запчасти";
            // 
            // rbAll
            // 
            this.rbAll.AutoSize = true;
            this.rbAll.Checked = true;
            this.rbAll.Location = new Point(20, 19);
            this.rbAll.Name = "rbAll";
            this.rbAll.TabIndex = 0;
            this.rbAll.TabStop = true;
            this.rbAll.Text = "Все запчасти";
            this.rbAll.CheckedChanged += new EventHandler(this.rb_CheckedChanged);
            // 
            // rbComp
            // 
            this.rbComp.AutoSize = true;
            this.rbComp.Location = new Point(20, 42);
            this.rbComp.Name = "rbComp";
            this.rbComp.TabIndex = 1;
            this.rbComp.Text = "Запчасть";
            this.rbComp.CheckedChanged += new EventHandler(this.rb_CheckedChanged);
            // 
            // txtObject
            // 
            this.txtObject.Location = new Point(10, 65);
            this.txtObject.Name = "txtObject";
            this.txtObject.ReadOnly = true;
            this.txtObject.Size = new Size(185, 20);
            this.txtObject.TabIndex = 2;
            // 
            // btnSelect
            // 
            this.btnSelect.Enabled = false;
            this.btnSelect.Location = new Point(201, 65);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(26, 20);
            this.btnSelect.TabIndex = 3;
            this.btnSelect.Text = "...";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
            // 
            // FormPrim
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(261, 228);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPrim";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Применение запчастей";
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
