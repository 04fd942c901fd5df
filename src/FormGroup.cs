using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormGroup : Form
	{
		public ClassGroup SelectedGroup { get; }

		public FormGroup(ClassDB db)
		{
		}
	}
}
