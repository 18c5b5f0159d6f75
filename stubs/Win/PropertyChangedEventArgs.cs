// Stand-in for the maker's Infragistics.Win PropertyChangedEventArgs: a small working replacement (called members only).
using System;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>Event data of a component's PropertyChanged event.</summary>
	public class PropertyChangedEventArgs : EventArgs
	{
		/// <summary>Creates the event data for <paramref name="changeInfo"/>.</summary>
		public PropertyChangedEventArgs(PropChangeInfo changeInfo)
		{
			this.ChangeInfo = changeInfo;
		}

		/// <summary>The change, with the chain of changes that caused it.</summary>
		public PropChangeInfo ChangeInfo { get; }
	}
}
