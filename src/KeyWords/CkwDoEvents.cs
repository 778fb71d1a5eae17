/*
 * Processes pending Windows Forms messages so that paints and events run during a long script.
 */
using System.Windows.Forms;

namespace Dbasic.KeyWords
{
	public class CkwDoEvents : CkeyWords
	{
		public CkwDoEvents(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			Application.DoEvents();
			return new MethodReturn(place);
		}
	}
}
