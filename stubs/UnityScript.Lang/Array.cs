// Stands in for UnityScript's dynamic Array, which the scripts keep their coins and prizes in.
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
}
