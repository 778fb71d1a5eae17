namespace Dbasic.KeyWords
{
	public class CkwB4PObject : CkeyWords
	{
		public CkwB4PObject(CRunner CRunner): base(CRunner)
		{
		}
		public override MethodReturn Method(Place place, ref Locals locals)
		{
			// Hands an object of the runtime to a library method through returnObject: 1 the main
			// form, 2 the form shown last.
			place.WordI++;
			RunReturn rr=CRunner.RunCode(place,false,true, ref locals);
			place=rr.place;
			place.WordI++;
			switch((int)rr.vDouble)
			{
				case 1:
					CRunner.returnObject=CRunner.mainForm;
					break;
				case 2:
					CRunner.returnObject=CRunner.shownForm;
					break;
			}
			return new MethodReturn(place,"");
		}
	}
}
