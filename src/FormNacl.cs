using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormNacl : Form
	{
		public ClassDoc SelectedDoc { get; }

		public FormNacl(ClassDB db, ClassConfig config, ClassDoc.enumKind kind, bool canSelect)
		{
		}
	}
}
