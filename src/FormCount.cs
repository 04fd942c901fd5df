using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormCount : Form
	{
		public int Num { get; }

		public FormCount(ClassDB db, ClassComponentEx obj)
		{
		}
	}
}
