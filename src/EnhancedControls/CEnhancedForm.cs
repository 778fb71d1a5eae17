using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	/// <summary>
	/// A form whose background is its picture, a bitmap the drawing members draw into; the fore
	/// layer, when there is one, is shown over it with foreKey left out.
	/// </summary>
	public class CEnhancedForm : Form, IEnhancedControl, IImage
	{
		public string name;
		public MainMenu mainMenu1;
		public bool activeState;
		public Bitmap picture;
		public Bitmap foreLayer;
		public Color foreKey;

		public CEnhancedForm()
		{
			mainMenu1 = new MainMenu();
			this.Menu = mainMenu1;
			this.ClientSize = new Size(CRunner.screenX, CRunner.screenY);
			picture = new Bitmap(CRunner.screenX, CRunner.screenY);
		}

		public string propName
		{
			get { return name; }
		}

		public Image ReturnImage
		{
			get { return picture; }
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			e.Graphics.DrawImageUnscaled(picture, 0, 0);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(foreLayer != null)
			{
				ImageAttributes ia = new ImageAttributes();
				ia.SetColorKey(foreKey, foreKey);
				e.Graphics.DrawImage(foreLayer, new Rectangle(0, 0, foreLayer.Width,
					foreLayer.Height), 0, 0, foreLayer.Width, foreLayer.Height,
					GraphicsUnit.Pixel, ia);
			}
			base.OnPaint(e);
		}

		protected override void OnActivated(EventArgs e)
		{
			activeState = true;
			base.OnActivated(e);
		}

		protected override void OnDeactivate(EventArgs e)
		{
			activeState = false;
			base.OnDeactivate(e);
		}
	}
}
