using Dbasic;
using Dbasic.Other;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFileClose : CkeyWords
	{
		public CkwFileClose(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// FileClose(c1): closes the stream and frees its name for another FileOpen.
		/// </summary>
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			Word wd=CRunner.nextWord(true, ref place);
			place.WordI++;
			((IStream)CRunner.htStreams[wd.Value]).Close();
			CRunner.htStreams.Remove(wd.Value);
			return new MethodReturn(place);
		}
	}
}
