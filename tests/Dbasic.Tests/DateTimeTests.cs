/*
 * Runs scripts that parse, add, format and split dates and times, then checks globals that hold
 * either tick counts or formatted text. The keywords share the two formats that DateFormat and
 * TimeFormat change, so the order of those calls in the scripts matters.
 */
using System;
using Xunit;

namespace Dbasic.Tests
{
	public class DateTimeTests
	{
		static DateTime At(string ticks)
		{
			// Turns a global that holds a tick count back into a DateTime for comparison.
			return new DateTime(long.Parse(ticks));
		}

		[Fact]
		public void ProgramParsesAddsAndPrintsDatesAndTimes()
		{
			using (var p = TestProgram.Load(@"Sub Globals
def = """"
a = """"
b = """"
t = """"
tt = """"
End Sub
Sub App_Start
x = DateParse(""01/31/2024"")
def = Date(x) & "" "" & Time(TimeAdd(x, 13, 5, 0))
DateFormat(""yyyy-MM-dd"")
TimeFormat(""HH:mm:ss"")
d = DateAdd(DateParse(""2024-01-31""), 0, 1, 0)
a = Date(d) & "" "" & DateDayOfWeek(d) & "" "" & DateYear(d) & ""/"" & DateMonth(d) & ""/"" & DateDay(d) & "" "" & DateDayOfYear(d)
b = Date(DateAdd(DateParse(""2024-02-29""), 1, 0, 0)) & "" "" & Date(DateAdd(DateParse(""2024-03-01""), 0, 0, -1))
t = TimeParse(""23:30:15"")
u = TimeAdd(t, 1, 45, 50)
tt = Time(u) & "" "" & TimeHour(u) & "":"" & TimeMinute(u) & "":"" & TimeSecond(u) & "" "" & DateDay(u)
End Sub"))
			{
				// StartProgram's formats are MM/dd/yyyy and HH:mm.
				Assert.Equal("01/31/2024 13:05", p.Global("def"));
				// Adding one month to January 31 clamps to February 29 in the leap year 2024,
				// which is its 60th day.
				Assert.Equal("2024-02-29 Thursday 2024/2/29 60", p.Global("a"));
				// A year from a leap day and a day back over a month's end.
				Assert.Equal("2025-02-28 2024-02-29", p.Global("b"));
				// A time alone is today at that time; adding to it crosses midnight.
				Assert.Equal(DateTime.Today.AddHours(23).AddMinutes(30).AddSeconds(15), At(p.Global("t")));
				// TimeHour, TimeMinute and TimeSecond come out unpadded, and DateDay shows the sum
				// rolled into tomorrow.
				Assert.Equal("01:16:05 1:16:5 " + DateTime.Today.AddDays(1).Day, p.Global("tt"));
			}
		}

		[Fact]
		public void ClockKeywordsReadNow()
		{
			using (var p = TestProgram.Load(@"Sub Globals
n = """"
c = """"
End Sub
Sub App_Start
n = DateNow
c = DateY & "" "" & DateM & "" "" & DateD & "" "" & TimeH & "" "" & TimeM & "" "" & TimeS
End Sub"))
			{
				// The minute of slack keeps a slow run from failing.
				Assert.InRange(Math.Abs((At(p.Global("n")) - DateTime.Now).TotalSeconds), 0, 60);
				int[] c = Array.ConvertAll(p.Global("c").Split(' '), int.Parse);
				// Rebuilding a DateTime from the six numbers compares them all with the clock in
				// one step.
				DateTime clock = new DateTime(c[0], c[1], c[2], c[3], c[4], c[5]);
				Assert.InRange(Math.Abs((clock - DateTime.Now).TotalSeconds), 0, 60);
			}
		}

		[Fact]
		public void DateParseOfTextNotInDateFormatIsAnErrorOfItsLine()
		{
			using (var p = TestProgram.Load(@"Sub App_Start
End Sub
Sub Bad
DateFormat(""yyyy-MM-dd"")
x = DateParse(""01/31/2024"")
End Sub"))
			{
				var e = Assert.Throws<CException>(() => p.Call("bad"));
				// DateParse follows the current DateFormat, so text that would parse under the
				// default pattern fails after the change, on the DateParse line.
				Assert.StartsWith("Line number: 5", e.Message);
			}
		}
	}
}
