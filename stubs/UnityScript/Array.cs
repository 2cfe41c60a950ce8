// Stands in for UnityScript.Lang.Array, the array type of UnityScript's runtime library.
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array(params object[] items)
		{
			foreach (object item in items)
				List.Add(item);
		}

		public object this[int index]
		{
			get { return List[index]; }
			set { List[index] = value; }
		}

		public void Add(object item)
		{
			List.Add(item);
		}
	}
}
