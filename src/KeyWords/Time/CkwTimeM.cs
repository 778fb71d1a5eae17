/*
 * Returns the current minute, 0 to 59, from the local clock. It takes no arguments.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.Time
{
	public class CkwTimeM : CkeyWords
	{
		public CkwTimeM(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return new MethodReturn(place,DateTime.Now.Minute.ToString( CRunner .cul ));
		}
	}
}
