using System.Drawing;

namespace Dbasic.EnhancedControls
{
	/// <summary>
	/// A control made for the program: propName is the name the script knows it by.
	/// </summary>
	public interface IEnhancedControl
	{
		string propName { get; }
	}

	/// <summary>
	/// A control with a picture that CRunner.BitmapFromString can copy ("~name.image").
	/// </summary>
	public interface IImage
	{
		Image ReturnImage { get; }
	}
}
