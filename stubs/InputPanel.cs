// Stand-in for the Windows CE device's on-screen keyboard (Microsoft.WindowsCE.Forms.InputPanel),
// which a desktop does not have: Enabled is only stored and read back.
namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel
	{
		public bool Enabled { get; set; }
	}
}
