using Dbasic;

namespace Dbasic.KeyWords.AddObjects
{
	public class CkwAddListBox : CkeyWords
	{
		public CkwAddListBox(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			// The list box's add method carries the name addCombo.
			return CRunner.CListBox.addCombo(place, ref locals);
		}
	}
}
