/*
 * Keyword handler that passes the place and locals straight to CRunner.CArrayList.addArrayList and
 * returns its result.
 */
using Dbasic;

namespace Dbasic.KeyWords.AddObjects
{
	public class CkwAddArrayList : CkeyWords
	{
		public CkwAddArrayList(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return CRunner.CArrayList.addArrayList(place, ref locals);
		}
	}
}
