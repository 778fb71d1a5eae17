/*
 * Holds the value types the script interpreter passes around: parsed words and lines, positions in
 * the program, results of running code, local tables and constants. It also holds a save-dialog
 * handler, a sound player and three stream classes. CRunner.RunCode takes a Place and returns a
 * RunReturn with the place where it stopped and the result as text and as a number. A control's
 * Property method moves through the same Place and hands back a MethodReturn. Controls are kept in
 * CRunner.htControls as WrapControl values, keyed by lower-case name.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;

namespace Dbasic{
    /// <summary>
    /// One token of a program line, with its text, kind, Level and KeyWord number; the two shorter
    /// constructors set KeyWord to 0, and the string-only one also marks the word General.
    /// </summary>
    public struct Word {
        public string Value;
        public WordType wordType;
        public int Level;
        public int KeyWord;
        public Word(WordType type,string Value,int level,int keyWord){
            Level    = level;
            wordType = type;
            this.Value = Value;
            KeyWord  = keyWord;
        }
        public Word(WordType type,string Value,int level){
            Level    = level;
            wordType = type;
            this.Value = Value;
            KeyWord  = 0;
        }
        public Word(string Value,int level){
            Level    = level;
            wordType = WordType.General;
            this.Value = Value;
            KeyWord  = 0;
        }
        /// <summary>
        /// Values start at 1, so a default Word, with every field zero, has a wordType that matches
        /// none of these names.
        /// </summary>
        public enum WordType {KeyWord =1,Operator =2,Condition =3,
            String=4,Variable=5,Comment=6,Psik=7,General=8,Number=9,Label=10}
    }
    /// <summary>
    /// A position in the program, given as a line index and a word index within that line, plus a
    /// Level.
    /// </summary>
    public struct Place {
        public int LineI,WordI;
        public int Level;
        public Place(int lineI,int wordI,int Level){
            LineI  = lineI;
            WordI = wordI;
            this.Level = Level;
        }
        /// <summary>
        /// Level is left out, and the numbers are formatted with CRunner.cul.
        /// </summary>
        public override string ToString(){
            return "LineI = " + LineI.ToString(CRunner.cul) + "\n\rWordI = " + WordI.ToString(CRunner.cul);
        }
    }
    /// <summary>
    /// What running code gives back: where it stopped, the result as text and as a number, and a
    /// Word.
    /// </summary>
    public struct RunReturn{
        public Place place;
        public string  vString;
        public double  vDouble;
        public Word word;
        public RunReturn(Place place,string vString,double vDouble,Word word){
            this.place = place;
            this.vString = vString;
            this.vDouble = vDouble;
            this.word = word;
        }
    }
    public struct MethodReturn{
        public Place place;
        public string  vString;
        public double  vDouble;
        public MethodReturn(Place place,string vString,double vDouble){
            this.place = place;
            this.vDouble = vDouble;
            this.vString = vString;
        }
        /// <summary>
        /// A result with no value, so callers that read vString get null and callers that read
        /// vDouble get 0.
        /// </summary>
        public MethodReturn(Place place){
            this.place = place;
            vDouble = 0;
            vString = null;
        }
        /// <summary>
        /// Used by keywords, whose results are text.
        /// </summary>
        public MethodReturn(Place place,string vString){
            this.place = place;
            vDouble = 0;
            this.vString = vString;
        }
    }
    /// <summary>
    /// One program line: its number in the source, its text (for error messages) and its words.
    /// </summary>
    public struct Line {
        public int number;
        public string text;
        public ArrayList words;
    }
    /// <summary>
    /// An operand slot of the formula engine: its value, the priority of the operator after it,
    /// and the slot it was merged into (0 while it holds its own value).
    /// </summary>
    public struct NUMtype {
        public double val;
        public int pri;
        public int owned;
    }
    /// <summary>
    /// A script error, already worded with its line by CRunner.ThrowError.
    /// </summary>
    public class CException :Exception {
        public CException(string message):base(message){}
    }
    /// <summary>
    /// Pairs the platform control object with the CControls handler that serves its script
    /// properties.
    /// </summary>
    public struct WrapControl{
        public object           control;
        public Controls.CControls  cControl;
        public WrapControl(object control,Controls.CControls cControl){
            this.control  = control;
            this.cControl = cControl;
        }
    }
    /// <summary>
    /// Passed by ref through Property and RunCode, so a callee that replaces either table changes
    /// it for the caller too.
    /// </summary>
    public struct Locals {
        public Hashtable Arrays;
        public Hashtable Reg;
        public Locals(Hashtable Arrays,Hashtable Reg){
            this.Arrays    = Arrays;
            this.Reg       = Reg;
        }
    }
    /// <summary>
    /// A constant's text together with the word kind it is read as.
    /// </summary>
    public struct Constant{
        public string  Value;
        public Word.WordType wordType;
        public Constant(string Value,Word.WordType wordType){
            this.Value    = Value;
            this.wordType = wordType;
        }
    }
    public class Sound {
        private string m_fileName;
        public Sound(string fileName) {
            m_fileName = fileName;
        }
        /// <summary>
        /// SND_FILENAME makes PlaySound treat the string as a file path, and SND_ASYNC returns
        /// before playback ends; the call's return value is ignored.
        /// </summary>
        public void Play() {
            WCE_PlaySound(m_fileName, IntPtr.Zero,
                (int)Flags.SND_FILENAME | (int)Flags.SND_ASYNC);
        }

        private enum Flags {
            SND_SYNC = 0x0000,  /* play synchronously (default) */
            SND_ASYNC = 0x0001,  /* play asynchronously */
            SND_NODEFAULT = 0x0002,  /* silence (!default) if sound not found */
            SND_MEMORY = 0x0004,  /* pszSound points to a memory file */
            SND_LOOP = 0x0008,  /* loop the sound until next sndPlaySound */
            SND_NOSTOP = 0x0010,  /* don't stop any currently playing sound */
            SND_NOWAIT = 0x00002000, /* don't wait if the driver is busy */
            SND_ALIAS = 0x00010000, /* name is a registry alias */
            SND_ALIAS_ID = 0x00110000, /* alias is a predefined ID */
            SND_FILENAME = 0x00020000, /* name is file name */
            SND_RESOURCE = 0x00040004  /* name is resource name or atom */
        }

        /// <summary>
        /// PlaySound from the Windows CE core library; SetLastError keeps its error code for
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("CoreDll.DLL", EntryPoint = "PlaySound", SetLastError = true)]
        private static extern int WCE_PlaySound(string szSound, IntPtr hMod, int flags);
    }
} 
namespace Dbasic.Controls {
    public class CSaveDialog :CControls {
        public CSaveDialog(CRunner CRunner):base(CRunner){}
        /// <summary>
        /// place starts at the dialog's name, and the first increment moves past it before nextWord
        /// reads the property name. When assigning, one more word is skipped before RunCode
        /// evaluates the value, and the place RunCode returns is the one handed back.
        /// </summary>
        protected override MethodReturn Property(string name, Place place, bool assign,ref Locals locals) {
            SaveFileDialog sdl = (SaveFileDialog)((WrapControl)CRunner.htControls[name]).control;
            place.WordI++;
            string property = CRunner.nextWord(true,ref place).Value;
            if(assign) {
                place.WordI++;
            }
            switch(property) {
                case "file":
                if(assign) {
                    RunReturn rr = CRunner.RunCode(place,true,true,ref locals);
                    place        = rr.place;
                    sdl.FileName = rr.vString;
                    return new MethodReturn(place);
                }
                else {
                    return new MethodReturn(place,sdl.FileName,0);
                }
                case "filter":
                if(assign) {
                    RunReturn rr  = CRunner.RunCode(place,true,true,ref locals);
                    place        = rr.place;
                    sdl.Filter = rr.vString;
                    return new MethodReturn(place);
                }
                else {
                    return new MethodReturn(place,sdl.Filter,0);
                }
                case "show":
                // Returns the DialogResult as integer text; for example, OK gives "1" and Cancel
                // gives "2".
                DialogResult dr = sdl.ShowDialog();
                return new MethodReturn(place,((int)dr).ToString(CRunner.cul),0);
            }
            // An unrecognised property gives no value, and the place is left at the property word.
            return new MethodReturn(place);
        }
        /// <summary>
        /// No run-time events are wired for this control.
        /// </summary>
        public override void AddRunTimeEvent(object sender, string name) {}
        /// <summary>
        /// Builds a dialog from the description s. Of the values parsed from it, only the name and
        /// the filter are applied. Hashtable.Add throws ArgumentException if that name is already
        /// registered.
        /// </summary>
        public void ShortAdd(string s){
            EnhancedControls.CEnhancedSaveDialog        esd = new EnhancedControls.CEnhancedSaveDialog();
            int x, y;
            string name,value,filter;
            CBuildDesigner.SaveDialogGetProperties(s, out value, out name, out x, out y, out filter);
            // Keys are stored in lower case, so lookups in htControls must use lower-case names.
            esd.name                     = name.ToLower();
            esd.control.Filter           = filter;
            CRunner.htControls.Add(esd.name, new WrapControl(esd.control,this));
        }
    } 
}
namespace Dbasic.Other {
    /// <summary>
    /// An open file of the program, kept in CRunner.htStreams.
    /// </summary>
    public interface IStream {
        /// <summary>
        /// FileStream, StreamReader and StreamWriter already have a public Close, which fulfils
        /// this member, so any open file can be closed through IStream.
        /// </summary>
        void Close();
    }
    public class CStreamRandom :FileStream,IStream{
        /// <summary>
        /// Opens the path with the given mode and access for byte-level reading and writing at any
        /// position.
        /// </summary>
        public CStreamRandom(string path,FileMode fileMode,FileAccess fileAccess):base(path,fileMode,fileAccess){}
    }
    public class CStreamReader :StreamReader, IStream{
        public CStreamReader(string path,System.Text.Encoding encoding):base(path,encoding){}
    } 
    public class CStreamWriter :StreamWriter, IStream{
        /// <summary>
        /// With append true, text is added to the end of an existing file; with append false, the
        /// file is overwritten. A missing file is created either way.
        /// </summary>
        public CStreamWriter(string path,bool append, System.Text.Encoding encoding):base(path,append,encoding){}
    }
} 
