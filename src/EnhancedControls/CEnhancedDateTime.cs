using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	/// <summary>
	/// A date-time picker that knows its script name.
	/// </summary>
	public class CEnhancedDateTime : DateTimePicker, IEnhancedControl
	{
		public string name;

		public string propName
		{
			get { return name; }
		}
	}
}
