namespace Dbasic.KeyWords
{
	public class CkwSelect : CkeyWords
	{
		public CkwSelect(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			RunReturn rr;
			int level=this.CRunner .GetWord(place.LineI,place.WordI).Level;///position of next bylvl "if"
			int selwords=(int)this.CRunner .alGotoWords[level];///next bylvl word

			rr= this.CRunner .RunCode(place, true,true, ref locals);///get the 1st expression
			place=rr.place;string wrdS=rr.vString;

			string wrdS2;///second expression
			Word.WordType wrdType=rr.word.wordType;
			
			int rotate=1;string name;///rotate variable through all depth 
			// Each case line's values are compared as text with the selected value; the first
			// match runs its block and jumps past "end select".
			while (rotate<selwords )///from 1st to the end
			{
				name=(string)this.CRunner .alGotoWords[level+rotate];
				place=(Place)this.CRunner .alGotoWords[level+rotate+1];
				rotate+=2;
				
				if (name=="end select") break;

				{
				more:
					rr= this .CRunner .RunCode(place, true,true, ref locals);///get the 2nd expression
					place=rr.place;
					wrdS2=rr.vString;
					
					// "case else" matches by copying the selected value.
					if (rr.word.Value=="else")///that's easy
					{
						wrdS2=wrdS;
						place.WordI++;
					}		
					  
					// An empty variable is treated as "0", so an unset variable matches case 0.
					if ((wrdS=="0")||(wrdS2=="0"))///self correcting
						if (((wrdS=="")&&(wrdType==Word.WordType .Variable))||((wrdS2=="")&&(rr.word .wordType ==Word.WordType .Variable)))
							wrdS2=wrdS;
				
					if (wrdS==wrdS2)
						{
							place.LineI ++; place.WordI=-1;
							rr=this.CRunner .RunCode(place,true,false, ref locals);
							place=(Place)this.CRunner .alGotoWords[level+selwords];
							break;///we return to previous level
						}
					else
						if (rr.word .Value ==",")///if it's "," the next argument is valid
						{
							place.WordI++; goto more;
						}
				}
			}
			
			return new MethodReturn(place);
		}
	}
}
