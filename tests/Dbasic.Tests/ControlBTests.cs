/*
 * Checks radio buttons, timers, date pickers and open dialogs built from @ records and Add
 * keywords. Each test loads a small script through TestProgram, reads its globals back and raises
 * control events by reflection. Click events reach the script's subs only while the form's
 * activeState is true, so the tests toggle that flag around their clicks.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Xunit;

namespace Dbasic.Tests
{
	public class ControlBTests
	{
		/// <summary>
		/// OnClick is protected on Control, so it is found by reflection and invoked to raise Click
		/// without a visible window or a real mouse.
		/// </summary>
		static void Click(object control)
		{
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(control, new object[] { EventArgs.Empty });
		}

		[Fact]
		public void RadioButtonsReadBackAndClickOnlyOnAnActiveForm()
		{
			using (var p = TestProgram.Load(@"@form name=form1 text=""R"" pic="""" back=-1
@panel parent=form1 name=pnl left=0 top=100 width=200 height=100
@radiobtn parent=form1 name=r1 text=""R1"" checked=1
Sub Globals
a = """"
clicks = """"
End Sub
Sub App_Start
form1.Show
AddRadioBtn(pnl, ""R2"", 5, 6, 100, 20, ""two"")
r2.Checked = true
a = r1 & r2 & r2.Text & r2.Left
End Sub
Sub r1_Click
clicks = clicks & ""1""
End Sub
Sub r2_Click(s)
clicks = clicks & s
End Sub"))
			{
				// r1 stays checked after r2 is checked because r1 sits on the form and r2 on the
				// panel, which puts them in different groups. r2.Left reads back the 5 passed to
				// AddRadioBtn.
				Assert.Equal("truetruetwo5", p.Global("a"));
				var form = (CEnhancedForm)p.Control("form1");
				form.activeState = false;
				Click(p.Control("r1"));
				Assert.Equal("", p.Global("clicks"));
				form.activeState = true;
				Click(p.Control("r1"));
				Click(p.Control("r2"));
				// r1_Click takes no parameter and appends 1, while r2_Click receives the sender
				// name, giving 1r2.
				Assert.Equal("1r2", p.Global("clicks"));
			}
		}

		[Fact]
		public void TimerTicksUntilTheSubDisablesIt()
		{
			using (var p = TestProgram.Load(@"@timer parent=form1 name=tm1 interval=""50""
Sub Globals
n = 0
r = """"
End Sub
Sub App_Start
AddTimer(""tm2"")
tm2.Interval = 20
tm2.Enabled = true
r = tm1.Interval & tm1.Enabled & tm2.Enabled
End Sub
Sub tm2_Tick
n = n + 1
If n = 3 Then tm2.Enabled = false
End Sub
Sub Bad
tm1.Enabled = ""on""
End Sub"))
			{
				// tm1 takes its interval of 50 from its record and starts disabled, while tm2 was
				// enabled by the script.
				Assert.Equal("50falsetrue", p.Global("r"));
				var sw = Stopwatch.StartNew();
				while (sw.ElapsedMilliseconds < 800)
					Application.DoEvents();
				// At 20 ms, 800 ms of pumped messages would give far more than three ticks, so n
				// stopping at 3 shows that the sub's disabling held.
				Assert.Equal("3", p.Global("n"));
				Assert.False(((Timer)p.Control("tm2")).Enabled);
				// Assigning "on" to Enabled is reported as an error of that script line.
				Assert.StartsWith("Line number: 17\r\n", Assert.Throws<CException>(() => p.Call("bad")).Message);
			}
		}

		[Fact]
		public void DateTimeValueIsTicksAndFiresValueChanged()
		{
			using (var p = TestProgram.Load(@"@form name=form1 text=""D"" pic="""" back=-1
@panel parent=form1 name=pnl left=0 top=0 width=200 height=100
@datetime parent=pnl name=dt1 left=7 top=5 width=180 height=25
Sub Globals
v = """"
c = """"
End Sub
Sub App_Start
dt1.Value = 638712000000000000
v = dt1.Value & "","" & dt1.Left
End Sub
Sub dt1_ValueChanged(s)
c = c & s
End Sub"))
			{
				// Value reads back the tick count it was given, and setting it runs
				// dt1_ValueChanged once with the sender name as its argument.
				Assert.Equal("638712000000000000,7", p.Global("v"));
				Assert.Equal(new DateTime(2024, 12, 31), ((DateTimePicker)p.Control("dt1")).Value);
				Assert.Equal("dt1", p.Global("c"));
			}
		}

		[Fact]
		public void OpenDialogKeepsFileAndFilterAndShowReturnsTheResult()
		{
			using (var p = TestProgram.Load(@"@opendialog parent=form1 name=od1 filter=""Text|*.txt""
Sub Globals
f = """"
r = """"
End Sub
Sub App_Start
od1.File = ""a.txt""
f = od1.Filter & "","" & od1.File
End Sub
Sub Pick
r = od1.Show
End Sub"))
			{
				Assert.Equal("Text|*.txt,a.txt", p.Global("f"));
				// The dialog is closed by hand, which cancels it.
				var t = new Timer { Interval = 300 };
				// While Pick blocks inside od1.Show, the timer closes the topmost open form, which
				// is the dialog.
				t.Tick += (s, e) => Application.OpenForms[Application.OpenForms.Count - 1].Close();
				t.Start();
				p.Call("pick");
				t.Dispose();
				// Show returns the dialog result as a number, and a cancelled dialog gives 2.
				Assert.Equal("2", p.Global("r"));
			}
		}
	}
}
