/*
 * Fills a read-only dialog from the static ClassLic values: the activation code goes in a text
 * box, and each licence fact becomes a two-column row of the details list, with the level's limits
 * shown as numbers or as unlimited.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// The licence state ClassLic found at start: level, state, this computer's activation code,
	/// the licence holder and date, and the limits of the level. Read-only.
	/// </summary>
	public class FormLic : Form
	{
		private Label label1;
		private TextBox txtCode;
		private ListView list;
		private Button btnOK;

		public FormLic()
		{
			InitializeComponent();
			txtCode.Text = ClassLic.ActivationCode;
			ClassLicense l = ClassLic.License;
			Add("Уровень лицензии", ClassLic.LicName);
			Add("Состояние", ClassLic.StateName);
			Add("Владелец", l.Holder);
			Add("E-mail", l.Email);
			// DateTime.MinValue means no date is set, so the value cell is left empty.
			Add("Дата", l.Date == DateTime.MinValue ? "" : l.Date.ToShortDateString());
			Add("Секций склада, не более", Limit(ClassLic.MaxStores));
			Add("Объектов ремонта, не более", Limit(ClassLic.MaxVehicles));
			Add("Наименований на складе, не более", Limit(ClassLic.MaxStockComps));
			Add("Количество на складе, не более", Limit(ClassLic.MaxStockCount));
		}

		private static string Limit(int n)
		{
			// int.MaxValue is the no-limit marker; any other count, e.g. 50, is shown as "50".
			return n == int.MaxValue ? "без ограничений" : n.ToString();
		}

		private void Add(string name, string value)
		{
			list.Items.Add(name).SubItems.Add(value);
		}

		private void InitializeComponent()
		{
			label1 = new Label();
			txtCode = new TextBox();
			list = new ListView();
			btnOK = new Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(12, 15);
			label1.Text = "Код активации:";
			// 
			// txtCode
			// 
			txtCode.Location = new Point(110, 12);
			txtCode.Name = "txtCode";
			txtCode.ReadOnly = true;
			txtCode.Size = new Size(292, 20);
			txtCode.TabIndex = 0;
			// 
			// list
			// 
			list.Columns.Add("Параметр", 210);
			list.Columns.Add("Значение", 165);
			list.FullRowSelect = true;
			list.Location = new Point(12, 42);
			list.Name = "list";
			list.Size = new Size(390, 200);
			list.TabIndex = 1;
			list.View = View.Details;
			// 
			// btnOK
			// 
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(320, 250);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(82, 30);
			btnOK.TabIndex = 2;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			// 
			// FormLic
			// 
			this.AcceptButton = btnOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = btnOK;
			this.ClientSize = new Size(414, 292);
			this.Controls.Add(label1);
			this.Controls.Add(txtCode);
			this.Controls.Add(list);
			this.Controls.Add(btnOK);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormLic";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Информация о лицензии";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
