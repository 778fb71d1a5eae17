using System.IO;
using Dbasic;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwDirCreate : CkeyWords
	{
		public CkwDirCreate(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// DirCreate(folder): creates a folder whose path is relative to b4pDir.
		/// </summary>
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			Directory.CreateDirectory(Path.Combine(CRunner.b4pDir,rr.vString));
			return new MethodReturn(place);
		}
	}
}
