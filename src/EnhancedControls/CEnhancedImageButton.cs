using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
	/// <summary>
	/// A control that draws its image in its middle and its text over it.
	/// </summary>
	public class CEnhancedImageButton : Control, IEnhancedControl, IImage
	{
		public string name;
		public Image image;
		/// <summary>
		/// With transparent set, the pixels of transColor are left out of the image.
		/// </summary>
		public bool transparent;
		public Color transColor;

		public string propName
		{
			get { return name; }
		}

		public Image ReturnImage
		{
			get { return image; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(image != null)
			{
				ImageAttributes ia = new ImageAttributes();
				if(transparent)
					ia.SetColorKey(transColor, transColor);
				Rectangle r = new Rectangle((Width - image.Width) / 2,
					(Height - image.Height) / 2, image.Width, image.Height);
				e.Graphics.DrawImage(image, r, 0, 0, image.Width, image.Height,
					GraphicsUnit.Pixel, ia);
				ia.Dispose();
			}
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			using(SolidBrush brush = new SolidBrush(ForeColor))
				e.Graphics.DrawString(Text, Font, brush, ClientRectangle, sf);
			base.OnPaint(e);
		}

		// A plain Control does not repaint when its text changes.
		protected override void OnTextChanged(EventArgs e)
		{
			Invalidate();
			base.OnTextChanged(e);
		}
	}
}
