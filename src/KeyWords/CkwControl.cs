/*
 * Evaluates the name argument of Control(name) and lowercases it. If a "." follows, it hands the
 * member access to that control's CControls.Run; otherwise it returns the lowercased name as text.
 */
using Dbasic;

namespace Dbasic.KeyWords
{
	public class CkwControl : CkeyWords
	{
		public CkwControl(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			// fl is true only when the keyword is the line's first word or follows "for", "then"
			// or "else", and it is passed to the control's Run.
			bool fl;string wordbefore;
			if (place.WordI==0)
				fl=true;
			else
			{
				wordbefore=this.CRunner.GetWord(place.LineI,place.WordI-1).Value;
				if (wordbefore=="for"||wordbefore=="then"||wordbefore=="else")
					fl=true;
				else
					fl=false;
			}
			place.WordI++;
			RunReturn rr=this.CRunner.RunCode(place,true,true, ref locals);
			place=rr.place;place.WordI++;
			// Control names are stored lowercase.
			string controlName=rr.vString.ToLower(CRunner.cul);

			// "Control(name).member" is passed to that control so it can run the member.
			if (this.CRunner.CheckNextWord(place))
				if (this.CRunner.nextWord(false, ref place).Value=="." )
			{
				Dbasic.Controls.CControls cc=((WrapControl)this.CRunner.htControls[controlName]).cControl;
				return cc.Run(controlName,place,fl,ref locals);
			}
			return new MethodReturn(place, controlName);
		}
	}
}
