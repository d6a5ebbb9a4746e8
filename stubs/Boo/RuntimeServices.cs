// Stand-in for the Boo runtime's dynamic helpers (Boo.Lang.Runtime.RuntimeServices) that UnityScript's compiled code calls.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// UnityScript truth: null, false, 0, "" and destroyed engine objects are false; anything else is true.
		public static bool ToBool(object x)
		{
			switch (x)
			{
				case null: return false;
				case bool b: return b;
				case string s: return s.Length > 0;
				case UnityEngine.Object o: return o;
				case IConvertible c when c.GetTypeCode() >= TypeCode.SByte && c.GetTypeCode() <= TypeCode.Decimal:
					return Convert.ToDouble(c, CultureInfo.InvariantCulture) != 0;
				default: return true;
			}
		}

		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		// Numbers and other convertible values are converted; any other object must already be of the type.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType))
				return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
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
