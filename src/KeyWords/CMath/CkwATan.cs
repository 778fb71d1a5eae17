/*
 * ATan keyword: evaluates one numeric argument, stepping place one word before and after it, and
 * returns Math.Atan of it as text. The result lies between -pi/2 and pi/2.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.CMath
{
	public class CkwATan : CkeyWords
	{
		public CkwATan(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			double d=rr.vDouble;
			
			// The result is in radians, so ATan(1)*4 gives pi.
			return new MethodReturn(place,(Math.Atan(d)).ToString( CRunner .cul ));
		}
	}
}
