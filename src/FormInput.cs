/*
 * Edits the quantity and price of one incoming record that the caller passes in, and shows its
 * serial number, part name and manufacturer read-only. Load copies the record into the controls,
 * and the two spinners recompute the line total on every change. The save button writes the
 * quantity and price back into the same object, so the caller reads the changes through Rec once
 * ShowDialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	public class FormInput : Form
	{
		private ClassRec _Rec;
		private IContainer components;
		private GroupBox groupBox1;
		private Label label3;
		private Label label5;
		private Label label2;
		private TextBox txtSN;
		private Label label1;
		internal Button btnOK;
		private TextBox txtName;
		private Label label6;
		private TextBox txtManufact;
		private TextBox txtSumma;
		private Label label7;
		private NumericUpDown numNum;
		private NumericUpDown numPrice;

		/// <summary>
		/// Возвращает измененную запись о приходе компонента
		/// </summary>
		public ClassRec Rec { get { return _Rec; } }

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="newRec">Приходная запись - часть состава в котором указано количество компонентов и их цена</param>
		public FormInput(ClassRec newRec)
		{
			InitializeComponent();
			_Rec = newRec;
		}

		private void FormInput_Load(object sender, EventArgs e)
		{
			txtSN.Text = _Rec.SN.ToString();
			txtName.Text = _Rec.Comp.Name;
			txtManufact.Text = _Rec.Comp.ManufactName;
			// Assigning a value outside the spinner's range of 0 to 10000 throws. A value that
			// differs from the current one raises ValueChanged, which fills the total without an
			// explicit call.
			numNum.Value = _Rec.Num;
			numPrice.Value = (decimal)_Rec.Price;
		}

		private void numNum_ValueChanged(object sender, EventArgs e)
		{
			// The total is quantity times price in decimal, shown with two decimals; for example,
			// 3 × 12.5 is shown as 37.50.
			txtSumma.Text = (numNum.Value * numPrice.Value).ToString("0.00");
		}

		private void numPrice_ValueChanged(object sender, EventArgs e)
		{
			txtSumma.Text = (numNum.Value * numPrice.Value).ToString("0.00");
		}

		/// <summary>
		/// Событие: нажата кнопка "Сохранить"
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOK_Click(object sender, EventArgs e)
		{
			// A zero price needs confirmation, and No is the default button, so pressing Enter
			// leaves the dialog open.
			if (numPrice.Value == 0)
				if (MessageBox.Show("Не указана цена запчасти.\r\nСохранить в любом случае?", "Сохранить",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
						 == DialogResult.No) return;
			// The passed-in record is changed in place; closing any other way leaves it untouched.
			_Rec.Num = (int)numNum.Value;
			_Rec.Price = (float)numPrice.Value;
			DialogResult = DialogResult.OK;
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormInput));
			groupBox1 = new GroupBox();
			numPrice = new NumericUpDown();
			txtSumma = new TextBox();
			label7 = new Label();
			numNum = new NumericUpDown();
			label6 = new Label();
			txtManufact = new TextBox();
			txtName = new TextBox();
			label3 = new Label();
			label5 = new Label();
			label2 = new Label();
			txtSN = new TextBox();
			label1 = new Label();
			btnOK = new Button();
			groupBox1.SuspendLayout();
			((ISupportInitialize)numPrice).BeginInit();
			((ISupportInitialize)numNum).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(numPrice);
			groupBox1.Controls.Add(txtSumma);
			groupBox1.Controls.Add(label7);
			groupBox1.Controls.Add(numNum);
			groupBox1.Controls.Add(label6);
			groupBox1.Controls.Add(txtManufact);
			groupBox1.Controls.Add(txtName);
			groupBox1.Controls.Add(label3);
			groupBox1.Controls.Add(label5);
			groupBox1.Controls.Add(label2);
			groupBox1.Controls.Add(txtSN);
			groupBox1.Controls.Add(label1);
			groupBox1.Location = new Point(9, 5);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(691, 61);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			// 
			// numPrice
			// 
			numPrice.DecimalPlaces = 2;
			numPrice.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
			numPrice.Location = new Point(492, 28);
			numPrice.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
			numPrice.Name = "numPrice";
			numPrice.Size = new Size(85, 20);
			numPrice.TabIndex = 1;
			// Left-aligned: Mono draws a right-aligned number under the spin buttons.
			numPrice.TextAlign = HorizontalAlignment.Left;
			numPrice.ValueChanged += new EventHandler(numPrice_ValueChanged);
			// 
			// txtSumma
			// 
			txtSumma.Location = new Point(589, 28);
			txtSumma.Name = "txtSumma";
			txtSumma.ReadOnly = true;
			txtSumma.Size = new Size(89, 20);
			txtSumma.TabIndex = 26;
			txtSumma.TabStop = false;
			txtSumma.Text = "0.00";
			txtSumma.TextAlign = HorizontalAlignment.Right;
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new Point(587, 14);
			label7.Name = "label7";
			label7.Size = new Size(41, 13);
			label7.TabIndex = 25;
			label7.Text = "Сумма";
			// 
			// numNum
			// 
			numNum.Location = new Point(418, 28);
			numNum.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			numNum.Name = "numNum";
			numNum.Size = new Size(61, 20);
			numNum.TabIndex = 0;
			numNum.TextAlign = HorizontalAlignment.Left;
			numNum.Value = new decimal(new int[] { 1, 0, 0, 0 });
			numNum.ValueChanged += new EventHandler(numNum_ValueChanged);
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new Point(490, 14);
			label6.Name = "label6";
			label6.Size = new Size(33, 13);
			label6.TabIndex = 22;
			label6.Text = "Цена";
			// 
			// txtManufact
			// 
			txtManufact.Location = new Point(286, 28);
			txtManufact.Name = "txtManufact";
			txtManufact.ReadOnly = true;
			txtManufact.Size = new Size(120, 20);
			txtManufact.TabIndex = 19;
			txtManufact.TabStop = false;
			// 
			// txtName
			// 
			txtName.Location = new Point(68, 28);
			txtName.Name = "txtName";
			txtName.ReadOnly = true;
			txtName.Size = new Size(206, 20);
			txtName.TabIndex = 18;
			txtName.TabStop = false;
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new Point(415, 14);
			label3.Name = "label3";
			label3.Size = new Size(41, 13);
			label3.TabIndex = 17;
			label3.Text = "Кол-во";
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new Point(283, 14);
			label5.Name = "label5";
			label5.Size = new Size(86, 13);
			label5.TabIndex = 16;
			label5.Text = "Производитель";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new Point(65, 14);
			label2.Name = "label2";
			label2.Size = new Size(132, 13);
			label2.TabIndex = 5;
			label2.Text = "Наименование запчасти";
			// 
			// txtSN
			// 
			txtSN.Location = new Point(15, 28);
			txtSN.Name = "txtSN";
			txtSN.ReadOnly = true;
			txtSN.Size = new Size(42, 20);
			txtSN.TabIndex = 1;
			txtSN.TabStop = false;
			txtSN.Text = "1";
			txtSN.TextAlign = HorizontalAlignment.Center;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(12, 14);
			label1.Name = "label1";
			label1.Size = new Size(38, 13);
			label1.TabIndex = 3;
			label1.Text = "№ п/п";
			// 
			// btnOK
			// 
			btnOK.Image = (Image)resources.GetObject("btnOK.Image");
			btnOK.Location = new Point(605, 72);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(95, 30);
			btnOK.TabIndex = 1;
			btnOK.Text = "Сохранить";
			btnOK.TextAlign = ContentAlignment.MiddleRight;
			btnOK.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += new EventHandler(btnOK_Click);
			// 
			// FormInput
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(710, 109);
			this.Controls.Add(btnOK);
			this.Controls.Add(groupBox1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormInput";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Запись в накладной";
			this.Load += new EventHandler(FormInput_Load);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			((ISupportInitialize)numPrice).EndInit();
			((ISupportInitialize)numNum).EndInit();
			this.ResumeLayout(false);
		}
	}
}
