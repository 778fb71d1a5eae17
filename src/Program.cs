using System;
using System.IO;
using System.Windows.Forms;

namespace Dbasic
{
	/// <summary>
	/// The start: Dbasic.exe program-file. Loading the file runs globals and app_start; the
	/// message loop then runs on the form the program showed first, if any.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			CRunner.b4pDir = Path.GetDirectoryName(Path.GetFullPath(args[0]));
			CRunner runner = new CRunner();
			runner.CBuildDesigner.OpenCompiled3(File.OpenRead(args[0]));
			// AppClose, or No in the error box, may have closed the main form during App_Start.
			if (runner.mainForm != null && !runner.mainForm.IsDisposed)
				Application.Run(runner.mainForm);
			// A file that failed to load never reached StartProgram, so there is nothing to close.
			if (runner.htStreams != null)
				runner.CloseProgram();
		}
	}
}
