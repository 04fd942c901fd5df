/*
 * Shows a dialog where the user picks how to select spare-part stock for a report, then loads the
 * matching rows and previews, prints or exports them to an .xls file. The radio-button handlers
 * and Clear set the label, the text box's read-only state and which toolbar buttons are enabled.
 * btnSelect_Click stores the chosen part, category or section in a field, and Report later reads
 * that field to build a ClassFilter. Each toolbar handler calls Report first, which fills both the
 * caption text and the stock list, and then hands both to the printer or Excel helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Comp
{
    public class FormVedNal : Form
    {
        private ClassDB DB;
        private ClassConfig Config;
        /// <summary>
        /// objComp, objGroup and objStore hold the last item picked through btnSelect_Click; Clear
        /// does not reset them, so Report reads whichever value was stored for the mode that is
        /// currently checked.
        /// </summary>
        private ClassComponent objComp;
        private ClassGroup objGroup;
        private ClassStore objStore;

        private IContainer components = null;
        private ToolStrip toolStrip1;
        private ToolStripButton toolView;
        private GroupBox groupBox1;
        private RadioButton rbGroup;
        private RadioButton rbComp;
        private RadioButton rbStore;
        private Label lblFind;
        private TextBox txtObject;
        private Button btnSelect;
        private RadioButton rbAll;
        private RadioButton rbName;
        private ToolStripButton toolPrint;
        private ToolStripButton toolExport;
        private RadioButton rbAllAndNull;

        public FormVedNal(ClassDB objDB, ClassConfig objConfig)
        {
            // Controls must exist before ClassKeyPressed.ControlForm receives this form, so the
            // designer setup runs first.
            InitializeComponent();
            
            DB = objDB;
            Config = objConfig;
            ClassKeyPressed.ControlForm(Config, this);
        }

        private void FormVedNal_Load(object sender, EventArgs e)
        {
            // The startup state comes from this handler rather than from the designer: the text
            // box is read-only, the picker button is disabled and all three toolbar buttons are
            // enabled, whichever radio button starts checked.
            rbAllAndNull_CheckedChanged(null, null);
        }

        private void rbComp_CheckedChanged(object sender, EventArgs e)
        {
            lblFind.Text = "Запчасть:";
            // Picker modes start with an empty, read-only text box and disabled toolbar buttons,
            // so nothing can be reported until btnSelect_Click fills the field.
            Clear();
        }

        private void rbGroup_CheckedChanged(object sender, EventArgs e)
        {
            lblFind.Text = "Категория:";
            Clear();
        }

        private void rbStore_CheckedChanged(object sender, EventArgs e)
        {
            lblFind.Text = "Секция:";
            Clear();
        }

        private void rbName_CheckedChanged(object sender, EventArgs e)
        {
            // Name mode is the only mode where the text box is editable; the toolbar stays
            // disabled until txtObject_TextChanged sees enough characters.
            lblFind.Text = "Наименование:";
            txtObject.Text = "";
            txtObject.ReadOnly = false;
            btnSelect.Enabled = false;

            toolView.Enabled = false;
            toolPrint.Enabled = false;
            toolExport.Enabled = false;
            txtObject.Focus();
        }

        private void rbAll_CheckedChanged(object sender, EventArgs e)
        {
            lblFind.Text = "";
            txtObject.Text = "";
            txtObject.ReadOnly = true;
            btnSelect.Enabled = false;

            toolView.Enabled = true;
            toolPrint.Enabled = true;
            toolExport.Enabled = true;
        }

        /// <summary>
        /// Same setup as rbAll_CheckedChanged; the two modes differ only in how Report loads the
        /// stock.
        /// </summary>
        private void rbAllAndNull_CheckedChanged(object sender, EventArgs e)
        {
            lblFind.Text = "";
            txtObject.Text = "";
            txtObject.ReadOnly = true;
            btnSelect.Enabled = false;

            toolView.Enabled = true;
            toolPrint.Enabled = true;
            toolExport.Enabled = true;
        }

        /// <summary>
        /// Only one radio button is checked at a time, so at most one of the three pickers opens.
        /// Cancelling the dialog, or confirming with nothing selected, returns early and leaves the
        /// toolbar disabled as Clear set it.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (rbComp.Checked)
            {
                using (FormComponents f = new FormComponents(DB, Config))
                {
                    if (f.ShowDialog(this) != DialogResult.OK) return;
                    if (f.SelectedComponent == null) return;
                    txtObject.Text = f.SelectedComponent.Name;
                    objComp = f.SelectedComponent;
                }
            }

            if (rbGroup.Checked)
            {
                using (FormGroup f = new FormGroup(DB))
                {
                    if (f.ShowDialog(this) != DialogResult.OK) return;
                    if (f.SelectedGroup == null) return;
                    txtObject.Text = f.SelectedGroup.Name;
                    objGroup = f.SelectedGroup;
                }
            }

            if (rbStore.Checked)
            {
                using (FormStore f = new FormStore(DB))
                {
                    if (f.ShowDialog(this) != DialogResult.OK) return;
                    if (f.SelectedStore == null) return;
                    txtObject.Text = f.SelectedStore.Name;
                    objStore = f.SelectedStore;
                }
            }

            // Reached only after a successful pick, which enables reporting for the stored item.
            toolView.Enabled = true;
            toolPrint.Enabled = true;
            toolExport.Enabled = true;
        }

        private void Clear()
        {
            txtObject.Text = "";
            txtObject.ReadOnly = true;
            btnSelect.Enabled = true;

            toolView.Enabled = false;
            toolPrint.Enabled = false;
            toolExport.Enabled = false;
        }

        private void txtObject_TextChanged(object sender, EventArgs e)
        {
            // Other modes change Text in code while the box is read-only; this guard stops those
            // changes from toggling the toolbar.
            if (txtObject.ReadOnly) return;
            // Fewer than three characters disables reporting: "ab" keeps the buttons off, while
            // "abc" turns them on.
            if (txtObject.Text.Length < 3)
            {
                toolView.Enabled = false;
                toolPrint.Enabled = false;
                toolExport.Enabled = false;
            }
            else
            {
                toolView.Enabled = true;
                toolPrint.Enabled = true;
                toolExport.Enabled = true;
            }
        }

        /// <summary>
        /// Fills the caller's criteria caption through ref and appends the loaded rows to the
        /// caller's list, using the checked radio button to choose both. Modes that use a picker
        /// depend on the matching field that btnSelect_Click stored.
        /// </summary>
        private void Report(ref string sCriteria, BindingList<ClassComponentEx> Stocks)
        {
            if (rbComp.Checked) sCriteria = "Запчасть: " + objComp.Name;
            if (rbGroup.Checked) sCriteria = "Категория запчастей: " + objGroup.Name;
            if (rbStore.Checked) sCriteria = "Секция склада: " + objStore.Name;
            if (rbAll.Checked) sCriteria = "Все остатки на складе";
            if (rbName.Checked) sCriteria = "Подобие наименования: " + txtObject.Text;
            if (rbAllAndNull.Checked) sCriteria = "Все включая нулевые остатки";

            if (rbComp.Checked)
            {
                ClassFilter f = new ClassFilter();
                f.IsComp = true;
                f.CompID = objComp.ID;
                DB.StocksLoadByFilter(f, Stocks);
            }
            if (rbGroup.Checked)
            {
                ClassFilter f = new ClassFilter();
                f.IsGroup = true;
                f.GroupID = objGroup.ID;
                // Group and section filters also set their Subset flag, but the part and name
                // filters do not.
                f.GroupSubset = true;
                DB.StocksLoadByFilter(f, Stocks);
            }
            if (rbStore.Checked)
            {
                ClassFilter f = new ClassFilter();
                f.IsStore = true;
                f.StoreID = objStore.ID;
                f.StoreSubset = true;
                DB.StocksLoadByFilter(f, Stocks);
            }
            if (rbAll.Checked)
            {
                // An empty filter with no Is* flag set is used for the all-stock mode.
                ClassFilter f = new ClassFilter();
                DB.StocksLoadByFilter(f, Stocks);
            }
            if (rbName.Checked)
            {
                ClassFilter f = new ClassFilter();
                f.IsName = true;
                f.CompName = txtObject.Text;
                DB.StocksLoadByFilter(f, Stocks);
            }
            if (rbAllAndNull.Checked)
            {
                // The mode that includes zero balances does not use a filter and calls a separate
                // loader instead.
                DB.StocksLoadAllComps(Stocks);
            }
        }

        private void toolView_Click(object sender, EventArgs e)
        {
            string sCriteria = "";
            BindingList<ClassComponentEx> Stocks = new BindingList<ClassComponentEx>();
            Report(ref sCriteria, Stocks);

            ClassPrintSt PrintSt = new ClassPrintSt(Config);
            // A false result from Preview is reported to the user as an unavailable printer.
            if (!PrintSt.Preview(sCriteria, Stocks))
            {
                MessageBox.Show("Принтер не доступен", "Просмотр", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void toolPrint_Click(object sender, EventArgs e)
        {
            string sCriteria = "";
            BindingList<ClassComponentEx> Stocks = new BindingList<ClassComponentEx>();
            Report(ref sCriteria, Stocks);

            ClassPrintSt PrintSt = new ClassPrintSt(Config);
            if (!PrintSt.Print(sCriteria, Stocks))
            {
                MessageBox.Show("Принтер не доступен", "Печать", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void toolExport_Click(object sender, EventArgs e)
        {
            string sCriteria = "";
            BindingList<ClassComponentEx> Stocks = new BindingList<ClassComponentEx>();
            // Stock is loaded before the save dialog appears, so cancelling the dialog discards
            // rows that were already read.
            Report(ref sCriteria, Stocks);

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.AddExtension = true;
            saveFileDialog.DefaultExt = "xls";
            saveFileDialog.FileName = "Ведомость.xls";
            saveFileDialog.Filter = "XLS файлы (*.xls)|*.xls|Все файлы (*.*)|*.*";
            saveFileDialog.FilterIndex = 1;
            // The dialog opens in the application's startup folder with a default name and the
            // .xls extension added automatically.
            saveFileDialog.InitialDirectory = Application.StartupPath;
            saveFileDialog.Title = "Сохранить в файл";
            if (saveFileDialog.ShowDialog(this) == DialogResult.Cancel) return;
            if (saveFileDialog.FileName == null) return;

            // Pending window messages are handled here, so the closed dialog can repaint away
            // before the export starts.
            Application.DoEvents();

            ClassExcel Excel = new ClassExcel();
            // The export helper takes a List copy of the binding list and reports success or
            // failure as a bool, which decides which message is shown.
            if (Excel.ExportVedNal(saveFileDialog.FileName, Stocks.ToList()))
            {
                MessageBox.Show("Отчет сохранен в файле", "Экспорт", MessageBoxButtons.OK);
            }
            else
            {
                MessageBox.Show("Экспорт невозможен", "Экспорт", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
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
        /// Builds the toolbar, the six radio buttons, the label, the text box and the picker
        /// button, and wires each event to its handler. rbAll starts checked and the text box
        /// starts read-only; the fixed-size dialog opens centred on its parent.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormVedNal));
            this.toolStrip1 = new ToolStrip();
            this.toolView = new ToolStripButton();
            this.toolPrint = new ToolStripButton();
            this.toolExport = new ToolStripButton();
            this.groupBox1 = new GroupBox();
            this.rbAllAndNull = new RadioButton();
            this.rbName = new RadioButton();
            this.rbAll = new RadioButton();
            this.rbStore = new RadioButton();
            this.rbGroup = new RadioButton();
            this.rbComp = new RadioButton();
            this.lblFind = new Label();
            this.txtObject = new TextBox();
            this.btnSelect = new Button();
            this.toolStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new Size(32, 32);
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolView,
            this.toolPrint,
            this.toolExport});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(261, 39);
            this.toolStrip1.TabIndex = 9;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolView
            // 
            this.toolView.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolView.Image = ((Image)(resources.GetObject("toolView.Image")));
            this.toolView.ImageTransparentColor = Color.Magenta;
            this.toolView.Name = "toolView";
            this.toolView.Size = new Size(36, 36);
            this.toolView.Text = "Просмотр отчета";
            this.toolView.Click += new EventHandler(this.toolView_Click);
            // 
            // toolPrint
            // 
            this.toolPrint.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolPrint.Image = ((Image)(resources.GetObject("toolPrint.Image")));
            this.toolPrint.ImageTransparentColor = Color.Magenta;
            this.toolPrint.Name = "toolPrint";
            this.toolPrint.Size = new Size(36, 36);
            this.toolPrint.Text = "Печать...";
            this.toolPrint.Click += new EventHandler(this.toolPrint_Click);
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbAllAndNull);
            this.groupBox1.Controls.Add(this.rbName);
            this.groupBox1.Controls.Add(this.rbAll);
            this.groupBox1.Controls.Add(this.rbStore);
            this.groupBox1.Controls.Add(this.rbGroup);
            this.groupBox1.Controls.Add(this.rbComp);
            this.groupBox1.Location = new Point(12, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(233, 166);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Критерий поиска наличия запчастей";
            // 
            // rbAllAndNull
            // 
            this.rbAllAndNull.AutoSize = true;
            this.rbAllAndNull.Location = new Point(29, 134);
            this.rbAllAndNull.Name = "rbAllAndNull";
            this.rbAllAndNull.Size = new Size(179, 17);
            this.rbAllAndNull.TabIndex = 6;
            this.rbAllAndNull.Text = "Все включая нулевые остатки";
            this.rbAllAndNull.UseVisualStyleBackColor = true;
            this.rbAllAndNull.CheckedChanged += new EventHandler(this.rbAllAndNull_CheckedChanged);
            // 
            // rbName
            // 
            this.rbName.AutoSize = true;
            this.rbName.Location = new Point(29, 111);
            this.rbName.Name = "rbName";
            this.rbName.Size = new Size(146, 17);
            this.rbName.TabIndex = 5;
            this.rbName.Text = "Подобие наименования";
            this.rbName.UseVisualStyleBackColor = true;
            this.rbName.CheckedChanged += new EventHandler(this.rbName_CheckedChanged);
            // 
            // rbAll
            // 
            this.rbAll.AutoSize = true;
            this.rbAll.Checked = true;
            this.rbAll.Location = new Point(29, 19);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new Size(93, 17);
            this.rbAll.TabIndex = 4;
            this.rbAll.TabStop = true;
            this.rbAll.Text = "Все запчасти";
            this.rbAll.UseVisualStyleBackColor = true;
            this.rbAll.CheckedChanged += new EventHandler(this.rbAll_CheckedChanged);
            // 
            // rbStore
            // 
            this.rbStore.AutoSize = true;
            this.rbStore.Location = new Point(29, 88);
            this.rbStore.Name = "rbStore";
            this.rbStore.Size = new Size(101, 17);
            this.rbStore.TabIndex = 3;
            this.rbStore.Text = "Секция склада";
            this.rbStore.UseVisualStyleBackColor = true;
            this.rbStore.CheckedChanged += new EventHandler(this.rbStore_CheckedChanged);
            // 
            // rbGroup
            // 
            this.rbGroup.AutoSize = true;
            this.rbGroup.Location = new Point(29, 65);
            this.rbGroup.Name = "rbGroup";
            this.rbGroup.Size = new Size(133, 17);
            this.rbGroup.TabIndex = 1;
            this.rbGroup.Text = "Категория запчастей";
            this.rbGroup.UseVisualStyleBackColor = true;
            this.rbGroup.CheckedChanged += new EventHandler(this.rbGroup_CheckedChanged);
            // 
            // rbComp
            // 
            this.rbComp.AutoSize = true;
            this.rbComp.Location = new Point(29, 42);
            this.rbComp.Name = "rbComp";
            this.rbComp.Size = new Size(72, 17);
            this.rbComp.TabIndex = 0;
            this.rbComp.Text = "Запчасть";
            this.rbComp.UseVisualStyleBackColor = true;
            this.rbComp.CheckedChanged += new EventHandler(this.rbComp_CheckedChanged);
            // 
            // lblFind
            // 
            this.lblFind.AutoSize = true;
            this.lblFind.Location = new Point(8, 221);
            this.lblFind.Name = "lblFind";
            this.lblFind.Size = new Size(57, 13);
            this.lblFind.TabIndex = 11;
            this.lblFind.Text = "Запчасть:";
            // 
            // txtObject
            // 
            this.txtObject.Location = new Point(12, 237);
            this.txtObject.Name = "txtObject";
            this.txtObject.ReadOnly = true;
            this.txtObject.Size = new Size(201, 20);
            this.txtObject.TabIndex = 12;
            this.txtObject.TextChanged += new EventHandler(this.txtObject_TextChanged);
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new Point(219, 237);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new Size(26, 20);
            this.btnSelect.TabIndex = 13;
            this.btnSelect.Text = "...";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new EventHandler(this.btnSelect_Click);
            // 
            // FormVedNal
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(261, 272);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.txtObject);
            this.Controls.Add(this.lblFind);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormVedNal";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ведомость наличия";
            this.Load += new EventHandler(this.FormVedNal_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
