using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	/// <summary>
	/// Not a control: holds the dialog's script name and the SaveFileDialog that CSaveDialog
	/// registers.
	/// </summary>
	public class CEnhancedSaveDialog
	{
		public string name;
		public SaveFileDialog control = new SaveFileDialog();
	}
}
