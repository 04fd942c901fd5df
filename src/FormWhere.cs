/*
 * Lists the ClassComponentEx rows it is given in a read-only, single-row-selection grid. The four
 * columns are bound to Name, ManufactName, Num and StoreName. The chosen row's storage section ID
 * is returned through StoreID. The caller supplies the list, Load binds it, and the select button
 * closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
    public class FormWhere : Form
    {
        private BindingList<ClassComponentEx> Comps;
        private int _StoreID;
        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton toolSelect;
        private DataGridView grid;

        /// <summary>
        /// Идентификатор секции хранения
        /// </summary>
        public int StoreID { get { return _StoreID; } }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="newComps">Выборка наличия запчастей</param>
        public FormWhere(BindingList<ClassComponentEx> newComps)
        {
            InitializeComponent();
            Comps = newComps;
            ClassKeyPressed.ControlForm(FormMain.Conf, this);
        }

        private void FormWhere_Load(object sender, EventArgs e)
        {
            // Must be off before DataSource is set, so that only the four columns added below
            // appear and not one column per property of ClassComponentEx.
            grid.AutoGenerateColumns = false;
            grid.RowHeadersVisible = false;
            grid.Columns.Add("Name", "Запчасть");
            grid.Columns.Add("Manufact", "Производитель");
            grid.Columns.Add("Num", "Кол-во");
            grid.Columns.Add("Store", "Секция");
            grid.Columns["Name"].Width = 200;
            grid.Columns["Manufact"].Width = 100;
            grid.Columns["Num"].Width = 50;
            grid.Columns["Store"].Width = 120;
            grid.Columns["Name"].DataPropertyName = "Name";
            grid.Columns["Manufact"].DataPropertyName = "ManufactName";
            grid.Columns["Num"].DataPropertyName = "Num";
            grid.Columns["Store"].DataPropertyName = "StoreName";
            // Binding to the BindingList itself means changes the list reports later also show in
            // the grid.
            grid.DataSource = Comps;
            grid.Refresh();
        }

        /// <summary>
        /// Returns the row's storage section, not the part. StoreID stays 0 if the dialog closes
        /// without a selection; with no current row the button does nothing.
        /// </summary>
        private void toolSelect_Click(object sender, EventArgs e)
        {
            if (grid.CurrentRow == null)
                return;
            DialogResult = DialogResult.OK;
            // DataBoundItem is the list element behind the row, so the cast holds as long as the
            // grid stays bound to Comps.
            ClassComponentEx curComp = (ClassComponentEx)grid.CurrentRow.DataBoundItem;
            _StoreID = curComp.Store.ID;
            this.Close();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormWhere));
            toolStrip1 = new ToolStrip();
            toolSelect = new ToolStripButton();
            grid = new DataGridView();
            toolStrip1.SuspendLayout();
            ((ISupportInitialize)grid).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.ImageScalingSize = new Size(32, 32);
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolSelect });
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(493, 39);
            toolStrip1.TabIndex = 4;
            toolStrip1.Text = "toolStrip1";
            // 
            // toolSelect
            // 
            toolSelect.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolSelect.Image = (Image)resources.GetObject("toolSelect.Image");
            toolSelect.ImageTransparentColor = Color.Magenta;
            toolSelect.Name = "toolSelect";
            toolSelect.Size = new Size(36, 36);
            toolSelect.Text = "Выбрать запчасть";
            toolSelect.Click += new EventHandler(toolSelect_Click);
            // 
            // grid
            // 
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.BorderStyle = BorderStyle.Fixed3D;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grid.Dock = DockStyle.Fill;
            grid.Location = new Point(0, 39);
            grid.MultiSelect = false;
            grid.Name = "grid";
            grid.ReadOnly = true;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.Size = new Size(493, 151);
            grid.TabIndex = 5;
            // 
            // FormWhere
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(493, 190);
            this.Controls.Add(grid);
            this.Controls.Add(toolStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWhere";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Наличие запчасти";
            this.Load += new EventHandler(FormWhere_Load);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((ISupportInitialize)grid).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
