/*
 * Implements a keyword that writes one evaluated string as a line to a StreamWriter already stored
 * in the runner's htStreams table, looked up under the name exactly as written.
 */
using System.IO;
using Dbasic;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFileWrite : CkeyWords
	{
		public CkwFileWrite(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			string sName;///name of stream writer
			place.WordI++;
			Word wd= CRunner.nextWord(true, ref place);
			sName=wd.Value;
			place.WordI++;

			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;

			place.WordI++;
			StreamWriter sw;
			sw=(StreamWriter)CRunner.htStreams[sName];
			sw.WriteLine(rr.vString);

			return new MethodReturn(place);
		}
	}

}
