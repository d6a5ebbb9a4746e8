// Stand-in for the UnityScript runtime's loop helpers (UnityScript.Lang.UnityRuntimeServices), plain C#.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		// A `for (x in obj)` loop of UnityScript walks whatever obj enumerates (a Transform gives its children);
		// a loop over null walks nothing.
		public static IEnumerator GetEnumerator(object obj)
		{
			return obj == null ? new object[0].GetEnumerator() : ((IEnumerable)obj).GetEnumerator();
		}

		// Writes the loop variable back into the collection being walked. The game only walks Transforms,
		// whose children cannot be replaced through a loop variable, so there is nothing to write.
		public static void Update(IEnumerator e, object newValue)
		{
		}
	}
}
