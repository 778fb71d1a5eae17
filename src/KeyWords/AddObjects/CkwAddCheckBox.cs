/*
 * Keyword handler that passes the place and locals straight to CRunner.CCheckBox.addCheckBox and
 * returns its result.
 */
using Dbasic;

namespace Dbasic.KeyWords.AddObjects
{
	public class CkwAddCheckBox : CkeyWords
	{
		public CkwAddCheckBox(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return CRunner.CCheckBox.addCheckBox(place, ref locals);
		}
	}
}
