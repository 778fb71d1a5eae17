/*
 * Writes one byte into a file opened with cRandom: the stream's bare name, the position and the
 * value are read from the script in that order, then that stream is sought and written.
 */
using System.IO;
using Dbasic;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFilePutByte : CkeyWords
	{
		public CkwFilePutByte(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// FilePutByte(c1, position, value): writes one byte at that position of a cRandom file.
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
			fs.Seek(pos,SeekOrigin.Begin);
			// The cast drops any fraction, so 65.9 writes the byte 65.
			fs.WriteByte((byte)rr.vDouble);
			return new MethodReturn(place);
		}
	}
}
