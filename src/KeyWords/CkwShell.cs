/*
 * Starts an external process for the Shell keyword. The arguments text is empty when no second
 * argument is given.
 */
using System.Diagnostics;
using System.IO;

namespace Dbasic.KeyWords
{
	public class CkwShell : CkeyWords
	{
		public CkwShell(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			// Shell(file [, arguments]) starts the program and goes on without waiting.
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			// Path.Combine keeps a rooted name as it is. Relative names resolve against b4pDir,
			// and absolute names are used unchanged.
			string file=Path.Combine(CRunner.b4pDir,rr.vString);
			string arguments="";
			if (CRunner.nextWord(true,ref place).Value==",")
			{
				rr=CRunner.RunCode(place,true,true, ref locals);
				place=rr.place;place.WordI++;
				arguments=rr.vString;
			}
			// Process.Start does not wait for the program to finish. A file that cannot be started
			// throws here.
			Process.Start(file,arguments);
			return new MethodReturn(place);
		}
	}
}
