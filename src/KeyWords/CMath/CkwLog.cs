/*
 * Implements a keyword that returns the base-10 logarithm of one numeric argument, so 1000 gives
 * 3; zero gives -Infinity and negatives NaN.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.CMath
{
	public class CkwLog : CkeyWords
	{
		public CkwLog(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			double d=rr.vDouble;
			
			return new MethodReturn(place,(Math.Log10(d)).ToString( CRunner .cul ));
		}
	}
}
