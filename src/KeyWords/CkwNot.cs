/*
 * Implements a keyword that negates a boolean; bool.Parse accepts "true" or "false" in any case
 * and throws on other text.
 */
using System;

namespace Dbasic.KeyWords
{
	public class CkwNot : CkeyWords
	{
		public CkwNot(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++; 
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			bool bs=!(bool.Parse(rr.vString));
			return new MethodReturn(place, bs.ToString( CRunner .cul ).ToLower());
		}
	}
}
