/*
 * Keyword handler that passes the place and locals straight to CRunner.CListBox.addListBox and
 * returns its result.
 */
using Dbasic;

namespace Dbasic.KeyWords.AddObjects
{
	public class CkwAddListBox : CkeyWords
	{
		public CkwAddListBox(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return CRunner.CListBox.addListBox(place, ref locals);
		}
	}
}
