using System.IO;
using Dbasic;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFileRead : CkeyWords
	{
		public CkwFileRead(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// FileRead(c1): the next line, or "EOF" once the file has no more lines.
		/// </summary>
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			Word wd=CRunner.nextWord(true, ref place);
			place.WordI++;
			StreamReader sr=(StreamReader)CRunner.htStreams[wd.Value];
			string s=sr.ReadLine();
			if (s==null)
				s="EOF";
			return new MethodReturn(place,s);
		}
	}
}
