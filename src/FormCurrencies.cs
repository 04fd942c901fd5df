using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormCurrencies : Form
	{
		public FormCurrencies(ClassDB db, ClassConfig config)
		{
		}
	}
}
