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
				bool directAssignment;string wordbefore;
				// directAssignment is true when the call starts a statement: at the line start or
				// after for, then or else.
				if (place.WordI==0)
					directAssignment=true;
				else
				{
					wordbefore=this.CRunner.GetWord(place.LineI,place.WordI-1).Value;
					if (wordbefore=="for"||wordbefore=="then"||wordbefore=="else")
						directAssignment=true;
					else
						directAssignment=false;
				}
				return cc.Run(senderName,place,directAssignment,ref locals);
			}
			return new MethodReturn(place, senderName);
		}
	}
}
