/*
 * Implements a keyword that evaluates one argument and returns "true" when the runner's
 * returnObject is null after that evaluation, otherwise "false".
 */
using System;
using Dbasic;

namespace Dbasic.KeyWords
{
	public class CkwIsNull : CkeyWords
	{
		public CkwIsNull(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			 place.WordI++;
			place = this.CRunner.RunCode( place, true, true, ref locals ).place;
			place.WordI++;
			return new MethodReturn(place,(this.CRunner.returnObject==null).ToString( CRunner .cul ).ToLower( CRunner .cul ));
		}
	}
}
