/*
 * Asks for a write-off: the quantity checks of FormCount, plus a defect and an action chosen from
 * two combo boxes. The base InitializeComponent calls InitializeMore, which runs before this
 * constructor's body, so the combo boxes already exist when the constructor fills them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Списание запчасти: количество (от 1 до остатка), неисправность и действие (0 Замена, 1 Расход).
	/// </summary>
	public class FormCountEx : FormCount
	{
		private Label label4;
		private Label label5;
		private ComboBox cbDefect;
		private ComboBox cbAction;

		/// <summary>
		/// Неисправность (null - не указана)
		/// </summary>
		public ClassDefect Defect { get { return cbDefect.SelectedItem as ClassDefect; } }
		/// <summary>
		/// Действие: 0 Замена, 1 Расход
		/// </summary>
		public int Action { get { return cbAction.SelectedIndex; } }

		public FormCountEx(ClassDB db, ClassComponentEx obj)
			: base(db, obj)
		{
			this.Text = "Списание запчасти";
			// The placeholder string takes index 0, and Defect casts the selection with "as", so
			// while the placeholder is chosen Defect is null.
			cbDefect.Items.Add("<не указана>");
			foreach (ClassDefect d in db.Defects) cbDefect.Items.Add(d);
			cbDefect.DisplayMember = "Name";
			cbDefect.SelectedIndex = 0;
			// The order of these two items gives Action its values: index 0 is Замена, 1 is
			// Расход.
			cbAction.Items.AddRange(new object[] { "Замена", "Расход" });
			cbAction.SelectedIndex = 0;
		}

		protected override Control[] InitializeMore()
		{
			label4 = new Label();
			label5 = new Label();
			cbDefect = new ComboBox();
			cbAction = new ComboBox();
			// label4
			label4.AutoSize = true;
			// The y values 56 and 70 fall inside the 44 pixels that the base adds to the group box
			// and the form when this array is not empty.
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
			return new Control[] { label4, cbDefect, label5, cbAction };
		}
	}
}
