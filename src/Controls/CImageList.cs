using System.Collections;

namespace Dbasic.Controls
{
	/// <summary>
	/// Script-side wrapper for an image list: its control object is an ArrayList of bitmaps, from
	/// which CRunner.BitmapFromString takes "~name.index".
	/// </summary>
	public class CImageList : CControls
	{
		public CImageList(CRunner CRunner) : base(CRunner)
		{
		}

		protected override MethodReturn Property(string name, Place place, bool assign, ref Locals locals)
		{
			WrapControl wc = (WrapControl)CRunner.htControls[name];
			ArrayList al = (ArrayList)wc.control;

			place.WordI++;
			string property = CRunner.nextWord(true, ref place).Value;
			if(assign)
				place.WordI++;

			RunReturn rr;
			switch(property)
			{
				case "add":
					if(CRunner.GetWord(place.LineI, place.WordI).Value != "(")
						CRunner.ThrowError("Missing \"(\".", place.LineI);
					rr = CRunner.RunCode(place, STRING, true, ref locals);
					place = rr.place;
					place.WordI++;
					al.Add(CRunner.BitmapFromString(rr.vString));
					return new MethodReturn(place);

				case "count":
					return new MethodReturn(place, al.Count.ToString(CRunner.cul), 0);

				case "removeat":
					if(CRunner.GetWord(place.LineI, place.WordI).Value != "(")
						CRunner.ThrowError("Missing \"(\".", place.LineI);
					rr = CRunner.RunCode(place, MATH, true, ref locals);
					place = rr.place;
					place.WordI++;
					al.RemoveAt((int)rr.vDouble);
					return new MethodReturn(place);

				case "clear":
					al.Clear();
					return new MethodReturn(place);

				case "item":
					// Skips "(" before the index.
					place.WordI++;
					rr = CRunner.RunCode(place, MATH, true, ref locals);
					place = rr.place;
					place.WordI++;
					// The bitmap itself stays in the list; the script gets the reference that
					// BitmapFromString reads.
					return new MethodReturn(place,
						"~" + name + "." + ((int)rr.vDouble).ToString(CRunner.cul), 0);
				//No default
			}
			return new MethodReturn(place);
		}

		public override void AddRunTimeEvent(object sender, string eventName)
		{
		}

		public MethodReturn addImageList(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr = CRunner.RunCode(place, STRING, true, ref locals);
			place = rr.place;
			string name = rr.vString.ToLower();

			place.WordI++;
			CRunner.htControls.Add(name, new WrapControl(new ArrayList(), this));
			return new MethodReturn(place);
		}

		/// <summary>
		/// The record's place and size are read only to keep the stream in step.
		/// </summary>
		public void ShortAdd(string s)
		{
			string parentName, name;
			int left, top, width, height;

			CBuildDesigner.ImageListGetProperties(s, out parentName, out name,
				out left, out top, out width, out height);

			CRunner.htControls.Add(name.ToLower(), new WrapControl(new ArrayList(), this));
		}
	}
}
