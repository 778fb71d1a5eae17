/*
 * Keyword handler that passes the place and locals to CRunner.CCombo.addCombo and returns its
 * result.
 */
using Dbasic;

namespace Dbasic.KeyWords.AddObjects
{
	public class CkwAddCombo : CkeyWords
	{
		public CkwAddCombo(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return CRunner.CCombo.addCombo(place, ref locals);
		}
	}
}
