using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormAuth : Form
	{
		public FormAuth(ClassDB db)
		{
		}
	}
}
