/*
 * Lets scripts use numeric up-down controls. ShortAdd builds one from a designer description
 * string, registers it in CRunner.htControls under its lowercased name, and adds it to its parent
 * control. Property first offers the property name to CRunner.SharedProperties and otherwise reads
 * or writes value, minimum, maximum and increment. A ValueChanged handler is attached only when a
 * sub named after the control plus "_valuechanged" exists, and it starts that sub with the control
 * name.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Dbasic.EnhancedControls;

namespace Dbasic.Controls
{
public class CNumUpDown:CControls  {

	
	public CNumUpDown(CRunner CRunner) : base(CRunner)
	  {
	  }

	  protected override MethodReturn Property(string name,Place place, bool 
		  assign, ref Locals locals ){

		CEnhancedNumUpDown num;

		RunReturn rr;
		String property;
		

		WrapControl wrapControl = (WrapControl) CRunner.htControls[name];
		num = ((CEnhancedNumUpDown)(wrapControl.control));

		place.WordI ++;
		property = CRunner.nextWord(true,ref place).Value;
		if (assign) place.WordI++;
	

		// Shared property names are handled by the runner before the control-specific cases.
		if (CRunner.htSharedProperties.Contains(property)){
			return CRunner.SharedProperties(num, property,ref  
				place,assign,ref  locals );

		}

		switch (property){
		  
				case "value":
					if (assign){
					  rr=CRunner.RunCode(place, false,true,ref locals );
					  place = rr.place;
					  // The double is converted to decimal, and the control rejects a value
					  // outside Minimum to Maximum with ArgumentOutOfRangeException; reads return
					  // the value formatted with the runner's culture.
					  num.Value = (decimal)rr.vDouble;
					  return new MethodReturn(place);
					}else return new MethodReturn( place, 
						num.Value.ToString(CRunner.cul),0);

				case "minimum":
					if (assign){
					  rr=CRunner.RunCode(place, false,true,ref locals );
					  place = rr.place;
		              num.Minimum = (decimal) rr.vDouble;
					  return new MethodReturn(place);
		    		}else return new MethodReturn( place, 
						num.Minimum.ToString(CRunner.cul),0);
		  
				case "maximum":
					if (assign){
					  rr=CRunner.RunCode(place, false,true,ref locals );
					  place = rr.place;
		              num.Maximum = (decimal) rr.vDouble;
					  return new MethodReturn(place);
						}else return new MethodReturn( place, 
						num.Maximum.ToString(CRunner.cul),0);

			case "increment":
					if (assign){
					  rr=CRunner.RunCode(place, false,true,ref locals );
					  place = rr.place;
		              num.Increment = (decimal) rr.vDouble;
					  return new MethodReturn(place);
					}else return new MethodReturn( place, 
						num.Increment.ToString(CRunner.cul),0);

		  
		  }
		  return new MethodReturn(place);
	  }  



		private void AddEvents(CEnhancedNumUpDown num){

		// The handler is attached only if the script defines a sub keyed by the lowercased control
		// name plus "_valuechanged".
		if (CRunner.htSubs.Contains(num.name + "_valuechanged"))
			num.ValueChanged += new System.EventHandler(ValueChanged);

		}

	  public override void AddRunTimeEvent(object sender, String eventName) {
	  }

	  private void ValueChanged(object sender, System.EventArgs e) {
		  CEnhancedNumUpDown num = (CEnhancedNumUpDown)sender;
		  Place newPlace =	(Place)CRunner.htSubs[num.name + "_valuechanged"];

			string[] parameters = new string[1];
		  // The sub gets only the control name, not the new value, so a script reads the value
		  // through the value property.
		  parameters[0] = num.name;
		  CRunner.StartSub(ref CRunner.nullPlace ,parameters, ref CRunner.nullLocals, newPlace);
	
}


	  public void ShortAdd(String s) {
        CEnhancedNumUpDown nNum =  new CEnhancedNumUpDown();

		  string parentName,name;
		  int max,val,left,top,width;
		  Color backcolour;
		  bool enabled,visible;
		  
		  // The description supplies value and maximum but not minimum or increment, which keep
		  // the control's defaults.
		  CBuildDesigner.NumUpDownGetProperties(s, out parentName, out name, 
			  out left, out top, out width, 
			  out val, out max, out backcolour, 
			  out enabled, out visible);

		  nNum.name = name.ToLower();
		  nNum.Left = left;
		  nNum.Top = top;
		  nNum.Width = width;
		  // Maximum is set before Value: with the default maximum of 100, a value of 150 would be
		  // rejected if assigned first, but after setting a maximum of 200 it is accepted.
		  nNum.Maximum = max;
		  nNum.Value = val;
		  nNum.BackColor = backcolour;
		  nNum.Enabled = enabled;
		  nNum.Visible = visible;


		  // The control is registered before its parent is looked up, and events are wired after
		  // it is on the form.
		  CRunner.htControls.Add(nNum.name,new WrapControl(nNum,this));

			Control aForm = (Control)((WrapControl)CRunner.htControls[parentName]).control;

	      aForm.Controls.Add(nNum);
		  
			AddEvents(nNum);
	  }
	}
}
