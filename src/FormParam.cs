/*
 * Shows the program's settings on four tabs built in code and fills them from ClassConfig when the
 * form loads. btnOK_Click copies every value back. Hot keys pressed in txtHotKey are gathered in
 * NewKeys and merged into Config.FKeys only in btnOK_Click, so Cancel changes neither the settings
 * nor the keys.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Every setting of ClassConfig except the database connection. OK writes them back and saves
	/// the configuration file; hot keys changed on the last tab are applied only then.
	/// </summary>
	public class FormParam : Form
	{
		/// <summary>
		/// Given by the constructor; read in FormParam_Load and written back in btnOK_Click.
		/// </summary>
		private ClassConfig Config;
		/// <summary>
		/// Key pressed for each function since the form opened; a second press for the same
		/// function replaces the first.
		/// </summary>
		private Dictionary<enumFunction, Keys> NewKeys = new Dictionary<enumFunction, Keys>();
		/// <summary>
		/// Row captions for the key list, read by index in step with ClassFuncKeys.eFunctions, so
		/// there must be a name for each of its entries, in the same order.
		/// </summary>
		private static readonly string[] FuncNames = { "Открыть справочник запчастей", "Открыть окно с остатками",
			"Открыть окно товарной аналитики", "Кнопка «Просмотр»", "Кнопка «Добавить»", "Кнопка «Найти»",
			"Кнопка «Выбрать»", "Закрыть окно", "Открыть окно Bill-of-Materials" };

		private TabControl tabs;
		private NumericUpDown numPriceProcent, numPriceMethod, numRowH, numRowW, numPort;
		private TextBox txtSendFolder, txtCode, txtKey, txtDocColon, txtDocTop, txtDocBottom;
		private TextBox txtServer, txtLogin, txtPassword, txtFrom, txtTo, txtToCopy, txtSubject, txtBody, txtHotKey;
		private CheckBox cbStoreEx, cbBannerShow, cbReqVendor, cbAutoNo, cbFullNameVehicle, cbMinCalc, cbOrderOnly;
		private CheckBox cbHeadersSizeManual, cbActPartNum, cbSSL;
		private ListView lvKeys;
		private Button btnOK, btnCancel;

		public FormParam(ClassConfig config)
		{
			InitializeComponent();
			Config = config;
		}

		private void FormParam_Load(object sender, EventArgs e)
		{
			numPriceProcent.Value = Config.PriceProcent;
			numPriceMethod.Value = Config.PriceMethod;
			numRowH.Value = Config.RowH;
			numRowW.Value = Config.RowW;
			txtSendFolder.Text = Config.SendFolder;
			txtCode.Text = Config.Code;
			txtKey.Text = Config.Key;
			cbStoreEx.Checked = Config.StoreEx;
			cbBannerShow.Checked = Config.BannerShow;
			cbReqVendor.Checked = Config.ReqVendor;
			cbAutoNo.Checked = Config.AutoNo;
			cbFullNameVehicle.Checked = Config.FullNameVehicle;
			cbMinCalc.Checked = Config.MinCalc;
			cbOrderOnly.Checked = Config.OrderOnly;
			cbHeadersSizeManual.Checked = Config.HeadersSizeManual;
			txtDocColon.Text = Config.DocColon;
			txtDocTop.Text = Config.DocTop;
			txtDocBottom.Text = Config.DocBottom;
			cbActPartNum.Checked = Config.ActPartNum;
			ClassMailParam m = Config.pMail;
			txtServer.Text = m.Server;
			numPort.Value = m.Port;
			cbSSL.Checked = m.SSL;
			txtLogin.Text = m.Login;
			// The password is kept encrypted, as ClassMail.Send decrypts it.
			txtPassword.Text = ClassCrypt.DecryptString(m.Password);
			txtFrom.Text = m.From;
			txtTo.Text = m.To;
			txtToCopy.Text = m.ToCopy;
			txtSubject.Text = m.Subject;
			txtBody.Text = m.Body;
			// Each row's Tag holds its enumFunction so txtHotKey_KeyDown knows which function the
			// selected row stands for; the second column shows the stored key.
			for (int i = 0; i < ClassFuncKeys.eFunctions.Length; i++)
			{
				ListViewItem item = lvKeys.Items.Add(FuncNames[i]);
				item.Tag = ClassFuncKeys.eFunctions[i];
				item.SubItems.Add(ClassFuncKeys.GetSymbolByFunction(Config.FKeys, ClassFuncKeys.eFunctions[i]));
			}
		}

		// Arrows, Tab and Escape reach KeyDown too, so any combination can be chosen.
		private void txtHotKey_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			e.IsInputKey = true;
		}

		private void txtHotKey_KeyDown(object sender, KeyEventArgs e)
		{
			// The pressed key must not be typed into the box, which only displays the combination.
			e.SuppressKeyPress = true;
			// A modifier pressed alone is ignored, so the combination is taken when its last key
			// goes down; for Ctrl+Shift+F the Ctrl and Shift presses return here and F gives
			// KeyData with both modifiers.
			if (e.KeyCode == Keys.ShiftKey || e.KeyCode == Keys.ControlKey || e.KeyCode == Keys.Menu) return;
			txtHotKey.Text = ClassFuncKeys.GetKeySymbols(e.KeyData);
			// Without a selected row the combination is only displayed, not recorded.
			if (lvKeys.SelectedItems.Count == 0) return;
			ListViewItem item = lvKeys.SelectedItems[0];
			NewKeys[(enumFunction)item.Tag] = e.KeyData;
			item.SubItems[1].Text = txtHotKey.Text;
		}

		private void btnFolder_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.SelectedPath = txtSendFolder.Text;
			if (dlg.ShowDialog(this) == DialogResult.OK) txtSendFolder.Text = dlg.SelectedPath;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The casts cannot overflow because Num bounds each box, for example 0 to 1000 for
			// numPriceProcent.
			Config.PriceProcent = (int)numPriceProcent.Value;
			Config.PriceMethod = (int)numPriceMethod.Value;
			Config.RowH = (int)numRowH.Value;
			Config.RowW = (int)numRowW.Value;
			Config.SendFolder = txtSendFolder.Text;
			Config.Code = txtCode.Text;
			Config.Key = txtKey.Text;
			Config.StoreEx = cbStoreEx.Checked;
			Config.BannerShow = cbBannerShow.Checked;
			Config.ReqVendor = cbReqVendor.Checked;
			Config.AutoNo = cbAutoNo.Checked;
			Config.FullNameVehicle = cbFullNameVehicle.Checked;
			Config.MinCalc = cbMinCalc.Checked;
			Config.OrderOnly = cbOrderOnly.Checked;
			Config.HeadersSizeManual = cbHeadersSizeManual.Checked;
			Config.DocColon = txtDocColon.Text;
			Config.DocTop = txtDocTop.Text;
			Config.DocBottom = txtDocBottom.Text;
			Config.ActPartNum = cbActPartNum.Checked;
			ClassMailParam m = Config.pMail;
			m.Server = txtServer.Text;
			m.Port = (int)numPort.Value;
			m.SSL = cbSSL.Checked;
			m.Login = txtLogin.Text;
			m.Password = ClassCrypt.EncryptString(txtPassword.Text);
			m.From = txtFrom.Text;
			m.To = txtTo.Text;
			m.ToCopy = txtToCopy.Text;
			m.Subject = txtSubject.Text;
			m.Body = txtBody.Text;
			// Only functions given a new key are written; the others keep their stored keys.
			foreach (KeyValuePair<enumFunction, Keys> k in NewKeys) ClassFuncKeys.SetKey(Config.FKeys, k.Key, k.Value);
			// When Save fails, the new values stay in Config and the dialog still closes with OK.
			if (!Config.Save()) MessageBox.Show("Не удалось записать параметры в файл настроек", "Параметры", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			DialogResult = DialogResult.OK;
			Close();
		}

		// A label at the left and the control at the right of one row of a tab page.
		private static T Row<T>(TabPage page, string text, T ctrl, int y, int height = 20) where T : Control
		{
			// The label sits 3 pixels lower than the control so its text lines up with the
			// control's text.
			page.Controls.Add(new Label { Text = text, Location = new Point(10, y + 3), Size = new Size(190, 13) });
			ctrl.Location = new Point(200, y);
			ctrl.Size = new Size(ctrl is NumericUpDown ? 70 : 270, height);
			page.Controls.Add(ctrl);
			return ctrl;
		}

		private static CheckBox Check(TabPage page, string text, int y)
		{
			CheckBox cb = new CheckBox { Text = text, Location = new Point(10, y), Size = new Size(460, 20) };
			page.Controls.Add(cb);
			return cb;
		}

		private static NumericUpDown Num(int min, int max)
		{
			return new NumericUpDown { Minimum = min, Maximum = max };
		}

		private static TextBox Memo()
		{
			return new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical };
		}

		/// <summary>
		/// Rows on each tab are 26 pixels apart by their y values.
		/// </summary>
		private void InitializeComponent()
		{
			tabs = new TabControl();
			TabPage tabMain = new TabPage("Общие");
			TabPage tabDoc = new TabPage("Документы");
			TabPage tabMail = new TabPage("Почта");
			TabPage tabKeys = new TabPage("Горячие клавиши");
			btnOK = new Button();
			btnCancel = new Button();
			this.SuspendLayout();
			// 
			// tabs
			// 
			tabs.Controls.AddRange(new Control[] { tabMain, tabDoc, tabMail, tabKeys });
			tabs.Location = new Point(12, 12);
			tabs.Name = "tabs";
			tabs.SelectedIndex = 0;
			tabs.Size = new Size(500, 420);
			tabs.TabIndex = 0;
			// 
			// tabMain
			// 
			numPriceProcent = Row(tabMain, "Наценка по умолчанию, %:", Num(0, 1000), 10);
			numPriceMethod = Row(tabMain, "Метод расчета цены:", Num(0, 9), 36);
			numRowH = Row(tabMain, "Высота строки таблиц:", Num(10, 200), 62);
			numRowW = Row(tabMain, "Ширина колонки с фото:", Num(10, 500), 88);
			txtSendFolder = Row(tabMain, "Папка для создаваемых файлов:", new TextBox(), 114);
			txtSendFolder.Width = 240;
			Button btnFolder = new Button { Text = "...", Location = new Point(442, 113), Size = new Size(28, 22) };
			btnFolder.Click += new EventHandler(btnFolder_Click);
			tabMain.Controls.Add(btnFolder);
			txtCode = Row(tabMain, "Код:", new TextBox(), 140);
			txtKey = Row(tabMain, "Ключ:", new TextBox(), 166);
			cbStoreEx = Check(tabMain, "Показывать описание ячейки хранения в структуре склада", 196);
			cbBannerShow = Check(tabMain, "Показывать начальное окно", 220);
			cbReqVendor = Check(tabMain, "Проверять введенные параметры перед сохранением новой запчасти", 244);
			cbAutoNo = Check(tabMain, "Автоматическая нумерация документов", 268);
			cbFullNameVehicle = Check(tabMain, "Полное наименование объекта ремонта", 292);
			cbMinCalc = Check(tabMain, "Проверять минимальный запас после списания и формировать заявку", 316);
			cbOrderOnly = Check(tabMain, "Проверять минимальный запас только списанных запчастей", 340);
			cbHeadersSizeManual = Check(tabMain, "Задавать высоту заголовков таблиц вручную", 364);
			// 
			// tabDoc
			// 
			txtDocColon = Row(tabDoc, "Имя и адрес фирмы в шапке:", Memo(), 10, 80);
			txtDocTop = Row(tabDoc, "Текст в шапке накладной:", Memo(), 100, 100);
			txtDocBottom = Row(tabDoc, "Текст в подвале накладной:", Memo(), 210, 100);
			cbActPartNum = Check(tabDoc, "Печатать в акте номер по каталогу после наименования", 320);
			// 
			// tabMail
			// 
			txtServer = Row(tabMail, "Сервер SMTP:", new TextBox(), 10);
			numPort = Row(tabMail, "Порт:", Num(1, 65535), 36);
			cbSSL = Check(tabMail, "Использовать SSL", 62);
			cbSSL.Left = 200;
			txtLogin = Row(tabMail, "Имя пользователя:", new TextBox(), 88);
			txtPassword = Row(tabMail, "Пароль:", new TextBox { PasswordChar = '*' }, 114);
			txtFrom = Row(tabMail, "Отправитель:", new TextBox(), 140);
			txtTo = Row(tabMail, "Получатель:", new TextBox(), 166);
			txtToCopy = Row(tabMail, "Копия:", new TextBox(), 192);
			txtSubject = Row(tabMail, "Тема письма:", new TextBox(), 218);
			txtBody = Row(tabMail, "Текст письма:", Memo(), 244, 120);
			// 
			// tabKeys
			// 
			lvKeys = new ListView { Location = new Point(10, 10), Size = new Size(470, 300), View = View.Details,
				FullRowSelect = true, HideSelection = false, MultiSelect = false };
			lvKeys.Columns.Add("Функция", 290);
			lvKeys.Columns.Add("Клавиши", 150);
			tabKeys.Controls.Add(lvKeys);
			txtHotKey = Row(tabKeys, "Нажмите новое сочетание клавиш:", new TextBox { ReadOnly = true }, 322);
			txtHotKey.PreviewKeyDown += new PreviewKeyDownEventHandler(txtHotKey_PreviewKeyDown);
			txtHotKey.KeyDown += new KeyEventHandler(txtHotKey_KeyDown);
			// 
			// btnOK
			// 
			btnOK.Location = new Point(336, 442);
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
			btnCancel.Location = new Point(430, 442);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(82, 30);
			btnCancel.TabIndex = 2;
			btnCancel.Text = "Отмена";
			btnCancel.UseVisualStyleBackColor = true;
			// 
			// FormParam
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(524, 484);
			this.Controls.Add(tabs);
			this.Controls.Add(btnOK);
			this.Controls.Add(btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormParam";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Параметры";
			this.Load += new EventHandler(FormParam_Load);
			this.ResumeLayout(false);
		}
	}
}
