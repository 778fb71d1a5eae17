using System.IO;
using Dbasic;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFileReadToEnd : CkeyWords
	{
		public CkwFileReadToEnd(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// FileReadToEnd(c1): the rest of the file from the reader's position.
		/// </summary>
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			Word wd=CRunner.nextWord(true, ref place);
			place.WordI++;
			StreamReader sr=(StreamReader)CRunner.htStreams[wd.Value];
			return new MethodReturn(place,sr.ReadToEnd());
		}
	}
}
