/*
 * Login dialog: the chosen user's Password is compared with the typed text, and a match sets
 * DB.Users.ActiveUser.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Asks for a user and password; a right password makes the user active and returns OK, a
	/// wrong one returns Cancel.
	/// </summary>
	public class FormLogin : Form
	{
		private ClassDB DB;
		private ComboBox cbUser;
		private TextBox txtPassword;
		private Label label1;
		private Label label2;
		private Button btnOK;
		private Button btnCancel;

		/// <summary>
		/// Конструктор
		/// </summary>
		public FormLogin(ClassDB objDB)
		{
			InitializeComponent();
			DB = objDB;
			cbUser.DisplayMember = "Name";
			foreach (ClassUser obj in DB.Users.Items)
			{
				cbUser.Items.Add(obj);
			}
			if (cbUser.Items.Count > 0)
			{
				// The first user is preselected and focus starts in the password box.
				cbUser.SelectedIndex = 0;
			}
			ActiveControl = txtPassword;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			ClassUser obj = cbUser.SelectedItem as ClassUser;
			// With no users listed, SelectedItem is null and the result is Cancel.
			if (obj != null && obj.Password == txtPassword.Text)
			{
				DB.Users.ActiveUser = obj;
				DialogResult = DialogResult.OK;
			}
			else
			{
				DialogResult = DialogResult.Cancel;
			}
			// Closes after either outcome, so a wrong password ends the dialog.
			Close();
		}

		private void InitializeComponent()
		{
			cbUser = new ComboBox();
			txtPassword = new TextBox();
			label1 = new Label();
			label2 = new Label();
			btnOK = new Button();
			btnCancel = new Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(12, 15);
			label1.Name = "label1";
			label1.Text = "Пользователь:";
			// 
			// cbUser
			// 
			cbUser.DropDownStyle = ComboBoxStyle.DropDownList;
			cbUser.Location = new Point(110, 12);
			cbUser.Name = "cbUser";
			cbUser.Size = new Size(170, 21);
			cbUser.TabIndex = 0;
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new Point(12, 45);
			label2.Name = "label2";
			label2.Text = "Пароль:";
			// 
			// txtPassword
			// 
			txtPassword.Location = new Point(110, 42);
			txtPassword.Name = "txtPassword";
			txtPassword.PasswordChar = '*';
			txtPassword.Size = new Size(170, 20);
			txtPassword.TabIndex = 1;
			// 
			// btnOK
			// 
			btnOK.Location = new Point(110, 75);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(82, 26);
			btnOK.TabIndex = 2;
			btnOK.Text = "Войти";
			btnOK.Click += new EventHandler(btnOK_Click);
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(198, 75);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(82, 26);
			btnCancel.TabIndex = 3;
			btnCancel.Text = "Отмена";
			// 
			// FormLogin
			// 
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(294, 113);
			this.Controls.Add(label1);
			this.Controls.Add(cbUser);
			this.Controls.Add(label2);
			this.Controls.Add(txtPassword);
			this.Controls.Add(btnOK);
			this.Controls.Add(btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormLogin";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Авторизация";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
