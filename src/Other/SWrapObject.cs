namespace Dbasic.Other
{
	/// <summary>
	/// The control object of a CObject in htControls: the instance, null until a constructor ran.
	/// </summary>
	public struct SWrapObject
	{
		public object Object;
	}
}
