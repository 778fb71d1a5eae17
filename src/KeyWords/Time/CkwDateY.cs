/*
 * Returns the current local year as text formatted with CRunner.cul. It takes no arguments.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.Time
{
	public class CkwDateY : CkeyWords
	{
		public CkwDateY(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			return new MethodReturn(place,DateTime.Now.Year.ToString( CRunner .cul ));
		}
	}
}
