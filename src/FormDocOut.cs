using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormDocOut : Form
	{
		public ClassDoc SelectedDoc { get; }

		public FormDocOut(ClassDB db, ClassConfig config, ClassDoc doc)
		{
		}
	}
}
