/*
 * Checks the math and string keywords by comparing globals with values computed in C#. N formats a
 * double with the runner's culture and R round-trips it through that text, so expected strings
 * match what the program stores.
 */
using System;
using Xunit;

namespace Dbasic.Tests
{
	public class MathStringTests
	{
		static string N(double d)
		{
			return d.ToString(CRunner.cul);
		}

		// A keyword's result enters the formula as its text, rounded to 15 digits.
		static double R(double d)
		{
			return double.Parse(N(d), CRunner.cul);
		}

		[Fact]
		public void MathKeywordsFeedTheFormulaOnEveryPass()
		{
			// For i = 1, a = Sqrt(9) + Abs(-1)*10 + Cos(0)*100 = 3 + 10 + 100 = 113; for i = 2 it
			// is 6 + 40 + Cos(1)*100.
			using (var p = TestProgram.Load(@"Sub Globals
t = """"
u = """"
End Sub
Sub App_Start
For i = 1 To 2
a = Sqrt(i*i*9) + Abs(2-i*3)*10 + Cos(i-1)*100
t = t & a & "",""
b = ATan(i)*4 + ASin(i-1) + ACos(2-i) + Sin(i-1) + Tan(i-1)
u = u & b & "",""
Next
End Sub"))
			{
				// The second pass replays the formula recorded on the first, with the keywords' new values.
				Assert.Equal("113," + N(6 + 40 + R(Math.Cos(1)) * 100) + ",", p.Global("t"));
				double b2 = R(Math.Atan(2)) * 4 + R(Math.Asin(1)) + R(Math.Acos(0)) + R(Math.Sin(1)) + R(Math.Tan(1));
				// On the first pass every term but ATan(1)*4 is zero and the expected value uses
				// Math.Atan(1) * 4 unrounded; b2 sums the rounded results of the second pass.
				Assert.Equal(N(Math.Atan(1) * 4) + "," + N(b2) + ",", p.Global("u"));
			}
		}

		[Fact]
		public void StringKeywordsEditSearchAndCompare()
		{
			using (var p = TestProgram.Load(@"Sub Globals
r = """"
c = """"
End Sub
Sub App_Start
r = StrLength(""hello"") & "","" & StrReplace(""a-b-c"", ""-"", ""+"") & "","" & StrIndexOf(""abcabc"", ""c"", 3) & "","" & StrIndexOf(""abc"", ""x"", 0)
r = r & "","" & StrInsert(""held"", 2, ""LLO"") & "","" & StrRemove(""hello"", 1, 3) & "","" & StrAt(""hello"", 4) & "","" & SubString(""hello"", 1, 3)
r = r & "","" & StrToLower(""AbC"") & "","" & StrToUpper(""AbC"") & "","" & Chr(65) & "","" & Asc(""a"")
c = StrCompare(""a"", ""B"", 1) & StrCompare(""a"", ""A"") & StrCompare(""a"", ""A"", 1) & StrCompare(""b"", ""a"")
End Sub"))
			{
				// StrIndexOf on "abcabc" from 3 finds the second c at 5, StrInsert puts "LLO" at
				// index 2 of "held", and StrRemove drops three characters from index 1.
				Assert.Equal("5,a+b+c,5,-1,heLLOld,ho,o,ell,abc,ABC,A,97", p.Global("r"));
				// Case-sensitive, lower case sorts first; mode 1 ignores case.
				Assert.Equal("-1-101", p.Global("c"));
			}
		}

		[Fact]
		public void StrAtPastTheEndIsAnErrorOfItsLine()
		{
			using (var p = TestProgram.Load(@"Sub App_Start
End Sub
Sub Bad
x = 1
x = StrAt(""abc"", 3)
End Sub"))
			{
				var e = Assert.Throws<CException>(() => p.Call("bad"));
				Assert.StartsWith("Line number: 5", e.Message);
			}
		}
	}
}
