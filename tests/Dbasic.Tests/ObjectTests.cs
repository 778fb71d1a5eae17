/*
 * Runs a program that loads TestLib.dll through @assembly and declares a Counter object, then
 * checks the globals each step leaves, the events the objects raise and the error for an unknown
 * member. The load callback copies the test library's assembly into the program's directory so the
 * @assembly line finds it.
 */
using System.IO;
using Xunit;

namespace Dbasic.Tests
{
	public class ObjectTests
	{
		const string Program = @"@form name=form1 text=""Main form""
@assembly TestLib.dll
@object c1,Counter
Sub Globals
r1 = """"
r2 = """"
r3 = """"
r4 = """"
r5 = """"
r6 = """"
r7 = """"
r8 = """"
ev = """"
End Sub
Sub App_Start
form1.Show
c1.New2(10)
r1 = c1.Bump2(5)
c1.Step = 3
r2 = c1.Bump & "","" & c1.Step
c1.Label = ""lbl""
r3 = c1.Label
AddObject(""c2"", ""Counter"")
c2.New1
AddEvent(""c2"", ""changed"", ""OnC2"")
r4 = c2.Bump
Dim arr(3)
arr(0) = 1
arr(1) = 2
arr(2) = 4
r5 = c1.Sum(arr())
r6 = c1.FormText(B4PObject(1))
End Sub
Sub c1_Changed
ev = ev & sender & "";""
End Sub
Sub OnC2
ev = ev & ""c2;""
End Sub
Sub Bad
x = c1.Missing
End Sub
Sub More
c1.MakeObj
r7 = IsNull(c1.NoObj) & c1.Compare(""C2"")
r8 = c1.Price(2.5)
AddEvent(""c1"", ""changed"", ""OnC2"")
c1.Bump
End Sub";

		[Fact]
		public void ProgramUsesObjectsOfALibrary()
		{
			using (var p = TestProgram.Load(Program, dir =>
				File.Copy(typeof(TestLib.Counter).Assembly.Location, Path.Combine(dir, "TestLib.dll"))))
			{
				// New2(10) then Bump2(5) leaves 15; after Step = 3, Bump gives 18.
				Assert.Equal("15", p.Global("r1"));
				Assert.Equal("18,3", p.Global("r2"));
				Assert.Equal("lbl", p.Global("r3"));
				Assert.Equal("1", p.Global("r4"));
				Assert.Equal("7", p.Global("r5"));
				Assert.Equal("Main form", p.Global("r6"));
				p.Call("more");
				Assert.Equal("true17", p.Global("r7"));
				Assert.Equal("30.0", p.Global("r8"));
				// AddEvent moves c1's event, which had a sub, to OnC2 without a second handler.
				Assert.Equal("c1;c1;c2;c2;", p.Global("ev"));
				var e = Assert.Throws<CException>(() => p.Call("bad"));
				Assert.Contains("Line number: 41", e.Message);
			}
		}
	}
}
