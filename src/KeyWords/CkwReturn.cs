/*
 * Implements return by setting the runner's return flag and recording the place where it occurred;
 * the for loop checks that flag to stop.
 */
namespace Dbasic.KeyWords
{
	public class CkwReturn : CkeyWords
	{
		public CkwReturn(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			this.CRunner.blnReturnFlag=true;///clear the flag in each level
			this.CRunner.ReturnPlace=place;
			return new MethodReturn(place);
		}
	}
}
