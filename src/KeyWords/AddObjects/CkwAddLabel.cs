/*
 * Keyword handler that passes the place and locals to CRunner.CLabel.addLabel and returns its
 * result.
 */
using Dbasic;

namespace Dbasic.KeyWords.AddObjects
{
	public class CkwAddLabel : CkeyWords
	{
		public CkwAddLabel(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return CRunner.CLabel.addLabel(place, ref locals);
		}
	}
}
