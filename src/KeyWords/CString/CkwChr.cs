using System;

namespace Dbasic.KeyWords.CString
{
	public class CkwChr : CkeyWords
	{
		public CkwChr(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			// The code is a UTF-16 value, so Chr(65) gives "A".
			return new MethodReturn(place, ((char)(int)rr.vDouble).ToString());
		}
	}
}
