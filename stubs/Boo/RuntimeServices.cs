// Stand-in for the Boo runtime's dynamic helpers (Boo.Lang.Runtime.RuntimeServices) that UnityScript's compiled code calls.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// UnityScript truth; the game only tests booleans.
		public static bool ToBool(object x)
		{
			return (bool)x;
		}

		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		// The object must already be of the type.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			throw new InvalidCastException("Cannot cast " + value.GetType() + " to " + toType);
		}

		// UnityScript's + with a string: both values as text, null as "".
		public static string op_Addition(object lhs, string rhs)
		{
			return Text(lhs) + rhs;
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + Text(rhs);
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		static string Text(object value)
		{
			return Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
		}
	}
}
