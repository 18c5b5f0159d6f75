// Stand-in for the maker's Infragistics.Win.UltraWinTabs TabState: a small working replacement (called members only).
using System;

namespace Infragistics.Win.UltraWinTabs
{
	/// <summary>States of a tab, combinable.</summary>
	[Flags]
	public enum TabState
	{
		Normal = 0,
		Active = 0x1,
		Selected = 0x2,
		HotTracked = 0x4,
	}
}
