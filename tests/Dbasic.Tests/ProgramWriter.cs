/*
 * Compile walks the source once: designer lines go to Record, code lines go through Tokenize into
 * typed words, and Structure links each block keyword to a jump-table entry. After the pass,
 * entries get their indexes, which are copied back into the keyword words, and the output is laid
 * out as header, label and sub tables, lines, design block, jump entries, objects and assemblies.
 * The CRunner is used only for its keyword table, whose indexes become keyword codes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Dbasic.Tests
{
	/// <summary>
	/// Writes the compiled program file that CBuildDesigner.OpenCompiled3 reads, from a small
	/// BASIC-like text (../shared/FORMAT.md). Blank, comment and "@" lines are dropped, and each
	/// code line keeps its source line number, which ThrowError reports. Designer records are "@kind
	/// key=value ...", in file order, parents first; "@object name,class" and "@assembly file.dll"
	/// fill the last blocks.
	/// </summary>
	public static class ProgramWriter
	{
		/// <summary>
		/// One compiled word: T is its type code, V its text, K the keyword index for KEYWORD
		/// words, and L the jump-table index that Compile assigns to block-opening keywords.
		/// </summary>
		class W { public int T; public string V = ""; public int K, L; public W(int t, string v) { T = t; V = v; } }
		/// <summary>
		/// A jump entry for one block keyword: Cmd 1 (If/Select) keeps Pairs of branch word, line
		/// and word position; Cmd 3 (Do/For) keeps Place, the line of its closing Next or Loop.
		/// </summary>
		class Entry { public int Cmd, Index; public W Word; public List<Tuple<string, int, int>> Pairs = new List<Tuple<string, int, int>>(); public int[] Place; }

		const int KEYWORD = 1, OPERATOR = 2, STRING = 4, VARIABLE = 5, GENERAL = 8, NUMBER = 9, LABEL = 10;
		static readonly string[] Operators = { "+", "-", "*", "/", "^", "(", ")", "&", "mod" };
		static readonly string[] Generals = { ",", "=", "<", ">", "<>", "<=", ">=", ".", "and", "or", "then", "else", "to",
			"step", "next", "loop", "case", "as", "sub", "end sub", "end if", "else if", "end select" };
		static readonly string[] Pairs = { "end sub", "end if", "else if", "end select", "do while", "do until" };
		static readonly string[] Colours = { "Red", "Blue", "Yellow", "Green", "Purple", "Black", "Brown", "White",
			"Pink", "Gray", "Beige", "Cyan", "Orange", "Silver", "Gold" };
		/// <summary>
		/// Anchored at the current position by \G: group 1 is a quoted string with no escape for an
		/// inner quote, 2 a number, 3 a name, 4 an operator or punctuation, and 5 an apostrophe
		/// that starts a comment.
		/// </summary>
		static readonly Regex Token = new Regex("\\G\\s*(?:\"([^\"]*)\"|(\\d+(?:\\.\\d+)?|\\.\\d+)|([A-Za-z_]\\w*)|(<>|<=|>=|[-+*/^()&,=<>.])|('))");

		const string Box = "parent:s name:s left:i top:i width:i height:i ";
		const string Txt = "text:s back:c fore:c enabled:b visible:b ";
		const string Dialog = "parent:s name:s left:i top:i filter:s";
		/// <summary>
		/// Each kind maps to its numeric id and its fields in written order as name:type; s is a
		/// string, i and c an int, b a bool, f a float, and a a '|'-separated list.
		/// </summary>
		static readonly Dictionary<string, string> Records = new Dictionary<string, string>
		{
			{ "form", "1 name:s text:s pic:s back:c" },
			{ "panel", "2 " + Box + "back:c enabled:b visible:b" },
			{ "menu", "3 parent:s name:s text:s enabled:b checked:b" },
			{ "button", "4 " + Box + Txt + "fontsize:f" },
			{ "textbox", "5 " + Box + Txt + "multiline:b fontsize:f" },
			{ "combo", "6 " + Box + Txt + "items:a fontsize:f" },
			{ "listbox", "7 " + Box + Txt + "items:a fontsize:f" },
			{ "radiobtn", "8 " + Box + Txt + "checked:b fontsize:f" },
			{ "checkbox", "9 " + Box + Txt + "checked:b fontsize:f" },
			{ "image", "10 " + Box + "mode:s pic:s back:c enabled:b visible:b" },
			{ "label", "11 " + Box + Txt + "fontsize:f" },
			{ "timer", "12 parent:s name:s left:i top:i interval:s" },
			{ "opendialog", "13 " + Dialog },
			{ "savedialog", "14 " + Dialog },
			{ "datetime", "15 " + Box + Txt + "fontsize:f" },
			{ "numupdown", "16 parent:s name:s left:i top:i width:i value:i maximum:i back:c enabled:b visible:b" },
			{ "imagelist", "17 " + Box.Trim() },
			{ "arraylist", "18 " + Box.Trim() },
			{ "imagebutton", "19 " + Box + "text:s back:c fore:c mode:s pic:s transparent:b enabled:b visible:b fontsize:f" },
			{ "table", "20 " + Box + Txt + "fontsize:f" },
		};
		/// <summary>
		/// Fields missing from a record take these values; any other missing field is written as an
		/// empty string.
		/// </summary>
		static readonly Dictionary<string, string> Defaults = new Dictionary<string, string>
		{
			{ "left", "0" }, { "top", "0" }, { "width", "100" }, { "height", "25" }, { "back", "-1" },
			{ "fore", "-16777216" }, { "enabled", "1" }, { "visible", "1" }, { "fontsize", "9" },
			{ "interval", "1000" }, { "maximum", "100" }, { "value", "0" },
		};

		/// <summary>
		/// Keyword names from the runner's own table: the class name without Ckw, lowercased.
		/// </summary>
		static Dictionary<string, int> KeyWords(CRunner runner)
		{
			var table = new Dictionary<string, int>();
			for (int i = 1; i < runner.keyWords.Length; i++)
				if (runner.keyWords[i] != null)
					table[runner.keyWords[i].GetType().Name.Substring(3).ToLower()] = i;
			// The two-word loop heads replace the single words at fixed indexes 3 and 4, the
			// values Structure treats as Do.
			table.Remove("while"); table.Remove("until");
			table["do while"] = 3; table["do until"] = 4;
			return table;
		}

		public static byte[] Compile(string source, CRunner runner)
		{
			var kw = KeyWords(runner);
			var lines = new List<Tuple<int, List<W>>>();
			var labels = new Dictionary<string, int[]>();
			var subs = new Dictionary<string, int[]>();
			var entries = new List<Entry>();
			var stack = new List<Tuple<string, Entry>>();
			var design = new MemoryStream();
			var dw = new BinaryWriter(design, Encoding.UTF8);
			string objects = "";
			var assemblies = new List<string>();
			int number = 0;
			// number counts every source line, including @, blank and comment lines, so reported
			// line numbers match the source text.
			foreach (string src in source.Replace("\r", "").Split('\n'))
			{
				number++;
				string s = src.Trim();
				if (s.StartsWith("@"))
				{
					string head = s.Substring(1).Split(' ')[0].ToLower(), rest = s.Substring(1 + head.Length).Trim();
					if (head == "object") objects += rest.ToLower() + "\r\n";
					else if (head == "assembly") assemblies.Add(rest);
					else Record(dw, s.Substring(1));
					continue;
				}
				var label = Regex.Match(s, "^([A-Za-z_]\\w*)\\s*:$");
				List<W> words = label.Success ? new List<W> { new W(LABEL, label.Groups[1].Value.ToLower()) } : Tokenize(s, kw);
				if (words.Count == 0) continue;
				// li is the 1-based position among kept lines; the label, sub and jump tables
				// refer to lines by it.
				int li = lines.Count + 1;
				W first = words[0];
				if (first.T == GENERAL && first.V == "sub")
				{
					if (words.Count == 4 && words[2].V == "(" && words[3].V == ")") words.RemoveRange(2, 2);
					subs[words[1].V] = new[] { li, 1 };
				}
				else if (first.T == LABEL) labels[first.V] = new[] { li, 0 };
				Structure(words, li, entries, stack);
				lines.Add(Tuple.Create(number, words));
			}
			// An If or Select takes 1 + 2 slots per pair, others 1: a block If with Else and End
			// If has 2 pairs and takes 5 slots, so the next entry starts 5 later.
			int index = 1;
			foreach (Entry e in entries)
			{
				e.Index = index;
				index += e.Cmd == 1 ? 1 + 2 * e.Pairs.Count : 1;
				e.Word.L = e.Index;
			}

			var ms = new MemoryStream();
			var w = new BinaryWriter(ms, Encoding.UTF8);
			w.Write("4.00");
			// Labels first, then subs, each as a count followed by name, line and a second value
			// that is 0 for labels and 1 for subs.
			foreach (var table in new[] { labels, subs })
			{
				w.Write(table.Count);
				foreach (var p in table) { w.Write(p.Key); w.Write(p.Value[0]); w.Write(p.Value[1]); }
			}
			w.Write(lines.Count);
			foreach (var line in lines)
			{
				w.Write(line.Item1);
				w.Write(line.Item2.Count);
				foreach (W word in line.Item2)
				{
					w.Write(word.T);
					// Only block keywords (1 to 5) carry their jump-table index after the keyword
					// index.
					if (word.T == KEYWORD)
					{
						w.Write(word.K);
						if (word.K <= 5) w.Write(word.L);
					}
					else w.Write(word.V == "\r\n" ? "\\r\\n" : word.V);
				}
			}
			dw.Write(999);
			w.Write(design.Length + 8);
			w.Write(design.ToArray());
			// Jump entries follow in index order; If/Select write their pair count doubled and
			// then each pair, Do/For write their Place.
			foreach (Entry e in entries)
			{
				w.Write(e.Cmd);
				if (e.Cmd == 1)
				{
					w.Write(2 * e.Pairs.Count);
					foreach (var p in e.Pairs) { w.Write(p.Item1); w.Write(p.Item2); w.Write(p.Item3); }
				}
				else { w.Write(e.Place[0]); w.Write(e.Place[1]); }
			}
			w.Write(888);
			w.Write(objects);
			w.Write(assemblies.Count);
			foreach (string a in assemblies) w.Write(a);
			w.Write((byte)0);
			return ms.ToArray();
		}

		static List<W> Tokenize(string line, Dictionary<string, int> kw)
		{
			var raw = new List<W>();
			int pos = 0;
			while (pos < line.Length)
			{
				Match m = Token.Match(line, pos);
				// An apostrophe discards the rest of the line as a comment.
				if (!m.Success || m.Groups[5].Success) break;
				pos += m.Length;
				if (m.Groups[1].Success) raw.Add(new W(STRING, m.Groups[1].Value));
				else if (m.Groups[2].Success) raw.Add(new W(NUMBER, m.Groups[2].Value));
				else raw.Add(new W(0, (m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value).ToLower()));
			}
			var words = new List<W>();
			for (int i = 0; i < raw.Count; i++)
			{
				W r = raw[i];
				if (r.T != 0) { words.Add(r); continue; }
				string v = r.V;
				// Two unclassified words that form an entry of Pairs, such as "end" "if", merge
				// into one word.
				if (i + 1 < raw.Count && raw[i + 1].T == 0 && Pairs.Contains(v + " " + raw[i + 1].V))
					v += " " + raw[++i].V;
				// A name made of c and a colour, such as "cred", becomes the colour's ARGB value
				// as a NUMBER.
				string colour = Colours.FirstOrDefault(c => "c" + c.ToLower() == v);
				// The order settles overlaps: operators (including mod) before generals, then
				// keywords; true and false become strings, anything else a variable.
				if (Operators.Contains(v)) words.Add(new W(OPERATOR, v));
				else if (Generals.Contains(v)) words.Add(new W(GENERAL, v));
				else if (kw.ContainsKey(v)) words.Add(new W(KEYWORD, "") { K = kw[v] });
				else if (v == "true" || v == "false") words.Add(new W(STRING, v));
				else if (colour != null) words.Add(new W(NUMBER, Color.FromName(colour).ToArgb().ToString()));
				else words.Add(new W(VARIABLE, v));
			}
			return words;
		}

		/// <summary>
		/// Opens and closes If/Select/For/Do blocks and fills their jump-table entries.
		/// </summary>
		static void Structure(List<W> words, int li, List<Entry> entries, List<Tuple<string, Entry>> stack)
		{
			W first = words[0];
			// Keywords 1 (If) and 2 (Select) get Cmd 1; 3 and 4 (Do) and 5 (For) get Cmd 3.
			if (first.T == KEYWORD && first.K <= 5)
			{
				var e = new Entry { Cmd = first.K <= 2 ? 1 : 3, Word = first };
				entries.Add(e);
				string kind = new[] { "", "if", "select", "do", "do", "for" }[first.K];
				int then = words.FindIndex(x => x.T == GENERAL && x.V == "then");
				// A one-line If has words after Then, so it is never pushed; only its Else
				// position, if any, is stored as a pair.
				if (kind == "if" && then < words.Count - 1)
				{
					int els = words.FindIndex(then, x => x.T == GENERAL && x.V == "else");
					if (els > 0) e.Pairs.Add(Tuple.Create("else", li, els));
				}
				else stack.Add(Tuple.Create(kind, e));
				return;
			}
			if (first.T != GENERAL || stack.Count == 0) return;
			var top = stack[stack.Count - 1];
			string v = first.V;
			// Next or Loop closes whatever block is on top, of any kind, and records its line.
			if (v == "next" || v == "loop")
			{
				top.Item2.Place = new[] { li, 0 };
				stack.RemoveAt(stack.Count - 1);
			}
			else if (v == "else if" || v == "else" || v == "end if" || v == "case" || v == "end select")
			{
				// Branch words add a pair with position 0 to the open block; End If and End Select
				// also close it.
				top.Item2.Pairs.Add(Tuple.Create(v, li, 0));
				if (v.StartsWith("end")) stack.RemoveAt(stack.Count - 1);
			}
		}

		static void Record(BinaryWriter w, string line)
		{
			var given = new Dictionary<string, string>();
			// A quoted value may hold spaces; an unquoted one runs to the next whitespace.
			var parts = Regex.Matches(line, "(\\w+)=(?:\"([^\"]*)\"|(\\S*))");
			string kind = line.Split(' ')[0].ToLower();
			foreach (Match m in parts)
				given[m.Groups[1].Value.ToLower()] = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
			string[] fields = Records[kind].Split(' ');
			w.Write(int.Parse(fields[0]));
			foreach (string f in fields.Skip(1))
			{
				string key = f.Split(':')[0], t = f.Split(':')[1], v;
				if (!given.TryGetValue(key, out v) && !Defaults.TryGetValue(key, out v)) v = "";
				// Lowercased to match the lowercased names that Tokenize writes for code.
				if (key == "name" || key == "parent") v = v.ToLower();
				switch (t)
				{
					case "s": w.Write(v); break;
					// Parsed as long and cast, so an unsigned value such as 4278190335 wraps to
					// the int -16776961.
					case "i": case "c": w.Write((int)long.Parse(v)); break;
					// Only "1" or "true" in any case counts as true.
					case "b": w.Write(v == "1" || v.ToLower() == "true"); break;
					case "f": w.Write(float.Parse(v, CRunner.cul)); break;
					case "a":
						// An empty value writes a zero-length list, not one empty item.
						string[] items = v.Length > 0 ? v.Split('|') : new string[0];
						w.Write(items.Length);
						foreach (string item in items) w.Write(item);
						break;
				}
			}
		}
	}
}
