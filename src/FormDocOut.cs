/*
 * The constructor copies the document's date, number and note into the controls and loads the
 * repair-object tree, the people and the currencies. Only OK writes the controls back into the
 * same ClassDoc, so SelectedDoc stays null when the form is closed any other way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Шапка новой расходной накладной. Fills the given document and returns it as SelectedDoc
	/// without saving it: FormOutput saves it with its records.
	/// </summary>
	public class FormDocOut : Form
	{
		private ClassDoc _Doc;
		private ClassDoc _SelectedDoc;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Label label6;
		private DateTimePicker dtData;
		private TextBox txtDocN;
		private TreeView tree;
		private ComboBox cbPerson;
		private ComboBox cbCurr;
		private TextBox txtNote;
		internal Button btnOK;

		/// <summary>
		/// Заполненная накладная
		/// </summary>
		public ClassDoc SelectedDoc { get { return _SelectedDoc; } }

		public FormDocOut(ClassDB db, ClassConfig config, ClassDoc doc)
		{
			InitializeComponent();
			_Doc = doc;
			dtData.Value = doc.Data;
			txtDocN.Text = doc.DocN;
			txtNote.Text = doc.Note;
			// A copy of the shared tree, so nothing has to be detached on close.
			ClassTree.CopyNode(db.Vehicles.Node, tree.Nodes);
			tree.Nodes[0].Expand();
			// The root starts out selected, so pressing OK without choosing a node leaves Vehicle
			// as it was.
			tree.SelectedNode = tree.Nodes[0];
			cbPerson.DisplayMember = "FIO";
			foreach (ClassPerson p in db.Persons) cbPerson.Items.Add(p);
			cbCurr.DisplayMember = "Name";
			foreach (ClassCurrency c in db.Currencies)
			{
				cbCurr.Items.Add(c);
				// The currency is matched by ID, not by reference. If no ID matches, nothing is
				// selected and OK keeps doc.Curr.
				if (c.ID == doc.Curr.ID) cbCurr.SelectedItem = c;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Date drops the time of day that the picker may carry.
			_Doc.Data = dtData.Value.Date;
			_Doc.DocN = txtDocN.Text.Trim();
			// The root node (no Tag) leaves the document without a repair object.
			if (tree.SelectedNode != null && tree.SelectedNode.Tag != null) _Doc.Vehicle = (ClassVehicle)tree.SelectedNode.Tag;
			// The constructor never selects a person, so the document's Person changes only when
			// one is picked here.
			if (cbPerson.SelectedItem != null) _Doc.Person = (ClassPerson)cbPerson.SelectedItem;
			// The document gets a new ClassCurrency built from the selected item, not the list
			// item itself.
			if (cbCurr.SelectedItem != null) _Doc.Curr = new ClassCurrency((ClassCurrency)cbCurr.SelectedItem);
			_Doc.Note = txtNote.Text;
			_SelectedDoc = _Doc;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			label1 = new Label();
			label2 = new Label();
			label3 = new Label();
			label4 = new Label();
			label5 = new Label();
			label6 = new Label();
			dtData = new DateTimePicker();
			txtDocN = new TextBox();
			tree = new TreeView();
			cbPerson = new ComboBox();
			cbCurr = new ComboBox();
			txtNote = new TextBox();
			btnOK = new Button();
			this.SuspendLayout();
			// label1
			label1.AutoSize = true;
			label1.Location = new Point(12, 15);
			label1.Text = "Дата";
			// dtData
			dtData.Format = DateTimePickerFormat.Short;
			dtData.Location = new Point(120, 12);
			dtData.Size = new Size(110, 20);
			dtData.TabIndex = 0;
			// label2
			label2.AutoSize = true;
			label2.Location = new Point(245, 15);
			label2.Text = "Номер";
			// txtDocN
			txtDocN.Location = new Point(295, 12);
			txtDocN.Size = new Size(105, 20);
			txtDocN.TabIndex = 1;
			// label3
			label3.AutoSize = true;
			label3.Location = new Point(12, 42);
			label3.Text = "Объект ремонта";
			// tree
			tree.HideSelection = false;
			tree.Location = new Point(120, 40);
			tree.Size = new Size(280, 160);
			tree.TabIndex = 2;
			// label4
			label4.AutoSize = true;
			label4.Location = new Point(12, 211);
			label4.Text = "Сотрудник";
			// cbPerson
			cbPerson.DropDownStyle = ComboBoxStyle.DropDownList;
			cbPerson.Location = new Point(120, 208);
			cbPerson.Size = new Size(280, 21);
			cbPerson.TabIndex = 3;
			// label5
			label5.AutoSize = true;
			label5.Location = new Point(12, 238);
			label5.Text = "Валюта";
			// cbCurr
			cbCurr.DropDownStyle = ComboBoxStyle.DropDownList;
			cbCurr.Location = new Point(120, 235);
			cbCurr.Size = new Size(280, 21);
			cbCurr.TabIndex = 4;
			// label6
			label6.AutoSize = true;
			label6.Location = new Point(12, 265);
			label6.Text = "Примечание";
			// txtNote
			txtNote.Location = new Point(120, 262);
			txtNote.MaxLength = 50;
			txtNote.Size = new Size(280, 20);
			txtNote.TabIndex = 5;
			// btnOK
			btnOK.Location = new Point(305, 292);
			btnOK.Size = new Size(95, 30);
			btnOK.TabIndex = 6;
			btnOK.Text = "Сохранить";
			btnOK.Click += new EventHandler(btnOK_Click);
			// FormDocOut
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(412, 332);
			this.Controls.AddRange(new Control[] { label1, dtData, label2, txtDocN, label3, tree, label4, cbPerson, label5, cbCurr, label6, txtNote, btnOK });
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDocOut";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Новая расходная накладная";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
