/*
 * Tests which form becomes the main form and which the shown form, how clicks depend on the form
 * being active, drawing into a form's picture and its fore layer, and the mouse, key and close
 * events that run script subs. Pixels are read either from the form's picture bitmap or from a
 * bitmap painted by calling the form's paint methods directly, so no window has to be visible.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Dbasic.EnhancedControls;
using Xunit;

namespace Dbasic.Tests
{
	public class FormTests
	{
		/// <summary>
		/// Taking args as object lets one helper serve EventArgs, MouseEventArgs and
		/// PaintEventArgs, and its runtime type selects the overload.
		/// </summary>
		static void Raise(object control, string method, object args)
		{
			control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null,
				new[] { args.GetType() }, null).Invoke(control, new[] { args });
		}

		static Bitmap Picture(TestProgram p, string form)
		{
			// Reads the form's image through IImage and casts it to Bitmap so that pixels can be
			// checked.
			return (Bitmap)((IImage)p.Control(form)).ReturnImage;
		}

		[Fact]
		public void ShowSetsMainFormAndCheckBoxClicksReachTheSubOnlyOnAnActiveForm()
		{
			using (var p = TestProgram.Load(@"@form name=form1 text=""One"" pic="""" back=-1
@checkbox parent=form1 name=k1 text=""K""
Sub Globals
clicks = """"
End Sub
Sub App_Start
AddForm(""Form2"", ""Two"")
End Sub
Sub ShowBoth
form1.Show
form2.Show
End Sub
Sub k1_Click
clicks = clicks & ""k""
End Sub"))
			{
				var form1 = (CEnhancedForm)p.Control("form1");
				Raise(p.Control("k1"), "OnClick", EventArgs.Empty);
				// The click raised before Show adds nothing, and mainForm is still null.
				Assert.Null(p.Runner.mainForm);
				p.Call("showboth");
				// The first form shown becomes mainForm, and the latest one shown becomes
				// shownForm.
				Assert.Same(form1, p.Runner.mainForm);
				Assert.Same(p.Control("form2"), p.Runner.shownForm);
				Assert.Equal("Two", ((Form)p.Control("form2")).Text);
				Raise(p.Control("k1"), "OnClick", EventArgs.Empty);
				Raise(form1, "OnDeactivate", EventArgs.Empty);
				Raise(p.Control("k1"), "OnClick", EventArgs.Empty);
				Raise(form1, "OnActivated", EventArgs.Empty);
				Raise(p.Control("k1"), "OnClick", EventArgs.Empty);
				// Only the clicks after Show and after OnActivated count, giving two k's.
				Assert.Equal("kk", p.Global("clicks"));
			}
		}

		[Fact]
		public void DrawingMembersDrawIntoThePicture()
		{
			using (var p = TestProgram.Load(@"@form name=form1 text=""D"" pic=""bg.bmp"" back=-256
Sub Globals
img = """"
End Sub
Sub App_Start
img = form1.Image
form1.Line(0, 50, 20, 50, cRed)
form1.Line(30, 50, 40, 60, cBlue, b)
form1.Line(50, 50, 60, 60, 0, 128, 0, bf)
form1.Circle(100, 100, 10, cBlack)
form1.Circle(150, 100, 10, cRed, f)
SetTransparentColor(cRed)
form1.DrawImage(""sprite.bmp"", 0, 150)
form1.DrawImage(""sprite.bmp"", 20, 150, true)
End Sub
Sub Clear
form1.Cls
form1.Image = ""sprite.bmp""
End Sub", dir =>
			{
				using (var bg = new Bitmap(10, 10))
				{
					using (var g = Graphics.FromImage(bg))
						g.Clear(Color.Cyan);
					bg.SetPixel(1, 1, Color.Blue);
					bg.Save(System.IO.Path.Combine(dir, "bg.bmp"), System.Drawing.Imaging.ImageFormat.Bmp);
				}
				// A 24-bit image, red but for a green centre pixel.
				using (var s = new Bitmap(3, 3, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
				using (var g = Graphics.FromImage(s))
				{
					g.Clear(Color.Red);
					s.SetPixel(1, 1, Color.Lime);
					s.Save(System.IO.Path.Combine(dir, "sprite.bmp"), System.Drawing.Imaging.ImageFormat.Bmp);
				}
			}))
			{
				Bitmap b = Picture(p, "form1");
				Func<int, int, int> at = (x, y) => b.GetPixel(x, y).ToArgb();
				// Reading form1.Image yields a text naming the form's picture, not pixel data.
				Assert.Equal("~form1.image", p.Global("img"));
				// bg.bmp is drawn unscaled at the top left, and the tests expect yellow beyond its
				// 10 by 10 area.
				Assert.Equal(Color.Blue.ToArgb(), at(1, 1));
				Assert.Equal(Color.Cyan.ToArgb(), at(5, 5));
				Assert.Equal(Color.Yellow.ToArgb(), at(12, 12));
				Assert.Equal(Color.Red.ToArgb(), at(10, 50));
				// A box is its outline, a filled box includes its corners.
				Assert.Equal(Color.Blue.ToArgb(), at(30, 55));
				Assert.Equal(Color.Yellow.ToArgb(), at(35, 55));
				// The three-number colour with bf fills from 50,50 through 60,60 inclusive.
				Assert.Equal(Color.FromArgb(0, 128, 0).ToArgb(), at(55, 55));
				Assert.Equal(Color.FromArgb(0, 128, 0).ToArgb(), at(60, 60));
				// A radius-10 circle around 100,100 passes through 90,100, and without f its
				// inside stays unfilled.
				Assert.Equal(Color.Black.ToArgb(), at(90, 100));
				Assert.Equal(Color.Yellow.ToArgb(), at(100, 100));
				Assert.Equal(Color.Red.ToArgb(), at(150, 100));
				// Without the last argument the sprite is copied whole, red border included. With
				// true, its red pixels are skipped and the lime centre lands at 21,151.
				Assert.Equal(Color.Red.ToArgb(), at(0, 150));
				Assert.Equal(Color.Yellow.ToArgb(), at(20, 150));
				Assert.Equal(Color.Lime.ToArgb(), at(21, 151));
				p.Call("clear");
				// Cls clears the earlier line at 10,50, and setting Image puts the sprite at 0,0.
				Assert.Equal(Color.Red.ToArgb(), at(0, 0));
				Assert.Equal(Color.Yellow.ToArgb(), at(10, 50));
			}
		}

		[Fact]
		public void ForeLayerIsShownOverThePictureAndFEraseUncoversIt()
		{
			using (var p = TestProgram.Load(@"@form name=form1 text=""F"" pic="""" back=-16776961
Sub App_Start
form1.ForeLayer = true
form1.FLine(0, 0, 99, 99, cRed, bf)
form1.FCircle(150, 150, 5, cGreen, f)
form1.FErase(10, 10, 19, 19)
SetTransparentColor(0, 255, 0)
form1.FErase(30, 30, 39, 39)
End Sub
Sub Bad
form1.ForeLayer = ""yes""
End Sub"))
			{
				var form = (CEnhancedForm)p.Control("form1");
				// With ForeLayer on, drawing goes to a separate layer, so the picture itself keeps
				// its blue background.
				Assert.Equal(Color.Blue.ToArgb(), Picture(p, "form1").GetPixel(50, 50).ToArgb());
				// screenX and screenY size a bitmap that covers the whole form. Painting the
				// background and then the foreground composes the two layers as the screen would.
				using (var shown = new Bitmap(CRunner.screenX, CRunner.screenY))
				using (var g = Graphics.FromImage(shown))
				{
					var e = new PaintEventArgs(g, new Rectangle(0, 0, shown.Width, shown.Height));
					Raise(form, "OnPaintBackground", e);
					Raise(form, "OnPaint", e);
					Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(50, 50).ToArgb());
					Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(9, 20).ToArgb());
					// FErase from 10,10 to 19,19 uncovers the picture inclusively, and 9,20 lies
					// outside that rectangle.
					Assert.Equal(Color.Blue.ToArgb(), shown.GetPixel(10, 10).ToArgb());
					Assert.Equal(Color.Blue.ToArgb(), shown.GetPixel(19, 19).ToArgb());
					// FErase fills with the layer's own key, whatever the transparent colour is now.
					Assert.Equal(Color.Blue.ToArgb(), shown.GetPixel(30, 30).ToArgb());
					Assert.Equal(Color.Green.ToArgb(), shown.GetPixel(150, 150).ToArgb());
					Assert.Equal(Color.Blue.ToArgb(), shown.GetPixel(120, 120).ToArgb());
				}
				// Assigning "yes" to ForeLayer is reported as an error of its line.
				Assert.StartsWith("Line number: 11\r\n", Assert.Throws<CException>(() => p.Call("bad")).Message);
			}
		}

		[Fact]
		public void EventsRunTheirSubsWithTheirArguments()
		{
			// p is created outside the using block so that its globals can still be read after it
			// is disposed.
			var p = TestProgram.Load(@"@form name=form1 text=""E"" pic="""" back=-1
Sub Globals
r = """"
End Sub
Sub App_Start
AddForm(""form2"", ""Two"")
AddEvent(""form2"", ""mousemove"", ""moved"")
End Sub
Sub Shut
form1.Show
form2.Show
form2.Close
form2.Show
form1.Close
End Sub
Sub form1_MouseDown(x, y)
r = r & ""d"" & x & "","" & y & sender & "";""
End Sub
Sub form1_MouseUp(x, y)
r = r & ""u"" & x & "","" & y & "";""
End Sub
Sub form1_KeyPress(k)
r = r & ""k"" & k & sender & "";""
End Sub
Sub form1_Close
r = r & ""c"" & sender & "";""
End Sub
Sub form2_Close
r = r & ""c"" & sender & "";""
End Sub
Sub Moved(x, y)
r = r & ""m"" & x & "","" & y & sender & "";""
End Sub");
			using (p)
			{
				var form1 = p.Control("form1");
				Raise(form1, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 7, 0));
				Raise(form1, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 6, 8, 0));
				Raise(form1, "OnKeyPress", new KeyPressEventArgs('q'));
				// AddEvent ties form2's mouse moves to the sub Moved, which still sees form2 as
				// its sender.
				Raise(p.Control("form2"), "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 3, 4, 0));
				p.Call("shut");
				// Only the main form is closed; form2 is hidden, and shown again.
				Assert.Equal("d5,7form1;u6,8;kqform1;m3,4form2;cform2;cform1;", p.Global("r"));
				Assert.True(((Form)p.Control("form2")).Visible);
				((Form)p.Control("form2")).Close();
			}
			// The end of the program does not run a hidden form's close sub again.
			Assert.Equal("d5,7form1;u6,8;kqform1;m3,4form2;cform2;cform1;cform2;", p.Global("r"));
		}
	}
}
