/*
 * Lets a script create date pickers from designer records and read or set their value as a tick
 * count. ShortAdd builds the picker, keys it in CRunner.htControls by its lower-cased name, places
 * it in its parent and hooks the valuechanged sub when the script defines one. Property then
 * answers the script's reads and assignments, trying the shared properties before its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
	/// <summary>
	/// Script-side wrapper for a date-time picker; its value is read and set in ticks, as the
	/// date keywords use.
	/// </summary>
	public class CDateTime : CControls
	{
		public CDateTime(CRunner CRunner) : base(CRunner)
		{
		}

		#region GET AND ASSIGN PROPERTIES

		/// <summary>
		/// Steps past the word before the property name and reads it; on assignment one more word
		/// is skipped, so that RunCode starts at the right-hand side. A property that is neither
		/// shared nor "value" returns no value and changes nothing.
		/// </summary>
		protected override MethodReturn Property(
			string name
			, Place place
			, bool assign
			, ref Locals locals
		)
		{
			WrapControl wc = (WrapControl)CRunner.htControls[name];
			CEnhancedDateTime dtp = (CEnhancedDateTime)wc.control;

			place.WordI++;
			string property = CRunner.nextWord(true, ref place).Value;
			if(assign)
				place.WordI++;

			if(CRunner.htSharedProperties.Contains(property))
				return CRunner.SharedProperties(
					dtp, property, ref place, assign, ref locals);

			switch(property)
			{
				case "value":
				{
					if(assign)
					{
						RunReturn rr = CRunner.RunCode(place, false, true, ref locals);
						place = rr.place;
						// The number is cast to a whole tick count, and 10000000 ticks is one
						// second. Assigning 864000000000 therefore gives midnight at the start of
						// the second day of year 1. A count outside DateTime's range, such as a
						// negative one, makes the constructor throw.
						dtp.Value = new DateTime((long)rr.vDouble);
						return new MethodReturn(place);
					}
					return new MethodReturn(place
						, dtp.Value.Ticks.ToString(CRunner.cul), 0);
				}//No default
			}
			return new MethodReturn(place);
		}

		#endregion
		#region EVENTS

		private void AddEvents(CEnhancedDateTime dtp)
		{
			if(CRunner.htSubs.Contains(dtp.name+"_valuechanged"))
				dtp.ValueChanged += new EventHandler(ValueChanged);
		}

		public override void AddRunTimeEvent(object sender, string eventName)
		{
			CEnhancedDateTime dtp = (CEnhancedDateTime)sender;

			switch(eventName)
			{
				case "valuechanged":
					dtp.ValueChanged += new EventHandler(ValueChanged);
					break;
				//No default
			}
		}

		/// <summary>
		/// Runs the script's valuechanged sub with the picker's name as its only argument;
		/// AddEvents hooks this handler only when that sub exists.
		/// </summary>
		private void ValueChanged(object sender, EventArgs e)
		{
			CEnhancedDateTime dtp = (CEnhancedDateTime)sender;

			Place sp = (Place)CRunner.htSubs[dtp.name + "_valuechanged"];
			string[] variables = new string[] {
				dtp.name };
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
			CEnhancedDateTime dtp = new CEnhancedDateTime();
			string parentName, name, text;
			Color backColor, textColor;
			int left, top, width, height;
			bool enabled, visible;
			float fontSize;

			CBuildDesigner.DateTimeGetProperties(s, out parentName, out name, 
				out left, out top, out width, out height, out text, 
				out backColor, out textColor, out enabled, out visible, 
				out fontSize);

			dtp.name = name.ToLower();
			dtp.Left = left;
			dtp.Top = top;
			dtp.Width = width;
			dtp.Height = height;
			// The record's text is not applied: the picker shows its value, which starts at now
			// (Mono's DateTimePicker rejects any date text).
			dtp.BackColor = backColor;
			dtp.ForeColor = textColor;
			dtp.Enabled = enabled;
			dtp.Visible = visible;
			dtp.Font = new Font(dtp.Font.Name, fontSize, dtp.Font.Style);
			// Registered before the parent lookup below, so the parent must already be in
			// htControls. A name already taken makes Hashtable.Add throw.
			CRunner.htControls.Add(dtp.name, new WrapControl(dtp, this));

			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(dtp);
			AddEvents(dtp);
		}
	}
}
