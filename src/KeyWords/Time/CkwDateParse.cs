using System;
using Dbasic;

namespace Dbasic.KeyWords.Time
{
	public class CkwDateParse : CkeyWords
	{
		public CkwDateParse(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			// Text that does not fit the format throws, and RunCode turns that into this line's error.
			DateTime dt=DateTime.ParseExact(rr.vString,CRunner.dateFormat, CRunner .cul );
			return new MethodReturn(place,dt.Ticks.ToString( CRunner .cul ));
		}
	}
}
