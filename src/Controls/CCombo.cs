/*
 * Wraps a combo box for scripts. addCombo and ShortAdd create it, register it in
 * CRunner.htControls under its lowercased name and add it to a parent found by name. Property
 * first hands registered shared properties to CRunner.SharedProperties, then handles item-list
 * operations and selectedindex itself. Handlers for selection change, focus gained and focus lost
 * are attached only for subs the script defines, at creation or later through AddRunTimeEvent.
 * Each handler passes values from the control to CRunner.StartSub.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
	public class CCombo : CControls
	{
		public CCombo(CRunner CRunner) : base(CRunner)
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
			CEnhancedCombo cmb = (CEnhancedCombo)wc.control;

			// There is no default property: one word after the control name is skipped and the
			// next word is always read as the property name.
			place.WordI++;
			string property = CRunner.nextWord(true, ref place).Value;

			if(assign)
				place.WordI++;

			// Shared properties are checked before the switch, so a shared name would override a
			// case below with the same name.
			if(CRunner.htSharedProperties.Contains(property))
				return CRunner.SharedProperties(
					cmb, property, ref place, assign, ref locals);

			switch(property)
			{
				case "add":
				{
					// Each method-like member requires "(" at the current word before RunCode
					// evaluates the argument from that point.
					Word w = CRunner.GetWord(place.LineI, place.WordI);
					if(w.Value != "(")
						CRunner.ThrowError("Missing \"(\".", place.LineI);

					RunReturn rr = CRunner.RunCode(
						place
						, true
						, true
						, ref locals
					);
					place = rr.place;

					// Moves one word past the evaluated argument before returning the new place.
					place.WordI++;
					cmb.Items.Add(rr.vString);
					return new MethodReturn(place);
				}
				case "insert":
				{
					Word w = CRunner.GetWord(place.LineI, place.WordI);
					if(w.Value != "(")
						CRunner.ThrowError("Missing \"(\".", place.LineI);

					// insert evaluates a numeric index, skips one word, then evaluates the text.
					// For example, index 0 with text "a" places "a" before the current first item.
					RunReturn rr = CRunner.RunCode(
						place
						, false
						, true
						, ref locals
					);
					place = rr.place;
					place.WordI++;
					// The cast truncates, so 1.7 becomes index 1. An index larger than Items.Count
					// makes the collection throw.
					int index = (int)rr.vDouble;

					rr = CRunner.RunCode(
						place
						, true
						, true
						, ref locals
					);
					place = rr.place;
					place.WordI++;

					cmb.Items.Insert(index, rr.vString);
					return new MethodReturn(place);
				}
				// The item count is returned as text formatted with CRunner.cul.
				case "count":
					return new MethodReturn(place
						, cmb.Items.Count.ToString(CRunner.cul), 0);
				case "removeat":
				{
					Word w = CRunner.GetWord(place.LineI, place.WordI);
					if(w.Value != "(")
						CRunner.ThrowError("Missing \"(\".", place.LineI);

					RunReturn rr = CRunner.RunCode(
						place
						, false
						, true
						, ref locals
					);
					place = rr.place;
					place.WordI++;

					// removeat removes by position; remove, below, removes the first item whose
					// text matches.
					cmb.Items.RemoveAt((int)rr.vDouble);
					return new MethodReturn(place);
				}
				case "remove":
				{
					Word w = CRunner.GetWord(place.LineI, place.WordI);
					if(w.Value != "(")
						CRunner.ThrowError("Missing \"(\".", place.LineI);

					RunReturn rr = CRunner.RunCode(
						place
						, true
						, true
						, ref locals
					);
					place = rr.place;
					place.WordI++;

					cmb.Items.Remove(rr.vString);
					return new MethodReturn(place);
				}
				// An assigned index is truncated by the cast. A read returns -1 as text when
				// nothing is selected.
				case "selectedindex":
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

						// Changing SelectedIndex raises SelectedIndexChanged, so an assignment can
						// run the selectionchanged sub if it is wired.
						cmb.SelectedIndex = (int)rr.vDouble;
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place
							, cmb.SelectedIndex.ToString(CRunner.cul), 0);
				}
				// clear takes no arguments and does not consume any words.
				case "clear":
					cmb.Items.Clear();
					return new MethodReturn(place);
				case "item":
				{
					// On assignment, the index expression is evaluated first. Two words are then
					// skipped before the value expression, whose text replaces the item at that
					// index.
					if(assign)
					{
						RunReturn rr = CRunner.RunCode(
							place
							, false
							, true
							, ref locals
						);
						place = rr.place;
						int index = (int)rr.vDouble;

						place.WordI++;
						place.WordI++;
						rr = CRunner.RunCode(
							place
							, true
							, true
							, ref locals
						);
						place = rr.place;

						cmb.Items[index] = rr.vString;
						return new MethodReturn(place);
					}
					else
					{
						// On a read, one word is skipped before the index expression and one after
						// it. The item's ToString is returned.
						place.WordI++;
						RunReturn rr = CRunner.RunCode(
							place
							, false
							, true
							, ref locals
						);
						place = rr.place;
						int index = (int)rr.vDouble;

						place.WordI++;
						return new MethodReturn(place
							, cmb.Items[index].ToString(), 0);
					}
				}
			}
			// An unknown property returns an empty result at the current place.
			return new MethodReturn(place);
		}
		
		#endregion
		#region ADD/REMOVE

		/// <summary>
		/// Takes the same arguments as other controls but without text. The text starts empty and
		/// the background is white.
		/// </summary>
		public MethodReturn addCombo(Place place, ref Locals locals)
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

			Color backColor = Color.White;
			place.WordI++;

			CEnhancedCombo cb = new CEnhancedCombo();
			CRunner.htControls.Add(name, new WrapControl(cb, this));
			cb.name = name;
			cb.Left = left;
			cb.Top = top;
			cb.Height = height;
			cb.Width = width;
			cb.Text = "";
			cb.BackColor = backColor;
			cb.ForeColor = textColor;
			cb.Visible = true;
			
			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(cb);
			AddEvents(cb);
			return new MethodReturn(place);
		}

		/// <summary>
		/// Each handler is subscribed only if its sub exists, and each handler looks up the sub by
		/// the same key, so these keys must match the handlers' keys.
		/// </summary>
		private void AddEvents(CEnhancedCombo cmb)
		{
			if(CRunner.htSubs.Contains(cmb.name+"_selectionchanged"))
				cmb.SelectedIndexChanged += new EventHandler(
					SelectedIndexChanged);
			if(CRunner.htSubs.Contains(cmb.name+"_gotfocus"))
				cmb.GotFocus += new EventHandler(GotFocus);
			if(CRunner.htSubs.Contains(cmb.name+"_lostfocus"))
				cmb.LostFocus += new EventHandler(LostFocus);
		}

		/// <summary>
		/// Attaches a handler after creation. An unrecognised event name is ignored.
		/// </summary>
		public override void AddRunTimeEvent(object sender, string eventName)
		{
			CEnhancedCombo cmb = (CEnhancedCombo)sender;

			switch(eventName)
			{
				case "selectionchanged": 
					cmb.SelectedIndexChanged += 
						new EventHandler(SelectedIndexChanged);
					break;
				case "gotfocus": 
					cmb.GotFocus += new EventHandler(GotFocus);
					break;
				case "lostfocus": 
					cmb.LostFocus += new EventHandler(LostFocus);
					break;
				//No default
			}
		}

		#endregion
		#region EVENTS

		private void SelectedIndexChanged(object sender, EventArgs e)
		{
			CEnhancedCombo cb = (CEnhancedCombo)sender;

			Place sp = (Place)CRunner.htSubs[
				cb.name+"_selectionchanged"];
			// The sub receives three values in order: the selected index as text, the selected
			// item text ("" when nothing is selected) and the control name. Selecting a second
			// item "Red" in cmb1 passes "1", "Red", "cmb1".
			string[] variables = new string[]{
				cb.SelectedIndex.ToString(CRunner.cul),
				cb.SelectedItem == null ? "" : cb.SelectedItem.ToString(),
				cb.name
			};
			CRunner.StartSub(ref CRunner.nullPlace, variables, 
				ref CRunner.nullLocals, sp);
		}

		private void GotFocus(object sender, EventArgs e)
		{
			// Focus events pass only the control name.
			string[] variables = new string[1];
			CEnhancedCombo cb = (CEnhancedCombo)sender;
			variables[0] = cb.name;

			Place sp = (Place)CRunner.htSubs[cb.name+"_gotfocus"];
			CRunner.StartSub(ref CRunner.nullPlace, variables, 
				ref CRunner.nullLocals, sp);
		}

		private void LostFocus(object sender, EventArgs e)
		{
			string[] variables = new string[1];
			CEnhancedCombo cb = (CEnhancedCombo)sender;
			variables[0] = cb.name;

			Place sp = (Place)CRunner.htSubs[cb.name+"_lostfocus"];
			CRunner.StartSub(ref CRunner.nullPlace, variables, 
				ref CRunner.nullLocals, sp);
		}

		#endregion

		/// <summary>
		/// Like addCombo, but the designer string also supplies text, enabled, visible, font size
		/// and the initial items.
		/// </summary>
		public void ShortAdd(string s)
		{
			CEnhancedCombo cb = new CEnhancedCombo();
			string parentName, name, text;
			Color backColor, textColor;
			int left, top, width, height;
			bool enabled, visible;
			float fontSize;
			string[] items;

			CBuildDesigner.ComboGetProperties(s, out parentName, out name, 
				out left, out top, out width, out height, out text,
				out backColor, out textColor, out enabled, out visible, 
				out items, out fontSize);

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
			// Items are added in the order the designer string lists them.
			foreach(string item in items)
			{
				cb.Items.Add(item);
			}
			// Registration happens after all properties and items are set; a duplicate name makes
			// Hashtable.Add throw.
			CRunner.htControls.Add(cb.name, new WrapControl(cb, this));
			
			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(cb);
			AddEvents(cb);
		}
	}
}
