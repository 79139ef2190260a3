// A small working replacement for the UnityScript runtime, not the runtime itself: the untyped Array
// and the reflection calls that the converted scripts make.
using System;
using System.Linq;

namespace UnityScript.Lang {
	public class Array {
		private object[] items;

		public object this[int index] { get { return items[index]; } set { items[index] = value; } }

		public static implicit operator Array (int[] values) { return new Array { items = values.Cast<object>().ToArray() }; }
	}

	public static class UnityRuntimeServices {
		public static object GetProperty (object target, string name) {
			Type type = target.GetType();
			return type.GetField(name) != null ? type.GetField(name).GetValue(target) : type.GetProperty(name).GetValue(target);
		}

		// Calls the static method of target (a type) that takes these arguments' types.
		public static object Invoke (object target, string name, object[] args, Type scriptBaseType) {
			return ((Type) target).GetMethod(name, args.Select(a => a.GetType()).ToArray()).Invoke(null, args);
		}
	}
}
