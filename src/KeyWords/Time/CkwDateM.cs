/*
 * Returns the current month number, 1 to 12, from the local clock. It takes no arguments.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.Time
{
	public class CkwDateM : CkeyWords
	{
		public CkwDateM(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return new MethodReturn(place,DateTime.Now.Month.ToString( CRunner .cul ));
		}
	}
}
