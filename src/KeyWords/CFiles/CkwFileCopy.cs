/*
 * FileCopy keyword: evaluates the source and target strings, stepping one word after each, and
 * copies the file with overwrite turned on.
 */
using System.IO;
using Dbasic;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFileCopy : CkeyWords
	{
		public CkwFileCopy(CRunner CRunner): base(CRunner)
		{
		}
		/// <summary>
		/// FileCopy(source, target): both relative to b4pDir; an existing target is replaced.
		/// </summary>
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			string source=rr.vString;

			rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			// Both paths go through Path.Combine with b4pDir, so an absolute path bypasses that
			// folder. A missing source file makes File.Copy throw.
			File.Copy(Path.Combine(CRunner.b4pDir,source),Path.Combine(CRunner.b4pDir,rr.vString),true);
			return new MethodReturn(place);
		}
	}
}
