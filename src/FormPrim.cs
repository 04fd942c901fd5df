using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormPrim : Form
	{
		public FormPrim(ClassDB db, ClassConfig config)
		{
		}
	}
}
