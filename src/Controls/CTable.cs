/*
 * Lets scripts build and query a grid of text. Columns and rows are added, read, written and
 * removed through Property, which works on tbl.table and reaches the grid itself only for the
 * selected row. Tables come from designer records through ShortAdd, which keys them by lower-cased
 * name in CRunner.htControls and adds them to their parent. When the current cell moves, the
 * selectionchanged sub gets the column name, the row number and the table name.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
	/// <summary>
	/// Script-side wrapper for a table: text columns named by the script, rows counted from 0,
	/// and the selectionchanged sub run when the current cell changes.
	/// </summary>
	public class CTable : CControls
	{
		public CTable(CRunner CRunner) : base(CRunner)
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
			CEnhancedTable tbl = (CEnhancedTable)wc.control;

			place.WordI++;
			string property = CRunner.nextWord(true, ref place).Value;
			if(assign)
				place.WordI++;

			if(CRunner.htSharedProperties.Contains(property))
				return CRunner.SharedProperties(
					tbl, property, ref place, assign, ref locals);

			RunReturn rr;
			switch(property)
			{
				// The word at place must be "("; RunCode reads the column name after it, and the
				// following step lands on the closing word.
				case "addcol":
					if(CRunner.GetWord(place.LineI, place.WordI).Value != "(")
						CRunner.ThrowError("Missing \"(\".", place.LineI);
					rr = CRunner.RunCode(place, STRING, true, ref locals);
					place = rr.place;
					place.WordI++;
					tbl.table.Columns.Add(rr.vString);
					return new MethodReturn(place);

				case "addrow":
				{
					if(CRunner.GetWord(place.LineI, place.WordI).Value != "(")
						CRunner.ThrowError("Missing \"(\".", place.LineI);
					// One value for each argument, up to the closing ")".
					ArrayList values = new ArrayList();
					// Each pass reads one value and steps onto the word after it, and a "," there
					// means another value follows. For example, addrow("a", "b") gives the row
					// {"a", "b"}, filled into the columns from the first one.
					do
					{
						rr = CRunner.RunCode(place, STRING, true, ref locals);
						place = rr.place;
						place.WordI++;
						values.Add(rr.vString);
					}
					while(CRunner.GetWord(place.LineI, place.WordI).Value == ",");
					tbl.table.Rows.Add(values.ToArray());
					return new MethodReturn(place);
				}

				case "cell":
				{
					// Read, "(" is still ahead; assigned, it was skipped as the "=" would be.
					if(!assign)
						place.WordI++;
					// The column name comes first and the row number second, counted from 0. A row
					// number past the last row makes Rows[row] throw.
					rr = CRunner.RunCode(place, STRING, true, ref locals);
					place = rr.place;
					string column = rr.vString;
					place.WordI++;
					rr = CRunner.RunCode(place, MATH, true, ref locals);
					place = rr.place;
					int row = (int)rr.vDouble;
					place.WordI++;// )
					// A column name that doesn't exist makes the DataRow throw, which RunCode
					// turns into an error of this line.
					if(assign)
					{
						place.WordI++;// =
						rr = CRunner.RunCode(place, STRING, true, ref locals);
						place = rr.place;
						tbl.table.Rows[row][column] = rr.vString;
						return new MethodReturn(place);
					}
					// A cell with no value, such as one past the values given to addrow, holds
					// DBNull and reads as an empty string.
					return new MethodReturn(place, tbl.table.Rows[row][column].ToString(), 0);
				}

				case "rowcount":
					return new MethodReturn(place, tbl.table.Rows.Count.ToString(CRunner.cul), 0);

				case "colcount":
					return new MethodReturn(place, tbl.table.Columns.Count.ToString(CRunner.cul), 0);

				case "removerow":
					if(CRunner.GetWord(place.LineI, place.WordI).Value != "(")
						CRunner.ThrowError("Missing \"(\".", place.LineI);
					rr = CRunner.RunCode(place, MATH, true, ref locals);
					place = rr.place;
					place.WordI++;
					// Rows are counted from 0, as in cell, and the rows after the removed one move
					// up by one. So removerow(0) twice removes the first two rows.
					tbl.table.Rows.RemoveAt((int)rr.vDouble);
					return new MethodReturn(place);

				case "clear":
					// Rows are cleared before columns, leaving an empty table with no columns;
					// addcol must run again before addrow can take values.
					tbl.table.Rows.Clear();
					tbl.table.Columns.Clear();
					return new MethodReturn(place);

				case "selectedrow":
					// The grid's list position: -1 when there is no row (Mono's CurrentRowIndex
					// keeps the last row after the rows are cleared).
					return new MethodReturn(place,
						tbl.BindingContext[tbl.table].Position.ToString(CRunner.cul), 0);
				//No default
			}
			return new MethodReturn(place);
		}

		#endregion
		#region ADD/REMOVE

		private void AddEvents(CEnhancedTable tbl)
		{
			if(CRunner.htSubs.Contains(tbl.name+"_selectionchanged"))
				tbl.CurrentCellChanged += new EventHandler(CurrentCellChanged);
		}

		public override void AddRunTimeEvent(object sender, string eventName)
		{
			CEnhancedTable tbl = (CEnhancedTable)sender;

			switch(eventName)
			{
				case "selectionchanged":
					tbl.CurrentCellChanged += new EventHandler(CurrentCellChanged);
					break;
				//No default
			}
		}

		#endregion
		#region EVENTS

		/// <summary>
		/// CurrentCell gives the column as a number, which is turned into the column's name, so the
		/// sub gets the same name that cell takes.
		/// </summary>
		private void CurrentCellChanged(object sender, EventArgs e)
		{
			CEnhancedTable tbl = (CEnhancedTable)sender;
			DataGridCell cell = tbl.CurrentCell;

			Place sp = (Place)CRunner.htSubs[
				tbl.name+"_selectionchanged"];
			string[] variables = new string[]{
				tbl.table.Columns[cell.ColumnNumber].ColumnName,
				cell.RowNumber.ToString(CRunner.cul),
				tbl.name};
			CRunner.StartSub(ref CRunner.nullPlace, variables, 
				ref CRunner.nullLocals, sp);
		}

		#endregion

		public void ShortAdd(string s)
		{
			CEnhancedTable tbl = new CEnhancedTable();
			string parentName, name, text;
			Color backColor, textColor;
			int left, top, width, height;
			bool enabled, visible;
			float fontSize;

			CBuildDesigner.TableGetProperties(s, out parentName, out name, 
				out left, out top, out width, out height, out text, 
				out backColor, out textColor, out enabled, out visible, 
				out fontSize);

			tbl.name = name.ToLower();
			tbl.Left = left;
			tbl.Top = top;
			tbl.Width = width;
			tbl.Height = height;
			tbl.Text = text;
			tbl.BackColor = backColor;
			tbl.ForeColor = textColor;
			tbl.Enabled = enabled;
			tbl.Visible = visible;
			tbl.Font = new Font(tbl.Font.Name, fontSize, tbl.Font.Style);
			CRunner.htControls.Add(tbl.name, new WrapControl(tbl, this));

			Control control = (Control)((WrapControl)CRunner.htControls[
				parentName]).control;
			control.Controls.Add(tbl);
			AddEvents(tbl);
		}
	}
}
