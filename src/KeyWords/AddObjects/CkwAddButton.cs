/*
 * Keyword handler that passes the place and locals to CRunner.Cbutton.addButton and returns its
 * result.
 */
using Dbasic;

namespace Dbasic.KeyWords.AddObjects
{
	public class CkwAddButton : CkeyWords
	{
		public CkwAddButton(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return CRunner.Cbutton.addButton(place, ref locals);
		}
	}
}
