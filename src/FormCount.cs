using System;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Количество перемещаемых запчастей: от 1 до имеющегося в строке остатка. FormCountEx adds its
	/// own controls below the quantity (InitializeMore).
	/// </summary>
	public class FormCount : Form
	{
		private ClassComponentEx _Obj;
		private int _Num;
		private GroupBox groupBox1;
		private Label label1;
		private Label label2;
		private Label label3;
		private TextBox txtName;
		private TextBox txtStock;
		private NumericUpDown numNum;
		internal Button btnOK;

		/// <summary>
		/// Указанное количество
		/// </summary>
		public int Num { get { return _Num; } }

		public FormCount(ClassDB db, ClassComponentEx obj)
		{
			InitializeComponent();
			_Obj = obj;
			txtName.Text = obj.Name;
			txtStock.Text = obj.Num.ToString();
			Name = GetType().Name;
		}

		/// <summary>
		/// A quantity is allowed from 1 to what the stock row holds: StockSub removes the whole row
		/// for more, while the target would still receive the full quantity.
		/// </summary>
		public static bool InStock(ClassComponentEx obj, int num)
		{
			return num >= 1 && num <= obj.Num;
		}

		/// <summary>
		/// The number shown in the box. Mono's NumericUpDown may keep an older Value after typing, so
		/// the text is read, within the box's limits.
		/// </summary>
		internal static decimal Typed(NumericUpDown n)
		{
			decimal d;
			return decimal.TryParse(n.Text, out d) ? Math.Min(Math.Max(d, n.Minimum), n.Maximum) : n.Value;
		}

		/// <summary>
		/// Builds the controls of a row below the quantity, or none. InitializeComponent calls it,
		/// before the form's constructor has run, so that they are scaled with the rest.
		/// </summary>
		protected virtual Control[] InitializeMore()
		{
			return new Control[0];
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			_Num = (int)Typed(numNum);
			if (!InStock(_Obj, _Num))
			{
				MessageBox.Show(this, "Количество должно быть от 1 до имеющегося на складе (" + _Obj.Num + ")",
					"Количество", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			groupBox1 = new GroupBox();
			label1 = new Label();
			label2 = new Label();
			label3 = new Label();
			txtName = new TextBox();
			txtStock = new TextBox();
			numNum = new NumericUpDown();
			btnOK = new Button();
			Control[] more = InitializeMore();
			int h = more.Length > 0 ? 44 : 0;
			groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)numNum).BeginInit();
			this.SuspendLayout();
			// groupBox1
			groupBox1.Controls.AddRange(new Control[] { label1, txtName, label2, txtStock, label3, numNum });
			groupBox1.Controls.AddRange(more);
			groupBox1.Location = new Point(9, 5);
			groupBox1.Size = new Size(391, 61 + h);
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
			// btnOK
			btnOK.Location = new Point(305, 72 + h);
			btnOK.Size = new Size(95, 30);
			btnOK.TabIndex = 1;
			btnOK.Text = "Сохранить";
			btnOK.Click += new EventHandler(btnOK_Click);
			// FormCount
			this.AcceptButton = btnOK;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(410, 109 + h);
			this.Controls.Add(btnOK);
			this.Controls.Add(groupBox1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Количество для перемещения";
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)numNum).EndInit();
			this.ResumeLayout(false);
		}
	}
}
