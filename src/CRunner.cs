/*
 * Interprets a tokenized BASIC-style program held in lines. Each Line is a list of Words, and a
 * Place (LineI, WordI) marks the last word read. RunCode walks the words from a Place. It sends
 * keywords to the keyWords table, control names to their handler, sub names to StartSub, and
 * variables to GetVar or the Let handler. It then either returns the collected text or, in numeric
 * mode, parses that text with cvrtStringToFormula and solves it by operator priority in
 * calcFormula. The first solve of a formula can be recorded in alFmla and marked on its first
 * word's Level, so later runs fill SolvedNum with operands and replay the recorded steps in
 * calcSolvedFormula. StartProgram resets per-run state, loads assemblies and objects, runs the
 * globals sub and then app_start. Subs signal return, goto and exit through shared flags that
 * StartSub and RunCode check, and CloseProgram sets those flags to unwind the stack while it
 * releases streams and controls.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using System.Threading;
using Dbasic.Controls;

using Dbasic.KeyWords;
using Dbasic.KeyWords.CMath;
using Dbasic.KeyWords.AddObjects;
using Dbasic.KeyWords.CString;
using Dbasic.KeyWords.CFiles;
using Dbasic.KeyWords.Time;
using Dbasic.Other;
using Dbasic.EnhancedControls;
using Microsoft.WindowsCE.Forms;



namespace Dbasic
{
	public partial class CRunner
	{
		/// <summary>
		/// RunCode's returnType uses these two values: false evaluates a numeric formula, true
		/// collects text.
		/// </summary>
		private const bool MATH=false;
		private const bool STRING=true;

		public System.Text.ASCIIEncoding ae=new System.Text.ASCIIEncoding();

		/// <summary>
		/// The program's Line objects. Place.LineI indexes this list and Place.WordI indexes the
		/// line's words, where -1 means no word of that line has been read yet.
		/// </summary>
		public ArrayList lines;
		/// <summary>
		/// Holds the variables of the globals sub and is the fallback for GetVar when a name is not
		/// a local. Arrays are looked up only in globals.Arrays.
		/// </summary>
		public Locals globals;
		/// <summary>
		/// Empty Locals passed where no sub frame exists, as when StartProgram starts app_start or
		/// ShowError runs AppClose.
		/// </summary>
		public Locals nullLocals=default(Locals);

		/// <summary>
		/// Marks a call with no calling position: StartSub compares currentPlace with it to decide
		/// whether argument expressions must be read from the caller's line.
		/// </summary>
		public Place nullPlace=default(Place);
		/// <summary>
		/// Zero-length argument array; together with nullPlace it makes StartSub run a sub with no
		/// arguments and no sender.
		/// </summary>
		public string[] nullVars=new string[0];

		/// <summary>
		/// Maps control names to WrapControl; StartProgram rebuilds it and CloseProgram clears it.
		/// RunCode checks it before subs and variables, so a control name hides a sub or variable
		/// of the same name.
		/// </summary>
		public Hashtable htControls;
		/// <summary>
		/// Maps sub names to the Place of the sub's declaration; StartProgram looks up 'globals'
		/// and 'app_start' here.
		/// </summary>
		public Hashtable htSubs;
		/// <summary>
		/// Static, so every CRunner shares it: named values such as true, false and the colour
		/// names. Colours are stored as ARGB integers written in invariant text.
		/// </summary>
		public static Hashtable htConstants=new Hashtable();
		public Hashtable htLabels;
		public Hashtable htStreams;
		/// <summary>
		/// Structural words, with key and value equal; used as a set.
		/// </summary>
		public Hashtable htGeneralKW=new Hashtable();
		/// <summary>
		/// Maps each block-opening word to the word that closes it.
		/// </summary>
		public Hashtable htLoops=new Hashtable();
		/// <summary>
		/// Used only as a set of the property names SharedProperties handles for every control
		/// type; all values are null.
		/// </summary>
		public Hashtable htSharedProperties=new Hashtable();


		/// <summary>
		/// numI counts the operands of the last parsed formula. Num and Opr hold them from index 1,
		/// where Num[i] and Opr[i] are an operand and the operator after it. These fields are
		/// shared, so cvrtStringToFormula and calcFormula must run back to back for one formula.
		/// </summary>
		private int numI;
		private int oprI;
		/// <summary>
		/// Sixty operand and operator slots with slot 0 never used; a formula's operands, including
		/// the prefixed 0, must fit in them.
		/// </summary>
		private NUMtype[] Num=new NUMtype[60];
		private int[] Opr=new int[60];

		/// <summary>
		/// Highest operator priority found by cvrtStringToFormula; calcFormula starts its scan
		/// there and then resets it to 0.
		/// </summary>
		private int pMAX=0;

		/// <summary>
		/// One handler per control type, each given this runner; the controls themselves live in
		/// htControls.
		/// </summary>
		public Dbasic.Controls.Cbutton Cbutton;
		public Dbasic.Controls.CtextBox CtextBox;
		public Dbasic.Controls.Cform Cform;
		public Dbasic.Controls.CCombo CCombo;
		public Dbasic.Controls.CListBox CListBox;
		public Dbasic.Controls.CPanel CPanel;
		public Dbasic.Controls.CRadioBtn CRadioBtn;
		public Dbasic.Controls.CCheckBox CCheckBox;
		public Dbasic.Controls.CImage CImage;
		public Dbasic.Controls.CLabel CLabel;
		public Dbasic.Controls.CTimer CTimer;
		public Dbasic.Controls.CMenu CMenu;
		public Dbasic.Controls.COpenDialog COpenDialog;
		public Dbasic.Controls.CSaveDialog CSaveDialog;
		public Dbasic.Controls.CDateTime CDateTime;
		public Dbasic.Controls.CNumUpDown CNumUpDown;
		public Dbasic.Controls.CImageList CImageList;
		public Dbasic.Controls.CArrayList CArrayList;
		public Dbasic.Controls.CImageButton CImageButton;
		public Dbasic.Controls.CTable CTable;
		public Dbasic.Controls.CObject CObject;

		/// <summary>
		/// Keyword handlers indexed by Word.KeyWord. Index 0 stands for no keyword and is not set
		/// here, and neither are 8 and 121. Code in this class relies on fixed slots: 6 runs Let,
		/// 50 runs AppClose, and codes 1 to 5 are kept out of formula replay in RunCode.
		/// </summary>
		public KeyWords.CkeyWords[] keyWords=new KeyWords.CkeyWords[122];

		/// <summary>
		/// Control-flow signals checked after each keyword call. RunCode returns at once when
		/// blnExitFlag or blnReturnFlag is set, so the stack unwinds to StartSub, which reads
		/// blnGotoFlag and blnQuitFlag to decide what comes next.
		/// </summary>
		public bool blnReturnFlag=false;
		public bool blnExitFlag=false;
		public bool blnQuitFlag=false;
		public bool blnGotoFlag=false;

		/// <summary>
		/// ReturnPlace is where a return expression starts and gotoPlace is where a sub resumes
		/// after a goto; only StartSub reads them here.
		/// </summary>
		public Place ReturnPlace;
		public Place gotoPlace;

		public readonly string VERSION="4.00";
		public EnhancedControls.CEnhancedForm mainForm;
		/// <summary>
		/// Program directory; assembly names and bitmap file names are combined with it.
		/// </summary>
		public static string b4pDir="";

		public string designText;
		/// <summary>
		/// Fixed en-US culture with user overrides off, so numbers are written and parsed with '.'
		/// whatever the device settings; all formula text passes through it.
		/// </summary>
		public static CultureInfo cul=new CultureInfo("en-US",false);

		public static string dateFormat;
		public static string timeFormat;

		public SolidBrush foreBrush;
		/// <summary>
		/// Kept in the same colour as foreBrush by the TransColor setter.
		/// </summary>
		private Color transColor=Color.Violet;

		public InputPanel inputPanel;

		public CaseInsensitiveComparer caseNotCompare;
		public Comparer caseCompare;
		public CCompareNumbers numbersCompare;

		/// <summary>
		/// Recorded formulas. Each record holds numI, then the count of entries after it, then one
		/// triple (target slot, operator code, source slot) per step. A Word whose Level is n&gt;0
		/// points at the record starting at index n-1.
		/// </summary>
		private ArrayList alFmla;
		
		public ArrayList alGotoWords;

		/// <summary>
		/// Maps lower-case type names to CClassInfo for the types of loaded assemblies; filled by
		/// LoadAssemblies.
		/// </summary>
		public Hashtable htClassInfo;
		/// <summary>
		/// File names, relative to b4pDir, of the assemblies that LoadAssemblies loads.
		/// </summary>
		public ArrayList alAssembly = new ArrayList();
		/// <summary>
		/// CRLF-separated object lines that BuildObjects passes to CObject.ShortAdd.
		/// </summary>
		public string objectsText=null;
		/// <summary>
		/// Carries an object that a text result cannot: GetArray stores a whole array here, and
		/// BitmapFromString reads a bitmap from it.
		/// </summary>
		public object returnObject = null;

		public CEnhancedForm shownForm = null;
		public CBuildDesigner CBuildDesigner;

		public static int screenX = 238;
		public static int screenY = 268;

		//threading object
		public System.Threading.Thread tdRunning;

		//=====================
		#region Constructor

		public CRunner()
		{
			newCRunner();
		}

		/// <summary>
		/// Builds what lasts across runs: one handler per control type and per keyword, each
		/// holding this runner, plus the word tables. StartProgram resets the per-run state
		/// instead.
		/// </summary>
		private void newCRunner()
		{
			CBuildDesigner = new CBuildDesigner(this);

			inputPanel=new InputPanel();

			foreBrush=new SolidBrush(Color.Violet);

			// StartProgram replaces these tables again on every run.
			globals.Arrays=new Hashtable();
			globals.Reg=new Hashtable();

			Cbutton=new Cbutton(this);
			CtextBox=new CtextBox(this);
			Cform=new Cform(this);
			CCombo=new CCombo(this);
			CListBox=new CListBox(this);
			CPanel=new CPanel(this);
			CRadioBtn=new CRadioBtn(this);
			CCheckBox=new CCheckBox(this);
			CLabel= new CLabel(this);
			CImage=new CImage(this);
			CTimer=new CTimer(this);
			CMenu=new CMenu(this);
			
			COpenDialog=new COpenDialog(this);
			CSaveDialog=new CSaveDialog(this);
			
			CDateTime = new CDateTime(this);
			CNumUpDown = new CNumUpDown(this);
			CImageList=new CImageList(this);
			CArrayList=new CArrayList(this);
			CImageButton=new CImageButton(this);
			CTable=new CTable(this);
			CObject=new CObject(this);



			// The slot number is the keyword's code, so inserting or moving an entry changes the
			// code of every keyword after it.
			keyWords[1]=new CkwIf(this);
			keyWords[2]=new CkwSelect(this);
			keyWords[3]=new CkwWhile(this);
			keyWords[4]=new CkwUntil(this);	
			keyWords[5]=new CkwFor(this);
			keyWords[6]=new CkwLet(this);
			keyWords[7]=new CkwDim(this);
			keyWords[8]=null;
			keyWords[9]=new CkwExit(this);
			keyWords[10]=new CkwSin(this);
			keyWords[11]=new CkwCos(this);
			keyWords[12]=new CkwTan(this);
			keyWords[13]=new CkwAddButton(this);
			keyWords[14]=new CkwAddTextBox(this);
			keyWords[15]=new CkwAddForm(this);
			keyWords[16]=new CkwAddCombo(this);
			keyWords[17]=new CkwAddListBox(this);
			keyWords[18]=new CkwAddPanel(this);
			keyWords[19]=new CkwAddRadioBtn(this);
			keyWords[20]=new CkwAddCheckBox(this);
			keyWords[21]=new CkwAddImage(this);
			keyWords[22]=new CkwAddLabel(this);
			keyWords[23]=new CkwAddTimer(this);
			keyWords[24]=new CkwRound(this);
			keyWords[25]=new CkwReturn(this);
			keyWords[26]=new CkwGoto(this);
			keyWords[27]=new CkwDoEvents(this);
			keyWords[28]=new CkwStrLength(this);
			keyWords[29]=new CkwStrReplace(this);
			keyWords[30]=new CkwStrIndexOf(this);
			keyWords[31]=new CkwStrInsert(this);
			keyWords[32]=new CkwStrRemove(this);
			keyWords[33]=new CkwStrAt(this);
			keyWords[34]=new CkwStrToLower(this);
			keyWords[35]=new CkwStrToUpper(this);
			keyWords[36]=new CkwSubString(this);
			keyWords[37]=new CkwFileOpen(this);
			keyWords[38]=new CkwFileRead(this);
			keyWords[39]=new CkwFileReadToEnd(this);
			keyWords[40]=new CkwFileWrite(this);
			keyWords[41]=new CkwFileClose(this);
			keyWords[42]=new CkwFileExist(this);
			keyWords[43]=new CkwFilePut(this);
			keyWords[44]=new CkwFileGet(this);
			keyWords[45]=new CkwFileDel(this);
			keyWords[46]=new CkwFileCopy(this);
			keyWords[47]=new CkwFileName(this);
			keyWords[48]=new CkwFileDirName(this);
			keyWords[49]=new CkwFileSize(this);
			keyWords[50]=new CkwAppClose(this);
			keyWords[51]=new CkwASin(this);
			keyWords[52]=new CkwACos(this);
			keyWords[53]=new CkwATan(this);
			keyWords[54]=new CkwLog(this);
			keyWords[55]=new CkwLN(this);
			keyWords[56]=new CkwInt(this);
			keyWords[57]=new CkwMax(this);
			keyWords[58]=new CkwMin(this);
			keyWords[59]=new CkwAbs(this);
			keyWords[60]=new CkwRnd(this);
			keyWords[61]=new CkwTimeS(this);
			keyWords[62]=new CkwTimeM(this);
			keyWords[63]=new CkwTimeH(this);
			keyWords[64]=new CkwDate(this);
			keyWords[65]=new CkwDateNow(this);
			keyWords[66]=new CkwDateFormat(this);
			keyWords[67]=new CkwDateParse(this);
			keyWords[68]=new CkwDateAdd(this);
			keyWords[69]=new CkwDateYear(this);
			keyWords[70]=new CkwDateMonth(this);
			keyWords[71]=new CkwDateDay(this);
			keyWords[72]=new CkwDateDayOfYear(this);
			keyWords[73]=new CkwDateDayOfWeek(this);
			keyWords[74]=new CkwTimeHour(this);
			keyWords[75]=new CkwTimeMinute(this);
			keyWords[76]=new CkwTimeSecond(this);
			keyWords[77]=new CkwDateD(this);
			keyWords[78]=new CkwDateM(this);
			keyWords[79]=new CkwDateY(this);
			keyWords[80]=new CkwTime(this);
			keyWords[81]=new CkwTimeFormat(this);
			keyWords[82]=new CkwTimeParse(this);
			keyWords[83]=new CkwTimeAdd(this);
			keyWords[84]=new CkwSound(this);
			keyWords[85]=new CkwWaitCursor(this);
			keyWords[86]=new CkwChr(this);
			keyWords[87]=new CkwAsc(this);
			keyWords[88]=new CkwFormat(this);
			keyWords[89]=new CkwControl(this);
			keyWords[90]=new CkwAddEvent(this);
			keyWords[91]=new CkwSender(this);
			keyWords[92]=new CkwIsNumber(this);
			keyWords[93]=new CkwIsDigit(this);
			keyWords[94]=new CkwIsLetter(this);
			keyWords[95]=new CkwIsPunctuation(this);
			keyWords[96]=new CkwNot(this);
			keyWords[97]=new CkwShell(this);
			keyWords[98]=new CkwSetTransparentColor(this);
			keyWords[99]=new CkwSIP(this);
			keyWords[100]=new CkwErrorLabel(this);
			keyWords[101]=new CkwSqrt(this);
			keyWords[102]=new CkwFileGetByte(this);
			keyWords[103]=new CkwFilePutByte(this);
			keyWords[104]=new CkwFileSearch(this);
			keyWords[105]=new CkwDirSearch(this);
			keyWords[106]=new CkwAppPath(this);
			keyWords[107]=new CkwStrCompare(this);
			keyWords[108]=new CkwMsgbox(this);
			keyWords[109]=new CkwAddArrayList(this);
			keyWords[110]=new CkwAddImageList(this);
			keyWords[111]=new CkwDirExist(this);
			keyWords[112]=new CkwDirCreate(this);
			keyWords[113]=new CkwDirDel(this);
			keyWords[114]=new CkwCPPC(this);
			keyWords[115]=new CkwAddObject(this);
			keyWords[116]=new CkwRGB(this);
			keyWords[117]=new CkwArrayLen(this);
			keyWords[118]=new CkwB4PObject(this);
			keyWords[119]=new CkwArrayCopy(this);
			keyWords[120]=new CkwIsNull(this);
		
		
			htLoops.Add("sub","end sub");
			htLoops.Add("for","next");
			htLoops.Add("if","end if");
			htLoops.Add("do while","loop");
			htLoops.Add("do until","loop");
			htLoops.Add("select","end select");			
			

			htGeneralKW.Add("case","case");
			htGeneralKW.Add("to","to");
			htGeneralKW.Add("end","end");
			htGeneralKW.Add("then","then");
			htGeneralKW.Add("else","else");
			htGeneralKW.Add("next","next");
			htGeneralKW.Add("step","step");
			htGeneralKW.Add("else if","else if");			
			htGeneralKW.Add("do","do");
			htGeneralKW.Add("loop","loop");
			htGeneralKW.Add("while","while");
			htGeneralKW.Add("until","until");
			htGeneralKW.Add("or","or");
			htGeneralKW.Add("and","and");
			
			htGeneralKW.Add("as","as");

			// true and false are stored as text, which Compare and the visible and enabled setters
			// match literally.
			htConstants.Add("true",new Constant("true",Word.WordType.String));
			htConstants.Add("false",new Constant("false",Word.WordType.String));

			// Each colour becomes its ARGB integer in invariant text, the same form
			// getColorFromString parses back.
			htConstants.Add("cred",new Constant(Color.Red.ToArgb().ToString(cul),Word.WordType.Number));
			htConstants.Add("cblue",new Constant(Color.Blue.ToArgb().ToString(cul),Word.WordType.Number));
			htConstants.Add("cyellow",new Constant(Color.Yellow.ToArgb().ToString(cul),Word.WordType.Number));
			htConstants.Add("cgreen",new Constant(Color.Green.ToArgb().ToString(cul),Word.WordType.Number));

			htConstants.Add("cpurple",new Constant(Color.Purple.ToArgb().ToString(cul),Word.WordType.Number));
			htConstants.Add("cblack",new Constant(Color.Black.ToArgb().ToString(cul),Word.WordType.Number));
			htConstants.Add("cbrown",new Constant(Color.Brown.ToArgb().ToString(cul),Word.WordType.Number));
			htConstants.Add("cwhite",new Constant(Color.White.ToArgb().ToString(cul),Word.WordType.Number));

			htConstants.Add("cpink",new Constant(Color.Pink.ToArgb().ToString(cul),Word.WordType.Number));
			htConstants.Add("cgray",new Constant(Color.Gray.ToArgb().ToString(cul),Word.WordType.Number));
			htConstants.Add("cbeige",new Constant(Color.Beige.ToArgb().ToString(cul),Word.WordType.Number));
			htConstants.Add("ccyan",new Constant(Color.Cyan.ToArgb().ToString(cul),Word.WordType.Number));

			htConstants.Add("corange",new Constant(Color.Orange.ToArgb().ToString(cul),Word.WordType.Number));
			htConstants.Add("csilver",new Constant(Color.Silver.ToArgb().ToString(cul),Word.WordType.Number));
			htConstants.Add("cgold",new Constant(Color.Gold.ToArgb().ToString(cul),Word.WordType.Number));

			htSharedProperties.Add("text",null);
			htSharedProperties.Add("left",null);
			htSharedProperties.Add("top",null);
			htSharedProperties.Add("width",null);
			htSharedProperties.Add("height",null);
			htSharedProperties.Add("visible",null);
			htSharedProperties.Add("enabled",null);
			htSharedProperties.Add("focus",null);
			htSharedProperties.Add("bringtofront",null);
			htSharedProperties.Add("color",null);
			htSharedProperties.Add("fontcolor",null);
			htSharedProperties.Add("fontsize",null);
			htSharedProperties.Add("refresh",null);
			htSharedProperties.Add("dispose",null);
			htSharedProperties.Add("name",null);
		}
		#endregion
		//=====================
		#region Runners

		#region RunCode

		public RunReturn RunCode(Place place, bool returnType, bool stopAtEndOfLine,ref Locals locals)
		{
			// Starts with a fresh builder and no inherited start, so any formula begins at the
			// word after place.
			return RunCode(place,returnType,stopAtEndOfLine, new System.Text.StringBuilder(),-1,ref locals);
		}

		/// <summary>
		/// Reads words after place until it meets a General word, a ')' with none open, an '&amp;'
		/// in numeric mode, or the end of the line (with stopAtEndOfLine) or of the program. With
		/// returnType true it joins the text of every operand into s; with false it builds a
		/// formula and evaluates it at finishLine. The returned place is the last word consumed. A
		/// non-empty s and firstWordPlaceFromSTRING come from the string-mode operator branch,
		/// which hands an operator chain to a numeric run.
		/// </summary>
		public RunReturn RunCode(Place place,bool returnType,bool stopAtEndOfLine, System.Text.StringBuilder s, int firstWordPlaceFromSTRING,ref Locals locals)
		{
			try
			{
				string tempString=null;
				Line line=new Line();
				double number=0;
				int paranOpenCount=0;
				// Index of the formula's first word; that word's Level holds the formula's cache
				// mark.
				int fmlaStartPlace=place.WordI+1;
				Word w=new Word();
				// The cache check below runs only for the first word read.
				bool analyzePlace=false;
				// SolvedNum receives the operands of a replayed formula from index 2. Index 1
				// holds the 0 that cvrtStringToFormula prefixes, and sN says replay is on.
				double[] SolvedNum=null;
				bool sN=false;
				int sNumPoz=2;
				bool noRecord=false;
			
			
				// A numeric run started from string mode treats the operand already read as part
				// of its formula, so the mark goes on that operand's word.
				if (returnType==false && firstWordPlaceFromSTRING>0)
				{
					fmlaStartPlace=firstWordPlaceFromSTRING;
				}

				while (place.LineI<lines.Count)
				{
					line=(Line)lines[place.LineI];
					// Stops one short of Count because nextWord(true) increments WordI before
					// reading.
					while (place.WordI<line.words.Count-1)
					{
						w=nextWord(true,ref place);
						if (analyzePlace==false)
						{
							analyzePlace=true;
							// Level>0 marks a formula recorded earlier; words with keyword codes 1
							// to 5 are left out. The record gives numI, so SolvedNum gets numI+1
							// slots and the run switches to numeric mode. For example, '2+3*4' is
							// recorded with numI 4, so SolvedNum has 5 slots, [1] is 0, and the
							// operands 2, 3 and 4 land in slots 2 to 4.
							if (w.Level>0)
							{
								if (w.KeyWord==0 || w.KeyWord>5)
								{
									SolvedNum=new double[((int)alFmla[w.Level-1])+1];
									SolvedNum[1]=0;
									returnType=false;
									sN=true;
								}
							}
						}
						switch(w.wordType)
						{
							case Word.WordType.General:
								
								
								// Steps back so the caller reads the General word itself; that
								// word ends the expression.
								place.WordI-=1;
								goto finishLine;
							
							case Word.WordType.String:
								tempString=w.Value;
								s.Append(tempString);
								if (sN==true)
								{
									// In replay each operand's value goes to the next SolvedNum
									// slot in word order, which is the order cvrtStringToFormula
									// numbered them in.
									SolvedNum[sNumPoz++]=double.Parse(tempString,cul);
								}
								break;
							
							case Word.WordType.Number:
								if (sN==true)
								{
									SolvedNum[sNumPoz++]=double.Parse(w.Value,cul);

								}
								tempString=w.Value;
								s.Append(tempString);
								break;
							case Word.WordType.Operator:
								if (w.Value=="&")
								{
									// In numeric mode "&" ends the number. In string mode the next
									// formula starts after it, and the text before it is no operand
									// of that formula.
									if (returnType==false)
									{
										place.WordI-=1;						
										goto finishLine;
									}
									fmlaStartPlace=place.WordI+1;
									tempString=null;
								}
								else if ("+-/*^()".IndexOf(w.Value)>-1 || w.Value=="mod")
								{
									// Only numeric mode counts '(', because in string mode a '('
									// is handed to a numeric run that consumes the matching ')'. A
									// ')' that drives the count below zero belongs to an enclosing
									// call or index, so it is left unread.
									if (w.Value=="(" && returnType==false)
									{
										paranOpenCount++;
									}
									else if (w.Value==")")
									{
										paranOpenCount--;
									}
									if (paranOpenCount<0)
									{
										place.WordI-=1;						
										goto finishLine;
									}
									if (returnType==false)
									{
										// A leading minus, or one right after '(', becomes '0-',
										// and replay gets the matching 0 operand. For example,
										// '-x' with x=3 gives '0-3', which is solved as 0+0-3 =
										// -3.
										if (w.Value=="-" && (s.Length==0 || s[s.Length-1]=='('))
										{
											tempString="0-";
											if (sN==true)
											{
												SolvedNum[sNumPoz++]=0;
											}
										}
										else
										{
											tempString=w.Value;
											// After another operator (or "mod") cvrtStringToFormula
											// glues this minus onto the next number, and the replay
											// cannot read that sign from the number's word.
											noRecord|=w.Value=="-" && "+-*/^d".IndexOf(s[s.Length-1])>-1;
										}
										// cvrtStringToFormula rewrites '-(' as '-1*(', so replay
										// needs the 1 operand here; '2-(3)' is solved as 0+2-1*3.
										if (sN==true && w.Value=="(" && s.Length>0 && s[s.Length-1]=='-')
										{
											SolvedNum[sNumPoz++]=1;
										}
										s.Append(tempString);
									}
									else
									{
										// In string mode an operator starts arithmetic, so the
										// last operand is taken back out of s and a numeric
										// RunCode finishes the chain. For example, with x=5, 'x+1'
										// first appends '5'. The '+' then removes it, and the
										// numeric run gets '5+', reads 1 and returns 6.
										if (w.Value=="(")
										{
											// Steps back over '(' and clears it so the numeric run
											// reads and counts it itself.
											tempString=null;
											place.WordI--;
											w.Value=null;											
										}
										else if (tempString==null || tempString=="")
										{
											// With no operand before it, the chain starts from 0,
											// so '-5' is run as 0-5.
											tempString="0";
										}
										else
										{
											s.Remove(s.Length-tempString.Length,tempString.Length);
										}
										RunReturn ret=RunCode(place,false,true, new System.Text.StringBuilder(tempString+w.Value),fmlaStartPlace,ref locals);

										// The numeric result goes back into the text in invariant
										// form, and reading resumes after the chain.
										tempString=ret.vDouble.ToString(cul);
										place=ret.place;
										line=(Line)lines[place.LineI];
										s.Append(tempString);
									}


								}
								break;
							
							case Word.WordType.KeyWord:

								// The keyword reads its own arguments after place and returns
								// where it stopped along with its text value.
								CkeyWords cKey=keyWords[w.KeyWord];

								MethodReturn cKeyRet=cKey.Run(place,ref locals);

								// After a return, exit or goto signalled by the keyword, the rest
								// of this expression is left unread so the stack unwinds to
								// StartSub.
								if (blnExitFlag || blnReturnFlag)
								{
									return new RunReturn(place,"",0,new Word());
								}

								place=cKeyRet.place;
								tempString=cKeyRet.vString;
								s.Append(tempString);
								// The handler may have moved place to another line, so the cached
								// line is read again.
								line=(Line)lines[place.LineI];

								if (sN==true)
								{
									SolvedNum[sNumPoz++]=double.Parse(tempString,cul);
								}

								break;//keyWords
						
					
							default:

								if (htControls.Contains(w.Value))
								{
									WrapControl wControl=(WrapControl)htControls[w.Value];
									CControls cControl=wControl.cControl;

									bool directAssignment;
									// A control or variable that is first on the line, or follows
									// a word with keyword code 5, 'then' or 'else', is an
									// assignment target; anywhere else it is read as a value.
									if (place.WordI==0) 
										directAssignment=true;
									else
									{
										Word wPrev=GetWord(place.LineI,place.WordI-1);
										if (wPrev.KeyWord==5 || wPrev.Value=="then" || wPrev.Value=="else") 
											directAssignment=true;
										else directAssignment=false;
									}
									MethodReturn z=cControl.Run(w.Value,place, directAssignment,ref locals);


									place=z.place;
									tempString=z.vString;
									s.Append(tempString);
									line=(Line)lines[place.LineI];

									if (sN==true)
									{
										SolvedNum[sNumPoz++]=double.Parse(tempString,cul);
									}

								}//control		
								else if (htSubs.Contains(w.Value))
								{
									// While a return or goto is pending, the sub is not called.
									if (blnReturnFlag)
									{
										return new RunReturn(place,"",0,new Word());
									}

									// StartSub reads any parenthesised arguments after the name
									// and advances place past them.
									tempString=StartSub(ref place, nullVars, ref locals, (Place)htSubs[w.Value]);

									s.Append(tempString);

									if (sN==true)
									{
										SolvedNum[sNumPoz++]=double.Parse(tempString,cul);
									}

								}//sub
								else if (w.wordType==Word.WordType.Variable)
								{
									bool directAssignment;
									if (place.WordI==0) 
										directAssignment=true;
									else
									{
										Word wPrev=GetWord(place.LineI,place.WordI-1);
										if (wPrev.KeyWord==5 || wPrev.Value=="then" || wPrev.Value=="else") 
											directAssignment=true;
										else directAssignment=false;
									}

									if (directAssignment)
									{
										// Steps back so the Let handler starts at the variable's
										// name.
										place.WordI-=1;
										CkeyWords cLet=keyWords[6];
										MethodReturn letRet=cLet.Run(place,ref locals);
										place=letRet.place;
										tempString=letRet.vString;
										s.Append(tempString);
										line=(Line)lines[place.LineI];
									}
									else
									{
										// Reads an array element when a '(' follows; otherwise
										// locals hide globals of the same name.
										tempString=GetVar(ref place, ref locals, w.Value);
										// In numeric mode an unset variable counts as 0; in string
										// mode it adds nothing.
										if ((tempString=="" || tempString==null) && returnType==false)
										{
											tempString="0";
										}
										s.Append(tempString);
									}

									if (sN==true)
									{
										SolvedNum[sNumPoz++]=double.Parse(tempString,cul);
									}
								}
								break;//variable
						}

					}
					// A single-line read stops here; otherwise reading goes on with the next line
					// from word -1.
					if (stopAtEndOfLine==true)
					{
						break;
					}
					place.WordI=-1;
					place.LineI+=1;	
				}
				finishLine:
			
				if (returnType==false)
				{
					string fmla=s.ToString();
					Word firstWord=GetWord(place.LineI,fmlaStartPlace);

					// Level -2 marks a formula already found to be a single number, so it is
					// parsed directly.
					if (firstWord.Level==-2)
					{
						number=double.Parse(fmla,cul);
					}
					else if (sN==true)
					{
						// Replay runs the recorded steps on SolvedNum; the formula text is not
						// parsed.
						number=calcSolvedFormula(firstWord.Level,SolvedNum);

						return new RunReturn(place,number.ToString(cul),number,w);
					}
					else if ((cvrtStringToFormula(fmla)))
					{
						// Only the first evaluation of a formula without exponents is recorded.
						// Exponent markers change the operand layout and could not be replayed,
						// and neither can one that stopped at "&": a text call starting at its
						// first word would replay the whole expression as a number.
						if (firstWord.Level==0 && fmla.ToLower().IndexOf("e")==-1 && w.Value!="&" && !noRecord)
						{
							// Level points one past the record's first entry, and
							// calcFormula(true) appends that record at the end of alFmla.
							firstWord.Level=alFmla.Count+1;
							((Line)lines[place.LineI]).words[fmlaStartPlace]=firstWord;
							number=calcFormula(true);
						}
						else
						{
							number=calcFormula(false);	
						}
					}
					else
					{
						// No operator was found, so the word is marked as a plain number for later
						// runs.
						firstWord.Level=-2;
						((Line)lines[place.LineI]).words[fmlaStartPlace]=firstWord;
						number=double.Parse(fmla,cul);
					}
						
				}
				return new RunReturn(place,s.ToString(),number,w);
			}
			catch(CException e)
			{
				// A CException already carries the line and its text, so it passes through
				// unchanged; other exceptions are wrapped with the current line by ThrowError.
				throw e;
			}
			catch(Exception e)
			{
			
				ThrowError(e.Message,place.LineI);

				// Not reached, because ThrowError always throws.
				return new RunReturn();
			}
		}

		#endregion

		#region StartProgram

	

		/// <summary>
		/// Resets what a previous run left: controls, globals, recorded formulas, open streams,
		/// flags and formats. Loading (assemblies, designer, objects and the globals sub) and
		/// app_start run in separate try blocks. A load failure shows one message and stops; an
		/// app_start failure goes to ShowError.
		/// </summary>
		public void StartProgram()
		{
            if (CObject.htObjectsNames!=null)
            {
                CObject.htObjectsNames.Clear();
            }
			if (htClassInfo!=null)
			{
				htClassInfo.Clear();
			}
			htControls=new Hashtable();

			globals.Arrays=new Hashtable();
			globals.Reg=new Hashtable();
			
			
			alFmla=new ArrayList();
			// Streams still open from an earlier run are closed before the table is replaced.
			if(htStreams != null && htStreams.Count > 0)
				foreach(DictionaryEntry entry in htStreams) {
					((IStream)entry.Value).Close();
				}
			htStreams=new Hashtable(0);

			blnExitFlag= false;
			blnGotoFlag  = false;
			blnReturnFlag  = false;
			blnQuitFlag  = false;
			returnObject=null;
			
			dateFormat="MM/dd/yyyy";
			timeFormat="HH:mm";
			TransColor=Color.Violet;

			try
			{
				if (alAssembly.Count>0)
					LoadAssemblies();

				CBuildDesigner.BuildDesigner();
				BuildObjects();
				Cursor.Current=Cursors.Default;
                

				if (htSubs.Contains("globals"))
				{
					Place p=(Place)htSubs["globals"];
					// Runs the globals sub with globals as its locals, so its variables become
					// global.
					RunCode(p,true,false, ref globals);
				}


			}
			catch(Exception x)
			{				
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
				MessageBox.Show("Error loading program.\r\n" + x.Message,"Basic4ppc",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
				return;
			}
			
			try
			{
				tdRunning = Thread.CurrentThread;
			
				Place p=(Place)htSubs["app_start"];
				// nullPlace tells StartSub there is no caller line to read arguments from, so
				// app_start gets the empty nullVars.
				StartSub(ref nullPlace, nullVars, ref nullLocals, p);

			}
			catch(Exception x)
			{	
				ShowError(x, "app_start");

				return;
			}
		}

		/// <summary>
		/// Passes each CRLF-terminated line of objectsText to CObject.ShortAdd; text after the last
		/// CRLF is not passed. For example, 'a\r\nb\r\n' passes 'a' and then 'b'.
		/// </summary>
		private void BuildObjects()
		{
				
			int index = 0;
			// length holds the position of the next CRLF, so each piece is length-index characters
			// long.
			int length = objectsText.IndexOf("\r\n");
			while(length > -1) {
				CObject.ShortAdd(objectsText.Substring(index, length-index));
				index = length + 2;
				length = objectsText.IndexOf("\r\n",index);
			}
		}
		#endregion

		#region ThrowError
		/// <summary>
		/// Always throws a CException holding the program's own line number, the line text with
		/// tabs removed, and the message.
		/// </summary>
		public void ThrowError(string message,  int line)
		{
			throw (new CException("Line number: " + ((Line)lines[line]).number.ToString(cul) + "\r\n\r\n" + ((Line)lines[line]).text.Replace("\t","") + "\r\nError description: \r\n" + message));
		
		}
		#endregion

		#region ShowError
		/// <summary>
		/// Reports a runtime error in the named sub and lets the user go on or close the program.
		/// </summary>
		public void ShowError(Exception ex, string subName)
		{
			Cursor.Current = Cursors.Default;
			// While the program closes, errors are not shown: once the main form is closed, a box
			// would take the message that ends the message loop. Running timers are paused during
			// the dialog, and only those are turned back on if the user goes on.
			if(!blnQuitFlag && (mainForm == null || !mainForm.IsDisposed)) {
				ArrayList alControl = new ArrayList();
				foreach(DictionaryEntry entry in htControls) {
					WrapControl wControl = (WrapControl)entry.Value;

					if((wControl.cControl is CTimer) && ((System.Windows.Forms.Timer)wControl.control).Enabled) {
						((CEnhancedTimer)wControl.control).Enabled = false;
						alControl.Add(wControl.control);
					}
				}
				if(	MessageBox.Show("An error occurred on sub " + subName + ".\r\n\r\n" + ex.Message + "\r\nContinue?" ,"Basic4ppc", MessageBoxButtons.YesNo,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1) == DialogResult.No) {
					keyWords[50].Run(nullPlace, ref nullLocals); // AppClose
                }
				else {
					foreach(CEnhancedTimer t in alControl) {
						t.Enabled = true;
					}
				}
			}
		}
		#endregion

		#region CloseProgram

		/// <summary>
		/// Stops the running program. Setting blnQuitFlag and blnReturnFlag makes RunCode return
		/// after the current keyword and makes StartSub return without clearing the flag, so every
		/// sub on the stack unwinds. Streams are then closed; forms, timers, tables and disposable
		/// objects are released; and the control table is emptied.
		/// </summary>
		public void CloseProgram()
		{
            if (CObject.htObjectsNames!=null)
            {
                CObject.htObjectsNames.Clear();
            }

			this.blnQuitFlag=true;
			this.blnReturnFlag=true;

			foreach(DictionaryEntry entry in htStreams) {
				((IStream)entry.Value).Close();
			}
			htStreams.Clear();

			foreach(DictionaryEntry entry in htControls) {
				WrapControl wControl=(WrapControl)entry.Value;
				
				if(wControl.control is EnhancedControls.CEnhancedTable && wControl.control != null) {
					((EnhancedControls.CEnhancedTable)wControl.control).Dispose();
				}

				// The main form is left open here, because closing it is what ends the
				// application. A hidden form has run its close sub already.
				if(wControl.cControl is Cform && wControl.control != mainForm && ((Form)wControl.control).Visible) {
					((EnhancedControls.CEnhancedForm)wControl.control).Close();
				}
				else if(wControl.cControl is CTimer) {
					((CEnhancedTimer)wControl.control).Enabled = false;
				}
				else if(wControl.cControl is CObject) {
					// Errors while disposing a wrapped object are ignored, and the loop goes on
					// with the remaining controls.
					try {
						SWrapObject wobj =(SWrapObject)wControl.control;
						Object obj = wobj.Object;
						if(obj != null && obj is IDisposable) {
							((IDisposable)obj).Dispose();
						}
					}
					catch {/* NO Error Handling */}
				}
			}
			this.returnObject = null;

			htControls.Clear();
			this.mainForm=null;
			this.shownForm = null;
		
			GC.Collect();

			Cursor.Current=Cursors.Default;

		}//end Close
		#endregion

		#region GetVar

		/// <summary>
		/// Returns the value of varName, with place on the name. A name set in neither table gives
		/// null.
		/// </summary>
		public string GetVar(ref Place place,ref Locals locals,string varName)
		{
			// A '(' after the name means an array element, and arrays are found only in
			// globals.Arrays.
			if (CheckNextWord(place) && nextWord(false,ref place).Value=="(")  //( for array
			{
				if (globals.Arrays.Contains(varName))
					return GetArray(ref place,ref locals,varName);
				else
					throw new Exception("Use of undeclared array.");
			}

			string vValue;

			if (locals.Reg.Contains(varName))
					vValue=(string)locals.Reg[varName];	//from variables
			else
				vValue=(string)globals.Reg[varName];		//from globals

            return vValue;
		}


		/// <summary>
		/// Reads an element of a one-, two- or three-dimensional array; each index is a numeric
		/// expression. 'name()' returns an empty string and puts the whole array in returnObject.
		/// On return, place is on the closing ')': with one or two indexes, the nextWord that
		/// looked for a comma already read it, and with three it is skipped explicitly. A null
		/// element reads as empty, and other values become invariant text.
		/// </summary>
		private string GetArray(ref Place place,ref Locals locals,string varName)
		{
			place.WordI+=1;
			if (nextWord(false,ref place).Value==")")
			{
				place.WordI+=1;
				returnObject=globals.Arrays[varName];
				return "";
			}
			RunReturn ret=RunCode(place,false,true,ref locals);

			place =ret.place;
			// The cast truncates, so an index of 2.7 reads element 2.
			int i=(int)ret.vDouble;
			if (nextWord(true,ref place).Value==",")
			{
				ret=RunCode(place,false,true,ref locals);

				place=ret.place;
				int i2=(int)ret.vDouble;

				if (nextWord(true,ref place).Value==",")
				{
					ret=RunCode(place,false,true,ref locals);

					place=ret.place;
					int i3=(int)ret.vDouble;
					place.WordI+=1;
					Array arr=(Array)globals.Arrays[varName];
					object obj=arr.GetValue(i,i2,i3);

					if (obj==null) return "";

					return (string)Convert.ChangeType(obj,typeof(string),cul);	
				}
				Array arr1=(Array)globals.Arrays[varName];
				object obj1=arr1.GetValue(i,i2);
					
				if (obj1==null) return "";

				return (string)Convert.ChangeType(obj1,typeof(string),cul);
			}
			Array arr2=(Array)globals.Arrays[varName];
			object obj2=arr2.GetValue(i);

			if (obj2==null) return "";
			return (string)Convert.ChangeType(obj2,typeof(string),cul);	
		}
		#endregion

		#region Condition
		/// <summary>
		/// Evaluates comparisons joined by 'or' and 'and' strictly left to right with no
		/// precedence, so 'a or b and c' is (a or b) and c. Every comparison is evaluated, even
		/// once the result is already known.
		/// </summary>
		public bool Condition(ref Place place,ref Locals locals)
		{
			string leftSide,compare,rightSide;
			Place lFirstPlace,rFirstPlace;
			
			ConditionMethod(ref place,ref locals,out leftSide,out compare,out rightSide,out lFirstPlace,out rFirstPlace);

			bool retValue; 

			retValue = Compare(leftSide,compare,rightSide,lFirstPlace,rFirstPlace);

			while (CheckNextWord(place))
			{
				Word w=nextWord(false,ref place);
				if (w.Value=="or")
				{
					place.WordI+=1;
					ConditionMethod(ref place,ref locals,out leftSide,out compare,out rightSide,out lFirstPlace,out rFirstPlace);

					retValue|=Compare(leftSide,compare,rightSide,lFirstPlace,rFirstPlace);
				}
				else if (w.Value=="and")
				{
					place.WordI+=1;
					ConditionMethod(ref place,ref locals,out leftSide,out compare,out rightSide,out lFirstPlace,out rFirstPlace);

					retValue&=Compare(leftSide,compare,rightSide,lFirstPlace,rFirstPlace);
                                     
				}
				else
				{
					break;
				}
				
			}
			return retValue;
		}

		/// <summary>
		/// Reads 'left op right': both sides in string mode, and the operator as the single word
		/// between them. The first-word places are kept so Compare can tell whether a side began
		/// with a variable.
		/// </summary>
		private void ConditionMethod(ref Place place,ref Locals locals,out string leftSide, out string compare, out string rightSide,out Place lFirstPlace, out Place rFirstPlace)
		{
			lFirstPlace=new Place(place.LineI,place.WordI+1,0);
			RunReturn ret=RunCode(place,true,true,ref locals);
			place=ret.place;
			leftSide=ret.vString;
			compare=nextWord(true,ref place).Value;
			rFirstPlace=new Place(place.LineI,place.WordI+1,0);
			ret=RunCode(place,true,true,ref locals);
			place=ret.place;
			rightSide=ret.vString;
		}

		/// <summary>
		/// Ordering operators compare numbers, reading an empty side as 0. '=' and '&lt;&gt;'
		/// compare the texts exactly, so '1' and '1.0' differ.
		/// </summary>
		private bool Compare(string leftSide,string compareString,string rightSide,Place lFirstPlace,Place rFirstPlace) 
		{			
       
			switch(compareString)
			{
				case ">":
					if (leftSide=="") leftSide="0";
					if (rightSide=="") rightSide="0";
                        
									
					return double.Parse(leftSide,cul)>double.Parse(rightSide,cul);
					
				case "<":
					if (leftSide=="") leftSide="0";
					if (rightSide=="") rightSide="0";
					return double.Parse(leftSide,cul)<double.Parse(rightSide,cul);
					
					
				case "=":
					// An unset variable, which reads as empty, equals the text '0': 'x = 0' is
					// true when x was never assigned, even though '' and '0' differ as text.
					if ((leftSide=="0" || rightSide=="0") && ((leftSide=="" && GetWord(lFirstPlace.LineI,lFirstPlace.WordI).wordType==Word.WordType.Variable) || (rightSide=="" && GetWord(rFirstPlace.LineI,rFirstPlace.WordI).wordType==Word.WordType.Variable)))
					{
						return true;
					}
					
											
					return (leftSide==rightSide);
					
				case "<>":
					if ((leftSide=="0" || rightSide=="0") && ((leftSide=="" && GetWord(lFirstPlace.LineI,lFirstPlace.WordI).wordType==Word.WordType.Variable) || (rightSide=="" && GetWord(rFirstPlace.LineI,rFirstPlace.WordI).wordType==Word.WordType.Variable)))
					{
						return false;
					}
					
					return (leftSide!=rightSide);
					
				case "<=":
				case "=<":
				
					if (leftSide=="") leftSide="0";
					if (rightSide=="") rightSide="0";
					return double.Parse(leftSide,cul)<=double.Parse(rightSide,cul);
					
					
				case ">=":
				case "=>":
				
					if (leftSide=="") leftSide="0";
					if (rightSide=="") rightSide="0";
					return double.Parse(leftSide,cul)>=double.Parse(rightSide,cul);
					
					
			}
			// Reached only for an unknown operator, and ThrowError throws.
			ThrowError("Not a comparision character.",lFirstPlace.LineI);
			return false;
		}


		/// <summary>
		/// With proceed, moves place to the next word and returns it; without, it only peeks. It
		/// never crosses lines, so callers check CheckNextWord first when the line may have ended.
		/// </summary>
		public Word nextWord(bool proceed,ref Place place)
		{
			Line line=(Line)lines[place.LineI];
			Word w;
			if (proceed==true)
			{
				place.WordI+=1;
				w=(Word)line.words[place.WordI];
			}
			else
			{
				w=(Word)line.words[place.WordI+1];
			}
			return w;
		}
		
		public Word nextWordLine(bool proceed,ref Place place,bool jumpLines)
		{
			Line line=(Line)lines[place.LineI];
			// np moves instead of place, so a peek leaves the caller's position alone. Because &&
			// binds before ||, jumpLines with WordI>=0 reads the next line's first word whatever
			// is left of this line, while a place at -1 reads word 0 of its own line.
			Place np=place;
			// Moves to the next line when jumpLines is set or when the current line has no words
			// left. The ref place moves only if proceed is set.
			if (jumpLines && place.WordI>=0 || np.WordI>=line.words.Count-1)
			{
				np.LineI+=1;
				line=(Line)lines[	np.LineI];
				np.WordI=-1;
			}
			np.WordI+=1;
			if (proceed==true)
			{
				place=np;
			}
			Word w=(Word)line.words[np.WordI];

			return w;
		}

		public Word GetWord(int lineI,int wordI)
		{
			return (Word)((Line)lines[lineI]).words[wordI];
		}

         
		/// <summary>
		/// True while the line has a word after place.WordI.
		/// </summary>
		public bool CheckNextWord(Place place)
		{
			if (place.WordI < ((Line)lines[place.LineI]).words.Count-1)
				return true;

			return false;
		}

		//
		//	GotoWord
		//returns the Word after which the template String type got ended
		public Word GotoWord(ref Place place,Word[] words,bool jumpLines)
		{
			// Scans for the first word equal to any entry of words and returns that entry, with
			// place on it. Without jumpLines the scan covers the rest of the line and returns an
			// empty Word at its end. With jumpLines it checks only the first word of each
			// following line, and running past the last line lands in the catch, which reports the
			// last search word as missing.
			try
			{
				
				while (!( jumpLines==false && !CheckNextWord(place)))
				{
					
					Word w=nextWordLine(true,ref place,jumpLines);

					foreach (Word searchWord in words)
					{
						if (w.Equals(searchWord))
						{

							return searchWord;
						}
					}
				}
			}
			catch
			{
				ThrowError("Missing \"" + words[words.Length-1].Value + "\"",place.LineI);
				return new Word();
			}

			return new Word();
		}

		/// <summary>
		/// Reads a colour argument. One value is a packed ARGB integer, the form the colour
		/// constants hold. Three values become red, green and blue through
		/// Color.FromArgb(int,int,int), held in alpha, red and green.
		/// </summary>
		public Color GetColor(ref Place place,ref Locals locals)
		{

			int alpha=0,red=0,green=0;

			RunReturn ret=RunCode(place,false,true,ref locals);
			place=ret.place;
			alpha=(int)ret.vDouble;
			
			if (CheckNextWord(place)) 
			{
				if (nextWord(false,ref place).Value==",")
				{
					place.WordI+=1;
					Word flagWord=nextWord(false,ref place);
					// A b, bf or f after the first comma belongs to the caller: place goes back
					// onto the comma and only the first value is used.
					if (flagWord.Value=="b" || flagWord.Value=="bf" || flagWord.Value=="f")
					{
						place.WordI-=1;
						return Color.FromArgb(alpha);
					}
					
					ret=RunCode(place,false,true,ref locals);
					place=ret.place;
					red=(int)ret.vDouble;
				
					if (nextWord(true,ref place).Value!=",") 
					{
						ThrowError("Missing \",\"",place.LineI);
					}
					else
					{

						ret=RunCode(place,false,true,ref locals);
						place=ret.place;
						green=(int)ret.vDouble;

						return Color.FromArgb(alpha,red,green);
					}
				} 
			}

			return Color.FromArgb(alpha);
		}

		/// <summary>
		/// Takes a colour constant name or 'r,g,b' text. For example, '255,128,0' gives colori 3
		/// and pos1 7, so r=255, g=128 and b=0.
		/// </summary>
		public static Color getColorFromString(string s)
		{
			int pos1;
			int r,g,b;
			int colori=s.IndexOf(",",0);

			if (colori==-1 && htConstants.Contains(s))
			{
				return Color.FromArgb(int.Parse(((Constant)htConstants[s]).Value,cul));
			}

			r=int.Parse(s.Substring(0,colori),cul);
			pos1=s.IndexOf(",",colori+1);
			g=int.Parse(s.Substring(colori+1,pos1-colori-1),cul);
			b=int.Parse(s.Substring(pos1+1,s.Length-pos1-1),cul);


			return Color.FromArgb(r,g,b);

		}




		/// <summary>
		/// '~name.n' returns image n of a control whose object is an ArrayList, as the list's own
		/// bitmap. '~name.x' with another control returns a new copy of its image, and '~' with no
		/// dot returns returnObject. Anything else, including a '~' name not in htControls, is
		/// loaded as a file path combined with b4pDir.
		/// </summary>
		public Bitmap BitmapFromString(string s)
		{
				
				if (s.Length>0 && s[0]=='~') 
				{
					int pos=s.IndexOf(".");
					if (pos==-1)
					{
						return (Bitmap)returnObject;
					}

					string controlName=s.Substring(1,pos-1);

					if (htControls.Contains(controlName)) 
					{
						object obj=((WrapControl)htControls[controlName]).control;


						if (obj is ArrayList)
						{
							int imgPos=int.Parse(s.Substring(pos+1,s.Length-pos-1),cul);
							return (Bitmap)(((ArrayList)obj)[imgPos]);
						}
						else
						{
							Bitmap image=(Bitmap)((IImage)obj).ReturnImage;
							return new Bitmap(image);
						}

					}
				}
				
			return new Bitmap(Path.Combine(b4pDir,s));
		}

		#endregion

		#region SharedProperties

		/// <summary>
		/// Handles properties that every control shares. With assign, the new value is evaluated
		/// from place (text for text, visible and enabled; numbers for sizes and positions;
		/// GetColor for colours), and a MethodReturn with no value comes back. Without assign, the
		/// current value is returned as text. A property not in htSharedProperties maps to null,
		/// matches no case and returns only place.
		/// </summary>
		public MethodReturn SharedProperties(Control control,string property,ref Place place,bool assign,ref Locals locals)
		{
			switch (htSharedProperties.ContainsKey(property) ? property : null)
			{
				case "text":
						
					if (assign==true)
					{
						RunReturn ret=RunCode(place,true,true,ref locals);
						place=ret.place;
						control.Text=ret.vString;
						return new MethodReturn(place);
					}						
					return new MethodReturn(place,control.Text,0);
				

				// focus, refresh and bringtofront act the same whether or not assign is set.
				case "focus":

						control.Focus();
						return new MethodReturn(place);

				case "refresh":

					control.Refresh();
					return new MethodReturn(place);

				case "bringtofront":

					control.BringToFront();
					return new MethodReturn(place);
					
				case "width":
					if (assign==true)
					{
						RunReturn ret=RunCode(place,false,true,ref locals);
						place=ret.place;
						control.Width=(int)ret.vDouble;
                        
						return new MethodReturn(place);
					}						
					return new MethodReturn(place,control.Width.ToString(cul),0);
				

				case "height":

					if (assign==true)
					{
						RunReturn ret=RunCode(place,false,true,ref locals);
						place=ret.place;
						control.Height=(int)ret.vDouble;
						return new MethodReturn(place);
					}						
					return new MethodReturn(place,control.Height.ToString(cul),0);


				case "dispose":

					control.Dispose();
						
					// The control is removed from htControls by its propName, so that name no
					// longer resolves.
					string controlName=((IEnhancedControl)control).propName;
					htControls.Remove(controlName);
					return new MethodReturn(place);
			
				case "name":

					return new MethodReturn(place,((IEnhancedControl)control).propName,0);
				

				case "left":

					if (assign==true)
					{
						RunReturn ret=RunCode(place,false,true,ref locals);
						place=ret.place;
						control.Left=(int)ret.vDouble;
						return new MethodReturn(place);
					}						
					return new MethodReturn(place,control.Left.ToString(cul),0);
				

				case "top":

					if (assign==true)
					{
						RunReturn ret=RunCode(place,false,true,ref locals);
						place=ret.place;
						control.Top=(int)ret.vDouble;
						return new MethodReturn(place);
					}						
					return new MethodReturn(place,control.Top.ToString(cul),0);
				

				case "visible":

					if (assign==true)
					{
						RunReturn ret=RunCode(place,true,true,ref locals);
						place=ret.place;
						// Only 'true', 'false', '1' and '0' are accepted; reads give 'true' or
						// 'false' in lower case.
						if (ret.vString=="false" || ret.vString=="0")
						{
							control.Visible=false;
							return new MethodReturn(place);
						}
						else if (ret.vString=="true" || ret.vString=="1")
						{
							control.Visible=true;
							return new MethodReturn(place);
						}
						else
						{
							ThrowError("Syntax error",place.LineI);
						}

					}
					else
					{
						return new MethodReturn(place,control.Visible.ToString(cul).ToLower(),0);
					}
					break;

				case "enabled":

					if (assign==true)
					{
						RunReturn ret=RunCode(place,true,true,ref locals);
						place=ret.place;

						if (ret.vString=="false" || ret.vString=="0")
						{
							control.Enabled=false;
							return new MethodReturn(place);
						}
						else if (ret.vString=="true" || ret.vString=="1")
						{
							control.Enabled=true;
							return new MethodReturn(place);
						}
						else
						{
							ThrowError("Syntax error",place.LineI);
						}

					}
					else
					{
						return new MethodReturn(place,control.Enabled.ToString(cul).ToLower(),0);
					}
					break;
				case "color":

					if (assign==true)
					{
						control.BackColor=GetColor(ref place,ref locals);
						return new MethodReturn(place);
					}						
					// Read back as the ARGB integer, the form GetColor accepts as a single value.
					return new MethodReturn(place,control.BackColor.ToArgb().ToString(cul),0);
				case "fontcolor":

					if (assign==true)
					{
						control.ForeColor=GetColor(ref place,ref locals);
						return new MethodReturn(place);
					}						
					return new MethodReturn(place,control.ForeColor.ToArgb().ToString(cul),0);
				

				case "fontsize":

					if (assign==true)
					{
						RunReturn ret=RunCode(place,false,true,ref locals);
						place=ret.place;
						// Keeps the font's name and style; only the size changes.
						control.Font=new Font(control.Font.Name,(float)ret.vDouble,control.Font.Style);
						return new MethodReturn(place);
					}						
					return new MethodReturn(place,control.Font.Size.ToString(cul),0);

			}

			return new MethodReturn(place);
		}


		#endregion

		#endregion

		//=====================
		#region Properties

		public Color TransColor
		{
			// Also sets foreBrush to the new colour so the two stay equal.
			set 
			{
				transColor=value;
				foreBrush.Color=value;
			}
			get
			{
				return transColor;
			}
		}
	
	

		#endregion

		//=====================
		#region Calculation

		private const int add=1;
		private const int sub=2;
		private const int mul=3;
		private const int div=4;
		private const int exp=5;
		private const int ePlus=15;
		private const int eMinus=16;
		private const int mod=17;

	/// <summary>
	/// Turns formula text into Num and Opr, returning false when the text holds no operator. A '0+'
	/// prefix makes the first operand 0 and gives a leading sign a left side. '-(' becomes '-1*(',
	/// 'e+' and 'e-' become F and f, and 'mod' becomes m. Parentheses are then removed, and each
	/// character gets a depth score of 4 per open level in wordPri. An operator's priority is the
	/// score of the character before it plus calcPRI, which tops out at 3, so any deeper operator
	/// outranks every shallower one.
	/// </summary>
	private bool cvrtStringToFormula(string fmla)
	{
		int I=1;
		int pri=0;

		fmla =fmla.ToLower();
		fmla="0+" + fmla;

		fmla=fmla.Replace("-(","-1*(");
		fmla=fmla.Replace("e+","F");
		fmla=fmla.Replace("e-","f");
		fmla=fmla.Replace("mod","m");

		
		int it;
		int[] wordPri=new int[fmla.Length];

		// Characters before the first '(' keep score 0. After each removal it is stepped back so
		// the character that moved into that spot is examined.
		I=fmla.IndexOf("(");

		if(I > -1)
		{
			pri+=4;
			fmla=fmla.Remove(I,1);
			wordPri[I]=pri;
			
			for(it=I;it<=fmla.Length-1;it++)
			{
				if (fmla[it]=='(')
				{
					pri+=4;
					fmla=fmla.Remove(it,1);
					it--;
				}
				else if (fmla[it]==')')
				{
					pri-=4;
					fmla=fmla.Remove(it,1);
					it--;				    
				}

				wordPri[it]=pri;
			}
		}



		string[] words=fmla.Split("+-*/fFm^".ToCharArray());
					
		// Only the '0' and one number remain, so there is no operator to solve.
		if (words.GetLength(0)==2)
		{
			return false;	
		}
		
		// Clears the merge links of every slot this formula can use.
		for (I=1;I<words.GetLength(0)+1;I+=1)
		{
			Num[I].owned=0;
		}


		I=-1;
		oprI=0;
		numI=0;
		it=0;
		for (;it<words.GetLength(0)-1;it++)
		{
			string w=words[it];
			if (w.Length==0)
			{
				words[it+1]=fmla[I+1] + words[it+1];
			}
			else 
			{
				numI+=1;
				I+=w.Length+1;
				
				Num[numI].val=double.Parse(w,cul);
				Opr[numI]=CvrtOprToInt(fmla[I]);
				Num[numI].pri=wordPri[I-1]+calcPRI(Opr[numI]);

				if (Num[numI].pri>pMAX)
				{
					pMAX=Num[numI].pri;
				}


			}
		}
		
		// The last word has no operator after it; its pri is set, but calcFormula only applies
		// operators 1 to numI-1.
		oprI=numI;
		numI+=1;

		Num[numI].val=double.Parse(words[it],cul);
		Num[numI].pri=wordPri[I-1];
		
		return true;
	}

		/// <summary>
		/// pos is the word's Level, so alFmla[pos] is the record's entry count and the triples
		/// follow from pos+1. Each triple updates sNum in place, and the result ends in sNum[1],
		/// where every merge finishes.
		/// </summary>
		private double calcSolvedFormula(int pos,double[] sNum)
		{
			int eNum=(int)alFmla[pos];
			for (int i=pos+1;i<pos+eNum;i+=3)
			{
				calcSolvedBinOpr((int)alFmla[i],(int)alFmla[i+1],(int)alFmla[i+2],sNum);
			}
			return sNum[1];
		}

	/// <summary>
	/// Applies operators from priority pMAX down to 0 and, within one priority, left to right, so
	/// equal operators group leftward: '2^3^2' gives 64. After each step operand i+1 is owned by i,
	/// and calcBinOpr follows these links to the slot holding the merged result. Tracing '2+3*4'
	/// (Num 0,2,3,4): priority 1 sets slot 3 to 12; priority 0 sets slot 1 to 2, then to 2+12 = 14.
	/// With storeSolved the steps are appended as a record whose two head entries are filled in at
	/// the end.
	/// </summary>
	private double calcFormula(bool storeSolved)
	{
		int p,i;
		double result=0;

		if (storeSolved)
		{
			// Reserves two entries for numI and the entry count, which are filled once the steps
			// are known.
			alFmla.Add(null);alFmla.Add(null);
		}
		int pos=alFmla.Count-2;
		for (p=pMAX;p>=0;p-=1)
		{
			for (i=1;i<=numI-1;i+=1)
			{
				if( Num[i].pri==p)
				{
					calcBinOpr(i,Opr[i],i+1,storeSolved);
					Num[i+1].owned=i;
					result=Num[1].val;
				}
			}
		}
		if (storeSolved)
		{
			// The count covers the entries from pos+1 to the end: for k steps it is 3k+1, which is
			// the loop bound calcSolvedFormula uses.
			alFmla[pos]=numI;alFmla[pos+1]=(alFmla.Count-1-pos);
		}
		pMAX=0;
		return result;
	}

		/// <summary>
		/// Finds the current holder of each operand through the owned links, records the resolved
		/// slots when storing, and writes the result into a's holder.
		/// </summary>
		private void calcBinOpr(int a,int opr,int b,bool storeSolved)
		{
			while (Num[a].owned!=0)
			{
				a=Num[a].owned;
			}
			while (Num[b].owned!=0)
			{
				b=Num[b].owned;
			}
			if (storeSolved)
			{
				alFmla.Add(a);alFmla.Add(opr);alFmla.Add(b);
			}
			
			switch(opr)
			{
				case add:
					Num[a].val+=Num[b].val;							
					break;
				case sub:
					Num[a].val-=Num[b].val;			
					break;
				case mul:
					Num[a].val*=Num[b].val;	
					break;
				case div:
					Num[a].val/=Num[b].val;	
					break;
				case exp:
					Num[a].val=Math.Pow(Num[a].val,Num[b].val);
					break;
				case ePlus:
					Num[a].val*=Math.Pow(10,Num[b].val);
					break;
				case eMinus:
					Num[a].val*=Math.Pow(10,-Num[b].val);
					break;
				case mod:
					Num[a].val%=Num[b].val;
					break;
			}
		}




	/// <summary>
	/// Maps the operator characters that cvrtStringToFormula leaves to codes; any other character
	/// gives -1.
	/// </summary>
	private int CvrtOprToInt(char oprS)
	{
		switch(oprS)
		{
			case '+':
				return add;
			case '-':
				return sub;
			case '*':
				return mul;
			case '/':
				return div;
			case '^':
				return exp;
			case 'F':
				return ePlus;
			case 'f':
				return eMinus;
			case 'm':
				return mod;
			default:
				return -1;
			}
		}

		/// <summary>
		/// Priority within one parenthesis level: + and - 0; *, / and mod 1; ^ 2; exponent markers
		/// 3. A mantissa therefore joins its exponent first, so '2*1e+2' is solved as 2*(1*10^2).
		/// </summary>
		private int calcPRI(int I)
		{
			switch(I)
			{
				case add:
				case sub:
					return 0;
				case mul:
				case div:
				case mod:
					return 1;
				case exp:
					return 2;
				case ePlus:
				case eMinus:
					return 3;
				default:
					return -1;
			}
		}

		/// <summary>
		/// The replay twin of calcBinOpr: applies a recorded operator code to sNum[a] and sNum[b].
		/// Exponent codes are never recorded, so the operator characters of calcSimpleBinOpr cover
		/// every code that reaches here.
		/// </summary>
		private void calcSolvedBinOpr(int a,int opr,int b,double[] sNum)
		{
			sNum[a]=calcSimpleBinOpr(sNum[a],opr==mod ? 'm' : " +-*/^"[opr],sNum[b]);
		}

		/// <summary>
		/// Character form of the operators, used by replay; an unknown character gives 0.
		/// </summary>
		private double calcSimpleBinOpr(double a,char opr,double b)
		{
			switch(opr)
			{
				case '+':
					return a+b;
				case '-':
					return a-b;
				case '*':
					return a*b;
				case '/':
					return a/b;
				case '^':
					return Math.Pow(a,b);
				case 'm':
					return a%b;
				default:
					return 0;
			}
		}

		#endregion

		//============================
		#region LoadAssemblies

		private void LoadAssemblies()
		{			
			// Loads each assembly named in alAssembly from b4pDir and describes every type it
			// defines in htClassInfo, keyed by lower-case type name. Hashtable.Add throws on a
			// repeated key, such as a type name in two assemblies or two properties differing only
			// in case, and StartProgram then reports a load error.
			if (htClassInfo==null) htClassInfo=new Hashtable();
			else htClassInfo.Clear();

			foreach(string s in alAssembly)
			{

				Assembly a=Assembly.LoadFrom(Path.Combine(b4pDir,s));

				#region Load Types

				Type[] types=a.GetTypes();

				foreach(Type t in types)
				{			
					#region Preparing the Class
        
					CClassInfo CI=new CClassInfo();

					//--------------

					int p=1;
					// Constructors are named new1, new2 and so on, in the order reflection returns
					// them.
					ConstructorInfo[] Ci=t.GetConstructors(BindingFlags.Instance | 
											BindingFlags.Public|
											BindingFlags.Static);

					foreach(ConstructorInfo c in Ci)
					{
						string cName="new" + p.ToString(cul);
						SConstructInfo sC=new SConstructInfo(c);
						foreach(ParameterInfo pI in c.GetParameters())
						{
							sC.alParameters.Add(pI.ParameterType);
						}

						CI.htConstructors.Add(cName,sC);
						p++;
					}
					//--------------

					MethodInfo[] Mi=t.GetMethods(
						BindingFlags.Instance | 
						BindingFlags.Public|
						BindingFlags.Static);

					foreach(MethodInfo m in Mi)
					{						
						// Names beginning with get, set, add or remove, which covers property and
						// event accessors, are left out, and so is Dispose.
						if (!m.Name.StartsWith("get") && !m.Name.StartsWith("set") && !m.Name.StartsWith("add") && !m.Name.StartsWith("remove") && m.Name!="Dispose")
						{
							SMethodInfo sM=new SMethodInfo(m.ReturnType,m);

							foreach(ParameterInfo pI in m.GetParameters())
							{
								sM.alParameters.Add(pI.ParameterType);
							}

							string mName=m.Name.ToLower(cul);
							// Overloads share a lower-case name, so later ones get a suffix
							// counting up from 2: the second 'add' becomes add2 and the third
							// add3. The search stops at 100.
							if (CI.htMethods.Contains(mName))
							{
								int i;
								for (i=2; i<100 && CI.htMethods.Contains(mName + i.ToString(cul));i++)
								{}
								mName=mName + i.ToString(cul);
							}

							CI.htMethods.Add(mName,sM);
						}
					}
					//--------------
					PropertyInfo[] Pi=t.GetProperties(BindingFlags.Instance | 
						BindingFlags.Public|
						BindingFlags.Static);

					foreach(PropertyInfo p2 in Pi)
					{
						CI.htProperties.Add(p2.Name.ToLower(cul),p2);
					}
					//--------------

					EventInfo[] Ei=t.GetEvents(BindingFlags.Instance | 
						BindingFlags.Public|
						BindingFlags.Static);

					foreach(EventInfo e in Ei)
					{
						CI.htEvents.Add(e.Name.ToLower(cul),e);
					}	
					//--------------

					FieldInfo[] Fi=t.GetFields(BindingFlags.Instance | 
						BindingFlags.Public|
						BindingFlags.Static);

					foreach(FieldInfo f in Fi)
					{
						CI.htFields.Add(f.Name.ToLower(cul),f);
					}

					#endregion
					//--------------

					htClassInfo.Add(t.Name.ToLower(cul),CI);
				}
					
				#endregion
			}
		}


		#endregion

		//=====================

		#region StartSub

		
		public string StartSub(ref Place currentPlace, string[] vars, ref Locals locals, Place subsPlace)
		{
			
			// Calls a sub. With a real currentPlace, any arguments are read from the caller's line
			// in parentheses, each evaluated as text, and currentPlace ends on the closing ')'.
			// With nullPlace the given vars are used. An exception from the sub is shown here with
			// the sub's name and gives an empty result, so it does not reach the caller.
			try{
				if (!currentPlace.Equals(nullPlace))
				{
					if (CheckNextWord(currentPlace))
					{
						Word w=nextWord(false,ref currentPlace);
						if (w.Value=="(")
						{
							ArrayList alVars=new ArrayList(4);

							currentPlace.WordI+=1;
							// Only a ')' read as a separator ends the list, because RunCode
							// consumes parentheses inside an argument. For example, 'f()'
							// evaluates one empty argument before that ')', so vars holds one
							// empty string.
							int parenthesis=1;
							int k=0;
							
							while(true)
							{
								RunReturn ret=RunCode(currentPlace,true,true,ref locals);
								currentPlace=ret.place;
								alVars.Add(ret.vString);

								w=nextWord(true,ref currentPlace);
								if (w.Value==")")
								{
									parenthesis--;
									if (parenthesis<=0)
									{
										break;
									}
								}
							}

							vars=new string[alVars.Count];
							foreach(string s in alVars)
							{
								vars[k]=s;
								k++;
							}
							return StartSub(subsPlace,vars);
						}
					}	
					// Without parentheses, vars is null, so the sub gets no arguments and no
					// sender.
					return StartSub(subsPlace,null);
				}
				return StartSub(subsPlace,vars);
			}
			catch(Exception x)
			{
				// The sub's name is found by matching its Place in htSubs; the fallback text is
				// shown when none matches.
				String subName = "?????";
				try {
					foreach(DictionaryEntry entry in htSubs) {
						if(((Place)entry.Value).Equals(subsPlace)) {
							subName = (string)entry.Key;
							break;
						}
					}
				}
				catch {/* No Error Handling */}

				this.ShowError(x, subName);

					return "";

			}
			
		}


		/// <summary>
		/// Runs a sub body in a fresh Locals frame and binds its parameter names to vars in order.
		/// One value beyond the parameters becomes the local 'sender'; more than one extra value is
		/// an error.
		/// </summary>
		private string StartSub(Place subsPlace,string[] vars)
		{
			
					
			// Clears a return flag still set from before; otherwise RunCode would stop at the
			// first keyword.
			this.blnReturnFlag=false;
		
			Word w=new Word();
			Locals locals = new Locals();

			locals.Reg=new Hashtable(4);

			int p=0;
			if (CheckNextWord(subsPlace))
			{
				Word ob=nextWord(true,ref subsPlace);
				if (ob.Value != "(")
				{
					throw new Exception("Missing \"(\"");
				}

				int paren=1;
				
				// subsPlace walks the declaration: each name word is bound to the next value and
				// then the separator is read, until the first ')'.
				while(true)
				{
					w=nextWord(true,ref subsPlace);
					locals.Reg.Add(w.Value,vars[p]);
					
					w=nextWord(true,ref subsPlace);
					p++;
					if (w.Value==")")
					{
						paren--;
						if (paren<=0)
						{
							break;
						}
					}
				}
			
			}

			if (vars!=null)
			{
				if (vars.Length==p+1)
				{
					locals.Reg.Add("sender",vars[p]);
				}
				else if (vars.Length>p+1)
				{
					ThrowError("Missing some parameters.",subsPlace.LineI);
				}
			}
		
			
		
			while(true)
			{	
				try
				{
					// Runs until a General word at this level or until a return. runret.word is
					// the last word read, and it must be 'end sub' for a normal finish.
					RunReturn runret=RunCode(subsPlace,true,false,ref locals);
                    string returnOfSub="";
					// While blnQuitFlag is set, the return flag stays set and the sub returns
					// empty, so its callers unwind too. Otherwise a goto restarts the body loop at
					// gotoPlace, and a return evaluates the text at ReturnPlace as the sub's
					// value.
					if (this.blnReturnFlag==true)
					{
						if (this.blnQuitFlag==false)
						{
							this.blnReturnFlag=false;
							if (blnGotoFlag==true)
							{
								blnGotoFlag=false;
								subsPlace=gotoPlace;
								continue; //goto
							}			
							runret=RunCode(ReturnPlace,true,true,ref locals);
							returnOfSub=runret.vString;
						}
					}
					else if (runret.word.Value!="end sub")
					{
						ThrowError("Syntax Error",runret.place.LineI);
					}
					return returnOfSub;
				}//try
				catch 
				{
					// A '~error' local holds a Place to resume at after an error. Without it, or
					// while a return is pending, the error goes on to the public StartSub.
					if (locals.Reg.Contains("~error") && !blnReturnFlag)
					{
						subsPlace=(Place)locals.Reg["~error"];
						continue;
					}
					throw;
				}
			}		
		}


		
		#endregion

	}//class CRunner


}//namespace
