/*
 * Picture box carrying a script name through propName; ReturnImage hands back its current Image.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	public class CEnhancedImage : PictureBox, IEnhancedControl, IImage
	{
		public string name;

		public string propName
		{
			get { return name; }
		}

		public Image ReturnImage
		{
			get { return Image; }
		}
	}
}
