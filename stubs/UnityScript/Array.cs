// Stand-in for the UnityScript runtime's Array (UnityScript.Lang.Array): a growable list of objects, plain C#.
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array()
		{
		}

		public Array(params object[] items)
		{
			foreach (object item in items)
				InnerList.Add(item);
		}

		public int length
		{
			get { return InnerList.Count; }
		}

		// Setting past the end grows the array with nulls, as a UnityScript array does.
		public object this[int index]
		{
			get { return InnerList[index]; }
			set
			{
				while (index >= InnerList.Count)
					InnerList.Add(null);
				InnerList[index] = value;
			}
		}

		public void Add(object value)
		{
			InnerList.Add(value);
		}

		public void Sort()
		{
			InnerList.Sort();
		}

		public void Reverse()
		{
			InnerList.Reverse();
		}
	}
}
