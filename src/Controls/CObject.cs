using System;
using System.Collections;
using System.Reflection;
using Dbasic.Other;

namespace Dbasic.Controls
{
	/// <summary>
	/// Script-side wrapper for objects of the classes in the program's .NET libraries
	/// (CRunner.htClassInfo). An object is registered by name before its instance exists; one of
	/// its constructors (new1, new2 ...) makes the instance.
	/// </summary>
	public class CObject : CControls
	{
		/// <summary>
		/// Object name -> class name, both lowercase.
		/// </summary>
		public Hashtable htObjectsNames = new Hashtable();

		public CObject(CRunner CRunner) : base(CRunner)
		{
		}

		#region GET AND ASSIGN PROPERTIES

		protected override MethodReturn Property(
			string name
			, Place place
			, bool assign
			, ref Locals locals
		)
		{
			WrapControl wc = (WrapControl)CRunner.htControls[name];
			SWrapObject wo = (SWrapObject)wc.control;
			CClassInfo ci = (CClassInfo)CRunner.htClassInfo[htObjectsNames[name]];

			place.WordI++;
			string member = CRunner.nextWord(true, ref place).Value;
			// In a statement the word after the member ("=" or "(") is skipped here; in an
			// expression a member with parameters skips its "(" itself.
			if(assign)
				place.WordI++;

			if(ci.htConstructors.Contains(member))
			{
				SConstructInfo sc = (SConstructInfo)ci.htConstructors[member];
				object[] args = GetArguments(ref place, sc.alParameters, assign, ref locals);
				wo.Object = sc.constructInfo.Invoke(args);
				CRunner.htControls[name] = new WrapControl(wo, this);
				AddEvents(name, wo.Object, ci);
				return new MethodReturn(place);
			}
			if(ci.htMethods.Contains(member))
			{
				SMethodInfo sm = (SMethodInfo)ci.htMethods[member];
				object[] args = GetArguments(ref place, sm.alParameters, assign, ref locals);
				return new MethodReturn(place, Result(sm.methodInfo.Invoke(wo.Object, args)), 0);
			}
			if(ci.htProperties.Contains(member))
			{
				PropertyInfo pi = (PropertyInfo)ci.htProperties[member];
				if(assign)
				{
					RunReturn rr = CRunner.RunCode(place, true, true, ref locals);
					place = rr.place;
					pi.SetValue(wo.Object, Argument(rr.vString, pi.PropertyType), null);
					return new MethodReturn(place);
				}
				return new MethodReturn(place, Result(pi.GetValue(wo.Object, null)), 0);
			}
			if(ci.htFields.Contains(member))
			{
				FieldInfo fi = (FieldInfo)ci.htFields[member];
				if(assign)
				{
					RunReturn rr = CRunner.RunCode(place, true, true, ref locals);
					place = rr.place;
					fi.SetValue(wo.Object, Argument(rr.vString, fi.FieldType));
					return new MethodReturn(place);
				}
				return new MethodReturn(place, Result(fi.GetValue(wo.Object)), 0);
			}
			CRunner.ThrowError("Object " + name + " has no member " + member + ".", place.LineI);
			return new MethodReturn(place);
		}

		/// <summary>
		/// Reads "( arg , arg )" with one argument for each parameter; place ends on the ")".
		/// </summary>
		private object[] GetArguments(ref Place place, ArrayList parameters, bool assign, ref Locals locals)
		{
			object[] args = new object[parameters.Count];
			if(parameters.Count == 0)
				return args;
			if(!assign)
				place.WordI++;
			for(int i = 0; i < args.Length; i++)
			{
				RunReturn rr = CRunner.RunCode(place, true, true, ref locals);
				place = rr.place;
				args[i] = Argument(rr.vString, (Type)parameters[i]);
				place.WordI++;
			}
			return args;
		}

		/// <summary>
		/// Text converts to the simple types. A parameter that no text converts to takes the named
		/// control or object, or else the object handed over last (arr(), B4PObject, an earlier
		/// result).
		/// </summary>
		private object Argument(string text, Type type)
		{
			if(typeof(IConvertible).IsAssignableFrom(type))
				return Convert.ChangeType(text, type, CRunner.cul);
			text = text.ToLower(CRunner.cul);
			if(CRunner.htControls.Contains(text))
			{
				object control = ((WrapControl)CRunner.htControls[text]).control;
				if(control is SWrapObject)
					return ((SWrapObject)control).Object;
				return control;
			}
			return CRunner.returnObject;
		}

		private string Result(object result)
		{
			if(result is bool)
				return result.ToString().ToLower();
			// The types that arguments are converted to are turned into text; anything else, null
			// too, is handed over as the last returned object.
			if(result is IConvertible)
				return Convert.ToString(result, CRunner.cul);
			CRunner.returnObject = result;
			return "";
		}

		#endregion
		#region ADD/REMOVE

		public MethodReturn addObject(Place place, ref Locals locals)
		{
			place.WordI++;
			RunReturn rr = CRunner.RunCode(place, true, true, ref locals);
			place = rr.place;
			string name = rr.vString;

			place.WordI++;
			rr = CRunner.RunCode(place, true, true, ref locals);
			place = rr.place;
			place.WordI++;

			ShortAdd(name + "," + rr.vString);
			return new MethodReturn(place);
		}

		/// <summary>
		/// Attaches the events whose "object_event" subs exist, once the instance is made.
		/// </summary>
		private void AddEvents(string name, object obj, CClassInfo ci)
		{
			foreach(DictionaryEntry entry in ci.htEvents)
			{
				if(CRunner.htSubs.Contains(name + "_" + (string)entry.Key))
					AddEvent(name, obj, (EventInfo)entry.Value, (string)entry.Key);
			}
		}

		private void AddEvent(string name, object obj, EventInfo ei, string eventName)
		{
			ObjectEvent oe = new ObjectEvent(CRunner, name, eventName);
			ei.AddEventHandler(obj, Delegate.CreateDelegate(ei.EventHandlerType, oe, typeof(ObjectEvent).GetMethod("Raise")));
		}

		/// <summary>
		/// sender is the object's SWrapObject; its name is found by its instance.
		/// </summary>
		public override void AddRunTimeEvent(object sender, string eventName)
		{
			object obj = ((SWrapObject)sender).Object;
			foreach(string name in htObjectsNames.Keys)
			{
				if(((SWrapObject)((WrapControl)CRunner.htControls[name]).control).Object == obj)
				{
					CClassInfo ci = (CClassInfo)CRunner.htClassInfo[htObjectsNames[name]];
					AddEvent(name, obj, (EventInfo)ci.htEvents[eventName], eventName);
					return;
				}
			}
		}

		#endregion
		#region EVENTS

		/// <summary>
		/// Runs the "object_event" sub for one event of one object; Raise fits any event whose
		/// handler takes a sender and EventArgs.
		/// </summary>
		private class ObjectEvent
		{
			private CRunner CRunner;
			private string name;
			private string eventName;

			public ObjectEvent(CRunner CRunner, string name, string eventName)
			{
				this.CRunner = CRunner;
				this.name = name;
				this.eventName = eventName;
			}

			public void Raise(object sender, EventArgs e)
			{
				Place sp = (Place)CRunner.htSubs[name + "_" + eventName];
				CRunner.StartSub(ref CRunner.nullPlace, new string[] { name },
					ref CRunner.nullLocals, sp);
			}
		}

		#endregion

		/// <summary>
		/// line is "object name,class name".
		/// </summary>
		public void ShortAdd(string line)
		{
			int comma = line.IndexOf(",");
			string name = line.Substring(0, comma).ToLower();
			CRunner.htControls.Add(name, new WrapControl(new SWrapObject(), this));
			htObjectsNames.Add(name, line.Substring(comma + 1).ToLower());
		}
	}
}
