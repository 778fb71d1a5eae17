using System.IO;

namespace Dbasic.KeyWords
{
	public class CkwSound : CkeyWords
	{
		public CkwSound(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			// The file is taken relative to the program's folder.
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;place.WordI++;
			new Sound(Path.Combine(CRunner.b4pDir,rr.vString)).Play();
			return new MethodReturn(place);
		}
	}
}
