/*
 * Keyword handler that passes the place and locals to CRunner.CObject.addObject and returns its
 * result.
 */
using Dbasic;

namespace Dbasic.KeyWords.AddObjects
{
	public class CkwAddObject : CkeyWords
	{
		public CkwAddObject(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return CRunner.CObject.addObject(place, ref locals);
		}
	}
}
