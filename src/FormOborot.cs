using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Period summaries: the turnover statement (Components), receipts by provider (Providers)
    /// and write-off statistics by repair object (Products), previewed or printed.
    /// </summary>
    public class FormOborot : Form
    {
        public enum enumKind { Components, Providers, Products }

        private enumKind Kind;
        private ClassDB DB;
        private ClassConfig Config;

        private IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton toolView;
        private ToolStripButton toolPrint;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private DateTimePicker dtBegin;
        private DateTimePicker dtEnd;

        public FormOborot(enumKind kind, ClassDB db, ClassConfig config)
        {
            InitializeComponent();

            Kind = kind;
            DB = db;
            Config = config;
            Text = new string[] { "Оборотная ведомость", "Поступления от поставщиков", "Статистика списаний" }[(int)kind];
            ClassKeyPressed.ControlForm(FormMain.Conf, this);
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
                case enumKind.Components:
                    DB.RecsLoadByComponents(dtBegin.Value, dtEnd.Value, Recs);
                    ClassPrintOb Ob = new ClassPrintOb(Config);
                    Res = print ? Ob.Print(sPeriod, Recs) : Ob.Preview(sPeriod, Recs);
                    break;
                case enumKind.Providers:
                    DB.RecsLoadByProviders(dtBegin.Value, dtEnd.Value, Recs);
                    ClassPrintPo Po = new ClassPrintPo(Config);
                    Res = print ? Po.Print(sPeriod, Recs) : Po.Preview(sPeriod, Recs);
                    break;
                case enumKind.Products:
                    DB.RecsLoadByVehicles(dtBegin.Value, dtEnd.Value, Recs);
                    // The full name of a repair object (FullNameVehicle) is "parent / name".
                    foreach (ClassRec r in Recs) r.Doc.Vehicle.ParentName = DB.VehicleLoadName(r.Doc.Vehicle.Parent);
                    ClassPrintSp Sp = new ClassPrintSp(Config);
                    Res = print ? Sp.Print(sPeriod, Recs) : Sp.Preview(sPeriod, Recs);
                    break;
            }
            if (!Res)
            {
                MessageBox.Show("Принтер не доступен", print ? "Печать" : "Просмотр", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void toolView_Click(object sender, EventArgs e)
        {
            Report(false);
        }

        private void toolPrint_Click(object sender, EventArgs e)
        {
            Report(true);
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
            this.groupBox1 = new GroupBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.dtBegin = new DateTimePicker();
            this.dtEnd = new DateTimePicker();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolView, this.toolPrint });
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
            // FormOborot
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(261, 126);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOborot";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
