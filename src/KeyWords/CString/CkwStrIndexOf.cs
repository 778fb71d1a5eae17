/*
 * StrIndexOf keyword: evaluates the string, the search text and a numeric start, and returns the
 * zero-based position of the first match at or after start. For example, ("banana", "an", 2) gives
 * 3.
 */
using System;

namespace Dbasic.KeyWords.CString
{
	public class CkwStrIndexOf : CkeyWords
	{
		public CkwStrIndexOf(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			string s=rr.vString;
			rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;place.WordI++;
			string search=rr.vString;
			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;place.WordI++;
			int start=(int)rr.vDouble;
			// -1 when search is not found from start on.
			return new MethodReturn(place, s.IndexOf(search,start).ToString( CRunner .cul ));
		}
	}
}
