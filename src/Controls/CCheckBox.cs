/*
 * Wraps a check box for the scripting language. The control is built either from script arguments
 * in addCheckBox or from a designer string in ShortAdd. It is registered in CRunner.htControls
 * under its lowercased name and added to a parent control found by name. Property handles reading
 * and assigning "checked" itself and passes other registered names to CRunner.SharedProperties.
 * Click is attached only when the script defines a sub named after the control plus "_click",
 * either at creation or later through AddRunTimeEvent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
	public class CCheckBox : CControls
	{
		public CCheckBox(CRunner CRunner) : base(CRunner)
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
			CEnhancedCheckBox chb = (CEnhancedCheckBox)wc.control;

			string property;
			// When there is no next word, or the next word is not ".", the property defaults to
			// "checked", so the control name alone reads or assigns the checked state.
			if(CRunner.CheckNextWord(place))
			{
				Word w = CRunner.nextWord(false, ref place);
				if(w.Value == "."){
					// Steps past the "." so that the following word is taken as the property name.
					place.WordI++;
					w = CRunner.nextWord(true, ref place);
					property = w.Value;
				}
				else
					property = "checked";
			}
			else
				property = "checked";

			// When assigning, the word index moves one more word before the value expression is
			// evaluated.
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

						// Only the exact strings "false", "0", "true" and "1" are accepted. Any
						// other result, such as "True" or "2", goes to ThrowError with the current
						// line.
						if(rr.vString == "false" || rr.vString == "0")
						{
							chb.Checked = false;
							return new MethodReturn(place);
						}
						else if(rr.vString == "true" || rr.vString == "1")
						{
							chb.Checked = true;
							return new MethodReturn(place);
						}
						else
							CRunner.ThrowError("Syntax error", place.LineI);
					}
					else
					{
						// A read returns lowercase "true" or "false", which the assignment branch
						// accepts, so a read value can be assigned back unchanged.
						string cbText = chb.Checked.ToString(CRunner.cul)
							.ToLower();

						return new MethodReturn(place, cbText, 0);
					}
					break;
				}//No default
			}

			// Names other than "checked" go to the shared handler if registered there. An
			// unrecognised name returns an empty result at the current place.
			if(CRunner.htSharedProperties.Contains(property))
				return CRunner.SharedProperties(
					chb, property, ref place, assign, ref locals);
			return new MethodReturn(place);
		}

		#endregion
		#region ADD/REMOVE

		/// <summary>
		/// Reads arguments in a fixed order: the parent name as a bare word, then name, left, top,
		/// width, height and text. One word is skipped before each argument, and the place returned
		/// by each RunCode carries on to the next. Numbers are truncated by the int cast, so 12.9
		/// becomes 12.
		/// </summary>
		public MethodReturn addCheckBox(Place place, ref Locals locals)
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

			// Back colour is a fixed grey and text colour is black; addCheckBox takes no argument
			// for either.
			Color backColor = Color.FromArgb(255, 212, 208, 200);
			place.WordI++;

			CEnhancedCheckBox chb = new CEnhancedCheckBox();
			// The control is registered before its properties are set. Hashtable.Add throws if the
			// lowercased name is already present.
			CRunner.htControls.Add(name, new WrapControl(chb, this));
			chb.name = name;
			chb.Left = left;
			chb.Top = top;
			chb.Height = height;
			chb.Width = width;
			chb.Text = text;
			chb.BackColor = backColor;
			chb.ForeColor = textColor;
			chb.Visible = true;
			
			// The parent must already be registered under exactly this word, because the parent
			// name is not lowercased.
			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(chb);
			AddEvents(chb);
			return new MethodReturn(place);
		}

		/// <summary>
		/// Click is subscribed only when the matching sub exists, because the Click handler looks
		/// that sub up by the same key.
		/// </summary>
		private void AddEvents(CEnhancedCheckBox chb)
		{
			if(CRunner.htSubs.Contains(chb.name+"_click"))
				chb.Click += new EventHandler(Click);
		}

		/// <summary>
		/// Attaches a handler after creation. An event name other than "click" is ignored.
		/// </summary>
		public override void AddRunTimeEvent(object sender, string eventName)
		{
			CEnhancedCheckBox chb = (CEnhancedCheckBox)sender;

			switch(eventName)
			{
				case "click": 
					chb.Click += new EventHandler(Click);
					break;
				//No default
			}
		}

		#endregion
		#region EVENTS

		private void Click(object sender, EventArgs e)
		{
			CEnhancedCheckBox cb = (CEnhancedCheckBox)sender;

			// The sub runs only while the owning form's activeState is true. The form is either
			// the direct parent or, for a check box inside a container, the parent's parent.
			if(cb.Parent is Form)
			{
				if(!((CEnhancedForm)cb.Parent).activeState)
					return;
			}
			else if(!((CEnhancedForm)cb.Parent.Parent).activeState)
				return;

			Place sp = (Place)CRunner.htSubs[
				cb.name + "_click" ];
			// The sub receives one value, the control's name.
			string[] variables = new string[] {
				cb.name };
			CRunner.StartSub(
				ref CRunner.nullPlace
				, variables
				, ref CRunner.nullLocals
				, sp
			);
		}

		#endregion

		/// <summary>
		/// Uses CheckBoxGetProperties to pull every setting from the designer string. Unlike
		/// addCheckBox, it also applies enabled, visible, checked and font size.
		/// </summary>
		public void ShortAdd(string s)
		{
			CEnhancedCheckBox cb = new CEnhancedCheckBox();
			string parentName, name, text;
			Color backColor, textColor;
			int left, top, width, height;
			bool enabled, visible, check;
			float fontSize;

			CBuildDesigner.CheckBoxGetProperties(s, out parentName, out name, 
				out left, out top, out width, out height, out text, 
				out backColor,out textColor, out enabled, out visible, out 
				check, out fontSize);

			cb.name = name.ToLower();
			cb.Left = left;
			cb.Top = top;
			cb.Width = width;
			cb.Height = height;
			cb.Text = text;
			cb.BackColor = backColor;
			cb.ForeColor = textColor;
			cb.Enabled = enabled;
			cb.Visible = visible;
			cb.Checked = check;
			// Only the font size changes; the current font name and style are kept.
			cb.Font = new Font(cb.Font.Name, fontSize,cb.Font.Style);
			CRunner.htControls.Add(cb.name, new WrapControl(cb, this));
			
			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(cb);
			AddEvents(cb);
		}
	}
}
