namespace Dbasic.KeyWords
{
	public class CkwExit : CkeyWords
	{
		public CkwExit(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			// RunCode unwinds on the flag up to the innermost For or Do loop, which clears it.
			this.CRunner.blnExitFlag=true;
			return new MethodReturn(place);
		}
	}
}
