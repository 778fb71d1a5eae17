/*
 * Adds years, months and days to a date given as ticks and returns the new tick count as text.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.Time
{
	public class CkwDateAdd : CkeyWords
	{
		public CkwDateAdd(CRunner CRunner): base(CRunner)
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
			int v1=(int)rr.vDouble;
			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;place.WordI++;
			int v2=(int)rr.vDouble;
			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;place.WordI++;
			double v3=rr.vDouble;
			
			// Years are added first, then months, then days. Adding one year to 2024-02-29 clamps
			// to 2025-02-28. Days may be fractional or negative.
			return new MethodReturn(place,dt.AddYears(v1).AddMonths(v2).AddDays(v3).Ticks.ToString( CRunner .cul ));
		}
	}
}
