/*
 * Runs programs that exercise loops with Exit and Return, typed Dim arrays with ArrayLen and
 * ArrayCopy, ErrorLabel recovery, and Control and AddEvent on a button added at run time. Each
 * test checks globals after Load or after a sub called through p.Call; errors arrive as CException
 * with the source line at the start of the message.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Dbasic.Tests
{
	public class RuntimeKeywordTests
	{
		[Fact]
		public void LoopsStopOnConditionExitAndReturn()
		{
			using (var p = TestProgram.Load(@"Sub Globals
Dim a(5)
w = 0
u = 0
c = 0
z = 0
f = """"
End Sub
Sub App_Start
Do While w < 10
w = w + 1
If w = 4 Then Exit
Loop
Do Until u >= 3
u = u + 1
Loop
Do Until w = 4
z = 1
Loop
For k = 1 To 3
Do Until 1 = 0
c = c + 1
Exit
Loop
Next
a(2) = 20
f = Find(20) & Find(99)
End Sub
Sub Find(v)
j = 0
Do While j < 5
If a(j) = v Then Return j
j = j + 1
Loop
Return -1
End Sub
Sub Bad
Do While 1 = 1
Next
Loop
End Sub"))
			{
				Assert.Equal("4", p.Global("w"));
				Assert.Equal("3", p.Global("u"));
				// Do Until tests before the first pass: w is already 4, so the body never runs and
				// z stays 0.
				Assert.Equal("0", p.Global("z"));
				// Exit ends only the inner Do; the For goes on.
				Assert.Equal("3", p.Global("c"));
				// Find returns 2 for 20, stored in a(2), and -1 for 99, joined as "2-1".
				Assert.Equal("2-1", p.Global("f"));
				var e = Assert.Throws<CException>(() => p.Call("bad"));
				Assert.StartsWith("Line number: 39", e.Message);
			}
		}

		[Fact]
		public void DimMakesTypedArraysThatArrayLenAndArrayCopyUse()
		{
			using (var p = TestProgram.Load(@"Sub Globals
Dim n(2, 3) As Int32
Dim s(4)
Dim t(3)
Dim v
l = """"
End Sub
Sub App_Start
n(1, 2) = 7.6
s(1) = ""x""
s(2) = ""y""
ArrayCopy(s(), 1, 2, t(), 0)
l = ArrayLen(n(), 1) & ArrayLen(s()) & t(0) & t(1)
End Sub"))
			{
				var n = (int[,])p.Runner.globals.Arrays["n"];
				// Storing 7.6 in an Int32 array rounds it to 8.
				Assert.Equal(8, n[1, 2]);
				// ArrayLen(n(), 1) is the second dimension's length, 3, ArrayLen(s()) is 4, and
				// ArrayCopy moved s(1) and s(2) into t(0) and t(1).
				Assert.Equal("34xy", p.Global("l"));
				Assert.Equal("", p.Global("v"));
			}
		}

		[Fact]
		public void ErrorLabelResumesAfterAFailingLine()
		{
			using (var p = TestProgram.Load(@"Sub Globals
x = """"
End Sub
Sub App_Start
End Sub
Sub Safe
ErrorLabel(oops)
y = nothere(2)
x = ""ran""
Return ""no""
oops:
Return ""recovered""
End Sub
Sub Unknown
ErrorLabel(nolabel)
End Sub"))
			{
				// Called directly, so a failure comes out here instead of StartSub's error box.
				Assert.Equal("recovered", p.Call("safe"));
				// The failing line skips x = "ran", so x keeps its empty value.
				Assert.Equal("", p.Global("x"));
				var e = Assert.Throws<CException>(() => p.Call("unknown"));
				Assert.StartsWith("Line number: 15", e.Message);
			}
		}

		[Fact]
		public void ControlAndAddEventReachAnAddedButton()
		{
			using (var p = TestProgram.Load(@"@form name=Form1 text=""t"" pic="""" back=-1
Sub Globals
t = """"
got = """"
End Sub
Sub App_Start
Form1.Show
AddButton(form1, ""B1"", 10, 10, 80, 30, ""Go"")
i = 1
Control(""b"" & i).Text = ""Go"" & i
t = Control(""B1"") & ""="" & Control(""b1"").Text
AddEvent(""B1"", ""Click"", ""Clicked"")
End Sub
Sub Clicked
got = Sender
End Sub"))
			{
				// Control finds names regardless of case, and a control used as text gives its
				// lowercase name.
				Assert.Equal("b1=Go1", p.Global("t"));
				((Button)p.Control("b1")).PerformClick();
				Assert.Equal("b1", p.Global("got"));
			}
		}
	}
}
