using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormUser : Form
	{
		public FormUser(ClassDB db, ClassUser user)
		{
		}
	}
}
