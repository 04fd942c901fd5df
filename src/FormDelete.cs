/*
 * Each delete button passes one ClassDB delete method to Delete. Delete asks for confirmation,
 * runs the method, warns when it returns false and then reloads the counts. Row builds the four
 * label and button pairs inside InitializeComponent, and each label is kept in a field so that
 * ShowCounts can rewrite it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Shows how much data the database holds and deletes, after a confirmation, all documents,
	/// all stock, all sections or all repair objects.
	/// </summary>
	public class FormDelete : Form
	{
		private ClassDB DB;
		private Label lblDocs;
		private Label lblStock;
		private Label lblStores;
		private Label lblVehicles;
		private Button btnDocs;
		private Button btnStock;
		private Button btnStores;
		private Button btnVehicles;
		private Button btnClose;

		public FormDelete(ClassDB objDB)
		{
			// InitializeComponent has to run first, because Row creates the labels that ShowCounts
			// writes to.
			InitializeComponent();
			DB = objDB;
			ShowCounts();
		}

		private void ShowCounts()
		{
			lblDocs.Text = "Документы: " + DB.DocsCount();
			lblStock.Text = "Остатки: наименований " + DB.StockComps() + ", количество " + DB.StockCount() + ", сумма " + DB.StockSumma();
			lblStores.Text = "Секции склада: " + DB.Stores.Count;
			lblVehicles.Text = "Объекты ремонта: " + DB.Vehicles.Count;
		}

		/// <summary>
		/// Button2 (No) is the default, so pressing Enter declines. The counts are reloaded whether
		/// del succeeded or not, so the labels show what the database holds after the attempt.
		/// </summary>
		private void Delete(string what, Func<bool> del)
		{
			if (MessageBox.Show("Удалить " + what + " без возможности восстановления?" + Environment.NewLine + "Требуется подтверждение",
				"Удаление данных", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
			if (!del()) MessageBox.Show("Операция не завершена", "Удаление данных", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			ShowCounts();
		}

		private void btnDocs_Click(object sender, EventArgs e) { Delete("все документы", DB.DocsDel); }
		private void btnStock_Click(object sender, EventArgs e) { Delete("все остатки", DB.StocksDel); }
		private void btnStores_Click(object sender, EventArgs e) { Delete("все секции склада", DB.StoresDel); }
		private void btnVehicles_Click(object sender, EventArgs e) { Delete("все объекты ремонта", DB.VehiclesDel); }

		// One row: the count at the left and its delete button at the right.
		private Label Row(int y, Button btn, string name, EventHandler click)
		{
			btn.Location = new Point(400, y);
			btn.Name = name;
			btn.Size = new Size(82, 26);
			btn.Text = "Удалить";
			btn.UseVisualStyleBackColor = true;
			btn.Click += click;
			// Putting the 13-pixel label at y + 6 centres its text against the 26-pixel button of
			// the same row.
			Label lbl = new Label { Location = new Point(12, y + 6), Size = new Size(380, 13) };
			this.Controls.Add(lbl);
			this.Controls.Add(btn);
			return lbl;
		}

		/// <summary>
		/// Row adds each label and button to the form directly. btnClose is the CancelButton and
		/// has DialogResult Cancel, so both it and Esc close the form.
		/// </summary>
		private void InitializeComponent()
		{
			btnDocs = new Button();
			btnStock = new Button();
			btnStores = new Button();
			btnVehicles = new Button();
			btnClose = new Button();
			this.SuspendLayout();
			lblDocs = Row(12, btnDocs, "btnDocs", new EventHandler(btnDocs_Click));
			lblStock = Row(44, btnStock, "btnStock", new EventHandler(btnStock_Click));
			lblStores = Row(76, btnStores, "btnStores", new EventHandler(btnStores_Click));
			lblVehicles = Row(108, btnVehicles, "btnVehicles", new EventHandler(btnVehicles_Click));
			// 
			// btnClose
			// 
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Location = new Point(400, 150);
			btnClose.Name = "btnClose";
			btnClose.Size = new Size(82, 30);
			btnClose.Text = "Закрыть";
			btnClose.UseVisualStyleBackColor = true;
			// 
			// FormDelete
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = btnClose;
			this.ClientSize = new Size(494, 192);
			this.Controls.Add(btnClose);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDelete";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Удаление данных";
			this.ResumeLayout(false);
		}
	}
}
