using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormManufact : Form
	{
		public ClassManufacturer SelectedManufact { get; }

		public FormManufact(ClassDB db)
		{
		}
	}
}
