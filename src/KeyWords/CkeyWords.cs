namespace Dbasic.KeyWords
{
	/// <summary>
	/// Base class of every keyword. Method starts with place on the keyword's word and returns
	/// place on its last word.
	/// </summary>
	public abstract class CkeyWords
	{
		protected CRunner CRunner;

		public CkeyWords(CRunner CRunner)
		{
			this.CRunner = CRunner;
		}

		public abstract MethodReturn Method(Place place, ref Locals locals);

		/// <summary>
		/// Public entry point that forwards to Method.
		/// </summary>
		public MethodReturn Run(Place place, ref Locals locals)
		{
			return Method(place, ref locals);
		}
	}
}
