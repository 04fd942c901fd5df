/*
 * Edits a part. The constructor copies the part's values into the controls and keeps the
 * manufacturer, store section and photo in fields that the picker buttons replace. On save the
 * checks run first. The values then go to a new copy of the part, which is checked for duplicates
 * and added or updated, and a changed photo is saved separately. Only after that are the values
 * applied to the original object, so a cancel or failed save leaves it unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Карточка запчасти: добавление, копия и изменение. The given object is changed in place, and
	/// only once it is saved.
	/// </summary>
	public class FormComponent : Form
	{
		private ClassDB DB;
		private ClassConfig Config;
		private ClassComponent _Obj;
		private int _ManufID;
		private string _ManufName;
		private ClassStore _Store;
		private Image _Photo;
		private TextBox txtGroup;
		private TextBox txtName;
		private TextBox txtPartNumber;
		private TextBox txtVendor;
		private TextBox txtManufact;
		private Button btnManufact;
		private TextBox txtStore;
		private Button btnStore;
		private ComboBox cbUnit;
		private TextBox txtDescription;
		private ComboBox cbPrice;
		private NumericUpDown numPrice;
		private NumericUpDown numMinQty;
		private PictureBox pic;
		private Button btnPhoto;
		internal Button btnOK;

		public FormComponent(ClassDB db, ClassConfig config, ClassComponent obj, string groupName)
		{
			InitializeComponent();
			DB = db;
			Config = config;
			_Obj = obj;
			// The copy of a part shares Store and Unit with its source, so they are replaced here,
			// never changed.
			_ManufID = obj.ManufacturerID;
			_ManufName = obj.ManufactName;
			_Store = obj.Store;
			_Photo = obj.Photo;
			Text = obj.ID == 0 ? "Новая запчасть" : "Запчасть";
			txtGroup.Text = groupName;
			txtName.Text = obj.Name;
			txtPartNumber.Text = obj.PartNumber;
			txtVendor.Text = obj.VendorCode;
			txtManufact.Text = obj.ManufactName;
			txtStore.Text = obj.StoreName;
			cbUnit.DisplayMember = "Name";
			foreach (ClassUnit u in db.Units)
			{
				cbUnit.Items.Add(u);
				// Matched by ID, not by reference, so the part's unit need not be the same
				// instance as the one in db.Units. With no match the list has no selection, and
				// Apply keeps the part's old unit.
				if (u.ID == obj.Unit.ID) cbUnit.SelectedItem = u;
			}
			txtDescription.Text = obj.Description;
			cbPrice.Items.AddRange(new object[] { "Наценка по умолчанию (" + config.PriceProcent + "%)", "Индивидуальная наценка, %", "Фиксированная цена" });
			// The list order must follow ePriceMethod, since the index is cast both ways here and
			// in Apply.
			cbPrice.SelectedIndex = (int)obj.PriceMethod;
			numPrice.Value = (decimal)obj.PriceValue;
			numMinQty.Value = obj.MinQty;
			pic.Image = _Photo;
		}

		/// <summary>
		/// Writes the values of the card into a part.
		/// </summary>
		private void Apply(ClassComponent c)
		{
			c.Name = txtName.Text.Trim();
			c.PartNumber = txtPartNumber.Text.Trim();
			c.VendorCode = txtVendor.Text.Trim();
			c.ManufacturerID = _ManufID;
			c.ManufactName = _ManufName;
			c.Store = _Store;
			if (cbUnit.SelectedItem != null) c.Unit = (ClassUnit)cbUnit.SelectedItem;
			c.Description = txtDescription.Text;
			c.PriceMethod = (ClassComponent.ePriceMethod)cbPrice.SelectedIndex;
			c.PriceValue = (float)FormCount.Typed(numPrice);
			c.MinQty = (int)FormCount.Typed(numMinQty);
			c.Photo = _Photo;
		}

		private void cbPrice_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The default markup comes from the settings, so it takes no value here.
			numPrice.Enabled = cbPrice.SelectedIndex != 0;
		}

		private void btnManufact_Click(object sender, EventArgs e)
		{
			FormManufact f = new FormManufact(DB);
			if (f.ShowDialog(this) != DialogResult.OK) return;
			_ManufID = f.SelectedManufact.ID;
			_ManufName = f.SelectedManufact.Name;
			txtManufact.Text = _ManufName;
		}

		private void btnStore_Click(object sender, EventArgs e)
		{
			FormStore f = new FormStore(DB);
			// A section of ID 0 is not passed in, so the picker then opens with no preselection.
			if (_Store.ID != 0) f.SelectedStore = _Store;
			if (f.ShowDialog(this) != DialogResult.OK) return;
			// The root (ID 0) clears the priority section.
			_Store = f.SelectedStore;
			txtStore.Text = _Store.ID != 0 ? _Store.Name : "";
		}

		private void btnPhoto_Click(object sender, EventArgs e)
		{
			FormPhoto f = new FormPhoto(txtName.Text, _Photo, true);
			if (f.ShowDialog(this) != DialogResult.OK) return;
			_Photo = f.Photo;
			pic.Image = _Photo;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// ID 0 marks a part not yet stored. Only such a part is added, and it must have an
			// article when the settings require one.
			bool isNew = _Obj.ID == 0;
			if (isNew && Config.ReqVendor && txtVendor.Text.Trim() == "")
			{
				MessageBox.Show("Введите артикул запчасти", "Сохранить", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// The loaders read the manufacturer of every part as a number.
			if (_ManufID == 0)
			{
				MessageBox.Show("Выберите производителя запчасти", "Сохранить", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// The values go to a copy first, so answering No to the duplicate question or a failed
			// write leaves the original untouched.
			ClassComponent edited = new ClassComponent(_Obj);
			Apply(edited);
			if (DB.ComponentFind(edited) && MessageBox.Show("В справочнике уже есть запчасть с таким наименованием,\r\nпроизводителем и номером по каталогу.\r\nСохранить в любом случае?",
					"Сохранить", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return;
			// An edit keeps the part's ID; an add takes the returned ID, where 0 means the add
			// failed.
			int id = edited.ID;
			if (isNew) id = DB.ComponentAdd(edited);
			if (id == 0 || (!isNew && !DB.ComponentEdit(edited)))
			{
				MessageBox.Show("Сбой при сохранении", "Сохранить", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Add and Edit do not write the photo. It is written when changed, and for a new part
			// (also a copy) that has one.
			if ((_Photo != _Obj.Photo || (isNew && _Photo != null)) && !DB.ComponentPhotoSave(id, _Photo == null ? null : edited.olePhoto))
				MessageBox.Show("Сбой при сохранении фото", "Сохранить", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			// Reached even when the photo save failed, since that only warns. The part is stored,
			// so the original takes the saved values and its ID.
			Apply(_Obj);
			_Obj.ID = id;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			txtGroup = new TextBox();
			txtName = new TextBox();
			txtPartNumber = new TextBox();
			txtVendor = new TextBox();
			txtManufact = new TextBox();
			btnManufact = new Button();
			txtStore = new TextBox();
			btnStore = new Button();
			cbUnit = new ComboBox();
			txtDescription = new TextBox();
			cbPrice = new ComboBox();
			numPrice = new NumericUpDown();
			numMinQty = new NumericUpDown();
			pic = new PictureBox();
			btnPhoto = new Button();
			btnOK = new Button();
			((System.ComponentModel.ISupportInitialize)numPrice).BeginInit();
			((System.ComponentModel.ISupportInitialize)numMinQty).BeginInit();
			this.SuspendLayout();
			string[] captions = { "Категория", "Наименование", "Номер по каталогу", "Артикул", "Производитель",
				"Приоритетная секция", "Ед. изм.", "Описание", "Цена", "Миним. запас", "Фото" };
			for (int i = 0; i < captions.Length; i++)
				this.Controls.Add(new Label { AutoSize = true, Location = new Point(12, 15 + 27 * i), Text = captions[i] });
			// txtGroup
			txtGroup.Location = new Point(140, 12);
			txtGroup.ReadOnly = true;
			txtGroup.Size = new Size(300, 20);
			txtGroup.TabStop = false;
			// txtName
			txtName.Location = new Point(140, 39);
			txtName.MaxLength = 50;
			txtName.Size = new Size(300, 20);
			txtName.TabIndex = 0;
			// txtPartNumber
			txtPartNumber.Location = new Point(140, 66);
			txtPartNumber.MaxLength = 50;
			txtPartNumber.Size = new Size(300, 20);
			txtPartNumber.TabIndex = 1;
			// txtVendor
			txtVendor.Location = new Point(140, 93);
			txtVendor.MaxLength = 25;
			txtVendor.Size = new Size(300, 20);
			txtVendor.TabIndex = 2;
			// txtManufact
			txtManufact.Location = new Point(140, 120);
			txtManufact.ReadOnly = true;
			txtManufact.Size = new Size(266, 20);
			txtManufact.TabStop = false;
			// btnManufact
			btnManufact.Location = new Point(412, 118);
			btnManufact.Size = new Size(28, 23);
			btnManufact.TabIndex = 3;
			btnManufact.Text = "...";
			btnManufact.Click += new EventHandler(btnManufact_Click);
			// txtStore
			txtStore.Location = new Point(140, 147);
			txtStore.ReadOnly = true;
			txtStore.Size = new Size(266, 20);
			txtStore.TabStop = false;
			// btnStore
			btnStore.Location = new Point(412, 145);
			btnStore.Size = new Size(28, 23);
			btnStore.TabIndex = 4;
			btnStore.Text = "...";
			btnStore.Click += new EventHandler(btnStore_Click);
			// cbUnit
			cbUnit.DropDownStyle = ComboBoxStyle.DropDownList;
			cbUnit.Location = new Point(140, 174);
			cbUnit.Size = new Size(150, 21);
			cbUnit.TabIndex = 5;
			// txtDescription
			txtDescription.Location = new Point(140, 201);
			txtDescription.MaxLength = 60;
			txtDescription.Size = new Size(300, 20);
			txtDescription.TabIndex = 6;
			// cbPrice
			cbPrice.DropDownStyle = ComboBoxStyle.DropDownList;
			cbPrice.Location = new Point(140, 228);
			cbPrice.Size = new Size(200, 21);
			cbPrice.TabIndex = 7;
			cbPrice.SelectedIndexChanged += new EventHandler(cbPrice_SelectedIndexChanged);
			// numPrice
			numPrice.DecimalPlaces = 2;
			numPrice.Location = new Point(350, 228);
			numPrice.Maximum = 1000000;
			numPrice.Size = new Size(90, 20);
			numPrice.TabIndex = 8;
			// numMinQty
			numMinQty.Location = new Point(140, 255);
			numMinQty.Maximum = 10000;
			numMinQty.Size = new Size(70, 20);
			numMinQty.TabIndex = 9;
			// pic
			pic.BorderStyle = BorderStyle.FixedSingle;
			pic.Location = new Point(140, 282);
			pic.Size = new Size(120, 90);
			pic.SizeMode = PictureBoxSizeMode.Zoom;
			// btnPhoto
			btnPhoto.Location = new Point(270, 282);
			btnPhoto.Size = new Size(75, 23);
			btnPhoto.TabIndex = 10;
			btnPhoto.Text = "Фото...";
			btnPhoto.Click += new EventHandler(btnPhoto_Click);
			// btnOK
			btnOK.Location = new Point(345, 382);
			btnOK.Size = new Size(95, 30);
			btnOK.TabIndex = 11;
			btnOK.Text = "Сохранить";
			btnOK.Click += new EventHandler(btnOK_Click);
			// FormComponent
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(452, 422);
			this.Controls.AddRange(new Control[] { txtGroup, txtName, txtPartNumber, txtVendor, txtManufact, btnManufact, txtStore, btnStore,
				cbUnit, txtDescription, cbPrice, numPrice, numMinQty, pic, btnPhoto, btnOK });
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormComponent";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)numPrice).EndInit();
			((System.ComponentModel.ISupportInitialize)numMinQty).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
