/*
 * Text box carrying a script name, which propName returns unchanged; CtextBox sets it.
 */
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	public class CEnhancedTextBox : TextBox, IEnhancedControl
	{
		public string name;

		public string propName
		{
			get { return name; }
		}
	}
}
