/*
 * Stores its argument in CRunner.timeFormat, the pattern Time uses for every later call until it
 * is changed again.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.Time
{
	public class CkwTimeFormat : CkeyWords
	{
		public CkwTimeFormat(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			CRunner.timeFormat=rr.vString;
			return new MethodReturn(place);
		}
	}
}
