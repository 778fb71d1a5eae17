/*
 * Shows the wait cursor when its argument is "true" and the default cursor for any other value.
 */
using System.Windows.Forms;

namespace Dbasic.KeyWords
{
	public class CkwWaitCursor : CkeyWords
	{
		public CkwWaitCursor(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;place.WordI++;
			if (rr.vString=="true")
				Cursor.Current=Cursors.WaitCursor;
			else
				Cursor.Current=Cursors.Default;
			return new MethodReturn(place);
		}
	}
}
