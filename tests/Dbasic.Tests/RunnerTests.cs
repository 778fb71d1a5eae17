using Xunit;

namespace Dbasic.Tests
{
	public class RunnerTests
	{
		[Fact]
		public void ProgramRunsExpressionsSubsAndBranches()
		{
			using (var p = TestProgram.Load(@"Sub Globals
g = ""set""
a = 0
b = 0
c = 0
s = """"
r = 0
one = """"
blk = """"
steps = """"
twice = """"
sel = """"
End Sub
Sub App_Start
a = (2+3)*4 mod 7
b = 2^3
c = -(4-6)
s = ""x"" & 1+2 & ""y""
r = Add(3, 4)
If a = 6 Then one = ""yes"" Else one = ""no""
If b > 10 Then
blk = ""big""
Else If b = 8 Then
blk = ""eight""
Else
blk = ""other""
End If
For i = 9 To 1 Step -2
steps = steps & i
t = i*2+1
twice = twice & t & "",""
Next
Select r - 32
Case 1, 2
sel = ""low""
Case Else
sel = ""else""
End Select
End Sub
Sub Add(x, y)
Return x * 10 + y
End Sub"))
			{
				Assert.Equal("set", p.Global("g"));
				Assert.Equal("6", p.Global("a"));
				Assert.Equal("8", p.Global("b"));
				Assert.Equal("2", p.Global("c"));
				Assert.Equal("x3y", p.Global("s"));
				Assert.Equal("34", p.Global("r"));
				Assert.Equal("yes", p.Global("one"));
				Assert.Equal("eight", p.Global("blk"));
				Assert.Equal("97531", p.Global("steps"));
				// The second and later passes replay the formula recorded on the first.
				Assert.Equal("19,15,11,7,3,", p.Global("twice"));
				Assert.Equal("low", p.Global("sel"));
			}
		}

		[Fact]
		public void ReplayKeepsTextAfterALeadingNumericPart()
		{
			using (var p = TestProgram.Load("Sub F(k)\nReturn k * 2 & \"x\"\nEnd Sub"))
				Assert.Equal("2x4x", p.Call("f", "1") + p.Call("f", "2"));
		}

		[Fact]
		public void ReplayKeepsAMinusAfterAnOperator()
		{
			using (var p = TestProgram.Load("Sub F(k)\nReturn k * -3\nEnd Sub"))
				Assert.Equal("-3-6", p.Call("f", "1") + p.Call("f", "2"));
		}

		[Fact]
		public void ErrorNamesTheSourceLine()
		{
			using (var p = TestProgram.Load("Sub Bad\n' a comment\n\nx = nosuch(1)\nEnd Sub"))
				Assert.StartsWith("Line number: 4\r\n", Assert.Throws<CException>(() => p.Call("bad")).Message);
		}
	}
}
