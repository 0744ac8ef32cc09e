// Stand-in for UnityEngine.Object (Unity engine): named base of engine objects; a destroyed object compares equal to null.
using System;

namespace UnityEngine {

public class Object {
	string mName = "";
	internal bool destroyed;

	public virtual string name { get { return mName; } set { mName = value; } }

	public static bool operator ==(Object a, Object b) {
		bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
		if (aNull || bNull) return aNull && bNull;
		return ReferenceEquals(a, b);
	}
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public static implicit operator bool(Object o) { return o != null; }
	public override bool Equals(object other) { return (other == null || other is Object) && this == (Object)other; }
	public override int GetHashCode() { return base.GetHashCode(); }

	// Only game objects are destroyed by the scripts.
	public static void Destroy(Object obj) { if (obj is GameObject) Engine.DestroyNow((GameObject)obj); }
	public static Object FindObjectOfType(Type type) { return Engine.FindOfType(type); }
	public static T FindObjectOfType<T>() where T : Object { return Engine.FindOfType(typeof(T)) as T; }
}
}
