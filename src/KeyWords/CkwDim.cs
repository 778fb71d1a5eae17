/*
 * Declares a plain variable or an array. A bare name is stored as an empty string in the current
 * locals. A name with sizes builds an array of the chosen element type in CRunner.globals.Arrays,
 * so every array is global whichever sub declares it. The element type defaults to string.
 */
using System;
using System.Collections;

namespace Dbasic.KeyWords
{
	public class CkwDim : CkeyWords
	{
		public CkwDim(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			string name=CRunner.nextWord(true, ref place).Value;
			// Without parentheses the name becomes an empty variable of the current locals.
			if (!CRunner.CheckNextWord(place)||CRunner.nextWord(false, ref place).Value!="(")
			{
				locals.Reg[name]="";
				return new MethodReturn(place);
			}
			place.WordI++;
			// Each size is a number of elements: indices run from 0 to n-1.
			ArrayList lengths=new ArrayList(3);
			RunReturn rr;
			do
			{
				rr=CRunner.RunCode(place,false,true, ref locals);
				place=rr.place;
				// The int cast truncates, so a size of 2.7 gives two elements.
				lengths.Add((int)rr.vDouble);
			}
			while (CRunner.nextWord(true,ref place).Value==",");///place is on ")" at the end

			Type tElem=typeof(string);
			if (CRunner.CheckNextWord(place) && CRunner.nextWord(false, ref place).Value=="as")
			{
				// Steps from the closing parenthesis, past "as", onto the type word.
				place.WordI+=2;
				switch (CRunner.GetWord(place.LineI,place.WordI).Value)
				{
					case "byte": tElem=typeof(byte); break;
					case "int16": tElem=typeof(short); break;
					case "int32": tElem=typeof(int); break;
					case "int64": tElem=typeof(long); break;
					case "single": tElem=typeof(float); break;
					case "double": tElem=typeof(double); break;
					case "decimal": tElem=typeof(decimal); break;
					case "char": tElem=typeof(char); break;
					case "boolean": tElem=typeof(bool); break;
					case "string": break;
					default:
						CRunner.ThrowError("Unknown type.",place.LineI);
						break;
				}
			}
			// ArrayList holds boxed ints, so ToArray(typeof(int)) builds the int[] that
			// CreateInstance needs. Redeclaring a name replaces the earlier array. Every element
			// starts at its type's default, so string arrays hold null rather than "".
			CRunner.globals.Arrays[name]=Array.CreateInstance(tElem,(int[])lengths.ToArray(typeof(int)));
			return new MethodReturn(place);
		}
	}
}
