/*
 * Shows a part's photo zoomed to the window and, when editable, lets the user replace or remove it
 * before confirming.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Фото запчасти. Editable, it loads or clears the picture; the caller reads Photo after OK.
	/// </summary>
	public class FormPhoto : Form
	{
		/// <summary>
		/// Starts as the caller's image and becomes the loaded one, or null on clear; Photo returns
		/// it.
		/// </summary>
		private Image _Photo;
		private PictureBox pic;
		private Panel panel1;
		private Button btnLoad;
		private Button btnClear;
		internal Button btnOK;

		/// <summary>
		/// Фото после изменения (null - без фото)
		/// </summary>
		public Image Photo { get { return _Photo; } }

		public FormPhoto(string name, Image photo, bool editable)
		{
			InitializeComponent();
			Text = name;
			_Photo = photo;
			pic.Image = photo;
			// Read-only viewing hides all three buttons, so the dialog can only be closed.
			panel1.Visible = editable;
		}

		private void btnLoad_Click(object sender, EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Изображения (*.jpg;*.jpeg;*.png;*.bmp;*.gif)|*.jpg;*.jpeg;*.png;*.bmp;*.gif|Все файлы (*.*)|*.*";
			dlg.Title = "Загрузить фото";
			if (dlg.ShowDialog(this) != DialogResult.OK) return;
			// The stream stays open with the image, as GDI+ needs; the file itself is not locked.
			try { _Photo = Image.FromStream(new MemoryStream(File.ReadAllBytes(dlg.FileName))); }
			catch
			{
				// On an unreadable file the previous photo stays in place.
				MessageBox.Show("Файл не является изображением", "Загрузить", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			pic.Image = _Photo;
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			_Photo = null;
			pic.Image = null;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Setting DialogResult before Close lets the caller tell confirming apart from closing
			// the window.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			pic = new PictureBox();
			panel1 = new Panel();
			btnLoad = new Button();
			btnClear = new Button();
			btnOK = new Button();
			panel1.SuspendLayout();
			this.SuspendLayout();
			// pic
			pic.BackColor = Color.White;
			pic.BorderStyle = BorderStyle.Fixed3D;
			pic.Dock = DockStyle.Fill;
			pic.SizeMode = PictureBoxSizeMode.Zoom;
			// panel1
			panel1.Controls.Add(btnLoad);
			panel1.Controls.Add(btnClear);
			panel1.Controls.Add(btnOK);
			panel1.Dock = DockStyle.Bottom;
			panel1.Size = new Size(484, 42);
			// btnLoad
			btnLoad.Location = new Point(9, 6);
			btnLoad.Size = new Size(95, 30);
			btnLoad.Text = "Загрузить...";
			btnLoad.Click += new EventHandler(btnLoad_Click);
			// btnClear
			btnClear.Location = new Point(110, 6);
			btnClear.Size = new Size(95, 30);
			btnClear.Text = "Удалить фото";
			btnClear.Click += new EventHandler(btnClear_Click);
			// btnOK
			btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnOK.Location = new Point(380, 6);
			btnOK.Size = new Size(95, 30);
			btnOK.Text = "Сохранить";
			btnOK.Click += new EventHandler(btnOK_Click);
			// FormPhoto
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(484, 402);
			this.Controls.Add(pic);
			this.Controls.Add(panel1);
			this.MinimizeBox = false;
			this.Name = "FormPhoto";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
