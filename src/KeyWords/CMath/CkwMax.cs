/*
 * Implements a keyword that evaluates two numeric arguments in order, stepping past the separator
 * after each, and returns the larger as a culture-formatted string.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.CMath
{
	public class CkwMax : CkeyWords
	{
		public CkwMax(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			double v1=rr.vDouble;
			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;place.WordI++;
			double v2=rr.vDouble;
			
			return new MethodReturn(place,(Math.Max(v1,v2)).ToString( CRunner .cul ));
		}
	}
}
