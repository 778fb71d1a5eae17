/*
 * Keyword handler that passes the place and locals to CRunner.CTimer.addTimer and returns its
 * result.
 */
using Dbasic;

namespace Dbasic.KeyWords.AddObjects
{
	public class CkwAddTimer : CkeyWords
	{
		public CkwAddTimer(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return CRunner.CTimer.addTimer(place, ref locals);
		}
	}
}
