using System.Windows.Forms;

namespace Comp
{
	public delegate void InitPhaseHandler(object sender, int Phase);

	// Placeholder until its issue writes the form.
	public class FormInit : Form
	{
		public event InitPhaseHandler EventInitPhase;
		public void RefreshInfo(string s) { }
		public void StartDelay(int ms) { }

		public FormInit()
		{
		}
	}
}
