using System;

namespace Dbasic.KeyWords
{
	public class CkwLet : CkeyWords
	{
		public CkwLet(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			// The array assignment form "name() = expr" stores returnObject as the new array.
			Word wd=CRunner.nextWord(true, ref place);
			string name, value;int arNo=0;
			int Index1=0, Index2=0, Index3=0;
			
			name=wd.Value;
			wd=CRunner.nextWord(true, ref place);
			if (wd.Value=="(")
			{
				if (CRunner.nextWord(false, ref place).Value== ")")//this is for arrays only
				{
					place.WordI +=2;///consider ()
					RunReturn rrArray=CRunner.RunCode(place, true,true, ref locals);///run and return type
					place=rrArray.place;
					CRunner.globals.Arrays[name]=CRunner.returnObject;
						
					return new MethodReturn(place);///go to end of the line,,list was empty
				}
				arNo++;
				RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
				place=rr.place;
				// Up to three indices; casting to int drops the fraction, so 2.9 becomes 2.
				Index1=(int)rr.vDouble; ///simply take off the decimals
				if (CRunner.nextWord(true,ref place).Value==",")
				{
					arNo++;
					rr=CRunner.RunCode(place,false,true, ref locals);
					place=rr.place;
					Index2=(int)rr.vDouble; ///simply take off the decimals
					if (CRunner.nextWord(true,ref place).Value==",")
					{
						arNo++;
						rr=CRunner.RunCode(place,false,true, ref locals);
						place=rr.place;
						Index3=(int)rr.vDouble; ///simply take off the decimals
						place.WordI++;
					}
				}
				wd=CRunner.nextWord(true,ref place);
			}
			if (wd.Value!="=")
				CRunner.ThrowError("Syntax Error",place.LineI);
			if (arNo>0)
			{
				Array ar=(Array)CRunner.globals.Arrays[name];
				
				// String, char and bool elements take the text result; every other element type
				// takes the numeric one and is converted.
				Type tElem=ar.GetType().GetElementType();/// To know Class of elements
				object set;
				if ((tElem==typeof(string))||(tElem==typeof(Char))||(tElem==typeof(bool)))
				{
					RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
					place=rr.place;
					set=Convert.ChangeType(rr.vString,tElem, CRunner .cul );
				}
				else
				{
					RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
					place=rr.place;
					set=Convert.ChangeType(rr.vDouble,tElem, CRunner .cul );
				}
				switch(arNo)
				{
					case 1:
						ar.SetValue(set,Index1);
						break;
					case 2:
						ar.SetValue(set,new Int32[]{Index1,Index2});
						break;
					case 3:
						ar.SetValue(set,new Int32[]{Index1,Index2,Index3});
						break;
				}
				return new MethodReturn(place);///go to end of the line,,list was empty
			}
			RunReturn rr2;
			rr2=CRunner.RunCode(place,true,true, ref locals);
			place=rr2.place;
			value=rr2.vString;
			// A name that is neither local nor global becomes a new local, not a global.
			if (locals.Reg.Contains(name))///is a local variable?
				locals.Reg[name]=value;
				
			else if (CRunner.globals.Reg.Contains(name))///is a global variable?
				CRunner.globals.Reg[name]=value;
			else
				locals.Reg.Add(name,value);

			return new MethodReturn(place);///go to end of the line,,list was empty
		}
	}
}
