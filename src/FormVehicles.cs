using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormVehicles : Form
	{
		public FormVehicles(ClassDB db, ClassConfig config)
		{
		}
	}
}
