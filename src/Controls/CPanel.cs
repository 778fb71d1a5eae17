/*
 * Gives scripts panels that hold other controls. addPanel or ShortAdd makes one, keys it in
 * CRunner.htControls by its lower-cased name and adds it to its own parent. Controls created later
 * name the panel as their parent and are found by that same key, so a panel must exist before its
 * children. Property handles only the shared properties, and a click sub named after the panel
 * runs on clicks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
	/// <summary>
	/// Script-side wrapper for a panel: a container that other controls name as their parent,
	/// with the shared properties and a click event.
	/// </summary>
	public class CPanel : CControls
	{
		public CPanel(CRunner CRunner) : base(CRunner)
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
			CEnhancedPanel pnl = (CEnhancedPanel)wc.control;

			place.WordI++;
			string property = CRunner.nextWord(true, ref place).Value;
			if(assign)
				place.WordI++;

			if(CRunner.htSharedProperties.Contains(property))
				return CRunner.SharedProperties(
					pnl, property, ref place, assign, ref locals);
			return new MethodReturn(place);
		}

		#endregion
		#region ADD/REMOVE

		/// <summary>
		/// Takes the parent as a bare word, then name, left, top, width and height as expressions.
		/// It steps over one separator before each of them and over one word after the last. The
		/// new panel is visible and keeps its default colours.
		/// </summary>
		public MethodReturn addPanel(Place place, ref Locals locals)
		{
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

			CEnhancedPanel pnl = new CEnhancedPanel();
			// Hashtable.Add throws when the name is taken, so each panel needs its own name. An
			// unknown parent leaves the lookup below with null.
			CRunner.htControls.Add(name, new WrapControl(pnl, this));
			pnl.name = name;
			pnl.Left = left;
			pnl.Top = top;
			pnl.Height = height;
			pnl.Width = width;
			pnl.Visible = true;

			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(pnl);
			AddEvents(pnl);
			return new MethodReturn(place);
		}

		private void AddEvents(CEnhancedPanel pnl)
		{
			if(CRunner.htSubs.Contains(pnl.name+"_click"))
				pnl.Click += new EventHandler(Click);
		}

		public override void AddRunTimeEvent(object sender, string eventName)
		{
			CEnhancedPanel pnl = (CEnhancedPanel)sender;

			switch(eventName)
			{
				case "click": pnl.Click += new EventHandler(Click);
					break;
				//No default
			}
		}

		#endregion
		#region EVENTS

		/// <summary>
		/// Passes only the panel's name to the sub; no click position is given.
		/// </summary>
		private void Click(object sender, EventArgs e)
		{
			CEnhancedPanel pnl = (CEnhancedPanel)sender;

			Place sp = (Place)CRunner.htSubs[
				pnl.name+"_click"];
			string[] variables = new string[]{
				pnl.name};
			CRunner.StartSub(ref CRunner.nullPlace, variables, 
				ref CRunner.nullLocals, sp);
		}

		#endregion

		public void ShortAdd(string s)
		{
			CEnhancedPanel pnl = new CEnhancedPanel();
			string parentName, name;
			Color backColor;
			int left, top, width, height;
			bool enabled, visible;

			CBuildDesigner.PanelGetProperties(s, out parentName, out name, 
				out left, out top, out width, out height, out backColor, 
				out enabled, out visible);

			pnl.name = name.ToLower();
			pnl.Left = left;
			pnl.Top = top;
			pnl.Width = width;
			pnl.Height = height;
			pnl.BackColor = backColor;
			pnl.Enabled = enabled;
			pnl.Visible = visible;
			// Registered before it is parented, like the other controls. The record's parent must
			// have been added by an earlier call.
			CRunner.htControls.Add(pnl.name, new WrapControl(pnl, this));

			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(pnl);
			AddEvents(pnl);
		}
	}
}
