using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormStore : Form
	{
		public ClassStore SelectedStore { get; set; }

		public FormStore(ClassDB db)
		{
		}
	}
}
