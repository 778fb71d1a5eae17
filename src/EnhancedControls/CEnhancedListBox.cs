using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	public class CEnhancedListBox : ListBox, IEnhancedControl
	{
		public string name;
		/// <summary>
		/// Turned off by CListBox around removals so they don't raise _selectionchanged.
		/// </summary>
		public bool selectionEvent = true;

		public string propName
		{
			get { return name; }
		}
	}
}
