/*
 * SubString keyword: evaluates a string, a start index and a count, and returns count characters
 * beginning at start. For example, ("abcdef", 2, 3) gives "cde".
 */
using System;

namespace Dbasic.KeyWords.CString
{
	public class CkwSubString : CkeyWords
	{
		public CkwSubString(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			string s=rr.vString;
			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;place.WordI++;
			int start=(int)rr.vDouble;
			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;place.WordI++;
			int count=(int)rr.vDouble;
			// Throws when start plus count runs past the end of the string or either value is
			// negative.
			return new MethodReturn(place, s.Substring(start,count));
		}
	}
}
