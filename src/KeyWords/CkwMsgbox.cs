/*
 * Implements msgbox: it shows a modal MessageBox with a message and an optional title, button set
 * and icon, then returns the clicked button's DialogResult as an integer string.
 */
using System.Windows.Forms;

namespace Dbasic.KeyWords
{
	public class CkwMsgbox : CkeyWords
	{
		public CkwMsgbox(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			MessageBoxButtons mbbs=MessageBoxButtons.OK;
			MessageBoxIcon mbis=MessageBoxIcon.Question;
			
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,true,true, ref locals);
			string message=rr.vString;
			string title="";
			place=rr.place;
			
			// Arguments are positional: a comma after the message introduces the title, and the
			// buttons and icon can follow only after a title.
			if (CRunner.nextWord(false ,ref place).Value==",")
			{
				place.WordI++;
				rr=CRunner.RunCode(place,true,true, ref locals);
				place=rr.place;title=rr.vString;
				if (CRunner.nextWord(false, ref place).Value==",")
				{
					place.WordI++;
					rr=CRunner.RunCode(place,false,true, ref locals);
					place=rr.place;
					// The number must equal a MessageBoxButtons value, such as 1 for OKCancel or 4
					// for YesNo; any other number keeps the OK default.
					switch((int)rr.vDouble)
					{
						case (int)(MessageBoxButtons.OKCancel):mbbs=MessageBoxButtons.OKCancel;break;
						case (int)(MessageBoxButtons.OK):mbbs=MessageBoxButtons.OK;break;
						case (int)(MessageBoxButtons.RetryCancel):mbbs=MessageBoxButtons.RetryCancel;break;
						case (int)(MessageBoxButtons.YesNo):mbbs=MessageBoxButtons.YesNo;break;
						case (int)(MessageBoxButtons.YesNoCancel):mbbs=MessageBoxButtons.YesNoCancel;break;
						case (int)(MessageBoxButtons.AbortRetryIgnore):mbbs=MessageBoxButtons.AbortRetryIgnore;break;
					}
				}
				// This check is outside the buttons block, so the icon is read only when a buttons
				// argument came before it.
				if (CRunner.nextWord(false, ref place).Value==",")
				{
					place.WordI++;
					rr=CRunner.RunCode(place,false,true, ref locals);
					place=rr.place;
					// Numbers that match no case keep the Question default; aliases such as
					// Information (64) and Error (16) share values with the cases listed here.
					switch((int)rr.vDouble)
					{
						case (int)(MessageBoxIcon.Asterisk):mbis=MessageBoxIcon.Asterisk;break;///=64
						case (int)(MessageBoxIcon.Hand):mbis=MessageBoxIcon.Hand;break;///=16
						case (int)(MessageBoxIcon.None):mbis=MessageBoxIcon.None;break;///=0
						case (int)(MessageBoxIcon.Exclamation):mbis=MessageBoxIcon.Exclamation;break;///=48
						case (int)(MessageBoxIcon.Question):mbis=MessageBoxIcon.Question;break;///=32
					}
				}
			}
			place.WordI++;
			// DialogResult numbers reach the script, for example OK 1, Cancel 2, Yes 6, No 7.
			int i=(int)MessageBox.Show(message,title,mbbs,mbis);
			return new MethodReturn(place, i.ToString( CRunner .cul ));
		}
	}
}
