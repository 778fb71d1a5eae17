using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	/// <summary>
	/// A radio button that knows its script name.
	/// </summary>
	public class CEnhancedRadioBtn : RadioButton, IEnhancedControl
	{
		public string name;

		public string propName
		{
			get { return name; }
		}
	}
}
