/*
 * StrCompare keyword: evaluates two strings and an optional numeric mode, compares them with a
 * comparer cached on the runner for CRunner.cul, and returns -1, 0 or 1 as text.
 */
using System;
using System.Collections;

namespace Dbasic.KeyWords.CString
{
	public class CkwStrCompare : CkeyWords
	{
		public CkwStrCompare(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			place.WordI++;
			string s1=rr.vString;
			rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			string s2=rr.vString;
			int mode=0;
			// A comma after the second string means a mode argument follows; without one, mode
			// stays 0, which is case-sensitive.
			if (CRunner.nextWord(false, ref place).Value==",")
			{
				place.WordI++;
				rr=CRunner.RunCode(place,false,true, ref locals);
				place=rr.place;
				mode=(int)rr.vDouble;
			}
			place.WordI++;
			// The same comparers as CArrayList's sort 0 and 1, cached on the runner: mode 1
			// ignores case, any other mode is case-sensitive.
			IComparer comparer;
			if (mode==1)
			{
				if (CRunner.caseNotCompare==null)
					CRunner.caseNotCompare=new CaseInsensitiveComparer(CRunner.cul);
				comparer=CRunner.caseNotCompare;
			}
			else
			{
				if (CRunner.caseCompare==null)
					CRunner.caseCompare=new Comparer(CRunner.cul);
				comparer=CRunner.caseCompare;
			}
			// Math.Sign clamps the comparer's result, so "abc" against "ABC" gives 0 in mode 1 and
			// a nonzero value in any other mode.
			return new MethodReturn(place, Math.Sign(comparer.Compare(s1,s2)).ToString( CRunner .cul ));
		}
	}
}
