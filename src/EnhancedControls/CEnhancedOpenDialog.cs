using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	/// <summary>
	/// Not a control: the script name and the open file dialog it stands for.
	/// </summary>
	public class CEnhancedOpenDialog
	{
		public string name;
		public OpenFileDialog control = new OpenFileDialog();
	}
}
