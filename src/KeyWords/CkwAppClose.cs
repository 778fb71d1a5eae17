namespace Dbasic.KeyWords
{
	public class CkwAppClose : CkeyWords
	{
		public CkwAppClose(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			// Closing the main form ends the message loop, as closing it by hand does. Without
			// one, closing the program unwinds the running subs.
			if(this.CRunner.mainForm != null)
				this.CRunner.mainForm.Close();
			else
				this.CRunner.CloseProgram();
			return new MethodReturn(place);
		}
	}
}
