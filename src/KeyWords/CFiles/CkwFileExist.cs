/*
 * FileExist keyword: evaluates one string argument, resolves it against CRunner.b4pDir with
 * Path.Combine, and returns the result of File.Exists lowercased. A folder path gives false.
 */
using System.IO;
using Dbasic;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFileExist : CkeyWords
	{
		public CkwFileExist(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			bool b=File.Exists(Path.Combine(CRunner.b4pDir,rr.vString));
			return new MethodReturn(place,b.ToString( CRunner .cul ).ToLower( CRunner .cul ));
		}
	}
}
