// Stands in for UnityScript's runtime: its dynamic Array and the helpers compiled UnityScript calls.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();
		public int length => items.Count;
		public object this[int index] { get => items[index]; set => items[index] = value; }
		public void Push(object value) => items.Add(value);
		public void Remove(object value) => items.Remove(value);
		public void RemoveAt(int index) => items.RemoveAt(index);
		public IEnumerator GetEnumerator() => items.ToArray().GetEnumerator();
	}

	public static class Extensions
	{
		public static int get_length(System.Array array) => array.Length;
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object value) => ((IEnumerable)value).GetEnumerator();
		// Writes a loop variable back into the collection; reference values need nothing.
		public static void Update(IEnumerator enumerator, object value) { }
	}
}
