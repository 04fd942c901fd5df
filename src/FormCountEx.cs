using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormCountEx : Form
	{
		public int Num { get; }
		public ClassDefect Defect { get; }
		public int Action { get; }

		public FormCountEx(ClassDB db, ClassComponentEx obj)
		{
		}
	}
}
