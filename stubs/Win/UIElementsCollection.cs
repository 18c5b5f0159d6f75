// Stand-in for the maker's Infragistics.Win UIElementsCollection: a small working replacement (called members only).
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win
{
	/// <summary>The child elements of an element, in drawing order (the last added is on top).</summary>
	public class UIElementsCollection : IEnumerable
	{
		private readonly List<UIElement> list = new List<UIElement>();

		/// <summary>The number of elements.</summary>
		public int Count => this.list.Count;

		/// <summary>The element at <paramref name="index"/>.</summary>
		public UIElement this[int index] => this.list[index];

		/// <summary>Adds <paramref name="element"/> on top.</summary>
		public void Add(UIElement element)
		{
			this.list.Add(element);
		}

		/// <summary>Removes <paramref name="element"/>.</summary>
		public void Remove(UIElement element)
		{
			this.list.Remove(element);
		}

		/// <summary>Removes every element.</summary>
		public void Clear()
		{
			this.list.Clear();
		}

		/// <summary>Enumerates the elements.</summary>
		public IEnumerator GetEnumerator()
		{
			return this.list.GetEnumerator();
		}
	}
}
