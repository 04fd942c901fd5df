using System;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Списание запчасти: количество (от 1 до остатка), неисправность и действие (0 Замена, 1 Расход).
	/// </summary>
	public class FormCountEx : Form
	{
		private ClassComponentEx _Obj;
		private int _Num;
		private ClassDefect _Defect;
		private int _Action;
		private GroupBox groupBox1;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private TextBox txtName;
		private TextBox txtStock;
		private NumericUpDown numNum;
		private ComboBox cbDefect;
		private ComboBox cbAction;
		internal Button btnOK;

		/// <summary>
		/// Количество
		/// </summary>
		public int Num { get { return _Num; } }
		/// <summary>
		/// Неисправность (null - не указана)
		/// </summary>
		public ClassDefect Defect { get { return _Defect; } }
		/// <summary>
		/// Действие: 0 Замена, 1 Расход
		/// </summary>
		public int Action { get { return _Action; } }

		public FormCountEx(ClassDB db, ClassComponentEx obj)
		{
			InitializeComponent();
			_Obj = obj;
			txtName.Text = obj.Name;
			txtStock.Text = obj.Num.ToString();
			cbDefect.Items.Add("<не указана>");
			foreach (ClassDefect d in db.Defects) cbDefect.Items.Add(d);
			cbDefect.DisplayMember = "Name";
			cbDefect.SelectedIndex = 0;
			cbAction.Items.AddRange(new object[] { "Замена", "Расход" });
			cbAction.SelectedIndex = 0;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			_Num = (int)FormCount.Typed(numNum);
			if (!FormCount.InStock(_Obj, _Num)) { FormCount.ShowRefused(this, _Obj); return; }
			_Defect = cbDefect.SelectedItem as ClassDefect;
			_Action = cbAction.SelectedIndex;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			groupBox1 = new GroupBox();
			label1 = new Label();
			label2 = new Label();
			label3 = new Label();
			label4 = new Label();
			label5 = new Label();
			txtName = new TextBox();
			txtStock = new TextBox();
			numNum = new NumericUpDown();
			cbDefect = new ComboBox();
			cbAction = new ComboBox();
			btnOK = new Button();
			groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)numNum).BeginInit();
			this.SuspendLayout();
			// groupBox1
			groupBox1.Controls.AddRange(new Control[] { label1, txtName, label2, txtStock, label3, numNum, label4, cbDefect, label5, cbAction });
			groupBox1.Location = new Point(9, 5);
			groupBox1.Size = new Size(391, 105);
			// label1
			label1.AutoSize = true;
			label1.Location = new Point(12, 14);
			label1.Text = "Наименование запчасти";
			// txtName
			txtName.Location = new Point(15, 28);
			txtName.ReadOnly = true;
			txtName.Size = new Size(220, 20);
			txtName.TabStop = false;
			// label2
			label2.AutoSize = true;
			label2.Location = new Point(244, 14);
			label2.Text = "В наличии";
			// txtStock
			txtStock.Location = new Point(247, 28);
			txtStock.ReadOnly = true;
			txtStock.Size = new Size(61, 20);
			txtStock.TabStop = false;
			txtStock.TextAlign = HorizontalAlignment.Right;
			// label3
			label3.AutoSize = true;
			label3.Location = new Point(317, 14);
			label3.Text = "Кол-во";
			// numNum
			numNum.Location = new Point(320, 28);
			numNum.Maximum = 10000;
			numNum.Value = 1;
			numNum.Size = new Size(61, 20);
			numNum.TabIndex = 0;
			// label4
			label4.AutoSize = true;
			label4.Location = new Point(12, 56);
			label4.Text = "Неисправность";
			// cbDefect
			cbDefect.DropDownStyle = ComboBoxStyle.DropDownList;
			cbDefect.Location = new Point(15, 70);
			cbDefect.Size = new Size(220, 21);
			cbDefect.TabIndex = 1;
			// label5
			label5.AutoSize = true;
			label5.Location = new Point(244, 56);
			label5.Text = "Действие";
			// cbAction
			cbAction.DropDownStyle = ComboBoxStyle.DropDownList;
			cbAction.Location = new Point(247, 70);
			cbAction.Size = new Size(134, 21);
			cbAction.TabIndex = 2;
			// btnOK
			btnOK.Location = new Point(305, 116);
			btnOK.Size = new Size(95, 30);
			btnOK.TabIndex = 3;
			btnOK.Text = "Сохранить";
			btnOK.Click += new EventHandler(btnOK_Click);
			// FormCountEx
			this.AcceptButton = btnOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(410, 153);
			this.Controls.Add(btnOK);
			this.Controls.Add(groupBox1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCountEx";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Списание запчасти";
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)numNum).EndInit();
			this.ResumeLayout(false);
		}
	}
}
