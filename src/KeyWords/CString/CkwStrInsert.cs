/*
 * StrInsert keyword: evaluates a string, a numeric index and a value, and returns the string with
 * the value inserted at that index. For example, ("abcd", 2, "XY") gives "abXYcd".
 */
using System;

namespace Dbasic.KeyWords.CString
{
	public class CkwStrInsert : CkeyWords
	{
		public CkwStrInsert(CRunner CRunner): base(CRunner)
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
			int index=(int)rr.vDouble;
			rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;place.WordI++;
			string value=rr.vString;
			// An index below 0 or beyond the string's length throws.
			return new MethodReturn(place, s.Insert(index,value));
		}
	}
}
