/*
 * Exercises buttons, labels, panels, text boxes, check boxes, combos, list boxes, number boxes,
 * menus, save dialogs and array lists. Each test builds its script from a shared prefix through
 * Load, and TestProgram.Load runs App_Start. The test then reads globals and raises protected
 * event methods by reflection to check that event subs see the right Sender and arguments.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Xunit;

namespace Dbasic.Tests
{
	public class ControlTests
	{
		// A form with a panel, a global r that event subs append to, and the given records and code;
		// ` stands for ".
		static TestProgram Load(string records, string code)
		{
			// The form and panel records come first, so records can name form1 and pnl as parents.
			// Sub Globals follows the given records and declares r and a for every test.
			// Backquotes are swapped for quotes only after the whole text is joined, so both
			// records and code may use them.
			return TestProgram.Load(("@form name=form1 text=`A` pic=`` back=-1\n"
				+ "@panel parent=form1 name=pnl left=0 top=100 width=200 height=100\n" + records
				+ "Sub Globals\nr = ``\na = ``\nEnd Sub\n" + code).Replace('`', '"'));
		}

		/// <summary>
		/// The exact argument type is passed to GetMethod so that overloads such as
		/// OnKeyPress(KeyPressEventArgs) are picked by the runtime type of e.
		/// </summary>
		static void Raise(object control, string method, EventArgs e)
		{
			control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null,
				new[] { e.GetType() }, null).Invoke(control, new object[] { e });
		}

		[Fact]
		public void ButtonLabelAndPanelFromRecordsAndAddKeywordsRunTheirClickSubs()
		{
			using (var p = Load("@button parent=pnl name=Btn1 left=3 text=`Go`\n@label parent=form1 name=lbl1 text=`L`\n",
				"Sub App_Start\nAddPanel(form1, `P2`, 1, 2, 90, 80)\nAddButton(p2, `b2`, 4, 5, 30, 20, `B`)\n"
				+ "AddLabel(p2, `l2`, 6, 7, 30, 20, `T`)\n"
				+ "a = btn1.Text & btn1.Left & lbl1.Text & p2.Width & b2.Text & b2.Top & l2.Text & l2.Name\nEnd Sub\n"
				+ "Sub btn1_Click\nr = r & Sender\nEnd Sub\nSub b2_Click\nr = r & Sender\nEnd Sub\n"
				+ "Sub lbl1_Click\nr = r & Sender\nEnd Sub\nSub pnl_Click\nr = r & Sender\nEnd Sub\n"))
			{
				// Names match regardless of case: btn1 reads Btn1, and p2 reads the panel added as
				// P2 with width 90. l2.Name gives the lowercase l2 that was passed.
				Assert.Equal("Go3L90B5Tl2", p.Global("a"));
				Assert.Same(p.Control("pnl"), ((Control)p.Control("btn1")).Parent);
				Assert.Same(p.Control("p2"), ((Control)p.Control("l2")).Parent);
				foreach (string c in new[] { "btn1", "b2", "lbl1", "pnl", "l2" })
					Raise(p.Control(c), "OnClick", EventArgs.Empty);
				// l2 has no click sub, so its click adds nothing. The other controls append their
				// sender names in the order they were raised.
				Assert.Equal("btn1b2lbl1pnl", p.Global("r"));
			}
		}

		[Fact]
		public void TextBoxKeepsMultilineSelectionAndSendsTheKeyToItsKeypressSub()
		{
			using (var p = Load("@textbox parent=pnl name=txt1 text=`hello` multiline=1\n",
				"Sub App_Start\nAddTextBox(form1, `t2`, 1, 2, 90, 20, `world`)\ntxt1.SelectionStart = 1\n"
				+ "txt1.SelectionLength = 3\na = txt1.SelectionStart & txt1.SelectionLength & t2.Text\nEnd Sub\n"
				+ "Sub txt1_KeyPress(key)\nr = key & Sender\nEnd Sub\n"))
			{
				// SelectionStart 1 and SelectionLength 3 read back as 13.
				Assert.Equal("13world", p.Global("a"));
				Assert.True(((TextBox)p.Control("txt1")).Multiline);
				Assert.False(((TextBox)p.Control("t2")).Multiline);
				Raise(p.Control("txt1"), "OnKeyPress", new KeyPressEventArgs('q'));
				// The typed character arrives as the sub's argument, and Sender gives the control
				// name after it.
				Assert.Equal("qtxt1", p.Global("r"));
			}
		}

		[Fact]
		public void CheckBoxIsCheckedByDefaultAndClicksOnlyOnAnActiveForm()
		{
			using (var p = Load("@checkbox parent=pnl name=chk1 checked=1\n",
				"Sub App_Start\nAddCheckBox(form1, `c2`, 1, 2, 90, 20, `two`)\nc2 = 1\nchk1.Checked = false\n"
				+ "a = chk1 & c2 & c2.Text\nEnd Sub\nSub chk1_Click\nr = r & Sender\nEnd Sub\n"
				+ "Sub c2_Click\nr = r & Sender\nEnd Sub\nSub Bad\nc2 = 2\nEnd Sub\n"))
			{
				// chk1 starts checked from its record and is then cleared. Assigning 1 to the bare
				// name c2 checks it, so the control name alone reads and writes the checked state.
				Assert.Equal("falsetruetwo", p.Global("a"));
				var form = (CEnhancedForm)p.Control("form1");
				form.activeState = false;
				Raise(p.Control("chk1"), "OnClick", EventArgs.Empty);
				Assert.Equal("", p.Global("r"));
				form.activeState = true;
				Raise(p.Control("chk1"), "OnClick", EventArgs.Empty);
				Raise(p.Control("c2"), "OnClick", EventArgs.Empty);
				Assert.Equal("chk1c2", p.Global("r"));
				// Assigning 2 to c2 is refused as an error of its script line.
				Assert.StartsWith("Line number: 21", Assert.Throws<CException>(() => p.Call("bad")).Message);
			}
		}

		[Fact]
		public void ComboAndListBoxItemsAndSelectionButNoSelectionchangedFromListRemovals()
		{
			using (var p = Load("@combo parent=form1 name=cmb1 items=`x|y`\n",
				"Sub App_Start\nAddListBox(pnl, `lst`, 1, 2, 90, 60)\nAddCombo(pnl, `c2`, 1, 2, 90, 20)\n"
				+ "lst.Add(`a`)\nlst.Add(`b`)\nlst.Add(`c`)\ncmb1.Add(`z`)\nc2.Add(`q`)\n"
				+ "a = cmb1.Count & cmb1.Item(2) & lst.Count & lst.Item(1) & c2.Item(0)\n"
				+ "cmb1.Remove(`x`)\ncmb1.SelectedIndex = 1\nlst.SelectedIndex = 1\nlst.RemoveAt(1)\nlst.Remove(`a`)\n"
				+ "a = a & lst.Count & lst.Item(0) & cmb1.Count & cmb1.Item(0)\nEnd Sub\n"
				+ "Sub lst_SelectionChanged(i, item)\nr = r & i & item & Sender & `;`\nEnd Sub\n"
				+ "Sub cmb1_SelectionChanged(i, item, n)\nr = r & i & item & n & `;`\nEnd Sub\n"))
			{
				// cmb1 holds x, y and z, giving 3 and z, and lst holds a, b and c, giving 3 and b.
				// After removing x, b and a, lst is 1 and c, and cmb1 is 2 and y.
				Assert.Equal("3z3bq1c2y", p.Global("a"));
				// Removing the list's selected item raises no selectionchanged.
				Assert.Equal("1zcmb1;1blst;", p.Global("r"));
			}
		}

		[Fact]
		public void NumUpDownReadsBackItsValuesAndRunsValuechanged()
		{
			using (var p = Load("@numupdown parent=pnl name=num1 value=50 maximum=200\n",
				"Sub App_Start\na = num1.Value & num1.Maximum\nnum1.Increment = 5\nnum1.Value = 7\nEnd Sub\n"
				+ "Sub num1_ValueChanged\nr = r & Sender & num1.Value & num1.Increment\nEnd Sub\n"))
			{
				Assert.Equal("50200", p.Global("a"));
				// Setting Increment before Value means the single ValueChanged run reads back 7
				// and 5.
				Assert.Equal("num175", p.Global("r"));
			}
		}

		[Fact]
		public void MenuItemsReadBackAndClick()
		{
			using (var p = Load("@menu parent=form1 name=mnu1 text=`File`\n@menu parent=mnu1 name=mnu2 text=`Quit`\n",
				"Sub App_Start\nmnu2.Checked = true\na = mnu1.Text & mnu2.Text & mnu2.Checked & mnu2.Name\nEnd Sub\n"
				+ "Sub mnu2_Click\nr = Sender\nEnd Sub\n"))
			{
				// A menu nested under mnu1 is still reached by its own name, and its Checked value
				// reads back as true.
				Assert.Equal("FileQuittruemnu2", p.Global("a"));
				((MenuItem)p.Control("mnu2")).PerformClick();
				Assert.Equal("mnu2", p.Global("r"));
			}
		}

		[Fact]
		public void SaveDialogKeepsFilterAndFile()
		{
			using (var p = Load("@savedialog parent=form1 name=sd1 filter=`Text|*.txt`\n",
				"Sub App_Start\nsd1.File = `a.txt`\na = sd1.Filter & sd1.File\nEnd Sub\n"))
				Assert.Equal("Text|*.txta.txt", p.Global("a"));
		}

		[Fact]
		public void AddArrayListSortsThreeWays()
		{
			using (var p = Load("",
				"Sub App_Start\nAddArrayList(`Al`)\nal.Add(`10`)\nal.Add(`9`)\nal.Add(`100`)\nal.Sort(0)\n"
				+ "a = al.Item(0) & al.Item(1) & al.Item(2) & `,`\nal.Sort(2)\na = a & al.Item(0) & al.Item(1) & al.Item(2) & `,`\n"
				+ "al.Clear\nal.Add(`b`)\nal.Add(`A`)\nal.Add(`B`)\nal.Add(`a`)\nal.Sort(1)\n"
				+ "a = a & StrToLower(al.Item(0) & al.Item(1) & al.Item(2) & al.Item(3))\nEnd Sub\n"))
				Assert.Equal("101009,910100,aabb", p.Global("a"));
		}
	}
}
