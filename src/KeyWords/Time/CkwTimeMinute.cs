/*
 * Returns the minute, 0 to 59, of a date given as ticks. TimeM, by contrast, reads the clock now.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.Time
{
	public class CkwTimeMinute : CkeyWords
	{
		public CkwTimeMinute(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			DateTime dt=new DateTime((long)rr.vDouble);
			return new MethodReturn(place,dt.Minute.ToString( CRunner .cul ));
		}
	}
}
