/*
 * Shows the stored login flag and writes the new value through the database on OK. The dialog
 * closes only when that write succeeds; Cancel closes it with no write.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Turns the password request at program start on or off (Info.Login).
	/// </summary>
	public class FormAuth : Form
	{
		private ClassDB DB;
		private CheckBox cbLogin;
		private Button btnOK;
		private Button btnCancel;

		public FormAuth(ClassDB objDB)
		{
			InitializeComponent();
			DB = objDB;
			cbLogin.Checked = DB.Info.Login;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// On failure the dialog stays open, so the user can retry or cancel.
			if (!DB.LoginEdit(cbLogin.Checked))
			{
				MessageBox.Show("Операция не завершена", "Режим авторизации", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			cbLogin = new CheckBox();
			btnOK = new Button();
			btnCancel = new Button();
			this.SuspendLayout();
			// 
			// cbLogin
			// 
			cbLogin.Location = new Point(14, 14);
			cbLogin.Name = "cbLogin";
			cbLogin.Size = new Size(275, 20);
			cbLogin.TabIndex = 0;
			cbLogin.Text = "Запрашивать пароль при запуске программы";
			// 
			// btnOK
			// 
			btnOK.Location = new Point(111, 46);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(82, 30);
			btnOK.TabIndex = 1;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += new EventHandler(btnOK_Click);
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(205, 46);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(82, 30);
			btnCancel.TabIndex = 2;
			btnCancel.Text = "Отмена";
			btnCancel.UseVisualStyleBackColor = true;
			// 
			// FormAuth
			// 
			this.AcceptButton = btnOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = btnCancel;
			this.ClientSize = new Size(301, 88);
			this.Controls.Add(cbLogin);
			this.Controls.Add(btnOK);
			this.Controls.Add(btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAuth";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Параметры авторизации";
			this.ResumeLayout(false);
		}
	}
}
