using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	/// <summary>
	/// A timer that knows its script name. It is no control, so it sits on no form.
	/// </summary>
	public class CEnhancedTimer : Timer
	{
		public string name;
	}
}
