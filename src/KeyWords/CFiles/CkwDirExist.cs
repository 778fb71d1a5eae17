/*
 * DirExist keyword: evaluates one string argument, combines it with CRunner.b4pDir, and returns
 * the result of Directory.Exists as lowercase text.
 */
using System.IO;
using Dbasic;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwDirExist : CkeyWords
	{
		public CkwDirExist(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// DirExist(folder): "true" when the folder, relative to b4pDir, exists.
		/// </summary>
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			// Path.Combine returns the argument unchanged when it is an absolute path, so b4pDir
			// applies only to relative names.
			bool b=Directory.Exists(Path.Combine(CRunner.b4pDir,rr.vString));
			return new MethodReturn(place,b.ToString( CRunner .cul ).ToLower( CRunner .cul ));
		}
	}
}
