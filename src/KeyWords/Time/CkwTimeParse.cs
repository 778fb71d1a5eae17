using System;
using Dbasic;

namespace Dbasic.KeyWords.Time
{
	public class CkwTimeParse : CkeyWords
	{
		public CkwTimeParse(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			// A format without date parts gives today's date at that time.
			DateTime dt=DateTime.ParseExact(rr.vString,CRunner.timeFormat, CRunner .cul );
			return new MethodReturn(place,dt.Ticks.ToString( CRunner .cul ));
		}
	}
}
