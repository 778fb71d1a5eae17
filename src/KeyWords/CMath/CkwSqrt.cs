/*
 * Sqrt keyword: evaluates one numeric argument, stepping place one word before and after it, and
 * returns Math.Sqrt as text, so 9 gives 3.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.CMath
{
	public class CkwSqrt : CkeyWords
	{
		public CkwSqrt(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			double d=rr.vDouble;
			
			// A negative number gives NaN.
			return new MethodReturn(place,(Math.Sqrt(d)).ToString( CRunner .cul ));
		}
	}
}
