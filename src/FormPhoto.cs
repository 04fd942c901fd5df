using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormPhoto : Form
	{
		public FormPhoto(string name, System.Drawing.Image photo, bool editable)
		{
		}
	}
}
