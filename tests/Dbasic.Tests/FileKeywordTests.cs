/*
 * Covers the file keywords: text streams opened by name to write, append and read, random-access
 * files read and written by byte position, folders created, listed and deleted, and errors
 * reported on their script lines. The optional setup action of TestProgram.Load seeds files in the
 * program's folder, and the assertions inspect them through p.Dir.
 */
using System.Collections;
using System.IO;
using Xunit;

namespace Dbasic.Tests
{
	public class FileKeywordTests
	{
		[Fact]
		public void TextFileIsWrittenAppendedReadCopiedAndDeleted()
		{
			using (var p = TestProgram.Load(@"Sub Globals
all = """"
rest = """"
size = """"
ex = """"
End Sub
Sub App_Start
FileOpen(c1, ""a.txt"", cWrite)
FileWrite(c1, ""one"")
FileWrite(c1, ""two"")
FileClose(c1)
FileOpen(c1, ""a.txt"", cAppend)
FileWrite(c1, ""three"")
FileClose(c1)
FileOpen(c2, ""a.txt"", cRead)
s = FileRead(c2)
Do Until s = ""EOF""
all = all & s & "",""
s = FileRead(c2)
Loop
FileClose(c2)
FileOpen(c2, ""a.txt"", cRead)
s = FileRead(c2)
rest = FileReadToEnd(c2)
FileClose(c2)
FileCopy(""a.txt"", ""b.txt"")
size = FileSize(""b.txt"")
ex = FileExist(""b.txt"")
FileDel(""a.txt"")
ex = ex & FileExist(""a.txt"")
End Sub", dir => File.WriteAllText(Path.Combine(dir, "b.txt"), "old text that is replaced")))
			{
				// FileRead gives one line per call and returns the text EOF at the end, which
				// stops the loop.
				Assert.Equal("one,two,three,", p.Global("all"));
				// FileReadToEnd returns everything after the one line already read, with \n line
				// ends.
				Assert.Equal("two\nthree\n", p.Global("rest"));
				// UTF-8 with its 3-byte mark, and the copy replaced the longer old b.txt.
				Assert.Equal("17", p.Global("size"));
				// The copy holds the 14 bytes of one, two and three with their line ends, plus the
				// 3-byte mark, giving 17.
				Assert.Equal("one\ntwo\nthree\n", File.ReadAllText(Path.Combine(p.Dir, "b.txt")));
				// FileExist is true for b.txt, and false for a.txt after FileDel.
				Assert.Equal("truefalse", p.Global("ex"));
				// FileClose took every stream out of htStreams.
				Assert.Empty(p.Runner.htStreams);
			}
		}

		[Fact]
		public void RandomFileIsReadAndWrittenByTextAndByte()
		{
			// Positions are zero-based byte offsets. FilePut at 1 overwrites ello in hello_wx, and
			// FilePutByte at 5 writes byte 33 over the underscore.
			using (var p = TestProgram.Load(@"Sub Globals
g = """"
End Sub
Sub App_Start
FileOpen(r, ""r.dat"", cRandom)
FilePut(r, 1, ""ELLO"")
FilePutByte(r, 5, 33)
g = FileGet(r, 0, 8) & "","" & FileGetByte(r, 5) & "","" & FileGet(r, 6, 10)
FileClose(r)
FileOpen(n, ""new.dat"", cRandom)
FilePutByte(n, 2, 200)
g = g & "","" & FileGetByte(n, 2)
FileClose(n)
End Sub", dir => File.WriteAllText(Path.Combine(dir, "r.dat"), "hello_wx")))
			{
				// The existing file is kept, not cut; a read past the end returns only what is there.
				Assert.Equal("hELLO!wx,33,wx,200", p.Global("g"));
				// Writing byte 200 at position 2 of a new file fills positions 0 and 1 with zeros.
				Assert.Equal(new byte[] { 0, 0, 200 }, File.ReadAllBytes(Path.Combine(p.Dir, "new.dat")));
			}
		}

		[Fact]
		public void FoldersAreCreatedListedAndDeleted()
		{
			using (var p = TestProgram.Load(@"@form name=frm1
@arraylist parent=frm1 name=al1
Sub Globals
r = """"
End Sub
Sub App_Start
DirCreate(""d/s1"")
DirCreate(""d/s2"")
al1.Add(""kept"")
r = DirSearch(al1, ""d"") & FileSearch(al1, ""d"") & DirExist(""d/s2"")
DirDel(""d/s2"")
r = r & DirExist(""d/s2"") & DirExist(""d/s1"")
r = r & "","" & FileName(""d/s1/x.txt"") & "","" & FileDirName(""d/s1/x.txt"")
End Sub"))
			{
				// DirSearch returns 2 for the two subfolders it adds, and FileSearch finds no
				// files in d and returns 0.
				Assert.Equal("20truefalsetrue,x.txt,d/s1", p.Global("r"));
				var list = (ArrayList)p.Control("al1");
				// The found folders are appended as full paths after the existing item. Sorting
				// makes the order independent of the file system.
				list.Sort();
				Assert.Equal(new[] { Path.Combine(p.Dir, "d/s1"), Path.Combine(p.Dir, "d/s2"), "kept" }, list.ToArray());
			}
		}

		[Fact]
		public void StreamErrorsAreErrorsOfTheirLines()
		{
			using (var p = TestProgram.Load(@"Sub App_Start
End Sub
Sub Unopened
x = FileRead(c9)
End Sub
Sub Missing
x = 1
FileOpen(c1, ""none.txt"", cRead)
End Sub
Sub Twice
FileOpen(c1, ""t.txt"", cWrite)
FileOpen(c1, ""u.txt"", cWrite)
End Sub"))
			{
				// Reading a stream name that was never opened fails on its own line.
				Assert.StartsWith("Line number: 4\r\n", Assert.Throws<CException>(() => p.Call("unopened")).Message);
				// Opening a missing file for reading fails on the FileOpen line, not on the line
				// before it.
				Assert.StartsWith("Line number: 8\r\n", Assert.Throws<CException>(() => p.Call("missing")).Message);
				// A name already open is refused.
				Assert.StartsWith("Line number: 12\r\n", Assert.Throws<CException>(() => p.Call("twice")).Message);
			}
		}
	}
}
