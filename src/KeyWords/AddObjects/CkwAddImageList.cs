/*
 * Keyword handler that passes the place and locals straight to CRunner.CImageList.addImageList and
 * returns its result.
 */
using Dbasic;

namespace Dbasic.KeyWords.AddObjects
{
	public class CkwAddImageList : CkeyWords
	{
		public CkwAddImageList(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return CRunner.CImageList.addImageList(place, ref locals);
		}
	}
}
