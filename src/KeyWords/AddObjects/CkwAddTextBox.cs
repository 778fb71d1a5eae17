/*
 * Keyword handler that passes the place and locals straight to CRunner.CtextBox.addTextBox and
 * returns its result.
 */
using Dbasic;

namespace Dbasic.KeyWords.AddObjects
{
	public class CkwAddTextBox : CkeyWords
	{
		public CkwAddTextBox(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return CRunner.CtextBox.addTextBox(place, ref locals);
		}
	}
}
