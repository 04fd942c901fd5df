using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormComponent : Form
	{
		public FormComponent(ClassDB db, ClassConfig config, ClassComponent obj, string groupName)
		{
		}
	}
}
