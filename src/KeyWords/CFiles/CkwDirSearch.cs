using System.Collections;
using Dbasic;
using System.IO;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwDirSearch : CkeyWords
	{
		public CkwDirSearch(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// DirSearch(list, folder): adds the paths of the folder's subfolders to the array list and
		/// returns how many. The folder is taken relative to b4pDir.
		/// </summary>
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			Word wordlb=CRunner.nextWord(true, ref place);
			string slb=wordlb.Value.ToLower(CRunner .cul );
			WrapControl wrapControllb=(WrapControl)CRunner.htControls[slb];
			ArrayList altblb=(ArrayList)wrapControllb.control;

			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			string[] s=Directory.GetDirectories(Path.Combine(CRunner.b4pDir,rr.vString));
			foreach(string l in s)
			{
				altblb.Add(l);
			}
			return new MethodReturn(place,s.Length.ToString( CRunner .cul ));
		}
	}
}
