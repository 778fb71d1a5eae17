using System.IO;
using Dbasic;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFileGet : CkeyWords
	{
		public CkwFileGet(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// FileGet(c1, position, length): reads length bytes at that byte position of a cRandom
		/// file as ASCII text.
		/// </summary>
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			Word wd=CRunner.nextWord(true, ref place);
			place.WordI++;

			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			long pos=(long)rr.vDouble;

			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;

			FileStream fs=(FileStream)CRunner.htStreams[wd.Value];
			byte[] b=new byte[(int)rr.vDouble];
			fs.Seek(pos,SeekOrigin.Begin);
			// Past the end of the file fewer bytes come back, and only those are returned.
			int count=fs.Read(b,0,b.Length);
			return new MethodReturn(place,CRunner.ae.GetString(b,0,count));
		}
	}
}
