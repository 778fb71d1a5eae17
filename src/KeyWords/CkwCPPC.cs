/*
 * Reports whether the platform is Windows CE. It returns the text "true" or "false" and reads no
 * arguments.
 */
using System;

namespace Dbasic.KeyWords
{
	public class CkwCPPC : CkeyWords
	{
		public CkwCPPC(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			// "true" only on the device (Windows CE).
			if (Environment.OSVersion.Platform==PlatformID.WinCE)
				return new MethodReturn(place,"true");
			return new MethodReturn(place,"false");
		}
	}
}
