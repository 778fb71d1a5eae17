/*
 * StrReplace keyword: evaluates the source string, the old value and the new value, and returns
 * the source with the old value swapped for the new one. For example, ("a-b-c", "-", "+") gives
 * "a+b+c".
 */
using System;

namespace Dbasic.KeyWords.CString
{
	public class CkwStrReplace : CkeyWords
	{
		public CkwStrReplace(CRunner CRunner): base(CRunner)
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
			string oldValue=rr.vString;
			rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;place.WordI++;
			string newValue=rr.vString;
			// Every occurrence is replaced; an empty old value throws.
			return new MethodReturn(place, s.Replace(oldValue,newValue));
		}
	}
}
