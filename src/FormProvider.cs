using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormProvider : Form
	{
		public FormProvider(ClassDB db)
		{
		}
	}
}
