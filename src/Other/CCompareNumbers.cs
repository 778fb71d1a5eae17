/*
 * Orders objects numerically by parsing their ToString with CRunner.cul, so "10" sorts after "9".
 */
using System;
using System.Collections;

namespace Dbasic.Other
{
	public class CCompareNumbers : IComparer
	{
		public CCompareNumbers(){}

		public int Compare(object x, object y)
		{
			return double.Parse(x.ToString(), CRunner.cul).CompareTo(
				double.Parse(y.ToString(), CRunner.cul));
		}
	}
}
