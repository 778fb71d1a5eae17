/*
 * Wraps a button for scripts. addButton builds it from script arguments and ShortAdd builds it
 * from a designer string. Both register it in CRunner.htControls under its lowercased name and add
 * it to a parent found by name. Property supports only names registered as shared properties; any
 * other name returns an empty result at the current place. Click and key-press handlers are
 * attached only when matching subs exist, and each handler runs its sub through CRunner.StartSub.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
	public class Cbutton : CControls
	{
		public Cbutton(CRunner CRunner) : base(CRunner)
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
			CEnhancedButton btn = (CEnhancedButton)wc.control;

			// Skips one word after the control name and reads the next word as the property name.
			// An assignment then skips one more word.
			place.WordI++;
			string property = CRunner.nextWord(true, ref place).Value;
			if(assign)
				place.WordI++;

			if(CRunner.htSharedProperties.Contains(property))
				return CRunner.SharedProperties(
					btn, property, ref place, assign, ref locals);
			return new MethodReturn(place);
		}

		#endregion
		#region ADD/REMOVE

		/// <summary>
		/// Reads the parent as a bare word, then name, left, top, width, height and text, skipping
		/// one word before each argument. Numeric values are truncated to int by the cast.
		/// </summary>
		public MethodReturn addButton(Place place, ref Locals locals)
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

			// Back colour is a fixed grey and text colour is black.
			Color backColor = Color.FromArgb(255, 212, 208, 200);
			place.WordI++;

			CEnhancedButton btn = new CEnhancedButton();
			// Hashtable.Add throws if a control with the same lowercased name already exists.
			CRunner.htControls.Add(name, new WrapControl(btn, this));
			btn.name = name;
			btn.Left = left;
			btn.Top = top;
			btn.Height = height;
			btn.Width = width;
			btn.Text = text;
			btn.BackColor = backColor;
			btn.ForeColor = textColor;
			btn.Visible = true;
			
			// The parent name is used exactly as written, so it must match its registered key.
			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(btn);
			AddEvents(btn);
			return new MethodReturn(place);
		}

		/// <summary>
		/// Each handler is wired only if its sub exists, because the handlers look up that sub by
		/// the same key.
		/// </summary>
		private void AddEvents(CEnhancedButton btn)
		{
			if(CRunner.htSubs.Contains(btn.name+"_click"))
				btn.Click += new EventHandler(Click);
			if(CRunner.htSubs.Contains(btn.name+"_keypress"))
				btn.KeyPress += new KeyPressEventHandler(KeyPress);
		}

		/// <summary>
		/// Attaches a handler after creation. Names other than "click" and "keypress" are ignored.
		/// </summary>
		public override void AddRunTimeEvent(object sender, string eventName)
		{
			CEnhancedButton btn = (CEnhancedButton)sender;

			switch(eventName)
			{
				case "click": btn.Click += new EventHandler(Click);
					break;
				case "keypress": btn.KeyPress += 
					new KeyPressEventHandler(KeyPress); break;
				//No default
			}
		}

		#endregion
		#region EVENTS

		private void Click(object sender, EventArgs e)
		{
			CEnhancedButton cb = (CEnhancedButton)sender;

			Place sp = (Place)CRunner.htSubs[
				cb.name+"_click"];
			string[] variables = new string[]{
				cb.name};
			CRunner.StartSub(ref CRunner.nullPlace, variables, 
				ref CRunner.nullLocals, sp);
		}

		private void KeyPress(object sender, KeyPressEventArgs e)
		{
			CEnhancedButton cb = (CEnhancedButton)sender;

			Place sp = (Place)CRunner.htSubs[
				cb.name+"_keypress"];
			// The typed character comes first, then the button name. Pressing "a" on btn1 passes
			// "a", "btn1".
			string[] variables = new string[]{
				e.KeyChar.ToString(CRunner.cul), 
				cb.name};
			CRunner.StartSub(ref CRunner.nullPlace, variables, 
				ref CRunner.nullLocals, sp);
		}

		#endregion

		/// <summary>
		/// Like addButton, but the designer string also supplies enabled, visible and font size.
		/// The font name and style are kept.
		/// </summary>
		public void ShortAdd(string s)
		{
			CEnhancedButton cb = new CEnhancedButton();
			string parentName, name, text;
			Color backColor, textColor;
			int left, top, width, height;
			bool enabled, visible;
			float fontSize;

			CBuildDesigner.ButtonGetProperties(s, out parentName, out name, 
				out left, out top, out width, out height, out text, 
				out backColor,out textColor, out enabled, out visible, 
				out fontSize);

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
			cb.Font = new Font(cb.Font.Name, fontSize,cb.Font.Style);
			CRunner.htControls.Add(cb.name, new WrapControl(cb, this));

			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(cb);
			AddEvents(cb);
		}
	}
}
