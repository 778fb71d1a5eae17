namespace Dbasic.KeyWords
{
	public class CkwWhile : CkeyWords
	{
		public CkwWhile(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			RunReturn rr;
			// Level indexes alGotoWords, where the place of the matching "loop" is stored.
			int level=CRunner.GetWord(place.LineI,place.WordI).Level;
			Place start=place;

			// The condition is tested before each pass.
			while (CRunner.Condition(ref place, ref locals))
			{
				rr=CRunner.RunCode(place,true,false, ref locals);///execute the rest,,don't return nextword
				if (CRunner.blnReturnFlag||this.CRunner.blnExitFlag)
					break;///we return to previous level
				if (rr.word.Value!="loop")
					CRunner.ThrowError("Syntax Error",rr.place.LineI); ///"loop" must be here
				place=start;
			}
			CRunner.blnExitFlag=false;///clear the flag
			place=(Place)CRunner.alGotoWords[level];
			return new MethodReturn(place);
		}
	}
}
