/*
 * Implements a keyword that lists the files in a folder under the runner's base directory,
 * optionally filtered by a search pattern, and appends each full path to the ArrayList held by a
 * named list control.
 */
using System;
using System.Collections;
using Dbasic;
using System.IO;

namespace Dbasic.KeyWords.CFiles
{
	public class CkwFileSearch : CkeyWords
	{
		public CkwFileSearch(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			Word w=CRunner.nextWord(true, ref place);
			string listName=w.Value.ToLower(CRunner .cul );
			// The control name is lowercased before lookup, so it must be registered under its
			// lowercase name.
			WrapControl wrapControl=(WrapControl)CRunner.htControls[listName];
			ArrayList al=(ArrayList)wrapControl.control;
			

			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;
			string init=rr.vString;
			w= CRunner.nextWord(true,ref place);
			string[] s;
			// A comma after the folder expression means a second argument, a pattern such as
			// "*.txt", is passed to Directory.GetFiles.
			if (w.Value==",")
			{
				rr=CRunner.RunCode(place,true,true,ref locals);
				place=rr.place;
				
				place.WordI++;				
				s=Directory.GetFiles(Path.Combine(CRunner.b4pDir,init),rr.vString);
			}
			else
				s=Directory.GetFiles(Path.Combine(CRunner.b4pDir,init));
			foreach(string l in s)
			{
				al.Add(l);
			}
			// The returned count covers only this search; items already in the list stay and are
			// not counted.
			return new MethodReturn(place,s.Length.ToString( CRunner .cul ));
		}
	}
}
