using System.IO;
using Dbasic;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFilePut : CkeyWords
	{
		public CkwFilePut(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// FilePut(c1, position, text): writes the text's ASCII bytes at that byte position of a
		/// cRandom file.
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

			rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;

			FileStream fs=(FileStream)CRunner.htStreams[wd.Value];
			byte[] b=CRunner.ae.GetBytes(rr.vString);
			fs.Seek(pos,SeekOrigin.Begin);
			fs.Write(b,0,b.Length);
			return new MethodReturn(place);
		}
	}
}
