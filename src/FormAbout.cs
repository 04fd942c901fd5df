using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormAbout : Form
	{
		public FormAbout()
		{
		}
	}
}
