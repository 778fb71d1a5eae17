/*
 * StrAt keyword: evaluates a string and then a numeric index, and returns the single character at
 * that zero-based index. The index is truncated, so 2.7 reads s[2].
 */
using System;

namespace Dbasic.KeyWords.CString
{
	public class CkwStrAt : CkeyWords
	{
		public CkwStrAt(CRunner CRunner): base(CRunner)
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
			// An index outside the string throws.
			return new MethodReturn(place, s[(int)rr.vDouble].ToString());
		}
	}
}
