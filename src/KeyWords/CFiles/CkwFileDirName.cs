using System.IO;
using Dbasic;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFileDirName : CkeyWords
	{
		public CkwFileDirName(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// FileDirName(path): the folder part of the path. Only the text is read.
		/// </summary>
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			return new MethodReturn(place,Path.GetDirectoryName(rr.vString));
		}
	}
}
