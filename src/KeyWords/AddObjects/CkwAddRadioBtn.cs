/*
 * Keyword handler that passes the place and locals straight to CRunner.CRadioBtn.addRadioBtn and
 * returns its result.
 */
using Dbasic;

namespace Dbasic.KeyWords.AddObjects
{
	public class CkwAddRadioBtn : CkeyWords
	{
		public CkwAddRadioBtn(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return CRunner.CRadioBtn.addRadioBtn(place, ref locals);
		}
	}
}
