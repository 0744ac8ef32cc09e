// Stand-in for NGUI's EventDelegate: a call of a named method (public or private) on a script, with arguments, or of a plain Action.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate {
	public class Parameter {
		public UnityEngine.Object obj;
		public Type expectedType;
	}

	MonoBehaviour mTarget;
	string mMethodName;
	Action mAction;
	Parameter[] mParameters;

	public EventDelegate(MonoBehaviour target, string methodName) {
		mTarget = target;
		mMethodName = methodName;
	}

	public EventDelegate(Action call) { mAction = call; }

	// One slot per parameter of the target method.
	public Parameter[] parameters {
		get {
			if (mParameters == null) {
				MethodInfo m = FindMethod();
				mParameters = new Parameter[m == null ? 0 : m.GetParameters().Length];
				for (int i = 0; i < mParameters.Length; i++) mParameters[i] = new Parameter();
			}
			return mParameters;
		}
	}

	MethodInfo FindMethod() {
		if ((object)mTarget == null) return null;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(flags))
				if (m.Name == mMethodName) return m;
		return null;
	}

	// Calls the method; false when there is nothing to call (no method, or the target is destroyed).
	public bool Execute() {
		if (mAction != null) { mAction(); return true; }
		if (mTarget == null) return false;
		MethodInfo m = FindMethod();
		if (m == null) { Debug.LogWarning("EventDelegate: no method " + mMethodName + " on " + mTarget.GetType().Name); return false; }
		ParameterInfo[] ps = m.GetParameters();
		object[] args = new object[ps.Length];
		for (int i = 0; i < args.Length; i++) {
			Parameter p = parameters.Length > i ? parameters[i] : null;
			args[i] = p != null && p.obj != null ? p.obj : (ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null);
		}
		m.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, args, null);
		return true;
	}

	// Runs every delegate of the list (a copy, so callbacks may change the list).
	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}

	// Adds del unless the list already holds the same call (same target, method and arguments).
	public static void Add(List<EventDelegate> list, EventDelegate del) {
		foreach (EventDelegate d in list)
			if (d.Same(del)) return;
		list.Add(del);
	}

	bool Same(EventDelegate o) {
		if (mAction != null || o.mAction != null) return mAction == o.mAction;
		if (!ReferenceEquals(mTarget, o.mTarget) || mMethodName != o.mMethodName) return false;
		Parameter[] a = parameters, b = o.parameters;
		if (a.Length != b.Length) return false;
		for (int i = 0; i < a.Length; i++)
			if (!ReferenceEquals(a[i] == null ? null : a[i].obj, b[i] == null ? null : b[i].obj)) return false;
		return true;
	}
}
