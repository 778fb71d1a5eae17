/*
 * Sets the input panel's Enabled flag from one argument. Any text other than "true" disables the
 * panel.
 */
namespace Dbasic.KeyWords
{
	public class CkwSIP : CkeyWords
	{
		public CkwSIP(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			// Shows or hides the device's on-screen keyboard.
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;place.WordI++;
			this.CRunner.inputPanel.Enabled=(rr.vString=="true");
			return new MethodReturn(place);
		}
	}
}
