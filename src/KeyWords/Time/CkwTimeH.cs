/*
 * Returns the current hour, 0 to 23, from the local clock. It takes no arguments.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.Time
{
	public class CkwTimeH : CkeyWords
	{
		public CkwTimeH(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return new MethodReturn(place,DateTime.Now.Hour.ToString( CRunner .cul ));
		}
	}
}
