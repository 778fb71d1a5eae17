using System.IO;
using Dbasic;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwDirDel : CkeyWords
	{
		public CkwDirDel(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// DirDel(folder): deletes a folder, relative to b4pDir, that must be empty.
		/// </summary>
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			Directory.Delete(Path.Combine(CRunner.b4pDir,rr.vString));
			return new MethodReturn(place);
		}
	}
}
