/*
 * Implements a keyword that returns "true" when the evaluated string parses as a double under the
 * runner's culture, and "false" when parsing throws any exception.
 */
using System;

namespace Dbasic.KeyWords.CString
{
	public class CkwIsNumber : CkeyWords
	{
		public CkwIsNumber(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++; 
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			bool b;
			try
			{
				double.Parse(rr.vString,CRunner .cul );
				b=true;
			}
			catch
			{
				b=false;
			}
			return new MethodReturn(place, b.ToString( CRunner .cul ).ToLower());
		}
	}
}
