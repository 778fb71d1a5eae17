namespace Dbasic.KeyWords
{
	public class CkwIf : CkeyWords
	{
		public CkwIf(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			RunReturn rr;
			
			bool blnRun;
			// alGotoWords[level] holds how many branch entries follow; each branch is a name
			// followed by its place.
			int level=this.CRunner .GetWord(place.LineI,place.WordI).Level;///position of next bylvl "if"
			int ifwords=(int)this.CRunner .alGotoWords[level];///next bylvl word

			// The first branch runs only on the first line; "end if" as the only branch marks a
			// block form.
			if ((ifwords==0)||((string)this.CRunner .alGotoWords[level+ifwords-1])!="end if")///repeat until reach "end if" with same depth
			{
				blnRun=this.CRunner .Condition(ref place, ref locals);///get the Condition seed carefully with parentheses
				place.WordI++;
				if (blnRun)///if it's True. continue executing until reach level word
				{
					rr=this.CRunner .RunCode(place,true,true, ref locals);
					place=rr.place;
					place.WordI=-1; place.LineI++;///move to next line
				}
				else if (ifwords>0)///if it's not the last word,we have "else" ,"else if" ,"end if"
				{
					place=(Place)this.CRunner .alGotoWords[level+ifwords];///execute it next
					rr=this.CRunner .RunCode(place, true,true, ref locals);
					place=rr.place;
				}
				else///go to the end of the "if" clause
				{
						// Skips the rest of the single-line if.
						place.WordI=1000;///simply goto the end of this line is fine
				}
				return new MethodReturn(place);
			}
			else///special case when the if contains no else case or else if case
			{
				blnRun=this.CRunner .Condition(ref place, ref locals);///get the Condition seed carefully with parentheses
				place.WordI++;
				if (blnRun)
				{
					rr=this .CRunner .RunCode(place, true,false, ref locals);
					// After a true block, control jumps past "end if".
					place=(Place)this.CRunner .alGotoWords[level+ifwords];
					return new MethodReturn(place);
				}
			}
			int rotate=1;string name;///rotate variable through all depth 
			// Each pair is a branch name and its place; "else if" conditions are tested in order
			// and the first true one runs.
			while (rotate<ifwords )///from 1st "else if" to "else" or "end if"
			{
				name=(string)this.CRunner .alGotoWords[level+rotate];
				place=(Place)this.CRunner .alGotoWords[level+rotate+1];
				rotate+=2;

				switch (name)
				{
					case "else if":
						blnRun=this.CRunner .Condition(ref place, ref locals);
						place.WordI++;
						if (!blnRun)
							continue;		 						
						// A true "else if" shares the run-and-jump code of "else".
						goto case "else";
					case "else":
						///that mean it's the last case,and it must be True
						rr=this.CRunner .RunCode(place, true,false, ref locals);
						place=(Place)this.CRunner .alGotoWords[level+ifwords];
						return new MethodReturn(place);
						
					default:
						return new MethodReturn(place);
				}
			}
			return new MethodReturn(place);
		}
	}
}
