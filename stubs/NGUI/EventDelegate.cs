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

	// One slot per parameter of the target method (found as the engine finds messages: none or one).
	public Parameter[] parameters {
		get {
			if (mParameters == null) {
				MethodInfo m = (object)mTarget == null ? null : Engine.Method(mTarget.GetType(), mMethodName, true);
				mParameters = new Parameter[m == null ? 0 : m.GetParameters().Length];
				for (int i = 0; i < mParameters.Length; i++) mParameters[i] = new Parameter();
			}
			return mParameters;
		}
	}

	// Calls the method, as the engine sends a message; nothing when the target is destroyed.
	void Execute() {
		if (mAction != null) mAction();
		else if (mTarget != null && !Engine.Call(mTarget, mMethodName, parameters.Length > 0 ? parameters[0].obj : null, true))
			Debug.LogWarning("EventDelegate: no method " + mMethodName + " on " + mTarget.GetType().Name);
	}

	// Runs every delegate of the list (a copy, so callbacks may change the list).
	public static void Execute(List<EventDelegate> list) {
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
			if (!ReferenceEquals(a[i].obj, b[i].obj)) return false;
		return true;
	}
}
