// A small working replacement for the Boo runtime's RuntimeServices, not the runtime itself: the members
// that the converted scripts call, doing the operators on boxed numbers and text, and setting a field or
// property by name.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		public static bool ToBool (object value) { return value is bool b ? b : value != null; }

		public static int UnboxInt32 (object value) { return Convert.ToInt32(value); }

		public static bool EqualityOperator (object a, object b) {
			return a is IConvertible && b is IConvertible ? Convert.ToDouble(a) == Convert.ToDouble(b) : Equals(a, b);
		}

		public static string op_Addition (string a, string b) { return a + b; }
		public static string op_Addition (string a, object b) { return a + b; }
		public static string op_Addition (object a, string b) { return a + b; }

		// Adds, subtracts or compares two boxed numbers; two ints give an int, as in C#. Adding to
		// text joins it.
		public static object InvokeBinaryOperator (string operatorName, object a, object b) {
			if (operatorName == "op_Addition" && (a is string || b is string)) return string.Concat(a, b);
			double x = Convert.ToDouble(a), y = Convert.ToDouble(b);
			switch (operatorName) {
			case "op_GreaterThan":
				return x > y;
			case "op_LessThan":
				return x < y;
			}
			double result = operatorName == "op_Addition" ? x + y : operatorName == "op_Subtraction" ? x - y : throw new MissingMethodException(operatorName);
			return a is int && b is int ? (object) (int) result : result;
		}

		// Sets the field or property by name; a number is converted to its type as a C# cast does.
		public static void SetProperty (object target, string name, object value) {
			FieldInfo field = target.GetType().GetField(name);
			Type type = field != null ? field.FieldType : target.GetType().GetProperty(name).PropertyType;
			if (type == typeof(int) && !(value is int)) value = (int) Convert.ToDouble(value);
			else if (type == typeof(float)) value = Convert.ToSingle(value);
			if (field != null) field.SetValue(target, value);
			else target.GetType().GetProperty(name).SetValue(target, value);
		}
	}
}
