using System;
using System.Drawing;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
	/// <summary>
	/// Script-side wrapper for an image button, which only the designer makes: its picture, its
	/// text and the click sub.
	/// </summary>
	public class CImageButton : CControls
	{
		public CImageButton(CRunner CRunner) : base(CRunner)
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
			CEnhancedImageButton ib = (CEnhancedImageButton)wc.control;

			place.WordI++;
			string property = CRunner.nextWord(true, ref place).Value;
			if(assign)
				place.WordI++;

			if(CRunner.htSharedProperties.Contains(property))
				return CRunner.SharedProperties(
					ib, property, ref place, assign, ref locals);

			switch(property)
			{
				case "image":
					if(assign)
					{
						RunReturn rr = CRunner.RunCode(place, STRING, true, ref locals);
						place = rr.place;
						SetImage(ib, rr.vString);
						ib.Invalidate();
						return new MethodReturn(place);
					}
					return new MethodReturn(place, "~" + ib.name + ".image", 0);
				//No default
			}
			return new MethodReturn(place);
		}

		/// <summary>
		/// The transparent colour is taken when the image is set, as SetTransparentColor left it.
		/// Mono's libgdiplus paints the keyed pixels of a 24-bit image white; those of a 32-bit
		/// copy are left out.
		/// </summary>
		private void SetImage(CEnhancedImageButton ib, string s)
		{
			ib.image = new Bitmap(CRunner.BitmapFromString(s));
			ib.transColor = CRunner.TransColor;
		}

		#endregion
		#region ADD/REMOVE

		private void AddEvents(CEnhancedImageButton ib)
		{
			if(CRunner.htSubs.Contains(ib.name+"_click"))
				ib.Click += new EventHandler(Click);
		}

		public override void AddRunTimeEvent(object sender, string eventName)
		{
			CEnhancedImageButton ib = (CEnhancedImageButton)sender;

			switch(eventName)
			{
				case "click":
					ib.Click += new EventHandler(Click);
					break;
				//No default
			}
		}

		#endregion
		#region EVENTS

		private void Click(object sender, EventArgs e)
		{
			CEnhancedImageButton ib = (CEnhancedImageButton)sender;

			Place sp = (Place)CRunner.htSubs[
				ib.name+"_click"];
			string[] variables = new string[]{
				ib.name};
			CRunner.StartSub(ref CRunner.nullPlace, variables, 
				ref CRunner.nullLocals, sp);
		}

		#endregion

		public void ShortAdd(string s)
		{
			CEnhancedImageButton ib = new CEnhancedImageButton();
			string parentName, name, text, mode, picFile;
			Color backColor, textColor;
			int left, top, width, height;
			bool transparent, enabled, visible;
			float fontSize;

			// The record's image mode is read to keep the stream in step; the image is always
			// drawn in the middle.
			CBuildDesigner.ImageButtonGetProperties(s, out parentName, out name, 
				out left, out top, out width, out height, out text, 
				out backColor, out textColor, out mode, out picFile, 
				out transparent, out enabled, out visible, out fontSize);

			ib.name = name.ToLower();
			ib.Left = left;
			ib.Top = top;
			ib.Width = width;
			ib.Height = height;
			ib.Text = text;
			ib.BackColor = backColor;
			ib.ForeColor = textColor;
			ib.Enabled = enabled;
			ib.Visible = visible;
			ib.transparent = transparent;
			if(picFile != "")
				SetImage(ib, picFile);
			ib.Font = new Font(ib.Font.Name, fontSize, ib.Font.Style);
			CRunner.htControls.Add(ib.name, new WrapControl(ib, this));

			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(ib);
			AddEvents(ib);
		}
	}
}
