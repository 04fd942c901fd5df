/*
 * Asks for part of a phone number and hands the typed text back through Phone when the Find button
 * closes the dialog with OK. If the dialog is closed any other way, Phone stays null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	public class FormVehicleFind : Form
	{
		private string _Phone;
		private IContainer components;
		private GroupBox groupBox1;
		private TextBox txtPhone;
		private Label label1;
		internal Button btnOK;

		/// <summary>
		/// Часть телефонного номера для удовлетворения выборки владельцам ТС
		/// </summary>
		public string Phone { get { return _Phone; } }

		/// <summary>
		/// Конструктор
		/// </summary>
		public FormVehicleFind()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Событие: нажата кнопка OK
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOK_Click(object sender, EventArgs e)
		{
			// The text is taken exactly as typed, with no trimming or checking, so it may be
			// empty.
			_Phone = txtPhone.Text;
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormVehicleFind));
			groupBox1 = new GroupBox();
			txtPhone = new TextBox();
			label1 = new Label();
			btnOK = new Button();
			groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(txtPhone);
			groupBox1.Controls.Add(label1);
			groupBox1.Location = new Point(12, 12);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(275, 55);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			groupBox1.Text = "Владелец объекта ремонта";
			// 
			// txtPhone
			// 
			txtPhone.Location = new Point(154, 19);
			txtPhone.Name = "txtPhone";
			txtPhone.Size = new Size(101, 20);
			txtPhone.TabIndex = 0;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(14, 22);
			label1.Name = "label1";
			label1.Size = new Size(134, 13);
			label1.TabIndex = 0;
			label1.Text = "Часть номера телефона:";
			// 
			// btnOK
			// 
			btnOK.Image = (Image)resources.GetObject("btnOK.Image");
			btnOK.Location = new Point(205, 73);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(82, 30);
			btnOK.TabIndex = 1;
			btnOK.Text = "Найти";
			btnOK.TextAlign = ContentAlignment.MiddleRight;
			btnOK.TextImageRelation = TextImageRelation.ImageBeforeText;
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += new EventHandler(btnOK_Click);
			// 
			// FormVehicleFind
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(301, 115);
			this.Controls.Add(btnOK);
			this.Controls.Add(groupBox1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormVehicleFind";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Найти объект ремонта";
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
