/*
 * Lets scripts use menu items. ShortAdd builds one from a designer description string, registers
 * it in CRunner.htControls under its lowercased name, and attaches it either to a form's mainMenu1
 * or as a submenu of another item. Property reads and writes text, enabled and checked, and reads
 * name; boolean assignments accept only the strings "true"/"1" and "false"/"0". A click starts the
 * script sub named after the menu plus "_click" and passes it the menu name.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
public class CMenu:CControls  {


	public CMenu(CRunner CRunner) : base(CRunner)
	  {
	  }


	  protected override MethodReturn Property(string name,Place place, bool
		  assign, ref Locals locals ){

		CEnhancedMenu mnu;
		String property;
		RunReturn rr;
		

		WrapControl wrapControl = (WrapControl) CRunner.htControls[name];
		// Unlike the other control handlers, menus offer no shared properties, so every name goes
		// straight to the switch.
		mnu = ((CEnhancedMenu)(wrapControl.control));

		place.WordI ++;
		property = CRunner.nextWord(true,ref place).Value;
		if (assign) place.WordI++;
		
		switch (property){
		  
				case "text":

					if (assign){
					  rr=CRunner.RunCode(place, true,true,ref locals );
					  place = rr.place;
					  mnu.Text = rr.vString;
				      return new MethodReturn(place);
					}else return new MethodReturn(place,mnu.Text,0);

				case "enabled":

					// Reading returns lowercased "true" or "false", so a value read back can be
					// assigned again unchanged.
					if (assign){
						 rr=CRunner.RunCode(place, true,true,ref locals );
						 place = rr.place;

						// Matching is exact and case-sensitive, so "True" reaches the syntax
						// error.
						if (rr.vString == "false" || rr.vString == "0")
							mnu.Enabled = false;

						else if (rr.vString == "true" || rr.vString == "1")
							mnu.Enabled = true;

						else {
							CRunner.ThrowError("Syntax error",place.LineI);
							break;
						}
						return new MethodReturn(place);
					}else return new MethodReturn(place, 
						mnu.Enabled.ToString(CRunner.cul).ToLower(),0);

				case "checked":
					
					if (assign){
						// The restriction is checked before the value is evaluated and covers
						// top-level items of a MainMenu and any item that has submenus.
						if ((mnu.Parent is  MainMenu)|| mnu.MenuItems.Count>0)
							CRunner.ThrowError("Can't set checked property for main menu items or menus with child menus.",place.LineI);

						rr=CRunner.RunCode(place, true,true,ref locals );
						place = rr.place;

						if (rr.vString == "false" || rr.vString == "0")
							mnu.Checked = false;

						else if (rr.vString == "true" || rr.vString == "1")
							mnu.Checked = true;

						else {
							CRunner.ThrowError("Syntax error",place.LineI);
							break;	
						}
							return new MethodReturn(place);
					}else return new MethodReturn(place, 
						mnu.Checked.ToString(CRunner.cul).ToLower(),0);
		  
		case "name":

			return new MethodReturn(place, mnu.name,0);
		  }

		  return new MethodReturn(place);
	  }  


		private void AddEvents(CEnhancedMenu mnu){

		// The click handler is attached only if the script defines a sub keyed by the lowercased
		// menu name plus "_click".
		if (CRunner.htSubs.Contains(mnu.name + "_click"))
			mnu.Click += new System.EventHandler(Click);

		}

		public override void AddRunTimeEvent(object sender, String eventName) {
			CEnhancedMenu mnu = (CEnhancedMenu)sender;
			switch (eventName) {
	            case "click":
		            mnu.Click += new System.EventHandler(Click);
                break;
			}
		
		}

	  private void Click(object sender, System.EventArgs e) {
		  CEnhancedMenu mnu = (CEnhancedMenu)sender;
		  Place newPlace =	(Place)CRunner.htSubs[mnu.name + "_click"];

			string[] parameters = new string[1];
		  parameters[0] = mnu.name;
		  CRunner.StartSub(ref CRunner.nullPlace ,parameters, ref CRunner.nullLocals, newPlace);

	}

	  public void ShortAdd(String s) {
        CEnhancedMenu nMenu =  new CEnhancedMenu();

		  string parentName,menuName;
		  string text;
		  bool enabled,check;
		  
		  CBuildDesigner.MenuGetProperties(s, out parentName, out menuName, out text, out enabled, out check);

		  // The name is lowercased so that the "_click" key built from it matches.
		  nMenu.name = menuName.ToLower();
		  nMenu.Text = text;
		  nMenu.Enabled = enabled;
		  nMenu.Checked = check;


		  CRunner.htControls.Add(nMenu.name,new WrapControl(nMenu,this));
		  
		  Object parent = ((WrapControl ) CRunner.htControls[parentName]).control;

		  // A form parent takes the item into its mainMenu1, and any other parent is cast to
		  // CEnhancedMenu and takes it as a submenu, so parentName must name a form or a menu item
		  // already added.
		  if (parent is  CEnhancedForm)
			((CEnhancedForm)parent).mainMenu1.MenuItems.Add(nMenu);	
		  else 
			((CEnhancedMenu)parent).MenuItems.Add(nMenu);
		  

			AddEvents(nMenu);
	  }
	}
}
