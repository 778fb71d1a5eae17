/*
 * Binds a Windows Forms text box to the script runner. addTextBox builds one from script arguments
 * and ShortAdd builds one from a designer string. Both register the box in CRunner.htControls
 * under a lowercased name, add it to the parent control found in that same table, and call
 * AddEvents. Property handles script reads and assignments of properties. The event handlers run
 * script subs named after the control, such as name_keypress.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
	/// <summary>
	/// Script-side wrapper for a text box: the shared properties, the selection, and keypress and
	/// focus events.
	/// </summary>
	public class CtextBox : CControls
	{
		public CtextBox(CRunner CRunner) : base(CRunner)
		{
		}

		#region GET AND ASSIGN PROPERTIES

		/// <summary>
		/// Reads the property word that follows the control name; when assigning, it steps over one
		/// more word before evaluating the value expression. Names in htSharedProperties go to
		/// CRunner.SharedProperties, so they never reach the switch. Any name not handled there
		/// returns the place with no value.
		/// </summary>
		protected override MethodReturn Property(
			string name
			, Place place
			, bool assign
			, ref Locals locals
		)
		{
			// The name must already be registered with a CEnhancedTextBox inside, or the lookup or
			// the casts fail.
			WrapControl wc = (WrapControl)CRunner.htControls[name];
			CEnhancedTextBox txt = (CEnhancedTextBox)wc.control;

			place.WordI++;
			string property = CRunner.nextWord(true, ref place).Value;
			if(assign)
				place.WordI++;

			if(CRunner.htSharedProperties.Contains(property))
				return CRunner.SharedProperties(
					txt, property, ref place, assign, ref locals);

			switch(property)
			{
				case "selectionstart":
				{
					if(assign)
					{
						RunReturn rr = CRunner.RunCode(
							place
							, false
							, true
							, ref locals
						);
						place = rr.place;
						// The cast truncates toward zero, so 3.9 starts the selection at index 3;
						// a negative value makes the TextBox setter throw.
						txt.SelectionStart = (int)rr.vDouble;
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place
							, txt.SelectionStart.ToString(CRunner.cul), 0);
				}
				case "selectionlength":
				{
					if(assign)
					{
						RunReturn rr = CRunner.RunCode(
							place
							, false
							, true
							, ref locals
						);
						place = rr.place;
						// Truncated like selectionstart; a negative length makes the setter throw.
						txt.SelectionLength = (int)rr.vDouble;
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place
							, txt.SelectionLength.ToString(CRunner.cul), 0);
				}
				//No default
			}
			return new MethodReturn(place);
		}

		#endregion
		#region ADD/REMOVE

		/// <summary>
		/// Reads the parent, name, left, top, width, height and text in that order, stepping one
		/// word before each. The name is lowercased so that later lookups in htControls match it.
		/// </summary>
		public MethodReturn addTextBox(Place place, ref Locals locals)
		{
			// Script-created text boxes are black on white, like combo boxes.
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

			Color backColor = Color.White;
			place.WordI++;

			CEnhancedTextBox txt = new CEnhancedTextBox();
			CRunner.htControls.Add(name, new WrapControl(txt, this));
			// The name must be set before AddEvents, which builds the sub names from txt.name.
			txt.name = name;
			txt.Left = left;
			txt.Top = top;
			txt.Height = height;
			txt.Width = width;
			txt.Text = text;
			txt.BackColor = backColor;
			txt.ForeColor = textColor;
			txt.Visible = true;

			// The parent is looked up by the word as it was read, and it must be a registered
			// Control.
			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(txt);
			AddEvents(txt);
			return new MethodReturn(place);
		}

		/// <summary>
		/// Attaches only the handlers whose script sub exists in htSubs, so each handler can look
		/// up its sub without checking.
		/// </summary>
		private void AddEvents(CEnhancedTextBox txt)
		{
			if(CRunner.htSubs.Contains(txt.name+"_keypress"))
				txt.KeyPress += new KeyPressEventHandler(KeyPress);
			if(CRunner.htSubs.Contains(txt.name+"_gotfocus"))
				txt.GotFocus += new EventHandler(GotFocus);
			if(CRunner.htSubs.Contains(txt.name+"_lostfocus"))
				txt.LostFocus += new EventHandler(LostFocus);
		}

		/// <summary>
		/// Attaches a handler by event name without checking htSubs, and an unknown name attaches
		/// nothing. Calling it twice for the same event adds the handler twice.
		/// </summary>
		public override void AddRunTimeEvent(object sender, string eventName)
		{
			CEnhancedTextBox txt = (CEnhancedTextBox)sender;

			switch(eventName)
			{
				case "keypress": 
					txt.KeyPress += new KeyPressEventHandler(KeyPress);
					break;
				case "gotfocus": 
					txt.GotFocus += new EventHandler(GotFocus);
					break;
				case "lostfocus": 
					txt.LostFocus += new EventHandler(LostFocus);
					break;
				//No default
			}
		}

		#endregion
		#region EVENTS

		/// <summary>
		/// Runs name_keypress with the typed character and the control name as its two arguments,
		/// starting from the runner's nullPlace and nullLocals.
		/// </summary>
		private void KeyPress(object sender, KeyPressEventArgs e)
		{
			CEnhancedTextBox txt = (CEnhancedTextBox)sender;

			Place sp = (Place)CRunner.htSubs[
				txt.name+"_keypress"];
			string[] variables = new string[]{
				e.KeyChar.ToString(CRunner.cul), 
				txt.name};
			CRunner.StartSub(ref CRunner.nullPlace, variables, 
				ref CRunner.nullLocals, sp);
		}

		/// <summary>
		/// Runs name_gotfocus with the control name as its only argument.
		/// </summary>
		private void GotFocus(object sender, EventArgs e)
		{
			string[] variables = new string[1];
			CEnhancedTextBox txt = (CEnhancedTextBox)sender;
			variables[0] = txt.name;

			Place sp = (Place)CRunner.htSubs[txt.name+"_gotfocus"];
			CRunner.StartSub(ref CRunner.nullPlace, variables, 
				ref CRunner.nullLocals, sp);
		}

		/// <summary>
		/// Runs name_lostfocus with the control name as its only argument.
		/// </summary>
		private void LostFocus(object sender, EventArgs e)
		{
			string[] variables = new string[1];
			CEnhancedTextBox txt = (CEnhancedTextBox)sender;
			variables[0] = txt.name;

			Place sp = (Place)CRunner.htSubs[txt.name+"_lostfocus"];
			CRunner.StartSub(ref CRunner.nullPlace, variables, 
				ref CRunner.nullLocals, sp);
		}

		#endregion

		/// <summary>
		/// Builds a text box from a designer description string. Unlike addTextBox, it also sets
		/// Enabled, Visible, Multiline and the font size.
		/// </summary>
		public void ShortAdd(string s)
		{
			CEnhancedTextBox txt = new CEnhancedTextBox();
			string parentName, name, text;
			Color backColor, textColor;
			int left, top, width, height;
			bool enabled, visible, multiLine;
			float fontSize;

			CBuildDesigner.TextBoxGetProperties(s, out parentName, out name, 
				out left, out top, out width, out height, out text, 
				out backColor, out textColor, out enabled, out visible, 
				out multiLine, out fontSize);

			txt.name = name.ToLower();
			// Multiline is set before the size, since a single-line box keeps its own height.
			txt.Multiline = multiLine;
			txt.Left = left;
			txt.Top = top;
			txt.Width = width;
			txt.Height = height;
			txt.Text = text;
			txt.BackColor = backColor;
			txt.ForeColor = textColor;
			txt.Enabled = enabled;
			txt.Visible = visible;
			// Keeps the current font face and style and changes only the size.
			txt.Font = new Font(txt.Font.Name, fontSize, txt.Font.Style);
			CRunner.htControls.Add(txt.name, new WrapControl(txt, this));

			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(txt);
			AddEvents(txt);
		}
	}
}
