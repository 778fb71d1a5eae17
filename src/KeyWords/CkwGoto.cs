/*
 * Implements goto by looking up the label's stored place and setting gotoPlace together with the
 * goto and return flags; the for loop checks the return flag to stop iterating.
 */
using System;

namespace Dbasic.KeyWords
{
	public class CkwGoto : CkeyWords
	{
		public CkwGoto(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			string label=CRunner.nextWord(true, ref place).Value;
			if (this.CRunner .htLabels.Contains(label))
			{
				this.CRunner .blnGotoFlag=true;
				this.CRunner .blnReturnFlag=true;
				this.CRunner .gotoPlace=(Place)this.CRunner .htLabels[label];///go to this place and take it as the "place:"
			}
			else
				this.CRunner .ThrowError("Can't find Label: "+label+".",place.LineI);
			// The position is returned unchanged; the jump itself is left to whatever reads
			// gotoPlace.
			return new MethodReturn(place);
		}

	}
}
