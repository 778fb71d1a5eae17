using System;
using System.Windows.Forms;

namespace TestLib
{
	/// <summary>
	/// Test data: a library class for programs to load, with two constructors, an overloaded
	/// method, a property, a field, an event, and methods that take and return objects and
	/// decimals.
	/// </summary>
	public class Counter
	{
		public int Step = 1;
		public string Label { get; set; }
		public event EventHandler Changed;
		private int total;

		public Counter() { }

		public Counter(int start) { total = start; }

		public int Bump() { return Bump(Step); }

		public int Bump(int n)
		{
			total += n;
			if (Changed != null) Changed(this, EventArgs.Empty);
			return total;
		}

		public int Sum(string[] values)
		{
			int s = 0;
			foreach (string v in values) s += int.Parse(v);
			return s;
		}

		public string FormText(Form form) { return form.Text; }

		public Counter MakeObj() { return this; }

		public Counter NoObj() { return null; }

		public decimal Price(decimal n) { return 12 * n; }

		public int Compare(Counter other) { return total - other.total; }
	}
}
