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
			int rr,gg,bb;
			RunReturn rr1=CRunner.RunCode(place,false,true, ref locals);
			place=rr1.place;
			place.WordI++;
			// Each channel is truncated to int; values outside 0 to 255 make FromArgb throw. The
			// result is an ARGB integer with alpha 255.
			rr=(int)rr1.vDouble;
			rr1=CRunner.RunCode(place,false,true, ref locals);
			place=rr1.place;
			place.WordI++;
			gg=(int)rr1.vDouble;
			rr1=CRunner.RunCode(place,false,true, ref locals);
			place=rr1.place;
			place.WordI++;
			bb=(int)rr1.vDouble;
			return new MethodReturn(place, Color.FromArgb(rr,gg,bb).ToArgb().ToString( CRunner .cul ));
		}
	}
}
