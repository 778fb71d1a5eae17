using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Dbasic.Tests
{
	/// <summary>
	/// A compiled program loaded as the start loads it: b4pDir is the program's folder (a new
	/// temporary one) and OpenCompiled3 runs globals and app_start. The runner's constructor fills
	/// the static constants table, so the process holds one runner and programs take turns on it.
	/// </summary>
	public class TestProgram : IDisposable
	{
		static CRunner shared;
		public CRunner Runner;
		public string Dir;

		/// <summary>
		/// setup, when given, gets the program's folder before the load, to put files there.
		/// </summary>
		public static TestProgram Load(string source, Action<string> setup = null)
		{
			var p = new TestProgram();
			p.Dir = Path.Combine(Path.GetTempPath(), "dbasic-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(p.Dir);
			CRunner.b4pDir = p.Dir;
			if (setup != null) setup(p.Dir);
			p.Runner = Shared;
			byte[] file = ProgramWriter.Compile(source, shared);
			File.WriteAllBytes(Path.Combine(p.Dir, "program.bin"), file);
			p.Runner.CBuildDesigner.OpenCompiled3(new MemoryStream(file));
			return p;
		}

		public static CRunner Shared
		{
			get { return shared ?? (shared = new CRunner()); }
		}

		public string Global(string name)
		{
			return (string)Runner.globals.Reg[name];
		}

		public object Control(string name)
		{
			return ((WrapControl)Runner.htControls[name]).control;
		}

		/// <summary>
		/// Runs a sub with these arguments without StartSub's error box: a script error comes out
		/// as the CException that ThrowError raised.
		/// </summary>
		public string Call(string sub, params string[] args)
		{
			MethodInfo m = typeof(CRunner).GetMethod("StartSub", BindingFlags.NonPublic | BindingFlags.Instance,
				null, new[] { typeof(Place), typeof(string[]) }, null);
			try
			{
				return (string)m.Invoke(Runner, new object[] { Runner.htSubs[sub], args.Length > 0 ? args : null });
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		public void Dispose()
		{
			var forms = new ArrayList();
			foreach (DictionaryEntry entry in Runner.htControls)
				if (((WrapControl)entry.Value).control is Form)
					forms.Add(((WrapControl)entry.Value).control);
			Runner.CloseProgram();
			foreach (Form f in forms)
				f.Dispose();
			try { Directory.Delete(Dir, true); }
			catch (IOException) { }
		}
	}
}
