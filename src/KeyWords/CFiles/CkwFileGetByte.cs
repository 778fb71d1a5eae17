using System.IO;
using Dbasic;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFileGetByte : CkeyWords
	{
		public CkwFileGetByte(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// FileGetByte(c1, position): the value of the byte at that position of a cRandom file.
		/// </summary>
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			Word wd=CRunner.nextWord(true, ref place);
			place.WordI++;

			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;

			FileStream fs=(FileStream)CRunner.htStreams[wd.Value];
			fs.Seek((long)rr.vDouble,SeekOrigin.Begin);
			return new MethodReturn(place,fs.ReadByte().ToString( CRunner .cul ));
		}
	}
}
