using System;
using System.Collections;

namespace Dbasic.KeyWords
{
	public class CkwFor : CkeyWords
	{
		public CkwFor(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			RunReturn rr;
			double step=0, s;string var;
			int arCounter = 0; bool arFlag=false;
			this.CRunner.blnExitFlag=false;///clear the flag
			
			// Level indexes alGotoWords, where the place after the matching "next" is stored.
			int level=CRunner.GetWord(place.LineI,place.WordI).Level; ///position of next bylvl 
			var=CRunner.GetWord(place.LineI,place.WordI+1).Value;///get the var
			
			// A "(" after the name means the counter is an array element; only one index is
			// allowed.
			if (CRunner.GetWord(place.LineI,place.WordI+2).Value=="(")
			{
				/// arFlag is set true to indicate that it's an array not variable
				arFlag=true;
				rr=CRunner.RunCode(new Place(place.LineI, place.WordI+2,0),false,true, ref locals);
				arCounter=(int)rr.vDouble;
				if(CRunner.nextWord(false, ref rr.place).Value==",")
				{
					CRunner.ThrowError("Counter maximum dimension is 1.",place.LineI);
				}
			}
			rr=CRunner.RunCode(place, true,true, ref locals);
			place=rr.place; place.WordI++;
			///get ending value
			rr=CRunner.RunCode(place,false,true, ref locals);
			double endNumber=rr.vDouble; place=rr.place;

			// With no step the step is 1. If "step" evaluates to zero, no loop body runs.
			if (CRunner.CheckNextWord(place))
			{
				if (CRunner.nextWord(true,ref place).Value=="step")
				{
					rr= CRunner.RunCode(place, false,true, ref locals);
					step=rr.vDouble; place=rr.place;
				}
				
			}
			else
				step=1;
			Hashtable usedHT = null;
			// A local of the same name hides the global one.
			if (!arFlag)
			{
				if (locals.Reg.Contains(var))
					usedHT = locals.Reg;
				else
					usedHT = CRunner.globals.Reg;
				s=Double.Parse((string)usedHT[var], CRunner .cul );
			}
			else
			{
				usedHT = CRunner.globals.Arrays;
				s=Double.Parse(((string[])CRunner.globals.Arrays[var])[arCounter],CRunner .cul );
			}
			if (!arFlag)
			{
				// The bound is inclusive: "for i = 1 to 3" runs with 1, 2 and 3.
				if (step>0)///if the step is positive
				{
					while (s<=endNumber)
					{

						rr=CRunner.RunCode(place,true,false, ref locals);///execute the rest,,don't return nextword
						if (CRunner.blnReturnFlag||this.CRunner.blnExitFlag)
							break;///we return to previous level
						if (rr.word.Value!="next")
							CRunner.ThrowError("Syntax Error",rr.place.LineI); ///"next" must be here
						
						// The counter is read back from storage before stepping, so a change made
						// inside the body carries into the next pass.
						s=Double.Parse((string)usedHT[var], CRunner .cul );
						s+=step;
						usedHT[var] = s.ToString( CRunner .cul );
					}
				}
				else if (step<0)
				{
					while (s>=endNumber)
					{

						rr=CRunner.RunCode(place,true,false, ref locals);///execute the rest,,don't return nextword
						if (CRunner.blnReturnFlag||this.CRunner.blnExitFlag)
							break;///we return to previous level
						if (rr.word.Value!="next")
							CRunner.ThrowError("Syntax Error",rr.place.LineI); ///"next" must be here
						
						// For a negative step the test is >=, so "10 to 1 step -3" runs with 10,
						// 7, 4 and 1.
						s=Double.Parse((string)usedHT[var], CRunner .cul );
						s+=step;
						usedHT[var] = s.ToString( CRunner .cul );
					}
				}
			}
			else
				if (step>0)///if the step is positive
				{
					while (s<=endNumber)
					{

						rr=CRunner.RunCode(place,true,false, ref locals);///execute the rest,,don't return nextword
						if (CRunner.blnReturnFlag||this.CRunner.blnExitFlag)
							break;///we return to previous level
						if (rr.word.Value!="next")
							CRunner.ThrowError("Syntax Error",rr.place.LineI); ///"next" must be here
						
						s=Double.Parse(((string[])CRunner.globals.Arrays[var])[arCounter],CRunner .cul );
						s+=step;
						((string[])CRunner.globals.Arrays[var])[arCounter] = s.ToString( CRunner .cul );
					}
				}
				else if (step<0)
				{
					while (s>=endNumber)
					{

						rr=CRunner.RunCode(place,true,false, ref locals);///execute the rest,,don't return nextword
						if (CRunner.blnReturnFlag||this.CRunner.blnExitFlag)
							break;///we return to previous level
						if (rr.word.Value!="next")
							CRunner.ThrowError("Syntax Error",rr.place.LineI); ///"next" must be here
						
						s=Double.Parse(((string[])CRunner.globals.Arrays[var])[arCounter],CRunner .cul );
						s+=step;
						((string[])CRunner.globals.Arrays[var])[arCounter] = s.ToString( CRunner .cul );
					}
				}
			// Cleared on exit too, so an exit taken in this loop does not leak into an enclosing
			// loop.
			CRunner.blnExitFlag=false;///clear the flag
			place=(Place)CRunner.alGotoWords[level];
			///after the for, it jumps to "next"
			return new MethodReturn(place);


		}
	}
				
}	
