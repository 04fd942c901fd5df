/*
 * Collects a list of spare parts to write off, then records it as an output document. Each part is
 * picked from stock, given a quantity and priced, and the running total is shown under the grid.
 * Recs is both the grid's data source and the list handed to the database on save. After a
 * successful save the list is copied to RecsCopy and cleared. When minimum-stock control is on, a
 * restocking order is then built as an Excel file and mailed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Modal dialog; the grid is read-only, so rows are added, removed and saved only through the
    /// toolbar handlers below.
    /// </summary>
    public class FormOutput : Form
    {
        ClassDB DB;
        ClassConfig Config;
        /// <summary>
        /// Created in the constructor so it exists before Load binds it to the grid; the close
        /// prompt, the total and the saved document all read this one list.
        /// </summary>
        BindingList<ClassRec> Recs;       // Сформированные записи списания по одной накладной
        /// <summary>
        /// Filled only after a successful save, and read by CalcMinQty when the order-only option
        /// is set.
        /// </summary>
        List<ClassRec> RecsCopy;          // Резервная копия записей списания для использования в автоматическом заказе
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolAdd;
        private System.Windows.Forms.ToolStripButton toolDel;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusInfo;
        private System.Windows.Forms.ToolStripStatusLabel statusSumma;
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton toolSave;
        private System.Windows.Forms.ToolStripMenuItem toolSaveNew;
        private System.Windows.Forms.ToolStripMenuItem toolSaveOld;

        // ==================================================================
        //
        // Конструктор основной формы
        //
        // ==================================================================
        public FormOutput(ClassDB objDB, ClassConfig objConfig)
        {
            InitializeComponent();
            DB = objDB;
            Config = objConfig;
            ClassKeyPressed.ControlForm(Config, this);
            Recs = new BindingList<ClassRec>();
        }

        // ==================================================================
        //
        // Загрузка основной формы
        //
        // ==================================================================
        private void FormOutput_Load(object sender, System.EventArgs e)
        {
            // Зачистка панели состояния
            toolDel.Enabled = false;
            // Delete and save stay disabled until grid_CurrentCellChanged sees a current row.
            toolSave.Enabled = false;
            // Таблица
            grid.AutoGenerateColumns = false;
            grid.RowHeadersVisible = false;
            // Конфигурирование таблицы
            grid.Columns.Add("SN", "№ п/п");
            grid.Columns.Add("Name", "Наименование запчасти");
            grid.Columns.Add("PartNumber", "Номер по каталогу");
            grid.Columns.Add("Manufact", "Производитель");
            grid.Columns.Add("Store", "Секция склада");
            grid.Columns.Add("Unit", "Ед. изм.");
            grid.Columns.Add("Num", "Кол-во");
            grid.Columns.Add("Price", "Цена");
            grid.Columns.Add("Summa", "Сумма");
            grid.Columns["SN"].Width = 40;
            grid.Columns["Name"].Width = 220;
            grid.Columns["PartNumber"].Width = 80;
            grid.Columns["Manufact"].Width = 100;
            grid.Columns["Store"].Width = 110;
            grid.Columns["Unit"].Width = 40;
            grid.Columns["Num"].Width = 50;
            grid.Columns["Price"].Width = 70;
            grid.Columns["Summa"].Width = 70;
            grid.Columns["SN"].DataPropertyName = "SN";
            grid.Columns["Name"].DataPropertyName = "CompName";
            grid.Columns["PartNumber"].DataPropertyName = "PartNumber";
            grid.Columns["Manufact"].DataPropertyName = "Manufact";
            grid.Columns["Store"].DataPropertyName = "StoreName";
            grid.Columns["Unit"].DataPropertyName = "sUnit";
            grid.Columns["Num"].DataPropertyName = "Num";
            grid.Columns["Price"].DataPropertyName = "sPrice";
            grid.Columns["Summa"].DataPropertyName = "sSumma";
            grid.Columns["Unit"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            grid.Columns["Num"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grid.Columns["Price"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grid.Columns["Summa"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            grid.DataSource = Recs;
            grid.Refresh();
        }

        // ==================================================================
        //
        // Закрытие основной формы
        //
        // ==================================================================
        private void FormOutput_FormClosing(object sender, FormClosingEventArgs e)
        {
            // An empty list closes without asking; because Save clears the list, a dialog closed
            // after saving never prompts.
            if (Recs.Count == 0) return;
            // The default button is No, so pressing Enter keeps the dialog open and the entered
            // rows are kept.
            if (MessageBox.Show("Записи не сохранены.\r\nВведенные данные будут утеряны.\r\nЗакрыть диалоговое окно?", "Закрыть",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) e.Cancel = true;
        }

        // ==================================================================
        //
        // Смена записи
        //
        // ==================================================================
        private void grid_CurrentCellChanged(object sender, EventArgs e)
        {
            // Both buttons are switched off first and turned back on only when a current row
            // exists, so deleting the last row leaves them disabled.
            toolDel.Enabled = false;
            toolSave.Enabled = false;
            if (grid.DataSource == null) return;
            if (grid.CurrentRow == null) return;
            toolDel.Enabled = true;
            toolSave.Enabled = true;
        }

        // ==================================================================
        //
        // Добавление записи
        //
        // ==================================================================
        private void toolAdd_Click(object sender, EventArgs e)
        {
            ClassRec objRec = new ClassRec();
            // The number is one past the highest in the list. For example, rows 2 and 3 give 4.
            objRec.SN = Recs.Count == 0 ? 1 : Recs.Max(r => r.SN) + 1;
            // Выбор запчасти
            using (FormStock f = new FormStock(DB, Config))
            {
                f.ShowDialog(this);
                // A closed picker with no selection ends the add without changing the list.
                if (f.SelectedObj == null) return;
                objRec.Comp = f.SelectedObj;
            }
            // Ввод количества (уточнение количества, расчет цены)
            using (FormCountEx f = new FormCountEx(DB, objRec.Comp))
            {
                if (f.ShowDialog(this) != DialogResult.OK) return;
                objRec.Num = f.Num;
                objRec.Defect = f.Defect;
                objRec.Action = f.Action;
            }
            // Проверка
            int t = 0;
            // Adds up the quantities already listed for the same stock entry so that several rows
            // together cannot exceed what is in stock. For example, with 10 in stock and rows of 4
            // and 3 already listed, adding 4 gives 11 and is refused.
            for (int i = 0; i < Recs.Count; i++) if (Recs[i].Comp.StockID == objRec.Comp.StockID) t += Recs[i].Num;
            if ((t + objRec.Num) > objRec.Comp.Num)
            {
                MessageBox.Show("Суммарное количество превышает имеющееся на складе\r\nОперация невозможна",
                    "Добавить", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // For a method not listed here, Price keeps the value the new ClassRec started with.
            switch (objRec.Comp.PriceMethod)
            {
                case ClassComponent.ePriceMethod.StandardProcent:
                    // The cast comes before the division, so the percentage is not cut to an
                    // integer. For example, with a 20 percent markup and a stock price of 100, the
                    // price is 1.2 × 100 = 120.
                    objRec.Price = (1 +  (float)Config.PriceProcent / 100) * objRec.Comp.Price;
                    break;
                case ClassComponent.ePriceMethod.SpecialProcent:
                    objRec.Price = (1 +  objRec.Comp.PriceValue / 100) * objRec.Comp.Price;
                    break;
                case ClassComponent.ePriceMethod.FixPrice:
                    objRec.Price = objRec.Comp.PriceValue;
                    break;
            }
            // The stock check and pricing are already done, so a row enters the list only once it
            // is complete.
            Recs.Add(objRec);
            grid.DataSource = Recs;
            grid.Refresh();
            // The new line becomes current (Mono does not move to a row added to the bound list).
            grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells[0];
            ShowStatistic();
        }

        // ==================================================================
        //
        // Удаление записи
        //
        // ==================================================================
        private void toolDel_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Удалить запись?", "Удалить",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return;
            // The row's bound ClassRec is removed from the list itself; the list reports the
            // change to the bound grid.
            Recs.Remove(grid.CurrentRow.DataBoundItem as ClassRec);
            grid.Invalidate();
            ShowStatistic();
        }

        // ==================================================================
        //
        // Новая накладная по расходу
        //
        // ==================================================================
        private void toolSaveNew_Click(object sender, EventArgs e)
        {
            ClassDoc objDoc = new ClassDoc();
            objDoc.Kind = ClassDoc.enumKind.Output;
            // With automatic numbering, the next number comes from the database before the
            // document dialog opens, and the user sees it already filled in.
            if (Config.AutoNo)
            {
                objDoc.DocN = DB.DocsGetAutoNo(objDoc.Kind).ToString();
            }
            FormDocOut f = new FormDocOut(DB, Config, objDoc);
            f.ShowDialog(this);
            // A cancelled document dialog leaves the list untouched so the user can save again.
            if (f.DialogResult != DialogResult.OK) return;
            Save(f.SelectedDoc);
        }

        // ==================================================================
        //
        // Запись расхода в существующую накладную
        //
        // ==================================================================
        private void toolSaveOld_Click(object sender, EventArgs e)
        {
            // The final argument is passed as true; the dialog returns the chosen output document
            // through SelectedDoc.
            FormNacl f = new FormNacl(DB, Config, ClassDoc.enumKind.Output, true);
            f.ShowDialog(this);
            if (f.DialogResult != DialogResult.OK) return;
            Save(f.SelectedDoc);
        }

        // ==================================================================
        //
        // Сама запись накладной расхода
        //
        // ==================================================================
        private void Save(ClassDoc Doc)
        {
            // Запись
            if (!DB.DocAddFull(Doc, Recs))
            {
                // On failure the list is kept, so nothing entered is lost and saving can be
                // retried.
                MessageBox.Show("Сбой при сохранении накладной", "Сохранить",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Подтверждение
            RecsCopy = Recs.ToList();
            Recs.Clear();
            grid.Invalidate();
            ShowStatistic();
            MessageBox.Show("Накладная успешно сохранена", "Сохранить",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Проверка минимальных количеств
            if (!Config.MinCalc) return;
            List<ClassRecPrim> RecsEx = new List<ClassRecPrim>();
            CalcMinQty(RecsEx);
            if (RecsEx.Count == 0) return;
            // Формирование и отправка заявки на пополнение запасов
            MessageBox.Show("Необходимо пополнение запасов" + Environment.NewLine + 
                "Заявка будет сформирована автоматически", "Контроль запасов",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Fills in the vehicle's parent name on the document for use on the order form.
            Doc.VehicleParentName = DB.VehicleLoadName(Doc.Vehicle.Parent);
            ClassExcel objExcel = new ClassExcel();
            // The timestamp runs from a two-digit year down to seconds and serves as both the file
            // name and the order number reported to the user. Two orders made within the same
            // second get the same name.
            string sTime = DateTime.Now.ToString("yyMMddHHmmss");
            string FileName = Config.SendFolder + @"\" + "Заказ " + sTime + ".xls";
            if (!objExcel.ExportBlankOrder(FileName, Doc, RecsEx))
            {
                MessageBox.Show("Сбой при сохранении бланка заявки", "Контроль запасов",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            MessageBox.Show("Сформирована заявка № " + sTime + Environment.NewLine +
                "Идет автоматическая отправка заявки", "Контроль запасов",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            ClassMail objMail = new ClassMail();
            // The attachment is set on the shared mail settings in Config, so it stays set after
            // this method returns.
            Config.pMail.Attachment = FileName;
            if (!objMail.Send(Config.pMail))
            {
                MessageBox.Show("Сбой при отправке почты", "Контроль запасов",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            MessageBox.Show("Заявка успешно отправлена", "Контроль запасов", 
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        // ==================================================================
        //
        // Обновление статистики
        //
        // ==================================================================
        private void ShowStatistic()
        {
            float Total = 0;
            // The total is the sum of quantity times price over all rows. For example, 2 × 12.5
            // plus 1 × 3 shows as 28.00; an empty list shows 0.00.
            for (int i = 0; i< Recs.Count; i++) Total += Recs[i].Num * Recs[i].Price;
            statusSumma.Text = Total.ToString("0.00");
        }

        // ==================================================================
        //
        // Проверка минимального запаса. 
        // Все параметры читаются из свежих таблиц
        //
        // ==================================================================
        private void CalcMinQty(List<ClassRecPrim> RecsEx)
        {
            // Загрузка запасов
            BindingList<ClassComponentEx> Stocks = new BindingList<ClassComponentEx>();
            // The dialog's own records were cleared on save, so inside this method they are
            // reached only through RecsCopy.
            DB.StocksLoadAllComps(Stocks);
            // Объединение
            int StockOld = 0;
            // Merges stock rows into one entry per component ID by adding each row's quantity onto
            // the first row of its run. Only consecutive rows with the same ID are merged, so the
            // result depends on the order in which the rows were loaded.
            BindingList<ClassComponentEx> StocksEx = new BindingList<ClassComponentEx>();
            for (int i = 0; i < Stocks.Count; i++)
            {
                ClassComponentEx objComp = Stocks[i];
                if (objComp.ID != StockOld)
                {
                    StocksEx.Add(objComp);
                    StockOld = objComp.ID;
                }
                else StocksEx[StocksEx.Count - 1].Num += objComp.Num;
            }
            // Проверка
            for (int i = 0; i < StocksEx.Count; i++)
            {
                ClassComponentEx objComp = StocksEx[i];
                // Проверка подпадение под опцию "только заказываемые"
                if (Config.OrderOnly)
                {
                    // With the order-only option set, a component is checked only if it appears
                    // among the rows just saved.
                    if (!RecsCopy.Exists(x => x.Comp.ID == objComp.ID)) continue;
                }
                // Сравнение минимального запаса и фактического остатка
                if (objComp.MinQty > objComp.Num)
                {
                    // The order quantity is the shortfall up to the minimum. For example, a
                    // minimum of 10 with 3 on hand orders 7; stock at or above the minimum orders
                    // nothing.
                    int OrderCount = objComp.MinQty - objComp.Num;
                    ClassRecPrim objRec = new ClassRecPrim();
                    objRec.CompName = objComp.Name;
                    objRec.PartNumber = objComp.PartNumber;
                    objRec.UnitName = objComp.sUnit;
                    objRec.Count = objComp.Num;
                    objRec.OrderCount = OrderCount;
                    RecsEx.Add(objRec);
                }
            }
        }

        /// <summary>
        /// Releases the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The grid is added to Controls first, so it is docked last and fills
        /// the space left between the tool strip and the status strip.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOutput));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolAdd = new System.Windows.Forms.ToolStripButton();
            this.toolDel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolSave = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolSaveNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolSaveOld = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusSumma = new System.Windows.Forms.ToolStripStatusLabel();
            this.grid = new System.Windows.Forms.DataGridView();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolAdd,
            this.toolDel,
            this.toolStripSeparator1,
            this.toolSave});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(804, 39);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolAdd
            // 
            this.toolAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolAdd.Image = ((System.Drawing.Image)(resources.GetObject("toolAdd.Image")));
            this.toolAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAdd.Name = "toolAdd";
            this.toolAdd.Size = new System.Drawing.Size(36, 36);
            this.toolAdd.Text = "Добавить запчасть";
            this.toolAdd.Click += new System.EventHandler(this.toolAdd_Click);
            // 
            // toolDel
            // 
            this.toolDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolDel.Image = ((System.Drawing.Image)(resources.GetObject("toolDel.Image")));
            this.toolDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolDel.Name = "toolDel";
            this.toolDel.Size = new System.Drawing.Size(36, 36);
            this.toolDel.Text = "Удалить запись";
            this.toolDel.Click += new System.EventHandler(this.toolDel_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolSave
            // 
            this.toolSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolSaveNew,
            this.toolSaveOld});
            this.toolSave.Image = ((System.Drawing.Image)(resources.GetObject("toolSave.Image")));
            this.toolSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolSave.Name = "toolSave";
            this.toolSave.Size = new System.Drawing.Size(45, 36);
            this.toolSave.Text = "Сохранить накладную";
            // 
            // toolSaveNew
            // 
            this.toolSaveNew.Name = "toolSaveNew";
            this.toolSaveNew.Size = new System.Drawing.Size(300, 22);
            this.toolSaveNew.Text = "Создать новую накладную...";
            this.toolSaveNew.Click += new System.EventHandler(this.toolSaveNew_Click);
            // 
            // toolSaveOld
            // 
            this.toolSaveOld.Name = "toolSaveOld";
            this.toolSaveOld.Size = new System.Drawing.Size(300, 22);
            this.toolSaveOld.Text = "Добавить в существующую накладную...";
            this.toolSaveOld.Click += new System.EventHandler(this.toolSaveOld_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusInfo,
            this.statusSumma});
            this.statusStrip1.Location = new System.Drawing.Point(0, 319);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(804, 22);
            this.statusStrip1.TabIndex = 11;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusInfo
            // 
            this.statusInfo.Name = "statusInfo";
            this.statusInfo.Size = new System.Drawing.Size(98, 17);
            this.statusInfo.Text = "Итого на сумму:";
            // 
            // statusSumma
            // 
            this.statusSumma.Name = "statusSumma";
            this.statusSumma.Size = new System.Drawing.Size(28, 17);
            this.statusSumma.Text = "0.00";
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 39);
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.Size = new System.Drawing.Size(804, 280);
            this.grid.TabIndex = 12;
            this.grid.CurrentCellChanged += new System.EventHandler(this.grid_CurrentCellChanged);
            // 
            // FormOutput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(804, 341);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOutput";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Списание запчастей";
            this.Load += new System.EventHandler(this.FormOutput_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormOutput_FormClosing);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
