using Dbasic;

namespace Dbasic.KeyWords
{
	public class CkwSender : CkeyWords
	{
		public CkwSender(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{///sender word returns Sender control name,,,but include some functions in its class...
/// Example: lbl.Font needs to be replaced for me with lbl.setFont, alb.Text -> alb.setText
			string senderName=(string)locals.Reg["sender"];

			// "sender.member" is passed to the sender's control so it can run the member.
			if (this.CRunner.CheckNextWord(place))
				if (this.CRunner.nextWord(false, ref place).Value=="." )///if there is another function to be used
			{
				Dbasic.Controls.CControls cc=((WrapControl)this.CRunner.htControls[senderName]).cControl;
				bool fl;string wordbefore;
				// fl is true when the call starts a statement: at the line start or after for,
				// then or else.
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
				MethodReturn mr=cc.Run(senderName,place,fl,ref locals);
				return mr;
			}
			return new MethodReturn(place, senderName);
		}
	}
}
