/*
 * Loads a compiled program from a binary stream into the CRunner, then later rebuilds its designer
 * controls from that same stream. OpenCompiled3 reads, in order, a numeric header, the label and
 * sub tables, and every line with its tokens. It then jumps over the designer block, remembering
 * where it starts, reads the goto table, the objects text and the library list, and starts the
 * program. BuildDesigner later seeks back to the remembered spot and reads control records one
 * after another, passing each to a control class's ShortAdd, which calls the matching static
 * GetProperties method here. All reading goes through one static BinaryReader, so OpenCompiled3
 * must run first and every GetProperties method must read its fields in exactly the order they lie
 * in the stream.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Text;

using Dbasic.Controls;

namespace Dbasic
{
    /// <summary>
    /// Keeps the designer block's position between the two loading phases; the reader is static so
    /// the static GetProperties helpers can reach it without an instance.
    /// </summary>
    public class CBuildDesigner
    {
        /// <summary>
        /// Shared by every instance and static helper: OpenCompiled3 sets it, the GetProperties
        /// helpers read from it while BuildDesigner runs, and BuildDesigner closes it. A second
        /// load replaces it for all callers.
        /// </summary>
        private static BinaryReader br;
        /// <summary>
        /// Stream offset just after the designer length field, where the first control record
        /// begins; BuildDesigner seeks back here.
        /// </summary>
        private long designPosition = 0;

        private CRunner CRunner;

        public CBuildDesigner(CRunner CRunner)
        {
            this.CRunner = CRunner;
        }

        #region Read methods

        /// <summary>
        /// Fills the runner's subs, labels, lines, goto table, objects text and library list from
        /// the stream, then calls StartProgram. Any exception, such as a repeated label or sub
        /// name, a token type outside the table or a truncated stream, is caught and shown in a
        /// message box, and StartProgram is then not reached.
        /// </summary>
        public void OpenCompiled3(Stream fs)
        {
            // Fresh tables on each call, so entries from a previously loaded program do not
            // remain.
            CRunner.htSubs = new Hashtable();
            CRunner.lines = new ArrayList();
            CRunner.htLabels = new Hashtable();
            CRunner.lines.Add(null); //no line here. just a place filler
            // Index 0 is filled with null here as well, so the first goto entry read later lands
            // at index 1.
            CRunner.alGotoWords = new ArrayList();
            CRunner.alGotoWords.Add(null);
            Place p;
            Word w;

            Cursor.Current = Cursors.WaitCursor;

            try
            {
                br = new BinaryReader(fs, Encoding.UTF8);
                int i;
                string s;
                // Maps the type number stored in the stream to a WordType: 1 gives KeyWord through
                // 10 gives Label, and 0 gives the enum's default. A stored number below 0 or above
                // 10 throws IndexOutOfRangeException and ends the load.
                Word.WordType[] WT ={
                                        default(Word.WordType),
                                        Word.WordType.KeyWord, Word.WordType.Operator, Word.WordType.Condition,
                                        Word.WordType.String, Word.WordType.Variable,
                                        Word.WordType.Comment, Word.WordType.Psik, Word.WordType.General,
                                        Word.WordType.Number, Word.WordType.Label
                                    };
                int totWord;

                // The leading string is parsed with the runner's culture and the result discarded;
                // a value that is not a number throws and aborts the load before anything else is
                // read.
                double.Parse(br.ReadString(), CRunner.cul);

                // Label table: a count, then for each entry a name and the line and word index it
                // points to.
                totWord = br.ReadInt32();
                for (i = 0; i < totWord; i++)
                {
                    s = br.ReadString();
                    // p is a value type filled field by field, so each Add stores its own boxed
                    // copy even though the same local is reused.
                    p.LineI = br.ReadInt32();
                    p.WordI = br.ReadInt32();
                    p.Level = 0;
                    // Hashtable.Add throws on a repeated name, which ends the whole load in the
                    // catch below.
                    CRunner.htLabels.Add(s, p);
                }

                // Sub table, laid out the same way as the label table.
                totWord = br.ReadInt32();
                for (i = 0; i < totWord; i++)
                {
                    s = br.ReadString();
                    p.LineI = br.ReadInt32();
                    p.WordI = br.ReadInt32();
                    p.Level = 0;
                    CRunner.htSubs.Add(s, p);
                }
                //------------------get all lines and words--------

                int wordCount;
                Line line;
                w = new Word();
                // Line count; each line is stored as its number, a word count, then that many
                // words. Lines are appended after the placeholder, so the first line read sits at
                // index 1.
                totWord = br.ReadInt32();
                for (i = 0; i < totWord; i++)
                {
                    line = new Line();
                    line.number = br.ReadInt32();
                    // Only tokens are stored in the stream, so the source text is left empty.
                    line.text = "";
                    wordCount = br.ReadInt32();
                    line.words = new ArrayList(wordCount);
                    for (int j = 0; j < wordCount; j++)
                    {
                        w.Level = 0;
                        // Each word starts with its type number, looked up in WT.
                        w.wordType = WT[br.ReadInt32()];
                        if (w.wordType == Word.WordType.KeyWord) //if it's a KeyWord, don't save it's value(speed&memory)
                        {
                            w.Value = "";
                            w.KeyWord = br.ReadInt32();
                            // Keyword codes of 5 or below are followed by one more int that
                            // becomes the word's Level; larger codes keep the Level of 0 set
                            // above.
                            if (w.KeyWord <= 5)
                            {
                                w.Level = br.ReadInt32();
                            }
                        }
                        else
                        {
                            // Every other word type stores its text as a string and gets KeyWord
                            // 0.
                            w.Value = br.ReadString();
                            // A stored value made of the four characters backslash, r, backslash,
                            // n is turned back into a real carriage return and line feed.
                            if (w.Value == "\\r\\n")
                                w.Value = "\r\n";
                            w.KeyWord = 0;
                        }
                        line.words.Add(w);
                    }
                    CRunner.lines.Add(line);
                }

                // The designer block is skipped now and read later by BuildDesigner. skipDesigner
                // is its length counted from the start of this 8-byte field: with the field at
                // offset P and skipDesigner 100, the position is P+8 after the read, and the seek
                // of 92 lands on P+100.
                long skipDesigner = br.ReadInt64();
                // Remembered so BuildDesigner can come back to the first control record.
                designPosition = br.BaseStream.Position;
                br.BaseStream.Seek(skipDesigner - 8, SeekOrigin.Current);

                // The goto table follows directly after the designer block.
                ReadAlGotoWords();

                // Next come the objects text and a count-prefixed list of library names.
                CRunner.objectsText = br.ReadString();
                int alAssemblyCount = br.ReadInt32();
                // The list belongs to this file only, so a runner that loads another program does
                // not load the previous program's libraries again.
                CRunner.alAssembly.Clear();
                for (int j = 0; j < alAssemblyCount; j++)
                {
                    CRunner.alAssembly.Add(br.ReadString());
                }
                byte addDesignToCode = br.ReadByte();
                // Runs only after every table above has been filled.
                CRunner.StartProgram();
            }
            catch (Exception ex)
            {
                // On failure the cursor is reset and the full exception text is shown; nothing is
                // rethrown, and the runner keeps whatever tables were filled before the error.
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Error loading file: \n\r" + ex.ToString(), "Basic4ppc", MessageBoxButtons.OK,
                                MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Reads goto records until the code 888, appending them to the runner's list. Code 1 adds
        /// a count followed by name and Place pairs, and code 3 adds a single Place. Any other code
        /// adds nothing and reads no payload, so the next int is taken as the next code.
        /// </summary>
        private void ReadAlGotoWords()
        {
            int cmd;
            int entryCount = 0;
            ArrayList alGotoWords = CRunner.alGotoWords;

            while ((cmd = br.ReadInt32()) != 888)
            {
                switch (cmd)
                {
                    case 1:
                        Place v;
                        entryCount = br.ReadInt32();
                        alGotoWords.Add(entryCount);
                        // The loop steps by two, so a count of 4 reads two name and place pairs,
                        // giving list entries 4, name, place, name, place; an odd count such as 3
                        // also reads two pairs.
                        for (int i = 0; i < entryCount; i += 2)
                        {
                            alGotoWords.Add(br.ReadString());
                            v = new Place(br.ReadInt32(), br.ReadInt32(), 0);
                            alGotoWords.Add(v);
                        }
                        break;
                    case 3:
                        v = new Place(br.ReadInt32(), br.ReadInt32(), 0);
                        alGotoWords.Add(v);
                        break;
                }
            }
        }

        /// <summary>
        /// Must run after OpenCompiled3 while the same stream is still open. Seeks back to the
        /// designer block and reads one int type code per control until 999. Each code creates that
        /// control through its class's ShortAdd, which reads the control's own fields from the
        /// shared reader, so the next int read here is the following record's code.
        /// </summary>
        public void BuildDesigner()
        {
            br.BaseStream.Seek(designPosition, SeekOrigin.Begin);
            int tp;

            while ((tp = br.ReadInt32()) != 999)
            {
                switch (tp)
                {
                    case 1:
                        CRunner.Cform.ShortAdd("");
                        break;
                    case 2:
                        CRunner.CPanel.ShortAdd("");
                        break;
                    case 3:
                        CRunner.CMenu.ShortAdd("");
                        break;
                    case 4:
                        CRunner.Cbutton.ShortAdd("");
                        break;
                    case 5:
                        CRunner.CtextBox.ShortAdd("");
                        break;
                    case 6:
                        CRunner.CCombo.ShortAdd("");
                        break;
                    case 7:
                        CRunner.CListBox.ShortAdd("");
                        break;
                    case 8:
                        CRunner.CRadioBtn.ShortAdd("");
                        break;
                    case 9:
                        CRunner.CCheckBox.ShortAdd("");
                        break;
                    case 10:
                        CRunner.CImage.ShortAdd("");
                        break;
                    case 11:
                        CRunner.CLabel.ShortAdd("");
                        break;
                    case 12:
                        CRunner.CTimer.ShortAdd("");
                        break;
                    case 13:
                        CRunner.COpenDialog.ShortAdd("");
                        break;
                    case 14:
                        CRunner.CSaveDialog.ShortAdd("");
                        break;
                    case 15:
                        CRunner.CDateTime.ShortAdd("");
                        break;
                    case 16:
                        CRunner.CNumUpDown.ShortAdd("");
                        break;
                    case 17:
                        CRunner.CImageList.ShortAdd("");
                        break;
                    case 18:
                        CRunner.CArrayList.ShortAdd("");
                        break;
                    case 19:
                        CRunner.CImageButton.ShortAdd("");
                        break;
                    case 20:
                        CRunner.CTable.ShortAdd("");
                        break;
                    // An unknown code means the records and the stream are out of step; the
                    // exception is not caught here and reaches the caller with the reader still
                    // open.
                    default:
                        throw new Exception("Error reading file.");
                }
            }
            // Closes the reader and its stream; after this no GetProperties helper can read until
            // another load.
            br.Close();
        }

        #endregion

        #region Get properties of controls

        /// <summary>
        /// Each GetProperties helper reads one control record from the shared reader at its current
        /// position, in the exact order of its out parameters. An array list record is two strings,
        /// form name and name, followed by four ints.
        /// </summary>
        public static void ArrayListGetProperties(string s, out string FrmName, out string Name, out int Left,
                                                  out int Top,
                                                  out int Width, out int Height)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Width = br.ReadInt32();
            Height = br.ReadInt32();
        }

        /// <summary>
        /// Button record: after the four position ints come the text, back and fore colors stored
        /// as 32-bit ARGB ints, the enabled and visible flags, and the font size as a float.
        /// </summary>
        public static void ButtonGetProperties(string s, out string FrmName, out string Name, out int Left, out int Top,
                                               out int Width,
                                               out int Height, out string Text, out Color BackColor, out Color ForeColor,
                                               out bool myEnabled, out bool myVisible, out float FontSize)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Width = br.ReadInt32();
            Height = br.ReadInt32();
            Text = br.ReadString();
            BackColor = Color.FromArgb(br.ReadInt32());
            ForeColor = Color.FromArgb(br.ReadInt32());
            myEnabled = br.ReadBoolean();
            myVisible = br.ReadBoolean();
            FontSize = br.ReadSingle();
        }

        /// <summary>
        /// Check box record: the button layout with a checked flag between visible and font size.
        /// </summary>
        public static void CheckBoxGetProperties(string s, out string FrmName, out string Name, out int Left, out int Top,
                                                 out int Width, out int Height, out string Text, out Color BackColor,
                                                 out Color ForeColor,
                                                 out bool myEnabled, out bool myVisible, out bool myChecked,
                                                 out float FontSize)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Width = br.ReadInt32();
            Height = br.ReadInt32();
            Text = br.ReadString();
            BackColor = Color.FromArgb(br.ReadInt32());
            ForeColor = Color.FromArgb(br.ReadInt32());
            myEnabled = br.ReadBoolean();
            myVisible = br.ReadBoolean();
            myChecked = br.ReadBoolean();
            FontSize = br.ReadSingle();
        }

        /// <summary>
        /// Combo record: the button layout with an item list before the font size, stored as an int
        /// count and then that many strings; a count of 0 gives an empty array.
        /// </summary>
        public static void ComboGetProperties(string s, out string FrmName, out string Name, out int Left, out int Top,
                                              out int Width, out int Height, out string Text, out Color BackColor,
                                              out Color ForeColor,
                                              out bool myEnabled, out bool myVisible, out string[] items,
                                              out float FontSize)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Width = br.ReadInt32();
            Height = br.ReadInt32();
            Text = br.ReadString();
            BackColor = Color.FromArgb(br.ReadInt32());
            ForeColor = Color.FromArgb(br.ReadInt32());
            myEnabled = br.ReadBoolean();
            myVisible = br.ReadBoolean();
            int itemsLength = br.ReadInt32();
            items = new string[itemsLength];
            for (int i = 0; i < itemsLength; i++)
            {
                items[i] = br.ReadString();
            }
            FontSize = br.ReadSingle();
        }

        /// <summary>
        /// Date time record: same field order as a button.
        /// </summary>
        public static void DateTimeGetProperties(string s, out string FrmName, out string Name, out int Left,
                                                 out int Top,
                                                 out int Width, out int Height, out string Text, out Color BackColor,
                                                 out Color ForeColor, out bool myEnabled, out bool myVisible,
                                                 out float FontSize)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Width = br.ReadInt32();
            Height = br.ReadInt32();
            Text = br.ReadString();
            BackColor = Color.FromArgb(br.ReadInt32());
            ForeColor = Color.FromArgb(br.ReadInt32());
            myEnabled = br.ReadBoolean();
            myVisible = br.ReadBoolean();
            FontSize = br.ReadSingle();
        }

        /// <summary>
        /// Form record: no owning form and no position, only name, title text, picture file name
        /// and back color.
        /// </summary>
        public static void FormGetProperties(string s, out string Name, out string Text, out string PicFile,
                                             out Color BackColor)
        {
            Name = br.ReadString();
            Text = br.ReadString();
            PicFile = br.ReadString();
            BackColor = Color.FromArgb(br.ReadInt32());
        }

        /// <summary>
        /// Image record: after the position come the image mode and picture file as strings, the
        /// back color, then the two flags; it has no text, fore color or font size.
        /// </summary>
        public static void ImageGetProperties(string s, out string FrmName, out string Name, out int Left, out int Top,
                                              out int Width, out int Height, out string imageMode, out string picFile,
                                              out Color BackColor, out bool myEnabled, out bool myVisible)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Width = br.ReadInt32();
            Height = br.ReadInt32();
            imageMode = br.ReadString();
            picFile = br.ReadString();
            BackColor = Color.FromArgb(br.ReadInt32());
            myEnabled = br.ReadBoolean();
            myVisible = br.ReadBoolean();
        }

        /// <summary>
        /// Image button record: text and both colors, then image mode, picture file and a
        /// transparency flag, ahead of the enabled and visible flags and the font size.
        /// </summary>
        public static void ImageButtonGetProperties(string s, out string FrmName, out string Name, out int Left,
                                                    out int Top,
                                                    out int Width, out int Height, out string Text, out Color BackColor,
                                                    out Color ForeColor,
                                                    out string ImageMode, out string picFile, out bool transparent,
                                                    out bool myEnabled,
                                                    out bool myVisible, out float FontSize)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Width = br.ReadInt32();
            Height = br.ReadInt32();
            Text = br.ReadString();
            BackColor = Color.FromArgb(br.ReadInt32());
            ForeColor = Color.FromArgb(br.ReadInt32());
            ImageMode = br.ReadString();
            picFile = br.ReadString();
            transparent = br.ReadBoolean();
            myEnabled = br.ReadBoolean();
            myVisible = br.ReadBoolean();
            FontSize = br.ReadSingle();
        }

        /// <summary>
        /// Image list record: same layout as the array list, two strings and four ints.
        /// </summary>
        public static void ImageListGetProperties(string s, out string FrmName, out string Name, out int Left,
                                                  out int Top,
                                                  out int Width, out int Height)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Width = br.ReadInt32();
            Height = br.ReadInt32();
        }

        /// <summary>
        /// Label record: same field order as a button.
        /// </summary>
        public static void LabelGetProperties(string s, out string FrmName, out string Name, out int Left, out int Top,
                                              out int Width,
                                              out int Height, out string Text, out Color BackColor, out Color ForeColor,
                                              out bool myEnabled, out bool myVisible, out float FontSize)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Width = br.ReadInt32();
            Height = br.ReadInt32();
            Text = br.ReadString();
            BackColor = Color.FromArgb(br.ReadInt32());
            ForeColor = Color.FromArgb(br.ReadInt32());
            myEnabled = br.ReadBoolean();
            myVisible = br.ReadBoolean();
            FontSize = br.ReadSingle();
        }

        /// <summary>
        /// List box record: same layout as the combo, with the item count and strings before the
        /// font size.
        /// </summary>
        public static void ListBoxGetProperties(string s, out string FrmName, out string Name, out int Left, out int Top,
                                                out int Width, out int Height, out string Text, out Color BackColor,
                                                out Color ForeColor, out bool myEnabled, out bool myVisible,
                                                out string[] items, out float FontSize)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Width = br.ReadInt32();
            Height = br.ReadInt32();
            Text = br.ReadString();
            BackColor = Color.FromArgb(br.ReadInt32());
            ForeColor = Color.FromArgb(br.ReadInt32());
            myEnabled = br.ReadBoolean();
            myVisible = br.ReadBoolean();
            int itemsLength = br.ReadInt32();
            items = new string[itemsLength];
            for (int i = 0; i < itemsLength; i++)
            {
                items[i] = br.ReadString();
            }
            FontSize = br.ReadSingle();
        }

        /// <summary>
        /// Menu record: a parent name in place of a form name, then name, text and the enabled and
        /// checked flags; no position or size.
        /// </summary>
        public static void MenuGetProperties(string s, out string parent, out string Name, out string Text,
                                             out bool myEnabled,
                                             out bool myChecked)
        {
            parent = br.ReadString();
            Name = br.ReadString();
            Text = br.ReadString();
            myEnabled = br.ReadBoolean();
            myChecked = br.ReadBoolean();
        }

        /// <summary>
        /// Numeric up-down record: after the width come the value and the maximum, and no height is
        /// stored.
        /// </summary>
        public static void NumUpDownGetProperties(string s, out string FrmName, out string Name, out int Left,
                                                  out int Top,
                                                  out int Width, out int Value, out int Maximum, out Color BackColor,
                                                  out bool myEnabled, out bool myVisible)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Width = br.ReadInt32();
            Value = br.ReadInt32();
            Maximum = br.ReadInt32();
            BackColor = Color.FromArgb(br.ReadInt32());
            myEnabled = br.ReadBoolean();
            myVisible = br.ReadBoolean();
        }

        /// <summary>
        /// Open dialog record: form name, name, left and top, then the filter string.
        /// </summary>
        public static void OpenDialogGetProperties(string s, out string FrmName, out string Name, out int Left,
                                                   out int Top,
                                                   out string Filter)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Filter = br.ReadString();
        }

        /// <summary>
        /// Panel record: position and size, back color and the two flags; no text, fore color or
        /// font.
        /// </summary>
        public static void PanelGetProperties(string s, out string FrmName, out string Name, out int Left, out int Top,
                                              out int Width,
                                              out int Height, out Color BackColor, out bool myEnabled, out bool myVisible)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Width = br.ReadInt32();
            Height = br.ReadInt32();
            BackColor = Color.FromArgb(br.ReadInt32());
            myEnabled = br.ReadBoolean();
            myVisible = br.ReadBoolean();
        }

        /// <summary>
        /// Radio button record: same layout as the check box.
        /// </summary>
        public static void RadioBtnGetProperties(string s, out string FrmName, out string Name, out int Left,
                                                 out int Top,
                                                 out int Width, out int Height, out string Text, out Color BackColor,
                                                 out Color ForeColor,
                                                 out bool myEnabled, out bool myVisible, out bool myChecked,
                                                 out float FontSize)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Width = br.ReadInt32();
            Height = br.ReadInt32();
            Text = br.ReadString();
            BackColor = Color.FromArgb(br.ReadInt32());
            ForeColor = Color.FromArgb(br.ReadInt32());
            myEnabled = br.ReadBoolean();
            myVisible = br.ReadBoolean();
            myChecked = br.ReadBoolean();
            FontSize = br.ReadSingle();
        }

        /// <summary>
        /// Save dialog record: same layout as the open dialog.
        /// </summary>
        public static void SaveDialogGetProperties(string s, out string FrmName, out string Name, out int Left,
                                                   out int Top,
                                                   out string Filter)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Filter = br.ReadString();
        }

        /// <summary>
        /// Text box record: the button layout with a multiline flag between visible and font size.
        /// </summary>
        public static void TextBoxGetProperties(string s, out string FrmName, out string Name, out int Left, out int Top,
                                                out int Width, out int Height, out string Text, out Color BackColor,
                                                out Color ForeColor,
                                                out bool myEnabled, out bool myVisible, out bool MultiLine,
                                                out float FontSize)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Width = br.ReadInt32();
            Height = br.ReadInt32();
            Text = br.ReadString();
            BackColor = Color.FromArgb(br.ReadInt32());
            ForeColor = Color.FromArgb(br.ReadInt32());
            myEnabled = br.ReadBoolean();
            myVisible = br.ReadBoolean();
            MultiLine = br.ReadBoolean();
            FontSize = br.ReadSingle();
        }


        /// <summary>
        /// Table record: same field order as a button.
        /// </summary>
        public static void TableGetProperties(string s, out string FrmName, out string Name, out int Left, out int Top,
                                              out int Width, out int Height, out string Text, out Color BackColor,
                                              out Color ForeColor,
                                              out bool myEnabled, out bool myVisible, out float FontSize)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Width = br.ReadInt32();
            Height = br.ReadInt32();
            Text = br.ReadString();
            BackColor = Color.FromArgb(br.ReadInt32());
            ForeColor = Color.FromArgb(br.ReadInt32());
            myEnabled = br.ReadBoolean();
            myVisible = br.ReadBoolean();
            FontSize = br.ReadSingle();
        }

        /// <summary>
        /// Timer record: form name, name, left and top, then the interval read as a string rather
        /// than a number.
        /// </summary>
        public static void TimerGetProperties(string s, out string FrmName, out string Name, out int Left, out int Top,
                                              out string Interval)
        {
            FrmName = br.ReadString();
            Name = br.ReadString();
            Left = br.ReadInt32();
            Top = br.ReadInt32();
            Interval = br.ReadString();
        }

        #endregion
    }
}
