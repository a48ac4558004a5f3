// Stand-ins for two add-ons the scripts use: the scripting language runtime's helpers
// (Boo.Lang.Runtime, UnityScript.Lang), which no registry serves, and the PlayMaker state machine
// component, which keeps the events sent to it.
using System;
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static bool IsNumber(object o) => o is int || o is float || o is double || o is long || o is short || o is byte;

		// Boxed numbers compare by value; null equals only null.
		public static bool EqualityOperator(object a, object b)
		{
			if (a == null || b == null) return a == b;
			if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
			return a.Equals(b);
		}
		public static int UnboxInt32(object o) => Convert.ToInt32(o);
		public static float UnboxSingle(object o) => Convert.ToSingle(o);
	}
}

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items;
		public Array(params object[] values) { items = new List<object>(values); }
		public object this[int index] { get => items[index]; set => items[index] = value; }
	}
}

public class Fsm
{
	public readonly List<string> Events = new List<string>();
	public void Event(string name) { Events.Add(name); }
}

public class PlayMakerFSM : UnityEngine.MonoBehaviour
{
	public Fsm Fsm = new Fsm();
	internal override void Cloned() { base.Cloned(); Fsm = new Fsm(); }
}
