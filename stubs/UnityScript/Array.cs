// Stand-in for the UnityScript runtime's Array (UnityScript.Lang.Array): a growable list of objects, plain C#.
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public int length
		{
			get { return InnerList.Count; }
		}

		public object this[int index]
		{
			get { return InnerList[index]; }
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
