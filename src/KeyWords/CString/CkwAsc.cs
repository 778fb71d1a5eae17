using System;

namespace Dbasic.KeyWords.CString
{
	public class CkwAsc : CkeyWords
	{
		public CkwAsc(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			// The code of the first character only; an empty string throws.
			return new MethodReturn(place, ((int)rr.vString[0]).ToString( CRunner .cul ));
		}
	}
}
