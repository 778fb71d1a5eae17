/*
 * Runs small programs through TestProgram to check the image, image-list, image-button and table
 * controls, reading results from the program's globals and from the controls themselves. Save
 * writes PNG files into the program's directory before a sub that names them by file is called.
 * Middle identifies a picture by its inner colour alone. The table test also checks that
 * CloseProgram disposes a control the program created.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Xunit;

namespace Dbasic.Tests
{
	public class ImageTableTests
	{
		// A 10x10 24-bit picture of one colour with a 4x4 square of another in its middle.
		static void Save(string dir, string file, Color back, Color middle)
		{
			using (var b = new Bitmap(10, 10, PixelFormat.Format24bppRgb))
			{
				using (var g = Graphics.FromImage(b))
				{
					g.Clear(back);
					g.FillRectangle(new SolidBrush(middle), 3, 3, 4, 4);
				}
				b.Save(Path.Combine(dir, file), ImageFormat.Png);
			}
		}

		/// <summary>
		/// The inner square covers pixels 3 to 6 on both axes, so (5, 5) always lands on the middle
		/// colour; the cast requires the image to be a Bitmap.
		/// </summary>
		static int Middle(Image i) { return ((Bitmap)i).GetPixel(5, 5).ToArgb(); }

		[Fact]
		public void ImageMemberRoundTripAndImageListItem()
		{
			using (var p = TestProgram.Load(@"@form name=form1 text=f
@image parent=form1 name=img1 width=20 height=20 mode=StretchImage
@imagelist parent=form1 name=il1
Sub Globals
r = """"
k = """"
End Sub
Sub App_Start
End Sub
Sub Go
AddImage(form1, ""img2"", 0, 0, 10, 10)
img1.Image = ""a.png""
img2.Image = img1.Image
AddImageList(""il2"")
il1.Add(""a.png"")
il1.Add(""b.png"")
il1.Add(""a.png"")
il1.RemoveAt(2)
k = il1.Item(1)
img1.Image = k
img2.Mode = ""zoom""
r = img2.Mode & "","" & img1.Mode & "","" & il1.Count & "","" & img1.Image
End Sub"))
			{
				Save(p.Dir, "a.png", Color.White, Color.Red);
				Save(p.Dir, "b.png", Color.White, Color.Blue);
				p.Call("go");
				// Mode reads back in its own case ("zoom" became "Zoom"), il1 holds two items
				// after three adds and RemoveAt(2), and reading img1.Image gives the reference
				// string "~img1.image" whatever it was set from.
				Assert.Equal("Zoom,StretchImage,2,~img1.image", p.Global("r"));
				var img1 = (CEnhancedImage)p.Control("img1");
				var img2 = (CEnhancedImage)p.Control("img2");
				// img2 got a copy of img1's picture (a.png) through "~img1.image".
				Assert.Equal(Color.Red.ToArgb(), Middle(img2.Image));
				Assert.NotSame(img1.Image, img2.Image);
				// item(1) names the list's own bitmap (b.png), which img1 now shows.
				Assert.Equal("~il1.1", p.Global("k"));
				var list = (ArrayList)p.Control("il1");
				Assert.Same(list[1], p.Runner.BitmapFromString(p.Global("k")));
				Assert.Equal(Color.Blue.ToArgb(), Middle(img1.Image));
				Assert.Empty((ArrayList)p.Control("il2"));
			}
		}

		[Fact]
		public void ImageButtonLeavesTransparentColourOutAndRunsClick()
		{
			using (var p = TestProgram.Load(@"@form name=form1 text=f
@imagebutton parent=form1 name=ib1 width=10 height=10 back=-16776961 transparent=1
@imagebutton parent=form1 name=ib2 width=10 height=10 back=-16776961 transparent=0
Sub Globals
r = """"
End Sub
Sub App_Start
End Sub
Sub Go
ib1.Image = ""t.png""
ib2.Image = ""t.png""
End Sub
Sub ib1_Click
r = ""clicked""
End Sub"))
			{
				// The picture's background is the runner's transparent colour, so only ib1, with
				// transparent=1, should leave it out.
				Save(p.Dir, "t.png", p.Runner.TransColor, Color.Green);
				p.Call("go");
				Color[] corner = new Color[2];
				for (int i = 0; i < 2; i++)
					using (var shot = new Bitmap(10, 10))
					{
						((Control)p.Control("ib" + (i + 1))).DrawToBitmap(shot, new Rectangle(0, 0, 10, 10));
						Assert.Equal(Color.Green.ToArgb(), Middle(shot));
						corner[i] = shot.GetPixel(0, 0);
					}
				// Where the transparent colour is left out, ib1's corner shows its back colour;
				// ib2 keeps the picture's own background, which this test expects to draw as
				// Violet.
				Assert.Equal(Color.Blue.ToArgb(), corner[0].ToArgb());
				Assert.Equal(Color.Violet.ToArgb(), corner[1].ToArgb());

				// OnClick is protected on Control, so reflection raises Click without a mouse or
				// visible form, and ib1_Click runs.
				typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(p.Control("ib1"), new object[] { EventArgs.Empty });
				Assert.Equal("clicked", p.Global("r"));
			}
		}

		[Fact]
		public void TableMembersEventErrorAndDispose()
		{
			using (var p = TestProgram.Load(@"@form name=form1 text=f
@table parent=form1 name=t1 width=200 height=100
Sub Bad
t1.Cell(""nope"", 0) = ""q""
End Sub
Sub Globals
r = """"
e = """"
End Sub
Sub App_Start
t1.AddCol(""a"")
t1.AddCol(""b"")
t1.AddRow(""x"", 1)
t1.AddRow(""y"", 2)
t1.AddRow(""z"", 3)
t1.Cell(""b"", 1) = ""20""
t1.RemoveRow(0)
r = t1.RowCount & "","" & t1.ColCount & "","" & t1.Cell(""a"", 0) & t1.Cell(""b"", 0) & "","" & t1.Cell(""a"", 1)
form1.Show
End Sub
Sub Wipe
t1.Clear
r = t1.RowCount & "","" & t1.ColCount & "","" & t1.SelectedRow
End Sub
Sub t1_SelectionChanged(col, row)
e = col & row & t1.SelectedRow
End Sub"))
			{
				// App_Start already ran during Load: rows x, y, z are added, b on row 1 (y)
				// becomes 20, then row 0 (x) is removed, leaving y,20 and z,3.
				Assert.Equal("2,2,y20,z", p.Global("r"));
				var t1 = (CEnhancedTable)p.Control("t1");
				Application.DoEvents();
				// DataGridCell takes row then column, so this selects row 1, column "b"; the
				// handler joins col, row and SelectedRow into "b11".
				t1.CurrentCell = new DataGridCell(1, 1);
				Assert.Equal("b11", p.Global("e"));

				var ex = Assert.Throws<CException>(() => p.Call("bad"));
				Assert.StartsWith("Line number: 4\r\n", ex.Message);

				p.Call("wipe");
				Assert.Equal("0,0,-1", p.Global("r"));

				p.Runner.CloseProgram();
				Assert.True(t1.IsDisposed);
			}
		}
	}
}
