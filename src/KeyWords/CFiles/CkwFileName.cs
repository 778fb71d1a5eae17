using System.IO;
using Dbasic;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFileName : CkeyWords
	{
		public CkwFileName(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// FileName(path): the file's name with its extension. Only the text is read.
		/// </summary>
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			return new MethodReturn(place,Path.GetFileName(rr.vString));
		}
	}
}
