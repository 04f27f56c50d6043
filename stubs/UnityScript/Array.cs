// Stand-in for the UnityScript runtime's UnityScript.Lang.Array: a growable list of objects.
using System.Collections;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		private readonly ArrayList items = new ArrayList();

		public void Add(object item) { items.Add(item); }

		public void Clear() { items.Clear(); }

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}
