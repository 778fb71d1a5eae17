/*
 * Gives scripts picture boxes, made either by the addImage statement or from a designer record.
 * Both paths key the box in CRunner.htControls by its lower-cased name, add it to the control
 * named as its parent and hook the click sub when one exists. Property serves the image and mode
 * members after the shared properties. The image is set from a file or reference string through
 * CRunner.BitmapFromString, and the mode from a PictureBoxSizeMode name through SetMode, which
 * ShortAdd and the mode assignment both use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
	/// <summary>
	/// Script-side wrapper for an image (a PictureBox): its picture, its size mode and the click
	/// sub.
	/// </summary>
	public class CImage : CControls
	{
		public CImage(CRunner CRunner) : base(CRunner)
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
			CEnhancedImage img = (CEnhancedImage)wc.control;

			place.WordI++;
			string property = CRunner.nextWord(true, ref place).Value;
			if(assign)
				place.WordI++;

			if(CRunner.htSharedProperties.Contains(property))
				return CRunner.SharedProperties(
					img, property, ref place, assign, ref locals);

			switch(property)
			{
				case "image":
					if(assign)
					{
						// The string may name a file or an image reference, and whatever
						// BitmapFromString returns replaces the box's current picture.
						RunReturn rr = CRunner.RunCode(place, STRING, true, ref locals);
						place = rr.place;
						img.Image = CRunner.BitmapFromString(rr.vString);
						return new MethodReturn(place);
					}
					// Read as a reference, which BitmapFromString turns into a copy of the
					// picture, as the form's image is read.
					return new MethodReturn(place, "~" + img.name + ".image", 0);

				case "mode":
					if(assign)
					{
						RunReturn rr = CRunner.RunCode(place, STRING, true, ref locals);
						place = rr.place;
						SetMode(img, rr.vString);
						return new MethodReturn(place);
					}
					// Returns the enum name, such as "Zoom", which SetMode accepts back unchanged
					// because it parses without regard to case.
					return new MethodReturn(place, img.SizeMode.ToString(), 0);
				//No default
			}
			return new MethodReturn(place);
		}

		/// <summary>
		/// The mode is a PictureBoxSizeMode name; an empty one (the designer's default) keeps the
		/// current mode.
		/// </summary>
		private static void SetMode(CEnhancedImage img, string mode)
		{
			// Enum.Parse ignores case here, so "zoom" and "Zoom" both give
			// PictureBoxSizeMode.Zoom. A name that is no member of the enum throws
			// ArgumentException.
			if(mode != "")
				img.SizeMode = (PictureBoxSizeMode)Enum.Parse(
					typeof(PictureBoxSizeMode), mode, true);
		}

		#endregion
		#region ADD/REMOVE

		/// <summary>
		/// Reads, in order, the parent's bare name and then expressions for the name, left, top,
		/// width and height. Each WordI++ steps onto the separator before the next argument, and
		/// the last one steps past the closing word. A new box is visible, with the default mode
		/// and no picture.
		/// </summary>
		public MethodReturn addImage(Place place, ref Locals locals)
		{
			place.WordI++;
			//This is newForm, the name of the Form. Name should not be in quotes.
			string parentName = CRunner.nextWord(true, ref place).Value;

			place.WordI++;
			RunReturn rr = CRunner.RunCode(place, true, true, ref locals);
			place = rr.place;
			string name = rr.vString.ToLower();

			place.WordI++;
			rr = CRunner.RunCode(place, false, true, ref locals);
			place = rr.place;
			int left = (int)rr.vDouble;

			place.WordI++;
			rr = CRunner.RunCode(place, false, true, ref locals);
			place = rr.place;
			int top = (int)rr.vDouble;

			place.WordI++;
			rr = CRunner.RunCode(place, false, true, ref locals);
			place = rr.place;
			int width = (int)rr.vDouble;

			place.WordI++;
			rr = CRunner.RunCode(place, false, true, ref locals);
			place = rr.place;
			int height = (int)rr.vDouble;

			place.WordI++;

			CEnhancedImage img = new CEnhancedImage();
			// The box is keyed by its lower-cased name before its properties are set.
			// Hashtable.Add throws when the name is already in use.
			CRunner.htControls.Add(name, new WrapControl(img, this));
			img.name = name;
			img.Left = left;
			img.Top = top;
			img.Width = width;
			img.Height = height;
			img.Visible = true;

			// For a parent that is not registered yet, the Hashtable gives null and reading its
			// control throws, so parents must be created before their children.
			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(img);
			AddEvents(img);
			return new MethodReturn(place);
		}

		private void AddEvents(CEnhancedImage img)
		{
			if(CRunner.htSubs.Contains(img.name+"_click"))
				img.Click += new EventHandler(Click);
		}

		public override void AddRunTimeEvent(object sender, string eventName)
		{
			CEnhancedImage img = (CEnhancedImage)sender;

			switch(eventName)
			{
				case "click":
					img.Click += new EventHandler(Click);
					break;
				//No default
			}
		}

		#endregion
		#region EVENTS

		private void Click(object sender, EventArgs e)
		{
			CEnhancedImage img = (CEnhancedImage)sender;

			Place sp = (Place)CRunner.htSubs[
				img.name+"_click"];
			string[] variables = new string[]{
				img.name};
			CRunner.StartSub(ref CRunner.nullPlace, variables, 
				ref CRunner.nullLocals, sp);
		}

		#endregion

		public void ShortAdd(string s)
		{
			CEnhancedImage img = new CEnhancedImage();
			string parentName, name, mode, picFile;
			Color backColor;
			int left, top, width, height;
			bool enabled, visible;

			CBuildDesigner.ImageGetProperties(s, out parentName, out name, 
				out left, out top, out width, out height, out mode, 
				out picFile, out backColor, out enabled, out visible);

			img.name = name.ToLower();
			img.Left = left;
			img.Top = top;
			img.Width = width;
			img.Height = height;
			img.BackColor = backColor;
			img.Enabled = enabled;
			img.Visible = visible;
			SetMode(img, mode);
			// An empty file name in the record means no picture, and the box is left empty.
			if(picFile != "")
				img.Image = CRunner.BitmapFromString(picFile);
			CRunner.htControls.Add(img.name, new WrapControl(img, this));

			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(img);
			AddEvents(img);
		}
	}
}
