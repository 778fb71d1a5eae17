/*
 * Implements a keyword that returns the natural logarithm of one numeric argument; Math.Log gives
 * -Infinity for zero and NaN for negatives.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.CMath
{
	public class CkwLN : CkeyWords
	{
		public CkwLN(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			double d=rr.vDouble;
			
			return new MethodReturn(place,(Math.Log(d)).ToString( CRunner .cul ));
		}
	}
}
