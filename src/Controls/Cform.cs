/*
 * Lets scripts create windows and draw on them. A form is keyed in CRunner.htControls by its
 * lower-cased name and owns two bitmaps. The first is frm.picture, drawn by line, circle,
 * drawimage, cls and image; the second is an optional fore layer, switched on by forelayer and
 * drawn by the f-prefixed members. Every drawing step paints into a bitmap and then invalidates
 * the form so that it repaints. The mouse, keypress and close subs are hooked when defined, and
 * every form gets the Closing handler, which hides all forms but the main one instead of closing
 * them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
	/// <summary>
	/// Script-side wrapper for a form: shows and closes it, draws into its picture and fore layer
	/// and runs the script's mouse, keypress and close subs.
	/// </summary>
	public class Cform : CControls
	{
		public Cform(CRunner CRunner) : base(CRunner)
		{
		}

		#region GET AND ASSIGN PROPERTIES

		protected override MethodReturn Property(
			string name
			, Place place
			, bool assign
			, ref Locals locals
		)
		{
			WrapControl wc = (WrapControl)CRunner.htControls[name];
			CEnhancedForm frm = (CEnhancedForm)wc.control;

			place.WordI++;
			string property = CRunner.nextWord(true, ref place).Value;
			// In a statement this skips "=" or the "(" of the drawing members.
			if(assign)
				place.WordI++;

			if(CRunner.htSharedProperties.Contains(property))
				return CRunner.SharedProperties(
					frm, property, ref place, assign, ref locals);

			switch(property)
			{
				case "show":
					// The first form shown is the one the start runs the message loop on.
					if(CRunner.mainForm == null)
						CRunner.mainForm = frm;
					// shownForm always follows the latest show, while mainForm keeps the first
					// form for the rest of the run.
					CRunner.shownForm = frm;
					// Without a window manager (Xvfb) no Activated event comes.
					frm.activeState = true;
					frm.Show();
					return new MethodReturn(place);

				case "close":
					// A form never shown would be disposed at once, without its closing events.
					if(frm.Visible)
						frm.Close();
					return new MethodReturn(place);

				case "cls":
					// Clears only the picture; the fore layer, if it is on, keeps its drawing.
					Fill(frm, frm.picture, new SolidBrush(frm.BackColor));
					return new MethodReturn(place);

				case "image":
					if(assign)
					{
						RunReturn rr = CRunner.RunCode(place, STRING, true, ref locals);
						place = rr.place;
						DrawPicture(frm, rr.vString);
						return new MethodReturn(place);
					}
					return new MethodReturn(place, "~" + frm.name + ".image", 0);

				case "forelayer":
					if(assign)
					{
						RunReturn rr = CRunner.RunCode(place, STRING, true, ref locals);
						place = rr.place;
						if(rr.vString == "false" || rr.vString == "0")
							frm.foreLayer = null;
						else if(rr.vString == "true" || rr.vString == "1")
						{
							frm.foreKey = CRunner.TransColor;
							// Each switch-on makes a new layer the size of the picture, so
							// anything drawn on an earlier layer is gone. The layer starts filled
							// with CRunner.foreBrush.
							frm.foreLayer = new Bitmap(frm.picture.Width, frm.picture.Height);
							Fill(frm, frm.foreLayer, CRunner.foreBrush);
						}
						else
							CRunner.ThrowError("Syntax error", place.LineI);
						frm.Invalidate();
						return new MethodReturn(place);
					}
					return new MethodReturn(place,
						(frm.foreLayer != null).ToString(CRunner.cul).ToLower(), 0);

				case "line":
					return Line(frm, frm.picture, place, ref locals);
				case "fline":
					// The f-prefixed members draw into frm.foreLayer, which is null until
					// forelayer is set true, so they need the layer switched on first.
					return Line(frm, frm.foreLayer, place, ref locals);
				case "circle":
					return Circle(frm, frm.picture, place, ref locals);
				case "fcircle":
					return Circle(frm, frm.foreLayer, place, ref locals);
				case "drawimage":
					return DrawImage(frm, frm.picture, place, ref locals);
				case "fdrawimage":
					return DrawImage(frm, frm.foreLayer, place, ref locals);

				case "ferase":
				{
					// Reads x1, y1, x2 and y2; the two corners may come in either order.
					int x1 = ReadInt(ref place, ref locals);
					place.WordI++;
					int y1 = ReadInt(ref place, ref locals);
					place.WordI++;
					int x2 = ReadInt(ref place, ref locals);
					place.WordI++;
					int y2 = ReadInt(ref place, ref locals);
					place.WordI++;
					// The layer's own key lets the picture under the rectangle show again.
					Graphics g = Graphics.FromImage(frm.foreLayer);
					// Both corners are included. For x1 = 10 and x2 = 4, left is 4 and width is 7,
					// covering columns 4 to 10.
					g.FillRectangle(new SolidBrush(frm.foreKey), Math.Min(x1, x2), Math.Min(y1, y2),
						Math.Abs(x2 - x1) + 1, Math.Abs(y2 - y1) + 1);
					g.Dispose();
					frm.Invalidate();
					return new MethodReturn(place);
				}
				//No default
			}
			return new MethodReturn(place);
		}

		/// <summary>
		/// Evaluates one numeric expression and moves place to where RunCode stopped; the cast to
		/// int drops any fraction.
		/// </summary>
		private int ReadInt(ref Place place, ref Locals locals)
		{
			RunReturn rr = CRunner.RunCode(place, MATH, true, ref locals);
			place = rr.place;
			return (int)rr.vDouble;
		}

		/// <summary>
		/// Reads the optional last argument (b, bf or f) that GetColor leaves; "" when there is none.
		/// </summary>
		private string ReadMode(ref Place place)
		{
			if(CRunner.nextWord(false, ref place).Value != ",")
				return "";
			place.WordI++;
			return CRunner.nextWord(true, ref place).Value;
		}

		/// <summary>
		/// Arguments are x1, y1, x2, y2, a colour read by GetColor and an optional mode; the final
		/// step moves past the closing word.
		/// </summary>
		private MethodReturn Line(CEnhancedForm frm, Bitmap bmp, Place place,
			ref Locals locals)
		{
			int x1 = ReadInt(ref place, ref locals);
			place.WordI++;
			int y1 = ReadInt(ref place, ref locals);
			place.WordI++;
			int x2 = ReadInt(ref place, ref locals);
			place.WordI++;
			int y2 = ReadInt(ref place, ref locals);
			place.WordI++;
			Color color = CRunner.GetColor(ref place, ref locals);
			string mode = ReadMode(ref place);
			place.WordI++;

			Graphics g = Graphics.FromImage(bmp);
			Pen pen = new Pen(color);
			int left = Math.Min(x1, x2), top = Math.Min(y1, y2);
			// Outline and fill cover the same pixels. For (2, 3) to (5, 7), DrawRectangle gets
			// width 3 and height 4 and, drawing both edges, spans columns 2 to 5; the fill needs
			// width 4 and height 5 for the same span. Any other mode, or none, draws a plain line.
			if(mode == "b")
				g.DrawRectangle(pen, left, top, Math.Abs(x2 - x1), Math.Abs(y2 - y1));
			else if(mode == "bf")
				g.FillRectangle(new SolidBrush(color), left, top,
					Math.Abs(x2 - x1) + 1, Math.Abs(y2 - y1) + 1);
			else
				g.DrawLine(pen, x1, y1, x2, y2);
			pen.Dispose();
			g.Dispose();
			frm.Invalidate();
			return new MethodReturn(place);
		}

		/// <summary>
		/// Arguments are the centre's x and y, the radius, a colour and an optional mode, where
		/// only "f" fills the circle.
		/// </summary>
		private MethodReturn Circle(CEnhancedForm frm, Bitmap bmp, Place place,
			ref Locals locals)
		{
			int x = ReadInt(ref place, ref locals);
			place.WordI++;
			int y = ReadInt(ref place, ref locals);
			place.WordI++;
			int r = ReadInt(ref place, ref locals);
			place.WordI++;
			Color color = CRunner.GetColor(ref place, ref locals);
			string mode = ReadMode(ref place);
			place.WordI++;

			Graphics g = Graphics.FromImage(bmp);
			// The ellipse's bounding box is centred on (x, y). For x = 50, y = 40 and r = 10, the
			// box is at (40, 30) and sized 20 by 20.
			if(mode == "f")
				g.FillEllipse(new SolidBrush(color), x - r, y - r, 2 * r, 2 * r);
			else
			{
				Pen pen = new Pen(color);
				g.DrawEllipse(pen, x - r, y - r, 2 * r, 2 * r);
				pen.Dispose();
			}
			g.Dispose();
			frm.Invalidate();
			return new MethodReturn(place);
		}

		/// <summary>
		/// Arguments are an image string, the x and y of its top left corner, and an optional flag.
		/// The image is drawn at its own size, with no scaling.
		/// </summary>
		private MethodReturn DrawImage(CEnhancedForm frm, Bitmap bmp, Place place,
			ref Locals locals)
		{
			RunReturn rr = CRunner.RunCode(place, STRING, true, ref locals);
			place = rr.place;
			place.WordI++;
			// Not disposed: for an image list this is the list's own bitmap.
			Bitmap img = CRunner.BitmapFromString(rr.vString);
			int x = ReadInt(ref place, ref locals);
			place.WordI++;
			int y = ReadInt(ref place, ref locals);
			bool transparent = false;
			if(CRunner.nextWord(false, ref place).Value == ",")
			{
				place.WordI++;
				rr = CRunner.RunCode(place, STRING, true, ref locals);
				place = rr.place;
				transparent = rr.vString == "true" || rr.vString == "1";
			}
			place.WordI++;

			Graphics g = Graphics.FromImage(bmp);
			ImageAttributes ia = new ImageAttributes();
			if(transparent)
			{
				// Mono's libgdiplus paints the keyed pixels of a 24-bit image white; those of a
				// 32-bit copy are left out.
				img = new Bitmap(img);
				// Low and high key are the same colour, so only pixels exactly equal to TransColor
				// are left out.
				ia.SetColorKey(CRunner.TransColor, CRunner.TransColor);
			}
			g.DrawImage(img, new Rectangle(x, y, img.Width, img.Height), 0, 0,
				img.Width, img.Height, GraphicsUnit.Pixel, ia);
			g.Dispose();
			frm.Invalidate();
			return new MethodReturn(place);
		}

		/// <summary>
		/// Invalidate only queues a repaint, so the drawing DrawPicture does after this call still
		/// shows when the form repaints.
		/// </summary>
		private void Fill(CEnhancedForm frm, Bitmap bmp, Brush brush)
		{
			Graphics g = Graphics.FromImage(bmp);
			g.FillRectangle(brush, 0, 0, bmp.Width, bmp.Height);
			g.Dispose();
			frm.Invalidate();
		}

		/// <summary>
		/// Fills the picture with the back colour and draws the image file (or "~name.index") at
		/// its top left corner; an empty file leaves the back colour alone.
		/// </summary>
		private void DrawPicture(CEnhancedForm frm, string file)
		{
			Fill(frm, frm.picture, new SolidBrush(frm.BackColor));
			if(file == "")
				return;
			Bitmap img = CRunner.BitmapFromString(file);
			Graphics g = Graphics.FromImage(frm.picture);
			g.DrawImage(img, 0, 0, img.Width, img.Height);
			g.Dispose();
		}

		#endregion
		#region ADD/REMOVE

		/// <summary>
		/// Reads the name and the title bar text as expressions. The new form has a white back
		/// colour and a blank picture, has no parent, and stays hidden until the script calls show.
		/// </summary>
		public MethodReturn addForm(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr = CRunner.RunCode(place, STRING, true, ref locals);
			place = rr.place;
			string name = rr.vString.ToLower();

			place.WordI++;
			rr = CRunner.RunCode(place, STRING, true, ref locals);
			place = rr.place;
			string text = rr.vString;
			place.WordI++;

			CEnhancedForm frm = new CEnhancedForm();
			CRunner.htControls.Add(name, new WrapControl(frm, this));
			frm.name = name;
			frm.Text = text;
			frm.BackColor = Color.White;
			DrawPicture(frm, "");
			AddEvents(frm);
			return new MethodReturn(place);
		}

		private void AddEvents(CEnhancedForm frm)
		{
			if(CRunner.htSubs.Contains(frm.name+"_mousedown"))
				frm.MouseDown += new MouseEventHandler(MouseDown);
			if(CRunner.htSubs.Contains(frm.name+"_mouseup"))
				frm.MouseUp += new MouseEventHandler(MouseUp);
			if(CRunner.htSubs.Contains(frm.name+"_mousemove"))
				frm.MouseMove += new MouseEventHandler(MouseMove);
			if(CRunner.htSubs.Contains(frm.name+"_keypress"))
				frm.KeyPress += new KeyPressEventHandler(KeyPress);
			if(CRunner.htSubs.Contains(frm.name+"_close"))
				frm.Closed += new EventHandler(Close);
			// Hooked for every form, with or without a close sub, because this handler decides
			// whether the form is hidden or really closed.
			frm.Closing += new CancelEventHandler(Closing);
		}

		public override void AddRunTimeEvent(object sender, string eventName)
		{
			CEnhancedForm frm = (CEnhancedForm)sender;

			switch(eventName)
			{
				case "mousedown":
					frm.MouseDown += new MouseEventHandler(MouseDown);
					break;
				case "mouseup":
					frm.MouseUp += new MouseEventHandler(MouseUp);
					break;
				case "mousemove":
					frm.MouseMove += new MouseEventHandler(MouseMove);
					break;
				case "keypress":
					frm.KeyPress += new KeyPressEventHandler(KeyPress);
					break;
				case "close":
					frm.Closed += new EventHandler(Close);
					break;
				//No default
			}
		}

		#endregion
		#region EVENTS

		private void MouseDown(object sender, MouseEventArgs e)
		{
			Mouse((CEnhancedForm)sender, "_mousedown", e);
		}

		private void MouseUp(object sender, MouseEventArgs e)
		{
			Mouse((CEnhancedForm)sender, "_mouseup", e);
		}

		private void MouseMove(object sender, MouseEventArgs e)
		{
			Mouse((CEnhancedForm)sender, "_mousemove", e);
		}

		/// <summary>
		/// The sub gets the pointer's X and Y relative to the form's client area, then the form's
		/// name.
		/// </summary>
		private void Mouse(CEnhancedForm frm, string eventName, MouseEventArgs e)
		{
			Place sp = (Place)CRunner.htSubs[frm.name + eventName];
			string[] variables = new string[]{
				e.X.ToString(CRunner.cul),
				e.Y.ToString(CRunner.cul),
				frm.name};
			CRunner.StartSub(ref CRunner.nullPlace, variables,
				ref CRunner.nullLocals, sp);
		}

		private void KeyPress(object sender, KeyPressEventArgs e)
		{
			CEnhancedForm frm = (CEnhancedForm)sender;

			Place sp = (Place)CRunner.htSubs[frm.name + "_keypress"];
			// The key arrives as a one-character string, followed by the form's name.
			string[] variables = new string[]{
				e.KeyChar.ToString(CRunner.cul),
				frm.name};
			CRunner.StartSub(ref CRunner.nullPlace, variables,
				ref CRunner.nullLocals, sp);
		}

		private void Close(object sender, EventArgs e)
		{
			CEnhancedForm frm = (CEnhancedForm)sender;

			Place sp = (Place)CRunner.htSubs[frm.name + "_close"];
			string[] variables = new string[]{
				frm.name};
			CRunner.StartSub(ref CRunner.nullPlace, variables,
				ref CRunner.nullLocals, sp);
		}

		/// <summary>
		/// Forms are made only once, so any form but the main one is hidden instead, to be shown
		/// again; CloseProgram closes only those still showing. Its close sub runs all the same.
		/// </summary>
		private void Closing(object sender, CancelEventArgs e)
		{
			CEnhancedForm frm = (CEnhancedForm)sender;
			// For the main form, or when CRunner.blnQuitFlag is set, the close goes ahead.
			if(frm == CRunner.mainForm || CRunner.blnQuitFlag)
				return;
			// Cancelling stops the Closed event from firing, so the close sub is called directly
			// below. The form stays in htControls and can be shown again by name.
			e.Cancel = true;
			frm.Hide();
			if(CRunner.htSubs.Contains(frm.name + "_close"))
				Close(frm, e);
		}

		#endregion

		/// <summary>
		/// Builds a form from its designer record.
		/// </summary>
		public void ShortAdd(string s)
		{
			CEnhancedForm frm = new CEnhancedForm();
			string name, text, picFile;
			Color backColor;

			CBuildDesigner.FormGetProperties(s, out name, out text, out picFile,
				out backColor);

			frm.name = name.ToLower();
			frm.Text = text;
			frm.BackColor = backColor;
			CRunner.htControls.Add(frm.name, new WrapControl(frm, this));
			// The record's back colour is set first, because DrawPicture fills the picture with it
			// before drawing picFile.
			DrawPicture(frm, picFile);
			AddEvents(frm);
		}
	}
}
