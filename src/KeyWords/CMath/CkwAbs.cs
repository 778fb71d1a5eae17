/*
 * Abs keyword: evaluates one numeric argument, stepping place one word before and after it, and
 * returns its absolute value as text in CRunner.cul.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.CMath
{
	public class CkwAbs : CkeyWords
	{
		public CkwAbs(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			double d=rr.vDouble;
			
			// Drops the sign, so -2.5 gives 2.5.
			return new MethodReturn(place,(Math.Abs(d)).ToString( CRunner .cul ));
		}
	}
}
