using System.IO;
using Dbasic;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFileDel : CkeyWords
	{
		public CkwFileDel(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// FileDel(file): deletes a file whose path is relative to b4pDir.
		/// </summary>
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			File.Delete(Path.Combine(CRunner.b4pDir,rr.vString));
			return new MethodReturn(place);
		}
	}
}
