/*
 * Keyword handler that passes the place and locals to CRunner.CPanel.addPanel and returns its
 * result.
 */
using Dbasic;

namespace Dbasic.KeyWords.AddObjects
{
	public class CkwAddPanel : CkeyWords
	{
		public CkwAddPanel(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return CRunner.CPanel.addPanel(place, ref locals);
		}
	}
}
