/*
 * Implements a keyword that tests the evaluated string with Char.IsDigit and returns lowercase
 * "true" or "false", the boolean text form other keywords parse.
 */
using System;

namespace Dbasic.KeyWords.CString
{
	public class CkwIsDigit : CkeyWords
	{
		public CkwIsDigit(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			return new MethodReturn(place, Char.IsDigit(rr.vString[0]).ToString( CRunner .cul ).ToLower());//only 1st char is checked...
		}
	}
}
