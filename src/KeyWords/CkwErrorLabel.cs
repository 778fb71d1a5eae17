namespace Dbasic.KeyWords
{
	public class CkwErrorLabel : CkeyWords
	{
		public CkwErrorLabel(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			string label=CRunner.nextWord(true, ref place).Value;
			place.WordI++;
			// StartSub resumes at "~error" when a later line of this sub fails.
			if (this.CRunner .htLabels.Contains(label))
				locals.Reg["~error"]=this.CRunner .htLabels[label];
			else
				this.CRunner .ThrowError("Can't find Label: "+label+".",place.LineI);
			return new MethodReturn(place);
		}
	}
}
