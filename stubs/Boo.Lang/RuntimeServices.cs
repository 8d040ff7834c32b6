// Stands in for the Boo runtime that UnityScript-compiled code calls: string joins, coercion, equality, truth.
using System;

namespace Boo.Lang
{
	[AttributeUsage(AttributeTargets.All)]
	public class DuckTypedAttribute : Attribute { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string left, string right) => left + right;
		public static string op_Addition(string left, object right) => left + Text(right);

		static string Text(object value) => value is float f ? f.ToString(System.Globalization.CultureInfo.InvariantCulture) : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);

		public static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, type);
		}

		public static bool EqualityOperator(object left, object right)
		{
			if (left is UnityEngine.Object || right is UnityEngine.Object) return (left as UnityEngine.Object) == (right as UnityEngine.Object);
			return Equals(left, right);
		}

		public static bool ToBool(object value)
		{
			if (value is UnityEngine.Object o) return o;
			if (value is bool b) return b;
			return value != null;
		}
	}
}
