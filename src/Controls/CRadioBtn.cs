using System;
using System.Drawing;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
	/// <summary>
	/// Script-side wrapper for a radio button; a bare reference to the control means its Checked
	/// value.
	/// </summary>
	public class CRadioBtn : CControls
	{
		public CRadioBtn(CRunner CRunner) : base(CRunner)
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
			CEnhancedRadioBtn rdo = (CEnhancedRadioBtn)wc.control;

			string property;
			// With no ".property" after the name, the property defaults to "checked", so "rdo = 1"
			// and "x = rdo" work directly.
			if(CRunner.CheckNextWord(place))
			{
				Word w = CRunner.nextWord(false, ref place);
				if(w.Value == "."){
					place.WordI++;
					w = CRunner.nextWord(true, ref place);
					property = w.Value;
				}
				else
					property = "checked";
			}
			else
				property = "checked";

			if(assign)
				place.WordI++;

			switch(property)
			{
				case "checked":
				{
					if(assign)
					{
						RunReturn rr = CRunner.RunCode(
							place
							, true
							, true
							, ref locals
						);
						place = rr.place;

						// Only the strings "true", "false", "1" and "0" are accepted; anything
						// else is a syntax error.
						if(rr.vString == "false" || rr.vString == "0")
						{
							rdo.Checked = false;
							return new MethodReturn(place);
						}
						else if(rr.vString == "true" || rr.vString == "1")
						{
							rdo.Checked = true;
							return new MethodReturn(place);
						}
						else
							CRunner.ThrowError("Syntax error", place.LineI);
					}
					else
					{
						// Read back as lower-case "true" or "false", which can be assigned back
						// unchanged.
						string rdoText = rdo.Checked.ToString(CRunner.cul)
							.ToLower();

						return new MethodReturn(place, rdoText, 0);
					}
					// Reached only after ThrowError; the shared-property lookup then runs with
					// "checked".
					break;
				}//No default
			}

			if(CRunner.htSharedProperties.Contains(property))
				return CRunner.SharedProperties(
					rdo, property, ref place, assign, ref locals);
			return new MethodReturn(place);
		}

		#endregion
		#region ADD/REMOVE

		public MethodReturn addRadioBtn(Place place, ref Locals locals)
		{
			Color textColor = Color.Black;
			place.WordI++;
			//This is newForm, the name of the Form. Name should not be in quotes.
			string parentName = CRunner.nextWord(true, ref place).Value;

			place.WordI++;
			RunReturn rr = CRunner.RunCode(place, true, true, ref locals);
			place = rr.place;
			//We then make 'Name' always be lower case.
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
			rr = CRunner.RunCode(place, true, true, ref locals);
			place = rr.place;
			string text = rr.vString;

			// Script-created radio buttons get the same fixed grey background and black text as
			// buttons.
			Color backColor = Color.FromArgb(255, 212, 208, 200);
			place.WordI++;

			CEnhancedRadioBtn rdo = new CEnhancedRadioBtn();
			// A duplicate name throws here, before the control is set up or parented.
			CRunner.htControls.Add(name, new WrapControl(rdo, this));
			rdo.name = name;
			rdo.Left = left;
			rdo.Top = top;
			rdo.Height = height;
			rdo.Width = width;
			rdo.Text = text;
			rdo.BackColor = backColor;
			rdo.ForeColor = textColor;
			rdo.Visible = true;
			
			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(rdo);
			AddEvents(rdo);
			return new MethodReturn(place);
		}

		/// <summary>
		/// Only click is routed for radio buttons.
		/// </summary>
		private void AddEvents(CEnhancedRadioBtn rdo)
		{
			if(CRunner.htSubs.Contains(rdo.name+"_click"))
				rdo.Click += new EventHandler(Click);
		}

		public override void AddRunTimeEvent(object sender, string eventName)
		{
			CEnhancedRadioBtn rdo = (CEnhancedRadioBtn)sender;

			switch(eventName)
			{
				case "click": 
					rdo.Click += new EventHandler(Click);
					break;
				//No default
			}
		}

		#endregion
		#region EVENTS

		private void Click(object sender, EventArgs e)
		{
			CEnhancedRadioBtn rdo = (CEnhancedRadioBtn)sender;

			// Clicks are dropped while the owning form is inactive. A radio button is either
			// directly on a form or one container deep; any deeper nesting fails the cast.
			if(rdo.Parent is Form)
			{
				if(!((CEnhancedForm)rdo.Parent).activeState)
					return;
			}
			else if(!((CEnhancedForm)rdo.Parent.Parent).activeState)
				return;

			Place sp = (Place)CRunner.htSubs[
				rdo.name + "_click" ];
			string[] variables = new string[] {
				rdo.name };
			CRunner.StartSub(
				ref CRunner.nullPlace
				, variables
				, ref CRunner.nullLocals
				, sp
			);
		}

		#endregion

		public void ShortAdd(string s)
		{
			CEnhancedRadioBtn rdo = new CEnhancedRadioBtn();
			string parentName, name, text;
			Color backColor, textColor;
			int left, top, width, height;
			bool enabled, visible, check;
			float fontSize;

			// Unlike addRadioBtn, designer data also carries the initial checked state.
			CBuildDesigner.RadioBtnGetProperties(s, out parentName, out name, 
				out left, out top, out width, out height, out text, 
				out backColor,out textColor, out enabled, out visible, out 
				check, out fontSize);

			rdo.name = name.ToLower();
			rdo.Left = left;
			rdo.Top = top;
			rdo.Width = width;
			rdo.Height = height;
			rdo.Text = text;
			rdo.BackColor = backColor;
			rdo.ForeColor = textColor;
			rdo.Enabled = enabled;
			rdo.Visible = visible;
			// Checked is set before the Click handler is attached, so the initial state never runs
			// the script's sub.
			rdo.Checked = check;
			rdo.Font = new Font(rdo.Font.Name, fontSize,rdo.Font.Style);
			CRunner.htControls.Add(rdo.name, new WrapControl(rdo, this));
			
			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(rdo);
			AddEvents(rdo);
		}
	}
}
