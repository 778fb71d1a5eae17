/*
 * Holds reflection data about a class. CClassInfo groups hashtables for constructors, methods,
 * fields, events and properties. Each struct pairs a reflected MethodInfo or ConstructorInfo with
 * a parameter list that starts empty.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Dbasic.Other
{
	public class CClassInfo
	{
		public Hashtable htConstructors = new Hashtable(2);
		public Hashtable htMethods = new Hashtable();
		public Hashtable htFields = new Hashtable(2);
		public Hashtable htEvents = new Hashtable(2);
		public Hashtable htProperties = new Hashtable(2);
		public CClassInfo(){}
	}

	/// <summary>
	/// As a struct, a default value has a null alParameters; only the constructor creates the list.
	/// </summary>
	public struct SMethodInfo
	{
		public Type ReturnType;
		public ArrayList alParameters;
		public MethodInfo methodInfo;
		public SMethodInfo(Type returnType, MethodInfo m)
		{
			this.alParameters = new ArrayList();
			this.ReturnType = returnType;
			this.methodInfo = m;
		}
	}

	public struct SConstructInfo
	{
		public ArrayList alParameters;
		public ConstructorInfo constructInfo;
		public SConstructInfo(ConstructorInfo c)
		{
			this.alParameters = new ArrayList();
			this.constructInfo = c;
		}
	}

}
