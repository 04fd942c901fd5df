/*
 * The constructor copies the user's fields into the controls. OK writes them back onto the same
 * object before saving. When the save fails, the old name, password and grants are restored, and
 * the dialog stays open with a warning.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Name, password and rights of one user, edited in place. A user with ID 0 is added
	/// (UserAdd sets the ID), any other is saved with UserEdit.
	/// </summary>
	public class FormUser : Form
	{
		private ClassDB DB;
		private ClassUser User;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private Label label1;
		private Label label2;
		private TextBox txtName;
		private TextBox txtPassword;
		private CheckBox cbAdd;
		private CheckBox cbDel;
		private CheckBox cbEdit;
		private CheckBox cbAdm;
		private Button btnOK;
		private Button btnCancel;

		public FormUser(ClassDB objDB, ClassUser objUser)
		{
			InitializeComponent();
			DB = objDB;
			User = objUser;
			txtName.Text = User.Name;
			txtPassword.Text = User.Password;
			cbAdd.Checked = User.GrantAdd;
			cbDel.Checked = User.GrantDel;
			cbEdit.Checked = User.GrantEdit;
			cbAdm.Checked = User.GrantAdm;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The old values are kept because the fields are overwritten before the result of the
			// save is known.
			string name = User.Name, password = User.Password;
			// The whole value is kept so that the bits above 8 survive. For example, old 22 with
			// only Add ticked gives (22 & ~15) | 1 = 17.
			int grants = User.Grants;
			User.Name = txtName.Text;
			User.Password = txtPassword.Text;
			// Bits 1 add, 2 delete, 4 edit, 8 administration; other bits are kept.
			User.Grants = (grants & ~15) | (cbAdd.Checked ? 1 : 0) | (cbDel.Checked ? 2 : 0) | (cbEdit.Checked ? 4 : 0) | (cbAdm.Checked ? 8 : 0);
			// A new user counts as saved when UserAdd returns a nonzero ID.
			if (User.ID == 0 ? DB.UserAdd(User) != 0 : DB.UserEdit(User))
			{
				DialogResult = DialogResult.OK;
				Close();
				return;
			}
			User.Name = name;
			User.Password = password;
			User.Grants = grants;
			MessageBox.Show("Операция не завершена", "Пользователь", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Only the caption and the vertical position vary between the checkboxes.
		/// </summary>
		private static CheckBox Check(string text, int y)
		{
			return new CheckBox { Text = text, Location = new Point(14, y), Size = new Size(240, 20) };
		}

		private void InitializeComponent()
		{
			groupBox1 = new GroupBox();
			groupBox2 = new GroupBox();
			label1 = new Label();
			label2 = new Label();
			txtName = new TextBox();
			txtPassword = new TextBox();
			cbAdd = Check("Добавление (поступление запчастей)", 20);
			cbDel = Check("Удаление (списание запчастей)", 44);
			cbEdit = Check("Редактирование (удаление данных)", 68);
			cbAdm = Check("Администрирование (пользователи)", 92);
			btnOK = new Button();
			btnCancel = new Button();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			groupBox1.Controls.AddRange(new Control[] { label1, txtName, label2, txtPassword });
			groupBox1.Location = new Point(12, 12);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(275, 80);
			groupBox1.TabIndex = 0;
			groupBox1.TabStop = false;
			groupBox1.Text = "Пользователь";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(14, 22);
			label1.Text = "Имя:";
			// 
			// txtName
			// 
			txtName.Location = new Point(90, 19);
			txtName.MaxLength = 20;
			txtName.Name = "txtName";
			txtName.Size = new Size(165, 20);
			txtName.TabIndex = 0;
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new Point(14, 48);
			label2.Text = "Пароль:";
			// 
			// txtPassword
			// 
			txtPassword.Location = new Point(90, 45);
			txtPassword.MaxLength = 10;
			txtPassword.Name = "txtPassword";
			txtPassword.PasswordChar = '*';
			txtPassword.Size = new Size(165, 20);
			txtPassword.TabIndex = 1;
			// 
			// groupBox2
			// 
			groupBox2.Controls.AddRange(new Control[] { cbAdd, cbDel, cbEdit, cbAdm });
			groupBox2.Location = new Point(12, 98);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new Size(275, 120);
			groupBox2.TabIndex = 1;
			groupBox2.TabStop = false;
			groupBox2.Text = "Права";
			// 
			// btnOK
			// 
			btnOK.Location = new Point(111, 226);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(82, 30);
			btnOK.TabIndex = 2;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += new EventHandler(btnOK_Click);
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(205, 226);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(82, 30);
			btnCancel.TabIndex = 3;
			btnCancel.Text = "Отмена";
			btnCancel.UseVisualStyleBackColor = true;
			// 
			// FormUser
			// 
			this.AcceptButton = btnOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = btnCancel;
			this.ClientSize = new Size(301, 268);
			this.Controls.Add(groupBox1);
			this.Controls.Add(groupBox2);
			this.Controls.Add(btnOK);
			this.Controls.Add(btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormUser";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Пользователь";
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
