/*
 * Returns the current second, 0 to 59, from the local clock. It takes no arguments.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.Time
{
	public class CkwTimeS : CkeyWords
	{
		public CkwTimeS(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return new MethodReturn(place,DateTime.Now.Second.ToString( CRunner .cul ));
		}
	}
}
