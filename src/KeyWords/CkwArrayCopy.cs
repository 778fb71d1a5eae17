/*
 * Runs the ArrayCopy keyword. Five arguments are evaluated in order through CRunner.RunCode, and
 * after each one place steps over the comma or the closing parenthesis. Array.Copy then moves
 * count elements, so ArrayCopy(a(), 1, 2, b(), 0) copies a(1) and a(2) into b(0) and b(1).
 */
using System;

namespace Dbasic.KeyWords
{
	public class CkwArrayCopy : CkeyWords
	{
		public CkwArrayCopy(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			// ArrayCopy(source(), sourceIndex, count, target(), targetIndex); "arr()" hands the
			// whole array over in returnObject.
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;place.WordI++;
			// The array is read from returnObject, not from rr, so it must be taken before the
			// next RunCode call can replace it.
			Array source=(Array)CRunner.returnObject;
			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;place.WordI++;
			int sourceIndex=(int)rr.vDouble;
			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;place.WordI++;
			int count=(int)rr.vDouble;
			rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;place.WordI++;
			Array target=(Array)CRunner.returnObject;
			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;place.WordI++;
			int targetIndex=(int)rr.vDouble;

			// Array.Copy throws if either range runs past its array or the element types cannot be
			// converted, and nothing here catches it.
			Array.Copy(source,sourceIndex,target,targetIndex,count);
			return new MethodReturn(place);
		}
	}
}
