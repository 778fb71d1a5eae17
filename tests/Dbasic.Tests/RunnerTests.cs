using System;
using System.Diagnostics;
using System.IO;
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

		/// <summary>
		/// Starts Dbasic.exe on the program as a user does; it must end by itself with exit code 0.
		/// Returns the program's folder.
		/// </summary>
		static string Start(string source)
		{
			string dir = Path.Combine(Path.GetTempPath(), "dbasic-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.WriteAllBytes(Path.Combine(dir, "p.bin"), ProgramWriter.Compile(source, TestProgram.Shared));
			var start = new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\" p.bin")
				{ WorkingDirectory = dir, UseShellExecute = false };
			using (Process run = Process.Start(start))
			{
				bool ended = run.WaitForExit(30000);
				if (!ended) run.Kill();
				Assert.True(ended && run.ExitCode == 0, "the program did not end by itself");
			}
			return dir;
		}

		[Fact]
		public void StartEndsProgramsAndClosesTheirFiles()
		{
			string dir = Start(@"@form name=form1 text=""Close""
Sub App_Start
form1.Show
FileOpen(c1, ""a.txt"", cWrite)
FileWrite(c1, ""a"")
FileClose(c1)
AppClose
End Sub");
			Assert.Equal("a", File.ReadAllText(Path.Combine(dir, "a.txt")).Trim());
			// Without a form, AppClose stops the sub, and the files left open are closed.
			dir = Start(@"Sub App_Start
FileOpen(c1, ""b.txt"", cWrite)
FileWrite(c1, ""b"")
FileOpen(c2, ""c.txt"", cAppend)
FileWrite(c2, ""c"")
AppClose
FileWrite(c1, ""after"")
End Sub");
			Assert.Equal("b", File.ReadAllText(Path.Combine(dir, "b.txt")).Trim());
			Assert.Equal("c", File.ReadAllText(Path.Combine(dir, "c.txt")).Trim());
			// Once the main form is closed, an error shows no box, which would keep the loop going.
			Start(@"@form name=form1 text=""Tick""
@timer parent=form1 name=t1 interval=""50""
Sub Globals
Dim a(3)
End Sub
Sub App_Start
form1.Show
t1.Enabled = true
End Sub
Sub t1_Tick
AppClose
x = a(9)
End Sub");
		}

		[Fact]
		public void ReplayKeepsTextAfterALeadingNumericPart()
		{
			using (var p = TestProgram.Load("Sub App_Start\nEnd Sub\nSub F(k)\nReturn k * 2 & \"x\"\nEnd Sub"))
				Assert.Equal("2x4x", p.Call("f", "1") + p.Call("f", "2"));
		}

		[Fact]
		public void ReplayKeepsAMinusAfterAnOperator()
		{
			using (var p = TestProgram.Load("Sub App_Start\nEnd Sub\nSub F(k)\nReturn k * -3\nEnd Sub\nSub G(k)\nReturn \"c\" & -(k + 1) & \"d\" & \"a\" & -k\nEnd Sub"))
			{
				Assert.Equal("-3-6", p.Call("f", "1") + p.Call("f", "2"));
				// Nor is the text before an "&" the left operand of a minus after it.
				Assert.Equal("c-2da-1c-3da-2", p.Call("g", "1") + p.Call("g", "2"));
			}
		}

		[Fact]
		public void ErrorNamesTheSourceLine()
		{
			using (var p = TestProgram.Load("Sub Bad\n' a comment\n\nx = nosuch(1)\nEnd Sub\nSub App_Start\nEnd Sub"))
				Assert.StartsWith("Line number: 4\r\n", Assert.Throws<CException>(() => p.Call("bad")).Message);
		}
	}
}
