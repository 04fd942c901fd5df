using System;
using System.Windows.Forms;

namespace Comp
{
	internal static class Program
	{
		/// <summary>
		/// Точка входа приложения.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new FormMain());
		}
	}
}
