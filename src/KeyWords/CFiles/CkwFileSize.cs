/*
 * Implements a keyword that evaluates a path relative to the runner's base directory and returns
 * that file's length in bytes as a culture-formatted string.
 */
using Dbasic;
using System.IO;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFileSize : CkeyWords
	{
		public CkwFileSize(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			FileInfo fi=new FileInfo(Path.Combine(CRunner.b4pDir,rr.vString));
			return new MethodReturn(place, fi.Length.ToString( CRunner .cul ));
		}
	}
}
