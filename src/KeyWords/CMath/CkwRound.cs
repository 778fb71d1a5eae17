/*
 * Implements a keyword that rounds a number to an optional count of decimals, which defaults to
 * zero.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.CMath
{
	public class CkwRound : CkeyWords
	{
		public CkwRound(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			Word w;
			w=CRunner.nextWord(true, ref place);
			// Unlike most of its sibling keywords, this one reads the opening parenthesis itself
			// and throws if it is missing.
			if (w.Value!="(")
				throw new Exception("Missing \"(\"");
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place; double d=rr.vDouble;
			int dec=0;
			if (CRunner.nextWord(false, ref place).Value==",")
			{
				place.WordI++;
				rr=CRunner.RunCode(place,false,true, ref locals);
				place=rr.place;
				dec=(int)rr.vDouble;
			}
			place.WordI++;
			
			// Math.Round rounds midpoints to even, so 2.5 with no decimals gives 2, not 3.
			return new MethodReturn(place,(Math.Round(d,dec)).ToString( CRunner .cul ));
		}
	}
}
