/*
 * StrToLower keyword: evaluates one string argument and returns it lowercased under CRunner.cul,
 * so culture-specific casing rules apply.
 */
using System;

namespace Dbasic.KeyWords.CString
{
	public class CkwStrToLower : CkeyWords
	{
		public CkwStrToLower(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			return new MethodReturn(place, rr.vString.ToLower( CRunner .cul ));
		}
	}
}
