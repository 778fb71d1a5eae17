using System;
using Dbasic;

namespace Dbasic.KeyWords.CMath
{
	public class CkwASin : CkeyWords
	{
		public CkwASin(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			double d=rr.vDouble;
			
			// The result is in radians; a value outside -1 to 1 gives NaN.
			return new MethodReturn(place,(Math.Asin(d)).ToString( CRunner .cul ));
		}
	}
}
