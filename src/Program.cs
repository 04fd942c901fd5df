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
			try
			{
				Application.Run(new FormMain());
			}
			catch (ObjectDisposedException)
			{
				// Mono shows the main window after its Load even when startup closed it there.
			}
		}
	}
}
