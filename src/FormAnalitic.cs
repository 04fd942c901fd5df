using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormAnalitic : Form
	{
		public enum enumKind { Nomenclatura, PartsToAuto, Dynamic }

		public FormAnalitic(enumKind kind, ClassDB db, ClassConfig config)
		{
		}
	}
}
