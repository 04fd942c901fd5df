/*
 * A fixed-size dialog with the product title and version and licence lines; its one button both
 * accepts and cancels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Product title, program and database versions and the licence level.
	/// </summary>
	public class FormAbout : Form
	{
		private Label lblTitle;
		private Label lblInfo;
		private Button btnOK;

		public FormAbout()
		{
			InitializeComponent();
			// Only the text before the first '+' of the product version is shown.
			lblInfo.Text = "Версия программы: " + Application.ProductVersion.Split('+')[0] + Environment.NewLine +
				"Версия базы данных: " + ClassDB.Version + Environment.NewLine +
				"Лицензия: " + ClassLic.LicName;
		}

		private void InitializeComponent()
		{
			lblTitle = new Label();
			lblInfo = new Label();
			btnOK = new Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			lblTitle.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold);
			lblTitle.Location = new Point(12, 12);
			lblTitle.Name = "lblTitle";
			lblTitle.Size = new Size(277, 26);
			lblTitle.Text = "Запчасти 2023";
			// 
			// lblInfo
			// 
			lblInfo.Location = new Point(14, 48);
			lblInfo.Name = "lblInfo";
			lblInfo.Size = new Size(275, 50);
			// 
			// btnOK
			// 
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(207, 104);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(82, 30);
			btnOK.TabIndex = 0;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			// 
			// FormAbout
			// 
			this.AcceptButton = btnOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = btnOK;
			this.ClientSize = new Size(301, 146);
			this.Controls.Add(lblTitle);
			this.Controls.Add(lblInfo);
			this.Controls.Add(btnOK);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAbout";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "О программе";
			this.ResumeLayout(false);
		}
	}
}
