/*
 * Implements a keyword that formats a number with a .NET format string given as its second
 * argument, which is lowercased first.
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords.CString
{
	public class CkwFormat : CkeyWords
	{
		public CkwFormat(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place; double d=rr.vDouble;
			place.WordI++;
			rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place; string s = rr.vString.ToLower();
			place.WordI++;
			// Formats starting with d use the value truncated to int, since double.ToString
			// rejects the D specifier; 3.9 with "d3" gives "003", while "f2" stays on the double.
			switch (s[0])
			{
				case 'd':
					int i = (int)d;
					return new MethodReturn(place,i.ToString(s,CRunner .cul ));
				default:
					return new MethodReturn(place,d.ToString(s,CRunner .cul ));
			}
		}
	}
}
