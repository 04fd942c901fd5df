using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormInputs : Form
	{
		public FormInputs(ClassDB db, ClassConfig config)
		{
		}
	}
}
