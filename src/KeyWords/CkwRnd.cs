/*
 * Implements a keyword that returns a random integer from min up to but not including max, so 1
 * and 7 give 1 to 6.
 */
using System;

namespace Dbasic.KeyWords
{
	public class CkwRnd : CkeyWords
	{
		/// <summary>
		/// Created once in the constructor and reused, so repeated calls draw from a single
		/// sequence.
		/// </summary>
		Random rnd;
		public CkwRnd(CRunner CRunner): base(CRunner)
		{
			 rnd=new Random();
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			int min=(int)rr.vDouble;
			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			int max=(int)rr.vDouble;
			return new MethodReturn(place,rnd.Next(min,max).ToString( CRunner .cul ));
		}
	}
}
