/*
 * Adds hours, minutes and seconds, each of which may be fractional or negative, to a tick count
 * and returns the new ticks as text.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.Time
{
	public class CkwTimeAdd : CkeyWords
	{
		public CkwTimeAdd(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			DateTime dt=new DateTime((long)rr.vDouble);
			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;place.WordI++;
			double v1=rr.vDouble;
			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;place.WordI++;
			double v2=rr.vDouble;
			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;place.WordI++;
			double v3=rr.vDouble;
			
			// Adding past midnight rolls into the next day. For example, 23:30:15 plus 1, 45 and
			// 50 gives 01:16:05 on the following day.
			return new MethodReturn(place,dt.AddHours(v1).AddMinutes(v2).AddSeconds(v3).Ticks.ToString( CRunner .cul ));
		}
	}
}
