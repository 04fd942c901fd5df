using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Body shared by the period reports (FormOborot, FormAnalitic, FormPrim): a toolbar to preview,
    /// print and, where a form shows toolExport, export to Excel, and the period's dates; a form may
    /// add a group of its own below them (InitializeGroup), with a part picker (InitializePart).
    /// </summary>
    public abstract class FormPeriod : Form
    {
        protected ClassDB DB;
        protected ClassConfig Config;

        private IContainer components = null;
        private ToolStrip toolStrip1;
        protected ToolStripButton toolView;
        protected ToolStripButton toolPrint;
        protected ToolStripButton toolExport;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        protected DateTimePicker dtBegin;
        protected DateTimePicker dtEnd;
        protected ClassComponent objComp;
        protected TextBox txtObject;
        protected Button btnSelect;

        protected FormPeriod(ClassDB db, ClassConfig config, string caption)
        {
            InitializeComponent();

            DB = db;
            Config = config;
            Text = caption;
            Name = GetType().Name;
            ClassKeyPressed.ControlForm(FormMain.Conf, this);
        }

        /// <summary>
        /// The period as the reports head it.
        /// </summary>
        protected string Period => "Период с " + dtBegin.Value.ToString("dd.MM.yyyy") + " по " + dtEnd.Value.ToString("dd.MM.yyyy");

        /// <summary>
        /// Loads the records of the period and previews or prints them; false when the printer is not available.
        /// </summary>
        protected abstract bool Report(bool print);

        /// <summary>
        /// Loads the records of the period and exports them through SaveXls.
        /// </summary>
        protected virtual void Export()
        {
        }

        /// <summary>
        /// Asks for the .xls file, offering name, and exports into it.
        /// </summary>
        protected void SaveXls(string name, Func<string, bool> export)
        {
            string file = FormNacl.AskFile(this, name);
            if (file != null) FormNacl.Result(export(file), "Экспорт", "Отчет сохранен в файле", "Экспорт невозможен");
        }

        /// <summary>
        /// Enables the toolbar for what is chosen; the part picker calls it after a pick.
        /// </summary>
        protected virtual void Selection_Changed(object sender, EventArgs e)
        {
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

        private void toolView_Click(object sender, EventArgs e)
        {
            FormNacl.Result(Report(false), "Просмотр", null, "Принтер не доступен");
        }

        private void toolPrint_Click(object sender, EventArgs e)
        {
            FormNacl.Result(Report(true), "Печать", null, "Принтер не доступен");
        }

        private void toolExport_Click(object sender, EventArgs e)
        {
            Export();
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
        /// Builds the form's own group, shown below the period, or gives null. InitializeComponent
        /// calls it, before the form's constructor has run, so that the group is scaled with the rest.
        /// </summary>
        protected virtual GroupBox InitializeGroup()
        {
            return null;
        }

        /// <summary>
        /// A group of the given height for InitializeGroup, holding controls.
        /// </summary>
        protected static GroupBox Group(string text, int height, params Control[] controls)
        {
            GroupBox groupBox2 = new GroupBox();
            groupBox2.Controls.AddRange(controls);
            groupBox2.Location = new Point(12, 120);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(237, height);
            groupBox2.TabIndex = 2;
            groupBox2.TabStop = false;
            groupBox2.Text = text;
            return groupBox2;
        }

        /// <summary>
        /// The part picker for InitializeGroup: the picked part's name and a button opening the
        /// catalogue, at y in the group.
        /// </summary>
        protected void InitializePart(int y, int tabIndex)
        {
            this.txtObject = new TextBox();
            this.btnSelect = new Button();
            // 
            // txtObject
            // 
            this.txtObject.Location = new Point(10, y);
            this.txtObject.Name = "txtObject";
            this.txtObject.ReadOnly = true;
            this.txtObject.Size = new Size(185, 20);
            this.txtObject.TabIndex = tabIndex;
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new Point(201, y);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(26, 20);
            this.btnSelect.TabIndex = tabIndex + 1;
            this.btnSelect.Text = "...";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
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
            GroupBox groupBox2 = InitializeGroup();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            // toolExport (shown by the forms that export)
            // 
            this.toolExport.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolExport.Name = "toolExport";
            this.toolExport.Text = "Экспорт...";
            this.toolExport.ToolTipText = "Экспорт в файл...";
            this.toolExport.Visible = false;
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
            // FormPeriod
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(261, groupBox2 == null ? 126 : 132 + groupBox2.Height);
            if (groupBox2 != null) this.Controls.Add(groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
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
