// Stand-in for NGUI's EventDelegate: a callback, or a method found by name (any visibility) on a target script, called with its parameters' obj values.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	public class Parameter
	{
		public UnityEngine.Object obj;
		public Type expectedType = typeof(void);

		public Parameter() { }
	}

	readonly Callback mCallback;
	readonly MonoBehaviour mTarget;
	readonly MethodInfo mMethod;

	/// <summary>One entry per parameter of the named method; empty when there is no such method.</summary>
	public Parameter[] parameters;

	public EventDelegate(Callback call)
	{
		mCallback = call;
		parameters = new Parameter[0];
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethod = FindMethod(target, methodName);
		int count = mMethod == null ? 0 : mMethod.GetParameters().Length;
		parameters = new Parameter[count];
		for (int i = 0; i < count; i++) parameters[i] = new Parameter();
	}

	static MethodInfo FindMethod(MonoBehaviour target, string methodName)
	{
		if ((object)target == null || methodName == null) return null;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = target.GetType(); t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(flags))
				if (m.Name == methodName) return m;
		return null;
	}

	/// <summary>Calls the callback or the method; false when there is nothing to call (no method, or its target is destroyed).</summary>
	public bool Execute()
	{
		if (mCallback != null)
		{
			mCallback();
			return true;
		}
		if (mMethod == null || mTarget == null) return false;
		object[] args = new object[parameters.Length];
		for (int i = 0; i < args.Length; i++) args[i] = parameters[i] == null ? null : parameters[i].obj;
		try
		{
			mMethod.Invoke(mTarget, args);
		}
		catch (TargetInvocationException ex)
		{
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
		}
		return true;
	}

	/// <summary>Runs every delegate of the list, in order.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray())
			if (del != null) del.Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null || callback == null) return null;
		var del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		list.Clear();
		return Add(list, callback);
	}
}
