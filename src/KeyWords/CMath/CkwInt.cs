/*
 * Implements a keyword that evaluates one numeric argument and returns its floor as a string, so
 * 2.7 gives 2 and -2.7 gives -3.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.CMath
{
	public class CkwInt : CkeyWords
	{
		public CkwInt(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			double d=rr.vDouble;
			
			return new MethodReturn(place,(Math.Floor(d)).ToString( CRunner .cul ));
		}
	}
}
