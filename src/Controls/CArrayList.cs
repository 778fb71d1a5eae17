/*
 * Lets a Basic program create and use named lists of strings at run time. A list is made either by
 * addArrayList while the program runs or by ShortAdd while designer records are read. Both store
 * the ArrayList in the runner's control table under a lowercase name, wrapped together with this
 * handler. Property is reached through Run for a member access on that name: it reads the member
 * name and evaluates any arguments with RunCode, which returns both the value and the place just
 * after it.
 */
using System;
using System.Collections;
using Dbasic.Other;

namespace Dbasic
{
    namespace Controls
    {
        #region CArrayList
        public class CArrayList : CControls
        {
            public CArrayList(CRunner CRunner)
                : base(CRunner)
            {
            }

            /// <summary>
            /// The name must already be in htControls, and the cast then yields the stored
            /// ArrayList. The returned MethodReturn holds the place to continue from, plus a result
            /// string for count, item and indexof.
            /// </summary>
            protected override MethodReturn Property(string name, Place place, bool assign, ref Locals locals)
            {
                ArrayList al;
                WrapControl controlWrapper = (WrapControl) CRunner.htControls[name];
                al = (ArrayList) controlWrapper.control;

                // Steps past the current word and reads the member name with nextWord, which also
                // moves place forward.
                place.WordI++;
                Word w = CRunner.nextWord(true, ref place);
                string methodName = w.Value;

                // When assigning, one more word is passed over before the value expression.
                if (assign) place.WordI++;
                switch (methodName)
                {
                    case "add":
                        w = CRunner.GetWord(place.LineI, place.WordI);
                        if (w.Value != "(")
                        {
                            CRunner.ThrowError("Missing \"(\".", place.LineI);
                        }
                        // Passing true asks RunCode for a string expression, so every element
                        // added is stored as a string.
                        RunReturn rr = CRunner.RunCode(place, true, true, ref locals);
                        place = rr.place;
                        place.WordI++;
                        al.Add(rr.vString);
                        return new MethodReturn(place);

                    case "insert":
                        w = CRunner.GetWord(place.LineI, place.WordI);
                        if (w.Value != "(")
                        {
                            CRunner.ThrowError("Missing \"(\".", place.LineI);
                        }
                        rr = CRunner.RunCode(place, false, true, ref locals);
                        place = rr.place;
                        place.WordI++;
                        // The index is evaluated as a number and truncated by the cast, so 2.7
                        // inserts at position 2.
                        int i1 = (int) rr.vDouble;
                        rr = CRunner.RunCode(place, true, true, ref locals);
                        place = rr.place;
                        place.WordI++;
                        al.Insert(i1, rr.vString);
                        return new MethodReturn(place);

                    case "count":
                        // The count is formatted with the runner's culture and returned as the
                        // result string.
                        return new MethodReturn(place, al.Count.ToString(CRunner.cul), 0);

                    case "removeat":
                        w = CRunner.GetWord(place.LineI, place.WordI);
                        if (w.Value != "(")
                        {
                            CRunner.ThrowError("Missing \"(\".", place.LineI);
                        }
                        rr = CRunner.RunCode(place, false, true, ref locals);
                        place = rr.place;
                        place.WordI++;
                        al.RemoveAt((int) rr.vDouble);
                        return new MethodReturn(place);

                    case "remove":
                        w = CRunner.GetWord(place.LineI, place.WordI);
                        if (w.Value != "(")
                        {
                            CRunner.ThrowError("Missing \"(\".", place.LineI);
                        }
                        rr = CRunner.RunCode(place, true, true, ref locals);
                        place = rr.place;
                        place.WordI++;
                        al.Remove(rr.vString);
                        return new MethodReturn(place);

                    case "clear":
                        al.Clear();
                        return new MethodReturn(place);

                    case "item":
                        // Assigning reads the index as a number, passes two words, then evaluates
                        // the new string value. Reading skips one word, evaluates the index and
                        // returns the element's ToString text.
                        if (assign)
                        {
                            rr = CRunner.RunCode(place, false, true, ref locals);
                            place = rr.place;
                            int i2 = (int) rr.vDouble;
                            place.WordI++;
                            place.WordI++;
                            rr = CRunner.RunCode(place, true, true, ref locals);
                            place = rr.place;
                            al[i2] = rr.vString;
                            return new MethodReturn(place);
                        }
                        else
                        {
                            place.WordI++;
                            rr = CRunner.RunCode(place, false, true, ref locals);
                            place = rr.place;
                            int i2 = (int) rr.vDouble;
                            place.WordI++;
                            return new MethodReturn(place, al[i2].ToString(), 0);
                        }

                    // If a comma follows the search text, two more numbers give the start index
                    // and how many elements to search: start 2 and count 3 checks indexes 2 to 4.
                    // Otherwise the whole list is searched. The result is the index found, or -1.
                    case "indexof":
                        place.WordI++;
                        rr = CRunner.RunCode(place, true, true, ref locals);
                        place = rr.place;
                        string searchText = rr.vString;
                        w = CRunner.nextWord(true, ref place);

                        if (w.Value == ",")
                        {
                            rr = CRunner.RunCode(place, false, true, ref locals);
                            place = rr.place;
                            int startPos = (int) rr.vDouble;
                            place.WordI++;
                            rr = CRunner.RunCode(place, false, true, ref locals);
                            place = rr.place;
                            place.WordI++;
                            int cnt = (int) rr.vDouble;
                            return new MethodReturn(place,
                                                    al.IndexOf(searchText, startPos, cnt).ToString(CRunner.cul), 0);
                        }
                        else
                        {
                            return new MethodReturn(place, al.IndexOf(searchText).ToString(CRunner.cul), 0);
                        }

                    case "reverse":
                        al.Reverse();
                        return new MethodReturn(place);

                    // Mode 0 compares case-sensitively with the runner's culture, 1 ignores case,
                    // and 2 uses CCompareNumbers. Each comparer is created once and kept on the
                    // runner for later sorts, and any other mode leaves the list unchanged.
                    case "sort":
                        rr = CRunner.RunCode(place, false, true, ref locals);
                        place = rr.place;
                        int sorting = (int) rr.vDouble;
                        switch (sorting)
                        {
                            case 0:
                                if (CRunner.caseCompare == null)
                                {
                                    CRunner.caseCompare = new Comparer(CRunner.cul);
                                }
                                al.Sort(CRunner.caseCompare);
                                break;
                            case 1:
                                if (CRunner.caseNotCompare == null)
                                {
                                    CRunner.caseNotCompare = new CaseInsensitiveComparer(CRunner.cul);
                                }

                                al.Sort(CRunner.caseNotCompare);
                                break;
                            case 2:
                                if (CRunner.numbersCompare == null)
                                {
                                    CRunner.numbersCompare = new CCompareNumbers();
                                }

                                al.Sort(CRunner.numbersCompare);
                                break;
                        }
                        place.WordI++;
                        return new MethodReturn(place);
                }

                // Member names not matched above change nothing and return the current place.
                return new MethodReturn(place);
            }


            #region AddRunTimeEvent
            public override void AddRunTimeEvent(object sender, string name)
            {
            }

            #endregion

            #region Add

            /// <summary>
            /// Evaluates a string expression for the list's name and registers an empty list under
            /// its lowercase form; a name already in htControls makes Hashtable.Add throw.
            /// </summary>
            public MethodReturn addArrayList(Place place, ref Locals locals)
            {
                place.WordI++; //next word

                ArrayList al;
                string name;
                RunReturn rr;

                rr = CRunner.RunCode(place, true, true, ref locals);
                place = rr.place;
                name = rr.vString.ToLower();

                place.WordI++;
                al = new ArrayList();
                CRunner.htControls.Add(name, new WrapControl(al, this));

                return new MethodReturn(place);
            }

            #endregion

            #region ShortAdd

            /// <summary>
            /// Reads this list's designer record so the shared reader moves past all its fields;
            /// only the name is kept, lowercased as the table key.
            /// </summary>
            public void ShortAdd(string s)
            {
                ArrayList al = new ArrayList();
                int Left, Top, Width, Height;
                string Name;
                string FrmName;
                CBuildDesigner.ArrayListGetProperties(s, out FrmName, out Name, out Left, out Top, out Width, out Height);

                CRunner.htControls.Add(Name.ToLower(), new WrapControl(al, this));
            }

            #endregion
        }

        #endregion
    }
}
