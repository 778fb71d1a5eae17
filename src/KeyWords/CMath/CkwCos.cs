/*
 * Cos keyword: evaluates one numeric argument, stepping place one word before and after it, and
 * returns Math.Cos as text; the result stays between -1 and 1.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.CMath
{
	public class CkwCos : CkeyWords
	{
		public CkwCos(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			double d=rr.vDouble;
			
			// The angle is in radians.
			return new MethodReturn(place,(Math.Cos(d)).ToString( CRunner .cul ));
		}
	}
}
