/*
 * Shows this computer's hardware readings in a two-column list, one row per reading, filled once
 * in the constructor. Enter and Escape both close the window with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// This computer's hardware as ClassHardware reads it. A reading that fails shows empty.
	/// </summary>
	public class FormSystem : Form
	{
		private ListView list;
		private Button btnOK;

		public FormSystem()
		{
			// Runs first because Add writes rows into list.
			InitializeComponent();
			// The disk serial number is read through an instance method, and the other readings
			// are static.
			ClassHardware h = new ClassHardware();
			Add("Процессор", ClassHardware.GetProcessorName);
			Add("Идентификатор процессора", ClassHardware.GetProcessorID);
			Add("Производитель платы", ClassHardware.GetBoardManufacturer);
			Add("Модель платы", ClassHardware.GetBoardModel);
			Add("Серийный номер платы", ClassHardware.GetBoardSN);
			Add("Серийный номер BIOS", ClassHardware.GetBIOSSerialNumber);
			Add("Дата BIOS", ClassHardware.GetBIOSReleaseDate);
			Add("Видеокарта", ClassHardware.GetVideoCard);
			Add("Память всего, КБ", ClassHardware.GetMemoryTotal);
			Add("Память свободно, КБ", ClassHardware.GetMemoryFree);
			Add("Серийный номер диска", h.GetDiskSerialNumber);
			Add("Сигнатура диска", ClassHardware.GetDiskDriveSignature);
			Add("Серийный номер тома", ClassHardware.GetVolumeSerialNumber);
			Add("MAC-адрес", ClassHardware.GetMACAddressFirst);
			// The addresses are collected into a list and joined with a comma and a space, so an
			// empty list gives an empty value.
			Add("MAC-адреса", () => { List<string> l = new List<string>(); ClassHardware.GetMACAddressList(l); return string.Join(", ", l); });
		}

		// WMI queries can throw, so each reading is taken on its own.
		private void Add(string name, Func<string> read)
		{
			string value;
			try { value = read(); } catch { value = ""; }
			// Items.Add(name) fills the first column, and the sub-item fills the second.
			list.Items.Add(name).SubItems.Add(value);
		}

		private void InitializeComponent()
		{
			list = new ListView();
			btnOK = new Button();
			this.SuspendLayout();
			// 
			// list
			// 
			list.Columns.Add("Параметр", 170);
			list.Columns.Add("Значение", 420);
			list.FullRowSelect = true;
			list.Location = new Point(12, 12);
			list.Name = "list";
			list.Size = new Size(610, 290);
			list.TabIndex = 0;
			list.View = View.Details;
			// 
			// btnOK
			// 
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Location = new Point(540, 310);
			btnOK.Name = "btnOK";
			btnOK.Size = new Size(82, 30);
			btnOK.TabIndex = 1;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			// 
			// FormSystem
			// 
			this.AcceptButton = btnOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = btnOK;
			this.ClientSize = new Size(634, 352);
			this.Controls.Add(list);
			this.Controls.Add(btnOK);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSystem";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Сведения о системе";
			this.ResumeLayout(false);
		}
	}
}
