namespace Dbasic.KeyWords
{
	public class CkwAddEvent : CkeyWords
	{
		public CkwAddEvent(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			// AddEvent(control, event, sub): names are stored lowercase.
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;place.WordI++;
			string controlName=rr.vString.ToLower(CRunner.cul);
			rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;place.WordI++;
			string eventName=rr.vString.ToLower(CRunner.cul);
			rr=CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;place.WordI++;
			string subName=rr.vString.ToLower(CRunner.cul);

			// The handlers run the sub found under "<control>_<event>". Where that sub was
			// there already, a handler is attached already.
			bool attached=CRunner.htSubs.Contains(controlName+"_"+eventName);
			CRunner.htSubs[controlName+"_"+eventName]=(Place)CRunner.htSubs[subName];
			WrapControl wc=(WrapControl)CRunner.htControls[controlName];
			if(!attached)
				wc.cControl.AddRunTimeEvent(wc.control,eventName);
			return new MethodReturn(place);
		}
	}
}
