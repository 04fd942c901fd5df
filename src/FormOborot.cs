using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormOborot : Form
	{
		public enum enumKind { Components, Providers, Products }

		public FormOborot(enumKind kind, ClassDB db, ClassConfig config)
		{
		}
	}
}
