// Stand-in for the UnityScript runtime's global functions (UnityScript.Lang.UnityBuiltins), plain C#.
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static float parseFloat(string value)
		{
			return float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static float parseFloat(int value)
		{
			return value;
		}
	}
}
