/*
 * Receipt lines are kept in Recs, which is bound to the grid. toolAdd picks a part, fills in the
 * provider's last price, lets the user edit the line in FormInput and checks the licence before
 * adding it. Both save commands first require a section (StoreChosen). A new header is built from
 * the panel, or an existing document is picked in FormNacl. Save then writes the document and all
 * lines through DocAddFull and clears the list on success. Closing with unsaved lines asks for
 * confirmation.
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
	/// Поступление запчастей: the receipt, counterpart of FormOutput. All lines go into the one
	/// section chosen in the header.
	/// </summary>
	public class FormInputs : Form
	{
		ClassDB DB;
		ClassConfig Config;
		BindingList<ClassRec> Recs;       // Записи прихода по одной накладной
		/// <summary>
		/// Stays null until a section is picked with btnStore.
		/// </summary>
		ClassStore _Store;                // Секция склада, куда поступают запчасти
		private ToolStrip toolStrip1;
		private ToolStripButton toolAdd;
		private ToolStripButton toolDel;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripDropDownButton toolSave;
		private ToolStripMenuItem toolSaveNew;
		private ToolStripMenuItem toolSaveOld;
		private Panel panel1;
		private ComboBox cbProvider;
		private TextBox txtStore;
		private Button btnStore;
		private DateTimePicker dtData;
		private TextBox txtDocN;
		private ComboBox cbCurr;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel statusInfo;
		private ToolStripStatusLabel statusSumma;
		private DataGridView grid;

		public FormInputs(ClassDB objDB, ClassConfig objConfig)
		{
			InitializeComponent();
			DB = objDB;
			Config = objConfig;
			Recs = new BindingList<ClassRec>();
			ClassKeyPressed.ControlForm(FormMain.Conf, this);
		}

		/// <summary>
		/// The licence limits on stock: after the receipt, at most ClassLic.MaxStockComps different
		/// parts and ClassLic.MaxStockCount pieces may be in stock (FREE: 20 and 40).
		/// </summary>
		public static bool LicAllows(ClassDB db, IEnumerable<ClassRec> recs)
		{
			// Example: stock holds 18 parts and 35 pieces, and the lines are 3 pieces of a stocked
			// part and 2 of an unstocked one. comps becomes 19, and the piece total becomes 35 + 5
			// = 40.
			int comps = db.StockComps();
			// Distinct makes two lines for the same new part count as one new part.
			foreach (int id in recs.Select(r => r.Comp.ID).Distinct())
			{
				BindingList<ClassComponentEx> list = new BindingList<ClassComponentEx>();
				db.StocksLoadByFilter(new ClassFilter { IsComp = true, CompID = id }, list);
				// A part counts as new only when there is no stock row for it at all.
				if (list.Count == 0) comps++;
			}
			// The piece limit counts every line, including lines for parts already in stock.
			return comps <= ClassLic.MaxStockComps && db.StockCount() + recs.Sum(r => r.Num) <= ClassLic.MaxStockCount;
		}

		private void FormInputs_Load(object sender, EventArgs e)
		{
			toolDel.Enabled = false;
			toolSave.Enabled = false;
			cbProvider.DisplayMember = "Name";
			// The placeholder is at index 0. "as ClassProvider" turns it into null, so the price
			// lookup and the saved document leave the provider out.
			cbProvider.Items.Add("<не указан>");
			foreach (ClassProvider p in DB.Providers) cbProvider.Items.Add(p);
			cbProvider.SelectedIndex = 0;
			cbCurr.DisplayMember = "Name";
			foreach (ClassCurrency c in DB.Currencies)
			{
				cbCurr.Items.Add(c);
				if (c.ID == DB.BaseCurrency.ID) cbCurr.SelectedItem = c;
			}
			if (Config.AutoNo) txtDocN.Text = DB.DocsGetAutoNo(ClassDoc.enumKind.Input).ToString();
			grid.AutoGenerateColumns = false;
			grid.RowHeadersVisible = false;
			// Each row holds a bound property, a header and a width. For i > 4 (Num, sPrice,
			// sSumma) the text is right-aligned.
			string[,] cols = { { "SN", "№ п/п", "40" }, { "CompName", "Наименование запчасти", "220" }, { "PartNumber", "Номер по каталогу", "100" },
				{ "Manufact", "Производитель", "100" }, { "sUnit", "Ед. изм.", "40" }, { "Num", "Кол-во", "50" }, { "sPrice", "Цена", "70" }, { "sSumma", "Сумма", "70" } };
			for (int i = 0; i < cols.GetLength(0); i++)
			{
				grid.Columns.Add(cols[i, 0], cols[i, 1]);
				// With AutoGenerateColumns off, each column shows data only through its
				// DataPropertyName.
				grid.Columns[i].DataPropertyName = cols[i, 0];
				grid.Columns[i].Width = int.Parse(cols[i, 2]);
				if (i > 4) grid.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			}
			grid.Columns["sUnit"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			grid.DataSource = Recs;
		}

		private void FormInputs_FormClosing(object sender, FormClosingEventArgs e)
		{
			// With an empty list the form closes without asking, including right after a
			// successful save.
			if (Recs.Count == 0) return;
			if (MessageBox.Show("Записи не сохранены.\r\nВведенные данные будут утеряны.\r\nЗакрыть диалоговое окно?", "Закрыть",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) e.Cancel = true;
		}

		private void grid_CurrentCellChanged(object sender, EventArgs e)
		{
			toolDel.Enabled = grid.CurrentRow != null;
			toolSave.Enabled = grid.CurrentRow != null;
		}

		private void btnStore_Click(object sender, EventArgs e)
		{
			FormStore f = new FormStore(DB);
			if (_Store != null) f.SelectedStore = _Store;
			if (f.ShowDialog(this) != DialogResult.OK) return;
			_Store = f.SelectedStore;
			// A section whose ID is 0 shows as empty text, and StoreChosen rejects it.
			txtStore.Text = _Store.ID != 0 ? _Store.Name : "";
		}

		private void toolAdd_Click(object sender, EventArgs e)
		{
			FormComponents f = new FormComponents(DB, Config);
			f.ShowDialog(this);
			if (f.SelectedComponent == null) return;
			ClassRec objRec = new ClassRec();
			objRec.SN = Recs.Count == 0 ? 1 : Recs.Max(r => r.SN) + 1;
			objRec.Comp = new ClassComponentEx(f.SelectedComponent);
			objRec.Num = 1;
			// The last price of this part from the chosen provider, when there was one.
			ClassProvider prov = cbProvider.SelectedItem as ClassProvider;
			if (prov != null) DB.RecLastLoad(objRec.Comp.ID, prov.ID, objRec);
			// Cancelling FormInput drops the line, and no licence check is made.
			if (new FormInput(objRec).ShowDialog(this) != DialogResult.OK) return;
			// The check covers the new line together with the lines already listed.
			if (!LicAllows(DB, Recs.Concat(new[] { objRec })))
			{
				MessageBox.Show("Ограничение лицензии " + ClassLic.LicName + ": на складе не более " + ClassLic.MaxStockComps +
					" наименований и " + ClassLic.MaxStockCount + " единиц запчастей.\r\nОперация невозможна",
					"Добавить", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			Recs.Add(objRec);
			// The new line becomes current (Mono does not move to a row added to the bound list).
			grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells[0];
			ShowStatistic();
		}

		private void toolDel_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show("Удалить запись?", "Удалить",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return;
			// toolDel is enabled only while CurrentRow is not null, so the row exists here.
			Recs.Remove(grid.CurrentRow.DataBoundItem as ClassRec);
			ShowStatistic();
		}

		private void toolSaveNew_Click(object sender, EventArgs e)
		{
			if (!StoreChosen()) return;
			ClassDoc objDoc = new ClassDoc();
			objDoc.Kind = ClassDoc.enumKind.Input;
			objDoc.Data = dtData.Value.Date;
			objDoc.DocN = txtDocN.Text.Trim();
			ClassProvider prov = cbProvider.SelectedItem as ClassProvider;
			if (prov != null) { objDoc.Provider = prov.ID; objDoc.ProviderName = prov.Name; }
			objDoc.Curr = new ClassCurrency((ClassCurrency)cbCurr.SelectedItem);
			Save(objDoc);
		}

		private void toolSaveOld_Click(object sender, EventArgs e)
		{
			if (!StoreChosen()) return;
			FormNacl f = new FormNacl(DB, Config, ClassDoc.enumKind.Input, true);
			f.ShowDialog(this);
			// Only a document confirmed with OK receives the lines.
			if (f.DialogResult != DialogResult.OK) return;
			Save(f.SelectedDoc);
		}

		/// <summary>
		/// DocAddFull puts the stock of every line into Doc.Store, so a section must be chosen.
		/// </summary>
		private bool StoreChosen()
		{
			if (_Store != null && _Store.ID != 0) return true;
			MessageBox.Show("Выберите секцию склада", "Сохранить", MessageBoxButtons.OK, MessageBoxIcon.Information);
			return false;
		}

		private void Save(ClassDoc Doc)
		{
			// A loaded document carries no section, so the chosen one is set for both ways; each line
			// records it too (RecAdd writes the line's own section, not the part's priority one).
			Doc.Store = _Store;
			foreach (ClassRec r in Recs) r.Comp.Store = _Store;
			// On failure Recs is kept, so the user can retry without entering the lines again.
			if (!DB.DocAddFull(Doc, Recs))
			{
				MessageBox.Show("Сбой при сохранении накладной", "Сохранить", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			Recs.Clear();
			ShowStatistic();
			if (Config.AutoNo) txtDocN.Text = DB.DocsGetAutoNo(ClassDoc.enumKind.Input).ToString();
			MessageBox.Show("Накладная успешно сохранена", "Сохранить", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void ShowStatistic()
		{
			// Example: lines of 3 × 12.50 and 2 × 4 show "45.50".
			statusSumma.Text = Recs.Sum(r => r.Num * r.Price).ToString("0.00");
		}

		/// <summary>
		/// The Fill grid is added first and the toolbar last, so in the docking order the toolbar
		/// sits on top, the panel below it, the status bar at the bottom, and the grid takes the
		/// space that remains. The panel's captions come from parallel arrays: caption i is placed
		/// at (xs[i], ys[i]).
		/// </summary>
		private void InitializeComponent()
		{
			toolStrip1 = new ToolStrip();
			toolAdd = new ToolStripButton();
			toolDel = new ToolStripButton();
			toolStripSeparator1 = new ToolStripSeparator();
			toolSave = new ToolStripDropDownButton();
			toolSaveNew = new ToolStripMenuItem();
			toolSaveOld = new ToolStripMenuItem();
			panel1 = new Panel();
			cbProvider = new ComboBox();
			txtStore = new TextBox();
			btnStore = new Button();
			dtData = new DateTimePicker();
			txtDocN = new TextBox();
			cbCurr = new ComboBox();
			statusStrip1 = new StatusStrip();
			statusInfo = new ToolStripStatusLabel();
			statusSumma = new ToolStripStatusLabel();
			grid = new DataGridView();
			toolStrip1.SuspendLayout();
			panel1.SuspendLayout();
			statusStrip1.SuspendLayout();
			((ISupportInitialize)grid).BeginInit();
			this.SuspendLayout();
			// toolStrip1
			toolStrip1.Items.AddRange(new ToolStripItem[] { toolAdd, toolDel, toolStripSeparator1, toolSave });
			toolStrip1.Name = "toolStrip1";
			// toolAdd
			toolAdd.Name = "toolAdd";
			toolAdd.Text = "Добавить запчасть";
			toolAdd.Click += new EventHandler(toolAdd_Click);
			// toolDel
			toolDel.Name = "toolDel";
			toolDel.Text = "Удалить запись";
			toolDel.Click += new EventHandler(toolDel_Click);
			// toolSave
			toolSave.DropDownItems.AddRange(new ToolStripItem[] { toolSaveNew, toolSaveOld });
			toolSave.Name = "toolSave";
			toolSave.Text = "Сохранить накладную";
			// toolSaveNew
			toolSaveNew.Name = "toolSaveNew";
			toolSaveNew.Text = "Создать новую накладную";
			toolSaveNew.Click += new EventHandler(toolSaveNew_Click);
			// toolSaveOld
			toolSaveOld.Name = "toolSaveOld";
			toolSaveOld.Text = "Добавить в существующую накладную...";
			toolSaveOld.Click += new EventHandler(toolSaveOld_Click);
			// panel1
			string[] captions = { "Поставщик", "Секция склада", "Дата", "Номер", "Валюта" };
			int[] xs = { 10, 10, 450, 450, 600 }, ys = { 11, 38, 11, 38, 11 };
			for (int i = 0; i < captions.Length; i++)
				panel1.Controls.Add(new Label { AutoSize = true, Location = new Point(xs[i], ys[i]), Text = captions[i] });
			panel1.Controls.AddRange(new Control[] { cbProvider, txtStore, btnStore, dtData, txtDocN, cbCurr });
			panel1.Dock = DockStyle.Top;
			panel1.Size = new Size(804, 62);
			// cbProvider
			cbProvider.DropDownStyle = ComboBoxStyle.DropDownList;
			cbProvider.Location = new Point(100, 8);
			cbProvider.Size = new Size(300, 21);
			cbProvider.TabIndex = 0;
			// txtStore
			txtStore.Location = new Point(100, 35);
			txtStore.ReadOnly = true;
			txtStore.Size = new Size(266, 20);
			txtStore.TabStop = false;
			// btnStore
			btnStore.Location = new Point(372, 33);
			btnStore.Size = new Size(28, 23);
			btnStore.TabIndex = 1;
			btnStore.Text = "...";
			btnStore.Click += new EventHandler(btnStore_Click);
			// dtData
			dtData.Format = DateTimePickerFormat.Short;
			dtData.Location = new Point(500, 8);
			dtData.Size = new Size(90, 20);
			dtData.TabIndex = 2;
			// txtDocN
			txtDocN.Location = new Point(500, 35);
			txtDocN.Size = new Size(90, 20);
			txtDocN.TabIndex = 3;
			// cbCurr
			cbCurr.DropDownStyle = ComboBoxStyle.DropDownList;
			cbCurr.Location = new Point(650, 8);
			cbCurr.Size = new Size(145, 21);
			cbCurr.TabIndex = 4;
			// statusStrip1
			statusStrip1.Items.AddRange(new ToolStripItem[] { statusInfo, statusSumma });
			statusStrip1.Name = "statusStrip1";
			// statusInfo
			statusInfo.Text = "Итого на сумму:";
			// statusSumma
			statusSumma.Text = "0.00";
			// grid
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.AllowUserToResizeRows = false;
			grid.BorderStyle = BorderStyle.Fixed3D;
			grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			grid.Dock = DockStyle.Fill;
			grid.MultiSelect = false;
			grid.Name = "grid";
			grid.ReadOnly = true;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.TabIndex = 5;
			grid.CurrentCellChanged += new EventHandler(grid_CurrentCellChanged);
			// FormInputs
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(804, 361);
			this.Controls.Add(grid);
			this.Controls.Add(panel1);
			this.Controls.Add(statusStrip1);
			this.Controls.Add(toolStrip1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormInputs";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Поступление запчастей";
			this.Load += new EventHandler(FormInputs_Load);
			this.FormClosing += new FormClosingEventHandler(FormInputs_FormClosing);
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			statusStrip1.ResumeLayout(false);
			statusStrip1.PerformLayout();
			((ISupportInitialize)grid).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
