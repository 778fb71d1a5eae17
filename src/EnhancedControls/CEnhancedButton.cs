/*
 * Windows Forms button that carries a script name, read back through propName.
 */
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	public class CEnhancedButton : Button, IEnhancedControl
	{
		public string name;

		public string propName
		{
			get { return name; }
		}
	}
}
