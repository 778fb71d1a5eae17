/*
 * Lets scripts run a sub at a fixed interval. A timer is made by addTimer or from a designer
 * record and keyed by its lower-cased name in CRunner.htControls, with no parent control; its tick
 * sub is hooked when the script defines one. Property reads and sets only the interval and the
 * enabled state.
 */
using System;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
	/// <summary>
	/// Script-side wrapper for a timer: interval in milliseconds, enabled, and the tick event.
	/// </summary>
	public class CTimer : CControls
	{
		public CTimer(CRunner CRunner) : base(CRunner)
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
			CEnhancedTimer tmr = (CEnhancedTimer)wc.control;

			place.WordI++;
			string property = CRunner.nextWord(true, ref place).Value;
			if(assign)
				place.WordI++;

			// A timer is no control, so the shared properties don't apply to it.
			switch(property)
			{
				case "interval":
				{
					if(assign)
					{
						RunReturn rr = CRunner.RunCode(place, false, true, ref locals);
						place = rr.place;
						// The interval is in milliseconds, and the numeric result is cast to a
						// whole number, so 1000 ticks once a second while the timer is enabled.
						tmr.Interval = (int)rr.vDouble;
						return new MethodReturn(place);
					}
					return new MethodReturn(place
						, tmr.Interval.ToString(CRunner.cul), 0);
				}
				case "enabled":
				{
					if(assign)
					{
						RunReturn rr = CRunner.RunCode(place, true, true, ref locals);
						place = rr.place;

						// Only the exact strings "true", "1", "false" and "0" are accepted; "True"
						// or "yes" raise the syntax error.
						if(rr.vString == "false" || rr.vString == "0")
							tmr.Enabled = false;
						else if(rr.vString == "true" || rr.vString == "1")
							tmr.Enabled = true;
						else
							CRunner.ThrowError("Syntax error", place.LineI);
						return new MethodReturn(place);
					}
					// Gives "true" or "false", lower-cased from the bool's text, so the value can
					// be assigned back unchanged.
					return new MethodReturn(place
						, tmr.Enabled.ToString(CRunner.cul).ToLower(), 0);
				}//No default
			}
			return new MethodReturn(place);
		}

		#endregion
		#region ADD/REMOVE

		/// <summary>
		/// Reads only the name expression and steps past the word after it; no interval or state is
		/// set here.
		/// </summary>
		public MethodReturn addTimer(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr = CRunner.RunCode(place, true, true, ref locals);
			place = rr.place;
			place.WordI++;

			CEnhancedTimer tmr = new CEnhancedTimer();
			tmr.name = rr.vString.ToLower();
			CRunner.htControls.Add(tmr.name, new WrapControl(tmr, this));
			AddEvents(tmr);
			return new MethodReturn(place);
		}

		private void AddEvents(CEnhancedTimer tmr)
		{
			if(CRunner.htSubs.Contains(tmr.name+"_tick"))
				tmr.Tick += new EventHandler(Tick);
		}

		public override void AddRunTimeEvent(object sender, string eventName)
		{
			CEnhancedTimer tmr = (CEnhancedTimer)sender;

			switch(eventName)
			{
				case "tick":
					tmr.Tick += new EventHandler(Tick);
					break;
				//No default
			}
		}

		#endregion
		#region EVENTS

		private void Tick(object sender, EventArgs e)
		{
			CEnhancedTimer tmr = (CEnhancedTimer)sender;

			Place sp = (Place)CRunner.htSubs[tmr.name + "_tick"];
			string[] variables = new string[] {
				tmr.name };
			CRunner.StartSub(
				ref CRunner.nullPlace
				, variables
				, ref CRunner.nullLocals
				, sp
			);
		}

		#endregion

		/// <summary>
		/// Builds a timer from one designer record. Its text is the interval; the timer starts
		/// disabled, and the form and position in the record are not used.
		/// </summary>
		public void ShortAdd(string s)
		{
			CEnhancedTimer tmr = new CEnhancedTimer();
			string parentName, name, interval;
			int left, top;

			CBuildDesigner.TimerGetProperties(s, out parentName, out name, 
				out left, out top, out interval);

			tmr.name = name.ToLower();
			// The record's text must be a whole number in CRunner.cul's format, or int.Parse
			// throws a FormatException. For example, "250" gives a quarter-second interval.
			tmr.Interval = int.Parse(interval, CRunner.cul);
			CRunner.htControls.Add(tmr.name, new WrapControl(tmr, this));
			AddEvents(tmr);
		}
	}
}
