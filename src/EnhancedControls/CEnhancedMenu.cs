/*
 * Menu item carrying a script name, which propName returns unchanged.
 */
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	public class CEnhancedMenu : MenuItem, IEnhancedControl
	{
		public string name;

		public string propName
		{
			get { return name; }
		}
	}
}
