/*
 * Keyword handler that passes the place and locals to CRunner.CImage.addImage and returns its
 * result.
 */
using Dbasic;

namespace Dbasic.KeyWords.AddObjects
{
	public class CkwAddImage : CkeyWords
	{
		public CkwAddImage(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return CRunner.CImage.addImage(place, ref locals);
		}
	}
}
