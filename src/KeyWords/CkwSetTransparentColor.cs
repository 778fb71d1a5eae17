/*
 * Implements a statement keyword that reads a color with GetColor and stores it as the runner's
 * transparent color, returning no value.
 */
using System.Windows.Forms;

namespace Dbasic.KeyWords
{
	public class CkwSetTransparentColor : CkeyWords
	{
		public CkwSetTransparentColor(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;///after the value of "="
			this.CRunner.TransColor=CRunner.GetColor(ref place, ref locals);///set its color
			place.WordI++;
			return new MethodReturn(place);
		}
	}
}
