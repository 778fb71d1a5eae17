/*
 * Lets interpreted scripts create and drive WinForms list boxes. addListBox builds one from a
 * script statement and ShortAdd builds one from a designer description string. Both register the
 * box in CRunner.htControls under its lowercased name, wrapped with this handler, and add it to a
 * parent control looked up in the same table. Property reads and writes arrive through Property,
 * which moves the shared Place cursor over script words and evaluates arguments with
 * CRunner.RunCode. Event handlers start script subs through CRunner.StartSub, and the
 * selectionEvent flag silences the selection handler during removals and item replacement.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
public class CListBox:CControls  {


	public CListBox(CRunner CRunner) : base(CRunner)
	  {
	  }

	  /// <summary>
	  /// Parses "name.property" from place; on assignment the extra word skipped after the property
	  /// is the assignment token. Unknown properties fall through to an empty MethodReturn at the
	  /// current place.
	  /// </summary>
	  protected override MethodReturn Property(string name,Place place, bool 
		  assign, ref Locals locals ){

		CEnhancedListBox listBox;
		RunReturn rr;
		String property;
		int x;

		// Looks the control up by name in the shared control table and casts its wrapped control
		// to the list box type.
		WrapControl wrapControl = (WrapControl) CRunner.htControls[name];
		listBox = ((CEnhancedListBox)(wrapControl.control));
		
		place.WordI ++;
		property = CRunner.nextWord(true,ref place).Value;
		if (assign) place.WordI++;
		// Properties listed in htSharedProperties go to CRunner.SharedProperties with the same
		// cursor and assign flag, so the cases below only see list-specific names.
		if (CRunner.htSharedProperties.Contains(property)){
			return CRunner.SharedProperties(listBox, property,ref  
				place,assign,ref  locals );
		}
		else switch (property){
		 
				case "add": {

					// The word at the cursor must be "(" before the argument is evaluated; RunCode
					// called with true is read through vString, while calls with false are read
					// through vDouble.
					Word w = CRunner.GetWord(place.LineI,place.WordI);
					if (w.Value!= "(")
						CRunner.ThrowError("Missing \"(\".",place.LineI);

					rr=CRunner.RunCode(place, true,true,ref locals );
					place = rr.place;
					// Steps over the word that ends the argument, so the returned cursor sits past
					// the call.
					place.WordI++;
					listBox.Items.Add(rr.vString);
					return new  MethodReturn(place);
				}
				case "insert":  {

					Word w = CRunner.GetWord(place.LineI,place.WordI);
					if (w.Value!= "(")
						CRunner.ThrowError("Missing \"(\".",place.LineI);
			
					rr=CRunner.RunCode(place, false,true,ref locals );
					place = rr.place;
					place.WordI++;
					// The index is truncated toward zero, so 2.7 inserts at position 2; the skip
					// above passes the separator before the text argument.
					x=(int)rr.vDouble;

					rr=CRunner.RunCode(place, true,true,ref locals );
					place = rr.place;
					place.WordI++;

					listBox.Items.Insert(x,rr.vString);
					return new  MethodReturn(place);
				}
				case "count":
					return new MethodReturn(place, listBox.Items.Count.ToString(CRunner.cul),0);
	
				case "removeat":  {

					Word w = CRunner.GetWord(place.LineI,place.WordI);
					if (w.Value!= "(")
						CRunner.ThrowError("Missing \"(\".",place.LineI);

					rr=CRunner.RunCode(place, false,true,ref locals );
					place = rr.place;

					place.WordI++;
					// With selectionEvent cleared, SelectedIndexChanged returns early, so a
					// removal that shifts the selection does not start the script's selection sub;
					// the flag is set again afterwards.
					listBox.selectionEvent = false;
					listBox.Items.RemoveAt( (int) rr.vDouble);
					listBox.selectionEvent = true;
					return new  MethodReturn(place);
				}
				case "remove":  {

					Word w = CRunner.GetWord(place.LineI,place.WordI);
					if (w.Value!= "(")
						CRunner.ThrowError("Missing \"(\".",place.LineI);

					rr=CRunner.RunCode(place, true,true,ref locals );
					place = rr.place;
					place.WordI++;
					listBox.selectionEvent = false;
					listBox.Items.Remove( rr.vString);
					listBox.selectionEvent = true;
					return new  MethodReturn(place);
				}
				case "selectedindex": {

					// Setting the index is not wrapped with selectionEvent, so the script's
					// selection sub runs for it; reading returns the index as text, -1 when
					// nothing is selected.
					if (assign) {
						rr=CRunner.RunCode(place, false,true,ref locals );
						place = rr.place;
						listBox.SelectedIndex = (int)rr.vDouble;

						return new  MethodReturn(place);
					}
					else {
						return new  MethodReturn(place,listBox.SelectedIndex.ToString(CRunner.cul),0);
					}

				}
				case "clear":
					listBox.Items.Clear();
				return new  MethodReturn(place);

				case "item": {

					// On assignment the word after the property was already skipped before the
					// switch, so this path begins at the index expression, while the read path
					// below skips its opening word itself.
					if (assign) {

						rr = CRunner.RunCode(place, false,true,ref locals );
						place = rr.place;
						x=(int)rr.vDouble;
						place.WordI++;// )
						
						place.WordI++;// =
						rr=CRunner.RunCode(place, true,true,ref locals );
						place = rr.place;
						listBox.selectionEvent = false;
						listBox.Items[x] = rr.vString;
						listBox.selectionEvent = true;

						return new  MethodReturn(place);
					} else {	// not assign

						place.WordI++;// (

						rr=CRunner.RunCode(place, false,true, ref locals);
						place = rr.place;
						x=(int)rr.vDouble;
						place.WordI++;// )
						// Returns the item's text; an index outside the list raises the
						// collection's out-of-range exception.
						return new MethodReturn(place,listBox.Items[x].ToString(),0);			


					}
				}

			  }
			  return new MethodReturn(place);
	  }



	  public  MethodReturn addListBox(Place place, ref Locals locals)
	  {
			CEnhancedListBox listBox;
			RunReturn rr;
			String name;
			String formName;
			int left, top,width, height;
			Color foreGround= Color.Black;

		// The statement is read in a fixed order, and each increment skips the keyword or
		// separator between two parsed parts.
		place.WordI++;// got ListBox,
		formName = CRunner.nextWord(true,ref place).Value;

		place.WordI++; // got "at"
		rr=CRunner.RunCode(place, true,true,ref locals );
		place = rr.place;
		// Lowercasing makes lookups by property and event code, which build keys from this name,
		// match whatever casing the script used.
		name = rr.vString.ToLower();

		place.WordI++; // got "LEFT"
		rr=CRunner.RunCode(place, false,true,ref locals );
		place = rr.place;
		// Each numeric argument is truncated to int, for example 10.9 becomes 10.
		left = (int)(rr.vDouble);

		place.WordI++; // got "Top",
		rr=CRunner.RunCode(place, false,true,ref locals );
		place = rr.place;
		top = (int)(rr.vDouble);

		place.WordI++; // got "Width",
		rr=CRunner.RunCode(place, false,true,ref locals );
		place = rr.place;
		width = (int)(rr.vDouble);

		place.WordI++; // got "height",
		rr=CRunner.RunCode(place, false,true,ref locals );
		place = rr.place;
		height = (int)(rr.vDouble);

		Color backGround =Color.White;
		// Only the cursor moves past this word; no colour is evaluated, so the box always gets the
		// white background and black text set here.
		place.WordI++; // got "BackColour"

		listBox = new CEnhancedListBox();
		// The box is registered before its parent is looked up, and the parent key is formName
		// exactly as read, without lowercasing.
		CRunner.htControls.Add(name,new WrapControl(listBox,this));
		listBox.name = name;

		listBox.Left = left;
		listBox.Top = top;
		listBox.Height = height;
		listBox.Width = width;
		listBox.Text = "";
		listBox.BackColor = backGround;
		listBox.ForeColor = foreGround;
		listBox.Visible = true;

		Control formClass = (Control)((WrapControl) CRunner.htControls[formName]).control ;
		
		formClass.Controls.Add(listBox);

		AddEvents(listBox);
		
		return new MethodReturn(place);

	  }


		private void AddEvents(CEnhancedListBox listBox){

		// A handler is attached only when the script defines a sub keyed by the lowercased control
		// name plus the event suffix, for example list1_gotfocus for a box named List1.
		if (CRunner.htSubs.Contains(listBox.name + "_selectionchanged"))
			listBox.SelectedIndexChanged += new System.EventHandler(SelectedIndexChanged);
		
		if (CRunner.htSubs.Contains(listBox.name + "_gotfocus"))
		listBox.GotFocus += new EventHandler(GotFocus);
		
		if (CRunner.htSubs.Contains(listBox.name + "_lostfocus"))
		listBox.LostFocus += new EventHandler(LostFocus);

		}



	  private void SelectedIndexChanged(object sender, System.EventArgs e) {
		  CEnhancedListBox listBox = (CEnhancedListBox)sender;

		  if (listBox.selectionEvent == false) return;

		  Place newPlace =	(Place)CRunner.htSubs[listBox.name + "_selectionchanged"];

			// The sub receives the selected index as culture-formatted text, the selected item's
			// text or an empty string when nothing is selected, and the control name.
			string[] parameters = new string[3];
		  parameters[0] = listBox.SelectedIndex.ToString(CRunner.cul);
		  parameters[1] = listBox.SelectedItem == null ? "" : listBox.SelectedItem.ToString();
		  parameters[2] = listBox.name;
		  // The sub starts with the runner's nullPlace and nullLocals rather than a calling
		  // statement's cursor and locals.
		  CRunner.StartSub(ref CRunner.nullPlace ,parameters, ref CRunner.nullLocals, newPlace);
	}

	private void GotFocus(object sender, System.EventArgs e) {

		string[] parameters = new string[1];
		CEnhancedListBox listBox = (CEnhancedListBox)sender;
		parameters[0] = listBox.name;

		Place newPlace =	(Place)CRunner.htSubs[listBox.name + "_gotfocus"];
		CRunner.StartSub(ref CRunner.nullPlace ,parameters, ref CRunner.nullLocals, newPlace);

	}
	private void LostFocus(object sender, System.EventArgs e) {

		string[] parameters = new string[1];
		CEnhancedListBox listBox = (CEnhancedListBox)sender;
		parameters[0] = listBox.name;

		Place newPlace =	(Place)CRunner.htSubs[listBox.name + "_lostfocus"];
		CRunner.StartSub(ref CRunner.nullPlace ,parameters, ref CRunner.nullLocals, newPlace);


	}

	  /// <summary>
	  /// Attaches by event name without checking htSubs, and ignores other names; attaching an
	  /// event already wired by AddEvents makes its handler, and so the sub, run twice per event.
	  /// </summary>
	  public override void AddRunTimeEvent(object sender, String eventName) {
		  CEnhancedListBox listBox = (CEnhancedListBox)sender;
		  switch (eventName) {
	            case "selectionchanged":
		            listBox.SelectedIndexChanged += new System.EventHandler(SelectedIndexChanged);
					break;
				case "gotfocus":
					listBox.GotFocus += new EventHandler(GotFocus);
					break;
				case "lostfocus":
				listBox.LostFocus += new EventHandler(LostFocus);
					break;
		  }
	  }

	  public void ShortAdd(String s) {
          CEnhancedListBox nList =  new CEnhancedListBox();

		  string newName, parentName, controlTxt;
		  int left,top,width,height;
		  string[] items;
		  Color backColor, foreColor;
		  bool enabled, visible;
		  float fontSize;
		  
		  CBuildDesigner.ListBoxGetProperties(s, out parentName, out newName, out left, out top,
			  out  width, out height, out controlTxt, out backColor, out foreColor,
			  out enabled, out visible,out items, out fontSize);

		  nList.name = newName.ToLower();

		  nList.Left = left;
		  nList.Top = top;
		  nList.Width = width;
		  nList.Height = height;
		  nList.Text = controlTxt;
		  nList.BackColor = backColor;
		  nList.ForeColor = foreColor;
		  nList.Enabled = enabled;
		  nList.Visible = visible; 
		  // Keeps the default font's family and style and changes only its size.
		  nList.Font = new Font(nList.Font.Name,fontSize,nList.Font.Style);
					

		  // Items are added in the order the description lists them.
		  foreach (String newS in items) nList.Items.Add(newS);

		  // As in addListBox, registration comes before the parent lookup, and events are wired
		  // last.
		  CRunner.htControls.Add(nList.name,new WrapControl(nList,this));

		  Control aForm = (Control)((WrapControl)CRunner.htControls[parentName]).control;

	      aForm.Controls.Add(nList);

		  AddEvents(nList);
	  }	


	}
}
