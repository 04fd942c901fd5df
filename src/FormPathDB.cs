/*
 * Loads the connection settings from ClassConfig into two groups of controls, one per kind of
 * database, and copies them all back on OK. The radio buttons choose which group is enabled
 * through one shared handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Chooses the database: an Access/Jet file with its password, or an MS SQL Server database.
	/// The settings are written into config only on OK; the caller saves them.
	/// </summary>
	public class FormPathDB : Form
	{
		private ClassConfig Config;
		private RadioButton rbJet;
		private RadioButton rbSQL;
		private GroupBox gbJet;
		private GroupBox gbSQL;
		private TextBox txtPath;
		private Button btnPath;
		private TextBox txtPass;
		private TextBox txtServer;
		private RadioButton rbWindows;
		private RadioButton rbLogin;
		private TextBox txtLogin;
		private TextBox txtSQLPass;
		private TextBox txtDB;
		private Button btnOK;
		private Button btnCancel;

		/// <summary>
		/// Конструктор
		/// </summary>
		public FormPathDB(ClassConfig config)
		{
			InitializeComponent();
			Config = config;
			// DBMS 1 means SQL Server; any other value selects the Access file.
			rbJet.Checked = Config.DBMS != 1;
			rbSQL.Checked = Config.DBMS == 1;
			txtPath.Text = Config.PathDB;
			txtPass.Text = ClassCrypt.DecryptString(Config.PassDB);
			txtServer.Text = Config.SQLServer;
			// SQLCheck 0 is Windows authentication and 1 a SQL Server login; any other value
			// checks neither button.
			rbWindows.Checked = Config.SQLCheck == 0;
			rbLogin.Checked = Config.SQLCheck == 1;
			txtLogin.Text = Config.SQLLogin;
			txtSQLPass.Text = Config.SQLPassword;
			txtDB.Text = Config.SQLDB;
			// Called directly because setting Checked raises no event when the value does not
			// change, and the groups must still be enabled to match.
			rb_CheckedChanged(null, null);
		}

		/// <summary>
		/// rbJet and rbSQL sit on the form while rbWindows and rbLogin sit in gbSQL, so each pair
		/// is exclusive only within its own container.
		/// </summary>
		private void rb_CheckedChanged(object sender, EventArgs e)
		{
			gbJet.Enabled = rbJet.Checked;
			gbSQL.Enabled = rbSQL.Checked;
			txtLogin.Enabled = rbLogin.Checked;
			txtSQLPass.Enabled = rbLogin.Checked;
		}

		private void btnPath_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "База данных Access (*.mdb)|*.mdb|Все файлы (*.*)|*.*";
			dlg.FileName = txtPath.Text;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				txtPath.Text = dlg.FileName;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Both groups are written whatever the choice, so the settings of the unused database
			// are kept.
			Config.DBMS = rbSQL.Checked ? 1 : 0;
			Config.PathDB = txtPath.Text;
			Config.PassDB = ClassCrypt.EncryptString(txtPass.Text);
			Config.SQLServer = txtServer.Text;
			Config.SQLCheck = rbLogin.Checked ? 1 : 0;
			Config.SQLLogin = txtLogin.Text;
			Config.SQLPassword = txtSQLPass.Text;
			Config.SQLDB = txtDB.Text;
			DialogResult = DialogResult.OK;
			Close();
		}

		private static Label AddLabel(Control parent, string text, int y)
		{
			Label lbl = new Label();
			lbl.AutoSize = true;
			lbl.Location = new Point(10, y + 3);
			lbl.Text = text;
			parent.Controls.Add(lbl);
			return lbl;
		}

		private static TextBox AddText(Control parent, int y, bool password)
		{
			TextBox txt = new TextBox();
			txt.Location = new Point(110, y);
			txt.Size = new Size(260, 20);
			if (password)
			{
				txt.PasswordChar = '*';
			}
			parent.Controls.Add(txt);
			return txt;
		}

		private void InitializeComponent()
		{
			rbJet = new RadioButton();
			rbSQL = new RadioButton();
			gbJet = new GroupBox();
			gbSQL = new GroupBox();
			btnPath = new Button();
			rbWindows = new RadioButton();
			rbLogin = new RadioButton();
			btnOK = new Button();
			btnCancel = new Button();
			this.SuspendLayout();
			// 
			// rbJet
			// 
			rbJet.AutoSize = true;
			rbJet.Location = new Point(12, 10);
			rbJet.Name = "rbJet";
			rbJet.Text = "Файл базы данных MS Access";
			rbJet.CheckedChanged += new EventHandler(rb_CheckedChanged);
			// 
			// gbJet
			// 
			gbJet.Location = new Point(12, 33);
			gbJet.Name = "gbJet";
			gbJet.Size = new Size(410, 80);
			gbJet.Text = "MS Access";
			AddLabel(gbJet, "Путь к файлу:", 20);
			txtPath = AddText(gbJet, 20, false);
			txtPath.Size = new Size(230, 20);
			btnPath.Location = new Point(345, 18);
			btnPath.Size = new Size(55, 24);
			btnPath.Text = "...";
			btnPath.Click += new EventHandler(btnPath_Click);
			gbJet.Controls.Add(btnPath);
			AddLabel(gbJet, "Пароль:", 48);
			txtPass = AddText(gbJet, 48, true);
			// 
			// rbSQL
			// 
			rbSQL.AutoSize = true;
			rbSQL.Location = new Point(12, 122);
			rbSQL.Name = "rbSQL";
			rbSQL.Text = "MS SQL Server";
			rbSQL.CheckedChanged += new EventHandler(rb_CheckedChanged);
			// 
			// gbSQL
			// 
			gbSQL.Location = new Point(12, 145);
			gbSQL.Name = "gbSQL";
			gbSQL.Text = "MS SQL Server";
			AddLabel(gbSQL, "Сервер:", 20);
			txtServer = AddText(gbSQL, 20, false);
			rbWindows.AutoSize = true;
			rbWindows.Location = new Point(13, 48);
			rbWindows.Text = "Проверка подлинности Windows";
			rbWindows.CheckedChanged += new EventHandler(rb_CheckedChanged);
			gbSQL.Controls.Add(rbWindows);
			rbLogin.AutoSize = true;
			rbLogin.Location = new Point(13, 70);
			rbLogin.Text = "Проверка подлинности SQL Server";
			rbLogin.CheckedChanged += new EventHandler(rb_CheckedChanged);
			gbSQL.Controls.Add(rbLogin);
			AddLabel(gbSQL, "Пользователь:", 94);
			txtLogin = AddText(gbSQL, 94, false);
			AddLabel(gbSQL, "Пароль:", 120);
			txtSQLPass = AddText(gbSQL, 120, true);
			AddLabel(gbSQL, "База данных:", 146);
			txtDB = AddText(gbSQL, 146, false);
			gbSQL.Size = new Size(410, 175);
			// 
			// btnOK
			// 
			btnOK.Location = new Point(252, 327);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(82, 26);
			btnOK.Text = "OK";
			btnOK.Click += new EventHandler(btnOK_Click);
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(340, 327);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(82, 26);
			btnCancel.Text = "Отмена";
			// 
			// FormPathDB
			// 
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(434, 365);
			this.Controls.Add(rbJet);
			this.Controls.Add(gbJet);
			this.Controls.Add(rbSQL);
			this.Controls.Add(gbSQL);
			this.Controls.Add(btnOK);
			this.Controls.Add(btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPathDB";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Выбор базы данных";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
