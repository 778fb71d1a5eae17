using System.IO;
using System.Text;
using Dbasic;
using Dbasic.Other;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFileOpen : CkeyWords
	{
		public CkwFileOpen(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// FileOpen(c1, file, mode): opens the file, relative to b4pDir, and keeps the stream in
		/// htStreams under the bare word c1. The mode is the bare word cRead, cWrite, cAppend or cRandom.
		/// </summary>
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			Word wd=CRunner.nextWord(true, ref place);
			string sName=wd.Value;
			place.WordI++;

			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			string path=Path.Combine(CRunner.b4pDir,rr.vString);

			wd=CRunner.nextWord(true, ref place);
			place.WordI++;
			// Add throws when a stream of that name is already open.
			switch(wd.Value.ToLower(CRunner.cul))
			{
				case "cread":
					CRunner.htStreams.Add(sName,new CStreamReader(path,Encoding.UTF8));
					break;
				case "cwrite":
					CRunner.htStreams.Add(sName,new CStreamWriter(path,false,Encoding.UTF8));
					break;
				case "cappend":
					CRunner.htStreams.Add(sName,new CStreamWriter(path,true,Encoding.UTF8));
					break;
				case "crandom":
					CRunner.htStreams.Add(sName,new CStreamRandom(path,FileMode.OpenOrCreate,FileAccess.ReadWrite));
					break;
			}
			return new MethodReturn(place);
		}
	}
}
