using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormActs : Form
	{
		public FormActs(ClassDB db, ClassConfig config)
		{
		}
	}
}
