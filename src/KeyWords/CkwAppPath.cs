/*
 * Returns CRunner.b4pDir as the keyword's value and leaves the place where it was.
 */
namespace Dbasic.KeyWords
{
	public class CkwAppPath : CkeyWords
	{
		public CkwAppPath(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return new MethodReturn(place,CRunner.b4pDir);
		}
	}
}
