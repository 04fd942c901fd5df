using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormPersons : Form
	{
		public FormPersons(ClassDB db)
		{
		}
	}
}
