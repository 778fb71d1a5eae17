namespace Dbasic.KeyWords
{
	public class CkwAppClose : CkeyWords
	{
		public CkwAppClose(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			// Closing the main form ends the message loop, as closing it by hand does.
			this.CRunner.mainForm.Close();
			return new MethodReturn(place);
		}
	}
}
