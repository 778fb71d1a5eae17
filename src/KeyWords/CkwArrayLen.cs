/*
 * Returns the length of an array along one dimension as text formatted with CRunner.cul. The
 * dimension is optional and defaults to 0.
 */
using System;

namespace Dbasic.KeyWords
{
	public class CkwArrayLen : CkeyWords
	{
		public CkwArrayLen(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			// "arr()" hands the whole array over in returnObject.
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			Array ar=(Array)CRunner.returnObject;
			int dimension=0;
			if (CRunner.nextWord(true,ref place).Value==",")
			{
				rr=CRunner.RunCode(place,false,true, ref locals);
				place=rr.place;place.WordI++;
				// For a 3 by 4 array, ArrayLen(a(), 1) gives 4. A dimension at or beyond the rank
				// makes GetLength throw.
				dimension=(int)rr.vDouble;
			}
			return new MethodReturn(place,ar.GetLength(dimension).ToString(CRunner .cul ));
		}
	}
}
