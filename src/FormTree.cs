using System.Windows.Forms;

namespace Comp
{
	// Placeholder until its issue writes the form.
	public class FormTree : Form
	{
		public int SelectedID { get; }

		public FormTree(System.Windows.Forms.TreeView tree, string caption)
		{
		}
	}
}
