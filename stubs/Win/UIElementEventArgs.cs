// Stand-in for the maker's Infragistics.Win UIElementEventArgs: a small working replacement (called members only).
using System;

namespace Infragistics.Win
{
	/// <summary>Event data naming an element.</summary>
	public class UIElementEventArgs : EventArgs
	{
		/// <summary>Creates the event data for <paramref name="element"/>.</summary>
		public UIElementEventArgs(UIElement element)
		{
			this.Element = element;
		}

		/// <summary>The element.</summary>
		public UIElement Element { get; }
	}
}
