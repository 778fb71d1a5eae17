/*
 * Implements a keyword that builds an opaque color from three numeric arguments, each truncated to
 * int, and returns its ARGB value as a signed integer string.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dbasic.KeyWords
{
	public class CkwRGB : CkeyWords
	{
		public CkwRGB(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			place.WordI++;
			int red,green,blue;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			red=(int)rr.vDouble;
			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			green=(int)rr.vDouble;
			rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			blue=(int)rr.vDouble;
			// Alpha is 255, so red 255, green 0, blue 0 gives 0xFFFF0000, which prints as -65536;
			// components outside 0 to 255 make FromArgb throw.
			return new MethodReturn(place, Color.FromArgb(red,green,blue).ToArgb().ToString( CRunner .cul ));
		}
	}
}
