/*
 * Keyword handler that passes the place and locals to CRunner.Cform.addForm and returns its
 * result.
 */
using Dbasic;

namespace Dbasic.KeyWords.AddObjects
{
	public class CkwAddForm : CkeyWords
	{
		public CkwAddForm(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return CRunner.Cform.addForm(place, ref locals);
		}
	}
}
