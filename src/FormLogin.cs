using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormLogin : Form
	{
		public FormLogin(ClassDB db)
		{
		}
	}
}
