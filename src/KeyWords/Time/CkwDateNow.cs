using System;
using Dbasic;

namespace Dbasic.KeyWords.Time
{
	public class CkwDateNow : CkeyWords
	{
		public CkwDateNow(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			// No argument: place stays on the keyword word.
			return new MethodReturn(place,DateTime.Now.Ticks.ToString( CRunner .cul ));
		}
	}
}
