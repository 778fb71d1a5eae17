/*
 * Gives scripts text labels, created at run time by addLabel or from designer records by ShortAdd.
 * Either way the label is keyed in CRunner.htControls by its lower-cased name, put into the
 * control named as its parent, and wired to the script's click sub when one exists. Reads and
 * assignments go only through the shared properties, since a label has no members of its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
	/// <summary>
	/// Script-side wrapper for a label: only the shared properties and a click event.
	/// </summary>
	public class CLabel : CControls
	{
		public CLabel(CRunner CRunner) : base(CRunner)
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
			CEnhancedLabel lbl = (CEnhancedLabel)wc.control;

			place.WordI++;
			string property = CRunner.nextWord(true, ref place).Value;
			if(assign)
				place.WordI++;

			if(CRunner.htSharedProperties.Contains(property))
				return CRunner.SharedProperties(
					lbl, property, ref place, assign, ref locals);
			// Any other property is ignored and yields no value.
			return new MethodReturn(place);
		}

		#endregion
		#region ADD/REMOVE

		/// <summary>
		/// Arguments come in the order parent, name, left, top, width, height, text. The parent is
		/// a bare word and the rest are expressions, each reached by stepping over the separator
		/// before it.
		/// </summary>
		public MethodReturn addLabel(Place place, ref Locals locals)
		{
			// Script-created labels get black text and keep their parent's back colour.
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

			place.WordI++;

			CEnhancedLabel lbl = new CEnhancedLabel();
			// Keyed before its properties are set, so a name already registered makes
			// Hashtable.Add throw. The parent must already be registered, or the lookup below
			// yields null.
			CRunner.htControls.Add(name, new WrapControl(lbl, this));
			lbl.name = name;
			lbl.Left = left;
			lbl.Top = top;
			lbl.Height = height;
			lbl.Width = width;
			lbl.Text = text;
			lbl.ForeColor = textColor;
			lbl.Visible = true;

			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(lbl);
			AddEvents(lbl);
			return new MethodReturn(place);
		}

		private void AddEvents(CEnhancedLabel lbl)
		{
			if(CRunner.htSubs.Contains(lbl.name+"_click"))
				lbl.Click += new EventHandler(Click);
		}

		public override void AddRunTimeEvent(object sender, string eventName)
		{
			CEnhancedLabel lbl = (CEnhancedLabel)sender;

			switch(eventName)
			{
				case "click": lbl.Click += new EventHandler(Click);
					break;
				//No default
			}
		}

		#endregion
		#region EVENTS

		/// <summary>
		/// Runs name_click with the label's name as its only argument; the sub is found by the same
		/// key that AddEvents checked.
		/// </summary>
		private void Click(object sender, EventArgs e)
		{
			CEnhancedLabel lbl = (CEnhancedLabel)sender;

			Place sp = (Place)CRunner.htSubs[
				lbl.name+"_click"];
			string[] variables = new string[]{
				lbl.name};
			CRunner.StartSub(ref CRunner.nullPlace, variables, 
				ref CRunner.nullLocals, sp);
		}

		#endregion

		/// <summary>
		/// Unlike addLabel, takes the colours, enabled state, visibility and font size from the
		/// record, so the label is only visible if the record says so.
		/// </summary>
		public void ShortAdd(string s)
		{
			CEnhancedLabel lbl = new CEnhancedLabel();
			string parentName, name, text;
			Color backColor, textColor;
			int left, top, width, height;
			bool enabled, visible;
			float fontSize;

			CBuildDesigner.LabelGetProperties(s, out parentName, out name, 
				out left, out top, out width, out height, out text, 
				out backColor, out textColor, out enabled, out visible, 
				out fontSize);

			lbl.name = name.ToLower();
			lbl.Left = left;
			lbl.Top = top;
			lbl.Width = width;
			lbl.Height = height;
			lbl.Text = text;
			lbl.BackColor = backColor;
			lbl.ForeColor = textColor;
			lbl.Enabled = enabled;
			lbl.Visible = visible;
			// Keeps the default font's family and style and takes only the size from the record.
			lbl.Font = new Font(lbl.Font.Name, fontSize, lbl.Font.Style);
			CRunner.htControls.Add(lbl.name, new WrapControl(lbl, this));

			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(lbl);
			AddEvents(lbl);
		}
	}
}
